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
        public void PaintPager(Graphics g, int pageIndex, int totalPages, int selectedControlIndex, int formWidth, Brush active, Pen frame)
        {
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
        #endregion
    }
}
