/*
 * Settings form that loads values from the shared model into four panels (application, posting,
 * download, auto-blogging), lets the user switch panels through the Options menu, and writes
 * changed values back on Save. The constructor fills the controls through updateUI and
 * setBlogAccounts, asks the model's database object to read settings, and then maps the stored
 * millisecond timers onto the combo box strings that updateUI created. Save compares each control
 * with the model, copies the differences, persists them, and sends one byte to a local TCP
 * listener. Resize and ApplicationTabRedraw lay out the controls in DPI-scaled pixels. The scroll
 * bar and focus handlers move the application panel when it is taller than the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Web.Services;

namespace PicoBlogger
{
	/// <summary>
	/// Only one of its four panels is meant to be visible at a time, and the menu item for the
	/// visible panel is disabled so it cannot be picked again.
	/// </summary>
	public class PicoBloggerSettings : PicoForm
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// mainMenu1 holds menuItem1 (Save) and menuItem2 (Options); Options holds, in order,
		/// menuItem3 application, menuItem4 download, menuItem5 posting, menuItem8 auto-blogger,
		/// menuItem7 change folder and menuItem6 cancel.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.CheckBox showOnPico;
		/// <summary>
		/// Item 0 is "None", so an item's index is the model's DefaultBlogAccountIndex plus one;
		/// see setBlogAccounts and Save.
		/// </summary>
		private System.Windows.Forms.ComboBox DefaultBlogAccount;
		private System.Windows.Forms.Label label1;



		#region Default Form constructor

		private System.Windows.Forms.Panel DownloadPanel;
		private System.Windows.Forms.Label DefaultPathLabel;
		/// <summary>
		/// Read-only; its text comes from the model's downloadsPath or from the folder dialog, and
		/// Save stores it with exactly one trailing backslash.
		/// </summary>
		private System.Windows.Forms.TextBox SelectFoderTextBox;
		private System.Windows.Forms.Panel ApplicationPanel;
		private System.Windows.Forms.ComboBox RetrieveSubscriptionComboBox;
		private System.Windows.Forms.CheckBox RetrieveSubscripCheckBox;
		private System.Windows.Forms.ComboBox CheckUpdateComboBox;
		private System.Windows.Forms.CheckBox CheckUpdateCheckBox;
		private System.Windows.Forms.Label HomePageLabel;
		private System.Windows.Forms.ComboBox HomePageComboBox;
		private System.Windows.Forms.ComboBox RetrieveHomePageComboBox;
		private System.Windows.Forms.Label RetrieveHomePageLabel;
		/// <summary>
		/// Scrolls ApplicationPanel alone by shifting its Top; ApplicationTabRedraw gives it the
		/// range 0 to 1.
		/// </summary>
		private System.Windows.Forms.VScrollBar vScrollBar1;
		private System.Windows.Forms.Panel PostingPanel;
		private System.Windows.Forms.CheckBox finishDownloadNotificationCheckBox;
		private System.Windows.Forms.Label FinishDownloadNotificationLabel;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.Panel AutoBloggerPanel;
		private System.Windows.Forms.ComboBox DefaultActionComboBox;
		private System.Windows.Forms.Label DefaultMoblogTitleLabel;
		private System.Windows.Forms.ComboBox DefaultMoblogComboBox;
		private System.Windows.Forms.Label DefaultActionLabel;
		private System.Windows.Forms.CheckBox AskBeforePostingCheckBox;
		private System.Windows.Forms.CheckBox AutoBloggerCheckBox;
		/// <summary>
		/// selectedSetting picks the panel shown first: 0 application, 1 posting, 2 download, 3
		/// auto-blogger. Any other value leaves all panels hidden.
		/// </summary>
		public PicoBloggerSettings(int selectedSetting)
		{
			InitializeComponent();
			// Must run before the timer mapping below, because it fills the combo boxes whose
			// string items SelectedItem is matched against.
			updateUI();
			setBlogAccounts();
			// Runs before the timers and the other model values below are copied into the
			// controls.
			PicoBlogger.PicoSplash.picoModel.picoDb.readSettings();

			// Setting Checked fires CheckStateChanged only when the state changes; the box starts
			// unchecked, so only the true branch triggers ApplicationTabRedraw here.
			if (PicoBlogger.PicoSplash.picoModel.subscriptionTimer == 0) {
				RetrieveSubscripCheckBox.Checked = false;
				RetrieveSubscriptionComboBox.SelectedIndex = 0;
				RetrieveSubscriptionComboBox.Visible = false;
			} else {
				RetrieveSubscripCheckBox.Checked = true;
				// Timers are stored in milliseconds. Example: 900000 / 60000 = 15 gives "15
				// Minutes"; 7200000 gives 120 minutes, the hours branch and "2 Hours"; 172800000
				// gives 2880 minutes and "2 Days". Each built string must match an item that
				// updateUI added.
				double unparsedTimer = PicoBlogger.PicoSplash.picoModel.subscriptionTimer / (60 * 1000); // from millisecond to minute
				if (unparsedTimer == 1)
					RetrieveSubscriptionComboBox.SelectedItem = "1 Minute";
				else if (unparsedTimer < 60) {
					RetrieveSubscriptionComboBox.SelectedItem= unparsedTimer.ToString() + " Minutes";
				} else if (unparsedTimer == 60)
					RetrieveSubscriptionComboBox.SelectedItem = "1 Hour";
				else if (unparsedTimer < (24 * 60)) {
					// Truncates to whole hours, since the list holds only whole-hour items.
					int hoursInt = (int)(unparsedTimer / 60);
					RetrieveSubscriptionComboBox.SelectedItem= hoursInt.ToString() + " Hours";
				} else if (unparsedTimer == (24 * 60))
					RetrieveSubscriptionComboBox.SelectedItem = "1 Day";
				else {
					int daysInt = (int)(unparsedTimer / (24 * 60));
					RetrieveSubscriptionComboBox.SelectedItem= daysInt.ToString() + " Days";
				}
			}

			// An unset home page timer shows 15 minutes. Only minute values and exactly one hour
			// are mapped, matching the 60 items updateUI adds for this box.
			if (PicoBlogger.PicoSplash.picoModel.RetrieveHomePageTimer == 0)
				RetrieveHomePageComboBox.SelectedItem= "15 Minutes";
			else {
				double unparsedTimer = PicoBlogger.PicoSplash.picoModel.RetrieveHomePageTimer / (60 * 1000); // from millisecond to minute
				if (unparsedTimer == 1)
					RetrieveHomePageComboBox.SelectedItem = "1 Minute";
				else if (unparsedTimer < 60) {
					RetrieveHomePageComboBox.SelectedItem = unparsedTimer.ToString() + " Minutes";
				}
				else if (unparsedTimer == 60)
					RetrieveHomePageComboBox.SelectedItem = "1 Hour";
			}

			if (PicoBlogger.PicoSplash.picoModel.UpdateTimer == 0) {
				CheckUpdateCheckBox.Checked = false;
				CheckUpdateComboBox.Visible = false;
				CheckUpdateComboBox.SelectedIndex = 0;
			} else {
				CheckUpdateCheckBox.Checked = true;
				// Update intervals are whole days: 86400000 ms is 1440 minutes and "1 Day";
				// 604800000 ms is 10080 minutes, 7 days and "7 Days".
				double unparsedTimer = PicoBlogger.PicoSplash.picoModel.UpdateTimer / (60 * 1000); // from millisecond to minute
				if (unparsedTimer == (24 * 60))
					CheckUpdateComboBox.SelectedItem= "1 Day";
				else {
					int daysInt = (int)(unparsedTimer / (24 * 60));
					CheckUpdateComboBox.SelectedItem = daysInt.ToString() + " Days";
				}
			}
			// Mirrors AutoBloggerCheckBox_CheckStateChanged so the dependent controls match the
			// box even when setting Checked leaves the state unchanged and fires no event.
			if (PicoBlogger.PicoSplash.picoModel.AutoBlogger) {
				AutoBloggerCheckBox.Checked = true;

				AskBeforePostingCheckBox.Visible = true;
				DefaultActionLabel.Visible = true;
				DefaultActionComboBox.Visible = true;
				DefaultMoblogTitleLabel.Visible = true;
				DefaultMoblogComboBox.Visible = true;

			} else {
				AutoBloggerCheckBox.Checked = false;

				AskBeforePostingCheckBox.Visible = false;
				DefaultActionLabel.Visible = false;
				DefaultActionComboBox.Visible = false;
				DefaultMoblogTitleLabel.Visible = false;
				DefaultMoblogComboBox.Visible = false;

				// Defaults used while auto-blogging is off; the DefaultAction and
				// DefaultMoblogTitle checks below can still overwrite them.
				DefaultActionComboBox.SelectedItem = "Launch PicoBlogger";
				DefaultMoblogComboBox.SelectedItem= "DateTime";
			}

			if (PicoBlogger.PicoSplash.picoModel.AskBeforePosting) {

				AskBeforePostingCheckBox.Checked = true;
			} else {
				AskBeforePostingCheckBox.Checked = false;
			}

			// A null or empty stored action shows "Launch PicoBlogger".
			if (PicoBlogger.PicoSplash.picoModel.DefaultAction != null && PicoBlogger.PicoSplash.picoModel.DefaultAction != "") {

				DefaultActionComboBox.SelectedItem = PicoBlogger.PicoSplash.picoModel.DefaultAction;
			} else {

				DefaultActionComboBox.SelectedItem = "Launch PicoBlogger";
			}


			// A null title falls through to "DateTime"; an empty stored title is "No Title", as Save
			// stores it.
			if (PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle != null) {
				if (PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle == "") {
					DefaultMoblogComboBox.SelectedItem= "No Title";
				} else {

					DefaultMoblogComboBox.SelectedItem = PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle;
				}
			} else {

				DefaultMoblogComboBox.SelectedItem = "DateTime";
			}
			SelectFoderTextBox.Text = PicoBlogger.PicoSplash.picoModel.downloadsPath;
			finishDownloadNotificationCheckBox.Checked = PicoBlogger.PicoSplash.picoModel.DownloadNotification;
			showOnPico.Checked = PicoBlogger.PicoSplash.picoModel.show;
			// HomePageComboBox holds "Dashboard" and "Video Dashboard"; the stored homeboard
			// string selects one of them by value.
			HomePageComboBox.SelectedItem = PicoBlogger.PicoSplash.picoModel.homeboard;

			// Three panels are hidden here; AutoBloggerPanel is already hidden by the designer
			// settings.
			ApplicationPanel.Visible = false;
			PostingPanel.Visible = false;
			DownloadPanel.Visible = false;

			// Each branch shows one panel and disables the menu item that would reopen it;
			// menuItem7 (Change Folder) is enabled for panels 2 and 3.
			if (selectedSetting == 0) {

				ApplicationPanel.Visible = true;
				menuItem3.Enabled = false;
				menuItem4.Enabled = true;
				menuItem5.Enabled = true;
				menuItem8.Enabled=true;
				menuItem7.Enabled = false;

				HomePageComboBox.Focus();
			} else if (selectedSetting == 1) {

				PostingPanel.Visible = true;
				menuItem3.Enabled = true;
				menuItem4.Enabled = true;
				menuItem5.Enabled = false;
				menuItem8.Enabled=true;
				menuItem7.Enabled = false;
				showOnPico.Focus();
			} else if (selectedSetting == 2) {

				DownloadPanel.Visible = true;
				menuItem3.Enabled = true;
				menuItem4.Enabled = false;
				menuItem5.Enabled = true;
				menuItem8.Enabled=true;
				menuItem7.Enabled = true;
				finishDownloadNotificationCheckBox.Focus();
			} else if (selectedSetting == 3) {

				AutoBloggerPanel.Visible = true;
				menuItem3.Enabled = true;
				menuItem4.Enabled = true;
				menuItem5.Enabled = true;
				menuItem8.Enabled=false;
				menuItem7.Enabled = true;
				finishDownloadNotificationCheckBox.Focus();
			}
		}
		#endregion

		#region Setup
		//-------------------- Instance Methods - Setup ----------------------//
		//--------------------------------------------------------------------//
		private void updateUI() {
			// Most captions come from the model's resource manager by key, replacing the designer
			// texts.
			Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("PostSettingForm");
			menuItem1.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("SaveMenue"); ;
			menuItem2.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			menuItem3.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("ApplicationSettingsMenue") ;
			menuItem4.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("DownloadSettingsMenue") ;
			menuItem5.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("PostingSettingsMenue") ;
			menuItem6.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue") ; ;
			menuItem7.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("ChangeFolderMenue") ; ;
			RetrieveSubscripCheckBox.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("RetrieveSubscriptionLabel");
			CheckUpdateCheckBox.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("CheckUpdateLabel");
			HomePageLabel.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("DefaultHomePageLabel");
			showOnPico.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("ShowPicoCheck");
			label1.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("DefaultTargetBlogLabel");
			RetrieveHomePageLabel.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("RetrieveHomePageLabel");
			AutoBloggerCheckBox.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("AutoBloggerLabel");
			AskBeforePostingCheckBox.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("AskBeforePostingLabel");
			DefaultActionLabel.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("DefaultActionLabel");
			DefaultMoblogTitleLabel.Text = PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("DefaultMoblogLabel");
			// Builds the interval strings that ParseSubscriptionTimer parses: "1 Minute", "2
			// Minutes" to "59 Minutes", "1 Hour", "2 Hours" to "23 Hours", "1 Day", "2 Days" to
			// "30 Days", 112 items in all. The singular forms appear only with 1, matching the
			// constructor's special cases.
			RetrieveSubscriptionComboBox.Items.Add("1 Minute");
			for (int i = 2; i < 60; i++)
				RetrieveSubscriptionComboBox.Items.Add(i.ToString() + " Minutes");
			RetrieveSubscriptionComboBox.Items.Add("1 Hour");
			for (int i = 2; i < 24; i++)
				RetrieveSubscriptionComboBox.Items.Add(i.ToString() + " Hours");
			RetrieveSubscriptionComboBox.Items.Add("1 Day");
			for (int i = 2; i < 31; i++)
				RetrieveSubscriptionComboBox.Items.Add(i.ToString() + " Days");
			RetrieveSubscriptionComboBox.SelectedIndex = 0;
			// 30 items from "1 Day" to "30 Days"; ParseUpdateTimer reads only their number.
			CheckUpdateComboBox.Items.Add("1 Day");
			for (int i = 2; i < 31; i++)
				CheckUpdateComboBox.Items.Add(i.ToString() + " Days");
			// 60 items from "1 Minute" to "1 Hour"; no index is set here, and the constructor
			// selects one.
			RetrieveHomePageComboBox.Items.Add("1 Minute");
			for (int i = 2; i < 60; i++)
				RetrieveHomePageComboBox.Items.Add(i.ToString() + " Minutes");
			RetrieveHomePageComboBox.Items.Add("1 Hour");
			CheckUpdateComboBox.SelectedIndex = 0;

		}

		/// <summary>
		/// Clears the list first so repeated calls do not duplicate entries. Item i+1 is the
		/// BlogName of BlogAccountsArray[i]. Example: a stored index of 2 selects item 3, the third
		/// account; -1 selects "None".
		/// </summary>
		public void setBlogAccounts() {
			DefaultBlogAccount.Items.Clear();
			DefaultBlogAccount.Items.Add("None");
			foreach (BlogInfo item in PicoBlogger.PicoSplash.picoModel.BlogAccountsArray) {
				DefaultBlogAccount.Items.Add(item.BlogName);
			}
			if (PicoBlogger.PicoSplash.picoModel.DefaultBlogAccountIndex >= 0) {
				DefaultBlogAccount.SelectedIndex = PicoBlogger.PicoSplash.picoModel.DefaultBlogAccountIndex + 1;
			} else {
				DefaultBlogAccount.SelectedIndex = 0;
			}
		}
		//---------------------------------------------------------------------//

		private void menuItem1_Click(object sender, System.EventArgs e) {
			// Each setting is written to the model only when it differs from its control, and
			// settingsChanged decides whether the settings are saved and the listener is told.
			bool settingsChanged = false;

			// The stored path always ends with one backslash; the text box shows it as loaded or as
			// the folder dialog gives it, with or without one. Comparing the text trimmed + "\\"
			// avoids a false change on every save.
			if (PicoBlogger.PicoSplash.picoModel.downloadsPath != Convert.ToString(SelectFoderTextBox.Text).TrimEnd('\\') + "\\") {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.downloadsPath = Convert.ToString(SelectFoderTextBox.Text).TrimEnd('\\') + "\\";
			}
			if (PicoBlogger.PicoSplash.picoModel.DownloadNotification != finishDownloadNotificationCheckBox.Checked) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.DownloadNotification = finishDownloadNotificationCheckBox.Checked;
			}
			// ParseSubscriptionTimer is evaluated twice, once to compare and once to store; both
			// calls read the same controls and give the same result.
			if (PicoBlogger.PicoSplash.picoModel.subscriptionTimer != ParseSubscriptionTimer()) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.subscriptionTimer = ParseSubscriptionTimer();
			}
			if (PicoBlogger.PicoSplash.picoModel.RetrieveHomePageTimer != ParseHomePageTimer()) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.RetrieveHomePageTimer = ParseHomePageTimer();
			}
			if (PicoBlogger.PicoSplash.picoModel.UpdateTimer != ParseUpdateTimer()) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.UpdateTimer = ParseUpdateTimer();
				// Set the time for the next update check
				PicoBlogger.PicoSplash.picoModel.timeToCheckUpdate = DateTime.Now.AddMilliseconds(PicoBlogger.PicoSplash.picoModel.UpdateTimer).ToShortDateString();
			}
			if (PicoBlogger.PicoSplash.picoModel.homeboard != Convert.ToString(HomePageComboBox.SelectedItem)) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.homeboard = Convert.ToString(HomePageComboBox.SelectedItem);
			}

			//Storing show on picostation info


			if (PicoBlogger.PicoSplash.picoModel.show != showOnPico.Checked) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.show = showOnPico.Checked;
			}

			// Undoes the "None" offset: item 0 stores -1, item 3 stores 2.
			if (PicoBlogger.PicoSplash.picoModel.DefaultBlogAccountIndex != DefaultBlogAccount.SelectedIndex - 1) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.DefaultBlogAccountIndex = DefaultBlogAccount.SelectedIndex - 1;
			}

			if (PicoBlogger.PicoSplash.picoModel.AutoBlogger != AutoBloggerCheckBox.Checked) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.AutoBlogger = AutoBloggerCheckBox.Checked;
			}

			if (AskBeforePostingCheckBox.Checked != PicoBlogger.PicoSplash.picoModel.AskBeforePosting) {
				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.AskBeforePosting = AskBeforePostingCheckBox.Checked;
			}


			// A null selection leaves the stored action unchanged; Equals also counts a null
			// stored action as different.
			if (DefaultActionComboBox.SelectedItem !=null && !DefaultActionComboBox.SelectedItem.ToString().Equals(PicoBlogger.PicoSplash.picoModel.DefaultAction)) { 


				settingsChanged = true;
				PicoBlogger.PicoSplash.picoModel.DefaultAction = DefaultActionComboBox.SelectedItem.ToString();
			}

			// "No Title" is stored as "", so it is compared as such.
			if (DefaultMoblogComboBox.SelectedItem !=null && !DefaultMoblogComboBox.SelectedItem.ToString().Equals(PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle == "" ? "No Title" : PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle)) {


				settingsChanged = true;
				if (DefaultMoblogComboBox.SelectedItem.ToString().Equals("No Title")) {
					PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle = "";
				} else {
					PicoBlogger.PicoSplash.picoModel.DefaultMoblogTitle = DefaultMoblogComboBox.SelectedItem.ToString();
				}
			}  

		
			if (settingsChanged) {
				PicoBlogger.PicoSplash.picoModel.picoDb.saveSettings();

				// Tell the pico station background thread that setting has changed
				// If nothing is listening, the TcpClient constructor throws a SocketException. The
				// settings are already saved by then, so the failure is ignored and the form closes.
				try {
				// Sends the single command byte 'T' to a listener on the loopback address, port
				// 15040, then blocks in ReadByte until it answers with one byte or closes the
				// connection, and only then closes the client.
				int port = 15040;
				IPAddress ip = IPAddress.Parse("127.0.0.1");
				TcpClient tcpclntCommandClient = new TcpClient(ip.ToString(), port); //Client!!
				NetworkStream nStreamCommandClient = tcpclntCommandClient.GetStream();
				byte commandByte = System.Convert.ToByte('T');
				nStreamCommandClient.WriteByte(commandByte);
				nStreamCommandClient.ReadByte();
				tcpclntCommandClient.Close();
				tcpclntCommandClient = null;
				nStreamCommandClient.Close();
				nStreamCommandClient = null;
				} catch (Exception) { }
			}

			// Runs whether or not anything changed; any exception from showing the dashboard is
			// ignored so the form still closes.
			try {
				PicoBlogger.PicoSplash.picoModel.dashBoard.Show();
			} catch (Exception) { }
			this.Close();
		}
		//---------------------------------------------------------------------//

		private double ParseSubscriptionTimer() {
			// Turns an item such as "3 Hours" into 3 * 3600000 = 10800000 ms. An unchecked box
			// gives 0, which the constructor reads as retrieval off, and an unknown unit word also
			// gives 0. With no item selected, Convert.ToString returns an empty string and
			// Convert.ToInt64 throws a FormatException.
			if (RetrieveSubscripCheckBox.Checked) {
				string unparsedTimer = Convert.ToString(RetrieveSubscriptionComboBox.SelectedItem);
				string[] tokenizedTimer = unparsedTimer.Split(' ');
				Int64 timerValue = Convert.ToInt64(tokenizedTimer[0]);
				string timerType = tokenizedTimer[1];
				double x = 0;
				if (timerType.Equals("Day") || timerType.Equals("Days"))
					x = 24 * 60 * 60 * 1000;
				else if (timerType.Equals("Hour") || timerType.Equals("Hours"))
					x = 60 * 60 * 1000;
				else if (timerType.Equals("Minute") || timerType.Equals("Minutes"))
					x = 60 * 1000;
				return (double)x * timerValue;
			} else 
				return 0;
		}

		/// <summary>
		/// Always parsed, since home page retrieval has no checkbox. Only the singular "Hour" is
		/// checked because "1 Hour" is the sole hour item; "15 Minutes" gives 900000 ms.
		/// </summary>
		private double ParseHomePageTimer() {
			string unparsedTimer = Convert.ToString(RetrieveHomePageComboBox.SelectedItem);
			string[] tokenizedTimer = unparsedTimer.Split(' ');
			Int64 timerValue = Convert.ToInt64(tokenizedTimer[0]);
			string timerType = tokenizedTimer[1];
			double x = 0;
			if (timerType.Equals("Hour"))
				x = 60 * 60 * 1000;
			else if (timerType.Equals("Minute") || timerType.Equals("Minutes"))
				x = 60 * 1000;
			return (double)x * timerValue;
		}

		private double ParseUpdateTimer() {
			// The unit word is not read because every item is in days, so "7 Days" gives 7 *
			// 86400000 = 604800000 ms. Unchecked gives 0, which the constructor shows as checking
			// off.
			if (CheckUpdateCheckBox.Checked) {
				string unparsedTimer = Convert.ToString(CheckUpdateComboBox.SelectedItem);
				string[] tokenizedTimer = unparsedTimer.Split(' ');
				Int64 timerValue = Convert.ToInt64(tokenizedTimer[0]);
				double x;
				x = 24 * 60 * 60 * 1000;
				return (double)x * timerValue;
			} else
				return 0;

		}
		#endregion


		#region Form Control Behavior
		//-------------------- Instance Methods - User Action -----------------//
		//---------------------------------------------------------------------//
		private void PostSettings_Resize(object sender, System.EventArgs e) {

			// Scale factors are DPI divided by 100, so 96 DPI gives 0.96 and a 20-unit height
			// becomes 19 px. The same graphics object measures text further down, so it is
			// disposed only at the end.
			System.Drawing.Graphics graphics =this.CreateGraphics();
			float dpiX = graphics.DpiX / 100; 
			float dpiY = graphics.DpiY / 100;
			// The form fills the screen's working area from its own top down.
			this.Width = Screen.PrimaryScreen.WorkingArea.Width;
			this.Height = Screen.PrimaryScreen.WorkingArea.Height -this.Location.Y;

			HomePageLabel.Location = new Point((int)(5 * dpiX), (int)(5 * dpiY));
			HomePageLabel.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
			HomePageComboBox.Location = new Point((int)(5 * dpiX), (int)(30 * dpiY));
			HomePageComboBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
			RetrieveHomePageLabel.Location = new Point((int)(5 * dpiY), (int)(60 * dpiX));
			RetrieveHomePageLabel.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
			RetrieveHomePageComboBox.Location = new Point((int)(5 * dpiY), (int)(85 * dpiX));
			RetrieveHomePageComboBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
			vScrollBar1.Location = new Point(this.Width - (int)(10 * dpiY), 0);
			vScrollBar1.Size = new Size((int)(10 * dpiY), this.Height);
			// Adds the scroll bar to the form itself, outside ApplicationPanel, so it stays in
			// place while the panel moves.
			Controls.Add(vScrollBar1);
			// The application panel's layout depends on the checkbox states, so it lives in
			// ApplicationTabRedraw, which the checkbox handlers also call.
			ApplicationTabRedraw();

			//Posting settings Resize Event

			showOnPico.Location = new Point((int)(8*dpiY),(int)(5*dpiY));
			showOnPico.Size=new Size(this.Width - (int)(40 * dpiY),(int)(20*dpiY));
			label1.Location = new Point((int)(8*dpiY),(int)(35*dpiY));
			label1.Size = new Size(this.Width - (int)(40 * dpiY),(int)(20*dpiY));
			DefaultBlogAccount.Location = new Point((int)(8*dpiY),(int)(60*dpiY));
			DefaultBlogAccount.Size=new Size(this.Width - (int)(40 * dpiY),(int)(20*dpiY));

			PostingPanel.Location = new Point(0,0);
			PostingPanel.Size = new Size(this.Width,this.Height);

			// download settiings resizing events
			DownloadPanel.Location = new Point(0,0);
			DownloadPanel.Size = new Size(this.Width, this.Height);
			DefaultPathLabel.Location = new Point((int)(5 * dpiX), (int)(5 * dpiY));
			DefaultPathLabel.Size =new Size(this.Width - (int)(20 * dpiX), (int)(20 * dpiY));
			SelectFoderTextBox.Location = new Point((int)(5 * dpiY), (int)(30 * dpiY));
			SelectFoderTextBox.Size = new Size(this.Width- (int)(10 * dpiY), (int)(20 * dpiY));
			// The checkbox keeps no text; FinishDownloadNotificationLabel beside it shows the
			// wrapped caption instead.
			finishDownloadNotificationCheckBox.Text = "";
			finishDownloadNotificationCheckBox.Location = new Point((int)(3 * dpiY), (int)(60 * dpiX));
			finishDownloadNotificationCheckBox.Size = new Size((int)(17 * dpiY), (int)(20 * dpiY));
			FinishDownloadNotificationLabel.Location = new Point((int)(25 * dpiY), (int)(60 * dpiY));
			FinishDownloadNotificationLabel.Font = DefaultPathLabel.Font;
			ArrayList returnValue = new ArrayList();
			int panelHeight = 0;
			// getTextLines fills returnValue with the caption split into lines for the given
			// width; the next line reads returnValue[0], so at least one line is expected.
			PicoBlogger.PicoSplash.picoModel.getTextLines(PicoBlogger.PicoSplash.picoModel.picoResourceManager.GetString("FinishDownloadNotificationCheckBox"), finishDownloadNotificationCheckBox.Font, returnValue, this.Width - (int)(dpiY * 35));
			FinishDownloadNotificationLabel.Text = returnValue[0].ToString().Trim();
			
			{
				System.Drawing.SizeF labelSize = graphics.MeasureString("Ay", FinishDownloadNotificationLabel.Font);
				panelHeight = (int)labelSize.Height + (int)(7 * dpiY);
				for (int i = 1; i < returnValue.Count; i++) {
					FinishDownloadNotificationLabel.Text += "\n" + returnValue[i].ToString().Trim();
					panelHeight += (int)graphics.MeasureString("Ay", FinishDownloadNotificationLabel.Font).Height + (int)(7 * dpiY);
				}
				FinishDownloadNotificationLabel.Size = new Size(this.Width - (int)(35 * dpiY), panelHeight);

				// Auto blogger resizing events
				AutoBloggerCheckBox.Location = new Point((int)(5 * dpiX), (int)(5 * dpiY));
				AutoBloggerCheckBox.Size = new Size(this.Width - (int)(15 * dpiY), (int)(20 * dpiX)); ;
				AskBeforePostingCheckBox.Location = new Point((int)(5 * dpiX), (int)(35 * dpiY));
				AskBeforePostingCheckBox.Size = new Size(this.Width - (int)(15 * dpiY), (int)(20 * dpiX));
				DefaultActionLabel.Location = new Point((int)(5 * dpiX), (int)(65 * dpiY));
				DefaultActionLabel.Size = new Size(this.Width - (int)(15 * dpiY), (int)(20 * dpiX));
				DefaultActionComboBox.Location = new Point((int)(5 * dpiX), (int)(90 * dpiY));
				DefaultActionComboBox.Size = new Size(this.Width - (int)(15 * dpiY), (int)(20 * dpiX));
				DefaultMoblogTitleLabel.Location = new Point((int)(5 * dpiX), (int)(120 * dpiY));
				DefaultMoblogTitleLabel.Size = new Size(this.Width - (int)(15 * dpiY), (int)(20 * dpiX));
				DefaultMoblogComboBox.Location = new Point((int)(5 * dpiX), (int)(145 * dpiY));
				DefaultMoblogComboBox.Size = new Size(this.Width - (int)(15 * dpiY), (int)(20 * dpiX));
				AutoBloggerPanel.Location = new Point(0, 0);
				// A fixed height that covers the last combo box, at 145 units with a 20-unit
				// height.
				AutoBloggerPanel.Size = new Size(this.Width, (int)(170 * dpiY));

				graphics.Dispose();
				graphics.Dispose();
			}
		}

		/// <summary>
		/// Stacks the subscription and update controls below the home page ones, closing the gap
		/// left by a hidden combo box, and sizes ApplicationPanel to fit: 220 units with both boxes
		/// checked, 195 with one, 170 with neither. Example: subscription off and update on put the
		/// update checkbox at 145 and its combo box at 170, with a panel height of 195.
		/// </summary>
		private void ApplicationTabRedraw() {
			System.Drawing.Graphics graphics = this.CreateGraphics();
			float dpiX = graphics.DpiX / 100;
			float dpiY = graphics.DpiY / 100;
			graphics.Dispose();
			RetrieveSubscripCheckBox.Location = new Point((int)(5 * dpiY), (int)(115 * dpiY));
			RetrieveSubscripCheckBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
			if (RetrieveSubscripCheckBox.Checked) {
				RetrieveSubscriptionComboBox.Location = new Point((int)(5 * dpiY), (int)(140 * dpiY));
				RetrieveSubscriptionComboBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
				RetrieveSubscriptionComboBox.Visible = true;
				CheckUpdateCheckBox.Location = new Point((int)(5 * dpiY), (int)(170 * dpiY));
				CheckUpdateCheckBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
				CheckUpdateComboBox.Location = new Point((int)(5 * dpiY), (int)(195 * dpiY));
				CheckUpdateComboBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
				if (CheckUpdateCheckBox.Checked == true) {
					ApplicationPanel.Size = new Size(this.Width - (int)(10 * dpiY), (int)(220 * dpiY));
					ApplicationPanel.Top = 0;
					CheckUpdateComboBox.Visible = true;
				} else {
					ApplicationPanel.Size = new Size(this.Width - (int)(10 * dpiY), (int)(195 * dpiY));
					ApplicationPanel.Top = 0;
					CheckUpdateComboBox.Visible = false;
				}
			} else {
				RetrieveSubscriptionComboBox.Visible = false;
				CheckUpdateCheckBox.Location = new Point((int)(5 * dpiY), (int)(145 * dpiY));
				CheckUpdateCheckBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
				CheckUpdateComboBox.Location = new Point((int)(5 * dpiY), (int)(170 * dpiY));
				CheckUpdateComboBox.Size = new Size(this.Width - (int)(20 * dpiY), (int)(20 * dpiY));
				if (CheckUpdateCheckBox.Checked == true) {
					ApplicationPanel.Size = new Size(this.Width - (int)(10 * dpiY), (int)(195 * dpiY));
					CheckUpdateComboBox.Visible = true;
				} else {
					ApplicationPanel.Size = new Size(this.Width - (int)(10 * dpiY), (int)(170 * dpiY));
					CheckUpdateComboBox.Visible = false;
				}
			}

			// The scroll bar appears only when the panel is taller than the form. With Minimum 0,
			// Maximum 1 and LargeChange 1, its value can be 0 or 1, one step of 55 units in
			// vScrollBar1_ValueChanged. When the bar is hidden, the value returns to 0 so the
			// panel is not left shifted.
			if (ApplicationPanel.Height > this.Height) {
				vScrollBar1.LargeChange = 1;
				vScrollBar1.Minimum = 0;
				vScrollBar1.Maximum = 1;
				vScrollBar1.Visible = true;
				ApplicationPanel.Width = this.Width - (int)(10 * dpiY);
			} else {
				vScrollBar1.LargeChange = 1;
				vScrollBar1.Minimum = 0;
				vScrollBar1.Maximum = 1;
				vScrollBar1.Value = 0;
				vScrollBar1.Visible = false;
				ApplicationPanel.Width = this.Width;
			}
		}

		private void BrowseButton_Click(object sender, System.EventArgs e) {
			// The chosen folder goes only into the read-only text box; it reaches the model when
			// Save stores it.
			PicoBlogger.PicoSplash.picoModel.InitiateFolderBrowes("\\MyPicoDownloads\\", true);
			SelectFoderTextBox.Text = PicoBlogger.PicoSplash.picoModel.folderBrowes.SelectedPath;

		}

		private void RetrieveSubscripCheckBox_CheckStateChanged(object sender, System.EventArgs e) {
			ApplicationTabRedraw();
		}

		private void CheckUpdateCheckBox_CheckStateChanged(object sender, System.EventArgs e) {
			ApplicationTabRedraw();
			// Focusing the checkbox runs CheckUpdateCheckBox_GotFocus, which scrolls to the bottom
			// when the scroll bar is visible.
			CheckUpdateCheckBox.Focus();
		}

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e) {
			System.Drawing.Graphics graphics = this.CreateGraphics();
			float dpiX = graphics.DpiX / 100;
			float dpiY = graphics.DpiY / 100;
			graphics.Dispose();
			// Value 1 moves the panel up by 55 units, which is 52 px at 0.96 scale; value 0 puts
			// Top back to 0.
			ApplicationPanel.Top = -((vScrollBar1.Value) * (int)(55 * dpiY));
		}

		private void CheckUpdateComboBox_GotFocus(object sender, System.EventArgs e) {
			// The update controls sit at the bottom of the panel, so focusing them scrolls fully
			// down.
			if (vScrollBar1.Visible)
				vScrollBar1.Value = vScrollBar1.Maximum;
		}

		private void RetrieveSubscripCheckBox_GotFocus(object sender, System.EventArgs e) {
			if (vScrollBar1.Visible) {
				// Steps the scroll bar by one when the control's Bottom exceeds the form height or
				// its Top is above the form's Location.Y. Both values come from the control's
				// position inside the panel.
				if (((Control)sender).Bottom > this.Height) //Bottom
					vScrollBar1.Value = vScrollBar1.Value + 1;
				if (((Control)sender).Top < this.Location.Y) //Top
					vScrollBar1.Value = vScrollBar1.Value - 1;
			}
		}

		private void RetrieveSubscriptionComboBox_GotFocus(object sender, System.EventArgs e) {
			if (vScrollBar1.Visible) {
				if (((Control)sender).Bottom > this.Height) //Bottom
					vScrollBar1.Value = vScrollBar1.Value + 1;
				if (((Control)sender).Top < this.Location.Y) //Top
					vScrollBar1.Value = vScrollBar1.Value - 1;
			}
		}

		private void CheckUpdateCheckBox_GotFocus(object sender, System.EventArgs e) {
			if (vScrollBar1.Visible)
				vScrollBar1.Value = vScrollBar1.Maximum;
		}

		private void RetrieveHomePageComboBox_GotFocus(object sender, System.EventArgs e) {
			if (vScrollBar1.Visible) {
				if (((Control)sender).Bottom > this.Height) //Bottom
					vScrollBar1.Value = vScrollBar1.Value + 1;
				if (((Control)sender).Top < this.Location.Y) //Top
					vScrollBar1.Value = vScrollBar1.Value - 1;
			}
		}

		private void HomePageComboBox_GotFocus(object sender, System.EventArgs e) {
			// The home page combo box is at the top, so focusing it scrolls fully up.
			if (vScrollBar1.Visible)
				vScrollBar1.Value = 0;
		}
		//---------------------------------------------------------------------//





		//--------------------------------------------------------------------//
		#endregion

		#region Button Handler Code

		private void menuItem6_Click(object sender, System.EventArgs e) {
			// Closes without touching the model and, unlike Save, does not show the dashboard.
			this.Close();
		}

		#endregion

		/// <summary>
		/// Each panel switch sets the same five menu items and four panels. The item for the shown
		/// panel is disabled, and among these handlers Change Folder (menuItem7) is enabled only
		/// with the download panel.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e) {
			menuItem3.Enabled = false;
			menuItem4.Enabled = true;
			menuItem5.Enabled = true;
			menuItem8.Enabled = true;
			menuItem7.Enabled = false;
			ApplicationPanel.Visible = true;
			PostingPanel.Visible = false;
			DownloadPanel.Visible = false;
			AutoBloggerPanel.Visible = false;

			HomePageComboBox.Focus();
		}

		private void menuItem4_Click(object sender, System.EventArgs e) {
			menuItem3.Enabled = true;
			menuItem4.Enabled = false;
			menuItem5.Enabled = true;
			menuItem8.Enabled = true;
			menuItem7.Enabled = true;
			ApplicationPanel.Visible = false;
			PostingPanel.Visible = false;
			DownloadPanel.Visible = true;
			AutoBloggerPanel.Visible = false;
			finishDownloadNotificationCheckBox.Focus();

		}

		private void menuItem5_Click(object sender, System.EventArgs e) {
			menuItem3.Enabled = true;
			menuItem4.Enabled = true;
			menuItem5.Enabled = false;
			menuItem8.Enabled = true;
			menuItem7.Enabled = false;
			ApplicationPanel.Visible = false;
			PostingPanel.Visible = true;
			DownloadPanel.Visible = false;
			AutoBloggerPanel.Visible = false;
			showOnPico.Focus();

		}

		private void menuItem8_Click(object sender, System.EventArgs e) {
			menuItem3.Enabled = true;
			menuItem4.Enabled = true;
			menuItem5.Enabled = true;
			menuItem8.Enabled = false;
			menuItem7.Enabled = false;
			ApplicationPanel.Visible = false;
			PostingPanel.Visible = false;
			DownloadPanel.Visible = false;
			AutoBloggerPanel.Visible = true;
			AutoBloggerCheckBox.Focus();
		}

		/// <summary>
		/// Shows the auto-blogging options only while auto-blogging is checked; their values are
		/// kept while hidden and are still compared on Save.
		/// </summary>
		private void AutoBloggerCheckBox_CheckStateChanged(object sender, System.EventArgs e) {

			if (AutoBloggerCheckBox.Checked) {



				AskBeforePostingCheckBox.Visible = true;
				DefaultActionLabel.Visible = true;
				DefaultActionComboBox.Visible = true;
				DefaultMoblogTitleLabel.Visible = true;
				DefaultMoblogComboBox.Visible = true;
			} else {

				AskBeforePostingCheckBox.Visible = false;
				DefaultActionLabel.Visible = false;
				DefaultActionComboBox.Visible = false;
				DefaultMoblogTitleLabel.Visible = false;
				DefaultMoblogComboBox.Visible = false;
			}
		}

		/// <summary>
		/// Releases the designer container when disposing managed resources, then calls the base
		/// class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.ApplicationPanel = new System.Windows.Forms.Panel();
			this.RetrieveHomePageComboBox = new System.Windows.Forms.ComboBox();
			this.RetrieveHomePageLabel = new System.Windows.Forms.Label();
			this.HomePageComboBox = new System.Windows.Forms.ComboBox();
			this.HomePageLabel = new System.Windows.Forms.Label();
			this.CheckUpdateComboBox = new System.Windows.Forms.ComboBox();
			this.CheckUpdateCheckBox = new System.Windows.Forms.CheckBox();
			this.RetrieveSubscriptionComboBox = new System.Windows.Forms.ComboBox();
			this.RetrieveSubscripCheckBox = new System.Windows.Forms.CheckBox();
			this.showOnPico = new System.Windows.Forms.CheckBox();
			this.DefaultBlogAccount = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.DownloadPanel = new System.Windows.Forms.Panel();
			this.FinishDownloadNotificationLabel = new System.Windows.Forms.Label();
			this.finishDownloadNotificationCheckBox = new System.Windows.Forms.CheckBox();
			this.SelectFoderTextBox = new System.Windows.Forms.TextBox();
			this.DefaultPathLabel = new System.Windows.Forms.Label();
			this.PostingPanel = new System.Windows.Forms.Panel();
			this.AutoBloggerPanel = new System.Windows.Forms.Panel();
			this.DefaultActionComboBox = new System.Windows.Forms.ComboBox();
			this.DefaultMoblogTitleLabel = new System.Windows.Forms.Label();
			this.DefaultMoblogComboBox = new System.Windows.Forms.ComboBox();
			this.DefaultActionLabel = new System.Windows.Forms.Label();
			this.AskBeforePostingCheckBox = new System.Windows.Forms.CheckBox();
			this.AutoBloggerCheckBox = new System.Windows.Forms.CheckBox();
			this.ApplicationPanel.SuspendLayout();
			this.DownloadPanel.SuspendLayout();
			this.PostingPanel.SuspendLayout();
			this.AutoBloggerPanel.SuspendLayout();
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
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuItem8);
			this.menuItem2.MenuItems.Add(this.menuItem7);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.Text = "Options";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Application Settings";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Download Settings";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Posting Settings";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "Autoblogger Settings";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "Change Folder";
			this.menuItem7.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "Cancel";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(226, 4);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(11, 241);
			this.vScrollBar1.TabIndex = 1;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// ApplicationPanel
			// 
			this.ApplicationPanel.Controls.Add(this.RetrieveHomePageComboBox);
			this.ApplicationPanel.Controls.Add(this.RetrieveHomePageLabel);
			this.ApplicationPanel.Controls.Add(this.HomePageComboBox);
			this.ApplicationPanel.Controls.Add(this.HomePageLabel);
			this.ApplicationPanel.Controls.Add(this.CheckUpdateComboBox);
			this.ApplicationPanel.Controls.Add(this.CheckUpdateCheckBox);
			this.ApplicationPanel.Controls.Add(this.RetrieveSubscriptionComboBox);
			this.ApplicationPanel.Controls.Add(this.RetrieveSubscripCheckBox);
			this.ApplicationPanel.Location = new System.Drawing.Point(0, 0);
			this.ApplicationPanel.Name = "ApplicationPanel";
			this.ApplicationPanel.Size = new System.Drawing.Size(93, 79);
			this.ApplicationPanel.Visible = false;
			// 
			// RetrieveHomePageComboBox
			// 
			this.RetrieveHomePageComboBox.Location = new System.Drawing.Point(7, 75);
			this.RetrieveHomePageComboBox.Name = "RetrieveHomePageComboBox";
			this.RetrieveHomePageComboBox.Size = new System.Drawing.Size(118, 22);
			this.RetrieveHomePageComboBox.TabIndex = 2;
			this.RetrieveHomePageComboBox.GotFocus += new System.EventHandler(this.RetrieveHomePageComboBox_GotFocus);
			// 
			// RetrieveHomePageLabel
			// 
			this.RetrieveHomePageLabel.Location = new System.Drawing.Point(0, 52);
			this.RetrieveHomePageLabel.Name = "RetrieveHomePageLabel";
			this.RetrieveHomePageLabel.Size = new System.Drawing.Size(158, 20);
			this.RetrieveHomePageLabel.Text = "Retrieve HomePage:";
			// 
			// HomePageComboBox
			// 
			this.HomePageComboBox.Items.Add("Dashboard");
			this.HomePageComboBox.Items.Add("Video Dashboard");
			this.HomePageComboBox.Location = new System.Drawing.Point(3, 27);
			this.HomePageComboBox.Name = "HomePageComboBox";
			this.HomePageComboBox.Size = new System.Drawing.Size(157, 22);
			this.HomePageComboBox.TabIndex = 1;
			this.HomePageComboBox.GotFocus += new System.EventHandler(this.HomePageComboBox_GotFocus);
			// 
			// HomePageLabel
			// 
			this.HomePageLabel.Location = new System.Drawing.Point(3, 4);
			this.HomePageLabel.Name = "HomePageLabel";
			this.HomePageLabel.Size = new System.Drawing.Size(157, 20);
			this.HomePageLabel.Text = "Default HomePage:";
			// 
			// CheckUpdateComboBox
			// 
			this.CheckUpdateComboBox.Location = new System.Drawing.Point(8, 189);
			this.CheckUpdateComboBox.Name = "CheckUpdateComboBox";
			this.CheckUpdateComboBox.Size = new System.Drawing.Size(100, 22);
			this.CheckUpdateComboBox.TabIndex = 6;
			this.CheckUpdateComboBox.GotFocus += new System.EventHandler(this.CheckUpdateComboBox_GotFocus);
			// 
			// CheckUpdateCheckBox
			// 
			this.CheckUpdateCheckBox.Location = new System.Drawing.Point(8, 163);
			this.CheckUpdateCheckBox.Name = "CheckUpdateCheckBox";
			this.CheckUpdateCheckBox.Size = new System.Drawing.Size(143, 20);
			this.CheckUpdateCheckBox.TabIndex = 5;
			this.CheckUpdateCheckBox.Text = "Check For Update";
			this.CheckUpdateCheckBox.GotFocus += new System.EventHandler(this.CheckUpdateCheckBox_GotFocus);
			this.CheckUpdateCheckBox.CheckStateChanged += new System.EventHandler(this.CheckUpdateCheckBox_CheckStateChanged);
			// 
			// RetrieveSubscriptionComboBox
			// 
			this.RetrieveSubscriptionComboBox.Location = new System.Drawing.Point(8, 135);
			this.RetrieveSubscriptionComboBox.Name = "RetrieveSubscriptionComboBox";
			this.RetrieveSubscriptionComboBox.Size = new System.Drawing.Size(100, 22);
			this.RetrieveSubscriptionComboBox.TabIndex = 4;
			this.RetrieveSubscriptionComboBox.GotFocus += new System.EventHandler(this.RetrieveSubscriptionComboBox_GotFocus);
			// 
			// RetrieveSubscripCheckBox
			// 
			this.RetrieveSubscripCheckBox.Location = new System.Drawing.Point(8, 109);
			this.RetrieveSubscripCheckBox.Name = "RetrieveSubscripCheckBox";
			this.RetrieveSubscripCheckBox.Size = new System.Drawing.Size(158, 20);
			this.RetrieveSubscripCheckBox.TabIndex = 3;
			this.RetrieveSubscripCheckBox.Text = "Retrieve Subscription: ";
			this.RetrieveSubscripCheckBox.GotFocus += new System.EventHandler(this.RetrieveSubscripCheckBox_GotFocus);
			this.RetrieveSubscripCheckBox.CheckStateChanged += new System.EventHandler(this.RetrieveSubscripCheckBox_CheckStateChanged);
			// 
			// showOnPico
			// 
			this.showOnPico.Checked = true;
			this.showOnPico.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showOnPico.Location = new System.Drawing.Point(5, 15);
			this.showOnPico.Name = "showOnPico";
			this.showOnPico.Size = new System.Drawing.Size(226, 20);
			this.showOnPico.TabIndex = 13;
			this.showOnPico.Text = "show on picostation";
			// 
			// DefaultBlogAccount
			// 
			this.DefaultBlogAccount.Location = new System.Drawing.Point(5, 97);
			this.DefaultBlogAccount.Name = "DefaultBlogAccount";
			this.DefaultBlogAccount.Size = new System.Drawing.Size(226, 22);
			this.DefaultBlogAccount.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 62);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(230, 20);
			this.label1.Text = "Default Target Blog";
			// 
			// DownloadPanel
			// 
			this.DownloadPanel.Controls.Add(this.FinishDownloadNotificationLabel);
			this.DownloadPanel.Controls.Add(this.finishDownloadNotificationCheckBox);
			this.DownloadPanel.Controls.Add(this.SelectFoderTextBox);
			this.DownloadPanel.Controls.Add(this.DefaultPathLabel);
			this.DownloadPanel.Location = new System.Drawing.Point(99, 101);
			this.DownloadPanel.Name = "DownloadPanel";
			this.DownloadPanel.Size = new System.Drawing.Size(77, 82);
			this.DownloadPanel.Visible = false;
			// 
			// FinishDownloadNotificationLabel
			// 
			this.FinishDownloadNotificationLabel.Location = new System.Drawing.Point(40, 57);
			this.FinishDownloadNotificationLabel.Name = "FinishDownloadNotificationLabel";
			this.FinishDownloadNotificationLabel.Size = new System.Drawing.Size(33, 18);
			this.FinishDownloadNotificationLabel.Text = "label2";
			// 
			// finishDownloadNotificationCheckBox
			// 
			this.finishDownloadNotificationCheckBox.Location = new System.Drawing.Point(4, 56);
			this.finishDownloadNotificationCheckBox.Name = "finishDownloadNotificationCheckBox";
			this.finishDownloadNotificationCheckBox.Size = new System.Drawing.Size(22, 22);
			this.finishDownloadNotificationCheckBox.TabIndex = 3;
			this.finishDownloadNotificationCheckBox.Text = "Notify finished download";
			// 
			// SelectFoderTextBox
			// 
			this.SelectFoderTextBox.Location = new System.Drawing.Point(7, 27);
			this.SelectFoderTextBox.Name = "SelectFoderTextBox";
			this.SelectFoderTextBox.ReadOnly = true;
			this.SelectFoderTextBox.Size = new System.Drawing.Size(105, 22);
			this.SelectFoderTextBox.TabIndex = 1;
			// 
			// DefaultPathLabel
			// 
			this.DefaultPathLabel.Location = new System.Drawing.Point(3, 4);
			this.DefaultPathLabel.Name = "DefaultPathLabel";
			this.DefaultPathLabel.Size = new System.Drawing.Size(150, 20);
			this.DefaultPathLabel.Text = "Default download path: ";
			// 
			// PostingPanel
			// 
			this.PostingPanel.Controls.Add(this.showOnPico);
			this.PostingPanel.Controls.Add(this.DefaultBlogAccount);
			this.PostingPanel.Controls.Add(this.label1);
			this.PostingPanel.Location = new System.Drawing.Point(3, 101);
			this.PostingPanel.Name = "PostingPanel";
			this.PostingPanel.Size = new System.Drawing.Size(90, 76);
			this.PostingPanel.Visible = false;
			// 
			// AutoBloggerPanel
			// 
			this.AutoBloggerPanel.Controls.Add(this.DefaultActionComboBox);
			this.AutoBloggerPanel.Controls.Add(this.DefaultMoblogTitleLabel);
			this.AutoBloggerPanel.Controls.Add(this.DefaultMoblogComboBox);
			this.AutoBloggerPanel.Controls.Add(this.DefaultActionLabel);
			this.AutoBloggerPanel.Controls.Add(this.AskBeforePostingCheckBox);
			this.AutoBloggerPanel.Controls.Add(this.AutoBloggerCheckBox);
			this.AutoBloggerPanel.Location = new System.Drawing.Point(109, 4);
			this.AutoBloggerPanel.Name = "AutoBloggerPanel";
			this.AutoBloggerPanel.Size = new System.Drawing.Size(102, 106);
			this.AutoBloggerPanel.Visible = false;
			// 
			// DefaultActionComboBox
			// 
			this.DefaultActionComboBox.Items.Add("Save Moblog");
			this.DefaultActionComboBox.Items.Add("Post Moblog");
			this.DefaultActionComboBox.Items.Add("Launch PicoBlogger");
			this.DefaultActionComboBox.Location = new System.Drawing.Point(8, 79);
			this.DefaultActionComboBox.Name = "DefaultActionComboBox";
			this.DefaultActionComboBox.Size = new System.Drawing.Size(100, 22);
			this.DefaultActionComboBox.TabIndex = 3;
			// 
			// DefaultMoblogTitleLabel
			// 
			this.DefaultMoblogTitleLabel.Location = new System.Drawing.Point(8, 104);
			this.DefaultMoblogTitleLabel.Name = "DefaultMoblogTitleLabel";
			this.DefaultMoblogTitleLabel.Size = new System.Drawing.Size(175, 20);
			this.DefaultMoblogTitleLabel.Text = "Default Mnoblog Title";
			// 
			// DefaultMoblogComboBox
			// 
			this.DefaultMoblogComboBox.Items.Add("DateTime");
			this.DefaultMoblogComboBox.Items.Add("File Name");
			this.DefaultMoblogComboBox.Items.Add("No Title");
			this.DefaultMoblogComboBox.Location = new System.Drawing.Point(8, 128);
			this.DefaultMoblogComboBox.Name = "DefaultMoblogComboBox";
			this.DefaultMoblogComboBox.Size = new System.Drawing.Size(100, 22);
			this.DefaultMoblogComboBox.TabIndex = 5;
			// 
			// DefaultActionLabel
			// 
			this.DefaultActionLabel.Location = new System.Drawing.Point(8, 56);
			this.DefaultActionLabel.Name = "DefaultActionLabel";
			this.DefaultActionLabel.Size = new System.Drawing.Size(100, 20);
			this.DefaultActionLabel.Text = "defaultAction";
			// 
			// AskBeforePostingCheckBox
			// 
			this.AskBeforePostingCheckBox.Location = new System.Drawing.Point(7, 33);
			this.AskBeforePostingCheckBox.Name = "AskBeforePostingCheckBox";
			this.AskBeforePostingCheckBox.Size = new System.Drawing.Size(172, 20);
			this.AskBeforePostingCheckBox.TabIndex = 1;
			this.AskBeforePostingCheckBox.Text = "Ask Before Posting";
			// 
			// AutoBloggerCheckBox
			// 
			this.AutoBloggerCheckBox.Location = new System.Drawing.Point(7, 7);
			this.AutoBloggerCheckBox.Name = "AutoBloggerCheckBox";
			this.AutoBloggerCheckBox.Size = new System.Drawing.Size(100, 20);
			this.AutoBloggerCheckBox.TabIndex = 0;
			this.AutoBloggerCheckBox.Text = "AutoBlogger";
			this.AutoBloggerCheckBox.CheckStateChanged += new System.EventHandler(this.AutoBloggerCheckBox_CheckStateChanged);
			// 
			// PicoBloggerSettings
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.AutoBloggerPanel);
			this.Controls.Add(this.PostingPanel);
			this.Controls.Add(this.ApplicationPanel);
			this.Controls.Add(this.DownloadPanel);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "PicoBloggerSettings";
			this.Text = "PicoBlogger-Settings";
			this.Resize += new System.EventHandler(this.PostSettings_Resize);
			this.ApplicationPanel.ResumeLayout(false);
			this.DownloadPanel.ResumeLayout(false);
			this.PostingPanel.ResumeLayout(false);
			this.AutoBloggerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
