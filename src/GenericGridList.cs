/*
 * A Windows Forms control that shows a page of posts as a grid of thumbnails, moves a selection
 * across the cells with the arrow keys, and hands the focus to the parent form when the selection
 * runs off the edge. The caller fills GridListImages with PostEntry items and then calls
 * loadImages. loadImages builds the parallel list drawImages from cached files or bundled
 * placeholder images. It then starts getImageFormServer on a worker thread, which asks a local
 * endpoint to download the missing thumbnails. As each download finishes, rePaintControl swaps the
 * new image in on the UI thread. OnPaint recomputes the grid geometry from DPI and control size on
 * every paint, and when the selection changes it publishes the selected post's details through the
 * public properties.
 */
namespace PicoBlogger
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;


    /// <summary>
    /// Grid of post thumbnails. Cell positions are linear indices row * maxCoulmn + column into
    /// both gridListImages and drawImages, so the two lists must stay in the same order and have
    /// the same length.
    /// </summary>
    public class GenericGridList : Control
    {
        /// <summary>
        /// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

 
        /// <summary>
        /// Target thumbnail width, set by loadImages. It is part of every cache file name, so
        /// changing it between loadImages and the download thread makes the two compute different
        /// paths.
        /// </summary>
        public int NewWidth
        {
            get
            {
                return this.newWidth;
            }
            set
            {
                this.newWidth = value;
            }
        }

        public int NewHeight
        {
            get
            {
                return this.newHeight;
            }
            set
            {
                this.newHeight = value;
            }
        }

        /// <summary>
        /// Highlight brush behind the selected thumbnail when homePageIndex is 0, where the
        /// background is white.
        /// </summary>
        private SolidBrush sbBackD = new SolidBrush(SystemColors.ActiveCaption);
        /// <summary>
        /// Highlight brush used when homePageIndex is not 0, where the background is black.
        /// </summary>
        private SolidBrush sbBackV = new SolidBrush(Color.FromArgb(0xff, 0xff, 0xff));
        private Pen pen = new Pen(System.Drawing.SystemColors.ActiveCaption);
        /// <summary>
        /// Linear index of the cell whose details were last published by OnPaint. Starting at -1
        /// means the first focused paint always publishes.
        /// </summary>
        private int currPos = -1;
        /// <summary>
        /// These three, with numComments, are copied from the selected PostEntry by OnPaint and
        /// read through the public properties.
        /// </summary>
        private string imageTitel = "";
        private string author = "";
        private string crationTime = "";
        private int numComments;
        /// <summary>
        /// Parent size passed at construction. OnPaint derives the row and column counts from
        /// these, but derives spacing from the control's own Width and Height.
        /// </summary>
        private int parentWidth;
        private int parentHeight;
        /// <summary>
        /// Parent screen tag compared against fixed strings to choose which picoModel form gets the
        /// focus or has its panel hidden. "BlogViewr" also changes what Enter opens.
        /// </summary>
        private string parentType;
        /// <summary>
        /// Set by loadImages to the number of entries with a thumbnail id whose cache file was
        /// missing. It is also the number of completion messages getImageFormServer waits for.
        /// </summary>
        private int count;
        /// <summary>
        /// Written by the worker thread and read by rePaintControl on the UI thread. Control.Invoke
        /// waits for the delegate to finish, so each value is consumed before the next one is read.
        /// </summary>
        private int selectedReDrawIndex;
        private Image drawImage;
        private int newWidth;
        private int newHeight;
        private int prevPageIndex = 0;
        private int aTotalNumber;
        /// <summary>
        /// One Image per entry of gridListImages, in the same order. OnPaint indexes it with the
        /// same linear index as gridListImages.
        /// </summary>
        public ArrayList drawImages;
        /// <summary>
        /// Constructor argument HomePageType. 0 gives a white background and the sbBackD highlight;
        /// any other value gives black and sbBackV.
        /// </summary>
        private int homePageIndex;
        private int aPageIndex = 1;
        /// <summary>
        /// Cells per page, set once in the constructor as maxRow * maxCoulmn. It is not updated
        /// when OnPaint recomputes the grid.
        /// </summary>
        private int aPageSize;
        private int totalPages;
        private ArrayList gridListImages = new ArrayList();
        /// <summary>
        /// Extra pixels added to each cell width and height. OnPaint recomputes them from the spare
        /// space on every paint and clamps them at 0.
        /// </summary>
        private int addedLengthX;
        private int addedLengthY;
        private int selectedRow;
        private int selectedCoulmn;
        /// <summary>
        /// Cell size from the constructor, exposed as gridWidth and gridHeight. OnPaint does not
        /// update these two.
        /// </summary>
        private int w;
        private int h;
        /// <summary>
        /// Set true while getImageFormServer runs and false when it returns.
        /// </summary>
        private bool getImage;
        private Point imagePostion;
        /// <summary>
        /// DPI divided by 100, so 96 dpi gives 0.96. Every cell measure is a multiple of these two
        /// values, for example a cell is xRes*50 wide before the added length.
        /// </summary>
        private float yRes;
        private float xRes;
        /// <summary>
        /// Row and column counts. They are given at construction and recomputed from the parent
        /// size on every paint.
        /// </summary>
        private int maxRow;
        private int maxCoulmn;
        /// <summary>
        /// Left and top margins that centre the grid.
        /// </summary>
        private int xSpace;
        private int ySpace;



        /// <summary>
        /// The four detail properties below are overwritten by OnPaint each time the focused
        /// selection moves to a new cell.
        /// </summary>
        public string ImageTitel
        {
            get
            {
                return this.imageTitel;
            }
            set
            {
                this.imageTitel = value;
            }
        }

        public string Author
        {
            get
            {
                return this.author;
            }
            set
            {
                this.author = value;
            }
        }

        public string CrationTime
        {
            get
            {
                return this.crationTime;
            }
            set
            {
                this.crationTime = value;
            }
        }

        public int NumComments
        {
            get
            {
                return this.numComments;
            }
            set
            {
                this.numComments = value;
            }
        }

        /// <summary>
        /// A new parent size takes effect on the next paint, which recomputes maxRow and maxCoulmn
        /// from it.
        /// </summary>
        public int ParentWidth
        {
            get
            {
                return this.parentWidth;
            }
            set
            {
                this.parentWidth = value;
            }
        }

        public int ParentHeight
        {
            get
            {
                return this.parentHeight;
            }
            set
            {
                this.parentHeight = value;
            }
        }
     
        /// <summary>
        /// OnPaint converts the row and column to a linear index and back again, so a value set
        /// here survives only if it fits in the recomputed grid.
        /// </summary>
        public int SelectedCoulmn
        {
            get
            {
                return this.selectedCoulmn;
            }
            set
            {
                this.selectedCoulmn = value;
            }
        }

        public int SelectedRow
        {
            get
            {
                return this.selectedRow;
            }
            set
            {
                this.selectedRow = value;
            }
        }

  
        /// <summary>
        /// Reset and counted by loadImages; see the count field.
        /// </summary>
        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }

        /// <summary>
        /// Point near the centre of the selected cell, computed by OnPaint when the selection
        /// changes.
        /// </summary>
        public Point ImagePostion
        {
            get
            {
                return this.imagePostion;
            }
            set
            {
                this.imagePostion = value;
            }
        }

        public int PageIndex
        {
            get
            {
                return this.aPageIndex;
            }
            set
            {
                this.aPageIndex = value;
            }
        }

        public int PrevPageIndex
        {
            get
            {
                return this.prevPageIndex;
            }
            set
            {
                this.prevPageIndex = value;
            }
        }

        public int TotalNumber
        {
            get
            {
                return this.aTotalNumber;
            }
            set
            {
                this.aTotalNumber = value;
            }
        }

        public int PageSize
        {
            get
            {
                return this.aPageSize;
            }
            set
            {
                this.aPageSize = value;
            }
        }

        public int TotalPages
        {
            get
            {
                return this.totalPages;
            }
            set
            {
                this.totalPages = value;
            }
        }

        /// <summary>
        /// Replacing the list must be followed by loadImages, because drawImages is indexed in
        /// parallel with it.
        /// </summary>
        public ArrayList GridListImages
        {
            get
            {
                return this.gridListImages;
            }
            set
            {
                this.gridListImages = value;
            }
        }

        /// <summary>
        /// OnPaint overwrites both added lengths from the control size, so values set here last
        /// only until the next paint.
        /// </summary>
        public int AddedLengthY
        {
            get
            {
                return this.addedLengthY;
            }
            set
            {
                this.addedLengthY = value;
            }
        }

        public int AddedLengthX
        {
            get
            {
                return this.addedLengthX;
            }
            set
            {
                this.addedLengthX = value;
            }
        }

        /// <summary>
        /// gridHeight and gridWidth expose the fields h and w.
        /// </summary>
        public int gridHeight
        {
            get
            {
                return this.h;
            }
            set
            {
                this.h = value;
            }
        }

        public int gridWidth
        {
            get
            {
                return this.w;
            }
            set
            {
                this.w = value;
            }
        }

        /// <summary>
        /// ww and hh are the parent size, r and c the initial rows and columns, imageType becomes
        /// parentType and HomePageType becomes homePageIndex.
        /// </summary>
        public GenericGridList(int ww, int hh, int r, int c, string imageType, int HomePageType)
        {
            this.homePageIndex = HomePageType;
            this.imagePostion = new Point(0, 0);
            this.maxRow = r;
            this.maxCoulmn = c;
            this.parentType = imageType;
            this.parentWidth = ww;
            this.parentHeight = hh;
            // A Graphics object is created only to read the screen DPI and is disposed straight
            // away.
            Graphics device = base.CreateGraphics();
            this.xRes = device.DpiX / 100f;
            this.yRes = device.DpiY / 100f;
            device.Dispose();
            // At 96 dpi with no added length this gives a cell of 48 by 38 pixels.
            this.w = ((int)((this.xRes * 50f) + this.addedLengthX));
            this.h = ((int)((this.yRes * 40f) + this.addedLengthY));
            // Centres the columns. For example, a parent 240 wide with 4 columns gives (240 -
            // 48*4) / 2 = 24.
            this.xSpace = (this.parentWidth - ((int)((this.xRes * 50f) + this.addedLengthX)) * this.maxCoulmn) / 2;
            this.ySpace = (this.parentHeight - ((int)((this.yRes * 40f) + this.addedLengthY)) * this.maxRow) / 2;
            this.aPageSize = this.maxRow * this.maxCoulmn;
            // The selection highlight is drawn only while the control has focus, so losing focus
            // triggers a repaint to remove it.
            this.LostFocus += new EventHandler(this.GridList_LostFocus);
            base.Focus();
        }

        /// <summary>
        /// Rebuilds drawImages from gridListImages, then starts the download thread for the
        /// thumbnails that are not cached. Call it after every change to GridListImages.
        /// </summary>
        public void loadImages()
        {
            // Created on first use; later calls reuse and clear the same list.
            if (this.drawImages == null)
            {
                this.drawImages = new ArrayList();
            }
            this.drawImages.Clear();
            // Target thumbnail box at 4:3. At 96 dpi with addedLengthX 0: (int)(0.96*40) = 38 wide
            // and 3*38/4 = 28 high.
            this.newWidth = ((int)((this.xRes * 40f) + this.addedLengthX));
            this.newHeight = (3 * this.newWidth) / 4;
            // Counts only entries whose cache file is absent; this count drives the download
            // thread.
            this.count = 0;
            for (int r = 0; r < this.gridListImages.Count; r++)
            {
                Bitmap b;
                // Entries with a thumbnail id other than "0" or "" use the cache file. Its path is
                // myDocumentsPath, the literal "\\PBIs\\PBIs", the id, then width and height as
                // digits, so id 123 at 38x28 ends in "PBIs1233828".
                if ((((PostEntry)this.gridListImages[r]).thumbnailId != "0") && (((PostEntry)this.gridListImages[r]).thumbnailId != ""))
                {
                    try
                    {
                        if (File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + ((PostEntry)this.gridListImages[r]).thumbnailId + this.newWidth.ToString() + this.newHeight.ToString()))
                        {
                            b = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + ((PostEntry)this.gridListImages[r]).thumbnailId + this.newWidth.ToString() + this.newHeight.ToString());
                        }
                        else
                        {
                            // While the file is missing the placeholder is shown, and count is
                            // raised so the download thread expects one completion for it.
                            b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                            this.count++;
                        }
                    }
                    catch (Exception)
                    {
                        // A failure while reading the file also shows the placeholder; count is
                        // not raised on this path.
                        b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                    }
                }
                else if (((PostEntry)this.gridListImages[r]).contentType == 2)
                {
                    // Entries without a thumbnail id get a bundled image chosen by contentType: 2,
                    // 4, 0 and 1 pick the resources named Audio, Video, Text and ImageNotFound;
                    // any other value picks Generic.
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
                }
                else if (((PostEntry)this.gridListImages[r]).contentType == 4)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
                }
                else if (((PostEntry)this.gridListImages[r]).contentType == 0)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
                }
                else if (((PostEntry)this.gridListImages[r]).contentType == 1)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                }
                else
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
                }
                Size size;
                // The drawn size comes from picoModel.CalculateWithAspectRatio, given the source
                // size and the newWidth by newHeight box.
                PicoSplash.picoModel.CalculateWithAspectRatio(new Size(b.Width, b.Height), new Size(this.newWidth, this.newHeight), out size);
                this.drawImage = PicoModel.GetmostRecentImage(b, size.Width, size.Height);
                this.drawImages.Add(this.drawImage);
                // The source bitmap is disposed once GetmostRecentImage has produced the image
                // kept in drawImages.
                b.Dispose();
            }
            // This runs on every load, even when count is 0. In that case the helper is told "0"
            // and the socket is then closed.
            new Thread(new ThreadStart(this.getImageFormServer)).Start();
        }

        /// <summary>
        /// Runs on a worker thread. Every message is ASCII text and each write waits for a one-byte
        /// reply before the next. Port 15015 receives the count and then the download requests;
        /// port 15016 sends back the finished indices.
        /// </summary>
        public void getImageFormServer()
        {
            this.getImage = true;
            TcpClient client = null;
            NetworkStream stream = null;
            try
            {
                IPAddress address = IPAddress.Parse("127.0.0.1");
                client = new TcpClient(address.ToString(), 15015);
                stream = client.GetStream();
                byte[] bytes = new byte[8];
                // Byte sent back as the acknowledgement for each completion message on the second
                // connection.
                byte num = Convert.ToByte('T'); 
                // The count goes as decimal text with no length prefix; a count of 3 is the single
                // byte "3".
                bytes = Encoding.ASCII.GetBytes(this.count.ToString());
                stream.Write(bytes, 0, bytes.Length);
                // Waiting for one reply byte after each write keeps successive messages from
                // running together on the stream.
                stream.ReadByte();
                // With nothing missing, only the count "0" is sent and the finally block closes
                // the connection.
                if (this.count > 0)
                {
                    for (int k = 0; k < this.gridListImages.Count; k++)
                    {
                        // Selects entries with the same two tests loadImages used to count them: a
                        // thumbnail id is set and the cache file is missing.
                        if ((((PostEntry)this.gridListImages[k]).thumbnailId != "0") && (((PostEntry)this.gridListImages[k]).thumbnailId != ""))
                        {
                            if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + ((PostEntry)this.gridListImages[k]).thumbnailId + this.newWidth.ToString() + this.newHeight.ToString()))
                            {
                                // Download URL: serverIP, the REST attachments path, the thumbnail
                                // id, and the target width and height as query arguments.
                                string str 
                                    = PicoSplash.picoModel.serverIP + "webservices/rest/restwebservice.aspx/attachments/" + ((PostEntry)this.gridListImages[k]).thumbnailId + "?width=" + this.newWidth.ToString() + "&height=" + this.newHeight.ToString();
                                // Each string is sent as its length in decimal text, then its
                                // bytes; a 90-character URL goes as "90" followed by 90 bytes.
                                bytes = Encoding.ASCII.GetBytes(str.Length.ToString());
                                stream.Write(bytes, 0, bytes.Length);
                                stream.ReadByte();
                                bytes = Encoding.ASCII.GetBytes(str);
                                stream.Write(bytes, 0, bytes.Length);
                                stream.ReadByte();
                                // Destination is the same cache path that loadImages and
                                // rePaintControl build, so the finished file is found by both.
                                str = PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + ((PostEntry)this.gridListImages[k]).thumbnailId + this.newWidth.ToString() + this.newHeight.ToString();
                                bytes = Encoding.ASCII.GetBytes(str.Length.ToString());
                                stream.Write(bytes, 0, bytes.Length);
                                stream.ReadByte();
                                bytes = Encoding.ASCII.GetBytes(str);
                                stream.Write(bytes, 0, bytes.Length);
                                stream.ReadByte();
                                // The grid index k is sent so the completion message can name the
                                // cell to refresh.
                                bytes = Encoding.ASCII.GetBytes(k.ToString());
                                stream.Write(bytes, 0, bytes.Length);
                                stream.ReadByte();
                            }
                        }
                    }
                    client.Close();
                    stream.Close();
                    // Completions arrive on a second connection to port 15016, opened after the
                    // first one is closed.
                    TcpClient client2 = new TcpClient(address.ToString(), 15016);
                    NetworkStream stream2 = client2.GetStream();
                    try
                    {
                        // Expects exactly count completion messages.
                        for (int i = 0; i < this.count; i++)
                        {
                            try
                            {
                                bytes = new byte[8];
                                // Each completion message is read as up to 8 bytes and converted
                                // from ASCII text to the index.
                                stream2.Read(bytes, 0, 8);
                                this.selectedReDrawIndex = Convert.ToInt32(Encoding.ASCII.GetString(bytes, 0, bytes.Length));
                                stream2.WriteByte(num);
                                // Invoke runs rePaintControl on the UI thread and blocks until it
                                // returns, as a control may only be changed from its own thread.
                                this.Invoke(new EventHandler(this.rePaintControl));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(1000);
                        stream2.Close();
                        client2.Close();
                    }
                    // Pauses for one second, then closes the second connection.
                    Thread.Sleep(1000);
                    stream2.Close();
                    client2.Close();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closes the first connection on every exit path, including failures before the
                // completion phase.
                if (stream != null)
                {
                    stream.Close();
                }
                if (client != null)
                {
                    client.Close();
                }
            }
            this.getImage = false;
        }

 
        /// <summary>
        /// Runs on the UI thread for one finished download. The index refers to the gridListImages
        /// and drawImages positions as they were when loadImages ran.
        /// </summary>
        private void rePaintControl(object sender, EventArgs e)
        {
            Bitmap b = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + ((PostEntry)this.gridListImages[this.selectedReDrawIndex]).thumbnailId + this.newWidth.ToString() + this.newHeight.ToString());
            // Uses the file's own size, since the download already requested newWidth by
            // newHeight.
            this.drawImage = PicoModel.GetmostRecentImage(b, b.Width, b.Height);
            this.drawImages[this.selectedReDrawIndex] = this.drawImage;
            b.Dispose();
            // Repaints so the new thumbnail appears.
            base.Invalidate();
        }



        public void GridList_LostFocus(object sender, EventArgs e)
        {
            base.Invalidate();
        }

        /// <summary>
        /// Every key press resets picoModel.timerCheck to 0 and sets picoModel.t.Enabled to false
        /// before handling. OnPaint enables t again when the selection changes.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            PicoSplash.picoModel.timerCheck = 0;
            PicoSplash.picoModel.t.Enabled = false;
            // With an empty grid, keys do nothing beyond that reset.
            if (this.gridListImages.Count > 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        this.prev_Focus();
                        break;

                    case Keys.Down:
                        this.next_Focus();
                        break;

                    case Keys.Left:
                        this.left_Focus();
                        break;

                    case Keys.Right:
                        this.right_Focus();
                        break;

                    case Keys.Enter:
                        // The linear index picks the post; row 1, column 2 with 4 columns is item
                        // 6.
                        PicoSplash.picoModel.targetOpenPost = (PostEntry)this.gridListImages[(this.selectedRow * this.maxCoulmn) + this.selectedCoulmn];
                        // The blog viewer opens "BlogView"; every other parent type opens
                        // "PostView".
                        if (this.parentType != "BlogViewr")
                        {
                            PicoSplash.picoModel.InitiateSelectItem("PostView");
                            break;
                        }
                        PicoSplash.picoModel.InitiateSelectItem("BlogView");
                        break;

                }
                base.Invalidate();
            }
        }
        /// <summary>
        /// Lets a parent form forward a key to the grid, then gives the grid the focus.
        /// </summary>
        public void goWithKey(KeyEventArgs e)
        {
            this.OnKeyDown(e);
            base.Focus();
        }

        /// <summary>
        /// Moves the selection down one row. When that is not possible and there is more than one
        /// page, it hands the focus to the parent form's paging control.
        /// </summary>
        public void next_Focus()
        {
            // Stays true when the selection could not move, which triggers the hand-off below.
            bool flag = true;
            if (this.selectedRow < (this.maxRow - 1))
            {
                int num = this.selectedRow + 1;
                // The target cell must hold a post. With 4 columns and 6 posts, column 3 of row 0
                // would be item 7, so the selection stays and the flag remains set.
                if ((this.selectedCoulmn + (num * this.maxCoulmn)) < this.gridListImages.Count)
                {
                    this.selectedRow = num;
                    base.Invalidate();
                    flag = false;
                }
            }
            // With a single page, Down at the bottom edge does nothing.
            if (flag && (this.totalPages > 1))
            {
                if (this.parentType == "BlogViewr")
                {
                    // Each branch sets the parent's selectedControlIndex to 1, focuses its paging
                    // control and repaints both.
                    PicoSplash.picoModel.blogViewer.selectedControlIndex = 1;
                    PicoSplash.picoModel.blogViewer.panel3.Focus();
                    PicoSplash.picoModel.blogViewer.panel3.Invalidate();
                    base.Invalidate();
                }
                else if ((((this.parentType == "MostPopular") || (this.parentType == "MostPopular7")) || ((this.parentType == "MostPopular30") || (this.parentType == "MostPopularVideo"))) || ((this.parentType == "MostPopularVideo7") || (this.parentType == "MostPopularVideo30")))
                {
                    PicoSplash.picoModel.mostPopular.selectedControlIndex = 1;
                    PicoSplash.picoModel.mostPopular.panel3.Focus();
                    PicoSplash.picoModel.mostPopular.panel3.Invalidate();
                    base.Invalidate();
                }
                else if (this.parentType == "MyFeeds")
                {
                    PicoSplash.picoModel.myfeeds.selectedControlIndex = 1;
                    PicoSplash.picoModel.myfeeds.postPagging.Focus();
                    PicoSplash.picoModel.myfeeds.postPagging.Invalidate();
                    base.Invalidate();
                }
                else if (this.parentType == "PostSearch")
                {
                    PicoSplash.picoModel.postResultForm.selectedControlIndex = 1;
                    PicoSplash.picoModel.postResultForm.panel3.Focus();
                    PicoSplash.picoModel.postResultForm.panel3.Invalidate();
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Moves up one row. At row 0 only the blog viewer takes the focus, with
        /// selectedControlIndex 4 on panel2; other parent types keep the selection where it is.
        /// </summary>
        public void prev_Focus()
        {
            if (this.selectedRow > 0)
            {
                int num = this.selectedRow - 1;
                if ((this.selectedCoulmn + (num * this.maxCoulmn)) < this.gridListImages.Count)
                {
                    this.selectedRow = num;
                    base.Invalidate();
                }
            }
            else if (this.parentType == "BlogViewr")
            {
                PicoSplash.picoModel.blogViewer.selectedControlIndex = 4;
                PicoSplash.picoModel.blogViewer.panel2.Focus();
                PicoSplash.picoModel.blogViewer.panel2.Invalidate();
                base.Invalidate();
            }
        }

        /// <summary>
        /// Moves left. At column 0 it wraps to the last column of the previous row, so row 1 column
        /// 0 with 4 columns becomes row 0 column 3 (item 3). From the first cell only the blog
        /// viewer takes the focus.
        /// </summary>
        public void left_Focus()
        {
            int index;
            if (this.selectedCoulmn > 0)
            {
                index = this.selectedCoulmn - 1;
                if ((index + (this.selectedRow * this.maxCoulmn)) < this.gridListImages.Count)
                {
                    this.selectedCoulmn = index;
                    base.Invalidate();
                }
            }
            else if (this.selectedRow > 0)
            {
                int num2 = this.selectedRow - 1;
                index = this.maxCoulmn - 1;
                if ((index + (num2 * this.maxCoulmn)) < this.gridListImages.Count)
                {
                    this.selectedCoulmn = index;
                    this.selectedRow = num2;
                    base.Invalidate();
                }
            }
            else if (this.parentType == "BlogViewr")
            {
                PicoSplash.picoModel.blogViewer.selectedControlIndex = 4;
                PicoSplash.picoModel.blogViewer.panel2.Focus();
                PicoSplash.picoModel.blogViewer.panel2.Invalidate();
                base.Invalidate();
            }
        }

        /// <summary>
        /// Moves right. At the last column it wraps to column 0 of the next row if that cell holds
        /// a post; otherwise, with more than one page, it hands the focus to the paging control.
        /// </summary>
        public void right_Focus()
        {
            bool flag = true;
            if (this.selectedCoulmn < (this.maxCoulmn - 1))
            {
                int index = this.selectedCoulmn + 1;
                // An empty cell to the right also ends the move. With 6 posts and 4 columns, row 1
                // column 1 (item 5) cannot move to item 6, so the flag stays set and the focus
                // goes to the pager.
                if ((index + (this.selectedRow * this.maxCoulmn)) < this.gridListImages.Count)
                {
                    this.selectedCoulmn = index;
                    base.Invalidate();
                    flag = false;
                }
            }
            else if (this.selectedRow < (this.maxRow - 1))
            {
                int num2 = this.selectedRow + 1;
                int num3 = 0;
                if ((num3 + (num2 * this.maxCoulmn)) < this.gridListImages.Count)
                {
                    this.selectedCoulmn = num3;
                    this.selectedRow = num2;
                    base.Invalidate();
                    flag = false;
                }
            }
            if (flag && (this.totalPages > 1))
            {
                if (this.parentType == "BlogViewr")
                {
                    PicoSplash.picoModel.blogViewer.selectedControlIndex = 1;
                    PicoSplash.picoModel.blogViewer.panel3.Focus();
                    PicoSplash.picoModel.blogViewer.panel3.Invalidate();
                    base.Invalidate();
                }
                else if ((((this.parentType == "MostPopular") || (this.parentType == "MostPopular7")) || ((this.parentType == "MostPopular30") || (this.parentType == "MostPopularVideo"))) || ((this.parentType == "MostPopularVideo7") || (this.parentType == "MostPopularVideo30")))
                {
                    PicoSplash.picoModel.mostPopular.selectedControlIndex = 1;
                    PicoSplash.picoModel.mostPopular.panel3.Focus();
                    PicoSplash.picoModel.mostPopular.panel3.Invalidate();
                    base.Invalidate();
                }
                else if (this.parentType == "MyFeeds")
                {
                    PicoSplash.picoModel.myfeeds.selectedControlIndex = 1;
                    PicoSplash.picoModel.myfeeds.postPagging.Focus();
                    PicoSplash.picoModel.myfeeds.postPagging.Invalidate();
                    base.Invalidate();
                }
                else if (this.parentType == "PostSearch")
                {
                    PicoSplash.picoModel.postResultForm.selectedControlIndex = 1;
                    PicoSplash.picoModel.postResultForm.panel3.Focus();
                    PicoSplash.picoModel.postResultForm.panel3.Invalidate();
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Recomputes the whole geometry on every paint, then draws the background, the highlight
        /// and the thumbnails into an off-screen bitmap and copies it to the screen once.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics device = base.CreateGraphics();
            this.xRes = device.DpiX / 100f;
            this.yRes = device.DpiY / 100f;
            device.Dispose();
            // The linear index is saved before the grid is resized, so the same post stays
            // selected.
            int num = (this.selectedRow * this.maxCoulmn) + this.selectedCoulmn;
            // At 96 dpi with a parent 240 by 200: columns = (240 - 19) / 48 = 4, rows = (200 - 19)
            // / 38 = 4.
            this.maxCoulmn = (this.parentWidth - ((int)(this.xRes * 20f))) / ((int)(this.xRes * 50f));
            this.maxRow = (this.parentHeight - ((int)(this.yRes * 20f))) / ((int)(this.yRes * 40f));
            // At least one row is kept, since maxRow is used as a divisor below.
            if (this.maxRow == 0)
            {
                this.maxRow = 1;
            }
            // An index that no longer fits the grid resets the selection to the first cell;
            // otherwise row and column are rebuilt from it. For example, index 5 with 3 columns
            // gives row 1, column 2.
            if (num >= (this.maxRow * this.maxCoulmn))
            {
                this.selectedRow = 0;
                this.selectedCoulmn = 0;
            }
            else
            {
                this.selectedCoulmn = num % this.maxCoulmn;
                this.selectedRow = num / this.maxCoulmn;
            }
            // Spreads the spare width evenly over the columns. A control 240 wide with 4 columns
            // gives (240 - 19 - 192) / 4 = 7.
            this.addedLengthX = ((this.Width - ((int)(this.xRes * 20f))) - ((int)(this.xRes * 50f)) * this.maxCoulmn) / this.maxCoulmn;
            this.addedLengthY = ((this.Height - ((int)(this.yRes * 20f))) - ((int)(this.yRes * 40f)) * this.maxRow) / this.maxRow;
            if (this.addedLengthX < 0)
            {
                this.addedLengthX = 0;
            }
            if (this.addedLengthY < 0)
            {
                this.addedLengthY = 0;
            }
            // With that added length each cell is 55 wide, so xSpace = (240 - 220) / 2 = 10.
            this.xSpace = (this.Width - ((int)((this.xRes * 50f) + this.addedLengthX)) * this.maxCoulmn) / 2;
            this.ySpace = (this.Height - ((int)((this.yRes * 40f) + this.addedLengthY)) * this.maxRow) / 2;
            // The screen is updated with a single DrawImage at the end, while OnPaintBackground
            // does nothing.
            Bitmap image = new Bitmap(base.ClientRectangle.Width, base.ClientRectangle.Height);
            Graphics graphics = Graphics.FromImage(image);
            if (this.homePageIndex == 0)
            {
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xff, 0xff)), base.ClientRectangle);
            }
            else
            {
                graphics.FillRectangle(new SolidBrush(System.Drawing.Color.Black), base.ClientRectangle);
            }
            // Nothing but the background is drawn until drawImages holds images and TotalNumber is
            // above zero.
            if (((this.drawImages != null) && (this.drawImages.Count > 0)) && (this.aTotalNumber > 0))
            {
                // Full-page branch: every cell holds a post, so the loops below index drawImages
                // without a bounds check. This needs at least maxRow * maxCoulmn images.
                if (this.gridListImages.Count >= (this.maxCoulmn * this.maxRow))
                {
                    // Any exception while highlighting or publishing is swallowed, and the grid is
                    // still drawn below.
                    try
                    {
                        // The highlight and the published details are handled only while the
                        // control has focus.
                        if (base.Focused)
                        {
                            int num2 = 0;
                            int num3 = 0;
                            // Centres the image in its box of (int)(xRes*40) + addedLengthX by
                            // (int)(yRes*30) + addedLengthY. A 38-pixel image in a 45-pixel box is
                            // shifted (45 - 38) / 2 = 3.
                            if (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width < ((int)((this.xRes * 40f) + this.addedLengthX)))
                            {
                                num2 = ((int)((this.xRes * 40f) + this.addedLengthX)) - ((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width;
                                num2 /= 2;
                            }
                            if (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height < ((int)((this.yRes * 30f) + this.addedLengthY)))
                            {
                                num3 = ((int)((this.yRes * 30f) + this.addedLengthY)) - ((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height;
                                num3 /= 2;
                            }
                            // Top-left corner of the selected cell.
                            int x = this.xSpace + (this.selectedCoulmn * ((int)((this.xRes * 50f) + this.addedLengthX)));
                            int y = this.ySpace + (this.selectedRow * ((int)((this.yRes * 40f) + this.addedLengthY)));
                            if ((this.drawImages != null) && (this.drawImages.Count > 0))
                            {
                                // The highlight starts at (int)(yRes*3) and grows by
                                // (int)(xRes*5), while the image starts at (int)(xRes*5). At 96
                                // dpi that is 2, 4 and 4 pixels, which leaves a 2-pixel border
                                // around the image.
                                if (this.homePageIndex == 0)
                                {
                                    graphics.FillRectangle(this.sbBackD, ((x + ((int)(this.yRes * 3f))) + num2), ((y + ((int)(this.yRes * 3f))) + num3), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width + ((int)(this.xRes * 5f))), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height + ((int)(this.xRes * 5f))));
                                }
                                else
                                {
                                    graphics.FillRectangle(this.sbBackV, ((x + ((int)(this.yRes * 3f))) + num2), ((y + ((int)(this.yRes * 3f))) + num3), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width + ((int)(this.xRes * 5f))), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height + ((int)(this.xRes * 5f))));
                                }
                            }
                            // Details are republished only when the selection lands on a new cell.
                            // The parent's detail panel is hidden first, the fields are copied, t
                            // is re-enabled, and currPos is updated last.
                            if (this.currPos != (this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)))
                            {
                                PicoSplash.picoModel.timerCheck = 0;
                                PicoSplash.picoModel.t.Enabled = false;
                                if (this.parentType == "BlogViewr")
                                {
                                    PicoSplash.picoModel.blogViewer.panel5.Visible = false;
                                }
                                else if ((((this.parentType == "MostPopular") || (this.parentType == "MostPopular7")) || ((this.parentType == "MostPopular30") || (this.parentType == "MostPopularVideo"))) || ((this.parentType == "MostPopularVideo7") || (this.parentType == "MostPopularVideo30")))
                                {
                                    PicoSplash.picoModel.mostPopular.panel2.Visible = false;
                                }
                                else if (this.parentType == "MyFeeds")
                                {
                                    PicoSplash.picoModel.myfeeds.postTooltip.Visible = false;
                                }
                                else if (this.parentType == "PostSearch")
                                {
                                    PicoSplash.picoModel.postResultForm.panel2.Visible = false;
                                }
                                this.imageTitel = ((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).titel;
                                this.numComments = ((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).commentsCount;
                                this.author = ((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).AuthorName;
                                this.crationTime = "Posted " + PicoSplash.picoModel.GetStringToDateDiff(((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).creationTime);
                                // Point at the cell corner plus half of (int)(xRes*44) +
                                // addedLengthX. At 96 dpi with 7 added this is 42 + 7 = 49, so the
                                // offset is 24.
                                this.imagePostion = new Point(x + ((((int)(this.xRes * 44f)) + this.addedLengthX) / 2), y + ((((int)(this.yRes * 34f)) + this.addedLengthY) / 2));
                                PicoSplash.picoModel.t.Enabled = true;
                                this.currPos = this.selectedCoulmn + (this.selectedRow * this.maxCoulmn);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Walks the grid row by row, advancing one cell width per column and one cell
                    // height per row.
                    int num6 = this.ySpace;
                    for (int i = 0; i < this.maxRow; i++)
                    {
                        int num4 = this.xSpace;
                        for (int j = 0; j < this.maxCoulmn; j++)
                        {
                            int num7 = 0;
                            int num8 = 0;
                            if (((Image)this.drawImages[j + (i * this.maxCoulmn)]).Width < ((int)((this.xRes * 40f) + this.addedLengthX)))
                            {
                                num7 = ((int)((this.xRes * 40f) + this.addedLengthX)) - ((Image)this.drawImages[j + (i * this.maxCoulmn)]).Width;
                                num7 /= 2;
                            }
                            if (((Image)this.drawImages[j + (i * this.maxCoulmn)]).Height < ((int)((this.yRes * 30f) + this.addedLengthY)))
                            {
                                num8 = ((int)((this.yRes * 30f) + this.addedLengthY)) - ((Image)this.drawImages[j + (i * this.maxCoulmn)]).Height;
                                num8 /= 2;
                            }
                            // Each image is drawn at its cell corner plus (int)(xRes*5) and its
                            // centring offsets.
                            graphics.DrawImage((Image)this.drawImages[j + (i * this.maxCoulmn)], ((num4 + ((int)(this.xRes * 5f))) + num7), ((num6 + ((int)(this.yRes * 5f))) + num8));
                            num4 += ((int)((this.xRes * 50f) + this.addedLengthX));
                        }
                        num6 += (int)((this.yRes * 40f) + this.addedLengthY);
                    }
                }
                else
                {
                    // Partial-page branch, taken when the posts do not fill the grid.
                    if (this.currPos != (this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)))
                    {
                        PicoSplash.picoModel.timerCheck = 0;
                    }
                    if (this.drawImages != null && ((this.drawImages.Count > 0)))
                    {
                        try
                        {
                            if (base.Focused)
                            {
                                int num9 = 0;
                                int num10 = 0;
                                if (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width < ((int)((this.xRes * 40f) + this.addedLengthX)))
                                {
                                    num9 = ((int)((this.xRes * 40f) + this.addedLengthX)) - ((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width;
                                    num9 /= 2;
                                }
                                if (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height < ((int)((this.yRes * 30f) + this.addedLengthY)))
                                {
                                    num10 = ((int)((this.yRes * 30f) + this.addedLengthY)) - ((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height;
                                    num10 /= 2;
                                }
                                int num11 = this.xSpace + (this.selectedCoulmn * ((int)((this.xRes * 50f) + this.addedLengthX)));
                                int num12 = this.ySpace + (this.selectedRow * ((int)((this.yRes * 40f) + this.addedLengthY)));
                                if (this.drawImages != null && this.drawImages.Count > 0)
                                {
                                    if (this.homePageIndex == 0)
                                    {
                                        graphics.FillRectangle(this.sbBackD, ((num11 + ((int)(this.yRes * 3f))) + num9), ((num12 + ((int)(this.yRes * 3f))) + num10), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width + ((int)(this.xRes * 5f))), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height + ((int)(this.xRes * 5f))));
                                    }
                                    else
                                    {
                                        graphics.FillRectangle(this.sbBackV, ((num11 + ((int)(this.yRes * 3f))) + num9), ((num12 + ((int)(this.yRes * 3f))) + num10), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Width + ((int)(this.xRes * 5f))), (((Image)this.drawImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).Height + ((int)(this.xRes * 5f))));
                                    }
                                }
                                if (this.currPos != (this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)))
                                {
                                    PicoSplash.picoModel.timerCheck = 0;
                                    PicoSplash.picoModel.t.Enabled = false;
                                    if (this.parentType == "BlogViewr")
                                    {
                                        PicoSplash.picoModel.blogViewer.panel5.Visible = false;
                                    }
                                    else if ((((this.parentType == "MostPopular") || (this.parentType == "MostPopular7")) || ((this.parentType == "MostPopular30") || (this.parentType == "MostPopularVideo"))) || ((this.parentType == "MostPopularVideo7") || (this.parentType == "MostPopularVideo30")))
                                    {
                                        PicoSplash.picoModel.mostPopular.panel2.Visible = false;
                                    }
                                    else if (this.parentType == "MyFeeds")
                                    {
                                        PicoSplash.picoModel.myfeeds.postTooltip.Visible = false;
                                    }
                                    else if (this.parentType == "PostSearch")
                                    {
                                        PicoSplash.picoModel.postResultForm.panel2.Visible = false;
                                    }
                                    this.imageTitel = ((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).titel;
                                    this.numComments = ((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).commentsCount;
                                    this.author = ((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).AuthorName;
                                    this.crationTime = "Posted " + PicoSplash.picoModel.GetStringToDateDiff(((PostEntry)this.gridListImages[this.selectedCoulmn + (this.selectedRow * this.maxCoulmn)]).creationTime);
                                    this.imagePostion = new Point(num11 + ((((int)(this.xRes * 44f)) + this.addedLengthX) / 2), num12 + ((((int)(this.yRes * 34f)) + this.addedLengthY) / 2));
                                    PicoSplash.picoModel.t.Enabled = true;
                                    this.currPos = this.selectedCoulmn + (this.selectedRow * this.maxCoulmn);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        int num13 = this.ySpace;
                        for (int k = 0; k < this.maxRow; k++)
                        {
                            int num5 = this.xSpace;
                            for (int m = 0; m < this.maxCoulmn; m++)
                            {
                                // Stops at the first empty cell by setting k and m to their
                                // limits, which ends both loops. With 6 posts and 4 columns it
                                // stops at row 1, column 2.
                                if ((m + (k * this.maxCoulmn)) < this.drawImages.Count)
                                {
                                    int num14 = 0;
                                    int num15 = 0;
                                    if (((Image)this.drawImages[m + (k * this.maxCoulmn)]).Width < ((int)((this.xRes * 40f) + this.addedLengthX)))
                                    {
                                        num14 = ((int)((this.xRes * 40f) + this.addedLengthX)) - ((Image)this.drawImages[m + (k * this.maxCoulmn)]).Width;
                                        num14 /= 2;
                                    }
                                    if (((Image)this.drawImages[m + (k * this.maxCoulmn)]).Height < ((int)((this.yRes * 30f) + this.addedLengthY)))
                                    {
                                        num15 = ((int)((this.yRes * 30f) + this.addedLengthY)) - ((Image)this.drawImages[m + (k * this.maxCoulmn)]).Height;
                                        num15 /= 2;
                                    }
                                    graphics.DrawImage((Image)this.drawImages[m + (k * this.maxCoulmn)], ((num5 + ((int)(this.xRes * 5f))) + num14), ((num13 + ((int)(this.yRes * 5f))) + num15));
                                    num5 += ((int)((this.xRes * 50f) + this.addedLengthX));
                                    continue;
                                }
                                k = this.maxRow;
                                m = this.maxCoulmn;
                            }
                            num13 += (int)((this.yRes * 40f) + this.addedLengthY);
                        }
                    }
                }
            }
            // Copies the finished buffer to the screen, then disposes the buffer and its Graphics.
            e.Graphics.DrawImage(image, 0, 0);
            image.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Left empty so that no separate erase runs; OnPaint fills the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
    }
}
