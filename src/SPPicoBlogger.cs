/*
 * Shows lists of comments or messages as a custom-drawn, keyboard-driven control, and asks for one
 * blog account's password in a small dialog. commentGridList paints each CommentInfo row into an
 * offscreen bitmap, fetching author photos into a local cache when needed. It tracks a selected
 * row that the arrow keys move, and Enter passes that row's fields to
 * PicoSplash.picoModel.InitiateViewComment. Painting and key handling read and change shared
 * objects on PicoSplash.picoModel: delete menu items on the post viewer and recent comments
 * screen, and the paging controls that take focus at the list's end. AddBlogPassword stores the
 * typed password in the matching BlogInfo in BlogAccountsArray, then saves all accounts through
 * picoDb.
 */
namespace PicoBlogger
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Net;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Windows.Forms;
    using System.Resources;
    /// <summary>
    /// Each item in allComments is cast to CommentInfo when painting and opening. Painting the
    /// selected row also sets whether the delete menu items are enabled, so menu state follows the
    /// selection on every repaint.
    /// </summary>
    internal class commentGridList : Control
    {
        /// <summary>
        /// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        /// <summary>
        /// When false, no row is highlighted. Down sets it false when focus passes to a paging
        /// control, and GotFocus sets it true again.
        /// </summary>
        public bool selectedItem = true;
        public ArrayList allComments;
        /// <summary>
        /// Up and Down keep this between 0 and Count - 1. It is not reset here when allComments is
        /// replaced.
        /// </summary>
        public int selectedIndex;
        /// <summary>
        /// Set in OnPaint from the font height. GetUserPhotoPath reads it, so the cache file name
        /// depends on the painted size.
        /// </summary>
        private int ImageHeight;
        private string gridType;
        /// <summary>
        /// "MyFeeds" or "RecentComment" chooses which paging control Down moves to from the last
        /// row. With any other value, Down on the last row does nothing.
        /// </summary>
        private string parentStr;
        /// <summary>
        /// Stores the caller's ArrayList reference itself, so later changes to that list appear on
        /// the next repaint.
        /// </summary>
        public commentGridList(ArrayList comms, string Type, string parentType) : base()
        {
            gridType = Type;
            parentStr = parentType;
            this.allComments = comms;
            GotFocus += this.commentGridList_GotFocus;
        }
        /// <summary>
        /// Draws the whole list into a bitmap and copies it to the screen once. OnPaintBackground
        /// is left empty so nothing is erased first.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            Bitmap bitmap = new Bitmap(bounds.Width, ClientRectangle.Height);
            Graphics g = Graphics.FromImage(bitmap);
            Font font = new Font(FontFamily.GenericSerif, 7, FontStyle.Regular);
            SolidBrush Brush = new SolidBrush(Color.Black);
            SolidBrush WhBrush = new SolidBrush(Color.White);

            int heigh = (int)g.MeasureString("A", font).Height;

            // Example: if "A" measures 12 px high, ImageHeight = 27, imageWidth = 4*27/3 = 36, and
            // each row's pitch avi = 37.
            this.ImageHeight = (2 * heigh) + 3;

            int imageWidth = (4 * this.ImageHeight) / 3;



            g.FillRectangle(new SolidBrush(Color.White), this.ClientRectangle);

            if ((this.allComments != null) && (this.allComments.Count > 0))
            {
                // Row i starts at y = i * avi and is ImageHeight + 10 pixels tall. There is no
                // scroll offset.
                int avi = this.ImageHeight + 10;
                for (int i = 0; i < this.allComments.Count; i++)
                {
                    if ((i == this.selectedIndex) && (this.selectedItem == true))
                    {
                        //If menu exist & user logged in, show specific menu
                        if (PicoSplash.picoModel.dashBoard.userExist == true)
                        {
                            if (PicoSplash.picoModel.postViewer != null)
                            {
                                // On the post viewer, deleting depends on owning the post, not on
                                // which comment is selected.
                                if (PicoSplash.picoModel.postViewer.MyPost)
                                    PicoSplash.picoModel.postViewer.DeleteComment.Enabled = true;
                                else
                                    PicoSplash.picoModel.postViewer.DeleteComment.Enabled = false;
                            }
                            if (PicoSplash.picoModel.recentComment != null)
                            {
                                // On the recent comments screen, delete is enabled only when the
                                // selected comment's post belongs to the current profile Id.
                                if (((CommentInfo)this.allComments[i]).PostAuthorID == PicoSplash.picoModel.userProfile.Id)
                                    PicoSplash.picoModel.recentComment.DeleteCommentMenu.Enabled = true;
                                else
                                    PicoSplash.picoModel.recentComment.DeleteCommentMenu.Enabled = false;
                            }
                        }

                        g.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), new Rectangle(0, i * avi, Width, this.ImageHeight + 10));
                        // Text starts just right of the photo box at x = 10 + imageWidth and is
                        // cut to Width - 20 - imageWidth. The first line holds author and content,
                        // and the line below holds the relative creation time.
                        g.DrawString(this.getOneLineStr(((CommentInfo)this.allComments[i]).authorUserName + " Says: " + ((CommentInfo)this.allComments[i]).content, font, Width - 20 - imageWidth), font, WhBrush, 10 + imageWidth, 5 + (i * avi));
                        g.DrawString(this.getOneLineStr(PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)this.allComments[i]).creationTime), font, Width - 20 - imageWidth), font, WhBrush, 10 + imageWidth, 8 + heigh + (i * avi));

                    }
                    else
                    {
                        g.DrawRectangle(new Pen(SystemColors.ActiveCaption), new Rectangle(0, i * avi, Width, this.ImageHeight + 10));
                        g.DrawString(this.getOneLineStr(((CommentInfo)this.allComments[i]).authorUserName + " Says: " + ((CommentInfo)this.allComments[i]).content, font, Width - 20 - imageWidth), font, Brush, 10 + imageWidth, 5 + (i * avi));
                        g.DrawString(this.getOneLineStr(PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)this.allComments[i]).creationTime), font, Width - 20 - imageWidth), font, Brush, 10 + imageWidth, 8 + heigh + (i * avi));
                    }
                    Bitmap userPhoto;

                    Bitmap bmRecentBlog;
                    try
                    {
                        // An ArgumentException from a user name that is not a plain file name is
                        // caught below and gives the default photo.
                        string photoPath = this.GetUserPhotoPath(((CommentInfo)this.allComments[i]).authorUserName, imageWidth);
                        // The photo is downloaded only when the flag is 1 and no cached file
                        // exists at this size. In every case the path is then read, and any
                        // exception falls back to the default photo.
                        if (((CommentInfo)this.allComments[i]).profilePhotoExists == 1)
                        {
                            if (System.IO.File.Exists(photoPath) == false)
                            {
                                // The URL asks for the same width and height that the cache file
                                // name encodes, so each size gets its own cached file.
                                HttpWebRequest w = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto/" + ((CommentInfo)this.allComments[i]).authorId + "?width=" + imageWidth + "&height=" + this.ImageHeight);
                                HttpWebResponse r = (HttpWebResponse)w.GetResponse();
                                // The response is copied in 256-byte chunks until Read returns 0.
                                byte[] buffer = new byte[256];
                                System.IO.FileStream fh = null;
                                bool done = false;
                                try
                                {
                                    fh = new System.IO.FileStream(photoPath, System.IO.FileMode.Create);
                                    int rc = r.GetResponseStream().Read(buffer, 0, 256);
                                    
                                    while (rc > 0)
                                    {
                                        fh.Write(buffer, 0, rc);
                                        rc = r.GetResponseStream().Read(buffer, 0, 256);
                                    }
                                    // Set only after a complete copy. Otherwise the finally block
                                    // deletes the partial file, so a broken image is not reused as
                                    // the cache on later paints.
                                    done = true;
                                }
                                finally
                                {
                                    // Runs on success and failure alike. An exception still
                                    // reaches the outer catch after cleanup.
                                    w.Abort();
                                    r.Close();
                                    if (fh != null)
                                        fh.Close();
                                    if (!done)
                                        System.IO.File.Delete(photoPath);
                                }
                            }
                        }
                        bmRecentBlog = PicoModel.ReadBitmap(photoPath);
                        userPhoto = bmRecentBlog;
                    }
                    catch (Exception)
                    {
                        // Any failure in locating, downloading or reading the photo shows the
                        // "UserPhoto" resource image.
                        userPhoto = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
                    }

                    Size siz = new Size();

                    // siz receives the size the photo is scaled to, computed from the photo's size
                    // and the imageWidth × ImageHeight box.
                    PicoSplash.picoModel.CalculateWithAspectRatio(new Size(userPhoto.Width, userPhoto.Height), new Size(imageWidth, this.ImageHeight), out siz);
                    Image img = PicoModel.GetmostRecentImage(userPhoto, siz.Width, siz.Height);


                    int width_ = 0;
                    int height_ = 0;
                    // Centring offsets come from the unscaled photo size. Example: a 20 px wide
                    // photo in a 36 px box gives width_ = 8, so it is drawn at x = 13. Photos at
                    // least as large as the box get offset 0.
                    if (userPhoto.Width < imageWidth)
                    {
                        width_ = imageWidth - userPhoto.Width;
                        width_ = width_ / 2;
                    }

                    if (userPhoto.Height < this.ImageHeight)
                    {
                        height_ = this.ImageHeight - userPhoto.Height;
                        height_ = height_ / 2;
                    }


                    g.DrawImage(img, 5 + width_, 5 + height_ + (i * avi));
                    // A new bitmap is loaded for every row on every paint, so both images are
                    // released straight away.
                    img.Dispose();
                    userPhoto.Dispose();
                }
            }
            else
            {
                // A null or empty list shows only "(Empty)", roughly centred.
                g.DrawString("(Empty)", font, Brush, (Width / 2) - 15, (Height / 2) - 5);
            }
            e.Graphics.DrawImage(bitmap, 0, 0);
            bitmap.Dispose();
            g.Dispose();

        }

        /// <summary>
        /// Example: user "bob" at width 36 and ImageHeight 27 gives file name "bob3627". A name
        /// holding a path separator changes under GetFileName, so it is rejected instead of
        /// pointing outside the Users folder.
        /// </summary>
        private string GetUserPhotoPath(string userName, int imageWidth)
        {
            string fileName = userName + imageWidth.ToString() + this.ImageHeight.ToString();
            if (System.IO.Path.GetFileName(fileName) != fileName)
            {
                throw new ArgumentException("userName");
            }
            return PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + fileName;
        }

        /// <summary>
        /// Restores the highlight that Down cleared when it handed focus to paging.
        /// </summary>
        private void commentGridList_GotFocus(object sender, EventArgs e)
        {
            this.selectedItem = true;
            this.Invalidate();
        }
        /// <summary>
        /// Grows a prefix one character at a time. It returns at the first newline, with the
        /// newline included. If the measured width reaches wid, it drops the last three characters
        /// and appends "...". A string that never hits either case, including an empty one, comes
        /// back unchanged. The Graphics object is disposed on every return path.
        /// </summary>
        public string getOneLineStr(string sourceString, Font font, int wid)
        {
            Graphics formGraphics = this.CreateGraphics();
            if (sourceString != "")
            {
                for (int i = 1; i < sourceString.Length; i++)
                {
                    string output = sourceString.Substring(0, i);
                    if (output.EndsWith("\n"))
                    {
                        formGraphics.Dispose();
                        return output;
                    }
                    if (formGraphics.MeasureString(output, font).Width >= wid)
                    {
                        output = output.Substring(0, output.Length - 3);
                        output += "...";
                        formGraphics.Dispose();
                        return output;
                    }
                }
            }
            formGraphics.Dispose();
            return sourceString;
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
        /// <summary>
        /// The selected row's fields are passed on unchanged. The only difference is the title:
        /// postTitel for "Comment" grids and the fixed text "Private Message" otherwise. The wait
        /// cursor shows during the call.
        /// </summary>
        public void openSelectedItem()
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (this.gridType == "Comment")
            {
                PicoSplash.picoModel.InitiateViewComment(((CommentInfo)this.allComments[this.selectedIndex]).commentId, ((CommentInfo)this.allComments[this.selectedIndex]).authorUserName, PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)this.allComments[this.selectedIndex]).creationTime), ((CommentInfo)this.allComments[this.selectedIndex]).postTitel, ((CommentInfo)this.allComments[this.selectedIndex]).content, ((CommentInfo)this.allComments[this.selectedIndex]).profilePhotoExists, ((CommentInfo)this.allComments[this.selectedIndex]).authorId, ((CommentInfo)this.allComments[this.selectedIndex]).postId, this.gridType, ((CommentInfo)this.allComments[this.selectedIndex]).PostThumbnailPath, ((CommentInfo)this.allComments[this.selectedIndex]).ContentType,((CommentInfo)this.allComments[this.selectedIndex]).PostAuthorID);
            }
            else
            {
                PicoSplash.picoModel.InitiateViewComment(((CommentInfo)this.allComments[this.selectedIndex]).commentId, ((CommentInfo)this.allComments[this.selectedIndex]).authorUserName, PicoSplash.picoModel.GetStringToDateDiff(((CommentInfo)this.allComments[this.selectedIndex]).creationTime), "Private Message", ((CommentInfo)this.allComments[this.selectedIndex]).content, ((CommentInfo)this.allComments[this.selectedIndex]).profilePhotoExists, ((CommentInfo)this.allComments[this.selectedIndex]).authorId, ((CommentInfo)this.allComments[this.selectedIndex]).postId, this.gridType, ((CommentInfo)this.allComments[this.selectedIndex]).PostThumbnailPath, ((CommentInfo)this.allComments[this.selectedIndex]).ContentType,((CommentInfo)this.allComments[this.selectedIndex]).PostAuthorID);
            }
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    // Down moves within the list. On the last row it hands focus to the parent's
                    // paging control, but only when there is more than one page.
                    if (this.selectedIndex < this.allComments.Count - 1)
                    {
                        this.selectedIndex++;
                    }
                    //if the last object is selected jum to comment paging
                    else
                    {
                        if (parentStr == "MyFeeds")
                        {
                            if (PicoSplash.picoModel.myfeeds.totalPagesComments > 1)
                            {
                                PicoSplash.picoModel.myfeeds.selectedControlIndex = 1;
                                PicoSplash.picoModel.myfeeds.commentPagging.Focus();
                                PicoSplash.picoModel.myfeeds.commentPagging.Invalidate();
                                // Clears the highlight while the paging control has focus.
                                this.selectedItem = false;
                            }
                        }
                        else if ((parentStr == "RecentComment") && (PicoSplash.picoModel.recentComment.totalPages > 1))
                        {
                            PicoSplash.picoModel.recentComment.selectedControlIndex = 1;
                            PicoSplash.picoModel.recentComment.panel3.Focus();
                            PicoSplash.picoModel.recentComment.panel3.Invalidate();
                            this.selectedItem = false;
                        }
                    }

                    break;

                case Keys.Up:
                    if (this.selectedIndex > 0)
                    {
                        this.selectedIndex--;
                    }

                    break;
                case Keys.Enter:
                    // With an empty list, 0 < 0 is false, so Enter opens nothing.
                    if (this.selectedIndex < this.allComments.Count)
                    {
                        this.openSelectedItem();
                    }
                    break;

                case Keys.Right:

                    break;
            }
            // Every key, including ignored ones, repaints, which also refreshes the delete menu
            // states.
            this.Invalidate();
        }

        /// <summary>
        /// Lets other controls forward a key to this list, then moves focus onto it.
        /// </summary>
        public void goKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
            this.Focus();
        }

    }

}

