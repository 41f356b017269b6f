/*
 * Shows a splash image scaled to the screen while the shared model is built, then hands control to
 * the dashboard. The constructor creates the static picoModel and initializes its database, and
 * the Load handler then reads the splash image from that model's resources, so the model must
 * exist before Load runs. One timer tick, three seconds after start, tries to start an executable
 * beside the program, creates and shows the dashboard, and hides the splash.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PicoBlogger
{
	public class PicoSplash : PicoForm
	{
		/// <summary>
		/// Static so that every other form reaches this one model through PicoSplash.picoModel;
		/// each constructed splash replaces it.
		/// </summary>
		public static PicoModel picoModel;
		private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		public PicoSplash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			picoModel = new PicoModel();
			picoModel.InitiatePicoDB();

            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
            System.Diagnostics.Process updater = new System.Diagnostics.Process();
            try
            {
                //get the directory of the running exe and append the name of the helper process
                string directory=System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                // The executable is looked up in the same directory as this program's own module.
                updater.StartInfo.FileName = directory+"\\ZalriZaProcess.exe";
				updater.Start();
			}
			catch (System.ComponentModel.Win32Exception){}

            picoModel.dashBoard =new DashBoard();
            picoModel.dashBoard.Show();
			// Disabling the timer makes this handler run only once; the splash is hidden, not
			// closed.
			timer1.Enabled = false;
			Hide();
		}

		private void PicoSplash_Load(object sender, System.EventArgs e)
		{   
			if(pictureBox1!=null)
			{
				
				Bitmap b = new Bitmap((Image) picoModel.picoResourceManager.GetObject("Splash"));
				Size s;
				// Example: a 480x800 form and a 300-pixel-wide bitmap give min(min(480,800),300) =
				// 300, so the image is fitted into a 300x300 square.
				int minLength=System.Math.Min(System.Math.Min(this.Width,this.Height),b.Width);

				picoModel.CalculateWithAspectRatio(new Size(b.Width,b.Height), new Size(minLength,minLength), out s);
				pictureBox1.Size=s;
				// Centres the box on the form.
				pictureBox1.Location = new Point((this.Width-s.Width)/2,(this.Height-s.Height)/2);
				pictureBox1.Image = PicoModel.GetThumbnailImage(b, s.Width, s.Height);
				// The source bitmap is disposed once the thumbnail has been taken from it.
				b.Dispose();

			}
		}

		private void InitializeComponent()
		{
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();

            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(176, 220);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			
            this.timer1.Enabled = true;
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(176, 220);
            this.Controls.Add(this.pictureBox1);
            this.Name = "PicoSplash";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PicoSplash_Load);
             this.ResumeLayout(false);

		}
	}
}
