using System;
using System.Drawing;
using System.Windows.Forms;

namespace PicoBlogger
{
    /// <summary>
    /// The screens' common base: a form as the device's shell showed it. The shell kept every form full-screen at
    /// the top of the display with no frame, whatever size the form asked for; it kept the menu bar outside the form,
    /// so a form's Width and Height were its client area; it raised Resize when it fitted a form to the screen on
    /// showing it; and Show() brought a form forward and activated it, also when it was already visible. Its
    /// default font was Tahoma 9 pt.
    /// </summary>
    public class PicoForm : Form
    {
        public PicoForm()
        {
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.None;
            Font = new Font("Tahoma", 9F, FontStyle.Regular);
        }

        public new int Width
        {
            get { return ClientSize.Width; }
            set { base.Width = value; }
        }

        public new int Height
        {
            get { return ClientSize.Height; }
            set { base.Height = value; }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            base.SetBoundsCore(screen.X, screen.Y, screen.Width, screen.Height, BoundsSpecified.All);
        }

        protected override void OnLoad(EventArgs e)
        {
            OnResize(EventArgs.Empty);
            base.OnLoad(e);
        }

        public new void Show()
        {
            base.Show();
            Activate();
        }
    }
}
