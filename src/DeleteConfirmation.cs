using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PicoBlogger
{
    /// <summary>
    /// Asks before removing an item of My Downloads. Remove deletes the downloaded file (an item
    /// still pending has none) and the item's DownLoads row, then rebuilds the downloads lists.
    /// </summary>
    public class DeleteConfirmation : PicoForm
    {
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label1;
        private string itemTitel;
        private string itemExt;
        private bool itemPending;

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
            this.menuItem2 = new MenuItem();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Remove";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancel";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(160, 80);
            // 
            // DeleteConfirmation
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "DeleteConfirmation";
            this.Text = "DeleteConfirmation";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="itemStr">the download's title (DownLoads.titel)</param>
        /// <param name="ext">its extension; the file is downloadsPath + title + "." + ext</param>
        /// <param name="pending">true for a download not started yet, which has no file</param>
        public DeleteConfirmation(string itemStr, string ext, bool pending)
        {
            itemTitel = itemStr;
            itemExt = ext;
            itemPending = pending;
            InitializeComponent();
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyDownloadsTitle");
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("RemoveMenue");
            this.menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");

            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            // The message has a leading space of its own ("<name> will be removed...").
            label1.Text = itemTitel + "." + itemExt + PicoSplash.picoModel.picoResourceManager.GetString("WillBeDeletedMessageBox");
            label1.Size = new Size(this.Width - 16, this.Height / 2);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string filePath = PicoSplash.picoModel.downloadsPath + itemTitel + "." + itemExt;
            if (!itemPending && File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            // The row is removed the way PicoDB changes the database: the whole file is read,
            // changed and written back, and the backup copy refreshed.
            PicoDB picoDb = PicoSplash.picoModel.picoDb;
            DataSet dataSet = new DataSet();
            dataSet.ReadXmlSchema(picoDb.GetPath("picoDB.xsd", checkFolder.Main));
            dataSet.ReadXml(picoDb.GetPath("picoDB.xml", checkFolder.Main));
            foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
            {
                if ((string)dr["titel"] == itemTitel)
                {
                    dr.Delete();
                    break;
                }
            }
            dataSet.WriteXml(picoDb.GetPath("picoDB.xml", checkFolder.Main));
            File.Copy(picoDb.GetPath("picoDB.xml", checkFolder.Main), picoDb.GetPath("picoDB.bak", checkFolder.Main), true);

            if (PicoSplash.picoModel.downloads != null)
            {
                PicoSplash.picoModel.downloads.reLoadAll(this, EventArgs.Empty);
            }
            Cursor.Current = Cursors.Default;
            this.Close();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
