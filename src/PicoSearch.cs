/*
 * Runs a search screen that asks the web service for members or for posts. A constructor index of
 * 0 picks the member layout, and any other value picks the post layout; only that layout's panel
 * and scroll bar are added to the form. Positions are rescaled at run time from the working area
 * and from the display DPI divided by 100. Ticking the advanced box stacks extra fields in a tall
 * column that scrolls in fixed steps, and focus handlers nudge those steps. Search saves the field
 * values, fetches page 1 and hands it to the shared model; UserPage and PostPage reuse those saved
 * values.
 */
namespace PicoBlogger {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using Microsoft.WindowsMobile.Forms;

    using picobloggerWebService;

    /// <summary>
    /// One form holds two alternative layouts, and the constructor attaches only one of them. The
    /// fields below hold three kinds of state: the layout scale, the last result arrays with their
    /// totals, and the inputs captured at the last Search click.
    /// </summary>
    public class PicoSearch : PicoForm {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// The Back item. UpdateUI replaces its caption with a localized string, and its click
        /// shows the dashboard and closes this form.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.CheckBox AdvUserSearch;
        /// <summary>
        /// Holds the advanced member fields and stays hidden until AdvUserSearch is ticked. It sits
        /// inside AllUserSearchControls, so moving that outer panel's Top also moves every field in
        /// here.
        /// </summary>
        private System.Windows.Forms.Panel AdvUserContrlos;
        private System.Windows.Forms.ComboBox toComboBox;
        private System.Windows.Forms.ComboBox fromComboBox;
        private System.Windows.Forms.CheckBox occupationCheckBox;
        private System.Windows.Forms.CheckBox onlyCheckBox;
        private System.Windows.Forms.CheckBox interestsCheckBox;
        private System.Windows.Forms.ComboBox genderComboBox;
        private System.Windows.Forms.ComboBox sortOrderComboBox;
        private System.Windows.Forms.ComboBox sortByComboBox;
        private System.Windows.Forms.Label sortOrdelabel;
        private System.Windows.Forms.Label sortbyLabel;
        private System.Windows.Forms.Label ageTolabel;
        private System.Windows.Forms.Label ageFromLabel;
        private System.Windows.Forms.Label Genderlabel;
        private System.Windows.Forms.TextBox cityText;
        private System.Windows.Forms.Label cityLabel;
        private System.Windows.Forms.TextBox countrText;
        private System.Windows.Forms.Label countryLabel;
        private System.Windows.Forms.TextBox mobText;
        private System.Windows.Forms.Label mobileLabel;
        private System.Windows.Forms.TextBox nameText;
        private System.Windows.Forms.Label NameLabel;
        /// <summary>
        /// Scrolls the member layout in whole steps. Each unit of Value shifts
        /// AllUserSearchControls up by (int)(55 * yRes) pixels, which is 105 pixels at 192 DPI.
        /// </summary>
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.TextBox keyText;
        private System.Windows.Forms.Label KeyLabel;
        /// <summary>
        /// The outer member panel holds the keyword row, the advanced checkbox and the advanced
        /// panel. vScrollBar1 drives its Top, and AdvUserSearch_CheckStateChanged sets its height.
        /// </summary>
        private System.Windows.Forms.Panel AllUserSearchControls;
        /// <summary>
        /// The post counterpart of AllUserSearchControls. Its Top is driven by vScrollBar2, and its
        /// height changes when AdvPostSearch is ticked.
        /// </summary>
        private System.Windows.Forms.Panel AllPostSearchControls;
        private System.Windows.Forms.CheckBox AdvPostSearch;
        /// <summary>
        /// Scrolls the post layout with the same (int)(55 * yRes) step as vScrollBar1.
        /// </summary>
        private System.Windows.Forms.VScrollBar vScrollBar2;
        private System.Windows.Forms.TextBox postKeyText;
        private System.Windows.Forms.Label postKeyLabel;
        private System.Windows.Forms.Panel AdvPostSearchControl;
        private System.Windows.Forms.ComboBox toDateCombo;
        private System.Windows.Forms.CheckBox includeCheckBox;
        private System.Windows.Forms.ComboBox fromDateCombo;
        private System.Windows.Forms.CheckBox includeBodyCheckBox;
        private System.Windows.Forms.ComboBox sortOrderCombo;
        private System.Windows.Forms.ComboBox sortByCombo;
        private System.Windows.Forms.Label sortOrderPostLabel;
        private System.Windows.Forms.Label sortByPostlabel;
        private System.Windows.Forms.Label toDatelabel;
        private System.Windows.Forms.Label fromDateLabel;
        private System.Windows.Forms.TextBox tagText;
        private System.Windows.Forms.Label tagsLabel;
        /// <summary>
        /// The Search item. Its click runs either a member search or a post search, chosen by the
        /// index the constructor stored.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem2;

        /// <summary>
        /// The service proxy. Every search path assigns a new PicoWebservice30 here just before
        /// calling it, so no connection state carries over between calls.
        /// </summary>
        PicoWebservice30 pico;

        /// <summary>
        /// Holds the number of (int)(xRes * 30)-pixel rows that fit below a (int)(xRes * 23)-pixel
        /// band, and it is set in the constructor. At 192 DPI with a form height of 536 this gives
        /// (536 - 44) / 57 = 8.
        /// </summary>
        int showItemsUser;
        //for textbox panel settings
        float xRes;
        /// <summary>
        /// This value and xRes above hold the display DPI divided by 100, and they scale every
        /// run-time position and size. At 192 DPI both are 1.92, so a 20-unit height becomes
        /// (int)38.4 = 38 pixels. The layout code uses yRes for some horizontal offsets and xRes
        /// for some vertical ones, which gives the same numbers whenever DpiX equals DpiY.
        /// </summary>
        float yRes;

        //For users

        PicoBlogger.picobloggerWebService.User[] users = null;
        /// <summary>
        /// The users field above and this total are filled through the out parameters of
        /// SearchUsers. After a Search click, menuItem2_Click passes both to the shared model.
        /// </summary>
        int totalUsersNumber;
        /// <summary>
        /// Holds the height of the string "12" in the form font plus (int)(6 * yRes). It is
        /// recomputed on every member Search click.
        /// </summary>
        int reduceHeightUser;
        /// <summary>
        /// The result grid size, recomputed at each Search click. Rows times columns is the page
        /// size sent to SearchUsers. Both fields start at 0, so a page request made before any
        /// Search click asks for 0 items.
        /// </summary>
        int maxUserRows;
        int maxUserCoulmn;
        /// <summary>
        /// These hold the age bounds in the form sent to the service. "Unspecified" becomes an
        /// empty string. Otherwise the chosen age text gets a fixed suffix: "0101" for the lower
        /// bound and "1231" for the upper, so choosing 30 gives "300101" or "301231".
        /// </summary>
        string fromAgeUser;
        string toAgeUser;
        //For posts
        int showItemsPost;

