/*
 * Lets the user write and send an SMS invitation from a Windows Mobile form. The constructor
 * builds the controls, then UpdateUI replaces their texts with localized strings from
 * PicoSplash.picoModel.picoResourceManager and fills a default message chosen by the sign-in flag.
 * The recipient can be typed in or picked from the contacts dialog, which copies the contact's
 * mobile number. Sending checks that both fields are filled, hands the text to SmsMessage, and on
 * success either clears the recipient for another invite or closes the form and shows the
 * dashboard again. Resizing re-lays the controls, scaled by screen DPI.
 */
using System;
using System.Windows.Forms;
using System.Web.Services;
using System.Data;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Forms;


namespace PicoBlogger
{
	public class InviteFriend : PicoForm
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label SendToLabel;
		private System.Windows.Forms.TextBox SendToTextBox;
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.TextBox MessageTextBox;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;

		/// <summary>
		/// Holds the message built by the most recent Send click; a new one replaces it on each
		/// attempt.
		/// </summary>
		SmsMessage sms;
		/// <summary>
		/// Set once in the constructor and read only by UpdateMessageBox to pick the default
		/// invitation text.
		/// </summary>
		bool Signedin;
		
		protected override void Dispose(bool disposing){
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.SendToLabel = new System.Windows.Forms.Label();
			this.SendToTextBox = new System.Windows.Forms.TextBox();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Send";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.Text = "Options";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Choose Contact";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Cancel";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// SendToLabel
			// 
			this.SendToLabel.Location = new System.Drawing.Point(3, 0);
			this.SendToLabel.Name = "SendToLabel";
			this.SendToLabel.Size = new System.Drawing.Size(100, 20);
			this.SendToLabel.Text = "Send To:";
			// 
			// SendToTextBox
			// 
			this.SendToTextBox.Location = new System.Drawing.Point(4, 24);
			this.SendToTextBox.Name = "SendToTextBox";
			this.SendToTextBox.Size = new System.Drawing.Size(100, 22);
			this.SendToTextBox.TabIndex = 1;
			// 
			// MessageLabel
			// 
			this.MessageLabel.Location = new System.Drawing.Point(4, 52);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(100, 20);
			this.MessageLabel.Text = "Message";
			// 
			// MessageTextBox
			// 
			this.MessageTextBox.Location = new System.Drawing.Point(4, 76);
			this.MessageTextBox.Multiline = true;
			this.MessageTextBox.Name = "MessageTextBox";
			this.MessageTextBox.Size = new System.Drawing.Size(233, 192);
			this.MessageTextBox.TabIndex = 4;
			// 
			// InviteFriend
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(169, 173);
			this.Controls.Add(this.MessageTextBox);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.SendToTextBox);
			this.Controls.Add(this.SendToLabel);
			this.Menu = this.mainMenu1;
			this.Name = "InviteFriend";
			this.Text = "InviteFriend";
			this.Resize += new System.EventHandler(this.InviteFriend_Resize);
			this.ResumeLayout(false);

		}
		#endregion 

		//************************************************************
		//                  Initialization
		//************************************************************
		/// <summary>
		/// Initialization
		/// </summary>
		public InviteFriend(bool usersigninedin)
		{
			// Must run before UpdateUI, which writes to the controls created here.
			InitializeComponent();
			
			// Assigned before UpdateUI because UpdateMessageBox reads it to choose the message.
			Signedin = usersigninedin;

			UpdateUI();
		}

		//************************************************************
		//                     Update UI
		//************************************************************
		/// <summary>
		/// Update UI
		/// </summary>
		private void UpdateUI()
		{
			// These resource strings overwrite the fixed designer texts, so the visible captions
			// come only from the resource manager.
			this.Text = PicoSplash.picoModel.picoResourceManager.GetString("InviteFriendMenue");
			SendToLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("SendToLabel");
			MessageLabel.Text = PicoSplash.picoModel.picoResourceManager.GetString("MessageLabel");
			menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("SendMenue");
			menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("ChooseContactMenue");
			menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");

			UpdateMessageBox();
		}

		//************************************************************
		//                    Show Message
		//************************************************************
		/// <summary>
		/// Updatet message text
		/// </summary>
		private void UpdateMessageBox()
		{
			if (Signedin)
			{
				// The signed-in text splices the current userName between two resource fragments,
				// so the resource strings must carry their own spacing.
				MessageTextBox.Text = PicoSplash.picoModel.picoResourceManager.GetString("DefaultInviteFriendSmsMessage1")
									  +PicoSplash.picoModel.userName 
									  +PicoSplash.picoModel.picoResourceManager.GetString("DefaultInviteFriendSmsMessage2");
			} 
			else
			{
				MessageTextBox.Text = PicoSplash.picoModel.picoResourceManager.GetString("DefaultInviteFriendSmsMessage3");
			}
		}

		//************************************************************
		//                         Size Changed
		//************************************************************
		/// <summary>
		/// Size Changed
		/// </summary>
		private void InviteFriend_Resize(object sender, System.EventArgs e)
		{
			System.Drawing.Graphics graph	= this.CreateGraphics();
			// The scale factor is DPI divided by 100, e.g. at 192 DPI multx is 1.92, so a 5-unit
			// offset becomes (int)9.6 = 9 pixels.
			float multx		= graph.DpiX / 100;
			float multy		= graph.DpiY / 100;
			graph.Dispose();

			SendToLabel.Location		= new System.Drawing.Point((int)(5*multx),(int)(5*multy));
			SendToLabel.Size			= new System.Drawing.Size(this.Width-(int)(20*multx), (int)(20*multy));

			SendToTextBox.Location		= new System.Drawing.Point((int)(5*multx),(int)(30*multy));
			SendToTextBox.Size			= new System.Drawing.Size(this.Width-(int)(20*multx), (int)(20*multy));

			MessageLabel.Location		= new System.Drawing.Point((int)(5*multx),(int)(60*multy));
			MessageLabel.Size			= new System.Drawing.Size(this.Width-(int)(20*multx), (int)(20*multy));

			MessageTextBox.Location		= new System.Drawing.Point((int)(5*multx),(int)(85*multy));
			// The message box takes the height left below its top, e.g. at 96 DPI multy is 0.96,
			// 85*0.96 truncates to 81, so its height is Height minus 81.
			MessageTextBox.Size			= new System.Drawing.Size(this.Width-(int)(20*multx),
					                                              (int)(this.Height-(int)(85*multy)));			
		}

		//************************************************************
		//                        Send SMS
		//************************************************************
		/// <summary>
		/// Send Sms
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
						
			if (InputValidate()) {
				// Disabling the form and showing the wait cursor blocks further menu clicks while
				// Send runs; both paths below restore them.
				this.Enabled = false;
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				sms = new SmsMessage();
				// The trimmed text is added as one recipient, so several numbers in the box are
				// not split apart.
				sms.To.Add(new Recipient(SendToTextBox.Text.Trim()));
				sms.Body = MessageTextBox.Text.Trim();
				try {
					sms.Send();
					this.Enabled = true;
					System.Windows.Forms.Cursor.Current = Cursors.Default;
					System.Windows.Forms.DialogResult diaR = System.Windows.Forms.MessageBox.Show(
					                                                                              PicoSplash.picoModel.picoResourceManager.GetString("SmsSendSuccessful"),
					                                                                              PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), 
					                                                                              System.Windows.Forms.MessageBoxButtons.YesNo, 
					                                                                              System.Windows.Forms.MessageBoxIcon.None, 
					                                                                              System.Windows.Forms.MessageBoxDefaultButton.Button1);
					// Yes keeps the message text and clears only the recipient for the next
					// invite; No closes this form and reshows the dashboard, ignoring any error
					// from Show.
					if (diaR == System.Windows.Forms.DialogResult.Yes) {
						SendToTextBox.Text = "";
					}
					else {
						this.Close();
						try {
							PicoSplash.picoModel.dashBoard.Show();
						}catch( Exception ei ){}
					}

				}
				catch (Exception) {
					// Any exception from Send lands here; the fields stay as typed so the user can
					// retry.
					this.Enabled = true;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					System.Windows.Forms.MessageBox.Show(
					                                     PicoSplash.picoModel.picoResourceManager.GetString("SmsNotSendMessageBox"), 
					                                     PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox")); 				
				}
			}
			else {
				// Reached when either field is empty; nothing is sent and the form stays enabled.
				System.Windows.Forms.MessageBox.Show(
				                                     PicoSplash.picoModel.picoResourceManager.GetString("SmsFillinMessageBox"), 
				                                     PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox")); 	

			}
		}

		//************************************************************
		//                       Input Validate
		//************************************************************
		/// <summary>
		/// Input Validate
		/// </summary>
		private bool InputValidate()
		{
			bool passValidate = true;
			
			// Only an exactly empty field fails; the text is compared before trimming.
			if (MessageTextBox.Text == "" || SendToTextBox.Text == "") {
				passValidate = false;
			}
			return passValidate;
		}

		
		//*************************************************************
		//                   Close Menu Item
		//*************************************************************
		/// <summary>
		/// Cancel
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// The dashboard is shown first and any error from it is swallowed, so the form still
			// closes.
			try {
				PicoSplash.picoModel.dashBoard.Show();
			}
			catch (Exception ) { }
			this.Close();
		}

		//*********************************************************
		//                    Choose Contact
		//*********************************************************
		/// <summary>
		/// Choos Contact
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			ChooseContactDialog dlg = new ChooseContactDialog();
			// The dialog is limited to picking an existing contact, without the option to create
			// one.
			dlg.HideNew = true;
			dlg.ChooseContactOnly = true;
			dlg.ShowDialog();
			Contact c = dlg.SelectedContact;

			// A cancelled dialog or a contact without a mobile number leaves the current recipient
			// text unchanged.
			if (c != null && c.MobileTelephoneNumber != null)
			{
				SendToTextBox.Text = c.MobileTelephoneNumber;
			}
		}
	}
}
