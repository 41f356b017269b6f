/*
 * Sends either a comment on a post or a private message to a user through the web service. The
 * form's title picks the mode: exactly "Send Comment" means comment, and any other title means
 * message. Resize fits the header panel and text box to the screen and sets the photo box size w
 * and h that the paint handler uses. The header shows a user photo scaled into that box beside a
 * one-line caption cut by getOneLineStr. Send calls the matching service method, treats any
 * exception as failure, and hides the form only on a result of 0.
 */
namespace PicoBlogger
{
    using System;
    using Microsoft.WindowsMobile.Forms;
    using System.Text;
    using System.Windows.Forms;
    

    public class SendComment : PicoForm
    {
        /// <summary>
        /// Name whose photo file and "Says" caption the header shows; an empty name selects the
        /// resource photo.
        /// </summary>
        string userName;
        /// <summary>
        /// Photo box size in pixels (40 by 30 DPI-scaled units), set in Resize and zero before it
        /// runs.
        /// </summary>
        int w, h;
        System.ComponentModel.IContainer components;
        System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel1;
        int postId;
        float xRes;
        float yRes;
        System.Drawing.SolidBrush bActiveControl = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control);

        picobloggerWebService.PicoWebservice30 pico;
        /// <summary>
        /// Recipient of a private message, also named in that mode's caption.
        /// </summary>
        string userNamePM;

        /// <summary>
        /// type becomes the title and so the mode. It is set after UpdateUI, which would otherwise
        /// leave the resource title "Comments".
        /// </summary>
        public SendComment(string name, int postID, string type, string userNamePrivateMessage)
        {
            userName = name;
            userNamePM = userNamePrivateMessage;
            postId = postID;
            InitializeComponent();
            UpdateUI();
            this.Text = type;
        }

        private void UpdateUI()
        {
            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("Comments");
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("BackMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("SendMenue");

        }

        private void SendComment_Resize(object sender, System.EventArgs e)
        {
            System.Drawing.Graphics tGraphics = CreateGraphics();
            xRes = tGraphics.DpiX/100f;
            yRes = tGraphics.DpiY/100f;
            tGraphics.Dispose();

            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;

            // At 120 DPI xRes is 1.2, so w is 48 and h is 36. The header is then 48 px high, and
            // the text box starts at y 48 and fills the rest.
            w = (int)(xRes  * 40);
            h = (int)(yRes * 30);

            panel1.Width = this.Width;
            panel1.Height = (int)(yRes*40);
            panel1.Location = new System.Drawing.Point(0,0);

            textBox1.Width = this.Width;
            textBox1.Height = this.Height - (int)(yRes * 40);
            textBox1.Location = new System.Drawing.Point(0, (int)(yRes*40));

        }
        /// <summary>
        /// The bitmap is the size of the whole form's client area, but it is drawn at the panel's
        /// origin, so only the part over the panel shows.
        /// </summary>
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Font helloFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 10.0f, System.Drawing.FontStyle.Bold);
            System.Drawing.Bitmap tBitmap;
            System.Drawing.Graphics tGraphics;
            tBitmap = new System.Drawing.Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            tGraphics = System.Drawing.Graphics.FromImage((System.Drawing.Image)tBitmap);

            tGraphics.FillRectangle(bActiveControl, this.ClientRectangle);