        /// <summary>
        /// The last post results and their total, filled through the out parameters of PostSearch
        /// and passed to the model after a post Search click.
        /// </summary>
        PicoBlogger.picobloggerWebService.Post[] posts = null;
        int totalPostNumber;
        /// <summary>
        /// The post grid size, computed the same way as the member grid. Their product is the page
        /// size passed to PostSearch.
        /// </summary>
        int maxPostRows;
        int maxPostCoulmn;
        /// <summary>
        /// Post date bounds built like the member age bounds: empty for index 0, otherwise the
        /// chosen item text with "0101" or "1231" appended.
        /// </summary>
        string fromAgePost;
        string toAgePost;
        //for the saving state
        int index;
        /// <summary>
        /// From here on, the fields hold values copied from the controls when Search is clicked.
        /// UserPage and PostPage read these instead of the controls, so later pages repeat the same
        /// query even if the fields were edited since. The age strings are rebuilt from the current
        /// combo selections each time.
        /// </summary>
        string keyStrUser;
        string nameStrUser;
        string mobStrUser;
        string countrStrUser;
        string cityStrUser;
        string fromAgeStrUser;
        string toAgeStrUser;
        /// <summary>
        /// Combo indices are passed through as integers. Gender is 0 Unspecified, 1 Male and 2
        /// Female. Sort by is 0 to 3 in the order the items were added. Sort order is 0 Ascending
        /// and 1 Descending.
        /// </summary>
        int genderIntUser;
        int sortByIntUser;
        int sortOrderIntUser;
        bool interestsBoolUser;
        bool onlyBoolUser;
        /// <summary>
        /// Records whether the advanced member box was ticked at the last Search. UserPage uses it
        /// to choose between the full argument set and the keyword-only call.
        /// </summary>
        bool AdvSearchBoolUser;
        string postKeyStrPost;
        string tagStrPost;
        bool includeBodyBoolPost;
        bool includeBoolPost;
        /// <summary>
        /// Records whether the advanced post box was ticked at the last Search, which selects the
        /// argument set PostPage sends.
        /// </summary>
        bool AdvSearchBoolPost;
        int sortByIntPost;
        int sortOrderIntPost;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
{
			// The container is disposed only on an explicit Dispose call, not from a finalizer.
			// base.Dispose runs on both paths so the form itself is released.
			if ( disposing
 && components != null)
{
				components.Dispose
();
			}
			base.Dispose
( disposing );
		}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this  method with the code editor.
	/// </summary>
	private void InitializeComponent

() {
            // Creates every control of both layouts up front. The pixel positions and sizes set in
            // this method are starting values; the constructor and the two CheckStateChanged
            // handlers later overwrite them with DPI-scaled ones.
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.AllUserSearchControls = new System.Windows.Forms.Panel();
            this.AdvUserContrlos = new System.Windows.Forms.Panel();
            this.toComboBox = new System.Windows.Forms.ComboBox();
            this.fromComboBox = new System.Windows.Forms.ComboBox();
            this.occupationCheckBox = new System.Windows.Forms.CheckBox();
            this.onlyCheckBox = new System.Windows.Forms.CheckBox();
            this.interestsCheckBox = new System.Windows.Forms.CheckBox();
            this.genderComboBox = new System.Windows.Forms.ComboBox();
            this.sortOrderComboBox = new System.Windows.Forms.ComboBox();
            this.sortByComboBox = new System.Windows.Forms.ComboBox();
            this.sortOrdelabel = new System.Windows.Forms.Label();
            this.sortbyLabel = new System.Windows.Forms.Label();
            this.ageTolabel = new System.Windows.Forms.Label();
            this.ageFromLabel = new System.Windows.Forms.Label();
            this.Genderlabel = new System.Windows.Forms.Label();
            this.cityText = new System.Windows.Forms.TextBox();
            this.cityLabel = new System.Windows.Forms.Label();
            this.countrText = new System.Windows.Forms.TextBox();
            this.countryLabel = new System.Windows.Forms.Label();
            this.mobText = new System.Windows.Forms.TextBox();
            this.mobileLabel = new System.Windows.Forms.Label();
            this.nameText = new System.Windows.Forms.TextBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.AdvUserSearch = new System.Windows.Forms.CheckBox();
            this.keyText = new System.Windows.Forms.TextBox();
            this.KeyLabel = new System.Windows.Forms.Label();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.AllPostSearchControls = new System.Windows.Forms.Panel();
            this.postKeyText = new System.Windows.Forms.TextBox();
            this.postKeyLabel = new System.Windows.Forms.Label();
            this.AdvPostSearchControl = new System.Windows.Forms.Panel();
            this.toDateCombo = new System.Windows.Forms.ComboBox();
            this.includeCheckBox = new System.Windows.Forms.CheckBox();
            this.fromDateCombo = new System.Windows.Forms.ComboBox();
            this.includeBodyCheckBox = new System.Windows.Forms.CheckBox();
            this.sortOrderCombo = new System.Windows.Forms.ComboBox();
            this.sortByCombo = new System.Windows.Forms.ComboBox();
            this.sortOrderPostLabel = new System.Windows.Forms.Label();
            this.sortByPostlabel = new System.Windows.Forms.Label();
            this.toDatelabel = new System.Windows.Forms.Label();
            this.fromDateLabel = new System.Windows.Forms.Label();
            this.tagText = new System.Windows.Forms.TextBox();
            this.tagsLabel = new System.Windows.Forms.Label();
            this.AdvPostSearch = new System.Windows.Forms.CheckBox();
            this.vScrollBar2 = new System.Windows.Forms.VScrollBar();
            // Layout is suspended on the four panels and the form while children are added. The
            // matching ResumeLayout(false) calls at the end resume layout without forcing an
            // immediate pass.
            this.AllUserSearchControls.SuspendLayout();
            this.AdvUserContrlos.SuspendLayout();
            this.AllPostSearchControls.SuspendLayout();
            this.AdvPostSearchControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            // Back closes the search screen through menuItem1_Click.
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Search";
            // Search runs the search for the chosen layout through menuItem2_Click.
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // AllUserSearchControls
            // 
            this.AllUserSearchControls.Controls.Add(this.AdvUserContrlos);
            this.AllUserSearchControls.Controls.Add(this.AdvUserSearch);
            this.AllUserSearchControls.Controls.Add(this.keyText);
            this.AllUserSearchControls.Controls.Add(this.KeyLabel);
            this.AllUserSearchControls.Location = new System.Drawing.Point(3, 3);
            this.AllUserSearchControls.Name = "AllUserSearchControls";
            this.AllUserSearchControls.Size = new System.Drawing.Size(222, 227);
            // 
            // AdvUserContrlos
            // 
            this.AdvUserContrlos.Controls.Add(this.toComboBox);
            this.AdvUserContrlos.Controls.Add(this.fromComboBox);
            this.AdvUserContrlos.Controls.Add(this.occupationCheckBox);
            this.AdvUserContrlos.Controls.Add(this.onlyCheckBox);
            this.AdvUserContrlos.Controls.Add(this.interestsCheckBox);
            this.AdvUserContrlos.Controls.Add(this.genderComboBox);
            this.AdvUserContrlos.Controls.Add(this.sortOrderComboBox);
            this.AdvUserContrlos.Controls.Add(this.sortByComboBox);
            this.AdvUserContrlos.Controls.Add(this.sortOrdelabel);
            this.AdvUserContrlos.Controls.Add(this.sortbyLabel);
            this.AdvUserContrlos.Controls.Add(this.ageTolabel);
            this.AdvUserContrlos.Controls.Add(this.ageFromLabel);
            this.AdvUserContrlos.Controls.Add(this.Genderlabel);
            this.AdvUserContrlos.Controls.Add(this.cityText);
            this.AdvUserContrlos.Controls.Add(this.cityLabel);
            this.AdvUserContrlos.Controls.Add(this.countrText);
            this.AdvUserContrlos.Controls.Add(this.countryLabel);
            this.AdvUserContrlos.Controls.Add(this.mobText);
            this.AdvUserContrlos.Controls.Add(this.mobileLabel);
            this.AdvUserContrlos.Controls.Add(this.nameText);
            this.AdvUserContrlos.Controls.Add(this.NameLabel);
            this.AdvUserContrlos.Location = new System.Drawing.Point(6, 79);
            this.AdvUserContrlos.Name = "AdvUserContrlos";
            this.AdvUserContrlos.Size = new System.Drawing.Size(227, 216);
            // Stays hidden until AdvUserSearch is ticked. Ticking it also resets the combo
            // selections inside this panel.
            this.AdvUserContrlos.Visible = false;
            // 
            // toComboBox
            // 
            this.toComboBox.Location = new System.Drawing.Point(107, 117);
            this.toComboBox.Name = "toComboBox";
            this.toComboBox.Size = new System.Drawing.Size(100, 22);
            this.toComboBox.TabIndex = 8;
            // Each advanced member field gets a GotFocus handler that moves vScrollBar1 by one
            // step when needed, so keyboard navigation brings the focused field into view.
            this.toComboBox.GotFocus += new System.EventHandler(this.toComboBox_GotFocus);
            // 
            // fromComboBox
            // 
            this.fromComboBox.Location = new System.Drawing.Point(20, 66);
            this.fromComboBox.Name = "fromComboBox";
            this.fromComboBox.Size = new System.Drawing.Size(100, 22);
            this.fromComboBox.TabIndex = 7;
            // When a lower age is picked, the upper-age list is rebuilt to start at that age, so
            // the chosen range can never be reversed.
            this.fromComboBox.SelectedIndexChanged += new System.EventHandler(this.fromComboBox_SelectedIndexChanged);
            this.fromComboBox.GotFocus += new System.EventHandler(this.fromComboBox_GotFocus);
            // 
            // occupationCheckBox
            // 
            this.occupationCheckBox.Checked = true;
            // The interests and occupation boxes start ticked, and the photo-only box starts
            // unticked.
            this.occupationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.occupationCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.occupationCheckBox.Location = new System.Drawing.Point(43, 190);
            this.occupationCheckBox.Name = "occupationCheckBox";
            this.occupationCheckBox.Size = new System.Drawing.Size(100, 20);
            this.occupationCheckBox.TabIndex = 13;
            this.occupationCheckBox.Text = "Search occupation";
            this.occupationCheckBox.GotFocus += new System.EventHandler(this.occupationCheckBox_GotFocus);
            // 
            // onlyCheckBox
            // 
            this.onlyCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.onlyCheckBox.Location = new System.Drawing.Point(43, 216);
            this.onlyCheckBox.Name = "onlyCheckBox";
            this.onlyCheckBox.Size = new System.Drawing.Size(100, 20);
            this.onlyCheckBox.TabIndex = 14;
            this.onlyCheckBox.Text = "Only photo profiles";
            this.onlyCheckBox.GotFocus += new System.EventHandler(this.onlyCheckBox_GotFocus);
            // 
            // interestsCheckBox
            // 
            this.interestsCheckBox.Checked = true;
            this.interestsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.interestsCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.interestsCheckBox.Location = new System.Drawing.Point(43, 164);
            this.interestsCheckBox.Name = "interestsCheckBox";
            this.interestsCheckBox.Size = new System.Drawing.Size(100, 20);
            this.interestsCheckBox.TabIndex = 12;
            this.interestsCheckBox.Text = "Search interests";
            this.interestsCheckBox.GotFocus += new System.EventHandler(this.interestsCheckBox_GotFocus);
            // 
            // genderComboBox
            // 
            this.genderComboBox.Items.Add("Unspecified");
            this.genderComboBox.Items.Add("Male");
            this.genderComboBox.Items.Add("Female");
            this.genderComboBox.Location = new System.Drawing.Point(107, 144);
            this.genderComboBox.Name = "genderComboBox";
            this.genderComboBox.Size = new System.Drawing.Size(100, 22);
            this.genderComboBox.TabIndex = 6;
            this.genderComboBox.GotFocus += new System.EventHandler(this.genderComboBox_GotFocus);
            // 
            // sortOrderComboBox
            // 
            this.sortOrderComboBox.Items.Add("Ascending");
            this.sortOrderComboBox.Items.Add("Descending");
            this.sortOrderComboBox.Location = new System.Drawing.Point(107, 235);
            this.sortOrderComboBox.Name = "sortOrderComboBox";
            this.sortOrderComboBox.Size = new System.Drawing.Size(100, 22);
            this.sortOrderComboBox.TabIndex = 16;
            this.sortOrderComboBox.GotFocus += new System.EventHandler(this.sortOrderComboBox_GotFocus);
            // 
            // sortByComboBox
            // 
            this.sortByComboBox.Items.Add("Unsorting");
            this.sortByComboBox.Items.Add("User Name");
            this.sortByComboBox.Items.Add("First Name");
            this.sortByComboBox.Items.Add("Last Name");
            this.sortByComboBox.Location = new System.Drawing.Point(107, 207);
            this.sortByComboBox.Name = "sortByComboBox";
            this.sortByComboBox.Size = new System.Drawing.Size(100, 22);
            this.sortByComboBox.TabIndex = 15;
            this.sortByComboBox.GotFocus += new System.EventHandler(this.sortByComboBox_GotFocus);
            // 
            // sortOrdelabel
            // 
            this.sortOrdelabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.sortOrdelabel.Location = new System.Drawing.Point(3, 232);
            this.sortOrdelabel.Name = "sortOrdelabel";
            this.sortOrdelabel.Size = new System.Drawing.Size(104, 20);
            this.sortOrdelabel.Text = "Sort order";
            // 
            // sortbyLabel
            // 
            this.sortbyLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.sortbyLabel.Location = new System.Drawing.Point(3, 207);
            this.sortbyLabel.Name = "sortbyLabel";
            this.sortbyLabel.Size = new System.Drawing.Size(107, 20);
            this.sortbyLabel.Text = "Sort by";
            // 
            // ageTolabel
            // 
            this.ageTolabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.ageTolabel.Location = new System.Drawing.Point(0, 181);
            this.ageTolabel.Name = "ageTolabel";
            this.ageTolabel.Size = new System.Drawing.Size(107, 20);
            this.ageTolabel.Text = "Age to";
            // 
            // ageFromLabel
            // 
            this.ageFromLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.ageFromLabel.Location = new System.Drawing.Point(3, 161);
            this.ageFromLabel.Name = "ageFromLabel";
            this.ageFromLabel.Size = new System.Drawing.Size(107, 20);
            this.ageFromLabel.Text = "Age From";
            // 
            // Genderlabel
            // 
            this.Genderlabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.Genderlabel.Location = new System.Drawing.Point(3, 141);
            this.Genderlabel.Name = "Genderlabel";
            this.Genderlabel.Size = new System.Drawing.Size(107, 20);
            this.Genderlabel.Text = "Gender";
            // 
            // cityText
            // 
            this.cityText.Location = new System.Drawing.Point(107, 90);
            this.cityText.Name = "cityText";
            this.cityText.Size = new System.Drawing.Size(100, 22);
            this.cityText.TabIndex = 10;
            this.cityText.GotFocus += new System.EventHandler(this.cityText_GotFocus);
            // 
            // cityLabel
            // 
            this.cityLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.cityLabel.Location = new System.Drawing.Point(3, 91);
            this.cityLabel.Name = "cityLabel";
            this.cityLabel.Size = new System.Drawing.Size(107, 20);
            this.cityLabel.Text = "City/State";
            // 
            // countrText
            // 
            this.countrText.Location = new System.Drawing.Point(107, 63);
            this.countrText.Name = "countrText";
            this.countrText.Size = new System.Drawing.Size(100, 22);
            this.countrText.TabIndex = 9;
            this.countrText.GotFocus += new System.EventHandler(this.countrText_GotFocus);
            // 
            // countryLabel
            // 
            this.countryLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.countryLabel.Location = new System.Drawing.Point(3, 64);
            this.countryLabel.Name = "countryLabel";
            this.countryLabel.Size = new System.Drawing.Size(107, 20);
            this.countryLabel.Text = "Country";
            // 
            // mobText
            // 
            this.mobText.Location = new System.Drawing.Point(107, 36);
            this.mobText.Name = "mobText";
            this.mobText.Size = new System.Drawing.Size(100, 22);
            this.mobText.TabIndex = 5;
            this.mobText.GotFocus += new System.EventHandler(this.mobText_GotFocus);
            // 
            // mobileLabel
            // 
            this.mobileLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.mobileLabel.Location = new System.Drawing.Point(3, 37);
            this.mobileLabel.Name = "mobileLabel";
            this.mobileLabel.Size = new System.Drawing.Size(98, 20);
            this.mobileLabel.Text = "Mobile Number";
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(107, 9);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(100, 22);
            this.nameText.TabIndex = 4;
            this.nameText.GotFocus += new System.EventHandler(this.nameText_GotFocus);
            // 
            // NameLabel
            // 
            this.NameLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.NameLabel.Location = new System.Drawing.Point(3, 10);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(107, 20);
            this.NameLabel.Text = "Name";
            // 
            // AdvUserSearch
            // 
            this.AdvUserSearch.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.AdvUserSearch.Location = new System.Drawing.Point(0, 53);
            this.AdvUserSearch.Name = "AdvUserSearch";
            this.AdvUserSearch.Size = new System.Drawing.Size(219, 20);
            this.AdvUserSearch.TabIndex = 3;
            this.AdvUserSearch.Text = "Advanced User Search";
            this.AdvUserSearch.GotFocus += new System.EventHandler(this.AdvUserSearch_GotFocus);
            this.AdvUserSearch.CheckStateChanged += new System.EventHandler(this.AdvUserSearch_CheckStateChanged);
            // 
            // keyText
            // 
            this.keyText.Location = new System.Drawing.Point(80, 13);
            this.keyText.Name = "keyText";
            this.keyText.Size = new System.Drawing.Size(101, 22);
            this.keyText.TabIndex = 1;
            this.keyText.GotFocus += new System.EventHandler(this.keyText_GotFocus);
            // 
            // KeyLabel
            // 
            this.KeyLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.KeyLabel.Location = new System.Drawing.Point(6, 14);
            this.KeyLabel.Name = "KeyLabel";
            this.KeyLabel.Size = new System.Drawing.Size(98, 20);
            this.KeyLabel.Text = "Keywords";
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.LargeChange = 3;
            this.vScrollBar1.Location = new System.Drawing.Point(230, 81);
            this.vScrollBar1.Maximum = 5;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(10, 181);
            this.vScrollBar1.TabIndex = 51;
            this.vScrollBar1.Visible = false;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // AllPostSearchControls
            // 
            this.AllPostSearchControls.Controls.Add(this.postKeyText);
            this.AllPostSearchControls.Controls.Add(this.postKeyLabel);
            this.AllPostSearchControls.Controls.Add(this.AdvPostSearchControl);
            this.AllPostSearchControls.Controls.Add(this.AdvPostSearch);
            // The post panel starts 7 pixels above the top edge; the constructor moves it to (0,
            // 0).
            this.AllPostSearchControls.Location = new System.Drawing.Point(2, -7);
            this.AllPostSearchControls.Name = "AllPostSearchControls";
            this.AllPostSearchControls.Size = new System.Drawing.Size(222, 249);
            // 
            // postKeyText
            // 
            this.postKeyText.Location = new System.Drawing.Point(81, 13);
            this.postKeyText.Name = "postKeyText";
            this.postKeyText.Size = new System.Drawing.Size(100, 22);
            this.postKeyText.TabIndex = 21;
            this.postKeyText.GotFocus += new System.EventHandler(this.postKeyText_GotFocus);
            // 
            // postKeyLabel
            // 
            this.postKeyLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.postKeyLabel.Location = new System.Drawing.Point(5, 13);
            this.postKeyLabel.Name = "postKeyLabel";
            this.postKeyLabel.Size = new System.Drawing.Size(107, 20);
            this.postKeyLabel.Text = "Keywords";
            // 
            // AdvPostSearchControl
            // 
            this.AdvPostSearchControl.Controls.Add(this.toDateCombo);
            this.AdvPostSearchControl.Controls.Add(this.includeCheckBox);
            this.AdvPostSearchControl.Controls.Add(this.fromDateCombo);
            this.AdvPostSearchControl.Controls.Add(this.includeBodyCheckBox);
            this.AdvPostSearchControl.Controls.Add(this.sortOrderCombo);
            this.AdvPostSearchControl.Controls.Add(this.sortByCombo);
            this.AdvPostSearchControl.Controls.Add(this.sortOrderPostLabel);
            this.AdvPostSearchControl.Controls.Add(this.sortByPostlabel);
            this.AdvPostSearchControl.Controls.Add(this.toDatelabel);
            this.AdvPostSearchControl.Controls.Add(this.fromDateLabel);
            this.AdvPostSearchControl.Controls.Add(this.tagText);
            this.AdvPostSearchControl.Controls.Add(this.tagsLabel);
            this.AdvPostSearchControl.Location = new System.Drawing.Point(11, 81);
            this.AdvPostSearchControl.Name = "AdvPostSearchControl";
            this.AdvPostSearchControl.Size = new System.Drawing.Size(227, 194);
            this.AdvPostSearchControl.Visible = false;
            // 
            // toDateCombo
            // 
            this.toDateCombo.Items.Add("Unspecified");
            this.toDateCombo.Location = new System.Drawing.Point(107, 149);
            this.toDateCombo.Name = "toDateCombo";
            this.toDateCombo.Size = new System.Drawing.Size(100, 22);
            this.toDateCombo.TabIndex = 28;
            // Both date combos have linked SelectedIndexChanged handlers that keep the from index
            // at or below the to index.
            this.toDateCombo.SelectedIndexChanged += new System.EventHandler(this.toDateCombo_SelectedIndexChanged);
            this.toDateCombo.GotFocus += new System.EventHandler(this.toDateCombo_GotFocus);
            // 
            // includeCheckBox
            // 
            this.includeCheckBox.Checked = true;
            this.includeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.includeCheckBox.Location = new System.Drawing.Point(3, 60);
            this.includeCheckBox.Name = "includeCheckBox";
            this.includeCheckBox.Size = new System.Drawing.Size(204, 20);
            this.includeCheckBox.TabIndex = 25;
            this.includeCheckBox.Text = "Include Comments";
            this.includeCheckBox.GotFocus += new System.EventHandler(this.includeCheckBox_GotFocus);
            // 
            // fromDateCombo
            // 
            this.fromDateCombo.Items.Add("Unspecified");
            this.fromDateCombo.Location = new System.Drawing.Point(107, 121);
            this.fromDateCombo.Name = "fromDateCombo";
            this.fromDateCombo.Size = new System.Drawing.Size(100, 22);
            this.fromDateCombo.TabIndex = 27;
            this.fromDateCombo.SelectedIndexChanged += new System.EventHandler(this.fromDateCombo_SelectedIndexChanged);
            this.fromDateCombo.GotFocus += new System.EventHandler(this.fromDateCombo_GotFocus);
            // 
            // includeBodyCheckBox
            // 
            this.includeBodyCheckBox.Checked = true;
            this.includeBodyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeBodyCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.includeBodyCheckBox.Location = new System.Drawing.Point(3, 34);
            this.includeBodyCheckBox.Name = "includeBodyCheckBox";
            this.includeBodyCheckBox.Size = new System.Drawing.Size(204, 20);
            this.includeBodyCheckBox.TabIndex = 24;
            this.includeBodyCheckBox.Text = "Include body";
            this.includeBodyCheckBox.GotFocus += new System.EventHandler(this.includeBodyCheckBox_GotFocus);
            // 
            // sortOrderCombo
            // 
            this.sortOrderCombo.Items.Add("Ascending");
            this.sortOrderCombo.Items.Add("Descending");
            this.sortOrderCombo.Location = new System.Drawing.Point(107, 235);
            this.sortOrderCombo.Name = "sortOrderCombo";
            this.sortOrderCombo.Size = new System.Drawing.Size(100, 22);
            this.sortOrderCombo.TabIndex = 30;
            this.sortOrderCombo.GotFocus += new System.EventHandler(this.sortOrderCombo_GotFocus);
            // 
            // sortByCombo
            // 
            this.sortByCombo.Items.Add("Unsorting");
            this.sortByCombo.Items.Add("User Name");
            this.sortByCombo.Items.Add("First Name");
            this.sortByCombo.Items.Add("Last Name");
            this.sortByCombo.Location = new System.Drawing.Point(107, 178);
            this.sortByCombo.Name = "sortByCombo";
            this.sortByCombo.Size = new System.Drawing.Size(100, 22);
            this.sortByCombo.TabIndex = 29;
            this.sortByCombo.GotFocus += new System.EventHandler(this.sortByCombo_GotFocus);
            // 
            // sortOrderPostLabel
            // 
            this.sortOrderPostLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.sortOrderPostLabel.Location = new System.Drawing.Point(3, 232);
            this.sortOrderPostLabel.Name = "sortOrderPostLabel";
            this.sortOrderPostLabel.Size = new System.Drawing.Size(104, 20);
            this.sortOrderPostLabel.Text = "Sort order";
            // 
            // sortByPostlabel
            // 
            this.sortByPostlabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.sortByPostlabel.Location = new System.Drawing.Point(3, 178);
            this.sortByPostlabel.Name = "sortByPostlabel";
            this.sortByPostlabel.Size = new System.Drawing.Size(107, 20);
            this.sortByPostlabel.Text = "Sort by";
            // 
            // toDatelabel
            // 
            this.toDatelabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.toDatelabel.Location = new System.Drawing.Point(3, 144);
            this.toDatelabel.Name = "toDatelabel";
            this.toDatelabel.Size = new System.Drawing.Size(107, 20);
            this.toDatelabel.Text = "To date";
            // 
            // fromDateLabel
            // 
            this.fromDateLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.fromDateLabel.Location = new System.Drawing.Point(3, 121);
            this.fromDateLabel.Name = "fromDateLabel";
            this.fromDateLabel.Size = new System.Drawing.Size(107, 20);
            this.fromDateLabel.Text = "From date";
            // 
            // tagText
            // 
            this.tagText.Location = new System.Drawing.Point(107, 83);
            this.tagText.Name = "tagText";
            this.tagText.Size = new System.Drawing.Size(100, 22);
            this.tagText.TabIndex = 26;
            this.tagText.GotFocus += new System.EventHandler(this.tagText_GotFocus);
            // 
            // tagsLabel
            // 
            this.tagsLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.tagsLabel.Location = new System.Drawing.Point(3, 84);
            this.tagsLabel.Name = "tagsLabel";
            this.tagsLabel.Size = new System.Drawing.Size(107, 20);
            this.tagsLabel.Text = "Tags";
            // 
            // AdvPostSearch
            // 
            this.AdvPostSearch.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.AdvPostSearch.Location = new System.Drawing.Point(0, 53);
            this.AdvPostSearch.Name = "AdvPostSearch";
            this.AdvPostSearch.Size = new System.Drawing.Size(219, 20);
            this.AdvPostSearch.TabIndex = 23;
            this.AdvPostSearch.Text = "Advanced Post Search";
            // Unlike AdvUserSearch, this checkbox has no GotFocus handler, so focusing it leaves
            // vScrollBar2 where it is.
            this.AdvPostSearch.CheckStateChanged += new System.EventHandler(this.AdvPostSearch_CheckStateChanged);
            // 
            // vScrollBar2
            // 
            this.vScrollBar2.LargeChange = 3;
            this.vScrollBar2.Location = new System.Drawing.Point(229, 71);
            this.vScrollBar2.Maximum = 5;
            this.vScrollBar2.Name = "vScrollBar2";
            this.vScrollBar2.Size = new System.Drawing.Size(10, 181);
            this.vScrollBar2.TabIndex = 53;
            this.vScrollBar2.Visible = false;
            this.vScrollBar2.ValueChanged += new System.EventHandler(this.vScrollBar2_ValueChanged);
            // 
            // PicoSearch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Menu = this.mainMenu1;
            this.Name = "PicoSearch";
            this.Text = "PicoSearch";
            this.AllUserSearchControls.ResumeLayout(false);
            this.AdvUserContrlos.ResumeLayout(false);
            this.AllPostSearchControls.ResumeLayout(false);
            this.AdvPostSearchControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion


		//initializes a new instance of the searchpage dialog
        public PicoSearch(int searchIndex) {
            // UpdateUI must run after InitializeComponent because it writes to menuItem1, which
            // only exists once InitializeComponent has run.
            this.InitializeComponent();
            UpdateUI();
            // The width fills the working area. The height is the working-area height minus the
            // form's top, so a form at Location.Y ends at the working-area height. Every later
            // scale and scroll calculation divides or compares against these two values.
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            // The Graphics object provides the DPI and measures the keyword label text. It is
            // disposed after whichever layout branch runs.
            Graphics g = this.CreateGraphics();
            xRes = g.DpiX / 100;
            yRes = g.DpiY / 100;
            index = searchIndex;
            // Only the chosen panel and its scroll bar become children of the form. The other
            // layout's controls are created but never attached.
            if (index == 0) {
                this.Controls.Add(AllUserSearchControls);
                this.Controls.Add(vScrollBar1);
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("userSearch");
                //For textbox panel settings
                showItemsUser = (this.Height - (int)(xRes * 23))/ (int)(xRes * 30);
                // The keyword label sits at (5, 6) scaled, and its width is measured from
                // "KeyWord: ". The text box starts 2 scaled units to the label's right and
                // stretches to 10 units from the form's right edge. At 192 DPI with a form width
                // of 480 and a 70-pixel label, the box starts at 9 + 70 + 3 = 82 and is 480 - 19 -
                // 82 = 379 wide.
                KeyLabel.Location = new Point((int)(5 * yRes), (int)(6 * yRes));
                KeyLabel.Size = new Size ((int)g.MeasureString("KeyWord: ", KeyLabel.Font).Width, (int)(yRes*20));
                keyText.Location = new Point(KeyLabel.Location.X + KeyLabel.Width + (int)(2* yRes), (int)(5 * yRes));
                keyText.Size = new Size(this.Width - (int)(10 * yRes) - (KeyLabel.Location.X + KeyLabel.Width + (int)(2 * yRes)), (int)(yRes * 20));
                AdvUserSearch.Location = new Point((int)(5 * yRes), (int)(yRes * 35));
                AdvUserSearch.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                // Until advanced search is ticked, the outer panel is only 70 scaled units tall,
                // enough for the keyword row and the checkbox.
                AllUserSearchControls.Size = new Size(this.Width, (int)(yRes * 70));
                AllUserSearchControls.Location = new Point(0, 0); 
            }
            else {
                this.Controls.Add(AllPostSearchControls);
                this.Controls.Add(vScrollBar2);
                this.Text = PicoSplash.picoModel.picoResourceManager.GetString("postSearch");
                //For textbox panel settings
                showItemsPost = (this.Height - (int)(xRes * 23)) / (int)(xRes * 30);
                postKeyLabel.Location = new Point((int)(5 * yRes), (int)(6 * yRes));
                postKeyLabel.Size = new Size((int)g.MeasureString("KeyWord: ", KeyLabel.Font).Width, (int)(yRes * 20));
                postKeyText.Location = new Point(postKeyLabel.Location.X + postKeyLabel.Width + (int)(2 * yRes), (int)(5 * yRes));
                postKeyText.Size = new Size(this.Width - (int)(10 * yRes) - (KeyLabel.Location.X + KeyLabel.Width + (int)(2 * yRes)), (int)(yRes * 20));
                AdvPostSearch.Location = new Point((int)(5 * yRes), (int)(yRes* 35));
                AdvPostSearch.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                AllPostSearchControls.Size = new Size(this.Width, (int)(yRes * 70));
                AllPostSearchControls.Location = new Point(0, 0);
            }
            // Disposing here, before the age lists are filled, is allowed because nothing after
            // this point measures text.
            g.Dispose();
            // Both age lists are filled whatever layout is shown: "Unspecified" first, then 18 to
            // 99. Only the upper list gets a selection here.
            UpdateAgeFrom(18, 100);
            UpdateAgeTo(18, 100);
        }

        //update the UI based on the current locale.
        private void UpdateUI()
        {
            // Only the Back caption is localized here. The title comes from resources in the
            // constructor, and the Search caption keeps the text set in InitializeComponent.
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
        }

        //make a list of items(ages) from the startindex to an end index
        private void UpdateAgeFrom(int StartIndex, int EndIndex) {
            // Clears and refills the lower-age list. Index 0 is "Unspecified" and index k is
            // StartIndex + k - 1, with EndIndex itself excluded. With (18, 100) that gives 83
            // items, 18 to 99. This method leaves the selection to the caller.
            if (this.fromComboBox.Items.Count != 0) {
                fromComboBox.Items.Clear();
            }
            fromComboBox.Items.Add("Unspecified");
            for (int i = StartIndex; i < EndIndex; ++i) {
                fromComboBox.Items.Add(i.ToString());
            }
        }


        //make a list of items(ages) from the startindex to an end index
        private void UpdateAgeTo(int StartIndex, int EndIndex)
        {
            // Fills the upper-age list the same way as UpdateAgeFrom, then selects "Unspecified",
            // so every rebuild drops any earlier upper-age choice. With (30, 100) the list holds
            // "Unspecified" plus 30 to 99, 71 items in all.
            if (this.toComboBox.Items.Count != 0) {
                toComboBox.Items.Clear();
            }
            toComboBox.Items.Add("Unspecified");
            for (int i = StartIndex; i < EndIndex; ++i) {
                toComboBox.Items.Add(i.ToString());
            }
            toComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Scrolls by at most one step in each direction. The downward test adds a (int)(65 * yRes)
        /// margin to the field's Bottom and compares it with the visible bottom, the form height
        /// plus Value steps. Bottom is measured inside the advanced panel, which is offset (int)(65
        /// * yRes) within the outer panel. At 192 DPI with a form height of 536, cityText has
        /// Bottom 691 + 38 = 729. Then 729 + 124 = 853 is greater than 536, so Value becomes 1. A
        /// later focus still gives 853 &gt; 641, so Value becomes 2.
        /// </summary>
        private void toComboBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            // The upward test runs after the downward one and uses the updated Value. It steps
            // back when the field's Top, less the scrolled offset, is above the form's Location.Y.
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Keeps the upper age from falling below the lower one. "Unspecified" restores the full 18
        /// to 99 list, and a choice such as "30" rebuilds the upper list as 30 to 99. Either way
        /// the upper selection goes back to "Unspecified". Int32.Parse succeeds because every other
        /// item was added by UpdateAgeFrom as an integer string.
        /// </summary>
        private void fromComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (fromComboBox.SelectedItem.ToString().Equals("Unspecified")) {
                UpdateAgeTo(18, 100);
            }
            else {
                int fromNum = Int32.Parse(fromComboBox.SelectedItem.ToString());
                UpdateAgeTo(fromNum, 100);
            }
        }

        /// <summary>
        /// The lower-age box uses the same one-step downward test as the other member fields.
        /// </summary>
        private void fromComboBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// The occupation box is near the bottom of the column, so it usually triggers the downward
        /// step.
        /// </summary>
        private void occupationCheckBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// The photo-only box is the last checkbox in the column. It applies the same one-step test
        /// against vScrollBar1.
        /// </summary>
        private void onlyCheckBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step test against vScrollBar1, for the interests checkbox.
        /// </summary>
        private void interestsCheckBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step test against vScrollBar1, for the gender box.
        /// </summary>
        private void genderComboBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// The sort-order box is the last field in the column, so focus jumps straight to the
        /// bottom of the scroll range instead of stepping.
        /// </summary>
        private void sortOrderComboBox_GotFocus(object sender, EventArgs e) {
            vScrollBar1.Value = vScrollBar1.Maximum;
        }

        /// <summary>
        /// The advanced checkbox sits in the outer panel rather than the advanced panel, so its Top
        /// and Bottom are outer-panel coordinates.
        /// </summary>
        private void AdvUserSearch_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step test against vScrollBar1, for the sort-by box just above sort order.
        /// </summary>
        private void sortByComboBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// The keyword box is at the very top, so focusing it returns the layout to an unscrolled
        /// position.
        /// </summary>
        private void keyText_GotFocus(object sender, EventArgs e) {
            vScrollBar1.Value = 0;
        }

        /// <summary>
        /// Same one-step test against vScrollBar1, for the city field.
        /// </summary>
        private void cityText_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step test against vScrollBar1, for the country field.
        /// </summary>
        private void countrText_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step test against vScrollBar1, for the mobile field.
        /// </summary>
        private void mobText_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// The name field is the first advanced field, so at a small Value it mostly triggers the
        /// upward step.
        /// </summary>
        private void nameText_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar1.Value * (int)(55 * yRes)) {
                vScrollBar1.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar1.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar1.Value -= 1;
            }
        }

