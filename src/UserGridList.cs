using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;

using PicoBlogger.picobloggerWebService;

namespace PicoBlogger
{

	/// <summary>
	/// Summary description for UserGridList. this is for displaying list of users' information
	/// </summary>
	public class UserGridList : Control
	{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

        public bool imgExist = false;//to check whether the profile image exists or not
		private Image drawImage;//profile image
		private ArrayList drawImages;//array of profile images
		public int selectedRow;//selected row in list
		public int selectedCoulmn;//selected coloumn in list
		private SolidBrush sbBack = new SolidBrush(SystemColors.ActiveCaption);
		private Pen pen = new Pen(SystemColors.ActiveCaption);//color of pen
		private float yRes;//y resolution of device
		private float xRes;//x resolution of device 
		public int prevAddedLengthX = -1;
		public int prevAddedLengthY = -1;
        private int maxRow;//maximum no. of row of list
		private int maxCoulmn;//maximum no. of coloumn of list
		public int addedLengthX;//added space in x direction for each list cell
		public int addedLengthY;//added space in y direction for each list cell
		public int xSpace;//total space in x direction for list 
		public int ySpace;//total space in y direction for list
		private Font titleFont = new System.Drawing.Font(FontFamily.GenericSerif, 7, FontStyle.Regular);
		private int w;//base width of image
		private int h;//base height of image
		private int selectedReDrawIndex;//index of image downloaded at current draw
		private int textHeight;//base height of text
		private int countPhoto;//number of users have image

		PicoWebservice30 pico = new PicoWebservice30();
		public User[] drawUsers;//list of all users

		private int currentBlogId;//id of current blog
		private string parentType;//type of parent form

		private MyFans parentForm;//parent form
		public Thread loadImageThread;//image downloader thread

		/// <summary>
		/// this constructor is to set the maxCoulmn, maxRow and image width, height and padding bases 
		/// on the device xdpi and ydpi and initiate the controls and set up event handlers
		/// </summary>
		/// <param name="r"></param>
		/// <param name="c"></param>
		public UserGridList(int r, int c, string parentStr, int blogID, Form parent)
		{
			parentType = parentStr;
			
			maxRow = r;
			maxCoulmn = c;

			currentBlogId = blogID;

			Graphics graphics = this.CreateGraphics();
			this.xRes = graphics.DpiX/100;

			this.yRes = graphics.DpiY/100;
			// "Ayp" is measured so that the height covers both ascenders and descenders.
			this.textHeight = (int) graphics.MeasureString("Ayp",titleFont).Height;

			graphics.Dispose();

			// The added lengths are still 0 here. OnPaint recomputes these margins with real
			// sizes.
			xSpace = (Width - (int)(xRes*50 + addedLengthX)*maxCoulmn)/2;
			ySpace = (Height -PicoSplash.picoModel.reduceHeight - (int)(yRes*40 + addedLengthY)*maxRow)/2 ;

			this.GotFocus +=new EventHandler(GridList_GotFocus);
			this.LostFocus +=new EventHandler(GridList_LostFocus);

			this.SuspendLayout();//to draw controls in suspension therefore faster and better performance


			if (parentType == "My Fans")
			{
				parentForm = (MyFans)parent;
			}
			else if (parentType == "My Subscriptions")
			{
				parentForm = (MyFans)parent;
			}
		}

