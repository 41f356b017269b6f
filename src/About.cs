/*
 * Shows a full-screen About form whose title, text and single menu item all come from the shared
 * resource manager; choosing the menu item closes it. The constructor builds the controls, fills
 * in the localized strings, then sizes the form to the working area and places the label relative
 * to that size.
 */
namespace PicoBlogger
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// Help > About: shows the application version. The soft key closes the form.
    /// </summary>
    public class About : PicoForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 40);
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // About
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(176, 173);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "About";
            this.Text = "About";
            this.ResumeLayout(false);
        }

        public About()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it writes to the label and menu item that
            // method creates.
            UpdateUI();
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            // The label starts one seventh of the way down and is two sevenths tall, with an
            // 8-pixel margin on each side. A form 280 pixels high puts it at y 40 with height 80.
            this.label1.Location = new Point(8, this.Height / 7);
            this.label1.Size = new Size(this.Width - 16, 2 * this.Height / 7);
        }
        private void UpdateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("AboutMenue");
            // Two resource strings are joined with a newline, so they appear as two lines of the
            // label.
            this.label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("PicoText") + "\n" + PicoSplash.picoModel.picoResourceManager.GetString("ApplicationVersion");
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
        }
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
