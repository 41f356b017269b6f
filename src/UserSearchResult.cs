using System;
using System.Drawing;
using System.Windows.Forms;
using PicoBlogger.picobloggerWebService;
using Timer = System.Windows.Forms.Timer;

namespace PicoBlogger
{
    /// <summary>
    /// Search results form for users: shows one page of found users as a photo grid (gridList) and
    /// a paging bar (panel3). Enter on a user opens the user's profile; the pages are fetched
    /// through the search form's UserPage.
    /// </summary>
    public class UserSearchResult : PicoForm
    {
        #region Variables
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private Panel panel1;
        private Label label1;

        public UserGridList gridList;
        int maxRows;
        int maxCoulmn;

        public Timer timerLoadUsers;
        PicoSearch parentForm;
        public User[] drawUsers;

        SolidBrush bActiveShow = new SolidBrush(SystemColors.ActiveCaption);
        Pen p = new Pen(Color.LightGray);
        public customPanel panel3;
        public int selectedControlIndex;
        public int totalPages;
        int totalNumber;
        int pageSize;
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
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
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
            // UserSearchResult
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "UserSearchResult";
            this.Text = "UserSearchResult";
            this.Activated += new System.EventHandler(this.UserSearchResult_Activated);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="users">first page of found users</param>
        /// <param name="total">number of all found users</param>
        /// <param name="parent">the search form, which fetches the other pages</param>
        public UserSearchResult(User[] users, int total, PicoSearch parent)
        {
            parentForm = parent;
            drawUsers = users;
            totalNumber = total;
            timerLoadUsers = new Timer();
            // Paging is deferred as in PostSearchResult: each page key press restarts this timer,
            // so quick presses lead to a single fetch when it fires.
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
            Text = Text + " (" + total + ")";

            panel1.Width = Width;
            panel1.Height = Height;

            // Cells 50 units wide after a 20-unit margin, 40 units high after reduceHeight and a
            // 30-unit margin, as the search form counts them.
            maxCoulmn = (Width - ((int)(deviceDpiX * 20))) / ((int)(deviceDpiX * 50));
            maxRows = (Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 30)) / ((int)(deviceDpiY * 40));

            panel3 = new customPanel();
            panel3.Visible = false;
            panel3.Paint += new PaintEventHandler(panel3_Paint);
            panel3.KeyDown += new KeyEventHandler(panel3_KeyDown);
            panel1.Controls.Add(panel3);

            if (totalNumber > 0 && drawUsers != null)
            {
                label1.Visible = false;
                gridList = new UserGridList(maxRows, maxCoulmn, "Search", 0, this);
                gridList.drawUsers = drawUsers;
                gridList.Size = new Size(Width, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 10));
                gridList.Location = new Point(0, 0);
                panel1.Controls.Add(gridList);

                // The page size is the one the search form asked the service for; the first page
                // is full whenever there are more. Ceiling division: 10 users in pages of 4 gives 3.
                pageSize = Math.Max(1, drawUsers.Length);
                totalPages = totalNumber % pageSize > 0 ? totalNumber / pageSize + 1 : totalNumber / pageSize;
                panel3.Size = new Size(Width - (int)(5 * deviceDpiX) * 2, PicoSplash.picoModel.reduceHeight + (int)(6 * deviceDpiY));
                panel3.Location = new Point((int)(5 * deviceDpiX), gridList.Height + (int)(3 * deviceDpiY));
                panel3.Visible = totalPages > 1;
            }
            else
            {
                label1.Visible = true;
                label1.Location = new Point(Width / 2 - label1.Width / 2, Height / 2);
            }
        }

        /// <summary>
        /// update of UI
        /// </summary>
        private void UpdateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("SearchResultsTitle");
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("NoResultLabel");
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
            // A return value of 0 means the page was fetched; on any other value the page index is
            // restored and the grid stays unchanged.
            if (parentForm.UserPage(pageIndex, out drawUsers) == 0 && drawUsers != null)
            {
                gridList.drawUsers = drawUsers;
                gridList.selectedCoulmn = 0;
                gridList.selectedRow = 0;
                gridList.loadImages();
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

        private void UserSearchResult_Activated(object sender, EventArgs e)
        {
            if (gridList != null)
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
