/*
 * Shows search results as a paged grid of posts, with a paging bar (panel3) and a pop-up detail
 * label (panel2). When there are results, the constructor sizes the grid from the screen and DPI
 * and starts loadGridListImages on a worker thread. That thread turns each Post into a PostEntry
 * and uses Invoke to show the waiting box, refresh the grid and hide the box, in that order. Enter
 * on the paging bar changes PageIndex and arms timerLoadPost, whose tick fetches the new page
 * through the parent form and then reloads the grid or reverts the page. The shared model timer
 * drives t_Tick, which shows and later hides panel2 with details of the selected post.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using PicoBlogger.picobloggerWebService;
using System.Threading;
using Microsoft.WindowsMobile.PocketOutlook;
using Timer = System.Windows.Forms.Timer;

namespace PicoBlogger
{
    public class PostSearchResult : PicoForm
    {
        #region Variables
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private Panel panel1;
        private Label label1;

        /// <summary>
        /// Grid of result entries. The paging handlers here read and write its PageIndex,
        /// PrevPageIndex, TotalPages and selected row and column.
        /// </summary>
        public GenericGridList gridList;
        int maxRows;
        int maxCoulmn;

        public string myDocumentsPath;

        /// <summary>
        /// Fires 1.5 seconds after a page change and then disables itself in its own tick, so each
        /// change leads to one fetch.
        /// </summary>
        public Timer timerLoadPost;


        public Panel panel2;

        /// <summary>
        /// Detail lines for panel2, rebuilt by setTextLines: the title if it is not empty, the
        /// creation time, the comment count, and the author if it is not empty.
        /// </summary>
        ArrayList textLines = new ArrayList();
        Font textFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Regular);
        Font titleFont = new Font(FontFamily.GenericSerif, 7, FontStyle.Bold);

        /// <summary>
        /// Size of panel2. showLabel first sets these to the room available next to the image and
        /// then shrinks them to the measured text.
        /// </summary>
        public int maxHeight;
        public int maxWidth;

        PicoSearch parentForm;

        public int addedLengthX = 0;
        public int addedLengthY = 0;
        public Post[] drawPosts;
        /// <summary>
        /// Status text passed from the worker thread to the Invoke callbacks that update waitBox.
        /// </summary>
        private string stateNow;
        private CustomWaiting waitBox;

        SolidBrush bActiveControl = new SolidBrush(SystemColors.Control);
        SolidBrush bActiveShow = new SolidBrush(SystemColors.ActiveCaption);
        SolidBrush b = new SolidBrush(Color.White);
        Pen p = new Pen(Color.LightGray);
        public customPanel panel3;
        /// <summary>
        /// Keyboard position in the paging area: 0 is the grid, 1 is the previous-page button and 2
        /// is the next-page button.
        /// </summary>
        public int selectedControlIndex;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.panel2 = new Panel();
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
            this.panel1.Controls.Add(this.panel2);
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
            // panel2
            // 
            this.panel2.Location = new Point(70, 77);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(100, 30);
            this.panel2.Visible = false;
            this.panel2.Paint += new PaintEventHandler(this.panel2_Paint);
            // 
            // PostSearchResult
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "PostSearchResult";
            this.Text = "PostSearchResult";
            this.Activated += new System.EventHandler(this.PostSearchResult_Activated);
            this.KeyDown += new KeyEventHandler(this.PostSearchResult_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="resultPosts"></param>
        /// <param name="total"></param>
        /// <param name="parent"></param>
        public PostSearchResult(Post[] resultPosts, int total, PicoSearch parent)
        {

            //Header
            #region Header
            PicoSplash.picoModel.t = new Timer();
            // The shared model's timer is replaced with a new one wired to this form. At 500 ms
            // per tick, t_Tick's counts of 2 and 8 mean about one and four seconds.
            PicoSplash.picoModel.t.Interval = 500;
            PicoSplash.picoModel.t.Tick += new System.EventHandler(t_Tick);
            #endregion
            

            parentForm = parent;
            drawPosts = resultPosts;
            timerLoadPost = new Timer();
            timerLoadPost.Interval = 1500;
            timerLoadPost.Tick += new System.EventHandler(timerLoadPost_Tick);
            Graphics g = CreateGraphics();
            // The scale factors are relative to 100 dpi, so a 96 dpi screen gives 0.96, and a
            // 20-pixel margin becomes (int)(0.96 * 20) = 19.
            float deviceDpiX = (g.DpiX) / 100;
            float deviceDpiY = (g.DpiY) / 100;
            g.Dispose();

            InitializeComponent();
            UpdateUI();


            Width = Screen.PrimaryScreen.WorkingArea.Width;
            Height = Screen.PrimaryScreen.WorkingArea.Height - Location.Y;
            // This must come after UpdateUI, which sets Text to the localized title; the result
            // count is appended in parentheses.
            Text = Text + " (" + total + ")";

            panel1.Width = Width;
            panel1.Height = Height;

            gridList = new GenericGridList(Width, Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 10), maxRows, maxCoulmn,
                "PostSearch", 0);

            // Example at 0.96 scale with Width 240: (240 - 19) / 48 = 4 columns.
            maxCoulmn = (Width - ((int)(deviceDpiX * 20))) / ((int)(deviceDpiX * 50));
            maxRows = (Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 30)) / ((int)(deviceDpiY * 40));

            // Leftover width is spread over the columns: (240 - 19 - 48 * 4) / 4 = 7 extra pixels
            // per column in the example above.
            addedLengthX = (Width - ((int)(deviceDpiX * 20)) - ((int)(deviceDpiX * 50)) * maxCoulmn) / maxCoulmn;
            addedLengthY = (Height - PicoSplash.picoModel.reduceHeight - ((int)(deviceDpiY * 30)) - ((int)(deviceDpiY * 40)) * maxRows) / maxRows;

            panel3 = new customPanel();
            panel3.Visible = false;
            panel3.Paint += new PaintEventHandler(panel3_Paint);

            panel3.KeyDown += new KeyEventHandler(panel3_KeyDown);

            panel1.Controls.Add(panel3);
            panel1.Controls.Add(gridList);

            waitBox = new CustomWaiting(0);
            waitBox.startAnimation.Enabled = false;
            waitBox.Visible = false;
            panel1.Controls.Add(waitBox); 
            gridList.TotalNumber = total;
            // One page holds exactly one screenful of cells, for example 4 columns by 4 rows gives
            // 16 posts.
            gridList.PageSize = maxCoulmn * maxRows;
            if (gridList.TotalNumber > 0)
            {
                gridList.Visible = true;
                panel3.Visible = true;
                label1.Visible = false;
                gridList.ParentHeight = panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 10);
                gridList.ParentWidth = Width;
                gridList.Size = new Size(Width, panel1.Height - PicoSplash.picoModel.reduceHeight - (int)(deviceDpiY * 10));
                gridList.Location = new Point(0, 0);
                gridList.Invalidate();

                // The paging bar is inset 5 scaled pixels on each side and sits 3 scaled pixels
                // below the grid.
                panel3.Size = new Size(Width - (int)(5 * deviceDpiX) * 2, PicoSplash.picoModel.reduceHeight + (int)(6 * deviceDpiY));
                panel3.Location = new Point((int)(5 * deviceDpiX), gridList.Height + (int)(3 * deviceDpiY));
                // Entries are built on a worker thread, and every visible change it makes goes
                // through Invoke.
                Thread tloadGridListImages = new Thread(new ThreadStart(loadGridListImages));
                tloadGridListImages.Start();
            }
            else
            {
                gridList.Visible = false;
                panel3.Visible = false;
                label1.Visible = true;
                // With no results, only the "no result" label is shown, centred horizontally and
                // placed at half the form height.
                label1.Location = new Point(Width/2-label1.Width/2, Height / 2);
            }
        }

         /// <summary>
        /// update of UI
        /// </summary>
        private void UpdateUI()
        {
            #region Initialize Components
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("SearchResultsTitle");
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");

            label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("NoResultLabel");
            #endregion
        }

        /// <summary>
        /// by pressing the key
        /// </summary>
        private void panel3_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    //if it is in pagging panel
                    gridList.Focus();
                    if (selectedControlIndex == 2) //go to the last control in that row
                    {
                        // Goes back to the last item of the grid's final row. With 7 items and 4
                        // columns this gives column (7 - 1) % 4 = 2 and row (7 - 1) / 4 = 1. When the
                        // count is an exact multiple of the columns, the last column of the final
                        // row is chosen.
                        gridList.SelectedCoulmn = (gridList.GridListImages.Count - 1) % maxCoulmn;
                    }
                    else
                    {
                        gridList.SelectedCoulmn = 0; //go to the first control in the last row
                    }
                    gridList.SelectedRow = (gridList.GridListImages.Count - 1) / maxCoulmn;
                    gridList.Invalidate();
                    selectedControlIndex = 0;
                    break;
                // Both page moves store PrevPageIndex so timerLoadPost_Tick can restore it if the
                // fetch fails. Disabling and re-enabling the timer restarts its 1.5 second delay,
                // so several quick presses lead to one fetch for the last page chosen.
                case Keys.Return: //press return on on next or previous
                    if (selectedControlIndex == 2) //on nest page number
                    {
                        if (gridList.PageIndex < gridList.TotalPages)
                        {
                            timerLoadPost.Enabled = false;
                            gridList.PrevPageIndex = gridList.PageIndex;
                            gridList.PageIndex += 1;
                            panel3.Invalidate();
                            timerLoadPost.Enabled = true;
                        }
                    }
                    else if (selectedControlIndex == 1) //on previous page numeber
                    {
                        if (gridList.PageIndex > 1)
                        {
                            timerLoadPost.Enabled = false;
                            gridList.PrevPageIndex = gridList.PageIndex;
                            gridList.PageIndex -= 1;
                            panel3.Invalidate();
                            timerLoadPost.Enabled = true;
                        }
                    }
                    break;
                // From next, Left moves to previous; from previous, it leaves the bar for the
                // grid's last item.
                case Keys.Left:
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
                // Right only moves from previous to next; panel3_Paint may still push the
                // selection back when that button is disabled.
                case Keys.Right:
                    if (selectedControlIndex == 1)
                    {
                        selectedControlIndex = 2;
                    }
                    break;
            }
            // Repaints the bar in every case so the highlight follows selectedControlIndex.
            panel3.Invalidate();

        }


         /// <summary>
        /// load thumbnails
        /// </summary>
        private void loadGridListImages()
        {
            // Runs on a worker thread. Invoke is synchronous, so the waiting box is visible before
            // the list is rebuilt.
            stateNow = "Downloading";
            this.Invoke(new EventHandler(showWaitingDialog));

            gridList.GridListImages.Clear();

            // Only the posts of the current page, held in drawPosts, are copied; the list is
            // cleared first so entries from a previous page are dropped.
            for (int i = 0; i < drawPosts.Length; i++)
            {
                PostEntry gli = new PostEntry();
                gli.id = drawPosts[i].Id;
                gli.contentType = drawPosts[i].ContentType;
                gli.titel = drawPosts[i].Title;
                string creationTime = drawPosts[i].CreationTime;
                // CreationTime must begin with 14 digits in year, month, day, hour, minute, second
                // order; a shorter or non-numeric value makes Substring or int.Parse throw.
                gli.creationTime = new DateTime(int.Parse(creationTime.Substring(0, 4)), int.Parse(creationTime.Substring(4, 2)), int.Parse(creationTime.Substring(6, 2)), int.Parse(creationTime.Substring(8, 2)), int.Parse(creationTime.Substring(10, 2)), int.Parse(creationTime.Substring(12, 2)));
                gli.targetBlogId = drawPosts[i].TargetBlogId;
                gli.commentsCount = drawPosts[i].CommentsCount;
                gli.attachmentCount = drawPosts[i].AttachmentCount;
                gli.thumbnailId = drawPosts[i].ThumbnailId;
                gli.Published = drawPosts[i].Publish;
                gli.AuthorName = drawPosts[i].Author.Name;
                gli.AuthorId = drawPosts[i].Author.Id.ToString();
                gridList.GridListImages.Add(gli);
            }

            stateNow = "Loading";
            this.Invoke(new EventHandler(changeWaitingDialog));

            // The grid is refreshed only when the overall total is positive; hideWaitingDialog
            // runs in either case.
            if (gridList.TotalNumber > 0)
            {
                this.Invoke(new EventHandler(refreshGridlist));
            }
            else
            {
                this.Invoke(new EventHandler(hideGridList));
            }
            this.Invoke(new EventHandler(hideWaitingDialog));
        }

        /// <summary>
        /// hide grid list
        /// </summary>
        private void hideGridList(object sender, EventArgs e)
        {
            gridList.Visible = false;
        }

        /// <summary>
        /// change the state of the waiting box
        /// </summary>
        private void changeWaitingDialog(object sender, EventArgs e)
        {
            waitBox.State = stateNow;
            panel3.Invalidate();
        }

        /// <summary>
        /// show  the waiting box
        /// </summary>
        private void showWaitingDialog(object sender, EventArgs e)
        {
            // The form is disabled while loading so keys do not reach the grid. The waiting box
            // covers the area from the paging bar's top to the bottom of the form.
            Enabled = false;
            waitBox.homePageIndex = 0;
            waitBox.Location = new Point(0,panel3.Location.Y);
            waitBox.Size = new Size(Width, Height - panel3.Location.Y);
            panel2.Visible = false;
            waitBox.Visible = true;
            waitBox.State = stateNow;
            waitBox.BringToFront();
            waitBox.startAnimation.Enabled = true;
        }

        /// <summary>
        /// hide  the waiting box
        /// </summary>
        private void hideWaitingDialog(object sender, EventArgs e)
        {
            // Re-enables the form and returns keyboard focus and selection to the grid (index 0)
            // after every load.
            gridList.Focus();
            selectedControlIndex = 0;
            waitBox.startAnimation.Enabled = false;
            waitBox.Visible = false;
            Enabled = true;
            gridList.Focus();
            gridList.Invalidate();
            panel3.Invalidate();
        }

        /// <summary>
        /// refresh the gridlist
        /// </summary>
        private void refreshGridlist(object sender, EventArgs e)
        {
            gridList.Visible = true;
            gridList.SelectedCoulmn = 0;
            gridList.SelectedRow = 0;
            // Ceiling division: 23 posts with PageSize 8 gives 23 % 8 = 7 > 0, so 2 + 1 = 3 pages.
            gridList.TotalPages = (gridList.TotalNumber % gridList.PageSize > 0 ? gridList.TotalNumber / gridList.PageSize + 1 : gridList.TotalNumber / gridList.PageSize);
            // The paging bar is shown only when there is more than one page.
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
        /// draw the label for showing the full image title
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            #region offscreen buffring

            Bitmap pBuffer = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            Graphics gBuffer = Graphics.FromImage(pBuffer);
            // Only the maxWidth by maxHeight area set by showLabel is filled and bordered, even
            // though the buffer is the size of the form's client area.
            gBuffer.FillRectangle(new SolidBrush(Color.FromArgb(221, 231, 161)), 0, 0, maxWidth, maxHeight);
            gBuffer.DrawRectangle(new Pen(Color.FromArgb(234, 224, 137)), 0, 0, maxWidth - 1, maxHeight - 1);

            gBuffer.DrawString((string)textLines[0], titleFont, new SolidBrush(Color.Black), 3, 2);

            for (int i = 1; i < textLines.Count; i++)
            {
                // The first line uses the bold title font at y = 2; later lines step by the height
                // of "A" in the text font.
                gBuffer.DrawString((string)textLines[i], textFont, new SolidBrush(Color.Black), 3, i * ((int)gBuffer.MeasureString("A", textFont).Height) + 2);
            }
            #endregion

            #region Draw Stuff
            e.Graphics.DrawImage(pBuffer, 0, 0);
            #endregion

            #region free resources
            pBuffer.Dispose();
            gBuffer.Dispose();
            #endregion
        }

        /// <summary>
        /// Compute the text lines of the label containing the title
        /// </summary>
        public void setTextLines()
        {
            textLines.Clear();
            // The result always has at least two lines, the creation time and the comment count,
            // so textLines[0] exists for showLabel.
            getTextLines(gridList.ImageTitel, gridList.CrationTime, gridList.Author, gridList.NumComments, textFont, textLines, maxWidth);
        }

        /// <summary>
        /// Compute text lines 
        /// </summary>
        public void getTextLines(string title, string creationTime, string Author, int numCom, Font font, ArrayList lines, int wid)
        {
            Graphics g = CreateGraphics();
            string line;
            bool done = false;
            if (title != "")
            {
                // Grows a prefix one character at a time. Each prefix that ends in a newline is
                // added, and the first prefix that reaches wid is cut short; the full title is
                // added only if neither happens.
                for (int i = 1; i < title.Length; i++)
                {
                    line = title.Substring(0, i);
                    if (line.EndsWith("\n"))
                    {
                        lines.Add(line);
                        done = true;
                    }
                    else
                    {
                        if (g.MeasureString(line, font).Width >= wid)
                        {
                            // Three characters are replaced with an ellipsis: if "Holiday p"
                            // reaches wid, the added line is "Holida...".
                            line = line.Substring(0, line.Length - 3);
                            line += "...";
                            lines.Add(line);
                            done = true;
                            break;
                        }
                    }
                }
                if (!done)
                {
                    lines.Add(title);
                    done = false;
                }
            }
            done = false;
            // Unlike title and author, the creation time is processed even when empty, and then
            // adds an empty line.
            for (int i = 1; i < creationTime.Length; i++)
            {
                line = creationTime.Substring(0, i);
                if (line.EndsWith("\n"))
                {
                    lines.Add(line);
                    done = true;
                }
                else
                {
                    if (g.MeasureString(line, font).Width >= wid)
                    {
                        line = line.Substring(0, line.Length - 3);
                        line += "...";
                        lines.Add(line);
                        done = true;
                        break;
                    }
                }
            }
            if (!done)
            {
                lines.Add(creationTime);
                done = false;
            }
            // The comment count is always a single line, with no width check.
            line = numCom + " Cmnts";
            lines.Add(line);
            done = false;
            if (Author != "")
            {
                // The "by: " prefix is added before measuring, so it counts toward the width
                // limit.
                Author = "by: " + Author;
                for (int i = 1; i < Author.Length; i++)
                {
                    line = Author.Substring(0, i);
                    if (line.EndsWith("\n"))
                    {
                        lines.Add(line);
                        done = true;
                    }
                    else
                    {
                        if (g.MeasureString(line, font).Width >= wid)
                        {
                            line = line.Substring(0, line.Length - 3);
                            line += "...";
                            lines.Add(line);
                            done = true;
                            break;
                        }
                    }
                }
                if (!done)
                {
                    lines.Add(Author);
                    done = false;
                }
            }
            g.Dispose();
        }


        private void t_Tick(object sender, EventArgs e)
        {
            try
            {
                // timerCheck counts ticks of the shared timer: below 2 the label is hidden, at 2
                // it is shown if the grid has entries, and at 8 the timer stops and the count
                // resets. Any exception in a tick is caught and ignored.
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
        /// show the lavel containing the title
        /// </summary>
        private void showLabel()
        {
            #region Get the max of both width and height
            panel2.Visible = true;
            // The image position decides the quadrant, so the label opens toward the larger part
            // of the form. maxWidth and maxHeight first hold the room available in that direction.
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

            // The longest line is chosen by character count, not by measured width.
            string maxString = (string)textLines[0];
            for (int i = 1; i < textLines.Count; i++)
            {
                if (maxString.Length < ((string)textLines[i]).Length)
                {
                    maxString = (string)textLines[i];
                }
            }

            Graphics g = this.CreateGraphics();
            int labelWidth;
            int labelHeight;

            // The title is drawn in the bold font, so it is measured with titleFont; the height is
            // one line's height times the line count plus 5.
            if (maxString == (string)textLines[0])
            {
                labelWidth = (int)g.MeasureString(maxString, titleFont).Width + 10;
                labelHeight = ((int)g.MeasureString(maxString, titleFont).Height) * textLines.Count + 5;
            }
            else
            {
                labelWidth = (int)g.MeasureString(maxString, textFont).Width + 10;
                labelHeight = ((int)g.MeasureString(maxString, textFont).Height) * textLines.Count + 5;
            }
            g.Dispose();

            // The label keeps the smaller of the available room and the measured text size.
            if (labelHeight < this.maxHeight)
            {
                maxHeight = labelHeight;
            }

            if (labelWidth < this.maxWidth)
            {
                maxWidth = labelWidth;
            }
            #endregion

            panel2.Visible = true;
            // Example: with Width 240, an image at X = 200 is in the right half. A label 90 pixels
            // wide is then placed at X = 110, so its right edge touches the image position.
            if (gridList.ImagePostion.X <= Width / 2 && gridList.ImagePostion.Y <= Height / 2)
            {
                panel2.Location = new Point(gridList.ImagePostion.X, gridList.ImagePostion.Y);
            }
            else if (gridList.ImagePostion.X > Width / 2 && gridList.ImagePostion.Y <= Height / 2)
            {
                panel2.Location = new Point(gridList.ImagePostion.X - maxWidth, gridList.ImagePostion.Y);
            }
            else if (gridList.ImagePostion.X <= Width / 2 && gridList.ImagePostion.Y > Height / 2)
            {
                panel2.Location = new Point(gridList.ImagePostion.X, gridList.ImagePostion.Y - maxHeight);
            }
            else if (gridList.ImagePostion.X > Width / 2 && gridList.ImagePostion.Y > Height / 2)
            {
                panel2.Location = new Point(gridList.ImagePostion.X - maxWidth, gridList.ImagePostion.Y - maxHeight);
            }

            panel2.Size = new Size(maxWidth, maxHeight);
        }



        private void hideLabel(object sender, EventArgs e)
        {
            panel2.Visible = false;
        }

        //fill grid list with new image after changing pagging number
        private void timerLoadPost_Tick(object sender, EventArgs e)
        {
            // A return value of 0 means the page was fetched into drawPosts and is loaded on a new
            // thread. Any other value restores the previous page and resets the selection to the
            // first cell.
            if (parentForm.PostPage(gridList.PageIndex, out drawPosts) == 0)
            {
                Thread tloadGridListImages = new Thread(new ThreadStart(loadGridListImages));
                tloadGridListImages.Start();
            }
            else
            {
                gridList.PageIndex = gridList.PrevPageIndex;
                gridList.SelectedCoulmn = 0;
                gridList.SelectedRow = 0;
                panel3.Invalidate();
            }
            timerLoadPost.Enabled = false;
        }

        /// <summary>
        /// initialize before painting...
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            // On page 1 the previous button is disabled, so a button selection moves to next; on
            // the last page it moves to previous. The page-1 check comes first, so a single page
            // keeps next selected.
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

            Graphics g = CreateGraphics();
            float deviceDpiX = (g.DpiX) / 100;
            float deviceDpiY = (g.DpiY) / 100;
            g.Dispose();

            Bitmap pBuffer = new Bitmap(panel3.Width, panel3.Height);
            Graphics gBuffer = Graphics.FromImage(pBuffer);
            gBuffer.FillRectangle(new SolidBrush(Color.White), panel3.ClientRectangle);

            int paggingHeight;
            int paggingButtonWidth;
            int paggingInfoWidth;
            int ypos;
            int ypos2;

            // Both buttons use the measured size of "<<" so their boxes are the same width.
            paggingHeight = (int)gBuffer.MeasureString("<<", PicoSplash.picoModel.paggingFont).Height;
            paggingButtonWidth = (int)gBuffer.MeasureString("<<", PicoSplash.picoModel.paggingFont).Width;

            paggingInfoWidth = (int)gBuffer.MeasureString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont).Width;

            ypos = (panel3.Height - paggingHeight) / 2 - 2;
            ypos2 = (panel3.Height - paggingHeight) / 2;
            // "<<" is drawn as a grey filled box when on page 1, a filled caption-coloured box
            // when selected, and two grey outlines otherwise; ">>" follows the same rule for the
            // last page.
            if (gridList.PageIndex > 1)
            {
                if (selectedControlIndex == 1)
                {
                    gBuffer.FillRectangle(bActiveShow, 1, ypos, paggingButtonWidth + 5, paggingHeight + 5);
                    gBuffer.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, ypos2);

                }
                else
                {
                    gBuffer.DrawRectangle(p, 1, ypos, paggingButtonWidth + 5, paggingHeight + 5);
                    gBuffer.DrawRectangle(p, 2, ypos + 1, paggingButtonWidth + 3, paggingHeight + 3);
                    gBuffer.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShow, 4, ypos2);

                }
            }
            else
            {
                gBuffer.FillRectangle(new SolidBrush(Color.LightGray), 1, ypos, paggingButtonWidth + 5, paggingHeight + 5);
                gBuffer.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, ypos2);
            }
            // The page text is centred on the form's Width, not on panel3's width.
            gBuffer.DrawString("Page " + gridList.PageIndex + " of " + gridList.TotalPages, PicoSplash.picoModel.paggingFont,
                bActiveShow, (Width - paggingInfoWidth) / 2, ypos2);

            if (gridList.PageIndex < gridList.TotalPages)
            {
                if (selectedControlIndex == 2)
                {
                    gBuffer.FillRectangle(bActiveShow, panel3.Width - paggingButtonWidth - 8, ypos, paggingButtonWidth + 5, paggingHeight + 5);
                    gBuffer.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), panel3.Width - paggingButtonWidth - 4, ypos2);
                }
                else
                {
                    gBuffer.DrawRectangle(p, panel3.Width - paggingButtonWidth - 8, ypos, paggingButtonWidth + 5, paggingHeight + 5);
                    gBuffer.DrawRectangle(p, panel3.Width - paggingButtonWidth - 7, ypos + 1, paggingButtonWidth + 3, paggingHeight + 3);
                    gBuffer.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShow, panel3.Width - paggingButtonWidth - 4, ypos2);
                }
            }
            else
            {
                gBuffer.FillRectangle(new SolidBrush(Color.LightGray), panel3.Width - paggingButtonWidth - 8, ypos, paggingButtonWidth + 5, paggingHeight + 5);
                gBuffer.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), panel3.Width - paggingButtonWidth - 4, ypos2);
            }
            e.Graphics.DrawImage(pBuffer, 0, 0);
            pBuffer.Dispose();
            gBuffer.Dispose();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PostSearchResult_KeyDown(object sender, KeyEventArgs e)
        {
            gridList.goWithKey(e);
        }

        private void PostSearchResult_Activated(object sender, EventArgs e)
        {
            // The Activated handler is wired in InitializeComponent, before the constructor
            // assigns gridList, so gridList can still be null here.
            if (gridList != null)
            {
                gridList.Focus();
                selectedControlIndex = 0;
                gridList.SelectedCoulmn = 0;
                gridList.SelectedRow = 0;
                gridList.Invalidate();
            }
        }
    }
}
