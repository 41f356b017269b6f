/*
 * Shows a full-screen preview of one media file and, for audio or video, opens it in an external
 * player process. The constructor checks that the file exists, builds the menus and picks an image
 * by media type. For audio and video it starts the player at once. Play, Stop, Back and form
 * closing all act on the one shared process object. When a nonzero post id is given, two extra
 * menu entries send a comment on that post or open its publisher profile.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
namespace PicoBlogger
{
	public class PreviewMedia : PicoForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem playMenu;
		private System.Windows.Forms.MenuItem stopMenu;
		private System.Windows.Forms.PictureBox picturebox;

		private string FilePath = "";
		private ThumbnailType fileType;
		/// <summary>
		/// One process object is reused for every start and kill. Kill may be called when nothing
		/// was started, and the empty catch blocks let that pass.
		/// </summary>
		private System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
		private MenuItem sendComment = new MenuItem();
		private MenuItem userProfile = new MenuItem();
		/// <summary>
		/// The post this preview belongs to. Zero means no post is linked, so the comment and
		/// profile entries are left off the menu.
		/// </summary>
		private int postId;

		public PreviewMedia(string MediaFilePath, ThumbnailType type, int postID)
		{
			// When the path does not exist, none of the setup below runs and Close is called
			// straight away.
			if(System.IO.File.Exists(MediaFilePath))
			{
				postId = postID;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				
				// Runs after InitializeComponent so that the menu item exists. It replaces the
				// designer's fixed texts with localized ones.
				UpdateUI();

				sendComment.Text = "Send Comment";
				sendComment.Click += new EventHandler(sendComment_Click);

				userProfile.Text = "View publisher profile";
				userProfile.Click += new EventHandler(userProfile_Click);

				FilePath = MediaFilePath;
				fileType = type;
				if(postId != 0)
				{
					menuItem2.MenuItems.Add(sendComment);
					menuItem2.MenuItems.Add(userProfile);
				}

				System.Drawing.Bitmap thumbnailImage;
				// Audio and video show a stock icon and enable Play and Stop. The path is wrapped
				// in quotes so that a path with spaces reaches the player as one argument.
				if (fileType.Equals(ThumbnailType.Audio))
				{
				   thumbnailImage= new Bitmap(((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio")));
					playMenu.Enabled = true;
					stopMenu.Enabled = true;
					try
					{
						myProcess.StartInfo.FileName = "\\Windows\\wmplayer.exe";
						myProcess.StartInfo.Arguments = "\"" + FilePath + "\"";
						myProcess.Start();
					}
					catch (Exception exp)
					{
					}

				}
				else if (fileType.Equals(ThumbnailType.Photo))
				{
					try
					{
						thumbnailImage = PicoModel.ReadBitmap(FilePath);
					
						Size tempSize = new Size();
						// The target size comes from the image size and the form's current size.
						// The bitmap is then rescaled to it and centred by the picture box.
						PicoSplash.picoModel.CalculateWithAspectRatio(new Size(thumbnailImage.Width,thumbnailImage.Height), new Size(this.Width,this.Height) ,out tempSize);
						thumbnailImage = PicoModel.GetThumbnailImage(thumbnailImage, tempSize.Width, tempSize.Height);
						playMenu.Enabled = false;
						stopMenu.Enabled = false;
					}
					catch (Exception exp)
					{
						// If reading or scaling fails, a placeholder image is shown and an error
						// box is raised.
						thumbnailImage = new Bitmap(((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound")));
						MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("AttachMessage1"),PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					}
				}
				else if (fileType.Equals(ThumbnailType.Video))
				{
					thumbnailImage= new Bitmap(((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video")));
					playMenu.Enabled = true;
					stopMenu.Enabled = true;

					try
					{
						myProcess.StartInfo.FileName = "\\Windows\\wmplayer.exe";
						myProcess.StartInfo.Arguments = "\"" + FilePath + "\"";
						myProcess.Start();
					}
					catch (Exception exp)
					{
					}
				}
				else
				{
					// Any other type gets a generic icon, with Play and Stop disabled.
					thumbnailImage = new Bitmap(((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic")));
                    playMenu.Enabled = false;
					stopMenu.Enabled = false;
				}

				picturebox.Image = thumbnailImage;
			}
			else
				this.Close();

		}
		
		private void userProfile_Click(object sender, EventArgs e)
		{
			// The wait cursor stays up until InitiateUserProfile returns.
			Cursor.Current = Cursors.WaitCursor;
			PicoSplash.picoModel.InitiateUserProfile(0,0,postId); 
			Cursor.Current = Cursors.Default;
		}

		private void sendComment_Click(object sender, EventArgs e)
		{
			// The comment is sent under the stored user name when the dashboard reports a user,
			// and otherwise as "Anonymous".
			if(PicoSplash.picoModel.dashBoard.userExist)
				PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, postId, "Send Comment", "");
			else
				PicoSplash.picoModel.InitiateSendComment("Anonymous", postId, "Send Comment", "");
		}

		
		private void UpdateUI()
		{
			this.Text = PicoSplash.picoModel.picoResourceManager.GetString("PreviewMediaTitle");
			this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
		}

		private void PreviewMedia_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// This stops the player however the form is closed.
				myProcess.Kill();
			}
			catch (Exception exp)
			{
			}
			this.Close();
		}

		private void PreviewMedia_Resize(object sender, System.EventArgs e)
		{
			// The height subtracts the form's top, so the bottom edge stays inside the working
			// area. For example, a working area 320 tall with Y at 26 gives a height of 294.
			this.Width = Screen.PrimaryScreen.WorkingArea.Width;
			this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
			this.picturebox.Location = new Point(0,0);
			this.picturebox.Size = new Size(this.Width, this.Height);
			this.BackColor = Color.Black;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			try
			{
				myProcess.Kill();
			}
			catch (Exception exp)
			{
			}	
			this.Close();
		}

		/// <summary>
		/// Each Play starts the player again with the same quoted path, reusing the shared process
		/// object.
		/// </summary>
		private void playMenu_Click(object sender, System.EventArgs e)
		{
			try
			{
				myProcess.StartInfo.FileName = "\\Windows\\wmplayer.exe";
				myProcess.StartInfo.Arguments = "\"" + FilePath + "\"";
				myProcess.Start();
			}
			catch (Exception exp)
			{
			}
		}

		private void stopMenu_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Stop leaves the form open. Back and closing also kill the process, but then
				// close the form.
				myProcess.Kill();
			}
			catch (Exception exp)
			{
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.playMenu = new System.Windows.Forms.MenuItem();
			this.stopMenu = new System.Windows.Forms.MenuItem();
			this.picturebox = new System.Windows.Forms.PictureBox();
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
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.playMenu);
			this.menuItem2.MenuItems.Add(this.stopMenu);
			this.menuItem2.Text = "Options";
			// 
			// playMenu
			// 
			this.playMenu.Text = "Play";
			this.playMenu.Click += new System.EventHandler(this.playMenu_Click);
			// 
			// stopMenu
			// 
			this.stopMenu.Text = "Stop";
			this.stopMenu.Click += new System.EventHandler(this.stopMenu_Click);
			// 
			// picturebox
			// 
			this.picturebox.Location = new System.Drawing.Point(44, 74);
			this.picturebox.Name = "picturebox";
			this.picturebox.Size = new System.Drawing.Size(100, 50);
			this.picturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// PreviewMedia
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(picturebox);
			this.Menu = this.mainMenu1;
			this.Name = "PreviewMedia";
			this.Text = "PreviewMedia";
			this.Resize += new System.EventHandler(this.PreviewMedia_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PreviewMedia_Closing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
