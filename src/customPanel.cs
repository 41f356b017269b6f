using System.Windows.Forms;

namespace PicoBlogger
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A control whose background painting is turned off, so it does not flicker when its owner
    /// paints over it.
    /// </summary>
    public class customPanel : Control
    {
        /// <summary>
        /// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        #region Constructors

        public customPanel()
        {
        }
        #endregion

        #region Methods

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            
        }

        /// <summary>
        /// Draws this panel as the paging bar "<< Page x of y >>" of a result screen (UserSearchResult, MyFans):
        /// a button is filled when selected (1 "<<", 2 ">>"), framed when usable and gray when not; the page
        /// label is centred on the form's width.
        /// </summary>
        public void PaintPager(Graphics g, int pageIndex, int totalPages, ref int selectedControlIndex, int formWidth, Brush active, Pen frame)
        {
            // On the first page "<<" cannot be used, so focus moves to ">>"; on the last page it
            // moves to "<<".
            if (selectedControlIndex == 1 || selectedControlIndex == 2)
            {
                if (pageIndex == 1)
                {
                    selectedControlIndex = 2;
                }
                else if (pageIndex == totalPages)
                {
                    selectedControlIndex = 1;
                }
            }

            Bitmap pBuffer = new Bitmap(Width, Height);
            Graphics gBuffer = Graphics.FromImage(pBuffer);
            gBuffer.FillRectangle(new SolidBrush(Color.White), ClientRectangle);

            Font font = PicoSplash.picoModel.paggingFont;
            string pageInfo = "Page " + pageIndex + " of " + totalPages;
            int h = (int)gBuffer.MeasureString("<<", font).Height;
            int w = (int)gBuffer.MeasureString("<<", font).Width;
            int ypos = (Height - h) / 2 - 2;
            int ypos2 = (Height - h) / 2;
            for (int index = 1; index <= 2; index++)
            {
                string text = index == 1 ? "<<" : ">>";
                int x = index == 1 ? 1 : Width - w - 8;
                if (index == 1 ? pageIndex <= 1 : pageIndex >= totalPages)
                {
                    gBuffer.FillRectangle(new SolidBrush(Color.LightGray), x, ypos, w + 5, h + 5);
                    gBuffer.DrawString(text, font, new SolidBrush(Color.White), x + 3, ypos2);
                }
                else if (selectedControlIndex == index)
                {
                    gBuffer.FillRectangle(active, x, ypos, w + 5, h + 5);
                    gBuffer.DrawString(text, font, new SolidBrush(Color.White), x + 3, ypos2);
                }
                else
                {
                    gBuffer.DrawRectangle(frame, x, ypos, w + 5, h + 5);
                    gBuffer.DrawRectangle(frame, x + 1, ypos + 1, w + 3, h + 3);
                    gBuffer.DrawString(text, font, active, x + 3, ypos2);
                }
            }
            gBuffer.DrawString(pageInfo, font, active, (formWidth - (int)gBuffer.MeasureString(pageInfo, font).Width) / 2, ypos2);

            g.DrawImage(pBuffer, 0, 0);
            pBuffer.Dispose();
            gBuffer.Dispose();
        }

        /// <summary>
        /// keys on the paging bar: Up and Left go back to the grid, Left/Right move between
        /// "<<" (1) and ">>" (2), Return asks for the previous or next page; returns the page asked for
        /// (pageIndex when none)
        /// </summary>
        public int PagerKeyDown(Keys key, ref int selectedControlIndex, int pageIndex, int totalPages, Control grid)
        {
            int page = pageIndex;
            switch (key)
            {
                case Keys.Up:
                    grid.Focus();
                    selectedControlIndex = 0;
                    break;
                case Keys.Return:
                    if (selectedControlIndex == 2 && pageIndex < totalPages)
                    {
                        page = pageIndex + 1;
                    }
                    else if (selectedControlIndex == 1 && pageIndex > 1)
                    {
                        page = pageIndex - 1;
                    }
                    break;
                case Keys.Left:
                    if (selectedControlIndex == 2)
                    {
                        selectedControlIndex = 1;
                    }
                    else
                    {
                        grid.Focus();
                        selectedControlIndex = 0;
                    }
                    break;
                case Keys.Right:
                    if (selectedControlIndex == 1)
                    {
                        selectedControlIndex = 2;
                    }
                    break;
            }
            Invalidate();
            return page;
        }
        #endregion
    }
}
