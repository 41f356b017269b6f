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
