/*
 * A full-screen form listing blogs, each drawn as its name above its service provider's name, with
 * the selected row highlighted. Up and Down move the selection and set the scroll bar, whose
 * handler slides the tall panel. Return or View stores the selected blog and the current year and
 * month in the model and opens the blog viewer. Subscribe sends the selected blog's ID to the web
 * service and reports the result. Row height and scroll range are recomputed on each resize.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PicoBlogger.picobloggerWebService;
namespace PicoBlogger
{
	public class UserBlogAccounts : PicoForm
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuItem4;
		private Panel panel1;
		private VScrollBar vScrollBar1;
		/// <summary>
		/// itemHeight is one row's height, set in Resize; selectedIndex is the highlighted row,
		/// which the keys keep within 0..allBlogs.Count-1.
		/// </summary>
		private int itemHeight,selectedIndex;
		/// <summary>
		/// BlogInfo items passed in by the caller, drawn in this order.
		/// </summary>
		private ArrayList allBlogs;
		/// <summary>
		/// Web service client that Subscribe calls.
		/// </summary>
		private PicoWebservice30 pico=new PicoWebservice30();

		
		private Font titleFont=new Font(FontFamily.GenericSerif,10,FontStyle.Bold);
		private Font textFont=new Font(FontFamily.GenericSerif,9,FontStyle.Regular);
		
		public UserBlogAccounts(ArrayList blogs)
		{
			allBlogs=blogs;
			InitializeComponent();
			this.UpdateUI();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.vScrollBar1 = new VScrollBar();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Back";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.Text = "Option";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "View";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Subscribe";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(2, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(217, 268);
			this.panel1.Paint += new PaintEventHandler(panel1_Paint);
			// 
			// vScrollBar1	
			//
			this.vScrollBar1.Location=new Point(222,0);
			this.vScrollBar1.Name="vScrollBar1";
			this.vScrollBar1.Size=new Size(17,268);
			this.vScrollBar1.TabIndex=3;
			this.vScrollBar1.ValueChanged+=new EventHandler(vScrollBar1_ValueChanged);
			//
			// UserBlogAccounts
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(96,96);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(panel1);
			this.Controls.Add(vScrollBar1);
			this.Menu = this.mainMenu1;
			this.Name = "UserBlogAccounts";
			this.Text = "UserBlogAccounts";
			this.Resize += new EventHandler(UserBlogAccounts_Resize);
			this.KeyDown += new KeyEventHandler(UserBlogAccounts_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		private void UpdateUI()
		{
			this.Text=PicoSplash.picoModel.picoResourceManager.GetString("BlogsMenue");
			menuItem1.Text=PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
			menuItem2.Text=PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			menuItem3.Text=PicoSplash.picoModel.picoResourceManager.GetString("ViewMenue");
			menuItem4.Text=PicoSplash.picoModel.picoResourceManager.GetString("SubscribeMenue");
				

		}

		private void panel1_Paint(Object sender, PaintEventArgs e)
		{
			Rectangle rcClip = panel1.ClientRectangle; 

			// The bitmap covers the whole panel, which is as tall as all the rows, so every row is
			// drawn and scrolling only moves the panel.
			Bitmap OffScreen=new Bitmap(rcClip.Width,this.panel1.ClientRectangle.Height);
			Graphics gOffScreen=Graphics.FromImage(OffScreen);
			gOffScreen.FillRectangle(new SolidBrush(Color.White),panel1.ClientRectangle);
			gOffScreen.FillRectangle(new SolidBrush(SystemColors.ActiveCaption),new Rectangle(0,selectedIndex*itemHeight,panel1.Width,itemHeight));
			
			for(int i=0;i<allBlogs.Count;i++)
			{
					gOffScreen.DrawString(((BlogInfo)allBlogs[i]).BlogName,titleFont,new SolidBrush(Color.Black),10,10+i*itemHeight);
					// The provider line sits 10 pixels below the name, plus one line height of the
					// name font.
					gOffScreen.DrawString(getBlogServiceProviderName(((BlogInfo)allBlogs[i]).BlogServiceProviderID),textFont,new SolidBrush(Color.Black),10,20+(int)gOffScreen.MeasureString("Ag",titleFont).Height+i*itemHeight);
			}
			e.Graphics.DrawImage(OffScreen,0,0);		
			OffScreen.Dispose();
			gOffScreen.Dispose();		
		}

		public string getBlogServiceProviderName(int id){
			// Linear search by Id; an ID with no match gives an empty string.
			for(int i=0;i<PicoSplash.picoModel.BlogServiceProviders.Count;i++){
				if(((BlogServiceProvider)PicoSplash.picoModel.BlogServiceProviders[i]).Id==id)
					return ((BlogServiceProvider)PicoSplash.picoModel.BlogServiceProviders[i]).Name;
			}
			return "";
		}

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			if(vScrollBar1.Visible){
				// The panel's top is the value times the row height, but never higher than where
				// the panel's bottom meets the form's: a 268 form and a 360 panel at value 2 give
				// -120, clamped to -92.
				if(-vScrollBar1.Value*itemHeight>=this.Height-panel1.Height)
					panel1.Top=-vScrollBar1.Value*itemHeight;
				else
					panel1.Top=this.Height-panel1.Height;
			}
			panel1.Invalidate();
		}

		private void UserBlogAccounts_Resize(object sender, EventArgs e)
		{
			Graphics gr=this.CreateGraphics();
			// A row is 30 pixels plus one line of each font. When the form height is not a
			// multiple of it, (Height/itemHeight)/(Height%itemHeight) is added in integer math:
			// 270 with 67 leaves 2, so 4/2 adds 2 and rows become 69; 268 with 60 leaves 28, so
			// 4/28 adds 0. The height used is the one from before the resize below.
			itemHeight=30+(int)gr.MeasureString("Ag",titleFont).Height+(int)gr.MeasureString("Ag",textFont).Height;
			if(this.Height%itemHeight!=0)
				itemHeight=itemHeight+this.Height/itemHeight/(this.Height%itemHeight);
			float xRes=gr.DpiX/100;
			float yRes=gr.DpiY/100;
			gr.Dispose();

			// The form takes the working area's width and the height from its top edge down to the
			// bottom of the working area.
			this.Width=Screen.PrimaryScreen.WorkingArea.Width;
			this.Height=Screen.PrimaryScreen.WorkingArea.Height-(Location.Y);

			// The scroll bar appears only when the rows are taller than the form; Maximum is the
			// whole rows that do not fit plus one: 6 rows of 60 in 268 give 92/60+1 = 2.
			if(itemHeight*allBlogs.Count>this.Height)
			{
				vScrollBar1.Visible=true;
				vScrollBar1.Location=new Point(this.Width-(int)(10*xRes),0);
				vScrollBar1.Size=new Size((int)(10*xRes),this.Height);
				vScrollBar1.Maximum=(itemHeight*allBlogs.Count-this.Height)/itemHeight+1;
				vScrollBar1.LargeChange=1;
				
				panel1.Size=new Size(this.Width-(int)(10*xRes),itemHeight*allBlogs.Count);
			}else{
				vScrollBar1.Visible=false;				
				panel1.Size = new Size(this.Width,itemHeight*allBlogs.Count);
			}
			panel1.Location=new Point(0,0);
			
		}

		private void UserBlogAccounts_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Up&&selectedIndex>0)
			{
				selectedIndex--;
				// Setting Value raises ValueChanged, which moves the panel; it is clamped because
				// the selection can go past the scroll range.
				vScrollBar1.Value=Math.Min(selectedIndex,vScrollBar1.Maximum);
				panel1.Invalidate();
			}
			if(e.KeyCode==Keys.Down&&selectedIndex<allBlogs.Count-1)
			{
				selectedIndex++;
				vScrollBar1.Value=Math.Min(selectedIndex,vScrollBar1.Maximum);
				panel1.Invalidate();
			}


			if(e.KeyCode==Keys.Return)
			{
				// The form is disabled and shows a wait cursor while the viewer opens, then is
				// enabled again.
				this.Enabled=false;
				Cursor.Current=Cursors.WaitCursor;
				PicoSplash.picoModel.blogViewrYear=DateTime.Now.Year;
				PicoSplash.picoModel.blogViewrMonth=DateTime.Now.Month;
				PicoSplash.picoModel.targetBlog=new UserBlogInfo();
				PicoSplash.picoModel.targetBlog.blogUserName=((BlogInfo)allBlogs[selectedIndex]).BlogName;
				PicoSplash.picoModel.targetBlog.blogId=((BlogInfo)allBlogs[selectedIndex]).BlogID;
				PicoSplash.picoModel.InitiateBlogViewer();
				this.Enabled=true;
				Cursor.Current=Cursors.Default;
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			// Same steps as Return in the key handler, for the selected blog.
			this.Enabled=false;
			Cursor.Current=Cursors.WaitCursor;
			PicoSplash.picoModel.blogViewrYear=DateTime.Now.Year;
			PicoSplash.picoModel.blogViewrMonth=DateTime.Now.Month;
			PicoSplash.picoModel.targetBlog=new UserBlogInfo();
			PicoSplash.picoModel.targetBlog.blogUserName=((BlogInfo)allBlogs[selectedIndex]).BlogName;
			PicoSplash.picoModel.targetBlog.blogId=((BlogInfo)allBlogs[selectedIndex]).BlogID;
			PicoSplash.picoModel.InitiateBlogViewer();
			this.Enabled=true;
			Cursor.Current=Cursors.Default;
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			int response=0;
				// Any service failure shows its message and ends the handler.
				try{
					response=pico.SubscribeToBlog(PicoSplash.picoModel.userServiceProviderID,PicoSplash.picoModel.userToken,((BlogInfo)allBlogs[selectedIndex]).BlogID,0);
				}catch(Exception ex){
					MessageBox.Show(ex.Message,PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
					return;
				};
				
				// Zero means success; any other code shows the resource named "Error" plus that
				// number, such as Error3.
				if(response!=0){
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error"+response),PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
				}else{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"));
				}
		}
	}
}
