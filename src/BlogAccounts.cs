/*
 * Shows the stored blog accounts as a hand-drawn, scrollable list and lets the user act on one
 * row: view it, delete it, make it the default, see its fans, or hand it to a post being written.
 * The rows live in PicoSplash.picoModel.BlogAccountsArray, which other screens share. Activated
 * rereads that array from picoDb each time the form comes forward, and panel1_Paint redraws every
 * row from it. selectedIndex is the one cursor that key presses move and every menu action reads,
 * while the scroll bar shifts panel1 up by whole rows. A delete goes to the web service first and
 * only then changes the shared array, default index and saved files.
 */
namespace PicoBlogger
{
    using MTAThread = System.MTAThreadAttribute;
    using System;
    using Microsoft.WindowsMobile.Forms;
    using System.Text;
    using System.Windows.Forms;


    public class BlogAccounts : PicoForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuItem Back;
        private System.Windows.Forms.MenuItem Options;
        private System.Windows.Forms.MenuItem Options_New;
        private System.Windows.Forms.MenuItem Options_Delete;
        private System.Windows.Forms.MenuItem Options_SetasDefault;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        /// <summary>
        /// Row height in pixels, set once in the constructor. Row i starts at y = i * itemHeight,
        /// and one scroll step moves one row.
        /// </summary>
        private int itemHeight;
        /// <summary>
        /// Highlighted row in BlogAccountsArray, counted from 0; each menu action and Return reads
        /// it.
        /// </summary>
        public int selectedIndex;
        /// <summary>
        /// Mode given by the opener; it picks the Back label and what Back and Return do.
        /// </summary>
        private blogAccountParent justView;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Screen DPI divided by 100, used to scale the 10-unit scroll bar width.
        /// </summary>
        private float yRes, xRes;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.Back = new System.Windows.Forms.MenuItem();
            this.Options = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.Options_New = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.Options_SetasDefault = new System.Windows.Forms.MenuItem();
            this.Options_Delete = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Back);
            this.mainMenu1.MenuItems.Add(this.Options);
            // 
            // Back
            // 
            this.Back.Text = "Back";
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // Options
            // 
            this.Options.MenuItems.Add(this.menuItem1);
            this.Options.MenuItems.Add(this.Options_New);
            this.Options.MenuItems.Add(this.Options_SetasDefault);
            this.Options.MenuItems.Add(this.Options_Delete);
            this.Options.MenuItems.Add(this.menuItem2);
            this.Options.Text = "Options";
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "View";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // Options_New
            // 
            this.Options_New.MenuItems.Add(this.menuItem3);
            this.Options_New.MenuItems.Add(this.menuItem4);
            this.Options_New.Text = "Add ";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Create New";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Add Link";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // Options_SetasDefault
            // 
            this.Options_SetasDefault.Text = "Set as default";
            this.Options_SetasDefault.Click += new System.EventHandler(this.Options_SetasDefault_Click);
            // 
            // Options_Delete
            // 
            this.Options_Delete.Text = "Delete";
            this.Options_Delete.Click += new System.EventHandler(this.Options_Delete_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "My Fans";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(3, 103);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(217, 165);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(223, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 268);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(61, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "No Blogs";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BlogAccounts
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vScrollBar1);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "BlogAccounts";
            this.Text = "PicoBlogger-Blog Accounts";
            this.Activated += new System.EventHandler(this.BlogAccounts_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BlogAccounts_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private picobloggerWebService.PicoWebservice30 pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();
        /// <summary>
        /// Fonts for a row's name line and provider line; itemHeight is measured from both, so
        /// changing either changes the row height.
        /// </summary>
        System.Drawing.Font titleFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 7.0f, System.Drawing.FontStyle.Bold);
        System.Drawing.Font textFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 6.0f, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// The scroll bar setup here is repeated in BlogAccounts_Activated, so a change to one
        /// belongs in both.
        /// </summary>
        public BlogAccounts(blogAccountParent view)
        {
            justView = view;

            InitializeComponent();

            // updateUI also sets Back from the BackMenue resource, so it has to run before the
            // check below or the OK label for NewPost would be overwritten.
            updateUI();

            if (justView == blogAccountParent.NewPost)
            {
                Back.Text = "OK";
            }
            else
            {
                Back.Text = "Back";
            }

            System.Drawing.Graphics tGraphics = CreateGraphics();
            // A row is 30 px of spacing plus one line of each font, measured on "Ag" so rising and
            // falling letters count. panel1_Paint uses the 30 as 10 px above the name, 10 px
            // between the lines and 10 px below; line heights of 14 and 12 give 56.
            itemHeight = 30 + (int)(tGraphics.MeasureString("Ag", titleFont).Height) + (int)(tGraphics.MeasureString("Ag", textFont).Height);
            // Adds the quotient of Height / itemHeight divided by the remainder. If Height is an
            // exact multiple of itemHeight nothing is added. For example, with Height 268 and
            // itemHeight 50 it adds 5 / 18 = 0.
            if (this.Height % itemHeight != 0)
                itemHeight = itemHeight + (this.Height / itemHeight) / (this.Height % itemHeight);
            yRes = tGraphics.DpiY / 100f;
            xRes = tGraphics.DpiX / 100f;
            tGraphics.Dispose();


            // From here on Height is the visible list height below the form's top. The itemHeight
            // step above still used the height from before this resize.
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;

            
            if ((itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count) > this.Height)
            {
                vScrollBar1.Visible = true;
                // The bar is 10 DPI-scaled units wide on the right edge, e.g. 19 px at 192 DPI,
                // and the panel is narrowed by the same amount so no row is drawn under it.
                vScrollBar1.Location = new System.Drawing.Point(this.Width - (int)(10f * xRes), 0);
                vScrollBar1.Size = new System.Drawing.Size((int)(10f * xRes), this.Height);

                // Maximum is the whole rows of overflow plus one. With itemHeight 50, 7 rows (350
                // px) and Height 268: (350 - 268) / 50 + 1 = 2, so with LargeChange 1 Value runs 0
                // to 2, and vScrollBar1_ValueChanged clamps the last step to the panel's bottom.
                vScrollBar1.Maximum = ((itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count - this.Height) / itemHeight) + 1;
                vScrollBar1.LargeChange = 1;
                panel1.Size = new System.Drawing.Size(this.Width - (int)(10f * xRes), (itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count));
            }
            else
            {
                vScrollBar1.Visible = false;
                panel1.Size = new System.Drawing.Size(this.Width, (itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count));
            }
            panel1.Location = new System.Drawing.Point(0, 0);
            label1.Location = new System.Drawing.Point((this.Width / 2) - (label1.Width / 2), this.Height / 2);
        }

        /// <summary>
        /// Only a result of 0 changes local state. Any other result without an exception leaves the
        /// list as it was and shows no message.
        /// </summary>
        private void Options_Delete_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.DialogResult r = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("BlogAccountMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);



            if (r.Equals(System.Windows.Forms.DialogResult.Yes))
            {
                int mRes = 0;
                // The form is disabled during the blocking call so nothing moves selectedIndex
                // meanwhile. The restore lines after the try/catch run on both the success path
                // and the exception path.
                Cursor.Current = Cursors.WaitCursor;
                Enabled = false;
                try
                {
                    // A call that throws shows its message and counts as not deleted, so the blog
                    // stays in the list.
                    mRes = pico.DeleteBlog(PicoSplash.picoModel.userToken, ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogID);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    mRes = 1;
                }
                Enabled = true;
                Cursor.Current = Cursors.Default;
                if (mRes == 0)
                {
                    // A deleted default becomes -1 (no default). A default after the deleted row
                    // moves up with its blog.
                    if (PicoSplash.picoModel.DefaultBlogAccountIndex == selectedIndex)
                    {
                        PicoSplash.picoModel.DefaultBlogAccountIndex = -1;
                    }
                    else if (PicoSplash.picoModel.DefaultBlogAccountIndex > selectedIndex)
                    {
                        PicoSplash.picoModel.DefaultBlogAccountIndex--;
                    }

                    // The default is a position in this array, so it is adjusted before the row
                    // goes. With default 3 and row 1 deleted it becomes 2 and still names the same
                    // blog.
                    PicoSplash.picoModel.BlogAccountsArray.RemoveAt(selectedIndex);
                    PicoSplash.picoModel.picoDb.SaveBlogAccounts();
                    PicoSplash.picoModel.picoDb.saveSettings();

                    if (PicoSplash.picoModel.BlogAccountsArray.Count == 0)
                    {
                        // The empty state disables My Fans, View, Delete and Set as default, which
                        // all need a blog. It must match the same block in BlogAccounts_Activated.
                        this.menuItem2.Enabled = false;
                        label1.Visible = true;
                        panel1.Visible = false;
                        vScrollBar1.Visible = false;
                        this.menuItem1.Enabled = false;
                        Options_Delete.Enabled = false;
                        Options_SetasDefault.Enabled = false;
                    }
                    // If the deleted row was the last one, panel1_Paint pulls selectedIndex back;
                    // with 3 rows and row 2 deleted it becomes 1.
                    panel1.Invalidate();
                }
            }
        }

        private void Back_Click(object sender, System.EventArgs e)
        {
            if (justView == blogAccountParent.NewPost)
            {
                // In WritePost mode, Back also sends the current row to the post being written.
                // With no accounts there is no row, and the form just closes.
                if (PicoSplash.picoModel.newPost != null && PicoSplash.picoModel.BlogAccountsArray.Count > 0)
                {
                    PicoSplash.picoModel.newPost.postToControl.reset((((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex])).BlogName, selectedIndex);
                }
            }
            Close();
        }


        /// <summary>
        /// Scans picoModel.BlogServiceProviders in order for a matching Id, and the first match
        /// wins. No match returns an empty string, which leaves that row's second line blank.
        /// </summary>
        public string getBlogServiceProviderName(int id)
        {
            for (int i = 0; i < PicoSplash.picoModel.BlogServiceProviders.Count; i++)
            {
                if (((picobloggerWebService.BlogServiceProvider)(PicoSplash.picoModel.BlogServiceProviders)[i]).Id == id)
                {
                    return (((picobloggerWebService.BlogServiceProvider)(PicoSplash.picoModel.BlogServiceProviders)[i])).Name;
                }
            }
            return "";
        }

        /// <summary>
        /// Saves only settings, because the account list itself is unchanged.
        /// </summary>
        private void Options_SetasDefault_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.DefaultBlogAccountIndex = selectedIndex;
            PicoSplash.picoModel.picoDb.saveSettings();
            panel1.Invalidate();
        }

        private void updateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogAccountForm");
            this.Options.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            this.Options_Delete.Text = PicoSplash.picoModel.picoResourceManager.GetString("DeleteMenue");
            this.Options_New.Text = PicoSplash.picoModel.picoResourceManager.GetString("NewMenue");
            this.Options_SetasDefault.Text = PicoSplash.picoModel.picoResourceManager.GetString("SetAsDefMenue");
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("ViewMenue");
            this.menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyFansMenue");
            this.menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("CreateNewMenue");
            this.menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddLinkMenue");
            this.Back.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
        }

        /// <summary>
        /// Points picoModel.targetBlog at the selected blog, filling only its name and ID, sets the
        /// viewer to the current year and month, and opens it. Return in ViewBlogs mode runs the
        /// same steps, so the two should stay alike.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            PicoSplash.picoModel.blogViewrYear = System.DateTime.Now.Year; PicoSplash.picoModel.blogViewrMonth = System.DateTime.Now.Month;
            PicoSplash.picoModel.targetBlog = new UserBlogInfo();
            PicoSplash.picoModel.targetBlog.blogUserName = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogName;
            PicoSplash.picoModel.targetBlog.blogId = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogID;
            PicoSplash.picoModel.InitiateBlogViewer();
            Enabled = true;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// KeyPreview is set, so the form gets these keys before its controls. Up and Down move
        /// selectedIndex one row within 0 to Count - 1 and move the scroll bar with it.
        /// </summary>
        private void BlogAccounts_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {

                if (selectedIndex > 0)
                {
                    selectedIndex -= 1;
                    if (vScrollBar1.Visible == true)
                    {
                        // Keeps the scroll position on the selected row. Setting Value runs
                        // vScrollBar1_ValueChanged, which moves the panel. Rows past Maximum all
                        // fit at the last position, since the scroll bar rejects higher values.
                        vScrollBar1.Value = Math.Min(selectedIndex, vScrollBar1.Maximum);
                    }
                }
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {

                if (selectedIndex < PicoSplash.picoModel.BlogAccountsArray.Count - 1)
                {
                    // With no blogs the bound Count - 1 is -1, so Down does nothing.
                    selectedIndex += 1;
                    if (vScrollBar1.Visible == true)
                    {
                        vScrollBar1.Value = Math.Min(selectedIndex, vScrollBar1.Maximum);
                    }
                }
            }
            // Return acts on the row according to justView: ViewBlogs opens it, WritePost passes
            // it back and closes, and anything else shows its fans. With no blogs there is no row.
            if (e.KeyCode == System.Windows.Forms.Keys.Return && PicoSplash.picoModel.BlogAccountsArray.Count > 0)
            {
                if (justView == blogAccountParent.ViewBlogs)
                {
                    Enabled = false;
                    Cursor.Current = Cursors.WaitCursor;
                    PicoSplash.picoModel.blogViewrYear = System.DateTime.Now.Year; PicoSplash.picoModel.blogViewrMonth = System.DateTime.Now.Month;
                    PicoSplash.picoModel.targetBlog = new UserBlogInfo();
                    PicoSplash.picoModel.targetBlog.blogUserName = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogName;
                    PicoSplash.picoModel.targetBlog.blogId = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogID;
                    PicoSplash.picoModel.InitiateBlogViewer();
                    Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
                else if (justView == blogAccountParent.NewPost)
                {
                    PicoSplash.picoModel.newPost.postToControl.reset((((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex])).BlogName, selectedIndex);
                    Close();
                }
                else
                {
                    // Any other mode opens the fans list of the selected blog under a fixed title.
                    PicoSplash.picoModel.InitiateMyFans(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogID, "My Fans");
                }
            }
            panel1.Invalidate();
        }

        /// <summary>
        /// Moves the panel up by Value whole rows, but never past the point where its bottom meets
        /// the form's bottom. With Height 268 and a 350 px panel the limit is -82: Value 1 gives
        /// Top -50, and Value 2 would give -100, so it is clamped to -82.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            if (-vScrollBar1.Value * itemHeight >= this.Height - panel1.Height)
            {
                panel1.Top = -vScrollBar1.Value * itemHeight;
            }
            else
            {
                panel1.Top = this.Height - panel1.Height;
            }
            panel1.Invalidate();
        }

        /// <summary>
        /// Draws the list into an off-screen bitmap and copies it to the panel in one step. The
        /// highlight band is filled before the text so the text lies on top of it.
        /// </summary>
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Resizes to the current row count on each paint. This keeps the panel in step after a
            // delete, and leaves the scroll bar its width while it is shown.
            panel1.Size = new System.Drawing.Size(vScrollBar1.Visible ? this.Width - (int)(10f * xRes) : this.Width, (itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count));
            // Mono paints a panel of no rows too, and a Bitmap of height 0 throws there.
            if (panel1.Height == 0)
            {
                return;
            }
            System.Drawing.Bitmap tBitmap;
            System.Drawing.Graphics tGraphics;
            tBitmap = new System.Drawing.Bitmap(panel1.ClientRectangle.Width, panel1.ClientRectangle.Height);
            tGraphics = System.Drawing.Graphics.FromImage((System.Drawing.Image)tBitmap);
            tGraphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), panel1.ClientRectangle);
            int i;
           
            // Keeps the highlight on a real row after the list shrinks. An empty list has already
            // returned above with height 0, so selectedIndex does not become -1 here.
            if (selectedIndex >= PicoSplash.picoModel.BlogAccountsArray.Count)
            {
                selectedIndex = PicoSplash.picoModel.BlogAccountsArray.Count - 1;
            }
            tGraphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.SystemColors.ActiveCaption), new System.Drawing.Rectangle(0, selectedIndex * itemHeight, panel1.Width, itemHeight));
            for (i = 0; i < PicoSplash.picoModel.BlogAccountsArray.Count; i++)
            {
                tGraphics.DrawString(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i]).BlogName, titleFont, new System.Drawing.SolidBrush(System.Drawing.Color.Black), 10, 10 + i * itemHeight);
                // The provider line sits 10 px below the name line. With itemHeight 56 and a title
                // height of 14, row 2 puts its name at y 122 and its provider at 20 + 14 + 112 =
                // 146.
                tGraphics.DrawString(getBlogServiceProviderName(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i]).BlogServiceProviderID), textFont, new System.Drawing.SolidBrush(System.Drawing.Color.Black), 10, 20 + (int)tGraphics.MeasureString("Ag", titleFont).Height + i * itemHeight);
            }

            e.Graphics.DrawImage(tBitmap, 0, 0);
            tBitmap.Dispose();
            tGraphics.Dispose();
        }

        /// <summary>
        /// Works only while the list has rows; this item is disabled in the empty state.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFans(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[selectedIndex]).BlogID, "My Fans");
        }

        /// <summary>
        /// Rows added on the screens opened here reach this list only when Activated rereads the
        /// accounts from picoDb.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateCreatNewBlog();
        }

        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateAddBlogAccountLink();
        }

        /// <summary>
        /// Runs on the first showing and on each return to this form, and rereads the accounts from
        /// picoDb. It then switches between the empty label and the list, turning the row actions
        /// off or on to match.
        /// </summary>
        private void BlogAccounts_Activated(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.picoDb.ReadBlogAccounts();

            if (PicoSplash.picoModel.BlogAccountsArray.Count == 0)
            {
                this.menuItem2.Enabled = false;
                label1.Visible = true;
                panel1.Visible = false;
                vScrollBar1.Visible = false;
                this.menuItem1.Enabled = false;
                Options_Delete.Enabled = false;
                Options_SetasDefault.Enabled = false;
                label1.Location = new System.Drawing.Point((this.Width / 2) - (label1.Width / 2), this.Height / 2);

            }
            else
            {
                label1.Visible = false;
                this.menuItem2.Enabled = true;
                panel1.Visible = true;
                // Blogs added on other screens can make the list outgrow the form, or bring it back
                // after it was empty, so the scroll bar is set up again as in the constructor.
                if ((itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count) > this.Height)
                {
                    vScrollBar1.Visible = true;
                    vScrollBar1.Location = new System.Drawing.Point(this.Width - (int)(10f * xRes), 0);
                    vScrollBar1.Size = new System.Drawing.Size((int)(10f * xRes), this.Height);
                    vScrollBar1.Maximum = ((itemHeight * PicoSplash.picoModel.BlogAccountsArray.Count - this.Height) / itemHeight) + 1;
                    vScrollBar1.LargeChange = 1;
                }
                panel1.Invalidate();

                this.menuItem1.Enabled = true;
                Options_Delete.Enabled = true;
                Options_SetasDefault.Enabled = true;
            }
        }

    }
}