        /// <summary>
        /// Moves the whole outer panel up by whole steps. At 192 DPI, a Value of 2 puts its Top at
        /// -2 * 105 = -210.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e) {
            this.AllUserSearchControls.Top = -vScrollBar1.Value * (int)(yRes * 55);
        }

        /// <summary>
        /// Ticking the box shows the advanced panel, lays every field out in one full-width column
        /// and sizes the scroll bar to the new height. Unticking only hides the advanced panel and
        /// the scroll bar.
        /// </summary>
        private void AdvUserSearch_CheckStateChanged(object sender, EventArgs e) {
            if (AdvUserSearch.Checked) {
                AdvUserContrlos.Visible = true;
                // The outer panel is 645 scaled units tall: 65 for the keyword row and checkbox,
                // plus 580 for the advanced panel placed directly below them.
                AllUserSearchControls.Size = new Size(this.Width - (int)(xRes * 10), (int)(645 * yRes));
                AdvUserContrlos.Location = new Point(0, (int)(yRes * 65));
                AdvUserContrlos.Size = new Size(this.Width - (int)(xRes * 10), (int)(580 * yRes));
                // Each row has a label at y and its input at y + 25, with rows about 55 units
                // apart. Name sits at 5 and 30, mobile at 60 and 85, and so on down to sort order
                // at 525 and 550.
                NameLabel.Location = new Point((int)(5 * yRes), (int)(5 * yRes));
                NameLabel.Size = new Size(this.Width - (int)(15 * yRes),(int)(yRes * 20));
                nameText.Location = new Point((int)(5 * yRes), (int)(30 * yRes));
                nameText.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                mobileLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 60));
                mobileLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                mobText.Location = new Point((int)(5 * yRes), (int)(yRes * 85));
                mobText.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                Genderlabel.Location = new Point((int)(5 * yRes), (int)(yRes * 115));
                Genderlabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                genderComboBox.Location = new Point((int)(xRes * 5), (int)(yRes * 140));
                genderComboBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                // Each tick resets gender, both ages, sort by and sort order to their first items.
                genderComboBox.SelectedIndex = 0;
                ageFromLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 170));
                ageFromLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                fromComboBox.Location = new Point((int)(xRes * 5), (int)(yRes * 195));
                fromComboBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                // Setting the lower age to index 0 can raise its SelectedIndexChanged, which
                // rebuilds the upper list. The next reset of toComboBox then leaves both boxes on
                // "Unspecified".
                fromComboBox.SelectedIndex = 0;
                ageTolabel.Location = new Point((int)(5 * yRes), (int)(yRes * 225));
                ageTolabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                toComboBox.Location = new Point((int)(xRes * 5), (int)(yRes * 250));
                toComboBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                toComboBox.SelectedIndex = 0;
                countryLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 280));
                countryLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                countrText.Location = new Point((int)(xRes * 5), (int)(yRes * 305));
                countrText.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                cityLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 335));
                cityLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                cityText.Location = new Point((int)(xRes * 5), (int)(yRes * 360));
                cityText.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                interestsCheckBox.Location = new Point((int)(5 * yRes), (int)(yRes * 390));
                interestsCheckBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                occupationCheckBox.Location = new Point((int)(5 * yRes), (int)(yRes * 415));
                occupationCheckBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                onlyCheckBox.Location = new Point((int)(5 * yRes), (int)(yRes * 440));
                onlyCheckBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortbyLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 470));
                sortbyLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortByComboBox.Location = new Point((int)(xRes * 5), (int)(yRes * 495));
                sortByComboBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortByComboBox.SelectedIndex = 0;
                sortOrdelabel.Location = new Point((int)(5 * yRes), (int)(yRes * 525));
                sortOrdelabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortOrderComboBox.Location = new Point((int)(xRes * 5), (int)(yRes * 550));
                sortOrderComboBox.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortOrderComboBox.SelectedIndex = 0;
                // The bar only appears when the tall panel exceeds the form height. It is then
                // placed along the right edge at the full form height.
                if (AllUserSearchControls.Height > this.Height) {
                    vScrollBar1.Visible = true;
                    vScrollBar1.Location = new Point(this.Width - (int)(xRes * 10), 0); 
                    vScrollBar1.Size = new Size((int)(xRes * 10), this.Height);
                    // The maximum is a rounded-up division of the hidden height by the step size.
                    // At 192 DPI with a form height of 536, (1238 - 536) / 105 = 6 with remainder
                    // 72, so Maximum becomes 7. At Value 7 the panel's bottom lands at 1238 - 735
                    // = 503, inside the form.
                    vScrollBar1.Maximum = (AllUserSearchControls.Height - this.Height) / (int)(55 * yRes);
                    if ((AllUserSearchControls.Height - this.Height) % (int)(55 * yRes) != 0) {
                        vScrollBar1.Maximum += 1;
                    }
                    // A LargeChange of 1 lets the user reach Value = Maximum, since a scroll bar's
                    // top reachable value is Maximum - LargeChange + 1.
                    vScrollBar1.LargeChange = 1;
                }
                else {
                    vScrollBar1.Visible = false;
                }
                // Redraws the advanced panel after its children were moved.
                AdvUserContrlos.Invalidate();
            }
            else {
                AdvUserContrlos.Visible = false;
                vScrollBar1.Visible = false;
            }
        }

        //Does the required search and returns with the page info
        public int UserPage(int pageIndex, out PicoBlogger.picobloggerWebService.User[] usersRes)
        {
            // Fetches one page of members using the inputs saved at the last Search click, so
            // menuItem2_Click must run first to set the strings, flags and grid size. The status
            // starts at 1 and is replaced only by a SearchUsers return value.
            int searchStatus = 1;
            try {
                // The age bounds come from the current combo selections rather than the saved
                // fields, with "1231" or "0101" appended as in menuItem2_Click.
                if (toComboBox.SelectedIndex > 0) {
                    toAgeUser = (string)this.toComboBox.Items[toComboBox.SelectedIndex] + "1231";
                }
                else {
                    toAgeUser = "";
                }
                if (fromComboBox.SelectedIndex > 0) {
                    fromAgeUser = (string)this.fromComboBox.Items[fromComboBox.SelectedIndex] + "0101";
                }
                else {
                    fromAgeUser = "";
                }
                pico = new PicoWebservice30();
                try {
                    // The advanced call sends every saved filter and sort index. The third boolean
                    // is always false and the fixed value 15 is always sent.
                    if (AdvSearchBoolUser) {
                        searchStatus = pico.SearchUsers(keyStrUser, nameStrUser, mobStrUser,
                            genderIntUser, interestsBoolUser,
                            false, countrStrUser, cityStrUser, onlyBoolUser, fromAgeUser, toAgeUser, null,
                            15, sortByIntUser, sortOrderIntUser,
                            pageIndex, maxUserCoulmn * maxUserRows, out users, out totalUsersNumber);
                    }
                    else {
                        // The keyword-only call puts the keyword in the second argument, leaves
                        // every other filter empty or false, and sends sort values 1 and 1.
                        searchStatus = pico.SearchUsers("", keyStrUser, "", 0, false, false, "", "", false, "", "", null, 15, 1, 1, pageIndex, maxUserCoulmn * maxUserRows, out users, out totalUsersNumber);
                    }
                }
                catch (Exception e) {
                }
            }
            catch (Exception e) {
                searchStatus = 1;
            }
            // usersRes receives the users field. If SearchUsers throws, the inner catch absorbs
            // it, the status stays 1 and the field keeps whatever value it already had.
            usersRes = users;
            return searchStatus;
        }

        /// <summary>
        /// The sort-order combo is the last post field, so focus jumps to the bottom of
        /// vScrollBar2's range.
        /// </summary>
        private void sortOrderCombo_GotFocus(object sender, EventArgs e) {
            vScrollBar2.Value = vScrollBar2.Maximum;
        }

        /// <summary>
        /// This post handler and those below apply the member fields' one-step scroll rule to
        /// vScrollBar2 and AllPostSearchControls.
        /// </summary>
        private void sortByCombo_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar2.Value * (int)(55 * yRes)) {
                vScrollBar2.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar2.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar2.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step rule on vScrollBar2, for the to-date box.
        /// </summary>
        private void toDateCombo_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar2.Value * (int)(55 * yRes)) {
                vScrollBar2.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar2.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar2.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step rule on vScrollBar2, for the from-date box.
        /// </summary>
        private void fromDateCombo_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar2.Value * (int)(55 * yRes)) {
                vScrollBar2.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar2.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar2.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step rule on vScrollBar2, for the tags field.
        /// </summary>
        private void tagText_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar2.Value * (int)(55 * yRes)) {
                vScrollBar2.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar2.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar2.Value -= 1;
            }
        }

        /// <summary>
        /// Same one-step rule on vScrollBar2, for the include-comments checkbox.
        /// </summary>
        private void includeCheckBox_GotFocus(object sender, EventArgs e) {
            if (((Control)sender).Bottom + (int)(65 * yRes) > this.Height + vScrollBar2.Value * (int)(55 * yRes)) {
                vScrollBar2.Value += 1;
            }
            if (((Control)sender).Top - (vScrollBar2.Value * (int)(55 * yRes)) < this.Location.Y) {
                vScrollBar2.Value -= 1;
            }
        }

        /// <summary>
        /// The include-body checkbox is the first advanced post field, so focusing it scrolls back
        /// to the top.
        /// </summary>
        private void includeBodyCheckBox_GotFocus(object sender, EventArgs e) {
            vScrollBar2.Value = 0;
        }

        /// <summary>
        /// Pulls the to date up to the from date when they cross. For example, from index 3 with to
        /// index 1 sets to index 3. That change raises the to-date handler, which finds them equal
        /// and does nothing more.
        /// </summary>
        private void fromDateCombo_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.fromDateCombo.SelectedIndex > this.toDateCombo.SelectedIndex) {
                this.toDateCombo.SelectedIndex = this.fromDateCombo.SelectedIndex;
            }
        }

        /// <summary>
        /// Pulls the from date down to the to date when they cross. For example, choosing to index
        /// 0 while from is at 2 moves from back to 0.
        /// </summary>
        private void toDateCombo_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.fromDateCombo.SelectedIndex > this.toDateCombo.SelectedIndex) {
                this.fromDateCombo.SelectedIndex = this.toDateCombo.SelectedIndex;
            }
        }

        //the same as userpage, but for posts
        public int PostPage(int pageIndex, out PicoBlogger.picobloggerWebService.Post[] PostRes)
        {
            // Post counterpart of UserPage. It reuses the inputs saved by the last post Search
            // click, and it also needs that click to have set maxPostCoulmn and maxPostRows. The
            // status stays 1 if PostSearch throws.
            int searchStatus = 1;
            try {
                pico = new PicoWebservice30();
                // Date bounds are rebuilt only for an advanced search. A simple search sends empty
                // date strings without touching the fields.
                if (AdvSearchBoolPost) {
                    if (toDateCombo.SelectedIndex > 0) {
                        toAgePost = (string)this.toDateCombo.Items[toDateCombo.SelectedIndex] + "1231";
                    }
                    else {
                        toAgePost = "";
                    }
                    if (fromDateCombo.SelectedIndex > 0) {
                        fromAgePost = (string)this.fromDateCombo.Items[fromDateCombo.SelectedIndex] + "0101";
                    }
                    else {
                        fromAgePost = "";
                    }
                    // The advanced call sends the saved flags, tags, dates and sort indices, with
                    // fixed values "", 3, 1 and 0 after the page size.
                    searchStatus = pico.PostSearch(postKeyStrPost, includeBodyBoolPost, includeBoolPost, "", tagStrPost, false, fromAgePost, toAgePost, null, sortByIntPost, sortOrderIntPost, pageIndex, maxPostCoulmn * maxPostRows, "", 3, 1, 0, out posts, out totalPostNumber);
                }
                else {
                    // The simple call always includes bodies, excludes comments, and sends sort
                    // values 1 and 1 with fixed values "", 1, 1 and 0.
                    searchStatus = pico.PostSearch(postKeyStrPost, true, false, "", "", false, "", "", null, 1, 1, pageIndex, maxPostCoulmn * maxPostRows, "", 1, 1, 0, out posts, out totalPostNumber);
                }
            }
            catch (Exception e) {
                searchStatus = 1;
            }
            // PostRes receives the posts field, which still holds the earlier array if PostSearch
            // threw before assigning it.
            PostRes = posts;
            return searchStatus;
        }


        /// <summary>
        /// Same approach as AdvUserSearch_CheckStateChanged for posts. The rows run include body at
        /// 5, include comments at 35, tags at 65 and 90, from date at 120 and 145, to date at 175
        /// and 200, sort by at 230 and 255, and sort order at 285 and 310.
        /// </summary>
        private void AdvPostSearch_CheckStateChanged(object sender, EventArgs e) {
            if (AdvPostSearch.Checked) {
                AdvPostSearchControl.Visible = true;
                // The 405-unit height is the 65-unit header plus the 340-unit advanced panel.
                AllPostSearchControls.Size = new Size(this.Width - (int)(xRes * 10), (int)(405 * yRes));
                AdvPostSearchControl.Location = new Point(0, (int)(yRes * 65));
                AdvPostSearchControl.Size = new Size(this.Width - (int)(xRes * 10), (int)(340 * yRes));
                includeBodyCheckBox.Location = new Point((int)(5 * yRes), (int)(5 * yRes));
                includeBodyCheckBox.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                includeCheckBox.Location = new Point((int)(5 * yRes), (int)(yRes * 35));
                includeCheckBox.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                tagsLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 65));
                tagsLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                tagText.Location = new Point((int)(xRes * 5), (int)(yRes * 90));
                tagText.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                fromDateLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 120));
                fromDateLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                fromDateCombo.Location = new Point((int)(xRes * 5), (int)(yRes * 145));
                fromDateCombo.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                // Resetting the from date can raise its change handler, which keeps from at or
                // below to before to is also reset to 0.
                fromDateCombo.SelectedIndex = 0;
                toDatelabel.Location = new Point((int)(5 * yRes), (int)(yRes * 175));
                toDatelabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                toDateCombo.Location = new Point((int)(xRes * 5), (int)(yRes * 200));
                toDateCombo.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                toDateCombo.SelectedIndex = 0;
                sortByPostlabel.Location = new Point((int)(5 * yRes), (int)(yRes * 230));
                sortByPostlabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortByCombo.Location = new Point((int)(xRes * 5), (int)(yRes * 255));
                sortByCombo.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                sortByCombo.SelectedIndex = 0;
                sortOrderPostLabel.Location = new Point((int)(5 * yRes), (int)(yRes * 285));
                sortOrderPostLabel.Size = new Size(this.Width - (int)(15 * yRes), (int)(yRes * 20));
                sortOrderCombo.Location = new Point((int)(xRes * 5), (int)(yRes * 310));
                sortOrderCombo.Size = new Size(this.Width - (int)(xRes * 15), (int)(yRes * 20));
                sortOrderCombo.SelectedIndex = 0;
                // At 192 DPI with a form height of 536, the panel is 777 pixels tall. Then (777 -
                // 536) / 105 = 2 with remainder 31, so Maximum becomes 3.
                if (AllPostSearchControls.Height > this.Height) {
                    vScrollBar2.Visible = true;
                    vScrollBar2.Location = new Point(this.Width - (int)(xRes * 10), 0);
                    vScrollBar2.Size = new Size((int)(xRes * 10), this.Height);
                    vScrollBar2.Maximum = (AllPostSearchControls.Height - this.Height) / (int)(55 * yRes);
                    if ((AllPostSearchControls.Height - this.Height) % (int)(55 * yRes) != 0) {
                        vScrollBar2.Maximum += 1;
                    }
                    vScrollBar2.LargeChange = 1;
                }
                else {
                    vScrollBar2.Visible = false;
                }
                AdvPostSearchControl.Invalidate();
            }
            else {
                AdvPostSearchControl.Visible = false;
                vScrollBar2.Visible = false;
            }
        }

        /// <summary>
        /// Moves the post panel up by Value steps, just as vScrollBar1 moves the member panel.
        /// </summary>
        private void vScrollBar2_ValueChanged(object sender, EventArgs e) {
            this.AllPostSearchControls.Top = -vScrollBar2.Value * (int)(yRes * 55);
        }

		//close the form
		private void menuItem1_Click(object sender, System.EventArgs e)
{
            // Any exception from showing the dashboard is swallowed, so the form still closes.
            try {
                PicoSplash.picoModel.dashBoard.Show();
            }
            catch (Exception exc) {
            }
            this.Close();
		}

        private void  postKeyText_GotFocus(object sender, EventArgs e) {
 	        // The post keyword box is at the top, so focusing it scrolls back to the minimum.
 	        vScrollBar2.Value = vScrollBar2.Minimum;
        }

        private void GoPostSearch_GotFocus(object sender, EventArgs e) {
            this.vScrollBar2.Value = this.vScrollBar2.Minimum;
        }

        private void menuItem2_Click(object sender, EventArgs e) {
            if (index == 0) {
                //Begin the search of users
                this.Enabled = false;
                // The form is disabled and the wait cursor shown for the blocking service call.
                // Both the success path and the catch path restore them.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Graphics g = this.CreateGraphics();
                // These locals hide the fields of the same name but are computed the same way,
                // from a fresh Graphics object.
                float xRes = g.DpiX / 100;
                float yRes = g.DpiY / 100;
                reduceHeightUser = (int)g.MeasureString("12", this.Font).Height + (int)(6 * yRes);
                g.Dispose();
                // Columns are (int)(xRes * 50) pixels wide after a 20-unit margin. At 131 DPI with
                // a form width of 480, that is (480 - 26) / 65 = 6 columns.
                maxUserCoulmn = (this.Width - (int)(xRes * 20)) / (int)(xRes * 50);
                // Rows are 40 units tall after the model's reduceHeight and a 30-unit margin. At
                // 131 DPI with a form height of 536 and a reduceHeight of 26, (536 - 26 - 39) / 52
                // = 9 rows, for a page size of 54.
                maxUserRows = (this.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 30))/(int)(yRes * 40);
                int ret;
                try {
                    // The keyword and the advanced flag are saved before anything else, so
                    // UserPage repeats this query on later pages.
                    keyStrUser = keyText.Text;
                    AdvSearchBoolUser = AdvUserSearch.Checked;
                    pico = new PicoWebservice30();
                    // Only the advanced branch saves the other filters. A simple search leaves the
                    // previously saved values in place, but UserPage ignores them while the flag
                    // is false.
                    if (AdvSearchBoolUser) {
                        if (toComboBox.SelectedIndex > 0) {
                            toAgeUser = (string)this.toComboBox.Items[toComboBox.SelectedIndex] + "1231";
                        }
                        else {
                            toAgeUser = "";
                        }
                        if (fromComboBox.SelectedIndex > 0) {
                            fromAgeUser = (string)this.fromComboBox.Items[fromComboBox.SelectedIndex] + "0101";
                        }
                        else {
                            fromAgeUser = "";
                        }
                        nameStrUser = nameText.Text;
                        mobStrUser = mobText.Text;
                        countrStrUser = countrText.Text;
                        cityStrUser = cityText.Text;
                        genderIntUser = this.genderComboBox.SelectedIndex;
                        sortByIntUser = this.sortByComboBox.SelectedIndex;
                        sortOrderIntUser = this.sortOrderComboBox.SelectedIndex;
                        interestsBoolUser = this.interestsCheckBox.Checked;
                        onlyBoolUser = this.onlyCheckBox.Checked;

                        // Requests page 1 with the same advanced argument order that UserPage
                        // uses.
                        pico.SearchUsers(keyStrUser, nameStrUser, mobStrUser,
                            genderIntUser, interestsBoolUser,
                            false, countrStrUser, cityStrUser, onlyBoolUser, fromAgeUser, toAgeUser, null,
                            15, sortByIntUser, sortOrderIntUser,
                            1, maxUserCoulmn * maxUserRows, out users, out totalUsersNumber);
                    }
                    else {
                        ret = 0;
                        // A nonzero status from the service is reported to the user, and so is an
                        // exception, in the catch below.
                        ret = pico.SearchUsers("", keyStrUser, "", 0, false, false, "", "", false, "", "", null, 15, 1, 1,
                            1, maxUserCoulmn * maxUserRows, out users, out totalUsersNumber);
                        if (ret != 0) {
                            MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SearchNotCompletedMessageBox"));
                        }
                    }
                }
                catch (Exception exc) {
                    // A call that throws shows the search message instead of stale or empty results.
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SearchNotCompletedMessageBox"));
                    this.Enabled = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                // Reached whenever the call returns, including after the nonzero-status message.
                // The result array and total go to the shared model.
                PicoSplash.picoModel.InitiateUserSearch(users, totalUsersNumber);
                this.Enabled = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else { //Begin the search of posts
                this.Enabled = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The post path measures no text, so Graphics is needed only for the DPI values.
                Graphics g = this.CreateGraphics();
                float xRes = g.DpiX / 100;
                float yRes = g.DpiY / 100;
                g.Dispose();
                // The post grid uses the same column and row formulas as the member grid.
                maxPostCoulmn = (this.Width - (int)(xRes * 20)) / (int)(xRes * 50);
                maxPostRows = (this.Height - PicoSplash.picoModel.reduceHeight - (int)(yRes * 30)) / (int)(yRes * 40);
                try {
                    // Saved for PostPage, like the member inputs.
                    postKeyStrPost = postKeyText.Text;
                    AdvSearchBoolPost = AdvPostSearch.Checked;
                    pico = new PicoWebservice30();
                    if (AdvSearchBoolPost) {
                        tagStrPost = tagText.Text;
                        includeBodyBoolPost = includeBodyCheckBox.Checked;
                        includeBoolPost = includeCheckBox.Checked;
                        sortByIntPost = this.sortByCombo.SelectedIndex;
                        sortOrderIntPost = this.sortOrderCombo.SelectedIndex;
                        // Date bounds are rebuilt from the current selections, with "1231" or
                        // "0101" appended.
                        if (toDateCombo.SelectedIndex > 0) {
                            toAgePost = (string)this.toDateCombo.Items[toDateCombo.SelectedIndex] + "1231";
                        }
                        else {
                            toAgePost = "";
                        }
                        if (fromDateCombo.SelectedIndex > 0) {
                            fromAgePost = (string)this.fromDateCombo.Items[fromDateCombo.SelectedIndex] + "0101";
                        }
                        else {
                            fromAgePost = "";
                        }
                        // Requests page 1 with the advanced argument set. The returned status is
                        // not stored.
                        pico.PostSearch(postKeyStrPost, includeBodyBoolPost, includeBoolPost, "", tagStrPost, false, fromAgePost, toAgePost, null, sortByIntPost, sortOrderIntPost, 1, maxPostCoulmn * maxPostRows, "", 3, 1, 0, out posts, out totalPostNumber);
                    }
                    else {
                        // Requests page 1 with the simple argument set that PostPage also uses.
                        pico.PostSearch(postKeyStrPost, true, false, "", "", false, "", "", null, 1, 1, 1, maxPostCoulmn * maxPostRows, "", 1, 1, 0, out posts, out totalPostNumber);
                    }
                }
                catch (Exception exc) {
                    // As for members, a call that throws shows the search message instead of old results.
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SearchNotCompletedMessageBox"));
                    this.Enabled = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                // Passes the post results and their total to the shared model whenever PostSearch
                // returns without throwing.
                PicoSplash.picoModel.InitiatePostSearch(posts, totalPostNumber);
                this.Enabled = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
	}
}
