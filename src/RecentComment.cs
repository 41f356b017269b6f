/*
 * Shows one page of comments at a time, either recent comments (for all blogs or for one blog) or
 * the comments of one post, and lets the user page through them, open one or delete one. The
 * constructor lays out a grid list and a pager strip below it and starts a worker thread, which
 * downloads the page as XML from the REST service, saves it to a file, parses it into
 * `CommentInfo` objects in `allComments`, works out `totalPages`, and then hands the list to the
 * grid through `Invoke`. Paging only changes `pageIndex` and restarts `timerLoadPost`; its tick
 * starts the same load again on a new thread. `selectedControlIndex` is shared by the key handler
 * and the pager painting to say whether the grid (0), "<<" (1) or ">>" (2) is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using PicoBlogger.picobloggerWebService;
using System.Runtime;
using System.Xml;
using System.IO;
using System.Net;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Forms;
using Microsoft.VisualBasic.Devices;
using System.Threading;
namespace PicoBlogger
{
	/// <summary>
	/// Summary description for RecentComment.
	/// </summary>
	public class RecentComment : PicoForm
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private PicoBlogger.picobloggerWebService.PicoWebservice30 pico1;
		/// <summary>
		/// One-shot delay between a paging key press and the next load; the tick handler disables
		/// it once it has started the load thread.
		/// </summary>
		public System.Windows.Forms.Timer timerLoadPost;
		/// <summary>
		/// One-based page number, sent as the page parameter of every request.
		/// </summary>
		private int pageIndex = 1;
		private int itemPerPage;
		private int itemHeight;
		private int totalNumber;
		public int totalPages;
		private Font normalFont;
		private Font titleFont;
		private SolidBrush b;
		private Pen p;
		private SolidBrush bNotActive;
		private SolidBrush bActiveControl;
		private SolidBrush bActiveShow;
		/// <summary>
		/// Filled by the worker thread and handed to the grid by `refreshGridlist`.
		/// </summary>
		private ArrayList allComments = new ArrayList();
		private commentGridList gridList;
		public int maxHeight;
		public int maxWidth;
		public customPanel panel3;
		/// <summary>
		/// 0 means the grid has the selection, 1 the "&lt;&lt;" button and 2 the "&gt;&gt;" button
		/// of the pager.
		/// </summary>
		public int selectedControlIndex;
		// Waiting Dialog Varables
		private CustomWaiting waitBox;
		private System.Threading.Thread thGrid;
		/// <summary>
		/// Text shown in the waiting dialog; set on the worker thread before `changeWaitingDialog`
		/// or `showWaitingDialog` is invoked.
		/// </summary>
		private string stateNow;
		/// <summary>
		/// True for the recent-comments mode, false when listing the comments of `CurrentPostId`.
		/// </summary>
		private bool checkRecent = false;
		private int CurrentPostId;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private int _blogId;
		private System.Windows.Forms.Panel panel1;
		public MenuItem DeleteCommentMenu;

		/// <summary>
		/// With `Recent` false, `total` is the comment count used for paging. With `Recent` true it
		/// is ignored and the count starts at 500; only the blog query (`blogId` not 0) replaces it
		/// with the server's count.
		/// </summary>
		public RecentComment(bool Recent, int postid,int total, int blogId)
		{
			normalFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Regular);
			titleFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Bold);
			bNotActive = new SolidBrush(Color.Gray);
			bActiveControl = new SolidBrush(Color.Blue);
			bActiveShow = new SolidBrush(SystemColors.ActiveCaption);
			b = new SolidBrush(Color.White);
			p = new Pen(Color.LightGray);
			this._blogId = blogId;
			pico1 = new PicoBlogger.picobloggerWebService.PicoWebservice30();
			timerLoadPost = new System.Windows.Forms.Timer();
			timerLoadPost.Interval = 1500;
			timerLoadPost.Tick += new EventHandler(timerLoadPost_Tick);
			// Required for Windows Form Designer support
			
			InitializeComponent();

			// Must follow `InitializeComponent`, because the menu items it labels are created
			// there.
			UpdateUI();

			Width = Screen.PrimaryScreen.WorkingArea.Width;
			Height = Screen.PrimaryScreen.WorkingArea.Height - Location.Y;

			Graphics g = CreateGraphics();

			float scaleX = g.DpiX / 100f;
			float scaleY = g.DpiY / 100f;
			// Room for two lines of text plus 13 pixels of padding per row.
			itemHeight = 2 * (int)g.MeasureString("A", normalFont).Height + 13;
			g.Dispose();

			// Rows that fit above the pager strip after a margin of 12 * `scaleY`. Example:
			// `Height` 268, `reduceHeight` 30, `scaleY` 0.96 gives 268 - 30 - 11 = 227, and with
			// `itemHeight` 41 that is 5 rows.
			itemPerPage = (Height - PicoSplash.picoModel.reduceHeight - (int)(12 * scaleY)) / itemHeight;


			panel3 = new customPanel();
			panel3.Paint += new PaintEventHandler(panel3_Paint);
			panel3.KeyDown += new KeyEventHandler(panel3_KeyDown);
			panel3.GotFocus += new EventHandler(panel3_GotFocus);
			panel3.LostFocus += new EventHandler(panel3_LostFocus);

			this.CurrentPostId = postid;
			if (!Recent)
			{
				this.checkRecent = false;
				totalNumber = total;
				gridList = new commentGridList(allComments, "Comment", "RecentComment");
			}
			else
			{
				checkRecent = true;
				totalNumber = 500;
				gridList = new commentGridList(allComments, "Comment", "RecentComment");
			}
			gridList.Size = new Size(Width, itemHeight * itemPerPage + (int)(scaleY * 2));
			// Centers the grid in the pixels left over by the row division: in the example above,
			// 227 % 41 = 22, so the grid starts at y 11.
			gridList.Location = new Point(0, (Height - PicoSplash.picoModel.reduceHeight - (int)(12 * scaleY)) % itemHeight / 2);


			// The pager strip spans the width minus 5 * `scaleX` on each side and sits at the
			// bottom of the form; it stays hidden until a load finds more than one page.
			panel3.Size = new Size(Width - 2 * (int)(scaleX * 5), PicoSplash.picoModel.reduceHeight + (int)(6 * scaleY));
			panel3.Location = new Point((int)(scaleX * 5), Height - PicoSplash.picoModel.reduceHeight - (int)(6 * scaleY));
			this.panel3.Visible = false;
			panel1.Controls.Add(panel3);
			panel1.Controls.Add(gridList);
			panel1.Size = new Size(this.Width, this.Height);
			panel1.Location = new Point(0, 0);
			// Waiting Dialog code


			this.waitBox = new CustomWaiting(0);
			this.waitBox.startAnimation.Enabled = false;
			panel1.Controls.Add(this.waitBox);

			// Change Waiting mode to thread mode
			this.thGrid = new System.Threading.Thread(new System.Threading.ThreadStart(this.loadGridListImages));
			// The first page is loaded at once, off the UI thread, so the form can show while the
			// download runs.
			this.thGrid.Start();


		}

		private void panel3_LostFocus(object sender, EventArgs e)
		{
			menuItem3.Enabled = true;
		}

		private void panel3_GotFocus(object sender, EventArgs e)
		{
			// While the pager has the focus, "Open" is disabled, since it opens the grid's
			// selected row.
			menuItem3.Enabled = false;
		}

		private void panel3_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Up leaves the pager and selects the grid's last row, the one just above the
				// pager.
				case Keys.Up:
					gridList.Focus();
					gridList.selectedIndex = gridList.allComments.Count - 1;
					gridList.Invalidate();
					selectedControlIndex = 0;
					break;
				case Keys.Enter:

					// Enter on ">>" or "<<" only moves `pageIndex`. Switching the timer off and on
					// restarts its 1500 ms countdown, so a run of presses leads to a single load
					// of the page reached last.
					if (selectedControlIndex == 2)
					{
						if (pageIndex < totalPages)
						{
							timerLoadPost.Enabled = false;
							this.pageIndex++;
							panel3.Invalidate();
							timerLoadPost.Enabled = true;
						}
					}
					else if (selectedControlIndex == 1)
					{
						if (pageIndex > 1)
						{
							timerLoadPost.Enabled = false;
							this.pageIndex--;
							panel3.Invalidate();
							timerLoadPost.Enabled = true;
						}
					}
					break;

				case Keys.Left:
					// Left from ">>" moves to "<<"; from "<<" it goes back to the grid's last row.
					if (selectedControlIndex == 2)
					{
						selectedControlIndex = 1;
						panel3.Invalidate();
					}
					else			// selectedControlIndex == 1 || 0
					{
						gridList.Focus();
						gridList.selectedIndex = gridList.allComments.Count - 1;
						gridList.Invalidate();
						selectedControlIndex = 0;
					}
					break;

				case Keys.Right:
					// Right only moves from "<<" to ">>"; other cases are ignored.
					if (selectedControlIndex == 1)
					{
						selectedControlIndex = 2;
					}
					break;
			}

			// Repaints for every key, so the highlight always follows `selectedControlIndex`.
			panel3.Invalidate();
		}

		/// <summary>
		/// Invoked from the worker thread to update the dialog text on the UI thread.
		/// </summary>
		private void changeWaitingDialog(object sender, EventArgs e)
		{
			this.waitBox.State = this.stateNow;
			panel3.Invalidate();
		}

		private void showWaitingDialog(object sender, EventArgs e)
		{
			// Disables the form for the length of the load and covers the pager strip with the
			// animated waiting box.
			this.Enabled = false;
			this.waitBox.homePageIndex = 0;
			this.waitBox.Size = new Size(Width, panel3.Height);
			this.waitBox.Location = new Point(0, panel3.Location.Y);
			this.waitBox.Visible = true;
			this.waitBox.State = this.stateNow;
			this.waitBox.BringToFront();
			this.waitBox.startAnimation.Enabled = true;

		}

		private void hideWaitingDialog(object sender, EventArgs e)
		{
			// Returns the focus and the selection to the grid and re-enables the form; it runs
			// after each load, whether it succeeded or failed.
			gridList.Focus();
			selectedControlIndex = 0;
			panel3.Invalidate();
			this.waitBox.startAnimation.Enabled = false;
			this.waitBox.Visible = false;
			this.Enabled = true;
		}

		/// <summary>
		/// Runs on a worker thread, so every change to controls goes through Invoke. Any exception
		/// ends the load quietly, and the waiting dialog is then hidden and the form enabled again.
		/// </summary>
		private void loadGridListImages()
		{
			try
			{


				string temp = "";
				// The dialog is shown before `allComments` is cleared, so the form is disabled
				// while the list is being replaced.
				stateNow = "Downloading";
				this.Invoke(new EventHandler(showWaitingDialog));
				this.allComments.Clear();

				if (checkRecent)
				{
				    
					try
					{
						HttpWebRequest Request;

						// Blog id 0 asks the recent-comments endpoint; any other id asks for that
						// blog's comments. Both pass the page number and the row count.
						if (this._blogId == 0)
						{
							Request = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/comments/recent?page=" + pageIndex.ToString() + "&itemsperpage=" + itemPerPage);
						}
						else
						{
							Request = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/comments?blogid=" + this._blogId.ToString() + "&page=" + pageIndex.ToString() + "&itemsperpage=" + itemPerPage);
						}
						HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();
						Stream dataStream = Response.GetResponseStream();

						// The cache file name joins the page number and the row count, so page 2
						// with 5 rows is written to "XMLTemp25.xml".
						FileStream fs = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp" + pageIndex.ToString() + itemPerPage.ToString() + ".xml", FileMode.Create, FileAccess.Write);
						StreamWriter xmlfilewriter = new StreamWriter(fs);
						byte[] buffer = new byte[256];
						System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
						// The character buffer is sized for the largest decode of 256 bytes. The
						// `Decoder` keeps a multi-byte UTF-8 sequence that is split across two
						// reads and completes it on the next read.
						char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
						int read = dataStream.Read(buffer, 0, 256);
						while (read > 0)
						{
							temp = new string(chars, 0, decoder.GetChars(buffer, 0, read, chars, 0));
							xmlfilewriter.Write(temp);
							read = dataStream.Read(buffer, 0, 256);
						}
						xmlfilewriter.Close();
						fs.Close();
						Request.Abort();
						Response.Close();

						XmlTextReader xmlreader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp" + pageIndex.ToString() + itemPerPage.ToString() + ".xml");
						// With no resolver, parsing does not fetch any external resource that the
						// XML names.
						xmlreader.XmlResolver = null;
						XmlDocument doc = new XmlDocument();
						xmlreader.WhitespaceHandling = WhitespaceHandling.None;
						doc.Load(xmlreader);
						xmlreader.Close();
						XmlNode root = doc.DocumentElement;
						XmlNodeList nodelist = root.SelectNodes("Comment");
						// Only the blog query reads the total count; the recent query keeps the
						// 500 set in the constructor.
						if (this._blogId != 0)
						{
							this.totalNumber = Convert.ToInt32(root.Attributes["TotalCommentsCount"].Value);
						}


						for (int i = 0; i < nodelist.Count; i++)
						{
							XmlNode posts = nodelist.Item(i);

							CommentInfo commentInfo = new CommentInfo();
							commentInfo.commentId = Convert.ToInt32(posts.Attributes["Id"].Value);
							commentInfo.content = posts.SelectSingleNode("Content").InnerText;
							string datetime = posts.SelectSingleNode("CreationTime").InnerText;
							// `CreationTime` is read from fixed positions: a 4-digit year, then 2
							// digits each for month, day, hour, minute and second. A shorter
							// string throws here.
							commentInfo.creationTime = new DateTime(int.Parse(datetime.Substring(0, 4)), int.Parse(datetime.Substring(4, 2)), int.Parse(datetime.Substring(6, 2)), int.Parse(datetime.Substring(8, 2)), int.Parse(datetime.Substring(10, 2)), int.Parse(datetime.Substring(12, 2)));
							// In this query the author name comes from the `Name` child element;
							// the post query reads a `Username` attribute instead.
							commentInfo.authorUserName = posts.SelectSingleNode("Author").SelectSingleNode("Name").InnerText;
							commentInfo.authorId = Convert.ToInt32(posts.SelectSingleNode("Author").Attributes["Id"].Value);
							commentInfo.postId = Convert.ToInt32(posts.SelectSingleNode("Post").Attributes["Id"].Value);
							commentInfo.postTitel = posts.SelectSingleNode("Post").SelectSingleNode("Title").InnerText;
							commentInfo.profilePhotoExists = int.Parse(posts.SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
							commentInfo.PostThumbnailPath = posts.SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
							commentInfo.PostAuthorID = int.Parse(posts.SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
							commentInfo.ContentType = int.Parse(posts.SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText);
                            this.allComments.Add(commentInfo);
						}
					}
					catch (Exception ex)
					{
						// Any failure in the recent branch deletes the page's cache file. Comments
						// parsed before the failure stay in the list, and the load still goes on
						// to page counting.
						if (File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp" + pageIndex.ToString() + itemPerPage.ToString() + ".xml"))
							File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp" + pageIndex.ToString() + itemPerPage.ToString() + ".xml");
					}
				}
				else
				{
					// The per-post query uses one fixed cache file name, which every load
					// overwrites.
					HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/comments?postid=" + this.CurrentPostId.ToString() + "&page=" + pageIndex.ToString() + "&itemsperpage=" + itemPerPage);
					HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();
					Stream dataStream = Response.GetResponseStream();
					
					FileStream fs = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
					StreamWriter xmlfilewriter = new StreamWriter(fs);
					byte[] buffer = new byte[256];
					System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
					char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
					int read = dataStream.Read(buffer, 0, 256);
					while (read > 0)
					{
						temp = new string(chars, 0, decoder.GetChars(buffer, 0, read, chars, 0));
						xmlfilewriter.Write(temp);
						read = dataStream.Read(buffer, 0, 256);
					}
					xmlfilewriter.Close();
					fs.Close();
					Request.Abort();
					Response.Close();
					XmlTextReader xmlreader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
					xmlreader.XmlResolver = null;
					XmlDocument doc = new XmlDocument();
					xmlreader.WhitespaceHandling = WhitespaceHandling.None;
					doc = new XmlDocument();
					doc.Load(xmlreader);
					xmlreader.Close();


					XmlNode root = doc.DocumentElement;
					XmlNodeList nodelist = root.SelectNodes("Comment");

					for (int i = 0; i < nodelist.Count; i++)
					{
						// A comment node that fails to parse is skipped, and the rest of the page
						// is still added.
						try
						{
							CommentInfo commentInfo = new CommentInfo();
							commentInfo.commentId = Convert.ToInt32(nodelist[i].Attributes["Id"].Value);
							commentInfo.content = nodelist[i].SelectSingleNode("Content").InnerText;
							string datetime = nodelist[i].SelectSingleNode("CreationTime").InnerText;
							commentInfo.creationTime = new DateTime(int.Parse(datetime.Substring(0, 4)), int.Parse(datetime.Substring(4, 2)), int.Parse(datetime.Substring(6, 2)), int.Parse(datetime.Substring(8, 2)), int.Parse(datetime.Substring(10, 2)), int.Parse(datetime.Substring(12, 2)));
							commentInfo.postId = int.Parse(nodelist[i].SelectSingleNode("Post").Attributes["Id"].Value);
							commentInfo.postTitel = nodelist[i].SelectSingleNode("Post").SelectSingleNode("Title").InnerText;
							commentInfo.authorId = Convert.ToInt32(nodelist[i].SelectSingleNode("Author").Attributes["Id"].Value);
							commentInfo.authorUserName = nodelist[i].SelectSingleNode("Author").Attributes["Username"].Value;
							commentInfo.profilePhotoExists = int.Parse(nodelist[i].SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
							commentInfo.PostThumbnailPath = nodelist[i].SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
							commentInfo.PostAuthorID = int.Parse(nodelist[i].SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
							commentInfo.ContentType = int.Parse(nodelist[i].SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText);
							this.allComments.Add(commentInfo);
						}
						catch (Exception ex)
						{ }
					}
				}

				stateNow = "Loading";
				// Rounds up: 23 comments at 5 per page gives 4 + 1 = 5 pages, 20 gives 4. A row
				// count of 0 throws here and ends in the outer catch.
				this.totalPages = this.totalNumber % itemPerPage > 0 ? this.totalNumber / itemPerPage + 1 : this.totalNumber / itemPerPage;
				// The three UI steps run in order on the UI thread: new dialog text, then the grid
				// refill, then the dialog is hidden.
				this.Invoke(new EventHandler(changeWaitingDialog));
				this.Invoke(new EventHandler(refreshGridlist));
				this.Invoke(new EventHandler(hideWaitingDialog));
				this.timerLoadPost.Enabled = false;
			}
			catch (Exception ex)
			{
				// A failure of this last `Invoke` is also ignored, so the worker thread ends
				// without an exception.
				try
				{
					this.Invoke(new EventHandler(hideWaitingDialog));
				}
				catch (Exception)
				{
				}
			}
		}

		private void refreshGridlist(object sender, EventArgs e)
		{
			this.selectedControlIndex = 0;
			gridList.Visible = true;
			gridList.selectedItem = true;
			gridList.selectedIndex = 0;
			// The pager is shown only when there is more than one page.
			if (totalPages > 1)
				panel3.Visible = true;
			else
				panel3.Visible = false;
			gridList.allComments = allComments;
			gridList.Focus();
			gridList.Invalidate();
			panel3.Invalidate();

		}

		/// <summary>
		/// Each tick starts a new load thread for the current `pageIndex` and switches the timer
		/// off, so one tick gives one load.
		/// </summary>
		private void timerLoadPost_Tick(object sender, EventArgs e)
		{
			thGrid = new System.Threading.Thread(new System.Threading.ThreadStart(this.loadGridListImages));
			thGrid.Start();
			this.timerLoadPost.Enabled = false;
		}

		#region User Interface Methodes
		private void UpdateUI()
		{
			Text = PicoSplash.picoModel.picoResourceManager.GetString("RecentCommentsTitle");
			menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
			menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("OpenMenue");
			this.DeleteCommentMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("DeleteCommentMenue");
		}
		#endregion		

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if (this.gridList != null)
			{
				// Opens a row only if the grid's selected index is inside the list.
				if (this.gridList.selectedIndex < this.gridList.allComments.Count)
				{
					this.gridList.openSelectedItem();
				}
			}
		}

		private void panel3_Paint(object sender, PaintEventArgs e)
		{
			// A disabled button cannot keep the selection: on page 1 it moves to ">>", and on the
			// last page to "<<". Page 1 is checked first.
			if (selectedControlIndex == 1 || selectedControlIndex == 2)
			{
				if (this.pageIndex == 1) selectedControlIndex = 2;
				else if (this.pageIndex == this.totalPages) selectedControlIndex = 1;
			}

			// Drawn into a bitmap and then copied in one step to the panel.
			Bitmap myBitmap = new Bitmap(panel3.Width, panel3.Height);
			Graphics myGraphics = Graphics.FromImage(myBitmap);

			myGraphics.FillRectangle(new SolidBrush(Color.White), panel3.ClientRectangle);
			int fontHeight, fontWidth1, fontWidth2, posY;
			int lastPageX;
			SizeF temp;
			temp = myGraphics.MeasureString("<<", PicoSplash.picoModel.paggingFont);
			fontHeight = (int)temp.Height;
			temp = myGraphics.MeasureString("<<", PicoSplash.picoModel.paggingFont);
			fontWidth1 = (int)temp.Width;
			temp = myGraphics.MeasureString("Page " + this.pageIndex + " of " + this.totalPages, PicoSplash.picoModel.paggingFont);
			fontWidth2 = (int)temp.Width;
			// The button boxes start 2 pixels above the text so the text sits inside the
			// 5-pixel-larger box.
			posY = (panel3.Height - fontHeight) / 2 - 2;
			int posYY = (panel3.Height - fontHeight) / 2;
			// fisrst Key
			if (pageIndex > 1)
			{
				if (selectedControlIndex == 1)
				{
					myGraphics.FillRectangle(bActiveShow, 1, posY, fontWidth1 + 5, fontHeight + 5);
					myGraphics.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, posYY);
				}
				else
				{
					myGraphics.DrawRectangle(p, 1, posY, fontWidth1 + 5, fontHeight + 5);
					myGraphics.DrawRectangle(p, 2, posY + 1, fontWidth1 + 3, fontHeight + 3);
					myGraphics.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShow, 4, posYY);
				}
			}
			else
			{
				// On page 1 "<<" is drawn as a gray, disabled button.
				myGraphics.FillRectangle(new SolidBrush(Color.LightGray), 1, posY, fontWidth1 + 5, fontHeight + 5);
				myGraphics.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, posYY);
			}
			// center
			myGraphics.DrawString("Page " + this.pageIndex + " of " + this.totalPages, PicoSplash.picoModel.paggingFont, bActiveShow, (Width - fontWidth2) / 2, posYY);
			//last Key
			lastPageX = panel3.Width - fontWidth1 - 8;
			// ">>" is placed 8 pixels plus its width from the right edge; on the last page it is
			// drawn as disabled.
			if (pageIndex < totalPages)
			{
				if (selectedControlIndex == 2)
				{
					myGraphics.FillRectangle(bActiveShow, lastPageX, posY, fontWidth1 + 5, fontHeight + 5);
					myGraphics.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), lastPageX + 4, posYY);
				}
				else
				{
					myGraphics.DrawRectangle(p, lastPageX, posY, fontWidth1 + 5, fontHeight + 5);
					myGraphics.DrawRectangle(p, lastPageX + 1, posY + 1, fontWidth1 + 3, fontHeight + 3);
					myGraphics.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShow, lastPageX + 4, posYY);
				}
			}
			else
			{
				myGraphics.FillRectangle(new SolidBrush(Color.LightGray), lastPageX, posY, fontWidth1 + 5, fontHeight + 5);
				myGraphics.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), lastPageX + 4, posYY);
			}

			e.Graphics.DrawImage(myBitmap, 0, 0);
			myBitmap.Dispose();
			myGraphics.Dispose();
		}


		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Only the recent mode brings the dashboard back; any failure while showing it is
			// ignored, and the form closes in either case.
			if (checkRecent)
			{
				try
				{
					PicoSplash.picoModel.dashBoard.Show();
				}
				catch (Exception ex)
				{
				}
			}
			this.Close();
		}

		private void RecentComment_KeyDown(object sender, KeyEventArgs e)
		{
			// Form key presses are passed to the grid.
			this.gridList.goKeyDown(e);
		}

		private void deletecommentmenu_Click(object sender, System.EventArgs e)
		{
			DialogResult deletedialog = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("DeleteCommentMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (deletedialog == DialogResult.Yes)
			{
				int result = 0;

				// The delete call runs on the UI thread, so the form is disabled and the wait
				// cursor shown until it returns.
				Cursor.Current = Cursors.WaitCursor;
				this.Enabled = false;
				// The comment under the list selection is deleted. A result of 0 means success and
				// closes the form; a call that throws counts as not deleted.
				try
				{
					result = pico1.DeleteComment(((CommentInfo)gridList.allComments[gridList.selectedIndex]).commentId, PicoSplash.picoModel.userToken);
				}
				catch (Exception)
				{
					result = 1;
				}
				Cursor.Current = Cursors.Default;
				this.Enabled = true;
				if (result == 0)
				{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CommentdeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"),
						MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
					this.Close();
				}
				else
				{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CommentNotdeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"),
						MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				}
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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
			this.DeleteCommentMenu = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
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
			this.menuItem2.MenuItems.Add(DeleteCommentMenu);
			this.menuItem2.Text = "Options";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Open";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// DeleteCommentMenu
			//
			this.DeleteCommentMenu.Text = "DeleteComment";
			this.DeleteCommentMenu.Click += new System.EventHandler(this.deletecommentmenu_Click);
			this.DeleteCommentMenu.Enabled = false;
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(176, 180);
			// 
			// RecentComment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "RecentComment";
			this.Text = "Comments";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RecentComment_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
