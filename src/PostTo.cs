using System;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;
using System.Drawing;

namespace PicoBlogger
{
	//this control much as a little part of the composing form, containing "post to" function

	public class PostTo : System.Windows.Forms.Control
	{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}


		SolidBrush sbBack;
		SolidBrush sbBlack;
		Bitmap OffScreen;
		Graphics gOffScreen;
		Font titleFont;
		Font textFont;
		private NewPostView parentt;			//parent = NewPost, parentt = NewPostView
		public string accountName ="";
		private string RaccountNmae;                //running value
		Pen pen = new Pen(SystemColors.ActiveCaption);	//Pen for drawing focus rectangle
		int texPos;
		private int selectedAcc;		//selected
		public int BlogId;
		public string BlogPass;

		public PostTo(NewPostView parent)
		{
			parentt = parent;                                		//parent=NewPost, parentt= NewPostView
			sbBack = new SolidBrush(BackColor);
			sbBlack = new SolidBrush(Color.Black);
			titleFont = new Font(FontFamily.GenericSerif, 9, FontStyle.Bold);
			textFont = new Font(FontFamily.GenericSerif, 9, FontStyle.Regular);
			this.Size = new Size(170, 20);
			Graphics g = this.CreateGraphics();
			// The label width is measured once, plus a 3 pixel gap, so the account name always
			// starts just after "Post To: ".
			texPos = (int)g.MeasureString("Post To: ", titleFont).Width + 3;
			g.Dispose();
			this.GotFocus += new EventHandler(PostTo_GotFocus);

			if (PicoSplash.picoModel.DefaultBlogAccountIndex != -1)
			{
				accountName = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogName;
				selectedAcc = PicoSplash.picoModel.DefaultBlogAccountIndex;
			}
			else
			{
				// With no default account this uses the first entry, so at least one account must
				// exist or the index is out of range.
				accountName = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogName;
				selectedAcc = 0;
			}
			this.KeyPress += new KeyPressEventHandler(OnKeyPress);
		}//PostTo()

		protected override void OnPaint(PaintEventArgs e)
		{
			OffScreen = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
			gOffScreen = Graphics.FromImage(OffScreen);
			gOffScreen.FillRectangle(sbBack, this.ClientRectangle);
			if (this.Focused)
				gOffScreen.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);    //draw focus rectangle
			gOffScreen.DrawString("Post To: ", titleFont, sbBlack, 3, 2);
			gOffScreen.DrawString(accountName, textFont, sbBlack, texPos, 2);
			e.Graphics.DrawImage(OffScreen, 0, 0);
			OffScreen.Dispose();
			gOffScreen.Dispose();
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole client area off screen, and erasing here
		/// first would make the control flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Down:
					parentt.TitleFocus();
					break;

				case Keys.Return:
					PicoSplash.picoModel.InitiateBlogAccounts(blogAccountParent.NewPost);
					break;
			}
		}

		//sets the string accountName to acc, computes coords to draw it
		public void reset(string acc, int selectedIndex)
		{
			RaccountNmae = acc;                     //this name will be pre-selected in Account list
			selectedAcc = selectedIndex;
			// RaccountNmae keeps the full name while accountName holds only the part that fits
			// after the label at texPos.
			accountName = parentt.cutString(acc, textFont, texPos);         //draw the bit of acc that fits in control
			this.Invalidate();
		}

		//resets the PostTo to the default account, or the first one if there is no default
		public void clear()
		{
			if (PicoSplash.picoModel.DefaultBlogAccountIndex != -1)
			{
				accountName = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogName;
				selectedAcc = PicoSplash.picoModel.DefaultBlogAccountIndex;
			}
			else
			{
				// Unlike reset(), this path stores the full name uncut and does not call
				// Invalidate, so the control only redraws on its next paint.
				accountName = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogName;
				selectedAcc = 0;
			}
		}//clear()

		public int getAccIndex()
		{
			return selectedAcc;
		}//getAccountIndex()

		//get the right blogID for the current selected account
		public int getBlogId()
		{
			for (int index = 0; index < PicoSplash.picoModel.BlogAccountsArray.Count; index++)
			{
				// Matching is by the selected account index, since the displayed name can be cut
				// to fit the control.
				if (index == selectedAcc)
				{
					return ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[index]).BlogID;
				}
			}
			return 0;
		}

		//get the blogPass for the current selected account
		public string getBlogPass()
		{
			for (int index = 0; index < PicoSplash.picoModel.BlogAccountsArray.Count; index++)
			{
				if (index == selectedAcc)
				{
                    // Accounts with service provider ID 100 use the app-wide user password instead
                    // of the password stored on the account.
                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[index]).BlogServiceProviderID == 100)
                        return PicoSplash.picoModel.userPassword;
					else
                        return ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[index]).Password;
				}
			}
			return null;
		}

		private void PostTo_GotFocus(object sender, EventArgs e)
		{
            // Scrolls the parent so the focused control comes into view.
            parentt.ensureVisible(this);
		}
			
		public void setPostToValue(int targetBlogID)
		{
			for(int index = 0 ; index < PicoSplash.picoModel.BlogAccountsArray.Count ; index++)
			{
			    // The loop does not stop at the first match, so if several accounts share a
			    // BlogID, the last one wins.
			    if(targetBlogID == ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[index]).BlogID)
					this.reset(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[index]).BlogName,index);
			}
		}

        //cancel button in the soft keyboard
        private void OnKeyPress(object sender, KeyPressEventArgs ke)
        {
            // KeyChar 27 is Escape, which cancels the whole post through the parent view.
            if ((int)ke.KeyChar == 27)
            {
                ke.Handled = true;
                parentt.Cancel_Click(null, null);
            }
        }
	}//class PostTo
}//namespace PicoBlogger
