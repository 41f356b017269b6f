/*
 * Two Windows Forms pieces share the images and localized strings in
 * PicoSplash.picoModel.picoResourceManager. CustomWaiting is a status strip that paints itself. It
 * draws a text label on a scaled toolbar background and puts an animated dots image in its right
 * half, which a half-second timer advances. TextEditor is a full-screen text box driven by menus
 * that edits either a post title or a post body for a NewPostView. reset supplies the owning view
 * and the edit mode, which OK and Cancel later rely on to write the text back and return to that
 * view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Microsoft.VisualBasic;
using System.Text;

namespace PicoBlogger
{
    public class CustomWaiting : System.Windows.Forms.Control
    {
        /// <summary>
        /// Label text drawn on each paint; assigning it does not trigger a repaint by itself.
        /// </summary>
        public string State; 
        /// <summary>
        /// Created and wired in the constructor but not started there, so the dots only cycle once
        /// a caller starts it.
        /// </summary>
        public System.Windows.Forms.Timer startAnimation;
        float xRes;
        float yRes;
        /// <summary>
        /// Chooses the label colour in OnPaint: 0 draws black text, any other value draws white.
        /// </summary>
        public int homePageIndex; // index of home page is 0;
        Font textFont = new Font(FontFamily.GenericSerif, 6.0f, FontStyle.Bold);
        SolidBrush brushDeActive = new SolidBrush(Color.Black);
        SolidBrush brushActive = new SolidBrush(Color.White);
        /// <summary>
        /// Also the resource name of the dots frame drawn next, counting down from 9 to 1.
        /// </summary>
        private int dotCount = 9;

        public CustomWaiting(int home)       
        {
            homePageIndex = home;
            Graphics g = CreateGraphics();
            // Scales so that 100 dpi gives 1.0; at 192 dpi xRes is 1.92 and the label inset of
            // xRes * 3 becomes 5 pixels.
            xRes = g.DpiX / 100.0f;
            yRes = g.DpiY / 100.0f;
            g.Dispose();
            this.startAnimation = new System.Windows.Forms.Timer();
            this.startAnimation.Interval = 500;
            this.startAnimation.Tick += new EventHandler(startAnimation_Tick);
        }

        void startAnimation_Tick(object sender, EventArgs e)
        {
            // Frames run 9, 8, … 1 and then wrap to 9, so a full cycle is nine ticks of 500 ms,
            // which is 4.5 seconds.
            if (dotCount > 1)
                dotCount--;
            else
                dotCount = 9;

            // Cause Paint method to run
            Invalidate();
        }

        protected override void  OnPaint(PaintEventArgs e)
        {
            // Mono paints a box not yet sized as 1 x 1, too narrow for the half-width dots image.
            if (this.Width < 2)
                return;
            // Everything is composed on an off-screen bitmap and copied to the screen in one draw,
            // which keeps the strip from flickering.
            Rectangle rect = this.ClientRectangle;
            Bitmap backbuffer = new Bitmap(rect.Width, this.ClientRectangle.Height);
            Graphics graphicsDC = Graphics.FromImage(backbuffer);
            Bitmap target = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("toolbar_bg"));
            Image sizedTarget = PicoModel.GetThumbnailImage(target, this.ClientRectangle.Width, this.ClientRectangle.Height);
            target.Dispose();
            graphicsDC.DrawImage(sizedTarget, 0, 0);
            // Centres the label vertically: a height of 20 with text 10 high gives h = 5.
            float h = (float)(this.Height - graphicsDC.MeasureString(State, textFont).Height) / 2;
            if (homePageIndex == 0)
                graphicsDC.DrawString(State, textFont, new SolidBrush(Color.Black), (int)(xRes * 3), h);
            else
                graphicsDC.DrawString(State, textFont, new SolidBrush(Color.White), (int)(xRes * 3), h);
            // The current dots frame is stretched to half the control's width and drawn starting
            // at the midpoint.
            target = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject(dotCount.ToString()));
            sizedTarget = PicoModel.GetThumbnailImage(target, this.Width / 2, this.ClientRectangle.Height);
            target.Dispose();
            graphicsDC.DrawImage(sizedTarget, this.Width / 2, 0);
            target.Dispose();
            e.Graphics.DrawImage(backbuffer, 0, 0);
            backbuffer.Dispose();
            graphicsDC.Dispose();
            sizedTarget.Dispose();
        }

        /// <summary>
        /// Left empty so the background is not erased before OnPaint, which covers the whole client
        /// area with its buffer anyway.
        /// </summary>
        protected override void  OnPaintBackground(PaintEventArgs pevent)
        {
            
        }
    }

    public class TextEditor : PicoForm
    {
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem OK;
        private System.Windows.Forms.MenuItem Options;
        private System.Windows.Forms.MenuItem Cancel;
        private System.Windows.Forms.MenuItem Clear;
        private NewPostView form;
        private System.Windows.Forms.MenuItem T9;
        private System.Windows.Forms.MenuItem TexCommand;
        private MenuItem inputMode;
        private int mode;

        public TextEditor()
        {
            InitializeComponent();
            updateUI();
        }

        private void updateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("TextEditorForm");
            this.Cancel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
            this.Clear.Text = PicoSplash.picoModel.picoResourceManager.GetString("ClearMenue");
            this.OK.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
            this.Options.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            this.inputMode.Text = PicoSplash.picoModel.picoResourceManager.GetString("InputModeMenue");
            this.T9.Text = PicoSplash.picoModel.picoResourceManager.GetString("T9ModeMenue");
            this.TexCommand.Text = PicoSplash.picoModel.picoResourceManager.GetString("TextModeMenue");
        }

        /// <summary>
        /// mode 1 means the text is a title and mode 2 means it is the body; any other value makes
        /// OK write nothing back. The T9 item is disabled here, but the actual input mode is not
        /// changed.
        /// </summary>
        public void reset(NewPostView form, string text,string title,int mode)
        {
            this.form = form;
            this.textBox1.Text = text;
            this.Text = title;
            T9.Enabled = false;
            TexCommand.Enabled = true;
            this.mode = mode;
            textBox1.Multiline = true;
            this.textBox1.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Gives this form focus, then selects input mode 1, the same mode T9_Click sets.
        /// </summary>
        public void setT9()
        {
            this.Focus();
            InputModeHandler.SetInputMode(1);
        }

        private void OK_Click(object sender, System.EventArgs e)
        {
            switch (mode)
            {
                case (1):
                    form.resetTitle(textBox1.Text);
                    break;
                case (2):
                    form.resetText(textBox1.Text);
                    break;
            }
            // After the write-back, the view refreshes its save and post commands, then the editor
            // hides and hands control back to the view.
            form.updateSave_PostCommands();
            this.Hide();
            form.Show();
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            this.Hide();
            form.Show();
        }

        private void Clear_Click(object sender, System.EventArgs e)
        {
            this.textBox1.Text = "";
        }

        /// <summary>
        /// The chosen mode's item is disabled and the other enabled, so the menu only offers
        /// switching to the mode not in use.
        /// </summary>
        private void T9_Click(object sender, System.EventArgs e)
        {
            InputModeHandler.SetInputMode(1);
            this.TexCommand.Enabled = true;
            this.T9.Enabled = false;
        }

        private void TexCommand_Click(object sender, System.EventArgs e)
        {
            InputModeHandler.SetInputMode(3);
            this.TexCommand.Enabled = false;
            this.T9.Enabled = true;
        }
        /// <summary>
        /// Fills the screen's working area below the form's top edge; with a working area 320 high
        /// and Location.Y of 26, the form and text box become 294 high.
        /// </summary>
        private void TextEditor_Resize(object sender, System.EventArgs e)
        {
            Graphics g = this.CreateGraphics();
            float xRes = g.DpiX / 100.0f;
            float yRes = g.DpiY / 100.0f;
            g.Dispose();
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            this.textBox1.Size = new Size(this.Width,this.Height);
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.OK = new System.Windows.Forms.MenuItem();
            this.Options = new System.Windows.Forms.MenuItem();
            this.Cancel = new System.Windows.Forms.MenuItem();
            this.Clear = new System.Windows.Forms.MenuItem();
            this.inputMode = new System.Windows.Forms.MenuItem();
            this.T9 = new System.Windows.Forms.MenuItem();
            this.TexCommand = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(237, 268);
            this.textBox1.TabIndex = 0;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.OK);
            this.mainMenu1.MenuItems.Add(this.Options);
            // 
            // OK
            // 
            this.OK.Text = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Options
            // 
            this.Options.MenuItems.Add(this.Cancel);
            this.Options.MenuItems.Add(this.Clear);
            this.Options.MenuItems.Add(this.inputMode);
            this.Options.Text = "Options";
            // 
            // Cancel
            // 
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Clear
            // 
            this.Clear.Text = "Clear";
            this.Clear.Click += new System.EventHandler(this.Clear_Click);

            // 
            // inputMode
            // 
            inputMode.MenuItems.Add(this.T9);
            inputMode.MenuItems.Add(this.TexCommand);
            inputMode.Text = "Input Mode";
            // 
            // T9
            // 
            this.T9.Text = "T9";
            this.T9.Click += new System.EventHandler(this.T9_Click);
            // 
            // TexCommand
            // 
            this.TexCommand.Text = "Text";
            this.TexCommand.Click += new System.EventHandler(this.TexCommand_Click);
            // 
            // TextEditor
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.textBox1);
            this.Menu = this.mainMenu1;
            this.Name = "TextEditor";
            this.Text = "TextEditor";
            this.Resize += new System.EventHandler(this.TextEditor_Resize);
            this.ResumeLayout(false);
        }
    }
}
