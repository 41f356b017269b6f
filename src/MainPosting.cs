using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PicoBlogger
{
	/// <summary>
	/// Summary description for MainPosting.
	/// </summary>
	public class MainPosting : PicoForm
	{
		// my variables
		private ArrayList outBox = new ArrayList();
        private ArrayList failed = new ArrayList();
        private ArrayList Drafts = new ArrayList();

		private PostItem currentItem; 

		private UserPostInfo currentPosting;
		
		private int progValue;
		private byte semaphore = Convert.ToByte('T');

		private int TextHeight;
		private int ImageHeight;
		private int ImageWidth;
		private int progressWidth;
		private Font textFont=new Font(FontFamily.GenericSerif,8,FontStyle.Regular);
		private int prevProgValue;

		private float xRes;
		private float yRes;

		private int selectedOutboxIndex;
		private int totalOutboxElements;
		private int noShowoutboxItems;

		private int selectedDraftIndex;
		private int totalDraftElements;
		private int noShowDraftItems;

		private Size newSize;

		private int tabPgaeIndex;
		private bool readPost;
		private Thread thRunProgress;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem deleteMenu;
		private System.Windows.Forms.MenuItem stopMenu;
		private System.Windows.Forms.MenuItem editMenu;
		private System.Windows.Forms.Label emptyLabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		private System.Windows.Forms.Panel failedPanel;
		private System.Windows.Forms.Panel pendingPanel;
		private System.Windows.Forms.Panel CurrentPostingPanel;
		private System.Windows.Forms.Panel savedPanel;
		private System.Windows.Forms.ProgressBar SendingProg;
		private System.Windows.Forms.MenuItem retryMenu;
		private System.Windows.Forms.MenuItem menuItem3;

		public MainPosting(int index)
		{
			tabPgaeIndex=index;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Resource strings are loaded first. The tab-specific "Drafts" or "OutBox" label below
			// then overrides the designer text.
			UpdateUI();
            if (index == 0)	// for outbox
            {
                menuItem3.Text = "Drafts";
            }
            else	// for draft folder
            {
                menuItem3.Text = "OutBox";
            }
			Graphics formGraphics=this.CreateGraphics();

			// This is a scale factor per 100 dpi, used to size the scroll bar as 10*xRes pixels.
			// At 96 dpi that is 9.6, so the bar is 9 pixels wide after the int cast.
			xRes=formGraphics.DpiX/100;
			yRes=formGraphics.DpiY/100;
			TextHeight=(int)formGraphics.MeasureString("A",textFont).Height;
			// This width is reserved so the progress bar leaves room for a percentage of up to
			// "000%".
			progressWidth=(int)formGraphics.MeasureString("000%",textFont).Width;
			// This is the starting thumbnail height: four text lines plus 9 pixels of margin. The
			// run methods later reset it to two lines plus 3 pixels, and rows and scrolling use
			// that smaller value.
			ImageHeight=4*TextHeight+9;
			// Thumbnails keep a 4:3 width-to-height box. For example, an ImageHeight of 29 gives
			// an ImageWidth of 38 through integer division.
			ImageWidth=4*ImageHeight/3;			

			formGraphics.Dispose();

			savedPanel.Location=new Point(0,0);
		
			// find the maximum number of items to show in
			// a panel
			noShowoutboxItems=this.Height/(ImageHeight+10);
			noShowDraftItems=this.Height/(ImageHeight+10);

			// temp variable to calculate the total height of
			// scroll bars
			int totalHeight=0;

			// In the outbox, rows are ordered as follows: the current posting first, then pending
			// posts, then failed posts. selectedOutboxIndex counts rows in that same order, with 0
			// meaning the current posting.
			if(tabPgaeIndex==0)			// for outbox
			{
				// first read all the outbox's post info from database
				currentPosting=PicoSplash.picoModel.picoDb.getCurrentPostItem();
				outBox=PicoSplash.picoModel.picoDb.getPendingPosts();
				failed=PicoSplash.picoModel.picoDb.getFailedPosts();

				//  fill the outbox panels with post info
				runCurrentPostProgress();
				runCurrentPendingProgress();
				runCurrentFailedProgress();
		
				retryMenu.Text="Retry";
				// calculate the total height
				totalOutboxElements=0;

				if(currentPosting!=null)
				{
					totalOutboxElements++;
					runCurrentPostProgress();
					// runCurrentPostProgress has just created a new currentItem, so this line is
					// reached only when currentPosting is non-null.
					currentItem.Location=new Point(0,0);
					totalHeight+=ImageHeight+10;
					CurrentPostingPanel.Visible=true;
				}
				else
					CurrentPostingPanel.Visible=false;

				if(outBox.Count>0)
				{
					totalOutboxElements+=outBox.Count;
					runCurrentPendingProgress();
					totalHeight+=(outBox.Count)*(10+ImageHeight);
					pendingPanel.Visible=true;
				}
				else
					pendingPanel.Visible=false;

				if(failed.Count>0)
				{
					totalOutboxElements+=failed.Count;
					runCurrentFailedProgress();
					totalHeight+=(failed.Count)*(10+ImageHeight);
					failedPanel.Visible=true;
				}
				else
					failedPanel.Visible=false;
				
				// based on the heights we decide on wheter or not
				// we need to show scroll bar
				if(totalHeight>this.Height)
				{
					vScrollBar1.Visible=true;
					vScrollBar1.Location=new Point((int)(this.Width-10*xRes),0);
					vScrollBar1.Size=new Size((int)(10*xRes),this.Height);

					// find the total number of scroll clicks
					vScrollBar1.Maximum=((totalHeight-this.Height)/(10+ImageHeight))+1;				
					// With LargeChange 1, one click scrolls one row, matching the row-sized offset
					// in vScrollBar1_ValueChanged.
					vScrollBar1.LargeChange=1;
					panel1.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
				}
				else
				{
					vScrollBar1.Visible=false;
					panel1.Size=new Size(this.Width,totalHeight);
				}

				panel1.Location=new Point(0,0);

				if(totalOutboxElements>0)
				{
					emptyLabel.Visible=false;
					panel1.Visible=true;
				}
				else
				{
					panel1.Visible=false;
					emptyLabel.Visible=true;
					
					retryMenu.Enabled=false;
					stopMenu.Enabled=false;
					deleteMenu.Enabled=false;
					editMenu.Enabled=false;
					// The empty label is centred on the form; its designer location is only a
					// placeholder.
					emptyLabel.Location=new Point((this.Width-emptyLabel.Width)/2,(this.Height-emptyLabel.Height)/2);
				}
			}// end of outbox 
			else	// drafts
			{
				retryMenu.Text="Post";
				Drafts=PicoSplash.picoModel.picoDb.getSavedPosts();

				// fill the draft panels with posts info
				runSavedPosts();	

				// calculate the heght with number of posts
				totalHeight=(Drafts.Count)*(10+ImageHeight);
				if(totalHeight>this.Height)
				{
					vScrollBar1.Visible=true;
					vScrollBar1.Location=new Point((int)(this.Width-10*xRes),0);
					vScrollBar1.Size=new Size((int)(10*xRes),this.Height);

					// find the total number of scroll clicks
					vScrollBar1.Maximum=((totalHeight-this.Height)/(10+ImageHeight))+1;				
					vScrollBar1.LargeChange=1;
					
					savedPanel.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
					panel1.Size=new Size(this.Width-(int)(10*xRes),totalHeight);

				}
				else
				{
					vScrollBar1.Visible=false;
					vScrollBar1.Size=new Size(this.Width,totalHeight);
					panel1.Size=new Size(this.Width,totalHeight);
				}

				if(Drafts.Count>0)
				{
					savedPanel.Visible=true;
					panel1.Visible=true;
					totalDraftElements=Drafts.Count;

					// read the post info
					runSavedPosts();		
			
				}
				else
				{
					emptyLabel.Visible=true;
					
					retryMenu.Enabled=false;
					stopMenu.Enabled=false;
					deleteMenu.Enabled=false;
					editMenu.Enabled=false;
					savedPanel.Visible=false;
					panel1.Visible=false;

					emptyLabel.Location=new Point((this.Width-emptyLabel.Width)/2,(this.Height-emptyLabel.Height)/2);
				}
			}//end of Draft
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// A progress reader still waiting on the sending service ends with the form.
			if( disposing && thRunProgress != null )
			{
				thRunProgress.Abort();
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
			this.retryMenu = new System.Windows.Forms.MenuItem();
			this.deleteMenu = new System.Windows.Forms.MenuItem();
			this.stopMenu = new System.Windows.Forms.MenuItem();
			this.editMenu = new System.Windows.Forms.MenuItem();
			this.emptyLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.savedPanel = new System.Windows.Forms.Panel();
			this.failedPanel = new System.Windows.Forms.Panel();
			this.pendingPanel = new System.Windows.Forms.Panel();
			this.CurrentPostingPanel = new System.Windows.Forms.Panel();
			this.SendingProg = new System.Windows.Forms.ProgressBar();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.CurrentPostingPanel.SuspendLayout();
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
			this.menuItem2.MenuItems.Add(this.retryMenu);
			this.menuItem2.MenuItems.Add(this.deleteMenu);
			this.menuItem2.MenuItems.Add(this.stopMenu);
			this.menuItem2.MenuItems.Add(this.editMenu);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.Text = "Options";
			// 
			// retryMenu
			// 
			this.retryMenu.Text = "Retry";
			this.retryMenu.Click += new System.EventHandler(this.retryMenu_Click);
			// 
			// deleteMenu
			// 
			this.deleteMenu.Text = "Delete";
			this.deleteMenu.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// stopMenu
			// 
			this.stopMenu.Text = "Stop";
			this.stopMenu.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// editMenu
			// 
			this.editMenu.Text = "Edit";
			this.editMenu.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// emptyLabel
			// 
			this.emptyLabel.Location = new System.Drawing.Point(34, 138);
			this.emptyLabel.Name = "emptyLabel";
			this.emptyLabel.Size = new System.Drawing.Size(127, 22);
			this.emptyLabel.Text = "( Empty )";
			this.emptyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.savedPanel);
			this.panel1.Controls.Add(this.failedPanel);
			this.panel1.Controls.Add(this.pendingPanel);
			this.panel1.Controls.Add(this.CurrentPostingPanel);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(135, 180);
			this.panel1.Visible = false;
			// 
			// savedPanel
			// 
			this.savedPanel.Location = new System.Drawing.Point(64, 55);
			this.savedPanel.Name = "savedPanel";
			this.savedPanel.Size = new System.Drawing.Size(86, 46);
			this.savedPanel.Visible = false;
			// 
			// failedPanel
			// 
			this.failedPanel.Location = new System.Drawing.Point(23, 119);
			this.failedPanel.Name = "failedPanel";
			this.failedPanel.Size = new System.Drawing.Size(86, 46);
			this.failedPanel.Visible = false;
			// 
			// pendingPanel
			// 
			this.pendingPanel.Location = new System.Drawing.Point(23, 67);
			this.pendingPanel.Name = "pendingPanel";
			this.pendingPanel.Size = new System.Drawing.Size(86, 46);
			this.pendingPanel.Visible = false;
			// 
			// CurrentPostingPanel
			// 
			this.CurrentPostingPanel.Controls.Add(this.SendingProg);
			this.CurrentPostingPanel.Location = new System.Drawing.Point(14, 3);
			this.CurrentPostingPanel.Name = "CurrentPostingPanel";
			this.CurrentPostingPanel.Size = new System.Drawing.Size(86, 46);
			this.CurrentPostingPanel.Visible = false;
			// 
			// SendingProg
			// 
			this.SendingProg.Location = new System.Drawing.Point(20, 24);
			this.SendingProg.Name = "SendingProg";
			this.SendingProg.Size = new System.Drawing.Size(63, 10);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(164, 0);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(12, 180);
			this.vScrollBar1.TabIndex = 0;
			this.vScrollBar1.Visible = false;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Drafts";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click_1);
			// 
			// MainPosting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.emptyLabel);
			this.Menu = this.mainMenu1;
			this.Name = "MainPosting";
			this.Text = "MainPosting";
			this.panel1.ResumeLayout(false);
			this.CurrentPostingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void UpdateUI()
		{
			if(tabPgaeIndex==0)
				this.Text=PicoSplash.picoModel.picoResourceManager.GetString("OutBoxForm");
			else
				this.Text=PicoSplash.picoModel.picoResourceManager.GetString("DraftsForm");

			menuItem1.Text=PicoSplash.picoModel.picoResourceManager.GetString("BackMenue"); 
			menuItem2.Text=PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue"); 
			deleteMenu.Text=PicoSplash.picoModel.picoResourceManager.GetString("DeleteMenue");
			stopMenu.Text =PicoSplash.picoModel.picoResourceManager.GetString("StopMenue");
			editMenu.Text =PicoSplash.picoModel.picoResourceManager.GetString("EditMenue");
		}
		// Create visual controls from the UserPostInfo object
		// which contains the currently sending post info.
		public void runCurrentPostProgress()
		{		
			if(currentPosting!=null)
			{
				CurrentPostingPanel.Visible=true;
				// align the panel and clear all others
				ImageHeight=(2*TextHeight)+3;
				ImageWidth=4*ImageHeight/3;
				CurrentPostingPanel.Location=new Point(0,0);
				// The current post takes one fixed row at the top: 10 pixels of padding plus the
				// thumbnail height.
				CurrentPostingPanel.Size=new Size(this.Width,10+ImageHeight);
				// Old children are cleared because each refresh builds a new PostItem. SendingProg
				// is added again below so that it stays inside this panel.
				CurrentPostingPanel.Controls.Clear();
				emptyLabel.Visible=false;

				Bitmap tempBitMap;

				try
				{
					// A postType of 0 means a text post. Only photo posts load a real image, taken
					// from their first attachment path.
					if(currentPosting.postType==0)
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
					else if(currentPosting.postType==ThumbnailType.Generic)
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
					else if(currentPosting.postType==ThumbnailType.Audio)
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
					else if(currentPosting.postType==ThumbnailType.Video)
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
					else if(currentPosting.postType==ThumbnailType.Photo)
						tempBitMap=new Bitmap((string)currentPosting.attachmentPaths[0]);
					else
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
				}
				catch(Exception)
				{
					// Any failure, such as a missing attachment file or an empty path list, falls
					// back to the ImageNotFound picture, so a row is always drawn.
					tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
				}
					
				// This fits the bitmap inside the ImageWidth x ImageHeight box while keeping its
				// aspect ratio. The result goes into the newSize field.
				PicoSplash.picoModel.CalculateWithAspectRatio(new Size(tempBitMap.Width,tempBitMap.Height),new Size(ImageWidth,ImageHeight),out newSize);
				Image resizedImage=PicoModel.GetmostRecentImage(tempBitMap,newSize.Width,newSize.Height);
				
				currentItem=new PostItem(resizedImage);
				currentItem.activeItem=true;
				currentItem.itemState="Sending";
				
				// A null or empty title is shown as "Untitled Post". The same rule applies in
				// every list.
				if(currentPosting.titel==null || currentPosting.titel=="")
					currentItem.itemTitel="Untitled Post";
				else
					currentItem.itemTitel=currentPosting.titel;

				currentItem.itemTotalSize=currentPosting.sizeString;
				currentItem.PostIndex=currentPosting.index;
				currentItem.KeyDown +=new KeyEventHandler(currentItem_KeyDown);
				currentItem.GotFocus +=new EventHandler(currentItem_GotFocus);

				// When selection index 0 is already chosen, the rebuilt current item takes the
				// selection and the focus again after a refresh.
				if(selectedOutboxIndex==0)	// refreshing the PostItem(currentItem)
				{
					currentItem.selectedItem=true;
					currentItem.Focus();
				}
				else
					currentItem.selectedItem=false;

				// add the controls
				CurrentPostingPanel.Controls.Add(currentItem);
				CurrentPostingPanel.Controls.Add(SendingProg);
				
				currentItem.Location=new Point(0,0);
				currentItem.Size=new Size(this.Width,10+ImageHeight);

				SendingProg.Value=progValue;
				SendingProg.Visible=true;
				// The bar sits to the right of the thumbnail and one text line down, below the
				// title.
				SendingProg.Location=new Point(10+ImageWidth,8+TextHeight);
				// The width leaves space for the thumbnail, the percentage text and a 55-pixel
				// margin.
				SendingProg.Size=new Size(this.Width-55-progressWidth-ImageWidth,TextHeight);
				SendingProg.BringToFront();

				// start the thread to read the progress value from socket
				if(progValue<100 && readPost==false)
				{
					// The flag is set before the thread runs, so a second call right after this
					// one does not start a second reader.
					readPost=true;
					thRunProgress=new Thread(new ThreadStart(readSendingProgress));
					thRunProgress.Start();
				}
			}
			else
			{
				SendingProg.Visible=false;
				CurrentPostingPanel.Visible=false;
				// Clearing currentItem makes the handlers that check currentItem for null treat
				// the top row as absent.
				currentItem=null;
			}

			CurrentPostingPanel.Invalidate();
		}

		// generate command buttons based on the selected state
		private void currentItem_GotFocus(object sender, EventArgs e)
		{
			retryMenu.Enabled=false;
			stopMenu.Enabled=true;
			deleteMenu.Enabled=false;
			editMenu.Enabled=false;
		}

		private void currentItem_KeyDown(object sender, KeyEventArgs e)
		{	
			switch(e.KeyCode)
			{
				case Keys.Down:
					nextOutbox_Focus();
					break;
			}
		}
		// generate command buttons based on the selected state
		private void tempPostItemOutbox_GotFocus(object sender, EventArgs e)
		{
			// control the vertical scroll bar
			// Under Mono a row takes the focus when the form is shown, with the bar at its start: the bar is
			// moved only within its range (out of range it throws, and the unhandled error ends the program).
			if(((Control)sender).Bottom>(this.Height-panel1.Top) && vScrollBar1.Value<vScrollBar1.Maximum)
				vScrollBar1.Value+=1;
			else if(((PostItem)sender).ItemOrederNumber-noShowoutboxItems<0 && vScrollBar1.Value>vScrollBar1.Minimum)
				vScrollBar1.Value-=1;

			// control visibility of buttons
			if(selectedOutboxIndex==0 && currentItem!=null)
			{
				retryMenu.Enabled=false;
				stopMenu.Enabled=true;
				deleteMenu.Enabled=false;
				editMenu.Enabled=false;

			}
			else if(outBox.Count>0 && selectedOutboxIndex>0 && selectedOutboxIndex<=pendingPanel.Controls.Count)
			{
				retryMenu.Enabled=false;
				stopMenu.Enabled=false;
				deleteMenu.Enabled=true;
				editMenu.Enabled=false;

			}
			else if(failed.Count>0 && selectedOutboxIndex>outBox.Count && (selectedOutboxIndex)<=(outBox.Count+failedPanel.Controls.Count))
			{
				retryMenu.Enabled=true;
				stopMenu.Enabled=false;
				deleteMenu.Enabled=true;
				editMenu.Enabled=true;

			}
		}

		private void tempPostItemOutbox_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Down:
					nextOutbox_Focus();
					break;
				case Keys.Up:
					prevOutbox_Focus();
					break;
				case Keys.Return:
					// Pressing Enter on a failed row reopens it through InitiateNewPost. Pending
					// rows and the current row ignore Enter.
					if(failed.Count>0 && selectedOutboxIndex>outBox.Count && (selectedOutboxIndex-outBox.Count)<=failed.Count)
					{
						UserPostInfo tempPostItem1=PicoSplash.picoModel.picoDb.
							targetPostItem(((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).PostIndex);

						PicoSplash.picoModel.InitiateNewPost(
										tempPostItem1,
										true,
										false,
										null,0);
																
					}
					break; 
				case Keys.Right:
					// for future enhancemenets
					break;
			}
			panel1.Invalidate();
		}
	
		private void prevOutbox_Focus()
		{
			if(selectedOutboxIndex>0)
			{
				selectedOutboxIndex-=1;

				// Moving up to index 0 selects the current item only if one exists. If none
				// exists, index 0 selects nothing.
				if(selectedOutboxIndex==0 && currentItem!=null)
				{
					DeFocusAllOutbox();
					currentItem.selectedItem=true;
					currentItem.Focus();
					currentItem.Invalidate();
				}
				else if(outBox.Count>0 && selectedOutboxIndex>0 && selectedOutboxIndex<=pendingPanel.Controls.Count)
				{
					DeFocusAllOutbox();
					((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).selectedItem=true;
					((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).Focus();
					((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).Invalidate();
				}
				else if(failed.Count>0 && selectedOutboxIndex>outBox.Count && (selectedOutboxIndex)<=(outBox.Count+failedPanel.Controls.Count))
				{
					DeFocusAllOutbox();
					((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).selectedItem=true;
					((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).Focus();
					((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).Invalidate();		
				}
			}
		}
		private void nextOutbox_Focus()
		{
			// The highest index is pending plus failed. Index 0 is reached only by moving up.
			if(selectedOutboxIndex<(outBox.Count+failed.Count))
			{
				selectedOutboxIndex+=1;

				if(outBox.Count>0 && selectedOutboxIndex>0 && selectedOutboxIndex<=pendingPanel.Controls.Count)
				{
					DeFocusAllOutbox();
					((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).selectedItem=true;
					((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).Focus();
					((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).Invalidate();
				}
				else if(failed.Count>0 && selectedOutboxIndex>outBox.Count && (selectedOutboxIndex)<=(outBox.Count+failedPanel.Controls.Count))
				{
					DeFocusAllOutbox();
					((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).selectedItem=true;
					((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).Focus();
					((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).Invalidate();		
				}
			}
		}
		private void DeFocusAllOutbox()
		{
			if(currentItem!=null)
			{
				if(currentItem.selectedItem==true)
				{
					currentItem.selectedItem=false;
					currentItem.Invalidate();
				}
			}

			for(int i=0;i<failedPanel.Controls.Count;i++)
			{
				if(((PostItem)(failedPanel.Controls[i])).selectedItem==true)
				{
					((PostItem)(failedPanel.Controls[i])).selectedItem=false;
					((PostItem)(failedPanel.Controls[i])).Invalidate();
					// Only one row is selected at a time, so the search stops at the first match
					// in each panel.
					break;
				}
			}
			
			for(int i=0;i<pendingPanel.Controls.Count;i++)
			{
				if(((PostItem)(pendingPanel.Controls[i])).selectedItem==true)
				{
					((PostItem)(pendingPanel.Controls[i])).selectedItem=false;
					((PostItem)(pendingPanel.Controls[i])).Invalidate();
					break;
				}
			}
		}


		/// <summary>
		/// DraftsFolder begins here
		/// </summary>
		#region 
		// generate command buttons based on the selected state
		private void tempPostItemDrafts_GotFocus(object sender, EventArgs e)
		{
			// control the vertical scroll bar
			if(((Control)sender).Bottom>(this.Height-savedPanel.Top) && vScrollBar1.Value<vScrollBar1.Maximum)
				vScrollBar1.Value+=1;
			else if(((PostItem)sender).ItemOrederNumber-noShowDraftItems<0 && vScrollBar1.Value>vScrollBar1.Minimum)
				vScrollBar1.Value-=1;

			retryMenu.Enabled=true;
			stopMenu.Enabled=false;
			deleteMenu.Enabled=true;
			editMenu.Enabled=true;
		}
		private void tempPostItemDrafts_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Down:
					nextDrafts_Focus();
					break;
				case Keys.Up:
					prevDrafts_Focus();
					break;
				case Keys.Return:
					// Draft selection is zero-based, unlike the outbox. Here the index matches
					// savedPanel.Controls directly.
					if(Drafts.Count>0 && selectedDraftIndex>=0 &&
						selectedDraftIndex<Drafts.Count)
					{
						UserPostInfo tempPostItem1=PicoSplash.picoModel.picoDb.
							targetPostItem(((PostItem)(savedPanel.Controls[selectedDraftIndex])).PostIndex);

						// render this post 
						PicoSplash.picoModel.InitiateNewPost(
									tempPostItem1,
									true,
									false,
									null, 0);
						
					}
					break; 
				case Keys.Right:
					// for future enhancemenets
					break;
			}
			savedPanel.Invalidate();
		}
		private void prevDrafts_Focus()
		{
			if(selectedDraftIndex>0)
			{
				selectedDraftIndex-=1;

				DeFocusAllDrafts();

				((PostItem)(savedPanel.Controls[selectedDraftIndex])).selectedItem=true;
				((PostItem)(savedPanel.Controls[selectedDraftIndex])).Focus();
				((PostItem)(savedPanel.Controls[selectedDraftIndex])).Invalidate();
			}
		}
		private void nextDrafts_Focus()
		{
			// This stops at the last draft, so the index never goes past the list.
			if(selectedDraftIndex<Drafts.Count-1)
			{
				selectedDraftIndex+=1;

				DeFocusAllDrafts();
				((PostItem)(savedPanel.Controls[selectedDraftIndex])).selectedItem=true;
				((PostItem)(savedPanel.Controls[selectedDraftIndex])).Focus();
				((PostItem)(savedPanel.Controls[selectedDraftIndex])).Invalidate();
			}
		}
		private void DeFocusAllDrafts()
		{
			for(int i=0;i<savedPanel.Controls.Count;i++)
			{
				if(((PostItem)(savedPanel.Controls[i])).selectedItem==true)
				{
					((PostItem)(savedPanel.Controls[i])).selectedItem=false;
					((PostItem)(savedPanel.Controls[i])).Invalidate();
					break;
				}
			}
		}
		#endregion
		// for pending posts
		public void runCurrentPendingProgress()
		{
			if(outBox.Count>0)
			{
				// align the panel and clear all others
				ImageHeight=(2*TextHeight)+3;
				ImageWidth=4*ImageHeight/3;

				pendingPanel.Controls.Clear();
				UserPostInfo tempPostInfo;
				// generate the thumbnail with title and size of the post
				for(int i=0;i<outBox.Count;i++)
				{
					tempPostInfo=((UserPostInfo)outBox[i]);

					Bitmap tempBitMap;

					try
					{	
						if(tempPostInfo.postType==0)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
						else if(tempPostInfo.postType==ThumbnailType.Generic)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
						else if(tempPostInfo.postType==ThumbnailType.Audio)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
						else if(tempPostInfo.postType==ThumbnailType.Video)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
						else if(tempPostInfo.postType==ThumbnailType.Photo)
							tempBitMap=new Bitmap((string)tempPostInfo.attachmentPaths[0]);
						else
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}
					catch(Exception)
					{
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}
					
					PicoSplash.picoModel.CalculateWithAspectRatio(new Size(tempBitMap.Width,tempBitMap.Height),new Size(ImageWidth,ImageHeight),out newSize);
					Image resizedImage=PicoModel.GetmostRecentImage(tempBitMap,newSize.Width,newSize.Height);
				
					PostItem tempPostItem=new PostItem(resizedImage);
					tempPostItem.activeItem=false;
					tempPostItem.itemState="pending";
					if(tempPostInfo.titel==null || tempPostInfo.titel=="")
						tempPostItem.itemTitel="Untitled Post";
					else
						tempPostItem.itemTitel=tempPostInfo.titel;

					tempPostItem.itemTotalSize=tempPostInfo.sizeString;
					// Pending rows are numbered from 1, because index 0 is kept for the current
					// posting.
					tempPostItem.ItemOrederNumber=i+1;

					tempPostItem.PostIndex=tempPostInfo.index;

					// focus the last selected item
					if(selectedOutboxIndex==tempPostItem.ItemOrederNumber)
					{
						tempPostItem.selectedItem=true;
						tempPostItem.Focus();
					}
					else
						tempPostItem.selectedItem=false;

					tempPostItem.KeyDown +=new KeyEventHandler(tempPostItemOutbox_KeyDown);
					tempPostItem.GotFocus+=new EventHandler(tempPostItemOutbox_GotFocus);

					pendingPanel.Controls.Add(tempPostItem);
				
					// Rows are stacked at fixed row-height steps inside their section panel.
					tempPostItem.Location=new Point(0,i*(10+ImageHeight));
					tempPostItem.Size=new Size(this.Width,10+ImageHeight);
				}	

				pendingPanel.Visible=true;
				// The pending section starts one row down when a current posting fills the top
				// row.
				if(currentPosting!=null)
					pendingPanel.Location=new Point(0,ImageHeight+10);
				else
					pendingPanel.Location=new Point(0,0);
				pendingPanel.Size=new Size(this.Width,outBox.Count*(10+ImageHeight));
			}
			else
			{
				pendingPanel.Visible=false;
			}
		}

		// for failed posts
		public void runCurrentFailedProgress()
		{
			if(failed.Count>0)
			{
				// align the panel and clear all others
				ImageHeight=(2*TextHeight)+3;
				ImageWidth=4*ImageHeight/3;

				failedPanel.Controls.Clear();
				UserPostInfo tempPostInfo;
				// generate the thumbnail with title and size of the post
				for(int i=0;i<failed.Count;i++)
				{
					tempPostInfo=((UserPostInfo)failed[i]);
					Bitmap tempBitMap;
					try
					{
						if(tempPostInfo.postType==0)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
						else if(tempPostInfo.postType==ThumbnailType.Generic)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
						else if(tempPostInfo.postType==ThumbnailType.Audio)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
						else if(tempPostInfo.postType==ThumbnailType.Video)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
						else if(tempPostInfo.postType==ThumbnailType.Photo)
							tempBitMap=new Bitmap((string)tempPostInfo.attachmentPaths[0]);
						else
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}
					catch(Exception)
					{
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}
					// get the resultion and reset accordingly
					PicoSplash.picoModel.CalculateWithAspectRatio(new Size(tempBitMap.Width,tempBitMap.Height),new Size(ImageWidth,ImageHeight),out newSize);
					Image resizedImage=PicoModel.GetmostRecentImage(tempBitMap,newSize.Width,newSize.Height);
				
					PostItem tempPostItem=new PostItem(resizedImage);
					tempPostItem.activeItem=false;
					// Failed rows show the state stored in the database, not a fixed label.
					tempPostItem.itemState=tempPostInfo.state;
					if(tempPostInfo.titel==null || tempPostInfo.titel=="")
						tempPostItem.itemTitel="Untitled Post";
					else
						tempPostItem.itemTitel=tempPostInfo.titel;

					tempPostItem.itemTotalSize=tempPostInfo.sizeString;
					// Failed rows continue the numbering after the pending rows. With 2 pending
					// posts, the first failed row is number 3.
					tempPostItem.ItemOrederNumber=i+1+outBox.Count;
					tempPostItem.PostIndex=tempPostInfo.index;

					// focus the last selected item
					if(selectedOutboxIndex==tempPostItem.ItemOrederNumber)
					{
						tempPostItem.selectedItem=true;
						tempPostItem.Focus();
					}
					else
						tempPostItem.selectedItem=false;

					tempPostItem.KeyDown +=new KeyEventHandler(tempPostItemOutbox_KeyDown);
					tempPostItem.GotFocus+=new EventHandler(tempPostItemOutbox_GotFocus);

					failedPanel.Controls.Add(tempPostItem);
				
					tempPostItem.Location=new Point(0,i*(10+ImageHeight));
					tempPostItem.Size=new Size(this.Width,10+ImageHeight);

				}

				failedPanel.Visible=true;
				int locY=0;

				// The failed section starts below the current row, if there is one, and below all
				// pending rows. With a current post, 2 pending posts and a 39-pixel row, that is y
				// = 117.
				if(currentPosting!=null)
					locY=ImageHeight+10;

				if(outBox.Count>0)
					locY=locY+outBox.Count*(ImageHeight+10);

				failedPanel.Location=new Point(0,locY);
				failedPanel.Size=new Size(this.Width,failed.Count*(10+ImageHeight));

			}
			else
			{
				failedPanel.Visible=false;
			}
		}

		// For saved posts
		public void runSavedPosts()
		{
			if(Drafts.Count>0)
			{
				// align the panel and clear all others
				ImageHeight=(2*TextHeight)+3;
				ImageWidth=4*ImageHeight/3;

				savedPanel.Controls.Clear();
				emptyLabel.Visible=false;

				UserPostInfo tempPostInfo;
				// genrate the thumbnail with title and size of the post
				for(int i=0;i<Drafts.Count;i++)
				{
					tempPostInfo=((UserPostInfo)Drafts[i]);
					Bitmap tempBitMap;
					try
					{	
						if(tempPostInfo.postType==0)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
						else if(tempPostInfo.postType==ThumbnailType.Generic)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
						else if(tempPostInfo.postType==ThumbnailType.Audio)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
						else if(tempPostInfo.postType==ThumbnailType.Video)
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
						else if(tempPostInfo.postType==ThumbnailType.Photo)
							tempBitMap=new Bitmap((string)tempPostInfo.attachmentPaths[0]);
						else
							tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}
					catch(Exception)
					{
						tempBitMap=new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}
					// get the resultion and reset accordingly
					PicoSplash.picoModel.CalculateWithAspectRatio(new Size(tempBitMap.Width,tempBitMap.Height),new Size(ImageWidth,ImageHeight),out newSize);
					Image resizedImage=PicoModel.GetmostRecentImage(tempBitMap,newSize.Width,newSize.Height);
				
					PostItem tempPostItem=new PostItem(resizedImage);
					tempPostItem.activeItem=false;
					tempPostItem.itemState="Saved";
					if(tempPostInfo.titel==null || tempPostInfo.titel=="")
						tempPostItem.itemTitel="Untitled Post";
					else
						tempPostItem.itemTitel=tempPostInfo.titel;

					tempPostItem.itemTotalSize=tempPostInfo.sizeString;

					tempPostItem.PostIndex=tempPostInfo.index;
					// Draft numbering starts at 0, matching selectedDraftIndex.
					tempPostItem.ItemOrederNumber=i;


					// focus the last selected item
					if(selectedDraftIndex==tempPostItem.ItemOrederNumber)
					{
						tempPostItem.selectedItem=true;
						tempPostItem.Focus();
					}
					else
						tempPostItem.selectedItem=false;

					tempPostItem.KeyDown +=new KeyEventHandler(tempPostItemDrafts_KeyDown);
					tempPostItem.GotFocus+=new EventHandler(tempPostItemDrafts_GotFocus);

					savedPanel.Controls.Add(tempPostItem);
				
					tempPostItem.Location=new Point(0,i*(10+ImageHeight));
					tempPostItem.Size=new Size(this.Width,10+ImageHeight);
				}

				savedPanel.Visible=true;
				savedPanel.Size=new Size(this.Width,Drafts.Count*(10+ImageHeight));
			}
			else
			{
				savedPanel.Visible=false;
				emptyLabel.Visible=true;
			}
		}
		
		/* This method is called when the thread starts running
		 * It opens up a connection with the server and reads the
		 * progress value (of the sending post).
		 */
		public void readSendingProgress()
		{
			// This flag stops runCurrentPostProgress from starting a second reader while this one
			// is running. It is cleared only at the end of this method, so a reader that returns
			// early through the outer catch also clears it. A reader that starts the next one
			// leaves it set for that one.
			readPost=true;

			// Progress for the post being sent is read from a sending service on the same device,
			// at this loopback port.
			int port=15021;			// port for sending progress
			IPAddress address=IPAddress.Parse("127.0.0.1");

			try
			{
				TcpClient client=new TcpClient(address.ToString(),port);
				NetworkStream serverStream=client.GetStream();
				
				UserPostInfo readingPost=new UserPostInfo();

				// Both values start at 0, so the first report above 0 counts as an increase and
				// updates the bar.
				progValue=0;					// nothing is sent yet
				prevProgValue=progValue;		// nothing is sent yet	

				// Each round reads one 8-byte ASCII number and answers with one semaphore byte.
				// The sender is expected to wait for that byte before writing the next number, so
				// the read and the acknowledgement must stay paired and in this order.
				do 
				{
					prevProgValue=progValue;	
                						
					byte[] bytes=new byte[8];
					serverStream.Read(bytes,0,8);			// read the progress
					// The whole 8 bytes are parsed, so the sender must fill them with characters
					// that int.Parse accepts. If parsing fails, the outer catch ends the reader
					// silently.
					progValue=int.Parse(System.Text.Encoding.ASCII.GetString(bytes,0,bytes.Length));
					
					serverStream.WriteByte(semaphore);	// semaphore received

					//update the UI
					if(progValue>prevProgValue)
					{						
						// Controls may only be touched on the UI thread, so the new value is
						// marshalled through Invoke. The call blocks this reader until the bar has
						// been updated.
						this.Invoke(new EventHandler(putProgressValue));

						// if this is the last progress percentage, make sure all
						// attahcments are sent.
						
						if(progValue>=100)
						{
							bytes=new byte[8];
							serverStream.Read(bytes,0,8);			// read the progress
							int saveBytes=int.Parse(System.Text.Encoding.ASCII.GetString(bytes,0,bytes.Length));
							serverStream.WriteByte(semaphore);	// semaphore received
							prevProgValue=progValue;
							break;
						}
						
					}
				}while(progValue<100);
				client.Close();

				try
				{
					// The 3-second pause comes before reLoadAll, giving the sending service time
					// to move the finished post out of the current slot before the lists are read
					// again.
					Thread.Sleep(3000);

					this.Invoke(new EventHandler(reLoadAll));		
					
					// run again to refresh the state
					if(currentPosting!=null)
					{
						try
						{
							// Only another reader is aborted. This one is not, as an abort would
							// end it before it starts the next one. Any exception raised there is
							// swallowed.
							if(thRunProgress!=Thread.CurrentThread)
								thRunProgress.Abort();
						}
						catch(Exception)
						{
						}
						progValue=0;
						thRunProgress=new Thread(new ThreadStart(readSendingProgress));
						thRunProgress.Start();
						return;
					}
				}
				catch(Exception)
				{
				}
			}
			catch(Exception)
			{
			}
			readPost=false;
		}

		// for asyncinvoke
		private void putProgressValue(object sender, EventArgs e)
		{
			// This runs on the UI thread through Invoke from the reader. It assumes currentItem is
			// set, which holds while a current posting exists.
			SendingProg.Value=progValue;
			currentItem.sendingSize=progValue.ToString()+"%";
			currentItem.Invalidate();
		}
		
		/// <summary>
		/// This rebuilds the current tab from the database. It is called on the UI thread after
		/// sending finishes and after any delete, stop, retry or tab switch.
		/// </summary>
		public void reLoadAll(object sender, EventArgs e)
		{
			int totalHeight=0;

			if(tabPgaeIndex==0)		// for outbox
			{
				// first read all the outbox's post info from database
				currentPosting=PicoSplash.picoModel.picoDb.getCurrentPostItem();
				outBox=PicoSplash.picoModel.picoDb.getPendingPosts();
				failed=PicoSplash.picoModel.picoDb.getFailedPosts();

				//  fill the outbox panels with post info
				runCurrentPostProgress();
				runCurrentPendingProgress();
				runCurrentFailedProgress();

				// calculate the total height
				totalOutboxElements=0;

				// runCurrentPostProgress is called again here. It sets up currentItem before the
				// position below is applied.
				if(currentPosting!=null)
				{
					totalOutboxElements++;
					runCurrentPostProgress();
					currentItem.Location=new Point(0,0);
					totalHeight+=ImageHeight+10;
					CurrentPostingPanel.Visible=true;
				}
				else
					CurrentPostingPanel.Visible=false;

				if(outBox.Count>0)
				{
					totalOutboxElements+=outBox.Count;
					runCurrentPendingProgress();
					totalHeight+=(outBox.Count)*(10+ImageHeight);
					pendingPanel.Visible=true;
				}
				else
					pendingPanel.Visible=false;

				if(failed.Count>0)
				{
					totalOutboxElements+=failed.Count;
					runCurrentFailedProgress();
					totalHeight+=(failed.Count)*(10+ImageHeight);
					failedPanel.Visible=true;
				}
				else
					failedPanel.Visible=false;
				
				if(totalHeight>this.Height)
				{
					vScrollBar1.Visible=true;
					vScrollBar1.Location=new Point((int)(this.Width-10*xRes),0);
					vScrollBar1.Size=new Size((int)(10*xRes),this.Height);

					// find the total number of scroll clicks
					vScrollBar1.Maximum=((totalHeight-this.Height)/(10+ImageHeight))+1;				
					vScrollBar1.LargeChange=1;
					panel1.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
				}
				else
				{
					vScrollBar1.Visible=false;
					panel1.Size=new Size(this.Width,totalHeight);
				}

				panel1.Location=new Point(0,0);

				if(totalOutboxElements>0)
				{
					emptyLabel.Visible=false;
					panel1.Visible=true;
				}
				else
				{
					panel1.Visible=false;
					
					retryMenu.Enabled=false;
					stopMenu.Enabled=false;
					deleteMenu.Enabled=false;
					editMenu.Enabled=false;
					emptyLabel.Visible=true;
					emptyLabel.Location=new Point((this.Width-emptyLabel.Width)/2,(this.Height-emptyLabel.Height)/2);
				}
			}// end of outbox 
			else	// drafts
			{
				Drafts=PicoSplash.picoModel.picoDb.getSavedPosts();

				// fill the draft panels with posts info
				runSavedPosts();			
				
				// calculate the heend with number of posts
				totalHeight=(Drafts.Count)*(10+ImageHeight);

				if(totalHeight>this.Height)
				{
					vScrollBar1.Visible=true;
					vScrollBar1.Location=new Point((int)(this.Width-10*xRes),0);
					vScrollBar1.Size=new Size((int)(10*xRes),this.Height);

					// find the total number of scroll clicks
					vScrollBar1.Maximum=((totalHeight-this.Height)/(10+ImageHeight))+1;				
					vScrollBar1.LargeChange=1;
					savedPanel.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
					panel1.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
				}
				else
				{
					vScrollBar1.Visible=false;
					vScrollBar1.Size=new Size(this.Width,totalHeight);
					panel1.Size=new Size(this.Width,totalHeight);
				}

				if(Drafts.Count>0)
				{
					savedPanel.Visible=true;
					panel1.Visible=true;
					totalDraftElements=Drafts.Count;

					// read the post info
					runSavedPosts();		
			
				}
				else
				{
					emptyLabel.Visible=true;
					savedPanel.Visible=false;
					
					retryMenu.Enabled=false;
					stopMenu.Enabled=false;
					deleteMenu.Enabled=false;
					editMenu.Enabled=false;
					panel1.Visible=false;
					
					emptyLabel.Location=new Point((this.Width-emptyLabel.Width)/2,(this.Height-emptyLabel.Height)/2);
				}
			}
		}

		//
		// MenuItems' Events
		//

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any failure while showing the dashboard is ignored, so the form still closes.
				PicoSplash.picoModel.dashBoard.Show();
			}
			catch(Exception)
			{
			}
			Close();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			/*
			 * Outbox: delete ( a failed post or attahcing the sending post ) 
			 * Drafts: delete ( a draft )
			 */
			if(tabPgaeIndex==0)		// outbox tab
			{
				if(outBox.Count>0 && selectedOutboxIndex>0 &&
					selectedOutboxIndex<=outBox.Count)
				{
					// connnect the server and delete the pending posts
					byte[] bytes;
					// Delete requests go to this loopback port. The post index is sent as ASCII
					// digits, and one byte is read back as the acknowledgement before the lists
					// are reloaded.
					Int32 port=15034;
					IPAddress address=IPAddress.Parse("127.0.0.1");
					TcpClient client=new TcpClient(address.ToString(),port);
					NetworkStream serverStream=client.GetStream();
					
					// send the index of the post to delete
					bytes=System.Text.Encoding.ASCII.GetBytes(((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).PostIndex.ToString());
					serverStream.Write(bytes,0,bytes.Length);
					
					serverStream.ReadByte();
					client.Close();
					// This runs on the UI thread, so Invoke runs reLoadAll at once and then
					// returns.
					this.Invoke(new EventHandler(reLoadAll));	
				}
				else if(failed.Count>0 && selectedOutboxIndex>outBox.Count && (selectedOutboxIndex)<=(outBox.Count+failed.Count))
				{
					// connnect the server and send the posts for delete
					byte[] bytes;
					Int32 port=15034;
					IPAddress address=IPAddress.Parse("127.0.0.1");
					TcpClient client=new TcpClient(address.ToString(),port);
					NetworkStream serverStream=client.GetStream();
					
					bytes=System.Text.Encoding.ASCII.GetBytes(((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).PostIndex.ToString());
					serverStream.Write(bytes,0,bytes.Length);
					serverStream.ReadByte();
					client.Close();
					this.Invoke(new EventHandler(reLoadAll));	
				}
			}
			else
			{
				if(Drafts.Count>0 && selectedDraftIndex>=0 &&
					selectedDraftIndex<Drafts.Count)
				{
					// connnect the server and send the posts for delete
					byte[] bytes;
					Int32 port=15034;
					IPAddress address=IPAddress.Parse("127.0.0.1");
					TcpClient client=new TcpClient(address.ToString(),port);
					NetworkStream serverStream=client.GetStream();
					
					// send the index of the post to delete
					bytes=System.Text.Encoding.ASCII.GetBytes(((PostItem)(savedPanel.Controls[selectedDraftIndex])).PostIndex.ToString());
					serverStream.Write(bytes,0,bytes.Length);
					
					serverStream.ReadByte();
					client.Close();
					this.Invoke(new EventHandler(reLoadAll));	
				}
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// Index 0 is the current posting; it is stopped only while there is one.
			if(selectedOutboxIndex==0 && currentItem!=null)
			{
				// connnect the server and stop the current sending posts
				byte[] bytes;
				// Stop requests use a separate port. The same index-then-acknowledgement exchange
				// is used for both the current post and pending posts.
				Int32 port=15041;		// port for stop and delete the current post
				IPAddress address=IPAddress.Parse("127.0.0.1");
				TcpClient client=new TcpClient(address.ToString(),port);
				NetworkStream serverStream=client.GetStream();
				
				bytes=System.Text.Encoding.ASCII.GetBytes(currentItem.PostIndex.ToString());
				serverStream.Write(bytes,0,bytes.Length);
					
				serverStream.ReadByte();
				client.Close();
				this.Invoke(new EventHandler(reLoadAll));	
			}
			else if(outBox.Count>0 && selectedOutboxIndex>0 &&
				selectedOutboxIndex<=outBox.Count)
			{
				// connect the server and stop the current sending pos
				byte[] bytes;
				Int32 port=15041;		// port for stop and delete the current post
				IPAddress address=IPAddress.Parse("127.0.0.1");
				TcpClient client=new TcpClient(address.ToString(),port);
				NetworkStream serverStream=client.GetStream();
				
				bytes=System.Text.Encoding.ASCII.GetBytes(((PostItem)(pendingPanel.Controls[selectedOutboxIndex-1])).PostIndex.ToString());
				serverStream.Write(bytes,0,bytes.Length);
					
				serverStream.ReadByte();
				client.Close();
				this.Invoke(new EventHandler(reLoadAll));	
			}
		}
		
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			/*
			 * indicate that this post should be edited
			 * if it is a saved post reload at PostingForm
			 * if it is a failed post then the title and tags
			 * should be added in the form and the rest of the
			 * post is loaded to the body
			 */
			if(tabPgaeIndex==0 && failed.Count>0 && selectedOutboxIndex>outBox.Count 
				&& selectedOutboxIndex<=outBox.Count+failed.Count)
			{
				// get the PostItem corresponding to this UserPostInfo
				UserPostInfo tempPostItem1=PicoSplash.picoModel.picoDb.
					targetPostItem(((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).PostIndex);

				// render this post 
				PicoSplash.picoModel.InitiateNewPost(
					tempPostItem1,
					true,
					false,
					null, 0);
			}
			else if(Drafts.Count>0 && selectedDraftIndex>=0 &&
				selectedDraftIndex<Drafts.Count)
			{
				// get the PostItem corresponding to this UserPostInfo
				UserPostInfo tempPostItem=PicoSplash.picoModel.picoDb.
					targetPostItem(((PostItem)(savedPanel.Controls[selectedDraftIndex])).PostIndex);

				// render this post 
				PicoSplash.picoModel.InitiateNewPost(
					tempPostItem,
					true,
					false,
					null,0);
			}
			// As PostViewer's Edit does, this screen closes so that the composer takes the keys; the
			// composer then has no list to reload.
			this.Close();
			PicoSplash.picoModel.postItems=null;
		}

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// Each scroll step moves panel1 up by exactly one row (10 + ImageHeight). Scroll value
			// 2 with ImageHeight 29 puts the panel at y = -78.
			panel1.Location=new Point(0,-vScrollBar1.Value*(10+ImageHeight));	
		}

		// retry or post based on the selected tab
		private void retryMenu_Click(object sender, System.EventArgs e)
		{
			// Restart requests go to this loopback port. The chosen post is marked "pending" in
			// the database first, and then a fixed "0" is sent as the restart signal.
			int port=15017;	// port for restarting
			IPAddress address=IPAddress.Parse("127.0.0.1");
			
			if(tabPgaeIndex==0 && failed.Count>0 && selectedOutboxIndex>outBox.Count && 
				selectedOutboxIndex<=outBox.Count+failed.Count)
			{
				this.Enabled=false;
				Cursor.Current=Cursors.WaitCursor;

				// connect to the server
				TcpClient client=new TcpClient(address.ToString(),port);
				NetworkStream serverStream=client.GetStream();

				this.Enabled=false;
				Cursor.Current=Cursors.WaitCursor;

				// update entry in PostItem to pending
				PicoSplash.picoModel.picoDb.updateState(((PostItem)(failedPanel.Controls[selectedOutboxIndex-1-outBox.Count])).PostIndex,"pending");

				// sending index pointing to the post to restart attempt
				byte[] bytes;
				int index=0;
				bytes=System.Text.Encoding.ASCII.GetBytes(
									index.ToString());
				serverStream.Write(bytes,0,bytes.Length);
				serverStream.ReadByte();

				// wait a while for the first post to start and then enable again
				Thread.Sleep(2000);
				this.Enabled=true;
				Cursor.Current=Cursors.Default;

				this.Invoke(new EventHandler(reLoadAll));
			}
			else if(Drafts.Count>0 && selectedDraftIndex>=0 &&
				selectedDraftIndex<Drafts.Count)
			{
				// connect to the server
				TcpClient client=new TcpClient(address.ToString(),port);
				NetworkStream serverStream=client.GetStream();

				this.Enabled=false;
				Cursor.Current=Cursors.WaitCursor;

				// update entry in PostItem to pending
				PicoSplash.picoModel.picoDb.updateState(((PostItem)(savedPanel.Controls[selectedDraftIndex])).PostIndex,"pending");

				// sending index pointing to the post to restart attempt
				byte[] bytes;
				int index=0;
				bytes=System.Text.Encoding.ASCII.GetBytes(
					index.ToString());
				serverStream.Write(bytes,0,bytes.Length);
				serverStream.ReadByte();

				// wait a while for the first post to start and then enable again
				Thread.Sleep(2000);
				this.Enabled=true;
				Cursor.Current=Cursors.Default;

				this.Invoke(new EventHandler(reLoadAll));
			}
		}

		private void menuItem3_Click_1(object sender, System.EventArgs e)
		{
			int totalHeight=0;

			this.Enabled=false;
			Cursor.Current=Cursors.WaitCursor;

			// This switches between the two tabs on the same form. The tab index, the menu labels
			// and the title are changed before the lists are rebuilt.
			if(tabPgaeIndex==0)
			{
				tabPgaeIndex=1;
				menuItem3.Text="OutBox";
				retryMenu.Text="Post";
				this.Text=PicoSplash.picoModel.picoResourceManager.GetString("DraftsForm");

				Drafts=PicoSplash.picoModel.picoDb.getSavedPosts();

				// fill the draft panels with posts info
				runSavedPosts();		
		
				// calculate the heght with number of posts
				totalHeight=(Drafts.Count)*(10+ImageHeight);
				if(totalHeight>this.Height)
				{
					vScrollBar1.Visible=true;
					vScrollBar1.Location=new Point((int)(this.Width-10*xRes),0);
					vScrollBar1.Size=new Size((int)(10*xRes),this.Height);

					// find the total number of scroll clicks
					vScrollBar1.Maximum=((totalHeight-this.Height)/(10+ImageHeight))+1;				
					vScrollBar1.LargeChange=1;
					savedPanel.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
					panel1.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
				}
				else
				{
					vScrollBar1.Visible=false;
					vScrollBar1.Size=new Size(this.Width,totalHeight);
					panel1.Size=new Size(this.Width,totalHeight);
				}

				if(Drafts.Count>0)
				{
					savedPanel.Visible=true;
					panel1.Visible=true;
					totalDraftElements=Drafts.Count;

					// read the post info
					runSavedPosts();		
			
				}
				else
				{
					emptyLabel.Visible=true;
					
					retryMenu.Enabled=false;
					stopMenu.Enabled=false;
					deleteMenu.Enabled=false;
					editMenu.Enabled=false;
					savedPanel.Visible=false;
					panel1.Visible=false;
					
					emptyLabel.Location=new Point((this.Width-emptyLabel.Width)/2,(this.Height-emptyLabel.Height)/2);
				}
			}
			else
			{
				tabPgaeIndex=0;
				menuItem3.Text="Drafts";
				this.Text=PicoSplash.picoModel.picoResourceManager.GetString("OutBoxForm");
				// The drafts panel lies over the outbox panels, so it is hidden.
				savedPanel.Visible=false;

				// first read all the outbox's post info from database
				currentPosting=PicoSplash.picoModel.picoDb.getCurrentPostItem();
				outBox=PicoSplash.picoModel.picoDb.getPendingPosts();
				failed=PicoSplash.picoModel.picoDb.getFailedPosts();

				//  fill the outbox panels with post info
				runCurrentPostProgress();
				runCurrentPendingProgress();
				runCurrentFailedProgress();
		
				retryMenu.Text="Retry";
				// calculate the total height
				totalOutboxElements=0;

				if(currentPosting!=null)
				{
					totalOutboxElements++;
					runCurrentPostProgress();
					currentItem.Location=new Point(0,0);
					totalHeight+=ImageHeight+10;
					CurrentPostingPanel.Visible=true;
				}
				else
					CurrentPostingPanel.Visible=false;

				if(outBox.Count>0)
				{
					totalOutboxElements+=outBox.Count;
					runCurrentPendingProgress();
					totalHeight+=(outBox.Count)*(10+ImageHeight);
					pendingPanel.Visible=true;
				}
				else
					pendingPanel.Visible=false;

				if(failed.Count>0)
				{
					totalOutboxElements+=failed.Count;
					runCurrentFailedProgress();
					totalHeight+=(failed.Count)*(10+ImageHeight);
					failedPanel.Visible=true;
				}
				else
					failedPanel.Visible=false;
				
				// based on the heights we decide on wheter or not
				// we need to show scroll bar
				if(totalHeight>this.Height)
				{
					vScrollBar1.Visible=true;
					vScrollBar1.Location=new Point((int)(this.Width-10*xRes),0);
					vScrollBar1.Size=new Size((int)(10*xRes),this.Height);

					// find the total number of scroll clicks
					vScrollBar1.Maximum=((totalHeight-this.Height)/(10+ImageHeight))+1;				
					vScrollBar1.LargeChange=1;
					panel1.Size=new Size(this.Width-(int)(10*xRes),totalHeight);
				}
				else
				{
					vScrollBar1.Visible=false;
					panel1.Size=new Size(this.Width,totalHeight);
				}

				panel1.Location=new Point(0,0);

				if(totalOutboxElements>0)
				{
					emptyLabel.Visible=false;
					panel1.Visible=true;
				}
				else
				{
					panel1.Visible=false;
					emptyLabel.Visible=true;
					
					retryMenu.Enabled=false;
					stopMenu.Enabled=false;
					deleteMenu.Enabled=false;
					editMenu.Enabled=false;
					emptyLabel.Location=new Point((this.Width-emptyLabel.Width)/2,(this.Height-emptyLabel.Height)/2);
				}
			}
			// This ends with a full reload, so both tabs finish in the same state that reLoadAll
			// produces.
			this.Invoke(new EventHandler(reLoadAll));
			this.Enabled=true;
			Cursor.Current=Cursors.Default;
		}
	}
}
