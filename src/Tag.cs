/*
 * A one-line control showing a bold "Tags: " label followed by the post's tags, shortened to fit,
 * with a border drawn while it has focus. reset keeps the full text for getTag and the shortened
 * text for painting. Up returns focus to the control above, Return opens the tag list, and Escape
 * cancels the post.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PicoBlogger
{
	public class Tag : System.Windows.Forms.Control
	{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		private SolidBrush sbBack, sbBlack;
		private Pen pen=new Pen(SystemColors.ActiveCaption);
		private Bitmap OffScreen;
		private Graphics gOffScreen;
		private Font titleFont,textFont;
		/// <summary>
		/// RTag holds the full tag string; tag holds the shortened copy that is drawn.
		/// </summary>
		private string RTag="",tag="";
		private NewPostView parent=null;
		private int texPos;
		
		public Tag(NewPostView parent)
		{
			this.parent=parent;
			sbBack=new SolidBrush(this.BackColor);
			sbBlack=new SolidBrush(Color.Black);
			titleFont=new Font(FontFamily.GenericSerif,9,FontStyle.Bold);
			textFont=new Font(FontFamily.GenericSerif,9,FontStyle.Regular);
			this.Size=new Size(170,20);
			Graphics gr=this.CreateGraphics();
			// Where the tag text starts: the width of the localized label plus ": " in the bold
			// font, plus 3 pixels.
			this.texPos=(int)(gr.MeasureString(PicoSplash.picoModel.picoResourceManager.GetString("TagForm")+": ",titleFont).Width)+3;
			gr.Dispose();
			this.GotFocus+=new EventHandler(Tag_GotFocus);
			this.KeyPress+=new KeyPressEventHandler(OnKeyPress);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Painted off-screen and copied in one step, with no separate background paint.
			OffScreen=new Bitmap(this.ClientRectangle.Width,this.ClientRectangle.Height);
			gOffScreen=Graphics.FromImage(OffScreen);
			gOffScreen.FillRectangle(sbBack,ClientRectangle);
			if(this.Focused)
					gOffScreen.DrawRectangle(pen,0,0,this.Width-1,this.Height-1);
			gOffScreen.DrawString("Tags: ",titleFont,sbBlack,3,2);
			gOffScreen.DrawString(tag,textFont,sbBlack,texPos,2);
			e.Graphics.DrawImage(OffScreen,0,0);
			OffScreen.Dispose();
			gOffScreen.Dispose();

		}
		protected override void OnPaintBackground(PaintEventArgs pevent){
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Up:
					parent.nextUpFocus();
					break;
				case Keys.Return:
					PicoSplash.picoModel.InitiateAllTags();
					break;
				case Keys.Left:
					break;
				case Keys.Right:
					break;
			}
		}


		public void reset(string tag)
		{
			RTag=tag;
			// cutString fits the text into the room left after texPos when drawn in textFont.
			this.tag=parent.cutString(tag,textFont,texPos);
			this.Invalidate();
		}
		private void Tag_GotFocus(object sender, EventArgs e)
		{
			parent.ensureVisible(this);
		}

		public string getTag()
		{
			return RTag;
		}

		public void clear(){
			// Empties both strings without repainting.
			RTag="";
			tag="";
		}

		private void OnKeyPress(object sender,KeyPressEventArgs ke)
		{
			if((int)ke.KeyChar==27)
			{
				ke.Handled=true;
				parent.Cancel_Click(null,null);
			}
		}
	}
}
