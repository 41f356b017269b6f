using System.Windows.Forms;

namespace PicoBlogger
{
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
        #endregion
    }
}