namespace PicoBlogger
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;


    /// <summary>
    /// Asks for the password of one blog account, found by targetBlogId, and shows its name
    /// read-only.
    /// </summary>
    public class AddBlogPassword : PicoForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        public int targetBlogId;
        public string targetBlogName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancel";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 20);
            this.label1.Text = "Blog Account Name";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(25, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 22);
            this.textBox1.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(83, 141);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new System.Drawing.Size(100, 22);
            this.textBox2.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(58, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Password";
            // 
            // AddBlogPassword
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 173);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "AddBlogPassword";
            this.Text = "AddBlogPassword";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// UpdateUI must run after InitializeComponent, because it sets text on the controls that
        /// InitializeComponent creates. The controls are then stacked in rows one seventh of the
        /// form height tall. Example: at Height 210 the rows are 30 px, placing label1 at y 5,
        /// textBox1 at 35, label2 at 75 and textBox2 at 105.
        /// </summary>
        public AddBlogPassword(int id, string name)
        {
            this.targetBlogId = id;
            this.targetBlogName = name;
            InitializeComponent();
            UpdateUI();
            this.label1.Location = new Point(8, 5);
            this.label1.Size = new Size(this.Width - 16, this.Height / 7);


            this.textBox1.Location = new Point(8, this.Height / 7 + 5);
            this.textBox1.Size = new Size(this.Width - 16, this.Height / 7);
            this.textBox1.Text = this.targetBlogName;
            this.textBox1.Enabled = false;

            this.label2.Location = new Point(8, (2 * this.Height / 7) + 15);
            this.label2.Size = new Size(this.Width - 16, this.Height / 7);

            this.textBox2.Location = new Point(8, (3 * this.Height / 7) + 15);
            this.textBox2.Size = new Size(this.Width - 16, this.Height / 7);
            this.textBox2.Focus();
        }
        /// <summary>
        /// Replaces the designer's fixed texts with localized strings from the resource manager.
        /// </summary>
        private void UpdateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddBlogPasswordTitle");
            this.label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddBlogPasswordLabel1");
            this.label2.Text = PicoSplash.picoModel.picoResourceManager.GetString("PasswordLabel");
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
            this.menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");


        }

        /// <summary>
        /// An empty password shows a message and leaves the dialog open. Otherwise the password is
        /// stored and all accounts are saved.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            if (!this.textBox2.Text.Equals(""))
            {
                for (int i = 0; i < PicoSplash.picoModel.BlogAccountsArray.Count; i++)
                {
                    // Matches by blog id, as the name shown can be cut. Only the first match is
                    // updated. If no account matches, the accounts are still saved and the dialog
                    // still hides.
                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i]).BlogID == this.targetBlogId)
                    {
                        BlogInfo bi = (BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i];
                        bi.Password = this.textBox2.Text;
                        // Writes the entry back at the same index, which keeps the list order.
                        // This matters if BlogInfo is a value type, since bi would then be a copy.
                        PicoSplash.picoModel.BlogAccountsArray.RemoveAt(i);
                        PicoSplash.picoModel.BlogAccountsArray.Insert(i, bi);
                        break;
                    }
                }
                // Saves the whole BlogAccountsArray, not just the changed entry.
                PicoSplash.picoModel.picoDb.SaveBlogAccounts();
                // Hides rather than closes, so the form object stays alive for its owner.
                this.Hide();
            }
            else
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EnterPasswordMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
            }
        }

        /// <summary>
        /// Cancel shows the new-post form again and closes this dialog, whereas OK only hides it.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.newPost.Show();
            this.Close();
        }
    }
}
