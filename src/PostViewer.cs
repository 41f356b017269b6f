/*
 * Shows one blog post on a Windows Mobile form: a fixed title bar with the author's photo and the
 * post title, then, inside a scrolling panel1, a block with the posting age, the wrapped body and
 * the tags, a two-column grid of attachment thumbnails, up to four comment rows and, above four
 * comments, a row that opens the full comment list. The constructor measures the fonts, decides
 * which menu items the user may use, stacks and sizes the sub-panels and works out how many steps
 * the scroll bar needs. Key handlers pass focus between the info block, the grid, the comment rows
 * and the view-all row, tracked by selectedControlIndex and selectedCommentNo, and move the scroll
 * bar one step when the selection leaves the visible area. vScrollBar1_ValueChanged turns each
 * step into a shift of panel1 by imageHeight pixels. Menu actions call the web service, pass work
 * to the shared PicoSplash.picoModel, or queue downloads in the local database and then signal a
 * TCP listener on the loopback address.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services;
using System.Net.Sockets;
using System.Net;
using System.Xml.Serialization;
using System.IO;
using Microsoft.WindowsMobile.PocketOutlook;
using PicoBlogger.picobloggerWebService;
using System.Text;
using System.Data;

namespace PicoBlogger
{
	public class PostViewer : PicoForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.VScrollBar vScrollBar1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		public System.Windows.Forms.MenuItem DeleteComment;
		private System.Windows.Forms.MenuItem deletepostmenu;
		/// <summary>
		/// Web service proxy that DeletePost and DeleteComment use; menuItem4_Click replaces it
		/// with a new instance before it subscribes.
		/// </summary>
		public PicoBlogger.picobloggerWebService.PicoWebservice30 pico1;
		public PicoBlogger.PostEntry targetPost;
		/// <summary>
		/// textFont (7 pt) draws the posted line, the tags and the comment rows; BodyFont (8 pt
		/// bold) draws the body lines, and fontHeight is measured from it.
		/// </summary>
		Font textFont=new Font(FontFamily.GenericSerif,7f,FontStyle.Regular);
		Font BodyFont=new Font(FontFamily.GenericSerif,8f,FontStyle.Bold);
		SolidBrush bActiveControl=new SolidBrush(SystemColors.Control);
		/// <summary>
		/// Body text wrapped into lines once in the constructor; its count sets the height of
		/// postInfoPanel and postInfoPanel_Paint draws it line by line.
		/// </summary>
		ArrayList textLines=new ArrayList();
		ArrayList allComments=new ArrayList();
		ArrayList partComments=new ArrayList();
		public bool photoExist;
		SolidBrush bActiveShow=new SolidBrush(SystemColors.ActiveCaption);
		SolidBrush b=new SolidBrush(Color.White);
		Pen p=new Pen(Color.Gray);
		/// <summary>
		/// commentItem goes into panel1 only when the post has comments, and viewTotalComments only
		/// when it has more than four, so key handlers reach them only in those cases.
		/// </summary>
		customPanel commentItem=new customPanel();
		customPanel viewTotalComments=new customPanel();
		Panel picViewPanel=new Panel();
		customPanel postInfoPanel=new customPanel();
		/// <summary>
		/// The title panel is added to the form itself rather than to panel1, so it stays in place
		/// while panel1 scrolls beneath it.
		/// </summary>
		Panel titelPanel=new Panel();
		/// <summary>
		/// Screen DPI divided by 100, used to scale fixed pixel sizes; at 96 DPI both are 0.96.
		/// </summary>
		float xRes;
		float yRes;
		/// <summary>
		/// Size of the author photo box in the title bar: 40 by 30 scaled by DPI, e.g. 38 by 28 at
		/// 96 DPI.
		/// </summary>
		int w;
		int h;
		int fontHeight;
		/// <summary>
		/// Size of one thumbnail cell in the grid; imageHeight is also the number of pixels one
		/// scroll-bar step moves panel1.
		/// </summary>
		int imageHeight;
		int imageWidth;
		/// <summary>
		/// Number of grid rows, count/2 rounded up; it stays 0 when there are no attachments, so
		/// the grid adds no height to the sums in the constructor.
		/// </summary>
		int noPostedRows;
		/// <summary>
		/// Layout height of one comment row, used to size commentItem and in the scroll checks of
		/// the key handlers.
		/// </summary>
		int itemHeight;
		public SimpleGridList postGridList;
		/// <summary>
		/// True when the post's blog is one of the signed-in user's blog accounts; it decides which
		/// delete and subscribe items are enabled.
		/// </summary>
		public bool MyPost=false;
		/// <summary>
		/// Which part holds the selection: 0 the info block, 1 the grid, 2 the comment rows, 3 the
		/// view-all row. The paint handlers highlight a comment row only at 2 and the view-all row
		/// only at 3.
		/// </summary>
		int selectedControlIndex;
		MenuItem editeMenue;
		/// <summary>
		/// Index into targetPost.commentList of the highlighted comment row, from 0 to 3;
		/// DeleteComment_Click deletes the comment at this index.
		/// </summary>
		int selectedCommentNo=0;

		/// <summary>
		/// Builds the whole view in one pass: it measures, sets menu rights, then lays out the
		/// parts from top to bottom while y gathers the height of panel1's content, which then
		/// decides whether and how far the form scrolls.
		/// </summary>
		public PostViewer(PostEntry post)
		{
			pico1=new PicoBlogger.picobloggerWebService.PicoWebservice30();
			targetPost=post;
			// postInfoPanel_KeyDown checks attachmentCount rather than the list to decide whether
			// a grid exists, so the two are synced here.
			targetPost.attachmentCount=targetPost.attachmentList.Count;

            System.Drawing.Graphics gClient = this.CreateGraphics();

			xRes=gClient.DpiX/100f;
			yRes=gClient.DpiY/100f;

			fontHeight=(int)(gClient.MeasureString("A", BodyFont).Height);
			// Two textFont lines plus 23 pixels of padding; with a 10-pixel text line itemHeight
			// is 2*10+20+3 = 43.
			itemHeight=2*(int)(gClient.MeasureString("A", textFont).Height)+20+3;

			gClient.Dispose();

			w=(int)(xRes*40f);
			h=(int)(yRes*30f);
		
			// Uses Width as it stands before InitializeComponent and before the form is stretched
			// to the screen further down; with a width of 240 the cell is (240-25)/2 = 107 wide
			// and 3*107/4 = 80 high, a 4:3 shape.
			imageWidth=(Width-25)/2;
			imageHeight=(int)((float)3*imageWidth/(float)4);

			// InitializeComponent creates the menu items, so it has to run before UpdateUI sets
			// their texts and before their Enabled flags are set below.
			InitializeComponent();
			// load UI strings from resources 
			UpdateUI();	
		
			// The post counts as the user's own when its targetBlogId matches any of the user's
			// blog accounts; the loop stops at the first match.
			if(PicoSplash.picoModel.dashBoard.userExist==true)
			{

				for(int n=0; n<PicoSplash.picoModel.BlogAccountsArray.Count;n++)
				{
					if(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[n]).BlogID==post.targetBlogId)
					{
						MyPost=true;
						break;
					}
				}
				
			}
			// The owner may delete the post, and may delete comments only when there are any, but
			// cannot subscribe; anyone else can only subscribe.
			if(MyPost==true)
			{
				if(targetPost.commentsCount>0)
				{
					DeleteComment.Enabled=true;
				}
				else
				{
					DeleteComment.Enabled=false;
				}
				deletepostmenu.Enabled=true;
				menuItem4.Enabled=false;
			}
			else
			{
				DeleteComment.Enabled=false;
				menuItem4.Enabled=true;
				deletepostmenu.Enabled=false;
			}
			panel1.Controls.Add(picViewPanel);
			panel1.Controls.Add(postInfoPanel);
			Controls.Add(titelPanel);
			// Keeps the title bar drawn above panel1 once panel1 is scrolled up beneath it.
			titelPanel.BringToFront();

			postInfoPanel.Paint+=new PaintEventHandler(postInfoPanel_Paint);
			postInfoPanel.KeyDown+=new KeyEventHandler(postInfoPanel_KeyDown);

			titelPanel.Paint+=new PaintEventHandler(titelPanel_Paint);
			titelPanel.BackColor=SystemColors.Control;

			Width=Screen.PrimaryScreen.WorkingArea.Width;
			Height=Screen.PrimaryScreen.WorkingArea.Height-Location.Y;

			titelPanel.Width=Width;
			titelPanel.Height=(int)(yRes*40);
			titelPanel.Location=new Point(0,0);
			titelPanel.Invalidate();

		
			// The body is wrapped with a "Body: " prefix to the form width less 50*xRes, leaving
			// room for the left margin and the scroll bar.
			textLines.Clear();
			if(targetPost.body!="" && targetPost.body!=null)
			{
				PicoSplash.picoModel.getTextLines("Body: "+targetPost.body,BodyFont,textLines, Width-(int)(xRes*50));
			}

			// Height of the info block: one posted line of 20+fontHeight, then fontHeight+10 per
			// body line and one more row for tags. With fontHeight 12, three body lines and tags
			// that is 32+66+22 = 120, which matches the positions postInfoPanel_Paint uses.
			int totalpostInfoPanelHeight=20+fontHeight;
			if(textLines.Count>0)
			{
				totalpostInfoPanelHeight+=(fontHeight+10)*textLines.Count;
			}
			if(targetPost.tagsList.Count>0)
			{
				totalpostInfoPanelHeight+=(fontHeight+10);
			}
			postInfoPanel.Width=this.Width;
			postInfoPanel.Height=totalpostInfoPanelHeight;
			postInfoPanel.Location=new Point(0, 0);

			

			if(targetPost.attachmentList.Count==0)
			{
				picViewPanel.Visible=false;
				picViewPanel.Height=0;
			}
			else
			{
				// Two thumbnails per row, rounded up: 4 attachments give 2 rows, 5 give 3.
				if(targetPost.attachmentList.Count%2==0)
				{
					noPostedRows=(int)(targetPost.attachmentList.Count/2);
				}
				else
				{
					noPostedRows=(int)(targetPost.attachmentList.Count/2)+1;
				}
				picViewPanel.Visible=true;
				picViewPanel.Height=noPostedRows*imageHeight;
				picViewPanel.Width=Width-25;

				// Only builds the grid when picViewPanel has no child yet, so the grid is added
				// once.
				if(picViewPanel.Controls.Count==0)
				{
					postGridList=new SimpleGridList(targetPost.id);
					postGridList.KeyDown+=new KeyEventHandler(postGridList_KeyDown);
					postGridList.GotFocus+=new EventHandler(postGridList_GotFocus);
					postGridList.LostFocus+=new EventHandler(postGridList_LostFocus);

            
					postGridList.Location=new Point(0, 0);
					postGridList.Size=new Size(Width-25, noPostedRows*imageHeight);
					postGridList.drawAttachments=new ArrayList();

					for(int n=0; n<targetPost.attachmentList.Count;n++)
					{
						((AttachmentInfo)(targetPost.attachmentList[n])).titel=targetPost.AuthorName;
						postGridList.drawAttachments.Add(targetPost.attachmentList[n]);
						
					}
					postGridList.imageHeight=imageHeight;
					postGridList.imageWidth=imageWidth;
					postGridList.parentHeight=noPostedRows*imageHeight;
					postGridList.parentWidth=picViewPanel.Width;
					postGridList.maxRow=noPostedRows;
					postGridList.maxCoulmn=2;

					picViewPanel.Controls.Add(postGridList);
				}

				picViewPanel.Location=new Point(0,totalpostInfoPanelHeight);
			}
			commentItem.Paint +=new PaintEventHandler(commentItem_Paint);
			commentItem.KeyDown +=new KeyEventHandler(commentItem_KeyDown);
			// y runs down the content of panel1: the info block, the grid rows and a 10-pixel gap,
			// then the comment rows and the view-all row are added below.
			int y=totalpostInfoPanelHeight+(noPostedRows*imageHeight)+10;
			if(targetPost.commentsCount>0)
			{

				panel1.Controls.Add(commentItem);
				// At most four comment rows are shown; commentItem sits 5 pixels below the grid
				// and is itemHeight high per row shown.
				commentItem.Location=new Point(0, totalpostInfoPanelHeight+(noPostedRows*imageHeight)+5);
				if(targetPost.commentsCount>4)
				{
					y+=itemHeight*4;
					commentItem.Size=new Size(Width, itemHeight*4);
				}
				else
				{
					y+=itemHeight*targetPost.commentsCount;
					commentItem.Size=new Size(Width, itemHeight*targetPost.commentsCount);
				}
			}

			viewTotalComments.KeyDown +=new KeyEventHandler(viewTotalComments_KeyDown);
			viewTotalComments.Paint +=new PaintEventHandler(viewTotalComments_Paint);
			if(targetPost.commentsCount>4)
			{
				panel1.Controls.Add(viewTotalComments);
				viewTotalComments.Size=new Size(Width, PicoSplash.picoModel.reduceHeight);
				// The view-all row is placed at y-10, i.e. 10 pixels above the running total, and
				// its height is then added to y.
				viewTotalComments.Location=new Point(0, y-10);
				viewTotalComments.Visible=true;
				y+=viewTotalComments.Height;

			}
			// Scrolling is needed when the content is taller than the form less the 40*yRes title
			// bar. Maximum is the overflow in whole imageHeight steps, plus one step when more
			// than 10 pixels are left over: with y=500, a 38-pixel title, Height 300 and
			// imageHeight 80 the overflow is 238, giving 2 steps plus 1 for the 78 left over.
			if(y>(Height-(int)(yRes*40)))
			{
				vScrollBar1.Visible=true;
				vScrollBar1.Value=0;
				vScrollBar1.Width=(int)(10*yRes);
				vScrollBar1.Height=Height-titelPanel.Height;
				
				vScrollBar1.Location=new Point(Width-(int)(10*yRes), titelPanel.Height);
				vScrollBar1.Maximum=(int)((y+titelPanel.Height-Height)/imageHeight);
				if( ((y+titelPanel.Height-Height)%imageHeight)>10)
				{
					vScrollBar1.Maximum+=1;
				}
				vScrollBar1.LargeChange=1;

				// panel1 gets the full content height and is narrowed by the scroll bar's width so
				// the bar does not cover it.
				panel1.Height=y;
				panel1.Width=Width-(int)(10*yRes);
			}
			else
			{
				vScrollBar1.Visible=false;
				panel1.Height=y;
				panel1.Width=Width;
			}
			panel1.Location=new Point(0, titelPanel.Height);
			// Focus starts on the info block, matching selectedControlIndex's default of 0.
			postInfoPanel.Focus();
			// The Edit item is added only for the post's own author; AuthorId is a string parsed
			// as an int to compare with the profile id.
			if((PicoSplash.picoModel.dashBoard.userExist==true) && (int.Parse(targetPost.AuthorId)==PicoSplash.picoModel.userProfile.Id))
			{
				editeMenue=new MenuItem();
				editeMenue.Text="Edit";
				editeMenue.Click +=new EventHandler(editeMenue_Click);
				menuItem2.MenuItems.Add(editeMenue);
			}

		}

		/// <summary>
		/// Disposes the designer container, then lets the base form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built menu: Back on the left and an Option submenu holding delete post, delete
		/// comment, download, subscribe, make a comment and view blog. UpdateUI replaces most of
		/// these texts with resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.deletepostmenu = new System.Windows.Forms.MenuItem();
			this.DeleteComment = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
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
			this.menuItem2.MenuItems.Add(this.deletepostmenu);
			this.menuItem2.MenuItems.Add(this.DeleteComment);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.Text = "Option";
			// 
			// deletepostmenu
			// 
			this.deletepostmenu.Text = "deletepost";
			this.deletepostmenu.Click += new System.EventHandler(this.deletepostmenu_Click);
			// 
			// DeleteComment
			// 
			this.DeleteComment.Text = "deletecomment";
			this.DeleteComment.Click += new System.EventHandler(this.DeleteComment_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Download";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Subscribe";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Make a comment";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "View Blog";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(0, 60);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(162, 117);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "Download";
			this.menuItem7.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "Subscribe";
			this.menuItem8.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "Make a comment";
			this.menuItem9.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Text = "View Blog";
			this.menuItem10.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.LargeChange = 1;
			this.vScrollBar1.Location = new System.Drawing.Point(165, 51);
			this.vScrollBar1.Maximum = 4;
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(11, 126);
			this.vScrollBar1.SmallChange = 0;
			this.vScrollBar1.TabIndex = 4;
			this.vScrollBar1.Visible = false;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// PostViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "PostViewer";
			this.Text = "PostView";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the post in the editor and closes this view. Tags are joined with a space after
		/// each, and each attachment's id is listed together with a local cache path built from the
		/// id and the grid's newWidth and newHeight. postGridList is only read inside the
		/// attachment loop, which runs only when there are attachments, the case in which the grid
		/// was built.
		/// </summary>
		private void editeMenue_Click(object sender, EventArgs e)
		{
			System.Collections.ArrayList attachmentIds=new System.Collections.ArrayList();

			UserPostInfo newpost=new UserPostInfo();
			newpost.body=targetPost.body;
			newpost.published=targetPost.Published;
			newpost.titel=targetPost.titel;
			if(targetPost.tagsList.Count>0)
			{
				newpost.tags="";
				for(int n=0; n<targetPost.tagsList.Count;n++)
				{
					newpost.tags+=((string)(targetPost.tagsList[n])+" ");
				}
			}
			


			newpost.attachmentPaths=new System.Collections.ArrayList();
			for(int n=0; n<targetPost.attachmentList.Count; n++)
			{
				attachmentIds.Add(((AttachmentInfo)(targetPost.attachmentList[n])).attachId);

				newpost.attachmentPaths.Add(PicoSplash.picoModel.myDocumentsPath.ToString()+"\\\\PBIs\\\\PBIs"+((AttachmentInfo)(targetPost.attachmentList[n])).attachId.ToString()+postGridList.newWidth.ToString()+postGridList.newHeight.ToString());

			}
			newpost.attachmentInfo=targetPost.attachmentList;
			PicoSplash.picoModel.InitiateNewPost(newpost, false, true, attachmentIds, targetPost.id);
			this.Close();
		}

		/// <summary>
		/// The Download menu item is usable only while the grid has focus; menuItem3_Click checks
		/// the focus again.
		/// </summary>
		private void postGridList_LostFocus(object sender, EventArgs e)
		{
			menuItem3.Enabled=false;
		}

		private void postGridList_GotFocus(object sender, EventArgs e)
		{
			menuItem3.Enabled=true;
		}
		/// <summary>
		/// Return opens the full comment list with the form disabled during the call. Up moves the
		/// selection back to the fourth comment row (index 3) and scrolls one step up when the
		/// comment rows' computed top is still below the title bar and the bar is above zero.
		/// </summary>
		private void viewTotalComments_KeyDown(object sender, KeyEventArgs e)
		{

			switch(e.KeyCode)
			{
				case Keys.Return:
				
					this.Enabled=false;
					Cursor.Current = Cursors.WaitCursor;
					PicoSplash.picoModel.InitiateRecentComment(false, targetPost.id, this.targetPost.commentsCount, 0);
					Cursor.Current = Cursors.Default;
					this.Enabled=true;
					break;
				case Keys.Up:
					selectedControlIndex=2;
					selectedCommentNo=3;
					
					commentItem.Focus();
					commentItem.Invalidate();
					if(postGridList!=null)
					{
						if(this.titelPanel.Height<(panel1.Location.Y+this.postInfoPanel.Height-20+postGridList.Height+((int)selectedCommentNo-1)*this.itemHeight) && this.vScrollBar1.Value >0)
						{
							this.vScrollBar1.Value-=1;
						}
					}
					else
					{
						if(this.titelPanel.Height<(panel1.Location.Y+this.postInfoPanel.Height-20+((int)selectedCommentNo-1)*this.itemHeight) && this.vScrollBar1.Value >0)
						{
							this.vScrollBar1.Value-=1;
						}
					}
					break;

			}
			viewTotalComments.Invalidate();
		}
		/// <summary>
		/// Moves the highlight through the comment rows. Down with more than four comments passes
		/// from row index 3 to the view-all row, otherwise it stops at the last comment; Up from
		/// row 0 goes to the grid's last row, or to the info block when there is no grid; Return
		/// opens the highlighted comment.
		/// </summary>
		private void commentItem_KeyDown(object sender, KeyEventArgs e)
		{

			switch(e.KeyCode)
			{
				case Keys.Down:
					if(this.targetPost.commentsCount>4)
					{
						// selectedCommentNo keeps 3 when focus moves on to the view-all row, so
						// coming back Up lands on the same row.
						if(selectedCommentNo>2)
						{


							selectedControlIndex=3;
							viewTotalComments.Focus();
							viewTotalComments.Invalidate();
							if(postGridList!=null)
							{
								// Scrolls one step down when the bottom of the row after the
								// selected one would pass the form's height; the same check is
								// made without the grid's height when there is no grid.
								if((this.panel1.Location.Y+this.postInfoPanel.Height+10+this.postGridList.Height+((int)selectedCommentNo+1)*this.itemHeight)>this.Height)
								{
									this.vScrollBar1.Value+=1;
								}
							}
							else
							{
								if((this.panel1.Location.Y+this.postInfoPanel.Height+10+((int)selectedCommentNo+1)*this.itemHeight)>this.Height)
								{
									this.vScrollBar1.Value+=1;
								}
							}
						}
						else
						{

							selectedCommentNo+=1;
							commentItem.Invalidate();
							if(postGridList!=null)
							{
								if((this.panel1.Location.Y+this.postInfoPanel.Height+10+this.postGridList.Height+((int)selectedCommentNo+1)*this.itemHeight)>this.Height)
								{
									this.vScrollBar1.Value+=1;
								}
							}
							else
							{
								if((this.panel1.Location.Y+this.postInfoPanel.Height+10+((int)selectedCommentNo+1)*this.itemHeight)>this.Height)
								{
									this.vScrollBar1.Value+=1;
								}
							}


						}
					}
					else
					{
						// With four comments or fewer the highlight stops at the last one: with 3
						// comments it can reach index 2 but not 3.
						if(selectedCommentNo<(targetPost.commentsCount-1))
						{
							selectedCommentNo+=1;
							commentItem.Invalidate();
							if(postGridList!=null)
							{
								if((this.panel1.Location.Y+this.postInfoPanel.Height+10+this.postGridList.Height+((int)selectedCommentNo+1)*this.itemHeight)>this.Height)
								{
									this.vScrollBar1.Value+=1;
								}
							}
							else
							{
								if((this.panel1.Location.Y+this.postInfoPanel.Height+10+((int)selectedCommentNo+1)*this.itemHeight)>this.Height)
								{
									this.vScrollBar1.Value+=1;
								}
							}

						}
					}
					break;
				case Keys.Up:
			
					if(selectedCommentNo==0)
					{
						if(postGridList!=null)
						{
							
							this.selectedControlIndex=1;
							// Moving up into the grid selects the first column of its last row.
							this.postGridList.selectedItem=true;
							this.postGridList.Focus();
							this.postGridList.selectedCoulmn=0;
							this.postGridList.selectedRow=postGridList.maxRow-1;
							postGridList.Invalidate();

							if(this.titelPanel.Height<(this.panel1.Location.Y+this.postInfoPanel.Height-10+this.postGridList.Height+((int)selectedCommentNo)*this.itemHeight) && this.vScrollBar1.Value >0)
							{
								this.vScrollBar1.Value-=1;
							}

						}
						else
						{
							this.selectedControlIndex=0;
							this.postInfoPanel.Focus();
							this.postInfoPanel.Invalidate();
							// With no grid the view returns to the info block and scrolls up one
							// step if panel1 still begins above the title bar's bottom.
							if(this.titelPanel.Height<this.panel1.Location.Y && this.vScrollBar1.Value >0)
							{
								this.vScrollBar1.Value-=1;
							}
						}
					}
					else
					{
						selectedCommentNo-=1;
						commentItem.Invalidate();
						if(postGridList!=null)
						{
							if(this.titelPanel.Height<(this.panel1.Location.Y+this.postInfoPanel.Height-10+this.postGridList.Height+((int)selectedCommentNo)*this.itemHeight) && this.vScrollBar1.Value >0)
							{
								this.vScrollBar1.Value-=1;
							}

						}
						else
						{
							if(this.titelPanel.Height<(this.panel1.Location.Y+this.postInfoPanel.Height-10+((int)selectedCommentNo)*this.itemHeight) && this.vScrollBar1.Value >0)
							{
								this.vScrollBar1.Value-=1;
							}
						}
					}
					break;
				case Keys.Return:
					Cursor.Current=Cursors.WaitCursor;
					// Opens a single-comment view with the highlighted comment's fields, its
					// creation time turned into a relative text, the "Comment" label and the
					// post's content type.
					PicoSplash.picoModel.InitiateViewComment(((CommentInfo)(targetPost.commentList[selectedCommentNo])).commentId,
						((CommentInfo)(targetPost.commentList[selectedCommentNo])).authorUserName,
						PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)(targetPost.commentList[selectedCommentNo])).creationTime),
						((CommentInfo)(targetPost.commentList[selectedCommentNo])).postTitel,
						((CommentInfo)(targetPost.commentList[selectedCommentNo])).content, ((CommentInfo)(targetPost.commentList[selectedCommentNo])).profilePhotoExists,
						((CommentInfo)(targetPost.commentList[selectedCommentNo])).authorId,
						((CommentInfo)(targetPost.commentList[selectedCommentNo])).postId, 
						"Comment" , ((CommentInfo)(targetPost.commentList[selectedCommentNo])).PostThumbnailPath, 
						targetPost.contentType, ((CommentInfo)(targetPost.commentList[selectedCommentNo])).PostAuthorID);
					Cursor.Current=Cursors.Default;
					
					break;
			}
			commentItem.Invalidate();
		}
		/// <summary>
		/// Down first scrolls while the info block runs past the form's bottom; once it fits, focus
		/// goes to the grid's first cell, or to the first comment when there are no attachments. Up
		/// only scrolls, and only while panel1 begins above the title bar and the bar is above
		/// zero.
		/// </summary>
		private void postInfoPanel_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Down:
					if(this.panel1.Location.Y+this.postInfoPanel.Height>this.Height)
					{
						this.vScrollBar1.Value+=1;
					}
					else if(this.targetPost.attachmentCount>0)
					{
						this.selectedControlIndex=1;
						this.postGridList.selectedItem=true;
						this.postGridList.Focus();
						this.postGridList.selectedCoulmn=0;
						this.postGridList.selectedRow=0;
						postGridList.Invalidate();
						if((this.panel1.Location.Y+this.postInfoPanel.Height+(20+imageHeight)>this.Height))
						{
							this.vScrollBar1.Value+=1;
						}
					}
					else
					{
						if(this.targetPost.commentsCount>0)
						{
							this.selectedControlIndex=2;
							this.commentItem.Focus();
							commentItem.Invalidate();
							if((this.panel1.Location.Y+this.postInfoPanel.Height+(20+imageHeight)>this.Height))
							{
								this.vScrollBar1.Value+=1;
							}

						}
					}
					break;
				case Keys.Up:
					if(this.panel1.Location.Y<this.titelPanel.Height && this.vScrollBar1.Value >0)
					{
						this.vScrollBar1.Value-=1;
					}
					break;
			}
			postInfoPanel.Invalidate();
		}
		/// <summary>
		/// Draws into an off-screen bitmap first and copies it in one step, as the other paint
		/// handlers do; the row is filled with the caption color when selectedControlIndex is 3 and
		/// white otherwise.
		/// </summary>
		private void viewTotalComments_Paint(object sender, PaintEventArgs e)
		{
            System.Drawing.Rectangle r = viewTotalComments.ClientRectangle;
            System.Drawing.Bitmap ibmp = new Bitmap(r.Width, viewTotalComments.ClientRectangle.Height);
            System.Drawing.Graphics ig = System.Drawing.Graphics.FromImage(ibmp);

            System.Drawing.SolidBrush Rectbr = new SolidBrush(Color.Black);
			System.Drawing.SolidBrush ForeColor = new SolidBrush(Color.White);
			if(selectedControlIndex==3)
			{
				ig.FillRectangle(new SolidBrush(System.Drawing.SystemColors.ActiveCaption), new Rectangle(0, 0, this.Width,PicoSplash.picoModel.reduceHeight));

				ig.DrawString(getOneLineStr("View all comments ( "+targetPost.commentsCount+" )",textFont, Width-20), textFont, ForeColor, 5, (int)(3*yRes));
		
			}
			else
			{
				ig.FillRectangle(new SolidBrush(Color.White), new System.Drawing.Rectangle(0,0,this.Width,+PicoSplash.picoModel.reduceHeight));

				ig.DrawString(getOneLineStr("View all comments ( "+targetPost.commentsCount+" )",textFont, Width-20), textFont, Rectbr, 5, (int)(3*yRes));
			}
            e.Graphics.DrawImage(ibmp, 0, 0);
            ibmp.Dispose();
			ig.Dispose();


			

		}
		/// <summary>
		/// Draws up to four comment rows into an off-screen bitmap. Each row is thumbHeight+10
		/// high, where thumbHeight is two body-font lines plus 3 and thumbWidth is four thirds of
		/// it: with fontHeight 12 that gives 27, 36 and rows 37 pixels apart. The highlighted row
		/// is filled with the caption color, the others get an outline.
		/// </summary>
		private void commentItem_Paint(object sender, PaintEventArgs e)
		{
            System.Drawing.Rectangle r = commentItem.ClientRectangle;
            System.Drawing.Bitmap ibmp = new Bitmap(r.Width, commentItem.ClientRectangle.Height);
            System.Drawing.Graphics ig = Graphics.FromImage(ibmp);
			ig.FillRectangle(new SolidBrush(Color.White), new System.Drawing.Rectangle(0,0,commentItem.ClientRectangle.Width, commentItem.ClientRectangle.Height));
            System.Drawing.SolidBrush Rectbr = new SolidBrush(Color.Black);
			System.Drawing.SolidBrush ForeColor = new System.Drawing.SolidBrush(Color.White);

			int thumbHeight=(2*fontHeight+3);
			int thumbWidth=(int)(4*thumbHeight/3);
			int totalCommentHeight=thumbHeight+10;
			
			for(int n=0; n<Math.Min(targetPost.commentList.Count, 4); n++)
			{
				
				if((n==(int)selectedCommentNo) && (selectedControlIndex==2))
				{
					
					ig.FillRectangle(new SolidBrush(System.Drawing.SystemColors.ActiveCaption), new Rectangle(0, (int)n*totalCommentHeight, Width, thumbHeight+10));

					// The first line is cut by getOneLineStr to fit beside the thumbnail, so only
					// the start of the comment shows; the second line shows the relative creation
					// time.
					ig.DrawString(getOneLineStr(((CommentInfo)(targetPost.commentList[n])).authorUserName+" Says: "+((CommentInfo)(targetPost.commentList[n])).content, textFont, Width-20-thumbWidth), textFont, ForeColor, 10+thumbWidth, 5+(int)n*totalCommentHeight);
		
					ig.DrawString(getOneLineStr(PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)(targetPost.commentList[n])).creationTime), textFont, Width-20-thumbWidth), textFont, ForeColor, 10+thumbWidth, 8+fontHeight+(int)n*totalCommentHeight);

				}
				else
				{

					ig.DrawRectangle(new Pen(SystemColors.ActiveCaption), new System.Drawing.Rectangle(0, (int)n*totalCommentHeight, Width, thumbHeight+10));

					ig.DrawString(getOneLineStr(((CommentInfo)(targetPost.commentList[n])).authorUserName+" Says: "+((CommentInfo)(targetPost.commentList[n])).content, textFont, Width-20-thumbWidth), textFont, Rectbr, 10+thumbWidth, 5+(int)n*totalCommentHeight);
		
					ig.DrawString(getOneLineStr(PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)(targetPost.commentList[n])).creationTime),textFont, Width-20-thumbWidth), textFont, Rectbr, 10+thumbWidth, 8+fontHeight+(int)n*totalCommentHeight);
				}
                System.Drawing.Bitmap commentImage;


				
				try
				{
					// A user name with a directory or volume separator is refused, so the cached
					// photo path cannot leave the Users folder; the throw lands in the catch below
					// and the stock photo is used.
					if(!IsPlainFileName(((CommentInfo)(targetPost.commentList[n])).authorUserName))
					{
						throw new ArgumentException("authorUserName");
					}
					// The cache file name joins the user name with the thumbnail width and height,
					// so each size is cached apart.
					string photoPath=PicoSplash.picoModel.myDocumentsPath.ToString()+"\\\\Users\\\\"+((CommentInfo)(targetPost.commentList[n])).authorUserName+thumbWidth.ToString()+thumbHeight.ToString();
					if(((CommentInfo)(targetPost.commentList[n])).profilePhotoExists==1)
					{
						// A photo is fetched from the server's profile photo endpoint only when
						// the comment says one exists and no cached copy is on disk.
						if(!File.Exists(photoPath))
						{
							HttpWebRequest photoRequest=(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/users/profilephoto/"+((CommentInfo)(targetPost.commentList[n])).authorId+"?width="+thumbWidth+"&height="+thumbHeight);
							HttpWebResponse photoResponse=(HttpWebResponse)photoRequest.GetResponse();
							byte[] buffer=new byte[256];
							FileStream photoFile=null;
							bool done=false;
							try
							{
								photoFile=new FileStream(photoPath, FileMode.Create);
								int bytesRead=photoResponse.GetResponseStream().Read(buffer, 0, 256);
								// Copies the response to the file in 256-byte reads until a read
								// returns 0.
								while(bytesRead>0)
								{
									photoFile.Write(buffer, 0, bytesRead);
									bytesRead=photoResponse.GetResponseStream().Read(buffer, 0, 256);
								}
								done=true;
							}
							finally
							{
								photoRequest.Abort();
								photoResponse.Close();
								if(photoFile!=null)
									photoFile.Close();
								// If the copy did not finish, the partial file is deleted so a
								// broken image is not read from the cache next time.
								if(!done)
									File.Delete(photoPath);
							}
						}
					}
					commentImage=PicoModel.ReadBitmap(photoPath);
				}
				catch(Exception)
				{
                    // Any failure in the name check, the download or reading the file falls back
                    // to the UserPhoto resource image.
                    commentImage = new Bitmap(PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto") as Image);
				}

				System.Drawing.Size newSize;
				PicoSplash.picoModel.CalculateWithAspectRatio(new Size(commentImage.Width, commentImage.Height), new Size(thumbWidth, thumbHeight), out newSize);
				Image scaledImage=PicoModel.GetmostRecentImage(commentImage, newSize.Width, newSize.Height);
				int offsetX=0;
				int offsetY=0;
				// The photo is centred in the thumbnail box by half the gap on each axis: a
				// 20-wide image in a 36-wide box gets offsetX 8.
				if(commentImage.Width<thumbWidth)
				{
					offsetX=thumbWidth-commentImage.Width;
					offsetX/=2;
				}
				if(commentImage.Height<thumbHeight)
				{
					offsetY=thumbHeight-commentImage.Height;
					offsetY/=2;
				}
				ig.DrawImage(scaledImage, 5+offsetX, 5+offsetY+n*totalCommentHeight);
				scaledImage.Dispose();
				commentImage.Dispose();

			}
			e.Graphics.DrawImage(ibmp, 0, 0);
			ibmp.Dispose();
			ig.Dispose();
			

		}
		/// <summary>
		/// Replaces the designer's menu and window texts with resource strings; the View Blog item
		/// keeps its designer text.
		/// </summary>
		private void UpdateUI()
		{
			// update UI strings from resources file
			this.Text = PicoSplash.picoModel.picoResourceManager.GetString("PostViewerTitle");
			menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
			menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("DownloadMenue");
			menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("SubscribeMenue");
			menuItem5.Text = PicoSplash.picoModel.picoResourceManager.GetString("MakeCommentMenue");
			deletepostmenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("DeletePostMenue");
			DeleteComment.Text = PicoSplash.picoModel.picoResourceManager.GetString("DeleteCommentMenue");

		}

		/// <summary>
		/// Return confirms and queues a download of the selected cell, Up and Down move between
		/// rows or leave the grid, Left and Right are passed to the grid.
		/// </summary>
		private void postGridList_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Return:
					// The selected attachment is column + row * maxCoulmn: with two columns row 1,
					// column 1 is index 3.
					DialogResult result =MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox")+"\t\nFile Type: "+((AttachmentInfo)(targetPost.attachmentList[this.postGridList.selectedCoulmn+this.postGridList.selectedRow*this.postGridList.maxCoulmn])).ext+"\t\nTotal Size: "+PicoSplash.picoModel.calculateSize((((AttachmentInfo)(targetPost.attachmentList[this.postGridList.selectedCoulmn+this.postGridList.selectedRow*this.postGridList.maxCoulmn])).size)), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if(result.Equals(DialogResult.Yes))
					{
						this.Enabled=false;
						Cursor.Current = Cursors.WaitCursor;
				
						AttachmentInfo attachment=(AttachmentInfo)(targetPost.attachmentList[this.postGridList.selectedCoulmn+this.postGridList.selectedRow*this.postGridList.maxCoulmn]);
						int port=15038;
						System.Net.IPAddress addr = IPAddress.Parse("127.0.0.1");
						TcpClient tcpip=null;
						NetworkStream writestream=null;
						try
						{
						tcpip= new TcpClient(addr.ToString(), port);
						writestream=tcpip.GetStream();

						int attachmentsCount=1;

						DownLoadInfo downloadReq=new DownLoadInfo();
						downloadReq.attachId=attachment.attachId;
						downloadReq.attachExt=attachment.ext;
						downloadReq.attachSize=attachment.size;
						// The saved title is the attachment's titel, an underscore and a timestamp
						// of the current local time.
						downloadReq.attachTitel=attachment.titel+"_"+DateTime.Now.ToString("ssmmhhddMMyy");
						downloadReq.contentType=attachment.contentType;
						downloadReq.creationTime=DateTime.Now.ToUniversalTime().ToString();
						downloadReq.status="pending";
						downloadReq.postId=this.targetPost.id;
						
						// The download is first stored as pending in the local database; the TCP
						// message below then carries just the number of new items.
						PicoSplash.picoModel.picoDb.insertNewDown(downloadReq);

						// Sends the count as ASCII digits to the listener on port 15038 of the
						// loopback address and waits for one byte back before closing.
						byte[] tempbytes=System.Text.Encoding.ASCII.GetBytes(attachmentsCount.ToString());

						writestream.Write(tempbytes, 0, tempbytes.Length);

						writestream.ReadByte();
						tcpip.Close();
						tcpip=null;
						writestream.Close();
						writestream=null;
						}
						finally
						{
							if(writestream!=null) writestream.Close();
							if(tcpip!=null) tcpip.Close();
							this.Enabled=true;
							Cursor.Current = Cursors.Default;
						}

						// Runs only when the exchange above did not throw, because an exception
						// leaves the method after the finally block.
						PicoSplash.picoModel.numberOfDownloads+=1;
				
						this.postGridList.Invalidate();
					}
				break;

				case Keys.Down:
					if((this.postGridList.selectedRow)<(this.postGridList.maxRow-1))
					{
						int tempselectedRow=this.postGridList.selectedRow+1;
						// A move down happens only if the cell below exists: with 3 attachments
						// and column 1 selected, row 1 would be index 3, so the selection stays
						// put.
						if(((this.postGridList.selectedCoulmn+tempselectedRow*this.postGridList.maxCoulmn))<(this.postGridList.drawAttachments.Count))
						{
							this.postGridList.selectedRow=tempselectedRow;
							if((this.panel1.Location.Y+this.postInfoPanel.Height+10+((int)this.postGridList.selectedRow+1)*this.imageHeight)>this.Height)
							{
								this.vScrollBar1.Value+=1;
							}
						}
					}
					else
					{
					
						if(this.targetPost.commentsCount>0)
						{
							this.selectedControlIndex=2;
							this.commentItem.Focus();
							commentItem.Invalidate();
							// Leaving the grid downwards moves to the comment rows and clears the
							// grid's own highlight; with no comments the selection stays on the
							// last row.
							if((this.panel1.Location.Y+this.postInfoPanel.Height+imageHeight+((int)this.postGridList.selectedRow+1)*this.imageHeight)>this.Height)
							{
								this.vScrollBar1.Value+=1;
							}

							this.postGridList.selectedItem=false;
						}
					}
					
					this.postGridList.Invalidate();
					
					break;
				case Keys.Up:
					if((this.postGridList.selectedRow)>0)
					{
						int tempselectedRow=this.postGridList.selectedRow-1;
						if(((this.postGridList.selectedCoulmn+tempselectedRow*this.postGridList.maxCoulmn))<(this.postGridList.drawAttachments.Count))
						{
							this.postGridList.selectedRow=tempselectedRow;
							if(this.panel1.Location.Y<(this.titelPanel.Height+this.postInfoPanel.Height+10+((int)this.postGridList.selectedRow)*this.imageHeight) && this.vScrollBar1.Value >0)
							{
								this.vScrollBar1.Value-=1;
							}
						}
					}
					else
					{
						// Leaving the grid upwards returns to the info block and clears the grid's
						// highlight.
						this.postGridList.selectedItem=false;
						this.selectedControlIndex=0;
						this.postInfoPanel.Focus();

						this.postInfoPanel.Invalidate();
						
						if(this.panel1.Location.Y<this.titelPanel.Height)
						{
							if(this.vScrollBar1.Value >0)
							{
								this.vScrollBar1.Value-=1;
							}
							else
							{
								// When the bar is already at zero but panel1 still begins above
								// the title bar, panel1 is moved back directly below the title
								// bar.
								this.panel1.Location=new Point(panel1.Location.X, this.titelPanel.Height);
							}
						}
					}
					this.postGridList.Invalidate();
				
					break;
				case Keys.Right:

					this.postGridList.right_Focus();
					break;
				case Keys.Left:
					this.postGridList.left_Focus();
					break;
			}

		}	
		/// <summary>
		/// Draws the title bar off-screen: the toolbar image scaled to the panel, the author photo
		/// in the w by h box at 5*xRes, 5*yRes, and the title from 50*xRes, vertically centred.
		/// </summary>
		private void titelPanel_Paint(object sender, PaintEventArgs e)
		{
			Font titleFont=new Font(FontFamily.GenericSerif,10,FontStyle.Bold);

            System.Drawing.Rectangle r = titelPanel.ClientRectangle;
            System.Drawing.Bitmap ibmp = new Bitmap(r.Width, titelPanel.ClientRectangle.Height);
            System.Drawing.Graphics g = Graphics.FromImage(ibmp);

			g.DrawImage(PicoModel.GetThumbnailImage(new Bitmap(PicoSplash.picoModel.picoResourceManager.GetObject("Vtoolbar_bg") as Image), this.titelPanel.ClientRectangle.Width, this.titelPanel.ClientRectangle.Height), 0, 0);

			Bitmap authorPhoto;
			Image _image;
			try
			{
				if(!IsPlainFileName(targetPost.AuthorName))
				{
					throw new ArgumentException("AuthorName");
				}
				// A cached author photo is drawn at its own size; the stock photo used when that
				// fails is scaled to fit w by h.
				authorPhoto=PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath.ToString()+"\\\\Users\\\\"+targetPost.AuthorName+w.ToString()+h.ToString());
                _image = PicoModel.GetmostRecentImage(authorPhoto, authorPhoto.Width, authorPhoto.Height);
			}
			catch(Exception)
			{
				authorPhoto=new Bitmap(PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto") as Image);
                System.Drawing.Size newSize;
				PicoSplash.picoModel.CalculateWithAspectRatio(new Size(authorPhoto.Width, authorPhoto.Height), new Size(w, h), out newSize);
                _image = PicoModel.GetmostRecentImage(authorPhoto, newSize.Width, newSize.Height);
			}
			int offsetX=0;
			int offsetY=0;
			// Centres the photo in the 40 by 30 DPI-scaled box by half of any gap on each axis.
			if(authorPhoto.Width<(int)(xRes*40))
			{
				offsetX=((int)(xRes*40)-authorPhoto.Width);
				offsetX/=2;
			}
			if(authorPhoto.Height<(int)(yRes*30))
			{
				offsetY=((int)(yRes*30)-authorPhoto.Height);
				offsetY/=2;
			}
            g.DrawImage(_image, (int)(xRes * 5) + offsetX, (int)(yRes * 5) + offsetY);
			
			if(targetPost.titel!="" && targetPost.titel!=null)
			{
				g.DrawString(getOneLineStr(targetPost.titel, titleFont, titelPanel.Width-(int)(xRes*55)), titleFont, new SolidBrush(Color.White), (int)(xRes*50), (titelPanel.Height-g.MeasureString("A",titleFont).Height)/2);
			}
			else
			{
				g.DrawString("Untitled post", titleFont, new SolidBrush(Color.White), (int)(xRes*50), (titelPanel.Height-g.MeasureString("A",titleFont).Height)/2);
			}
			e.Graphics.DrawImage(ibmp, 0, 0);
			ibmp.Dispose();
			g.Dispose();
			authorPhoto.Dispose();
			_image.Dispose();
		}
		/// <summary>
		/// True only for a non-null name with no directory or volume separator: "user1" passes,
		/// "a/b" and null do not.
		/// </summary>
		private static bool IsPlainFileName(string name)
		{
			return name!=null && name.IndexOfAny(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar})<0;
		}

		/// <summary>
		/// Cuts a string to one line. It stops at the first newline, keeping it, or at the first
		/// prefix at least wid pixels wide, whose last three characters become "...": if "Hello wo"
		/// reaches the width the result is "Hello...". If no shorter prefix reaches the width the
		/// string is returned unchanged.
		/// </summary>
		public string getOneLineStr(string sourceString, Font font, int wid)
		{
			Graphics g=this.CreateGraphics();
			if(sourceString!="")
			{
				string tempstr;
                for (int n = 1; n < sourceString.Length; n++)
                {
					tempstr=sourceString.Substring(0, n);
					if(tempstr.EndsWith("\n"))
					{
						g.Dispose();
						return tempstr;
					}
					if(g.MeasureString(tempstr, font).Width>=wid)
					{
						tempstr=tempstr.Substring(0, tempstr.Length-3);
						tempstr+="...";
						g.Dispose();
						return tempstr;
					}

				}
				
			}
			g.Dispose();
			return sourceString;
		}

		private void postInfoPanel_Paint(object sender, PaintEventArgs e)
		{


            System.Drawing.Rectangle r = postInfoPanel.ClientRectangle;
            System.Drawing.Bitmap ibmp = new Bitmap(r.Width, postInfoPanel.ClientRectangle.Height);
            System.Drawing.Graphics g = Graphics.FromImage(ibmp);

			g.FillRectangle(new SolidBrush(Color.White), postInfoPanel.ClientRectangle);
			g.DrawString("Posted: "+PicoSplash.picoModel.GetStringToDateDiff(targetPost.creationTime), textFont, new SolidBrush(Color.Black), 10,10);

			if(textLines.Count>0)
			{
			
				g.DrawString((string)textLines[0], BodyFont, new SolidBrush(Color.Black), 10, 20+fontHeight);

				for(int n=1; n<textLines.Count; n++)
				{
					g.DrawString((string)(textLines[n]), BodyFont, new SolidBrush(Color.Black), 10, 10+(n+1)*(fontHeight+10));
				}

			}
			if(targetPost.tagsList.Count>0)
			{
				string tagstr="";
				for(int i=0; i<targetPost.tagsList.Count;i++)
				{
					tagstr+=((string)targetPost.tagsList[i]+" ");
				}
				g.DrawString(getOneLineStr("Tags: "+tagstr, textFont, titelPanel.Width-(int)(xRes*50)), textFont, new SolidBrush(Color.Black), 10, 10+(textLines.Count+1)*(fontHeight+10));

			}
			e.Graphics.DrawImage(ibmp, 0, 0);
			ibmp.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Places panel1 at 40*yRes less Value*imageHeight, but not higher than Height less 40*yRes
		/// less panel1's height. With yRes 1, Height 300, panel1 500 high and imageHeight 80, Value
		/// 2 gives a top of -120, Value 3 gives -200, and Value 4 is held at -240.
		/// </summary>
		private void vScrollBar1_ValueChanged(object sender, EventArgs e)
		{

			if((-vScrollBar1.Value*imageHeight)>=(this.Height-(int)(yRes*40)-panel1.Height))
			{
				panel1.Top=(-vScrollBar1.Value*imageHeight)+(int)(yRes*40);
			}
			else
			{
				panel1.Top=this.Height-(int)(yRes*40)-this.panel1.Height;
			}
		}
		/// <summary>
		/// Download all: works only while the grid has focus, which needs at least one attachment.
		/// It lists the distinct extensions and the total size for confirmation, stores one pending
		/// record per attachment, then sends their count to the local listener.
		/// </summary>
		private void menuItem3_Click(object sender, EventArgs e)
		{
			if(postGridList!=null && postGridList.Focused==true)
			{
				
				ArrayList fileExts=new ArrayList();
				bool repeat=false;
				int totalLength=0;


				for(int n=0; n<targetPost.attachmentList.Count; n++)
				{
					for(int j=0; j<fileExts.Count; j++)
					{
						if(((string)(fileExts[j]))==((AttachmentInfo)(targetPost.attachmentList[n])).ext)
						{
							repeat=true;
							break;
						}
					}
					// repeat is reset after each duplicate so the next attachment is checked
					// afresh; "jpg, jpg, png" yields two extensions and the "Files Types" label.
					if(!repeat)
					{
						fileExts.Add(((AttachmentInfo)(targetPost.attachmentList[n])).ext);

					}
					else
					{
						repeat=false;
					}
					totalLength+=((AttachmentInfo)(targetPost.attachmentList[n])).size;
				}
				
				string exts;
				if(fileExts.Count>1)
				{
					exts="Files Types: "+(string)(fileExts[0]);
				}
				else
				{
					exts="File Type: "+(string)(fileExts[0]);
				}
				for(int m=1; m<fileExts.Count;m++)
				{
					exts+=(", "+(string)(fileExts[m]));
				}
				DialogResult result =MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox")+"\t\n"+exts+"\t\nTotal Size: "+PicoSplash.picoModel.calculateSize(totalLength), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if(result.Equals(DialogResult.Yes))
				{
					this.Enabled=false;
					Cursor.Current = Cursors.WaitCursor;

					AttachmentInfo attachment;

					int port=15038;
					System.Net.IPAddress addr = IPAddress.Parse("127.0.0.1");
					TcpClient tcpip=null;
					NetworkStream writestream=null;
					try
					{
					tcpip= new TcpClient(addr.ToString(), port);
					writestream=tcpip.GetStream();


					for(int z=0; z<targetPost.attachmentList.Count; z++)
					{
						attachment=(AttachmentInfo)(targetPost.attachmentList[z]);
						DownLoadInfo downloadReq=new DownLoadInfo();
						downloadReq.attachId=attachment.attachId;
						downloadReq.attachExt=attachment.ext;
						downloadReq.attachSize=attachment.size;
						downloadReq.attachTitel=attachment.titel+"_"+DateTime.Now.ToString("ssmmhhddMMyy");
						downloadReq.contentType=attachment.contentType;
						downloadReq.creationTime=DateTime.Now.ToUniversalTime().ToString();
						downloadReq.status="pending";
						downloadReq.postId=this.targetPost.id;
						
						PicoSplash.picoModel.picoDb.insertNewDown(downloadReq);


					}

					// One message carries the count of all queued attachments, while
					// numberOfDownloads below is raised by one for the whole batch.
					byte[] tempbytes=System.Text.Encoding.ASCII.GetBytes(targetPost.attachmentList.Count.ToString());

					writestream.Write(tempbytes, 0, tempbytes.Length);

					writestream.ReadByte();
					tcpip.Close();
					tcpip=null;

					
					}
					finally
					{
						if(writestream!=null) writestream.Close();
						if(tcpip!=null) tcpip.Close();
						this.Enabled=true;
						Cursor.Current = Cursors.Default;
					}
					PicoSplash.picoModel.numberOfDownloads+=1;

				

				}
			}

		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Subscribing needs a signed-in user; otherwise the user is asked to sign in and the
		/// sign-in flow is started.
		/// </summary>
		private void menuItem4_Click(object sender, EventArgs e)
		{
			if(PicoSplash.picoModel.dashBoard.userExist==true)
			{
				this.Enabled=false;
				Cursor.Current = Cursors.WaitCursor;
				
				pico1=new PicoBlogger.picobloggerWebService.PicoWebservice30();

				int errorCode1=0;
                try
                {
                    errorCode1 = pico1.SubscribeToPost(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, targetPost.id, 0);
                }
                catch (Exception ex)
                {
                    this.Enabled=true;
                    Cursor.Current = Cursors.Default;
                    // A failed call re-enables the form before the error is shown and leaves
                    // without the success message.
                    MessageBox.Show(ex.Message, PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                
                }
				
				
				this.Enabled=true;
				Cursor.Current = Cursors.Default;
				if(errorCode1!=0)
				{
					// A non-zero result is shown through the resource string named "Error" plus
					// the code, e.g. "Error3" for 3.
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error"+errorCode1.ToString()), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
				}
				this.Invalidate();
			}
			else
			{

				MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));

				
				PicoSplash.picoModel.InitiateSignIn();
			}
			
		}

		private void menuItem5_Click(object sender, EventArgs e)
		{
			if(PicoSplash.picoModel.dashBoard.userExist==true)
			{
				// Signed-in users comment under their user name, anyone else as "Anonymous".
				PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, targetPost.id,"Send Comment", "");
			}
			else
			{
				PicoSplash.picoModel.InitiateSendComment("Anonymous", targetPost.id,"Send Comment", "");
			}
		}

		/// <summary>
		/// Opens the post's blog at the current month by filling the shared model's year, month and
		/// targetBlog before calling InitiateBlogViewer, with the form disabled meanwhile.
		/// </summary>
		private void menuItem6_Click(object sender, EventArgs e)
		{
			this.Enabled=false;
			Cursor.Current = Cursors.WaitCursor;
			PicoSplash.picoModel.blogViewrYear = DateTime.Now.Year;
			PicoSplash.picoModel.blogViewrMonth = DateTime.Now.Month;
            PicoSplash.picoModel.targetBlog = new UserBlogInfo();
			PicoSplash.picoModel.targetBlog.blogId=targetPost.targetBlogId;
			PicoSplash.picoModel.targetBlog.blogUserName=targetPost.AuthorName;
			PicoSplash.picoModel.InitiateBlogViewer();
			this.Enabled=true;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// After confirmation, asks the service to delete the post; a result of 0 means deleted,
		/// shows the message and closes the view.
		/// </summary>
		private void deletepostmenu_Click(object sender, EventArgs e)
		{
			DialogResult result=System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("DeleteMyPostMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if(result==DialogResult.Yes)
			{
				Cursor.Current = Cursors.WaitCursor;
				this.Enabled=false;
				Cursor.Current = Cursors.Default;
				int error=0;
				error=pico1.DeletePost(targetPost.id, PicoSplash.picoModel.userToken);
			
				this.Enabled=true;
					if(error==0)
					{
						MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PostdeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);	
						Close();
					}
					else
					{
						MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PostNotdeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
						
					}

			}
		}

		/// <summary>
		/// Deletes the comment at selectedCommentNo, that is the last highlighted row, or the first
		/// comment when no row was highlighted yet; on success the view closes.
		/// </summary>
		private void DeleteComment_Click(object sender, EventArgs e)
		{
			DialogResult result=System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("DeleteCommentMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if(result==DialogResult.Yes)
			{
				int error=0;
				Cursor.Current = Cursors.WaitCursor;
				this.Enabled=false;
				// A call that throws counts as not deleted.
				try
				{
					error=pico1.DeleteComment(((CommentInfo)(targetPost.commentList[selectedCommentNo])).commentId, PicoSplash.picoModel.userToken);
				}
				catch(Exception)
				{
					error=1;
				}
				
				Cursor.Current = Cursors.Default;
				this.Enabled=true;
					if(error==0)
					{
						MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CommentdeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
						Close();
					}
					else
					{
						MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CommentNotdeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
						
					}
			}
		}

	}
}
