using System.Windows.Forms;
using System.Drawing;


namespace PicoBlogger
{
	///<summary>
	/// Customize type of file that will be send by Send2Blog
	/// </summary>
	public class PostItem : Control
	{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		#region private varables
		public	bool activeItem;
		public string itemTitel;
		public string itemState;		//"waiting","recived","sending"
		public string itemTotalSize = "0";
		public string sendingSize = "0%";
		public Image thumnailImage;
		public bool selectedItem;
		public int ItemOrederNumber;
		public int PostIndex;		//Foreign key to post class
		public int postId;
		public ThumbnailType itemType;
		public string itemExt;
		#endregion

		/// <summary>
		/// Attachment content types as the server sends them: 1 image, 2 audio, 4 video, 8 any other file.
		/// </summary>
		public class AttachmentThumb
		{
			public const int thmImage = 1;
			public const int thmAudio = 2;
			public const int thmVideo = 4;
			public const int thmGeneric = 8;

			/// <summary>
			/// The ThumbnailType that PreviewMedia takes for a content type: audio and video have the
			/// other's value there.
			/// </summary>
			public static ThumbnailType ToThumbnailType(int contentType)
			{
				if (contentType == thmAudio)
					return ThumbnailType.Audio;
				if (contentType == thmVideo)
					return ThumbnailType.Video;
				return (ThumbnailType)contentType;
			}
		}

		public PostItem(Image ThumnailImage)
			: base()
		{
			thumnailImage = ThumnailImage;
			itemTitel = itemState = "";
		}

		#region Paint methods
		/// <summary>
		/// This is where the actual paint is done
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{

			Rectangle rect = ClientRectangle;
			Bitmap myBitmap = new Bitmap(rect.Width, ClientRectangle.Height);
			Graphics myGraphics = Graphics.FromImage(myBitmap);
			Font titleFont;
			titleFont = new Font(FontFamily.GenericSerif, 8, FontStyle.Regular);
			SolidBrush b = new SolidBrush(Color.Black);
			//Draw in the approperate colors
			float scaleX = myGraphics.DpiX / 100f;
			float scaleY = myGraphics.DpiY / 100f;


			//Sing Font
			int fontheight, width, normalheight, scaleW;
			SizeF temp;
			temp = myGraphics.MeasureString("A", titleFont);
			fontheight = (int)temp.Height;

			// The width of "000%" reserves room for the widest progress text, so the percentage
			// stays in place as it grows.
			width = (int)myGraphics.MeasureString("000%", titleFont).Width;
			normalheight = 2 * fontheight + 3;
			// The thumbnail box is two text lines high with a 4:3 width. For example, a font
			// height of 12 gives normalheight 27 and scaleW 36.
			scaleW = 4 * normalheight / 3;


			// A selected item takes focus as it paints, so key input follows the highlighted row.
			if (selectedItem)
			{
				myGraphics.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), ClientRectangle);
				Focus();
			}
			else
				myGraphics.FillRectangle(new SolidBrush(Color.White), ClientRectangle);

			//Drawing Icon & Title
			Bitmap myBitmap2 = new Bitmap(thumnailImage);
			int dx = 0, dy = 0;
			// Smaller images are centred in the box. A 30x20 image in a 36x27 box gets dx 3 and dy
			// 3, so it is drawn at (8, 8).
			if (myBitmap2.Width < scaleW)
			{
				dx = scaleW - myBitmap2.Width;
				dx = dx / 2;
			}
			if (myBitmap2.Height < normalheight)
			{
				dy = normalheight - myBitmap2.Height;
				dy = dy / 2;
			}
			myGraphics.DrawImage(myBitmap2, 5 + dx, 5 + dy);
			myBitmap2.Dispose();

			// An active item shows its send percentage in place of its state and total size.
			if (!activeItem)
			{
				myGraphics.DrawString(itemTitel, titleFont, b, 10 + scaleW, 5);
				myGraphics.DrawString(itemState + " " + itemTotalSize, titleFont, b, 10 + scaleW, 8 + fontheight);
			}
			else
			{
				myGraphics.DrawString(itemTitel, titleFont, b, 10 + scaleW, 5);
				myGraphics.DrawString(sendingSize, titleFont, b, Width - 35 - width, 8 + fontheight);

			}
			// Copy the bitmap to the screen
			e.Graphics.DrawImage(myBitmap, 0, 0);
			myBitmap.Dispose();
			myGraphics.Dispose();
		}


		/// <summary>
		/// The background is left unpainted because OnPaint covers the whole surface, which avoids
		/// flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			//do nothing - our control paints its entire surface
			//so we don't need to paint the background first
		}
		#endregion

	}
}
