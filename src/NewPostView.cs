/*
 * Provides the screen for composing a new blog post or editing an existing one. The constructor
 * sizes every control from the screen DPI, fills the controls from an optional existing post, and
 * wires the menu and key handlers. Attachments pass through attacheData, which sorts a file by
 * extension, updates the post type, and appends the same MediaFile to the shared
 * PicoSplash.picoModel.arrayL, the attachments view and attachArray; Remove_Click takes them out
 * again at one position. Post_Click and Save_Click build a UserPostInfo from the controls and
 * store it through picoModel.picoDb, while update mode sends changes to PicoWebservice30 instead.
 * updateTags and updatePanelSize keep the vertical layout and the scrolling panel in step.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.WindowsMobile.Forms;

using PicoBlogger.picobloggerWebService;


namespace PicoBlogger
{
    public class NewPostView : PicoForm
	{
        /// <summary>
        /// DPI scale factors, DpiX/100 and DpiY/100, so at 96 DPI each is 0.96; every margin and
        /// offset below is a design-unit count multiplied by one of these.
        /// </summary>
        public float xRes, yRes;
        /// <summary>
        /// elementH is the height of one text row plus 4 scaled units; max is how many attachment
        /// columns fit across the form.
        /// </summary>
        private int elementH, max;
        /// <summary>
        /// Kind of post derived from its attachments by attacheData; Post_Click and Save_Click
        /// reset it to Text after storing.
        /// </summary>
        public ThumbnailType currentPostType;
        /// <summary>
        /// Post passed to the constructor, or null for a new post; it supplies the initial values,
        /// the extensions used by attacheData and the record index deleted on Post or Save.
        /// </summary>
        private UserPostInfo openPost;
        /// <summary>
        /// True when openPost is a locally stored record, which Post and Save delete through
        /// openPost.index before inserting the new one.
        /// </summary>
        private bool savedPost;
        private bool authorUser;
        /// <summary>
        /// Update mode edits a post already on the server: Save calls UpdatePost, and attachments
        /// are added and deleted on the server at once.
        /// </summary>
        public bool updatePost;

        private PicoWebservice30 pico;
        /// <summary>
        /// Server ids of the attachments in update mode, held in the same order as arrayL so one
        /// position addresses both.
        /// </summary>
        private ArrayList ThumbnailIds;
        /// <summary>
        /// Server id of the post being updated, passed to UpdatePost and AddMediaToMoblog.
        /// </summary>
        private int updatePostID;
        
        #region Instance Variables

        /// <summary>
        /// MediaFile entries handed to the stored post as attachmentPaths; kept in the same order
        /// as arrayL and the attachments view.
        /// </summary>
        public ArrayList attachArray = new ArrayList();
		public ArrayList selectedTags = new ArrayList();
        AttachmentsView attachments;
		/// <summary>
		/// Set false by every edit path (reset methods, attach handlers, publish toggle, local
		/// removal) and true after Post or Save; Cancel asks before discarding only while it is
		/// false.
		/// </summary>
		public bool saved = true;
        private int datasetIndex;
		/// <summary>
		/// Vertical positions computed by updateTags; tagCtrlLocation is overwritten on the first
		/// layout pass.
		/// </summary>
		private int attachLocation;
		private int tagCtrlLocation = 68;
		/// <summary>
		/// Current scroll offset of panel1; ensureVisible moves the panel to -panelTop.
		/// </summary>
		private int panelTop = 0;
        /// <summary>
        /// Written by Post_Click, true once a password was found; Cancel_Click reads and clears it
        /// to decide whether to close.
        /// </summary>
        bool success;
		#endregion
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public PostTo postToControl;
		public Title TitleControl;
		public Text textControl;
        public Tag tagControl;
		private MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem Cancel;
		private System.Windows.Forms.MenuItem Options;
		private System.Windows.Forms.MenuItem Post;
		private System.Windows.Forms.MenuItem Save;
		private System.Windows.Forms.MenuItem Attach;
		private System.Windows.Forms.MenuItem attachImage;
		private System.Windows.Forms.MenuItem attachAudio;
		private System.Windows.Forms.MenuItem attachVideo;
		private System.Windows.Forms.MenuItem Remove;

		private System.Windows.Forms.Panel panel1;
		public TextEditor texEditor;
        public CheckBox publish;
        private MenuItem menuItem5;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private LinkLabel AddAttach;

         
        #region Constructors


        /// <summary>
        /// post is null for a new post; savedpost marks a local record; updata selects server
        /// update mode, and only then are thumbIds and postID kept.
        /// </summary>
        public NewPostView(UserPostInfo post, bool savedpost, bool updata, ArrayList thumbIds, int postID)
        {
            savedPost = savedpost;
            // The shared attachment list is cleared first so entries from an earlier form are not
            // shown; attacheData below refills it from openPost.
            PicoSplash.picoModel.arrayL.Clear();
            openPost = post;
            // InitializeComponent must run before updateUI, because updateUI sets texts on the
            // menu items it creates.
            InitializeComponent();
            updateUI();
            
            
            Graphics g = this.CreateGraphics();
            xRes = g.DpiX / 100;
            yRes = g.DpiY / 100;
            // At 96 DPI (int)(4 * 0.96) is 3, so a 13-pixel row of text gives elementH = 16.
            elementH = (int)g.MeasureString("A", this.Font).Height + (int)(4 * yRes);
            int width = (int)g.MeasureString(publish.Text, publish.Font).Width;
            g.Dispose();

            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            // The form fills the working area width and the height left below its own top edge.
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            // Example at width 240 and xRes 0.96: (240 - 15) / 48 = 4 thumbnail columns.
            max = ((this.Width - (int)(xRes * 16)) / (int)(xRes * 50));
            // Each child control is created only if not yet present, with this form as its owner.
            if (postToControl == null)
            {
                postToControl = new PostTo(this);
            }
            if (TitleControl == null)
            {
                TitleControl = new Title(this);
            }
            if (textControl == null)
            {
                textControl = new Text(this);
            }
            
            if (attachments == null)
            {
                attachments = new AttachmentsView(this, max);
            }
            if (tagControl == null)
            {
                tagControl = new Tag(this);
            }

            // Resize controls
            panel1.Size = new Size(this.Width, this.Height);
            // Rows are stacked top to bottom: k-th row (from 0) sits at 3*(k+1) scaled units plus
            // k row heights; the (int) casts apply to the constants only, e.g. (int)2 * elementH.
            postToControl.Location = new Point((int)(3 * xRes), (int)(3 * yRes));
            postToControl.Size = new Size(this.Width - (int)(6 * xRes), elementH);
            postToControl.TabIndex = 1;
            TitleControl.Location = new Point((int)(3 * xRes), (int)(6 * yRes) + elementH);
            TitleControl.Size = new Size(this.Width - (int)(6 * xRes), elementH);
            TitleControl.TabIndex = 2;
            publish.Location = new Point((int)(3 * xRes), (int)(9 * yRes) + (int)2 * elementH);
            publish.Size = new Size(this.Width - (int)(6 * xRes), elementH);
            // The link is centred using its designer width, then widened to the full row.
            AddAttach.Location = new Point((this.Width - AddAttach.Width) / 2, (int)(12 * yRes) + (int)3 * elementH);
            AddAttach.Size = new Size(this.Width - (int)(6 * xRes), elementH);
            // The text control gets its row geometry only while its hi value is at most one row
            // height; a taller text control keeps its current geometry.
            if (textControl.hi <= elementH)
            {
                textControl.Location = new Point((int)(3 * xRes), (int)(15 * yRes) + (int)4 * elementH);
                textControl.Size = new Size(this.Width - (int)(6 * xRes), elementH);
            }
            textControl.TabIndex = 5;
            tagControl.Size = new Size(this.Width - (int)(6 * xRes), elementH);
            tagControl.TabIndex = 7;
            attachments.maxCoulmn = max;
            attachments.Invalidate();
            // The attachments view is not in the panel yet, so this places the tag control
            // directly under the text control.
            updateTags();

            PicoSplash.picoModel.allTagsItems.Clear();
            // This overrides the title that updateUI set from the "NewPostForm" resource.
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("NewMoblogForm");
            
            if (postToControl == null)
            {
                postToControl = new PostTo(this);
            }
            if (TitleControl == null)
            {
                TitleControl = new Title(this);
            }
            if (textControl == null)
            {
                textControl = new Text(this);
            }
            if (attachments == null)
            {
                attachments = new AttachmentsView(this, max);
            }
            if (tagControl == null)
            {
                tagControl = new Tag(this);
            }

            
            
            
            // Prefill from the opened post, including any attachment paths.
            if (openPost != null)
            {
                postToControl.setPostToValue(openPost.targetBlogID);
                TitleControl.reset(openPost.titel);
                textControl.resetText(openPost.body);
                tagControl.reset(openPost.tags);
                publish.Checked = openPost.published;

                if (openPost.attachmentPaths != null)
                {
                    
                    for (int i = 0; i < openPost.attachmentPaths.Count; i++)
                    {
                        // updatePost is still false at this point (it is assigned further down),
                        // so attacheData takes its local branch and uploads nothing; moving that
                        // assignment earlier would resend these files to the server.
                        if (!updata)
                        {
                            // For a local draft, only files still on disk are attached; index -1
                            // makes attacheData read the extension from the file name.
                            if (File.Exists((String)openPost.attachmentPaths[i]))
                            {
                                attacheData((String)openPost.attachmentPaths[i], -1);
                            }
                        }
                        else
                        {
                            // In update mode the extension is read from openPost.attachmentInfo,
                            // so openPost must carry that list.
                            attacheData((String)openPost.attachmentPaths[i], 0);
                        }


                    }
                }
                updateTags();
            }

            // The attachments view is added to the panel later, by updateAttachments, once
            // attachments exist.
            panel1.BackColor = SystemColors.Control;
            panel1.Controls.Add(postToControl);
            panel1.Controls.Add(TitleControl);
            panel1.Controls.Add(textControl);
            panel1.Controls.Add(tagControl);



            texEditor = new TextEditor();
            texEditor.BackColor = Color.White;
            // Enables Post and Save only if a title, text or attachment is present.
            updateSave_PostCommands();
            // Index -1 means no default account, so the first entry is used; BlogAccountsArray
            // must hold at least one account.
            if (PicoSplash.picoModel.DefaultBlogAccountIndex == -1)
            {
                postToControl.reset(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogName, 0);
            }
            else
            {
                postToControl.reset(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogName, PicoSplash.picoModel.DefaultBlogAccountIndex);
            }
            // Send ESC to cancel.
            KeyPress += new KeyPressEventHandler(OnKeyPress);

            postToFocus();
            // In update mode the post already exists on the server, so Post is disabled and Save,
            // relabelled "Update", sends the changes.
            updatePost = updata;

            if (updatePost)
            {
                Post.Enabled = false;
                Save.Text = "Update";
                this.ThumbnailIds = thumbIds;
                this.updatePostID = postID;
            }
            else
            {
                // As updateSave_PostCommands: an empty post can't be posted.
                Post.Enabled = Save.Enabled;
                Save.Text = "Save";
            }

        }
        #endregion
        
        #region updateUI
        ///
        /// Update UI acording to user region and language
        /// 
        private void updateUI()
        {
            // Localized texts for the form and menus; the Save label set here is replaced at the
            // end of the constructor.
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("NewPostForm");
            this.Attach.Text = PicoSplash.picoModel.picoResourceManager.GetString("AttachMenue");
            this.attachAudio.Text = PicoSplash.picoModel.picoResourceManager.GetString("AudioMenue");
            this.attachImage.Text = PicoSplash.picoModel.picoResourceManager.GetString("ImageMenue");
            this.attachVideo.Text = PicoSplash.picoModel.picoResourceManager.GetString("videoMenue");
            this.Cancel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
            this.Options.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            this.Post.Text = PicoSplash.picoModel.picoResourceManager.GetString("PostMenue");
            this.Remove.Text = PicoSplash.picoModel.picoResourceManager.GetString("RemoveMenue");
            this.Save.Text = PicoSplash.picoModel.picoResourceManager.GetString("SaveMenue");
        }
        #endregion

        
		#region Utility

		/// <summary>
		/// Lays out the tag control: with the attachments view present, the attachments go 3 scaled
		/// units below the text control and the tags 3 units below them, otherwise the tags go 3
		/// units below the text. Example with yRes 1: text at y 80, height 20, gives attachments at
		/// 103; attachments height 50 puts tags at 156.
		/// </summary>
		public void updateTags()
		{
			if (panel1.Controls.Contains(attachments))
			{
				attachLocation = textControl.Location.Y + textControl.Height + (int)(yRes * 3);
				attachments.Location = new Point((int)(xRes * 3), attachLocation);
				tagCtrlLocation = (int)(yRes * 3) + attachLocation + attachments.Height;
				tagControl.Location = new Point((int)(xRes * 3), tagCtrlLocation);
			}
			else
			{
				tagCtrlLocation = textControl.Location.Y + textControl.Height + (int)(yRes * 3);
				tagControl.Location = new Point((int)(xRes * 3), tagCtrlLocation);
			}
			// The panel height depends on the tag control's new bottom edge, so it is recomputed
			// last.
			updatePanelSize();
		}

		/// <summary>
		/// Removes the attachment at the view's current position from arrayL and from the view,
		/// clearing attachExist when none are left; a single remaining entry also re-enables the
		/// attach menus first.
		/// </summary>
		private void delete_Click(object sender, System.EventArgs e)
		{
            if (PicoSplash.picoModel.arrayL.Count == 1)
            {

                this.Attach.Enabled = this.attachAudio.Enabled = this.attachVideo.Enabled = this.attachImage.Enabled = true;
            }
            else
            {
                MediaFile medfile = (MediaFile)PicoSplash.picoModel.arrayL[attachments.getCurrentPostion()];


                if (medfile.type == ThumbnailType.Photo)
                {
                    for (int i = 0; i < PicoSplash.picoModel.arrayL.Count; i++)
                    {
                        MediaFile mfile = (MediaFile)PicoSplash.picoModel.arrayL[i];
                        if (mfile.type == ThumbnailType.Photo)
                        {
                            break;
                        }
                    }


                }
            }

			// Any exception during removal is discarded.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
                PicoSplash.picoModel.arrayL.RemoveAt(attachments.getCurrentPostion());
                attachments.remove();
				if (PicoSplash.picoModel.arrayL.Count == 0)
				{
                    PicoSplash.picoModel.attachExist = false;
				}
                Cursor.Current = Cursors.Default;
			}
            catch (Exception)
			{
			}
		}

		#endregion

        #region Focus

        public void PublishFocus()
        {
            publish.Focus();
            // Repaints the custom controls after the focus moves.
            invalidateAll();
        }

        public void addAttachFocus()
        {
           
            invalidateAll();
        }

		#endregion

		#region menueCalls

		/// <summary>
		/// Three cases: an empty form is cleared at once; unsaved edits prompt to save; already
		/// saved content needs no prompt. Yes runs Save_Click, which closes the form itself when a
		/// password is set; No clears the form. The dashboard is shown in every case.
		/// </summary>
		public void Cancel_Click(object sender, System.EventArgs e)
		{
			if (this.TitleControl.getTitle() == "" && this.textControl.getText() == "" && PicoSplash.picoModel.arrayL.Count == 0)
			{
				this.cleanNewPost();
                this.Attach.Enabled = this.attachAudio.Enabled = this.attachImage.Enabled = this.attachVideo.Enabled = true;
			}
			else if (!saved)
			{
				// Localized Yes/No prompt with Yes as the default button.
				DialogResult res = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("NewPostMsg1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res.Equals(DialogResult.Yes))
				{
                    Save_Click(null, null);
                    // success is written only by Post_Click, so this and the check below reflect
                    // the last Post attempt, not the save just made.
                    if (success)
                    {
                        PicoSplash.picoModel.dashBoard.Show();
                        success = false;                        
                    }
                   
                }
				else
				{
					this.cleanNewPost();
                    this.Attach.Enabled = this.attachAudio.Enabled = this.attachImage.Enabled = this.attachVideo.Enabled = true;				
                }
			}
            try
            {
                // Any exception raised while showing the dashboard is ignored.
                PicoSplash.picoModel.dashBoard.Show();
            }
            catch (Exception)
            {
            }
            if (success) 
            {
                success = false;
                this.Close();
            }
            
		}

		/// <summary>
		/// With no password the user is sent to enter one and the form stays open. Otherwise a
		/// loopback connection is opened, the post is stored with state "pending", a byte is
		/// exchanged over the connection, and the form is cleared and closed.
		/// </summary>
		private void Post_Click(object sender, System.EventArgs e)
		{
            string password = postToControl.getBlogPass();
            if (password == null || password == "")
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EnterBlogPasswordMessagebox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                success = false;
                // Starts password entry for the selected blog account.
                PicoSplash.picoModel.InitiateAddBlogPass(this.postToControl.getBlogId(), this.postToControl.accountName);
                return;
            }
            success = true;            

          
            //check connection

            this.Enabled = false;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            int port = 15017;
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            // The connection is opened before anything is stored; TcpClient's constructor throws
            // if nothing accepts on this endpoint, so no post is inserted then.
            TcpClient tcp = new TcpClient(ip.ToString(), port);
            NetworkStream stm = tcp.GetStream();
            Convert.ToByte('T');
             
            //end of check connection

            this.Enabled = false;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            byte[] bytes;

            UserPostInfo post = new UserPostInfo();
            // The blog id goes through ToString and int.Parse, so getBlogId must give integer
            // text.
            post.targetBlogID = int.Parse(postToControl.getBlogId().ToString());
            // Post keeps the password with the post, whereas Save stores an empty one.
            post.targetBlogPass = password.ToString();

            post.titel = this.TitleControl.getTitle();
            post.body = this.textControl.getText();
            post.tags = tagControl.getTag();
            post.published = this.publish.Checked;
            post.showOnPico = PicoSplash.picoModel.show;
            post.attachmentPaths = attachArray;
            post.postType = currentPostType;
            post.state = "pending";
            // Creation time in UTC, formatted by the device's current culture.
            post.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
					
            // Total bytes start at 1 and add each attachment's length: files of 1000 and 2500
            // bytes give 3501, no attachments give 1.
            long size = 1;
            for (int i = 0; i < this.attachArray.Count; i++)
            {
                FileInfo aFile = new FileInfo(((MediaFile)attachArray[i]).fileName);
                size += aFile.Length;
            }
            post.sizeString = PicoSplash.picoModel.calculateSize(size);

            // The next post starts again from Text, before attachments widen its type.
            currentPostType = ThumbnailType.Text;
            if (this.savedPost)
            {
                // An opened local record is deleted only when there are no unsaved edits; the post
                // list is then reloaded on its own UI thread through Invoke.
                if (this.saved)
                {
                    PicoSplash.picoModel.picoDb.deletePost(openPost.index);
                }
                if (PicoSplash.picoModel.postItems != null)
                    PicoSplash.picoModel.postItems.Invoke(new EventHandler(PicoSplash.picoModel.postItems.reLoadAll));
            }

            PicoSplash.picoModel.picoDb.insertNewPost(post);
            int ok = 0;
            // Sends the ASCII text "0" (one byte) after the insert and blocks until one byte comes
            // back or the stream ends.
            bytes = Encoding.ASCII.GetBytes(ok.ToString());
            stm.Write(bytes, 0, bytes.Length);
            byte b = (byte)stm.ReadByte();

            this.saved = true;
            this.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            this.cleanNewPost();

            this.Close();
		}

		/// <summary>
		/// Local mode stores the form as a "saved" post, replacing an opened local record, and
		/// shows the dashboard; update mode sends title, text, tags and the publish flag to the
		/// server with UpdatePost. Both close the form, except when a password is missing.
		/// </summary>
		private void Save_Click(object sender, System.EventArgs e)
		{
            if (!updatePost)
            {
                string password = postToControl.getBlogPass();
                if (password == null || password == "")
                {
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EnterBlogPasswordMessagebox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                    PicoSplash.picoModel.InitiateAddBlogPass(this.postToControl.getBlogId(), this.postToControl.accountName);
                    return;
                }
                else
                {
                    if (this.savedPost)
                    {
                        // The old local record is deleted before the new one is inserted, so the
                        // store keeps one copy of the post.
                        PicoSplash.picoModel.picoDb.deletePost(openPost.index);
                    }

                    this.Enabled = false;
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    UserPostInfo post = new UserPostInfo();
                    post.targetBlogID = int.Parse(postToControl.getBlogId().ToString());
                    // A saved draft stores an empty password; Post stores the entered one.
                    post.targetBlogPass = "";
                    post.titel = this.TitleControl.getTitle();
                    post.body = this.textControl.getText();
                    post.tags = tagControl.getTag();
                    post.published = this.publish.Checked;
                    post.showOnPico = PicoSplash.picoModel.show;
                    post.attachmentPaths = attachArray;
                    post.postType = currentPostType;

                    post.state = "saved";
                    post.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
                    long size = 1;
                    for (int i = 0; i < this.attachArray.Count; i++)
                    {
                        FileInfo aFile = new FileInfo(((MediaFile)attachArray[i]).fileName);
                        size += aFile.Length;
                    }
                    post.sizeString = PicoSplash.picoModel.calculateSize(size);

                    currentPostType = ThumbnailType.Text;
                    PicoSplash.picoModel.picoDb.insertNewPost(post);
                    saved = true;
                    // The post list is reloaded only when an existing local record was replaced.
                    if (savedPost && PicoSplash.picoModel.postItems != null)
                        PicoSplash.picoModel.postItems.Invoke(new EventHandler(PicoSplash.picoModel.postItems.reLoadAll));
                    this.Enabled = true;
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    this.cleanNewPost();

                    try
                    {
                        PicoSplash.picoModel.dashBoard.Show();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                if (this.publish.Checked)
                {
                    // The third argument is 1 when Publish is checked and 0 otherwise; attachments
                    // are not sent here, as attacheData and Remove_Click update them on the server
                    // as they happen.
                    pico.UpdatePost(this.updatePostID, PicoSplash.picoModel.userToken, 1, TitleControl.getTitle(), textControl.getText(), tagControl.getTag());
                }
                else
                {
                    pico.UpdatePost(this.updatePostID, PicoSplash.picoModel.userToken, 0, TitleControl.getTitle(), textControl.getText(), tagControl.getTag());

                }
                
            }
            Close();
        }

		/// <summary>
		/// index -1 takes the extension from the text after the last dot: "clip.MP4" gives "mp4".
		/// Without a dot, LastIndexOf is -1 and the whole name becomes the extension, so "README"
		/// falls to Generic. Any other index reads the extension from
		/// openPost.attachmentInfo[index]. Returns true unless an exception is thrown.
		/// </summary>
		public bool attacheData(String fileName, int index)
		{
			MediaFile medFile = new MediaFile();

            FileInfo fileInfo = new FileInfo(fileName);
			String fileExt = "";
			if (index != -1)
			{
				medFile.fileName = fileName;
				fileExt = ((AttachmentInfo)openPost.attachmentInfo[index]).ext;
			}
			else
			{
				medFile.fileName = fileName;
                int idx = fileInfo.Name.LastIndexOf(".")+1;
                fileExt = fileInfo.Name.Substring(idx);
			}
            // FileInfo.Length throws FileNotFoundException if the file does not exist.
            medFile.size = fileInfo.Length;

			fileExt = fileExt.ToLower();
			// The MIME type joins a kind prefix and the lower-case extension, e.g. "Image/png".
			if (fileExt.Equals("jpg") || fileExt.Equals("jpeg") || fileExt.Equals("gif") || fileExt.Equals("png") || fileExt.Equals("tif") || fileExt.Equals("bmp") || fileExt.Equals("tiff") || fileExt.Equals("psd") || fileExt.Equals("jpc") || fileExt.Equals("jp2"))
			{
				medFile.type = ThumbnailType.Photo;
                medFile.MimType = "Image/" + fileExt;

				// The post type stays single-kind only while all attachments share one kind: Text
				// plus a photo gives Photo, and a later audio file gives Generic.
				if (currentPostType == ThumbnailType.Text || currentPostType == ThumbnailType.Photo)
				{
					currentPostType = ThumbnailType.Photo;
				}
				else
				{
					currentPostType = ThumbnailType.Generic;
				}
			}
			else if (fileExt.Equals("wav") || fileExt.Equals("mp3") || fileExt.Equals("amr") || fileExt.Equals("mid") || fileExt.Equals("midi") || fileExt.Equals("wma") || fileExt.Equals("mp2") || fileExt.Equals("aac") || fileExt.Equals("mod") || fileExt.Equals("mod") || fileExt.Equals("xm") || fileExt.Equals("au") || fileExt.Equals("ogg"))
			{
				medFile.type = ThumbnailType.Audio;
                medFile.MimType = "Audio/" + fileExt;

				if (currentPostType == ThumbnailType.Text || currentPostType == ThumbnailType.Audio)
				{
					currentPostType = ThumbnailType.Audio;
				}
				else
				{
					currentPostType = ThumbnailType.Generic;
				}
			}
			else if (fileExt.Equals("3gp") || fileExt.Equals("3gpp") || fileExt.Equals("3g2") || fileExt.Equals("3gpp2") || fileExt.Equals("asf") || fileExt.Equals("mov") || fileExt.Equals("wmv") || fileExt.Equals("avi") || fileExt.Equals("mp4") || fileExt.Equals("mpg") || fileExt.Equals("mpv") || fileExt.Equals("mpv2"))
			{
				medFile.type = ThumbnailType.Video;
                medFile.MimType = "Video/" + fileExt;

				if (currentPostType == ThumbnailType.Text || currentPostType == ThumbnailType.Video)
				{
					currentPostType = ThumbnailType.Video;
				}
				else
				{
					currentPostType = ThumbnailType.Generic;
				}
			}
			else
			{
                // Unknown extensions get an empty MIME type and always make the whole post
                // Generic.
                medFile.MimType = "";
				medFile.type = ThumbnailType.Generic; //Other

				currentPostType = ThumbnailType.Generic;
			}

            if(this.updatePost)
            {
                Attachment[] att = new Attachment[1];
                att[0] = new Attachment();

                // In update mode the whole file is read into memory and uploaded to the post on
                // the server before anything changes locally.
                FileStream fs = new FileStream(fileName, FileMode.Open);                              
                byte[] buffer = new byte[fs.Length];                                
                fs.Read(buffer, 0, (int)fs.Length);                                 
                att[0].Data = buffer;
                fs.Close();                               
                att[0].MimeType = medFile.MimType;
                att[0].Title = fileInfo.Name;			                       
                
                pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();

                // Only a result of 0 counts as success; any other result leaves the local lists
                // unchanged.
                int result = pico.AddMediaToMoblog(PicoSplash.picoModel.userToken, att, this.updatePostID); 

                    if (result == 0)
                    {
                        // arrayL, the attachments view, attachArray and ThumbnailIds must stay in
                        // the same order. Remove_Click deletes from all four using one position.
                        // The server does not return the new attachment's id, so its place in
                        // ThumbnailIds is held by an empty id, which the server does not delete.
                        this.ThumbnailIds.Add("");
                        PicoSplash.picoModel.arrayL.Add(medFile);
                        attachments.add(medFile);

                        PicoSplash.picoModel.attachExist = true;
                        updateSave_PostCommands();
                            attachArray.Add(medFile);
                    }
            }
            else
            {
                // Local mode appends the same MediaFile to arrayL, the view and attachArray,
                // keeping their positions aligned.
                PicoSplash.picoModel.arrayL.Add(medFile);
                attachments.add(medFile);

                PicoSplash.picoModel.attachExist = true;
                updateSave_PostCommands();
                attachArray.Add(medFile);                
            }
            

          
            return true;
		}

		/// <summary>
		/// Refills the controls from draft values; BlogAccountsArray must contain
		/// aBlogAccountIndex.
		/// </summary>
		public void SetDataIndex(String aTitle, String aBody, int aDraftIndex, int aBlogAccountIndex, String aTags, String aLocations)
		{
            postToFocus();
			TitleControl.reset(aTitle);
			textControl.resetText(aBody);
			tagControl.reset(aTags);
            postToControl.reset(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[aBlogAccountIndex]).BlogName, aBlogAccountIndex);
			datasetIndex = aDraftIndex;			
		}

		/// <summary>
		/// Returns the form to an empty post: empties the shared list, takes the attachments view
		/// out of the panel, clears every control and disables Remove, Post and Save.
		/// </summary>
		public void cleanNewPost()
		{
            PicoSplash.picoModel.arrayL.Clear(); 
			if (panel1.Controls.Contains(attachments))
			{
				panel1.Controls.Remove(attachments);
			}
            attachments.clear();
			textControl.clear();
			TitleControl.clear();
            postToControl.clear();
			// Moves the tag control up under the text now that the attachments view is gone.
			updateTags();

            this.Remove.Enabled = false;
			this.Post.Enabled = false;
			this.Save.Enabled = false;

			postToFocus();

            attachArray.Clear();
		}
        public void postToFocus()
		{
			postToControl.Focus();
            invalidateAll();
		}
        public void TitleFocus()
        {
            TitleControl.Focus();
            invalidateAll();
        }

		public void textFocus()
		{
			textControl.Focus();
            // Remove acts on the current attachment, so it is disabled while another control has
            // focus.
            this.Remove.Enabled = false;
            invalidateAll();
		}

		public void attachFocus()
		{
            // Remove is enabled only when there is an attachment to remove.
            if (attachArray.Count > 0)
            {
			    attachments.Focus();
                this.Remove.Enabled = true;
            }
            else
                AddAttach.Focus();

            AddAttach.Focus();

            invalidateAll();
		}        

		public void tagFocus()
		{
            tagControl.Focus();

            this.Remove.Enabled = false;
           
            invalidateAll();

		}

		/// <summary>
		/// When the attachments view is shown it is the stop between text and tags in both
		/// directions; otherwise down goes to the tags and up to the text.
		/// </summary>
		public void nextDownFocus()
		{
			if (panel1.Controls.Contains(attachments))
			{
				attachments.Focus();
                this.Remove.Enabled = true;
			}
			else
				tagControl.Focus();
            invalidateAll();
		}

		public void nextUpFocus()
		{
			if (panel1.Controls.Contains(attachments))
			{
				attachments.Focus();
                this.Remove.Enabled = true;
			}
			else
				textFocus();
            invalidateAll();
		}

		/// <summary>
		/// New text can change the text control's height, so the controls below are repositioned;
		/// every reset marks the post unsaved.
		/// </summary>
		public void resetText(String Rtext)
		{
            textControl.resetText(Rtext);
			updateTags();
			this.saved = false;
		}

		public void resetTitle(String tit)
		{
			this.TitleControl.reset(tit);
			this.saved = false;
		}

		public void resetTag(String t)
		{
            tagControl.reset(t);
			this.saved = false;
		}

        public void resetPostTo(string acc, int accIndex)
        {
            postToControl.reset(acc, accIndex);
            this.saved = false;
        }

        /// <summary>
        /// Repaints the five custom controls so each can redraw its focus state.
        /// </summary>
        public void invalidateAll()
        {
            tagControl.Invalidate();
            attachments.Invalidate();
            TitleControl.Invalidate();
            textControl.Invalidate();
            postToControl.Invalidate();
        }

        /// <summary>
        /// Fits str into the form width less part and a 10-pixel margin. If it is too wide,
        /// prefixes from 8 characters up are tried; the first whose "..." form overflows loses its
        /// last 2 characters and gets "...". Example: if the 15-character prefix plus "..." is the
        /// first to overflow, the result is the first 13 characters plus "...".
        /// </summary>
        public string cutString(string str, Font font, int part)
		{
			Graphics g = this.CreateGraphics();

			if (this.Width - part - 10 < g.MeasureString(str, font).Width)
			{
				string temp = "";
				for (int i = 8; i < str.Length + 1; i++)
				{
					temp = str.Substring(0, i);
					if (this.Width - part - 10 < g.MeasureString(temp + "...", font).Width)
					{
						temp = temp.Substring(0, temp.Length - 2);
						temp = temp + "...";
						break;
					}
				}
                g.Dispose();
				return temp;
			}
            g.Dispose();
			return str;
 
		}

        /// <summary>
        /// panel1 is moved up by panelTop. A control whose top, less 2 pixels, is above the view
        /// scrolls the view up to it; one whose bottom plus 2 is below scrolls it down. Example:
        /// Height 268, control at y 300 with height 20 gives panelTop 54 and the panel at y -54.
        /// </summary>
        public void ensureVisible(Control ctr)
        {
            if ((ctr.Location.Y - 2) < panelTop)
            {
                panelTop = ctr.Location.Y - 2;
                panel1.Location = new Point(0, -panelTop);
            }
            else if ((ctr.Location.Y + ctr.Height + 2) > (panelTop + this.Height))
            {
                panelTop = ctr.Location.Y + ctr.Height - this.Height + 2;
                panel1.Location = new Point(0, -panelTop);
            }
        }

        /// <summary>
        /// Once the tag control's bottom passes Height - 5, the panel grows to that bottom plus 3
        /// scaled units and keeps its position; otherwise it fills the form and its position
        /// returns to the top.
        /// </summary>
        public void updatePanelSize()
        {
            if (tagControl.Location.Y + tagControl.Height > this.Height-5)
            {
                panel1.Height = tagControl.Location.Y + tagControl.Height + (int)(yRes * 3);
            }
            else
            {
                panel1.Height = this.Height;
                panel1.Location = new Point(0, 0);
            }
            panel1.Invalidate();
        }

        /// <summary>
        /// Adds or removes the attachments view to match exist; commands are refreshed only when
        /// membership changes, and on removal focus moves to the tags.
        /// </summary>
        public void updateAttachments(bool exist)
        {
            if (exist)
            {
                if (!panel1.Controls.Contains(attachments))
                {
                    panel1.Controls.Add(attachments);
                    updateSave_PostCommands();
                }

            }
            else
            {
                if (panel1.Controls.Contains(attachments))
                {
                    panel1.Controls.Remove(attachments);
                    updateSave_PostCommands();
                    this.tagFocus();
                }
            }
            updateTags();
            panel1.Invalidate();
        }
		#endregion


        private void attachVideo_Click(object sender, System.EventArgs e)
        {
            // Windows Mobile picker with camera access; the filter lists the video extensions that
            // attacheData treats as video, and cancelling changes nothing.
            Microsoft.WindowsMobile.Forms.SelectPictureDialog openFileDialog1 = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();

            openFileDialog1.InitialDirectory = "\\My Documents\\My Videos";
            openFileDialog1.Owner = this;
            openFileDialog1.CameraAccess = true;
            openFileDialog1.Title = "Select Video";
            openFileDialog1.Filter = "Video Files|*.3gp;*.3gpp;*.3g2;*.3gp2;*.asf;*.mov;*.wmv;*.avi;*.mp4;*.mpg;*.mpv;*.mpv2";
            if (openFileDialog1.ShowDialog().Equals(DialogResult.OK))
            {
                this.attacheData(openFileDialog1.FileName, -1);

                this.saved = false;
            }
        }

        private void attachAudio_Click(object sender, System.EventArgs e)
        {
            Microsoft.WindowsMobile.Forms.SelectPictureDialog openFileDialog1 = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();

            openFileDialog1.InitialDirectory = "\\My Documents\\My Sounds";
            openFileDialog1.Owner = this;
            openFileDialog1.CameraAccess = true;
            openFileDialog1.Title = "Select Audio";
            openFileDialog1.Filter = "Audio Files|*.wav;*.amr;*.mp3;*.mid;*.midi;*.wma;*.mp2;*.aac;*.mod;*.xm;*.au;*.ogg";

            if (openFileDialog1.ShowDialog().Equals(DialogResult.OK))
            {
                this.attacheData(openFileDialog1.FileName, -1);
                this.saved = false;
            }
        }

		private void attachImage_Click(object sender, System.EventArgs e)
		{
            // No Filter is set for images here, unlike the audio and video pickers.
            Microsoft.WindowsMobile.Forms.SelectPictureDialog openFileDialog1 = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();
			
			openFileDialog1.InitialDirectory = "\\My Documents\\My Pictures";
			openFileDialog1.Owner = this;
			openFileDialog1.CameraAccess = true;
			openFileDialog1.Title = "Select Image";

			if (openFileDialog1.ShowDialog().Equals(DialogResult.OK))
			{					
                this.attacheData(openFileDialog1.FileName, -1);

				this.saved = false;
			}
			
		}

        /// <summary>
        /// All lists are indexed by the view's current position. In update mode the server copy is
        /// deleted first, and local lists change only when DeleteAttachment returns 0. Local
        /// removal marks the post unsaved; in update mode the change is already on the server.
        /// </summary>
        private void Remove_Click(object sender, EventArgs e)
        {
            if (this.updatePost)
            {
                pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                int res = pico.DeleteAttachment(PicoSplash.picoModel.userToken, (string)this.ThumbnailIds[attachments.getCurrentPostion()]);
                if (res == 0)
                {
                    MediaFile medfile = (MediaFile)PicoSplash.picoModel.arrayL[attachments.getCurrentPostion()];

                    PicoSplash.picoModel.arrayL.RemoveAt(attachments.getCurrentPostion());
                    this.attachArray.RemoveAt(attachments.getCurrentPostion());
                    this.ThumbnailIds.RemoveAt(attachments.getCurrentPostion());
                    attachments.remove();
                    updateTags();
                }
                

            }
            else
            {

                MediaFile medfile = (MediaFile)PicoSplash.picoModel.arrayL[attachments.getCurrentPostion()];

                PicoSplash.picoModel.arrayL.RemoveAt(attachments.getCurrentPostion());
                this.attachArray.RemoveAt(attachments.getCurrentPostion());
                attachments.remove();
                updateTags();
                this.saved = false;
            }
            
        }        

        public void updateSave_PostCommands()
        {
            // Example: empty title and text but one attachment still enables Post and Save. Remove
            // is only disabled here, never enabled.
            if (this.TitleControl.getTitle() == "" && this.textControl.getText() == "" && PicoSplash.picoModel.arrayL.Count == 0)
            {
                this.Post.Enabled = false;
                this.Save.Enabled = false;
                this.Remove.Enabled = false;
            }
            else
            {
                this.Post.Enabled = true;
                this.Save.Enabled = true;
            }

        }

        // Handle key presses
        private void OnKeyPress(object sender, KeyPressEventArgs ke)
        {
            // Character 27 is Escape; marking it handled stops further processing, and it acts
            // like Cancel.
            if (ke.KeyChar == (char)27) // ESC
            {
                ke.Handled = true;
                Cancel_Click(null, null);
            }
        }

        private void publish_CheckStateChanged(object sender, EventArgs e)
        {
            // Any change to Publish, including one set in code, marks the post unsaved.
            this.saved = false;
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            // Any file type may be picked; extensions outside the known lists make the post
            // Generic. The AddAttach link also calls this handler.
            Microsoft.WindowsMobile.Forms.SelectPictureDialog openFileDialog1 = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();

            openFileDialog1.InitialDirectory = "\\My Documents";
            openFileDialog1.Owner = this;
            openFileDialog1.CameraAccess = true;
            openFileDialog1.Title = "Select File";
            openFileDialog1.Filter = "All Files|*.*";
            if (openFileDialog1.ShowDialog().Equals(DialogResult.OK))
            {

                this.attacheData(openFileDialog1.FileName, -1);
                this.saved = false;
            }

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Cancel = new System.Windows.Forms.MenuItem();
            this.Options = new System.Windows.Forms.MenuItem();
            this.Attach = new System.Windows.Forms.MenuItem();
            this.attachImage = new System.Windows.Forms.MenuItem();
            this.attachAudio = new System.Windows.Forms.MenuItem();
            this.attachVideo = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.Post = new System.Windows.Forms.MenuItem();
            this.Save = new System.Windows.Forms.MenuItem();
            this.Remove = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AddAttach = new System.Windows.Forms.LinkLabel();
            this.publish = new System.Windows.Forms.CheckBox();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Cancel);
            this.mainMenu1.MenuItems.Add(this.Options);
            // 
            // Cancel
            // 
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Options
            // 
            this.Options.MenuItems.Add(this.Attach);
            this.Options.MenuItems.Add(this.Post);
            this.Options.MenuItems.Add(this.Save);
            this.Options.MenuItems.Add(this.Remove);
            this.Options.Text = "Options";
            // 
            // Attach
            // 
            this.Attach.MenuItems.Add(this.attachImage);
            this.Attach.MenuItems.Add(this.attachAudio);
            this.Attach.MenuItems.Add(this.attachVideo);
            this.Attach.MenuItems.Add(this.menuItem5);
            this.Attach.Text = "Attach";
            // 
            // attachImage
            // 
            this.attachImage.Text = "Image File";
            this.attachImage.Click += new System.EventHandler(this.attachImage_Click);
            // 
            // attachAudio
            // 
            this.attachAudio.Text = "Audio File";
            this.attachAudio.Click += new System.EventHandler(this.attachAudio_Click);
            // 
            // attachVideo
            // 
            this.attachVideo.Text = "Video File";
            this.attachVideo.Click += new System.EventHandler(this.attachVideo_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "File";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // Post
            // 
            this.Post.Text = "Post";
            this.Post.Click += new System.EventHandler(this.Post_Click);
            // 
            // Save
            // 
            this.Save.Text = "Save";
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // Remove
            // 
            this.Remove.Text = "Remove";
            this.Remove.Click += new System.EventHandler(this.Remove_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.AddAttach);
            this.panel1.Controls.Add(this.publish);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 268);
            // 
            // AddAttach
            // 
            this.AddAttach.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Underline);
            this.AddAttach.Location = new System.Drawing.Point(72, 58);
            this.AddAttach.Name = "AddAttach";
            this.AddAttach.Size = new System.Drawing.Size(101, 22);
            this.AddAttach.TabIndex = 4;
            this.AddAttach.Text = "Attach File";
            this.AddAttach.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // publish
            // 
            this.publish.Checked = true;
            this.publish.CheckState = System.Windows.Forms.CheckState.Checked;
            this.publish.Location = new System.Drawing.Point(3, 58);
            this.publish.Name = "publish";
            this.publish.Size = new System.Drawing.Size(104, 20);
            this.publish.TabIndex = 3;
            this.publish.Text = "Publish";
            this.publish.CheckStateChanged += new System.EventHandler(this.publish_CheckStateChanged);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Image File";
            this.menuItem1.Click += new System.EventHandler(this.attachImage_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Audio File";
            this.menuItem2.Click += new System.EventHandler(this.attachAudio_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Video File";
            this.menuItem3.Click += new System.EventHandler(this.attachVideo_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "File";
            this.menuItem4.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // NewPostView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "NewPostView";
            this.Text = "NewPostView";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
