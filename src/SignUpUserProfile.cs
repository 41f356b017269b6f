/*
 * Edits the current user's profile across four pages (personal details, location, interests, user
 * picture) and a separate password page. All pages sit at the form's origin, and only one is
 * visible at a time. The constructor fills the fields from PicoSplash.picoModel.userProfile, loads
 * the stored or default picture, and lays everything out from the screen's DPI, giving each tall
 * page its own vertical scroll bar. The Next/Previous menu items and custom-drawn panels that
 * react to Return and the arrow keys move between pages. Save takes one of two paths chosen by
 * passwordViewed: it either changes the password through the web service, or it sends changed
 * profile fields and any picture picked through RefreshUserImage, stores them locally and returns
 * to the dashboard.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using System.Drawing.Imaging;
using System.Text;

namespace PicoBlogger
{
    /// <summary>
    /// Form derived from PicoForm. It reads and writes the shared profile in PicoSplash.picoModel
    /// and talks to the PicoWebservice30 proxy. Its page state lives entirely in panel visibility,
    /// so each navigation handler sets every panel's Visible flag explicitly rather than toggling
    /// one.
    /// </summary>
    public class SignUpUserProfile : PicoForm
    {
        #region Private/Public Members

        /// <summary>
        /// Starts true and is only ever set to false, by a failed profile upload or a failed
        /// picture upload during Save. When it is false, the final "profile updated" message is
        /// skipped, but the form still closes.
        /// </summary>
        private bool NoErrorFound = true;
        /// <summary>
        /// Path of the picture file last picked through RefreshUserImage. Save reopens this file
        /// and uploads its bytes, so the file has to still exist at that path when Save runs.
        /// </summary>
        private string UserImageUrl = "";
        /// <summary>
        /// Set by RefreshUserImage. It tells Save to upload the picture at UserImageUrl and, on
        /// success, to store the displayed thumbnail under the user's name.
        /// </summary>
        private bool UserImageUpdated;
        /// <summary>
        /// True while the password page is showing. It switches Save (menuItem1) and Cancel
        /// (menuItem5) into their password behaviour. It is set only by menuItem3_Click and cleared
        /// by those two handlers.
        /// </summary>
        private bool passwordViewed;

        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        /// <summary>
        /// Five full-form panels act as pages: InformationPanel, LocationPanel, interestsPanel,
        /// UserImagePanel and PasswordPanel. All five are placed at (0,0), so switching pages means
        /// changing their Visible flags.
        /// </summary>
        private Panel InformationPanel;
        private TextBox LastNameTextBox;
        private Label LastNameLabel;
        private TextBox FirstNameTextBox;
        private Label FirstNameLabel;
        private TextBox UserNameTextBox;
        private Label UserNameLabel;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label MobileNumberLabel;
        private TextBox EmailTextBox;
        private Label EmailLabel;
        private TextBox MobileNumberTextBox;
        private Panel LocationPanel;
        private Label TimeZoneLabel;
        private TextBox TimeZoneTextBox;
        private TextBox StateTextBox;
        private Label StateLabel;
        private TextBox CountryTextBox;
        private Label CountryLabel;
        private TextBox CityTextBox;
        private Label CityLabel;
        private TextBox ZipCodeTextBox;
        private Label ZipCodeLabel;
        private Panel interestsPanel;
        private TextBox AboutMeTextBox;
        private Label AboutMeLabel;
        private DateTimePicker BirthdayPicker;
        private Label BirthdayLabel;
        private Label OccupationLabel;
        private TextBox OccupationTextBox;
        private TextBox interestsTextBox;
        private Label InterestsLabel;
        private TextBox HomePageTextBox;
        private Label HomePageLabel;
        private Label GenderLabel;
        private TextBox OrganizationTextBox;
        private Label OrganizationLabel;
        private ComboBox GenderComboBox;
        private PictureBox UserImageBox;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem3;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private Panel UserImagePanel;
        /// <summary>
        /// vScrollBar1 scrolls InformationPanel, vScrollBar2 scrolls LocationPanel and vScrollBar3
        /// scrolls interestsPanel. The bar for the visible page is brought to the front and the
        /// others are sent behind, which is why every page switch also reorders all three.
        /// </summary>
        private VScrollBar vScrollBar1;
        private VScrollBar vScrollBar2;
        private VScrollBar vScrollBar3;
        private Label OldPasswordLabel;
        private TextBox OldPasswordTextBox;
        private Label NewPasswordLabel;
        private Label ConfirmPasswordLabel;
        private TextBox ConfirmPasswordTextBox;
        private TextBox NewPasswordTextBox;
        /// <summary>
        /// Holds the old, new and confirm password boxes. It is shown only by menuItem3_Click, and
        /// while it is visible the Save and Cancel menu items act on the password instead of the
        /// profile.
        /// </summary>
        private Panel PasswordPanel;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer component container only when called with disposing true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Most positions and sizes set here are overwritten by the DPI-based
        /// layout in the constructor, and the label and menu texts are replaced by UpdateUI. Only
        /// InformationPanel, LocationPanel and interestsPanel are left for the constructor to add
        /// to the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.menuItem6 = new MenuItem();
            this.menuItem7 = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.menuItem4 = new MenuItem();
            this.menuItem5 = new MenuItem();
            this.InformationPanel = new Panel();
            this.MobileNumberTextBox = new TextBox();
            this.MobileNumberLabel = new Label();
            this.EmailTextBox = new TextBox();
            this.EmailLabel = new Label();
            this.LastNameTextBox = new TextBox();
            this.LastNameLabel = new Label();
            this.FirstNameTextBox = new TextBox();
            this.FirstNameLabel = new Label();
            this.UserNameTextBox = new TextBox();
            this.UserNameLabel = new Label();
            this.LocationPanel = new Panel();
            this.ZipCodeTextBox = new TextBox();
            this.ZipCodeLabel = new Label();
            this.TimeZoneLabel = new Label();
            this.TimeZoneTextBox = new TextBox();
            this.StateTextBox = new TextBox();
            this.StateLabel = new Label();
            this.CountryTextBox = new TextBox();
            this.CountryLabel = new Label();
            this.CityTextBox = new TextBox();
            this.CityLabel = new Label();
            this.interestsPanel = new Panel();
            this.GenderComboBox = new ComboBox();
            this.OrganizationTextBox = new TextBox();
            this.OrganizationLabel = new Label();
            this.OccupationLabel = new Label();
            this.OccupationTextBox = new TextBox();
            this.interestsTextBox = new TextBox();
            this.InterestsLabel = new Label();
            this.HomePageTextBox = new TextBox();
            this.HomePageLabel = new Label();
            this.GenderLabel = new Label();
            this.BirthdayPicker = new DateTimePicker();
            this.BirthdayLabel = new Label();
            this.AboutMeTextBox = new TextBox();
            this.AboutMeLabel = new Label();
            this.UserImageBox = new PictureBox();
            this.UserImagePanel = new Panel();
            this.vScrollBar1 = new VScrollBar();
            this.vScrollBar2 = new VScrollBar();
            this.vScrollBar3 = new VScrollBar();
            this.OldPasswordLabel = new Label();
            this.OldPasswordTextBox = new TextBox();
            this.NewPasswordLabel = new Label();
            this.ConfirmPasswordLabel = new Label();
            this.ConfirmPasswordTextBox = new TextBox();
            this.NewPasswordTextBox = new TextBox();
            this.PasswordPanel = new Panel();
            this.InformationPanel.SuspendLayout();
            this.LocationPanel.SuspendLayout();
            this.interestsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Save";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem6);
            this.menuItem2.MenuItems.Add(this.menuItem7);
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.Text = "Options";
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Next";
            this.menuItem6.Click += new EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Previous";
            this.menuItem7.Click += new EventHandler(this.menuItem7_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Change User Password";
            this.menuItem3.Click += new EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Change User Image";
            this.menuItem4.Click += new EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Cancel";
            this.menuItem5.Click += new EventHandler(this.menuItem5_Click);
            // 
            // InformationPanel
            // 
            this.InformationPanel.Controls.Add(this.MobileNumberTextBox);
            this.InformationPanel.Controls.Add(this.MobileNumberLabel);
            this.InformationPanel.Controls.Add(this.EmailTextBox);
            this.InformationPanel.Controls.Add(this.EmailLabel);
            this.InformationPanel.Controls.Add(this.LastNameTextBox);
            this.InformationPanel.Controls.Add(this.LastNameLabel);
            this.InformationPanel.Controls.Add(this.FirstNameTextBox);
            this.InformationPanel.Controls.Add(this.FirstNameLabel);
            this.InformationPanel.Controls.Add(this.UserNameTextBox);
            this.InformationPanel.Controls.Add(this.UserNameLabel);
            this.InformationPanel.Location = new Point(0, 0);
            this.InformationPanel.Name = "InformationPanel";
            this.InformationPanel.Size = new Size(222, 330);
            // 
            // MobileNumberTextBox
            // 
            this.MobileNumberTextBox.Location = new Point(5, 300);
            this.MobileNumberTextBox.Name = "MobileNumberTextBox";
            this.MobileNumberTextBox.Size = new Size(200, 22);
            this.MobileNumberTextBox.TabIndex = 7;
            this.MobileNumberTextBox.GotFocus += new EventHandler(this.MobileNumberTextBox_GotFocus);
            // 
            // MobileNumberLabel
            // 
            this.MobileNumberLabel.Location = new Point(5, 275);
            this.MobileNumberLabel.Name = "MobileNumberLabel";
            this.MobileNumberLabel.Size = new Size(200, 20);
            this.MobileNumberLabel.Text = "Mobile Number: ";
            // 
            // EmailTextBox
            // 
            this.EmailTextBox.Location = new Point(5, 245);
            this.EmailTextBox.Name = "EmailTextBox";
            this.EmailTextBox.Size = new Size(200, 22);
            this.EmailTextBox.TabIndex = 6;
            this.EmailTextBox.GotFocus += new EventHandler(this.EmailTextBox_GotFocus);
            // 
            // EmailLabel
            // 
            this.EmailLabel.Location = new Point(7, 143);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Size = new Size(200, 20);
            this.EmailLabel.Text = "Email: ";
            // 
            // LastNameTextBox
            // 
            this.LastNameTextBox.Location = new Point(3, 119);
            this.LastNameTextBox.Name = "LastNameTextBox";
            this.LastNameTextBox.Size = new Size(200, 22);
            this.LastNameTextBox.TabIndex = 5;
            this.LastNameTextBox.GotFocus += new EventHandler(this.LastNameTextBox_GotFocus);
            // 
            // LastNameLabel
            // 
            this.LastNameLabel.Location = new Point(3, 96);
            this.LastNameLabel.Name = "LastNameLabel";
            this.LastNameLabel.Size = new Size(200, 20);
            this.LastNameLabel.Text = "Last Name: ";
            // 
            // FirstNameTextBox
            // 
            this.FirstNameTextBox.Location = new Point(7, 72);
            this.FirstNameTextBox.Name = "FirstNameTextBox";
            this.FirstNameTextBox.Size = new Size(200, 22);
            this.FirstNameTextBox.TabIndex = 4;
            this.FirstNameTextBox.GotFocus += new EventHandler(this.FirstNameTextBox_GotFocus);
            // 
            // FirstNameLabel
            // 
            this.FirstNameLabel.Location = new Point(5, 49);
            this.FirstNameLabel.Name = "FirstNameLabel";
            this.FirstNameLabel.Size = new Size(200, 20);
            this.FirstNameLabel.Text = "First Name: ";
            // 
            // UserNameTextBox
            // 
            this.UserNameTextBox.Location = new Point(5, 25);
            this.UserNameTextBox.Name = "UserNameTextBox";
            this.UserNameTextBox.Size = new Size(200, 22);
            this.UserNameTextBox.TabIndex = 1;
            this.UserNameTextBox.GotFocus += new EventHandler(this.UserNameTextBox_GotFocus);
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.Location = new Point(5, 5);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new Size(200, 20);
            this.UserNameLabel.Text = "UserName: ";
            // 
            // LocationPanel
            // 
            this.LocationPanel.Controls.Add(this.ZipCodeTextBox);
            this.LocationPanel.Controls.Add(this.ZipCodeLabel);
            this.LocationPanel.Controls.Add(this.TimeZoneLabel);
            this.LocationPanel.Controls.Add(this.TimeZoneTextBox);
            this.LocationPanel.Controls.Add(this.StateTextBox);
            this.LocationPanel.Controls.Add(this.StateLabel);
            this.LocationPanel.Controls.Add(this.CountryTextBox);
            this.LocationPanel.Controls.Add(this.CountryLabel);
            this.LocationPanel.Controls.Add(this.CityTextBox);
            this.LocationPanel.Controls.Add(this.CityLabel);
            this.LocationPanel.Location = new Point(0, 0);
            this.LocationPanel.Name = "LocationPanel";
            this.LocationPanel.Size = new Size(222, 242);
            // 
            // ZipCodeTextBox
            // 
            this.ZipCodeTextBox.Location = new Point(115, 136);
            this.ZipCodeTextBox.Name = "ZipCodeTextBox";
            this.ZipCodeTextBox.Size = new Size(100, 22);
            this.ZipCodeTextBox.TabIndex = 13;
            this.ZipCodeTextBox.GotFocus += new EventHandler(this.ZipCodeTextBox_GotFocus);
            // 
            // ZipCodeLabel
            // 
            this.ZipCodeLabel.Location = new Point(8, 136);
            this.ZipCodeLabel.Name = "ZipCodeLabel";
            this.ZipCodeLabel.Size = new Size(100, 20);
            this.ZipCodeLabel.Text = "Zip Code:";
            // 
            // TimeZoneLabel
            // 
            this.TimeZoneLabel.Location = new Point(8, 99);
            this.TimeZoneLabel.Name = "TimeZoneLabel";
            this.TimeZoneLabel.Size = new Size(100, 20);
            this.TimeZoneLabel.Text = "Time Zone: ";
            // 
            // TimeZoneTextBox
            // 
            this.TimeZoneTextBox.Location = new Point(114, 99);
            this.TimeZoneTextBox.Name = "TimeZoneTextBox";
            this.TimeZoneTextBox.Size = new Size(100, 22);
            this.TimeZoneTextBox.TabIndex = 12;
            this.TimeZoneTextBox.GotFocus += new EventHandler(this.TimeZoneTextBox_GotFocus);
            // 
            // StateTextBox
            // 
            this.StateTextBox.Location = new Point(114, 72);
            this.StateTextBox.Name = "StateTextBox";
            this.StateTextBox.Size = new Size(100, 22);
            this.StateTextBox.TabIndex = 11;
            this.StateTextBox.GotFocus += new EventHandler(this.StateTextBox_GotFocus);
            // 
            // StateLabel
            // 
            this.StateLabel.Location = new Point(8, 72);
            this.StateLabel.Name = "StateLabel";
            this.StateLabel.Size = new Size(100, 20);
            this.StateLabel.Text = "State: ";
            // 
            // CountryTextBox
            // 
            this.CountryTextBox.Location = new Point(114, 35);
            this.CountryTextBox.Name = "CountryTextBox";
            this.CountryTextBox.Size = new Size(100, 22);
            this.CountryTextBox.TabIndex = 10;
            this.CountryTextBox.GotFocus += new EventHandler(this.CountryTextBox_GotFocus);
            // 
            // CountryLabel
            // 
            this.CountryLabel.Location = new Point(4, 32);
            this.CountryLabel.Name = "CountryLabel";
            this.CountryLabel.Size = new Size(100, 20);
            this.CountryLabel.Text = "Country";
            // 
            // CityTextBox
            // 
            this.CityTextBox.Location = new Point(114, 8);
            this.CityTextBox.Name = "CityTextBox";
            this.CityTextBox.Size = new Size(100, 22);
            this.CityTextBox.TabIndex = 9;
            this.CityTextBox.GotFocus += new EventHandler(this.CityTextBox_GotFocus);
            // 
            // CityLabel
            // 
            this.CityLabel.Location = new Point(8, 8);
            this.CityLabel.Name = "CityLabel";
            this.CityLabel.Size = new Size(100, 20);
            this.CityLabel.Text = "City: ";
            // 
            // interestsPanel
            // 
            this.interestsPanel.Controls.Add(this.GenderComboBox);
            this.interestsPanel.Controls.Add(this.OrganizationTextBox);
            this.interestsPanel.Controls.Add(this.OrganizationLabel);
            this.interestsPanel.Controls.Add(this.OccupationLabel);
            this.interestsPanel.Controls.Add(this.OccupationTextBox);
            this.interestsPanel.Controls.Add(this.interestsTextBox);
            this.interestsPanel.Controls.Add(this.InterestsLabel);
            this.interestsPanel.Controls.Add(this.HomePageTextBox);
            this.interestsPanel.Controls.Add(this.HomePageLabel);
            this.interestsPanel.Controls.Add(this.GenderLabel);
            this.interestsPanel.Controls.Add(this.BirthdayPicker);
            this.interestsPanel.Controls.Add(this.BirthdayLabel);
            this.interestsPanel.Controls.Add(this.AboutMeTextBox);
            this.interestsPanel.Controls.Add(this.AboutMeLabel);
            this.interestsPanel.Location = new Point(0, 0);
            this.interestsPanel.Name = "interestsPanel";
            this.interestsPanel.Size = new Size(225, 242);
            // 
            // GenderComboBox
            // 
            this.GenderComboBox.Items.Add("Unspecified");
            this.GenderComboBox.Items.Add("Male");
            this.GenderComboBox.Items.Add("Female");
            this.GenderComboBox.Location = new Point(114, 58);
            this.GenderComboBox.Name = "GenderComboBox";
            this.GenderComboBox.Size = new Size(100, 22);
            this.GenderComboBox.TabIndex = 3;
            this.GenderComboBox.GotFocus += new EventHandler(this.GenderTextBox_GotFocus);
            // 
            // OrganizationTextBox
            // 
            this.OrganizationTextBox.Location = new Point(115, 162);
            this.OrganizationTextBox.Name = "OrganizationTextBox";
            this.OrganizationTextBox.Size = new Size(100, 22);
            this.OrganizationTextBox.TabIndex = 7;
            this.OrganizationTextBox.GotFocus += new EventHandler(this.OrganizationTextBox_GotFocus);
            // 
            // OrganizationLabel
            // 
            this.OrganizationLabel.Location = new Point(9, 159);
            this.OrganizationLabel.Name = "OrganizationLabel";
            this.OrganizationLabel.Size = new Size(100, 20);
            this.OrganizationLabel.Text = "Organization: ";
            // 
            // OccupationLabel
            // 
            this.OccupationLabel.Location = new Point(9, 135);
            this.OccupationLabel.Name = "OccupationLabel";
            this.OccupationLabel.Size = new Size(100, 20);
            this.OccupationLabel.Text = "Occupation: ";
            // 
            // OccupationTextBox
            // 
            this.OccupationTextBox.Location = new Point(115, 134);
            this.OccupationTextBox.Name = "OccupationTextBox";
            this.OccupationTextBox.Size = new Size(100, 22);
            this.OccupationTextBox.TabIndex = 6;
            this.OccupationTextBox.GotFocus += new EventHandler(this.OccupationTextBox_GotFocus);
            // 
            // interestsTextBox
            // 
            this.interestsTextBox.Location = new Point(115, 110);
            this.interestsTextBox.Name = "interestsTextBox";
            this.interestsTextBox.Size = new Size(100, 22);
            this.interestsTextBox.TabIndex = 5;
            this.interestsTextBox.GotFocus += new EventHandler(this.interestsTextBox_GotFocus);
            // 
            // InterestsLabel
            // 
            this.InterestsLabel.Location = new Point(3, 111);
            this.InterestsLabel.Name = "InterestsLabel";
            this.InterestsLabel.Size = new Size(100, 20);
            this.InterestsLabel.Text = "Interests: ";
            // 
            // HomePageTextBox
            // 
            this.HomePageTextBox.Location = new Point(115, 88);
            this.HomePageTextBox.Name = "HomePageTextBox";
            this.HomePageTextBox.Size = new Size(100, 22);
            this.HomePageTextBox.TabIndex = 4;
            this.HomePageTextBox.GotFocus += new EventHandler(this.HomePageTextBox_GotFocus);
            // 
            // HomePageLabel
            // 
            this.HomePageLabel.Location = new Point(3, 91);
            this.HomePageLabel.Name = "HomePageLabel";
            this.HomePageLabel.Size = new Size(100, 20);
            this.HomePageLabel.Text = "Home Page: ";
            // 
            // GenderLabel
            // 
            this.GenderLabel.Location = new Point(8, 58);
            this.GenderLabel.Name = "GenderLabel";
            this.GenderLabel.Size = new Size(100, 20);
            this.GenderLabel.Text = "Gender: ";
            // 
            // BirthdayPicker
            // 
            this.BirthdayPicker.Location = new Point(71, 33);
            this.BirthdayPicker.MaxDate = new DateTime(2006, 5, 21, 16, 12, 21, 216);
            this.BirthdayPicker.Name = "BirthdayPicker";
            this.BirthdayPicker.Size = new Size(144, 23);
            this.BirthdayPicker.TabIndex = 2;
            this.BirthdayPicker.Value = new DateTime(2006, 5, 21, 16, 12, 21, 216);
            this.BirthdayPicker.GotFocus += new EventHandler(this.BirthdayPicker_GotFocus);
            // 
            // BirthdayLabel
            // 
            this.BirthdayLabel.Location = new Point(8, 28);
            this.BirthdayLabel.Name = "BirthdayLabel";
            this.BirthdayLabel.Size = new Size(100, 20);
            this.BirthdayLabel.Text = "Birthday: ";
            // 
            // AboutMeTextBox
            // 
            this.AboutMeTextBox.Location = new Point(115, 6);
            this.AboutMeTextBox.Name = "AboutMeTextBox";
            this.AboutMeTextBox.Size = new Size(100, 22);
            this.AboutMeTextBox.TabIndex = 1;
            this.AboutMeTextBox.GotFocus += new EventHandler(this.AboutMeTextBox_GotFocus);
            // 
            // AboutMeLabel
            // 
            this.AboutMeLabel.Location = new Point(0, 0);
            this.AboutMeLabel.Name = "AboutMeLabel";
            this.AboutMeLabel.Size = new Size(100, 20);
            this.AboutMeLabel.Text = "About Me: ";
            // 
            // UserImageBox
            // 
            this.UserImageBox.Location = new Point(69, 35);
            this.UserImageBox.Name = "UserImageBox";
            this.UserImageBox.Size = new Size(100, 150);
            this.UserImageBox.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // UserImagePanel
            // 
            this.UserImagePanel.Location = new Point(3, 3);
            this.UserImagePanel.Name = "UserImagePanel";
            this.UserImagePanel.Size = new Size(99, 30);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new Point(169, 13);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new Size(6, 100);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.ValueChanged += new EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // vScrollBar2
            // 
            this.vScrollBar2.Location = new Point(160, 13);
            this.vScrollBar2.Name = "vScrollBar2";
            this.vScrollBar2.Size = new Size(6, 100);
            this.vScrollBar2.TabIndex = 2;
            this.vScrollBar2.ValueChanged += new EventHandler(this.vScrollBar2_ValueChanged);
            // 
            // vScrollBar3
            // 
            this.vScrollBar3.Location = new Point(144, 13);
            this.vScrollBar3.Name = "vScrollBar3";
            this.vScrollBar3.Size = new Size(6, 100);
            this.vScrollBar3.TabIndex = 3;
            this.vScrollBar3.ValueChanged += new EventHandler(this.vScrollBar3_ValueChanged);
            // 
            // OldPasswordLabel
            // 
            this.OldPasswordLabel.Location = new Point(4, 4);
            this.OldPasswordLabel.Name = "OldPasswordLabel";
            this.OldPasswordLabel.Size = new Size(100, 20);
            this.OldPasswordLabel.Text = "OldPassword";
            // 
            // OldPasswordTextBox
            // 
            this.OldPasswordTextBox.Location = new Point(4, 28);
            this.OldPasswordTextBox.Name = "OldPasswordTextBox";
            this.OldPasswordTextBox.Size = new Size(100, 22);
            this.OldPasswordTextBox.TabIndex = 1;
            this.OldPasswordTextBox.PasswordChar = '*';
            // 
            // NewPasswordLabel
            // 
            this.NewPasswordLabel.Location = new Point(4, 56);
            this.NewPasswordLabel.Name = "NewPasswordLabel";
            this.NewPasswordLabel.Size = new Size(100, 20);
            this.NewPasswordLabel.Text = "New Password";
            // 
            // ConfirmPasswordLabel
            // 
            this.ConfirmPasswordLabel.Location = new Point(3, 113);
            this.ConfirmPasswordLabel.Name = "ConfirmPasswordLabel";
            this.ConfirmPasswordLabel.Size = new Size(153, 20);
            this.ConfirmPasswordLabel.Text = "Confirm Password";
            // 
            // ConfirmPasswordTextBox
            // 
            this.ConfirmPasswordTextBox.Location = new Point(4, 136);
            this.ConfirmPasswordTextBox.Name = "ConfirmPasswordTextBox";
            this.ConfirmPasswordTextBox.Size = new Size(100, 22);
            this.ConfirmPasswordTextBox.TabIndex = 3;
            this.ConfirmPasswordTextBox.PasswordChar = '*';
            // 
            // NewPasswordTextBox
            // 
            this.NewPasswordTextBox.Location = new Point(4, 88);
            this.NewPasswordTextBox.Name = "NewPasswordTextBox";
            this.NewPasswordTextBox.Size = new Size(100, 22);
            this.NewPasswordTextBox.PasswordChar = '*';
            this.NewPasswordTextBox.TabIndex = 2;
            // 
            // PasswordPanel
            // 
            this.PasswordPanel.Controls.Add(this.NewPasswordTextBox);
            this.PasswordPanel.Controls.Add(this.ConfirmPasswordTextBox);
            this.PasswordPanel.Controls.Add(this.ConfirmPasswordLabel);
            this.PasswordPanel.Controls.Add(this.NewPasswordLabel);
            this.PasswordPanel.Controls.Add(this.OldPasswordTextBox);
            this.PasswordPanel.Controls.Add(this.OldPasswordLabel);
            this.PasswordPanel.Location = new Point(0, 0);
            this.PasswordPanel.Name = "PasswordPanel";
            this.PasswordPanel.Size = new Size(100, 200);
            // 
            // SignUpUserProfile
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new Size(176, 180);
            this.Controls.Add(this.PasswordPanel);
            this.Controls.Add(this.vScrollBar3);
            this.Controls.Add(this.vScrollBar2);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.UserImagePanel);
            this.Menu = this.mainMenu1;
            this.Name = "SignUpUserProfile";
            this.Text = "SignUpUserProfile";
            this.Load += new EventHandler(this.SignUpUserProfile_Load);
            this.InformationPanel.ResumeLayout(false);
            this.LocationPanel.ResumeLayout(false);
            this.interestsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the whole form in a fixed order. The designer controls must exist before the
        /// custom buttons are added to their panels. Texts are loaded and button widths measured
        /// before the layout code uses NextButtonWidth and PreviousButtonWidth. The profile is
        /// loaded before the panels are laid out and shown.
        /// </summary>
        public SignUpUserProfile()
        {
            InitializeComponent();

            // Page buttons are customPanel instances drawn by hand. Each gets a KeyDown handler
            // for navigation, a GotFocus handler that scrolls and repaints, and a Paint handler
            // that draws the highlight when focused.
            InformationNextButton = new customPanel();
            InformationNextButton.KeyDown += new KeyEventHandler(InformationNextButton_KeyDown);
            InformationNextButton.GotFocus += new EventHandler(InformationNextButton_GotFocus);
            InformationNextButton.Paint += new PaintEventHandler(InformationNextButtonPaint);
            // Tab order continues after the last field of the page: MobileNumberTextBox has 7, so
            // Next gets 8. On the interests page, Organization has 7, so Previous gets 8 and Next
            // gets 9. On the location page, Zip Code has 13, so Previous gets 14 and Next gets 15.
            InformationNextButton.TabIndex = 8;

            InterestsNextButton = new customPanel();
            InterestsNextButton.KeyDown += new KeyEventHandler(InterestsNextButton_KeyDown);
            InterestsNextButton.GotFocus += new EventHandler(InterestsNextButton_GotFocus);
            InterestsNextButton.Paint += new PaintEventHandler(InterestsNextButtonPaint);
            InterestsNextButton.TabIndex = 9;

            InterestsPreviousButton = new customPanel();
            InterestsPreviousButton.KeyDown += new KeyEventHandler(InterestsPreviousButton_KeyDown);
            InterestsPreviousButton.GotFocus += new EventHandler(InterestsPreviousButton_GotFocus);
            InterestsPreviousButton.Paint += new PaintEventHandler(InterestsPreviousButtonPaint);
            InterestsPreviousButton.TabIndex = 8;

            LocationNextButton = new customPanel();
            LocationNextButton.KeyDown += new KeyEventHandler(LocationNextButton_KeyDown);
            LocationNextButton.GotFocus += new EventHandler(LocationNextButton_GotFocus);
            LocationNextButton.Paint += new PaintEventHandler(LocationNextButtonPaint);
            LocationNextButton.TabIndex = 15;

            LocationPreviousButton = new customPanel();
            LocationPreviousButton.KeyDown += new KeyEventHandler(LocationPreviousButton_KeyDown);
            LocationPreviousButton.GotFocus += new EventHandler(LocationPreviousButton_GotFocus);
            LocationPreviousButton.Paint += new PaintEventHandler(LocationPreviousButtonPaint);
            LocationPreviousButton.TabIndex = 14;

            // No TabIndex is set because this is the only focusable control on the picture page,
            // and the page itself focuses it when entered.
            UserImagePreviousButton = new customPanel();
            UserImagePreviousButton.KeyDown += new KeyEventHandler(UserImagePreviousButton_KeyDown);
            UserImagePreviousButton.GotFocus += new EventHandler(UserImagePreviousButton_GotFocus);
            UserImagePreviousButton.Paint += new PaintEventHandler(UserImagePreviousButtonPaint);

            // Each button is placed inside its page panel rather than on the form, so it scrolls
            // and hides together with that page.
            this.InformationPanel.Controls.Add(this.InformationNextButton);
            this.interestsPanel.Controls.Add(this.InterestsNextButton);
            this.interestsPanel.Controls.Add(this.InterestsPreviousButton);
            this.LocationPanel.Controls.Add(this.LocationPreviousButton);
            this.LocationPanel.Controls.Add(this.LocationNextButton);
            this.UserImagePanel.Controls.Add(this.UserImagePreviousButton);

            #region Updating UI Elements

            // Loads localized texts before anything is measured or shown. Button widths below are
            // measured from fixed strings, not from these texts.
            UpdateUI();

            #endregion

            // DPI divided by 100 gives the scale used for every pixel value in the layout. For
            // example, 96 DPI gives 0.96 and 192 DPI gives 1.92, so a 20-unit height becomes 19 or
            // 38 pixels after the int cast.
            Graphics graphics = CreateGraphics();
            float xRatio = graphics.DpiX / 100;
            float yRatio = graphics.DpiY / 100;

            // Button width is the measured caption in the paging font plus a margin of 6 units.
            // With a 40-pixel " Next " at 96 DPI, that is 40 + 5 = 45 pixels, and the same value
            // is reused for every Next button.
            PreviousButtonWidth = (int)graphics.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont).Width + (int)(6 * yRatio);
            NextButtonWidth = (int)graphics.MeasureString(" Next ", PicoSplash.picoModel.paggingFont).Width + (int)(6 * yRatio);

            graphics.Dispose();

            #region Initialize UserProfile

            // putting name
            if (PicoSplash.picoModel.userProfile != null)
            {
                // Each text field falls back to an empty string when the stored value is null, so
                // later Equals comparisons in OthersUpdated run on a real string.
                if (PicoSplash.picoModel.userProfile.Name != null)
                    this.UserNameTextBox.Text = PicoSplash.picoModel.userProfile.Name;
                else
                    this.UserNameTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.FirstName != null)
                    this.FirstNameTextBox.Text = PicoSplash.picoModel.userProfile.FirstName;
                else
                    this.FirstNameTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.LastName != null)
                    this.LastNameTextBox.Text = PicoSplash.picoModel.userProfile.LastName;
                else
                    this.LastNameTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.Email != null)
                    this.EmailTextBox.Text = PicoSplash.picoModel.userProfile.Email;
                else
                    this.EmailTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.MobileNumber != null)
                    this.MobileNumberTextBox.Text = PicoSplash.picoModel.userProfile.MobileNumber;
                else
                    this.MobileNumberTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.City != null)
                    this.CityTextBox.Text = PicoSplash.picoModel.userProfile.City;
                else
                    this.CityTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.Country != null)
                    this.CountryTextBox.Text = PicoSplash.picoModel.userProfile.Country;
                else
                    this.CountryTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.ZipCode != null)
                    this.ZipCodeTextBox.Text = PicoSplash.picoModel.userProfile.ZipCode;
                else
                    this.ZipCodeTextBox.Text = "";

                // A time zone of 0 is shown as an empty box, and Save turns an empty box back into
                // 0. The two are therefore the same value: a stored 0 stays 0, while 5 is shown as
                // "5".
                if (PicoSplash.picoModel.userProfile.TimeZone != 0)
                    this.TimeZoneTextBox.Text = Convert.ToString(PicoSplash.picoModel.userProfile.TimeZone);
                else
                    this.TimeZoneTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.State != null)
                    this.StateTextBox.Text = PicoSplash.picoModel.userProfile.State;
                else
                    this.StateTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.Organization != null)
                    this.OrganizationTextBox.Text = PicoSplash.picoModel.userProfile.Organization;
                else
                    this.OrganizationTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.Occupation != null)
                    this.OccupationTextBox.Text = PicoSplash.picoModel.userProfile.Occupation;
                else
                    this.OccupationTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.Interests != null)
                    this.interestsTextBox.Text = PicoSplash.picoModel.userProfile.Interests;
                else
                    this.interestsTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.AboutMe != null)
                    this.AboutMeTextBox.Text = PicoSplash.picoModel.userProfile.AboutMe;
                else
                    this.AboutMeTextBox.Text = "";

                if (PicoSplash.picoModel.userProfile.Homepage != null)
                    this.HomePageTextBox.Text = PicoSplash.picoModel.userProfile.Homepage;
                else
                    this.HomePageTextBox.Text = "";

                // Stored gender 1 or 2 selects the matching entry, Male or Female. Any other
                // value, including 3, which Save writes for Unspecified, selects index 0.
                if (PicoSplash.picoModel.userProfile.Gender == 1)
                    this.GenderComboBox.SelectedIndex = 1;
                else if (PicoSplash.picoModel.userProfile.Gender == 2)
                    this.GenderComboBox.SelectedIndex = 2;
                else
                    this.GenderComboBox.SelectedIndex = 0;

                // Limits the picker so a future birthday cannot be chosen.
                // It is set first: the designer's MaxDate (2006) would refuse a later birthday.
                this.BirthdayPicker.MaxDate = System.DateTime.Today;
                // The birthday is stored as yyyyMMdd, as Save writes it, so it is parsed in that
                // form. When there is no birthday (null, or "" as sign-up and the service leave
                // it), today's date is used.
                if (PicoSplash.picoModel.userProfile.Birthday != null && PicoSplash.picoModel.userProfile.Birthday != "")
                    this.BirthdayPicker.Value = System.DateTime.ParseExact(PicoSplash.picoModel.userProfile.Birthday, "yyyyMMdd", null);
                else
                    this.BirthdayPicker.Value = System.DateTime.Today;
            }

            Bitmap bitMap;

            // The user's picture is kept as a file named after the user under the Users folder of
            // myDocumentsPath. Save writes that file after a successful upload. When the file is
            // absent, the built-in UserPhoto resource is shown instead.
            if (File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\Users\\" + PicoSplash.picoModel.userProfile.Name))
                bitMap = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath + "\\Users\\" + PicoSplash.picoModel.userProfile.Name);
            else
                bitMap = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));

            Size size;
            // Asks the model for a target size from the bitmap's size and a bound of 160 by 120
            // units. The bound's width uses yRatio and its height uses xRatio; both are equal on a
            // square-DPI screen.
            PicoSplash.picoModel.CalculateWithAspectRatio(new Size(bitMap.Width,
                            bitMap.Height), new Size((int)(160 * yRatio), (int)(120 * xRatio)), out size);

            // The thumbnail becomes the box's image, so the source bitmap can be disposed right
            // after. Save later writes this thumbnail, not the original file, to disk.
            Image image = PicoModel.GetThumbnailImage(bitMap, size.Width, size.Height);
            UserImageBox.Image = image;

            bitMap.Dispose();

            #endregion

            // The three scrollable pages are added here, after their buttons and contents are in
            // place.
            Controls.Add(InformationPanel);
            Controls.Add(interestsPanel);
            Controls.Add(LocationPanel);
            Controls.Add(UserImagePanel);

            UserImagePanel.Controls.Add(UserImageBox);

            #region Initialize Controls

            // The form opens on the personal details page; every other page, including the
            // password page, starts hidden.
            this.InformationPanel.Visible = true;
            this.interestsPanel.Visible = false;
            this.LocationPanel.Visible = false;
            this.UserImagePanel.Visible = false;
            this.PasswordPanel.Visible = false;

            // Only the first page's scroll bar is in front at start. The other two stay behind the
            // visible panel until their page is shown.
            this.vScrollBar1.BringToFront();
            this.vScrollBar2.SendToBack();
            this.vScrollBar3.SendToBack();
            // Previous is disabled on the first page. The navigation handlers enable it again when
            // another page is shown.
            this.menuItem7.Enabled = false;

            #endregion

            #region Adjusting UserInterface For Resolution Change

            // The form fills the screen's working area minus a strip of 23 units. At 96 DPI on a
            // 320-pixel working area, the height is 320 - 22 = 298.
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - (int)(yRatio * 23);
            InformationPanel.Size = new Size(this.Width - (int)(10 * xRatio), (int)(310 * yRatio));
            // Each field takes one 55-unit row (label plus box), and this page has six rows,
            // counting five fields and the Next button. numberOfElements is how many rows fit on
            // the form.
            int elements = 6;
            int numberOfElements = this.Height / (int)(55 * yRatio);

            // When not all rows fit, the bar's Maximum is the number of hidden rows. With a height
            // of 298 and rows of 52 pixels at 96 DPI, 298 / 52 = 5 rows fit, so Maximum = 6 - 5 =
            // 1 and one step scrolls to the bottom.
            if (numberOfElements < elements)
            {
                this.vScrollBar1.Visible = true;
                this.vScrollBar1.Location = new Point(this.Width - (int)(10 * xRatio), 0);
                this.vScrollBar1.Size = new Size((int)(10 * xRatio), this.Height);
                this.vScrollBar1.Maximum = elements - numberOfElements;
                this.vScrollBar1.LargeChange = 1;
            }
            else
            {
                // When everything fits, the bar is hidden and its range collapses to 0. The focus
                // handlers then have no steps to move through.
                this.vScrollBar1.Visible = false;
                this.vScrollBar1.Maximum = 0;
            }

            // Rows are spaced 55 units apart: the label at 5, 60, 115..., and its box 25 units
            // below at 30, 85, 140.... Widths subtract the scroll bar and a 10-unit margin so the
            // fields never sit under the bar.
            this.UserNameLabel.Location = new Point((int)(5 * xRatio), (int)(5 * yRatio));
            this.UserNameLabel.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.UserNameTextBox.Location = new Point((int)(5 * xRatio), (int)(30 * yRatio));
            this.UserNameTextBox.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.UserNameTextBox.Focused)
                this.vScrollBar1.Value = 0;
            // The user name is displayed but cannot be edited. Save still sends whatever text the
            // box holds.
            this.UserNameTextBox.ReadOnly = true;

            this.FirstNameLabel.Location = new Point((int)(5 * xRatio), (int)(60 * yRatio));
            this.FirstNameLabel.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.FirstNameTextBox.Location = new Point((int)(5 * xRatio), (int)(85 * yRatio));
            this.FirstNameTextBox.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.FirstNameTextBox.Focused)
                this.FirstNameTextBox.Focus();

            this.LastNameLabel.Location = new Point((int)(5 * xRatio), (int)(115 * yRatio));
            this.LastNameLabel.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.LastNameTextBox.Location = new Point((int)(5 * xRatio), (int)(140 * yRatio));
            this.LastNameTextBox.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.LastNameTextBox.Focused)
                this.LastNameTextBox.Focus();

            this.EmailLabel.Location = new Point((int)(5 * xRatio), (int)(170 * yRatio));
            this.EmailLabel.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.EmailTextBox.Location = new Point((int)(5 * xRatio), (int)(195 * yRatio));
            this.EmailTextBox.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.EmailTextBox.Focused)
                this.EmailTextBox.Focus();

            this.MobileNumberLabel.Location = new Point((int)(5 * xRatio), (int)(225 * yRatio));
            this.MobileNumberLabel.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.MobileNumberTextBox.Location = new Point((int)(5 * xRatio), (int)(250 * yRatio));
            this.MobileNumberTextBox.Size = new Size(this.Width - vScrollBar1.Width - (int)(10 * xRatio), (int)(20 * yRatio));

            // The Next button is right-aligned with a 15-unit gap. At 96 DPI with a 240-pixel form
            // and a 45-pixel button, x = 240 - 14 - 45 = 181, on the row after the mobile number.
            this.InformationNextButton.Location = new Point(this.Width -
                                                              (int)(15 * yRatio) - NextButtonWidth, (int)(280 * yRatio)); ;
            this.InformationNextButton.Size = new Size(NextButtonWidth, (int)(25 * yRatio));

            // The location page also counts six rows (five fields and its button row) and uses the
            // same 55-unit row height to decide whether vScrollBar2 is needed.
            int elements1 = 6;
            vScrollBar2.Location = new Point(this.Width - (int)(10 * xRatio), 0);
            vScrollBar2.Size = new Size((int)(10 * xRatio), this.Height);
            LocationPanel.Size = new Size(this.Width - (int)(10 * xRatio), (int)(310 * yRatio));

            // Uses the same form height as the first page, so on a given screen both pages get the
            // same number of visible rows and the same Maximum.
            int numberOfElements1 = Height / (int)(55 * yRatio);

            if (numberOfElements1 < elements1)
            {
                vScrollBar2.Visible = true;
                vScrollBar2.Maximum = elements1 - numberOfElements1;
                vScrollBar2.LargeChange = 1;
            }
            else
            {
                this.vScrollBar2.Visible = false;
                this.vScrollBar2.Maximum = 0;
            }

            this.CityLabel.Location = new Point((int)(5 * xRatio), (int)(5 * yRatio));
            this.CityLabel.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.CityTextBox.Location = new Point((int)(5 * xRatio), (int)(30 * yRatio));
            this.CityTextBox.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.CityTextBox.Focused)
                vScrollBar2.Value = 0;

            this.CountryLabel.Location = new Point((int)(5 * xRatio), (int)(60 * yRatio));
            this.CountryLabel.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.CountryTextBox.Location = new Point((int)(5 * xRatio), (int)(85 * yRatio));
            this.CountryTextBox.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.CountryTextBox.Focused)
                this.CountryTextBox.Focus();

            this.StateLabel.Location = new Point((int)(5 * xRatio), (int)(115 * yRatio));
            this.StateLabel.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.StateTextBox.Location = new Point((int)(5 * xRatio), (int)(140 * yRatio));
            this.StateTextBox.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.StateTextBox.Focused)
                this.StateTextBox.Focus();

            this.TimeZoneLabel.Location = new Point((int)(5 * xRatio), (int)(170 * yRatio));
            this.TimeZoneLabel.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.TimeZoneTextBox.Location = new Point((int)(5 * xRatio), (int)(195 * yRatio));
            this.TimeZoneTextBox.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.TimeZoneTextBox.Focused)
                this.TimeZoneTextBox.Focus();

            this.ZipCodeLabel.Location = new Point((int)(5 * xRatio), (int)(225 * yRatio));
            this.ZipCodeLabel.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.ZipCodeTextBox.Location = new Point((int)(5 * xRatio), (int)(250 * yRatio));
            this.ZipCodeTextBox.Size = new Size(this.Width - vScrollBar2.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            // Zip Code is the last field, so focusing it jumps straight to the bottom of the range
            // instead of stepping by one.
            if (this.ZipCodeTextBox.Focused)
                vScrollBar2.Value = vScrollBar2.Maximum;

            // Previous sits at the left and Next at the right of the button row at 280 units,
            // below the last field's box at 250.
            this.LocationPreviousButton.Location = new Point((int)(5 * yRatio), (int)(280 * yRatio));
            this.LocationPreviousButton.Size = new Size(PreviousButtonWidth, (int)(25 * yRatio));

            this.LocationNextButton.Location = new Point(this.Width -
                                                              (int)(10 * yRatio) - NextButtonWidth -
                                                              (int)(5 * yRatio), (int)(280 * yRatio)); ;
            this.LocationNextButton.Size = new Size(NextButtonWidth, (int)(25 * yRatio));

            // The interests page is taller (420 units) because it holds seven fields plus a button
            // row, which is why elements2 is 8 here instead of 6.
            this.interestsPanel.Size = new Size(this.Width - vScrollBar3.Width, (int)(420 * yRatio));
            int numberOfElements2 = this.Height / (int)(55 * yRatio);
            int elements2 = 8;

            if (numberOfElements2 < elements2)
            {
                this.vScrollBar3.Visible = true;
                this.vScrollBar3.Location = new Point(this.Width - (int)(10 * xRatio), 0);
                this.vScrollBar3.Size = new Size((int)(10 * xRatio), this.Height);
                this.vScrollBar3.Maximum = elements2 - numberOfElements2;
                this.vScrollBar3.LargeChange = 1;
            }
            else
            {
                this.vScrollBar3.Visible = false;
                this.vScrollBar3.Maximum = 0;
            }

            this.AboutMeLabel.Location = new Point((int)(5 * xRatio), (int)(5 * yRatio));
            this.AboutMeLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.AboutMeTextBox.Location = new Point((int)(5 * xRatio), (int)(30 * yRatio));
            this.AboutMeTextBox.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.AboutMeTextBox.Focused)
                this.vScrollBar3.Value = 0;

            this.BirthdayLabel.Location = new Point((int)(5 * xRatio), (int)(60 * yRatio));
            this.BirthdayLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.BirthdayPicker.Location = new Point((int)(5 * xRatio), (int)(85 * yRatio));
            this.BirthdayPicker.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.BirthdayPicker.Focused)
                this.BirthdayPicker.Focus();

            this.GenderLabel.Location = new Point((int)(5 * xRatio), (int)(115 * yRatio));
            this.GenderLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.GenderComboBox.Location = new Point((int)(5 * xRatio), (int)(140 * yRatio));
            this.GenderComboBox.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.GenderComboBox.Focused)
                this.GenderComboBox.Focus();

            this.HomePageLabel.Location = new Point((int)(5 * xRatio), (int)(170 * yRatio));
            this.HomePageLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.HomePageTextBox.Location = new Point((int)(5 * xRatio), (int)(195 * yRatio));
            this.HomePageTextBox.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.HomePageTextBox.Focused)
                this.HomePageTextBox.Focus();

            this.InterestsLabel.Location = new Point((int)(5 * xRatio), (int)(225 * yRatio));
            this.InterestsLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.interestsTextBox.Location = new Point((int)(5 * xRatio), (int)(250 * yRatio));
            this.interestsTextBox.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.interestsTextBox.Focused)
                this.interestsTextBox.Focus();

            this.OccupationLabel.Location = new Point((int)(5 * xRatio), (int)(280 * yRatio));
            this.OccupationLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.OccupationTextBox.Location = new Point((int)(5 * xRatio), (int)(305 * yRatio));
            this.OccupationTextBox.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            if (this.OccupationTextBox.Focused)
                this.OccupationTextBox.Focus();

            this.OrganizationLabel.Location = new Point((int)(5 * xRatio), (int)(335 * yRatio));
            this.OrganizationLabel.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));
            this.OrganizationTextBox.Location = new Point((int)(5 * xRatio), (int)(360 * yRatio));
            this.OrganizationTextBox.Size = new Size(this.Width - vScrollBar3.Width - (int)(10 * xRatio), (int)(20 * yRatio));

            // The button row follows Organization's box at 360, at 390 units. This row is what the
            // 420-unit panel height makes room for.
            this.InterestsPreviousButton.Location = new Point((int)(5 * yRatio), (int)(390 * yRatio));
            this.InterestsPreviousButton.Size = new Size(PreviousButtonWidth, (int)(25 * yRatio));

            this.InterestsNextButton.Location = new Point(this.Width -
                                                              (int)(10 * yRatio) - NextButtonWidth -
                                                              (int)(5 * yRatio), (int)(390 * yRatio)); ;
            this.InterestsNextButton.Size = new Size(NextButtonWidth, (int)(25 * yRatio));

            // The picture page is not scrolled: it fills the form and holds only the image and one
            // Previous button.
            this.UserImagePanel.Location = new Point(0, 0);
            this.UserImagePanel.Size = new Size(this.Width, this.Height);

            // The box uses the same 160 by 120 bound passed to CalculateWithAspectRatio, so the
            // thumbnail fits inside it. It is centred horizontally, with its left edge at (Width -
            // box width) / 2.
            this.UserImageBox.Size = new Size((int)(160 * xRatio), (int)(120 * yRatio));
            this.UserImageBox.Location = new Point((this.Width - UserImageBox.Width) / 2, (int)(5 * yRatio));

            this.UserImagePreviousButton.Location = new Point((int)(5 * yRatio), (int)(135 * yRatio));
            this.UserImagePreviousButton.Size = new Size(PreviousButtonWidth, (int)(25 * yRatio));


            //PasswordPanel

            this.PasswordPanel.Location = new Point(0, 0);
            // The password page covers the whole form and has no scroll bar; its three fields fit
            // within about 160 units.
            this.PasswordPanel.Size = new Size(this.Width, this.Height);

            this.OldPasswordLabel.Location = new Point((int)(5 * yRatio), (int)(5 * xRatio));
            this.OldPasswordLabel.Size = new Size(this.Width - (int)(15 * yRatio), (int)(20 * yRatio));
            this.OldPasswordTextBox.Location = new Point((int)(5 * yRatio), (int)(30 * xRatio));
            this.OldPasswordTextBox.Size = new Size(this.Width - (int)(15 * yRatio), (int)(20 * yRatio));

            this.NewPasswordLabel.Location = new Point((int)(5 * yRatio), (int)(60 * xRatio));
            this.NewPasswordLabel.Size = new Size(this.Width - (int)(15 * yRatio), (int)(20 * yRatio));
            this.NewPasswordTextBox.Location = new Point((int)(5 * yRatio), (int)(85 * xRatio));
            this.NewPasswordTextBox.Size = new Size(this.Width - (int)(15 * yRatio), (int)(20 * yRatio));

            this.ConfirmPasswordLabel.Location = new Point((int)(5 * yRatio), (int)(115 * xRatio));
            this.ConfirmPasswordLabel.Size = new Size(this.Width - (int)(15 * yRatio), (int)(20 * yRatio));
            this.ConfirmPasswordTextBox.Location = new Point((int)(5 * yRatio), (int)(140 * xRatio));
            this.ConfirmPasswordTextBox.Size = new Size(this.Width - (int)(15 * yRatio), (int)(20 * yRatio));

            #endregion
        }
        #endregion

        #region UserImagePanel's Events
        /// <summary>
        /// Does nothing. This button's Paint handler draws it highlighted whether or not it has
        /// focus.
        /// </summary>
        private void UserImagePreviousButton_GotFocus(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Return goes back one page to the interests page and re-enables Next, which was disabled
        /// on entering the picture page. Other keys are ignored, since there is no other button on
        /// this page to move to.
        /// </summary>
        private void UserImagePreviousButton_KeyDown(object sender, KeyEventArgs e)
        {


            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.InformationPanel.Visible = false;
                    this.interestsPanel.Visible = true;
                    this.LocationPanel.Visible = false;
                    this.UserImagePanel.Visible = false;
                    this.vScrollBar1.SendToBack();
                    this.vScrollBar2.SendToBack();
                    this.vScrollBar3.BringToFront();
                    menuItem6.Enabled = true;
                    AboutMeTextBox.Focus();
                    break;
            }
        }
        /// <summary>
        /// Every button Paint handler follows one pattern. It draws into an off-screen bitmap the
        /// size of the button, fills it white (or ActiveCaption when focused), centres the caption,
        /// adds a one-pixel black frame, and then copies the whole bitmap to the screen in one
        /// call.
        /// </summary>
        private void LocationNextButtonPaint(object sender, PaintEventArgs e)
        {

            Bitmap image = new Bitmap(LocationNextButton.Width, LocationNextButton.Height);
            Graphics gr = Graphics.FromImage(image);
            int x, y;
            SizeF txtSize = gr.MeasureString(" Next ", PicoSplash.picoModel.paggingFont);
            x = (int)txtSize.Width;
            y = (int)gr.MeasureString(" Next ", PicoSplash.picoModel.paggingFont).Height;

            // Focus alone decides the colour, which is why the KeyDown and GotFocus handlers call
            // Invalidate after moving focus: the old and new buttons then repaint with their new
            // states.
            if (!this.LocationNextButton.Focused)
            {
                gr.FillRectangle(new SolidBrush(Color.White), LocationNextButton.ClientRectangle);
            }

            else
            {
                gr.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), LocationNextButton.ClientRectangle);
            }
            // The caption is centred by halving the free space. A 45-pixel button with 40-pixel
            // text starts at (45 - 40) / 2 = 2, and integer division drops the half pixel.
            gr.DrawString(" Next ", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.Black), (LocationNextButton.Width - x) / 2, (LocationNextButton.Height - y) / 2);
            // The frame is one pixel smaller than the button in each direction so its right and
            // bottom edges fall inside the bitmap.
            gr.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, LocationNextButton.Width - 1, LocationNextButton.Height - 1));

            // Copying the finished bitmap at once means the fill, text and frame appear together.
            e.Graphics.DrawImage(image, 0, 0);

            image.Dispose();
            gr.Dispose();
        }

        /// <summary>
        /// Same drawing as the Next buttons, with the " Previous " caption centred in
        /// PreviousButtonWidth.
        /// </summary>
        private void LocationPreviousButtonPaint(object sender, PaintEventArgs e)
        {

            Bitmap image = new Bitmap(LocationPreviousButton.Width, LocationPreviousButton.Height);
            Graphics gr = Graphics.FromImage(image);
            int x, y;
            SizeF txtSize = gr.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont);
            x = (int)txtSize.Width;
            y = (int)gr.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont).Height;

            if (!this.LocationPreviousButton.Focused)
            {
                gr.FillRectangle(new SolidBrush(Color.White), LocationPreviousButton.ClientRectangle);
            }

            else
            {
                gr.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), LocationPreviousButton.ClientRectangle);
            }
            gr.DrawString(" Previous ", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.Black), (LocationPreviousButton.Width - x) / 2, (LocationPreviousButton.Height - y) / 2);
            gr.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, LocationPreviousButton.Width - 1, LocationPreviousButton.Height - 1));

            e.Graphics.DrawImage(image, 0, 0);

            image.Dispose();
            gr.Dispose();
        }

        /// <summary>
        /// Same drawing as LocationNextButtonPaint, for the interests page's Next button.
        /// </summary>
        private void InterestsNextButtonPaint(object sender, PaintEventArgs e)
        {

            Bitmap image = new Bitmap(InterestsNextButton.Width, InterestsNextButton.Height);
            Graphics gr = Graphics.FromImage(image);
            int x, y;
            SizeF txtSize = gr.MeasureString(" Next ", PicoSplash.picoModel.paggingFont);
            x = (int)txtSize.Width;
            y = (int)gr.MeasureString(" Next ", PicoSplash.picoModel.paggingFont).Height;
            if (!this.InterestsNextButton.Focused)
            {
                gr.FillRectangle(new SolidBrush(Color.White), InterestsNextButton.ClientRectangle);
            }

            else
            {
                gr.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), InterestsNextButton.ClientRectangle);
            }
            gr.DrawString(" Next ", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.Black), (InterestsNextButton.Width - x) / 2, (InterestsNextButton.Height - y) / 2);
            gr.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, InterestsNextButton.Width - 1, InterestsNextButton.Height - 1));

            e.Graphics.DrawImage(image, 0, 0);

            image.Dispose();
            gr.Dispose();
        }

        /// <summary>
        /// Same drawing as the other Previous buttons. The frame is drawn before the text here,
        /// which gives the same picture because they do not overlap.
        /// </summary>
        private void InterestsPreviousButtonPaint(object sender, PaintEventArgs e)
        {

            Bitmap image = new Bitmap(InterestsPreviousButton.Width, InterestsPreviousButton.Height);
            Graphics gr = Graphics.FromImage(image);
            int x, y;
            SizeF txtSize = gr.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont);
            x = (int)txtSize.Width;
            y = (int)gr.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont).Height;
            if (!this.InterestsPreviousButton.Focused)
            {
                gr.FillRectangle(new SolidBrush(Color.White), InterestsPreviousButton.ClientRectangle);
            }

            else
            {
                gr.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), InterestsPreviousButton.ClientRectangle);
            }
            gr.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, InterestsPreviousButton.Width - 1, InterestsPreviousButton.Height - 1));

            gr.DrawString(" Previous ", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.Black), (InterestsPreviousButton.Width - x) / 2, (InterestsPreviousButton.Height - y) / 2);

            e.Graphics.DrawImage(image, 0, 0);

            image.Dispose();
            gr.Dispose();
        }

        /// <summary>
        /// Same drawing as LocationNextButtonPaint, for the first page's Next button, with the
        /// frame drawn before the text.
        /// </summary>
        private void InformationNextButtonPaint(object sender, PaintEventArgs e)
        {

            Bitmap image = new Bitmap(InformationNextButton.Width, InformationNextButton.Height);
            Graphics gr = Graphics.FromImage(image);
            int x, y;
            SizeF txtSize = gr.MeasureString(" Next ", PicoSplash.picoModel.paggingFont);
            x = (int)txtSize.Width;
            y = (int)gr.MeasureString(" Next ", PicoSplash.picoModel.paggingFont).Height;
            if (!this.InformationNextButton.Focused)
            {
                gr.FillRectangle(new SolidBrush(Color.White), InformationNextButton.ClientRectangle);
            }

            else
            {
                gr.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), InformationNextButton.ClientRectangle);
            }
            gr.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, InformationNextButton.Width - 1, InformationNextButton.Height - 1));

            gr.DrawString(" Next ", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.Black), (InformationNextButton.Width - x) / 2, (InformationNextButton.Height - y) / 2);

            e.Graphics.DrawImage(image, 0, 0);

            image.Dispose();
            gr.Dispose();
        }

        /// <summary>
        /// Always filled with ActiveCaption. As the only control on the picture page, this button
        /// appears selected at all times.
        /// </summary>
        private void UserImagePreviousButtonPaint(object sender, PaintEventArgs e)
        {

            Bitmap image = new Bitmap(UserImagePreviousButton.Width, UserImagePreviousButton.Height);
            Graphics gr = Graphics.FromImage(image);
            int x, y;
            SizeF txtSize = gr.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont);
            x = (int)txtSize.Width;
            y = (int)gr.MeasureString(" Previous ", PicoSplash.picoModel.paggingFont).Height;

            gr.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), UserImagePreviousButton.ClientRectangle);
            gr.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, UserImagePreviousButton.Width - 1, UserImagePreviousButton.Height - 1));

            gr.DrawString(" Previous ", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.Black), (UserImagePreviousButton.Width - x) / 2, (UserImagePreviousButton.Height - y) / 2);

            e.Graphics.DrawImage(image, 0, 0);

            image.Dispose();
            gr.Dispose();
        }
        #endregion

        #region Seting UI Elements

        /// <summary>
        /// The six page buttons are created, wired and added to their panels in the constructor
        /// rather than in InitializeComponent.
        /// </summary>
        private customPanel InformationNextButton;
        private customPanel LocationNextButton;
        private customPanel LocationPreviousButton;
        private customPanel InterestsNextButton;
        private customPanel InterestsPreviousButton;
        private customPanel UserImagePreviousButton;

        /// <summary>
        /// Set once in the constructor from the measured captions, then shared by every Next or
        /// Previous button and reused in the layout.
        /// </summary>
        private int PreviousButtonWidth;
        private int NextButtonWidth;
        #endregion

        #region Form Events

        private void LocationPreviousButton_GotFocus(object sender, EventArgs e)
        {
            vScrollBar3.Value = vScrollBar3.Maximum;
            // Repaints the button so it switches to the focused colour.
            LocationPreviousButton.Invalidate();
        }

        /// <summary>
        /// Return goes back to the personal details page and focuses the user name box. Right moves
        /// to the Next button on the same row. Left and Up both return to the Zip Code box above.
        /// </summary>
        private void LocationPreviousButton_KeyDown(object sender, KeyEventArgs e)
        {

            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.InformationPanel.Visible = true;
                    this.interestsPanel.Visible = false;
                    this.LocationPanel.Visible = false;
                    this.UserImagePanel.Visible = false;
                    this.vScrollBar1.BringToFront();
                    this.vScrollBar2.SendToBack();
                    this.vScrollBar3.SendToBack();
                    UserNameTextBox.Focus();
                    break;

                // Both buttons are invalidated, so one loses its highlight and the other gains it.
                case Keys.Right:
                    LocationNextButton.Focus();
                    LocationNextButton.Invalidate();
                    LocationPreviousButton.Invalidate();
                    break;

                case Keys.Left:
                    ZipCodeTextBox.Focus();
                    LocationPreviousButton.Invalidate();
                    break;

                case Keys.Up:
                    ZipCodeTextBox.Focus();
                    LocationPreviousButton.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Repaints so the focused colour appears. The rest of the handler adjusts a scroll bar
        /// before the repaint.
        /// </summary>
        private void LocationNextButton_GotFocus(object sender, EventArgs e)
        {
            vScrollBar3.Value = vScrollBar3.Maximum;
            LocationNextButton.Invalidate();
        }

        /// <summary>
        /// Return moves forward to the interests page and focuses About Me. Left moves to Previous,
        /// and Up returns to Zip Code. There is no Right case because Next is the rightmost button.
        /// </summary>
        private void LocationNextButton_KeyDown(object sender, KeyEventArgs e)
        {

            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.InformationPanel.Visible = false;
                    this.interestsPanel.Visible = true;
                    this.LocationPanel.Visible = false;
                    this.UserImagePanel.Visible = false;
                    this.vScrollBar1.SendToBack();
                    this.vScrollBar2.SendToBack();
                    this.vScrollBar3.BringToFront();
                    AboutMeTextBox.Focus();
                    break;

                case Keys.Left:
                    LocationPreviousButton.Focus();
                    LocationPreviousButton.Invalidate();
                    LocationNextButton.Invalidate();
                    break;

                case Keys.Up:
                    ZipCodeTextBox.Focus();
                    LocationNextButton.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Repaints so the focused colour appears. The scroll bar change before it runs first.
        /// </summary>
        private void InterestsPreviousButton_GotFocus(object sender, EventArgs e)
        {
            vScrollBar2.Value = vScrollBar2.Maximum;
            InterestsPreviousButton.Invalidate();
        }

        /// <summary>
        /// Return moves back to the location page and focuses City. Right moves to Next. Left and
        /// Up return to Organization, the last field on the interests page.
        /// </summary>
        private void InterestsPreviousButton_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.InformationPanel.Visible = false;
                    this.interestsPanel.Visible = false;
                    this.LocationPanel.Visible = true;
                    this.UserImagePanel.Visible = false;
                    this.vScrollBar1.SendToBack();
                    this.vScrollBar2.BringToFront();
                    this.vScrollBar3.SendToBack();
                    CityTextBox.Focus();
                    break;

                case Keys.Right:
                    InterestsNextButton.Focus();
                    InterestsNextButton.Invalidate();
                    InterestsPreviousButton.Invalidate();
                    break;

                case Keys.Left:
                    OrganizationTextBox.Focus();
                    InterestsPreviousButton.Invalidate();
                    break;

                case Keys.Up:
                    OrganizationTextBox.Focus();
                    InterestsPreviousButton.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Repaints so the focused colour appears.
        /// </summary>
        private void InterestsNextButton_GotFocus(object sender, EventArgs e)
        {
            vScrollBar2.Value = vScrollBar2.Maximum;
            InterestsNextButton.Invalidate();
        }

        /// <summary>
        /// Return moves to the picture page. Left moves to Previous and Up returns to Organization.
        /// </summary>
        private void InterestsNextButton_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.InformationPanel.Visible = false;
                    this.interestsPanel.Visible = false;
                    this.LocationPanel.Visible = false;
                    this.UserImagePanel.Visible = true;
                    this.vScrollBar1.SendToBack();
                    this.vScrollBar2.SendToBack();
                    this.vScrollBar3.SendToBack();
                    UserImagePreviousButton.Focus();

                    // The picture page is the last page, so Next is disabled and Previous enabled,
                    // matching what menuItem6_Click does for the same step.
                    menuItem6.Enabled = false;
                    menuItem7.Enabled = true;
                    break;

                case Keys.Left:
                    InterestsPreviousButton.Focus();
                    InterestsPreviousButton.Invalidate();
                    InterestsNextButton.Invalidate();
                    break;

                case Keys.Up:
                    OrganizationTextBox.Focus();
                    InterestsNextButton.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// The first page's Next button sits on the last row, so the first page's bar is set to its
        /// end to bring the button into view before it repaints.
        /// </summary>
        private void InformationNextButton_GotFocus(object sender, EventArgs e)
        {
            vScrollBar1.Value = vScrollBar1.Maximum;
            InformationNextButton.Invalidate();
        }

        /// <summary>
        /// Return moves to the location page and focuses City. Up returns to the mobile number box.
        /// Other keys do nothing, since this is the page's only button.
        /// </summary>
        private void InformationNextButton_KeyDown(object sender, KeyEventArgs e)
        {

            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.InformationPanel.Visible = false;
                    this.interestsPanel.Visible = false;
                    this.LocationPanel.Visible = true;
                    this.UserImagePanel.Visible = false;
                    this.vScrollBar1.SendToBack();
                    this.vScrollBar2.BringToFront();
                    this.vScrollBar3.SendToBack();
                    // Leaving the first page enables Previous, which the constructor disabled.
                    menuItem7.Enabled = true;
                    CityTextBox.Focus();
                    break;

                case Keys.Up:
                    MobileNumberTextBox.Focus();
                    InformationNextButton.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Replaces the window title, all seven menu captions and every field label with strings
        /// from picoResourceManager by key. Field contents are left untouched.
        /// </summary>
        private void UpdateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("EditUserProfileTitle");

            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("SaveMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("ChangeUserpasswordMenue");
            menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("ChangeUserImageMenue");
            menuItem5.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");
            menuItem6.Text = PicoSplash.picoModel.picoResourceManager.GetString("NextMenue");
            menuItem7.Text = PicoSplash.picoModel.picoResourceManager.GetString("PreviousMenue");


            this.UserNameLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("UserNameLabel");
            this.FirstNameLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("FirstNameLabel");
            this.LastNameLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("LastNameLabel");
            this.EmailLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("EmailLabel");
            this.MobileNumberLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("MobileLabel");
            this.CityLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CityLabel");
            this.CountryLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("CountryLabel");
            this.ZipCodeLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("ZipCodeLabel");
            this.StateLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("StateLabel");
            this.TimeZoneLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("TimeZoneLabel");
            this.InterestsLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("InterestsLabel");
            this.AboutMeLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("AboutMeLabel");
            this.HomePageLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("HomePageLabel");
            this.BirthdayLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("BirthdayLabel");
            this.GenderLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("GenderLabel");
            this.OccupationLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("OccupationLabel");
            this.OrganizationLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("OrganizationLabel");

            this.OldPasswordLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("OldPasswordLabel");
            this.NewPasswordLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("NewPasswordLabel");
            this.ConfirmPasswordLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("ConfirmPasswordLabel");
        }
        #endregion

        #region UserProfile Scrollbar Events

        /// <summary>
        /// Shifts the first page up by one step per scroll value. A step is two label heights plus
        /// 15 units. At 96 DPI, labels are 19 pixels high and 15 units is 14 pixels, so a step is
        /// 52 pixels and a value of 1 sets Top to -52. The page moves rather than the form
        /// scrolling.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            Graphics graphics = CreateGraphics();
            float xRatio = graphics.DpiX / 100;
            float yRatio = graphics.DpiY / 100;

            graphics.Dispose();

            InformationPanel.Top = -vScrollBar1.Value * (2 * UserNameLabel.Height + (int)(15 * yRatio));
        }

        /// <summary>
        /// The user name box is at the top of the page, so focusing it scrolls back to the start.
        /// </summary>
        private void UserNameTextBox_GotFocus(object sender, System.EventArgs e)
        {
            vScrollBar1.Value = 0;
        }
        /// <summary>
        /// In panel coordinates, the visible area runs from -InformationPanel.Top down to Height -
        /// InformationPanel.Top. A field whose bottom is below that range scrolls the page down one
        /// step, and one above it scrolls the page up one step, so each focus change moves by at
        /// most one row.
        /// </summary>
        private void FirstNameTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - InformationPanel.Top)
                this.vScrollBar1.Value += 1;
            if (((Control)(sender)).Bottom < -InformationPanel.Top)
                this.vScrollBar1.Value -= 1;
        }

        private void LastNameTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - InformationPanel.Top)
                this.vScrollBar1.Value += 1;
            if (((Control)(sender)).Bottom < -InformationPanel.Top)
                this.vScrollBar1.Value -= 1;
        }

        private void EmailTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - InformationPanel.Top)
                this.vScrollBar1.Value += 1;
            if (((Control)(sender)).Bottom < -InformationPanel.Top)
                this.vScrollBar1.Value -= 1;
        }

        private void MobileNumberTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - InformationPanel.Top)
                this.vScrollBar1.Value += 1;
            if (((Control)(sender)).Bottom < -InformationPanel.Top)
                this.vScrollBar1.Value -= 1;
        }

        /// <summary>
        /// Same step calculation as vScrollBar1_ValueChanged, applied to the interests page and the
        /// height of its About Me label.
        /// </summary>
        private void vScrollBar3_ValueChanged(object sender, System.EventArgs e)
        {
            Graphics graphics = CreateGraphics();
            float xRatio = graphics.DpiX / 100;
            float yRatio = graphics.DpiY / 100;

            graphics.Dispose();

            interestsPanel.Top = -vScrollBar3.Value * (2 * AboutMeLabel.Height + (int)(15 * yRatio));
        }


        /// <summary>
        /// Same step calculation, applied to the location page and the height of its City label.
        /// </summary>
        private void vScrollBar2_ValueChanged(object sender, System.EventArgs e)
        {
            Graphics graphics = CreateGraphics();
            float xRatio = graphics.DpiX / 100;
            float yRatio = graphics.DpiY / 100;

            graphics.Dispose();


            this.LocationPanel.Top = -vScrollBar2.Value * (2 * CityLabel.Height + (int)(15 * yRatio));
        }

        #endregion

        #region LocationPanel Events

        /// <summary>
        /// City is the first location field, so focusing it scrolls the page back to the top.
        /// </summary>
        private void CityTextBox_GotFocus(object sender, System.EventArgs e)
        {
            vScrollBar2.Value = 0;
        }

        /// <summary>
        /// Uses the same visible-range test as the first page's fields, measured against
        /// LocationPanel.Top and moving vScrollBar2.
        /// </summary>
        private void CountryTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - LocationPanel.Top)
                this.vScrollBar2.Value += 1;
            if (((Control)(sender)).Bottom < -LocationPanel.Top)
                this.vScrollBar2.Value -= 1;
        }

        private void StateTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - LocationPanel.Top)
                this.vScrollBar2.Value += 1;
            if (((Control)(sender)).Bottom < -LocationPanel.Top)
                this.vScrollBar2.Value -= 1;
        }

        private void TimeZoneTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - LocationPanel.Top)
                this.vScrollBar2.Value += 1;
            if (((Control)(sender)).Bottom < -LocationPanel.Top)
                this.vScrollBar2.Value -= 1;
        }

        /// <summary>
        /// Uses the bar's full range, so the field and the buttons below it come into view.
        /// </summary>
        private void ZipCodeTextBox_GotFocus(object sender, System.EventArgs e)
        {
            vScrollBar2.Value = vScrollBar2.Maximum;
        }

        #endregion

        #region interestsPanel Events

        /// <summary>
        /// About Me is the first interests field, so focusing it resets the interests page to its
        /// top.
        /// </summary>
        private void AboutMeTextBox_GotFocus(object sender, System.EventArgs e)
        {
            vScrollBar3.Value = 0;
        }

        /// <summary>
        /// Uses the same one-step visible-range test against interestsPanel.Top, moving
        /// vScrollBar3. The Gender, Home Page, Interests and Occupation handlers below repeat it.
        /// </summary>
        private void BirthdayPicker_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - interestsPanel.Top)
                this.vScrollBar3.Value += 1;
            if (((Control)(sender)).Bottom < -interestsPanel.Top)
                this.vScrollBar3.Value -= 1;
        }
        private void GenderTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - interestsPanel.Top)
                this.vScrollBar3.Value += 1;
            if (((Control)(sender)).Bottom < -interestsPanel.Top)
                this.vScrollBar3.Value -= 1;
        }
        private void HomePageTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - interestsPanel.Top)
                this.vScrollBar3.Value += 1;
            if (((Control)(sender)).Bottom < -interestsPanel.Top)
                this.vScrollBar3.Value -= 1;
        }

        private void interestsTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - interestsPanel.Top)
                this.vScrollBar3.Value += 1;
            if (((Control)(sender)).Bottom < -interestsPanel.Top)
                this.vScrollBar3.Value -= 1;
        }

        private void OccupationTextBox_GotFocus(object sender, System.EventArgs e)
        {
            if (((Control)(sender)).Bottom > Height - interestsPanel.Top)
                this.vScrollBar3.Value += 1;
            if (((Control)(sender)).Bottom < -interestsPanel.Top)
                this.vScrollBar3.Value -= 1;
        }

        /// <summary>
        /// Organization is the last interests field, so focusing it jumps to the end of the range.
        /// </summary>
        private void OrganizationTextBox_GotFocus(object sender, System.EventArgs e)
        {
            vScrollBar3.Value = vScrollBar3.Maximum;
        }

        #endregion

        /// <summary>
        /// Puts focus on the user name box when the form first appears, which keeps the first page
        /// scrolled to its top.
        /// </summary>
        private void SignUpUserProfile_Load(object sender, System.EventArgs e)
        {
            UserNameTextBox.Focus();
        }

        #region Form's Menue Items

        /// <summary>
        /// Save. In password mode it checks the three password fields and asks the service to
        /// change the password, then returns to the profile pages without closing. Otherwise it
        /// validates the profile, uploads changed fields and any new picture, reports the outcome,
        /// shows the dashboard and closes the form.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            if (passwordViewed)
            {
                // PassValidateInput only checks that all three boxes are filled. The match with
                // the stored password and between the new and confirm boxes is checked inside.
                if (PassValidateInput())
                {
                    // The form is disabled and the wait cursor shown while the service call runs.
                    // Both are restored after the try block, whatever happens inside it.
                    Enabled = false;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        //check old password
                        if (!OldPasswordTextBox.Text.Equals(PicoSplash.picoModel.userPassword))
                        {
                            // A wrong old password shows a message and returns focus to that box.
                            // No service call is made on this path.
                            DialogResult passrslt = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PasswordNotCorrectMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                            if (passrslt == DialogResult.OK)
                            {
                                OldPasswordTextBox.Focus();
                            }
                        }

                        else
                        {
                            // New and confirm must match exactly, with a case-sensitive
                            // comparison, before the service is asked to change anything.
                            if (NewPasswordTextBox.Text.Equals(ConfirmPasswordTextBox.Text))
                            {
                                //send the request to host to update the password
                                int errorfound = 0;
                                string usertoken = "";
                                PicoBlogger.picobloggerWebService.PicoWebservice30 webService = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                                try
                                {
                                    // The call takes the provider ID, the user's Id, the current
                                    // token and the new password, and returns a new token through
                                    // usertoken. A result of 0 means success.
                                    errorfound = webService.UpdateUserPassword(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userProfile.Id, PicoSplash.picoModel.userToken, NewPasswordTextBox.Text, out usertoken);

                                }
                                catch (Exception exeption)
                                {
                                }
                                //if fails display messge that password can not be updated
                                if (errorfound == 0)
                                {
                                    // The stored password and token are replaced together, saved
                                    // and told to the helper on 15040 as sign-in does, so later
                                    // service calls (after a restart too) and the helper use the
                                    // new token. A refused connection ends in the catch below.
                                    PicoSplash.picoModel.userPassword = this.NewPasswordTextBox.Text;
                                    PicoSplash.picoModel.userToken = usertoken;
                                    PicoSplash.picoModel.picoDb.SaveUserInfo();
                                    System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient("127.0.0.1", 15040);
                                    System.Net.Sockets.NetworkStream networkStream = tcpClient.GetStream();
                                    // Sends a single byte and then blocks until one byte comes
                                    // back, so the helper has acknowledged before the connection
                                    // is closed.
                                    networkStream.WriteByte(System.Convert.ToByte('T'));
                                    networkStream.ReadByte();
                                    tcpClient.Close();
                                    networkStream.Close();

                                }
                                else
                                {
                                    // The stored password and token are kept unchanged when the
                                    // service reports an error.
                                    DialogResult passrslt = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PasswordNotUpdatedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                                }

                            }
                            else
                            {
                                // Mismatched new and confirm passwords show a message and focus
                                // the new password box.
                                DialogResult passrslt = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PasswordDoNotMatch"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                                if (passrslt == DialogResult.OK)
                                {
                                    NewPasswordTextBox.Focus();
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Restores the form before leaving password mode, so the steps below run
                    // whether the change succeeded or not.
                    Enabled = true;
                    Cursor.Current = Cursors.Default;

                    // Once all three boxes were filled, the form always leaves the password page
                    // and returns to the first page, whatever the result was. passwordViewed is
                    // cleared so the next Save works on the profile.
                    PasswordPanel.Visible = false;
                    this.passwordViewed = false;

                    this.InformationPanel.Visible = true;
                    this.interestsPanel.Visible = false;
                    this.LocationPanel.Visible = false;
                    this.UserImagePanel.Visible = false;
                    this.passwordViewed = false;

                    this.vScrollBar1.BringToFront();
                    this.vScrollBar2.SendToBack();
                    this.vScrollBar3.SendToBack();
                    menuItem3.Enabled = true;
                    menuItem4.Enabled = true;
                    menuItem6.Enabled = true;
                    menuItem7.Enabled = true;
                    // Focus goes to the old password box even though its panel is now hidden.
                    this.OldPasswordTextBox.Focus();

                    // Puts back the title and Save caption that menuItem3_Click replaced with the
                    // password texts.
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("EditUserProfileTitle");
                    menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("SaveMenue");
                }

                else
                {
                    // Shown when any password box is empty. The password page stays open with
                    // focus on the old password.
                    DialogResult result2 = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EditUserMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                    if (result2 == DialogResult.OK)
                    {
                        this.OldPasswordTextBox.Focus();
                    }
                }
            }

            else
            {

                // Email and mobile number are required. Without them, nothing is sent and the form
                // stays open.
                if (this.ValidateInput())
                {
                    Enabled = false;
                    // The Save item is disabled separately from the form so it cannot be chosen
                    // again while uploads run.
                    menuItem1.Enabled = false;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        // The parsed number is not kept; the call exists so that a bad time zone
                        // throws into the catch at the end. "abc" or "5.5" throws FormatException
                        // and a value beyond the int range throws OverflowException, while "-5"
                        // passes.
                        if (this.TimeZoneTextBox.Text != "")
                            int.Parse(this.TimeZoneTextBox.Text);

                        // Skips the profile upload when no field differs from the stored profile.
                        // A picture change alone then uploads only the picture.
                        if (OthersUpdated())
                        {
                            int errorfound = 0;
                            try
                            {
                                PicoBlogger.picobloggerWebService.PicoWebservice30 webService = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                                // Sends the profile built from the form fields. A return of 0
                                // means the service accepted it.
                                errorfound = webService.UpdateUserProfile(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, GetNewUserProfile());

                            }
                            catch (Exception exeption)
                            {
                                // An exception from the call counts as a failure, the same as a
                                // non-zero result.
                                errorfound = 1;
                            }
                            //if fails show the errror
                            if (errorfound == 0)
                            {
                                // The local profile and database are updated only after the
                                // service reports success.
                                UpdateUserProfile();
                            }
                            else
                            {
                                DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ProfileNotUpdatedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                                // Marks that something failed, which suppresses the success
                                // message at the end.
                                this.NoErrorFound = false;
                            }
                        }

                        // Runs independently of the profile upload, so a failed profile update
                        // does not stop the picture upload.
                        if (this.UserImageUpdated)
                        {
                            int errorfound = 0;
                            PicoBlogger.picobloggerWebService.Attachment attachment = new PicoBlogger.picobloggerWebService.Attachment();

                            // The whole picked file is read into one array sized by the stream
                            // length, and the stream is closed before the upload.
                            FileStream blogAttachmentStream = new FileStream(UserImageUrl, FileMode.Open);
                            byte[] byteBlogAttachmetsObject = new byte[blogAttachmentStream.Length];
                            blogAttachmentStream.Read(byteBlogAttachmetsObject, 0, (int)blogAttachmentStream.Length);
                            attachment.Data = byteBlogAttachmetsObject;

                            blogAttachmentStream.Close();
                            PicoBlogger.picobloggerWebService.PicoWebservice30 webService = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                            try
                            {
                                errorfound = webService.UpdateUserProfilePhoto(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, attachment);
                            }
                            catch (Exception)
                            {
                                errorfound = 1;
                            }
                            if (errorfound == 0)
                            {
                                // FileMode.Create replaces any earlier file. The thumbnail shown
                                // in the box is written as a BMP under the path the constructor
                                // reads on the next open.
                                FileStream fileStream = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\Users\\" + PicoSplash.picoModel.userProfile.Name, FileMode.Create);
                                UserImageBox.Image.Save(fileStream, ImageFormat.Bmp);

                                fileStream.Close();
                            }
                            else
                            {
                                DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("PhotonotUpdatedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                                // A failed picture upload leaves the stored picture file unchanged
                                // and suppresses the success message.
                                this.NoErrorFound = false;
                            }
                        }
                    }
                    catch
                    {
                        // Any exception that escapes the try block ends here and shows the time
                        // zone message. The int.Parse check above is what sends a bad time zone to
                        // this point. The handler then returns before the dashboard is shown.
                        DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("TimeZoneErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                        if (result == DialogResult.OK)
                        {
                            TimeZoneTextBox.Focus();
                        }
                        // The form stays open with the edits, so the time zone can be corrected.
                        Cursor.Current = Cursors.Default;
                        Enabled = true;
                        menuItem1.Enabled = true;
                        return;
                    }

                    Cursor.Current = Cursors.Default;
                    Enabled = true;
                    // The success message appears only when neither upload failed. Both outcomes
                    // continue to the dashboard and close the form.
                    if (NoErrorFound)
                    {
                        DialogResult updateResult = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ProfileUpdatedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                    menuItem1.Enabled = true;
                    try
                    {
                        // Shows the dashboard kept in the model. Any exception from doing so is
                        // ignored, so the form still closes.
                        PicoSplash.picoModel.dashBoard.Show();
                    }
                    catch (Exception)
                    {

                    }
                    this.Close();
                }

                else
                {
                    // Shown when email or mobile number is empty. Focus is not moved.
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EditUserMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// True only when the old, new and confirm boxes are all non-empty. It does not compare
        /// them.
        /// </summary>
        private bool PassValidateInput()
        {
            if (this.OldPasswordTextBox.Text.Equals("") || this.NewPasswordTextBox.Text.Equals("") || this.ConfirmPasswordTextBox.Text.Equals(""))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Switches to the picture page (the last page, so Next is disabled and Previous enabled)
        /// before opening the picture picker.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            InformationPanel.Visible = false;
            interestsPanel.Visible = false;
            LocationPanel.Visible = false;
            this.UserImagePanel.Visible = true;
            this.vScrollBar1.SendToBack();
            this.vScrollBar2.SendToBack();
            this.vScrollBar3.SendToBack();

            menuItem6.Enabled = false;
            menuItem7.Enabled = true;
            
            SelectPictureDialog openFileDialog = new SelectPictureDialog();
            openFileDialog.InitialDirectory = "\\My Documents\\My Pictures";
            openFileDialog.Owner = this;
            // The picker may also take a new photo with the camera. Its starting folder is the
            // device's My Pictures.
            openFileDialog.CameraAccess = true;

            if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                try
                {
                    // The chosen file goes to RefreshUserImage on picoModel.fullUserProfile. Any
                    // exception is ignored, leaving the current picture and flags as they were.
                    PicoSplash.picoModel.fullUserProfile.RefreshUserImage(openFileDialog.FileName);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads the picture at path, scales it with the same bound the constructor uses, and shows
        /// the thumbnail. It then records the path and sets UserImageUpdated so the next Save
        /// uploads the file.
        /// </summary>
        public void RefreshUserImage(string path)
        {
            Graphics graphics = CreateGraphics();
            float xRatio = graphics.DpiX / 100;
            float yRatio = graphics.DpiY / 100;

            graphics.Dispose();

            Bitmap miniBitmap = PicoModel.ReadBitmap(path);

            Size size;
            // Uses the same 160 by 120 unit bound as the constructor, so a new picture fits the
            // box the same way the stored one does.
            PicoSplash.picoModel.CalculateWithAspectRatio(new Size(miniBitmap.Width, miniBitmap.Height), new Size((int)(160 * yRatio), (int)(120 * xRatio)), out size);

            Image image = PicoModel.GetThumbnailImage(miniBitmap, size.Width, size.Height);
            UserImageBox.Image= image;

            miniBitmap.Dispose();
            // The flags are set only after the bitmap was read and scaled. An unreadable file
            // throws before Save is ever asked to upload it.
            UserImageUpdated = true;
            UserImageUrl = path;
        }
        /// <summary>
        /// Cancel. On the password page it discards the typed passwords and returns to the first
        /// page with all options enabled. Otherwise it shows the dashboard and closes without
        /// saving anything.
        /// </summary>
        private void menuItem5_Click(object sender, EventArgs e)
        {

            // Reverses what menuItem3_Click changed: the visible panel, the disabled menu items,
            // the title and the Save caption.
            if (passwordViewed)
            {
                this.PasswordPanel.Visible = false;
                this.InformationPanel.Visible = true;
                this.interestsPanel.Visible = false;
                this.LocationPanel.Visible = false;
                this.UserImagePanel.Visible = false;
                this.passwordViewed = false;

                this.vScrollBar1.BringToFront();
                this.vScrollBar2.SendToBack();
                this.vScrollBar3.SendToBack();
                menuItem3.Enabled = true;
                menuItem4.Enabled = true;
                menuItem6.Enabled = true;
                menuItem7.Enabled = true;

                OldPasswordTextBox.Focus();

                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("EditUserProfileTitle");
                this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("SaveMenue");
            }

            else
            {
                // Any exception from showing the dashboard is ignored so the form still closes.
                try
                {
                    PicoSplash.picoModel.dashBoard.Show();
                }
                catch (Exception)
                {

                }
                this.Close();
            }
        }
        #endregion

        #region Required Method Informations

        /// <summary>
        /// Only email and mobile number are required. Every other field may be left empty.
        /// </summary>
        private bool ValidateInput()
        {
            if (this.EmailTextBox.Text == string.Empty)
                return false;

            if (this.MobileNumberTextBox.Text == string.Empty)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true as soon as any form value differs from the stored profile, checking fields
        /// in a fixed order. It returns false only when all of them match. Text boxes are compared
        /// by case-sensitive string equality.
        /// </summary>
        private bool OthersUpdated()
        {
            if (!this.EmailTextBox.Text.Equals(PicoSplash.picoModel.userProfile.Email))
                return true;

            if (!this.MobileNumberTextBox.Text.Equals(PicoSplash.picoModel.userProfile.MobileNumber))
                return true;

            if (!this.FirstNameTextBox.Text.Equals(PicoSplash.picoModel.userProfile.FirstName))
                return true;

            if (!this.LastNameTextBox.Text.Equals(PicoSplash.picoModel.userProfile.LastName))
                return true;

            if (!this.CityTextBox.Text.Equals(PicoSplash.picoModel.userProfile.City))
                return true;

            if (!this.CountryTextBox.Text.Equals(PicoSplash.picoModel.userProfile.Country))
                return true;

            if (!this.ZipCodeTextBox.Text.Equals(PicoSplash.picoModel.userProfile.ZipCode))
                return true;

            if (!this.TimeZoneTextBox.Text.Equals(PicoSplash.picoModel.userProfile.TimeZone))
                return true;

            if (!this.StateTextBox.Text.Equals(PicoSplash.picoModel.userProfile.State))
                return true;

            if (!this.AboutMeTextBox.Text.Equals(PicoSplash.picoModel.userProfile.AboutMe))
                return true;

            // The birthday is compared in the same yyyyMMdd form that Save stores, for example
            // "19800307" for 7 March 1980.
            if (!this.BirthdayPicker.Value.ToString("yyyyMMdd").Equals(PicoSplash.picoModel.userProfile.Birthday))
                return true;

            if (!this.HomePageTextBox.Text.Equals(PicoSplash.picoModel.userProfile.Homepage))
                return true;

            if (!this.interestsTextBox.Text.Equals(PicoSplash.picoModel.userProfile.Interests))
                return true;

            if (!this.OccupationTextBox.Text.Equals(PicoSplash.picoModel.userProfile.Occupation))
                return true;

            if (!this.OrganizationTextBox.Text.Equals(PicoSplash.picoModel.userProfile.Organization))
                return true;

            // Unspecified is index 0 in the box but is stored as 3. A stored 3 with index 0
            // therefore counts as unchanged, while a stored 1 with index 2 counts as changed.
            if (this.GenderComboBox.SelectedIndex != PicoSplash.picoModel.userProfile.Gender)
                if (!(this.GenderComboBox.SelectedIndex == 0 && PicoSplash.picoModel.userProfile.Gender == 3))
                    return true;

            return false;
        }

        /// <summary>
        /// Copies every form field into PicoSplash.picoModel.userProfile with the same conversions
        /// GetNewUserProfile uses, then saves it. Save calls it only after the service accepted the
        /// profile.
        /// </summary>
        private void UpdateUserProfile()
        {
            PicoSplash.picoModel.userProfile.Name = this.UserNameTextBox.Text;
            PicoSplash.picoModel.userProfile.FirstName = this.FirstNameTextBox.Text;
            PicoSplash.picoModel.userProfile.LastName = this.LastNameTextBox.Text;
            PicoSplash.picoModel.userProfile.Email = this.EmailTextBox.Text;
            PicoSplash.picoModel.userProfile.MobileNumber = this.MobileNumberTextBox.Text;
            PicoSplash.picoModel.userProfile.City = this.CityTextBox.Text;
            PicoSplash.picoModel.userProfile.Country = this.CountryTextBox.Text;
            PicoSplash.picoModel.userProfile.ZipCode = this.ZipCodeTextBox.Text;
            // An empty box becomes 0, the same value the constructor shows as empty. A non-empty
            // value has already passed int.Parse in Save.
            if (this.TimeZoneTextBox.Text != "")
                PicoSplash.picoModel.userProfile.TimeZone = Convert.ToInt32(this.TimeZoneTextBox.Text);
            else
                PicoSplash.picoModel.userProfile.TimeZone = 0;
            PicoSplash.picoModel.userProfile.State = this.StateTextBox.Text;
            PicoSplash.picoModel.userProfile.Organization = this.OrganizationTextBox.Text;
            PicoSplash.picoModel.userProfile.Occupation = this.OccupationTextBox.Text;
            PicoSplash.picoModel.userProfile.Interests = this.interestsTextBox.Text;
            PicoSplash.picoModel.userProfile.AboutMe = this.AboutMeTextBox.Text;
            PicoSplash.picoModel.userProfile.Homepage = this.HomePageTextBox.Text;
            PicoSplash.picoModel.userProfile.Birthday = this.BirthdayPicker.Value.ToString("yyyyMMdd");
            // Index 0 (Unspecified) is stored as 3, while Male and Female keep their index, 1 and
            // 2.
            if (this.GenderComboBox.SelectedIndex == 0)
                PicoSplash.picoModel.userProfile.Gender = 3;
            else
                PicoSplash.picoModel.userProfile.Gender = this.GenderComboBox.SelectedIndex;

            // Persists the updated profile so it is loaded again the next time.
            PicoSplash.picoModel.picoDb.SaveUserInfo();
        }

        /// <summary>
        /// Builds the User sent to UpdateUserProfile from the current fields, with the same time
        /// zone, birthday and gender conversions as UpdateUserProfile. The object starts from
        /// picoModel.userProfile, so fields this form does not edit carry their stored values.
        /// </summary>
        private PicoBlogger.picobloggerWebService.User GetNewUserProfile()
        {
            PicoBlogger.picobloggerWebService.User userProfile = new PicoBlogger.picobloggerWebService.User();

            userProfile = PicoSplash.picoModel.userProfile;

            userProfile.Name = this.UserNameTextBox.Text;
            userProfile.FirstName = this.FirstNameTextBox.Text;
            userProfile.LastName = this.LastNameTextBox.Text;
            userProfile.Email = this.EmailTextBox.Text;
            userProfile.MobileNumber = this.MobileNumberTextBox.Text;
            userProfile.City = this.CityTextBox.Text;
            userProfile.Country = this.CountryTextBox.Text;
            userProfile.ZipCode = this.ZipCodeTextBox.Text;
            if (this.TimeZoneTextBox.Text != "")
                userProfile.TimeZone = Convert.ToInt32(this.TimeZoneTextBox.Text);
            else
                userProfile.TimeZone = 0;
            userProfile.State = this.StateTextBox.Text;
            userProfile.Organization = this.OrganizationTextBox.Text;
            userProfile.Occupation = this.OccupationTextBox.Text;
            userProfile.Interests = this.interestsTextBox.Text;
            userProfile.AboutMe = this.AboutMeTextBox.Text;
            userProfile.Homepage = this.HomePageTextBox.Text;
            // The birthday goes out in yyyyMMdd form, the same form the constructor parses.
            userProfile.Birthday = this.BirthdayPicker.Value.ToString("yyyyMMdd");
            if (this.GenderComboBox.SelectedIndex == 0)
                userProfile.Gender = 3;
            else
                userProfile.Gender = this.GenderComboBox.SelectedIndex;

            return userProfile;
        }
        #endregion

        /// <summary>
        /// Enters password mode by showing the password page over the others and setting
        /// passwordViewed, which Save and Cancel check.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            this.PasswordPanel.Visible = true;
            this.InformationPanel.Visible = false;
            this.interestsPanel.Visible = false;
            this.LocationPanel.Visible = false;
            this.UserImagePanel.Visible = false;
            this.passwordViewed = true;

            this.vScrollBar1.SendToBack();
            this.vScrollBar2.SendToBack();
            this.vScrollBar3.SendToBack();
            // Page navigation and picture changes are disabled while the password page is open.
            // Save or Cancel re-enable them on the way out.
            menuItem3.Enabled = false;
            menuItem4.Enabled = false;
            menuItem6.Enabled = false;
            menuItem7.Enabled = false;
            this.OldPasswordTextBox.Focus();
            // Save is relabelled and the title changed so the user can see that Save now changes
            // the password.
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("ChangePasswordMenue");
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("ChangePasswordTitle");
        }

        /// <summary>
        /// Next. It moves one page forward based on which page is visible, going from details to
        /// location to interests to picture. Nothing happens when the picture or password page is
        /// showing.
        /// </summary>
        private void menuItem6_Click(object sender, EventArgs e)
        {
            // The page is detected from panel visibility, so these checks must run in order from
            // first to last page.
            if (InformationPanel.Visible)
            {
                this.InformationPanel.Visible = false;
                this.interestsPanel.Visible = false;
                this.LocationPanel.Visible = true;
                this.UserImagePanel.Visible = false;
                this.vScrollBar1.SendToBack();
                this.vScrollBar2.BringToFront();
                this.vScrollBar3.SendToBack();
                menuItem7.Enabled = true;
                this.CityTextBox.Focus();

            }

            else if (LocationPanel.Visible)
            {
                this.InformationPanel.Visible = false;
                this.interestsPanel.Visible = true;
                this.LocationPanel.Visible = false;
                this.UserImagePanel.Visible = false;
                this.vScrollBar1.SendToBack();
                this.vScrollBar2.SendToBack();
                this.vScrollBar3.BringToFront();
                AboutMeTextBox.Focus();
            }

            else if (interestsPanel.Visible)
            {
                this.InformationPanel.Visible = false;
                this.interestsPanel.Visible = false;
                this.LocationPanel.Visible = false;
                this.UserImagePanel.Visible = true;
                this.vScrollBar1.SendToBack();
                this.vScrollBar2.SendToBack();
                this.vScrollBar3.SendToBack();
                // The picture page is the last page, so Next is disabled. Previous is enabled for
                // the way back.
                menuItem6.Enabled = false;
                menuItem7.Enabled = true;
            }
        }

        /// <summary>
        /// Previous. It moves one page back, from picture to interests to location to details.
        /// Nothing happens on the first page or the password page.
        /// </summary>
        private void menuItem7_Click(object sender, EventArgs e)
        {
            if (LocationPanel.Visible)
            {
                this.InformationPanel.Visible = true;
                this.interestsPanel.Visible = false;
                this.LocationPanel.Visible = false;
                this.UserImagePanel.Visible = false;
                // Back on the first page, Previous is disabled again, matching the state the
                // constructor sets.
                menuItem7.Enabled = false;
                this.vScrollBar1.BringToFront();
                this.vScrollBar2.SendToBack();
                this.vScrollBar3.SendToBack();
                FirstNameTextBox.Focus();

            }

            else if (interestsPanel.Visible)
            {
                this.InformationPanel.Visible = false;
                this.interestsPanel.Visible = false;
                this.LocationPanel.Visible = true;
                this.UserImagePanel.Visible = false;
                this.vScrollBar1.SendToBack();
                this.vScrollBar2.BringToFront();
                this.vScrollBar3.SendToBack();
                CityTextBox.Focus();
            }

            else if (UserImagePanel.Visible)
            {
                this.InformationPanel.Visible = false;
                this.interestsPanel.Visible = true;
                this.LocationPanel.Visible = false;
                this.UserImagePanel.Visible = false;
                this.vScrollBar1.SendToBack();
                this.vScrollBar2.SendToBack();
                this.vScrollBar3.BringToFront();
                menuItem6.Enabled = true;
                AboutMeTextBox.Focus();
            }
        }
    }
}
