/*
 * Shows a full-screen paged grid of the most popular posts or videos, either site-wide for a
 * chosen day range or for one blog, with a keyboard-driven pager and a pop-up label for the
 * selected item. The constructor sizes the grid from the screen size and DPI, then starts
 * loadGridListImages on a worker thread. That method fetches one page and routes every UI change
 * through Invoke: first the waiting box, then putGridValues, then refreshGridlist or hideGridList.
 * The pager panel3 shares selectedControlIndex with panel3_Paint and panel3_KeyDown, and each page
 * change restarts timerLoadPost, whose tick starts the next load unless loadingRuning is set. A
 * shared 500 ms timer drives t_Tick, which shows and hides the item label built by showLabel and
 * getTextLines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Collections;
  
namespace PicoBlogger
{
    /// <summary>
    /// Shows the most popular posts or videos in a paged grid.
    /// </summary>
    /// 
    public class MostPopular : PicoForm
    {
        #region "ArrayList"

        /// <summary>
        /// Lines of the pop-up item label. setTextLines refills this list and panel2_Paint draws
        /// it, with the first entry in bold as the title.
        /// </summary>
        ArrayList textLines = new ArrayList();

        #endregion 
        #region "Fonts"

        /// <summary>
        /// The label body and its title share size and family and differ only in weight, so line
        /// heights measured with either font are used for both.
        /// </summary>
        Font textFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Regular);
        Font titleFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Bold);
        
        #endregion

        #region "Brushes"

        SolidBrush bActiveControl = new SolidBrush(SystemColors.Control);
        SolidBrush bActiveControlD = new SolidBrush(Color.Blue);
        SolidBrush bActiveControlV = new SolidBrush(Color.Red);
        SolidBrush bActiveShowD = new SolidBrush(SystemColors.ActiveCaption);
        SolidBrush bActiveShowV = new SolidBrush(Color.White);
        /// <summary>
        /// Key made of the list kind plus the day range, e.g. "MostPopular7" or "MostPopularVideo".
        /// loadGridListImages compares it against six exact strings to choose the request URL, and
        /// the menu handlers rewrite it.
        /// </summary>
        string parentType = "";

        #endregion
        #region "ArrayLists"

        /// <summary>
        /// Page of items returned by picoModel.loadPosts on the worker thread. putGridValues hands
        /// it to the grid only in the site-wide case, where _blogId is 0.
        /// </summary>
        ArrayList Images = new ArrayList();

        #endregion

        #region "Pens"

        /// <summary>
        /// pDash outlines unselected pager buttons on the posts page; pVideo does the same on the
        /// videos page.
        /// </summary>
        SolidBrush bDash = new SolidBrush(Color.White);
        Pen pDash = new Pen(Color.LightGray);
        SolidBrush bVideo = new SolidBrush(Color.White);
        Pen pVideo = new Pen(Color.Gray);

        #endregion
        #region "Variables"

        /// <summary>
        /// The grid control holding the current page. Its PageIndex, TotalPages, TotalNumber and
        /// GridListImages are read and written by both the worker thread and the UI handlers.
        /// </summary>
        public GenericGridList gridList;
        /// <summary>
        /// Grid dimensions in cells. They are recomputed after the grid is sized, and key
        /// navigation uses maxCoulmn to map an item index to a row and column.
        /// </summary>
        int maxRows;
        int maxCoulmn;
        public string myDocumentsPath;
        /// <summary>
        /// One-shot delay between a pager page change and the next load. It fires after 1500 ms and
        /// its tick turns it off again.
        /// </summary>
        public System.Windows.Forms.Timer timerLoadPost;

        /// <summary>
        /// Size limits for the pop-up label. showLabel first sets them to the room available in the
        /// chosen direction, then shrinks them to the measured text, and panel2_Paint fills exactly
        /// this area.
        /// </summary>
        public int maxHeight, maxWidth;
        /// <summary> 0 --public 1--video</summary>
        int HomePageType;
        /// <summary>
        /// Set while loadGridListImages runs, so timerLoadPost_Tick does not start a second load.
        /// </summary>
        bool loadingRuning = false;
        Thread thGrid;
        /// <summary>
        /// Total item count (TN) and page count (TP), written by the worker thread and copied into
        /// the grid on the UI thread by putGridValues.
        /// </summary>
        int TN = 0, TP = 0;
        /// <summary>
        /// Focus owner shared by the pager handlers: 0 means the grid, 1 the "&lt;&lt;" button and
        /// 2 the "&gt;&gt;" button.
        /// </summary>
        public int selectedControlIndex = 0;
        public customPanel panel3;
        CustomWaiting waitBox;
        /// <summary>
        /// Text shown in the waiting box. The worker writes it before invoking showWaitingDialog or
        /// changeWaitingDialog, which read it on the UI thread.
        /// </summary>
        string stateNow;
        /// <summary>
        /// Screen DPI divided by 100. All layout offsets below are written in units scaled by these
        /// factors.
        /// </summary>
        float xRes;
        float yRes;
        /// <summary>
        /// A value of 0 selects the site-wide popular lists through picoModel. Any other value
        /// loads that blog's posts through the web service, and the Options menu is removed.
        /// </summary>
        int _blogId;
        bool _privateBlog;

        #endregion
        #region "Controls"

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        #endregion

        private picobloggerWebService.PicoWebservice30 pico;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;

        /// <summary>
        /// homeType 0 builds the posts view; any other value builds the videos view. dates is
        /// appended to parentType and also decides which day-range menu item starts disabled: "7"
        /// disables Last Week, "30" disables Last Month, and any other value disables All Time.
        /// </summary>
        public MostPopular(int homeType, string dates,int blogId, bool privateBlog)
        {
            HomePageType = homeType;
            _blogId = blogId;
            _privateBlog = privateBlog;
            // Replaces the shared picoModel timer with a new one whose ticks go to this form's
            // t_Tick. The counter in picoModel.timerCheck is shared with that timer as well.
            PicoSplash.picoModel.t = new System.Windows.Forms.Timer();
            PicoSplash.picoModel.t.Interval = 500;
            PicoSplash.picoModel.t.Tick += new EventHandler(t_Tick);

            timerLoadPost = new System.Windows.Forms.Timer();
            timerLoadPost.Interval = 1500;
            timerLoadPost.Tick += new EventHandler(timerLoadPost_Tick);

            // Despite its name, this holds the folder of the running assembly's first module, not
            // the user's documents folder.
            myDocumentsPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            // InitializeComponent must run first because UpdateUI writes to the menu items it
            // creates.
            this.InitializeComponent();
            this.UpdateUI();

            if (HomePageType == 0)
            {
                Text = "Most Popular";
                parentType = "MostPopular" + dates;

                panel1.BackColor = Color.White;
            }
            else
            {
                Text = "Most Popular Videos";
                parentType = "MostPopularVideo" + dates;
                panel1.BackColor = Color.Black;
            }

            if (_blogId == 0)
            {
                if (dates.Equals("7"))
                {
                    menuItem3.Enabled = false;
                    menuItem4.Enabled = true;
                    menuItem5.Enabled = true;
                }
                else if (dates.Equals("30"))
                {
                    menuItem3.Enabled = true;
                    menuItem4.Enabled = false;
                    menuItem5.Enabled = true;

                }
                else
                {
                    menuItem3.Enabled = true;
                    menuItem4.Enabled = true;
                    menuItem5.Enabled = false;
                }

            }
            else
            {
                // With a single blog there is no day range to choose, so the whole Options submenu
                // is removed.
                mainMenu1.MenuItems.Remove(menuItem2);
            }


            // DPI is read from a throwaway Graphics. Dividing by 100 makes, for example, a DpiX of
            // 200 give xRes = 2.
            Graphics g = this.CreateGraphics();
            xRes = g.DpiX / 100;
            yRes = g.DpiY / 100;
            g.Dispose();

            Width = Screen.PrimaryScreen.WorkingArea.Width;
            // The height is reduced by the form's top position so that the form ends at the bottom
            // of the working area.
            Height = Screen.PrimaryScreen.WorkingArea.Height - Location.Y ;

            panel1.Width = Width;
            panel1.Height = Height;

            //title
            panel2.Size = new System.Drawing.Size(0,0);
            // panel2 is the pop-up label. It starts at zero size, and showLabel gives it its real
            // size and position.
            panel2.Paint += new PaintEventHandler(panel2_Paint);

            // Cells are 50 scaled pixels wide with a 20-pixel margin. With xRes = 2 and Width 480
            // this gives (480 - 40) / 100 = 4 columns.
            maxCoulmn = (Width - (int)(xRes * 20)) / (int)(xRes * 50);
            // Rows are 40 scaled pixels high. Room for reduceHeight and a 30-pixel margin is left
            // below the grid.
            maxRows = maxRows = (Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 30)) / (int)(yRes * 40);
            // The grid height leaves reduceHeight plus 12 scaled pixels for the pager panel placed
            // below it.
            gridList = new GenericGridList(Width, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 12), maxRows, maxCoulmn, parentType, HomePageType);
            gridList.ParentHeight = panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 12);
            gridList.ParentWidth = panel1.Width;

            gridList.Size = new System.Drawing.Size( panel1.Width, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 10));
            gridList.Location = new Point(0, 0);
            // Leftover width is spread evenly over the columns. With the 480-wide, xRes = 2
            // example and 4 columns, each cell gains (480 - 40 - 400) / 4 = 10 pixels.
            gridList.AddedLengthX = (gridList.Width - (int)(xRes * 20) - (int)(xRes * 50) * maxCoulmn) / maxCoulmn;
            gridList.AddedLengthY = (gridList.Height - (int)(yRes * 20) - (int)(yRes * 40) * maxRows) / maxRows;
            panel1.Controls.Add(gridList);

            // Recomputed from the grid's actual size with a 20-pixel row margin. These are the
            // values used for PageSize and for key navigation from now on.
            maxCoulmn = (gridList.Width - (int)(xRes * 20)) / (int)(xRes * 50); ;
            maxRows = (gridList.Height - (int)(yRes * 20)) / (int)(yRes * 40); ;

            panel3 = new customPanel();
            panel3.Visible = false;
            panel3.Paint += new PaintEventHandler(panel3_Paint);
            panel3.KeyDown += new KeyEventHandler(panel3_KeyDown);
            panel1.Controls.Add(panel3);
            // The pager spans the width minus a 5-pixel inset on each side and sits 3 scaled
            // pixels below the grid.
            panel3.Size = new System.Drawing.Size(Width - 2 * (int)(xRes * 5), PicoSplash.picoModel.reduceHeight + (int)(6 * yRes));
            panel3.Location = new System.Drawing.Point((int)(xRes * 5), gridList.Height + (int)(3 * yRes));

            // The waiting box starts with its animation off. showWaitingDialog later gives it a
            // position and size and starts the animation.
            waitBox = new CustomWaiting(HomePageType);
            waitBox.startAnimation.Enabled = false;
            panel1.Controls.Add(waitBox);

            // PageSize must be set before the worker thread starts, because the request URL and
            // the loop bound both read it.
            gridList.PageSize = maxCoulmn * maxRows;

            // The first page is loaded off the UI thread. Every UI update in that method is made
            // through Invoke.
            thGrid = new Thread(new ThreadStart(loadGridListImages));
            thGrid.Start();
            Focus();
        }

        /// <summary>
        /// Replaces the designer's fixed menu captions with strings from the resource manager. If a
        /// key is missing, GetString returns null.
        /// </summary>
        private void UpdateUI()
        {
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("LastWeekMenue");
            menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("LastMonthMenue");
            menuItem5.Text = PicoSplash.picoModel.picoResourceManager.GetString("AllTimeMenue");
        }
        /// <summary>
        /// Handles the keys while focus is on the pager. Leaving the pager upward or to the left
        /// sets the grid's selection to the last item of the current page; Return on a button moves
        /// the page; Right moves from "&lt;&lt;" to "&gt;&gt;". The final Invalidate lets
        /// panel3_Paint correct the selection on the first or last page.
        /// </summary>
        private void panel3_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    gridList.Focus();
                    if (selectedControlIndex == 2)
                    {
                        // Leaving ">>" upward selects the last cell of the last row.
                        // With 10 items in 4 columns this is column 1 of row 2.
                        gridList.SelectedCoulmn = ((gridList.GridListImages.Count - 1) % maxCoulmn);
                        
                    }
                    else
                    {
                        gridList.SelectedCoulmn = 0;
                    }

                    // Row of the last item, e.g. 10 items in 4 columns gives row 9 / 4 = 2.
                    gridList.SelectedRow = ((gridList.GridListImages.Count - 1) / maxCoulmn);
                    gridList.Invalidate();
                    selectedControlIndex = 0;
                    break;

                case Keys.Return:
                    if (selectedControlIndex == 2)
                    {
                        if (gridList.PageIndex < gridList.TotalPages)
                        {
                            // Stopping and starting the timer restarts its 1500 ms wait, so
                            // several quick page changes end in a single load.
                            timerLoadPost.Enabled = false;
                            // PrevPageIndex keeps the page that was shown before the change.
                            gridList.PrevPageIndex = gridList.PageIndex;
                            gridList.PageIndex++;
                            panel3.Invalidate();
                            timerLoadPost.Enabled = true;
                        }

                    }
                    else if (selectedControlIndex == 1)
                    {
                        if (gridList.PageIndex > 1)
                        {
                            timerLoadPost.Enabled = false;
                            gridList.PrevPageIndex = gridList.PageIndex;
                            gridList.PageIndex--;
                            panel3.Invalidate();
                            timerLoadPost.Enabled = true;
                        }

                    }
                    break;
                case Keys.Left:
                    // From ">>" focus moves to "<<". On the first page panel3_Paint sets it back
                    // to 2, because "<<" is disabled there.
                    if (selectedControlIndex == 2)
                    {
                        selectedControlIndex = 1;
                        panel3.Invalidate();

                    }
                    else
                    {
                        gridList.Focus();
                        // From "<<" (or from the grid), Left leaves the pager and selects the last
                        // item of the page.
                        gridList.SelectedCoulmn = ((gridList.GridListImages.Count - 1) % maxCoulmn);
                        gridList.SelectedRow = ((gridList.GridListImages.Count - 1) / maxCoulmn);
                        gridList.Invalidate();
                        selectedControlIndex = 0;

                    }

                    break;

                case Keys.Right:

                    if (selectedControlIndex == 1)
                    {
                        // The index changes only here. The repaint at the end of the method draws
                        // the new highlight.
                        selectedControlIndex = 2;
                        
                    }
                    break;

            }
            panel3.Invalidate();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke and copies the worker's current state text into the
        /// waiting box.
        /// </summary>
        private void changeWaitingDialog(object sender, EventArgs e)
        {
            waitBox.State = stateNow;
            panel3.Invalidate();
        }

        /// <summary>
        /// Disables the whole form while a load runs, so keys and clicks do not reach the grid or
        /// pager. The box covers everything from the pager's top edge down, and the item label is
        /// hidden.
        /// </summary>
        private void showWaitingDialog(object sender, EventArgs e)
        {
            this.Enabled = false;
            waitBox.homePageIndex = HomePageType;
            waitBox.Location = new Point(0, panel3.Location.Y);
            waitBox.Size = new System.Drawing.Size(Width, Height - panel3.Location.Y);
            panel2.Visible = false;
            waitBox.Visible = true;
            waitBox.State = stateNow;
            waitBox.BringToFront();
            waitBox.startAnimation.Enabled = true;
        }

        /// <summary>
        /// Undoes showWaitingDialog: the box is hidden, the form is enabled again and focus returns
        /// to the grid with no pager button selected.
        /// </summary>
        private void hideWaitingDialog(object sender, EventArgs e)
        {
            selectedControlIndex = 0;
            waitBox.startAnimation.Enabled = false;
            waitBox.Visible = false;
            this.Enabled = true;
            gridList.Focus();
            gridList.Invalidate();
            panel3.Invalidate();
        }


        /// <summary>
        /// Runs on a worker thread. It fetches the page at gridList.PageIndex with
        /// gridList.PageSize items, then invokes the UI steps in this order: waiting box, state
        /// change, putGridValues, then refreshGridlist or hideGridList, and finally
        /// hideWaitingDialog.
        /// </summary>
        private void loadGridListImages()
        {
            try
            {
                loadingRuning = true;

                stateNow = "Downloading";



                this.Invoke(new EventHandler(showWaitingDialog));

                // Site-wide lists get their URL from parentType. If parentType matches none of the
                // six branches, gridListReqStr keeps whatever value it had before.
                if (_blogId == 0)
                {
                    if (parentType == "MostPopular")
                    {
                        // The posts and videos endpoints differ in path. The 7- and 30-day
                        // variants only add a days parameter.
                        PicoSplash.picoModel.gridListReqStr = "Webservices/rest/RestWebService.aspx/posts/mostpopular?page=" + gridList.PageIndex.ToString() + "&itemsperpage=" + gridList.PageSize.ToString();

                    }
                    else if (parentType == "MostPopular7")
                    {
                        PicoSplash.picoModel.gridListReqStr = "Webservices/rest/RestWebService.aspx/posts/mostpopular?page=" + gridList.PageIndex.ToString() + "&itemsperpage=" + gridList.PageSize.ToString() + "&days=7";
                    }
                    else if (parentType == "MostPopular30")
                    {
                        PicoSplash.picoModel.gridListReqStr = "Webservices/rest/RestWebService.aspx/posts/mostpopular?page=" + gridList.PageIndex.ToString() + "&itemsperpage=" + gridList.PageSize.ToString() + "&days=30";
                    }
                    else if (parentType == "MostPopularVideo")
                    {
                        PicoSplash.picoModel.gridListReqStr = "webservices/rest/restwebservice.aspx/posts/popular/videos?page=" + gridList.PageIndex.ToString() + "&itemsperpage=" + gridList.PageSize.ToString();
                    }
                    else if (parentType == "MostPopularVideo7")
                    {
                        PicoSplash.picoModel.gridListReqStr = "webservices/rest/restwebservice.aspx/posts/popular/videos?page=" + gridList.PageIndex.ToString() + "&itemsperpage=" + gridList.PageSize.ToString() + "&days=7";
                    }
                    else if (parentType == "MostPopularVideo30")
                    {
                        PicoSplash.picoModel.gridListReqStr = "webservices/rest/restwebservice.aspx/posts/popular/videos?page=" + gridList.PageIndex.ToString() + "&itemsperpage=" + gridList.PageSize.ToString() + "&days=30";
                    }
                    // picoModel.loadPosts performs the request and returns the totals and the page
                    // items through the out parameters. These are stored in fields for
                    // putGridValues.
                    PicoSplash.picoModel.loadPosts(gridList.gridWidth, gridList.gridHeight, gridList.PageIndex, gridList.PageSize, out TN, out TP, out Images);

                }
                else
                {
                    try
                    {
                        pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                        PicoBlogger.picobloggerWebService.Post[] posts;
                        // The two PostSearch calls differ only in one argument, 0 for a private
                        // blog and 1 otherwise.
                        if (_privateBlog)
                        {
                            pico.PostSearch("", false, false, "", "", false, "", "", null, 2, 1, gridList.PageIndex, gridList.PageSize,
                    _blogId.ToString(), 7, 0, 0, out posts, out TN);
                        }
                        else
                        {
                            pico.PostSearch("", false, false, "", "", false, "", "", null, 2, 1, gridList.PageIndex, gridList.PageSize,
                    _blogId.ToString(), 7, 1, 0, out posts, out TN);
                        }
                        // In the blog case the grid's list is refilled here, so putGridValues
                        // leaves GridListImages alone when _blogId is non-zero.
                        gridList.GridListImages.Clear();
                        // Page count rounded up: TN = 23 with PageSize 10 gives 2 + 1 = 3 pages,
                        // and TN = 20 gives exactly 2.
                        TP = TN % gridList.PageSize > 0 ? TN / gridList.PageSize + 1 : TN / gridList.PageSize;
                        // At most one page of results is copied, even if the service returns more.
                        for (int i = 0; i < Math.Min(posts.Length, gridList.PageSize); i++)
                        {
                            PostEntry entry = new PostEntry();
                            entry.id = posts[i].Id;
                            entry.contentType = posts[i].ContentType;
                            entry.titel = posts[i].Title;
                            String _time = posts[i].CreationTime;
                            // CreationTime is read as fixed-width digits: four for the year, then
                            // two each for month, day, hour, minute and second. A shorter or
                            // non-numeric string throws, and the outer catch handles it.
                            entry.creationTime = new DateTime(int.Parse(_time.Substring(0, 4)), int.Parse(_time.Substring(4, 2)), int.Parse(_time.Substring(6, 2)), int.Parse(_time.Substring(8, 2)), int.Parse(_time.Substring(10, 2)), int.Parse(_time.Substring(12, 2)));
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
                    }
                    catch (Exception ex)
                    {
                        // Rethrows to the outer catch, which clears loadingRuning and hides the
                        // waiting box.
                        throw;
                    }
                }

                stateNow = "Loading";
                this.Invoke(new EventHandler(changeWaitingDialog));

                this.Invoke(new EventHandler(putGridValues));

                // With no results, the grid is hidden instead of being refreshed.
                if (gridList.TotalNumber > 0)
                {
                    this.Invoke(new EventHandler(refreshGridlist));

                }
                else
                {
                    //show label "No Posts"
                    this.Invoke(new EventHandler(hideGridList));

                }

                // loadingRuning is cleared only after the UI is enabled again. If an exception is
                // thrown, the catch below clears the flag and enables the UI.
                this.Invoke(new EventHandler(hideWaitingDialog));
                loadingRuning = false;
            }
            catch (Exception ex)
            {
                // Any failure in the load ends here. The flag is cleared so later loads can start.
                loadingRuning = false;
                try
                {
                    // If Invoke itself fails, for example because the form has already been
                    // closed, the error is ignored.
                    this.Invoke(new EventHandler(hideWaitingDialog));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread and copies the totals that the worker stored in TN and TP.
        /// </summary>
        void putGridValues(object sender, EventArgs e)
        {
            gridList.TotalNumber = TN;
            gridList.TotalPages = TP;

            if (_blogId == 0)
            {
                gridList.GridListImages = Images;

            }

        }

        void hideGridList(object sender, EventArgs e)
        {
            gridList.Visible = false;
        }

        /// <summary>
        /// Resets the selection to the first cell. The pager is shown only when there is more than
        /// one page, then the grid is told to load its images.
        /// </summary>
        void refreshGridlist(object sender, EventArgs e)
        {
            gridList.Visible = true;
            gridList.SelectedCoulmn = 0;
            gridList.SelectedRow = 0;

            // TotalPages is computed again from TotalNumber with the same rounded-up division,
            // which overwrites the value from putGridValues.
            gridList.TotalPages = gridList.TotalNumber % gridList.PageSize > 0 ? gridList.TotalNumber / gridList.PageSize + 1 : gridList.TotalNumber / gridList.PageSize;
            if (gridList.TotalPages > 1)
            {
                panel3.Visible = true;
                panel3.Invalidate();

            }
            else
            {
                panel3.Visible = false;
            }
            
            gridList.loadImages();
        }

        /// <summary>
        /// A one-shot tick: it starts a load for the already changed PageIndex unless one is
        /// running, and turns itself off either way. If a load is still running, the tick only
        /// stops the timer.
        /// </summary>
        private void timerLoadPost_Tick(object sender, EventArgs e)
        {
            if (!loadingRuning)
            {
                thGrid = new Thread(new ThreadStart(loadGridListImages));
                thGrid.Start();
            }
            timerLoadPost.Enabled = false;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Draws the pop-up label through an off-screen bitmap. Only the maxWidth by maxHeight area
        /// is filled and outlined. textLines must not be empty; getTextLines always adds the
        /// comments line, so after setTextLines the list is never empty.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bf;
            Graphics g;
            Rectangle r1 = this.ClientRectangle;
            bf = new Bitmap(r1.Width, this.ClientRectangle.Height);
            g = Graphics.FromImage(bf);

            g.FillRectangle(new SolidBrush(Color.FromArgb(221, 231, 161)), 0, 0, maxWidth, maxHeight);

            g.DrawRectangle(new Pen(Color.FromArgb(234, 224, 137)), 0, 0, maxWidth - 1, maxHeight - 1);

            g.DrawString((string)textLines[0], titleFont, new SolidBrush(Color.Black), 3, 2);

            for (int i = 1; i < textLines.Count; i++)
            {
                // Each body line goes one line height below the previous one. The height is
                // measured from "A" in the body font.
                g.DrawString((string)textLines[i], textFont, new SolidBrush(Color.Black),
                    3, (i) * (int)g.MeasureString("A", textFont).Height + 2);

            }

            e.Graphics.DrawImage(bf, 0, 0);
            bf.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Rebuilds the label lines from the grid's selected item, wrapping against the current
        /// maxWidth. showLabel calls it after choosing maxWidth.
        /// </summary>
        public void setTextLines()
        {
            textLines.Clear();
            getTextLines(gridList.ImageTitel, gridList.CrationTime, gridList.Author, gridList.NumComments, textFont, textLines, maxWidth);
        }

        /// <summary>
        /// Appends up to four lines to lines: the title, the creation time, "&lt;n&gt; Cmnts" and
        /// "by: &lt;author&gt;". An empty title or author adds no line. Each text grows one
        /// character at a time, and the first prefix whose measured width reaches wid is cut by
        /// three characters and ends with "...".
        /// </summary>
        public void getTextLines(string title, string creationTime, string Author, int numCom, Font font,
                                    ArrayList lines, int wid)
        {
            Graphics g;
            string remainingText, currentLine;
            bool breakNotNeeded = false;
            g = this.CreateGraphics();

            if (title != "")
            {
                // Prefixes run up to one character short of the whole string. If none of them
                // reaches wid, the whole title is added unchanged.
                for (int i = 1; i < title.Length; i++)
                {
                    currentLine = title.Substring(0, i);
                    if (currentLine.EndsWith("\n"))
                    {
                        // A prefix ending in a newline is added as its own line and the loop
                        // continues. Because breakNotNeeded is now set, the full title is not
                        // added afterwards.
                        lines.Add(currentLine);
                        breakNotNeeded = true;
                    }
                    else
                    {
                        SizeF extent = g.MeasureString(currentLine, font);
                        if (extent.Width >= wid)
                        {
                            // For example, if "Summer holiday" first reaches the width, the line
                            // becomes "Summer holi..." and the rest of the title is dropped.
                            currentLine = currentLine.Substring(0, currentLine.Length - 3);
                            currentLine = currentLine + "...";
                            lines.Add(currentLine);
                            breakNotNeeded = true;
                            break;
                        }
                    }
                }
                if (!breakNotNeeded)
                {
                    lines.Add(title);
                    breakNotNeeded = false;
                }
            }
            // The creation time has no empty check. An empty string skips the loop and adds an
            // empty line.
            breakNotNeeded = false;
            for (int i = 1; i < creationTime.Length; i++)
            {
                currentLine = creationTime.Substring(0, i);
                if (currentLine.EndsWith("\n"))
                {
                    lines.Add(currentLine);
                    breakNotNeeded = true;
                }
                else
                {
                    SizeF extent = g.MeasureString(currentLine, font);
                    if (extent.Width >= wid)
                    {
                        currentLine = currentLine.Substring(0, currentLine.Length - 3);
                        currentLine = currentLine + "...";
                        lines.Add(currentLine);
                        breakNotNeeded = true;
                        break;
                    }
                }
            }
            if (!breakNotNeeded)
            {
                lines.Add(creationTime);
                breakNotNeeded = false;
            }
            // The comments line is never measured or shortened.
            currentLine = (numCom.ToString() + " Cmnts");
            lines.Add(currentLine);
            breakNotNeeded = false;
            if (Author != "")
            {
                // The "by: " prefix is added before measuring, so it counts toward the width
                // limit.
                Author = "by: "+Author;
                for (int i = 1; i < Author.Length; i++)
                {
                    currentLine = Author.Substring(0, i);
                    if (currentLine.EndsWith("\n"))
                    {
                        lines.Add(currentLine);
                        breakNotNeeded = true;
                    }
                    else
                    {
                        SizeF extent = g.MeasureString(currentLine, font);
                        if (extent.Width >= wid)
                        {
                            currentLine = currentLine.Substring(0, currentLine.Length - 3);
                            currentLine = currentLine + "...";
                            lines.Add(currentLine);
                            breakNotNeeded = true;
                            break;
                        }
                    }
                }
                if (!breakNotNeeded)
                {
                    lines.Add(Author);
                    breakNotNeeded = false;
                }
            }
            g.Dispose();
        }

        /// <summary>
        /// Counts ticks of the shared 500 ms timer in picoModel.timerCheck. Tick 1 hides the label,
        /// tick 2 shows it if the page has items, and tick 8 hides it, stops the timer and resets
        /// the count. The label therefore appears about 1 s after the count starts from 0 and stays
        /// for about 3 s.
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
                if (PicoSplash.picoModel.timerCheck == 2)
                {
                    if (gridList.GridListImages.Count > 0)
                    {
                        showLabel();
                    }
                }
                if (PicoSplash.picoModel.timerCheck == 8)
                {
                    PicoSplash.picoModel.t.Enabled = false;
                    PicoSplash.picoModel.timerCheck = 0;
                    this.Invoke(new EventHandler(hideLabel));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Anchors the label at the selected image's position and lets it grow toward the larger
        /// half of the screen. The image's quadrant sets the room available, which is then reduced
        /// to the measured text size, and the quadrant also decides which corner sits at the image.
        /// </summary>
        private void showLabel()
        {
            panel2.Visible = true;
            if (gridList.ImagePostion.X <= (Width / 2) && gridList.ImagePostion.Y <= (Height / 2))
            {
                maxWidth = Width - gridList.ImagePostion.X;
                maxHeight = Height - PicoSplash.picoModel.reduceHeight - gridList.ImagePostion.Y;
            }
            else if (gridList.ImagePostion.X > (Width / 2) && gridList.ImagePostion.Y <= (Height / 2))
            {
                // In the right half, the label extends leftward, so the room is the X coordinate
                // itself.
                maxWidth = gridList.ImagePostion.X;
                maxHeight = Height - PicoSplash.picoModel.reduceHeight - gridList.ImagePostion.Y;
            }
            else if (gridList.ImagePostion.X <= (Width / 2) && gridList.ImagePostion.Y > (Height / 2))
            {
                maxWidth = Width - gridList.ImagePostion.X;
                maxHeight = gridList.ImagePostion.Y;
            }
            else if (gridList.ImagePostion.X > (Width / 2) && gridList.ImagePostion.Y > (Height / 2))
            {
                maxWidth = gridList.ImagePostion.X;
                maxHeight = gridList.ImagePostion.Y;
            }

            setTextLines();

            // The longest line is chosen by character count, not by measured pixel width.
            string longest = (string)textLines[0];

            for (int i = 1; i < textLines.Count; i++)
            {
                if (longest.Length < ((string)textLines[i]).Length)
                    longest = (string)textLines[i];
            }
            Graphics g1 = this.CreateGraphics();
            ;
            int width, height;
            if (longest == (string)textLines[0])
            {
                // If the title is the longest line it is measured in the bold title font. The
                // height is one line height times the number of lines, plus 5.
                width = (int)((g1.MeasureString(longest, titleFont).Width)) + 10;
                height = (int)((g1.MeasureString(longest, titleFont).Height) * (textLines.Count)) + 5;
            }
            else
            {
                width = (int)((g1.MeasureString(longest, textFont).Width)) + 10;
                height = (int)((g1.MeasureString(longest, textFont).Height) * (textLines.Count)) + 5;
            }
            g1.Dispose();
            // maxWidth and maxHeight only shrink, so the label never exceeds the room found above.
            if (height < maxHeight)
                maxHeight = height;
            if (width < maxWidth)
                maxWidth = width;
            panel2.Visible = true;
            if (gridList.ImagePostion.X <= (Width / 2) && gridList.ImagePostion.Y <= (Height / 2))
            {
                panel2.Location = new System.Drawing.Point(gridList.ImagePostion.X, gridList.ImagePostion.Y);
            }
            else if (gridList.ImagePostion.X > (Width / 2) && gridList.ImagePostion.Y <= (Height / 2))
            {
                // For example, with the image at X = 180 on a 240-wide form and a 100-pixel label,
                // the label is placed at X = 80 so that its right edge touches the image.
                panel2.Location = new System.Drawing.Point(gridList.ImagePostion.X - maxWidth, gridList.ImagePostion.Y);
            }
            else if (gridList.ImagePostion.X <= (Width / 2) && gridList.ImagePostion.Y > (Height / 2))
            {
                panel2.Location = new System.Drawing.Point(gridList.ImagePostion.X, gridList.ImagePostion.Y - maxHeight);
            }
            else if (gridList.ImagePostion.X > (Width / 2) && gridList.ImagePostion.Y > (Height / 2))
            {
                panel2.Location = new System.Drawing.Point(gridList.ImagePostion.X - maxWidth, gridList.ImagePostion.Y - maxHeight);
            }
            panel2.Size = new System.Drawing.Size(maxWidth, maxHeight);
        }

        private void hideLabel(object sender, EventArgs e)
        {
            panel2.Visible = false;
        }

        /// <summary>
        /// Paints the pager. The first block keeps a button selection off a disabled button: on
        /// page 1 it forces "&gt;&gt;", and on the last page it forces "&lt;&lt;".
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            if (selectedControlIndex == 1 || selectedControlIndex == 2)
            {
                if (gridList.PageIndex == 1)
                {
                    selectedControlIndex = 2;
                }
                else if (gridList.PageIndex == gridList.TotalPages)
                {
                    selectedControlIndex = 1;
                }
            }

            Graphics g1 = this.CreateGraphics();
            float xRes = g1.DpiX / 100;
            float yRes = g1.DpiY / 100;
            g1.Dispose();
            Bitmap bf = new Bitmap(panel3.Width, panel3.Height);
            Graphics g = Graphics.FromImage(bf);
             if (HomePageType == 0)
             {
                 g.FillRectangle(new SolidBrush(Color.White), panel3.ClientRectangle);
             }
             else
             {
                 g.FillRectangle(new SolidBrush(Color.Black), panel3.ClientRectangle);
             }
            

            int row;
            // Button height comes from the paging font, but the button width is measured with the
            // form's own font.
            SizeF extent = g.MeasureString("<<", PicoSplash.picoModel.paggingFont);
            row = (int)(extent.Height);

            int widthOfAcrrow = (int)g.MeasureString("<<",this.Font).Width ;
            int pageWidth = (int)g.MeasureString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont).Width;
            // top and left of rectangles

            int tcRectangle = ((panel3.Height - row)/ 2) - 2;
            int tcText = (panel3.Height - row) / 2;
            if (HomePageType == 0)
            {
                // A usable "<<" button is filled when selected and drawn with a double outline
                // otherwise. On page 1 it is drawn as a grey disabled box.
                if (gridList.PageIndex > 1)
                {
                    if (selectedControlIndex == 1)
                    {
                        g.FillRectangle(bActiveShowD, 1, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, tcText);
                    }
                    else
                    {
                        g.DrawRectangle(pDash, 1, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawRectangle(pDash,2, tcRectangle + 1, widthOfAcrrow + 3, row + 3);
                        g.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowD, 4, tcText);
                    }
                }
                else
                {
                    g.FillRectangle(new SolidBrush(Color.LightGray), 1, tcRectangle, widthOfAcrrow + 5, row + 5);
                    g.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, tcText);
                    
                }
                // The page caption is centred on the form width, not on the pager width.
                g.DrawString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont, bActiveShowD,
                    (Width - pageWidth)/2,
                    tcText);
                if (gridList.PageIndex < gridList.TotalPages)
                {
                    if (selectedControlIndex == 2)
                    {
                        // The ">>" box spans from panel3.Width - arrow width - 8 to panel3.Width -
                        // 3, mirroring the "<<" box that starts at x = 1.
                        g.FillRectangle(bActiveShowD, panel3.Width - widthOfAcrrow - 8, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), (int)(panel3.Width - widthOfAcrrow - 4), tcText);
                    }
                    else
                    {
                        g.DrawRectangle(pDash, panel3.Width - widthOfAcrrow - 8, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawRectangle(pDash, panel3.Width - widthOfAcrrow - 7, tcRectangle + 1, widthOfAcrrow + 3, row + 3);
                        g.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowD, (int)(panel3.Width - widthOfAcrrow - 4), tcText);
                    }
                }
                else
                {
                    g.FillRectangle(new SolidBrush(Color.LightGray), panel3.Width - widthOfAcrrow - 8, tcRectangle, widthOfAcrrow + 5, row + 5);
                    g.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), (int)(panel3.Width - widthOfAcrrow - 4), tcText);

                }

            }
            else
            {
                // The video page uses the same layout with red for the selected button, a grey
                // outline and white text on black.
                if (gridList.PageIndex > 1)
                {
                    if (selectedControlIndex == 1)
                    {
                        g.FillRectangle(new SolidBrush(Color.Red), 1, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowV, 4, tcText);
                    }

                    else
                    {
                        g.DrawRectangle(pVideo, 1, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawRectangle(pVideo, 2, tcRectangle + 1, widthOfAcrrow + 3, row + 3);
                        g.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowV, 4, tcText);
                    }
                }
                else
                {
                    g.FillRectangle(new SolidBrush(Color.Gray), 1, tcRectangle, widthOfAcrrow + 5, row + 5);
                    g.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowV, 4, tcText);
                }
                g.DrawString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont, bActiveShowV,
                    (Width - pageWidth) / 2,
                    tcText);
                if (gridList.PageIndex < gridList.TotalPages)
                {
                    if (selectedControlIndex == 2)
                    {
                        g.FillRectangle(new SolidBrush(Color.Red), panel3.Width - widthOfAcrrow - 8, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowV, (int)(panel3.Width - widthOfAcrrow - 4), tcText);
                    }
                    else
                    {
                        g.DrawRectangle(pVideo, panel3.Width - widthOfAcrrow - 8, tcRectangle, widthOfAcrrow + 5, row + 5);
                        g.DrawRectangle(pVideo, panel3.Width - widthOfAcrrow - 7, tcRectangle + 1, widthOfAcrrow + 3, row + 3);
                        g.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowV, (int)(panel3.Width - widthOfAcrrow - 4), tcText);
                    }
                }
                else
                {
                    g.FillRectangle(new SolidBrush(Color.Gray), panel3.Width - widthOfAcrrow - 8, tcRectangle, widthOfAcrrow + 5, row + 5);
                    g.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowV, (int)(panel3.Width - widthOfAcrrow - 4), tcText);
                }
            }
            e.Graphics.DrawImage(bf, 0, 0);
            bf.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Keys that reach the form itself go to the grid's own navigation.
        /// </summary>
        private void MostPopular_KeyDown(object sender, KeyEventArgs e)
        {
            gridList.goWithKey(e);
        }

        /// <summary>
        /// Switches to the last 7 days and starts again from page 1. The chosen item is disabled,
        /// so the current range cannot be selected twice.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            if (HomePageType == 0)
            {
                parentType = "MostPopular7";
            }
            else
            {
                parentType = "MostPopularVideo7";
            }
            menuItem3.Enabled = false;
            menuItem4.Enabled = true;
            menuItem5.Enabled = true;
            gridList.PageIndex = 1;
            if (thGrid != null)
            {
                // Clearing the reference does not stop a thread that is already running. It only
                // lets a new one be created.
                thGrid = null;
            }
            thGrid = new Thread(new ThreadStart(loadGridListImages));
            thGrid.Start();
        }

        /// <summary>
        /// The same switch for the last 30 days.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            if (HomePageType == 0)
            {
                parentType = "MostPopular30";
            }
            else
            {
                parentType = "MostPopularVideo30";
            }
            menuItem3.Enabled = true;
            menuItem4.Enabled = false;
            menuItem5.Enabled = true;
            gridList.PageIndex = 1;
            if (thGrid != null)
            {
                thGrid = null;
            }
            thGrid = new Thread(new ThreadStart(loadGridListImages));
            thGrid.Start();
        }

        /// <summary>
        /// The same switch for all time, which uses a parentType with no days suffix.
        /// </summary>
        private void menuItem5_Click(object sender, EventArgs e)
        {
            if (HomePageType == 0)
            {
                parentType = "MostPopular";
            }
            else
            {
                parentType = "MostPopularVideo";
            }
            menuItem3.Enabled = true;
            menuItem4.Enabled = true;
            menuItem5.Enabled = false;
            gridList.PageIndex = 1;
            if (thGrid != null)
            {
                thGrid = null;
            }
            thGrid = new Thread(new ThreadStart(loadGridListImages));
            thGrid.Start();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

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
        /// Designer layout: the Back item and the Options submenu with its three day-range items,
        /// panel1 as the main area holding the hidden label panel2, and the form-level KeyDown
        /// handler. The captions set here are replaced by UpdateUI, and the sizes by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            //mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            //
            //menuItem1
            //
            this.menuItem1.Text ="Back";
            this.menuItem1.Click +=new EventHandler(menuItem1_Click);
            //
            //menuItem2
            //
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.Text = "Options";
            //
            //menuItem3
            //
            this.menuItem3.Text= "Last Week";
            this.menuItem3.Click+=new EventHandler(menuItem3_Click);
            //
            //menuItem4
            //
            this.menuItem4.Text= "Last Month";
            this.menuItem4.Click+=new EventHandler(menuItem4_Click);
            //
            //menuItem5
            //
            this.menuItem5.Text= "All Time";
            this.menuItem5.Click +=new EventHandler(menuItem5_Click);
            //
            //panel1
            //
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 196);
            //
            //panel2
            //
            this.panel2.Location = new System.Drawing.Point(61, 71);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(100, 30);
            this.panel2.Visible = false;
            //
            //MostPopular
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(169, 173);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "MostPopular";
            this.Text = "MostPopular";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MostPopular_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
