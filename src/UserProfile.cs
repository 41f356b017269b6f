/*
 * Shows one blog user's profile on a Windows Mobile form. The constructor picks a REST request by
 * user, blog or post id and copies the returned XML to a temporary file. It parses that file into
 * targetUser and, when a photo is flagged, downloads a sized copy into a cache file named per user
 * and size. Only when all of that succeeds are the designer controls built and localized; any
 * failure closes the form instead. UserProfile_Resize lays out a bold caption and a wrapped value
 * label per shown field in panel2, under a custom-painted title strip, and enables a scroll bar
 * that shifts panel2 in Sonbolheight steps. Menu handlers send a private message, open the user's
 * blog or blog list, or copy the fields into a Pocket Outlook contact.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Xml;
using System.IO;
using System.Net;

namespace PicoBlogger
{
	/// <summary>
	/// Between handlers the form keeps the fetched targetUser, the DPI factors and the layout sizes
	/// computed in UserProfile_Resize; every handler reads targetUser, which the constructor fills
	/// before any handler is wired.
	/// </summary>
	public class UserProfile : PicoForm
	{
        /// <summary>
        /// URL of the current REST request; the constructor builds it from one id and then
        /// overwrites it with the photo URL when a profile photo is fetched.
        /// </summary>
        private string reqStr;
        /// <summary>
        /// Fill colour for the off-screen title bitmap, matching the titelPanel background set in
        /// InitializeComponent.
        /// </summary>
        private SolidBrush bActiveControl = new SolidBrush(SystemColors.Control);
        private SolidBrush sbBlack = new SolidBrush(Color.Black);
        /// <summary>
        /// Bold 9-point serif used for captions, the user name and all line measuring; textFont is
        /// the regular variant used for field values.
        /// </summary>
        private Font titleFont;
        private Font textFont;
        private picobloggerWebService.User targetUser;
        /// <summary>
        /// Height of "Agy" in titleFont plus 3*yRes, recomputed on each resize.
        /// </summary>
        private int textHeight;
        /// <summary>
        /// Screen DPI divided by 100, so each layout length is written for a 100-DPI screen and
        /// then scaled; at 96 DPI both factors are 0.96.
        /// </summary>
        private float xRes;
        private float yRes;
        /// <summary>
        /// Photo box width, (int)(xRes*40); h is (int)(yRes*30). At 96 DPI these are 38 and 28, at
        /// 192 DPI 76 and 57. Both are sent as the requested photo size and are part of the cached
        /// photo file name.
        /// </summary>
        private int w;
        private int h;
        /// <summary>
        /// Line height unit: the bold height of "Organization: " plus 4*yRes. Each wrapped value
        /// line adds one unit, and one scroll step moves panel2 by one unit.
        /// </summary>
        private int Sonbolheight;

        /// <summary>
        /// Designer component container; Dispose releases it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        /// <summary>
        /// Top strip painted by titelPanel_Paint; panel2 holds the field labels and slides under it
        /// when scrolled, while panel1 fills the form behind both.
        /// </summary>
        private System.Windows.Forms.Panel titelPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuItem menuItem7;
      
        /// <summary>
        /// Caption and value label pairs, one pair per profile field. They are created with the
        /// form but only added to panel2 by UserProfile_Resize when the matching field is
        /// non-empty.
        /// </summary>
        private Label firstname = new Label();
        private Label firstnametext = new Label();
        private Label lastname = new Label();
        private Label lastnametext = new Label();
        private Label email = new Label();
        private Label emailtext = new Label();
        private Label mobile = new Label();
        private Label mobiletext = new Label();
        private Label Birthday = new Label();
        private Label Birthdaytext = new Label();
        private Label gender = new Label();
        private Label gendertext = new Label();
        private Label city = new Label();
        private Label citytext = new Label();
        private Label country = new Label();
        private Label countrytext = new Label();
        private Label state = new Label();
        private Label statetext = new Label();
        private Label aboutme = new Label();
        private Label aboutmetext = new Label();
        private Label homepage = new Label();
        private Label homepagetext = new Label();
        private Label Interests = new Label();
        private Label Intereststext = new Label();
        private Label Occupation = new Label();
        private Label Occupationtext = new Label();
        private Label Organizationtext = new Label();
        private Label ZipCode = new Label();
        private Label Organization = new Label();
        private Label ZipCodetext = new Label();

        /// <summary>
        /// Only one id is used: userID if non-zero, otherwise bogID, otherwise postID. When all
        /// three are zero reqStr is left unset.
        /// </summary>
        public UserProfile(Int32 userID, Int32 bogID, Int32 postID)
		{
            // A temporary Graphics reads the screen DPI and is disposed at once, since only DpiX
            // and DpiY are needed.
            Graphics g1 = CreateGraphics();
            xRes = g1.DpiX / 100.0f;
            yRes = g1.DpiY / 100.0f;
            g1.Dispose();
            w = (int)(xRes * 40);
            h = (int)(yRes * 30);
            titleFont = new Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
            textFont = new Font(FontFamily.GenericSerif, 9f, FontStyle.Regular);
            

            if (userID != 0)
            {
                reqStr = PicoSplash.picoModel.serverIP + @"Webservices/rest/RestWebService.aspx/users/" + userID.ToString();
            }
            else if (bogID != 0)
            {
                reqStr = PicoSplash.picoModel.serverIP + @"Webservices/rest/RestWebService.aspx/users?blogid=" + bogID.ToString();
            }
            else if (postID != 0) {
                reqStr = PicoSplash.picoModel.serverIP + @"Webservices/rest/RestWebService.aspx/users?postid=" + postID.ToString();
            }
               
            HttpWebRequest wreq;
            HttpWebResponse wresp;
            FileStream fs;
            StreamWriter sw;
            // The response is copied 256 bytes at a time; GetMaxCharCount below is sized from the
            // same 256, so one decoded chunk always fits in chars.
            byte[] read = new byte[256];
            int bytes;
            Stream resStream;
            string html = "";
                try
                {
                    // The whole user XML is written to XMLTemp.xml under myDocumentsPath and then
                    // read back for parsing; menuItem3_Click and menuItem6_Click overwrite the
                    // same file.
                    wreq = (HttpWebRequest)WebRequest.Create(reqStr);
                    wresp = (HttpWebResponse)wreq.GetResponse();
                    resStream = wresp.GetResponseStream();
                    fs = new FileStream(PicoSplash.picoModel.myDocumentsPath + @"\\Users\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                    sw = new StreamWriter(fs);
                    // One Decoder is reused across all chunks, so a multi-byte UTF-8 character
                    // split between two 256-byte reads is finished on the next GetChars call
                    // instead of being broken.
                    Decoder utf8Decoder = Encoding.UTF8.GetDecoder();
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(256)];
                    bytes = resStream.Read(read, 0, 256);
                    while (bytes > 0)
                    {
                        html = new String(chars, 0, utf8Decoder.GetChars(read, 0, bytes, chars, 0));
                        sw.Write(html);
                        bytes = resStream.Read(read, 0, 256);
                    }
                    // The writer is closed before XmlTextReader reopens the file, so its buffered
                    // characters reach the file first.
                    sw.Close();
                    fs.Close();
                    wreq.Abort();
                    wresp.Close();

                    XmlTextReader xtr = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + @"\\Users\\XMLTemp.xml");
                    // With no resolver, external DTDs or entities referenced by the document are
                    // not fetched while it loads.
                    xtr.XmlResolver = null;
                    XmlDocument xd = new XmlDocument();
                    // Whitespace-only nodes are dropped, so the document holds only the element
                    // structure queried below.
                    xtr.WhitespaceHandling = WhitespaceHandling.None;
                    xd.Load(xtr);
                    xtr.Close();

                    // Each SelectSingleNode call expects its child element to exist; a missing one
                    // returns null, the InnerText access throws, and the catch closes the form.
                    XmlNode root = xd.DocumentElement;
                    this.targetUser = new picobloggerWebService.User();
                    // The Id attribute must parse as Int32; otherwise the FormatException closes
                    // the form through the catch.
                    this.targetUser.Id = Int32.Parse(root.Attributes["Id"].Value);
                    this.targetUser.Name = root.SelectSingleNode("UserName").InnerText;
                    this.targetUser.FirstName = root.SelectSingleNode("FirstName").InnerText;
                    this.targetUser.LastName = root.SelectSingleNode("LastName").InnerText;
                    this.targetUser.Email = root.SelectSingleNode("Email").InnerText;
                    this.targetUser.MobileNumber = root.SelectSingleNode("MobileNumber").InnerText;
                 

                    // Birthdate arrives as digits yyyyMMdd: "19850317" gives year 1985, month 3,
                    // day 17 and is stored as a long date string for display. An empty value
                    // leaves Birthday empty so its row is skipped; shorter, non-numeric or
                    // impossible dates throw and close the form.
                    String b = root.SelectSingleNode("Birthdate").InnerText;
                    this.targetUser.Birthday = "";
                    if (b != "")
                    {
                        DateTime d = new DateTime(Int32.Parse(b.Substring(0, 4)),
                                        Int32.Parse(b.Substring(4, 2)),
                                        Int32.Parse(b.Substring(6, 2)));
                        this.targetUser.Birthday = d.ToLongDateString();
                    }
                    // Gender is numeric; UserProfile_Resize shows 1 as Male, 2 as Female and any
                    // other value as Unspecified.
                    this.targetUser.Gender = Int32.Parse(root.SelectSingleNode("Gender").InnerText);
                    this.targetUser.City = root.SelectSingleNode("City").InnerText;
                    this.targetUser.Country = root.SelectSingleNode("Country").InnerText;
                    this.targetUser.State = root.SelectSingleNode("State").InnerText;
                    this.targetUser.AboutMe = root.SelectSingleNode("About").InnerText;
                    this.targetUser.Homepage =  root.SelectSingleNode("Homepage").InnerText;
                    this.targetUser.Interests = root.SelectSingleNode("Interests ").InnerText;
                    this.targetUser.Occupation = root.SelectSingleNode("Occupation").InnerText;
                    this.targetUser.Organization = root.SelectSingleNode("Organization").InnerText;
                    this.targetUser.ZipCode = root.SelectSingleNode("ZipCode").InnerText;
                    // Convert.ToBoolean accepts "True" or "False" in any letter case; other text
                    // throws and closes the form.
                    this.targetUser.ProfilePhotoExists = Convert.ToBoolean(root.SelectSingleNode("ProfilePhotoExists").InnerText);
                    // The user name becomes part of a local file name. A photo is therefore only
                    // fetched when the name has no invalid file-name characters; otherwise the
                    // flag is cleared and the default image is shown.
                    if (this.targetUser.ProfilePhotoExists
                        && this.targetUser.Name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    {
                        this.targetUser.ProfilePhotoExists = false;
                    }
                    if (this.targetUser.ProfilePhotoExists)
                    {
                            // Requests the photo at the same w by h box it will be drawn in; at 96
                            // DPI the query ends width=38&height=28.
                            reqStr = PicoSplash.picoModel.serverIP
                                + @"Webservices/rest/RestWebService.aspx/users/profilephoto"
                                + @"?username=" + this.targetUser.Name
                                + "&width=" + w.ToString()
                                + "&height=" + h.ToString();
                            wreq = (HttpWebRequest)WebRequest.Create(reqStr);
                            wresp = (HttpWebResponse)wreq.GetResponse();
                            read = new byte[256];

                            // Raw bytes go straight to the cache file, replacing any earlier copy
                            // for the same name and size.
                            FileStream fs2 = new FileStream(GetProfilePhotoPath(), FileMode.Create);
                            bytes = wresp.GetResponseStream().Read(read, 0, 256);
                            while (bytes > 0)
                            {
                                fs2.Write(read, 0, bytes);
                                bytes = wresp.GetResponseStream().Read(read, 0, 256);
                            }
                            wreq.Abort();
                            wresp.Close();
                            fs2.Close();
                     }

                    // Controls are built only after all data is in. InitializeComponent must come
                    // before UpdateUI, because UpdateUI sets texts on the menu items it creates.
                    InitializeComponent();
                    UpdateUI();
                }
                catch (Exception)
                {
                    // Any failure in the download, the parsing or the photo fetch ends here and
                    // closes the form; InitializeComponent may not have run yet.
                    this.Close();
                }
            
		}

        /// <summary>
        /// Builds the cached photo path from the user name followed by w and h, so each display
        /// size gets its own file. For example, name "abc" at 38 by 28 gives the file name
        /// "abc3828" in the Users folder of myDocumentsPath. For a name with invalid file-name
        /// characters it throws ArgumentException instead of returning a path; the callers here
        /// catch that and use the default image or skip the picture.
        /// </summary>
        private string GetProfilePhotoPath()
        {
            string fileName = this.targetUser.Name + w.ToString() + h.ToString();
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("The user name cannot be used as a file name.");
            }
            return PicoSplash.picoModel.myDocumentsPath + @"\\Users\\" + fileName;
        }

        /// <summary>
        /// Replaces the designer's English title and menu texts with strings from
        /// picoResourceManager.
        /// </summary>
        private void UpdateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("UserProfileMenu");
            this.menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            this.menuItem4.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            this.menuItem5.Text = PicoSplash.picoModel.picoResourceManager.GetString("SendPMMenue");
            this.menuItem6.Text = PicoSplash.picoModel.picoResourceManager.GetString("ViewBlogMenue");
            this.menuItem7.Text = PicoSplash.picoModel.picoResourceManager.GetString("SavetoContactMenue");
        }
    
        /// <summary>
        /// Back: disposes the field panel and then closes the form.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            this.panel2.Dispose();
            this.Close();
        }

        /// <summary>
        /// Draws into an off-screen bitmap the size of the form's client area and copies it to the
        /// panel with one DrawImage, so the photo and name appear together. All bitmaps and the
        /// off-screen Graphics are disposed at the end of every paint.
        /// </summary>
        private void titelPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Bitmap bmp;
            Bitmap bmp1;
            Graphics backGr;
            backGr = (Graphics.FromImage(bmp = new Bitmap(base.ClientRectangle.Width,
                                         base.ClientRectangle.Height)));
            backGr.FillRectangle(bActiveControl, base.ClientRectangle);

            

            // A cached photo that cannot be read, or a name GetProfilePhotoPath rejects, falls
            // back to the "UserPhoto" resource image, as for a user without a photo.
            try
            {
                if (this.targetUser.ProfilePhotoExists)
                {
                    bmp1 = PicoModel.ReadBitmap(GetProfilePhotoPath());
                }
                else 
                {
                    bmp1 = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
                }
            }
            catch (Exception)
            {
                bmp1 = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
            }
            Size mutli;
            // CalculateWithAspectRatio gets the photo's size and the w by h box and returns mutli;
            // GetmostRecentImage is given mutli, and its result is what is drawn and then
            // disposed.
            PicoSplash.picoModel.CalculateWithAspectRatio(new Size(bmp1.Width, bmp1.Height),
                                         new Size(w, h), out mutli);
            Image bmpmuti = PicoModel.GetmostRecentImage(bmp1,mutli.Width, mutli.Height);
            
            int xOffSet = 0;
            int yOffSet = 0;
            // (int)(xRes*40) equals w, so a smaller image is centred in the photo box. With w 38
            // and an image 30 wide, xOffSet is (38-30)/2 = 4; adding the 5*xRes margin of 4 at 96
            // DPI, it is drawn at x 8.
            if (bmpmuti.Width < ((int)(xRes * 40)))
            {
                xOffSet = (int)(xRes * 40) - bmpmuti.Width;
                xOffSet /= 2;

            }
            if (bmpmuti.Height < ((int)(yRes * 30)))
            {
                yOffSet = (int)(yRes * 30) - bmpmuti.Height;
                yOffSet /= 2;

            }
            backGr.DrawImage(bmpmuti, (int)(xRes * 5) + xOffSet, (int)(yRes * 5) + yOffSet);

            // The name starts at 50*xRes, right of the photo. getOneLineStr cuts it to the panel
            // width less 55*xRes, and it is centred vertically using the height of "A".
            backGr.DrawString(getOneLineStr(targetUser.Name
    , titleFont,
    titelPanel.Width - (int)(xRes * 55))
    , titleFont, new SolidBrush(Color.Black),
    (int)(xRes * 50), (titelPanel.Height - backGr.MeasureString("A", titleFont).Height) / 2);
            e.Graphics.DrawImage(bmp, 0, 0);
            bmp.Dispose();
            backGr.Dispose();
            bmp1.Dispose();
            bmpmuti.Dispose();

        }
        /// <summary>
        /// Returns the start of sourceString that fits one line of width wid. It grows a prefix one
        /// character at a time. At the first prefix ending in a newline it returns that prefix. At
        /// the first prefix whose measured width reaches wid, it drops three characters and appends
        /// "...", keeping the length: if the 12-character prefix is the first to reach wid, the
        /// result is 9 characters plus "...". Only proper prefixes are measured; if none reaches
        /// wid, or the string is empty, sourceString is returned unchanged.
        /// </summary>
        public string getOneLineStr(String sourceString, Font font, int wid)
        {

            Graphics g = this.CreateGraphics();
            if (sourceString != "")
            {
                String testStr;
                for (int i = 1; i < sourceString.Length; i++)
                {
                    testStr = sourceString.Substring(0, i);
                    if (testStr.EndsWith("\n"))
                    {
                        g.Dispose();
                        return testStr;
                    }
                    if (g.MeasureString(testStr, font).Width >= wid)
                    {
                        testStr = testStr.Substring(0, testStr.Length - 3);
                        testStr += "...";
                        g.Dispose();
                        return testStr;
                    }
                }
            }
            g.Dispose();
            return sourceString;
        }


        /// <summary>
        /// Rebuilds the whole layout on every resize, moving downwards with xt and yt. Each shown
        /// field gets a caption at x 0 and a value label to its right, and yt advances by the value
        /// height. Labels are reused across calls, so repeated resizes neither duplicate controls
        /// nor repeat text.
        /// </summary>
        private void UserProfile_Resize(object sender, System.EventArgs e)
        {
            // panel1 fills the form, so it is pushed behind panel2, titelPanel and the scroll bar.
            this.panel1.SendToBack();
           
            // Shared by every field section: getTextLines fills it, and each section clears it
            // before the next one runs.
            ArrayList resultList = new ArrayList();
            Graphics g = this.CreateGraphics();
            Font myFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
            this.textHeight = (int)g.MeasureString("Agy", titleFont).Height + (int)(3 * this.yRes);
            // Sonbolheight comes from the bold "Organization: " caption, so every wrapped line and
            // every scroll step uses the same unit. For example, a measured height of 16 at 96 DPI
            // gives 16 + (int)(4*0.96) = 16 + 3 = 19.
            this.Sonbolheight = (int)g.MeasureString("Organization: ", myFont).Height + (int)(4.0f * this.yRes);

            this.titelPanel.Width = this.Width;
            // The title strip is 40*yRes tall, 38 pixels at 96 DPI, and panel2 starts directly
            // below it.
            this.titelPanel.Height = (int)(this.yRes * 40);
            this.titelPanel.Location = new Point(0, 0);
            this.titelPanel.Invalidate();
            int xt = 0;
   
            int yt = 0;
            
            this.panel2.Location = new Point(0,
                (int)(this.yRes * 40 ));


            if (targetUser.FirstName != "")
            {
                #region First Name
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                // The caption is as wide as its measured text plus 2*yRes and as tall as its
                // measured text plus 4*yRes.
                int lw = (int)g.MeasureString("FirstName: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("FirstName: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                // The Contains checks keep repeated resizes from adding the same label to panel2
                // twice.
                if (!this.panel2.Controls.Contains(firstname))
                {
                    this.panel2.Controls.Add(firstname);
                }
                this.firstname.Font = titleFont;

                this.firstname.Location = new Point(xt, yt);
                this.firstname.Size = new Size(lw, lh);
                this.firstname.Text = "FirstName: ";
                xt += this.firstname.Width;
                // On the first layout the value label is added. On later ones its old text is
                // cleared, because the loop below appends to Text and would otherwise repeat the
                // value.
                if (!this.panel2.Controls.Contains(this.firstnametext))
                {
                    this.panel2.Controls.Add(this.firstnametext);
                }
                else
                {
                    this.firstnametext.Text = "";
                }
                this.firstnametext.Location = new Point(xt, yt);

                // The wrap width is the form width minus 12*yRes and the caption width. For
                // example, a form 240 wide at 96 DPI with a 60-pixel caption gives 240 - 11 - 60 =
                // 169.
                PicoSplash.picoModel.getTextLines(this.targetUser.FirstName, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.firstname.Width);

                // The value height is one Sonbolheight per line in resultList, so three wrapped
                // lines at 19 give 57, and yt moves down by 57.
                for (int i = 0; i < resultList.Count; i++)
                {
                    this.firstnametext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.firstnametext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.firstname.Width, dh);
                this.firstnametext.Font = textFont;
                xt = 0;
                yt += dh;
                resultList.Clear();



                #endregion
            }
            // Last name and each section after it repeat the first-name pattern with their own
            // caption; an empty field is skipped and takes no space.
            if (targetUser.LastName != "")
            {
                #region Last Name
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("LastName: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("LastName: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(lastname))
                {
                    this.panel2.Controls.Add(lastname);
                }
                this.lastname.Font = titleFont;
                this.lastname.Location = new Point(xt, yt);
                this.lastname.Size = new Size(lw, lh);
                this.lastname.Text = "LastName: ";
                xt += this.lastname.Width;
                if (!this.panel2.Controls.Contains(this.lastnametext))
                {
                    this.panel2.Controls.Add(this.lastnametext);
                }
                else
                {
                    this.lastnametext.Text = "";
                }
                this.lastnametext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.LastName, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.lastname.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.lastnametext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.lastnametext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.lastname.Width, dh);
                this.lastnametext.Font = textFont;
                xt = 0;
                yt += dh;
                resultList.Clear();



                #endregion
            }
            if (targetUser.Email != "")
            {
                #region Email
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Email: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Email: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(email))
                {
                    this.panel2.Controls.Add(email);
                }
                this.email.Font = titleFont;
                this.email.Location = new Point(xt, yt);
                this.email.Size = new Size(lw, lh);
                this.email.Text = "Email: ";
                xt += this.email.Width;
                if (!this.panel2.Controls.Contains(this.emailtext))
                {
                    this.panel2.Controls.Add(this.emailtext);
                }
                else
                {
                    this.emailtext.Text = "";
                }
                this.emailtext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.Email, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.email.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.emailtext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.emailtext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.email.Width, dh);
                this.emailtext.Font = textFont;
                xt = 0;
                yt += dh;
                resultList.Clear();



                #endregion
            }
            if (targetUser.MobileNumber != "")
            {
                #region Mobile Number
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Mobile Number: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Mobile Number: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(mobile))
                {
                    this.panel2.Controls.Add(mobile);
                }
                this.mobile.Font = titleFont;
                this.mobile.Location = new Point(xt, yt);
                this.mobile.Size = new Size(lw, lh);
                this.mobile.Text = "Mobile Number: ";
                xt += this.mobile.Width;
                if (!this.panel2.Controls.Contains(this.mobiletext))
                {
                    this.panel2.Controls.Add(this.mobiletext);
                }
                else
                {
                    this.mobiletext.Text = "";
                }
                this.mobiletext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.MobileNumber, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.mobile.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.mobiletext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.mobiletext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.mobile.Width, dh);
                this.mobiletext.Font = textFont;
                xt = 0;
                yt += dh;
                resultList.Clear();



                #endregion
            }
            // Birthday holds the long date string built in the constructor, or is empty when the
            // server sent no date.
            if (this.targetUser.Birthday != "")
            {
                #region Birthday
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Birthday: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Birthday: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(Birthday))
                {
                    this.panel2.Controls.Add(Birthday);
                }
                this.Birthday.Font = titleFont;
                this.Birthday.Location = new Point(xt, yt);
                this.Birthday.Size = new Size(lw, lh);
                this.Birthday.Text = "Birthday: ";
                xt += this.Birthday.Width;
                if (!this.panel2.Controls.Contains(this.Birthdaytext))
                {
                    this.panel2.Controls.Add(this.Birthdaytext);
                }
                else
                {
                    this.Birthdaytext.Text = "";
                }

                this.Birthdaytext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.Birthday, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.Birthday.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.Birthdaytext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.Birthdaytext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.Birthday.Width, dh);
                this.Birthdaytext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();
                #endregion
            }
            // A gender row is shown for every user, with fixed text and no wrapping. In this
            // branch, for value 1, the row height is the caption height lh.
            if (this.targetUser.Gender == 1)
            {
                #region Gender
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Gender: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Gender: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = lh;
                if (!this.panel2.Controls.Contains(gender))
                {
                    this.panel2.Controls.Add(gender);
                }
                this.gender.Font = titleFont;
                this.gender.Location = new Point(xt, yt);
                this.gender.Size = new Size(lw, lh);
                this.gender.Text = "Gender: ";
                xt += this.gender.Width;
                if (!this.panel2.Controls.Contains(this.gendertext))
                {
                    this.panel2.Controls.Add(this.gendertext);
                }
                else
                {
                    this.gendertext.Text = "";
                }
                this.gendertext.Location = new Point(xt, yt);
                this.gendertext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.gender.Width, dh);
                this.gendertext.Text = "Male";
                this.gendertext.Font = textFont;
                xt = 0;
                yt += dh;

                #endregion
            }
            else if (this.targetUser.Gender == 2)
            {
                #region Gender
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Gender: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Gender: ", resultFont).Height + (int)(4.0f * this.yRes);
                // For value 2 the row height is one Sonbolheight.
                int dh = this.Sonbolheight;
                if (!this.panel2.Controls.Contains(gender))
                {
                    this.panel2.Controls.Add(gender);
                }
                this.gender.Font = titleFont;
                this.gender.Location = new Point(xt, yt);
                this.gender.Size = new Size(lw, lh);
                this.gender.Text = "Gender: ";
                xt += this.gender.Width;
                if (!this.panel2.Controls.Contains(this.gendertext))
                {
                    this.panel2.Controls.Add(this.gendertext);
                }
                else
                {
                    this.gendertext.Text = "";
                }
                this.gendertext.Location = new Point(xt, yt);
                this.gendertext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.gender.Width, dh);
                this.gendertext.Text = "Female";
                this.gendertext.Font = textFont;
                xt = 0;
                yt += dh;

                #endregion
            }

            else
            {
                #region Gender
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Gender: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Gender: ", resultFont).Height + (int)(4.0f * this.yRes);
                // Any value other than 1 or 2 is shown as Unspecified, with a row height of one
                // Sonbolheight.
                int dh = this.Sonbolheight;
                if (!this.panel2.Controls.Contains(gender))
                {
                    this.panel2.Controls.Add(gender);
                }
                this.gender.Font = titleFont;
                this.gender.Location = new Point(xt, yt);
                this.gender.Size = new Size(lw, lh);
                this.gender.Text = "Gender: ";
                xt += this.gender.Width;
                if (!this.panel2.Controls.Contains(this.gendertext))
                {
                    this.panel2.Controls.Add(this.gendertext);
                }
                else
                {
                    this.gendertext.Text = "";
                }
                this.gendertext.Location = new Point(xt, yt);
                this.gendertext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.gender.Width, dh);
                this.gendertext.Text = "Unspecified";
                this.gendertext.Font = textFont;
                xt = 0;
                yt += dh;

                #endregion
            }
            if (this.targetUser.City != "")
            {
                #region City
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("City: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("City: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(city))
                {
                    this.panel2.Controls.Add(city);
                }

                this.city.Font = titleFont;
                this.city.Location = new Point(xt, yt);
                this.city.Size = new Size(lw, lh);
                this.city.Text = "City: ";
                xt += this.city.Width;
                if (!this.panel2.Controls.Contains(this.citytext))
                {
                    this.panel2.Controls.Add(this.citytext);
                }
                else
                {
                    this.citytext.Text = "";
                }
                this.citytext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.City, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.city.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.citytext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.citytext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.city.Width, dh);
                this.citytext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.Country != "")
            {
                #region Country
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Country: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Country: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(country))
                {
                    this.panel2.Controls.Add(country);
                }
                this.country.Font = titleFont;
                
                this.country.Location = new Point(xt, yt);
                this.country.Size = new Size(lw, lh);
                this.country.Text = "Country: ";
                xt += this.country.Width;
                if (!this.panel2.Controls.Contains(this.countrytext))
                {
                    this.panel2.Controls.Add(this.countrytext);
                }
                else
                {
                    this.countrytext.Text = "";
                }
                this.countrytext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.Country, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.country.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.countrytext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.countrytext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.country.Width, dh);
                this.countrytext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.State != "")
            {
                #region State
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("State: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("State: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(state))
                {
                    this.panel2.Controls.Add(state);
                }
                this.state.Font = titleFont;
                this.state.Location = new Point(xt, yt);
                this.state.Size = new Size(lw, lh);
                this.state.Text = "State: ";
                xt += this.state.Width;
                if (!this.panel2.Controls.Contains(this.statetext))
                {
                    this.panel2.Controls.Add(this.statetext);
                }
                else
                {
                    this.statetext.Text = "";
                }
                this.statetext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.State, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.state.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.statetext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.statetext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.state.Width, dh);
                this.statetext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.AboutMe != "")
            {
                #region About
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("About Me: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("About Me: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(aboutme))
                {
                    this.panel2.Controls.Add(aboutme);
                }
                this.aboutme.Font = titleFont;
                this.aboutme.Location = new Point(xt, yt);
                this.aboutme.Size = new Size(lw, lh);
                this.aboutme.Text = "About Me: ";
                xt += this.aboutme.Width;
                if (!this.panel2.Controls.Contains(this.aboutmetext))
                {
                    this.panel2.Controls.Add(this.aboutmetext);
                }
                else
                {
                    this.aboutmetext.Text = "";
                }
                this.aboutmetext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.AboutMe, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.aboutme.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.aboutmetext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.aboutmetext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.aboutme.Width, dh);
                this.aboutmetext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.Homepage != "")
            {
                #region Homepage
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("HomePage: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("HomePage: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(homepage))
                {
                    this.panel2.Controls.Add(homepage);
                }

                this.homepage.Font = titleFont;
                this.homepage.Location = new Point(xt, yt );
                this.homepage.Size = new Size(lw, lh);
                this.homepage.Text = "HomePage: ";
                xt += this.homepage.Width;
                if (!this.panel2.Controls.Contains(this.homepagetext))
                {
                    this.panel2.Controls.Add(this.homepagetext);
                }
                else
                {
                    this.homepagetext.Text = "";
                }
                this.homepagetext.Location = new Point(xt, yt );

                PicoSplash.picoModel.getTextLines(this.targetUser.Homepage, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.homepage.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.homepagetext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.homepagetext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.homepage.Width, dh);
                this.homepagetext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.Interests != "")
            {

                #region Interests
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Interests: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Interests: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(Interests))
                {
                    this.panel2.Controls.Add(Interests);
                }
                this.Interests.Font = titleFont;
                this.Interests.Location = new Point(xt, yt);
                this.Interests.Size = new Size(lw, lh);
                this.Interests.Text = "Interests: ";
                xt += this.Interests.Width;
                if (!this.panel2.Controls.Contains(Intereststext))
                {
                    this.panel2.Controls.Add(this.Intereststext);
                }
                else
                {
                    this.Intereststext.Text = "";
                }
                this.Intereststext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.Interests, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.Interests.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.Intereststext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.Intereststext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.Interests.Width, dh);
                this.Intereststext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();
                #endregion
            }
            if (this.targetUser.Occupation != "")
            {
                #region Occupation
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Occupation: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Occupation: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;

                if (!this.panel2.Controls.Contains(Occupation))
                {
                    this.panel2.Controls.Add(Occupation);
                }

                this.Occupation.Font = titleFont;
                this.Occupation.Location = new Point(xt, yt);
                this.Occupation.Size = new Size(lw, lh);
                this.Occupation.Text = "Occupation: ";
                xt += this.Occupation.Width;
                if (!this.panel2.Controls.Contains(this.Occupationtext))
                {
                    this.panel2.Controls.Add(this.Occupationtext);
                }
                else
                {
                    this.Occupationtext.Text = "";
                }
                this.Occupationtext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.Occupation, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.Occupation.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.Occupationtext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.Occupationtext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.Occupation.Width, dh);
                this.Occupationtext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.Organization != "")
            {
                #region Organization
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("Organization: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("Organization: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(Organization))
                {
                    this.panel2.Controls.Add(Organization);
                }
                this.Organization.Font = titleFont;
                this.Organization.Location = new Point(xt, yt);
                this.Organization.Size = new Size(lw, lh);
                this.Organization.Text = "Organization: ";
                xt += this.Organization.Width;
                if (!this.panel2.Controls.Contains(this.Organizationtext))
                {
                    this.panel2.Controls.Add(this.Organizationtext);
                }
                else
                {
                    this.Organizationtext.Text = "";
                }
                this.Organizationtext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.Organization, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.Organization.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.Organizationtext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.Organizationtext.Size = new Size(this.Width - (int)(this.yRes * 12) - this.Organization.Width, dh);
                this.Organizationtext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            if (this.targetUser.ZipCode != "")
            {
                #region Zip Code
                Font resultFont = new System.Drawing.Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
                int lw = (int)g.MeasureString("ZipCode: ", resultFont).Width + (int)(2 * this.yRes);
                int lh = (int)g.MeasureString("ZipCode: ", resultFont).Height + (int)(4.0f * this.yRes);
                int dh = 0;
                if (!this.panel2.Controls.Contains(ZipCode))
                {
                    this.panel2.Controls.Add(ZipCode);
                }
                this.ZipCode.Font = titleFont;
                this.ZipCode.Location = new Point(xt, yt);
                this.ZipCode.Size = new Size(lw, lh);
                this.ZipCode.Text = "ZipCode: ";
                xt += this.ZipCode.Width;
                if (!this.panel2.Controls.Contains(this.ZipCodetext))
                {
                    this.panel2.Controls.Add(this.ZipCodetext);
                }
                else
                {
                    this.ZipCodetext.Text = "";
                }
                this.ZipCodetext.Location = new Point(xt, yt);

                PicoSplash.picoModel.getTextLines(this.targetUser.ZipCode, textFont, resultList,
                this.Width - (int)(this.yRes * 12) - this.ZipCode.Width);

                for (int i = 0; i < resultList.Count; i++)
                {
                    this.ZipCodetext.Text += (String)resultList[i];
                    dh += this.Sonbolheight;
                }
                this.ZipCodetext.Size = new Size(this.Width - (int)(this.yRes * 12) - ZipCode.Width, dh);
                this.ZipCodetext.Font = textFont;
                xt = 0;
                yt += dh; resultList.Clear();

                #endregion
            }
            // Content taller than the space under the title turns on scrolling. panel2 keeps its
            // full content height and narrows by the bar width 10*yRes, and the bar sits at the
            // right edge under titelPanel, spanning panel1's height less the 40*yRes strip.
            if (yt > this.Height - this.titelPanel.Height)
            {
                this.panel2.Height = yt;
                this.panel2.Width = this.Width - (int)(10 * this.yRes);
                this.vScrollBar1.Visible = true;
                // The bar starts at the top again after every resize; a ValueChanged event, if
                // raised, puts panel2 back under the title.
                this.vScrollBar1.Value = 0;
                this.vScrollBar1.Width = (int)(10 * this.yRes);
                this.vScrollBar1.Height = panel1.Height - (int)(this.yRes * 40);
                this.vScrollBar1.Location = new Point(this.Width - (int)(10 * this.yRes),
                                                      this.titelPanel.Height);
                this.vScrollBar1.Minimum = 0;
                // Maximum is the overflow in whole Sonbolheight steps, rounded up. For example, yt
                // 500, title 38 and panel1 height 268 give an overflow of 270; with Sonbolheight
                // 19 that is 14 remainder 4, so Maximum becomes 15.
                this.vScrollBar1.Maximum = (yt + this.titelPanel.Height - panel1.Height) / this.Sonbolheight;
                if ((yt + this.titelPanel.Height - panel1.Height) % this.Sonbolheight != 0)
                {
                    vScrollBar1.Maximum += 1;
                }
               
                // With LargeChange 1 the highest value the bar can reach equals Maximum, which
                // matches the limit UserProfile_KeyDown uses.
                this.vScrollBar1.LargeChange = 1;
            }
            else
            {
                // Everything fits, so panel2 takes the full width and the bar is hidden;
                // UserProfile_KeyDown then ignores the arrow keys.
                this.panel2.Height = yt;
                this.panel2.Width = this.Width;
                this.vScrollBar1.Visible = false;
            }
            g.Dispose();
        }

        /// <summary>
        /// Totals the text lines the profile would take, one getNoLines call per caption and value
        /// string. Fields use the same empty-string tests as the layout, and a gender line is
        /// always counted.
        /// </summary>
        private int getLines()
        {

            int sum = 0;
            if (this.targetUser.FirstName != "")
            {
                sum += getNoLines("First Name: " + this.targetUser.FirstName);
            }
            if (this.targetUser.LastName != "")
            {
                sum += getNoLines("Last Name: " + this.targetUser.LastName);
            }
            if (this.targetUser.Email != "")
            {
                sum += getNoLines("Email: " + this.targetUser.Email);
            }
            if (this.targetUser.MobileNumber != "")
            {
                sum += getNoLines("Mobile Number: " + this.targetUser.MobileNumber);
            }
            if (this.targetUser.Birthday != "")
            {
                sum += getNoLines("Birthday: " + this.targetUser.Birthday);
            }
            if (this.targetUser.Gender == 0)
            {
                sum += getNoLines("Gender: Male");
            }
            else if (this.targetUser.Gender == 1)
            {
                sum += getNoLines("Gender: Female");
            }
            else
            {
                sum += getNoLines("Gender; Unspecified");
            }
            if (this.targetUser.City != "")
            {
                sum += getNoLines("City: " + this.targetUser.City);

            }
            if (this.targetUser.Country != "")
            {
                sum += getNoLines("Country: " + this.targetUser.Country);

            }
            if (this.targetUser.State != "")
            {
                sum += getNoLines("State: " + this.targetUser.State);

            }
            if (this.targetUser.AboutMe != "")
            {
                sum += getNoLines("About Me: " + this.targetUser.AboutMe);
            }
            if (this.targetUser.Homepage != "")
            {
                sum += getNoLines("Homepage: " + this.targetUser.Homepage);
            }
            if (this.targetUser.Interests != "")
            {
                sum += getNoLines("Interests: " + this.targetUser.Interests);
            }
            if (this.targetUser.Occupation != "")
            {
                sum += getNoLines("Occupation: " + this.targetUser.Occupation);
            }
            if (this.targetUser.Organization != "")
            {
                sum += getNoLines("Organization: " + this.targetUser.Organization);
            }
            if (this.targetUser.ZipCode != "")
            {
                sum += getNoLines("Zip Code: " + this.targetUser.ZipCode);
            }
            return sum;
        }

        #region Utils
        /// <summary>
        /// Counts the lines text needs at the form width less 10*xRes, measured in titleFont. It
        /// scans prefixes from start. A prefix ending in a newline closes a line, and the next one
        /// starts there. A prefix whose width reaches desWid also closes a line. If any earlier
        /// character in it is a space, the count rises once and the next line starts at i. If there
        /// is no space, i steps back by one, so the prefix's last character begins the next line.
        /// The final increment counts the last, partial line, so empty text gives 1.
        /// </summary>
        public int getNoLines(String text)
        {
           
            int desWid = this.Width - (int)(this.xRes * 10);
            Graphics g = this.CreateGraphics();
            String mystring;
            int start = 0;
            int i;
            int noLines = 0;
            String tmpStr = "";
            for (i = 0; i < text.Length; i++)
            {
                mystring = text.Substring(start, i - start);

                if (mystring.EndsWith("\n"))
                {
                    noLines++;
                    start = i;

                }
                else if (g.MeasureString(mystring, titleFont).Width >= desWid)
                {
                    tmpStr = mystring;

                    bool flag = false;
                    for (int j = mystring.Length - 1; j > 0; j--)
                    {

                        mystring = mystring.Substring(0, j);
                        if (mystring.EndsWith(" "))
                        {
                            noLines++;
                            flag = true;

                            break;
                        }
                    }
                    if (!flag)
                    {
                        tmpStr = tmpStr.Substring(0, tmpStr.Length - 1);
                        noLines++;
                        i -= 1;

                    }

                    start = i;
                }
            }
            noLines++;
            g.Dispose();
            return noLines;

        }



     
        #endregion

        /// <summary>
        /// Scrolling lifts panel2 by Value whole Sonbolheight steps from the bottom of the title
        /// strip. With Value 3, a 19-pixel unit and a 38-pixel title, panel2's top becomes 38 - 57
        /// = -19. The title is brought to the front so the raised part of panel2 stays hidden under
        /// it.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            this.panel2.Top = this.titelPanel.Location.Y + this.titelPanel.Height
                              - this.vScrollBar1.Value * this.Sonbolheight;
            this.titelPanel.BringToFront();
        }

        /// <summary>
        /// Up and Down move one step within 0 to Maximum, and only while the bar is visible.
        /// Setting Value raises ValueChanged, which moves panel2.
        /// </summary>
        private void UserProfile_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (vScrollBar1.Visible)
            {
                if (e.KeyCode == Keys.Up && this.vScrollBar1.Value > 0)
                {
                    this.vScrollBar1.Value -= 1;
                }
                if (e.KeyCode == Keys.Down && this.vScrollBar1.Value < this.vScrollBar1.Maximum)
                {
                    this.vScrollBar1.Value += 1;
                }
            }

        }

        /// <summary>
        /// Opens the message composer from the signed-in account, addressed to the profile's user
        /// name. Without a signed-in user it shows the sign-in message and starts sign-in instead.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {

            if (PicoSplash.picoModel.dashBoard.userExist)
            {

                PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName,
                   0, "Send Private Message", this.targetUser.Name);

            }
            else
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.
                                  GetString("SignInPleaseMessageBox"),
                                   PicoSplash.picoModel.picoResourceManager.
                                   GetString("PicoBloggerMessageBox"));
                PicoSplash.picoModel.InitiateSignIn();
            }
        }

        /// <summary>
        /// Fetches the user's XML again by Id into the constructor's temp file. It reads each
        /// Blogs/Blog element's Id, Name, Url and BlogServerProviderId attributes into a BlogInfo
        /// entry. When there are no blogs nothing further happens.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            HttpWebRequest wreq;
            HttpWebResponse wresp;
            FileStream fs;
            StreamWriter sw;
            byte[] read = new byte[256];
            int bytes;
            Stream resStream;
            string html = "";
            try
            {
            wreq = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP
                    + @"Webservices/rest/RestWebService.aspx/users/" + this.targetUser.Id);
            wresp = (HttpWebResponse)wreq.GetResponse();
            resStream = wresp.GetResponseStream();
            fs = new FileStream(PicoSplash.picoModel.myDocumentsPath + @"\\Users\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
            sw = new StreamWriter(fs);
            Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
            char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
            bytes = resStream.Read(read, 0, 256);
            while (bytes > 0)
            {
                html = new String(chars, 0, utf8Decoder.GetChars(read, 0, bytes, chars, 0));
                sw.Write(html);
                bytes = resStream.Read(read, 0, 256);
            }
            sw.Close();
            fs.Close();
            wreq.Abort();
            wresp.Close();

            XmlTextReader xtr = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + @"\\Users\\XMLTemp.xml");
            xtr.XmlResolver = null;
            XmlDocument xd = new XmlDocument();
            xtr.WhitespaceHandling = WhitespaceHandling.None;
            xd.Load(xtr);
            xtr.Close();

            XmlNode root = xd.DocumentElement;
            // A response without a Blogs element makes SelectSingleNode return null, so
            // SelectNodes throws and the catch ends the action.
            XmlNodeList blogsInfoNodes = root.SelectSingleNode("Blogs").SelectNodes("Blog");
            ArrayList blogsinfo = new ArrayList();
            for (int i = 0; i < blogsInfoNodes.Count; i++)
            {
                BlogInfo bog = new BlogInfo();
                bog.BlogID = Int32.Parse(blogsInfoNodes[i].Attributes["Id"].Value);
                bog.BlogName = blogsInfoNodes[i].Attributes["Name"].Value;
                bog.BlogURL = blogsInfoNodes[i].Attributes["Url"].Value;
                bog.BlogServiceProviderID = Int32.Parse(blogsInfoNodes[i].Attributes["BlogServerProviderId"].Value);
                blogsinfo.Add(bog);

            }
            // With several blogs the user picks one first. With exactly one, it is opened
            // directly.
            if (blogsinfo.Count > 1)
            {
                PicoSplash.picoModel.InitiateUserBlogAccount(blogsinfo);

            }
            else if (blogsinfo.Count == 1)
            {
                // The form is disabled and the wait cursor shown while InitiateBlogViewer runs;
                // the viewer is set to the current year and month and to the single blog's name
                // and id.
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                PicoSplash.picoModel.blogViewrYear = DateTime.Now.Year;
                PicoSplash.picoModel.blogViewrMonth = DateTime.Now.Month;
                PicoSplash.picoModel.targetBlog = new UserBlogInfo();
                PicoSplash.picoModel.targetBlog.blogUserName = ((BlogInfo)blogsinfo[0]).BlogName;
                PicoSplash.picoModel.targetBlog.blogId = ((BlogInfo)blogsinfo[0]).BlogID;
                PicoSplash.picoModel.InitiateBlogViewer();
                this.Enabled = true;
                Cursor.Current = Cursors.Default;
            }

            }
            catch (Exception)
            {
                // Network or parse errors end the action without a message; enabled state and
                // cursor are restored in case the single-blog branch had changed them.
                this.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The Send PM handler wired to the Options menu, with the same steps as menuItem2_Click.
        /// </summary>
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            if (PicoSplash.picoModel.dashBoard.userExist)
            {

                PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName,
                   0, "Send Private Message", this.targetUser.Name);

            }
            else
            {
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.
                                  GetString("SignInPleaseMessageBox"),
                                   PicoSplash.picoModel.picoResourceManager.
                                   GetString("PicoBloggerMessageBox"));
                PicoSplash.picoModel.InitiateSignIn();
            }
        }

        /// <summary>
        /// The View Blog handler wired to the Options menu. It refetches the user by Id into
        /// XMLTemp.xml, collects the blogs, then either opens the blog list or opens the single
        /// blog directly.
        /// </summary>
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            HttpWebRequest wreq;
            HttpWebResponse wresp;
            FileStream fs;
            StreamWriter sw;
            byte[] read = new byte[256];
            int bytes;
            Stream resStream;
            string html = "";
            // The decoder and its buffer are created before the try here; the chunked UTF-8
            // decoding is the same as in the constructor.
            Decoder utf8Decoder = Encoding.UTF8.GetDecoder();
            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(256)];
            try
            {
            wreq = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP
                    + @"Webservices/rest/RestWebService.aspx/users/" + this.targetUser.Id);
            wresp = (HttpWebResponse)wreq.GetResponse();
            resStream = wresp.GetResponseStream();
            fs = new FileStream(PicoSplash.picoModel.myDocumentsPath + @"\\Users\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
            sw = new StreamWriter(fs);
            bytes = resStream.Read(read, 0, 256);
            while (bytes > 0)
            {
                html = new String(chars, 0, utf8Decoder.GetChars(read, 0, bytes, chars, 0));
                sw.Write(html);
                bytes = resStream.Read(read, 0, 256);
            }
            sw.Close();
            fs.Close();
            wreq.Abort();
            wresp.Close();

            XmlTextReader xtr = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + @"\\Users\\XMLTemp.xml");
            xtr.XmlResolver = null;
            XmlDocument xd = new XmlDocument();
            xtr.WhitespaceHandling = WhitespaceHandling.None;
            xd.Load(xtr);
            xtr.Close();

            XmlNode root = xd.DocumentElement;
            XmlNodeList blogsInfoNodes = root.SelectSingleNode("Blogs").SelectNodes("Blog");
            ArrayList blogsinfo = new ArrayList();
            for (int i = 0; i < blogsInfoNodes.Count; i++)
            {
                BlogInfo bog = new BlogInfo();
                bog.BlogID = Int32.Parse(blogsInfoNodes[i].Attributes["Id"].Value);
                bog.BlogName = blogsInfoNodes[i].Attributes["Name"].Value;
                bog.BlogURL = blogsInfoNodes[i].Attributes["Url"].Value;
                bog.BlogServiceProviderID = Int32.Parse(blogsInfoNodes[i].Attributes["BlogServerProviderId"].Value);
                blogsinfo.Add(bog);

            }
            // With several blogs the user picks one. With exactly one, it is opened directly.
            if (blogsinfo.Count > 1)
            {
                PicoSplash.picoModel.InitiateUserBlogAccount(blogsinfo);

            }
            else if (blogsinfo.Count == 1)
            {
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                PicoSplash.picoModel.blogViewrYear = DateTime.Now.Year;
                PicoSplash.picoModel.blogViewrMonth = DateTime.Now.Month;
                PicoSplash.picoModel.targetBlog = new UserBlogInfo();
                PicoSplash.picoModel.targetBlog.blogUserName = ((BlogInfo)blogsinfo[0]).BlogName;
                PicoSplash.picoModel.targetBlog.blogId = ((BlogInfo)blogsinfo[0]).BlogID;
                PicoSplash.picoModel.InitiateBlogViewer();
                this.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
            }
            catch (Exception)
            {
                this.Enabled = true;
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// After a Yes answer, copies each non-empty profile field, trimmed, into a new Pocket
        /// Outlook contact, adds it to the contact list, then confirms.
        /// </summary>
        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            DialogResult dr = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SavetoContactMessageBox"),
                                  PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"),
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);


            if (dr == DialogResult.Yes)
            {
                OutlookSession outlookSession = new OutlookSession();
                Contact myContact = new Contact();
                if (targetUser.FirstName != "")
                {
                    myContact.FirstName = targetUser.FirstName.Trim();
                }
                if (targetUser.LastName != "")
                {
                    myContact.LastName = targetUser.LastName.Trim();
                }
                if (targetUser.Email != "")
                {
                    myContact.Email1Address = targetUser.Email.Trim();
                }
                if (targetUser.MobileNumber != "")
                {
                    myContact.MobileTelephoneNumber = targetUser.MobileNumber.Trim();
                }
                if (targetUser.Birthday != "")
                {
                    // Birthday is the long date string made in the constructor, parsed back by
                    // Convert.ToDateTime under the current culture.
                    myContact.Birthday = Convert.ToDateTime(targetUser.Birthday.Trim());
                }
                if (targetUser.City != "")
                {
                    myContact.HomeAddressCity = targetUser.City.Trim();
                }
                if (targetUser.Country != "")
                {
                    myContact.HomeAddressCountry = targetUser.Country.Trim();
                }
                if (targetUser.State != "")
                {
                    myContact.HomeAddressState = targetUser.State.Trim();
                }
                if (targetUser.Homepage != "")
                {
                    // A homepage that is not a valid absolute URI is left off the contact instead
                    // of stopping the save.
                    try
                    {
                        Uri url = new Uri(targetUser.Homepage);
                        myContact.WebPage = url;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (targetUser.Occupation != "")
                {
                    myContact.JobTitle = targetUser.Occupation.Trim();
                }
                if (targetUser.Organization != "")
                {
                    myContact.CompanyName = targetUser.Organization.Trim();
                } if (targetUser.ZipCode != "")
                {
                    myContact.HomeAddressPostalCode = targetUser.ZipCode.Trim();
                }
                if (targetUser.ProfilePhotoExists)
                {
                    // The picture is read from the cached photo file; a rejected name or an
                    // unreadable file leaves the contact without a picture.
                    try
                    {
                        myContact.SetPicture(GetProfilePhotoPath());
                    }
                    catch (Exception)
                    {
                    }
                }
                // The contact is saved only through the Items collection, after all fields are
                // set.
                outlookSession.Contacts.Items.Add(myContact);
                MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString
                    ("ContactAddedMessageBox"),
                    PicoSplash.picoModel.picoResourceManager.GetString("PicobloggerMessageBox"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }


        }

        /// <summary>
        /// Disposes the designer container when it is set, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the menu bar with Back and an Options submenu that holds Send PM, View Blog and
        /// Save to Contact. It also builds the scroll bar and the three panels and wires the paint,
        /// resize, key and click handlers. panel1 is docked to fill the form; positions and sizes
        /// set here are replaced by UserProfile_Resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.titelPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem4);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.MenuItems.Add(this.menuItem5);
            this.menuItem4.MenuItems.Add(this.menuItem6);
            this.menuItem4.MenuItems.Add(this.menuItem7);
            this.menuItem4.Text = "Options";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Send PM";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "View Blog";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Send PM";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "View Blog";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(199, 31);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(14, 222);
            this.vScrollBar1.TabIndex = 3;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // titelPanel
            // 
            this.titelPanel.BackColor = System.Drawing.SystemColors.Control;
            this.titelPanel.Location = new System.Drawing.Point(3, 3);
            this.titelPanel.Name = "titelPanel";
            this.titelPanel.Size = new System.Drawing.Size(210, 25);
            this.titelPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.titelPanel_Paint);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(3, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(192, 219);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(176, 180);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Save to Contact";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // UserProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.titelPanel);
            this.Controls.Add(this.vScrollBar1);
            this.Menu = this.mainMenu1;
            this.Name = "UserProfile";
            this.Text = "UserProfile";
            this.Resize += new System.EventHandler(this.UserProfile_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserProfile_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
