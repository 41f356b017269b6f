/*
 * Lets a new user register for the blogging service from a Windows Mobile form, then signs them in
 * and stores the result in the shared model PicoSplash.picoModel. The constructor sizes every
 * control from the screen DPI, and a vertical scroll bar moves the whole input panel in fixed
 * steps. Focus handlers set the text input mode and nudge the scroll bar. Ok_Click checks the
 * fields and calls the SignUp web method, then hands the code to afterSignUp. afterSignUp signs in
 * again, saves user, provider and settings data, updates the dashboard, can create a default blog,
 * writes default settings, signals a local listener and offers profile editing. Ok_Click must set
 * picoModel.userName and userPassword before it calls afterSignUp, because the sign-in reads them
 * from there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Data;
using System.Net;

namespace PicoBlogger
{
	public class SignUp : PicoForm
	{
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem Ok;
        private Label label3;
        private Label label4;
		private Label label5;
		private Label label6;
        public TextBox txt_Email;
        public TextBox txt_Password;
        public TextBox txt_UserName;
        private VScrollBar vsbForm;
		private Panel pnlForm;
        public TextBox txt_MobileNumber;
        private Label confirmpass;
        private TextBox txt_confirm;
        /// <summary>
        /// Ok_Click fills these from the text boxes, and only once all four fields are non-empty
        /// and both password boxes match.
        /// </summary>
        public string userName, password, firstName, lastName, phoneNumber;
        private MenuItem Options;
        private MenuItem Cancel;
        private MenuItem switchMode;
        /// <summary>
        /// Scale factors equal to the screen DPI divided by 100. All layout values in the
        /// constructor are multiplied by them, so at 192 DPI a value of 8 becomes 15 pixels.
        /// </summary>
        private float xRes, yRes;
        public string email;
        /// <summary>
        /// Input mode passed to InputModeHandler.SetInputMode whenever most fields gain focus. The
        /// two menu handlers switch it between 1 and 3, and the Load handler sets 2 without
        /// changing this field.
        /// </summary>
        uint mode = 1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private CheckBox checkBox1;

	public SignUp()
		{
            // The designer sets sizes and texts first. updateUI then replaces the form, menu and
            // label texts with resource strings, but the checkbox caption is not among them and
            // keeps its designer text. The steps below then override every designer position and
            // size.
            InitializeComponent();
            updateUI();
            this.KeyPress += new KeyPressEventHandler(OnKeyPress);

			this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            // The form fills the working area below its own top edge, so the height shrinks by
            // Location.Y.
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;

            Graphics g = this.CreateGraphics();
            // For example, a 96 DPI screen gives xRes = 0.96, so a 20-unit height becomes
            // (int)19.2 = 19 pixels.
            xRes = g.DpiX / 100;
            yRes = g.DpiY / 100;
            g.Dispose();

            // Leaves 11 scaled units on the right for the 10-unit-wide scroll bar. The panel
            // height of 380 units holds all the rows.
            this.pnlForm.Size = new System.Drawing.Size(this.Width-(int)(11*xRes), (int)(380*yRes));
            this.pnlForm.Location = new System.Drawing.Point(0, 0);

            // Each field takes a row of a label plus a text box, with the label 21 units above its
            // box and rows about 55 units apart (5/26, 60/81, 115/136, 170/191, 225/246). The
            // checkbox sits at 290. Every control is as wide as the form less 20 units.
            label3.Location = new Point((int)(8 * xRes), (int)(5 * yRes));
            label3.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            txt_UserName.Location = new Point((int)(8 * xRes), (int)(26 * yRes));
            txt_UserName.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            txt_Password.Location = new Point((int)(8 * xRes), (int)(81 * yRes));
            txt_Password.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            label4.Location = new Point((int)(8 * xRes), (int)(60 * yRes));
            label4.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            
            txt_confirm.Location = new Point((int)(8 * xRes), (int)(136 * yRes));
            txt_confirm.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            confirmpass.Location = new Point((int)(8 * xRes), (int)(115 * yRes));
            confirmpass.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            txt_MobileNumber.Location = new Point((int)(8 * xRes), (int)(191 * yRes));
            txt_MobileNumber.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));
            label5.Location = new Point((int)(8 * xRes), (int)(170 * yRes));
            label5.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));
            
            label6.Location = new Point((int)(8 * xRes), (int)(225 * yRes));
            label6.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            txt_Email.Location = new Point((int)(8 * xRes), (int)(246 * yRes));
            txt_Email.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            checkBox1.Location = new Point((int)(8 * xRes), (int)(290 * yRes));
            checkBox1.Size = new Size(this.Width - (int)(20 * xRes), (int)(20 * yRes));

            vsbForm.Location = new System.Drawing.Point(this.Width - (int)(10 * xRes), 0);
            vsbForm.Size = new System.Drawing.Size((int)(10 * xRes), this.Height);

            // Setting ClientSize changes this.Height, so the row count below uses the height left
            // by this assignment.
            this.ClientSize = new System.Drawing.Size(this.Width, (int)(380 * yRes));

            // The layout counts as 7 logical rows of about 55 units. displayableItems is how many
            // of them fit in the form height. For example, a height of 260 at yRes 0.96 gives 260
            // / 52 = 5.
            int logicalFormHeight = 7;
            int displayableItems = this.Height / ((int)(55 * yRes));

            if (displayableItems < logicalFormHeight)
            {
                vsbForm.Visible = true;
                vsbForm.Location = new System.Drawing.Point(this.Width - (int)(10 * xRes), 0);
                vsbForm.Size = new System.Drawing.Size((int)(10 * xRes), this.Height);
                // Each scroll step moves the panel by one row, so Maximum is the number of hidden
                // rows less one. With 5 of 7 rows shown, Maximum = 7 - 5 - 1 = 1, and LargeChange
                // 1 lets the user reach that value.
                vsbForm.Maximum = logicalFormHeight - displayableItems - 1;
                vsbForm.LargeChange = 1;
                txt_UserName.Focus();
            }
            else
            {
                // When every row fits, the bar is hidden and Maximum is set to 0, so the panel
                // stays at Top = 0.
                vsbForm.Visible = false;
                vsbForm.Maximum = 0;
            }
		}

        void updateUI()
        {
            // The lock keeps these lookups from overlapping any other code that locks the same
            // resource manager object.
            lock (PicoSplash.picoModel.picoResourceManager)
            {
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("SignUpForm");
                Cancel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
                label3.Text = PicoSplash.picoModel.picoResourceManager.GetString("UserNameLabel");
                label4.Text = PicoSplash.picoModel.picoResourceManager.GetString("PasswordLabel");
                label5.Text = PicoSplash.picoModel.picoResourceManager.GetString("MobileLabel");
                label6.Text = PicoSplash.picoModel.picoResourceManager.GetString("EmailLabel");
                confirmpass.Text = PicoSplash.picoModel.picoResourceManager.GetString("ConfirmPassword");
                menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("T9ModeMenue");
                menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("TextModeMenue");
                Ok.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
                Options.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
                switchMode.Text = PicoSplash.picoModel.picoResourceManager.GetString("InputModeMenue");
            }
        }

        /// <summary>
        /// Checks run in order: empty fields first, then the password match. Each failure shows a
        /// message box and makes no web call.
        /// </summary>
        private void Ok_Click(object sender, System.EventArgs e)
        {
            if (ValidateInput())
            {
                // string.Equals compares ordinally and with case, so "Abc" and "abc" do not match.
                if (txt_Password.Text.Equals(txt_confirm.Text))
                {
                    userName = txt_UserName.Text;
                    password = txt_Password.Text;
                    phoneNumber = txt_MobileNumber.Text;
                    email = txt_Email.Text;

                    // The wait cursor and disabled form cover the blocking web call. afterSignUp
                    // restores both on every path.
                    Cursor.Current = Cursors.WaitCursor;
                    this.Enabled = false;



                    picobloggerWebService.PicoWebservice30 picoWebService = new global::PicoBlogger.picobloggerWebService.PicoWebservice30();
                    picobloggerWebService.BlogServiceProvider[] sp;
                    int res = 0;
                    try
                    {
                    // The token and the provider list come back through out parameters, and the
                    // token is written straight into the shared model. A call that throws is
                    // reported as the server's failure code -9, so nothing is saved.
                    res = picoWebService.SignUp(PicoSplash.picoModel.userServiceProviderID, txt_UserName.Text, txt_Password.Text, txt_Email.Text, txt_MobileNumber.Text, PicoSplash.picoModel.appInfo, out PicoSplash.picoModel.userToken, out sp);
                    }
                    catch (Exception) { res = -9; }
                    // Only a zero code stores the credentials in the model. afterSignUp's sign-in
                    // reads them from there, so these two assignments must come before that call.
                    if (res == 0)
                    {
                        PicoSplash.picoModel.picoDb.SaveBlogServiceProviders();
                        PicoSplash.picoModel.userName = txt_UserName.Text;
                        PicoSplash.picoModel.userPassword = txt_Password.Text;
                    }
                    afterSignUp(res);
                }
                else
                {
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PassError"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),

                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EditUserMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

            }

        }

        private void txt_UserName_GotFocus(object sender, System.EventArgs e)
        {
            // Scrolls to the top, since the user name is in the first row.
            InputModeHandler.SetInputMode(mode);
            vsbForm.Value = 0;
        }

        private void txt_Password_GotFocus(object sender, System.EventArgs e)
        {
            InputModeHandler.SetInputMode(mode);
            // Checks whether the box's bottom edge lies below or above a limit scaled by yRes, and
            // steps the scroll bar one row toward it.
            if (((TextBox)sender).Bottom > ((int)(yRes * this.Height - this.pnlForm.Top)))
                this.vsbForm.Value += 1;
            if (((TextBox)sender).Bottom < -((int)(yRes * this.pnlForm.Top)))
                this.vsbForm.Value -= 1;

        }

        private void textBox1_GotFocus(object sender, System.EventArgs e)
        {
            InputModeHandler.SetInputMode(mode);
            // In panel coordinates, the visible area runs from -pnlForm.Top to Height -
            // pnlForm.Top. A box whose bottom lies outside it moves the view by one row.
            if (((TextBox)sender).Bottom > ((this.Height - this.pnlForm.Top)))
                this.vsbForm.Value += 1;
            if (((TextBox)sender).Bottom < (-(this.pnlForm.Top)))
                this.vsbForm.Value -= 1;

        }

        private void txt_MobilNumber_GotFocus(object sender, System.EventArgs e)
        {
            // The menu for changing input mode is disabled while the mobile number box has focus,
            // and this handler leaves the input mode unchanged. txt_MobileNumber_LostFocus enables
            // the menu again.
            switchMode.Enabled = false;
            if (((TextBox)sender).Bottom > ((this.Height - this.pnlForm.Top)))
                this.vsbForm.Value += 1;
            if (((TextBox)sender).Bottom < (-(this.pnlForm.Top)))
                this.vsbForm.Value -= 1;
        }

        private void txt_Email_GotFocus(object sender, System.EventArgs e)
        {
            // This handler scrolls like the others but leaves the input mode and the menu
            // unchanged.
            if (((TextBox)sender).Bottom > ((this.Height - this.pnlForm.Top)))
                this.vsbForm.Value += 1;
            if (((TextBox)sender).Bottom < (-(this.pnlForm.Top)))
                this.vsbForm.Value -= 1;
        }

        private void checkBox1_GotFocus(object sender, System.EventArgs e)
        {
            InputModeHandler.SetInputMode(mode);
            // The checkbox is the last row, so the view jumps to the bottom.
            vsbForm.Value = vsbForm.Maximum;
        }

        private void vsbForm_ValueChanged(object sender, System.EventArgs e)
        {
            // One step moves the panel by two label heights plus 15 units. At yRes 1.92 that is 2
            // × 38 + 28 = 104 pixels, so Value 1 gives Top = -104.
            pnlForm.Top = -vsbForm.Value * (2 * label3.Height + (int)(15 * yRes));
        }

        /// <summary>
        /// Only rejects empty text, so a field of spaces passes. The confirmation box is checked
        /// separately in Ok_Click.
        /// </summary>
        private bool ValidateInput()
        {
            if (txt_UserName.Text == string.Empty)
            {
                return false;
            }

            if (txt_Password.Text == String.Empty)
            {
                return false;
            }

            if (txt_MobileNumber.Text == String.Empty)
            {
                return false;
            }

            if (txt_Email.Text == String.Empty)
            {
                return false;
            }
            
            return true;
        }

        private void SignUp_Load(object sender, System.EventArgs e)
        {
            // Sets mode 2 when the form loads, while the mode field stays 1 until a menu item
            // changes it.
            InputModeHandler.SetInputMode(2); //For Default Mode.
            txt_UserName.Focus();
        }

        private void OnKeyPress(object sender, KeyPressEventArgs ke)
        {
            if ((int)ke.KeyChar == 27) // ESC key.
            {
                // Escape hides the form rather than closing it, so the instance and its field
                // values remain and can be shown again.
                ke.Handled = true;
                this.Hide();
                return;
            }
        }

        private void txt_MobileNumber_LostFocus(object sender, System.EventArgs e)
        {
            switchMode.Enabled = true;
        }

        private void Cancel_Click_1(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from showing the dashboard is ignored, so the form always closes.
                PicoSplash.picoModel.dashBoard.Show();
            }
            catch (Exception) { }
            Close();
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // Only one of the two menu items is enabled at a time: the one for the mode not in
            // use.
            InputModeHandler.SetInputMode(1);
            mode = 1;
            menuItem2.Enabled = true;
            menuItem1.Enabled = false;
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            InputModeHandler.SetInputMode(3);
            mode = 3;
            menuItem2.Enabled = false;
            menuItem1.Enabled = true;
        }

        /// <summary>
        /// Builds a new server profile object from the form's fields and fills every other text
        /// field with an empty string. This overwrites any earlier userProfile and also sets the
        /// model's user name and password.
        /// </summary>
        public void fillData(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.userProfile = new global::PicoBlogger.picobloggerWebService.User();
            PicoSplash.picoModel.userProfile.MobileNumber = txt_MobileNumber.Text;
            PicoSplash.picoModel.userProfile.Email = txt_Email.Text;
            PicoSplash.picoModel.userName = txt_UserName.Text;
            PicoSplash.picoModel.userPassword = txt_Password.Text;
            
            PicoSplash.picoModel.userProfile.AboutMe = "";
            PicoSplash.picoModel.userProfile.Birthday = "" ;
            PicoSplash.picoModel.userProfile.City = "";
            PicoSplash.picoModel.userProfile.Country = "";
            PicoSplash.picoModel.userProfile.Gender = 0;
            PicoSplash.picoModel.userProfile.Homepage = "";
            PicoSplash.picoModel.userProfile.Interests = "";
            PicoSplash.picoModel.userProfile.Occupation = "";
            PicoSplash.picoModel.userProfile.Organization = "";
            PicoSplash.picoModel.userProfile.ProfilePhotoExists = false;
            PicoSplash.picoModel.userProfile.State = "";
            PicoSplash.picoModel.userProfile.TimeZone = 123;
            PicoSplash.picoModel.userProfile.ZipCode = "";
            
        }
       
        public void afterSignUp(int error)
        {
            // Both paths restore the cursor and the enabled state first, so error messages appear
            // over a usable form.
            Cursor.Current = Cursors.Default;
            this.Enabled = true;
            if (error != 0)
            {
                this.Enabled = true;
                Cursor.Current = Cursors.Default;
                // Code -2 shows the message for key "Error0". Any other nonzero code shows "Error"
                // plus the code, so -9 looks up "Error-9".
                if (error == -2)
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error0"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                else
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + error), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            else
            {
                #region Verify Token & Blog Accounts
                picobloggerWebService.BlogServiceProvider[] sp;
                picobloggerWebService.PicoWebservice30 picoWebService = new global::PicoBlogger.picobloggerWebService.PicoWebservice30();
                // Signs in again with the stored credentials to get a fresh token, the blog
                // accounts and the server profile. This replaces any profile set by fillData. A
                // call that throws counts as -9, as the sign-up's own call does.
                try
                {
                error = picoWebService.SignIn(PicoSplash.picoModel.userServiceProviderID,   PicoSplash.picoModel.userName, PicoSplash.picoModel.userPassword, PicoSplash.picoModel.appInfo, out PicoSplash.picoModel.userToken, 
                    out PicoSplash.picoModel.blogAcc, out sp,out PicoSplash.picoModel.userProfile);
                }
                catch (Exception) { error = -9; }
                if (error == 0)
                {
                    // Null text fields in the returned profile become empty strings, and a Gender
                    // of 0 becomes GenderType.NA. Code that reads userProfile later can rely on
                    // these values.
                    if (PicoSplash.picoModel.userProfile.FirstName == null)
                        PicoSplash.picoModel.userProfile.FirstName = "";
                    if (PicoSplash.picoModel.userProfile.AboutMe == null)
                        PicoSplash.picoModel.userProfile.AboutMe = "";
                    if (PicoSplash.picoModel.userProfile.City == null)
                        PicoSplash.picoModel.userProfile.City = "";
                    if (PicoSplash.picoModel.userProfile.Country == null)
                        PicoSplash.picoModel.userProfile.Country = "";
                    if (PicoSplash.picoModel.userProfile.Gender == 0)
                        PicoSplash.picoModel.userProfile.Gender = (int)PicoBlogger.picobloggerWebService.GenderType.NA;
                    if (PicoSplash.picoModel.userProfile.Homepage == null)
                        PicoSplash.picoModel.userProfile.Homepage = "";
                    if (PicoSplash.picoModel.userProfile.Interests == null)
                        PicoSplash.picoModel.userProfile.Interests = "";
                    if (PicoSplash.picoModel.userProfile.LastName == null)
                        PicoSplash.picoModel.userProfile.LastName = "";
                    if (PicoSplash.picoModel.userProfile.Occupation == null)
                        PicoSplash.picoModel.userProfile.Occupation = "";
                    if (PicoSplash.picoModel.userProfile.Organization == null)
                        PicoSplash.picoModel.userProfile.Organization = "";
                    if (PicoSplash.picoModel.userProfile.State == null)
                        PicoSplash.picoModel.userProfile.State = "";
                    if (PicoSplash.picoModel.userProfile.ZipCode == null)
                        PicoSplash.picoModel.userProfile.ZipCode = "";
                    
                }
                #endregion
                // A nonzero code from the sign-in is reported as a failed sign-up: nothing is saved
                // and the dashboard stays signed out.
                if (error != 0)
                {
                    // In this recursive call the code is nonzero, so only its error branch runs
                    // and shows the message.
                    afterSignUp(error);
                    return;
                }
                // Reached only after the sign-up and the sign-in both returned 0.
                PicoSplash.picoModel.picoDb.SaveUserInfo();
                PicoSplash.picoModel.picoDb.SaveBlogServiceProviders();
                #region Update Dashboard Menus
                // Unlike the other menu texts, this caption is a literal and is not looked up in
                // the resources.
                PicoSplash.picoModel.dashBoard.signoutMenu.Text = "Sign Out";
                PicoSplash.picoModel.dashBoard.menuItem23.Enabled = true;
                PicoSplash.picoModel.dashBoard.menuItem12.Enabled = true;
                PicoSplash.picoModel.dashBoard.menuItem22.Enabled = true;
                PicoSplash.picoModel.dashBoard.menuItem13.Enabled = true;
                PicoSplash.picoModel.dashBoard.menuItem14.Enabled = true;
                PicoSplash.picoModel.dashBoard.userExist = true;
                PicoSplash.picoModel.dashBoard.changeTitleofForm();

                #endregion
                #region Set settings
                // Settings are saved here and again after the defaults below are set, so the
                // second save holds the final values.
                PicoSplash.picoModel.picoDb.saveSettings();
                #endregion


                #region Create picoText account
                // The wait cursor is shown and the form disabled only while the blocking
                // CreateBlog call runs. Both are restored before the result is checked. A call that
                // throws counts as the server's failure code -9, and no blog is added.
                if (checkBox1.Checked)
                {
                    picobloggerWebService.PicoWebservice30 picoBlogWebService = new global::PicoBlogger.picobloggerWebService.PicoWebservice30();
                    int result = 0;
                    picobloggerWebService.Blog blog;
                    Cursor.Current = Cursors.WaitCursor;
                    this.Enabled = false;
                    try
                    {
                    // The new blog is named after the user name typed in the form.
                    result = picoBlogWebService.CreateBlog(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, txt_UserName.Text, "", "", out blog);
                    }
                    catch (Exception) { result = -9; blog = null; }
                    Cursor.Current = Cursors.Default;
                    this.Enabled = true;
                    if (result == 0)
                    {
                        BlogInfo blogInfo = new BlogInfo();
                        blogInfo.BlogID = blog.Id;
                        blogInfo.BlogName = blog.Name;
                        // Accounts created here get provider ID 100 and an empty host name, while
                        // AddFirstBlogAccount uses 200 and also stores a password.
                        blogInfo.BlogServiceProviderID = 100;
                        blogInfo.HostName = "";
                        // The account is added in memory and then the whole list is saved.
                        PicoSplash.picoModel.BlogAccountsArray.Add(blogInfo);
                        PicoSplash.picoModel.picoDb.SaveBlogAccounts();
                    }
                    else
                    {
                        MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + result), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
                                       MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                    }
                    
                    
                }
                #endregion
                PicoSplash.picoModel.dashBoard.userExist = true;
                PicoSplash.picoModel.dashBoard.changeTitleofForm();
                #region set Temp Settings

                // Default settings for a new user. UpdateTimer is 24 × 60 × 60000 = 86,400,000 ms,
                // one day. loadingString is the four-letter text "null", not a null reference.
                PicoSplash.picoModel.show = true;
                PicoSplash.picoModel.DefaultBlogAccountIndex = -1;
                PicoSplash.picoModel.loadingString = "null";
                PicoSplash.picoModel.subscriptionTimer = 60000;
                PicoSplash.picoModel.downloadsPath = "\\MyPicoDownloads\\";
                PicoSplash.picoModel.DownloadNotification = true;
                PicoSplash.picoModel.UpdateTimer = 24 * 60 * 60000.0;
                PicoSplash.picoModel.RetrieveHomePageTimer = 900000;
                PicoSplash.picoModel.homeboard = "Dashboard";
                // The next update check is one day from now, kept as a short date string in the
                // current culture's format.
                PicoSplash.picoModel.timeToCheckUpdate = (DateTime.Now.AddMilliseconds(PicoSplash.picoModel.UpdateTimer)).ToShortDateString();
                PicoSplash.picoModel.picoDb.saveSettings();
                #endregion

                #region Send Trigger to Update
                // Connects to a local listener on the loopback port and sends the single byte 'T'.
                // ReadByte then blocks until the listener answers or closes, so the form waits on
                // the updater here. A refused connection is ignored.
                try
                {
                int portNo = 15040;
                System.Net.IPAddress localAdd =    System.Net.IPAddress.Parse("127.0.0.1");
                System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient(localAdd.ToString(),portNo);
                System.Net.Sockets.NetworkStream nwStream = client.GetStream();
                byte bSend = Convert.ToByte('T');
                nwStream.WriteByte(bSend);
                nwStream.ReadByte();
                
                client.Close();
                client = null;
                // Any error from connecting, writing or reading is swallowed, so sign-up carries
                // on whether or not the listener exists.
                nwStream.Close();
                nwStream = null;
                }
                catch (Exception) { }

                #endregion

                #region edit user profile
                // Yes reloads the saved user info and starts the full profile editor. No shows the
                // dashboard. Both paths close this form afterwards.
                DialogResult result1 = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EdituserProfileMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),

                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result1.Equals(DialogResult.Yes))
                {
                    PicoSplash.picoModel.picoDb.ReadUserInfo();
                    PicoSplash.picoModel.InitiateFullUserProfile();                
                }
                else 
                {
                    PicoSplash.picoModel.dashBoard.signoutMenu.Text = "Sign Out";
                    PicoSplash.picoModel.dashBoard.Show();
                }
                #endregion
                // Reached only on success. Error paths return earlier or skip this block and leave
                // the form open for another try.
                Close();
                
            }
        }

        /// <summary>
        /// Wraps a service blog object in a BlogInfo with the given password and provider ID 200.
        /// It adds the account to the model's list and saves all accounts at once.
        /// </summary>
        public void AddFirstBlogAccount(picobloggerWebService.Blog b, string password)
        {
            BlogInfo blogInfo = new BlogInfo();
            blogInfo.BlogID = b.Id;
            blogInfo.BlogName = b.Name;
            blogInfo.Password = password;
            blogInfo.BlogServiceProviderID = 200;

            PicoSplash.picoModel.BlogAccountsArray.Add(blogInfo);
            PicoSplash.picoModel.picoDb.SaveBlogAccounts();
            
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a true disposing call releases the designer container. Base disposal runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Ok = new System.Windows.Forms.MenuItem();
            this.Options = new System.Windows.Forms.MenuItem();
            this.Cancel = new System.Windows.Forms.MenuItem();
            this.switchMode = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.pnlForm = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.confirmpass = new System.Windows.Forms.Label();
            this.txt_confirm = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txt_MobileNumber = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_Email = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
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
            this.Options.MenuItems.Add(this.switchMode);
            this.Options.Text = "Options";
            // 
            // Cancel
            // 
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click_1);
            // 
            // switchMode
            // 
            this.switchMode.MenuItems.Add(this.menuItem1);
            this.switchMode.MenuItems.Add(this.menuItem2);
            this.switchMode.Text = "Input Mode";
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = false;
            this.menuItem1.Text = "T9 Mode";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Text Mode";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // pnlForm
            // 
            this.pnlForm.Controls.Add(this.checkBox1);
            this.pnlForm.Controls.Add(this.txt_UserName);
            this.pnlForm.Controls.Add(this.label3);
            this.pnlForm.Controls.Add(this.txt_Password);
            this.pnlForm.Controls.Add(this.confirmpass);
            this.pnlForm.Controls.Add(this.txt_confirm);
            this.pnlForm.Controls.Add(this.label4);
            this.pnlForm.Controls.Add(this.txt_MobileNumber);
            this.pnlForm.Controls.Add(this.label5);
            this.pnlForm.Controls.Add(this.txt_Email);
            this.pnlForm.Controls.Add(this.label6);
            this.pnlForm.Location = new System.Drawing.Point(0, -123);
            this.pnlForm.Name = "pnlForm";
            this.pnlForm.Size = new System.Drawing.Size(227, 382);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(8, 343);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(219, 20);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "Creat Default Blog Account";
            this.checkBox1.GotFocus += new System.EventHandler(this.checkBox1_GotFocus);
            // 
            // txt_UserName
            // 
            this.txt_UserName.Location = new System.Drawing.Point(3, 32);
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new System.Drawing.Size(152, 22);
            this.txt_UserName.TabIndex = 1;
            this.txt_UserName.GotFocus += new System.EventHandler(this.txt_UserName_GotFocus);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 22);
            this.label3.Text = "User Name";
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(3, 93);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(152, 22);
            this.txt_Password.TabIndex = 2;
            this.txt_Password.GotFocus += new System.EventHandler(this.txt_Password_GotFocus);
            // 
            // confirmpass
            // 
            this.confirmpass.Location = new System.Drawing.Point(3, 132);
            this.confirmpass.Name = "confirmpass";
            this.confirmpass.Size = new System.Drawing.Size(152, 22);
            this.confirmpass.Text = "Confirm Password";
            // 
            // txt_confirm
            // 
            this.txt_confirm.Location = new System.Drawing.Point(3, 154);
            this.txt_confirm.Name = "txt_confirm";
            this.txt_confirm.PasswordChar = '*';
            this.txt_confirm.Size = new System.Drawing.Size(152, 22);
            this.txt_confirm.TabIndex = 3;
            this.txt_confirm.GotFocus += new System.EventHandler(this.textBox1_GotFocus);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 22);
            this.label4.Text = "Password";
            // 
            // txt_MobileNumber
            // 
            this.txt_MobileNumber.Location = new System.Drawing.Point(3, 215);
            this.txt_MobileNumber.Name = "txt_MobileNumber";
            this.txt_MobileNumber.Size = new System.Drawing.Size(152, 22);
            this.txt_MobileNumber.TabIndex = 4;
            this.txt_MobileNumber.LostFocus += new System.EventHandler(this.txt_MobileNumber_LostFocus);
            this.txt_MobileNumber.GotFocus += new System.EventHandler(this.txt_MobilNumber_GotFocus);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 193);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(152, 22);
            this.label5.Text = "Mobil Number";
            // 
            // txt_Email
            // 
            this.txt_Email.Location = new System.Drawing.Point(3, 276);
            this.txt_Email.Name = "txt_Email";
            this.txt_Email.Size = new System.Drawing.Size(152, 22);
            this.txt_Email.TabIndex = 5;
            this.txt_Email.GotFocus += new System.EventHandler(this.txt_Email_GotFocus);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 254);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(152, 22);
            this.label6.Text = "Email";
            // 
            // vsbForm
            // 
            this.vsbForm.LargeChange = 3;
            this.vsbForm.Location = new System.Drawing.Point(230, 1);
            this.vsbForm.Maximum = 4;
            this.vsbForm.Name = "vsbForm";
            this.vsbForm.Size = new System.Drawing.Size(10, 271);
            this.vsbForm.TabIndex = 0;
            this.vsbForm.ValueChanged += new System.EventHandler(this.vsbForm_ValueChanged);
            // 
            // SignUp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.pnlForm);
            this.Controls.Add(this.vsbForm);
            this.Menu = this.mainMenu1;
            this.Name = "SignUp";
            this.Text = "PicoBlogger-SignUp";
            this.Load += new System.EventHandler(this.SignUp_Load);
            this.pnlForm.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

	}
}
