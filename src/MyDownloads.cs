/*
 * Builds a keyboard-driven list of downloads in four stacked sections: the item downloading now,
 * then pending, failed and finished items, each filtered by the content type chosen in
 * FilterCombo. The constructor and the two reload handlers fill the pending, failed and success
 * lists from picoDb. They then call the run…Progress builders, which make one PostItem row per
 * entry and place each section panel below the rows above it inside panel1. The shared
 * selectedIndex numbers rows across all sections and drives focus, menu enabling and the targets
 * of Open, Retry, Remove and Details. A background thread reads progress from a local socket and
 * marshals updates and reloads onto the UI thread with Invoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace PicoBlogger
{
    /// <summary>
    /// Shows the current, pending, failed and finished downloads.
    /// </summary>
    public class MyDownloads : PicoForm
    {
        /// <summary>
        /// Row control for the download in progress. It is rebuilt by runCurrentDownLoadProgress
        /// and set to null when no download is current, which is why every use checks it for null.
        /// </summary>
        private PostItem currentItem;
        /// <summary>
        /// Record of the download in progress as returned by getCurrentDownLoadItem. Null hides
        /// CurrentDownloadPanel, and the other sections then start one row higher.
        /// </summary>
        private DownLoadInfo currentDownLoading;
        /// <summary>
        /// Last percentage read by the progress thread. It is written on that thread and read by
        /// putProgressValue on the UI thread; 100 or more ends the read loop.
        /// </summary>
        private int progValue;
        private int TextHeight;//for setting font height
        private int ImageHeight;//allocate image height 
        private int ImageWidth;//allocate image width
        /// <summary>
        /// Pixel width of the text "000%" in textFont, kept free to the right of the progress bar
        /// so the percentage fits.
        /// </summary>
        private int progressWidth;
        private int prevProgValue;//compare progving with previous progress
        /// <summary>
        /// pending, failed and success hold DownLoadInfo records. Their counts define each
        /// section's range of selectedIndex, and every reload replaces them with new lists rather
        /// than clearing them.
        /// </summary>
        private ArrayList pending = new ArrayList();
        private ArrayList failed = new ArrayList();
        private ArrayList success = new ArrayList();
        private ArrayList Drafts = new ArrayList();

        private float xRes;//device resolution ( ex: dpi)
        private float yRes;//device resolution ( ex:dpi)

        /// <summary>
        /// Row number across all sections: 0 is the current download, 1..pending.Count are the
        /// pending rows, then the failed rows, then the finished rows. Example: with 2 pending and
        /// 1 failed, index 3 is failed row 0 and index 4 is finished row 0.
        /// </summary>
        public int selectedIndex;//for set current selected item
        /// <summary>
        /// Rows counted by the constructor: one for a current download plus every pending, failed
        /// and finished entry.
        /// </summary>
        private int totalElements;
        private int noShowItems;//equel to (screenheight-toppanelheigh)/ itemheight;
        private Size newSize;//calculat element height with of image that show

        /// <summary>
        /// True while a progress reader thread runs. runCurrentDownLoadProgress checks it so that
        /// rebuilding the row does not start another reader.
        /// </summary>
        private bool readDownload;
        /// <summary>
        /// Byte written back on the progress socket after each value is read. It is set to the same
        /// value again before a retry request.
        /// </summary>
        private byte semaphore = Convert.ToByte('T');
        /// <summary>
        /// Progress reader thread. It is replaced by a new thread when another download becomes
        /// current after one finishes.
        /// </summary>
        private System.Threading.Thread thRunProgress;

        //creat a new font instance for draw a text message
        private Font textFont = new Font(FontFamily.GenericSerif, 8, FontStyle.Regular);
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem cancelMenu;
        private System.Windows.Forms.MenuItem removeMenu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pendingPanel;
        private System.Windows.Forms.ProgressBar downLoadProg;
        private System.Windows.Forms.Panel DownloadPanel;
        private System.Windows.Forms.VScrollBar VSBare;
        private System.Windows.Forms.Panel finishedPanel;
        private System.Windows.Forms.Panel failedPanel;
        private System.Windows.Forms.Panel CurrentDownloadPanel;
        private System.Windows.Forms.MenuItem openMenu;
        private System.Windows.Forms.Panel sortFilterPanel;
        private System.Windows.Forms.ComboBox FilterCombo;
        private System.Windows.Forms.MenuItem detailsMenue;



        /// <summary>
        /// Constructor
        /// </summary>
        public MyDownloads()
        {

            //Required for Windows Form Designer support
            InitializeComponent();
            // Menu and title text are loaded from the resource manager before anything is
            // measured.
            UpdateUI();
            Graphics g = CreateGraphics();
            // xRes and yRes turn fixed amounts, such as the scroll bar width and the combo
            // margins, into pixels for the display's DPI relative to 100.
            xRes = g.DpiX / 100.0f;
            yRes = g.DpiY / 100.0f;
            TextHeight = (int)g.MeasureString("A", textFont).Height;
            // The row image box is two text lines plus 3 pixels high, at a 4:3 width. Example:
            // TextHeight 13 gives ImageHeight 29 and ImageWidth 29*4/3 = 38 with integer division,
            // so each row is 10 + 29 = 39 pixels tall.
            ImageHeight = TextHeight * 2 + 3;
            ImageWidth = ImageHeight * 4 / 3;
            progressWidth = (int)g.MeasureString("000%", textFont).Width;
            g.Dispose();
            panel1.Location = new Point(0, 0);
            // Index 3 is the "All" entry. Setting SelectedIndex raises SelectedIndexChanged, so
            // reLoadChange runs here before the lists below are read; the lists are then loaded
            // again directly.
            FilterCombo.SelectedIndex = 3;
            // The current download and the three lists are read without a type argument, matching
            // the "All" filter.
            currentDownLoading = PicoSplash.picoModel.picoDb.getCurrentDownLoadItem();
            success = PicoSplash.picoModel.picoDb.getFinishedDownLoads();
            failed = PicoSplash.picoModel.picoDb.getFailedDownLoads();
            pending = PicoSplash.picoModel.picoDb.getPendingDownLoads();
            // selectedIndex must be set before the section builders run, because each builder
            // marks the row whose number equals it. With no current download, the first pending,
            // failed or finished row starts selected.
            if (currentDownLoading == null)//there is no current download 
                selectedIndex = 1;


            //resize the page to fit the device 
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            // The form fills the screen's working area below its own top edge. The measurements
            // are then repeated on the resized form.
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            //calculate element's height with
            g = CreateGraphics();
            xRes = g.DpiX / 100.0f;
            yRes = g.DpiY / 100.0f;
            TextHeight = (int)g.MeasureString("A", textFont).Height;
            ImageHeight = TextHeight * 2 + 3;
            ImageWidth = ImageHeight * 4 / 3;
            progressWidth = (int)g.MeasureString("000%", textFont).Width;
            g.Dispose();

            //initialize the output panel for sort and filter elements
            sortFilterPanel.Location = new Point(0, 0);
            // The filter panel is the combo's height plus 3 DPI-scaled units above and below it.
            sortFilterPanel.Size = new Size(this.Width, FilterCombo.Height + (int)(yRes * 6));
            FilterCombo.Width = sortFilterPanel.Width / 2;
            FilterCombo.Location = new Point((int)(yRes * 3), (int)(yRes * 3));

            //total number of show item
            noShowItems = (this.Height - sortFilterPanel.Height) / (ImageHeight + 10);
            int totalListCount = failed.Count + pending.Count + success.Count;
            int height = 0;
            totalElements = 0;
            // height adds one row of ImageHeight + 10 per entry, in the same order and amounts the
            // builders use to place each panel.
            if (currentDownLoading != null)//if CurrentDownload exists
            {
                totalElements++;

                // Builds the current-download row and may start the progress reader thread.
                runCurrentDownLoadProgress();
                totalListCount++;
                currentItem.Location = new Point(0, 0);
                height += ImageHeight + 10;//for scroll bare 


            }
            else
            {
                CurrentDownloadPanel.Visible = false;

            }

            // A section is built only when it has entries; otherwise its panel is hidden. The
            // builders place each panel from the counts of the sections above it, so an empty
            // section takes no space.
            if (pending.Count > 0)//if there is an available item in pending array
            {
                totalElements += pending.Count;
                runPendingDownLoadProgress();
                height += pending.Count * (10 + ImageHeight);
            }
            else
            {
                pendingPanel.Visible = false;
            }
            if (failed.Count > 0)//if there is an available item in failed array
            {
                totalElements += failed.Count;
                runFailedDownLoadProgress();
                height += failed.Count * (10 + ImageHeight);
            }
            else
            {
                failedPanel.Visible = false;
            }
            if (success.Count > 0)//if there is an available item in success array
            {
                totalElements += success.Count;
                runSuccessDownLoadProgress();
                height += success.Count * (10 + ImageHeight);
            }
            else
            {
                finishedPanel.Visible = false;
            }
            //if more than one element were to show , activate the scroll bare 
            if (height + sortFilterPanel.Height > this.Height)
            {
                //...define a scroll bare and its properties
                VSBare.Visible = true;
                // The bar sits on the right edge, 10 DPI-scaled units wide, and runs from the
                // filter panel to the bottom of the form.
                VSBare.Location = new Point(this.Width - (int)(10 * xRes), sortFilterPanel.Height);
                VSBare.Size = new Size((int)(10 * xRes), (this.Height - sortFilterPanel.Height));
                // Maximum is the number of whole rows hidden below the form, plus one when at
                // least 10 pixels are left over. Example: rows totalling 390, filter panel 28,
                // form 268: the overflow is 150, and 150/39 = 3 remainder 33, so Maximum becomes
                // 4.
                VSBare.Maximum = (height + sortFilterPanel.Height - this.Height) / (10 + ImageHeight);
                if ((height + sortFilterPanel.Height - this.Height) % (10 + ImageHeight) >= 10)
                    VSBare.Maximum = VSBare.Maximum + 1;
                // Each scroll step moves the list by exactly one row (see changePostion).
                VSBare.LargeChange = 1;
                // panel1 is narrowed by the bar's width so the bar does not cover the rows.
                panel1.Size = new Size(this.Width - (int)(10 * xRes), height);
            }
            else
            {
                VSBare.Visible = false;
                panel1.Size = new Size(this.Width, height);
            }
            // panel1 starts directly below the filter panel; changePostion later moves it up in
            // whole rows.
            panel1.Location = new Point(0, sortFilterPanel.Height);
            // Focus starts on the filter combo. When it leaves, FilterCombo_LostFocus moves the
            // selection into the list.
            FilterCombo.Focus();
        }
        /// <summary>
        /// update the UI according to current locale
        /// </summary>
        private void UpdateUI()
        {
            // Only the title and the Back, Options, Cancel and Remove captions are localized. Open
            // and Details keep their designer text, and code later sets openMenu's caption to Open
            // or Retry.
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyDownloadsTitle");

            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            cancelMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
            removeMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("RemoveMenue");
        }
        /// <summary>
        /// initialize the current download panel and update status and progress of currenly downloadeing item
        /// </summary>
        public void runCurrentDownLoadProgress()
        {
            // Rebuilds the current-download row from scratch. With no current download, it hides
            // the panel and bar and clears currentItem, so later null checks skip the row.
            if (currentDownLoading != null)
			{
				CurrentDownloadPanel.Visible = true;
                CurrentDownloadPanel.Location = new Point(0, 0);
				CurrentDownloadPanel.Size = new Size(this.Width, 10 + ImageHeight);
				// Clearing also removes downLoadProg from the panel; it is added back after the
				// new row.
				CurrentDownloadPanel.Controls.Clear();
                // label1 holds the empty-list text and is hidden as soon as any section has
                // content.
                label1.Visible = false;
				
                //get image of each post according to type
                Bitmap smallImage;
                
                //put to make sure they are valid 
                try
                {
                    
                    // Chooses a thumbnail by contentType, where 0 is text. Any exception in this
                    // block, such as a missing resource, a failed request or an unreadable file,
                    // falls back to the ImageNotFound image.
                    if (currentDownLoading.contentType == 0)//if text  type
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
                    else if (currentDownLoading.contentType == PostItem.AttachmentThumb.thmGeneric)//if generic  type
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
                    else if (currentDownLoading.contentType == PostItem.AttachmentThumb.thmAudio)//if audio  type
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
                    else if (currentDownLoading.contentType == PostItem.AttachmentThumb.thmVideo)//if video  type
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
                    else if (currentDownLoading.contentType == PostItem.AttachmentThumb.thmImage)//if image type
                    {

                        // Image thumbnails are cached in a file whose name joins attachId,
                        // ImageWidth and ImageHeight, so a different row size fetches a new copy.
                        // Example: attachId 7 at 38 by 29 gives a name ending in 73829.
                        if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + currentDownLoading.attachId + ImageWidth + ImageHeight))
                        {
                            // Requests a thumbnail of the attachment from the server, passing the
                            // row's image box as the width and height query parameters.
                            HttpWebRequest hrWebRequest = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "webservices/rest/restwebservice.aspx/attachments/" + currentDownLoading.attachId + "?width=" + ImageWidth + "&height=" + ImageHeight);
                            HttpWebResponse hrWebResponse = (HttpWebResponse)hrWebRequest.GetResponse();
                            byte[] rbytOutStream = new byte[256];
                            FileStream file = new System.IO.FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + currentDownLoading.attachId + ImageWidth + ImageHeight, FileMode.Create);
                            // Copies the response into the cache file 256 bytes at a time until
                            // Read returns 0 at the end of the stream.
                            int intBytesCopied = hrWebResponse.GetResponseStream().Read(rbytOutStream, 0, 256);
                            while ((intBytesCopied > 0))
                            {
                                file.Write(rbytOutStream, 0, intBytesCopied);
                                intBytesCopied = hrWebResponse.GetResponseStream().Read(rbytOutStream, 0, 256);
                            }
                            hrWebRequest.Abort();
                            hrWebResponse.Close();
                            file.Close();
                        }
                        // Cached and freshly downloaded thumbnails are both read back from the
                        // cache file.
                        smallImage = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + currentDownLoading.attachId + ImageWidth + ImageHeight);
                    }
                    else
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                    //if there is some problem in calculation of scalling ,( usually because of server fault) use image ont found icone
                }
                catch (Exception)
                {
                    smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));

                }
                // newSize is computed from the source size and the ImageWidth by ImageHeight box;
                // GetmostRecentImage then renders the row image at that size.
                PicoSplash.picoModel.CalculateWithAspectRatio(new Size(smallImage.Width, smallImage.Height), new Size(ImageWidth, ImageHeight), out newSize);
                Image retImage = PicoModel.GetmostRecentImage(smallImage, newSize.Width, newSize.Height);

                currentItem = new PostItem(retImage);
                // Only this row sets activeItem to true; the pending, failed and finished builders
                // set it to false.
                currentItem.activeItem = true;//important ( check for event MouseEnter , Mouseleave)
                currentItem.itemState = "Downloading";
                currentItem.itemTitel = currentDownLoading.attachTitel;
                // contentType is cast straight to ThumbnailType here and in the failed and pending
                // builders, while the finished builder converts it through ToThumbnailType.
                currentItem.itemType = (ThumbnailType)currentDownLoading.contentType;

                currentItem.itemExt = currentDownLoading.attachExt;
                currentItem.itemTotalSize = PicoSplash.picoModel.calculateSize(currentDownLoading.attachSize);
				// Handlers are attached to each new PostItem on every rebuild. The previous row
				// left the panel through Controls.Clear above.
				currentItem.KeyDown += new KeyEventHandler(currentItem_KeyDown);
                currentItem.GotFocus += new EventHandler(currentItem_GotFocus);
				// Index 0 of selectedIndex is this row, so it is marked and focused only when the
				// selection is on the current download.
				if (selectedIndex == 0)//if current post had been selected
                {
                    currentItem.selectedItem = true;
                    currentItem.Focus();
                }
                else
                {
                    currentItem.selectedItem = false;
                }
                //add items to tempori panel
                CurrentDownloadPanel.Controls.Add(currentItem);
				CurrentDownloadPanel.Controls.Add(downLoadProg);
                currentItem.Location = new Point(0, 0);
                currentItem.Size = new Size(this.Width, 10 + ImageHeight);
                downLoadProg.Value = progValue;
                downLoadProg.Visible = true;
                // The bar starts just right of the image, on the second text line. Its width
                // leaves room for the image, the percentage text and a 55-pixel margin.
                downLoadProg.Location = new Point(10+ImageWidth, 8 + TextHeight);
                downLoadProg.Size = new Size(this.Width - 55 - progressWidth-ImageWidth, TextHeight);
                // The row fills the whole panel, so BringToFront keeps the bar drawn above it.
                downLoadProg.BringToFront();
                // A reader thread starts only while progress is below 100 and readDownload shows
                // that no reader is running.
                if (progValue < 100 && !readDownload)
                {
                    thRunProgress = new System.Threading.Thread(new System.Threading.ThreadStart(readDownloadProgress));
                    thRunProgress.Start();
                }
            }
            else
            {
                downLoadProg.Visible = false;
                CurrentDownloadPanel.Visible = false;
                currentItem = null;
            }
            CurrentDownloadPanel.Invalidate();
        }
        /// <summary>
        /// On the current-download row only Cancel applies; Remove, Open and Details are disabled.
        /// </summary>
        private void currentItem_GotFocus(object sender, System.EventArgs e)
        {
            cancelMenu.Enabled = true;
            removeMenu.Enabled = false;
            openMenu.Enabled = false;
            detailsMenue.Enabled = false;

        }
        /// <summary>
        /// Up from the current row leaves the list for the filter combo and clears this row's
        /// highlight, while selectedIndex stays 0. Exceptions raised by the focus changes are
        /// ignored.
        /// </summary>
        private void currentItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    next_Focus();
                    break;
                case Keys.Up:


                    FilterCombo.Focus();
                    if (currentItem != null)
                    {
                        currentItem.selectedItem = false;
                        currentItem.Invalidate();
                    }
                    break;
                default:
                    break;

            }
            }
            catch (Exception){}

        }
        /// <summary>
        /// initialize the finishd panel and get data of downloaded items from database
        /// </summary>
        public void runSuccessDownLoadProgress()
        {
            // Builds one finished row per success entry. A finished row of a type other than image
            // uses its type icon; an image row uses the downloaded file itself as its thumbnail.
            if (success.Count > 0)
            {

                finishedPanel.Controls.Clear();
                label1.Visible = false;
                for (int cnt = 0; cnt < success.Count; cnt++)//add an item for each finished download
                {
                    //get image of each post according to type
                    Bitmap smallImage;
                    // This local DownLoadInfo hides the currentItem field inside the loop.
                    DownLoadInfo currentItem = (DownLoadInfo)success[cnt];
                    //put to make sure they are valid 
                    try
                    {
                        //get image of each post according to type
                        if ((currentItem.contentType == 0))//if text  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmGeneric))//if generic  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmAudio))//if audio  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmVideo))//if video  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmImage))//if image type
                            smallImage = PicoModel.ReadBitmap(PicoSplash.picoModel.downloadsPath + currentItem.attachTitel + "." + currentItem.attachExt);
                        else
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                        //if there is some problem in calculation of scalling ,( usually because of server fault) use image ont found icone
                    }
                    catch (Exception)
                    {
                        // Reached when reading the downloaded file or a resource throws; the row
                        // then shows ImageNotFound.
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));

                    }
                    PicoSplash.picoModel.CalculateWithAspectRatio(new Size(smallImage.Width, smallImage.Height), new Size(ImageWidth, ImageHeight), out newSize);
                    Image retImage = PicoModel.GetmostRecentImage(smallImage, newSize.Width, newSize.Height);
                    PostItem tempPostItem = new PostItem(retImage);
                    tempPostItem.activeItem = false;//important ( check for event MouseEnter , Mouseleave)
                    tempPostItem.itemState = currentItem.status;
                    tempPostItem.itemTitel = currentItem.attachTitel;
                    tempPostItem.itemExt = currentItem.attachExt;
                    // itemType is passed to InitiatePreviewMedia when the row is opened with Enter
                    // or Open.
                    tempPostItem.itemType = PostItem.AttachmentThumb.ToThumbnailType(currentItem.contentType);
                    tempPostItem.itemTotalSize = PicoSplash.picoModel.calculateSize(currentItem.attachSize);
                    // Finished rows are numbered after the pending and failed rows so that the
                    // number matches selectedIndex. Example: with 2 pending and 1 failed, the
                    // first finished row is number 4.
                    tempPostItem.ItemOrederNumber = cnt + 1 + pending.Count+ failed.Count;//item number
                    tempPostItem.postId = currentItem.postId;
                    // Rows are rebuilt on every reload, so the highlight is restored from
                    // selectedIndex rather than kept from the old controls.
                    if (selectedIndex == tempPostItem.ItemOrederNumber)//if current post had been selected
                    {

                        tempPostItem.selectedItem = true;
                        tempPostItem.Focus();
                    }
                    else
                    {
                        tempPostItem.selectedItem = false;
                    }
                    tempPostItem.KeyDown += new KeyEventHandler(tempPostItem_KeyDown);
                    tempPostItem.GotFocus += new EventHandler(tempPostItem_GotFocus);
                    finishedPanel.Controls.Add(tempPostItem);
                    // Rows stack inside the section panel at multiples of the row height, starting
                    // at 0.
                    tempPostItem.Location = new Point(0, cnt * (10 + ImageHeight));
                    tempPostItem.Size = new Size(this.Width, 10 + ImageHeight);
                }
                finishedPanel.Visible = true;
                // The panel's top is the sum of the sections above it: one row for a current
                // download, then all pending and failed rows. Example: with a current download, 2
                // pending and 1 failed, and rows of 39, the top is 39 + 78 + 39 = 156.
                int startPosition = 0;
                if (currentDownLoading != null)
                    startPosition = 10 + ImageHeight;
                if (pending.Count > 0)
                    startPosition = startPosition + pending.Count * (10 + ImageHeight);
                if (failed.Count > 0)
                    startPosition = startPosition + failed.Count * (10 + ImageHeight);

                finishedPanel.Location = new Point(0, startPosition);
                // The panel is exactly its row count times the row height, matching the offsets
                // used for the sections.
                finishedPanel.Size = new Size(this.Width, success.Count * (10 + ImageHeight));

            }
            else
            {
                finishedPanel.Visible = false;

            }
            finishedPanel.Invalidate();

        }
        /// <summary>
        /// for changing temp panle position regarding current position of scroll bare
        /// </summary>
        private void changePostion(object sender, System.EventArgs e)
        {
            // Scrolls by whole rows: panel1 moves up by Value rows and then down by the filter
            // panel's height. Example: Value 2, rows of 39 and a filter panel of 28 give Top = -78
            // + 28 = -50.
            panel1.Top = -VSBare.Value * (10 + ImageHeight);
            panel1.Top = panel1.Top + sortFilterPanel.Height;
        }
        /// <summary>
        /// Sets which menu items apply to the focused row's section, and moves the scroll bar one
        /// step when the focused row sits below the visible area or above the filter panel (up only
        /// while the bar is not at its top).
        /// </summary>
        private void tempPostItem_GotFocus(object sender, System.EventArgs e)
        {

            // The section comes from selectedIndex, which next_Focus and prev_Focus update before
            // they call Focus. Pending rows allow only Remove.
            if (pending.Count > 0 && selectedIndex > 0 && selectedIndex <= pendingPanel.Controls.Count)
            {
                cancelMenu.Enabled = false;
                removeMenu.Enabled = true;
                openMenu.Enabled = false;
                detailsMenue.Enabled = false;
                // The row's Top and Bottom are measured within its section panel. The code adds
                // the filter panel's height, and in later branches the heights of the panels
                // above, then compares the result with the form to decide on a one-step scroll
                // down or up.
                if (((Control)sender).Bottom + sortFilterPanel.Height > this.Height)
                    VSBare.Value = VSBare.Value + 1;
                else if (VSBare.Value > 0 && ((PostItem)sender).Top < this.Location.Y + sortFilterPanel.Height)
                    VSBare.Value = VSBare.Value - 1;

            }
            else
            {
                cancelMenu.Enabled = false;
                removeMenu.Enabled = true;
                openMenu.Enabled = true;
                detailsMenue.Enabled = true;
                // Failed and finished rows also enable Open and Details. openMenu's caption shows
                // which action menuItem5_Click will take for the row.
                if (failed.Count > 0 && selectedIndex > pending.Count && selectedIndex <= pending.Count+failedPanel.Controls.Count)
                {
                    openMenu.Text = "Retry";
                    if (((Control)sender).Bottom + sortFilterPanel.Height + pendingPanel.Height > this.Height)
                        VSBare.Value = VSBare.Value + 1;
                    else if (VSBare.Value > 0 && ((PostItem)sender).Top < this.Location.Y + sortFilterPanel.Height + pendingPanel.Height)
                        VSBare.Value = VSBare.Value - 1;
                }
                else if(success.Count > 0 && selectedIndex > pending.Count+failed.Count && selectedIndex <= pending.Count + failed.Count + finishedPanel.Controls.Count)
                {
                    openMenu.Text = "Open";
                    if (((Control)sender).Bottom + sortFilterPanel.Height + pendingPanel.Height + failedPanel.Height > this.Height)
                        VSBare.Value = VSBare.Value + 1;
                    else if (VSBare.Value > 0 && ((PostItem)sender).Top < this.Location.Y + sortFilterPanel.Height + pendingPanel.Height + failedPanel.Height)
                        VSBare.Value = VSBare.Value - 1;
                }
            }
        }
        /// <summary>
        /// For arrow key and enter events
        /// </summary>
        private void tempPostItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter on a finished row opens it, in the same way Open does. Enter on pending or
            // failed rows, and the Right key, do nothing. Exceptions are ignored, so a failed
            // preview leaves the list unchanged.
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Down:
                        next_Focus();
                        break;
                    case Keys.Up:
                        prev_Focus();
                        break;
                    case Keys.Return:
                        //if the item has been downloaded successfully
                        if (success.Count>0 && selectedIndex > pending.Count+failed.Count && selectedIndex <= pending.Count + failed.Count+finishedPanel.Controls.Count)
                        {
                            // The control index is selectedIndex minus 1, minus the pending and
                            // failed rows above. Example: with 2 pending and 1 failed,
                            // selectedIndex 5 gives finishedPanel.Controls[1].
                            PicoSplash.picoModel.InitiatePreviewMedia(PicoSplash.picoModel.downloadsPath + ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemTitel + "." + ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemExt, ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemType, ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).postId);
                        }
                        break;
                    case Keys.Right:
                        break;
                    default:
                        break;

                }
                // Repaints the list after any key so that highlight changes show.
                panel1.Invalidate();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// for make previous item selected and homing at focus
        /// </summary>
        private void prev_Focus()
        {
            // Does nothing at index 0. Otherwise it steps back one row, clears every highlight,
            // and marks and focuses the row at the new index.
            if (selectedIndex > 0)
            {
                selectedIndex--;
                // At index 0 the current row is selected. With no current download, focus goes to
                // the filter combo and no row is highlighted.
                if (selectedIndex == 0)
                {
                    DeFocusAll();
                    if (currentItem != null)
                    {

                        currentItem.selectedItem = true;
                        currentItem.Focus();
                        currentItem.Invalidate();
                    }
                    else
                        FilterCombo.Focus();
                }
                else if (pending.Count > 0 && selectedIndex > 0  && selectedIndex <= pendingPanel.Controls.Count)
                {
                    // Each section's index is offset by the rows of the sections above. The bounds
                    // use the panels' control counts, which equal the list counts once the
                    // builders have run.
                    DeFocusAll();
                    ((PostItem)pendingPanel.Controls[selectedIndex - 1]).selectedItem = true;
                    ((PostItem)pendingPanel.Controls[selectedIndex - 1]).Focus();
                    ((PostItem)pendingPanel.Controls[selectedIndex - 1]).Invalidate();
                }
                else if (failed.Count > 0 && selectedIndex > pending.Count && selectedIndex <= pending.Count + failedPanel.Controls.Count)
                {
                    DeFocusAll();
                    ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).selectedItem = true;
                    ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).Focus();
                    ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).Invalidate();

                }
                else if (success.Count > 0 && selectedIndex > pending.Count+failed.Count && selectedIndex <= pending.Count + failed.Count + finishedPanel.Controls.Count)
                {
                    DeFocusAll();
                    ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).selectedItem = true;
                    ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).Focus();
                    ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).Invalidate();

                }


            }
        }
        /// <summary>
        /// for make next item selected and homing at focus
        /// </summary>
        private void next_Focus()
        {
            // The upper bound is the number of pending, failed and finished rows, so at the last
            // finished row Down does nothing. This method never moves the selection to index 0.
            if (selectedIndex < pending.Count+failed.Count + success.Count)
            {
                selectedIndex++;
                // Maps the new index to a section and a control in the same way as prev_Focus.
                if (pending.Count > 0 && selectedIndex > 0 && selectedIndex <= pendingPanel.Controls.Count)
                {
                    DeFocusAll();
                    ((PostItem)pendingPanel.Controls[selectedIndex - 1]).selectedItem = true;
                    ((PostItem)pendingPanel.Controls[selectedIndex - 1]).Focus();
                    ((PostItem)pendingPanel.Controls[selectedIndex - 1]).Invalidate();
                }
                else if (failed.Count > 0 && selectedIndex > pending.Count && selectedIndex <= pending.Count + failedPanel.Controls.Count)
                {
                    DeFocusAll();
                    ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).selectedItem = true;
                    ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).Focus();
                    ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).Invalidate();

                }
                else if (success.Count > 0 && selectedIndex > pending.Count+failed.Count && selectedIndex <= pending.Count + failed.Count + finishedPanel.Controls.Count)
                {
                    DeFocusAll();
                    ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).selectedItem = true;
                    ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).Focus();
                    ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).Invalidate();

                }
            }
        }
        /// <summary>
        /// Defocus all ( make them unselected)
        /// </summary>
        private void DeFocusAll()
        {
            // Clears selectedItem on every row in all four sections and repaints only the rows
            // that change.
            if (currentItem!=null && currentItem.selectedItem)
            {
                currentItem.selectedItem = false;
                currentItem.Invalidate();
            }

            for (int cnt = 0; cnt < finishedPanel.Controls.Count; cnt++)
            {
                if (((PostItem)finishedPanel.Controls[cnt]).selectedItem == true)
                {
                    ((PostItem)finishedPanel.Controls[cnt]).selectedItem = false;
                    ((PostItem)finishedPanel.Controls[cnt]).Invalidate();
                }
            }
            for (int cnt = 0; cnt < failedPanel.Controls.Count; cnt++)
            {
                if (((PostItem)failedPanel.Controls[cnt]).selectedItem == true)
                {
                    ((PostItem)failedPanel.Controls[cnt]).selectedItem = false;
                    ((PostItem)failedPanel.Controls[cnt]).Invalidate();
                }
            }
            
            for (int cnt = 0; cnt < pendingPanel.Controls.Count; cnt++)
            {
                if (((PostItem)pendingPanel.Controls[cnt]).selectedItem == true)
                {
                    ((PostItem)pendingPanel.Controls[cnt]).selectedItem = false;
                    ((PostItem)pendingPanel.Controls[cnt]).Invalidate();
                }
            }
            // Remove is disabled here. The Focus call that follows raises GotFocus on the new row,
            // which enables Remove again for pending, failed and finished rows.
            removeMenu.Enabled = false;
        }
        /// <summary>
        /// initialize the fail panel and get data of failed items from database
        /// </summary>
        public void runFailedDownLoadProgress()
        {
            // Built the same way as the finished section. Failed rows are numbered after the
            // pending rows (cnt + 1 + pending.Count), and the panel sits below the
            // current-download and pending rows.
            if (failed.Count > 0)
            {

                failedPanel.Controls.Clear();
                label1.Visible = false;
                for (int cnt = 0; cnt < failed.Count; cnt++)//add an item for each failed download
                {
                    //get image of each post according to type
                    Bitmap smallImage;
                    DownLoadInfo currentItem = (DownLoadInfo)failed[cnt];
                    //put to make sure they are valid 
                    try
                    {
                        //get image of each post according to type
                        if ((currentItem.contentType == 0))//if text  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmGeneric))//if generic  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmAudio))//if audio  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmVideo))//if video  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmImage))//if image type
                            smallImage = PicoModel.ReadBitmap(PicoSplash.picoModel.downloadsPath + currentItem.attachTitel + "." + currentItem.attachExt);
                        else
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                        //if there is some problem in calculation of scalling ,( usually because of server fault) use image ont found icone
                    }
                    catch (Exception)
                    {
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));

                    }
                    PicoSplash.picoModel.CalculateWithAspectRatio(new Size(smallImage.Width, smallImage.Height), new Size(ImageWidth, ImageHeight), out newSize);
                    Image retImage = PicoModel.GetmostRecentImage(smallImage, newSize.Width, newSize.Height);
                    PostItem tempPostItem = new PostItem(retImage);
                    tempPostItem.activeItem = false;//important ( check for event MouseEnter , Mouseleave)
                    // itemState comes from the stored status, while pending rows always show the
                    // fixed text "pending".
                    tempPostItem.itemState = currentItem.status;
                    tempPostItem.itemTitel = currentItem.attachTitel;
                    tempPostItem.itemType = (ThumbnailType)currentItem.contentType;
                    tempPostItem.itemExt = currentItem.attachExt;
                    tempPostItem.itemTotalSize = PicoSplash.picoModel.calculateSize(currentItem.attachSize);
                    tempPostItem.ItemOrederNumber = cnt + 1 + pending.Count;//item number
                    tempPostItem.postId = currentItem.postId;
                    if (selectedIndex == tempPostItem.ItemOrederNumber)//if current post had been selected
                    {

                        tempPostItem.selectedItem = true;
                        tempPostItem.Focus();
                    }
                    else
                    {
                        tempPostItem.selectedItem = false;
                    }
                    tempPostItem.KeyDown += new KeyEventHandler(tempPostItem_KeyDown);
                    tempPostItem.GotFocus += new EventHandler(tempPostItem_GotFocus);
                    failedPanel.Controls.Add(tempPostItem);
                    tempPostItem.Location = new Point(0, cnt * (10 + ImageHeight));
                    tempPostItem.Size = new Size(this.Width, 10 + ImageHeight);
                }
                failedPanel.Visible = true;
                // Example: a current download and 3 pending rows of 39 put this panel at 39 + 117
                // = 156.
                int startPosition = 0;
                if (currentDownLoading != null)
                    startPosition = 10 + ImageHeight;
                if (pending.Count > 0)
                    startPosition = startPosition + pending.Count * (10 + ImageHeight);
                failedPanel.Location = new Point(0, startPosition);
                failedPanel.Size = new Size(this.Width, failed.Count * (10 + ImageHeight));



            }
            else
            {
                failedPanel.Visible = false;

            }

        }
        /// <summary>
        /// initialize the penging panel and get data of pending items from database
        /// </summary>
        public void runPendingDownLoadProgress()
        {
            // Pending rows are numbered 1..pending.Count, right after the current-download row at
            // index 0.
            if (pending.Count > 0)
            {

                pendingPanel.Controls.Clear();
                label1.Visible = false;
                for (int cnt = 0; cnt < pending.Count; cnt++)//add an item for each pending download
                {
                    //get image of each post according to type
                    Bitmap smallImage;
                    DownLoadInfo currentItem = (DownLoadInfo)pending[cnt];
                    //put to make sure they are valid 
                    try
                    {
                        //get image of each post according to type
                        if ((currentItem.contentType == 0))//if text  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmGeneric))//if generic  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmAudio))//if audio  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmVideo))//if video  type
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
                        else if ((currentItem.contentType == PostItem.AttachmentThumb.thmImage))//if image type
                            smallImage = PicoModel.ReadBitmap(PicoSplash.picoModel.downloadsPath + currentItem.attachTitel + "." + currentItem.attachExt);
                        else
                            smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                        //if there is some problem in calculation of scalling ,( usually because of server fault) use image ont found icone
                    }
                    catch (Exception)
                    {
                        smallImage = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));

                    }
                    PicoSplash.picoModel.CalculateWithAspectRatio(new Size(smallImage.Width, smallImage.Height), new Size(ImageWidth, ImageHeight), out newSize);
                    Image retImage = PicoModel.GetmostRecentImage(smallImage, newSize.Width, newSize.Height);
                    PostItem tempPostItem = new PostItem(retImage);
                    tempPostItem.activeItem = false;//important ( check for event MouseEnter , Mouseleave)
                    // The shown state is fixed text, not the stored status used by the failed and
                    // finished rows.
                    tempPostItem.itemState = "pending";
                    tempPostItem.itemTitel = currentItem.attachTitel;
                    tempPostItem.itemExt = currentItem.attachExt;
                    tempPostItem.itemType = (ThumbnailType)currentItem.contentType;
                    tempPostItem.itemTotalSize = PicoSplash.picoModel.calculateSize(currentItem.attachSize);
                    tempPostItem.ItemOrederNumber = cnt + 1;//item number
                    tempPostItem.postId = currentItem.postId;
                    if (selectedIndex == tempPostItem.ItemOrederNumber)//if current post had been selected
                    {

                        tempPostItem.selectedItem = true;
                        tempPostItem.Focus();
                    }
                    else
                    {
                        tempPostItem.selectedItem = false;
                    }
                    tempPostItem.KeyDown += new KeyEventHandler(tempPostItem_KeyDown);
                    tempPostItem.GotFocus += new EventHandler(tempPostItem_GotFocus);
                    pendingPanel.Controls.Add(tempPostItem);
                    tempPostItem.Location = new Point(0, cnt * (10 + ImageHeight));
                    tempPostItem.Size = new Size(this.Width, 10 + ImageHeight);
                }
                // The panel goes one row down when a current download takes the top row; otherwise
                // it starts at the top of panel1.
                pendingPanel.Visible = true;
                //set size and position of pending panel
                if (currentDownLoading != null)
                    pendingPanel.Location = new Point(0, ImageHeight + 10);
                else
                    pendingPanel.Location = new Point(0, 0);
                pendingPanel.Size = new Size(this.Width, pending.Count * (10 + ImageHeight));



            }
            else
            {
                pendingPanel.Visible = false;

            }

        }
        /// <summary>
        /// read download progress from RUN 
        /// </summary>
        public void readDownloadProgress()
        {
            // Runs on thRunProgress, not on the UI thread, so every UI change below goes through
            // Invoke.
            readDownload = true;
            try
            {
                // Connects to a local service on the loopback address. Any connection, read or
                // parse failure lands in the outer catch, which ends the thread with readDownload
                // cleared.
                Int32 port = 15023;
                IPAddress ipa = IPAddress.Parse("127.0.0.1");
                TcpClient tc = new TcpClient(ipa.ToString(), port);
                NetworkStream ns = tc.GetStream();
                UserPostInfo info = new UserPostInfo();
                progValue = 0;
                prevProgValue = progValue;
                do
                {
                    prevProgValue = progValue;
                    // Each value arrives as 8 ASCII bytes and is parsed as an integer. The
                    // semaphore byte is written back after each read, so the sender gets one reply
                    // per value.
                    byte[] temp = new byte[8];
                    ns.Read(temp, 0, 8);//read progress value
                    progValue = Int32.Parse(Encoding.ASCII.GetString(temp, 0, temp.Length));
                    ns.WriteByte(semaphore);
                    // The UI is updated only when the value rises; a repeated percentage makes no
                    // Invoke call.
                    if (progValue > prevProgValue)//if there is new state send signal
                    {
                        this.Invoke(new EventHandler(putProgressValue));//update the progress bar
                        // At 100 or more, one more 8-byte value is read, parsed and acknowledged
                        // but not used, and then the loop ends.
                        if (progValue >= 100)
                        {
                            //read the final value once more
                            temp = new byte[8];
                            ns.Read(temp, 0, 8);
                            Int32.Parse(Encoding.ASCII.GetString(temp, 0, temp.Length));
                            ns.WriteByte(semaphore);
                            prevProgValue = progValue;
                            break;
                        }
                        

                    }

                } while (progValue < 100);
                try
                {
                    // After a 3-second pause the lists are reloaded on the UI thread. reLoadAll
                    // reads currentDownLoading again, so a non-null value here means another
                    // download has become current.
                    System.Threading.Thread.Sleep(3000);
                    this.Invoke(new EventHandler(reLoadAll));
                    if (currentDownLoading != null)
                    {
                        thRunProgress = null;
                        progValue = 0;

                        // A new reader thread follows the next download. Returning here skips the
                        // reset below, so readDownload stays true for that thread.
                        thRunProgress = new System.Threading.Thread(new System.Threading.ThreadStart(readDownloadProgress));
                        thRunProgress.Start();
                        return;
                    }
                }
                catch (Exception)
                {
                }

            }
            catch (Exception)
            {

            }
            // Reached when no other download is current or an error stopped reading, which lets a
            // later rebuild start a reader again.
            readDownload = false;

            

        }
        /// <summary>
        /// after a download finishes or is cancelled, all elements must be updated 
        /// </summary>
        public void reLoadAll(object sender, System.EventArgs e)
        {

            // Full reload, used when progress ends and after Cancel and Retry. Unlike
            // reLoadChange, it reads currentDownLoading again and rebuilds the current row.
            currentDownLoading = PicoSplash.picoModel.picoDb.getCurrentDownLoadItem();
            // Combo entries map to filters as 0 Images, 1 Videos, 2 Audios, 3 All. The filter
            // applies to the three lists, not to the current download.
            if (FilterCombo.SelectedIndex == 3)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads();
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads();
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads();
            }
            else if (FilterCombo.SelectedIndex == 2)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads(PostItem.AttachmentThumb.thmAudio);
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads(PostItem.AttachmentThumb.thmAudio);
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads(PostItem.AttachmentThumb.thmAudio);
            }
            else if (FilterCombo.SelectedIndex == 1)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads(PostItem.AttachmentThumb.thmVideo);
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads(PostItem.AttachmentThumb.thmVideo);
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads(PostItem.AttachmentThumb.thmVideo);
            }
            else if (FilterCombo.SelectedIndex == 0)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads(PostItem.AttachmentThumb.thmImage);
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads(PostItem.AttachmentThumb.thmImage);
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads(PostItem.AttachmentThumb.thmImage);
            }

            // The current row is built first, then the sections in display order. Each builder
            // positions its panel from the counts of the sections above it.
            runCurrentDownLoadProgress();
            runPendingDownLoadProgress();
            runFailedDownLoadProgress();
            runSuccessDownLoadProgress();
            // Here height starts at the filter panel's height, so the empty check near the end
            // compares with sortFilterPanel.Height rather than with zero.
            int height = sortFilterPanel.Height;
            if (currentDownLoading != null)
            {
                height += ImageHeight + 10;

            }

            if (pending.Count > 0)
                height += pending.Count * (10 + ImageHeight);
            if (failed.Count > 0)
                height += failed.Count * (10 + ImageHeight);
            if (success.Count > 0)
                height += success.Count * (10 + ImageHeight);
            if (height > this.Height)
            {
                //...define a scroll bare and its properties
                VSBare.Visible = true;
                VSBare.Location = new Point(this.Width - (int)(10 * xRes), sortFilterPanel.Height);
                VSBare.Size = new Size((int)(10 * xRes), (this.Height - sortFilterPanel.Height));
                VSBare.Maximum = (height + sortFilterPanel.Height - this.Height) / (10 + ImageHeight);
                if ((height + sortFilterPanel.Height - this.Height) % (10 + ImageHeight) >= 10)
                    VSBare.Maximum = VSBare.Maximum + 1;
                VSBare.LargeChange = 1;
                panel1.Size = new Size(this.Width - (int)(10 * xRes), height);
            }
            else
            {
                VSBare.Visible = false;
                panel1.Size = new Size(this.Width, height);
            }
            panel1.Location = new Point(0, sortFilterPanel.Height);


            //update 
            PicoSplash.picoModel.numberOfDownloads = PicoSplash.picoModel.picoDb.getPendingDownLoads().Count;
            // numberOfDownloads is recounted from the unfiltered pending list, plus one for a
            // current download, so it ignores the combo filter.
            PicoSplash.picoModel.numberOfDownloads = PicoSplash.picoModel.picoDb.getPendingDownLoads().Count;
            if (PicoSplash.picoModel.picoDb.getCurrentDownLoadItem() != null)
                PicoSplash.picoModel.numberOfDownloads++;

            //if there is no item, only filter and sort panel is on 
            if (height == sortFilterPanel.Height)
            {
                // With no rows, Cancel, Remove and Open are disabled; Details is left as it was.
                cancelMenu.Enabled = false;
                removeMenu.Enabled = false;
                openMenu.Enabled = false;

            }
            else
            {
                cancelMenu.Enabled = true;
                removeMenu.Enabled = true;
                openMenu.Enabled = true;
            }


        }
        /// <summary>
        /// after changing filter ad sorting all elements must be updates 
        /// </summary>
        public void reLoadChange(object sender, System.EventArgs e)
        {

            // Handles a filter change only. currentDownLoading and its row stay as they are, and
            // the three lists are read again for the chosen content type.
            if (FilterCombo.SelectedIndex == 3)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads();
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads();
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads();
            }
            else if (FilterCombo.SelectedIndex == 2)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads(PostItem.AttachmentThumb.thmAudio);
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads(PostItem.AttachmentThumb.thmAudio);
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads(PostItem.AttachmentThumb.thmAudio);
            }
            else if (FilterCombo.SelectedIndex == 1)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads(PostItem.AttachmentThumb.thmVideo);
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads(PostItem.AttachmentThumb.thmVideo);
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads(PostItem.AttachmentThumb.thmVideo);
            }
            else if (FilterCombo.SelectedIndex == 0)
            {
                success = PicoSplash.picoModel.picoDb.getFinishedDownLoads(PostItem.AttachmentThumb.thmImage);
                failed = PicoSplash.picoModel.picoDb.getFailedDownLoads(PostItem.AttachmentThumb.thmImage);
                pending = PicoSplash.picoModel.picoDb.getPendingDownLoads(PostItem.AttachmentThumb.thmImage);
            }
            // Only the three section builders run; the current-download row and any progress
            // thread are left alone.
            runPendingDownLoadProgress();
            runFailedDownLoadProgress();
            runSuccessDownLoadProgress();
            // height counts rows only, so an empty result gives a height of 0.
            int height =0;
            if (currentDownLoading != null)
            {
                height += ImageHeight + 10;

            }

            if (pending.Count > 0)
                height += pending.Count * (10 + ImageHeight);
            if (failed.Count > 0)
                height += failed.Count * (10 + ImageHeight);
            if (success.Count > 0)
                height += success.Count * (10 + ImageHeight);
            if ((height + sortFilterPanel.Height) > this.Height)
            {
                //...define a scroll bare and its properties
                VSBare.Visible = true;
                VSBare.Location = new Point(this.Width - (int)(10 * xRes), sortFilterPanel.Height);
                VSBare.Size = new Size((int)(10 * xRes), (this.Height - sortFilterPanel.Height));
                VSBare.Maximum = (height + sortFilterPanel.Height - this.Height) / (10 + ImageHeight);
                if ((height + sortFilterPanel.Height - this.Height) % (10 + ImageHeight) >= 10)
                    VSBare.Maximum = VSBare.Maximum + 1;
                VSBare.LargeChange = 1;
                panel1.Size = new Size(this.Width - (int)(10 * xRes), height);
            }
            else
            {
                VSBare.Visible = false;
                panel1.Size = new Size(this.Width, height);
            }
            panel1.Location = new Point(0, sortFilterPanel.Height);

            // With no rows at all, Cancel, Remove and Open are disabled.
            if (height == 0)
            {
                cancelMenu.Enabled = false;
                removeMenu.Enabled = false;
                openMenu.Enabled = false;

            }
            else
            {
                cancelMenu.Enabled = true;
                removeMenu.Enabled = true;
                openMenu.Enabled = true;
            }

        }
        /// <summary>
        /// show progress bare
        /// </summary>
        private void putProgressValue(object sender, System.EventArgs e)
        {

            // Runs on the UI thread through Invoke. A value of 0 is skipped; otherwise it sets the
            // bar and the row's percentage text, so 42 becomes "42%".
            if (progValue != 0)
            {
                downLoadProg.Value = progValue;

                currentItem.sendingSize =(string)( progValue.ToString() + "%");
                currentItem.Invalidate();
            }


        }
        /// <summary>
        /// The back menu
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // Shows the dashboard, ignoring any failure, and closes this form in either case.
            try
            {
                PicoSplash.picoModel.dashBoard.Show();
            }
            catch (Exception) { }
            this.Close();

        }
        /// <summary>
        /// cancel downloading item
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            // Cancel acts only on the current download; with none, nothing is sent.
            if (currentItem == null)
                return;
            //for getting confirm of cancelling
            DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CancelDownloadMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                //Send Cancel evet to RUN

                Byte[] sendBytes;
                // Cancel request to a local service: the title's length as ASCII digits, then the
                // title itself, each followed by a one-byte reply. Example: the title "clip" sends
                // "4" and then "clip".
                Int32 port = 15030;
                IPAddress ipa = IPAddress.Parse("127.0.0.1");
                TcpClient tc = new TcpClient(ipa.ToString(), port);
                NetworkStream ns = tc.GetStream();
                sendBytes = Encoding.ASCII.GetBytes(currentItem.itemTitel.Length.ToString());
                ns.Write(sendBytes, 0, sendBytes.Length);
                ns.ReadByte();
                sendBytes = Encoding.ASCII.GetBytes(currentItem.itemTitel);
                ns.Write(sendBytes, 0, sendBytes.Length);
                ns.ReadByte();
                tc.Close();
                // The list is rebuilt at once, after the service has replied to both parts.
                this.Invoke(new EventHandler(reLoadAll));
                Cursor.Current = System.Windows.Forms.Cursors.Default; 

            }

        }
        /// <summary>
        /// Event fier for calling delete confirm method
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // Remove passes the selected row's title and extension to InitiateDeleteComfirm; the
            // last argument is true only for pending rows. Nothing happens at index 0, the current
            // download.
            if (pending.Count > 0 && selectedIndex > 0 && selectedIndex <= pendingPanel.Controls.Count)
            {
                PicoSplash.picoModel.InitiateDeleteComfirm(((PostItem)pendingPanel.Controls[selectedIndex - 1]).itemTitel, ((PostItem)pendingPanel.Controls[selectedIndex - 1]).itemExt, true);
            }
            else if (failed.Count > 0 && selectedIndex > pending.Count && selectedIndex <= pending.Count + failedPanel.Controls.Count)
            {
                PicoSplash.picoModel.InitiateDeleteComfirm(((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).itemTitel, ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).itemExt, false);
            }
            else if (success.Count > 0 && selectedIndex > pending.Count + failed.Count && selectedIndex <= pending.Count + failed.Count + finishedPanel.Controls.Count)
            {
                PicoSplash.picoModel.InitiateDeleteComfirm(((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemTitel, ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemExt, false);
            }
        }
        /// <summary>
        /// retry fails or open success item
        /// </summary>
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            // Retry for a failed row and Open for a finished row. Any other selection does
            // nothing.
            if (failed.Count > 0 && selectedIndex > pending.Count && selectedIndex <= pending.Count + failedPanel.Controls.Count)
            {
                // The form is disabled during the request and the pause after it, so no other menu
                // action can run in the meantime.
                this.Enabled = false;
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Int32 port = 15038;
                IPAddress ipa = IPAddress.Parse("127.0.0.1");
                TcpClient tc = new TcpClient(ipa.ToString(), port);
                NetworkStream ns = tc.GetStream();
                semaphore = Convert.ToByte('T');
                Byte[] sendBytes;
                int num = 1;
                // The stored state is set to pending first. The local service is then sent the
                // text "1", and the code waits for its one-byte reply.
                PicoSplash.picoModel.picoDb.updateDownLoadState(((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).itemTitel, "pending");
                sendBytes = System.Text.Encoding.ASCII.GetBytes(num.ToString());
                ns.Write(sendBytes, 0, sendBytes.Length);
                ns.ReadByte();
                tc.Close();
                tc = null;
                ns.Close();
                ns = null;
                // The retried item is counted in numberOfDownloads again.
                PicoSplash.picoModel.numberOfDownloads++;
                
                // The UI thread sleeps 2 seconds, then re-enables the form and rebuilds the lists
                // with reLoadAll.
                System.Threading.Thread.Sleep(2000);
                this.Enabled = true;
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.Invoke(new EventHandler(reLoadAll));
                FilterCombo.Focus();
            }
            else if (success.Count > 0 && selectedIndex > pending.Count + failed.Count && selectedIndex <= pending.Count + failed.Count + finishedPanel.Controls.Count)
            {
                // Opens the file at downloadsPath + title + "." + extension with the row's type
                // and post id, the same call Enter makes.
                PicoSplash.picoModel.InitiatePreviewMedia(PicoSplash.picoModel.downloadsPath + ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemTitel + "." + ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemExt, ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemType, ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).postId);
            }
            
        }
        /// <summary>
        /// Moves panel1 to match the scroll bar's new value.
        /// </summary>
        private void VSBare_ValueChanged(object sender, System.EventArgs e)
        {
            // Ignored while the bar is hidden. After panel1 moves, the filter panel is brought to
            // the front, because panel1's top can now lie above it.
            if (VSBare.Visible)
            {
                this.Invoke(new EventHandler(changePostion));
                sortFilterPanel.BringToFront();
            }
        }

        /// <summary>
        /// Rebuilds the lists for the newly chosen filter.
        /// </summary>
        private void FilterCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shows a wait cursor while reLoadChange reads and rebuilds the filtered lists.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.Invoke(new EventHandler(reLoadChange));
            Cursor.Current = System.Windows.Forms.Cursors.Default; 
        }
        /// <summary>
        /// Show a message with a file details
        /// </summary>
        private void detailsMenue_Click(object sender, System.EventArgs e)
        {
            // Details applies only to failed and finished rows. The path is built from
            // downloadsPath, the title and the extension, as for Open.
            if(pending.Count >0 || success.Count >0 || failed.Count>0)
            {
                if (failed.Count > 0 && selectedIndex > pending.Count && selectedIndex <= pending.Count + failedPanel.Controls.Count)
                {
                    PicoSplash.picoModel.InitiateFileDetails(PicoSplash.picoModel.downloadsPath + ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).itemTitel + "." + ((PostItem)failedPanel.Controls[selectedIndex - 1 - pending.Count]).itemExt);
                }
                else if (success.Count > 0 && selectedIndex > pending.Count + failed.Count && selectedIndex <= pending.Count + failed.Count + finishedPanel.Controls.Count)
                {
                    PicoSplash.picoModel.InitiateFileDetails(PicoSplash.picoModel.downloadsPath + ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemTitel + "." + ((PostItem)finishedPanel.Controls[selectedIndex - 1 - pending.Count - failed.Count]).itemExt);
                }
            }
        }
        /// <summary>
        /// Show the Current selected item
        /// </summary>
        private void FilterCombo_LostFocus(object sender, System.EventArgs e)
        {
            try
            {

                // Leaving the combo moves into the list: to the current row if there is one,
                // otherwise next_Focus adds one to selectedIndex and selects that row.
                if (currentItem != null)
                {
                    DeFocusAll();
                    currentItem.selectedItem = true;
                    currentItem.Focus();
                    currentItem.Invalidate();
                }
                else
                    next_Focus();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// disable option menues
        /// </summary>
        private void FilterCombo_GotFocus(object sender, System.EventArgs e)
        {
            // While the combo has focus no row is selected for an action, so all four Options
            // entries are disabled.
            cancelMenu.Enabled = false;
            removeMenu.Enabled = false;
            openMenu.Enabled = false;
            detailsMenue.Enabled = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit Dispose; the base class then
            // releases the form.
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
            this.openMenu = new System.Windows.Forms.MenuItem();
            this.cancelMenu = new System.Windows.Forms.MenuItem();
            this.removeMenu = new System.Windows.Forms.MenuItem();
            this.detailsMenue = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CurrentDownloadPanel = new System.Windows.Forms.Panel();
            this.downLoadProg = new System.Windows.Forms.ProgressBar();
            this.finishedPanel = new System.Windows.Forms.Panel();
            this.failedPanel = new System.Windows.Forms.Panel();
            this.DownloadPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pendingPanel = new System.Windows.Forms.Panel();
            this.sortFilterPanel = new System.Windows.Forms.Panel();
            this.FilterCombo = new System.Windows.Forms.ComboBox();
            this.VSBare = new System.Windows.Forms.VScrollBar();
            this.panel1.SuspendLayout();
            this.CurrentDownloadPanel.SuspendLayout();
            this.sortFilterPanel.SuspendLayout();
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
            this.menuItem2.MenuItems.Add(this.openMenu);
            this.menuItem2.MenuItems.Add(this.cancelMenu);
            this.menuItem2.MenuItems.Add(this.removeMenu);
            this.menuItem2.MenuItems.Add(this.detailsMenue);
            this.menuItem2.Text = "Options";
            // 
            // openMenu
            // 
            this.openMenu.Text = "Open";
            this.openMenu.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // cancelMenu
            // 
            this.cancelMenu.Text = "Cancel";
            this.cancelMenu.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // removeMenu
            // 
            this.removeMenu.Text = "Remove";
            this.removeMenu.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // detailsMenue
            // 
            this.detailsMenue.Text = "Details";
            this.detailsMenue.Click += new System.EventHandler(this.detailsMenue_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CurrentDownloadPanel);
            this.panel1.Controls.Add(this.finishedPanel);
            this.panel1.Controls.Add(this.failedPanel);
            this.panel1.Controls.Add(this.DownloadPanel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pendingPanel);
            this.panel1.Location = new System.Drawing.Point(3, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(170, 143);
            // 
            // CurrentDownloadPanel
            // 
            this.CurrentDownloadPanel.Controls.Add(this.downLoadProg);
            this.CurrentDownloadPanel.Location = new System.Drawing.Point(3, 35);
            this.CurrentDownloadPanel.Name = "CurrentDownloadPanel";
            this.CurrentDownloadPanel.Size = new System.Drawing.Size(175, 33);
            // 
            // downLoadProg
            // 
            this.downLoadProg.Location = new System.Drawing.Point(-10, 13);
            this.downLoadProg.Name = "downLoadProg";
            this.downLoadProg.Size = new System.Drawing.Size(164, 20);
            this.downLoadProg.Visible = false;
            // 
            // finishedPanel
            // 
            this.finishedPanel.Location = new System.Drawing.Point(6, 179);
            this.finishedPanel.Name = "finishedPanel";
            this.finishedPanel.Size = new System.Drawing.Size(167, 29);
            this.finishedPanel.Visible = false;
            // 
            // failedPanel
            // 
            this.failedPanel.Location = new System.Drawing.Point(6, 144);
            this.failedPanel.Name = "failedPanel";
            this.failedPanel.Size = new System.Drawing.Size(167, 29);
            this.failedPanel.Visible = false;
            // 
            // DownloadPanel
            // 
            this.DownloadPanel.Location = new System.Drawing.Point(7, 109);
            this.DownloadPanel.Name = "DownloadPanel";
            this.DownloadPanel.Size = new System.Drawing.Size(167, 29);
            this.DownloadPanel.Visible = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(70, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "( Empty )";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pendingPanel
            // 
            this.pendingPanel.Location = new System.Drawing.Point(7, 74);
            this.pendingPanel.Name = "pendingPanel";
            this.pendingPanel.Size = new System.Drawing.Size(167, 29);
            this.pendingPanel.Visible = false;
            // 
            // sortFilterPanel
            // 
            this.sortFilterPanel.BackColor = System.Drawing.SystemColors.Control;
            this.sortFilterPanel.Controls.Add(this.FilterCombo);
            this.sortFilterPanel.Location = new System.Drawing.Point(3, 3);
            this.sortFilterPanel.Name = "sortFilterPanel";
            this.sortFilterPanel.Size = new System.Drawing.Size(170, 29);
            // 
            // FilterCombo
            // 
            this.FilterCombo.BackColor = System.Drawing.SystemColors.Control;
            this.FilterCombo.Items.Add("Images");
            this.FilterCombo.Items.Add("Videos");
            this.FilterCombo.Items.Add("Audios");
            this.FilterCombo.Items.Add("All");
            this.FilterCombo.Location = new System.Drawing.Point(6, 3);
            this.FilterCombo.Name = "FilterCombo";
            this.FilterCombo.Size = new System.Drawing.Size(93, 22);
            this.FilterCombo.TabIndex = 1;
            this.FilterCombo.SelectedIndexChanged += new System.EventHandler(this.FilterCombo_SelectedIndexChanged);
            this.FilterCombo.LostFocus += new System.EventHandler(this.FilterCombo_LostFocus);
            this.FilterCombo.GotFocus += new System.EventHandler(this.FilterCombo_GotFocus);
            // 
            // VSBare
            // 
            this.VSBare.Location = new System.Drawing.Point(220, 0);
            this.VSBare.Name = "VSBare";
            this.VSBare.Size = new System.Drawing.Size(20, 268);
            this.VSBare.TabIndex = 2;
            this.VSBare.Visible = false;
            this.VSBare.ValueChanged += new System.EventHandler(this.VSBare_ValueChanged);
            // 
            // MyDownloads
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.sortFilterPanel);
            this.Controls.Add(this.VSBare);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "MyDownloads";
            this.Text = "My Downloads";
            this.panel1.ResumeLayout(false);
            this.CurrentDownloadPanel.ResumeLayout(false);
            this.sortFilterPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
