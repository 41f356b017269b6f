/*
 * Displays one user's profile on a Windows Mobile form, with a header strip showing the user's
 * photo and name above a body of caption/value rows for the profile fields that are not empty. The
 * constructor stores the user and the DPI scale factors, then builds the controls.
 * ExistUserProfile_Resize does the layout: it sizes the form to the screen's working area, stacks
 * reusable Label pairs inside panel2, fixes the row heights textHeight and Sonbolheight, and
 * decides whether vScrollBar1 shows and what its Maximum is. The scroll bar, or Up/Down keys
 * routed through it, shifts panel2's Top by whole rows. Both Paint handlers draw into an offscreen
 * bitmap and then copy it to the screen in one call.
 */
using System;
using System.Text;
using Microsoft.WindowsMobile.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Resources;

using System.Xml.Serialization;
using PicoBlogger.picobloggerWebService;
using Microsoft.WindowsMobile.PocketOutlook;


using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace PicoBlogger
{
	/// <summary>
	/// Summary description for ExistUserProfile.
	/// </summary>
	public class ExistUserProfile : PicoForm
	{
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem3;
		private Panel panel1;
		private Panel titelPanel;

		private VScrollBar vScrollBar1;
		
		
		/// <summary>
		/// The profile being shown. The layout pass, both Paint handlers and the line counters all
		/// read its fields, and an empty string hides a field.
		/// </summary>
		private User targetUser;
		/// <summary>
		/// Brush for the header background. Reused on every titelPanel paint so the header matches
		/// titelPanel's Control back colour.
		/// </summary>
		SolidBrush bActiveControl = new SolidBrush ( SystemColors.Control );
		/// <summary>
		/// Black brush shared by every caption and value string drawn in panel2_Paint.
		/// </summary>
		SolidBrush sbBlack = new SolidBrush( Color.Black );

		
		
		/// <summary>
		/// Pixel step per scroll-bar unit. Set in the Resize handler to the height of "Agy" in
		/// titleFont plus 3*yRes, then multiplied by vScrollBar1.Value to place panel2.
		/// </summary>
		private int textHeight;
		private Panel panel2;

		private string reqStr;
		/// <summary>
		/// Bold 9-point serif used for captions and the header name. It is also the font getNoLines
		/// measures with.
		/// </summary>
		private Font titleFont;
		/// <summary>
		/// Regular 9-point serif used for the values, and the font the getTextLines calls wrap
		/// with.
		/// </summary>
		private Font textFont;
		/// <summary>
		/// Screen DPI divided by 100, used to scale every hard-coded pixel offset. For example, 96
		/// DPI gives 0.96, so xRes*40 becomes 38 pixels after the int cast.
		/// </summary>
		private float xRes;
		private float yRes;
		/// <summary>
		/// Height reserved per wrapped value line in the label layout: caption height in bold plus
		/// 4*yRes. It is also the unit in which vScrollBar1.Maximum counts the overflow.
		/// </summary>
		private int Sonbolheight;
		private int w,h;

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on an explicit dispose (disposing true) are the managed children released. A
			// finalizer call goes straight to the base.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// The locations and sizes set here for titelPanel, panel2 and vScrollBar1 are overwritten
		/// in ExistUserProfile_Resize. The Resize and KeyDown handlers are hooked up last, after
		/// ClientSize has already been set.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.titelPanel = new System.Windows.Forms.Panel();
			
		
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem3);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Back";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Edit";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.titelPanel);
		
			this.panel1.Controls.Add(this.vScrollBar1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(176, 180);
			// 
			// titelPanel
			// 
			this.titelPanel.BackColor = System.Drawing.SystemColors.Control;
			this.titelPanel.Location = new System.Drawing.Point(15, 18);
			this.titelPanel.Name = "titelPanel";
			this.titelPanel.Size = new System.Drawing.Size(210, 25);
			this.titelPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.titelPanel_Paint);
			

			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(211, 46);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(14, 222);
			this.vScrollBar1.TabIndex = 3;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(15, 49);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(179, 204);
			this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
			// 
			// ExistUserProfile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "ExistUserProfile";
			this.Text = "User Profile";
			this.Resize += new System.EventHandler(this.ExistUserProfile_Resize);
			this.KeyDown  += new KeyEventHandler(ExistUserProfile_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Controls
		/// <summary>
		/// Caption/value Label pairs, one pair per profile field. They are created once with the
		/// form, added to panel2 at most once, and repositioned on every resize pass instead of
		/// being recreated.
		/// </summary>
		Label firstname =new Label();
		private Label firstnametext =new Label();
		Label lastname =new Label();
		private Label lastnametext =new Label();
		Label email =new Label();
		private Label emailtext =new Label();
		Label mobile=new Label();
		private Label mobiletext =new Label();
		Label Birthday=new Label();
		private Label Birthdaytext =new Label();
		Label gender =new Label();
		private Label gendertext =new Label();
		Label city =new Label();
		private Label citytext =new Label();
		Label country =new Label();
		private Label countrytext =new Label();
		Label state =new Label();
		private Label statetext =new Label();
		Label aboutme =new Label();
		private Label aboutmetext =new Label();
		Label homepage =new Label();
		private Label homepagetext =new Label();
		Label Interests=new Label();
		private Label Intereststext  =new Label();
		Label Occupation =new Label();
		private Label Occupationtext =new Label();
		private Label Organizationtext =new Label();
		Label ZipCode =new Label();
		private Label Organization=new Label();
		private Label ZipCodetext =new Label();
		#endregion

		/// <summary>
		/// The user must be set and the fonts and DPI factors computed before any paint or resize
		/// handler runs, because those handlers read all of them. UpdateUI runs after
		/// InitializeComponent so that the localized strings replace the designer's literal texts.
		/// </summary>
		public ExistUserProfile(User userProf)
		{
			this.targetUser = userProf;
			// A throwaway Graphics from the form is used only to read DpiX and DpiY. It is
			// disposed at once.
			Graphics g1 = this.CreateGraphics();
			this.xRes = g1.DpiX / 100;
			this.yRes = g1.DpiY / 100;
			g1.Dispose();
			w = (int)(xRes*40);
			h = (int)(yRes*30);

			// Both fonts are created before InitializeComponent, so they already exist when its
			// event wiring lets a paint or resize handler run.
			titleFont = new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
			textFont = new Font(FontFamily.GenericSerif,9, FontStyle.Regular); 
			InitializeComponent();
			
			
			// Must run after InitializeComponent, because before that menuItem1 and menuItem3 are
			// still null.
			UpdateUI();
		}
		/// <summary>
		/// Pulls the form caption and the Back and Edit menu texts from the shared resource
		/// manager, replacing the designer's English defaults.
		/// </summary>
		private void UpdateUI()
		{
			this.Text=PicoSplash.picoModel.picoResourceManager.GetString("UserProfileMenu");
			this.menuItem1.Text=PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
			this.menuItem3.Text=PicoSplash.picoModel.picoResourceManager.GetString("EditMenue");
		}

		/// <summary>
		/// Paints the header: the user's photo fitted and centred inside a box of xRes*40 by
		/// yRes*30 with a (xRes*5, yRes*5) margin, then the user name in bold to the right of it,
		/// cut to one line. Everything goes to an offscreen bitmap first and is copied to the panel
		/// in a single DrawImage.
		/// </summary>
		private void titelPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

			Rectangle paintArea =this.ClientRectangle ;


			// The bitmap is sized to the form's client rectangle, not the panel's, so it always
			// covers the whole panel. The part outside titelPanel is simply clipped.
			Bitmap offscreenBitmap = new Bitmap ( paintArea.Width, 
				this.ClientRectangle.Height );

			Graphics g = Graphics.FromImage ( offscreenBitmap );

			g.FillRectangle ( bActiveControl, this.ClientRectangle ); 

			Bitmap profIcon;
			// The photo is read from the user's folder under the model's documents path. Any
			// exception, such as a missing file, falls back to the "UserPhoto" image in the
			// resources, so a bitmap always exists for the steps below.
			try
			{
				profIcon=PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath+@"\\Users\\"+targetUser.Name);
			}
			catch(Exception)
			{
				// Wrapping the resource image in a new Bitmap gives profIcon its own object to
				// dispose at the end, as on the file path.
				profIcon=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
			}

			Size imageSize;
			// The photo is scaled to fit the box while keeping its aspect ratio. For example, at
			// 96 DPI the box is 38 by 28, and a 200 by 100 photo comes out about 38 by 19.
			PicoSplash.picoModel.CalculateWithAspectRatio(new Size(profIcon.Width,profIcon.Height),new Size(
				(int)(xRes*40),(int)(yRes*30)),out imageSize);
			
			// The fitted size is used to build a thumbnail image, which is the image actually
			// drawn.
			Image fittedImg=PicoModel.GetThumbnailImage(profIcon,imageSize.Width  , imageSize.Height);

			// Despite their names, hBarrier is the horizontal centring offset and wBarrier the
			// vertical one: each is half the space the fitted image leaves unused in the box. For
			// example, a 38 by 19 image in a 38 by 28 box gives hBarrier 0 and wBarrier (28-19)/2
			// = 4.
			int hBarrier=0;
			int wBarrier=0;
			if (fittedImg.Width<(int)(xRes*40))
			{
				hBarrier=(int)(xRes*40)-fittedImg.Width;
				hBarrier=hBarrier/2;
			}
			if (fittedImg.Height<(int)(yRes*30))
			{
				wBarrier=(int)(yRes*30)-fittedImg.Height;
				wBarrier=wBarrier/2;
			}
			// Draws the image at the box margin plus the centring offsets. With the example above
			// at 96 DPI that is (4+0, 4+4).
			g.DrawImage(fittedImg,(int)(xRes*5)+hBarrier,(int)(yRes*5)+wBarrier);

			// The name starts at xRes*50, just right of the photo box. Its width limit is
			// titelPanel.Width-xRes*55, which leaves about 5*xRes of right margin, and
			// getOneLineStr adds "..." when the name is too long. The y value centres one line of
			// text, measured with "A", in the panel height.
			g.DrawString(this.getOneLineStr(targetUser.Name,titleFont,titelPanel.Width-(int)(xRes*55)),titleFont,new SolidBrush(Color.Black),(int)(xRes*50),(float)(titelPanel.Height-g.MeasureString("A",titleFont).Height)/2);




			// Copies the finished header to the screen in one step. All four GDI objects are
			// released right after, so none of them outlive the paint.
			e.Graphics.DrawImage(offscreenBitmap,0,0);
			offscreenBitmap.Dispose();
			g.Dispose();
			profIcon.Dispose();
			fittedImg.Dispose();
			
		}
		/// <summary>
		/// Adds up the wrapped line counts of every non-empty field, each measured as its localized
		/// caption followed by the value. The gender entry counts in every case, with its caption
		/// chosen by Gender being 0, 1 or anything else.
		/// </summary>
		private int getLines()
		{
			int lines=0;
			if(targetUser.FirstName!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("FirstNameLabel")+targetUser.FirstName);
			}
			if(targetUser.LastName!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("LastNameLabel")+targetUser.LastName);
			}
			if(targetUser.Email!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("EmailLabel")+targetUser.Email);
			}
			if(targetUser.MobileNumber!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("MobileLabel")+targetUser.MobileNumber);
			}
			if(targetUser.Birthday!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("BirthdayLabel")+targetUser.Birthday);
			}
			// The gender row is never skipped. Only the caption resource chosen depends on the
			// value.
			if(targetUser.Gender==0)
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("GenderMaleLabel"));
			}
			else if(targetUser.Gender==1)
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("GenderFemaleLabel") + targetUser);
			}
			else
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("GenderUnspecifiedLabel") + targetUser);
			}
			if(targetUser.City!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("CityLabel")+targetUser.City);
			}
			if(targetUser.Country!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("CountryLabel")+targetUser.Country);
			}
			if(targetUser.State!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("StateLabel")+targetUser.State);
			}
			if(targetUser.AboutMe!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("AboutMeLabel")+targetUser.AboutMe);
			}
			if(targetUser.Homepage!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("HomePageLabel")+targetUser.AboutMe);
			}
			if(targetUser.Interests!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("IntresetsLabel")+targetUser.Interests);
			}
			if(targetUser.Occupation!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("OccupationLabel")+targetUser.Occupation);
			}
			if(targetUser.Organization!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("OrganizationLabel")+targetUser.Organization);
			}
			if(targetUser.ZipCode!="")
			{
				lines+=getNoLines(PicoSplash.picoModel.picoResourceManager.GetString("ZipCodeLabel")+targetUser.ZipCode);
			}
			return lines;
		}	
		/// <summary>
		/// Counts how many lines text takes when wrapped to the form width minus xRes*10, measured
		/// in titleFont. A newline ends a line, a prefix that reaches the width forces a break, and
		/// the final ++ counts the last, unfinished line. An empty string gives 1, and a short
		/// string with no newline also gives 1.
		/// </summary>
		public int getNoLines(string text)
		{
			// Available width in pixels. For example, a 240-pixel-wide form at 0.96 scale gives
			// 240-9 = 231.
			int wid=this.Width-(int)(xRes*10);
			Graphics g=this.CreateGraphics();
			string temp;
			int lineStart=0;
			int lineNo=0;
			string lastEl="";
			// temp is the current line's text up to but not including character i, so each step
			// measures one character more than the last.
			for (int i = 0; i < text.Length; i++)
			{
				// The prefix length is i-lineStart. Right after a break, when lineStart equals i,
				// this is the empty string, which neither test below matches.
				temp=text.Substring(lineStart,i-lineStart);
				// An embedded newline ends the line here whatever its width is, and the next line
				// starts at i.
				if(temp.EndsWith("\n"))
				{
					lineNo++;
					lineStart=i;
					continue;
				}
				else if(g.MeasureString(temp,titleFont).Width>=wid)
				{
					// The prefix reached the width limit. The loop below shortens it from the end
					// looking for a space, stopping before index 0, so a space in the first
					// position does not count.
					lastEl=temp;
					bool @break=false;
					// j runs down to 1, so temp never becomes empty. Finding any space counts one
					// line and stops the search.
					for (int j = temp.Length-1; j >0; j--)
					{
						temp=temp.Substring(0,j);
						if(temp.EndsWith(" "))
						{
							
							lineNo++;
							@break=true;

							break;
						}
					
					}

					// No space was found, so the line is cut at the character, and i is stepped
					// back once so that character starts the next line.
					if(!@break)
					{
						lastEl=lastEl.Substring(0,lastEl.Length-1);
						lineNo++;
						i--;

					}
				
					// The next line's measurement starts at the current position i.
					lineStart=i;
					continue;
				}			
			}
				
			// Counts the last line, which the loop never closes because it ends without reaching
			// the width or a newline.
			lineNo++;
			g.Dispose();
			return lineNo;
		}

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// For example, with textHeight 20, a 38-pixel header and Value 3, the new Top is
			// -60+38 = -22. Value 0 always puts panel2 directly under the header.
			if( panel2.Bottom > this.Height || -vScrollBar1.Value*textHeight+titelPanel.Height > panel2.Top)
			{
				// Scrolling is in whole rows of textHeight, below titelPanel. The offset is
				// applied while panel2 still reaches past the form's bottom edge, and on the way
				// back up.
				panel2.Top=-vScrollBar1.Value*textHeight+titelPanel.Height; 
				
			}
			
		}
		/// <summary>
		/// Paints the profile rows onto panel2 through an offscreen bitmap filled white. It uses
		/// fixed English captions and wraps "Caption: value" with getTextLines to the form width
		/// minus yRes*10. The first wrapped line is split into a bold caption and the regular text
		/// after its first colon, and any further lines start at x = 3. The Label children that the
		/// resize pass puts on panel2 are drawn over this output.
		/// </summary>
		private void panel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int startHeight=0;
			

			Rectangle paintArea =this.ClientRectangle ;

			Bitmap offscreenBitmap = new Bitmap ( paintArea.Width, 
				this.ClientRectangle.Height );

			Graphics g = Graphics.FromImage ( offscreenBitmap );
			// Row pitch is the height of "Ay" in titleFont, which covers both ascender and
			// descender, plus 2 pixels. Every row is drawn 2 pixels below its startHeight.
			SizeF txtSize=g.MeasureString("Ay",titleFont);
			int colonHeight=(int)(txtSize.Height);
			int lineHeight=colonHeight+2;
			// White background over the whole bitmap, so rows of hidden fields leave no leftover
			// pixels.
			g.FillRectangle(new SolidBrush(Color.White),this.ClientRectangle);
			ArrayList arr=new ArrayList();


			// An empty field is skipped entirely and uses no rows, so the rows that are drawn
			// stack without gaps.
			if(targetUser.FirstName!="")
			{
				// Caption and value are wrapped together, so the first line is as long as it would
				// be with the caption drawn in front of it.
				PicoSplash.picoModel.getTextLines("First Name: "+targetUser.FirstName,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("First Name: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				// Takes what follows the first colon, which is the caption's own, so a colon
				// inside the value, such as in a time, stays in the drawn text. The value is then
				// drawn at the measured caption width plus yRes*4.
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("First Name: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				// Lines after the first are drawn at the left margin, one lineHeight apart, below
				// the caption row.
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				// The list is reused by the next field, so it must be emptied here or the next
				// field would read this field's lines.
				arr.Clear();
			}
			if(targetUser.LastName!="")
			{
				PicoSplash.picoModel.getTextLines("Last Name: "+targetUser.LastName,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Last Name: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Last Name: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Email!="")
			{
				PicoSplash.picoModel.getTextLines("Email: "+targetUser.Email,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Email: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Email: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.MobileNumber!="")
			{
				PicoSplash.picoModel.getTextLines("Mobile Number: "+targetUser.MobileNumber,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Mobile Number: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Mobile Number: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Birthday!="")
			{
				PicoSplash.picoModel.getTextLines("Birthday: "+targetUser.Birthday,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Birthday: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Birthday: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			// Gender always takes exactly one row. Here 1 is Male, 2 is Female, and any other
			// value shows Unspecified.
			if(targetUser.Gender==1)
			{
					SizeF sizeTemp=g.MeasureString("Gender: ",titleFont);
					int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
					string therest="Male";
					g.DrawString("Gender: ",titleFont,sbBlack,3,startHeight+2);
					g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
					startHeight+=lineHeight;
				
			}
			else if(targetUser.Gender==2)
			{
				SizeF sizeTemp=g.MeasureString("Gender: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest="Female";
				g.DrawString("Gender: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
			}
			else
			{
				SizeF sizeTemp=g.MeasureString("Gender: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest="Unspecified";
				g.DrawString("Gender: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
			}

			if(targetUser.City!="")
			{
				PicoSplash.picoModel.getTextLines("City: "+targetUser.City,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("City: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("City: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Country!="")
			{
				PicoSplash.picoModel.getTextLines("Country: "+targetUser.Country,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Country: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Country: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.State!="")
			{
				PicoSplash.picoModel.getTextLines("State: "+targetUser.State,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("State: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("State: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.AboutMe!="")
			{
				PicoSplash.picoModel.getTextLines("About Me: "+targetUser.AboutMe,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("About Me: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("About Me: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Homepage!="")
			{
				PicoSplash.picoModel.getTextLines("Homepage: "+targetUser.Homepage,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Homepage: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Homepage: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Interests!="")
			{
				PicoSplash.picoModel.getTextLines("Interests: "+targetUser.Interests,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Interests: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Interests: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Occupation!="")
			{
				PicoSplash.picoModel.getTextLines("Occupation: "+targetUser.Occupation,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Occupation: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Occupation: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.Organization!="")
			{
				PicoSplash.picoModel.getTextLines("Organization: "+targetUser.Organization,textFont,arr,this.Width-(int)(yRes*10));
				SizeF sizeTemp=g.MeasureString("Organization: ",titleFont);
				int temp=(int)(sizeTemp.Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Organization: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
			if(targetUser.ZipCode!="")
			{
				PicoSplash.picoModel.getTextLines("Zip Code: "+targetUser.ZipCode,textFont,arr,this.Width-(int)(yRes*10));
				
				int temp=(int)(g.MeasureString("Zip Code: ",titleFont).Width)+(int)(yRes*4);
				string therest=((string)arr[0]).Substring(((string)arr[0]).IndexOf(":")+1);
				g.DrawString("Zip Code: ",titleFont,sbBlack,3,startHeight+2);
				g.DrawString(therest,textFont,sbBlack,temp,startHeight+2);
				startHeight+=lineHeight;
				for (int i=1;i<arr.Count;i++)
				{
					g.DrawString((string)arr[i],textFont,sbBlack,3,startHeight+2);
					startHeight+=lineHeight;
				}
				arr.Clear();
			}
		  
			// Copies the finished rows to the panel in one step, then frees the bitmap and its
			// Graphics.
			e.Graphics.DrawImage(offscreenBitmap,0,0);
			offscreenBitmap.Dispose();
			g.Dispose();
		
		}
		/// <summary>
		/// Returns sourceString cut to one line of wid pixels in font. It stops after the first
		/// newline, keeping the newline. When a prefix first reaches wid, it drops that prefix's
		/// last three characters and appends "...". For example, if the 12-character prefix is the
		/// first one that is too wide, the result is its first 9 characters plus "...".
		/// </summary>
		public string getOneLineStr(string sourceString,Font font,int wid)
		{
			
			Graphics g=this.CreateGraphics();
			if(sourceString!="")
			{
				string temp;
				// The loop starts at 1 and ends at Length-1, so the full string is never measured.
				// A string whose last character alone pushes it past wid is returned whole.
				for ( int i = 1; i < sourceString.Length; i++)
				{
					temp=sourceString.Substring(0,i);
					// The first newline ends the result here, and the newline stays in the
					// returned text.
					if(temp.EndsWith("\n"))
					{
						g.Dispose();
						return temp;
					}
					if(g.MeasureString(temp,font).Width>=wid)
					{
						// Three characters are cut and three dots added, so the result stays at
						// about the width of the prefix that first overflowed.
						temp=temp.Substring(0,temp.Length-3);
						temp=temp+"...";
						g.Dispose();
						return temp;
					}			
				}
			}
			g.Dispose();
			// An empty string, or one with no newline that fits, is returned unchanged.
			return sourceString;
		}

		/// <summary>
		/// Lays out the whole form. It fills the working area, sizes the header, and stacks a
		/// caption Label and a value Label per non-empty field inside panel2. Each pair advances
		/// startHeight by its value height, and the total then decides between a scroll bar and a
		/// fixed panel. It runs again on every resize, so the controls are reused and their text
		/// rebuilt.
		/// </summary>
		private void ExistUserProfile_Resize(object sender, System.EventArgs e)
		{
			// The form is forced to the working area's width, and to its height minus the form's
			// own top, so its bottom edge meets the bottom of the working area.
			this.Width=Screen.PrimaryScreen.WorkingArea.Width;
			this.Height=Screen.PrimaryScreen.WorkingArea.Height-this.Location.Y;
			// Sends panel1 behind the form's other children, so any other control on the form
			// draws on top of it.
			panel1.SendToBack();
			ArrayList txtarr=new ArrayList();
			Graphics g=this.CreateGraphics();


			Font largeTextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
			// Scroll step per unit: one "Agy" line height in titleFont plus 3*yRes of spacing.
			this.textHeight=((int)(g.MeasureString("Agy",titleFont).Height)+(int)(3*yRes));
			// Per-line height for value Labels, taken from the widest caption string in bold plus
			// 4*yRes.
			this.Sonbolheight=(int)(g.MeasureString("Organization: ",largeTextFont).Height)+(int)(4*yRes);


			

			// The header spans the full width and is yRes*40 tall, for example 38 pixels at 96
			// DPI. Invalidating it repaints the photo and name at the new size.
			titelPanel.Width=this.Width;
			titelPanel.Height=(int)(yRes*40);
			titelPanel.Location=new Point(0,0);
			titelPanel.Invalidate();
			
			int startHeight=0;
			int startWidth=0;

			// panel2 starts just under the header, the same yRes*40 that titelPanel is tall, and
			// that is also the Top that scroll Value 0 gives.
			panel2.Location=new Point(0,(int)(yRes*40));
			
			if(targetUser.FirstName!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("FirstName: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("FirstName: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;

				// The Contains check stops the same Label from being added twice when the form is
				// resized again.
				if(!panel2.Controls.Contains(firstname))
				{
					panel2.Controls.Add(firstname);
				}
				firstname.Font=titleFont;
				firstname.Location=new Point(startWidth,startHeight);
				firstname.Size=new Size(width1,height1);
				firstname.Text="FirstName: ";
				startWidth+=firstname.Width;


				// On a repeated pass the value Label already holds text from the previous layout.
				// Because the loop below appends, that text is cleared first.
				if(!panel2.Controls.Contains(firstnametext))
				{
					panel2.Controls.Add(firstnametext);
				}
				else
				{
					// Without this reset the value would be shown twice after the second resize.
					firstnametext.Text="";
				}

				firstnametext.Location=new Point(startWidth,startHeight);

				// The value alone is wrapped to what is left of the row: form width minus yRes*12
				// minus the caption width.
				PicoSplash.picoModel.getTextLines(targetUser.FirstName,textFont,txtarr,this.Width-(int)(yRes*12)-firstname.Width);
				// The wrapped lines are joined with no separator, and each one reserves
				// Sonbolheight of height. For example, three lines at 20 pixels make a 60-pixel
				// Label.
				for (int i = 0; i < txtarr.Count; i++)
				{
					firstnametext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				// The value Label gets the width the text was wrapped to, and the reserved height,
				// so it lines up with the caption on its left.
				firstnametext.Size=new Size(this.Width-(int)(yRes*12)-firstname.Width,height2);
				firstnametext.Font=textFont;
				startWidth=0;
				// The next field starts below this one's full value height, and startWidth goes
				// back to the left edge.
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.LastName!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("LastName: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("LastName: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(lastname))
				{
					panel2.Controls.Add(lastname);
				}
				lastname.Font=titleFont;
				lastname.Location=new Point(startWidth,startHeight);
				lastname.Size=new Size(width1,height1);
				lastname.Text="LastName: ";

				startWidth+=lastname.Width;


				if(!panel2.Controls.Contains(lastnametext))
				{
					panel2.Controls.Add(lastnametext);
				}
				else
				{
					lastnametext.Text="";
				}
				lastnametext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.LastName,textFont,txtarr,this.Width-(int)(yRes*12)-lastname.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					lastnametext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				lastnametext.Size=new Size(this.Width-(int)(yRes*12)-lastname.Width,height2);
				lastnametext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.Email!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Email: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Email: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(email))
				{
					panel2.Controls.Add(email);
				}
				email.Font=titleFont;
				email.Location=new Point(startWidth,startHeight);
				email.Size=new Size(width1,height1);
				email.Text="Email: ";
				startWidth+=email.Width;


				if(!panel2.Controls.Contains(emailtext))
				{
					panel2.Controls.Add(emailtext);
				}	
				else
				{
					emailtext.Text="";
				}
				emailtext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.Email,textFont,txtarr,this.Width-(int)(yRes*12)-email.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					emailtext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				emailtext.Size=new Size(this.Width-(int)(yRes*12)-email.Width,height2);
				emailtext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();



			}
			if(targetUser.MobileNumber!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Mobile Number: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Mobile Number: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(mobile))
				{
					panel2.Controls.Add(mobile);
				}
				mobile.Font=titleFont;
				mobile.Location=new Point(startWidth,startHeight);
				mobile.Size=new Size(width1,height1);
				mobile.Text="Mobile Number: ";
				startWidth+=mobile.Width;
				if(!panel2.Controls.Contains(mobiletext))
				{
					panel2.Controls.Add(mobiletext);
				}
				else
				{
					mobiletext.Text="";
				}
				mobiletext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.MobileNumber,textFont,txtarr,this.Width-(int)(yRes*12)-mobile.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					mobiletext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				mobiletext.Size=new Size(this.Width-(int)(yRes*12)-mobile.Width,height2);
				mobiletext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.Birthday!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Birthday: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Birthday: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(Birthday))
				{
					panel2.Controls.Add(Birthday);
				}
				Birthday.Font=titleFont;
				Birthday.Location=new Point(startWidth,startHeight);
				Birthday.Size=new Size(width1,height1);
				Birthday.Text="Birthday: ";
				startWidth+=Birthday.Width;
				if(!panel2.Controls.Contains(Birthdaytext))
				{
					panel2.Controls.Add(Birthdaytext);
				}
				else
				{
					Birthdaytext.Text="";
				}
				PicoSplash.picoModel.getTextLines(targetUser.Birthday,textFont,txtarr,this.Width-(int)(yRes*12)-Birthday.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					Birthdaytext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				Birthdaytext.Size=new Size(this.Width-(int)(yRes*12)-Birthday.Width,height2);
				Birthdaytext.Font=textFont;
				Birthdaytext.Location=new Point(startWidth,startHeight);
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			// Gender is always laid out. The Male branch uses the caption height for its row,
			// while the Female and Unspecified branches use Sonbolheight.
			if(targetUser.Gender==1)
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Gender: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Gender: ",xxtextFont).Height) +(int)(4*yRes);
				// For Male the row height is the caption Label's height, not Sonbolheight, so this
				// row can differ slightly in height from the Female and Unspecified rows.
				int height2=height1;
				if(!panel2.Controls.Contains(gender))
				{
					panel2.Controls.Add(gender);
				}
				gender.Font=titleFont;
				gender.Location=new Point(startWidth,startHeight);
				gender.Size=new Size(width1,height1);
				gender.Text="Gender: ";
				startWidth+=gender.Width;
				if(!panel2.Controls.Contains(gendertext))
				{
					panel2.Controls.Add(gendertext);
				}
				else
				{
					gendertext.Text="";
				}
				gendertext.Location=new Point(startWidth,startHeight);
				gendertext.Size=new Size(this.Width-(int)(yRes*12)-gender.Width,height2);
				gendertext.Text="Male";
				gendertext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
			}
			else if(targetUser.Gender==2)
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Gender: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Gender: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=Sonbolheight;
				if(!panel2.Controls.Contains(gender))
				{
					panel2.Controls.Add(gender);
				}
				gender.Font=titleFont;
				gender.Location=new Point(startWidth,startHeight);
				gender.Size=new Size(width1,height1);
				gender.Text="Gender: ";
				startWidth+=gender.Width;
				if(!panel2.Controls.Contains(gendertext))
				{
					panel2.Controls.Add(gendertext);
				}
				else
				{
					gendertext.Text="";
				}
				gendertext.Location=new Point(startWidth,startHeight);
				gendertext.Size=new Size(this.Width-(int)(yRes*12)-gender.Width,height2);
				gendertext.Text="Female";
				gendertext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				
			}
			else 
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Gender: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Gender: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=Sonbolheight;
				if(!panel2.Controls.Contains(gender))
				{
					panel2.Controls.Add(gender);
				}
				gender.Font=titleFont;
				gender.Location=new Point(startWidth,startHeight);
				gender.Size=new Size(width1,height1);
				gender.Text="Gender: ";
				startWidth+=gender.Width;
				if(!panel2.Controls.Contains(gendertext))
				{
					panel2.Controls.Add(gendertext);
				}
				else
				{
					gendertext.Text="";
				}
				gendertext.Location=new Point(startWidth,startHeight);
				gendertext.Size=new Size(this.Width-(int)(yRes*12)-gender.Width,height2);
				gendertext.Text="Unspecified";
				gendertext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
			}
			if(targetUser.City!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("City: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("City: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(city))
				{
					panel2.Controls.Add(city);
				}
				city.Font=titleFont;
				city.Location=new Point(startWidth,startHeight);
				city.Size=new Size(width1,height1);
				city.Text="City: ";
				startWidth+=city.Width;
				if(!panel2.Controls.Contains(citytext))
				{
					panel2.Controls.Add(citytext);
				}
				else
				{
					citytext.Text="";
				}
				citytext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.City,textFont,txtarr,this.Width-(int)(yRes*12)-city.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					citytext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				citytext.Size=new Size(this.Width-(int)(yRes*12)-city.Width,height2);
				citytext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();

			}
			if(targetUser.Country!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Country: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Country: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(country))
				{
					panel2.Controls.Add(country);
				}
				country.Font=titleFont;
				country.Location=new Point(startWidth,startHeight);
				country.Size=new Size(width1,height1);
				country.Text="Country: ";
				startWidth+=country.Width;
				if(!panel2.Controls.Contains(countrytext))
				{
					panel2.Controls.Add(countrytext);
				}
				else
				{
					countrytext.Text="";
				}
				countrytext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.Country,textFont,txtarr,this.Width-(int)(yRes*12)-country.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					countrytext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				countrytext.Size=new Size(this.Width-(int)(yRes*12)-country.Width,height2);
				countrytext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.State!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("State: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("State: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(state))
				{
					panel2.Controls.Add(state);
				}
				state.Font=titleFont;
				state.Location=new Point(startWidth,startHeight);
				state.Size=new Size(width1,height1);
				state.Text="State: ";
				startWidth+=state.Width;
				if(!panel2.Controls.Contains(statetext))
				{
					panel2.Controls.Add(statetext);
				}
				else
				{
					statetext.Text="";
				}
				statetext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.State,textFont,txtarr,this.Width-(int)(yRes*12)-state.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					statetext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				statetext.Size=new Size(this.Width-(int)(yRes*12)-state.Width,height2);
				statetext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.AboutMe!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("About Me: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("About Me: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(aboutme))
				{
					panel2.Controls.Add(aboutme);
				}
				aboutme.Font=titleFont;
				aboutme.Location=new Point(startWidth,startHeight);
				aboutme.Size=new Size(width1,height1);
				aboutme.Text="About Me: ";
				startWidth+=aboutme.Width;
				if(!panel2.Controls.Contains(aboutmetext))
				{
					panel2.Controls.Add(aboutmetext);
				}
				else
				{
					aboutmetext.Text="";
				}
				aboutmetext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.AboutMe,textFont,txtarr,this.Width-(int)(yRes*12)-aboutme.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					aboutmetext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				aboutmetext.Size=new Size(this.Width-(int)(yRes*12)-aboutme.Width,height2);
				aboutmetext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.Homepage!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("HomePage: ",titleFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("HomePage: ",titleFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(homepage))
				{
					panel2.Controls.Add(homepage);
				}
				homepage.Font=titleFont;
				homepage.Location=new Point(startWidth,startHeight);
				homepage.Size=new Size(width1,height1);
				homepage.Text="HomePage: ";
				startWidth+=homepage.Width;
				if(!panel2.Controls.Contains(homepagetext))
				{
					panel2.Controls.Add(homepagetext);
				}
				else
				{
					homepagetext.Text="";
				}
				homepagetext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.Homepage,textFont,txtarr,this.Width-(int)(yRes*12)-homepage.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					homepagetext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				homepagetext.Size=new Size(this.Width-(int)(yRes*12)-homepage.Width,height2);
				homepagetext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.Interests!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Interests: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Interests: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(Interests))
				{
					panel2.Controls.Add(Interests);
				}
				Interests.Font=titleFont;
				Interests.Location=new Point(startWidth,startHeight);
				Interests.Size=new Size(width1,height1);
				Interests.Text="Interests: ";
				startWidth+=Interests.Width;

				if(!panel2.Controls.Contains(Intereststext))
				{
					panel2.Controls.Add(Intereststext);
				}
				else
				{
					Intereststext.Text="";
				}
				Intereststext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.Interests,textFont,txtarr,this.Width-(int)(yRes*12)-Interests.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					Intereststext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				Intereststext.Size=new Size(this.Width-(int)(yRes*12)-Interests.Width,height2);
				Intereststext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.Occupation!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Occupation: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Occupation: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(Occupation))
				{
					panel2.Controls.Add(Occupation);
				}
				Occupation.Font=titleFont;
				Occupation.Location=new Point(startWidth,startHeight);
				Occupation.Size=new Size(width1,height1);
				Occupation.Text="Occupation: ";
				startWidth+=Occupation.Width;
				if(!panel2.Controls.Contains(Occupationtext))
				{
					panel2.Controls.Add(Occupationtext);
				}
				else
				{
					Occupationtext.Text="";
				}
				Occupationtext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.Occupation,textFont,txtarr,this.Width-(int)(yRes*12)-Occupation.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					Occupationtext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				Occupationtext.Size=new Size(this.Width-(int)(yRes*12)-Occupation.Width,height2);
				Occupationtext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.Organization!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("Organization: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("Organization: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(Organization))
				{
					panel2.Controls.Add(Organization);
				}
				Organization.Font=titleFont;
				Organization.Location=new Point(startWidth,startHeight);
				Organization.Size=new Size(width1,height1);
				Organization.Text="Organization: ";
				startWidth+=Organization.Width;
				if(!panel2.Controls.Contains(Organizationtext))
				{
					panel2.Controls.Add(Organizationtext);
				}
				else
				{
					Organizationtext.Text="";
				}
				Organizationtext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.Organization,textFont,txtarr,this.Width-(int)(yRes*12)-Organization.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					Organizationtext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				Organizationtext.Size=new Size(this.Width-(int)(yRes*12)-Organization.Width,height2);
				Organizationtext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}
			if(targetUser.ZipCode!="")
			{
				Font xxtextFont=new Font(FontFamily.GenericSerif,9, FontStyle.Bold); 
				int width1=(int)(g.MeasureString("ZipCode: ",xxtextFont).Width) +(int)(2*yRes);
				int height1=(int)(g.MeasureString("ZipCode: ",xxtextFont).Height) +(int)(4*yRes);
				int height2=0;
				if(!panel2.Controls.Contains(ZipCode))
				{
					panel2.Controls.Add(ZipCode);
				}
				ZipCode.Font=titleFont;
				ZipCode.Location=new Point(startWidth,startHeight);
				ZipCode.Size=new Size(width1,height1);
				ZipCode.Text="ZipCode: ";
				startWidth+=ZipCode.Width;
				if(!panel2.Controls.Contains(ZipCodetext))
				{
					panel2.Controls.Add(ZipCodetext);
				}
				else
				{
					ZipCodetext.Text="";
				}
				ZipCodetext.Location=new Point(startWidth,startHeight);
				PicoSplash.picoModel.getTextLines(targetUser.ZipCode,textFont,txtarr,this.Width-(int)(yRes*12)-ZipCode.Width);
				for (int i = 0; i < txtarr.Count; i++)
				{
					ZipCodetext.Text+=txtarr[i];
					height2+=Sonbolheight;

				}
				ZipCodetext.Size=new Size(this.Width-(int)(yRes*12)-ZipCode.Width,height2);
				ZipCodetext.Font=textFont;
				startWidth=0;
				startHeight+=height2;
				txtarr.Clear();
			}

			// If the rows overflow the form below the header, panel2 keeps its full height and is
			// scrolled. Otherwise everything fits and the scroll bar is hidden.
			if(startHeight>this.Height-titelPanel.Height)
			{
				panel2.Height=startHeight;
				// The panel is narrowed by the scroll bar's width, 10*yRes, so the bar does not
				// cover the text.
				panel2.Width=this.Width-(int)(10*yRes);
				this.vScrollBar1.Visible=true;
				// Each layout starts scrolled to the top, matching the Top already given to panel2
				// above.
				this.vScrollBar1.Value=0;
				this.vScrollBar1.Width=(int)(10*yRes);
				this.vScrollBar1.Height=(panel1.Height-(int)(yRes*40));
				this.vScrollBar1.Location=new Point(this.Width-(int)(10*yRes),titelPanel.Height);
				this.vScrollBar1.Minimum=0;
				// Maximum counts how many Sonbolheight units of content lie below panel1's visible
				// area, rounded up by the check below. For example, startHeight 400, header 38 and
				// panel1 height 268 give 170 overflow pixels, and with Sonbolheight 20 that is 8
				// plus a remainder, so Maximum becomes 9.
				this.vScrollBar1.Maximum=((startHeight+titelPanel.Height-panel1.Height)/Sonbolheight);
				// A partial last unit still needs one more step, so the last rows can be scrolled
				// into view.
				if(((startHeight+titelPanel.Height-panel1.Height)%Sonbolheight)!=0)
				{
					vScrollBar1.Maximum+=1;
				}
				// With LargeChange at 1, the highest Value the user can reach with the scroll bar
				// equals Maximum, so the count computed above is fully reachable.
				this.vScrollBar1.LargeChange=1;
			}
			else
			{
				// All rows fit, so panel2 takes the full width and no scrolling is possible.
				panel2.Height=startHeight;
				panel2.Width=this.Width;
				this.vScrollBar1.Visible=false;
			}
			g.Dispose();
		}

		/// <summary>
		/// Lets the device's Up and Down keys scroll the profile by moving the scroll bar. Each
		/// change raises ValueChanged, which moves panel2.
		/// </summary>
		private void ExistUserProfile_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys are ignored while the content fits and the bar is hidden. The bounds checks
			// keep Value between 0 and Maximum, so setting it never throws.
			if(vScrollBar1.Visible)
			{
				if(e.KeyCode == Keys.Up)
				{
					// decrease the position by 1
					if(vScrollBar1.Value > 0)
						vScrollBar1.Value -= 1;
				}
				else if(e.KeyCode == Keys.Down)
				{
					// increase the position by 1
					if(vScrollBar1.Value < vScrollBar1.Maximum)
						vScrollBar1.Value += 1;
				}
			}
		}

		/// <summary>
		/// Back closes this form.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Edit hands off to the shared model's full-profile flow, and this form stays open.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			PicoSplash.picoModel.InitiateFullUserProfile();
		}
	}
}
