/*
 * Shows one blog's posts for a chosen month as a paged thumbnail grid, under a header with the
 * owner's photo, title and description and a month selector bar, with a page bar below the grid.
 * The constructor fetches the blog's details from the web service, caches the profile photo on
 * disk, lays out the panels from the screen DPI and starts a worker thread running
 * loadGridListImages. That loader queries posts for the selected month and page, refills gridList
 * and passes every UI change back through Invoke. Key handlers on the month bar (panel2) and the
 * page bar (panel3) change the month or page and enable a timer whose fourth tick starts a new
 * load. selectedControlIndex, shared by the key handlers and the paint handlers, records which
 * arrow or the grid is highlighted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using PicoBlogger.picobloggerWebService;
using System.Net;
using System.Threading;
namespace PicoBlogger
{
	/// <summary>
	/// Most shared state lives outside the form in PicoSplash.picoModel: targetBlog, the selected
	/// month and year (blogViewrMonth, blogViewrYear), the tooltip timer t and its counter
	/// timerCheck, and layout values such as reduceHeight.
	/// </summary>
	public class BlogViewer : PicoForm
	{
        #region Variables Declaration
        /// <summary>
        /// Small serif font used for the month label on panel2 and for the tooltip lines on panel5,
        /// both to draw and to measure them.
        /// </summary>
        System.Drawing.Font textFont = new Font(FontFamily.GenericSerif, 6, FontStyle.Regular );
        /// <summary>
        /// Web service proxy. Each run of loadGridListImages replaces it with a new instance on the
        /// worker thread, and the subscribe handlers use whichever instance is current.
        /// </summary>
        PicoBlogger.picobloggerWebService.PicoWebservice30 pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
        System.Drawing.SolidBrush bActiveControl = new SolidBrush(System.Drawing.SystemColors.Control);
        System.Drawing.SolidBrush bActiveControlD = new SolidBrush(System.Drawing.Color.Blue);
        /// <summary>
        /// Fills the selected page arrow and draws the page text and the unselected arrow glyphs on
        /// panel3.
        /// </summary>
        System.Drawing.SolidBrush bActiveShow = new SolidBrush(System.Drawing.SystemColors.ActiveCaption);
        System.Drawing.SolidBrush b = new SolidBrush(System.Drawing.Color.White);
        /// <summary>
        /// Outlines the unselected page arrows on panel3, drawn twice with a one-pixel inset to
        /// give a two-pixel border.
        /// </summary>
        System.Drawing.Pen p = new Pen(System.Drawing.Color.LightGray);


		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;

		/// <summary>
		/// Tooltip panel for the focused grid image. showLabel sizes, places and shows it;
		/// hideLabel and panel2_GotFocus hide it.
		/// </summary>
		public System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;

		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
 
		private GenericGridList gridList;
		/// <summary>
		/// Tooltip text, one string per drawn line, rebuilt by setTextLines and painted top to
		/// bottom by panel5_Paint.
		/// </summary>
		private System.Collections.ArrayList textLines = new ArrayList();
		/// <summary>
		/// Grid rows and columns computed once in the constructor from panel1's size. maxCoulmn is
		/// also used by panel3_KeyDown to turn the last image index into a row and column.
		/// </summary>
		private int maxRows = 0;
		private int maxCoulmn = 0;
        /// <summary>
        /// Tooltip bounds. showLabel first sets them to the room between the image and the far edge
        /// of the form, then shrinks them to the text size; getTextLines wraps against maxWidth and
        /// panel5_Paint fills exactly this rectangle.
        /// </summary>
        public int maxHeight;
        public int maxWidth;

        /// <summary>
        /// Both timers tick every 500 ms and start a reload on their fourth tick, so a load follows
        /// a month or page change by about two seconds.
        /// </summary>
        private System.Windows.Forms.Timer dateTimer;
        private System.Windows.Forms.Timer pagingTimer;

        /// <summary>
        /// Tick counters for dateTimer and pagingTimer. dateChecker is also reset on each month
        /// change; pagingChecker is reset only when it reaches 4.
        /// </summary>
        int dateChecker = 0;
        int pagingChecker = 0;
        
        
        private System.Windows.Forms.MenuItem sendPM;
        private System.Windows.Forms.MenuItem viewBlog;
        private System.Windows.Forms.MenuItem userProfile;
        private System.Windows.Forms.MenuItem subscribe;
   
	    private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;

        /// <summary>
        /// Screen DPI divided by 100, used to scale every layout offset. At 96 DPI both are 0.96,
        /// so a nominal 30 becomes 28 after the int cast.
        /// </summary>
        float xRes, yRes;

        /// <summary>
        /// Status text for the wait box, written on the worker thread just before the Invoke that
        /// shows or updates the box.
        /// </summary>
        private string stateNow;
        private CustomWaiting waitBox;

        public customPanel panel3;
        public customPanel panel2;
        /// <summary>
        /// Highlighted control, as the paint handlers read it: 0 is the grid, 1 the previous-page
        /// arrow, 2 the next-page arrow, 3 the right month arrow and 4 the left month arrow.
        /// </summary>
        public int selectedControlIndex = 0;
        /// <summary>
        /// Set true in the constructor only when a user is signed in and the target blog is among
        /// that user's blog accounts. It selects which PostSearch arguments are sent and is passed
        /// on to InitiateMostPopular.
        /// </summary>
        private bool Autorized;
        /// <summary>
        /// Profile photo box size in pixels, also part of the cached photo's file name, so each
        /// size gets its own cache file.
        /// </summary>
        private int w;
        private int h;
        #endregion
        #region  initialization
        public BlogViewer()
		{
            // A temporary Graphics is created only to read the DPI and is disposed at once.
            Graphics graph = this.CreateGraphics();
            xRes = graph.DpiX / 100;
            yRes = graph.DpiY / 100;
            graph.Dispose();
            // Photo height is the header height less 4, and width keeps a 4:3 ratio. At yRes 0.96:
            // h = 28 - 4 = 24 and w = 4 * 24 / 3 = 32.
            h = (int)(yRes * 30) - 4;
            w = 4 * h / 3;
            int numOfRecords = 0;
            ClientUserMini[] clientUserMini;
            try
            {
                // Fills targetBlog's user id, title, description and photo flag through out
                // parameters and returns an error code, 0 meaning success. If the call throws, the
                // code stays 0 and the form goes on with whatever targetBlog already held.
                numOfRecords = pico.GetBlogInfobyid(PicoSplash.picoModel.targetBlog.blogId, out PicoSplash.picoModel.targetBlog.blogUserId, out PicoSplash.picoModel.targetBlog.Title, out PicoSplash.picoModel.targetBlog.description, out PicoSplash.picoModel.targetBlog.photoExist, out clientUserMini);
            }
            catch (System.Exception)
            {
            }
            if (numOfRecords != 0)
            {
                // A nonzero code selects a resource string named "Error" plus the code, so code 5
                // shows "Error5". The form then closes and returns before the timers, panels and
                // grid are created.
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + numOfRecords), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                Close();
                return;
            }
            // The loop stops at the first account whose BlogID matches; when no user is signed in,
            // Autorized keeps its default of false.
            if (PicoSplash.picoModel.dashBoard.userExist)
            {
                for (int i = 0; i < PicoSplash.picoModel.BlogAccountsArray.Count; i++)
                {
                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i]).BlogID == PicoSplash.picoModel.targetBlog.blogId)
                    {
                        Autorized = true;
                        break;
                    }
                }
            }
            // An empty or missing title falls back to the owner's user name so the header always
            // has text to draw.
            if ((PicoSplash.picoModel.targetBlog.Title == "") || (PicoSplash.picoModel.targetBlog.Title == null))
            {
                PicoSplash.picoModel.targetBlog.Title = PicoSplash.picoModel.targetBlog.blogUserName;
            }
            if (PicoSplash.picoModel.targetBlog.photoExist)
            {
                try
                {
                    byte[] bytes = new byte[256];
                    // Cache file name is blogUserName followed by w and h, so a 32 by 24 photo
                    // gets the suffix 3224. The photo is downloaded only when no file exists for
                    // this size.
                    if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + PicoSplash.picoModel.targetBlog.blogUserName + w.ToString() + h.ToString()))
                    {
                        // The REST call asks the server for the photo already scaled to w by h.
                        HttpWebRequest photoReq = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto?blogid=" + PicoSplash.picoModel.targetBlog.blogId + "&width=" + w + "&height=" + h);
                        HttpWebResponse photoRes = (HttpWebResponse)photoReq.GetResponse();
                        bytes = new byte[256];
                        FileStream photodestination = null;
                        bool done = false;
                        // The response is copied in 256-byte chunks until Read returns 0. done is
                        // set only after the last chunk is written.
                        try
                        {
                            photodestination = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + PicoSplash.picoModel.targetBlog.blogUserName + w.ToString() + h.ToString(), System.IO.FileMode.Create);
                            int numOfRecords2 = photoRes.GetResponseStream().Read(bytes, 0, 256);
                            while (numOfRecords2 > 0)
                            {

                                photodestination.Write(bytes, 0, numOfRecords2);
                                numOfRecords2 = photoRes.GetResponseStream().Read(bytes, 0, 256);


                            }
                            done = true;
                        }
                        finally
                        {
                            // Closing runs whether or not the copy finished. When it did not, the
                            // partial file is deleted so a truncated photo is not treated as
                            // cached on the next visit.
                            photoReq.Abort();
                            photoRes.Close();
                            if (photodestination != null)
                                photodestination.Close();
                            if (!done)
                                File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + PicoSplash.picoModel.targetBlog.blogUserName + w.ToString() + h.ToString());
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            // Month-change reload timer, enabled by the Return key on panel2 and stopped by its
            // own fourth tick.
            dateTimer = new System.Windows.Forms.Timer();
            dateTimer.Interval = 500;
            dateTimer.Tick += new EventHandler(dateTimer_Tick);
            dateChecker = 0;


            // Page-change reload timer, enabled by the Return key on panel3.
            pagingTimer = new System.Windows.Forms.Timer();
            pagingTimer.Interval = 500;
            pagingTimer.Tick += new EventHandler(pagingTimer_Tick);
            pagingChecker = 0;

            // A new model-wide timer is created and this form's t_Tick attached to it, with its
            // tick count reset. t_Tick uses the count to show and later hide the tooltip.
            PicoSplash.picoModel.t = new System.Windows.Forms.Timer();
            PicoSplash.picoModel.t.Interval = 500;
            PicoSplash.picoModel.t.Tick += new EventHandler(t_Tick);
            PicoSplash.picoModel.timerCheck = 0;
            // InitializeComponent must run before UpdateUI, which sets the text of menu items that
            // InitializeComponent creates.
            InitializeComponent();
            UpdateUI();
            // The page bar starts hidden; refreshGridlist shows it only when there is more than
            // one page. Its focus handler is panel2_GotFocus, so focusing either bar hides the
            // tooltip.
            panel3 = new customPanel();
            panel3.Visible = false;
            panel3.Paint += new PaintEventHandler(panel3_Paint);
            panel3.KeyDown += new KeyEventHandler(panel3_KeyDown);
            panel3.GotFocus += new EventHandler(panel2_GotFocus);
            // The form fills the screen's working area below its own top edge. The header is yRes
            // * 30 tall, the month bar 30 pixels, and panel1 takes the rest.
            Width = Screen.PrimaryScreen.WorkingArea.Width;
            Height = Screen.PrimaryScreen.WorkingArea.Height - Location.Y;
            panel1.Width = Width;
            panel1.Height = Height - (int)(yRes * 30) - 30;
            panel1.Location = new Point(0, (int)(yRes * 30) + 30);
            // Each grid cell is xRes * 50 wide after an xRes * 20 margin. At width 240 and xRes
            // 0.96: (240 - 19) / 48 = 4 columns.
            maxCoulmn = (panel1.Width - (int)(xRes * 20)) / (int)(xRes * 50);
            // Rows use cells yRes * 40 tall in the height left after reduceHeight and a yRes * 20
            // margin. The result is raised to 1 when the panel is too short, so the grid always
            // has a row and the row division below never divides by zero.
            maxRows = (panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 20)) / (int)(yRes * 40);
            if (maxRows == 0) { maxRows = 1; }
            gridList = new GenericGridList(panel1.Width, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 20), maxRows, maxCoulmn, "BlogViewr", 0);
            gridList.Size = new System.Drawing.Size(panel1.Width, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 20));
            // With the height just assigned, the numerator is panel1.Height minus that same height
            // minus the same margins, which comes to zero, so the grid sits at the top of panel1.
            gridList.Location = new System.Drawing.Point(0, (panel1.Height - gridList.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 20)) / 2);
            // Spare pixels per column after the fixed cells. With a 240-pixel grid and 4 columns
            // of 48: (221 - 192) / 4 = 7 extra pixels each.
            gridList.AddedLengthX = ((gridList.Width - (int)(xRes * 20)) - ((int)(xRes * 50) * maxCoulmn)) / maxCoulmn;
            gridList.AddedLengthY = ((gridList.Height - (int)(yRes * 20)) - ((int)(yRes * 40) * maxRows)) / maxRows;
            gridList.ParentHeight = panel1.Height - PicoSplash.picoModel.reduceHeight;
            gridList.ParentWidth = Width;

            gridList.Invalidate();
            // Month selector bar, a fixed 30 pixels tall, placed just below the header and added
            // to panel4 rather than panel1.
            panel2 = new customPanel();
            panel2.Width = Width;
            panel2.Height = 30;
            panel2.Location = new Point(0, (int)(yRes * 30));
            panel2.Paint += new PaintEventHandler(panel2_Paint);
            panel2.KeyDown += new KeyEventHandler(panel2_KeyDown);
            panel2.GotFocus += new EventHandler(panel2_GotFocus);
            panel4.Controls.Add(panel2);
            panel6.Width = Width;
            panel6.Height = (int)(yRes * 30);
            panel6.Location = new Point(0, 0);


            // The page bar fills the bottom reduceHeight + 4 * yRes strip of panel1.
            // showWaitingDialog puts the wait box on the same rectangle.
            panel3.Width = Width;
            panel3.Height = PicoSplash.picoModel.reduceHeight + (int)(4 * yRes);
            panel3.Location = new Point(0, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(4 * yRes));
            panel3.Invalidate();
            // The wait box is created with its animation off; showWaitingDialog turns it on and
            // hideWaitingDialog turns it off again.
            waitBox = new CustomWaiting(0);
            waitBox.startAnimation.Enabled = false;
            panel1.Controls.Add(waitBox);
            panel1.Controls.Add(gridList);
            panel1.Controls.Add(panel3);
            panel4.Size = this.Size;
            // The first page loads on a worker thread, so the constructor returns while the
            // download runs; loadGridListImages makes all its UI changes through Invoke.
            Thread newThread = new Thread(new ThreadStart(loadGridListImages));
            newThread.Start();

         }

        #endregion
        #region Panal2 Event Handeling
        /// <summary>
        /// Hides the tooltip whenever the month bar or the page bar takes focus.
        /// </summary>
        private void panel2_GotFocus(object sender, EventArgs e)
        {
            panel5.Visible = false;
        }
        private void panel2_KeyDown(object sender, KeyEventArgs e)
        {
            int month, year;
            DateTime temp, temp2, today, todayMonth;
            switch (e.KeyCode)
            {
                // Down moves to the grid's first cell, but only when the last load found posts;
                // otherwise focus stays on the bar.
                case Keys.Down:
                    if (gridList.TotalNumber > 0)
                    {
                        gridList.Focus();
                        gridList.SelectedCoulmn = 0;
                        gridList.SelectedRow = 0;
                        gridList.Invalidate();
                        selectedControlIndex = 0;
                    }
                    break;
                // Stops any pending reload and resets its count, so repeated presses push the load
                // back to four ticks after the last one. The grid also goes back to page 1 of the
                // new month.
                case Keys.Return:
                    dateChecker = 0;
                    dateTimer.Enabled = false;
                    gridList.SelectedCoulmn = 0;
                    gridList.SelectedRow = 0;
                    gridList.PageIndex = 1;
                    // On the left arrow the month steps back, wrapping from month 1 to month 12 of
                    // the previous year, and the reload timer starts.
                    if (selectedControlIndex == 4)
                    {
                        if (PicoSplash.picoModel.blogViewrMonth == 1)
                        {
                            PicoSplash.picoModel.blogViewrMonth = 12;
                            PicoSplash.picoModel.blogViewrYear --;
                        }
                        else
                        {
                            PicoSplash.picoModel.blogViewrMonth --;
                        }
                        dateTimer.Enabled = true;
                        panel2.Invalidate();
                    }
                    else
                    {
                        // On any other index the month steps forward, wrapping from 12 to 1 of the
                        // next year, but only when the new month is not after the current calendar
                        // month.
                        month = PicoSplash.picoModel.blogViewrMonth;
                        year = PicoSplash.picoModel.blogViewrYear;
                        if (month == 12)
                        {
                            month = 1;
                            year++;
                        }
                        else
                        {
                            month++;
                        }
                        temp = new DateTime(year, month, 1);
                        today = DateTime.Now;
                        // Both dates are the 1st of their month, so the comparison depends only on
                        // year and month.
                        todayMonth = new DateTime(today.Year, DateTime.Now.Month, 1);
                        if (temp.CompareTo(todayMonth) <= 0)
                        {
                            PicoSplash.picoModel.blogViewrMonth = month;
                            PicoSplash.picoModel.blogViewrYear = year;
                            panel2.Invalidate();
                            dateTimer.Enabled = true;
                        }
                        else
                        {
                            // When the next month would be in the future, the month stays and the
                            // highlight moves to the left arrow, because the right arrow is no
                            // longer drawn.
                            selectedControlIndex = 4;
                            panel2.Invalidate();
                        }
                    }
                    break;
                case Keys.Left:
                    // Left only moves the highlight from the right arrow to the left arrow; from
                    // the left arrow it does nothing.
                    if (selectedControlIndex == 3)
                    {
                        selectedControlIndex = 4;
                    }
                    break;
                case Keys.Right:
                    // The right arrow can be selected only while the selected month is before the
                    // current one, which is the same test panel2_Paint uses to draw it. Otherwise
                    // Right leaves the bar for the grid when there are posts.
                    temp2 = new DateTime(PicoSplash.picoModel.blogViewrYear, PicoSplash.picoModel.blogViewrMonth, 1);
                    today = DateTime.Now;
                    todayMonth = new DateTime(today.Year, DateTime.Now.Month, 1);
                    if (temp2.CompareTo(todayMonth) < 0 && selectedControlIndex == 4)
                    {
                        selectedControlIndex = 3;
                    }
                    else
                    {
                        if (gridList.TotalNumber > 0)
                        {
                            gridList.Focus();
                            gridList.SelectedCoulmn = 0;
                            gridList.SelectedRow = 0;
                            gridList.Invalidate();
                            selectedControlIndex = 0;
                        }
                    }
                    break;
                case Keys.Up:
                    break;
            }
            // Every key repaints the bar so the arrow highlight follows selectedControlIndex.
            panel2.Invalidate();
        }
        #endregion
        #region Panal3 Event Handeling
        private void panel3_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Up returns to the grid's last row. Coming from the next arrow it lands on the
                // last image's column, otherwise on column 0. With 7 images in 4 columns, index 6
                // gives row 1 and column 2.
                case Keys.Up:
                    gridList.Focus();
                    if (selectedControlIndex == 2)
                    {
                        gridList.SelectedCoulmn = (gridList.GridListImages.Count - 1) % maxCoulmn;
                    }
                    else
                    {
                        gridList.SelectedCoulmn = 0;
                    }
                    gridList.SelectedRow = (gridList.GridListImages.Count - 1) / maxCoulmn;
                    gridList.Invalidate();
                    selectedControlIndex = 0;
                    break;
                case Keys.Return:
                    // Return turns the page only when the highlighted arrow can move: next below
                    // TotalPages, previous above page 1. PrevPageIndex keeps the page being left,
                    // and the reload starts when pagingTimer reaches its fourth tick.
                    if (selectedControlIndex == 2 && gridList.PageIndex < gridList.TotalPages)
                    {
                        pagingTimer.Enabled = false;
                        gridList.PrevPageIndex = gridList.PageIndex;
                        gridList.PageIndex = gridList.PageIndex + 1;
                        panel3.Invalidate();
                        pagingTimer.Enabled = true;
                    }
                    else if (selectedControlIndex == 1 && gridList.PageIndex > 1)
                    {
                        pagingTimer.Enabled = false;
                        gridList.PrevPageIndex = gridList.PageIndex;
                        gridList.PageIndex = gridList.PageIndex - 1;
                        panel3.Invalidate();
                        pagingTimer.Enabled = true;
                    }
                    break;
                case Keys.Left:
                    // Left goes from the next arrow to the previous arrow, or from the previous
                    // arrow back to the grid's last image.
                    if (selectedControlIndex == 2)
                    {
                        selectedControlIndex = 1;
                        panel3.Invalidate();
                    }
                    else
                    {
                        gridList.Focus();
                        gridList.SelectedCoulmn = (gridList.GridListImages.Count - 1) % maxCoulmn;
                        gridList.SelectedRow = (gridList.GridListImages.Count - 1) / maxCoulmn;
                        gridList.Invalidate();
                        selectedControlIndex = 0;
                    }
                    break;
                case Keys.Right:
                    // Right goes from the previous arrow to the next arrow; from the next arrow it
                    // does nothing.
                    if (selectedControlIndex == 1)
                    {
                        selectedControlIndex = 2;
                    }
                    break;
            }
            // The repaint also lets panel3_Paint force the highlight onto the only active arrow at
            // the first or last page.
            panel3.Invalidate();
        }

        #endregion
        #region UI update
        /// <summary>
        /// Replaces the designer's English texts with localized strings for the title and four menu
        /// items; menuItem5 and menuItem6 keep their designer text.
        /// </summary>
        private void UpdateUI()
		{
            Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogViewerTitle");
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("SubscribeMenue");
            menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("UserProfileMenu");
            
		}
        #endregion
        #region Extra methods
        /// <summary>
        /// Builds yyyyMMdd strings for the first and last day of the selected month: the year, then
        /// the month as two digits, then "01" for the start or the month's last day for the end.
        /// February of a year divisible by 4 but not by 100 ends on 29.
        /// </summary>
        public void getStartEndDate(out string startDay, out string endDay)
        {
            startDay = PicoSplash.picoModel.blogViewrYear.ToString();
            endDay = PicoSplash.picoModel.blogViewrYear.ToString();
            int month = PicoSplash.picoModel.blogViewrMonth;
            if (month >= 1 && month <= 12)
            {
                int year = PicoSplash.picoModel.blogViewrYear;
                // Gregorian rule: years divisible by 100 are leap years only when also divisible
                // by 400, so February of such a year has 28 days unless it is a multiple of 400.
                bool leapYear = (year % 4 == 0 && year % 100 != 0) || year % 400 == 0;
                int[] monthDays = { 31, leapYear ? 29 : 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
                startDay += month.ToString("00");
                endDay += month.ToString("00") + monthDays[month - 1].ToString("00");
            }
            // "01" is appended outside the month check, so with a month outside 1 to 12 the start
            // is the year plus "01" and the end is the year alone.
            startDay += "01";
        }
        /// <summary>
        /// Runs on a worker thread, started by the constructor and by both timers. The web call and
        /// list building happen here, and every control change goes through Invoke onto the UI
        /// thread.
        /// </summary>
        private void loadGridListImages()
        {
            try
            {
                // Showing the wait box also disables the form, so keys cannot start another load
                // until hideWaitingDialog re-enables it.
                stateNow = "Downloading";
                this.Invoke(new EventHandler(showWaitingDialog));
                pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                picobloggerWebService.Post[] posts;
                int messageId;
                string start, end;
                getStartEndDate(out start, out end);
                // Both branches ask for the selected month, the grid's current page and page size,
                // and the target blog; only the two numeric arguments after the blog id differ.
                if (Autorized)
                {
                    pico.PostSearch("", true, true, "", "", false, start, end, null, 1, 1, gridList.PageIndex, gridList.PageSize, PicoSplash.picoModel.targetBlog.blogId.ToString(), 0, 3, 0, out posts, out messageId);
                }
                else
                {
                    pico.PostSearch("", true, true, "", "", false, start, end, null, 1, 1, gridList.PageIndex, gridList.PageSize, PicoSplash.picoModel.targetBlog.blogId.ToString(), 7, 1, 0, out posts, out messageId);
                }
                // The second out value is used as the total number of matching posts, not just
                // this page's count.
                gridList.TotalNumber = messageId;
                // Ceiling division: 25 posts at a page size of 10 give 3 pages, 20 give 2, and 0
                // give 0.
                gridList.TotalPages = gridList.TotalNumber % gridList.PageSize > 0 ? messageId / gridList.PageSize + 1 : messageId / gridList.PageSize;
                // The list is rebuilt from scratch on each load, so the grid shows only the
                // current page's posts.
                gridList.GridListImages = new System.Collections.ArrayList();
                for (int i = 0; i < posts.Length; i++)
                {
                    PostEntry entry = new PostEntry();
                    entry.id = posts[i].Id;
                    entry.contentType = posts[i].ContentType;
                    entry.titel = posts[i].Title;
                    string temp = posts[i].CreationTime;
                    // CreationTime is read as fixed-position digits yyyyMMddHHmmss. A shorter or
                    // non-numeric string throws, and the catch below only hides the wait box,
                    // leaving the grid as it was.
                    entry.creationTime = new DateTime(Int32.Parse(temp.Substring(0, 4)), Int32.Parse(temp.Substring(4, 2)), Int32.Parse(temp.Substring(6, 2)),
                        Int32.Parse(temp.Substring(8, 2)), Int32.Parse(temp.Substring(10, 2)), Int32.Parse(temp.Substring(12, 2)));
                    entry.targetBlogId = posts[i].TargetBlogId;
                    entry.commentsCount = posts[i].CommentsCount;
                    entry.attachmentCount = posts[i].AttachmentCount;
                    entry.thumbnailId = posts[i].ThumbnailId;
                    entry.Published = posts[i].Publish;
                    entry.size = posts[i].Size;
                    entry.AuthorName = posts[i].Author.Name;
                    entry.AuthorId = posts[i].Author.Id.ToString();
                    gridList.GridListImages.Add(entry);
                }
                // Switches the wait text once the download is done and the grid is about to load
                // its images.
                stateNow = "Loading";
                this.Invoke(new EventHandler(changeWaitingDialog));
                // With posts the grid is refreshed and shown; with none the grid and page bar are
                // hidden and focus goes to the month bar.
                if (gridList.TotalNumber > 0)
                {
                    this.Invoke(new EventHandler(refreshGridlist));
                }
                else
                {
                    this.Invoke(new EventHandler(hideGridList));
                }
                // Hiding the wait box re-enables the form and moves focus to the grid's first cell
                // or to the month bar.
                this.Invoke(new EventHandler(hideWaitingDialog));
            }
            catch (Exception)
            {
                // On any failure the wait box is still hidden so the form is not left disabled.
                // The inner catch covers an Invoke that throws, such as when the form has already
                // been closed.
                try
                {
                    this.Invoke(new EventHandler(hideWaitingDialog));
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke and copies the status text the worker set.
        /// </summary>
        private void changeWaitingDialog(object sender, EventArgs e)
        {
            waitBox.State = stateNow;
            panel3.Invalidate();
        }
        /// <summary>
        /// Places the wait box over the page bar strip, hides the tooltip, and disables the form
        /// for the length of the load.
        /// </summary>
        private void showWaitingDialog(object sender, EventArgs e)
        {
            this.Enabled = false;
            waitBox.homePageIndex = 0;
            waitBox.Width = this.Width;
            waitBox.Height = PicoSplash.picoModel.reduceHeight + (int)(4 * yRes);
            waitBox.Location = new Point(0, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(4 * yRes));
            panel5.Visible = false;
            waitBox.Visible = true;
            waitBox.State = stateNow;
            waitBox.BringToFront();
            waitBox.startAnimation.Enabled = true;
        }
        private void hideWaitingDialog(object sender, EventArgs e)
        {
            waitBox.startAnimation.Enabled = false;
            waitBox.Visible = false;
            this.Enabled = true;
            // Focus goes back to the grid's first cell when there are posts, otherwise to the
            // month bar.
            if (gridList.TotalNumber > 0)
            {
                selectedControlIndex = 0;
                gridList.Focus();
                gridList.SelectedCoulmn = 0;
                gridList.SelectedRow = 0;
                gridList.Invalidate();
            }
            else
            {
                panel2.Focus();
            }
        }
        /// <summary>
        /// With no posts, hides the grid and the page bar and highlights the left month arrow, the
        /// only arrow that is always drawn, so the user can move to an earlier month.
        /// </summary>
        private void hideGridList(object sender, EventArgs e)
        {
            gridList.Visible = false;
            panel3.Visible = false;
            selectedControlIndex = 4;
            panel2.Focus();
            panel2.Invalidate();
        }
        private void refreshGridlist(object sender, EventArgs e)
        {
            selectedControlIndex = 0;
            gridList.Visible = true;
            gridList.SelectedCoulmn = 0;
            gridList.SelectedRow = 0;
            // Repeats the loader's ceiling division, and the page bar appears only when there are
            // at least two pages.
            gridList.TotalPages = gridList.TotalNumber % gridList.PageSize > 0 ? gridList.TotalNumber / gridList.PageSize + 1 : gridList.TotalNumber / gridList.PageSize;
            if (gridList.TotalPages > 1)
            {
                panel3.Visible = true;
            }
            else
            {
                panel3.Visible = false;
            }
            gridList.loadImages();
            gridList.Invalidate();
            gridList.Focus();
            panel3.Invalidate();
            panel2.Invalidate();
        }
        /// <summary>
        /// Counts 500 ms ticks of the model timer. Tick 1 hides the tooltip, tick 2 shows it when
        /// the grid has images, and tick 8 stops the timer, resets the count and hides it, so the
        /// tooltip stays about three seconds.
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            try
            {

                PicoSplash.picoModel.timerCheck++;
                if (PicoSplash.picoModel.timerCheck < 2)
                {
                    this.Invoke(new EventHandler(hideLabel));
                }
                if (PicoSplash.picoModel.timerCheck == 2 && gridList.GridListImages.Count > 0)
                {
                    showLabel();
                }
                if (PicoSplash.picoModel.timerCheck == 8)
                {
                    PicoSplash.picoModel.t.Enabled = false;
                    PicoSplash.picoModel.timerCheck = 0;
                    this.Invoke(new EventHandler(hideLabel));
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// On the fourth tick the timer stops itself and starts one load, so each page change
        /// causes a single reload.
        /// </summary>
        private void pagingTimer_Tick(object sender, EventArgs e)
        {
            pagingChecker++;
            if (pagingChecker == 4)
            {
                pagingChecker = 0;
                pagingTimer.Enabled = false;
                Thread newThread = new Thread(new ThreadStart(loadGridListImages));
                newThread.Start();
            }
        }

        /// <summary>
        /// Same as the paging timer, for month changes; the count is reset when the timer stops.
        /// </summary>
        private void dateTimer_Tick(object sender, EventArgs e)
        {
            dateChecker++;
            if (dateChecker == 4)
            {
                dateChecker = 0;
                dateTimer.Enabled = false;
                Thread newThread = new Thread(new ThreadStart(loadGridListImages));
                newThread.Start();

            }
        }
        #endregion
        #region Paint Handlers
        /// <summary>
        /// Draws off-screen and then copies the bitmap to the panel in one call. Any exception is
        /// swallowed, leaving the bar unpainted for that pass.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Bitmap draw = new Bitmap(panel2.Width, panel2.Height);
                Graphics graph = System.Drawing.Graphics.FromImage(draw);
                float xRes = graph.DpiX / 100;
                float yRes = graph.DpiY / 100;

                // The bar background is scaled to the panel width less the 28-pixel left arrow and
                // drawn to its right.
                Image im = PicoModel.GetThumbnailImage(new Bitmap(((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("blogviewbar")))), panel2.Width - 28, 30);
                Image temp;
                // The left arrow image has a highlighted version when selectedControlIndex is 4.
                if (selectedControlIndex == 4)
                {
                    temp = ((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("BlogLeftArrowOn")));
                }
                else
                {
                    temp = ((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("BlogLeftArrow")));
                }
                graph.DrawImage(temp, 0, 0);
                graph.DrawImage(im, 28, 0);
                DateTime sealectedTime = new DateTime(PicoSplash.picoModel.blogViewrYear, PicoSplash.picoModel.blogViewrMonth, 1);
                DateTime another;
                DateTime today = DateTime.Now;
                another = new DateTime(today.Year, DateTime.Now.Month, 1);
                // The right arrow is drawn only while the selected month is before the current
                // month, which matches the check panel2_KeyDown makes before selecting it.
                if (sealectedTime.CompareTo(another) < 0)
                {
                    if (selectedControlIndex == 3)
                    {
                        temp = ((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("BlogRightArrowOn")));
                    }
                    else
                    {
                        temp = ((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("BlogRightArrow")));
                    }
                    graph.DrawImage(temp, panel2.Width - 29, 0);
                }
                graph.DrawString(getMonth(PicoSplash.picoModel.blogViewrMonth) + " " + PicoSplash.picoModel.blogViewrYear, textFont, new SolidBrush(System.Drawing.Color.White), this.Width / 2 - (int)(graph.MeasureString(getMonth(PicoSplash.picoModel.blogViewrMonth) + " " + PicoSplash.picoModel.blogViewrYear, textFont).Width / 2), 18 - (int)(graph.MeasureString("Ag", textFont).Height / 2));
                e.Graphics.DrawImage(draw, 0, 0);
                draw.Dispose();
                graph.Dispose();
            }
            catch (System.Exception)
            {

            }
        }
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            // Corrects the highlight before drawing: on page 1 only the next arrow is active, so 1
            // becomes 2; on the last page only the previous arrow is active, so 2 becomes 1. The
            // page 1 test comes first.
            if ((selectedControlIndex == 1 || selectedControlIndex == 2) && gridList.PageIndex == 1)
            {
                selectedControlIndex = 2;
            }
            else if ((selectedControlIndex == 1 || selectedControlIndex == 2) && gridList.PageIndex == gridList.TotalPages)
            {
                selectedControlIndex = 1;
            }
            Graphics graph = this.CreateGraphics();
            float xRes = graph.DpiX / 100;
            float yRes = graph.DpiY / 100;
            graph.Dispose();
            Bitmap bit = new Bitmap(panel3.Width, panel3.Height);
            Graphics image = System.Drawing.Graphics.FromImage(bit);
            image.FillRectangle(new SolidBrush(Color.White), panel3.ClientRectangle);
            int lenHeight, lenWidth, pageSize, top, center;
            // Both arrow boxes are sized from the measured width and height of "<<", plus 5 pixels
            // each way.
            lenHeight = (int)image.MeasureString("<<", PicoSplash.picoModel.paggingFont).Height;
            lenWidth = (int)image.MeasureString("<<", PicoSplash.picoModel.paggingFont).Width;
            pageSize = (int)image.MeasureString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont).Width;
            // The box starts 2 pixels above the vertically centered text so the glyph sits inside
            // its padding.
            top = ((panel3.Height - lenHeight) / 2) - 2;
            center = ((panel3.Height - lenHeight) / 2);
            // The previous arrow is active only past page 1: filled when highlighted, outlined
            // otherwise, and a plain gray box when inactive.
            if (gridList.PageIndex > 1)
            {
                if (selectedControlIndex == 1)
                {
                    image.FillRectangle(bActiveShow, 1, top, lenWidth+ 5, lenHeight+5);
                    image.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, center);
                }
                else
                {
                    image.DrawRectangle(p, 1, top, lenWidth + 5, lenHeight+5);
                    image.DrawRectangle(p, 2, top + 1, lenWidth + 3, lenHeight + 3);
                    image.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShow, 4, center);
                }
            }
            else
            {
                image.FillRectangle(new SolidBrush(Color.LightGray), 1, top, lenWidth + 5, lenHeight + 5);
                image.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, center);
            }
            // The page text is centered on the form width, not the panel width.
            image.DrawString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont, bActiveShow, (this.Width - pageSize) / 2, center);
            // The next arrow is right-aligned, its box starting lenWidth + 8 pixels from the
            // panel's right edge, and follows the same three states.
            if (gridList.PageIndex < gridList.TotalPages)
            {
                if (selectedControlIndex == 2)
                {
                    image.FillRectangle(bActiveShow, panel3.Width - lenWidth - 8, top, lenWidth + 5, lenHeight + 5);
                    image.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), panel3.Width - lenWidth - 4, center);
                }
                else
                {
                    image.DrawRectangle(p, panel3.Width - lenWidth - 8, top, lenWidth + 5, lenHeight + 5);
                    image.DrawRectangle(p, panel3.Width - lenWidth - 7, top + 1, lenWidth + 3, lenHeight + 3);
                    image.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShow, panel3.Width - lenWidth - 4, center);
                }
            }
            else
            {
                image.FillRectangle(new SolidBrush(Color.LightGray), panel3.Width - lenWidth - 8, top, lenWidth + 5, lenHeight + 5);
                image.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), panel3.Width - lenWidth - 4, center);
            }
            e.Graphics.DrawImage(bit, 0, 0);
            bit.Dispose();
            image.Dispose();
        }
        /// <summary>
        /// Paints the header: stretched background, owner photo, title, and description when there
        /// is one.
        /// </summary>
        private void panel6_Paint(object sender, PaintEventArgs e)
        {
            Font textBold = new Font(FontFamily.GenericSerif, 7, FontStyle.Bold);
            Font textTitle = new Font(FontFamily.GenericSerif, 6, FontStyle.Regular);
            Bitmap draw = new Bitmap(panel6.ClientRectangle.Width, panel6.ClientRectangle.Height);
            Graphics graph = Graphics.FromImage(draw);
            graph.DrawImage(PicoModel.GetThumbnailImage(new Bitmap(((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("Vtoolbar_bg")))), panel6.ClientRectangle.Width, panel6.ClientRectangle.Height), 0, 0);
            Bitmap BlogAccount;
            try
            {
                // Reads the photo cached by the constructor under the same size-based name. If no
                // photo exists or reading fails, the UserPhoto resource is used.
                if (PicoSplash.picoModel.targetBlog.photoExist)
                {
                    BlogAccount = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + PicoSplash.picoModel.targetBlog.blogUserName + w.ToString() + h.ToString());
                }
                else
                {
                    BlogAccount = new Bitmap(((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"))));
                }
            }
            catch (System.Exception)
            {
                BlogAccount = new Bitmap(((System.Drawing.Image)(PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"))));
            }
            Size newSize;
            // Fits the photo into w by h while keeping its aspect ratio.
            PicoSplash.picoModel.CalculateWithAspectRatio(new Size(BlogAccount.Width, BlogAccount.Height), new Size(w, h), out newSize);
            Image t = PicoModel.GetmostRecentImage(BlogAccount, newSize.Width, newSize.Height);
            int wid = 0, hei = 0;
            // The centering offsets come from the source bitmap's size, so only a source smaller
            // than w or h gets offset. A 20-pixel-wide source with w = 32 gives an offset of 6,
            // drawn at x = 8.
            if (BlogAccount.Width < w)
            {
                wid = w - BlogAccount.Width;
                wid = wid / 2;
            }
            if (BlogAccount.Height < h)
            {
                hei = h - BlogAccount.Height;
                hei = hei / 2;
            }
            graph.DrawImage(t, 2 + wid, 2 + hei);
            // The title is cut to the space right of the photo and starts 4 pixels past the photo
            // box.
            graph.DrawString(getBlogTitel(PicoSplash.picoModel.targetBlog.Title, textBold, panel6.Width - w - 4), textBold, new SolidBrush(System.Drawing.Color.White), w + 4, (int)(yRes * 3));
            if ((PicoSplash.picoModel.targetBlog.description != "") && (PicoSplash.picoModel.targetBlog.description != null))
            {
                // The description goes one line of text plus yRes * 5 below the top, cut to the
                // same width.
                graph.DrawString(getBlogTitel(PicoSplash.picoModel.targetBlog.description, textTitle, panel6.Width - w - 4), textTitle, new SolidBrush(Color.White), w + 4, (int)(yRes * 5) + graph.MeasureString("A", textTitle).Height);
            }
            e.Graphics.DrawImage(draw, 0, 0);
            draw.Dispose();
            graph.Dispose();
            BlogAccount.Dispose();
            t.Dispose();
        }
        #endregion
        /// <summary>
        /// Returns a three-letter label for month 1 to 12 and an empty string for anything else,
        /// which leaves only the year on the month bar.
        /// </summary>
        private string getMonth(int monthNo)
        {
            switch (monthNo)
            {
                case 1:
                    return "JAN";
                case 2:
                    return "FEB";
                case 3:
                    return "MAR";
                case 4:
                    return "APR";
                case 5:
                    return "MAY";
                case 6:
                    return "JUN";
                case 7:
                    return "JUL";
                case 8:
                    return "AUG";
                case 9:
                    return "SPT";
                case 10:
                    return "OCT";
                case 11:
                    return "NOV";
                case 12:
                    return "DEC";
                default:
                    return "";
            }
        }
        /// <summary>
        /// While posts exist, arrow keys reaching the form are passed to the grid's navigation
        /// methods; Return is accepted and ignored.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (gridList.TotalNumber > 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:

                        break;
                    case Keys.Down:
                        gridList.next_Focus();
                        break;
                    case Keys.Up:
                        gridList.prev_Focus();
                        break;
                    case Keys.Left:
                        gridList.left_Focus();
                        break;
                    case Keys.Right:
                        gridList.right_Focus();
                        break;
                }
            }
        }
        #region tooltip
        /// <summary>
        /// Fills the tooltip's maxWidth by maxHeight rectangle with a pale background and border,
        /// then draws each stored line one "A" height below the previous, 3 pixels in and 2 down.
        /// </summary>
        private void panel5_Paint(object sender, PaintEventArgs e)
        {
            Bitmap draw = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            Graphics graph = Graphics.FromImage(draw);
            graph.FillRectangle(new SolidBrush(Color.FromArgb(221, 231, 161)), 0, 0, maxWidth, maxHeight);
            graph.DrawRectangle(new System.Drawing.Pen(Color.FromArgb(234, 224, 137)), 0, 0, maxWidth - 1, maxHeight - 1);
            for (int i = 0; i < textLines.Count; i++)
            {
                graph.DrawString((String)textLines[i], textFont, new SolidBrush(Color.Black), 3, i * (int)graph.MeasureString("A", textFont).Height + 2);
            }
            e.Graphics.DrawImage(draw, 0, 0);
            draw.Dispose();
            graph.Dispose();
        }
        /// <summary>
        /// Rebuilds the tooltip text from the grid's focused title, author and comment count,
        /// wrapped against the current maxWidth.
        /// </summary>
        public void setTextLines()
        {
            textLines.Clear();
            getTextLines(gridList.ImageTitel, gridList.Author, gridList.NumComments, textFont, textLines, maxWidth);
        }
        /// <summary>
        /// Appends up to three kinds of line to lines: the title, the comment count, and "by: "
        /// plus the author. A small scratch bitmap supplies a Graphics for measuring off-screen.
        /// </summary>
        public void getTextLines(string title, string Author, int numCom, Font font, ArrayList lines, int wid)
        {
            Bitmap bit = new Bitmap(10, 10);
            Graphics graph = Graphics.FromImage(bit);
            string op;
            int i = 0;
            bool check = false;
            if (title != "")
            {
                // Grows a prefix one character at a time, stopping before the full length. A
                // prefix ending in a line break is added and scanning goes on, so each later break
                // adds a longer prefix. The first prefix at least wid wide has its last three
                // characters replaced by "..." and ends the scan.
                for (i = 1; i < title.Length; i++)
                {
                    op = title.Substring(0, i);
                    if (op.EndsWith("\n"))
                    {
                        lines.Add(op);
                        check = true;
                    }
                    else if (graph.MeasureString(op, font).Width >= wid)
                    {
                        op = op.Substring(0, op.Length - 3);
                        op += "...";
                        lines.Add(op);
                        check = true;
                        break;
                    }
                }
                // When no prefix was added, the whole title becomes one line.
                if (!check)
                {
                    lines.Add(title);
                    check = false;
                }
            }
            // The comment count line is always added, even when title and author are empty.
            op = "" + numCom + " Cmnts";
            lines.Add(op);
            if (Author != "")
            {
                Author = "by: " + Author;
                check = false;
                // The author line is scanned with the same rules as the title, with check reset
                // first so the title's result does not carry over.
                for (i = 1; i < Author.Length; i++)
                {
                    op = Author.Substring(0, i);
                    if (op.EndsWith("\n"))
                    {
                        lines.Add(op);
                        check = true;
                    }
                    else if (graph.MeasureString(op, font).Width >= wid)
                    {
                        op = op.Substring(0, op.Length - 3);
                        op += "...";
                        lines.Add(op);
                        check = true;
                        break;
                    }
                }
                if (!check)
                {
                    lines.Add(Author);
                    check = false;
                }
            }
            bit.Dispose();
            graph.Dispose();
        }
        /// <summary>
        /// Returns the text up to and including its first line break, or the first prefix that
        /// reaches wid with its last three characters replaced by "...", or the whole string when
        /// neither happens. If a 14-character prefix first reaches wid, the result is 11 characters
        /// plus "...".
        /// </summary>
        public string getBlogTitel(string title, Font font, int wid)
        {
            String op;
            Graphics graph = this.CreateGraphics();
            if (title != "")
            {
                for (int i = 1; i < title.Length; i++)
                {
                    op = title.Substring(0, i);
                    if (op.EndsWith("\n"))
                    {
                        graph.Dispose();
                        return op;
                    }
                    if (graph.MeasureString(op, font).Width >= wid)
                    {
                        op = op.Substring(0, op.Length - 3);
                        op += "...";
                        graph.Dispose();
                        return op;
                    }
                }
            }
            graph.Dispose();
            return title;
        }
        void showLabel()
        {
            panel5.Visible = true;
            string title;
            int i;
            // Picks the quadrant of the focused image relative to the form's centre. The starting
            // bounds are the room from the image toward the far side: an image at x = 40 on a
            // 240-wide form gets maxWidth 200.
            if (gridList.ImagePostion.X <= Width / 2 && gridList.ImagePostion.Y <= Height / 2)
            {
                maxWidth = Width - gridList.ImagePostion.X;
                maxHeight = Height - PicoSplash.picoModel.reduceHeight - gridList.ImagePostion.Y;
            }
            else if (gridList.ImagePostion.X > Width / 2 && gridList.ImagePostion.Y <= Height / 2)
            {
                maxWidth = gridList.ImagePostion.X;
                maxHeight = Height - PicoSplash.picoModel.reduceHeight - gridList.ImagePostion.Y;
            }
            else if (gridList.ImagePostion.X <= Width / 2 && gridList.ImagePostion.Y > Height / 2)
            {
                maxWidth = Width - gridList.ImagePostion.X;
                maxHeight = gridList.ImagePostion.Y;
            }
            else if (gridList.ImagePostion.X > Width / 2 && gridList.ImagePostion.Y > Height / 2)
            {
                maxWidth = gridList.ImagePostion.X;
                maxHeight = gridList.ImagePostion.Y;
            }
            setTextLines();
            // The longest line is chosen by character count, not measured width, and its measured
            // width plus 10 becomes the text width.
            title = (String)textLines[0];
            for (i = 1; i < textLines.Count; i++)
            {
                if (title.Length < ((String)textLines[i]).Length)
                    title = (String)textLines[i];
            }
            Graphics graph = this.CreateGraphics();
            int width = (int)graph.MeasureString(title, textFont).Width + 10;
            // Height is one measured line times the line count plus 5. Both bounds then shrink to
            // the text size but never grow past the room found above.
            int height = (int)graph.MeasureString(title, textFont).Height * textLines.Count + 5;
            graph.Dispose();
            if (height < maxHeight)
                maxHeight = height;
            if (width < maxWidth)
                maxWidth = width;
            panel5.Visible = true;
            // The tooltip goes yRes * 60 below the image's top when that point is in the upper
            // half, otherwise it ends there. It extends right from the image in the left half and
            // ends at the image's x in the right half.
            if (gridList.ImagePostion.X <= Width / 2 && gridList.ImagePostion.Y + (int)(yRes * 60) <= Height / 2)
            {
                panel5.Location = new Point(gridList.ImagePostion.X, gridList.ImagePostion.Y + (int)(yRes * 60));
            }
            else if (gridList.ImagePostion.X > Width / 2 && gridList.ImagePostion.Y + (int)(yRes * 60) <= Height / 2)
            {
                panel5.Location = new Point(gridList.ImagePostion.X - maxWidth, gridList.ImagePostion.Y + (int)(yRes * 60));
            }
            else if (gridList.ImagePostion.X <= Width / 2 && gridList.ImagePostion.Y + (int)(yRes * 60) > Height / 2)
            {
                panel5.Location = new Point(gridList.ImagePostion.X, gridList.ImagePostion.Y - maxHeight + (int)(yRes * 60));
            }
            else if (gridList.ImagePostion.X > Width / 2 && gridList.ImagePostion.Y + (int)(yRes * 60) > Height / 2)
            {
                panel5.Location = new Point(gridList.ImagePostion.X - maxWidth, gridList.ImagePostion.Y - maxHeight + (int)(yRes * 60));
            }
            panel5.Size = new System.Drawing.Size(maxWidth, maxHeight);
        }
        private void hideLabel(object sender, EventArgs e)
        {
            panel5.Visible = false;
        }
        #endregion
        #region event handlers
        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Subscribing needs a signed-in user; otherwise the user is prompted and sign-in is
        /// started.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            if (PicoSplash.picoModel.dashBoard.userExist)
            {
                // The form is disabled and the cursor shows waiting for the duration of the
                // synchronous call, and both are restored before any message box appears.
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                int messageId = 0;
                try
                {
                    messageId = pico.SubscribeToBlog(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, PicoSplash.picoModel.targetBlog.blogId, 0);
                }
                catch (System.Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    this.Enabled = true;
                    MessageBox.Show(ex.Message, PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    return;
                }
                Cursor.Current = Cursors.Default;
                this.Enabled = true;
                // A nonzero result is an error code shown through its "Error" resource string. An
                // exception is reported through its own message.
                if (messageId != 0)
                {
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + messageId), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    return;
                }
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
            }
            else
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                PicoSplash.picoModel.InitiateSignIn();
            }
        }
        /// <summary>
        /// Opens the target blog owner's profile, with a wait cursor around the synchronous call.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            PicoSplash.picoModel.InitiateUserProfile(0, PicoSplash.picoModel.targetBlog.blogId, 0);
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Passes every key that reaches the form's KeyDown event to the grid.
        /// </summary>
        private void BlogViewer_KeyDown(object sender, KeyEventArgs e)
        {
            gridList.goWithKey(e);
        }
        private void sendPM_Click(object sender, EventArgs e)
        {
            if (PicoSplash.picoModel.dashBoard.userExist)
            {
                // Opens the message sender addressed from the signed-in user to the blog owner's
                // user name, titled "Send Private Message".
                PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, 0, "Send Private Message", PicoSplash.picoModel.targetBlog.blogUserName);
            }
            else
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                PicoSplash.picoModel.InitiateSignIn();
            }
        }
        private void userProfile_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            PicoSplash.picoModel.InitiateUserProfile(0, PicoSplash.picoModel.targetBlog.blogId, 0);
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Same subscribe call and messages as menuItem3_Click, but without the sign-in check and
        /// without disabling the form.
        /// </summary>
        private void subscribe_Click(object sender, EventArgs e)
        {
            int messageId = 0;
            try
            {
                messageId = pico.SubscribeToBlog(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, PicoSplash.picoModel.targetBlog.blogId, 0);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return;
            }
            if (messageId != 0)
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + messageId), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return;
            }
            MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
        }
        /// <summary>
        /// Downloads the blog owner's user record as XML into a temporary file, then reads that
        /// user's blogs from it and hands them to InitiateUserBlogAccount.
        /// </summary>
        private void viewBlog_Click(object sender, EventArgs e)
        {
            HttpWebRequest usersRequest = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/" + PicoSplash.picoModel.targetBlog.blogUserId);
            HttpWebResponse usersResponse = (HttpWebResponse)usersRequest.GetResponse();
            byte[] bytes = new byte[256];
            string msg="";
            Stream dataReceiveStrm = usersResponse.GetResponseStream();
            // The temporary file is created or overwritten on each call.
            FileStream destination = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + "XMLTemp.xml", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            StreamWriter writer = new StreamWriter(destination);
            // A single UTF-8 Decoder carries state across reads, so a multi-byte character split
            // between two 256-byte chunks is still decoded correctly. The char buffer holds the
            // most characters 256 bytes can produce.
            System.Text.Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
            char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
            int numOfRecords = dataReceiveStrm.Read(bytes, 0, 256);
            while (numOfRecords > 0)
            {
                msg = new String(chars, 0, utf8Decoder.GetChars(bytes, 0, numOfRecords, chars, 0));
                writer.Write(msg);
                numOfRecords = dataReceiveStrm.Read(bytes, 0, 256);
            }
            writer.Close();
            destination.Close();
            usersRequest.Abort();
            usersResponse.Close();
            XmlTextReader xmlReader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + "XMLTemp.xml");
            // With no resolver set on the reader or the document, external DTDs and entities are
            // not fetched while loading.
            xmlReader.XmlResolver = null;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            xmlReader.WhitespaceHandling = WhitespaceHandling.None;
            document.Load(xmlReader);
            xmlReader.Close();
            XmlNode childrenNode = document.DocumentElement;
            // Expects a Blogs element under the root with one Blog element per blog.
            XmlNodeList childNodeList = childrenNode.SelectSingleNode("Blogs").SelectNodes("Blog");
            ArrayList blogs = new ArrayList();
            for (int i = 0; i < childNodeList.Count; i++)
            {
                BlogInfo info = new BlogInfo();
                // Each Blog must carry Id, Name, Url and BlogServerProviderId attributes; a
                // missing attribute or a non-numeric Id throws out of this handler.
                info.BlogID = Int32.Parse(childNodeList[i].Attributes["Id"].Value);
                info.BlogName = childNodeList[i].Attributes["Name"].Value;
                info.BlogURL = childNodeList[i].Attributes["Url"].Value;
                info.BlogServiceProviderID = Int32.Parse(childNodeList[i].Attributes["BlogServerProviderId"].Value);
                blogs.Add(info);
            }
            PicoSplash.picoModel.InitiateUserBlogAccount(blogs);
        }
        /// <summary>
        /// Attached to Activated, so it runs every time the form becomes active, not only on first
        /// load. gridList is null only when the constructor returned before building the layout.
        /// </summary>
        private void BlogViewer_Load(object sender, EventArgs e)
        {
            if (gridList != null)
            {
                this.gridList.Focus();
                selectedControlIndex = 0;
                gridList.SelectedCoulmn = 0;
                gridList.SelectedRow = 0;
                gridList.Invalidate();
            }
            else
            {
                selectedControlIndex = 4;
                panel2.Focus();
                panel2.Invalidate();
            }
        }
        /// <summary>
        /// Opens the most popular posts for this blog, passing whether it belongs to the signed-in
        /// user.
        /// </summary>
        private void menuItem5_Click(object sender, EventArgs e)
        {
            PicoSplash.picoModel.InitiateMostPopular(0, "", PicoSplash.picoModel.targetBlog.blogId, Autorized);
        }
        /// <summary>
        /// Disables the form around the synchronous call that opens the blog's recent comments.
        /// </summary>
        private void menuItem6_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.Enabled = false;
            PicoSplash.picoModel.InitiateRecentComment(true, 0, 0, PicoSplash.picoModel.targetBlog.blogId);
            this.Enabled = true;
            Cursor.Current = Cursors.Default;

        }
        #endregion
        #region Dispose
        /// <summary>
        /// Disposes the designer components container when it exists, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.sendPM = new System.Windows.Forms.MenuItem();
            this.viewBlog = new System.Windows.Forms.MenuItem();
            this.subscribe = new System.Windows.Forms.MenuItem();
            this.userProfile = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4.SuspendLayout();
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
            this.menuItem2.Text = "Option";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Subscribe";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "User profile";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Most Popular";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Recent Comment";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // sendPM
            // 
            this.sendPM.Text = "Send PM";
            this.sendPM.Click += new System.EventHandler(this.sendPM_Click);
            // 
            // viewBlog
            // 
            this.viewBlog.Text = "View Blogs";
            this.viewBlog.Click += new System.EventHandler(this.viewBlog_Click);
            // 
            // subscribe
            // 
            this.subscribe.Text = "Subscribe";
            this.subscribe.Click += new System.EventHandler(this.subscribe_Click);
            // 
            // userProfile
            // 
            this.userProfile.Text = "User Profile";
            this.userProfile.Click += new System.EventHandler(this.userProfile_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(18, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(209, 26);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.panel1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(176, 180);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.Control;
            this.panel6.Location = new System.Drawing.Point(18, 20);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(209, 32);
            this.panel6.Paint += new System.Windows.Forms.PaintEventHandler(this.panel6_Paint);
            // 
            // panel5
            // 
            this.panel5.Location = new System.Drawing.Point(18, 156);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(206, 39);
            this.panel5.Visible = false;
            this.panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.panel5_Paint);
            // 
            // BlogViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panel4);
            this.Menu = this.mainMenu1;
            this.Name = "BlogViewer";
            this.Text = "BlogViewer";
            this.Activated += new System.EventHandler(this.BlogViewer_Load);
            this.KeyDown += new KeyEventHandler(this.BlogViewer_KeyDown);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
