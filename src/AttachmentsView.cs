/*
 * Shows a post's attachments as a grid of thumbnails, maxCoulmn to a row, and lets the arrow keys
 * move a highlighted cell among them. add turns each MediaFile into a thumbnail scaled to fit one
 * cell and appends it to attachList, so a thumbnail's row-major index matches the file's place in
 * the model's arrayL, which Return and the key bounds read. The row count and the control's height
 * follow arrayL's count, while the painted thumbnails come from attachList. Moving past the top or
 * bottom of the grid hands focus to the parent form's text or tag controls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows;
namespace PicoBlogger
{
	public class AttachmentsView : System.Windows.Forms.Control
	{
		/// <summary>
		/// The arrow keys reach KeyDown, as on the device, instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		/// <summary>
		/// The form holding this grid: its Width and xRes set every cell size, and it receives the
		/// focus hand-offs and the attachment updates.
		/// </summary>
		private NewPostView parent=null;
		private SolidBrush sbBack, sbBlue;
		private Bitmap OffScreen;
		private Graphics gOffScreen;
		private Pen pen;
		private int imgWidth,imgHeight;
		/// <summary>
		/// Thumbnails in the order they were added, each already scaled to fit a cell; a
		/// thumbnail's index is row * maxCoulmn + column.
		/// </summary>
		private ArrayList attachList;
		/// <summary>
		/// The selected cell; currentCoulmn stays within 0..maxCoulmn-1.
		/// </summary>
		public int currentRow, currentCoulmn,maxCoulmn;
		private int currentNumRows;
		private int imgSeparator;
		private int mediaIndex;
		public ArrayList postionArray=new ArrayList();
		private int poss=-1;
		
		public AttachmentsView(NewPostView parent,int max)
		{
			this.maxCoulmn=max;
			// These first sizes make square cells across the full parent width; addImage and
			// OnPaint replace them with 4:3 cells inside a margin of 6*xRes.
			this.imgSeparator=(int)(5*parent.xRes);
			this.imgWidth=(parent.Width-(maxCoulmn+1)*imgSeparator)/maxCoulmn;
			this.imgHeight=(parent.Width-(maxCoulmn+1)*imgSeparator)/maxCoulmn;
			this.parent=parent;
			this.attachList=new ArrayList();

			this.Size =new Size(parent.Width-(int)(parent.xRes*4),0);
			this.BackColor=Color.FromArgb(235,235,235);
			this.sbBack=new SolidBrush(Color.White);
			this.sbBlue=new SolidBrush(SystemColors.ActiveCaption);
			this.pen=new Pen(Color.FromArgb(0x1995FF));
			
			this.GotFocus+=new EventHandler(AttachmentsView_GotFocus);
			this.KeyPress+=new KeyPressEventHandler(OnKeyPress);
		}

		public void reset()
		{
			// Rows are the item count divided by the columns, rounded up: 5 items in 3 columns
			// give 1 full row plus 1 partial, so 2 rows. The height adds a separator above each
			// row and one below the last.
			currentNumRows=PicoSplash.picoModel.arrayL.Count/maxCoulmn;
			if(PicoSplash.picoModel.arrayL.Count%maxCoulmn!=0){
				currentNumRows++;
			}
			this.Size= new Size(parent.Width-(int)(parent.xRes*6),currentNumRows*(imgHeight+imgSeparator)+imgSeparator);

		}
		protected override void OnPaint(PaintEventArgs e){
			reset();
			imgSeparator=(int)(5*parent.xRes);
			// Cells are 4:3, so a cell 60 pixels wide is 45 high.
			imgWidth=(parent.Width-(int)(6*parent.xRes)-(maxCoulmn+1)*imgSeparator)/maxCoulmn;
			imgHeight=3*imgWidth/4;
			// Set again because reset sized the control with the imgHeight from before this
			// recalculation.
			this.Size= new Size(parent.Width-(int)(parent.xRes*6),currentNumRows*(imgHeight+imgSeparator)+imgSeparator);
			
			// A new off-screen bitmap each paint, copied to the screen in one step and then
			// disposed; OnPaintBackground is empty so the background is not painted separately
			// first.
			OffScreen=new Bitmap(this.Width,this.Height);
			gOffScreen=Graphics.FromImage(OffScreen);
			gOffScreen.FillRectangle(sbBack,0,0,Width,Height);
			// The highlight is the selected cell grown by 2 pixels on each side and drawn before
			// the thumbnails, so it shows as a border around the selected one.
			if(Focused){
				gOffScreen.FillRectangle(sbBlue,currentCoulmn*(imgWidth+imgSeparator)+imgSeparator-2,currentRow*(imgHeight+imgSeparator)+imgSeparator-2,imgWidth+4,imgHeight+4);
			}
			int r=0;
			postionArray.Clear();
			for(int i=1;i<=currentNumRows;i++)
			{
				for(int j=1;j<=maxCoulmn;j++){
					// Cells past the last item in a partial final row stay empty. The count is
					// attachList's own: a view that cleanNewPost took off its form keeps getting
					// paints while the next composer fills the model's list.
					if(r<attachList.Count){
						// Thumbnails smaller than the cell are centred in it: a 40-wide thumbnail
						// in a 60-wide cell gets paddingX of 10.
						int paddingX=0,paddingY=0;
						if(((Image)attachList[r]).Width<imgWidth){
							paddingX=imgWidth-((Image)attachList[r]).Width;
							paddingX=paddingX/2;
						}
						if(((Image)attachList[r]).Height<imgHeight){
							paddingY=imgHeight-((Image)attachList[r]).Height;
							paddingY=paddingY/2;
						}
						// Each thumbnail is drawn whole at its own size, offset by the padding.
						Rectangle dest = new Rectangle( (j-1)*(imgWidth+imgSeparator)+imgSeparator+paddingX, (i-1)*(imgHeight+imgSeparator)+imgSeparator+paddingY, ((Image)attachList[r]).Width, ((Image)attachList[r]).Height );
						Rectangle source = new Rectangle( 0,0, ((Image)attachList[r]).Width,((Image)attachList[r]).Height );
						gOffScreen.DrawImage((Image)attachList[r],dest ,source,GraphicsUnit.Pixel);
						r++;
					}
				}
			}

			e.Graphics.DrawImage(OffScreen,0,0);
			OffScreen.Dispose();
			gOffScreen.Dispose();

			parent.updateTags();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent){
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode){
				case Keys.Down:
					// Down moves only when an item lies directly below in the same column;
					// otherwise focus passes to the form's tag control.
					if((currentRow+1)*maxCoulmn+currentCoulmn<PicoSplash.picoModel.arrayL.Count &&currentRow<currentNumRows){
						currentRow++;
						this.Invalidate();
					}
					else{
						parent.tagFocus();
					}
				break;
				case Keys.Up:
					// Up from the first row hands focus to the form's text control.
					if(currentRow>0){
						currentRow--;
						this.Invalidate();
					}
					else{
						this.parent.textFocus();
					}
				break;
				case Keys.Left:
					if(currentCoulmn>0){
						currentCoulmn--;
						this.Invalidate();
					}
					else if(currentRow>0){
						currentRow--;
						currentCoulmn=maxCoulmn-1;
						this.Invalidate();
					}
				break;
				case Keys.Right:
					// Right steps along the row while an item exists to the right; at the row's
					// end it goes to column 0 of the next row when the item under the current
					// column exists. With 6 items in 3 columns, row 0 column 2 fails the first
					// test, and index 5 exists, so the selection moves to row 1, column 0.
					if(currentRow*maxCoulmn+currentCoulmn+1<PicoSplash.picoModel.arrayL.Count&&currentCoulmn<maxCoulmn-1){
						currentCoulmn++;
						this.Invalidate();
					}
					else if((currentRow+1)*maxCoulmn+currentCoulmn<PicoSplash.picoModel.arrayL.Count&&currentRow<currentNumRows-1){
						currentRow++;
						currentCoulmn=0;
						this.Invalidate();
					}
				break;
				case Keys.Return:

				// Return previews the model's MediaFile at the selected index.
				PicoSplash.picoModel.InitiatePreviewMedia(((MediaFile)PicoSplash.picoModel.arrayL[currentRow*maxCoulmn+currentCoulmn]).fileName,((MediaFile)PicoSplash.picoModel.arrayL[currentRow*maxCoulmn+currentCoulmn]).type,0);
				break;
			}
		}

		public void add(MediaFile mf){
			// The thumbnail is appended first so reset and the form's updates see the new count.
			this.addImage(mf.fileName,mf.type);
			this.reset();
			parent.updateAttachments(true);
			parent.updateTags();
		}

		private void addImage(string fName, ThumbnailType type){
			// Same cell size as OnPaint, so the thumbnail is scaled to the cell it will be drawn
			// in.
			this.imgWidth=(parent.Width-(int)(6*parent.xRes)-(maxCoulmn+1)*imgSeparator)/maxCoulmn;
			this.imgHeight=3*imgWidth/4;
			Bitmap newImage=null;
			
			Size newSize;
			Image resizedImage;
			// Photos are read from disk and scaled; a missing file, or an exception while reading
			// or scaling, gives the ImageNotFound picture in its place.
			if(type==ThumbnailType.Photo){
				try{
					if(File.Exists(fName)){ 
						newImage= PicoModel.ReadBitmap(fName);			
						// CalculateWithAspectRatio fits the source size into the cell and returns
						// the result through newSize; only the scaled copy is kept and the full
						// bitmap is disposed.
						PicoSplash.picoModel.CalculateWithAspectRatio(new Size(newImage.Width,newImage.Height),new Size(imgWidth,imgHeight),out newSize); 
						resizedImage=PicoModel.GetThumbnailImage(newImage,newSize.Width,newSize.Height);
						attachList.Add(resizedImage);
						newImage.Dispose(); newImage=null;
					}else{
						newImage=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
						PicoSplash.picoModel.CalculateWithAspectRatio(new Size(newImage.Width,newImage.Height),new Size(imgWidth,imgHeight),out newSize);
						resizedImage=PicoModel.GetThumbnailImage(newImage,newSize.Width,newSize.Height);
						attachList.Add(resizedImage);
						newImage.Dispose(); newImage=null;
					}

				}catch(OutOfMemoryException e){
					if(newImage!=null){
					newImage.Dispose();}
					newImage=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					PicoSplash.picoModel.CalculateWithAspectRatio(new Size(newImage.Width,newImage.Height),new Size(imgWidth,imgHeight),out newSize);
					resizedImage=PicoModel.GetThumbnailImage(newImage,newSize.Width,newSize.Height);
					attachList.Add(resizedImage);
					newImage.Dispose(); newImage=null;
				}
				catch(Exception e){
					if(newImage!=null){
						newImage.Dispose();
					}
					newImage=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
					PicoSplash.picoModel.CalculateWithAspectRatio(new Size(newImage.Width,newImage.Height),new Size(imgWidth,imgHeight),out newSize);
					resizedImage=PicoModel.GetThumbnailImage(newImage,newSize.Width,newSize.Height);
					attachList.Add(resizedImage);
					newImage.Dispose(); newImage=null;
				}
			}else
			{	
				// Other types use a stock icon from the resources, and an unknown type uses
				// ImageNotFound, each scaled the same way as a photo.
				if(type==ThumbnailType.Generic){
					newImage= new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Generic"));
				}
				else if(type==ThumbnailType.Video){
					newImage=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Video"));
				}
				else if(type==ThumbnailType.Audio){
					newImage=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("Audio"));
				}
				else{
					newImage=new Bitmap((Image)PicoSplash.picoModel.picoResourceManager.GetObject("ImageNotFound"));
				}
				PicoSplash.picoModel.CalculateWithAspectRatio(new Size(newImage.Width,newImage.Height),new Size(imgWidth,imgHeight),out newSize);
				resizedImage=PicoModel.GetThumbnailImage(newImage,newSize.Width,newSize.Height);
				attachList.Add(resizedImage);
				newImage.Dispose(); newImage=null;
			}
			
		}

		

		public void remove(){
			// Removal acts only while the grid has focus, on the selected thumbnail. The selection
			// moves one cell back, wrapping to the end of the row above, and an empty list tells
			// the form that no attachments remain.
			if(Focused){
				attachList.RemoveAt(currentRow*maxCoulmn+currentCoulmn);
						if(attachList.Count>0){
							if(currentCoulmn>0){
								currentCoulmn--;
							}
							else if(currentRow>0){
								currentCoulmn=maxCoulmn-1;
								currentRow--;
							}
						}
						else{
							parent.updateAttachments(false);
						}
				reset();
				this.Invalidate();
			}
		}
		

		
		

		public int getCurrentPostion()
		{
			// Row-major index: row 1, column 2 with 3 columns gives 5.
			return currentRow*maxCoulmn+currentCoulmn;
		}

		public void clear(){
			// Empties the thumbnails and the selection; the model's list and the control's size
			// are left as they are.
			currentRow=0;
			currentCoulmn=0;
			attachList.Clear();
		}

		private void OnKeyPress(object sender,KeyPressEventArgs ke)
		{
			// Key char 27 is Escape: it hides the form and runs its cancel handler through the
			// control's Parent.
			if((int)ke.KeyChar==27)
			{
				ke.Handled=true;
				parent.Hide();
				((NewPostView)this.Parent).Cancel_Click(null,null);
			}
		}

		private void AttachmentsView_GotFocus(object sender, EventArgs e)
		{
			// Scrolls the form so the grid is in view when it takes focus.
			parent.ensureVisible(this);
		}

		private void PreviewMenu_Click(object sender, System.EventArgs e)
		{
				PicoSplash.picoModel.InitiatePreviewMedia(((MediaFile)PicoSplash.picoModel.arrayL[mediaIndex]).fileName,((MediaFile)PicoSplash.picoModel.arrayL[mediaIndex]).type,0);
		}
	}
}
