/*
 * Collects a blog service type, user name, password and, for service types that need an endpoint,
 * a host name, then registers the account through the web service. On construction it fills the
 * type list from the providers read by the model's database and selects the first entry. It then
 * lays out the controls scaled by screen DPI and sets up a scroll bar that slides the inner panel
 * up and down. Ok asks the service for the account's blogs, adds any that are new to the shared
 * account list and saves that list. Escape, Ok and Cancel all close the form, but only Escape and
 * Ok refresh the accounts list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using PicoBlogger.picobloggerWebService;

namespace PicoBlogger
{
	/// <summary>
	/// Full-screen form whose input controls sit on pnlForm, which is moved up by negative Top
	/// offsets to act as a scrolled view.
	/// </summary>
	public class AddBlogLink : PicoForm
	{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

        private System.Windows.Forms.MenuItem Ok;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
		/// <summary>
		/// Filled from the text boxes in Ok_Click just before the duplicate check; of the three,
		/// only userName is read afterwards.
		/// </summary>
		private string hostName;
		private string userName;
		private string password;
		/// <summary>
		/// Scratch variable that SetSitesArray reassigns for each provider it adds.
		/// </summary>
		private Sites site;
		/// <summary>
		/// Holds one Sites entry per combo item in the same order, so a combo SelectedIndex is used
		/// directly as an index here.
		/// </summary>
		private ArrayList SitesArray = new ArrayList();
        private System.Windows.Forms.TextBox txt_Password;
        private System.Windows.Forms.TextBox txt_UserName;
        private System.Windows.Forms.VScrollBar vsbForm;
        private System.Windows.Forms.Panel pnlForm;
		/// <summary>
		/// Combo index captured in AddBlogAccounts and used to look up the provider ID for every
		/// blog added in that call.
		/// </summary>
		private int compSelctIndex;
        private System.Windows.Forms.TextBox txt_HostName;

        private System.Windows.Forms.MenuItem Options;
        private System.Windows.Forms.MenuItem Cancel;
        private System.Windows.Forms.ComboBox cmb_BlogType;
        private System.Windows.Forms.MenuItem inputMode;
        private System.Windows.Forms.MenuItem T9;
        private System.Windows.Forms.MenuItem text;
        private int inputMod = 1;// Specify Input Method T9-1 or IKPBD-3
        
        /// <summary>
        /// Set by cmb_BlogType_SelectedIndexChanged, which fires inside set_cmb_focus before the
        /// constructor reads this field to decide whether the host row is shown.
        /// </summary>
        private bool showHost;

		
		public AddBlogLink()
		{
			InitializeComponent();
			// Loads the menu and label text from the shared resource manager, replacing the
			// designer's defaults.
			updateUI();
            // KeyPreview is set in InitializeComponent, so the form sees key presses before its
            // controls; the panel and combo are hooked as well so Escape is caught wherever focus
            // is.
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.pnlForm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.cmb_BlogType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			// Must run before the scroll check below, because selecting the first entry is what
			// sets showHost.
			set_cmb_focus();
            // A throwaway Graphics gives the DPI; dividing by 100 turns it into a scale factor,
            // for example 192 dpi gives 1.92 so a designer offset of 8 becomes 15 pixels after the
            // int cast.
            Graphics g = this.CreateGraphics();
			float pixelX = g.DpiX / 100;
			float pixelY = g.DpiY / 100;
            g.Dispose();

            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            // The form fills the working area below its own top edge.
            this.Height = (Screen.PrimaryScreen.WorkingArea.Height) - this.Location.Y;
            this.pnlForm.Size = new Size(this.Width - (int)(pixelX * 11), (int)(pixelY * 215));

            this.label1.Location = new Point((int)(pixelX * 8), (int)(pixelY * 5));
            this.label1.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.cmb_BlogType.Location = new Point((int)(pixelX * 8), (int)(pixelY * 26));
            this.cmb_BlogType.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.label3.Location = new Point((int)(pixelX * 8), (int)(pixelY * 60));
            this.label3.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.txt_UserName.Location = new Point((int)(pixelX * 8), (int)(pixelY * 81));
            this.txt_UserName.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.label4.Location = new Point((int)(pixelX * 8), (int)(pixelY * 115));
            this.label4.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.txt_Password.Location = new Point((int)(pixelX * 8), (int)(pixelY * 136));
            this.txt_Password.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.label2.Location = new Point((int)(pixelX * 8), (int)(pixelY * 170));
            this.label2.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.txt_HostName.Location = new Point((int)(pixelX * 8), (int)(pixelY * 191));
            this.txt_HostName.Size = new Size(this.Width - (int)(pixelX * 20), (int)(pixelY * 20));

            this.vsbForm.Location = new Point(this.Width - (int)(pixelX * 10), 0);
            this.vsbForm.Size = new Size((int)(pixelX * 10), this.Height);

            this.ClientSize = new System.Drawing.Size(this.Width, (int)(pixelY * 216));          
            // Counts how many 55-pixel rows fit; at most 6 rows are needed. For a height of 268
            // this gives 4, so the bar gets Maximum 2; for 330 it gives 6 and the bar is hidden
            // with Maximum 0.
            int label1Count = this.Height / 55;
            if (6 - label1Count > 0)//MAX Possible WL Site user pass hosype
            {
                vsbForm.Maximum = 6 - label1Count;
                if (vsbForm.Value >= vsbForm.Maximum)
                {
                    vsbForm.Value = vsbForm.Maximum;
                }
                // Each scroll step moves the panel up by two label heights plus a margin, one
                // label-and-field pair.
                pnlForm.Top = -vsbForm.Value * (2 * this.label1.Height + 15);
                if (showHost)
                {
                    txt_HostName.Show();
                    label2.Show();
                    // The bar is shown only when the host field ends below the form's bottom edge.
                    if (txt_HostName.Location.Y + 20 > this.Height)
                    {
                        vsbForm.Show();
                    }
                    else
                    {
                        vsbForm.Hide();
                    }
                }
                else
                {
                    txt_HostName.Hide();
                    label2.Hide();
                    vsbForm.Hide();
                }
            }
            else
            {
                vsbForm.Hide();
                vsbForm.Maximum = 0;
            }  			
		}

        private void updateUI()
        {
            // The resource manager is shared through the model, so lookups are serialized on it.
            lock (PicoSplash.picoModel.picoResourceManager)
            {
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("NewBlogAccForm");
                Cancel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
                inputMode.Text = PicoSplash.picoModel.picoResourceManager.GetString("InputModeMenue");
                label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogTypeLabel");
                label2.Text = PicoSplash.picoModel.picoResourceManager.GetString("HostNameLabel");
                label3.Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogSiteUserLabel");
                label4.Text = PicoSplash.picoModel.picoResourceManager.GetString("BlogSitePassLabel");
                Ok.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
                Options.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
                T9.Text = PicoSplash.picoModel.picoResourceManager.GetString("T9ModeMenue");
                text.Text = PicoSplash.picoModel.picoResourceManager.GetString("TextModeMenue");
            }
        }

		private void Ok_Click(object sender, System.EventArgs e)
		{
            // Whitespace-only entries pass, because ValidateInput only rejects empty text.
            if (ValidateInput())
			{
				hostName = txt_HostName.Text;
				userName = txt_UserName.Text;
				password = txt_Password.Text;

                // An account counts as a duplicate when its stored name equals the entered user
                // name and it belongs to the selected provider.
                bool blogExists = false;
                for (int i = 0; i < PicoSplash.picoModel.BlogAccountsArray.Count; i++)
                {
                    // The combo index is used against SitesArray, which is filled together with
                    // the combo items in SetSitesArray.
                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i]).BlogName == userName &&
                        ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i]).BlogServiceProviderID == ((Sites)SitesArray[cmb_BlogType.SelectedIndex]).SiteID)
                    {
                        blogExists = true;
                        break;
                    }
                }

                if (blogExists == true)
                {
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("BlogAccountExists"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // The form is disabled and the wait cursor shown for the duration of the
                    // blocking service call; both are restored on the success and exception paths.
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    this.Enabled = false;
                    PicoWebservice30 webService = new PicoWebservice30();
                    try
                    {
                        int returnCode;
                        // Only providers that need an endpoint send the host field; others send an
                        // empty string even if the hidden field still holds text.
                        if (((Sites)SitesArray[cmb_BlogType.SelectedIndex]).Edited == true)
                        {
                            // The returned blogs are written into the model's retBlogs through the
                            // out parameter.
                            returnCode = webService.AddBlogAccount(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, ((Sites)SitesArray[cmb_BlogType.SelectedIndex]).SiteID, txt_UserName.Text, txt_Password.Text, txt_HostName.Text, out PicoSplash.picoModel.retBlogs);
                        }
                        else
                        {
                            returnCode = webService.AddBlogAccount(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, ((Sites)SitesArray[cmb_BlogType.SelectedIndex]).SiteID, txt_UserName.Text, txt_Password.Text, "", out PicoSplash.picoModel.retBlogs);
                        }
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        this.Enabled = true;
                        if (returnCode == 0)
                        {
                            // Any exception from AddBlogAccounts, including a null blog array in
                            // foreach, is also caught below and shown as a message.
                            AddBlogAccounts(PicoSplash.picoModel.retBlogs);
                        }
                        else
                        {
                            // Nonzero codes map to resource keys by appending the number, so code
                            // 3 looks up "Error3".
                            MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + returnCode), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        this.Enabled = true;
                        MessageBox.Show(ex.Message, PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    }
                }
            }
			else
			{
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EditUserMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                // Returning here keeps the form open so the user can fill in the missing fields.
                return;
			}
            // Runs on every path but the fill-in message, so the accounts list returns to its
            // first entry and redraws when this form closes.
            if (PicoSplash.picoModel.BlogAccountsform != null)
            {
                PicoSplash.picoModel.BlogAccountsform.selectedIndex = 0;
                PicoSplash.picoModel.BlogAccountsform.panel1.Invalidate();
            }
			this.Close();
		}



		public void closeNewBlogForm(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Applies the same list reset that Ok_Click performs before closing.
		/// </summary>
		public void showBlogAccountForm(object sender, System.EventArgs e)
		{
            if (PicoSplash.picoModel.BlogAccountsform != null)
            {
                PicoSplash.picoModel.BlogAccountsform.selectedIndex = 0;
                PicoSplash.picoModel.BlogAccountsform.panel1.Invalidate();
            }
		}


		private void txt_UserName_GotFocus(object sender, System.EventArgs e)
		{
            // Top is measured inside the panel; when the focused field lies past the visible area
            // one scroll step down is taken, and one step up when it lies above the panel's
            // current offset.
            if (((Control)sender).Top > Screen.PrimaryScreen.WorkingArea.Height - pnlForm.Top)
            {
                vsbForm.Value++;
            }
            if (((Control)sender).Top < -pnlForm.Top)
            {
                vsbForm.Value--;
            }
            // Reapplies the input mode last chosen from the menu each time a field takes focus.
            InputModeHandler.SetInputMode((uint)inputMod);
		}

		private void txt_Password_GotFocus(object sender, System.EventArgs e)
		{
            if (((Control)sender).Top > Screen.PrimaryScreen.WorkingArea.Height - pnlForm.Top)
            {
                vsbForm.Value++;
            }
            if (((Control)sender).Top < -pnlForm.Top)
            {
                vsbForm.Value--;
            }
			InputModeHandler.SetInputMode((uint)inputMod);
		}

		private void txt_HostName_GotFocus(object sender, System.EventArgs e)
		{
			// The host field is the last one, so scrolling to step 1 brings it into view; a form that fits (Maximum 0) stays.
			vsbForm.Value = Math.Min(1, vsbForm.Maximum);
            InputModeHandler.SetInputMode((uint)inputMod);
		}

		private void cmb_BlogType_GotFocus(object sender, System.EventArgs e)
		{
			// Value 0 puts the panel back at Top 0 through vsbForm_ValueChanged, showing the type
			// list.
			vsbForm.Value = 0;
		}

		private void vsbForm_ValueChanged(object sender, System.EventArgs e)
		{
			// For a label height of 20 the step is 53 pixels, so Value 2 sets Top to -106.
			pnlForm.Top = -vsbForm.Value * (2*this.label1.Height + 13);
		}

		private void cmb_BlogType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Edited is true when the provider requires an endpoint, which is what shows the host
			// row.
			if ((((Sites)SitesArray[cmb_BlogType.SelectedIndex])).Edited == true)
			{
				showHost = true;
				label2.Show();
				txt_HostName.Show();
				if (txt_HostName.Location.Y + 20 > this.Height)
				{
					vsbForm.Show();
				}
				else
				{
					vsbForm.Hide();
				}
			}
			else
			{
				showHost = false;
				label2.Hide();
				txt_HostName.Hide();
				vsbForm.Hide();
			}
		}

		public void set_cmb_focus()
		{
			// SetSitesArray appends without clearing SitesArray or the combo items, so it relies
			// on being run once per form. Setting index 0 needs at least one listed provider.
			SetSitesArray();
			cmb_BlogType.SelectedIndex = 0;
			cmb_BlogType.Focus();
		}

		private void SetSitesArray()
		{
			// Reloads the providers into the model before the list is locked and read.
			PicoSplash.picoModel.picoDb.ReadBlogServiceProviders();

            lock (PicoSplash.picoModel.BlogServiceProviders)
            {
                for (int i = 0; i < PicoSplash.picoModel.BlogServiceProviders.Count; i++)
                {
                    // A provider whose Id is 100 gets no entry in the list.
                    if (((BlogServiceProvider)PicoSplash.picoModel.BlogServiceProviders[i]).Id != 100)
                    {
                        site = new Sites();
                        site.SiteID = ((BlogServiceProvider)PicoSplash.picoModel.BlogServiceProviders[i]).Id;
                        site.SiteName = ((BlogServiceProvider)PicoSplash.picoModel.BlogServiceProviders[i]).Name;
                        if (((BlogServiceProvider)PicoSplash.picoModel.BlogServiceProviders[i]).EndPointRequired == 0)
                        {
                            site.Edited = false;
                        }
                        else
                        {
                            site.Edited = true;
                        }
                        SitesArray.Add(site);
                        cmb_BlogType.Items.Add(site.SiteName);
                    }
                }
            }
		}

		/// <summary>
		/// Both user name and password must be non-empty; the host name is not checked.
		/// </summary>
		private bool ValidateInput()
		{
			if (this.txt_UserName.Text == string.Empty)
			{
				return false;
			}
			if (this.txt_Password.Text == string.Empty)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Matches on blog ID and name only, regardless of provider, and locks the shared list
		/// while scanning it.
		/// </summary>
		public bool accountExist(int blogID, string blogName)
		{
			lock (PicoSplash.picoModel.BlogAccountsArray)
			{
				for (int cntr = PicoSplash.picoModel.BlogAccountsArray.Count, i = 0; i < cntr; i++)
				{
					BlogInfo blogInfo = (BlogInfo)PicoSplash.picoModel.BlogAccountsArray[i];
					if (blogInfo.BlogID == blogID && blogInfo.BlogName.Equals(blogName))
					{
						return true;
					}
				}
			}
			return false;
		}

        /// <summary>
        /// Each blog from the service that accountExist does not find is added with the selected
        /// provider's ID. The list is saved once at the end, even when nothing was added.
        /// </summary>
        public void AddBlogAccounts(Blog[] blogs)
        {
            this.compSelctIndex = this.cmb_BlogType.SelectedIndex;
            foreach (Blog blog in blogs)
            {
                if (accountExist(blog.Id, blog.Name) == false)
                {
                    BlogInfo blogInfo = new BlogInfo();
                    blogInfo.BlogID = blog.Id;
                    blogInfo.BlogName = blog.Name;
                    blogInfo.BlogServiceProviderID = ((Sites)SitesArray[compSelctIndex]).SiteID;
                    if (this.txt_HostName.Text.Trim() == "http://")
                    {
                        blogInfo.HostName = "";
                    }
                    else
                    {
                        blogInfo.HostName = this.txt_HostName.Text;
                    }
                    PicoSplash.picoModel.BlogAccountsArray.Add(blogInfo);
                }
            }
            PicoSplash.picoModel.picoDb.SaveBlogAccounts();
        }

        private void OnKeyPress(object sender, KeyPressEventArgs ke)
        {
            if (ke.KeyChar == (char)System.Windows.Forms.Keys.Escape)
            {
                ke.Handled = true;
                // Escape rebuilds the accounts view through the model before closing, unlike the
                // Cancel menu item.
                PicoSplash.picoModel.InitiateBlogAccounts(blogAccountParent.ViewBlogs);
                this.Close();
            }
        }

        private void Cancel_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        private void T9_Click(object sender, EventArgs e)
        {
            InputModeHandler.SetInputMode(1);//handles t9 mode
            // Remembered so later GotFocus handlers reapply the same mode; the active item is
            // disabled so only the other mode can be picked.
            inputMod = 1;
            T9.Enabled = false;
            text.Enabled = true;
        }

        private void text_Click(object sender, EventArgs e)
        {
            InputModeHandler.SetInputMode(3);//handles text mode
            inputMod = 3;
            T9.Enabled = true;
            text.Enabled = false;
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Ok = new System.Windows.Forms.MenuItem();
            this.Options = new System.Windows.Forms.MenuItem();
            this.Cancel = new System.Windows.Forms.MenuItem();
            this.inputMode = new System.Windows.Forms.MenuItem();
            this.T9 = new System.Windows.Forms.MenuItem();
            this.text = new System.Windows.Forms.MenuItem();
            this.pnlForm = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_HostName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_BlogType = new System.Windows.Forms.ComboBox();
            this.vsbForm = new System.Windows.Forms.VScrollBar();
            this.pnlForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Ok);
            this.mainMenu1.MenuItems.Add(this.Options);
            // 
            // Ok
            // 
            this.Ok.Text = "Ok";
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Options
            // 
            this.Options.MenuItems.Add(this.Cancel);
            this.Options.MenuItems.Add(this.inputMode);
            this.Options.Text = "Options";
            // 
            // Cancel
            // 
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click_1);
            // 
            // inputMode
            // 
            this.inputMode.MenuItems.Add(this.T9);
            this.inputMode.MenuItems.Add(this.text);
            this.inputMode.Text = "Input Mode";
            // 
            // T9
            // 
            this.T9.Enabled = false;
            this.T9.Text = "T9";
            this.T9.Click += new System.EventHandler(this.T9_Click);
            // 
            // text
            // 
            this.text.Text = "Text";
            this.text.Click += new System.EventHandler(this.text_Click);
            // 
            // pnlForm
            // 
            this.pnlForm.Controls.Add(this.label4);
            this.pnlForm.Controls.Add(this.txt_Password);
            this.pnlForm.Controls.Add(this.label3);
            this.pnlForm.Controls.Add(this.txt_UserName);
            this.pnlForm.Controls.Add(this.label2);
            this.pnlForm.Controls.Add(this.txt_HostName);
            this.pnlForm.Controls.Add(this.label1);
            this.pnlForm.Controls.Add(this.cmb_BlogType);
            this.pnlForm.Location = new System.Drawing.Point(0, 0);
            this.pnlForm.Name = "pnlForm";
            this.pnlForm.Size = new System.Drawing.Size(168, 256);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 22);
            this.label4.Text = "Blog Site Password";
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(8, 203);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(152, 22);
            this.txt_Password.TabIndex = 3;
            this.txt_Password.GotFocus += new System.EventHandler(this.txt_Password_GotFocus);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 22);
            this.label3.Text = "Blog Site User Name";
            // 
            // txt_UserName
            // 
            this.txt_UserName.Location = new System.Drawing.Point(8, 143);
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new System.Drawing.Size(152, 22);
            this.txt_UserName.TabIndex = 2;
            this.txt_UserName.GotFocus += new System.EventHandler(this.txt_UserName_GotFocus);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 22);
            this.label2.Text = "Host Name";
            // 
            // txt_HostName
            // 
            this.txt_HostName.Location = new System.Drawing.Point(8, 83);
            this.txt_HostName.Name = "txt_HostName";
            this.txt_HostName.Size = new System.Drawing.Size(152, 22);
            this.txt_HostName.TabIndex = 4;
            this.txt_HostName.Text = "http://";
            this.txt_HostName.GotFocus += new System.EventHandler(this.txt_HostName_GotFocus);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 22);
            this.label1.Text = "Blog Type";
            // 
            // cmb_BlogType
            // 
            this.cmb_BlogType.Location = new System.Drawing.Point(8, 23);
            this.cmb_BlogType.Name = "cmb_BlogType";
            this.cmb_BlogType.TabIndex = 1;
            this.cmb_BlogType.SelectedIndexChanged += new System.EventHandler(this.cmb_BlogType_SelectedIndexChanged);
            this.cmb_BlogType.GotFocus += new System.EventHandler(this.cmb_BlogType_GotFocus);
            // 
            // vsbForm
            // 
            this.vsbForm.LargeChange = 3;
            this.vsbForm.Location = new System.Drawing.Point(168, 0);
            this.vsbForm.Maximum = 3;
            this.vsbForm.Name = "vsbForm";
            this.vsbForm.Size = new System.Drawing.Size(6, 180);
            this.vsbForm.TabIndex = 0;
            this.vsbForm.ValueChanged += new System.EventHandler(this.vsbForm_ValueChanged);
            // 
            // AddBlogLink
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.pnlForm);
            this.Controls.Add(this.vsbForm);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "AddBlogLink";
            this.Text = "PicoBlogge-New Blog Account";
            this.pnlForm.ResumeLayout(false);
            this.ResumeLayout(false);
        }

	}
}
