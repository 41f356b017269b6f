namespace PicoBlogger
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;


    /// <summary>
    /// The dashboard's page of post tiles, drawn from PicoSplash.picoModel.DashBoardImages. The
    /// row and column counts and the spare cell space come from the DashBoard; the flat index
    /// into DashBoardImages and drawImages is row * maxCoulmn + column, as in GenericGridList.
    /// </summary>
    public class GridList : Control
    {
        private SolidBrush sbBackD = new SolidBrush(SystemColors.ActiveCaption);
        private SolidBrush sbBackV = new SolidBrush(Color.FromArgb(0xff, 0xff, 0xff));
        private DashBoard parent;
        private ArrayList drawImages = new ArrayList();
        private int count;
        private int selectedReDrawIndex;
        private int newWidth;
        private int newHeight;
        private float xRes;
        private float yRes;
        public int addedHeight;
        public string imageTitel = "";
        public string crationTime = "";
        public string author = "";
        public int numComments;
        // -1 means the selection is not on a tile (focus is on the toolbar), so the next paint
        // of the focused grid refreshes the captions and restarts the tooltip.
        public int currPos = -1;
        public int selectedCoulmn;
        public int selectedRow;
        public int maxCoulmn;
        public int maxRow;
        public int aPageIndex = 1;
        public int prevPageIndex = 0;
        public int aPageSize;
        public int aTotalNumber;
        public int totalPages;

        /// <summary>
        /// h is accepted as the DashBoard passes it (23 DPI units); the cell sizes are taken from
        /// the DashBoard's addedLengthX and addedLengthY when painting.
        /// </summary>
        public GridList(DashBoard parent, int maxRows, int maxCoulmn, int h)
        {
            this.parent = parent;
            this.maxRow = maxRows;
            this.maxCoulmn = maxCoulmn;
            this.aPageSize = this.maxRow * this.maxCoulmn;
            Graphics device = base.CreateGraphics();
            this.xRes = device.DpiX / 100f;
            this.yRes = device.DpiY / 100f;
            device.Dispose();
            this.LostFocus += new EventHandler(this.GridList_LostFocus);
        }

        /// <summary>
        /// Builds one scaled image per post, in list order. The thumbnail box is the size the
        /// DashBoard asks the server for (40 x 30 DPI units plus the spare cell space), so the
        /// cache file name PBIs + thumbnailId + width + height matches the one the helper writes.
        /// </summary>
        public void loadImages()
        {
            ArrayList posts = PicoSplash.picoModel.DashBoardImages;
            this.drawImages.Clear();
            this.currPos = -1;
            this.newWidth = (int)(this.xRes * 40 + this.parent.addedLengthX);
            this.newHeight = (int)(this.yRes * 30 + this.parent.addedLengthY);
            this.count = 0;
            for (int r = 0; r < posts.Count; r++)
            {
                PostEntry post = (PostEntry)posts[r];
                Bitmap b;
                if ((post.thumbnailId != "0") && (post.thumbnailId != ""))
                {
                    try
                    {
                        if (File.Exists(this.cachePath(post)))
                        {
                            b = this.cachedImage(post);
                        }
                        else
                        {
                            b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                            this.count++;
                        }
                    }
                    catch (Exception)
                    {
                        b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                    }
                }
                else if (post.contentType == 2)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
                }
                else if (post.contentType == 4)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
                }
                else if (post.contentType == 0)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
                }
                else if (post.contentType == 1)
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
                }
                else
                {
                    b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
                }
                this.drawImages.Add(this.scaled(b));
                b.Dispose();
            }
            new Thread(new ThreadStart(this.getImageFormServer)).Start();
        }

        /// <summary>
        /// Shows the placeholder image on every tile while the DashBoard loads another board.
        /// </summary>
        public void loadDefaultImage()
        {
            this.drawImages.Clear();
            this.currPos = -1;
            Bitmap b = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
            for (int r = 0; r < PicoSplash.picoModel.DashBoardImages.Count; r++)
            {
                this.drawImages.Add(this.scaled(b));
            }
            b.Dispose();
            base.Invalidate();
        }

        private Image scaled(Bitmap b)
        {
            Size size;
            PicoSplash.picoModel.CalculateWithAspectRatio(new Size(b.Width, b.Height), new Size(this.newWidth, this.newHeight), out size);
            return PicoModel.GetmostRecentImage(b, size.Width, size.Height);
        }

        private string cachePath(PostEntry post)
        {
            return PicoSplash.picoModel.myDocumentsPath + "\\\\PBIs\\\\PBIs" + post.thumbnailId + this.newWidth.ToString() + this.newHeight.ToString();
        }

        // Read through System.IO: under Mono, Bitmap(string) hands the path to GDI+ unmapped, and
        // it cannot open a path written with backslashes.
        private Bitmap cachedImage(PostEntry post)
        {
            return PicoModel.ReadBitmap(this.cachePath(post));
        }

        /// <summary>
        /// Worker thread: asks the helper on port 15015 for the missing thumbnails and takes the
        /// finished indices on port 15016, with the wire protocol of
        /// GenericGridList.getImageFormServer.
        /// </summary>
        private void getImageFormServer()
        {
            TcpClient client = null;
            try
            {
                ArrayList posts = PicoSplash.picoModel.DashBoardImages;
                client = new TcpClient("127.0.0.1", 15015);
                NetworkStream stream = client.GetStream();
                byte num = Convert.ToByte('T');
                this.send(stream, this.count.ToString());
                if (this.count > 0)
                {
                    for (int k = 0; k < posts.Count; k++)
                    {
                        PostEntry post = (PostEntry)posts[k];
                        if ((post.thumbnailId != "0") && (post.thumbnailId != "") && !File.Exists(this.cachePath(post)))
                        {
                            string str = PicoSplash.picoModel.serverIP + "webservices/rest/restwebservice.aspx/attachments/" + post.thumbnailId + "?width=" + this.newWidth.ToString() + "&height=" + this.newHeight.ToString();
                            this.send(stream, str.Length.ToString());
                            this.send(stream, str);
                            str = this.cachePath(post);
                            this.send(stream, str.Length.ToString());
                            this.send(stream, str);
                            this.send(stream, k.ToString());
                        }
                    }
                    client.Close();
                    stream.Close();
                    TcpClient client2 = new TcpClient("127.0.0.1", 15016);
                    NetworkStream stream2 = client2.GetStream();
                    for (int i = 0; i < this.count; i++)
                    {
                        try
                        {
                            byte[] bytes = new byte[8];
                            stream2.Read(bytes, 0, 8);
                            this.selectedReDrawIndex = Convert.ToInt32(Encoding.ASCII.GetString(bytes, 0, bytes.Length));
                            stream2.WriteByte(num);
                            this.Invoke(new EventHandler(this.rePaintControl));
                        }
                        catch (Exception)
                        {
                        }
                    }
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
                if (client != null)
                    client.Close();
            }
        }

        // Each field is answered with one byte before the next is sent.
        private void send(NetworkStream stream, string str)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(str);
            stream.Write(bytes, 0, bytes.Length);
            stream.ReadByte();
        }

        private void rePaintControl(object sender, EventArgs e)
        {
            Bitmap b = this.cachedImage((PostEntry)PicoSplash.picoModel.DashBoardImages[this.selectedReDrawIndex]);
            this.drawImages[this.selectedReDrawIndex] = this.scaled(b);
            b.Dispose();
            base.Invalidate();
        }

        public void GridList_LostFocus(object sender, EventArgs e)
        {
            base.Invalidate();
        }

        // The arrow keys move the selection here instead of moving focus between controls.
        protected override bool IsInputKey(Keys keyData)
        {
            if ((keyData == Keys.Up) || (keyData == Keys.Down) || (keyData == Keys.Left) || (keyData == Keys.Right))
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Arrow keys move inside the page; past the last tile focus goes to the DashBoard's
        /// pager. Enter opens the selected post.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.parent.timerCheck = 0;
            this.parent.t.Enabled = false;
            if (PicoSplash.picoModel.DashBoardImages.Count > 0)
            {
                int count = PicoSplash.picoModel.DashBoardImages.Count;
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        if ((this.selectedRow > 0) && ((this.selectedCoulmn + ((this.selectedRow - 1) * this.maxCoulmn)) < count))
                        {
                            this.selectedRow--;
                        }
                        break;

                    case Keys.Down:
                        if ((this.selectedRow < (this.maxRow - 1)) && ((this.selectedCoulmn + ((this.selectedRow + 1) * this.maxCoulmn)) < count))
                        {
                            this.selectedRow++;
                        }
                        else
                        {
                            this.pagerFocus();
                        }
                        break;

                    case Keys.Left:
                        if (this.selectedCoulmn > 0)
                        {
                            this.selectedCoulmn--;
                        }
                        else if (this.selectedRow > 0)
                        {
                            this.selectedRow--;
                            this.selectedCoulmn = this.maxCoulmn - 1;
                        }
                        break;

                    case Keys.Right:
                        if ((this.selectedCoulmn < (this.maxCoulmn - 1)) && ((this.selectedCoulmn + 1 + (this.selectedRow * this.maxCoulmn)) < count))
                        {
                            this.selectedCoulmn++;
                        }
                        else if ((this.selectedCoulmn == (this.maxCoulmn - 1)) && (this.selectedRow < (this.maxRow - 1)) && (((this.selectedRow + 1) * this.maxCoulmn) < count))
                        {
                            this.selectedRow++;
                            this.selectedCoulmn = 0;
                        }
                        else
                        {
                            this.pagerFocus();
                        }
                        break;

                    case Keys.Enter:
                        PicoSplash.picoModel.targetOpenPost = (PostEntry)PicoSplash.picoModel.DashBoardImages[(this.selectedRow * this.maxCoulmn) + this.selectedCoulmn];
                        PicoSplash.picoModel.InitiateSelectItem("PostView");
                        break;
                }
                base.Invalidate();
            }
            else if ((e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Right))
            {
                this.pagerFocus();
            }
        }

        // The pager is shown only when there is more than one page (DashBoard.refreshGridlist).
        private void pagerFocus()
        {
            if (this.totalPages > 1)
            {
                this.parent.selectedControlIndex = 3;
                this.parent.panel3.Focus();
                this.parent.panel3.Invalidate();
            }
        }

        /// <summary>
        /// Cells are 50 x 40 DPI units plus the DashBoard's spare space, centred in the control;
        /// each image is centred in its 40 x 30 thumbnail box. Drawing goes to an off-screen bitmap.
        /// While the grid has focus, a new selection sets the captions and the tooltip anchor the
        /// DashBoard's tooltip reads, and restarts its timer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int cellW = (int)(this.xRes * 50) + this.parent.addedLengthX;
            int cellH = (int)(this.yRes * 40) + this.parent.addedLengthY + this.addedHeight;
            int boxW = (int)(this.xRes * 40 + this.parent.addedLengthX);
            int boxH = (int)(this.yRes * 30 + this.parent.addedLengthY);
            int xSpace = (this.Width - cellW * this.maxCoulmn) / 2;
            int ySpace = (this.Height - cellH * this.maxRow) / 2;
            // A selection set from outside (the pager sets the row to count / maxCoulmn) is
            // folded back into the page; one past the last tile returns to the first.
            int index = (this.selectedRow * this.maxCoulmn) + this.selectedCoulmn;
            if ((index < 0) || (index >= this.drawImages.Count))
            {
                index = 0;
            }
            if (this.maxCoulmn > 0)
            {
                this.selectedCoulmn = index % this.maxCoulmn;
                this.selectedRow = index / this.maxCoulmn;
            }
            Bitmap image = new Bitmap(base.ClientRectangle.Width, base.ClientRectangle.Height);
            Graphics graphics = Graphics.FromImage(image);
            graphics.FillRectangle(new SolidBrush((this.parent.HomePageIndex == 0) ? Color.White : Color.Black), base.ClientRectangle);
            for (int i = 0; (i < this.drawImages.Count) && (i < (this.maxRow * this.maxCoulmn)); i++)
            {
                Image img = (Image)this.drawImages[i];
                int x = xSpace + ((i % this.maxCoulmn) * cellW);
                int y = ySpace + ((i / this.maxCoulmn) * cellH);
                int dx = (img.Width < boxW) ? ((boxW - img.Width) / 2) : 0;
                int dy = (img.Height < boxH) ? ((boxH - img.Height) / 2) : 0;
                if ((i == index) && base.Focused)
                {
                    graphics.FillRectangle((this.parent.HomePageIndex == 0) ? this.sbBackD : this.sbBackV, x + (int)(this.xRes * 3) + dx, y + (int)(this.yRes * 3) + dy, img.Width + (int)(this.xRes * 5), img.Height + (int)(this.yRes * 5));
                    if (this.currPos != index)
                    {
                        try
                        {
                            PostEntry post = (PostEntry)PicoSplash.picoModel.DashBoardImages[index];
                            this.parent.timerCheck = 0;
                            this.parent.t.Enabled = false;
                            this.parent.panel2.Visible = false;
                            this.imageTitel = post.titel;
                            this.numComments = post.commentsCount;
                            this.author = post.AuthorName;
                            this.crationTime = "Posted " + PicoSplash.picoModel.GetStringToDateDiff(post.creationTime);
                            this.parent.imagePostion = new Point(x + (((int)(this.xRes * 44)) + this.parent.addedLengthX) / 2, y + (((int)(this.yRes * 34)) + this.parent.addedLengthY) / 2);
                            this.parent.t.Enabled = true;
                            this.currPos = index;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                graphics.DrawImage(img, x + (int)(this.xRes * 5) + dx, y + (int)(this.yRes * 5) + dy);
            }
            e.Graphics.DrawImage(image, 0, 0);
            image.Dispose();
            graphics.Dispose();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
    }
}
