/*
 * Lets the user create a blog on the server through the SOAP client and then records it locally.
 * The constructor localizes the texts and lays out three label and text-box rows scaled by screen
 * DPI. Ok_Click checks the name and calls CreateBlog with the signed-in user's provider ID and
 * token. On a zero result it appends a BlogInfo to the shared account list, saves the list and
 * refreshes the accounts form if one is open. Any failure shows a localized error and leaves the
 * form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PicoBlogger.picobloggerWebService;

namespace PicoBlogger
{
    /// <summary>
    /// Form for creating a new blog on the blog server (provider 100); the name is required, the
    /// title and description may stay empty.
    /// </summary>
    public class CreateNewBlog : PicoForm
    {
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem Ok;
        private MenuItem Cancel;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txt_BlogName;
        private TextBox txt_Title;
        private TextBox txt_Description;

        public CreateNewBlog()
        {
            InitializeComponent();
            updateUI();
            // Reads the DPI from a temporary Graphics, which is disposed as soon as the two scale
            // factors are taken.
            Graphics g = this.CreateGraphics();
            // Layout values are in hundredths of the screen DPI, as in AddBlogLink.
            float pixelX = g.DpiX / 100;
            float pixelY = g.DpiY / 100;
            g.Dispose();

            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            // Height is the working area below the form's top edge, so the form ends at the bottom
            // of the working area.
            this.Height = (Screen.PrimaryScreen.WorkingArea.Height) - this.Location.Y;

            // Order matters: even indexes are labels and odd indexes the text boxes below them, so
            // each pair forms one row.
            Control[] rows = { label1, txt_BlogName, label2, txt_Title, label3, txt_Description };
            // For i = 3 (txt_Title) the y offset is 55 * 1 + 26 = 81 units, which at 96 DPI (scale
            // 0.96) becomes 77 pixels. Every row is 20 units high.
            for (int i = 0; i < rows.Length; i++)
            {
                // A label and its field take 55 units: the label at 5, the field at 26.
                rows[i].Location = new Point((int)(pixelX * 8), (int)(pixelY * (55 * (i / 2) + (i % 2 == 0 ? 5 : 26))));
                // The 20 units taken from the width cover the 8-unit left margin plus 12 units at
                // the right.
                rows[i].Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));
            }
            txt_BlogName.Focus();
        }

        private void updateUI()
        {
            // All strings are read while holding the shared resource manager's lock, so other code
            // that locks the same object cannot run in between.
            lock (PicoSplash.picoModel.picoResourceManager)
            {
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("NewBlogAccForm");
                Ok.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
                Cancel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
                label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogNameLabel");
                label2.Text = PicoSplash.picoModel.picoResourceManager.GetString("TitleLabel");
                label3.Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogDescriptionLabel");
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Only a completely empty name is rejected; a name made of spaces is sent to the
            // server.
            if (txt_BlogName.Text == string.Empty)
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EditUserMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // The form is disabled during the blocking web call so no second request can start.
            this.Enabled = false;
            int returnCode = 1;
            Blog blog = null;
            try
            {
                // A new client is made on every click, so the endpoint address is looked up from
                // configuration each time.
                PicoWebservice30 webService = new PicoWebservice30();
                returnCode = webService.CreateBlog(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, txt_BlogName.Text, txt_Title.Text, txt_Description.Text, out blog);
            }
            catch (Exception)
            {
            }
            // Cursor and form state are restored before any message box, so both the error path
            // and the success path leave the form usable.
            Cursor.Current = Cursors.Default;
            this.Enabled = true;
            if (returnCode != 0)
            {
                // The code is shown through the resource string "Error" followed by the code; a
                // call that threw shows Error1.
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + returnCode), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }

            // Blogs of this server are kept under provider 100 with an empty host name, as the
            // sign-up does with its first blog.
            BlogInfo blogInfo = new BlogInfo();
            blogInfo.BlogID = blog.Id;
            blogInfo.BlogName = blog.Name;
            blogInfo.BlogServiceProviderID = 100;
            blogInfo.HostName = "";
            // The new entry goes at the end of the shared list and the whole list is then saved,
            // so the save must come after the add.
            PicoSplash.picoModel.BlogAccountsArray.Add(blogInfo);
            PicoSplash.picoModel.picoDb.SaveBlogAccounts();

            if (PicoSplash.picoModel.BlogAccountsform != null)
            {
                // Resets the open accounts form to its first entry and repaints its panel1 after
                // the list has changed.
                PicoSplash.picoModel.BlogAccountsform.selectedIndex = 0;
                PicoSplash.picoModel.BlogAccountsform.panel1.Invalidate();
            }
            // The form closes only on success; every failure returns earlier and keeps it open.
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            this.Ok = new MenuItem();
            this.Cancel = new MenuItem();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txt_BlogName = new TextBox();
            this.txt_Title = new TextBox();
            this.txt_Description = new TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Ok);
            this.mainMenu1.MenuItems.Add(this.Cancel);
            // 
            // Ok
            // 
            this.Ok.Text = "Ok";
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Cancel
            // 
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Text = "Blog Name";
            // 
            // txt_BlogName
            // 
            this.txt_BlogName.Name = "txt_BlogName";
            this.txt_BlogName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Text = "Title";
            // 
            // txt_Title
            // 
            this.txt_Title.Name = "txt_Title";
            this.txt_Title.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Name = "label3";
            this.label3.Text = "Description";
            // 
            // txt_Description
            // 
            this.txt_Description.Name = "txt_Description";
            this.txt_Description.TabIndex = 3;
            // 
            // CreateNewBlog
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_BlogName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_Title);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_Description);
            this.Menu = this.mainMenu1;
            this.Name = "CreateNewBlog";
            this.Text = "New Blog";
            this.ResumeLayout(false);
        }
    }
}
