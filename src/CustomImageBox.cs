namespace PicoBlogger
{
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// A toolbar button of the DashBoard: paints the resource image named by drawImageString,
    /// scaled to its size. The DashBoard calls Invalidate after it changes the name.
    /// </summary>
    public class CustomImageBox : Control
    {
        public string drawImageString;

        public CustomImageBox()
        {
            // The DashBoard sets BackColor to Transparent, which desktop WinForms allows only
            // with this style.
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        // The arrow keys reach the DashBoard's KeyDown handlers instead of moving focus.
        protected override bool IsInputKey(Keys keyData)
        {
            if ((keyData == Keys.Up) || (keyData == Keys.Down) || (keyData == Keys.Left) || (keyData == Keys.Right))
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage((Image)PicoSplash.picoModel.picoResourceManager.GetObject(this.drawImageString), base.ClientRectangle);
        }
    }
}
