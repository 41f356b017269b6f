/*
 * Shows one comment or private message on a Windows Mobile form and offers reply, delete,
 * author-profile and open-post commands. The constructor takes fields that were already fetched.
 * It caches the thumbnail and profile photo under the documents path, downloading each from the
 * REST service only when no cached file exists. It then lays out a title panel, a user panel and a
 * wrapped body label, all scaled by screen DPI. When the content is taller than the form, the
 * scroll bar and the Up/Down keys shift the user panel and body by whole body lines while the
 * title panel stays on top. View Post downloads the post XML and its first comments, builds a
 * PostEntry and hands it to the post viewer; Delete calls the web service and, on success, closes
 * the related viewers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.Xml;
using System.Text;
using System.IO;
using PicoBlogger.picobloggerWebService;
using Microsoft.WindowsMobile.Forms;


namespace PicoBlogger
{
	/// <summary>
	/// Summary description for ViewComment.
	/// </summary>
	public class ViewComment : PicoForm
	{
		/// <summary>
		/// Designer-created controls: menuItem1 is Back, and menuItem2 is the Option submenu
		/// holding menuItem3 (Reply), DeleteCommentMenu, menuItem4 (User Profile) and menuItem5
		/// (View Post).
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.Panel titelPanel;
		private System.Windows.Forms.Panel userPanel;
		private System.Windows.Forms.Label bodyLabel;
		private System.Windows.Forms.PictureBox picoImage;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.Label dayLabel;
		private System.Windows.Forms.PictureBox userPic;
		private System.Windows.Forms.Label titelLabel;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.VScrollBar vScrollBar1;
	
		
		/// <summary>
		/// Size of the author's photo in pixels, xRes*80 by yRes*60; the two numbers are also
		/// appended to the photo's cache file name.
		/// </summary>
		private int bigImageWidth;
		private int bigImageHeight;
		/// <summary>
		/// Set from profilePhotoExist, where nonzero means true. It is cleared when the user name
		/// is not plain or the download fails, and it decides between the cached photo and the
		/// UserPhoto resource.
		/// </summary>
		private bool photoExist;
		/// <summary>
		/// Screen DPI divided by 100, so layout sizes written for 100 DPI scale to the device; at
		/// 96 DPI both are 0.96.
		/// </summary>
		private float xRes;
		private float yRes;
		/// <summary>
		/// Comment author's id; zero disables the User Profile item, and any other value is passed
		/// to InitiateUserProfile.
		/// </summary>
		private int authorId;
		private int postID;
		/// <summary>
		/// Line count returned by getTextLines for the body. It stays 0 for an empty body, which
		/// gives the body label zero height.
		/// </summary>
		private int BodyLines;
		/// <summary>
		/// Thumbnail box size, xRes*40 by yRes*30. At 96 DPI that is (int)38.4 = 38 by (int)28.8 =
		/// 28, and these digits become part of the cache file names.
		/// </summary>
		private int w;
		private int h;
		/// <summary>
		/// Scratch list filled by getTextLines and reused for the body and then the user name, so
		/// it is cleared before each use.
		/// </summary>
		private ArrayList MultiLineArrayList = new ArrayList();
		private string Commentbody = "";
		private string Commenttitle = "";
		private string title = "";
		private System.Windows.Forms.MenuItem DeleteCommentMenu;
		/// <summary>
		/// True only when a user is signed in and their profile id equals the post author's id; it
		/// enables the Delete item.
		/// </summary>
		private bool MyPost;
		private string targetUserName = "";
		/// <summary>
		/// Id sent to the DeleteComment service call.
		/// </summary>
		private int CommentID;
		/// <summary>
		/// Post author's id, compared with the signed-in user's id to set MyPost.
		/// </summary>
		private int PostAuthorID;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Web service proxy, used here only for DeleteComment.
		/// </summary>
		private PicoBlogger.picobloggerWebService.PicoWebservice30 pico1;
		
		/// <summary>
		/// profilePhotoExist nonzero means the server has a photo. FormLable "Comment" shows the
		/// post thumbnail and any other value shows the SendPM icon. An empty thumbnailpath picks
		/// an icon from contenttype instead.
		/// </summary>
		public ViewComment(int commentId , string userName,string day,string titel,string body,int profilePhotoExist, int userID,int postId,string FormLable,string thumbnailpath,int contenttype,int PostAuthorId)
		{
			postID =postId;
			targetUserName = userName;
			authorId =userID;
			PostAuthorID = PostAuthorId;
			pico1 = new PicoBlogger.picobloggerWebService.PicoWebservice30();
			
			if(profilePhotoExist == 0)
				photoExist = false;
			else
				photoExist = true;

			// When no user is signed in, MyPost keeps its default of false.
			if (PicoSplash.picoModel.dashBoard.userExist){
				if (PicoSplash.picoModel.userProfile.Id == PostAuthorID){
					MyPost = true;
				}else{
					MyPost = false;
				}
			}
			
			CommentID = commentId;
			// DPI is read and the size fields are set before InitializeComponent, since every
			// layout step below depends on them.
			Graphics devScreen = CreateGraphics();
			xRes = devScreen.DpiX/100;
			yRes = devScreen.DpiY/100;
			devScreen.Dispose();
			
			w = (int)(xRes*40);
			h= (int)(yRes*30);
			bigImageWidth = (int)(xRes*80);
			bigImageHeight =(int)(yRes*60);

			// The controls exist only after this call, so UpdateUI and every label or menu access
			// must follow it.
			InitializeComponent();

			// 9-point regular font in the day label's font family, shared by the day, name and
			// body labels and by their line wrapping.
			Font labelFont = new Font(dayLabel.Font.Name,9,FontStyle.Regular);
			title = FormLable;
			Commentbody = body;
			// A null or empty title becomes "Untitled Post" before it is measured below.
			if (titel == null | titel == "")
			{
				Commenttitle = "Untitled Post";
			}else{
				Commenttitle = titel;
			}
			this.UpdateUI();
			if(MyPost == true)
			{
				this.DeleteCommentMenu.Enabled = true;
			}
			else
			{
				this.DeleteCommentMenu.Enabled = false;
			}
			if(Commentbody != "")
			{
				MultiLineArrayList.Clear();
				// Wraps the body to the form width minus 20*yRes. Each returned line is trimmed
				// and joined with newlines, and BodyLines later sets the label height.
				BodyLines = PicoSplash.picoModel.getTextLines(Commentbody,labelFont,MultiLineArrayList,this.Width-(int)(20*yRes));
				bodyLabel.Text = ((string)MultiLineArrayList[0]).Trim();
				for(int j=1;j<MultiLineArrayList.Count;j++)
					bodyLabel.Text += "\n" + ((string)MultiLineArrayList[j]).Trim();
			}
			if(FormLable == "Comment")
			{
				if(thumbnailpath !="")
				{
					try
					{
						// A name containing a path separator or colon throws here and falls
						// through to the ImageNotFound fallback.
						if(!IsPlainFileName(thumbnailpath))
						{
							throw new ArgumentException("thumbnailpath");
						}
						// The cache file name is the thumbnail id followed by the width and height
						// digits, so id "abc" at 38x28 ends in "PBIsabc3828". A different DPI
						// therefore gets its own cached file.
						if(File.Exists(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+thumbnailpath+w+h))
						{
							picoImage.Image = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+thumbnailpath+w+h);
						}else{
							// Asks the REST service for the attachment scaled to w by h and copies
							// the response into the cache file in 256-byte chunks until Read
							// returns 0. The bitmap is then read back from that file.
							HttpWebRequest HttpWReq =(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/attachments/"+thumbnailpath+"?width="+w+"&height="+h);
							HttpWebResponse result = (HttpWebResponse) HttpWReq.GetResponse();
		
							byte[] buffer = new byte[256];
							FileStream tmpfile = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+thumbnailpath+w+h, FileMode.Create);
							int count = result.GetResponseStream().Read(buffer,0,256);
							while( count > 0 ){
								tmpfile.Write(buffer,0,count);
								count = result.GetResponseStream().Read(buffer,0,256);
							}
							HttpWReq.Abort();
							result.Close();
							tmpfile.Close();
							picoImage.Image = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+thumbnailpath+w+h);
						}
					}
					catch(Exception)
					{
						// Any failure above, including network errors, shows the ImageNotFound
						// resource fitted with its aspect ratio kept inside 40x30 scaled units.
						Bitmap notFound = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
						Size resSize;
						PicoSplash.picoModel.CalculateWithAspectRatio(new Size(notFound.Width,notFound.Height),new Size((int)(xRes*40),(int)(yRes*30)),out resSize);
						picoImage.Image = PicoModel.GetThumbnailImage(notFound,resSize.Width,resSize.Height);
						notFound.Dispose();
					}
					
				}
				else{
					Bitmap image;
					// With no thumbnail, the content type picks the icon: 2 Audio, 4 Video, 1
					// ImageNotFound, 0 Text, and any other value Generic.
					if (contenttype == 2){
						image = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
					}else if(contenttype == 4)
					{
						image = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
					}else if(contenttype == 1){
						image = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					}else if(contenttype == 0){ 
						image = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
					}else{
						image = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
					}
					Size resSize;
					PicoSplash.picoModel.CalculateWithAspectRatio(new Size(image.Width,image.Height),new Size((int)(xRes*40),(int)(yRes*30)),out resSize);
					picoImage.Image = PicoModel.GetThumbnailImage(image,resSize.Width,resSize.Height);
					image.Dispose();
					
				}
			}else{
				// Forms that are not comments show the SendPM icon in the title panel.
				Bitmap image;
				image = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("SendPM"));
				Size resSize;
				PicoSplash.picoModel.CalculateWithAspectRatio(new Size(image.Width,image.Height),new Size((int)(xRes*40),(int)(yRes*30)),out resSize);
				picoImage.Image = PicoModel.GetThumbnailImage(image,resSize.Width,resSize.Height);	
				image.Dispose();
			}
			dayLabel.Text = "posted: "+day;
			
			try
			{
				// An author name with a path separator or colon is never used in a file name; the
				// default photo is shown instead.
				if(photoExist == true && !IsPlainFileName(userName))
				{
					photoExist = false;
				}
				if(photoExist == true)
				{
					// Photos are cached per user name and size, and a photo is downloaded only
					// when its file is absent.
					if(!File.Exists(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+userName+this.bigImageWidth+this.bigImageHeight))
					{
						HttpWebRequest HttpWReq =(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/users/profilephoto?username="+userName+"&width="+bigImageWidth+"&height="+bigImageHeight);
						HttpWebResponse result = (HttpWebResponse) HttpWReq.GetResponse();
		
						byte[] buffer = new byte[256];
						FileStream tmpfile = null;
						bool done = false;
						try
						{
							tmpfile = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+userName+bigImageWidth+bigImageHeight, FileMode.Create);
							int count = result.GetResponseStream().Read(buffer,0,256);
							while( count > 0 ){
								tmpfile.Write(buffer,0,count);
								count = result.GetResponseStream().Read(buffer,0,256);
							}
							done = true;
						}
						finally
						{
							HttpWReq.Abort();
							result.Close();
							if(tmpfile != null)
								tmpfile.Close();
							if(!done)
								File.Delete(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+userName+bigImageWidth+bigImageHeight);
						}
					}
				}
			}
			catch(Exception)
			{
				// If the download or write fails, the partly written cache file is already deleted,
				// and the code uses the default picture instead.
				photoExist = false;
			}
			
			Image userPhoto;
			if(photoExist == true)
			{
				userPhoto = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+userName+bigImageWidth+bigImageHeight);
			}
			else{ 
				userPhoto = new Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
			}
			userPic.Image = userPhoto; 

			// Without an author id there is no profile to open, so User Profile is disabled.
			if(authorId == 0)
			{
				this.menuItem4.Enabled = false;
			}
			
			#region setting pictureBox size
			Graphics g = CreateGraphics();
            
			// The form takes the full width of the screen's working area and the height from its
			// own top down.
			this.Width = Screen.PrimaryScreen.WorkingArea.Width;
			this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
			
			titelPanel.Size = new Size(this.Width,(int)(yRes*40));
			titelPanel.Location = new Point(0,0);
			picoImage.Size = new Size(w,h);
			picoImage.Location = new Point((int)(xRes*5),(int)(yRes*5));
			if (Commenttitle.Trim().Equals(""))
			{
				titelLabel.Text = "Untitled";
			}
			// The label is one "Af" text height plus 5*yRes tall. It starts at x = 50*xRes, to the
			// right of the thumbnail, and is centred vertically in the panel.
			titelLabel.Size = new Size(this.Width - (int)(xRes*50),(int)(g.MeasureString("Af",titelLabel.Font).Height+((int)(5*yRes))));
			titelLabel.Location = new Point((int)(xRes*50),(titelPanel.Height-titelLabel.Height)/2);
			SizeF size = g.MeasureString(Commenttitle,titelLabel.Font);
			
			#region calculation of lenght of Titel
			// A title wider than the label is shortened with "..." by cutString, which is passed
			// the label's left edge as the space to leave free.
			if ((int)size.Width > titelLabel.Width)
			{
				this.titelLabel.Text = cutString(Commenttitle,titelLabel.Font,titelLabel.Location.X);
			}else{
				this.titelLabel.Text = Commenttitle;
			}
			#endregion
			// setting the USERPANEL
			userPanel.Location = new Point(0,(int)(yRes*40));
			
			userPic.Size = new Size(bigImageWidth,bigImageHeight);
			userPic.Location = new Point((int)(10*yRes),(int)(yRes*5));
			ArrayList DayTextArray = new ArrayList();
			int DayTextHeight = 0;
			dayLabel.Font = labelFont; 
			// Day text wraps to the space right of the photo. The wrapped lines are appended with
			// no separator, and the label height adds one "aF" height plus 5*yRes per line.
			PicoSplash.picoModel.getTextLines(dayLabel.Text,dayLabel.Font,DayTextArray,this.Width-(int)(yRes*20)-bigImageWidth);
			dayLabel.Text = "";
			for(int i=0;i<DayTextArray.Count;i++)
			{
				dayLabel.Text += (string)DayTextArray[i];
				DayTextHeight = DayTextHeight + (int)g.MeasureString("aF",dayLabel.Font).Height + (int)(5*yRes);
			}
			dayLabel.Location = new Point(bigImageWidth+(int)(yRes*10),(int)(yRes*5));
			dayLabel.Size = new Size(this.Width - (int)(yRes*20)-bigImageWidth,DayTextHeight);	
						
			#region setting username for comment
			userNameLabel.Font =labelFont;
			userNameLabel.Text = userName+" says :";
			MultiLineArrayList.Clear();
			// The "says :" line wraps like the body; LineCount sets the label height below.
			int	LineCount = PicoSplash.picoModel.getTextLines(userNameLabel.Text,labelFont,MultiLineArrayList,this.Width-(int)(yRes*20)-bigImageWidth);
			userNameLabel.Text = ((string)MultiLineArrayList[0]).Trim();
			for(int j=1;j<MultiLineArrayList.Count;j++)
				userNameLabel.Text += "\n" + ((string)MultiLineArrayList[j]).Trim();
			// Placed under the day label with a 10*yRes gap. Its height is LineCount times (a "yF"
			// height plus 3*yRes).
			userNameLabel.Location = new Point(bigImageWidth+(int)(yRes*10),dayLabel.Height+(int)(yRes*10));
			userNameLabel.Size = new Size(this.Width - (int)(yRes*20)-bigImageWidth,((int)(g.MeasureString("yF",userNameLabel.Font).Height + (int)(3*yRes)))*LineCount);

			#endregion
			
			// The user panel is as tall as whichever ends lower, the photo or the name label.
			userPanel.Size = new Size(this.Width - (int)(10*yRes),Math.Max(userPic.Location.Y + userPic.Height,userNameLabel.Location.Y + userNameLabel.Height));

			this.bodyLabel.Font = labelFont;
			// The body starts under both panels with a 4*yRes gap.
			bodyLabel.Location = new Point((int)(10*yRes),titelPanel.Height+userPanel.Height+(int)(4*yRes));
			// The body height uses the body font's "Af" height per wrapped line. The scroll step
			// size uses the same measure, so one step moves exactly one body line.
			bodyLabel.Size = new Size(this.Width-(int)(20*yRes),(int)(g.MeasureString("Af",bodyLabel.Font).Height*BodyLines));
			
			#region ScrollBar 
			// The scroll bar is shown only when the body plus both panels is taller than the form.
			if(bodyLabel.Height+titelPanel.Height+userPanel.Height > this.Height)
			{
				vScrollBar1.Location = new Point(this.Width-(int)(10*yRes),titelPanel.Height);
				vScrollBar1.Size = new Size((int)(10*yRes),this.Height-(titelPanel.Height));
				vScrollBar1.Visible = true;
				vScrollBar1.LargeChange =1;
				vScrollBar1.Minimum = 0;
				// Maximum is the overflow in whole body lines, rounded up. For example, a 50-pixel
				// overflow with 16-pixel lines gives 50/16 = 3 with remainder 2, so Maximum
				// becomes 4. With LargeChange 1, Value can reach Maximum itself.
				vScrollBar1.Maximum = (bodyLabel.Height+titelPanel.Height+userPanel.Height - this.Height)/(int)(g.MeasureString("Af",bodyLabel.Font).Height);
				if((bodyLabel.Height+titelPanel.Height+userPanel.Height - this.Height)%(int)(g.MeasureString("Af",bodyLabel.Font).Height) != 0)
				{
					vScrollBar1.Maximum = vScrollBar1.Maximum + 1;
				}
			}else
			{
				vScrollBar1.Visible = false;
			}
			#endregion
			g.Dispose();
			#endregion 

	
	
		}

		/// <summary>
		/// Sets the form caption and the menu captions from the resource manager. The caption
		/// depends on title, so title must be set before this runs.
		/// </summary>
		private void UpdateUI()
		{
			if(this.title.Equals("Comment")){
				this.Text = PicoSplash.picoModel.picoResourceManager.GetString("CommentTitle");
			}
			else{
				this.Text = PicoSplash.picoModel.picoResourceManager.GetString("PrivateMessageTitle");
			}
			this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
			this.menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
			this.menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("ReplyMenue");
			this.menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("UserProfileMenu");
			this.DeleteCommentMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("DeleteCommentMenue");
		}

		/// <summary>
		/// True for a non-null name with no backslash, slash or colon, so the name stays a single
		/// file name when appended to a cache path.
		/// </summary>
		private static bool IsPlainFileName(string name)
		{
			return name != null && name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0;
		}

		/// <summary>
		/// Returns str unchanged when it fits in Width minus part minus 10. Otherwise it grows a
		/// prefix from 8 characters until prefix plus "..." no longer fits, then drops two
		/// characters and appends "...".
		/// </summary>
		public string cutString(string str,Font font,int part)
		{
			Graphics g = CreateGraphics();
			if ((this.Width - part-10) < g.MeasureString(str,font).Width)
			{                       
				string newSubString="";
				for (int i=8;i<str.Length+1;i++)
				{
					newSubString = str.Substring(0,i);
					if ((this.Width - part-10) < g.MeasureString(newSubString+"...",font).Width)
					{
						newSubString = newSubString.Substring(0,newSubString.Length-2);
						newSubString += "...";
						break;
					}
				}
				g.Dispose();
				return newSubString;
			}
			g.Dispose();
			return str;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.titelPanel = new System.Windows.Forms.Panel();
			this.picoImage = new System.Windows.Forms.PictureBox();
			this.titelLabel = new System.Windows.Forms.Label();
			this.userPanel = new System.Windows.Forms.Panel();
			this.userNameLabel = new System.Windows.Forms.Label();
			this.dayLabel = new System.Windows.Forms.Label();
			this.userPic = new System.Windows.Forms.PictureBox();
			this.bodyLabel = new System.Windows.Forms.Label();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.DeleteCommentMenu = new System.Windows.Forms.MenuItem();
			this.titelPanel.SuspendLayout();
			this.userPanel.SuspendLayout();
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
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.DeleteCommentMenu);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem5);
			
			this.menuItem2.Text = "Option";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Reply";
			this.menuItem3.Click +=new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "User Profile";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "View Post";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			this.DeleteCommentMenu.Text = "deletecomment";
			// 
			// titelPanel
			// 
			this.titelPanel.BackColor = System.Drawing.SystemColors.Control;
			this.titelPanel.Controls.Add(this.picoImage);
			
			this.titelPanel.Controls.Add(this.titelLabel);
			
			this.titelPanel.Location = new System.Drawing.Point(3, 3);
			this.titelPanel.Name = "titelPanel";
			this.titelPanel.Size = new System.Drawing.Size(234, 54);
			// 
			// picoImage
			// 
			this.picoImage.Location = new System.Drawing.Point(3, 3);
			this.picoImage.Name = "picoImage";
			this.picoImage.Size = new System.Drawing.Size(99, 48);
			this.picoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// titelLabel
			// 
			this.titelLabel.Location = new System.Drawing.Point(108, 19);
			this.titelLabel.Name = "titelLabel";
			this.titelLabel.Size = new System.Drawing.Size(65, 20);
			// 
			// userPanel
			// 
			this.userPanel.Controls.Add(this.userNameLabel);
			this.userPanel.Controls.Add(this.dayLabel);
			this.userPanel.Controls.Add(this.userPic);
			this.userPanel.Location = new System.Drawing.Point(3, 63);
			this.userPanel.Name = "userPanel";
			this.userPanel.Size = new System.Drawing.Size(234, 91);
			// 
			// userNameLabel
			// 
			this.userNameLabel.Location = new System.Drawing.Point(108, 58);
			this.userNameLabel.Name = "userNameLabel";
			this.userNameLabel.Size = new System.Drawing.Size(123, 20);
			// 
			// dayLabel
			// 
			this.dayLabel.Location = new System.Drawing.Point(108, 28);
			this.dayLabel.Name = "dayLabel";
			this.dayLabel.Size = new System.Drawing.Size(123, 20);
			// 
			// userPic
			// 
			this.userPic.Location = new System.Drawing.Point(3, 28);
			this.userPic.Name = "userPic";
			this.userPic.Size = new System.Drawing.Size(99, 60);
			// 
			// bodyLabel
			// 
			this.bodyLabel.Location = new System.Drawing.Point(3, 157);
			this.bodyLabel.Name = "bodyLabel";
			this.bodyLabel.Size = new System.Drawing.Size(217, 102);
			//
			//vScrollBar1
			//
			this.vScrollBar1.LargeChange = 1;
			this.vScrollBar1.Location = new Point(227,157);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new Size(13,100);
			this.vScrollBar1.TabIndex = 3;
			this.vScrollBar1.ValueChanged +=new EventHandler(this.vScrollBar1_ValueChanged);
			//
			//ViewComment_KeyDown
			//
			this.KeyDown +=new KeyEventHandler(this.ViewComment_KeyDown);
			//
			//DeleteCommentMenu_Click
			//
			this.DeleteCommentMenu.Click +=new EventHandler(this.DeleteCommentMenu_Click);
			// 
			// ViewComment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(vScrollBar1);
			this.Controls.Add(this.bodyLabel);
			this.Controls.Add(this.userPanel);
			this.Controls.Add(this.titelPanel);
			this.Menu = this.mainMenu1;
			this.Name = "ViewComment";
			this.Text = "ViewComment";
			this.titelPanel.ResumeLayout(false);
			this.userPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Back closes only this form.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Opens the comment author's profile, showing the wait cursor during the call.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
		Cursor.Current = Cursors.WaitCursor;
		PicoSplash.picoModel.InitiateUserProfile(authorId,0,0);
		Cursor.Current = Cursors.Default;
		}


		/// <summary>
		/// On a comment form, Reply opens a comment composer for this post as the signed-in user,
		/// or as "Anonymous" when no one is signed in. Otherwise it opens a private message to the
		/// comment's author, which needs a signed-in user; without one it shows a prompt and starts
		/// sign-in.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if(this.Text == "Comment")
				if(PicoSplash.picoModel.dashBoard.userExist == true)
					PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName,postID,"Send Comment","");
				else
					PicoSplash.picoModel.InitiateSendComment("Anonymous",postID,"Send Comment","");
			else		
				if(PicoSplash.picoModel.dashBoard.userExist == true){
					PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName,0,"Send Private Message",targetUserName);
				}else{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
					PicoSplash.picoModel.InitiateSignIn();
				}
		}
		/// <summary>
		/// Fetches the post and the first page of its comments, builds a PostEntry and opens the
		/// post viewer. Any exception not caught by the inner try blocks shows the error message
		/// box instead.
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				PostEntry newPost = new PostEntry();

				Graphics devScreen = CreateGraphics();
				// Recomputes the DPI fields. The local w and h hide the fields of the same name
				// and get the same values.
				xRes = devScreen.DpiX/100;
				yRes = devScreen.DpiY/100;
				devScreen.Dispose();
				int w = (int)(xRes*40);
				int h= (int)(yRes*30);
				
				
				newPost.id = postID;
				HttpWebRequest HttpWReq =(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/posts/"+newPost.id);
				HttpWebResponse result = (HttpWebResponse) HttpWReq.GetResponse();

				const int BUFFER_SIZE = 256;
				byte[] buffer = new byte[BUFFER_SIZE];
				Stream streamResponse = result.GetResponseStream();
				FileStream tmpfile = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create,FileAccess.Write);

				StreamWriter sw=new StreamWriter(tmpfile);
				// One Decoder keeps its state across the 256-byte reads, so a UTF-8 character
				// split between two reads is still decoded whole. The char buffer is sized for the
				// most characters one read can yield.
				Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
				char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(BUFFER_SIZE)];
				int i=streamResponse.Read(buffer, 0, BUFFER_SIZE);
				string temp="";
				while (i > 0)
				{
					temp = new String(chars, 0, utf8Decoder.GetChars(buffer, 0, i, chars, 0));
					sw.Write(temp);
					i = streamResponse.Read(buffer, 0, BUFFER_SIZE);
				}
				sw.Close();
				tmpfile.Close();
				HttpWReq.Abort();
				result.Close();

				// The temp file is reread as XML with whitespace skipped and no resolver, so
				// external references are not fetched.
				XmlTextReader reader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath+"\\\\MostRecent\\\\XMLTemp.xml");
				XmlDocument doc = new XmlDocument();
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.XmlResolver = null;
				doc.Load(reader);
				reader.Close();

				XmlNode rootPostModel = doc.DocumentElement;

				XmlNodeList tagsList = rootPostModel.SelectSingleNode("TagList").SelectNodes("Tag");
				for (int j = 0;j<tagsList.Count;j++)
				{
					newPost.tagsList.Add(tagsList[j].InnerText);
				}

				newPost.id = Convert.ToInt32(rootPostModel.Attributes["Id"].Value);
				newPost.contentType = Convert.ToInt32(rootPostModel.Attributes["ContentType"].Value);
				newPost.titel = rootPostModel.SelectSingleNode("Title").InnerText;
				String timeStr = rootPostModel.SelectSingleNode("CreationTime").InnerText;
				// CreationTime is read by fixed digit positions: year 0-3, month 4-5, day 6-7,
				// hour 8-9, minute 10-11, second 12-13. A shorter or non-numeric string throws to
				// the outer handler.
				newPost.creationTime = new DateTime(int.Parse(timeStr.Substring(0,4)),int.Parse(timeStr.Substring(4,2)),int.Parse(timeStr.Substring(6,2)),int.Parse(timeStr.Substring(8,2)),int.Parse(timeStr.Substring(10,2)),int.Parse(timeStr.Substring(12,2)));	
				newPost.targetBlogId = Convert.ToInt32(rootPostModel.SelectSingleNode("TargetBlogId").InnerText);
				newPost.Published = Convert.ToBoolean(rootPostModel.SelectSingleNode("Published").InnerText);
				newPost.size = Convert.ToInt64(rootPostModel.SelectSingleNode("Size").InnerText);
				newPost.AuthorName = rootPostModel.SelectSingleNode("Author").Attributes["Name"].Value;
				newPost.AuthorId = rootPostModel.SelectSingleNode("Author").Attributes["Id"].Value;
				newPost.body = rootPostModel.SelectSingleNode("Body").InnerText;
				newPost.commentsCount = int.Parse(rootPostModel.SelectSingleNode("CommentsCount").InnerText);
				// Each Attachment must have Id and Extension attributes and numeric ContentType,
				// Rate, Views and Size children. A missing one throws to the outer handler.
				XmlNodeList attachmentList = rootPostModel.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
				newPost.attachmentList = new ArrayList();
				for( int j=0;j<attachmentList.Count;j++)
				{
					AttachmentInfo attachment = new AttachmentInfo();
					attachment.attachId = attachmentList[j].Attributes["Id"].Value;
					attachment.ext = attachmentList[j].Attributes["Extension"].Value;
					attachment.contentType = Convert.ToInt32(attachmentList[j].SelectSingleNode("ContentType").InnerText);
					attachment.rate = Convert.ToInt32(attachmentList[j].SelectSingleNode("Rate").InnerText);
					attachment.views = Convert.ToInt32(attachmentList[j].SelectSingleNode("Views").InnerText);
					attachment.size =Convert.ToInt32(attachmentList[j].SelectSingleNode("Size").InnerText);
					newPost.attachmentList.Add(attachment);

				}
				
				newPost.attachmentCount = newPost.attachmentList.Count;

				// Only the first page of up to four comments is fetched, into the same temp file,
				// which is overwritten.
				if( newPost.commentsCount > 0)
				{
					HttpWReq =(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/comments?postid="+newPost.id+"&page=1&itemsperpage=4");
					result = (HttpWebResponse) HttpWReq.GetResponse();

					streamResponse = result.GetResponseStream();
					tmpfile = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create,FileAccess.Write);

					sw=new StreamWriter(tmpfile);
					utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
					i=streamResponse.Read(buffer, 0, BUFFER_SIZE);
					temp="";
					while (i > 0)
					{
						temp = new String(chars, 0, utf8Decoder.GetChars(buffer, 0, i, chars, 0));
						sw.Write(temp);
						i = streamResponse.Read(buffer, 0, BUFFER_SIZE);
					}
					sw.Close();
					tmpfile.Close();
					HttpWReq.Abort();
					result.Close();

					reader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath+"\\\\MostRecent\\\\XMLTemp.xml");
					doc = new XmlDocument();
					reader.WhitespaceHandling = WhitespaceHandling.None;
					reader.XmlResolver = null;
					doc = new XmlDocument();
					doc.Load(reader);
					reader.Close();

					rootPostModel = doc.DocumentElement;
					XmlNodeList commentsList = rootPostModel.SelectNodes("Comment");

					for(int j =0;j<commentsList.Count;j++)
					{
						// A comment that fails to parse, or whose photo download fails, is left
						// out and commentsCount is lowered by one, so the remaining comments still
						// load.
						try
						{
							CommentInfo commentInfo = new CommentInfo();
							commentInfo.commentId = Convert.ToInt32(commentsList[j].Attributes["Id"].Value);
							commentInfo.content = commentsList[j].SelectSingleNode("Content").InnerText;
							timeStr = commentsList[j].SelectSingleNode("CreationTime").InnerText;
							commentInfo.creationTime= new DateTime(int.Parse(timeStr.Substring(0,4)),int.Parse(timeStr.Substring(4,2)),int.Parse(timeStr.Substring(6,2)),int.Parse(timeStr.Substring(8,2)),int.Parse(timeStr.Substring(10,2)),int.Parse(timeStr.Substring(12,2)));
							commentInfo.postId = newPost.id;
							commentInfo.postTitel = newPost.titel;
							commentInfo.authorId = Convert.ToInt32(commentsList[j].SelectSingleNode("Author").Attributes["Id"].Value);
							commentInfo.authorUserName = commentsList[j].SelectSingleNode("Author").Attributes["Username"].Value;
							commentInfo.profilePhotoExists = int.Parse(commentsList[j].SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
							commentInfo.PostThumbnailPath = commentsList[j].SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
							commentInfo.PostAuthorID = int.Parse(commentsList[j].SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
							commentInfo.ContentType = int.Parse(commentsList[j].SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText);

							// Commenter photos are cached at thumbnail size under the user name
							// but requested from the service by author id.
							if(commentInfo.profilePhotoExists == 1 && IsPlainFileName(commentInfo.authorUserName))
							{
								if(!File.Exists(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+commentInfo.authorUserName+w+h))
								{
									HttpWReq =(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/users/profilephoto/"+commentInfo.authorId+"?width="+w+"&height="+h);
									result = (HttpWebResponse) HttpWReq.GetResponse();
		
									buffer = new byte[256];
									tmpfile = null;
									bool done = false;
									try
									{
										tmpfile = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+commentInfo.authorUserName+w+h, FileMode.Create);
										i = result.GetResponseStream().Read(buffer,0,256);
										while( i > 0 ){
											tmpfile.Write(buffer,0,i);
											i = result.GetResponseStream().Read(buffer,0,256);
										}
										done = true;
									}
									finally
									{
										HttpWReq.Abort();
										result.Close();
										if(tmpfile != null)
											tmpfile.Close();
										if(!done)
											File.Delete(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+commentInfo.authorUserName+w+h);
									}
								}
							}
							newPost.commentList.Add(commentInfo);
						}
						catch(Exception)
						{
							newPost.commentsCount--;
						}
					}
				}

				// Post author's photo: a name that is not plain, or a failed download, opens the
				// viewer with false instead of true.
				try
				{
					if(!IsPlainFileName(newPost.AuthorName))
					{
						throw new ArgumentException("AuthorName");
					}
					if(!File.Exists(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+newPost.AuthorName+w+h))
					{
						HttpWReq =(HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP+"Webservices/rest/RestWebService.aspx/users/profilephoto?postid="+newPost.id+"&width="+w+"&height="+h);
						result = (HttpWebResponse) HttpWReq.GetResponse();
		
						buffer = new byte[256];
						tmpfile = null;
						bool done = false;
						try
						{
							tmpfile = new FileStream(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+newPost.AuthorName+w+h, FileMode.Create);
							i = result.GetResponseStream().Read(buffer,0,256);
							while( i > 0 ){
								tmpfile.Write(buffer,0,i);
								i = result.GetResponseStream().Read(buffer,0,256);
							}
							done = true;
						}
						finally
						{
							HttpWReq.Abort();
							result.Close();
							if(tmpfile != null)
								tmpfile.Close();
							if(!done)
								File.Delete(PicoSplash.picoModel.myDocumentsPath+"\\\\Users\\\\"+newPost.AuthorName+w+h);
						}
					}
					PicoSplash.picoModel.InitiatePostViewer(newPost,true);
				}
				catch(Exception)
				{
					PicoSplash.picoModel.InitiatePostViewer(newPost,false);
				}
			
			}catch(Exception)
			{
				MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Moves the user panel and the body up by Value body lines each. For example, Value 2 with
		/// a 16-pixel line height and a 38-pixel title panel puts the user panel top at -32 + 38 =
		/// 6. Bringing both panels to the front, title last, keeps the title panel over content
		/// that has scrolled under it.
		/// </summary>
		private void vScrollBar1_ValueChanged(object sender, EventArgs e)
		{
			Graphics g = this.CreateGraphics();
			userPanel.Top = -(vScrollBar1.Value*((int)g.MeasureString("Af",bodyLabel.Font).Height)) + titelPanel.Height;
			bodyLabel.Top = -(vScrollBar1.Value*((int)g.MeasureString("Af",bodyLabel.Font).Height)) + userPanel.Height + titelPanel.Height;
			userPanel.BringToFront(); 
			titelPanel.BringToFront();
			g.Dispose();
		}

		/// <summary>
		/// Up and Down reach KeyDown (or the scroll bar once it is clicked), as on the device, instead of
		/// moving the focus to the scroll bar.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Up and Down return false before base.ProcessDialogKey is called; the base handling
			// runs only for other keys.
			return keyData != Keys.Up && keyData != Keys.Down && base.ProcessDialogKey(keyData);
		}

		private void ViewComment_KeyDown(object sender, KeyEventArgs e)
		{
			
			// Each Up or Down press moves one step, and only while the scroll bar is visible,
			// within 0 to Maximum. It is skipped when the title panel has focus unless the user
			// panel also does. Setting Value raises ValueChanged, which moves the content.
			if(e.KeyCode == Keys.Up)
			{
				if((this.userPanel.Focused || !this.titelPanel.Focused) && vScrollBar1.Visible == true && vScrollBar1.Value != 0 )
				{
					vScrollBar1.Value = vScrollBar1.Value - 1;		
				}
			}
			if(e.KeyCode == Keys.Down)
			{
				if((this.userPanel.Focused || !this.titelPanel.Focused) && vScrollBar1.Visible == true && vScrollBar1.Value != vScrollBar1.Maximum )
				{
					vScrollBar1.Value = vScrollBar1.Value + 1;		
				}
			}
			
		}

		/// <summary>
		/// Asks for confirmation and, on Yes, calls DeleteComment with the user's token; a return
		/// of 0 means the comment was deleted.
		/// </summary>
		private void DeleteCommentMenu_Click(object sender, EventArgs e)
		{
			
		DialogResult dialogResult = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("DeleteCommentMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
		if(dialogResult == DialogResult.Yes)
		{
				int result = 0;
				Cursor.Current= Cursors.WaitCursor;
				// The form is disabled during the blocking service call, so no second command
				// starts before it returns. A call that throws counts as not deleted.
				this.Enabled= false;
				try
				{
					result = this.pico1.DeleteComment(this.CommentID,PicoSplash.picoModel.userToken);
				}
				catch(Exception)
				{
					result = 1;
				}
				Cursor.Current= Cursors.Default;
				this.Enabled= true;
				if(result == 0)
				{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CommentdeletedMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"),MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
					// On success, the post viewer and recent-comment forms held by the model are
					// closed and set to null, and then this form closes.
					if(PicoSplash.picoModel.postViewer != null)
					{
						PicoSplash.picoModel.postViewer.Close();
						PicoSplash.picoModel.postViewer = null;
					}
					if(PicoSplash.picoModel.recentComment != null)
					{
						PicoSplash.picoModel.recentComment.Close();
						PicoSplash.picoModel.recentComment = null;
					}
					this.Close();
				}else{
					MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CommentNotdeletedMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"),MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
		}
		}
	}
}
