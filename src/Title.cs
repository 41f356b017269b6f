/*
 * A one-line, focusable control in a NewPostView that shows a bold title label followed by the
 * post title, cut to fit the width. It repaints through an offscreen bitmap and passes keys to the
 * parent view. Down and Up move focus, Return opens the parent's text editor on the full title,
 * and Escape cancels through the parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsMobile.Forms;

namespace PicoBlogger
{
    public class Title : Control
    {
        /// <summary>
        /// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        /// <summary>
        /// Draws the outline that marks the control as focused.
        /// </summary>
        private Pen pen = new Pen(SystemColors.ActiveCaption);
        private SolidBrush sbBack;
        private SolidBrush sbBlack;
        private Bitmap OffScreen;
        private Graphics gOffScreen;
        private Font titleFont;
        private Font textFont;
        private NewPostView parent;
        /// <summary>
        /// X position of the title text: the width of "Title: " in the bold font plus 3 pixels.
        /// </summary>
        private int texPos;
        /// <summary>
        /// Rtit holds the full title and tit the shortened copy that is drawn.
        /// </summary>
        private String Rtit = "", tit = "";

        public Title(NewPostView parent)
        {

            this.parent = parent;
            sbBack = new SolidBrush(this.BackColor);
            sbBlack = new SolidBrush(Color.Black);
            titleFont = new Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
            textFont = new Font(FontFamily.GenericSerif, 9f, FontStyle.Regular);


            this.Size = new Size(170, 20);
            Graphics g = this.CreateGraphics();
            texPos = (int)(g.MeasureString("Title: ", titleFont).Width) + 3;
            g.Dispose();
            this.GotFocus += new EventHandler(this.Title_GotFocus);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A new bitmap is built, filled, drawn into and copied to the screen on every paint,
            // then both objects are disposed.
            OffScreen = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            this.gOffScreen = Graphics.FromImage(OffScreen);
            gOffScreen.FillRectangle(this.sbBack, this.ClientRectangle);

            if (this.Focused == true)
                gOffScreen.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            gOffScreen.DrawString(PicoSplash.picoModel.picoResourceManager.GetString("TitleLabel"), titleFont, sbBlack, 3, 2);
            gOffScreen.DrawString(this.tit, textFont, sbBlack, texPos, 2);
            e.Graphics.DrawImage(OffScreen, 0, 0);
            OffScreen.Dispose();
            gOffScreen.Dispose();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself, so erasing first would
        /// only add flicker.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            // do nothing
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    parent.publish.Focus();
                    parent.invalidateAll();
                    break;
                case Keys.Up:
                    parent.postToFocus();
                    break;
                case Keys.Return:
                    {
                        // The editor gets the full title, not the shortened one, so nothing cut
                        // for display is lost.
                        parent.texEditor.reset(parent, this.Rtit, "Post title", 1);
                        parent.texEditor.Show();
                        parent.texEditor.setT9();
                        break;
                    }
            }
        }

        public void reset(String title)
        {
            this.Rtit = title;
            // The parent shortens the title to what fits from texPos onward.
            this.tit = parent.cutString(title, textFont, texPos);
            this.Invalidate();
        }

        private void Title_GotFocus(object sender, System.EventArgs e)
        {
            // Asks the parent to bring the control into view, then repaints to show the focus
            // outline.
            parent.ensureVisible(this);
            Invalidate();
        }

        public String getTitle()
        {
            return Rtit;
        }

        public void clear()
        {
            Rtit = "";
            tit = "";
        }

        private void OnKeyPress(object sender, KeyPressEventArgs ke)
        {
            if (ke.KeyChar == (char)System.Windows.Forms.Keys.Escape)
            {
                ke.Handled = true;
                parent.Cancel_Click(null, null);
            }
        }

    }
}