		/// <summary>
		/// to delete the selected user
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void deleteUser_Click(object sender, EventArgs e)
		{
			if (parentType == "My Fans")
			{
				DialogResult dr = MessageBox.Show(drawUsers[selectedRow*maxCoulmn + selectedCoulmn].Name  + PicoSplash.picoModel.picoResourceManager.GetString("WillBeDeletedMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if (dr.Equals(DialogResult.Yes))
				{
					int flag = 0;
					try
					{
						flag = pico.UnsubscribeUserFromBlogAccount(PicoSplash.picoModel.userServiceProviderID,drawUsers[selectedRow*maxCoulmn + selectedCoulmn].Id, PicoSplash.picoModel.userToken,currentBlogId);
					}
					catch
					{
						flag = -1;
					}
					// A result of 0 is treated as success. The user is then removed locally and
					// the paging is recomputed without reloading the list.
					if (flag == 0)
					{
						// The array is rebuilt without the selected index. drawImages is then
						// reloaded to match it.
						User[] tempUsers = new User[drawUsers.Length - 1];
						int k = 0;
						for(int i=0; i < drawUsers.Length; i++)
						{
							if (i != selectedRow*maxCoulmn + selectedCoulmn)
							{
								tempUsers[k] = drawUsers[i];
								k = k + 1;
							}
						}
						drawUsers = tempUsers;
						this.loadImages();

						parentForm.totalNumber = parentForm.totalNumber - 1;
						// The pager panel is shown only when more than one page remains.
						if (parentForm.pageSize < parentForm.totalNumber)
						{
							parentForm.panel3.Visible = true;
							parentForm.panel3.Invalidate();

							// This is a ceiling division. For example, 21 users with pageSize 10
							// gives 3 pages, and 20 users gives 2.
							parentForm.totalPages = parentForm.totalNumber%parentForm.pageSize > 0 ? parentForm.totalNumber/parentForm.pageSize + 1 : parentForm.totalNumber/parentForm.pageSize;
						}
						else
						{
							parentForm.panel3.Visible = false;
							parentForm.totalPages = 1;
						}
						this.Invalidate();
					}
				}
			}
			else if (parentType == "My Subscriptions")
			{
				DialogResult dr = MessageBox.Show(drawUsers[selectedRow*maxCoulmn + selectedCoulmn].Name  + PicoSplash.picoModel.picoResourceManager.GetString("WillBeDeletedMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoText"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if (dr.Equals(DialogResult.Yes))
				{
					int flag = 0;
					try
					{
						flag = pico.UnsubscribeFromBlog(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, drawUsers[selectedRow*maxCoulmn + selectedCoulmn].PostCount);
					}
					catch
					{
						flag = -1;
					}
					if (flag == 0)
					{
						User[] tempUsers = new User[drawUsers.Length - 1];
						int k = 0;
						for(int i=0; i < drawUsers.Length; i++)
						{
							if (i != selectedRow*maxCoulmn + selectedCoulmn)
							{
								tempUsers[k] = drawUsers[i];
								k = k + 1;
							}
						}
						drawUsers = tempUsers;
						this.loadImages();

						parentForm.totalNumber = parentForm.totalNumber - 1;
						if (parentForm.pageSize < parentForm.totalNumber)
						{
							parentForm.panel3.Visible = true;
							parentForm.totalPages = parentForm.totalNumber%parentForm.pageSize > 0 ? parentForm.totalNumber/parentForm.pageSize + 1 : parentForm.totalNumber/parentForm.pageSize;
						}
						else
						{
							parentForm.panel3.Visible = false;
							parentForm.totalPages = 1;
						}
						this.Invalidate();
					}
				}
			}

        }

        /// <summary>
        /// this function is to load the default images of the users and start downloading their profile photos
        /// </summary>
        public void loadImages()
        {
            if (loadImageThread != null)
            {
                // Any download still running is aborted first, because it writes into drawImages
                // by index and would overwrite the placeholders being rebuilt below with photos
                // sized for the old cell.
                loadImageThread.Abort();
                loadImageThread = null;
            }

            loadImageThread = new Thread(new ThreadStart(getImageFormServer));

            // drawImages holds one entry per user, in drawUsers order. The keyboard navigation
            // relies on its Count to know which cells exist.
            if (drawImages == null)
                drawImages = new ArrayList();
            drawImages.Clear();

            // The photo size scales with the device resolution and with the extra space per cell.
            w = (int)(xRes * 32 + addedLengthX);
            h = (int)(yRes * 24 + addedLengthY);
			countPhoto = 0;
			
			for(int i = 0; i < drawUsers.Length; i++)
			{
                try
                {
                    // Every user first gets the default picture scaled to fit w by h with its
                    // aspect ratio kept. Downloaded photos replace it later.
                    Bitmap defBitmap = new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("UserPhoto"));
                    Size size;
                    PicoSplash.picoModel.CalculateWithAspectRatio( new Size(defBitmap.Width, defBitmap.Height), new Size(w, h), out size);

                    if (drawUsers[i].ProfilePhotoExists)
                    {
						countPhoto = countPhoto + 1;
                    }

                    drawImage = PicoModel.GetmostRecentImage(defBitmap, size.Width, size.Height);

                    drawImages.Add(drawImage); 

                   
                    defBitmap.Dispose();
                    
                }
                catch (Exception) { }
			}
			// The helper thread is started only if at least one user has a photo, because the
			// protocol expects countPhoto notices.
			if(countPhoto > 0)
			{
				loadImageThread.Start();
			}
		

        }



		/// <summary>
		/// this function gets the user images from the server and invoke the function to repaint the control
		/// </summary>
        public void getImageFormServer()
        {
			try
			{
				int hostPort = 15015;
				IPAddress hostIP = IPAddress.Parse("127.0.0.1");
				System.Byte[] sendBytes = new Byte[256];
				string reply;

				TcpClient localClient = new TcpClient(hostIP.ToString(), hostPort);

				NetworkStream localNetStream = localClient.GetStream();

				// The helper protocol runs as follows. First the number of photos is sent. Then,
				// for each user with a photo, five messages follow: the URL length, the URL, the
				// path length, the path and the user index. Every write waits for a one-byte
				// acknowledgement before the next, so the helper always knows where one message
				// ends.
				sendBytes = System.Text.Encoding.ASCII.GetBytes(countPhoto.ToString());
				localNetStream.Write(sendBytes, 0, sendBytes.Length);
				localNetStream.ReadByte();

				// Only users with ProfilePhotoExists are sent, so the number of requests matches
				// the countPhoto already announced.
				for(int i = 0; i < drawUsers.Length; i++)
				{
					if (drawUsers[i].ProfilePhotoExists)
					{
						reply = PicoSplash.picoModel.serverIP + "/Webservices/rest/RestWebService.aspx/users/profilephoto?username=" + drawUsers[i].Name + "&width=" + w + "&height=" + h;
						sendBytes = System.Text.Encoding.ASCII.GetBytes(reply.Length.ToString());
						localNetStream.Write(sendBytes , 0, sendBytes.Length);
						localNetStream.ReadByte();
						
						//send url to thread
						sendBytes = System.Text.Encoding.ASCII.GetBytes(reply);
						localNetStream.Write(sendBytes , 0, sendBytes.Length);
						localNetStream.ReadByte();

						
						//send file path
						reply = userPhotoPath(drawUsers[i].Name);
						sendBytes = System.Text.Encoding.ASCII.GetBytes(reply.Length.ToString());
						localNetStream.Write(sendBytes , 0, sendBytes.Length);
						localNetStream.ReadByte();

						//send file path to thread
						sendBytes = System.Text.Encoding.ASCII.GetBytes(reply);
						localNetStream.Write(sendBytes , 0, sendBytes.Length);
						localNetStream.ReadByte();
						
						//take index
						sendBytes = System.Text.Encoding.ASCII.GetBytes(i.ToString());
						localNetStream.Write(sendBytes, 0, sendBytes.Length);
						localNetStream.ReadByte();
					}
				}

				localClient.Close();
				localNetStream.Close();


				if (drawUsers.Length > 0)
				{
					// The second connection carries the completion notices. Each one is an index
					// in ASCII read into 8 bytes, answered with 'T', and exactly countPhoto of
					// them are expected.
					hostPort = 15016;
					TcpClient localClient2 = new TcpClient(hostIP.ToString(), hostPort);

					NetworkStream localNetStream2 = localClient2.GetStream();
				
					System.Byte[] byteData = new Byte[8];
					System.Byte outMessage = System.Convert.ToByte('T');

					try
					{
						int j;
						for(j = 0 ; j < countPhoto ; j++)
						{
							try
							{
                                byteData = new Byte[8];
                                localNetStream2.Read(byteData, 0, 8);

                                // selectedReDrawIndex hands the index to rePaintControl. Invoke
                                // blocks until the UI thread has finished, so the next notice
                                // cannot overwrite the index before it is used.
                                selectedReDrawIndex = Convert.ToInt32(Encoding.ASCII.GetString(byteData, 0, byteData.Length));
                                
                                localNetStream2.WriteByte(outMessage);

                                // Controls may only be touched on the UI thread, so the repaint is
                                // marshalled through Invoke.
                                this.Invoke(new EventHandler(rePaintControl));
							}
							catch (Exception) { }
						}
					}
					catch (Exception)
					{
						Thread.Sleep(1000);
						localNetStream2.Close();
						localClient2.Close();
					}
					Thread.Sleep(1000);
					localNetStream2.Close();
					localClient2.Close();
				}
			}
			catch (Exception)	{	}
        }


		/// <summary>
		/// Runs on the UI thread. It loads the downloaded file for selectedReDrawIndex and replaces
		/// that slot's placeholder in drawImages.
		/// </summary>
		private void rePaintControl(object sender, EventArgs e)
		{
			//get path from index
			Bitmap bm = PicoModel.ReadBitmap(userPhotoPath(drawUsers[selectedReDrawIndex].Name));
			
			drawImage = PicoModel.GetmostRecentImage(bm, bm.Width, bm.Height);
			
			drawImages[selectedReDrawIndex] = drawImage;

			bm.Dispose();

			this.Invalidate();
		}


		/// <summary>
		/// builds the local file path of a user's profile photo inside the Users folder
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private string userPhotoPath(string name)
		{
			// Path separators and ':' are replaced so that a user name cannot create subfolders or
			// a drive reference. The current w and h are appended so that each cell size has its
			// own cached file. For example, name "a/b" with w 40 and h 30 gives "a_b4030".
			string fileName = name == null ? "" : name.Replace('\\', '_').Replace('/', '_').Replace(':', '_');
			return PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + fileName + w.ToString() + h.ToString();
		}

		/// <summary>
		/// clean-up operation to be performed when the control lost focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void GridList_LostFocus(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
        /// initiate operations to be performed when the control got focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void GridList_GotFocus(object sender, EventArgs e)
		{
			// Receiving focus always puts the selection back on the first cell.
			selectedCoulmn = 0;
			selectedRow = 0;
			this.Invalidate();
		}

		/// <summary>
		/// this method is to manipulate the arrow key pressed event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			try
			{
				switch(e.KeyCode)
				{
					case Keys.Down:
						this.next_Focus();
						break;
					case Keys.Up:
						this.prev_Focus();
						break;
					case Keys.Return:
						// The control is disabled while the profile opens, so repeated key presses
						// cannot start it twice.
						this.Enabled = false;
						Cursor.Current = Cursors.WaitCursor;
						// The selected user is found at linear index column + row*maxCoulmn.
						PicoSplash.picoModel.InitiateUserProfile(this.drawUsers[this.selectedCoulmn + this.selectedRow*this.maxCoulmn].Id,0,0);
						this.Enabled = true;
						Cursor.Current = Cursors.Default;
						break;
					case Keys.Left:
						this.left_Focus();
						break;
					case Keys.Right:
						this.right_Focus();
						break;
				}
			}
			catch (Exception)
			{
				this.Enabled = true;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// set focus to just below gridcell
		/// </summary>
		public void next_Focus()
		{
			bool flag = true;

			if (selectedRow < maxRow -1)
			{
				int countRow = selectedRow + 1;

				// Moving down is allowed only if a user exists in the target cell.
				if (this.selectedCoulmn + countRow*this.maxCoulmn < drawImages.Count)
				{
					selectedRow = countRow;
					this.Invalidate();
					flag = false;
				}
			}
			// When there is no cell to move to, focus passes to the parent's pager panel3, but
			// only if there is more than one page.
			if (flag)
			{
				if (parentType == "Search" && PicoSplash.picoModel.userResultForm.totalPages > 1)
				{
					PicoSplash.picoModel.userResultForm.selectedControlIndex = 1;
					PicoSplash.picoModel.userResultForm.panel3.Focus();
					PicoSplash.picoModel.userResultForm.panel3.Invalidate();
					this.Invalidate();
				}
				else if (parentType == "My Fans" && PicoSplash.picoModel.myFans.totalPages > 1)
				{
					PicoSplash.picoModel.myFans.selectedControlIndex = 1;
					PicoSplash.picoModel.myFans.panel3.Focus();
					PicoSplash.picoModel.myFans.panel3.Invalidate();
					this.Invalidate();
				}
				else if (parentType == "My Subscriptions" && PicoSplash.picoModel.myFans.totalPages > 1)
				{
					PicoSplash.picoModel.myFans.selectedControlIndex = 1;
					PicoSplash.picoModel.myFans.panel3.Focus();
					PicoSplash.picoModel.myFans.panel3.Invalidate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// set focus to just above grid cell
		/// </summary>
		public void prev_Focus()
		{
			if (selectedRow > 0)
			{
				int countRow = selectedRow - 1;

				if (this.selectedCoulmn + countRow*this.maxCoulmn < drawImages.Count)
				{
					selectedRow = countRow;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// set focus to left grid cell
		/// </summary>
		public void left_Focus()
		{
			int countCoulmn;

			// Left from the first column wraps to the last column of the row above.
			if (selectedCoulmn > 0)
			{
				countCoulmn = selectedCoulmn - 1;

				if (countCoulmn + this.selectedRow*this.maxCoulmn < drawImages.Count)
				{
					selectedCoulmn = countCoulmn;
					this.Invalidate();
				}
			}
			else if (selectedRow > 0)
			{
				int countRow = selectedRow - 1;
				countCoulmn = maxCoulmn - 1;
				
				if (countCoulmn + countRow*this.maxCoulmn < drawImages.Count)
				{
					selectedCoulmn = countCoulmn;
					selectedRow = countRow;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// set focus to right grid cell
		/// </summary>
		public void right_Focus()
		{
			bool flag = true;
			int countCoulmn;
			
			// Right from the last column wraps to the first column of the next row. If there is no
			// such cell, focus goes to the pager as in next_Focus.
			if (selectedCoulmn < maxCoulmn - 1)
			{
				countCoulmn = selectedCoulmn + 1;

				if (countCoulmn + this.selectedRow*this.maxCoulmn < drawImages.Count)
				{
					selectedCoulmn = countCoulmn;
					this.Invalidate();
					flag = false;
				}
			}
			else if (selectedRow < maxRow - 1)
			{
				int countRow = selectedRow + 1;
				countCoulmn = 0;

				if (countCoulmn + countRow*this.maxCoulmn < drawImages.Count)
				{
					selectedCoulmn = countCoulmn;
					selectedRow = countRow;
					this.Invalidate();
					flag = false;
				}
			}
			if (flag)
			{
				if (parentType == "Search" && PicoSplash.picoModel.userResultForm.totalPages > 1)
				{
					PicoSplash.picoModel.userResultForm.selectedControlIndex = 1;
					PicoSplash.picoModel.userResultForm.panel3.Focus();
					PicoSplash.picoModel.userResultForm.panel3.Invalidate();
					this.Invalidate();
				}
				else if (parentType == "My Fans" && PicoSplash.picoModel.myFans.totalPages > 1)
				{
					PicoSplash.picoModel.myFans.selectedControlIndex = 1;
					PicoSplash.picoModel.myFans.panel3.Focus();
					PicoSplash.picoModel.myFans.panel3.Invalidate();
					this.Invalidate();
				}
				else if (parentType == "My Subscriptions" && PicoSplash.picoModel.myFans.totalPages > 1)
				{
					PicoSplash.picoModel.myFans.selectedControlIndex = 1;
					PicoSplash.picoModel.myFans.panel3.Focus();
					PicoSplash.picoModel.myFans.panel3.Invalidate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		///re draw the control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = this.CreateGraphics();
			this.xRes = graphics.DpiX/100;
			this.yRes = graphics.DpiY/100;
			graphics.Dispose();

			// The selection is kept as a linear index so that it lands on the same user after the
			// column count changes.
			int prevIndex = selectedRow*maxCoulmn + selectedCoulmn;

			// The grid is rebuilt from the control size on every paint. The resolution scale is
			// DPI/100, so at 96 DPI xRes is 0.96 and a cell is (int)(0.96*50) = 48 px wide. For
			// Width 240 this gives (240-19)/48 = 4 columns.
			maxCoulmn = (Width - (int)(xRes*20))/(int)(xRes*50);
			maxRow = (Height - (int)(yRes*20))/(int)(yRes*40);
		
			if (prevIndex >= drawUsers.Length)
			{
				selectedRow = 0;
				selectedCoulmn = 0;
			}
			else
			{
				selectedCoulmn = prevIndex%maxCoulmn;
				selectedRow = prevIndex/maxCoulmn;
			}
			
			// The spare width is shared out across the columns. With the numbers above,
			// (240-19-192)/4 = 7 extra px per cell. A negative result is clamped to 0 below.
			addedLengthX = (Width - (int)(xRes*20) - (int)(xRes*50)*maxCoulmn)/maxCoulmn;
			addedLengthY = (Height - (int)(yRes*20) - (int)(yRes*40)*maxRow)/maxRow;
			
			if (addedLengthX < 0)
			{
				addedLengthX = 0;
			}
			if (addedLengthY < 0)
			{
				addedLengthY = 0;
			}
			// The photo size w and h depends on the added lengths, so placeholders and downloads
			// are redone only when those change.
			if (prevAddedLengthX != addedLengthX || prevAddedLengthY != addedLengthY)
			{
				this.loadImages();
			}
			prevAddedLengthX = addedLengthX;
			prevAddedLengthY = addedLengthY;

			xSpace = (Width - (int)(xRes*50 + addedLengthX)*maxCoulmn)/2;
			ySpace = (Height - PicoSplash.picoModel.reduceHeight - (int)(yRes*40 + addedLengthY)*maxRow)/2 ;

			Bitmap bm;
			Graphics tempGraphic;
		
			// Drawing goes to an offscreen bitmap that is copied in one step. Together with the
			// empty OnPaintBackground, this avoids flicker.
			bm = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
			tempGraphic = Graphics.FromImage(bm);

			//this is for clearing the screen otherwise the previous image will appear at the backgrond 
			//otherwise and will overlay on gridcells
			tempGraphic.FillRectangle(new SolidBrush(Color.White),this.ClientRectangle);
			
			int halfAdd;
			string taken;
			int textMid;
			int xi;
			int yi;
			// The highlight is drawn before the photos and names, so they appear on top of it.
			if(this.Focused)
			{
				xi = xSpace + selectedCoulmn *(int)(xRes*50 + addedLengthX);
				yi = ySpace +  selectedRow *(int)(yRes*40 + addedLengthY);

				if (drawUsers.Length > 0)
				{
					tempGraphic.FillRectangle(sbBack,xi,yi,(int)(xRes*50) + addedLengthX,(int)(yRes*40) + addedLengthY);
				}
			}
			int i;
			int j;
			yi = ySpace;
			for(i = 0 ; i < maxRow ; i++)
			{
				xi = xSpace;
				for(j = 0 ; j < maxCoulmn ; j++)
				{
					// The last row may be partly filled, so drawing stops at the final user.
					if (j + i*this.maxCoulmn >= this.drawUsers.Length)
					{
						break;
					}
					halfAdd = 0;
					textMid = 0;
					// The photo is centred horizontally within the 40-unit image area plus the
					// added width, and vertically within the 30-unit area plus the added height.
					if(((Image)drawImages[j + i*this.maxCoulmn]).Width < (int)(xRes*40 + addedLengthX))
					{
						halfAdd = (int)(xRes*40 + addedLengthX) - ((Image)drawImages[j + i*this.maxCoulmn]).Width;
						halfAdd /= 2;
					}
					if(((Image)drawImages[j + i*this.maxCoulmn]).Height < (int)(yRes*30 + addedLengthY))
					{
						textMid = (int)(yRes*30 + addedLengthY) - ((Image)drawImages[j + i*this.maxCoulmn]).Height;
						textMid /= 2;
					}
					tempGraphic.DrawImage((Image)drawImages[j + i*this.maxCoulmn],xi + (int)(xRes*5) + halfAdd,yi + (int)(yRes*1)  + textMid);

					taken = cutString(drawUsers[j + i*this.maxCoulmn].Name,titleFont,(int)(xRes*40));
					halfAdd = ((int)(xRes*40) - (int)tempGraphic.MeasureString(taken,titleFont).Width)/2;

					// The name sits on the bottom edge of the cell, one text height up.
					tempGraphic.DrawString(taken,this.titleFont, new SolidBrush(Color.Black), xi + (int)(xRes*5) + halfAdd,yi + (int)(yRes*40) + addedLengthY - this.textHeight);
					xi = xi + (int)(xRes*50 + addedLengthX);
				}
				yi = yi + (int)(yRes*40 + addedLengthY);
			}

			e.Graphics.DrawImage(bm,0,0);
			bm.Dispose();
			tempGraphic.Dispose();
		}

		/// <summary>
		/// This is left empty on purpose, because OnPaint fills the whole client area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) {}
		
		/// <summary>
		/// this method is to cut the string to make it one-liner
		/// </summary>
		/// <param name="str"></param>
		/// <param name="font"></param>
		/// <param name="w"></param>
		/// <returns></returns>
		public string cutString(string str,Font font,int w)
		{
			Graphics graphics = this.CreateGraphics();

			// Strings that fit are returned unchanged. Otherwise characters are added one at a
			// time, starting from 8, until the text plus "..." is too wide.
			if (w < (graphics.MeasureString(str,font)).Width)
			{
				string result = "";
				for(int i = 8 ; i < str.Length+1 ; i++)
				{
					result = str.Substring(0, i);
					if (w < (graphics.MeasureString(result + "...",font)).Width)
					{
						// Two characters are dropped before "..." is appended, which leaves a
						// margin inside the width w.
						result = result.Substring(0,result.Length - 2);
						result = result + "...";
						break; 
					}
				}
				graphics.Dispose();
				return result;
			}
			graphics.Dispose();
			return str;
		}

		/// <summary>
		///this method is to send a private message
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void sendPM_Click(object sender, EventArgs e)
		{
			// Sending a private message needs a signed-in user. Otherwise the sign-in form is
			// opened.
			if (PicoSplash.picoModel.dashBoard.userExist)
			{
				PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName,0,"Send Private Message", drawUsers[selectedRow*maxCoulmn + selectedCoulmn].Name);
			}
			else
			{
				MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"),PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
				PicoSplash.picoModel.InitiateSignIn();
			}
		}

		/// <summary>
		/// this method is to open the user profile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void userProfile_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			PicoSplash.picoModel.InitiateUserProfile(drawUsers[selectedRow*maxCoulmn + selectedCoulmn].Id,0,0);
			Cursor.Current = Cursors.Default;
        }

		/// <summary>
		/// this method is to open the user blog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        public void viewBlog_Click(object sender, EventArgs e)
        {
			Cursor.Current = Cursors.WaitCursor;

			HttpWebRequest request =  (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/" + this.drawUsers[selectedRow*maxCoulmn + selectedCoulmn].Id);

			HttpWebResponse response = (HttpWebResponse)request.GetResponse();

			Stream streamResponse = response.GetResponseStream();
			
			
			FileStream fileName;
			StreamWriter w;
			byte[] buffer = new byte[256];
			int bytesRead;
			string Result = "";

			

			// The REST response is saved to a temporary file and then parsed from there. The file
			// is overwritten on every call.
			fileName = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
			w = new StreamWriter(fileName);
			
			Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
			char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
			bytesRead = streamResponse.Read(buffer, 0, 256);
			
			while (bytesRead > 0)
			{
				Result = new String(chars, 0, utf8Decoder.GetChars(buffer, 0, bytesRead, chars, 0));
				w.Write(Result);
				bytesRead = streamResponse.Read(buffer, 0, 256);
			}     
			w.Close();
			fileName.Close();

			request.Abort();
			response.Close();//close the response



			XmlTextReader reader = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\XMLTemp.xml");//read the XML from server
			// With no resolver, external entities and DTDs in the response are not fetched.
			reader.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			reader.WhitespaceHandling = WhitespaceHandling.None;
			doc.Load(reader);//load the XML to the document object
			reader.Close();//close the XML Reader

			XmlNode node = doc.DocumentElement;//get the root element of the document
			XmlNodeList nodeList = node.SelectSingleNode("Blogs").SelectNodes("Blog");

			ArrayList blogArray = new ArrayList();
			for (int i = 0; i < nodeList.Count; i++)
			{
				BlogInfo bi = new BlogInfo();
				bi.BlogID = int.Parse(nodeList[i].Attributes["Id"].Value);
				bi.BlogName = nodeList[i].Attributes["Name"].Value;
				bi.BlogURL = nodeList[i].Attributes["Url"].Value;
				bi.BlogServiceProviderID = int.Parse(nodeList[i].Attributes["BlogServerProviderId"].Value);
				blogArray.Add(bi);
			}

			// When the user has more than one blog, a chooser is shown. With exactly one, that blog
			// opens directly in the viewer at the current month.
			if (blogArray.Count > 1)
			{
				PicoSplash.picoModel.InitiateUserBlogAccount(blogArray);
			}
			else if (blogArray.Count == 1)
			{
				this.Enabled = false;
				PicoSplash.picoModel.blogViewrYear = DateTime.Now.Year;
				PicoSplash.picoModel.blogViewrMonth = DateTime.Now.Month;
				
				PicoSplash.picoModel.targetBlog = new UserBlogInfo();
				PicoSplash.picoModel.targetBlog.blogUserName = ((BlogInfo)blogArray[0]).BlogName;
				PicoSplash.picoModel.targetBlog.blogId = ((BlogInfo)blogArray[0]).BlogID;

				PicoSplash.picoModel.InitiateBlogViewer();
				this.Enabled = true;
			}
			Cursor.Current = Cursors.Default;
		}
	}
}
