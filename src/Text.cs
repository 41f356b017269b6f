/*
 * A post-body field that wraps its text into lines, paints them into an offscreen bitmap, scrolls
 * them with the arrow keys and opens the parent's text editor on Return. resetText builds bodyText
 * as a label prefix plus the content, wraps it through picoModel.getTextLines and sizes the
 * control from the line count, capped at maxHeight. The content is everything after the first ':',
 * which getText and the Return handler both strip that way. When hi is below maxHeight, Up and
 * Down move focus through the parent; otherwise they scroll startLine first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace PicoBlogger{
	public class Text : System.Windows.Forms.Control{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		Pen p = new Pen(SystemColors.ActiveCaption);
		SolidBrush	sbBack;
		SolidBrush	sbBlack;
		
		Bitmap		OffScreen;
		Graphics	gOffScreen;
		
		Font titleFont,textFont;
		NewPostView parent;
		string bodyText = "Body:";

        ArrayList textLines;
		int textHeight,firstLinePos;
		
		/// <summary>
		/// Once the text is taller than maxHeight, at most this many lines are drawn, starting at
		/// startLine.
		/// </summary>
		int maxNumLines = 12;  //numero di righe massimo
		string firstLine;
		public int hi;
		int startLine;
		public int maxHeight;
		
		public Text(NewPostView parent){
			this.parent = parent;
			maxHeight = parent.Height - (int) (parent.yRes * 4);
			sbBack  = new SolidBrush(BackColor);
			sbBlack  = new SolidBrush(Color.Black);
			titleFont = new Font(FontFamily.GenericSerif, 9, FontStyle.Bold);
			textFont = new Font(FontFamily.GenericSerif, 9, FontStyle.Regular);
			textLines = new ArrayList();
			Graphics g = CreateGraphics();
			// The x offset where the first line's text starts: the width of the bold "Body: "
			// label plus a 4*yRes gap.
			firstLinePos = (int)g.MeasureString("Body: ",titleFont).Width+(int)(parent.yRes*4);
			textHeight = (int) g.MeasureString("this",textFont).Height;
			g.Dispose();
			// A new control is 0 wide under Mono; the lines are measured against the width it will have.
			Width = parent.Width-(int)(parent.yRes * 6);
			resetText("");
			GotFocus += new System.EventHandler(Text_GotFocus);
			this.KeyPress+= new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
		}
		
		public void resetText(string realText){
			bodyText = "Body  :";
			firstLine = "";
		    bodyText += realText;
			setTextLines();
		    // Total height of the wrapped text plus margin; for example, 5 lines of 12 px with
		    // yRes 1 give 64. When this exceeds maxHeight the control is capped and the view
		    // scrolls.
		    hi = textLines.Count*textHeight + (int)(parent.yRes * 4);
			if (hi > maxHeight){
				Size = new Size(parent.Width-(int)(parent.yRes * 6),maxHeight);
			}else{
				Size = new Size(parent.Width-(int)(parent.yRes * 6),hi);
			}
			// The first wrapped line still holds the "Body  :" prefix, so only the part after ':'
			// is kept. OnPaint draws it beside the localized label.
			firstLine = ((string)textLines[0]).Substring(((string)textLines[0]).IndexOf(":")+1);
			Focus();
		}
		
		protected override void OnPaint(PaintEventArgs e){
			// A new bitmap sized to the client area is made on each paint and disposed at the end.
			// The whole area is filled here, which is why OnPaintBackground does nothing.
			OffScreen = new Bitmap(this.ClientRectangle.Width,this.ClientRectangle.Height);
			gOffScreen = Graphics.FromImage(OffScreen);
			
			gOffScreen.FillRectangle(sbBack, this.ClientRectangle);
			if (this.Focused == true) {
				gOffScreen.DrawRectangle(p,0,0,Width-1,Height-1);
			}
			
			int j=0;
			if(hi< maxHeight){
				gOffScreen.DrawString(PicoSplash.picoModel.picoResourceManager.GetString("BodyLabel"), titleFont, sbBlack, 3,2);
				gOffScreen.DrawString(firstLine, textFont, sbBlack, firstLinePos ,2);
				for (int i=1;i<textLines.Count;i++){
					gOffScreen.DrawString((string)textLines[i], textFont, sbBlack, 3,i*textHeight+2);
				}
			}else if (startLine > 0){
				for (int i=startLine;i<textLines.Count && i<startLine + maxNumLines;i++){
					gOffScreen.DrawString((string)textLines[i], textFont, sbBlack, 3,(j)*textHeight+2);
					j++;
				}
			}else{
				j=1;
				gOffScreen.DrawString(PicoSplash.picoModel.picoResourceManager.GetString("BodyLabel"), titleFont, sbBlack, 3,2);
				gOffScreen.DrawString(firstLine, textFont, sbBlack, firstLinePos ,2);
				for (int i=startLine+1;i<textLines.Count && i<startLine + maxNumLines;i++){
					gOffScreen.DrawString((string)textLines[i], textFont, sbBlack, 3,(j)*textHeight+2);
					j++;
				}
			}
			e.Graphics.DrawImage(OffScreen, 0, 0);
			OffScreen.Dispose();
			gOffScreen.Dispose();
		}
		
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent){
		}
		
		protected override void OnKeyDown(KeyEventArgs e){
			switch(e.KeyCode){
				case Keys.Down:
					if(hi < maxHeight){
						parent.nextDownFocus();
						break;
					}
					// Scrolls while lines remain below the window. With 15 lines and 12 visible,
					// startLine goes from 0 to 3, and a further Down passes focus on.
					if (startLine + maxNumLines < textLines.Count){
						startLine++;
						Invalidate();
					}else{
						parent.nextDownFocus();
					}
					break;
				case Keys.Up:
					if(hi < maxHeight){
						parent.attachFocus();
						break;
					}
					if(startLine>0){
						startLine--;
						Invalidate();
					}else{
						parent.attachFocus();
					}
					break;
		        case Keys.Return:
					// The editor receives the content without the label prefix.
					parent.texEditor.reset(this.parent, bodyText.Substring(bodyText.IndexOf(":")+1),"Post content",2);
					parent.texEditor.Show();
					parent.texEditor.setT9();  
					break;
			}
		}
		
		public void setTextLines(){
			textLines.Clear();
            // The wrap width is 3 px less than the client width, matching the x=3 offset used when
            // drawing.
            PicoSplash.picoModel.getTextLines(bodyText, textFont, textLines, this.ClientSize.Width-3);
        }
		
		public string getText(){
			return bodyText.Substring(bodyText.IndexOf(":")+1);
		}
		
		public void clear(){
			this.bodyText = PicoSplash.picoModel.picoResourceManager.GetString("BodyLabel");
			this.firstLine = "";
			textLines.Clear();
			// Collapses the control to one text row plus 6 px of padding.
			Size = new Size(parent.Width - 4, this.textHeight + 6);
		}
		
		private void Text_GotFocus(object sender,System.EventArgs e){
			parent.ensureVisible(this);
			Invalidate();
		}
		
		private void OnKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs ke)
        {
            // Escape is caught in KeyPress, marked handled and turned into the parent's cancel
            // action.
            if (ke.KeyChar == (char)Keys.Escape)
            {
				ke.Handled = true;
				parent.Cancel_Click(null,null);
            }
		}
	}
}
