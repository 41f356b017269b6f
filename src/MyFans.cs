using System;
using System.Drawing;
using System.Windows.Forms;
using PicoBlogger.picobloggerWebService;
using Timer = System.Windows.Forms.Timer;

namespace PicoBlogger
{
    /// <summary>
    /// Lists users in a photo grid (gridList) with a paging bar (panel3). parentStr "My Fans" shows
    /// the subscribers of the blog blogId; "My Subscriptions" shows the blogs the user subscribes
    /// to, each as a User whose Id is the blog owner and whose PostCount carries the blog id (the
    /// grid unsubscribes with it). Options sends the selected user a private message, opens the
    /// user's profile or blog, or deletes the selected fan or subscription.
    /// </summary>
    public class MyFans : PicoForm
    {
        #region Variables
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private Panel panel1;
        private Label label1;

        public UserGridList gridList;
        int maxRows;
        int maxCoulmn;
        int blogId;
        string parentStr;

        public Timer timerLoadUsers;

        SolidBrush bActiveShow = new SolidBrush(SystemColors.ActiveCaption);
        Pen p = new Pen(Color.LightGray);
        public customPanel panel3;
        public int selectedControlIndex;
        public int totalNumber;
        public int pageSize;
        public int totalPages;
        int pageIndex = 1;
        int prevPageIndex = 1;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// create the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.menuItem4 = new MenuItem();
            this.menuItem5 = new MenuItem();
            this.menuItem6 = new MenuItem();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.panel1.SuspendLayout();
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
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.MenuItems.Add(this.menuItem6);
            this.menuItem2.Text = "Options";
            // 
            // menuItem3, menuItem4, menuItem5: Send PM, User Profile and View Blog act on the
            // selected user through the grid, which is wired in the constructor
            // 
            this.menuItem3.Text = "Send PM";
            this.menuItem4.Text = "User Profile";
            this.menuItem5.Text = "View Blog";
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Delete";
            this.menuItem6.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(176, 180);
            // 
            // label1
            // 
            this.label1.Location = new Point(70, 39);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 20);
            this.label1.Text = "No Result Found";
            // 
            // MyFans
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "MyFans";
            this.Text = "MyFans";
            this.Activated += new System.EventHandler(this.MyFans_Activated);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// constructor: lays out the grid and loads the first page
        /// </summary>
        /// <param name="blogID">the blog whose fans are shown (unused for "My Subscriptions")</param>
        /// <param name="parentType">"My Fans" or "My Subscriptions"</param>
        public MyFans(int blogID, string parentType)
        {
            blogId = blogID;
            parentStr = parentType;
            timerLoadUsers = new Timer();
            // Paging is deferred: each page key press restarts this timer, so quick presses lead
            // to a single fetch when it fires.
            timerLoadUsers.Interval = 1500;
            timerLoadUsers.Tick += new System.EventHandler(timerLoadUsers_Tick);
            Graphics g = CreateGraphics();
            float deviceDpiX = (g.DpiX) / 100;
            float deviceDpiY = (g.DpiY) / 100;
            g.Dispose();

            InitializeComponent();
            UpdateUI();

            Width = Screen.PrimaryScreen.WorkingArea.Width;
            Height = Screen.PrimaryScreen.WorkingArea.Height - Location.Y;
            panel1.Width = Width;
            panel1.Height = Height;

            panel3 = new customPanel();
            panel3.Visible = false;
            panel3.Paint += new PaintEventHandler(panel3_Paint);
            panel3.KeyDown += new KeyEventHandler(panel3_KeyDown);
            panel1.Controls.Add(panel3);

            // One page fills the grid: the columns and rows are counted as the grid counts them
            // when it paints (cells 50 by 40 units after a 20-unit margin).
            int gridHeight = panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 10);
            maxCoulmn = (Width - (int)(deviceDpiX * 20)) / (int)(deviceDpiX * 50);
            maxRows = (gridHeight - (int)(deviceDpiY * 20)) / (int)(deviceDpiY * 40);
            pageSize = maxCoulmn * maxRows;

            gridList = new UserGridList(maxRows, maxCoulmn, parentStr, blogId, this);
            gridList.Size = new Size(Width, gridHeight);
            gridList.Location = new Point(0, 0);
            panel1.Controls.Add(gridList);
            menuItem3.Click += new System.EventHandler(gridList.sendPM_Click);
            menuItem4.Click += new System.EventHandler(gridList.userProfile_Click);
            menuItem5.Click += new System.EventHandler(gridList.viewBlog_Click);

            panel3.Size = new Size(Width - (int)(5 * deviceDpiX) * 2, PicoSplash.picoModel.reduceHeight + (int)(6 * deviceDpiY));
            panel3.Location = new Point((int)(5 * deviceDpiX), gridList.Height + (int)(3 * deviceDpiY));
            label1.Location = new Point(Width / 2 - label1.Width / 2, Height / 2);

