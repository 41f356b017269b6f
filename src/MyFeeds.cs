/*
 * Shows one of three lists in a single form, chosen by the index given to the constructor: stored
 * comments (0), stored private messages (1), or a thumbnail grid of subscribed posts (any other
 * value). The two comment modes cut allComments into pages for a commentGridList, while the posts
 * mode fills a GenericGridList page by page on a worker thread that touches controls only through
 * Invoke. A paging strip under each list is driven by the arrow and Enter keys through
 * selectedControlIndex, and page changes are deferred by one-shot timers so that several presses
 * lead to a single reload. The Options menu deletes or opens the selected item; opening a post
 * downloads it and its first comments over REST, caches author photos under the Users folder and
 * hands the result to the post viewer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using System.Threading;
using System.Net;
using Microsoft.WindowsMobile.PocketOutlook;

namespace PicoBlogger
{
	/// <summary>
	/// Summary description for MyFeeds.
	/// </summary>
	public class MyFeeds : PicoForm
	{

		#region My Declaration

		public byte semaphore = System.Convert.ToByte('T');

		/// <summary>
		/// Every comment or private message loaded from the local database for the current mode;
		/// partComments holds only the slice for the current page and is the list the grid draws,
		/// so each re-slice clears and refills it in place.
		/// </summary>
		private System.Collections.ArrayList allComments = new ArrayList();
		/// <summary>
		/// Every subscribed post from the database; loadGridListImages copies one page of it into
		/// the grid.
		/// </summary>
		private System.Collections.ArrayList allPosts = new ArrayList();
		private System.Collections.ArrayList partComments = new ArrayList();

		/// <summary>
		/// Lines of the post tooltip as built by getTextLines; postTooltip_Paint draws index 0 in
		/// titleFont and the others in textFont.
		/// </summary>
		private System.Collections.ArrayList textLines = new ArrayList();

		private Font textFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Regular);
		/// <summary>
		/// showLabel first sets these to the room between the hovered thumbnail and the far form
		/// edges, then shrinks them to the measured text, so they end up as the tooltip's size;
		/// maxWidth is also the wrap width given to getTextLines.
		/// </summary>
		public int maxHeight;
		public int maxWidth;
		
		/// <summary>
		/// Written by the loader thread just before each Invoke and read on the UI thread by
		/// showWaitingDialog and changeWaitingDialog, so it must be assigned before the call that
		/// shows it.
		/// </summary>
		private string stateNow;

		private Font titleFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Bold);


		private CustomWaiting waitBox;
		/// <summary>
		/// One-based page number of the comment list; the slice for page n starts at
		/// itemPerPageComments * (n - 1).
		/// </summary>
		private int pageIndexComments = 1;

		private SolidBrush bNotActive = new SolidBrush(Color.Gray);
		private SolidBrush bActiveControl = new SolidBrush(Color.Blue);
		/// <summary>
		/// Caption colour used to fill the selected arrow and to write the page label; p outlines
		/// the arrows that are enabled but not selected.
		/// </summary>
		private SolidBrush bActiveShow = new SolidBrush(SystemColors.ActiveCaption);
		private SolidBrush b = new SolidBrush(Color.White);
		private Pen p = new Pen(Color.LightGray);


		/// <summary>
		/// 0 while the grid has focus, 1 when the "&lt;&lt;" arrow is selected and 2 when
		/// "&gt;&gt;" is; both key handlers change it, and both paint handlers may correct it to an
		/// arrow that is enabled.
		/// </summary>
		public int selectedControlIndex;
		public customPanel postPagging;
		public customPanel commentPagging;

		/// <summary>
		/// 0 for comments, 1 for private messages, any other value for the posts grid; it is fixed
		/// at construction and the menu handlers branch on it.
		/// </summary>
		private int tabPageIndex;

		
		#endregion
	
		
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Panel commentsPanel;
		private Panel postPanel;
		public Panel postTooltip;
		private MenuItem menuItem3;
		private Label label1;
		private Label label2;
		private MenuItem menuItem5;
		private MenuItem menuItem4;
		private commentGridList commGridList;
		public System.Windows.Forms.Timer timerCommentsPost;
		
		/// <summary>
		/// Rows of the comment list that fit on one page, computed once in the constructor from the
		/// form height and itemHeightComments.
		/// </summary>
		private int itemPerPageComments;
		private int itemHeightComments;
		private int totalNumberComments;
		public  int totalPagesComments;

		/// <summary>
		/// DPI divided by 100, so 100 dpi gives 1.0; layout multiplies its design pixel counts by
		/// these factors.
		/// </summary>
		private float xRes;
		private float yRes;

		public GenericGridList postGridList;
		/// <summary>
		/// Size of the posts grid page; the selected cell's index into GridListImages is
		/// SelectedRow * maxCoulmn + SelectedCoulmn.
		/// </summary>
		private int maxRows;
		private int maxCoulmn;
		private Size newSize;
		/// <summary>
		/// One-shot timer that delays reloading the posts page after a page change.
		/// </summary>
		public System.Windows.Forms.Timer timerLoadPost;

		
		#region designer
		/// <summary>
		/// Builds the common parts, measures the screen, then sets up only the controls for the
		/// chosen mode; the comment modes fill their list at once, while the posts mode starts a
		/// background load.
		/// </summary>
		public MyFeeds(int index)
		{
			tabPageIndex = index;
			
			InitializeComponent();

			// The title set here is overwritten by each mode branch below; the menu texts remain.
			UpdateUI();
			Graphics g = this.CreateGraphics();
			// With 100 dpi both factors are 1.0, and with 192 dpi they are 1.92.
			xRes	= g.DpiX/100;
			yRes	= g.DpiY/100;
            // Room for two lines of textFont plus 13 pixels; a letter height of 13 gives 39 pixels
            // per comment row.
            itemHeightComments  = 2 * (int)g.MeasureString("A", textFont).Height + 13;
            g.Dispose();

			// The form fills the working area width and the height below its own top edge.
			this.Width = Screen.PrimaryScreen.WorkingArea.Width;
			this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            
			label1.Location = new Point((this.Width - label1.Width) / 2, (this.Height - label1.Height)/2);
			label2.Location = new Point((this.Width - label2.Width) / 2, (this.Height - label2.Height)/2);

			if(tabPageIndex == 0)  //My Feeds
			{
				this.Text = "My Feeds";

				commentsPanel.Visible = true;

				// Created disabled; commentPagging_KeyDown enables it after a page change, and its
				// tick re-slices the page once.
				timerCommentsPost				= new System.Windows.Forms.Timer();
				timerCommentsPost.Interval		= 1500;
				timerCommentsPost.Tick			+= new System.EventHandler(timerCommentsPost_Tick);
				
				commentPagging					= new customPanel();
				commentPagging.Paint			+= new PaintEventHandler(commentPagging_Paint);
				commentPagging.KeyDown			+= new KeyEventHandler(commentPagging_KeyDown);


				// With Height 268, reduceHeight 26 and yRes 1.0, 268 - 26 - 12 = 230 pixels
				// remain, which holds 230 / 39 = 5 rows.
				itemPerPageComments				= (this.Height - PicoSplash.picoModel.reduceHeight - (int)(12*yRes))/itemHeightComments;
				allComments						= PicoSplash.picoModel.picoDb.getAllComments();
				partComments.Clear();
				// Takes page pageIndexComments (page 1 here): indices from itemPerPageComments *
				// (page - 1) up to but not including the smaller of itemPerPageComments * page and
				// the total count.
				for (int i = (itemPerPageComments * (pageIndexComments - 1)) ; i < Math.Min(itemPerPageComments * pageIndexComments, allComments.Count); i++)
				{
					partComments.Add(allComments[i]);
				}
				
				commGridList									= new commentGridList(partComments, "Comment", "MyFeeds");
				totalNumberComments								= allComments.Count;
				
				
				// With at least one comment the list and its Delete and Open items are active;
				// otherwise the "( Empty )" label shows and both items are disabled.
				if(totalNumberComments > 0) 
				{
					label1.Visible			= false;
					commGridList.Visible	= true;
					menuItem4.Enabled		= true;
					menuItem5.Enabled		= true;
				}
				else
				{
					menuItem4.Enabled		= false;
					menuItem5.Enabled		= false;
					label1.Visible			= true;
					commGridList.Visible	= false;
				}

				// Ceiling division: 12 comments at 5 per page give 12 / 5 + 1 = 3 pages, 10 give
				// exactly 2, and 0 give 0.
				totalPagesComments = (totalNumberComments % itemPerPageComments > 0) ? totalNumberComments / itemPerPageComments + 1 : totalNumberComments / itemPerPageComments;
				
				
				
				// The height is an exact number of rows plus two scaled pixels.
				commGridList.Size	= new Size(this.Width , itemHeightComments * itemPerPageComments + (int)(yRes * 2));
				// Half the leftover pixels go above the list to centre it: with the numbers above,
				// 230 % 39 = 35 gives a top offset of 17.
				commGridList.Location = new Point(0, ((this.Height - (int)(yRes*12) - PicoSplash.picoModel.reduceHeight) % itemHeightComments) / 2);

				// The paging strip only appears when there is more than one page.
				if(totalPagesComments <= 1)
				{
					commentPagging.Visible = false;
                }
                else
                {
					commentPagging.Visible = true;
					// The strip is reduceHeight plus 10 scaled pixels tall and sits at the bottom
					// of the form.
					commentPagging.Size				= new Size(this.Width, PicoSplash.picoModel.reduceHeight + (int)(10*yRes));
					commentPagging.Location			= new Point(0, (this.Height - (int)(yRes*10) - PicoSplash.picoModel.reduceHeight));
				}
                



		
				commentsPanel.Size			= new Size(this.Width , this.Height);
				commentsPanel.Location		= new Point(0, 0);
				
				commentsPanel.Controls.Add(commGridList);		
				commentsPanel.Controls.Add(commentPagging);
				
				
				

			}
			else if(tabPageIndex == 1) // My Inbox
			{
				this.Text = "My Inbox";

				commentsPanel.Visible = true;

				timerCommentsPost				= new System.Windows.Forms.Timer();
				timerCommentsPost.Interval		= 1500;
				timerCommentsPost.Tick			+= new System.EventHandler(timerCommentsPost_Tick);
				
				commentPagging = new customPanel();
				commentPagging.Paint			+= new PaintEventHandler(commentPagging_Paint);
				commentPagging.KeyDown			+= new KeyEventHandler(commentPagging_KeyDown);


				// Same layout as the comments branch, but reserves 10 instead of 12 scaled pixels
				// and loads private messages.
				itemPerPageComments				= (this.Height - PicoSplash.picoModel.reduceHeight - (int)(10*yRes))/itemHeightComments;
				allComments						= PicoSplash.picoModel.picoDb.getAllPM();
				partComments.Clear();
				for (int i = (itemPerPageComments * (pageIndexComments - 1)) ; i < Math.Min(itemPerPageComments * pageIndexComments, allComments.Count); i++)
				{
					partComments.Add(allComments[i]);
				}
				
				commGridList									= new commentGridList(partComments, "Private Message", "MyFeeds");
				totalNumberComments								= allComments.Count;
				

				if(totalNumberComments > 0) 
				{
					label1.Visible			= false;
					commGridList.Visible	= true;
					menuItem4.Enabled		= true;
					menuItem5.Enabled		= true;
				}
				else
				{
					label1.Visible			= true;
					commGridList.Visible	= false;
					menuItem4.Enabled		= false;
					menuItem5.Enabled		= false;
				}

				totalPagesComments = (totalNumberComments % itemPerPageComments > 0) ? totalNumberComments / itemPerPageComments + 1 : totalNumberComments / itemPerPageComments;
				
				
				
				// Unlike the comments branch, the height here has no two-pixel margin.
				commGridList.Size				= new Size(this.Width , itemHeightComments * itemPerPageComments);
				commGridList.Location			= new Point(0, ((this.Height - (int)(yRes*10) - PicoSplash.picoModel.reduceHeight) % itemHeightComments) / 2);

	
				if(totalPagesComments <= 1)
				{
					commentPagging.Visible = false;
                }
                else
                {
					commentPagging.Visible = true;
					commentPagging.Size				= new Size(this.Width, PicoSplash.picoModel.reduceHeight + (int)(10*yRes));
					commentPagging.Location			= new Point(0, (this.Height - (int)(yRes*10) - PicoSplash.picoModel.reduceHeight));

                }
				commentsPanel.Size			= new Size(this.Width , this.Height);
				commentsPanel.Location		= new Point(0, 0);
				
				commentsPanel.Controls.Add(commGridList);		
				commentsPanel.Controls.Add(commentPagging);



				



			}
			else
			{
				this.Text = "My Feeds";

				postPanel.Visible = true;

				// The timer lives on the shared picoModel; t_Tick counts its ticks in
				// picoModel.timerCheck to show and then hide the tooltip.
				PicoSplash.picoModel.t					= new System.Windows.Forms.Timer();
				PicoSplash.picoModel.t.Interval			= 500;
				PicoSplash.picoModel.t.Tick				+= new System.EventHandler(t_Tick);
				
				timerLoadPost							= new System.Windows.Forms.Timer();
				timerLoadPost.Interval					= 1500;
				timerLoadPost.Tick						+= new System.EventHandler(timerLoadPost_Tick);
				
				// The grid takes the whole form apart from the paging strip at the bottom.
				postGridList = new GenericGridList(this.Width, 
													this.Height-(int)(yRes*10)-PicoSplash.picoModel.reduceHeight, 
													maxRows, 
													maxCoulmn,
													"MyFeeds",
													0);


				
            	// Each cell is 50 scaled pixels wide after a 20-pixel margin: a width of 240 at
            	// xRes 1.0 gives (240 - 20) / 50 = 4 columns.
            	maxCoulmn= (this.Width - (int)(xRes*20)) / (int)(xRes*50);
				maxRows= (this.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes*30)) / (int)(yRes*40);
						
				// The width left over after the columns is shared among them: (240 - 20 - 200) / 4
				// = 5 extra pixels per cell in the example.
				postGridList.AddedLengthX					= (this.Width - (int)(xRes*20) - (int)(xRes*50)* maxCoulmn)/maxCoulmn;
				// The same share for rows, measured against the grid height, which reserves 10
				// scaled pixels for the paging strip instead of the 30 used to count rows.
				postGridList.AddedLengthY					= (this.Height-(int)(yRes*10)-PicoSplash.picoModel.reduceHeight - (int)(yRes*40) * maxRows)/ maxRows;

            
				maxCoulmn= (this.Width - (int)(xRes*20)) / (int)(xRes*50);
				maxRows= (this.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes*30)) / (int)(yRes*40);
						


				postGridList.ParentHeight		= this.Height-(int)(yRes*10)-PicoSplash.picoModel.reduceHeight;
				postGridList.ParentWidth		= this.Width;
				postGridList.Size				= new Size(this.Width, this.Height-(int)(yRes*10)-PicoSplash.picoModel.reduceHeight);
				postGridList.Location	= new Point(0,0);
				postGridList.Invalidate();
				
				allPosts = PicoSplash.picoModel.picoDb.getAllPostsSubscribed();
				postGridList.TotalNumber = allPosts.Count;

				
				// Delete and Open are available only when at least one post is subscribed.
				if(postGridList.TotalNumber == 0) 
				{
					menuItem4.Enabled	= false;
					menuItem5.Enabled	= false;
				}
                else
                {
					menuItem4.Enabled	= true;
					menuItem5.Enabled	= true;
                }
				
				
				
				
				// Hidden until refreshGridlist finds more than one page.
				postPagging					= new customPanel();
				postPagging.Visible			= false;
				postPagging.Paint			+= new PaintEventHandler(postPagging_Paint);
				postPagging.KeyDown			+= new KeyEventHandler(postPagging_KeyDown);

				
				postPanel.Location			= new Point(0,0);
				postPanel.Size				= new Size(this.Width, this.Height);
				
				postPanel.Controls.Add(postPagging);
				postPanel.Controls.Add(postGridList);
				
				
				// Progress strip shown by the loader thread while a page is prepared.
				waitBox = new CustomWaiting(0);
				waitBox.Location			= new Point(0, this.Height - (int)(xRes * 30));
				waitBox.Size				= new Size(this.Width, (int)(xRes * 30));
				waitBox.startAnimation.Enabled = false;
				this.Controls.Add(waitBox);

				// Must be set before the loader starts, because refreshGridlist divides by it to
				// count pages.
				postGridList.PageSize = (maxRows * maxCoulmn);
				// The page is loaded off the UI thread; loadGridListImages reaches the controls
				// only through Invoke.
				Thread l = new Thread(new ThreadStart(loadGridListImages));
				l.Start();

			}
			
		}
		
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer-created components are disposed here.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the menu as Back plus Options holding Open, Delete and Manage Feeds; UpdateUI
		/// later replaces the texts of Back, Options and Manage Feeds.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyFeeds));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.commentsPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.postPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.postTooltip = new System.Windows.Forms.Panel();
			this.commentsPanel.SuspendLayout();
			this.postPanel.SuspendLayout();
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
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.Text = "Options";
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Open";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Delete";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Manage Feeds";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// commentsPanel
			// 
			this.commentsPanel.Controls.Add(this.label1);
			this.commentsPanel.Location = new System.Drawing.Point(0, 90);
			this.commentsPanel.Name = "commentsPanel";
			this.commentsPanel.Size = new System.Drawing.Size(152, 74);
			this.commentsPanel.Visible = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(35, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "( Empty )";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.label1.Visible = false;
			// 
			// postPanel
			// 
			this.postPanel.Controls.Add(this.label2);
			this.postPanel.Controls.Add(this.postTooltip);
			this.postPanel.Location = new System.Drawing.Point(24, 3);
			this.postPanel.Name = "postPanel";
			this.postPanel.Size = new System.Drawing.Size(111, 86);
			this.postPanel.Visible = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(22, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(51, 20);
			this.label2.Text = "( Empty )";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.label2.Visible = false;
			// 
			// postTooltip
			// 
			this.postTooltip.Location = new System.Drawing.Point(3, 21);
			this.postTooltip.Name = "postTooltip";
			this.postTooltip.Size = new System.Drawing.Size(100, 24);
			this.postTooltip.Visible = false;
			this.postTooltip.Paint += new System.Windows.Forms.PaintEventHandler(this.postTooltip_Paint);
			// 
			// MyFeeds
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.postPanel);
			this.Controls.Add(this.commentsPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "MyFeeds";
			this.Text = "MyFeeds";
			this.Activated += new System.EventHandler(this.MyFeeds_Activated);
			this.commentsPanel.ResumeLayout(false);
			this.postPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

				

		#region KeyBord Events
		
		/// <summary>
		/// Keys for the posts paging strip: Up leaves the strip for the grid, Left and Right move
		/// between the arrows, and Enter turns the page of the selected arrow.
		/// </summary>
		private void postPagging_KeyDown(object sender, KeyEventArgs e)
		{
		
			switch(e.KeyCode)
			{
				case Keys.Up:
				{
					postGridList.Focus();
					// From ">>" the last thumbnail of the page is selected, from "<<" the first
					// column of its last row: 7 thumbnails in 4 columns give row 6 / 4 = 1 and
					// column 6 % 4 = 2.
					if(selectedControlIndex == 2) postGridList.SelectedCoulmn =((postGridList.GridListImages.Count - 1) % maxCoulmn);
					else postGridList.SelectedCoulmn =0;
					postGridList.SelectedRow = ((postGridList.GridListImages.Count - 1) / maxCoulmn);
					postGridList.Invalidate();
					selectedControlIndex= 0;
								
					break;
				}

				case Keys.Return:
				{
					// The page only moves when the selected arrow leads somewhere: forward below
					// TotalPages, backward above page 1.
					if(selectedControlIndex == 2 && postGridList.PageIndex < postGridList.TotalPages)
					{
						// Turning the timer off and on restarts its 1.5-second wait, so quick
						// presses lead to one load for the page finally chosen.
						timerLoadPost.Enabled			= false;
						postGridList.PrevPageIndex	= postGridList.PageIndex;
						postGridList.PageIndex++;
						postPagging.Invalidate();
						timerLoadPost.Enabled							= true;
					}
					else if(selectedControlIndex == 1 && postGridList.PageIndex > 1)
					{
						timerLoadPost.Enabled			= false;
						postGridList.PrevPageIndex		= postGridList.PageIndex;
						postGridList.PageIndex--;
						postPagging.Invalidate();
						timerLoadPost.Enabled							= true;
					}
						break;
				}

				// Left from ">>" selects "<<"; Left from "<<" hands focus back to the last
				// thumbnail of the page.
				case Keys.Left:
				{
					if(selectedControlIndex == 2)
					{
						selectedControlIndex = 1;
						postPagging.Invalidate();
					}
                    else
                    {
						postGridList.Focus();
						postGridList.SelectedCoulmn =((postGridList.GridListImages.Count - 1) % maxCoulmn);
						postGridList.SelectedRow = ((postGridList.GridListImages.Count - 1) / maxCoulmn);
						postGridList.Invalidate();
						selectedControlIndex= 0;

                    }

					break;
				}
				case Keys.Right:
				{
					// Right only moves from "<<" to ">>"; on ">>" it does nothing.
					if(selectedControlIndex == 1) selectedControlIndex = 2;
						break;
				}
			}
			// Every key repaints the strip so the paint handler can redraw the highlight and
			// correct the selection.
			postPagging.Invalidate();
		
		}


		/// <summary>
		/// Same key scheme as postPagging_KeyDown for the comment list; Up or Left from "&lt;&lt;"
		/// selects the last comment of the page.
		/// </summary>
		private void commentPagging_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Up:
				{
					commGridList.Focus();
					commGridList.selectedIndex = commGridList.allComments.Count -1;
					commGridList.Invalidate();
					selectedControlIndex	= 0;
								
					break;
				}
				case Keys.Return:
				{
					// Page changes here restart timerCommentsPost, so the slice is rebuilt once
					// after the last press.
					if(selectedControlIndex == 2 && pageIndexComments < totalPagesComments)
					{
						timerCommentsPost.Enabled			= false;
						pageIndexComments++;
						commentPagging.Invalidate();
						timerCommentsPost.Enabled							= true;
					}
					else if(selectedControlIndex == 1 && pageIndexComments > 1)
					{
						timerCommentsPost.Enabled			= false;
						pageIndexComments--;
						commentPagging.Invalidate();
						timerCommentsPost.Enabled							= true;
						
					}
						break;
				}

				case Keys.Left:
				{
					if(selectedControlIndex == 2)
					{
						selectedControlIndex = 1;
						commentPagging.Invalidate();
					}
                    else
                    {
						commGridList.Focus();
						commGridList.selectedIndex	= commGridList.allComments.Count -1;
						commGridList.Invalidate();
						selectedControlIndex		= 0;
                    }

					break;
				}
				case Keys.Right:
				{
					if(selectedControlIndex == 1) selectedControlIndex = 2;
						break;
				}
			}
			commentPagging.Invalidate();
		}

		#endregion

		
		/// <summary>
		/// Loads the form title and the Back, Options and Manage Feeds texts from the shared
		/// resource manager.
		/// </summary>
		void UpdateUI()
		{
			this.Text			= PicoSplash.picoModel.picoResourceManager.GetString("MyfeedsTitle");

			//Menues
			this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
			this.menuItem2.Text	= PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			this.menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("ManageSubscriptionMenue");	
	

		}

		/// <summary>
		/// Runs on a worker thread: shows the waiting strip, copies the current page of allPosts
		/// into the grid, then shows either the grid or the empty label and hides the strip.
		/// </summary>
		private void loadGridListImages()
		{
		
			stateNow			= "Opening";
			this.Invoke(new EventHandler(showWaitingDialog));
			
			// The page is filled in a list of its own and then handed to the grid whole, so the
			// grid, which may be painting, never sees a list that is being changed.
			ArrayList page = new ArrayList();
			// Each page holds maxRows * maxCoulmn posts: with 3 rows and 4 columns, page 2 takes
			// indices 12 to 23, fewer if allPosts ends sooner.
			for (int i = (maxRows * maxCoulmn * (postGridList.PageIndex - 1)) ; i < Math.Min(maxRows * maxCoulmn * postGridList.PageIndex, allPosts.Count); i++)
			{
				page.Add(allPosts[i]);
			}
			postGridList.GridListImages = page;
			
			
			// Thumbnail size is 40 by 30 scaled pixels plus each cell's share of the leftover
			// space.
			postGridList.NewWidth = (int)(xRes*40 + postGridList.AddedLengthX);
			postGridList.NewHeight = (int)(yRes*30 + postGridList.AddedLengthY);
			stateNow					= "Loading";
			this.Invoke(new EventHandler(changeWaitingDialog));

			// The grid is refreshed only when posts exist; otherwise the post panel is hidden and
			// the empty label shown.
			if(postGridList.TotalNumber > 0) this.Invoke(new EventHandler(refreshGridlist));
			else 
			{
				this.Invoke(new EventHandler(HideGridListDialog));
			}
			// Runs on every path, so the strip never stays visible after a load that returns
			// normally.
			this.Invoke(new EventHandler(hideWaitingDialog));
			
		}

		private void HideGridListDialog(object sender, System.EventArgs e)
		{
			label2.Visible		= true;
			postGridList.Visible = false;
			postPanel.Visible = false;
			// With no post there is nothing to delete or open.
			menuItem4.Enabled	= false;
			menuItem5.Enabled	= false;
		}

		/// <summary>
		/// Shows whatever text the loader left in stateNow.
		/// </summary>
		private void changeWaitingDialog(object sender, System.EventArgs e)
		{
			waitBox.State				= stateNow;
		}


		
		/// <summary>
		/// Hides the tooltip and places the waiting strip over the paging strip area at the bottom,
		/// in front of other controls, with its animation running.
		/// </summary>
		private void showWaitingDialog(object sender, System.EventArgs e)
		{
			postTooltip.Visible				= false;
			waitBox.Size					= new Size(this.Width, PicoSplash.picoModel.reduceHeight + (int)(10*yRes));
			waitBox.Location				= new Point(0, this.Height - (int)(yRes*10) - PicoSplash.picoModel.reduceHeight);
			waitBox.Visible					= true;
			waitBox.State					= stateNow;
			waitBox.BringToFront();
			waitBox.startAnimation.Enabled	= true;
			
 		}

		private void hideWaitingDialog(object sender, System.EventArgs e)
		{
			waitBox.startAnimation.Enabled = false;
			waitBox.Visible					= false;
		}


		/// <summary>
		/// Runs on the UI thread after a page is copied: resets the selection to the first cell,
		/// recounts pages, shows the paging strip when there are several, then loads the images and
		/// focuses the grid.
		/// </summary>
		private void refreshGridlist(object sender, System.EventArgs e)
		{
			postGridList.Visible		= true;
		    postGridList.SelectedCoulmn	= 0;
			postGridList.SelectedRow	= 0;
			// Ceiling division: 30 posts with a page size of 12 give 30 / 12 + 1 = 3 pages.
			postGridList.TotalPages		= (postGridList.TotalNumber % postGridList.PageSize > 0 ) ? (postGridList.TotalNumber / postGridList.PageSize + 1) : postGridList.TotalNumber / postGridList.PageSize;
			if(postGridList.TotalPages > 1)
			{
				postPagging.Visible		= true;
				postPagging.Size		= new Size(this.Width, PicoSplash.picoModel.reduceHeight + (int)(10*yRes));
				postPagging.Location	= new Point(0, (this.Height - (int)(yRes*10) - PicoSplash.picoModel.reduceHeight));
				postPagging.Invalidate();
			}
            else
            {
				postPagging.Visible = false;
            }
			postGridList.loadImages();
			postGridList.Invalidate();
			postGridList.Focus();
			
		}
		

		/// <summary>
		/// Starting from zero, tick 1 hides the tooltip, tick 2 shows it, and tick 8 stops the
		/// timer and hides it again, so at 500 ms per tick it stays up for about 3 seconds; any
		/// exception is swallowed.
		/// </summary>
		private void t_Tick(object sender, EventArgs e)
		{
			try
			{
				PicoSplash.picoModel.timerCheck++;
				if(PicoSplash.picoModel.timerCheck < 2)
				{
					this.Invoke(new EventHandler(hideLabel));
				}
				// The tooltip is only built when the current page has thumbnails, since showLabel
				// reads the focused one's data.
				if(PicoSplash.picoModel.timerCheck == 2 && postGridList.GridListImages.Count > 0) 
				{
					showLabel();
				}
				// Resetting the counter lets the next start of the timer run the same sequence
				// again.
				if (PicoSplash.picoModel.timerCheck == 8) 
				{
					PicoSplash.picoModel.t.Enabled		= false;
					PicoSplash.picoModel.timerCheck		= 0;
					this.Invoke(new EventHandler(hideLabel));
				}
			}
			catch(Exception exp)
			{   
				
			}
		}

		/// <summary>
		/// Rebuilds textLines for the post the grid reports as focused, wrapped to maxWidth.
		/// </summary>
		public void setTextLines()
		{
			textLines.Clear();
			getTextLines(postGridList.ImageTitel, postGridList.CrationTime, postGridList.Author, postGridList.NumComments, textFont, textLines, maxWidth);
		}

		/// <summary>
		/// Appends, in order, the title (when not empty), the creation time, "N Cmnts", and "by: "
		/// plus the author (when not empty); each text is cut to fit wid with a trailing "...". The
		/// creation time and comment count lines are always added, so lines gains at least two
		/// entries.
		/// </summary>
		public void getTextLines(string title, string creationTime, string Author, int numCom, Font font, ArrayList lines, int wid)
		{
			Graphics g = CreateGraphics();
			string tmp;
			bool text_done;

			text_done = false;
			if(title != "")
			{
				// Grows a prefix one character at a time; a prefix ending in a newline is added as
				// its own line and the scan goes on, while the first prefix as wide as wid or
				// wider ends the scan.
				for (int i = 1; i < title.Length; i++)
				{
					tmp = title.Substring(0 , i);
					if(tmp.EndsWith("\n"))
					{
						lines.Add(tmp);
						text_done			= true;
					}

					else if (g.MeasureString(tmp, font).Width >= wid)
					{
						// The last three characters give way to "...": if "Summer trip" is the
						// first prefix to reach wid, "Summer t..." is added.
						tmp = tmp.Substring(0, tmp.Length - 3);
						tmp += "...";
						lines.Add(tmp);
						text_done = true;
						break;
					}
				}
                // When no prefix ended a line, the whole text is added unchanged; texts of one
                // character skip the loop and land here.
                if (!text_done)
                {
					lines.Add(title);
					text_done = false;
                }
            	
			}


			text_done = false;
			// Unlike the title and author, the creation time is not checked for being empty.
			for (int i = 1; i < creationTime.Length; i++)
			{
				tmp					= creationTime.Substring(0 , i);
				if(tmp.EndsWith("\n"))
				{
					lines.Add(tmp);
					text_done = true;
				}

				else if (g.MeasureString(tmp, font).Width >= wid)
				{
					tmp = tmp.Substring(0, tmp.Length - 3);
					tmp += "...";
					lines.Add(tmp);
					text_done = true;
					break;
				}
			}
            if (!text_done)
            {
				lines.Add(creationTime);
				text_done = false;
            }
			
			

			// The comment count always takes a line of its own and is never truncated.
			tmp = numCom+" Cmnts";
			lines.Add(tmp);


			text_done = false;
			if (Author != "")
			{
				Author = "by: " + Author;
				for (int i = 1; i < Author.Length; i++)
				{
					tmp					= Author.Substring(0 , i);
					if(tmp.EndsWith("\n"))
					{
						lines.Add(tmp);
						text_done = true;
					}

					else if (g.MeasureString(tmp, font).Width >= wid)
					{
						tmp = tmp.Substring(0, tmp.Length - 3);
						tmp += "...";
						lines.Add(tmp);
						text_done = true;
						break;
					}
				}
                if (!text_done)
                {
					lines.Add(Author);
					text_done = false;
                }
				
			}
			
			g.Dispose();
		}

		/// <summary>
		/// Shows the tooltip next to the focused thumbnail, growing away from the nearer form
		/// edges, and sizes it to its text but no larger than the room in that direction.
		/// </summary>
		private void showLabel()
		{
			postTooltip.Visible = true;
		

			// The form is split into quarters: with Width 240, Height 268 and reduceHeight 26, a
			// thumbnail at (30, 40) is top-left, so the room is 240 - 30 = 210 wide and 268 - 26 -
			// 40 = 202 high.
			if(postGridList.ImagePostion.X <= Width / 2 && postGridList.ImagePostion.Y <= Height / 2)
			{
				maxWidth		= this.Width - postGridList.ImagePostion.X;
				maxHeight	= this.Height - PicoSplash.picoModel.reduceHeight - postGridList.ImagePostion.Y;
			}

			else if (postGridList.ImagePostion.X > Width / 2 && postGridList.ImagePostion.Y <= Height / 2)
			{
				maxWidth			= postGridList.ImagePostion.X;
				maxHeight			= this.Height - PicoSplash.picoModel.reduceHeight - postGridList.ImagePostion.Y;
			}

			else if (postGridList.ImagePostion.X <= Width / 2 && postGridList.ImagePostion.Y > Height / 2)
			{
				maxWidth			= this.Width - postGridList.ImagePostion.X;
				maxHeight			= postGridList.ImagePostion.Y;
			}

			else if (postGridList.ImagePostion.X > Width / 2 && postGridList.ImagePostion.Y > Height / 2)
			{
				maxWidth			= postGridList.ImagePostion.X;
				maxHeight			= postGridList.ImagePostion.Y;
			}

			setTextLines();

			// The longest line is chosen by character count, not by measured width.
			string maxString = (string)textLines[0];			
			for (int j = 1; j < textLines.Count; j++)
			{
				if(maxString.Length < ((string)textLines[j]).Length)
				{
					maxString = (string)textLines[j];
				}
			}
			
			Graphics g = CreateGraphics();

			
			int width;
			int height;

			// When the longest line is the title, it is measured in the bold titleFont; every
			// other line in textFont.
			if(maxString == (string)textLines[0])
			{
				// Width gets 10 pixels of padding and height 5, with every line taken as tall as
				// the longest one.
				width = (int)(g.MeasureString(maxString, titleFont)).Width + 10;
				height = (int)(g.MeasureString(maxString, titleFont).Height) * textLines.Count + 5;
			}
			else
			{
				width = (int)(g.MeasureString(maxString, textFont)).Width + 10;
				height = (int)(g.MeasureString(maxString, textFont).Height) * textLines.Count + 5;
			}

			g.Dispose();

			// The tooltip takes the smaller of the text size and the available room.
			if (height < maxHeight)
				maxHeight = height;
			if (width < maxWidth)
				maxWidth = width;

			postTooltip.Visible		= true;
			// Thumbnails in the right half get a tooltip to their left, and those in the bottom
			// half one above: for one at (200, 200) with a 120 by 60 tooltip, the tooltip goes to
			// (80, 140).
			if(postGridList.ImagePostion.X <= Width / 2 && postGridList.ImagePostion.Y <= Height / 2)
				postTooltip.Location = new Point(postGridList.ImagePostion.X, postGridList.ImagePostion.Y);
			else if (postGridList.ImagePostion.X > Width / 2 && postGridList.ImagePostion.Y <= Height / 2)
				postTooltip.Location = new Point((postGridList.ImagePostion.X - maxWidth), postGridList.ImagePostion.Y);
			else if (postGridList.ImagePostion.X <= Width / 2 && postGridList.ImagePostion.Y > Height / 2)
				postTooltip.Location = new Point(postGridList.ImagePostion.X, (postGridList.ImagePostion.Y - maxHeight));
			else if (postGridList.ImagePostion.X > Width / 2 && postGridList.ImagePostion.Y > Height / 2)
				postTooltip.Location = new Point((postGridList.ImagePostion.X - maxWidth), (postGridList.ImagePostion.Y - maxHeight));

			postTooltip.Size			= new Size(maxWidth,  maxHeight);
		}

		private void hideLabel(object sender, System.EventArgs e)
		{
			postTooltip.Visible = false;
		}
		

		/// <summary>
		/// One-shot: re-slices allComments for the current page into partComments and hands that
		/// list back to the grid to redraw.
		/// </summary>
		private void timerCommentsPost_Tick(object sender, EventArgs e)
		{
			timerCommentsPost.Enabled = false;
			partComments.Clear();
			for (int i = (itemPerPageComments * (pageIndexComments - 1)) ; i < Math.Min(itemPerPageComments * pageIndexComments, allComments.Count); i++)
			{
				partComments.Add(allComments[i]);
			}
			
			commGridList.allComments						= partComments;
			commGridList.Invalidate();
		}

		/// <summary>
		/// Draws the posts paging strip: "&lt;&lt;" at the left, "Page x of y" centred, "&gt;&gt;"
		/// at the right, each arrow grey when it cannot move, filled when selected, and outlined
		/// otherwise.
		/// </summary>
		private void postPagging_Paint(object sender, PaintEventArgs e)
		{

			// An arrow that cannot move is never left selected: on page 1 the selection goes to
			// ">>", and on the last page to "<<".
			if(selectedControlIndex == 1 || selectedControlIndex == 2)
			{
				if(postGridList.PageIndex == 1) selectedControlIndex = 2;
				else if(postGridList.PageIndex == postGridList.TotalPages) selectedControlIndex = 1;
            }

			// Drawing goes to an off-screen bitmap first and is copied to the screen in one step.
			Bitmap	m = new Bitmap(postPagging.Width, postPagging.Height);
			Graphics mgg = Graphics.FromImage(m);
			mgg.FillRectangle(new SolidBrush(Color.White), postPagging.ClientRectangle);


			int arrowHeight;
			int arrowWidth;
			int pageWidth;

			int arrowY;
			int pageY;

			
			arrowHeight			= (int)(mgg.MeasureString("<<", PicoSplash.picoModel.paggingFont).Height);
			arrowWidth			= (int)(mgg.MeasureString("<<", PicoSplash.picoModel.paggingFont).Width);
			
			
			pageWidth			= (int)(mgg.MeasureString("Page " + postGridList.PageIndex + " of " + postGridList.TotalPages, PicoSplash.picoModel.paggingFont).Width);
				
			
			// The arrow box is 5 pixels taller than the text and centred with 8 pixels of slack,
			// while the text sits centred on the strip.
			arrowY				= (postPagging.Height - arrowHeight - 8)/2;
			pageY				= (postPagging.Height - arrowHeight)/2;

			if(postGridList.PageIndex > 1)
			{
				if(selectedControlIndex == 1)
				{
					mgg.FillRectangle(bActiveShow, 1, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, pageY);
				}
				else
				{
					mgg.DrawRectangle(p, 1, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawRectangle(p, 2, arrowY + 1, arrowWidth + 3, arrowHeight + 3);
					mgg.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShow, 4, pageY);
				}
			}
			else
			{
				mgg.FillRectangle(new SolidBrush(Color.LightGray), 1, arrowY, arrowWidth + 5, arrowHeight + 5);
				mgg.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, pageY);
			}


			// The label is centred on the form width, which equals the strip width as laid out in
			// this form.
			mgg.DrawString("Page " + postGridList.PageIndex + " of " + postGridList.TotalPages, PicoSplash.picoModel.paggingFont, bActiveShow, (Width - pageWidth) / 2, pageY);

			if(postGridList.PageIndex < postGridList.TotalPages)
			{
				if(selectedControlIndex == 2)
				{
					mgg.FillRectangle(bActiveShow, postPagging.Width - arrowWidth - 8, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), postPagging.Width - arrowWidth - 4, pageY);
					
				}
				else
				{
					mgg.DrawRectangle(p, postPagging.Width - arrowWidth - 8, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawRectangle(p, postPagging.Width - arrowWidth - 7, arrowY + 1, arrowWidth + 3, arrowHeight + 3);
					mgg.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShow, postPagging.Width - arrowWidth - 4, pageY);
				}
			}
			else
			{
				mgg.FillRectangle(new SolidBrush(Color.LightGray), postPagging.Width - arrowWidth - 8, arrowY, arrowWidth + 5, arrowHeight + 5);
				mgg.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), postPagging.Width - arrowWidth - 4, pageY);
				
			}
		
			
		
			


			e.Graphics.DrawImage(m, 0 , 0);
		    m.Dispose();
			mgg.Dispose();
		}
		
		/// <summary>
		/// One-shot: resets the selection to the first cell and starts a background load of the new
		/// page.
		/// </summary>
		private void timerLoadPost_Tick(object sender, EventArgs e)
		{
			postGridList.SelectedCoulmn	= 0;
			postGridList.SelectedRow	= 0;
			Thread t = new Thread(new ThreadStart(loadGridListImages));
			t.Start();
			timerLoadPost.Enabled	= false;
		}
			
		/// <summary>
		/// Shows the dashboard, ignoring any failure to do so, and closes this form.
		/// </summary>
		private void menuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				PicoSplash.picoModel.dashBoard.Show();
			}
			catch(Exception exp)
			{

			}
			this.Close();
		}

		/// <summary>
		/// Same drawing as postPagging_Paint, using the comment page number and page count.
		/// </summary>
		private void commentPagging_Paint(object sender, PaintEventArgs e)
		{
			if(selectedControlIndex == 1 || selectedControlIndex == 2)
			{
				if(pageIndexComments == 1) selectedControlIndex = 2;
				else if(pageIndexComments == totalPagesComments) selectedControlIndex = 1;

			}

			Bitmap	m = new Bitmap(commentPagging.Width, commentPagging.Height);
			Graphics mgg = Graphics.FromImage(m);
			mgg.FillRectangle(new SolidBrush(Color.White), commentPagging.ClientRectangle);


			int arrowHeight;
			int arrowWidth;
			int pageWidth;

			int arrowY;
			int pageY;

			
			arrowHeight			= (int)(mgg.MeasureString("<<", PicoSplash.picoModel.paggingFont).Height);
			arrowWidth			= (int)(mgg.MeasureString("<<", PicoSplash.picoModel.paggingFont).Width);
			
			
			pageWidth			= (int)(mgg.MeasureString("Page " + pageIndexComments + " of " + totalPagesComments, PicoSplash.picoModel.paggingFont).Width);
				
			
			arrowY				= (commentPagging.Height - arrowHeight - 8)/2;
			pageY				= (commentPagging.Height - arrowHeight)/2;

			if(pageIndexComments > 1)
			{
				if(selectedControlIndex == 1)
				{
					mgg.FillRectangle(bActiveShow, 1, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, pageY);
				}
				else
				{
					mgg.DrawRectangle(p, 1, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawRectangle(p, 2, arrowY + 1, arrowWidth + 3, arrowHeight + 3);
					mgg.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShow, 4, pageY);
				}
			}
			else
			{
				mgg.FillRectangle(new SolidBrush(Color.LightGray), 1, arrowY, arrowWidth + 5, arrowHeight + 5);
				mgg.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, pageY);
			}


			mgg.DrawString("Page " + pageIndexComments + " of " + totalPagesComments, PicoSplash.picoModel.paggingFont, bActiveShow, (Width - pageWidth) / 2, pageY);

			if(pageIndexComments < totalPagesComments)
			{
				if(selectedControlIndex == 2)
				{
					mgg.FillRectangle(bActiveShow, commentPagging.Width - arrowWidth - 8, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), commentPagging.Width - arrowWidth - 4, pageY);
					
				}
				else
				{
					mgg.DrawRectangle(p, commentPagging.Width - arrowWidth - 8, arrowY, arrowWidth + 5, arrowHeight + 5);
					mgg.DrawRectangle(p, commentPagging.Width - arrowWidth - 7, arrowY + 1, arrowWidth + 3, arrowHeight + 3);
					mgg.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShow, commentPagging.Width - arrowWidth - 4, pageY);
				}
			}
			else
			{
				mgg.FillRectangle(new SolidBrush(Color.LightGray), commentPagging.Width - arrowWidth - 8, arrowY, arrowWidth + 5, arrowHeight + 5);
				mgg.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), commentPagging.Width - arrowWidth - 4, pageY);
				
			}
		
			
		
			


			e.Graphics.DrawImage(m, 0 , 0);
		    m.Dispose();
			mgg.Dispose();
		}
		
		/// <summary>
		/// Draws the tooltip background, its border and the lines of textLines into an off-screen
		/// bitmap and copies it to the panel.
		/// </summary>
		private void postTooltip_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Bitmap m			= new Bitmap(ClientRectangle.Width,ClientRectangle.Height);

			Graphics mgg = Graphics.FromImage(m);
			int index;
			// The fill and border use maxWidth and maxHeight, which showLabel also gave the panel
			// as its size.
			mgg.FillRectangle(new SolidBrush(Color.FromArgb(221,231,161)), 0, 0, maxWidth, maxHeight);
			mgg.DrawRectangle(new Pen(Color.FromArgb(234,224,137)), 0, 0, maxWidth-1, maxHeight-1);

			if (textLines.Count > 0)
			{

				// Line n is drawn n letter heights down from a 2-pixel top margin, the first line
				// in bold.
				mgg.DrawString((string)textLines[0], titleFont, new SolidBrush(Color.Black), 3, 2);
				for (index = 1; index < textLines.Count; index++)
					mgg.DrawString((string)textLines[index], textFont, new SolidBrush(Color.Black), 3, index * (int)mgg.MeasureString("A", textFont).Height + 2);
			}

			e.Graphics.DrawImage(m, 0 , 0);
			m.Dispose();
			mgg.Dispose();
		}


		#region subscription

		/// <summary>
		/// The form is disabled with a wait cursor while InitiateMyFans runs, and restored when it
		/// returns.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			
				
			this.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			PicoSplash.picoModel.InitiateMyFans(0,"My Subscriptions");
			this.Enabled = true;
			Cursor.Current = Cursors.Default;

		}
		#endregion

		/// <summary>
		/// Deletes the selected item in the current mode, reloads the list from the database and
		/// updates the page, empty label, menu and paging strip to match.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			int i;
			if(this.tabPageIndex == 0)
			{
				// The selected index points into the current page's list, so the id comes from the
				// page slice.
				PicoSplash.picoModel.picoDb.deleteComment(((CommentInfo)commGridList.allComments[commGridList.selectedIndex]).commentId);
				allComments						= PicoSplash.picoModel.picoDb.getAllComments();
				partComments.Clear();
				// Stays on the same page number and refills it from the reloaded list.
				for (i = (itemPerPageComments * (pageIndexComments - 1)) ; i < Math.Min(itemPerPageComments * pageIndexComments, allComments.Count); i++)
				{
					partComments.Add(allComments[i]);
				}
				totalNumberComments								= allComments.Count;
				
				
				if(totalNumberComments > 0) 
				{
					label1.Visible			= false;
					commGridList.Visible	= true;
				}
				else
				{
					label1.Visible			= true;
					commGridList.Visible	= false;
					// With nothing left there is nothing to delete or open.
					menuItem4.Enabled		= false;
					menuItem5.Enabled		= false;
				}
				
				totalPagesComments				= (totalNumberComments % itemPerPageComments > 0) ? totalNumberComments / itemPerPageComments + 1 : totalNumberComments / itemPerPageComments;
				
				
               // Only visibility is updated; the strip keeps the size it was given in the
               // constructor.
               if (totalPagesComments <= 1)
               {
					commentPagging.Visible = false;
               }
               else
               {
					commentPagging.Visible = true;
               }
				commentPagging.Invalidate();
				commGridList.Invalidate();
			}
			else if(this.tabPageIndex == 1)
			{
				PicoSplash.picoModel.picoDb.deletePM(((CommentInfo)commGridList.allComments[commGridList.selectedIndex]).commentId);
				allComments						= PicoSplash.picoModel.picoDb.getAllPM();
				partComments.Clear();
				for (i = (itemPerPageComments * (pageIndexComments - 1)) ; i < Math.Min(itemPerPageComments * pageIndexComments, allComments.Count); i++)
				{
					partComments.Add(allComments[i]);
				}
				totalNumberComments								= allComments.Count;
				
				
				if(totalNumberComments > 0) 
				{
					label1.Visible			= false;
					commGridList.Visible	= true;
				}
				else
				{
					label1.Visible			= true;
					commGridList.Visible	= false;
					// With nothing left there is nothing to delete or open.
					menuItem4.Enabled		= false;
					menuItem5.Enabled		= false;
				}
				
				totalPagesComments				= (totalNumberComments % itemPerPageComments > 0) ? totalNumberComments / itemPerPageComments + 1 : totalNumberComments / itemPerPageComments;
				
				
               if (totalPagesComments <= 1)
               {
					commentPagging.Visible = false;
               }
               else
               {
					commentPagging.Visible = true;
               }
				commentPagging.Invalidate();
				commGridList.Invalidate();
			}
			else
			{
				// The cell index is row * columns + column: row 1, column 2 with 4 columns gives
				// item 6 of the page.
				PicoSplash.picoModel.picoDb.deletePostSubscribe(
					((PostEntry)postGridList.GridListImages[postGridList.SelectedRow * maxCoulmn + postGridList.SelectedCoulmn]).id);
				allPosts = PicoSplash.picoModel.picoDb.getAllPostsSubscribed();
				postGridList.TotalNumber = allPosts.Count;
				// The grid is rebuilt by the same background load used for page changes.
				Thread l = new Thread(new ThreadStart(loadGridListImages));
				l.Start();
			
			}
			




		}

		/// <summary>
		/// For comments and messages, opens the grid's selected item; for posts, downloads the post
		/// and its first comments, caches photos, and opens the post viewer.
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			//Open
			#region MyFeeds & MyInbox
			if(tabPageIndex == 0 || tabPageIndex == 1)
			{
				// Nothing opens while the empty label is showing.
				if(!label1.Visible)commGridList.openSelectedItem();
			}
			#endregion
			else if(!label2.Visible)
			{
				// The form stays disabled with a wait cursor for the whole download, and is
				// re-enabled after it.
				this.Enabled = false;
				Cursor.Current = Cursors.WaitCursor;

				try
				{


					PostEntry selectedPost = (PostEntry)postGridList.GridListImages[postGridList.SelectedRow * maxCoulmn + postGridList.SelectedCoulmn] ;

					// The photo size is 40 by 30 scaled pixels, and those numbers are also part of
					// the cached photo file names.
					Graphics g = this.CreateGraphics();
					xRes				= g.DpiX/100;
					yRes				= g.DpiY/100;
					g.Dispose();
					
					int w,h;
					h						= (int)(yRes * 30);
					w						= (int)(xRes * 40);

					HttpWebRequest myReq;
					HttpWebResponse myResp;

					FileStream fileStream;
					StreamWriter sw;

					byte[] recBuffer = new byte[256];
					int count;
					Stream receiveStream;
					string returnV="";
					
					
					// Fetches the post by its id from the REST service and streams the reply into
					// a temporary XML file.
					myReq =(HttpWebRequest)HttpWebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + selectedPost.id);
							
					myResp = (HttpWebResponse) myReq.GetResponse();
					receiveStream = myResp.GetResponseStream();

					fileStream = new FileStream(PicoSplash.picoModel.myDocumentsPath+"" +
						@"\\MostRecent"+
						@"\\XMLTemp.xml",  FileMode.Create, FileAccess.Write);
					sw = new StreamWriter(fileStream);
					// One decoder serves every 256-byte chunk, so a UTF-8 character split across
					// two reads is still decoded whole.
					System.Text.Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
					char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
					count = receiveStream.Read(recBuffer, 0, 256);
					while (count > 0) 
					{
						returnV = new String(chars, 0, utf8Decoder.GetChars(recBuffer, 0, count, chars, 0));
						sw.Write(returnV);
						count = receiveStream.Read(recBuffer, 0, 256);
					}
					sw.Close();
					fileStream.Close();
					myReq.Abort();
					myResp.Close();

					XmlTextReader myReader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath+"" +
						@"\\MostRecent"+
						@"\\XMLTemp.xml");
					XmlDocument xmlDoc	= new XmlDocument(); 
					myReader.WhitespaceHandling	= WhitespaceHandling.None;
					// With no resolver, the parser fetches no external DTD or entity while loading
					// the reply.
					myReader.XmlResolver		= null;
					xmlDoc.Load(myReader);
					myReader.Close();

					XmlNode xmlNode = xmlDoc.DocumentElement;

					//Tags
					XmlNodeList tags					= ((XmlNode)xmlNode.SelectSingleNode("TagList")).SelectNodes("Tag");
					selectedPost.tagsList.Clear();
					for(int i =0; i < tags.Count; i++) selectedPost.tagsList.Add(tags[i].InnerText);

					selectedPost.body					= xmlNode.SelectSingleNode("Body").InnerText;
					selectedPost.commentsCount			= int.Parse(xmlNode.SelectSingleNode("CommentsCount").InnerText);
					selectedPost.titel					= xmlNode.SelectSingleNode("Title").InnerText;
					selectedPost.Published				= bool.Parse(xmlNode.SelectSingleNode("Published").InnerText);
					selectedPost.AuthorId				= xmlNode.SelectSingleNode("Author").Attributes["Id"].Value;
                    
					//Attachment

					
					XmlNodeList attachmentNodes			= ((XmlNode)xmlNode.SelectSingleNode("AttachmentList")).SelectNodes("Attachment");
					// Both lists are cleared so that opening the same post again does not add
					// duplicates.
					selectedPost.attachmentList.Clear();
					selectedPost.commentList.Clear();
					for (int i=0 ; i < attachmentNodes.Count ; i++)
					{
						AttachmentInfo ttt = new AttachmentInfo();
						ttt.attachId				= attachmentNodes[i].Attributes["Id"].Value;
						ttt.ext						= attachmentNodes[i].Attributes["Extension"].Value;
						ttt.contentType				= Convert.ToInt32(attachmentNodes[i].SelectSingleNode("ContentType").InnerText);
						ttt.rate					= Convert.ToInt32(attachmentNodes[i].SelectSingleNode("Rate").InnerText);
						ttt.views					= Convert.ToInt32(attachmentNodes[i].SelectSingleNode("Views").InnerText) ;
                        ttt.size                    = Convert.ToInt32(attachmentNodes[i].SelectSingleNode("Size").InnerText);

						selectedPost.attachmentList.Add(ttt);
					}

                    #region all comments
					// Only when the post has comments is a second request made, for the first page
					// of at most 4 of them.
					if(selectedPost.commentsCount > 0) 
					{
						myReq		= (HttpWebRequest) HttpWebRequest.Create(PicoSplash.picoModel.serverIP + 
							"Webservices/rest/RestWebService.aspx/comments?postid=" + 
							selectedPost.id + "&page=1" + 
							"&itemsperpage=4");
							
						myResp = (HttpWebResponse) myReq.GetResponse();
						receiveStream = myResp.GetResponseStream();

						// The reply overwrites the same temporary file used for the post.
						fileStream = new FileStream(PicoSplash.picoModel.myDocumentsPath+"" +
							@"\\MostRecent"+
							@"\\XMLTemp.xml",  FileMode.Create, FileAccess.Write);
						sw = new StreamWriter (fileStream);
						utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
						count = receiveStream.Read(recBuffer, 0, 256);
						while (count > 0) 
						{
							returnV = new String(chars, 0, utf8Decoder.GetChars(recBuffer, 0, count, chars, 0));
							sw.Write(returnV);
							count = receiveStream.Read(recBuffer, 0, 256);
						}
						sw.Close();
						fileStream.Close();
						myReq.Abort();
						myResp.Close();

						myReader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath+"" +
							@"\\MostRecent"+
							@"\\XMLTemp.xml");
						xmlDoc		= new XmlDocument(); 
						myReader.WhitespaceHandling	= WhitespaceHandling.None;
						myReader.XmlResolver		= null;
						xmlDoc		= new XmlDocument(); 
						xmlDoc.Load(myReader);
						myReader.Close();

						xmlNode					= xmlDoc.DocumentElement;
						// This local list hides the allComments field within the loop.
						XmlNodeList allComments	= xmlNode.SelectNodes("Comment");
						for (int i = 0; i < allComments.Count; i++ )
						{
							// Each comment is parsed on its own; a failure skips it and lowers
							// commentsCount instead of failing the whole post.
							try
							{
								CommentInfo temC	= new CommentInfo();
								temC.commentId		= Convert.ToInt32(allComments[i].Attributes["Id"].Value);
								temC.content		= allComments[i].SelectSingleNode("Content").InnerText;
								string tempStr			= allComments[i].SelectSingleNode("CreationTime").InnerText;
								// CreationTime is read as fixed-width digits: four for the year,
								// then two each for month, day, hour, minute and second.
								temC.creationTime	= new DateTime(int.Parse(tempStr.Substring(0,4)), int.Parse(tempStr.Substring(4,2)), int.Parse(tempStr.Substring(6,2)), 
									int.Parse(tempStr.Substring(8,2)), int.Parse(tempStr.Substring(10,2)), int.Parse(tempStr.Substring(12,2)));
								temC.postId			= selectedPost.id;
								temC.postTitel		= selectedPost.titel;
								temC.authorId		= Convert.ToInt32(allComments[i].SelectSingleNode("Author").Attributes["Id"].Value);
								temC.authorUserName	= allComments[i].SelectSingleNode("Author").Attributes["Username"].Value;
								temC.profilePhotoExists	= int.Parse(allComments[i].SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
								temC.PostThumbnailPath= allComments[i].SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
								temC.PostAuthorID	= int.Parse(allComments[i].SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
								temC.ContentType	= int.Parse(allComments[i].SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText );
									
                                // The author's photo is fetched only when one exists and the cache
                                // name is a plain file name; at 100 dpi, user "user1" maps to file
                                // "user14030" in the Users folder.
                                if (temC.profilePhotoExists == 1 && IsPlainFileName(temC.authorUserName + w.ToString() + h.ToString()))
                                {
                                    // An existing file counts as cached, so each user and size is
                                    // downloaded once.
                                    if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "" + "\\\\Users\\\\" + temC.authorUserName + w.ToString() + h.ToString())) 
                                    {
                                        myReq = (HttpWebRequest)HttpWebRequest.Create(
                                            PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto/" +
                                            temC.authorId + "?" + "width=" + w + "&" + "height=" + h);
                                        myResp = (HttpWebResponse)myReq.GetResponse();
                                        recBuffer = new byte[256];


                                        string uId = PicoSplash.picoModel.myDocumentsPath + "" + "\\\\Users\\\\" + temC.authorUserName + w.ToString() + h.ToString();

                                        fileStream = null;
                                        // If the copy does not finish, the finally block deletes
                                        // the part-written file, so it is not later taken as a
                                        // cached photo.
                                        bool done = false;
                                        try
                                        {
                                            fileStream = new FileStream(uId, FileMode.Create);
                                            count = myResp.GetResponseStream().Read(recBuffer, 0, 256);

                                            // Read from response and write to file
                                            while (count > 0)
                                            {
                                                fileStream.Write(recBuffer, 0, count);
                                                count = myResp.GetResponseStream().Read(recBuffer, 0, 256);
                                            }
                                            done = true;
                                        }
                                        finally
                                        {
                                            myReq.Abort();
                                            myResp.Close();
                                            if (fileStream != null)
                                                fileStream.Close();
                                            if (!done)
                                                File.Delete(uId);
                                        }
                                    }
                                }
                                selectedPost.commentList.Add(temC);
							}
							catch(Exception)
							{
								// The count tracks only comments that parsed.
								selectedPost.commentsCount--;
							}
						}							
					}	
				
                    #endregion


                    #region Author
                    // Fetches the post author's photo in the same way; any failure, including a
                    // name that is not a plain file name, opens the viewer with false instead.
                    try
                    {
                        if (!IsPlainFileName(selectedPost.AuthorName + w.ToString() + h.ToString()))
                            throw new ArgumentException("AuthorName");
                        if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "" + "\\\\Users\\\\" + selectedPost.AuthorName + w.ToString() + h.ToString()))
                        {
                            myReq = (HttpWebRequest)HttpWebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto?postid="
                            + selectedPost.id + "&width=" + w + "&height=" + h);

                            myResp = (HttpWebResponse)myReq.GetResponse();
                            recBuffer = new byte[256];


                            string uId = PicoSplash.picoModel.myDocumentsPath + "" + "\\\\Users\\\\" + selectedPost.AuthorName + w.ToString() + h.ToString();

                            fileStream = null;
                            bool done = false;
                            try
                            {
                                fileStream = new FileStream(uId, FileMode.Create);
                                count = myResp.GetResponseStream().Read(recBuffer, 0, 256);

                                // Read from response and write to file
                                while (count > 0)
                                {
                                    fileStream.Write(recBuffer, 0, count);
                                    count = myResp.GetResponseStream().Read(recBuffer, 0, 256);
                                }
                                done = true;
                            }
                            finally
                            {
                                myReq.Abort();
                                myResp.Close();
                                if (fileStream != null)
                                    fileStream.Close();
                                if (!done)
                                    File.Delete(uId);
                            }
                        }
                        // True tells the viewer the author's photo file is in place.
                        PicoSplash.picoModel.InitiatePostViewer(selectedPost, true);


                    }
                    catch (Exception exp)
                    {
                          PicoSplash.picoModel.InitiatePostViewer(selectedPost, false);
                    }
                    
                    #endregion

                   
					
				}
				catch(Exception exp)
				{
					// Any failure while loading the post shows the localized error message and
					// opens nothing.
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"),
						PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
				}

				// Runs after both success and the error message, so the form never stays disabled.
				this.Enabled = true;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Accepts only a non-empty name with no slash, backslash or colon that Path.GetFileName
		/// leaves unchanged, so it names one file directly inside the target folder: "a/b" and
		/// "c:x" are rejected.
		/// </summary>
		private static bool IsPlainFileName(string name)
		{
			return name != null && name.Length > 0 && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0
				&& name.IndexOf(':') < 0 && Path.GetFileName(name) == name;
		}

		/// <summary>
		/// In the posts mode, each activation focuses the grid and selects its first cell; the
		/// comment modes are left unchanged.
		/// </summary>
		private void MyFeeds_Activated(object sender, System.EventArgs e)
		{
			if(this.postGridList != null && tabPageIndex != 1 && tabPageIndex != 0)
			{
				postGridList.Focus();
				selectedControlIndex			= 0;
				postGridList.SelectedCoulmn	= 0;
				postGridList.SelectedRow	= 0;
				postGridList.Invalidate();
			}
		}
	}
}
