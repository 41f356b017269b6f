/*
 * Signs a user in through the web service, after filling the form from users saved in the local
 * database. Typing a saved name puts a "%%%%" marker in the password box and keeps the stored
 * password in passwordsecurity, and sign-in swaps the marker back for that password. On success
 * the returned profile, providers, blog accounts and default settings go into PicoSplash.picoModel
 * and its database, the saved-credential entry is updated, the dashboard is enabled and shown, and
 * the form closes. The constructor needs PicoSplash.picoModel to exist already, because it reads
 * resources and saved users from it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.IO;


namespace PicoBlogger
{
	public class SignIn : PicoForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox txt_Password;
		public string userName;
		public string password;
		private System.Windows.Forms.CheckBox RememberMeCheckBox;
		private System.Windows.Forms.CheckBox RememberPasswordCheckbox;
		private System.Windows.Forms.TextBox txt_UserName;
		private System.Windows.Forms.BindingSource userBindingSource;
		private System.Windows.Forms.LinkLabel SignUpLinkLabel;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem options;
		/// <summary>
		/// Passed to InputModeHandler.SetInputMode whenever a text box gets focus.
		/// </summary>
		private uint mode=(uint) 1;
		PicoBlogger.picobloggerWebService.PicoWebservice30 pico= new PicoBlogger.picobloggerWebService.PicoWebservice30();
		private Panel panel1;
		private VScrollBar vScrollBar1;
		/// <summary>
		/// Saved users, loaded once in the constructor; each element is cast to miniUser.
		/// </summary>
		private ArrayList userarray;
		/// <summary>
		/// Holds the stored password of a remembered user while the box shows the marker; cleared
		/// on every user-name change.
		/// </summary>
		private string passwordsecurity="";
		public SignIn()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			updateUI();
			 userarray=PicoSplash.picoModel.picoDb.getSavedUsers();

			txt_UserName.Text="";
			txt_UserName.Update();
			txt_UserName.Focus();
				
			System.Drawing.Graphics gr = this.CreateGraphics();
			// These are scale factors, DPI divided by 100: at 192 DPI the factor is 1.92, so the
			// 8-unit left margin becomes (int)(8*1.92) = 15 pixels.
			float pixlPerinchX = gr.DpiX / 100;
			float pixlPerinchY = gr.DpiY / 100;
			gr.Dispose();
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            // The Location.Y offset is subtracted so the form fits in the working area below its
            // top edge.
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - Location.Y ; 
            label1.Location = new Point((int)(8f * pixlPerinchX), (int)(pixlPerinchY * 5));
            label1.Size = new Size(this.Width - (int)(16f * pixlPerinchX), (int)(pixlPerinchY * 20));
            txt_UserName.Location = new Point((int)(8f * pixlPerinchX), (int)(pixlPerinchY * 26));
            txt_UserName.Size = new Size(this.Width - (int)(16f * pixlPerinchX), (int)(pixlPerinchY * 20));
            label2.Location = new Point((int)(8f * pixlPerinchX), (int)(pixlPerinchY * 60));
            label2.Size = new Size(this.Width - (int)(16f * pixlPerinchX), (int)(pixlPerinchY * 20));
            txt_Password.Location = new Point((int)(8f * pixlPerinchX), (int)(pixlPerinchY * 81));
            txt_Password.Size = new Size(this.Width - (int)(16f * pixlPerinchX), (int)(pixlPerinchY * 20));
            RememberMeCheckBox.Location = new Point((int)(8f * pixlPerinchX), (int)(pixlPerinchY * 115));
            RememberMeCheckBox.Size = new Size(this.Width - (int)(16f * pixlPerinchX), (int)(pixlPerinchY * 20));
            RememberPasswordCheckbox.Location = new Point((int)(8f * pixlPerinchX), (int)(pixlPerinchY * 136));
            RememberPasswordCheckbox.Size = new Size(this.Width - (int)(16f * pixlPerinchX), (int)(20 * pixlPerinchY));
            SignUpLinkLabel.Location = new Point(0, (int)(pixlPerinchY * 170));
            SignUpLinkLabel.Size = new Size((int)(120f * pixlPerinchX), (int)(20 * pixlPerinchY));
            panel1.Location = new Point(0, 0);
            // The panel leaves a strip on the right, sized with the Y factor, for the scroll bar.
            panel1.Size = new Size(this.Width - (int)(10f * pixlPerinchY), (int)(200 * pixlPerinchY));
            vScrollBar1.Location = new Point(this.Width -(int)(10f * pixlPerinchY), 0);
            vScrollBar1.Size = new Size((int)(10f * pixlPerinchY), this.Height);
			
			if(this.Height<panel1.Height)
			{
				vScrollBar1.Value=0;
				vScrollBar1.Minimum=0;
				vScrollBar1.Visible=true;
				// Example at 96 DPI: the panel is 192 high, the form is 100 high and the step is
				// (int)52.8 = 52, so Maximum is 92/52 = 1 step.
				vScrollBar1.Maximum=(panel1.Height-this.Height)/(int)(55f * pixlPerinchY);
			 }
			else
			{
				vScrollBar1.Visible=false;
				// Without scrolling, the panel takes the full width.
				panel1.Width=this.Width;
			}
			txt_UserName.Focus();
		 }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.options = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_Password = new System.Windows.Forms.TextBox();
			this.RememberMeCheckBox = new System.Windows.Forms.CheckBox();
			this.RememberPasswordCheckbox = new System.Windows.Forms.CheckBox();
			this.txt_UserName = new System.Windows.Forms.TextBox();
			this.userBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.SignUpLinkLabel = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.options);

			this.menuItem1.Text = "Cancel";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);

			this.options.Text = "Sign In";
			this.options.Click += new System.EventHandler(this.options_Click);

			this.label1.Location = new System.Drawing.Point(16, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 22);
			this.label1.Text = "User Name";

			this.label2.Location = new System.Drawing.Point(3, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 22);
			this.label2.Text = "Password";

			this.txt_Password.Location = new System.Drawing.Point(3, 75);
			this.txt_Password.Name = "txt_Password";
			this.txt_Password.PasswordChar = '*';
			this.txt_Password.Size = new System.Drawing.Size(152, 22);
			this.txt_Password.TabIndex = 2;
			this.txt_Password.GotFocus += new System.EventHandler(this.txt_Password_GotFocus);

			this.RememberMeCheckBox.Location = new System.Drawing.Point(8, 75);
			this.RememberMeCheckBox.Name = "RememberMeCheckBox";
			this.RememberMeCheckBox.Size = new System.Drawing.Size(152, 20);
			this.RememberMeCheckBox.TabIndex = 3;
			this.RememberMeCheckBox.Text = "Remember Me";
			this.RememberMeCheckBox.CheckStateChanged += new System.EventHandler(this.RememberMeCheckBox_CheckStateChanged);

			this.RememberPasswordCheckbox.Location = new System.Drawing.Point(3, 49);
			this.RememberPasswordCheckbox.Name = "RememberPasswordCheckbox";
			this.RememberPasswordCheckbox.Size = new System.Drawing.Size(166, 20);
			this.RememberPasswordCheckbox.TabIndex = 4;
			this.RememberPasswordCheckbox.Text = "Remember My Password";
			this.RememberPasswordCheckbox.CheckStateChanged += new System.EventHandler(this.RememberPasswordCheckbox_CheckStateChanged);

			this.txt_UserName.Location = new System.Drawing.Point(3, 35);
			this.txt_UserName.Name = "txt_UserName";
			this.txt_UserName.Size = new System.Drawing.Size(152, 22);
			this.txt_UserName.TabIndex = 1;
			this.txt_UserName.TextChanged += new System.EventHandler(this.txt_UserName_TextChanged);

			this.userBindingSource.DataSource = typeof(PicoBlogger.picobloggerWebService.User);

			this.SignUpLinkLabel.Location = new System.Drawing.Point(8, 184);
			this.SignUpLinkLabel.Name = "SignUpLinkLabel";
			this.SignUpLinkLabel.Size = new System.Drawing.Size(114, 20);
			this.SignUpLinkLabel.TabIndex = 7;
			this.SignUpLinkLabel.Text = "Get New Account";
			this.SignUpLinkLabel.Click += new System.EventHandler(this.SignUpLinkLabel_Click);

			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.txt_UserName);
			this.panel1.Controls.Add(this.RememberPasswordCheckbox);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.RememberMeCheckBox);
			this.panel1.Controls.Add(this.txt_Password);
			this.panel1.Location = new System.Drawing.Point(0, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(173, 100);

			this.vScrollBar1.Location = new System.Drawing.Point(57, 123);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(9, 37);
			this.vScrollBar1.TabIndex = 11;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.panel1);
			this.panel1.Controls.Add(this.SignUpLinkLabel);
			this.Menu = this.mainMenu1;
			this.Name = "SignIn";
			this.Text = "Sign In";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		private void updateUI()
		{
          

			this.Text=PicoSplash.picoModel.picoResourceManager.GetString("SignInForm");
			options.Text= PicoSplash.picoModel.picoResourceManager.GetString("SignInForm");
			menuItem1.Text=PicoSplash.picoModel.picoResourceManager.GetString("CancelMenue");;
		}
		/// <summary>
		/// Compares with picoModel.userName, so it is meaningful only after options_Click has set
		/// that field; the match is exact and case-sensitive.
		/// </summary>
		private bool UserExists()
		{
			for (int i = 0; i < userarray.Count; i++)
			{
                
				if (((miniUser)(userarray[i])).UserName.Equals(PicoSplash.picoModel.userName))
				{                    
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Accepts only a single path component: null, empty, "." and ".." are rejected, as are
		/// invalid path characters, separators and colons, and any name that Path.GetFileName would
		/// change.
		/// </summary>
		private static bool IsPlainFileName(string name)
		{
			if (name == null || name.Length == 0 || name == "." || name == "..")
			{
				return false;
			}
			if (name.IndexOfAny(Path.InvalidPathChars) >= 0 || name.IndexOfAny(new char[] { '\\', '/', ':' }) >= 0)
			{
				return false;
			}
			return Path.GetFileName(name) == name;
		}
		/// <summary>
		/// Only emptiness is checked here; a whitespace-only entry passes and is trimmed later.
		/// </summary>
		private bool ValidateInput()
		{
			if(txt_UserName.Text==String.Empty || txt_Password.Text==String.Empty)
			{
				return false;
			}
			return true;
		}

		private void txt_Password_GotFocus(object sender, System.EventArgs e)
		{
			InputModeHandler.SetInputMode(mode);
		}

		private void txt_UserName_GotFocus(object sender, System.EventArgs e)
		{
			InputModeHandler.SetInputMode(mode);
		}

		/// <summary>
		/// This handler and the Remember Me handler keep "password remembered" implying "user
		/// remembered"; each sets the other box in one direction only, so they cannot loop.
		/// </summary>
		private void RememberPasswordCheckbox_CheckStateChanged(object sender, System.EventArgs e)
		{
			if((bool)this.RememberPasswordCheckbox.Checked)
			{
				this.RememberMeCheckBox.Checked=true;
			}
			
		}

		private void SignUpLinkLabel_Click(object sender, System.EventArgs e)
		{
			PicoSplash.picoModel.InitiateSignUp();          
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			
			this.Close();
		}

		private void RememberMeCheckBox_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(!RememberMeCheckBox.Checked)
			{
				RememberPasswordCheckbox.Checked=false;
			}
		}

		/// <summary>
		/// Resets the remembered state, then takes the first saved user whose name equals the
		/// trimmed text. Example: typing "ann" when "ann" was saved with a password shows the
		/// marker, puts her password in passwordsecurity and ticks both boxes; a saved empty
		/// password ticks only Remember Me.
		/// </summary>
		private void txt_UserName_TextChanged(object sender, System.EventArgs e)
		{
			txt_UserName.Update();
			int i=0;
			bool notfound =true;
			int size=userarray.Count;
			string ty=System.Convert.ToString(txt_UserName.Text.Trim());
			// Only the marker is cleared, so a password typed by hand survives a change of name.
			if(txt_Password.Text.Equals("%%%%"))
			{
				txt_Password.Text="";
			}
			passwordsecurity="";
			// Clearing Remember Password first and then Remember Me leaves both unchecked; their
			// handlers fire on each change.
			RememberPasswordCheckbox.Checked = false;
			RememberMeCheckBox.Checked=false;
			while(i<size && notfound!= false)
			{
				if(((miniUser)(userarray[i])).UserName.Equals(ty))
				{
					notfound=false;
					RememberMeCheckBox.Checked=true;

					if(!((miniUser)(userarray[i])).Password.Equals(""))
					{
						txt_Password.Text="%%%%";
						passwordsecurity=((miniUser)(userarray[i])).Password;
						RememberPasswordCheckbox.Checked=true;
					}
				}
				i++;
			}
		}
		private void options_Click(object sender, System.EventArgs e)
		{
			// The check states are read before anything else so that the credential choice below
			// uses what the user set.
			bool rpass =RememberMeCheckBox.Checked  ; 
			bool with_pass=RememberPasswordCheckbox.Checked;
			txt_UserName.Update();
			string username_Text=txt_UserName.Text.Trim();
		
			
			string pass_Text=txt_Password.Text.Trim();

			if (this.ValidateInput())
			{
				PicoSplash.picoModel.userName=username_Text;
				// When the untrimmed box holds exactly the marker, the stored password is sent
				// instead of the marker.
				if(System.Convert.ToString(txt_Password.Text).Equals("%%%%"))
				{
					PicoSplash.picoModel.userPassword=passwordsecurity ;
				}
				else
				{
					PicoSplash.picoModel.userPassword=pass_Text;
				}
				// The form stays disabled during the blocking call; both success and failure reach
				// the restore at the end, because exceptions are caught.
				Cursor.Current = Cursors.WaitCursor;
				this.Enabled=false;
				
				PicoBlogger.picobloggerWebService.BlogServiceProvider[] bsp;
				int x=0;
				try
				{
					// The return code is 0 on success; any other value selects an error message
					// below. The out arguments write straight into fields of the model.
					x= this.pico.SignIn(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userName, PicoSplash.picoModel.userPassword, PicoSplash.picoModel.appInfo, out PicoSplash.picoModel.userToken, out PicoSplash.picoModel.blogAcc, out bsp, out PicoSplash.picoModel.userProfile);
					
					if(x==0)
					{
						
						// Null strings become empty strings, and a Gender of 0 becomes 3, before
						// the profile is saved.
						if (PicoSplash.picoModel.userProfile.AboutMe==null)
						{
							PicoSplash.picoModel.userProfile.AboutMe="";    
						}

						if (PicoSplash.picoModel.userProfile.City==null)
						{
							PicoSplash.picoModel.userProfile.City="";    
						}

						if (PicoSplash.picoModel.userProfile.Country==null)
						{
							PicoSplash.picoModel.userProfile.Country="";    
						}

						if (PicoSplash.picoModel.userProfile.Gender==0)
						{
							PicoSplash.picoModel.userProfile.Gender=3;    
						}

						if (PicoSplash.picoModel.userProfile.Homepage==null)
						{
							PicoSplash.picoModel.userProfile.Homepage="";    
						}

						if (PicoSplash.picoModel.userProfile.Interests==null)
						{
							PicoSplash.picoModel.userProfile.Interests="";    
						}

						if (PicoSplash.picoModel.userProfile.LastName==null)
						{
							PicoSplash.picoModel.userProfile.LastName="";    
						}

						if (PicoSplash.picoModel.userProfile.Occupation==null)
						{
							PicoSplash.picoModel.userProfile.Occupation="";    
						}

						if (PicoSplash.picoModel.userProfile.Organization==null)
						{
							PicoSplash.picoModel.userProfile.Organization="";    
						}

						if (PicoSplash.picoModel.userProfile.State==null)
						{
							PicoSplash.picoModel.userProfile.State="";    
						}

						if (PicoSplash.picoModel.userProfile.ZipCode==null)
						{
							PicoSplash.picoModel.userProfile.ZipCode="";    
						}

						// The dashboard's thread (DashBoard.loadAllBlogSer) sets and saves the same list: one at a time.
						lock (PicoSplash.picoModel.picoDb)
						{
						PicoSplash.picoModel.BlogServiceProviders = new System.Collections.ArrayList();
						// Providers are added in reverse order: a returned [A,B,C] becomes the
						// list C,B,A.
						for (int i = bsp.Length - 1; i >= 0; i--)
							PicoSplash.picoModel.BlogServiceProviders.Add(bsp[i]);

						PicoSplash.picoModel.picoDb.SaveBlogServiceProviders();
						}
					
						PicoSplash.picoModel.picoDb.SaveUserInfo();

						// The profile name goes into both the query string and a local file name,
						// so a photo is downloaded only for a plain file name.
						if(PicoSplash.picoModel.userProfile.ProfilePhotoExists && IsPlainFileName(PicoSplash.picoModel.userProfile.Name))
						{
						
							HttpWebRequest req1 = (HttpWebRequest)HttpWebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/users/profilephoto?username="+PicoSplash.picoModel.userProfile.Name);

							// ... check for response...
							HttpWebResponse resp1 = (HttpWebResponse)req1.GetResponse();

							// now, create a buffer to read from the Response
							byte[] b1 = new byte[256]; // 256 bytes at a time
							FileStream fs1 = null;
							// done stays false if reading or writing throws, so the finally block
							// deletes the partial file; the exception still reaches the outer
							// catch.
							bool done = false;
							try
							{
								fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+ PicoSplash.picoModel.userProfile.Name,FileMode.Create);
								// Copies in 256-byte chunks until Read returns 0 at the end of the
								// stream.
								int i = resp1.GetResponseStream().Read(b1,0,256);
								while (i > 0) 
								{
									fs1.Write(b1,0,i);
									i = resp1.GetResponseStream().Read(b1,0,256);
								}
				
								done = true;
							}
							finally
							{
								// close the connection to the Rest Based URL
								req1.Abort();
								resp1.Close();
								if(fs1 != null)
									fs1.Close();
								if(!done)
									File.Delete(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+ PicoSplash.picoModel.userProfile.Name);
							}
						}
					
						// Flattens the accounts: each blog becomes one BlogInfo carrying its
						// account's provider ID and end point; two accounts with 2 and 3 blogs
						// give 5 entries.
						PicoSplash.picoModel.BlogAccountsArray=new ArrayList();

						for(int index1=0;index1<PicoSplash.picoModel.blogAcc.Length; index1++)
						{						
							for(int index2=0;index2<PicoSplash.picoModel.blogAcc[index1].BlogList.Length; index2++)
							{
								
								BlogInfo blog = new BlogInfo ();
								blog.BlogID = PicoSplash.picoModel.blogAcc[index1].BlogList[index2].Id;												
								blog.BlogName = PicoSplash.picoModel.blogAcc[index1].BlogList[index2].Name;
								blog.BlogServiceProviderID = PicoSplash.picoModel.blogAcc[index1].BlogServiceProviderId;
								blog.HostName = PicoSplash.picoModel.blogAcc[index1].EndPoint;

								PicoSplash.picoModel.BlogAccountsArray.Add(blog);
							}
						}

						// The dashboard must already exist; PicoSplash creates it on its timer
						// tick.
						PicoSplash.picoModel.dashBoard.signoutMenu.Text="Sign Out";
						PicoSplash.picoModel.dashBoard.menuItem23.Enabled=true;
						PicoSplash.picoModel.dashBoard.menuItem12.Enabled=true;
						PicoSplash.picoModel.dashBoard.menuItem22.Enabled=true;
						PicoSplash.picoModel.dashBoard.menuItem13.Enabled=true;
						PicoSplash.picoModel.dashBoard.menuItem14.Enabled=true;
						PicoSplash.picoModel.dashBoard.userExist =true;
						PicoSplash.picoModel.dashBoard.changeTitleofForm();

						PicoSplash.picoModel.show = true;
						

						// These defaults overwrite the saved settings on every successful sign-in.
						PicoSplash.picoModel.DefaultBlogAccountIndex= -1;
						PicoSplash.picoModel.loadingString = "null";
						PicoSplash.picoModel.subscriptionTimer=60000;
						PicoSplash.picoModel.downloadsPath="\\MyPicoDownloads\\";
						PicoSplash.picoModel.DownloadNotification=true;
						PicoSplash.picoModel.UpdateTimer=8.64e7;
						PicoSplash.picoModel.RetrieveHomePageTimer=900000;
						PicoSplash.picoModel.homeboard="Dashboard";
						PicoSplash.picoModel.AutoBlogger=true;
						PicoSplash.picoModel.AskBeforePosting=true;
						PicoSplash.picoModel.DefaultAction="Post Moblog";
						PicoSplash.picoModel.DefaultMoblogTitle="DateTime";
						// UpdateTimer is 8.64e7 ms, or 24 hours, so the next check date is
						// tomorrow's short date.
						PicoSplash.picoModel.timeToCheckUpdate=DateTime.Now.AddMilliseconds(PicoSplash.picoModel.UpdateTimer).ToShortDateString();
						PicoSplash.picoModel.picoDb.saveSettings();			

                        // The notice to the helper is best effort; no listener there is ignored.
                        try
                        {
                        // Sends the single byte 'T' to a local listener, then blocks in ReadByte
                        // until a byte arrives or the connection closes.
                        int port = 15040;
                        IPAddress ip = System.Net.IPAddress.Parse("127.0.0.1");
                        TcpClient tcpClient = new TcpClient(ip.ToString(), port);
                        NetworkStream networkStream = tcpClient.GetStream();
                        Byte b = System.Convert.ToByte('T');
                        networkStream.WriteByte(b);
                        networkStream.ReadByte();
                        tcpClient.Close();
                        tcpClient = null;
                        networkStream.Close();
                        networkStream = null;
                        }
                        catch (Exception)
                        {
                        }

						//save users's credential in database if user want or not
						miniUser x2 =new miniUser();
						// Existing entry: with a password it is updated with the password, with
						// Remember Me alone it is updated with an empty password, and with neither
						// it is deleted. New entry: it is saved with or without the password in
						// the same way, and nothing is saved when neither box is ticked.
						if(UserExists())
						{
							if(with_pass)
							{
								//change usernam and pasword
								x2.UserName=PicoSplash.picoModel.userName;
								x2.Password=PicoSplash.picoModel.userPassword;
								PicoSplash.picoModel.picoDb.changePassMiniUser(x2);
							}
							else if(rpass)
							{
								x2.UserName=PicoSplash.picoModel.userName;
								x2.Password="";
								PicoSplash.picoModel.picoDb.changePassMiniUser(x2);

							}
							else
							{
								x2.UserName=PicoSplash.picoModel.userName;
								x2.Password=PicoSplash.picoModel.userPassword;
								PicoSplash.picoModel.picoDb.DeleteMiniUser(x2);
							}

						}
						else
						{
							if(with_pass)
							{
								//make new mini user
								x2.UserName=PicoSplash.picoModel.userName;
								x2.Password=PicoSplash.picoModel.userPassword;
								PicoSplash.picoModel.picoDb.saveMiniUser(x2);

							}
							else if(rpass)
							{
								x2.UserName=PicoSplash.picoModel.userName;
								x2.Password="";
								PicoSplash.picoModel.picoDb.saveMiniUser(x2);
							}
						}

					// Accounts are saved only when the service returned at least one.
					if (PicoSplash.picoModel.blogAcc.Length > 0)
					{	
						PicoSplash.picoModel.picoDb.SaveBlogAccounts();
					}

					// Exceptions from showing the dashboard are ignored, so the form still closes.
					try
					{
						PicoSplash.picoModel.dashBoard.Show();
					}
					catch (Exception)
					{
						
					}
					try
					{
						PicoSplash.picoModel.dashBoard.Show();
	
					}
					catch (Exception)
					{
					}
					    // Mono ignores Close on a disabled form.
					    this.Enabled=true;
					    this.Close();
						
					}
					else
					{
						// A non-zero code picks the resource named "Error" plus the code, for
						// example "Error2" for 2; the form stays open for another try.
						MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + x), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
							MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);						
					}
				
				}
				
					catch (Exception ex)
					{
						// Network, service and photo-download failures all end here with their
						// message, and the form stays open.
						MessageBox.Show(ex.Message, PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
							MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
					}
			
				this.Enabled=true;
				Cursor.Current=Cursors.Default;
			}
			else
			{
				// Reached when either field is empty; nothing is sent.
				MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("EditUserMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),
					MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);    
			}
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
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
		#endregion
		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
            System.Drawing.Graphics gr = this.CreateGraphics();
			float pixlPerinchX = gr.DpiX / 100;
			float pixlPerinchY = gr.DpiY / 100;
			gr.Dispose();
			// Each step moves the panel up by twice the user-name box height plus 15 scaled units.
			// With a 22-pixel box at factor 0.96 that is 44 + 14 = 58 pixels, so a value of 1 sets
			// Top to -58.
			this.panel1.Top = -(this.vScrollBar1.Value)*((int)(2 * this.txt_UserName.Height)+(int)((15* pixlPerinchY)));
		}

	
	}
}