            Cursor.Current = Cursors.WaitCursor;
            User[] users;
            loadPage(pageIndex, out users);
            gridList.drawUsers = users;
            Cursor.Current = Cursors.Default;
            showPage();
        }

        /// <summary>
        /// update of UI
        /// </summary>
        private void UpdateUI()
        {
            if (parentStr == "My Fans")
            {
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyFansMenue");
            }
            else
            {
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("ManageSubscriptionMenue");
            }
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("SendPMMenue");
            menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("UserProfileMenu");
            menuItem5.Text = PicoSplash.picoModel.picoResourceManager.GetString("ViewBlogMenue");
            menuItem6.Text = PicoSplash.picoModel.picoResourceManager.GetString("DeleteMenue");
            label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("NoResultLabel");
        }

        /// <summary>
        /// asks the service for one page of users and sets totalNumber; returns the service's code
        /// (0 = done, 1 when the call threw)
        /// </summary>
        private int loadPage(int page, out User[] users)
        {
            int status = 1;
            users = new User[0];
            PicoWebservice30 pico = new PicoWebservice30();
            try
            {
                if (parentStr == "My Fans")
                {
                    ClientUserMini[] fans;
                    status = pico.WhoIsLookingAtMyBlog(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, blogId, page, pageSize, out fans, out totalNumber);
                    if (status == 0)
                    {
                        users = new User[fans.Length];
                        for (int i = 0; i < fans.Length; i++)
                        {
                            users[i] = new User();
                            users[i].Id = fans[i].Id;
                            users[i].Name = fans[i].Username;
                            users[i].ProfilePhotoExists = fans[i].ProfilePhotoExists;
                        }
                    }
                }
                else
                {
                    // The service returns every subscription at once, so the page is cut here.
                    SubscriptionInfo[] blogs;
                    status = pico.BlogsIAMLookingAt(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, PicoSplash.picoModel.userProfile.Id, out blogs);
                    if (status == 0)
                    {
                        totalNumber = blogs.Length;
                        int first = (page - 1) * pageSize;
                        users = new User[Math.Max(0, Math.Min(pageSize, totalNumber - first))];
                        for (int i = 0; i < users.Length; i++)
                        {
                            users[i] = new User();
                            users[i].Id = blogs[first + i].OwnerId;
                            users[i].Name = blogs[first + i].BlogName;
                            users[i].ProfilePhotoExists = blogs[first + i].ProfilePhotoExists;
                            users[i].PostCount = blogs[first + i].BlogId;
                        }
                    }
                }
            }
            catch (Exception)
            {
                status = 1;
            }
            if (status != 0)
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + status), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            return status;
        }

        /// <summary>
        /// shows the grid and the paging bar for the users now in gridList, or the empty label
        /// </summary>
        private void showPage()
        {
            // Ceiling division: 21 users with a page size of 10 gives 3 pages.
            totalPages = totalNumber % pageSize > 0 ? totalNumber / pageSize + 1 : totalNumber / pageSize;
            bool any = gridList.drawUsers.Length > 0;
            gridList.Visible = any;
            label1.Visible = !any;
            menuItem2.Enabled = any;
            panel3.Visible = totalPages > 1;
            panel3.Invalidate();
        }

        private void panel3_KeyDown(object sender, KeyEventArgs e)
        {
            int page = panel3.PagerKeyDown(e.KeyCode, ref selectedControlIndex, pageIndex, totalPages, gridList);
            if (page != pageIndex)
            {
                timerLoadUsers.Enabled = false;
                prevPageIndex = pageIndex;
                pageIndex = page;
                timerLoadUsers.Enabled = true;
            }
        }

        //fill the grid with the users of the new page after the paging number changed
        private void timerLoadUsers_Tick(object sender, EventArgs e)
        {
            // This is a one-shot timer: it always stops after a single fetch attempt.
            timerLoadUsers.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            User[] users;
            if (loadPage(pageIndex, out users) == 0)
            {
                gridList.drawUsers = users;
                gridList.selectedCoulmn = 0;
                gridList.selectedRow = 0;
                gridList.loadImages();
                showPage();
                gridList.Focus();
                selectedControlIndex = 0;
            }
            else
            {
                pageIndex = prevPageIndex;
            }
            Cursor.Current = Cursors.Default;
            gridList.Invalidate();
            panel3.Invalidate();
        }

        /// <summary>
        /// draw the paging bar "<< Page x of y >>"
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            panel3.PaintPager(e.Graphics, pageIndex, totalPages, ref selectedControlIndex, Width, bActiveShow, p);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Delete: the grid asks, removes the selected fan or subscription on the service and from
        /// its list; the photos are then rebuilt so they stay in step with the shorter list
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            int count = gridList.drawUsers.Length;
            gridList.deleteUser_Click(sender, e);
            if (gridList.drawUsers.Length != count)
            {
                gridList.loadImages();
                if (gridList.drawUsers.Length == 0)
                {
                    gridList.Visible = false;
                    label1.Visible = true;
                    menuItem2.Enabled = false;
                }
            }
        }

        private void MyFans_Activated(object sender, EventArgs e)
        {
            if (gridList != null && gridList.Visible)
            {
                // Each time the form is activated, the selection returns to the grid's first user
                // and the paging bar loses focus.
                gridList.Focus();
                selectedControlIndex = 0;
                panel3.Invalidate();
            }
        }
    }
}
