/*
 * Draws a grid of attachment thumbnails and fetches the missing ones through a local helper
 * service. Each paint calls loadImages, which rebuilds drawImages in drawAttachments order from
 * cached files or placeholder images, counts the cache misses, and starts a thread that runs
 * getImageFormServer. That thread sends each miss over one TCP connection. It then listens on a
 * second connection for the index of each finished download and invokes rePaintControl on the UI
 * thread, which swaps in the cached file and repaints. Cell n sits at column n % maxCoulmn and row
 * n / maxCoulmn, and the selection is kept as a column and row pair.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Text;

namespace PicoBlogger
{
	public class SimpleGridList: Control
	{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		private SolidBrush sbBack = new SolidBrush(SystemColors.ActiveCaption);
		private Pen pen = new Pen(SystemColors.ActiveCaption);
		public int imageWidth;
		public int imageHeight;
		public int parentWidth;
		public int parentHeight;
		/// <summary>
		/// Grid index read from the redraw connection and used by rePaintControl after Invoke.
		/// </summary>
		private int selectedReDrawIndex;
		/// <summary>
		/// AttachmentInfo items in grid order. It must be set before the first paint, because
		/// OnPaint and loadImages read its Count.
		/// </summary>
		public ArrayList drawAttachments;
		/// <summary>
		/// Scaled images, one per attachment at the same index. The list is rebuilt on every paint
		/// and patched by rePaintControl.
		/// </summary>
		ArrayList drawImages = new ArrayList();
		public int selectedRow;
		public int selectedCoulmn;
		private float yRes;
		private float xRes;
		public int maxRow;
		public int maxCoulmn;
		public bool selectedItem;
		/// <summary>
		/// Number of missing cache files found by the last loadImages. It tells getImageFormServer
		/// how many redraw notices to wait for.
		/// </summary>
		int count;
		public int newWidth;
		public int newHeight;
		int postId;
		public SimpleGridList(int postID)
		{
			postId = postID;
			Graphics g;			
			g = this.CreateGraphics();
			// Margins scale with DPI divided by 100. At 96 dpi xRes is 0.96, so (int)(xRes*6)
			// gives a 5-pixel margin; at 192 dpi it gives 11.
			xRes = g.DpiX/100;
			yRes = g.DpiY/100;
			g.Dispose();			
			Focus();		
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			drawImages.Clear();
			// Because loadImages runs here, every paint rereads the cache files and starts a new
			// fetch thread.
			loadImages();
			Bitmap bitmap1;
			Graphics graphics1;
			bitmap1 = new Bitmap(ClientRectangle.Width,ClientRectangle.Height);
			graphics1 = Graphics.FromImage(bitmap1);
			graphics1.FillRectangle(new SolidBrush(Color.White),ClientRectangle);
			int x=0,y=0;
			if(selectedItem)
			{
				int x1=0,y1=0;
				// The highlight shrinks to the centred image. For example, with imageWidth 60, a
				// margin of 5 and an image 40 wide, x1 = (55-40)/2 = 7, so the highlight is inset
				// 7 pixels on each side.
				if(((Image)drawImages[selectedCoulmn+selectedRow*maxCoulmn]).Width < imageWidth - (int)(xRes*6))
				{
					x1 = imageWidth - (int)(xRes*6) - ((Image)drawImages[selectedCoulmn+selectedRow*maxCoulmn]).Width;
					x1 = x1/2;
				}
				if(((Image)drawImages[selectedCoulmn+selectedRow*maxCoulmn]).Height < imageHeight - (int)(xRes*6))
				{
					y1 = imageHeight - (int)(xRes*6) - ((Image)drawImages[selectedCoulmn+selectedRow*maxCoulmn]).Height;
					y1 = y1/2;          
				}
				graphics1.FillRectangle(sbBack,imageWidth*selectedCoulmn+x1,imageHeight*selectedRow+y1,imageWidth-2*x1,imageHeight-2*y1);
			}
			int positionX = 0;
			int positionY=0;
			for(int i=0;i<drawAttachments.Count;i++)
			{
				 positionX=0;
				 positionY=0;
				if(((Image)drawImages[i]).Width < imageWidth - (int)(xRes*6))
				{
					positionX = imageWidth - (int)(xRes*6) - ((Image)drawImages[i]).Width;
					positionX = positionX/2;
				}
				if(((Image)drawImages[i]).Height < imageHeight - (int)(xRes*6))
				{
					positionY = imageHeight - (int)(xRes*6) - ((Image)drawImages[i]).Height;
					positionY = positionY/2;          
				}
				// Layout is row-major: with maxCoulmn 3, item 4 goes to column 1, row 1.
				x = imageWidth*(i%maxCoulmn);
				y = imageHeight*(i/maxCoulmn);
				// Half the margin, (int)(xRes*3), plus the centring offset places the image inside
				// its cell.
				graphics1.DrawImage((Image)drawImages[i],x+(int)(xRes*3)+positionX,y+(int)(yRes*3)+positionY); 
			}
			// The grid is composed off-screen and copied once, so the screen never shows a
			// half-drawn grid.
			e.Graphics.DrawImage(bitmap1,0,0);
            bitmap1.Dispose();
            graphics1.Dispose();
		}
		/// <summary>
		/// Left empty because OnPaint covers the whole client area with its own white fill.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		public void left_Focus()
		{
			if(selectedCoulmn>0)
			{
				int tmpSelectedCoulmn = selectedCoulmn-1;
				if(tmpSelectedCoulmn+selectedRow*maxCoulmn<drawAttachments.Count)
				{
					selectedCoulmn=tmpSelectedCoulmn;
				}
				Invalidate();
			}
		}
		public void right_Focus()
		{
			if(selectedCoulmn<maxCoulmn-1)
			{
				int tmpSelectedCoulmn = selectedCoulmn+1;
				// The last row may be partial, so a step right is refused when it would land past
				// the final attachment. For example, with 5 items in 3 columns, row 1 stops at
				// column 1.
				if(tmpSelectedCoulmn+selectedRow*maxCoulmn<drawAttachments.Count)
				{
				 selectedCoulmn=tmpSelectedCoulmn;
				}
			}
		 	Invalidate();
			}
		public void loadImages()
		{
			if(drawImages == null)
				drawImages = new ArrayList();
			drawImages.Clear();
		
			 // The thumbnail box is the cell less a margin on each side. Its size is part of the
			 // cache file name, so each cell size has its own cache files.
			 newWidth = imageWidth - (int)(xRes*6);
			 newHeight = imageHeight - (int)(yRes*6);
			count = 0;
			for(int i=0;i<drawAttachments.Count;i++)
			{
				Bitmap drawAttachment;
				
				// Attachments whose id is neither "0" nor empty are looked up in the cache. The
				// others get a placeholder chosen by contentType: 2 gives Audio, 0 gives Text and
				// anything else gives Generic.
				if(((AttachmentInfo)drawAttachments[i]).attachId != "0" && ((AttachmentInfo)drawAttachments[i]).attachId != "")
				{
					try{
							// The file name joins the id and the sizes with no separator, so id 12
							// with a 54 by 54 box gives PBIs125454.
							if(System.IO.File.Exists(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+((AttachmentInfo)drawAttachments[i]).attachId+newWidth+newHeight))
							{
								drawAttachment = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+((AttachmentInfo)drawAttachments[i]).attachId+newWidth+newHeight);
							}
							else
							{
								drawAttachment = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
								// Only a missing file is counted; an exception while reading falls
								// back to the placeholder without counting.
								count++;
							}
						}catch(Exception){drawAttachment = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));}
					
				}
				else
				{
					if(((AttachmentInfo)drawAttachments[i]).contentType == 2)
					{
						drawAttachment = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
					}
					else
					{
						if(((AttachmentInfo)drawAttachments[i]).contentType == 0)
						{
							drawAttachment = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Text"));
						}
						else
						{
							drawAttachment = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
						}
					}
				}
				Size newSize;
				// The image is fitted into the newWidth by newHeight box, and the source bitmap is
				// disposed once the scaled image exists.
				PicoSplash.picoModel.CalculateWithAspectRatio(new Size(drawAttachment.Width,drawAttachment.Height),new Size(newWidth,newHeight),out newSize); 
				Image newDrawAttachment = PicoModel.GetmostRecentImage(drawAttachment,newSize.Width,newSize.Height);
				drawImages.Add(newDrawAttachment);
				drawAttachment.Dispose();
			}
			// The thread starts on every call, even when count is 0; it then only sends 0 and
			// ends.
			Thread imageThread = new Thread(new ThreadStart(getImageFormServer));
			imageThread.Start();

		}
		public void getImageFormServer()
		{
			TcpClient client = null;
			NetworkStream stream = null;
			try
			{
			Int32 portNumber = 15015;
			
			IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
			client = new TcpClient(ipAddress.ToString(),portNumber);		
			stream = client.GetStream();
			byte[] bufferOut = new Byte[8];
			string requestDataStr;
			Byte reDrawMessage = Convert.ToByte('T');
			// The exchange is lockstep: each write is ASCII text, and the ReadByte after it waits
			// for one acknowledgement byte before the next write.
			bufferOut = System.Text.Encoding.ASCII.GetBytes(count.ToString());
			stream.Write(bufferOut,0,bufferOut.Length);
			stream.ReadByte();
			if(count > 0)
			{
				for(int i=0;i<drawAttachments.Count;i++)
				{
					if(((AttachmentInfo)drawAttachments[i]).attachId != "0" && ((AttachmentInfo)drawAttachments[i]).attachId != "")
					{
						// This is the same cache test as in loadImages, so the items sent match
						// those counted unless a file changes in between.
						if(!System.IO.File.Exists(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+((AttachmentInfo)drawAttachments[i]).attachId+newWidth+newHeight))
						{
							// For each miss the thread sends the download URL's length and then
							// its text, the target cache path's length and then its text, and
							// finally the grid index.
							requestDataStr = PicoSplash.picoModel.serverIP+"webservices/rest/restwebservice.aspx/attachments/"+((AttachmentInfo)drawAttachments[i]).attachId+"?width="+newWidth+"&height="+newHeight;
							bufferOut = System.Text.Encoding.ASCII.GetBytes(requestDataStr.Length.ToString());
							stream.Write(bufferOut,0,bufferOut.Length);
							stream.ReadByte();
							bufferOut = System.Text.Encoding.ASCII.GetBytes(requestDataStr);
							stream.Write(bufferOut,0,bufferOut.Length);
							stream.ReadByte();
							requestDataStr = PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+((AttachmentInfo)drawAttachments[i]).attachId+newWidth+newHeight;
							bufferOut = System.Text.Encoding.ASCII.GetBytes(requestDataStr.Length.ToString());
							stream.Write(bufferOut,0,bufferOut.Length);
							stream.ReadByte();
							bufferOut = System.Text.Encoding.ASCII.GetBytes(requestDataStr);
							stream.Write(bufferOut,0,bufferOut.Length);
							stream.ReadByte();
							bufferOut = System.Text.Encoding.ASCII.GetBytes(i.ToString());
							stream.Write(bufferOut,0,bufferOut.Length);
						    stream.ReadByte();
						}
					}
				}
				client.Close();
				stream.Close();
				Int32 portReDrawNumber = 15016;
				TcpClient reDrawClient = new TcpClient(ipAddress.ToString(),portReDrawNumber);		
				NetworkStream reDrawStream = reDrawClient.GetStream();
				try{
			
					// One notice is expected per counted miss. Each notice is up to 8 ASCII bytes
					// holding a grid index and is answered with 'T'. A failed notice is skipped
					// and the loop goes on to the next one.
					for(int i=0;i<count;i++)
					{	try
						{
							bufferOut = new Byte[8];
							reDrawStream.Read(bufferOut,0,8);
							selectedReDrawIndex = Convert.ToInt32(System.Text.Encoding.ASCII.GetString(bufferOut,0,bufferOut.Length));
							reDrawStream.WriteByte(reDrawMessage);
							// Invoke runs rePaintControl on the UI thread and blocks until it
							// returns, so selectedReDrawIndex is used before the next read
							// overwrites it.
							Invoke(new EventHandler(rePaintControl));
						}
						catch(Exception){}
					}
				}
				catch(Exception){
					Thread.Sleep(1000);
					reDrawStream.Close();
					reDrawClient.Close();
				}
				Thread.Sleep(1000);
				reDrawStream.Close();
				reDrawClient.Close();
			}
		}
		catch(Exception)
		{
            
		}
		finally
		{
			// This closes the first connection on every path, including early exceptions.
			if(stream != null)
				stream.Close();
			if(client != null)
				client.Close();
		}
		
		}
		private void rePaintControl(object sender,EventArgs e)
		{
    		Bitmap newAttachment;
			// Reads the cache file named the same way as in loadImages and replaces only that grid
			// entry before repainting.
			newAttachment = PicoModel.ReadBitmap(PicoSplash.picoModel.myDocumentsPath+"\\\\PBIs\\\\PBIs"+((AttachmentInfo)drawAttachments[selectedReDrawIndex]).attachId+newWidth+newHeight);
			Image imagesReadyToDraw = PicoModel.GetmostRecentImage(newAttachment,newAttachment.Width,newAttachment.Height);
			drawImages[selectedReDrawIndex] = imagesReadyToDraw;
			newAttachment.Dispose();
			Invalidate();			
		}
	}
}
