/*
 * A details form whose constructor does all the work: it builds the labels from the one path it is
 * given, fills size and date only when that file exists, and stacks them by screen height; the
 * single menu item closes the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PicoBlogger
{
    /// <summary>
    /// Shows the name, type, size and date of a downloaded file. A file that is not there (a
    /// failed download) shows its name and type only.
    /// </summary>
    public class FileDetails : PicoForm
    {
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private Label nameLabel;
        private Label typeLabel;
        private Label sizeLabel;
        private Label dateLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.nameLabel = new Label();
            this.typeLabel = new Label();
            this.sizeLabel = new Label();
            this.dateLabel = new Label();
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
            // FileDetails
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.dateLabel);
            this.Menu = this.mainMenu1;
            this.Name = "FileDetails";
            this.Text = "File Details";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="path">downloads folder + title + "." + extension</param>
        public FileDetails(string path)
        {
            // InitializeComponent must run first, since the lines below set text on the menu item
            // and labels it creates.
            InitializeComponent();
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("FileDetailsTitle");
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");

            // The form fills the working area below its own top edge.
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;

            // The name is cut at the last separator of either kind, since the downloads path is
            // written with backslashes.
            string name = path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            nameLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("FileNameLabel") + " " + name;
            // The type is the text after the last dot, so "clip.3gp" gives "3gp"; with no dot,
            // LastIndexOf returns -1 and the whole name is shown.
            typeLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("FileTypeLabel") + " " + name.Substring(name.LastIndexOf('.') + 1);
            // For a missing file, the size and date labels keep their empty text.
            if (File.Exists(path))
            {
                // The byte length from FileInfo is formatted by the model's calculateSize.
                sizeLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("FileSizeLabel") + " " + PicoSplash.picoModel.calculateSize(new FileInfo(path).Length);
                dateLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("FileDateLabel") + " " + File.GetLastWriteTime(path).ToString();
            }

            // The labels are stacked in Height/7 bands, as AddBlogPassword does; the name gets two
            // bands since file names are long.
            nameLabel.Location = new Point(8, 5);
            nameLabel.Size = new Size(this.Width - 16, 2 * this.Height / 7);
            // Bands use integer division on 2 * Height first: with Height 280, name spans 5 to 85,
            // type starts at 85, size at 125 and date at 165.
            typeLabel.Location = new Point(8, 2 * this.Height / 7 + 5);
            typeLabel.Size = new Size(this.Width - 16, this.Height / 7);
            sizeLabel.Location = new Point(8, 3 * this.Height / 7 + 5);
            sizeLabel.Size = new Size(this.Width - 16, this.Height / 7);
            dateLabel.Location = new Point(8, 4 * this.Height / 7 + 5);
            dateLabel.Size = new Size(this.Width - 16, this.Height / 7);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