            System.Drawing.Bitmap UserPhotoResource;
            if (userName.Equals("") == false)
            {
                try
                {
                    // Any failure to open this file, such as no saved photo for the user, falls
                    // back to the UserPhoto resource image.
                    UserPhotoResource = new System.Drawing.Bitmap(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + userName);
                }
                catch (Exception ex)
                {
                    UserPhotoResource = new System.Drawing.Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
                }
            }
            else
            {
                UserPhotoResource = new System.Drawing.Bitmap((System.Drawing.Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
            }

            System.Drawing.Size newSize;
            PicoSplash.picoModel.CalculateWithAspectRatio(new System.Drawing.Size(UserPhotoResource.Width, UserPhotoResource.Height), new System.Drawing.Size(w, h), out newSize);
            System.Drawing.Image img = PicoModel.GetThumbnailImage(UserPhotoResource,newSize.Width,newSize.Height );


            int horizentalCorrection = 0;
            int verticalCorrection = 0;
            // These boxes equal w and h, so the photo is centred by half the leftover space; a 36
            // px wide image in a 48 px box shifts right by 6.
            if (newSize.Width < (int)(xRes * 40))
            {
                horizentalCorrection = (int)(xRes * 40) - newSize.Width;
                horizentalCorrection /= 2;
            }
            if (newSize.Height < (int)(yRes * 30))
            {
                verticalCorrection = (int)(yRes * 30) - newSize.Height;
                verticalCorrection /= 2;
            }

            tGraphics.DrawImage(img, (int)(xRes * 5) + horizentalCorrection, (int)(yRes * 5) + verticalCorrection);

            // Same title check as in menuItem2_Click, so the caption and the send path always
            // agree.
            if (this.Text == "Send Comment")
            {
                // The caption starts 50 units in, may use the panel width less 55 units, and is
                // centred vertically by the height of "A".
                tGraphics.DrawString(getOneLineStr(userName + " Says: ", helloFont, panel1.Width - (int)(xRes*55)), helloFont, new System.Drawing.SolidBrush(System.Drawing.Color.Black), (int)(xRes * 50), (panel1.Height - tGraphics.MeasureString("A", helloFont).Height) / 2);
            }
            else
                tGraphics.DrawString(getOneLineStr("send private message to " + userNamePM + " : ", helloFont, panel1.Width - (int)(xRes * 55)), helloFont, new System.Drawing.SolidBrush(System.Drawing.Color.Black), (int)(xRes * 50), (panel1.Height - tGraphics.MeasureString("A", helloFont).Height) / 2);


            e.Graphics.DrawImage(tBitmap, 0, 0);

            tBitmap.Dispose();
            tGraphics.Dispose();
            UserPhotoResource.Dispose();
            img.Dispose();
        }

        /// <summary>
        /// Tries prefixes of length 1 up to Length - 1. A prefix ending in a newline is returned as
        /// is. The first prefix whose width reaches wid loses its last 3 characters and gets "..."
        /// instead, so "Bob Says" overflowing becomes "Bob S...". If no prefix reaches wid, the
        /// whole string is returned.
        /// </summary>
        public string getOneLineStr(string sourceString, System.Drawing.Font font, int wid)
        {
            System.Drawing.Graphics tGraphics = CreateGraphics();
            if (sourceString != "")
            {
                for (int i = 1; i < sourceString.Length; i++)
                {
                    string mString = sourceString.Substring(0, i);
                    if (mString.EndsWith("\n"))
                    {
                        tGraphics.Dispose();
                        return mString;
                    }
                    if (tGraphics.MeasureString(mString, font).Width >= wid)
                    {
                        mString = mString.Substring(0, mString.Length - 3);
                        mString = mString + "...";
                        tGraphics.Dispose();
                        return mString;
                    }
                }
            }
            tGraphics.Dispose();
            return sourceString;
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // Text that is empty or only whitespace shows a message and sends nothing.
            if (textBox1.Text.Trim().Equals(""))
            {
                System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FillInCommentMessageBox"));
                return;
            }

            pico = new PicoBlogger.picobloggerWebService.PicoWebservice30();

            int mRes=0;
            if (this.Text == "Send Comment")
            {
                // A signed-in user comments with the token and app info; otherwise only the post
                // ID and text go to the anonymous call.
                if (PicoSplash.picoModel.dashBoard.userExist)
                {
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        this.Enabled = false;
                        mRes = pico.SendComment(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, postId, textBox1.Text, PicoSplash.picoModel.appInfo);
                        this.Enabled = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        // An exception counts as failure (-1); its message is not shown, only the
                        // general failure box below.
                        mRes = -1;
                        this.Enabled = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
                else
                {
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        this.Enabled = false;
                        mRes = pico.SendCommentAnonmously(postId, textBox1.Text);
                        this.Enabled = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        mRes = -1;
                        this.Enabled = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
            else
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    this.Enabled = false;
                    mRes = pico.SendMessage(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, userNamePM, textBox1.Text, PicoSplash.picoModel.appInfo);
                    this.Enabled = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch (Exception ex)
                {
                    mRes = -1;
                    this.Enabled = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }



            // On failure the form stays open with the text kept for another try. On 0 it is hidden
            // rather than closed, while Back closes it.
            if (mRes != 0)
            {
                System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SendFailedMessageBox"));
                return;
            }
            this.Hide();
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            Close();
        }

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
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
            this.menuItem2.Text = "Send";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.textBox1.Location = new System.Drawing.Point(0, 135);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(237, 130);
            this.textBox1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 42);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            // 
            // SendComment
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBox1);
            this.Menu = this.mainMenu1;
            this.Name = "SendComment";
            this.Text = "SendComment";
            this.Resize += new System.EventHandler(this.SendComment_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
