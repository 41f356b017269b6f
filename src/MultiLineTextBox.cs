/*
 * Draws a block of wrapped post-body text on a DashBoard. resetText stores the text and calls
 * setTextLines, which rebuilds textLines through getTextLines using a width derived from the
 * parent's width. It then invalidates the control so that OnPaint draws each stored line into an
 * off-screen bitmap and copies that bitmap to the screen. textLines is the state shared between
 * wrapping and painting, and the line height is measured once in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace PicoBlogger
{
    /// <summary>
    /// used for the body of the conversation in the DashBoard
    /// </summary>
    public class MultiLineTextBox : Control
    {
        SolidBrush sbBack;
        SolidBrush sbBlack;
        Bitmap OffScreen;
        Graphics gOffScreen;
        Font titleFont;
        Font textFont;
        /// <summary>
        /// Wrapped lines produced by getTextLines, in display order; OnPaint draws entry i at y = i
        /// * textHeight + 2.
        /// </summary>
        ArrayList textLines;
        int textHeight;
        /// <summary>
        /// Owner whose Width sets the wrap width in setTextLines and whose Height sets maxHeight,
        /// so it must be set before resetText runs.
        /// </summary>
        DashBoard parent;
        int maxHeight;
        Pen pen = new Pen(Color.FromArgb(0X1995FF));
        public string bodyText="";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">dashbord</param>
        /// <param name="titel">a string of the title of the post</param>
        public MultiLineTextBox(DashBoard parent, string titel)
        {
            this.bodyText = titel;
            this.parent = parent;
            this.maxHeight = (parent.Height / 3) - 4;
            sbBack = new SolidBrush(this.BackColor);
            sbBlack = new SolidBrush(Color.Black);
            titleFont = new Font(FontFamily.GenericSerif, 6, FontStyle.Bold);
            textFont = new Font(FontFamily.GenericSerif, 6, FontStyle.Regular);
            textLines = new ArrayList();
            Graphics g = this.CreateGraphics();
            // The line height is measured on a single-line sample and reused for every line, including
            // lines from later resetText calls.
            textHeight = (int)g.MeasureString("Ag", textFont).Height;
            g.Dispose();
            // Runs last because wrapping needs parent, textFont and textLines to be assigned
            // already.
            resetText(this.bodyText);
        }


        #region Methodes

        /// <summary>
        /// update the bodyText
        /// </summary>
        /// <param name="realText"></param>
        public void resetText(string realText)
        {
            bodyText = realText;
            setTextLines();
            Invalidate();
        }

        #region override

        /// <summary>
        /// paint the postBody
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            #region offscreenbuffring
            OffScreen = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            gOffScreen = Graphics.FromImage(OffScreen);
            // The whole client area is painted white before any text is drawn, which is why the
            // empty OnPaintBackground leaves no stale pixels.
            gOffScreen.FillRectangle(new SolidBrush(Color.White), this.ClientRectangle);

            for (int i = 0; i < textLines.Count; i++)
            {
                gOffScreen.DrawString((string)textLines[i], textFont, sbBlack, 3, i * textHeight + 2);
            }
            #endregion


            e.Graphics.DrawImage(OffScreen, 0, 0);
            OffScreen.Dispose();
            gOffScreen.Dispose();
        }

        /// <summary>
        /// to prevent flickering
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        #endregion


        /// <summary>
        /// compute the lines to proper divide the whole word
        /// </summary>
        public void setTextLines()
        {
            textLines.Clear();
            // Example: a parent 246 pixels wide gives a wrap width of 246 / 3 - 6 = 76 pixels.
            getTextLines(bodyText, textFont, textLines, parent.Width / 3 -6 );
        }

        /// <summary>
        /// compute the single strings
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="lines"></param>
        /// <param name="wid"></param>
        /// <returns></returns>
        public int getTextLines(string text, Font font, ArrayList lines, int wid)
        {
            #region Initializations
            // The 10x10 scratch bitmap only supplies a Graphics for MeasureString; nothing visible
            // is drawn on it. The method appends to lines rather than clearing it, and it returns
            // how many lines it added.
            Bitmap OffScreen = new Bitmap(10, 10);
            Graphics gOffScreen = Graphics.FromImage(OffScreen);
            string line;
            int startIndex = 0;
            int numLines = 0;
            string reverseLine = "";
            #endregion

            #region split the text into lines
            // Each pass takes the characters from startIndex up to, but not including, position i.
            // A line ends after a newline, which stays in the line, or once its measured width
            // reaches wid.
            for (int i = 0; i < text.Length; i++)
            {
                line = text.Substring(startIndex, i - startIndex);
                if (line.EndsWith("\n"))
                {
                    lines.Add(line);
                    numLines++;
                    startIndex = i;
                }
                else
                {
                    if (gOffScreen.MeasureString(line, font).Width >= wid)
                    {
                        // Example: if "hello worl" (i = 10) is the first text to reach wid,
                        // trimming reaches "hello " after 4 cuts. That line is added and i becomes
                        // 6, so the next line starts at "world". The search gives up after 15
                        // cuts.
                        reverseLine = line;
                        bool found = false;
                        for (int j = 0, k = line.Length - 1; k > 0 && j < 15; k--)
                        {
                            j++;
                            line = line.Substring(0, k);
                            if (line.EndsWith(" "))
                            {
                                lines.Add(line);
                                numLines++;
                                found = true;
                                i = i - j;
                                break;
                            }
                        }
                        // With no space found, the measured text minus its last character is kept
                        // as a break inside a word, and i steps back one so that character starts
                        // the next line.
                        if (!found)
                        {
                            reverseLine = reverseLine.Substring(0, reverseLine.Length - 1);
                            lines.Add(reverseLine);
                            numLines++;
                            i--;
                        }
                        // startIndex follows i, so after the loop's i++ the next candidate line is
                        // one character long.
                        startIndex = i;
                    }
                }
            }
            // Whatever remains after the last break becomes the final line, so empty text still
            // yields one empty line and a return value of 1.
            line = text.Substring(startIndex, text.Length - startIndex);
            lines.Add(line);
            numLines++;
            OffScreen.Dispose();
            gOffScreen.Dispose();
            #endregion
            return numLines;
        }

        /// <summary>
        /// getter
        /// </summary>
        /// <returns></returns>
        public string getText()
        {
            return bodyText;
        }


        /// <summary>
        /// clear the body
        /// </summary>
        public void clear()
        {
            this.bodyText = "";
            // This does not invalidate the control; the empty box appears only at the next
            // repaint.
            textLines.Clear();
        }
        #endregion
    }
}
