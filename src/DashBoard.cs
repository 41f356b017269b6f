/*
 * Runs the main screen of a Windows CE blogging client. It shows a paged grid of recent posts, or
 * of recent videos, fetched from a REST service, with a bottom toolbar of image buttons, a pager
 * strip and a hint bubble that appears shortly after a toolbar button takes focus. The constructor
 * starts two loopback TCP listeners for notices from a local helper process. Grid loads run on
 * worker threads and pass each screen change back through Invoke. Most state is shared through
 * PicoSplash.picoModel, and the form needs InitializeComponent before UpdateUI and gridList before
 * any load thread starts.
 */
namespace PicoBlogger
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Threading;
	using System.Data;
	using System.Collections;
	using System.Windows.Forms;
	using System.Net;
    using System.Net.Sockets;
    using System.Text;
  
	using Microsoft.Win32;
	using System.Reflection;
	using System.Resources;
	using System.Xml;
    using PicoBlogger.picobloggerWebService; 
	/// <summary>
	/// Several fields are public, and the sign-out handler reaches this same form through
	/// PicoSplash.picoModel.dashBoard, so the model holds a reference to it and other code can
	/// change its menus and flags.
	/// </summary>
	public class DashBoard : PicoForm
	{
        private readonly SolidBrush bActiveControl = new SolidBrush(SystemColors.Control);
        private readonly SolidBrush bActiveControlD = new SolidBrush(Color.Blue);
        private readonly SolidBrush bActiveControlV = new SolidBrush(Color.Red);
        /// <summary>
        /// Dashboard pager colour: it fills the selected arrow box and draws the page text and the
        /// unselected arrows when HomePageIndex is 0.
        /// </summary>
        private readonly SolidBrush bActiveShowD = new SolidBrush(SystemColors.ActiveCaption);
        /// <summary>
        /// White brush for every arrow and the page text in the video board pager, where the
        /// background is black.
        /// </summary>
        private readonly SolidBrush bActiveShowV = new SolidBrush(Color.White);
        /// <summary>
        /// Lines of the hint bubble, rebuilt by setTextLines from the hint fields on gridList.
        /// panel2_Paint draws entry 0 in bold and the rest below it, and it reads entry 0 without a
        /// check, so the list must hold at least one line whenever the bubble is painted.
        /// </summary>
        private readonly ArrayList textLines = new ArrayList();
        private readonly Font textFont = new Font(FontFamily.GenericSerif, 8, FontStyle.Regular);
        private readonly Font titleFont = new Font(FontFamily.GenericSerif, 8, FontStyle.Bold);
        /// <summary>
        /// Anchor of the hint bubble, set to the centre of the toolbar button that just took focus.
        /// showLabel compares it with the form's centre to decide which way the bubble grows.
        /// </summary>
        public Point imagePostion = new Point(0, 0);
        /// <summary>
        /// The single byte written as an acknowledgement on every loopback socket, both when
        /// answering the listeners' senders and when notifying other local ports.
        /// </summary>
        private byte semaphore = Convert.ToByte('T');
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        public System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem18;
        public System.Windows.Forms.MenuItem signoutMenu;
        private System.Windows.Forms.MenuItem menuItem6;
        public System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.MenuItem menuItem23;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        public System.Windows.Forms.MenuItem menuItem12;
        public System.Windows.Forms.MenuItem menuItem13;
        public System.Windows.Forms.MenuItem menuItem22;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem24;
        private System.Windows.Forms.MenuItem menuItem27;
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.MenuItem menuItem20;
        private Thread AppRunning;
        private Thread DownLoadCheck;
        private Thread UpdateThread;
        public GridList gridList;
        public System.Windows.Forms.Timer timerLoadPost;
        public int selectedIndex;
        public string myDocumentsPath;
        public Bitmap orgBack;
        /// <summary>
        /// Grid rows and columns, computed from the form size in the constructor; their product is
        /// the number of posts requested per page.
        /// </summary>
        private int maxRows;
        private int maxCoulmn;
        /// <summary>
        /// Spare pixels left over per cell once the whole cells fit; loadGridListImages adds them
        /// to the thumbnail width and height it asks the server for.
        /// </summary>
        public int addedLengthX;
        public int addedLengthY;
        public System.Windows.Forms.Timer t;
        /// <summary>
        /// Size of the hint bubble. showLabel first sets it to the space available in one direction
        /// from the anchor, then shrinks it to fit the text.
        /// </summary>
        public int maxHeight;
        public int maxWidth;
        /// <summary>
        /// Ticks of timer t counted since the last focus move; each toolbar key handler resets it
        /// to 0 before starting t again.
        /// </summary>
        public int timerCheck;
        public int reduceHeight;
        public int aPageSize;
        public bool userExist;
        private CustomWaiting waitBox;
        /// <summary>
        /// 0 for the dashboard board and 1 for the video board. It selects the request URL, the
        /// page total, the colours, the button images and whether Downloads and Comments are shown.
        /// </summary>
        public int HomePageIndex;
        /// <summary>
        /// Side length of each square toolbar button, also used as the toolbar height and as the
        /// wait box height.
        /// </summary>
        public int minmumWidth;
        /// <summary>
        /// Scale factors equal to DPI / 100, so 96 dpi gives 0.96. Layout lengths are written as
        /// nominal units times these factors and then truncated to int.
        /// </summary>
        private float xRes;
        private float yRes;
        /// <summary>
        /// Written on the load thread just before each Invoke and read by the wait box handlers on
        /// the UI thread; the values are "Downloading", "Loading" and "Error".
        /// </summary>
        private string stateNow;
        /// <summary>
        /// These three are written by the download listener thread and read by showPreview on the
        /// UI thread, which runs through Invoke right after they are set.
        /// </summary>
        private string downloadFilePath;
        private int downloadPostId;
        private ThumbnailType downLoadType;
        /// <summary>
        /// Client for the web service; checkForUpdate replaces it with a new instance on its own
        /// thread.
        /// </summary>
        private PicoWebservice30 pico;
        /// <summary>
        /// 2 and 3 mark the pager's "&lt;&lt;" and "&gt;&gt;" boxes as selected; 0 is set on
        /// returning to the grid or the toolbar, and 1 after activation or sign-out.
        /// </summary>
        public int selectedControlIndex;
        /// <summary>
        /// Pager strip above the toolbar; it is shown only when the grid has more than one page.
        /// </summary>
        public customPanel panel3;
        private bool abortDownloading;
        /// <summary>
        /// Toolbar image buttons. drawImageString names the image to paint: a "_on" suffix marks
        /// the focused state and a "V" prefix marks the video board variant.
        /// </summary>
        private readonly CustomImageBox Comments = new CustomImageBox();
        private readonly CustomImageBox Popular = new CustomImageBox();
        private readonly CustomImageBox Search = new CustomImageBox();
        private readonly CustomImageBox Downloads = new CustomImageBox();
        public CustomImageBox newPost = new CustomImageBox();
        public CustomImageBox HomePage = new CustomImageBox();
        /// <summary>
        /// Background strip behind the toolbar buttons; the constructor sends it to the back so the
        /// buttons draw over it.
        /// </summary>
        private readonly CustomImageBox mainToolBare = new CustomImageBox();
        private readonly SolidBrush bDash = new SolidBrush(Color.White);
        private readonly Pen pDash = new Pen(Color.LightGray);
        private readonly SolidBrush bVideo = new SolidBrush(Color.White);
        private readonly Pen pVideo = new Pen(Color.Gray);
        // MAX_PATH on Windows CE
        private const int MaxDownloadPathLength = 260;
        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the menu tree and the two designer panels. The Sign In/Sign Out item is wired to
        /// menuItem6_Click, while the invite item is wired to menuItem6_Click_1. timer1 starts
        /// enabled at 3000 ms, and the constructor replaces that interval later. Both Activated and
        /// GotFocus go to DashBoard_Activated.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem27 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.signoutMenu = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Exit";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem23);
            this.menuItem2.MenuItems.Add(this.menuItem12);
            this.menuItem2.MenuItems.Add(this.menuItem22);
            this.menuItem2.MenuItems.Add(this.menuItem13);
            this.menuItem2.MenuItems.Add(this.menuItem14);
            this.menuItem2.MenuItems.Add(this.menuItem6);
            this.menuItem2.MenuItems.Add(this.signoutMenu);
            this.menuItem2.MenuItems.Add(this.menuItem8);
            this.menuItem2.Text = "Options";
            // 
            // menuItem23
            // 
            this.menuItem23.MenuItems.Add(this.menuItem3);
            this.menuItem23.MenuItems.Add(this.menuItem9);
            this.menuItem23.MenuItems.Add(this.menuItem27);
            this.menuItem23.Text = "Go to";
            // 
            // menuItem3
            // 
            this.menuItem3.MenuItems.Add(this.menuItem10);
            this.menuItem3.MenuItems.Add(this.menuItem11);
            this.menuItem3.Text = "My profile";
            // 
            // menuItem10
            // 
            this.menuItem10.Text = "View";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Text = "Edit";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "My Blogs";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click_1);
            // 
            // menuItem27
            // 
            this.menuItem27.Text = "Fans";
            this.menuItem27.Click += new System.EventHandler(this.menuItem27_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.MenuItems.Add(this.menuItem4);
            this.menuItem12.MenuItems.Add(this.menuItem5);
            this.menuItem12.Text = "My posts";
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Outbox";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Drafts";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem22
            // 
            this.menuItem22.Text = "My inbox";
            this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.MenuItems.Add(this.menuItem17);
            this.menuItem13.MenuItems.Add(this.menuItem19);
            this.menuItem13.Text = "My feeds";
            // 
            // menuItem17
            // 
            this.menuItem17.Text = "Comment";
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Text = "Post";
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.MenuItems.Add(this.menuItem15);
            this.menuItem14.MenuItems.Add(this.menuItem16);
            this.menuItem14.MenuItems.Add(this.menuItem18);
            this.menuItem14.MenuItems.Add(this.menuItem20);
            this.menuItem14.Text = "Settings";
            // 
            // menuItem15
            // 
            this.menuItem15.Text = "Application";
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Text = "Posting";
            this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Text = "Download";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItem20
            // 
            this.menuItem20.Text = "Autoblogger";
            this.menuItem20.Click += new System.EventHandler(this.menuItem20_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Invite a friend";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click_1);
            // 
            // signoutMenu
            // 
            this.signoutMenu.Text = "Sign In";
            this.signoutMenu.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.MenuItems.Add(this.menuItem7);
            this.menuItem8.MenuItems.Add(this.menuItem24);
            this.menuItem8.Text = "Help";
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "About";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem24
            // 
            this.menuItem24.Text = "Check for Update";
            this.menuItem24.Click += new System.EventHandler(this.menuItem24_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(176, 177);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(3, 135);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(234, 26);
            this.panel2.Visible = false;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // DashBoard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "DashBoard";
            this.Text = "DashBoard";
            this.Activated += new System.EventHandler(this.DashBoard_Activated);
            this.GotFocus += new System.EventHandler(this.DashBoard_Activated);
            this.Load += new System.EventHandler(this.DashBoard_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Reads or creates the settings, starts the listener threads, lays out every control from
        /// the screen DPI and size, applies the board chosen in settings and starts the first grid
        /// load. The order matters: the menu items must exist before UpdateUI and before the
        /// signed-in block changes them, and gridList must exist before the load thread starts.
        /// </summary>
        public DashBoard()
        {
            this.pico = new PicoWebservice30();
            this.panel3 = new customPanel();
            this.panel3.Visible = false;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            this.panel3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.panel3_KeyDown);
            this.timerLoadPost = new System.Windows.Forms.Timer();
            this.timerLoadPost.Interval = 1500;
            this.timerLoadPost.Tick += new EventHandler(this.timerLoadPost_Tick);

            // initial settings
            if (!PicoSplash.picoModel.picoDb.readSettings())
            {
                // Defaults used when no stored settings can be read. RetrieveHomePageTimer of
                // 900000 ms reloads the grid every 15 minutes, and UpdateTimer 0 turns off the
                // startup update check, which also keeps the empty timeToCheckUpdate from ever
                // being parsed. The sign-out handler writes the same values, so the two lists must
                // change together.
                PicoSplash.picoModel.show = false;
                PicoSplash.picoModel.DefaultBlogAccountIndex = -1;
                PicoSplash.picoModel.loadingString = "null";
                PicoSplash.picoModel.subscriptionTimer = 0;
                PicoSplash.picoModel.downloadsPath = "\\MyPicoDownloads\\";
                PicoSplash.picoModel.DownloadNotification = true;
                PicoSplash.picoModel.UpdateTimer = 0;
                PicoSplash.picoModel.homeboard = "Dashboard";
                PicoSplash.picoModel.timeToCheckUpdate = "";
                PicoSplash.picoModel.RetrieveHomePageTimer = 900000;
                PicoSplash.picoModel.AutoBlogger = false;
                // Saving right away means the next start reads these values instead of taking this
                // branch again.
                PicoSplash.picoModel.picoDb.saveSettings();
            }
            
            // Feed notices arrive on loopback port 15032 and download notices on 15037. Both
            // threads start before InitializeComponent and stay up until aborted, except that
            // checkApplication also stops after a socket or parse error.
            this.AppRunning = new Thread(new ThreadStart(this.checkApplication));
            this.AppRunning.Start();
            this.DownLoadCheck = new Thread(new ThreadStart(this.checkDownLoadNumber));
            this.DownLoadCheck.Start();
            // The signed-in state of the whole form comes from whether stored user info could be
            // read.
            this.userExist = PicoSplash.picoModel.picoDb.ReadUserInfo();
            PicoSplash.picoModel.picoDb.ReadBlogAccounts();
            PicoSplash.picoModel.picoDb.ReadBlogServiceProviders();
            
            // Hint timer: at 500 ms per tick, t_Tick shows the bubble on tick 2, about 1 s after a
            // focus move, and hides it on tick 8, about 4 s after.
            t = new System.Windows.Forms.Timer();
            t.Interval = 500;
            t.Tick += new EventHandler(this.t_Tick);

            // The folder of the running executable, not the user's documents. The DashBoard
            // subfolder created below receives the XML page that loadPosts downloads.
            myDocumentsPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            Directory.CreateDirectory(this.myDocumentsPath + "\\\\DashBoard");

            // Example: a 96 dpi screen gives xRes and yRes of 0.96.
            Graphics g = this.CreateGraphics();
            this.xRes = g.DpiX / 100;
            this.yRes = g.DpiY / 100;
            g.Dispose();

            // These values use the form's size before it is resized to the screen. They are
            // computed again further down, and only that second result reaches GridList. Example
            // at 0.96: a width of 240 gives (240 - 19) / 48 = 4 columns.
            this.maxCoulmn = (this.Width - (int)(this.xRes * 20)) / (int)(this.xRes * 50);
            this.maxRows = (this.Height - (int)(this.yRes * 56) - PicoSplash.picoModel.reduceHeight) / (int)(this.yRes * 40);
            this.addedLengthX = (this.Width - (int)(this.xRes * 20) - (int)(this.xRes * 50) * this.maxCoulmn) / this.maxCoulmn;
            // Rows reserve 56 nominal units plus reduceHeight at the bottom here; the second
            // calculation below reserves 33.
            this.addedLengthY = (this.Height - (int)(this.yRes * 56) - PicoSplash.picoModel.reduceHeight - (int)(this.yRes * 40) * this.maxRows) / this.maxRows;
            // Must run before UpdateUI, which sets menu texts, and before panel1 gets its
            // controls.
            this.InitializeComponent();
            this.UpdateUI();

            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(mainToolBare);

            // Replaces the designer interval of 3000 ms, so with the default setting timer1_Tick
            // reloads the current page every 15 minutes.
            timer1.Interval = (int)PicoSplash.picoModel.RetrieveHomePageTimer;


            // Signed in: the personal menus become usable and the sign-in item turns into
            // sign-out.
            if (userExist)
            {
                signoutMenu.Text = "Sign Out";
                menuItem23.Enabled = true;
                menuItem12.Enabled = true;
                menuItem22.Enabled = true;
                menuItem13.Enabled = true;
                menuItem14.Enabled = true;

                PicoSplash.picoModel.picoDb.ReadUserInfo();
                PicoSplash.picoModel.picoDb.readSettings();
                // The startup update check runs only when an interval is set and the stored
                // next-check date has been reached.
                if (PicoSplash.picoModel.UpdateTimer > 0)
                {
                    // timeToCheckUpdate is written by checkForUpdate as a short date, so it parses
                    // to midnight of that day; a result at or below 0 means that moment has
                    // passed.
                    DateTime oldupdate = DateTime.Parse(PicoSplash.picoModel.timeToCheckUpdate);
                    if (oldupdate.CompareTo(DateTime.Now) <= 0)
                    {
                        this.UpdateThread = new Thread(new ThreadStart(this.checkForUpdate));
                        this.UpdateThread.Start();
                    }
                }
            }
            else
            {
                // Not signed in: the list of blog service providers is fetched in the background,
                // so the sign-in screen can offer it.
                Thread blogserThread = new Thread(new ThreadStart(this.loadAllBlogSer));
                blogserThread.Start();
                signoutMenu.Text = "Sign In";
                menuItem23.Enabled = false;
                menuItem12.Enabled = false;
                menuItem22.Enabled = false;
                menuItem13.Enabled = false;
                menuItem14.Enabled = false;
                // Autoblogging is switched off while nobody is signed in.
                PicoSplash.picoModel.AutoBlogger = false;
            }


            // Each toolbar button swaps its image on focus changes and moves focus on arrow keys.
            // The image names set here are overwritten by the board choice below.
            HomePage.drawImageString = "backtodashboard";
            HomePage.KeyDown += new KeyEventHandler(this.HomePage_KeyDown);
            HomePage.GotFocus += new System.EventHandler(this.HomePage_GotFocus);
            HomePage.LostFocus += new System.EventHandler(this.HomePage_LostFocus);

            newPost.drawImageString = "New";
            newPost.KeyDown += new KeyEventHandler(this.newPost_KeyDown);
            newPost.GotFocus += new System.EventHandler(this.newPost_GotFocus);
            newPost.LostFocus += new System.EventHandler(this.newPost_LostFocus);

            Downloads.drawImageString = "Download";
            Downloads.KeyDown += new KeyEventHandler(this.Downloads_KeyDown);
            Downloads.GotFocus += new System.EventHandler(this.Downloads_GotFocus);
            Downloads.LostFocus += new System.EventHandler(this.Downloads_LostFocus);

            Search.drawImageString = "Search";
            Search.KeyDown += new KeyEventHandler(this.Search_KeyDown);
            Search.GotFocus += new System.EventHandler(this.Search_GotFocus);
            Search.LostFocus += new System.EventHandler(this.Search_LostFocus);

            Popular.drawImageString = "Popular";
            Popular.KeyDown += new KeyEventHandler(this.Popular_KeyDown);
            Popular.GotFocus += new System.EventHandler(this.Popular_GotFocus);
            Popular.LostFocus += new System.EventHandler(this.Popular_LostFocus);

            Comments.drawImageString = "Comment";
            Comments.KeyDown += new KeyEventHandler(this.Comments_KeyDown);
            Comments.GotFocus += new System.EventHandler(this.Comments_GotFocus);
            Comments.LostFocus += new System.EventHandler(this.Comments_LostFocus);

            // The homeboard setting picks the board shown at start. The same two sets of values
            // appear in HomePage_KeyDown, which switches boards later.
            if (PicoSplash.picoModel.homeboard == "Dashboard")
            {
                HomePage.drawImageString = "backtodashboard";
                HomePage.Invalidate();
                HomePageIndex = 0;
                newPost.drawImageString = "New";
                newPost.Invalidate();
                Search.drawImageString = "Search";
                Search.Invalidate();
                Popular.drawImageString = "Popular";
                Popular.Invalidate();
                Downloads.Visible = true;
                Comments.Visible = true;
                if (userExist)
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("DashboardStr") + " - Hi " + PicoSplash.picoModel.userName + ",";
                }
                else
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("DashboardStr");
                }
                this.panel1.BackColor = Color.White;
                mainToolBare.drawImageString = "toolbar_bg";
            }
            else
            {
                // Video board: the buttons get their "V" images, Downloads and Comments are
                // hidden, and the background turns black.
                HomePage.drawImageString = "backtovideo";
                HomePage.Invalidate();
                newPost.drawImageString = "VNew";
                newPost.Invalidate();
                Search.drawImageString = "VSearch";
                Search.Invalidate();
                Popular.drawImageString = "VPopular";
                Popular.Invalidate();
                HomePageIndex = 1;
                Downloads.Visible = false;
                Comments.Visible = false;
                if (userExist)
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("VideoboardStr") + " - Hi " + PicoSplash.picoModel.userName + ",";

                }
                else
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("VideoboardStr");
                }
                this.panel1.BackColor = Color.Black;
                mainToolBare.drawImageString = "Vtoolbar_bg";
            }
            // All six buttons sit on panel1 above the toolbar strip. The BringToFront calls below
            // fix their z-order over mainToolBare.
            this.newPost.BackColor = Color.Transparent;
            this.panel1.Controls.Add(Comments);
            this.panel1.Controls.Add(Popular);
            this.panel1.Controls.Add(Search);
            this.panel1.Controls.Add(Downloads);
            this.panel1.Controls.Add(this.newPost);
            this.panel1.Controls.Add(HomePage);

            this.mainToolBare.SendToBack();
            this.Comments.BringToFront();
            this.Popular.BringToFront();
            this.Search.BringToFront();
            this.Downloads.BringToFront();
            this.newPost.BringToFront();
            this.HomePage.BringToFront();
            // The wait box takes the toolbar's place while a page loads and stays hidden and idle
            // until showWaitingDialog.
            this.waitBox = new CustomWaiting(HomePageIndex);
            this.waitBox.startAnimation.Enabled = false;
            this.waitBox.Visible = false;
            this.panel1.Controls.Add(this.waitBox);

            // The form fills the screen's working area below its own top edge, so the grid values
            // are computed again from this final size.
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;

            // Example at 0.96 with width 240 and height 268: 4 columns, (268 - 31 - reduceHeight)
            // / 38 rows, and addedLengthX of (221 - 192) / 4 = 7 pixels per cell.
            this.maxCoulmn = (this.Width - (int)(this.xRes * 20)) / (int)(this.xRes * 50);
            this.maxRows = (this.Height - (int)(this.yRes * 33) - PicoSplash.picoModel.reduceHeight) / (int)(this.yRes * 40);
            this.addedLengthX = (this.Width - (int)(this.xRes * 20) - (int)(this.xRes * 50) * this.maxCoulmn) / this.maxCoulmn;
            this.addedLengthY = (this.Height - (int)(this.yRes * 33) - PicoSplash.picoModel.reduceHeight - (int)(this.yRes * 40) * this.maxRows) / this.maxRows;

            // The grid gets the final rows and columns; its third argument is 23 nominal units
            // scaled by yRes.
            this.gridList = new GridList(this, this.maxRows, this.maxCoulmn, (int)(this.yRes * 23));

            this.gridList.addedHeight = 0;
            // The grid leaves 33 nominal units plus reduceHeight free at the bottom for the pager
            // strip and the toolbar.
            this.gridList.Size = new Size(this.Width, this.Height - (int)(this.yRes * 33) - PicoSplash.picoModel.reduceHeight);
            this.gridList.Location = new Point(0, 0);

            // First page load. It runs off the UI thread and needs gridList, which was created
            // above.
            Thread openthread = new Thread(new ThreadStart(this.loadGridListImages));
            openthread.Start();

            this.panel1.Controls.Add(this.gridList);

            // The button side is the smaller of one seventh of the width less 40 units, and 30
            // units. Example at 0.96 with width 240: min((240 - 38) / 7, 28) = min(28, 28) = 28
            // pixels.
            minmumWidth = Math.Min((this.Width - (int)(this.yRes * 40)) / 7, (int)(this.yRes * 30));

            // The pager strip sits right above the toolbar, with a margin of 5 units on each side
            // and a height of reduceHeight plus 6 units.
            this.panel3.Size = new Size(this.Width - 2 * (int)(this.xRes * 5), PicoSplash.picoModel.reduceHeight + (int)(6 * this.yRes));
            this.panel3.Location = new Point((int)(this.xRes * 5), this.Height - PicoSplash.picoModel.reduceHeight - (int)(6 * this.yRes) - minmumWidth);
            this.panel3.Invalidate();

            this.mainToolBare.Location = new Point(0, this.Height - minmumWidth);
            this.mainToolBare.Size = new Size(this.Width, minmumWidth);

            this.newPost.Size = new Size(minmumWidth, minmumWidth);
            this.Downloads.Size = new Size(minmumWidth, minmumWidth);
            this.Search.Size = new Size(minmumWidth, minmumWidth);
            this.Popular.Size = new Size(minmumWidth, minmumWidth);
            this.Comments.Size = new Size(minmumWidth, minmumWidth);

            // Buttons are placed left to right with a 3-unit gap. Example at 0.96 with a side of
            // 28: x = 21, 51, 81, 111 and 141 for New, Search, Popular, Comments and Downloads.
            int h1 = this.Height - minmumWidth;
            int w1 = (int)(this.yRes * 22);
            this.newPost.Location = new Point(w1, h1);
            w1 = w1 + (int)(this.yRes * 3) + minmumWidth;
            this.Search.Location = new Point(w1, h1);
            w1 = w1 + (int)(this.yRes * 3) + minmumWidth;
            this.Popular.Location = new Point(w1, h1);
            w1 = w1 + (int)(this.yRes * 3) + minmumWidth;
            this.Comments.Location = new Point(w1, h1);
            w1 = w1 + (int)(this.yRes * 3) + minmumWidth;
            this.Downloads.Location = new Point(w1, h1);

            // The board-switch button is a narrow 10-unit strip at the left edge of the toolbar.
            this.HomePage.Location = new Point(0, this.Height - minmumWidth);
            this.HomePage.Size = new Size((int)(this.xRes * 10), minmumWidth);

            this.panel1.Width = this.Width;
            this.panel1.Height = this.Height;
            this.panel1.Invalidate();


            // gridList was assigned above, so the grid takes the initial focus.
            if (this.gridList != null)
            {
                this.gridList.Focus();
                this.gridList.Invalidate();
            }
            else
            {
                this.HomePage.Focus();
                this.HomePage.Invalidate();
            }
        }
        /// <summary>
        /// Builds a one-photo post from the newest file in the device picture folder, choosing by
        /// CreationTime. With the folder missing or empty there is nothing to post, and nothing
        /// opens. The other three showNewPost handlers differ only in the folder and in the post
        /// type.
        /// </summary>
        private void showNewPost1(object sender, System.EventArgs e)
        {
            if (!Directory.Exists("\\My Documents\\My Pictures"))
                return;
            string[] files = Directory.GetFiles("\\My Documents\\My Pictures");
            if (files.Length == 0)
                return;
            // The newest file is chosen by CreationTime, and on a tie the earlier entry in the
            // listing is kept. Example: with creation times 10:00, 12:00 and 11:00, the second
            // file is chosen.
            int i = 0;
            string thePath = files[0];
            FileInfo thefileInfo = new FileInfo(thePath);
            for (i = 1; i < files.Length; i++)
            {
                FileInfo fileInfo = new FileInfo(files[i]);
                if (fileInfo.CreationTime.CompareTo(thefileInfo.CreationTime) > 0)
                {
                    thePath = files[i];
                    thefileInfo = new FileInfo(thePath);
                }
            }
            UserPostInfo anewPost = new UserPostInfo();
            anewPost.attachmentPaths = new ArrayList();
            anewPost.attachmentPaths.Add(thePath);
            anewPost.body = "";
            // The creation time is the current UTC time formatted by DateTime.ToString, and the
            // title may reuse it below.
            anewPost.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
            anewPost.postType = ThumbnailType.Photo;
            anewPost.published = true;
            anewPost.showOnPico = PicoSplash.picoModel.show;
            anewPost.tags = "";
            // The account index stored here is overwritten by the real blog id below whenever an
            // account exists.
            anewPost.targetBlogID = PicoSplash.picoModel.DefaultBlogAccountIndex;
            // DefaultMoblogTitle picks the title: "DateTime" uses the creation string, "File Name"
            // uses the full path, and any other value leaves it empty.
            if (PicoSplash.picoModel.DefaultMoblogTitle == "DateTime")
            {
                anewPost.titel = anewPost.creationTime;
            }
            else if (PicoSplash.picoModel.DefaultMoblogTitle == "File Name")
            {
                anewPost.titel = thePath;
            }
            else
            {
                anewPost.titel = "";
            }

            // The default account is used when one is set; an index of -1 falls back to the first
            // account in the list.
            if (PicoSplash.picoModel.BlogAccountsArray.Count > 0)
            {
                if (PicoSplash.picoModel.DefaultBlogAccountIndex != -1)
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogID;

                    // For service provider 100 the user's own sign-in password is sent; accounts
                    // at other providers keep their own password.
                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).Password;
                    }
                }
                else
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogID;

                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).Password;
                    }
                }


                PicoSplash.picoModel.InitiateNewPost(anewPost, false, false, null, 0);
            }
            else
            {
                // Nothing is posted without a blog account; the post built above is dropped.
                MessageBox.Show("create blog account first", "Picostation", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Same flow as showNewPost1, for the device's My Videos folder, with the post marked as
        /// Video.
        /// </summary>
        private void showNewPost2(object sender, System.EventArgs e)
        {
            if (!Directory.Exists("\\My Documents\\My Videos"))
                return;
            string[] files = Directory.GetFiles("\\My Documents\\My Videos");
            if (files.Length == 0)
                return;
            int i = 0;
            string thePath = files[0];
            FileInfo thefileInfo = new FileInfo(thePath);
            for (i = 1; i < files.Length; i++)
            {
                FileInfo fileInfo = new FileInfo(files[i]);
                if (fileInfo.CreationTime.CompareTo(thefileInfo.CreationTime) > 0)
                {
                    thePath = files[i];
                    thefileInfo = new FileInfo(thePath);
                }
            }

            UserPostInfo anewPost = new UserPostInfo();
            anewPost.attachmentPaths = new ArrayList();
            anewPost.attachmentPaths.Add(thePath);
            anewPost.body = "";
            anewPost.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
            anewPost.postType = ThumbnailType.Video;
            anewPost.published = true;
            anewPost.showOnPico = PicoSplash.picoModel.show;
            anewPost.tags = "";
            anewPost.targetBlogID = PicoSplash.picoModel.DefaultBlogAccountIndex;
            if (PicoSplash.picoModel.DefaultMoblogTitle == "DateTime")
            {
                anewPost.titel = anewPost.creationTime;
            }
            else if (PicoSplash.picoModel.DefaultMoblogTitle == "File Name")
            {
                anewPost.titel = thePath;
            }
            else
            {
                anewPost.titel = "";
            }
            if (PicoSplash.picoModel.BlogAccountsArray.Count > 0)
            {
                if (PicoSplash.picoModel.DefaultBlogAccountIndex != -1)
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogID;

                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).Password;
                    }
                }
                else
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogID;
                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).Password;
                    }
                }
                PicoSplash.picoModel.InitiateNewPost(anewPost, false, false, null, 0);
            }
            else
            {
                MessageBox.Show("create blog account first", "Picostation", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Same flow as showNewPost1, for the pictures folder on the storage card.
        /// </summary>
        private void showNewPost3(object sender, System.EventArgs e)
        {
            if (!Directory.Exists("\\Storage Card\\My Documents\\My Pictures"))
                return;
            string[] files = Directory.GetFiles("\\Storage Card\\My Documents\\My Pictures");
            if (files.Length == 0)
                return;
            int i = 0;
            string thePath = files[0];
            FileInfo thefileInfo = new FileInfo(thePath);
            for (i = 1; i < files.Length; i++)
            {
                FileInfo fileInfo = new FileInfo(files[i]);
                if (fileInfo.CreationTime.CompareTo(thefileInfo.CreationTime) > 0)
                {
                    thePath = files[i];
                    thefileInfo = new FileInfo(thePath);
                }
            }
            UserPostInfo anewPost = new UserPostInfo();
            anewPost.attachmentPaths = new ArrayList();
            anewPost.attachmentPaths.Add(thePath);
            anewPost.body = "";
            anewPost.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
            anewPost.postType = ThumbnailType.Photo;
            anewPost.published = true;
            anewPost.showOnPico = PicoSplash.picoModel.show;
            anewPost.tags = "";
            anewPost.targetBlogID = PicoSplash.picoModel.DefaultBlogAccountIndex;
            if (PicoSplash.picoModel.DefaultMoblogTitle == "DateTime")
            {
                anewPost.titel = anewPost.creationTime;
            }
            else if (PicoSplash.picoModel.DefaultMoblogTitle == "File Name")
            {
                anewPost.titel = thePath;
            }
            else
            {
                anewPost.titel = "";
            }

            if (PicoSplash.picoModel.BlogAccountsArray.Count > 0)
            {
                if (PicoSplash.picoModel.DefaultBlogAccountIndex != -1)
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogID;

                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).Password;
                    }
                }
                else
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogID;

                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).Password;
                    }
                }
                PicoSplash.picoModel.InitiateNewPost(anewPost, false, false, null, 0);
            }
            else
            {
                MessageBox.Show("create blog account first", "Picostation", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Same flow as showNewPost1, for the videos folder on the storage card, with the post
        /// marked as Video.
        /// </summary>
        private void showNewPost4(object sender, System.EventArgs e)
        {
            if (!Directory.Exists("\\Storage Card\\My Documents\\My Videos"))
                return;
            string[] files = Directory.GetFiles("\\Storage Card\\My Documents\\My Videos");
            if (files.Length == 0)
                return;
            int i = 0;
            string thePath = files[0];
            FileInfo thefileInfo = new FileInfo(thePath);
            for (i = 1; i < files.Length; i++)
            {
                FileInfo fileInfo = new FileInfo(files[i]);
                if (fileInfo.CreationTime.CompareTo(thefileInfo.CreationTime) > 0)
                {
                    thePath = files[i];
                    thefileInfo = new FileInfo(thePath);
                }
            }
            UserPostInfo anewPost = new UserPostInfo();
            anewPost.attachmentPaths = new ArrayList();
            anewPost.attachmentPaths.Add(thePath);
            anewPost.body = "";
            anewPost.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
            anewPost.postType = ThumbnailType.Video;
            anewPost.published = true;
            anewPost.showOnPico = PicoSplash.picoModel.show;
            anewPost.tags = "";
            anewPost.targetBlogID = PicoSplash.picoModel.DefaultBlogAccountIndex;
            if (PicoSplash.picoModel.DefaultMoblogTitle == "DateTime")
            {
                anewPost.titel = anewPost.creationTime;
            }
            else if (PicoSplash.picoModel.DefaultMoblogTitle == "File Name")
            {
                anewPost.titel = thePath;
            }
            else
            {
                anewPost.titel = "";
            }

            if (PicoSplash.picoModel.BlogAccountsArray.Count > 0)
            {
                if (PicoSplash.picoModel.DefaultBlogAccountIndex != -1)
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogID;

                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[PicoSplash.picoModel.DefaultBlogAccountIndex]).Password;
                    }
                }
                else
                {
                    anewPost.targetBlogID = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogID;

                    if (((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogServiceProviderID == 100)
                    {
                        anewPost.targetBlogPass = PicoSplash.picoModel.userPassword;
                    }
                    else
                    {
                        anewPost.targetBlogPass = ((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).Password;
                    }
                }


                PicoSplash.picoModel.InitiateNewPost(anewPost, false, false, null, 0);
            }
            else
            {
                MessageBox.Show("create blog account first", "Picostation", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Sets the caption from HomePageIndex and the signed-in flag, for example the localized
        /// board name followed by " - Hi ", the user name and a comma.
        /// </summary>
        public void changeTitleofForm()
        {
            if (this.HomePageIndex == 0)
            {
                if (userExist)
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("DashboardStr") + " - Hi " + PicoSplash.picoModel.userName + ",";
                }
                else
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("DashboardStr");
                }
            }
            else
            {
                if (userExist)
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("VideoboardStr") + " - Hi " + PicoSplash.picoModel.userName + ",";
                }
                else
                {
                    this.Text = PicoSplash.picoModel.picoResourceManager.GetString("VideoboardStr");
                }
            }
        }
        /// <summary>
        /// Runs on a background thread when nobody is signed in. It replaces the stored list of
        /// blog service providers with the one from the web service. On any failure the exception
        /// is swallowed and the previous list stays as it was.
        /// </summary>
        public void loadAllBlogSer()
        {
            try
            {
                BlogServiceProvider[] listBloProvider;
                pico.SynchronizeBlogServiceProviders(out listBloProvider);
                // A sign-in meanwhile (SignIn.options_Click) sets and saves the same list: one at a time.
                lock (PicoSplash.picoModel.picoDb)
                {
                PicoSplash.picoModel.BlogServiceProviders = new ArrayList();
                // The list is filled from the last element to the first, so it is stored in
                // reverse of the service's order.
                for (int mm = listBloProvider.Length - 1; mm >= 0; mm--)
                {
                    PicoSplash.picoModel.BlogServiceProviders.Add(listBloProvider[mm]);
                }
                PicoSplash.picoModel.picoDb.SaveBlogServiceProviders();
                }
            }
            catch (Exception bloggerExp)
            {
            }
        }
        /// <summary>
        /// Keys on the pager strip. Left and Right move between "&lt;&lt;" and "&gt;&gt;" or leave
        /// the strip, Return changes the page, Up returns to the grid, and Down goes to the
        /// board-switch button.
        /// </summary>
        private void panel3_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Leaves for the board-switch button. Its hint names the other board, because
                // Return there switches to that board.
                case Keys.Down:
                    this.HomePage.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    if (HomePageIndex == 1)
                    {
                        this.gridList.imageTitel = "Dashboard";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "Go to Picostation Dashboard";
                        this.gridList.author = "";
                    }
                    else
                    {
                        this.gridList.imageTitel = "Video Dashboard";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "Go to Video Dashboard";
                        this.gridList.author = "";
                    }
                    // The bubble is anchored at the centre of the button, and t is restarted so it
                    // appears on the second tick.
                    imagePostion = new Point(this.HomePage.Location.X + minmumWidth / 2, this.HomePage.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    selectedControlIndex = 0;
                    break;
                case Keys.Up:
                    this.gridList.Focus();
                    // These lines focus the last cell of the current page. With 18 items in 4
                    // columns, the row is (18-1)/4 = 4 and the column is (18-1)%4 = 1.
                    if (selectedControlIndex == 3)
                    {
                        this.gridList.selectedCoulmn = (PicoSplash.picoModel.DashBoardImages.Count - 1) % maxCoulmn;
                    }
                    else
                    {
                        this.gridList.selectedCoulmn = 0;
                    }
                    this.gridList.selectedRow = (PicoSplash.picoModel.DashBoardImages.Count - 1) / maxCoulmn;
                    this.gridList.Invalidate();
                    selectedControlIndex = 0;
                    break;
                // Return pages forward on ">>" only below the last page, and back on "<<" only
                // above page 1.
                case Keys.Return:
                    if (selectedControlIndex == 3)
                    {
                        if (this.gridList.aPageIndex < this.gridList.totalPages)
                        {
                            // Stopping and restarting timerLoadPost before starting it again
                            // restarts its 1.5 s wait, so several quick presses lead to one load,
                            // for the page reached last.
                            timerLoadPost.Enabled = false;
                            this.gridList.prevPageIndex = this.gridList.aPageIndex;
                            this.gridList.aPageIndex++;
                            this.panel3.Invalidate();
                            timerLoadPost.Enabled = true;
                        }
                    }
                    else if (selectedControlIndex == 2)
                    {
                        if (this.gridList.aPageIndex > 1)
                        {
                            timerLoadPost.Enabled = false;
                            this.gridList.prevPageIndex = this.gridList.aPageIndex;
                            this.gridList.aPageIndex--;
                            this.panel3.Invalidate();
                            timerLoadPost.Enabled = true;
                        }
                    }
                    break;
                // Left on ">>" moves to "<<"; Left on "<<" returns to the grid at its last item.
                case Keys.Left:
                    if (selectedControlIndex == 3)
                    {
                        selectedControlIndex = 2;
                        this.panel3.Invalidate();
                    }
                    else
                    {
                        this.gridList.Focus();
                        this.gridList.selectedCoulmn = (PicoSplash.picoModel.DashBoardImages.Count - 1) % maxCoulmn;
                        this.gridList.selectedRow = (PicoSplash.picoModel.DashBoardImages.Count - 1) / maxCoulmn;
                        this.gridList.Invalidate();
                        selectedControlIndex = 0;
                    }
                    break;
                // Right on "<<" moves to ">>"; Right on ">>" leaves the strip for the board-switch
                // button, with the same hint as the Down key.
                case Keys.Right:
                    if (selectedControlIndex == 2)
                    {
                        selectedControlIndex = 3;
                    }
                    else
                    {
                        this.HomePage.Focus();
                        this.timerCheck = 0;
                        this.panel2.Visible = false;
                        this.t.Enabled = false;
                        if (HomePageIndex == 1)
                        {
                            this.gridList.imageTitel = "Dashboard";
                            this.gridList.numComments = -1;
                            this.gridList.crationTime = "Go to Picostation Dashboard";
                            this.gridList.author = "";
                        }
                        else
                        {
                            this.gridList.imageTitel = "Video Dashboard";
                            this.gridList.numComments = -1;
                            this.gridList.crationTime = "Go to Video Dashboard";
                            this.gridList.author = "";
                        }
                        imagePostion = new Point(this.HomePage.Location.X + minmumWidth / 2, this.HomePage.Location.Y + minmumWidth / 2);
                        this.t.Enabled = true;
                        this.gridList.currPos = -1;
                        selectedControlIndex = 0;
                    }
                    break;
            }
            // The strip is repainted after every key, and panel3_Paint may then correct the
            // selection on the first or last page.
            this.panel3.Invalidate();
        }
        /// <summary>
        /// Without focus the button shows the board currently on screen.
        /// </summary>
        private void HomePage_LostFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                HomePage.drawImageString = "backtodashboard";
                HomePage.Invalidate();
            }
            else
            {
                HomePage.drawImageString = "backtovideo";
                HomePage.Invalidate();
            }
        }
        /// <summary>
        /// With focus the button shows the other board, the one Return would switch to.
        /// </summary>
        private void HomePage_GotFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 1)
            {
                HomePage.drawImageString = "backtodashboard";
                HomePage.Invalidate();
            }
            else
            {
                HomePage.drawImageString = "backtovideo";
                HomePage.Invalidate();
            }
        }
        /// <summary>
        /// Up opens the pager strip on "&lt;&lt;", Left opens it on "&gt;&gt;", Right moves to New
        /// Post, and Return switches between the two boards.
        /// </summary>
        private void HomePage_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // On page 1 panel3_Paint moves this selection to ">>", because "<<" has
                    // nowhere to go.
                    selectedControlIndex = 2;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Left:
                    selectedControlIndex = 3;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Right:
                    this.newPost.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "New Post";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "Create a new post";
                    this.gridList.author = "";
                    imagePostion = new Point(this.newPost.Location.X + minmumWidth / 2, this.newPost.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                // Switching boards always restarts at page 1, swaps every image and caption, and
                // reloads the grid from the other board's URL.
                case Keys.Return:
                    this.gridList.aPageIndex = 1;
                    if (HomePageIndex == 1)
                    {
                        HomePage.drawImageString = "backtodashboard";
                        HomePage.Invalidate();
                        newPost.drawImageString = "New";
                        newPost.Invalidate();
                        Search.drawImageString = "Search";
                        Search.Invalidate();
                        Popular.drawImageString = "Popular";
                        Popular.Invalidate();
                        Downloads.Visible = true;
                        Comments.Visible = true;
                        HomePageIndex = 0;
                        if (userExist)
                        {
                            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("DashboardStr") + " - Hi " + PicoSplash.picoModel.userName + ",";
                        }
                        else
                        {
                            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("DashboardStr");
                        }
                        this.panel1.BackColor = Color.White;
                        mainToolBare.drawImageString = "toolbar_bg";
                        mainToolBare.Invalidate();
                    }
                    else
                    {
                        HomePage.drawImageString = "backtovideo";
                        HomePage.Invalidate();
                        newPost.drawImageString = "VNew";
                        newPost.Invalidate();
                        Search.drawImageString = "VSearch";
                        Search.Invalidate();
                        Popular.drawImageString = "VPopular";
                        Popular.Invalidate();
                        HomePageIndex = 1;
                        Downloads.Visible = false;
                        Comments.Visible = false;
                        if (userExist)
                        {
                            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("VideoboardStr") + " - Hi " + PicoSplash.picoModel.userName + ",";

                        }
                        else
                        {
                            this.Text = PicoSplash.picoModel.picoResourceManager.GetString("VideoboardStr");
                        }
                        this.panel1.BackColor = Color.Black;
                        mainToolBare.drawImageString = "Vtoolbar_bg";
                        mainToolBare.Invalidate();
                    }
                    // Runs on the UI thread before the load thread starts.
                    this.gridList.loadDefaultImage();
                    Thread openthread = new Thread(new ThreadStart(this.loadGridListImages));
                    openthread.Start();
                    break;
            }
        }
        /// <summary>
        /// One-shot: starts a single load of the page chosen on the pager strip and then disables
        /// itself until the next page change re-enables it.
        /// </summary>
        private void timerLoadPost_Tick(object sender, EventArgs e)
        {
            this.gridList.selectedCoulmn = 0;
            this.gridList.selectedCoulmn = 0;
            Thread openthread = new Thread(new ThreadStart(this.loadGridListImages));
            openthread.Start();
            timerLoadPost.Enabled = false;
        }
        /// <summary>
        /// Applies the localized menu captions. The items left out here keep the captions set in
        /// InitializeComponent, and the sign-in item is labelled separately.
        /// </summary>
        private void UpdateUI()
        {
            menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("ExitMenue");
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            menuItem3.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyProfileMenue");
            menuItem6.Text = PicoSplash.picoModel.picoResourceManager.GetString("InviteFriendMenue");
            menuItem7.Text = PicoSplash.picoModel.picoResourceManager.GetString("AboutMenue");
            menuItem8.Text = PicoSplash.picoModel.picoResourceManager.GetString("HelpMenue");
            menuItem9.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyBlogsMenue");
            menuItem10.Text = PicoSplash.picoModel.picoResourceManager.GetString("ViewMenue");
            menuItem11.Text = PicoSplash.picoModel.picoResourceManager.GetString("EditMenue");
            menuItem12.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyPostsMenue");
            menuItem13.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyFeedsMenue");
            menuItem14.Text = PicoSplash.picoModel.picoResourceManager.GetString("SettingsMenue");
            menuItem15.Text = PicoSplash.picoModel.picoResourceManager.GetString("ApplicationMenue");
            menuItem16.Text = PicoSplash.picoModel.picoResourceManager.GetString("PostingMenue");
            menuItem18.Text = PicoSplash.picoModel.picoResourceManager.GetString("DownloadMenue");
            menuItem22.Text = PicoSplash.picoModel.picoResourceManager.GetString("MyInboxMenue");
            menuItem23.Text = PicoSplash.picoModel.picoResourceManager.GetString("GoToMenue");
        }
        /// <summary>
        /// Runs on its own thread at start when an update interval is set. It asks the web service
        /// for a newer client version; if the user accepts, it records a pending download and
        /// notifies the local helper, then stores the next check date.
        /// </summary>
        private void checkForUpdate()
        {
            try
            {
                pico = new PicoWebservice30();
                int size;
                string fileName;
                bool newversion;
                pico.checkForUpdatedClientVersion(PicoSplash.picoModel.appInfo.ApplicationId, PicoSplash.picoModel.appInfo.ApplicationVersion, out newversion, out fileName, out size);

                if (newversion)
                {
                    // The question box is raised from this worker thread, not through Invoke.
                    DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox") + "\t\n" + "File Name: " + fileName + "\t\n" + "Total Size: " + size, PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result.Equals(DialogResult.Yes))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        int port;
                        IPAddress ipAd;
                        TcpClient server1;
                        NetworkStream n;
                        byte[] areply;

                        // Loopback port 15038 is where the local helper learns that a new download
                        // is pending.
                        port = 15038;
                        ipAd = IPAddress.Parse("127.0.0.1");
                        server1 = new TcpClient(ipAd.ToString(), port); // using loop back address

                        n = server1.GetStream();
                        semaphore = Convert.ToByte('T');

                        DownLoadInfo newdown = new DownLoadInfo();
                        newdown.attachId = "0";
                        newdown.attachExt = "Cab";
                        newdown.attachSize = size;
                        newdown.attachTitel = "PPCPicoBlogger" + fileName;
                        newdown.contentType = 1;
                        newdown.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
                        newdown.status = "pending";
                        newdown.postId = 0;

                        // The pending download is recorded before the notice is sent.
                        PicoSplash.picoModel.picoDb.insertNewDown(newdown);

                        // Sends the ASCII digit "1" as a single byte and waits for one
                        // acknowledgement byte before closing.
                        int feedType = 1;
                        areply = Encoding.ASCII.GetBytes(feedType.ToString());
                        n.Write(areply, 0, areply.Length);
                        n.ReadByte();

                        server1.Close();
                        server1 = null;
                        n.Close();
                        n = null;
                        PicoSplash.picoModel.numberOfDownloads = PicoSplash.picoModel.numberOfDownloads + 1;
                        this.Invoke(new EventHandler(this.refreshPanel3));

                        Cursor.Current = Cursors.Default;
                    }
                }
                // The next check is now plus UpdateTimer milliseconds, stored as a short date, so
                // the time of day is dropped. Example: an interval of 86400000 ms stores
                // tomorrow's date, and the check runs at the first start on or after that day.
                PicoSplash.picoModel.timeToCheckUpdate = System.DateTime.Now.AddMilliseconds(PicoSplash.picoModel.UpdateTimer).ToShortDateString();
                PicoSplash.picoModel.picoDb.saveSettings();
            }
            catch (Exception DashBoardExp)
            {
                // On any failure the next-check date is not advanced, so the check runs again at
                // the next start.
                Cursor.Current = Cursors.Default;
            }
        }
        private void refreshPanel3(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Worker-thread page load. The wait box shows "Downloading" during the request, then
        /// "Loading" while the grid is refreshed, or "Error" while the grid is hidden, and is
        /// finally removed. Each screen change goes through Invoke, which blocks this thread until
        /// the UI thread has done it.
        /// </summary>
        private void loadGridListImages()
        {
            try
            {
                stateNow = "Downloading";
                this.Invoke(new EventHandler(this.showWaitingDialog));
                // Thumbnail size requested from the server: 40 by 30 nominal units plus the spare
                // pixels per cell. Example at 0.96 with 7 spare pixels across: (int)(38.4 + 7) =
                // 45 pixels wide.
                if (this.loadPosts((int)(this.xRes * 40 + this.addedLengthX), (int)(this.yRes * 30 + this.addedLengthY)))
                {
                    stateNow = "Loading";
                    this.Invoke(new EventHandler(this.changeWaitingDialog));
                    this.Invoke(new EventHandler(this.refreshGridlist));
                }
                else
                {
                    stateNow = "Error";
                    this.Invoke(new EventHandler(this.changeWaitingDialog));
                    this.Invoke(new EventHandler(this.hideGridList));
                }
                this.Invoke(new EventHandler(this.hideWaitingDialog));
            }
            catch (Exception dashExp)
            {
            }
        }
        /// <summary>
        /// Used when a page fails to load, so the grid is hidden until the next successful load.
        /// </summary>
        private void hideGridList(object sender, System.EventArgs e)
        {
            this.gridList.Visible = false;
        }
        private void changeWaitingDialog(object sender, System.EventArgs e)
        {
            waitBox.State = stateNow;
            this.panel3.Invalidate();
        }
        /// <summary>
        /// The whole form is disabled while the wait box covers the toolbar, and hideWaitingDialog
        /// enables it again.
        /// </summary>
        private void showWaitingDialog(object sender, System.EventArgs e)
        {
            this.Enabled = false;
            waitBox.homePageIndex = this.HomePageIndex;
            waitBox.Location = new Point(0, this.panel1.Height - minmumWidth);
            waitBox.Size = new Size(this.Width, minmumWidth);
            this.panel2.Visible = false;
            waitBox.Visible = true;
            waitBox.State = stateNow;
            waitBox.BringToFront();
            waitBox.startAnimation.Enabled = true;
        }
        /// <summary>
        /// Also resets the pager selection and returns focus to the grid.
        /// </summary>
        private void hideWaitingDialog(object sender, System.EventArgs e)
        {
            waitBox.startAnimation.Enabled = false;
            waitBox.Visible = false;
            this.selectedControlIndex = 0;
            this.panel3.Invalidate();
            this.Enabled = true;
            this.gridList.Focus();
        }
        /// <summary>
        /// Resets the grid selection to its first cell and passes the final dimensions to the grid
        /// before it loads the new images.
        /// </summary>
        private void refreshGridlist(object sender, System.EventArgs e)
        {
            this.gridList.selectedCoulmn = 0;
            this.gridList.selectedRow = 0;
            this.gridList.maxCoulmn = this.maxCoulmn;
            this.gridList.maxRow = this.maxRows;
            // loadPosts sets totalPages to 250 or 15, so after a successful load the pager strip
            // is shown.
            if (this.gridList.totalPages > 1)
            {
                this.panel3.Visible = true;
            }
            else
            {
                this.panel3.Visible = false;
            }
            this.gridList.loadImages();
            this.gridList.Visible = true;
            this.gridList.Focus();
            this.gridList.Invalidate();
        }
        /// <summary>
        /// Comments and Downloads have one image each, because both are hidden on the video board.
        /// </summary>
        private void Comments_LostFocus(object sender, System.EventArgs e)
        {
            Comments.drawImageString = "Comment";
            Comments.Invalidate();
        }
        /// <summary>
        /// Restores the unfocused image that matches the current board.
        /// </summary>
        private void Popular_LostFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                Popular.drawImageString = "Popular";
            }
            else
            {
                Popular.drawImageString = "VPopular";
            }
            Popular.Invalidate();
        }
        private void Search_LostFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                Search.drawImageString = "Search";
            }
            else
            {
                Search.drawImageString = "VSearch";
            }
            Search.Invalidate();
        }
        private void Downloads_LostFocus(object sender, System.EventArgs e)
        {
            Downloads.drawImageString = "Download";
            Downloads.Invalidate();
        }
        private void newPost_LostFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                newPost.drawImageString = "New";
            }
            else
            {
                newPost.drawImageString = "VNew";
            }
            newPost.Invalidate();
        }
        /// <summary>
        /// Focused image for Comments; the LostFocus handler restores the plain one.
        /// </summary>
        private void Comments_GotFocus(object sender, System.EventArgs e)
        {
            Comments.drawImageString = "Comment_on";
            Comments.Invalidate();
        }
        /// <summary>
        /// Up opens the pager on "&lt;&lt;", Left moves to Popular, Right moves to Downloads, and
        /// Return opens the recent comments.
        /// </summary>
        private void Comments_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    selectedControlIndex = 2;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Left:
                    this.Popular.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "Popular";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "View most popular posts";
                    this.gridList.author = "";
                    imagePostion = new Point(this.Popular.Location.X + minmumWidth / 2, this.Popular.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                case Keys.Right:
                    this.Downloads.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "Downloads";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "View downloaded files";
                    this.gridList.author = "";
                    imagePostion = new Point(this.Downloads.Location.X + minmumWidth / 2, this.Downloads.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                case Keys.Return:
                    // The form stays disabled with a wait cursor until InitiateRecentComment
                    // returns.
                    Cursor.Current = Cursors.WaitCursor;
                    this.Enabled = false;
                    PicoSplash.picoModel.InitiateRecentComment(true, 0, 0, 0);
                    this.Enabled = true;
                    Cursor.Current = Cursors.Default;
                    break;
            }
        }
        private void Popular_GotFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                Popular.drawImageString = "Popular_on";
            }
            else
            {
                Popular.drawImageString = "VPopular_on";
            }
            Popular.Invalidate();
        }
        /// <summary>
        /// Up opens the pager, Left moves to Search, Right moves to Comments, and Return opens the
        /// popular items.
        /// </summary>
        private void Popular_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    selectedControlIndex = 2;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Left:
                    this.Search.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "Search";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "Search for people, media and moblogs";
                    this.gridList.author = "";
                    imagePostion = new Point(this.Search.Location.X + minmumWidth / 2, this.Search.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                case Keys.Right:
                    // Comments is hidden on the video board, so there Right does nothing and
                    // Popular is the last button.
                    if (HomePageIndex == 0)
                    {
                        this.Comments.Focus();
                        this.timerCheck = 0;
                        this.panel2.Visible = false;
                        this.t.Enabled = false;
                        this.gridList.imageTitel = "Comments";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "View latest comments";
                        this.gridList.author = "";
                        imagePostion = new Point(this.Comments.Location.X + minmumWidth / 2, this.Comments.Location.Y + minmumWidth / 2);
                        this.t.Enabled = true;
                        this.gridList.currPos = -1;
                    }
                    break;
                case Keys.Return:
                    PicoSplash.picoModel.InitiateSelectItem("Popular");
                    break;
            }
        }
        private void Search_GotFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                Search.drawImageString = "Search_on";
            }
            else
            {
                Search.drawImageString = "VSearch_on";
            }
            Search.Invalidate();
        }
        /// <summary>
        /// Up opens the pager, Left moves to New Post, Right moves to Popular, and Return opens the
        /// search.
        /// </summary>
        private void Search_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    selectedControlIndex = 2;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Left:
                    this.newPost.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "New Post";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "Create a new post";
                    this.gridList.author = "";
                    imagePostion = new Point(this.newPost.Location.X + minmumWidth / 2, this.newPost.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                case Keys.Right:
                    this.Popular.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    // The hint text depends on the board: popular videos on the video board,
                    // popular posts on the dashboard.
                    if (HomePageIndex == 1)
                    {
                        this.gridList.imageTitel = "Popular";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "view most popular videos";
                        this.gridList.author = "";
                    }
                    else
                    {
                        this.gridList.imageTitel = "Popular";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "View most popular posts";
                        this.gridList.author = "";
                    }
                    imagePostion = new Point(this.Popular.Location.X + minmumWidth / 2, this.Popular.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                case Keys.Return:
                    PicoSplash.picoModel.InitiateSelectItem("Search");
                    break;
            }
        }
        private void Downloads_GotFocus(object sender, System.EventArgs e)
        {
            Downloads.drawImageString = "Download_on";
            Downloads.Invalidate();
        }
        /// <summary>
        /// Downloads is the rightmost button, so it handles no Right key.
        /// </summary>
        private void Downloads_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    selectedControlIndex = 2;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Left:
                    this.Comments.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "Comments";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "View latest comments";
                    this.gridList.author = "";
                    imagePostion = new Point(this.Comments.Location.X + minmumWidth / 2, this.Comments.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                // The form is disabled while InitiateMyDownloads runs.
                case Keys.Return:
                    Cursor.Current = Cursors.WaitCursor;
                    this.Enabled = false;
                    PicoSplash.picoModel.InitiateMyDownloads();
                    this.Enabled = true;
                    Cursor.Current = Cursors.Default;
                    break;
            }
        }
        private void newPost_GotFocus(object sender, System.EventArgs e)
        {
            if (HomePageIndex == 0)
            {
                newPost.drawImageString = "New_on";
            }
            else
            {
                newPost.drawImageString = "VNew_on";
            }
            newPost.Invalidate();
        }
        /// <summary>
        /// Up opens the pager, Left moves to the board-switch button, Right moves to Search, and
        /// Return starts a new post.
        /// </summary>
        private void newPost_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    selectedControlIndex = 2;
                    this.panel3.Focus();
                    this.panel3.Invalidate();
                    break;
                case Keys.Left:
                    this.HomePage.Focus();
                    this.HomePage.Invalidate();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    if (HomePageIndex == 1)
                    {
                        this.gridList.imageTitel = "Dashboard";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "Go to Picostation Dashboard";
                        this.gridList.author = "";
                    }
                    else
                    {
                        this.gridList.imageTitel = "Video Dashboard";
                        this.gridList.numComments = -1;
                        this.gridList.crationTime = "Go to Video Dashboard";
                        this.gridList.author = "";
                    }
                    imagePostion = new Point(this.HomePage.Location.X + minmumWidth / 2, this.HomePage.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                case Keys.Right:
                    this.Search.Focus();
                    this.timerCheck = 0;
                    this.panel2.Visible = false;
                    this.t.Enabled = false;
                    this.gridList.imageTitel = "Search";
                    this.gridList.numComments = -1;
                    this.gridList.crationTime = "Search for people, media and moblogs";
                    this.gridList.author = "";
                    imagePostion = new Point(this.Search.Location.X + minmumWidth / 2, this.Search.Location.Y + minmumWidth / 2);
                    this.t.Enabled = true;
                    this.gridList.currPos = -1;
                    break;
                // A new post needs a signed-in user and at least one blog account; otherwise the
                // user is sent to sign in or to the blog account list.
                case Keys.Return:
                    if (this.userExist)
                    {
                        if (PicoSplash.picoModel.BlogAccountsArray.Count > 0)
                        {
                            PicoSplash.picoModel.InitiateNewPost(null, false, false, null, 0);
                        }
                        else
                        {
                            MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("CreateNewBlogMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                            PicoSplash.picoModel.InitiateBlogAccounts(blogAccountParent.ViewBlogs);
                        }
                    }
                    else
                    {
                        MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                        PicoSplash.picoModel.InitiateSignIn();
                    }
                    break;
            }
        }
        /// <summary>
        /// Paints the hint bubble into a bitmap the size of the form's client area and then copies
        /// it onto panel2; the fill and border cover only the bubble's maxWidth by maxHeight.
        /// </summary>
        private void panel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Bitmap orgBack1;
            Rectangle rect = this.ClientRectangle;
            orgBack1 = new Bitmap(rect.Width, this.ClientRectangle.Height);
            Graphics g1 = Graphics.FromImage(orgBack1);
            g1.FillRectangle(new SolidBrush(Color.FromArgb(221, 231, 161)), 0, 0, maxWidth, maxHeight);
            g1.DrawRectangle(new Pen(Color.FromArgb(234, 224, 137)), 0, 0, maxWidth - 1, maxHeight - 1);
            g1.DrawString((string)textLines[0], titleFont, new SolidBrush(Color.Black), 3, 2);
            for (int i = 1; i < textLines.Count; i++)
            {
                g1.DrawString((string)textLines[i], textFont, new SolidBrush(Color.Black), 3, (float)(i * (int)g1.MeasureString("A", textFont).Height + 2));
            }
            e.Graphics.DrawImage(orgBack1, 0, 0);
            orgBack1.Dispose();
            g1.Dispose();
        }
        /// <summary>
        /// Exit after a confirmation: closes the other forms, stops the listener threads and any
        /// update thread, then closes the form and the application.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ExitApplicationMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (result.Equals(DialogResult.Yes))
            {
                PicoSplash.picoModel.closeAllOpenForms();

                this.AppRunning.Abort();
                this.AppRunning = null;
                this.abortDownloading = true;
                this.DownLoadCheck.Abort();
                this.DownLoadCheck = null;
                // UpdateThread is assigned only when the startup update check runs; otherwise the
                // call on null throws, and the catch absorbs it.
                try
                {
                    this.UpdateThread.Abort();
                }
                catch (Exception ddd)
                {
                }
                this.Close();
                Application.Exit();
            }
        }
        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateAbout();
        }
        /// <summary>
        /// Downloads one page of recent posts, or recent videos when HomePageIndex is 1, saves the
        /// response to a temporary XML file and rebuilds DashBoardImages from it. It returns false
        /// on any exception, and the caller then hides the grid.
        /// </summary>
        public bool loadPosts(int w, int h)
        {
            string inputLine = "";
            int po = 1;
            // The page size is the number of grid cells, for example 4 columns by 5 rows gives 20
            // posts per page.
            int aNuPostsPerPage = this.maxCoulmn * this.maxRows;
            string postsUrl;

            try
            {
                this.gridList.aPageSize = this.maxCoulmn * this.maxRows;
                if (this.HomePageIndex == 0)
                    postsUrl = PicoSplash.picoModel.serverIP + "webservices/rest/restwebservice.aspx/posts/recent/dashboard?itemsperpage=" + this.gridList.aPageSize + "&width=" + w + "&height=" + h + "&page=" + this.gridList.aPageIndex;
                else
                    postsUrl = PicoSplash.picoModel.serverIP + "webservices/rest/restwebservice.aspx/posts/recent/videos?itemsperpage=" + this.gridList.aPageSize + "&width=" + w + "&height=" + h + "&page=" + this.gridList.aPageIndex;
                HttpWebRequest webRequest1 = (HttpWebRequest)WebRequest.Create(postsUrl);

                // The page totals are fixed at 250 for the dashboard and 15 for videos, not read
                // from the response.
                if (this.HomePageIndex == 0)
                    this.gridList.totalPages = 250;
                else
                    this.gridList.totalPages = 15;
                // Example: 20 posts per page times 250 pages gives 5000.
                this.gridList.aTotalNumber = this.gridList.aPageSize * this.gridList.totalPages;

                HttpWebResponse webResponse1 =
                    (HttpWebResponse)webRequest1.GetResponse();
                Stream resultStream = webResponse1.GetResponseStream();

                // The file name joins po, which is always 1, and the page size, so a 20-post page
                // goes to XMLTemp120.xml, and each load overwrites the previous one.
                FileStream fileStreamWriter = new FileStream(this.myDocumentsPath + "\\\\DashBoard\\\\XMLTemp" + po + aNuPostsPerPage + ".xml", FileMode.Create, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStreamWriter);
                byte[] buf = new byte[256];

                // A stateful UTF-8 Decoder keeps a multibyte character split across two 256-byte
                // reads intact, which decoding each buffer on its own would not.
                Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                int i = resultStream.Read(buf, 0, 256);
                while (i > 0)
                {
                    // Response body data

                    inputLine = new String(chars, 0, utf8Decoder.GetChars(buf, 0, i, chars, 0));
                    streamWriter.Write(inputLine);
                    i = resultStream.Read(buf, 0, 256);
                }
                streamWriter.Close();
                fileStreamWriter.Close();

                webRequest1.Abort();
                webResponse1.Close();
                XmlTextReader reader = new XmlTextReader(this.myDocumentsPath + "\\\\DashBoard\\\\XMLTemp" + po + aNuPostsPerPage + ".xml");
                // With no resolver the XML reader fetches no external resources named in the
                // document.
                reader.XmlResolver = null;

                XmlDocument doc = new XmlDocument();

                reader.WhitespaceHandling = WhitespaceHandling.None;
                doc.Load(reader);
                reader.Close();

                XmlNode rootNode = doc.DocumentElement;
                // Only PostEntry elements directly under the root element are read.
                XmlNodeList postEntries = rootNode.SelectNodes("PostEntry");

                // The old entries are cleared only after the download and the file write have
                // succeeded. If an element is missing halfway, the exception returns false and the
                // list keeps the entries parsed up to that point.
                PicoSplash.picoModel.DashBoardImages.Clear();
                for (int i1 = 0; i1 < postEntries.Count; i1++)
                {
                    XmlNode postEntry = postEntries.Item(i1);


                    PostEntry apost = new PostEntry();
                    apost.id = Convert.ToInt32(postEntry.Attributes["Id"].Value);
                    apost.contentType = Convert.ToInt32(postEntry.SelectSingleNode("ContentType").InnerText);
                    apost.titel = postEntry.SelectSingleNode("Title").InnerText;
                    string tempstring = postEntry.SelectSingleNode("CreationTime").InnerText;
                    // CreationTime holds 14 digits: characters 0 to 3 are the year, then two each
                    // for month, day, hour, minute and second.
                    apost.creationTime = new DateTime(int.Parse(tempstring.Substring(0, 4)), int.Parse(tempstring.Substring(4, 2)),
                        int.Parse(tempstring.Substring(6, 2)), int.Parse(tempstring.Substring(8, 2)), int.Parse(tempstring.Substring(10, 2)),
                        int.Parse(tempstring.Substring(12, 2)));
                    apost.targetBlogId = Convert.ToInt32(postEntry.SelectSingleNode("TargetBlogId").InnerText);
                    apost.commentsCount = Convert.ToInt32(postEntry.SelectSingleNode("CommentsCount").InnerText);
                    apost.attachmentCount = Convert.ToInt32(postEntry.SelectSingleNode("AttachmentCount").InnerText);
                    apost.thumbnailId = postEntry.SelectSingleNode("ThumbnailId").InnerText;
                    apost.Published = Convert.ToBoolean(postEntry.SelectSingleNode("Published").InnerText);
                    apost.size = Convert.ToInt64(postEntry.SelectSingleNode("Size").InnerText);
                    apost.AuthorName = postEntry.SelectSingleNode("Author").Attributes["Name"].Value;
                    apost.AuthorId = postEntry.SelectSingleNode("Author").Attributes["Id"].Value;
                    PicoSplash.picoModel.DashBoardImages.Add(apost);
                }
                return true;
            }
            catch (Exception dashExp)
            {
                return false;
            }
        }
        /// <summary>
        /// Rebuilds the bubble text from the hint fields on gridList, fitted to the bubble width
        /// that showLabel has just set.
        /// </summary>
        public void setTextLines()
        {
            textLines.Clear();
            getTextLines(this.gridList.imageTitel, this.gridList.crationTime, this.gridList.author, this.gridList.numComments, textFont, textLines, maxWidth);
        }
        /// <summary>
        /// Appends up to four lines to the list: the title, the creation-time text, a comment count
        /// when numCom is not -1, and "by: " plus the author when it is not empty. Each text is cut
        /// to fit wid pixels by measuring longer and longer prefixes.
        /// </summary>
        public void getTextLines(string title, string creationTime, string Author, int numCom, Font font, ArrayList lines, int wid)
        {
            Graphics g = this.CreateGraphics();
            string testLine;
            int i;
            bool linesExceeded = false;

            if (title != "")
            {
                // Prefixes grow one character at a time. A prefix ending in a newline is added as
                // a line and the scan goes on; the first prefix reaching wid is added with an
                // ellipsis and ends the scan. The full text is added only when neither happened.
                for (i = 1; i < title.Length; i++)
                {
                    testLine = title.Substring(0, i);
                    if (testLine.EndsWith("\n"))
                    {
                        lines.Add(testLine);
                        linesExceeded = true;
                    }
                    else if (g.MeasureString(testLine, font).Width >= wid)
                    {
                        // The last three characters give way to "...". Example: if a 20-character
                        // prefix reaches the width, the line becomes its first 17 characters
                        // followed by "...".
                        testLine = testLine.Substring(0, testLine.Length - 3);
                        testLine = testLine + "...";
                        lines.Add(testLine);
                        linesExceeded = true;
                        break;
                    }
                }
                if (linesExceeded == false)
                {
                    lines.Add(title);
                    linesExceeded = false;
                }
            }
            // The flag is cleared between fields, so each field decides on its own whether to add
            // its full text.
            linesExceeded = false;
            if (creationTime != "")
            {
                for (i = 1; i < creationTime.Length; i++)
                {
                    testLine = creationTime.Substring(0, i);
                    if (testLine.EndsWith("\n"))
                    {
                        lines.Add(testLine);
                        linesExceeded = true;
                    }
                    else if (g.MeasureString(testLine, font).Width >= wid)
                    {
                        testLine = testLine.Substring(0, testLine.Length - 3);
                        testLine = testLine + "...";
                        lines.Add(testLine);
                        linesExceeded = true;
                        break;
                    }
                }
                if (linesExceeded == false)
                {
                    lines.Add(creationTime);
                    linesExceeded = false;
                }
            }
            linesExceeded = false;
            // -1 marks the toolbar hints, which carry no comment count.
            if (numCom != -1)
            {
                testLine = numCom + " Cmnts";
                lines.Add(testLine);
            }
            if (Author != "")
            {
                Author = "by: " + Author;
                for (i = 1; i < Author.Length; i++)
                {
                    testLine = Author.Substring(0, i);
                    if (testLine.EndsWith("\n"))
                    {
                        lines.Add(testLine);
                        linesExceeded = true;
                    }
                    else if (g.MeasureString(testLine, font).Width >= wid)
                    {
                        testLine = testLine.Substring(0, testLine.Length - 3);
                        testLine = testLine + "...";
                        lines.Add(testLine);
                        linesExceeded = true;
                        break;
                    }
                }
                if (linesExceeded == false)
                {
                    lines.Add(Author);
                    linesExceeded = false;
                }
            }
            g.Dispose();
        }
        /// <summary>
        /// Counts ticks of t: the bubble appears on tick 2 and is hidden on tick 8, and the timer
        /// is then stopped and the count reset until the next focus move starts it again.
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timerCheck++;
                if (this.timerCheck == 2)
                {
                    this.showLabel();
                }
                if (this.timerCheck == 8)
                {
                    this.t.Enabled = false;
                    this.timerCheck = 0;
                    this.Invoke(new EventHandler(this.hideLabel));
                }
            }
            catch (Exception dashExp)
            {
            }
        }
        /// <summary>
        /// Sizes and places the hint bubble around imagePostion. The form is split into four
        /// quarters at its centre, and the bubble grows away from the anchor toward the larger
        /// space, then shrinks to fit its text.
        /// </summary>
        private void showLabel()
        {
            this.panel2.Visible = true;
            this.panel2.BringToFront();
            // Example with a 240 by 268 form: the board-switch button's centre of about (5, 254)
            // lies in the lower left quarter, so the bubble may use a width of 235 and a height of
            // 254 and grows upward from the anchor.
            if (this.imagePostion.X <= this.Width / 2 && this.imagePostion.Y <= this.Height / 2)
            {
                this.maxWidth = this.Width - this.imagePostion.X;
                this.maxHeight = this.Height - this.reduceHeight - this.imagePostion.Y;
            }
            else if (this.imagePostion.X > this.Width / 2 && this.imagePostion.Y <= this.Height / 2)
            {
                this.maxWidth = this.imagePostion.X;
                this.maxHeight = this.Height - this.reduceHeight - this.imagePostion.Y;
            }
            else if (this.imagePostion.X <= this.Width / 2 && this.imagePostion.Y > this.Height / 2)
            {
                this.maxWidth = this.Width - this.imagePostion.X;
                this.maxHeight = this.imagePostion.Y;
            }
            else if (this.imagePostion.X > this.Width / 2 && this.imagePostion.Y > this.Height / 2)
            {
                this.maxWidth = this.imagePostion.X;
                this.maxHeight = this.imagePostion.Y;
            }
            this.setTextLines();

            // The text size is the widest line plus 10 pixels. Its height is one line's height
            // times the line count plus 5, using the title font until a wider body line is found
            // and the body font after that.
            int minwid = 0;
            int minheight = 0;
            Graphics g = this.CreateGraphics();
            string line = (string)textLines[0];
            minwid = (int)g.MeasureString(line, titleFont).Width + 10;
            minheight = (int)g.MeasureString(line, titleFont).Height * textLines.Count + 5;
            for (int i = 1; i < textLines.Count; i++)
            {
                line = (string)textLines[i];
                if (minwid < (int)g.MeasureString(line, textFont).Width + 10)
                {
                    minwid = (int)g.MeasureString(line, textFont).Width + 10;
                    minheight = (int)g.MeasureString(line, textFont).Height * textLines.Count + 5;
                }
            }
            g.Dispose();
            // The bubble only ever shrinks to the text size and is never enlarged past the space
            // found above.
            if (minheight < this.maxHeight)
            {
                this.maxHeight = minheight;
            }
            if (minwid < this.maxWidth)
            {
                this.maxWidth = minwid;
            }

            this.panel2.Visible = true;
            // The anchor becomes the bubble corner nearest the form's centre, so the bubble
            // extends away from it in the same quarter as above.
            if (this.imagePostion.X <= this.Width / 2 && this.imagePostion.Y <= this.Height / 2)
            {
                this.panel2.Location = new Point(this.imagePostion.X, this.imagePostion.Y);
            }
            else if (this.imagePostion.X > this.Width / 2 && this.imagePostion.Y <= this.Height / 2)
            {
                this.panel2.Location = new Point(this.imagePostion.X - this.maxWidth, this.imagePostion.Y);
            }
            else if (this.imagePostion.X <= this.Width / 2 && this.imagePostion.Y > this.Height / 2)
            {
                this.panel2.Location = new Point(this.imagePostion.X, this.imagePostion.Y - this.maxHeight);
            }
            else if (this.imagePostion.X > this.Width / 2 && this.imagePostion.Y > this.Height / 2)
            {
                this.panel2.Location = new Point(this.imagePostion.X - this.maxWidth, this.imagePostion.Y - this.maxHeight);
            }
            this.panel2.Size = new Size(this.maxWidth, this.maxHeight);
        }
        private void hideLabel(object sender, System.EventArgs e)
        {
            this.panel2.Visible = false;
        }
        /// <summary>
        /// Opens the profile view only when stored user info can be read.
        /// </summary>
        private void menuItem10_Click(object sender, System.EventArgs e)
        {
            if (PicoSplash.picoModel.picoDb.ReadUserInfo())
            {
                PicoSplash.picoModel.InitiateExistUserProfile(PicoSplash.picoModel.userProfile);
            }
        }
        private void menuItem11_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.picoDb.ReadUserInfo();
            PicoSplash.picoModel.InitiateFullUserProfile();
        }
        /// <summary>
        /// The settings form opens on page 0; Posting, Download and Autoblogger open pages 1, 2 and
        /// 3.
        /// </summary>
        private void menuItem15_Click(object sender, System.EventArgs e)
        {
            PicoBloggerSettings settings = new PicoBloggerSettings(0);
            settings.Show();
        }
        private void menuItem16_Click(object sender, System.EventArgs e)
        {
            PicoBloggerSettings settings = new PicoBloggerSettings(1);
            settings.Show();
        }
        private void menuItem18_Click(object sender, System.EventArgs e)
        {
            PicoBloggerSettings settings = new PicoBloggerSettings(2);
            settings.Show();
        }
        /// <summary>
        /// Sign-in and sign-out share this item. Signing out asks for confirmation, clears the
        /// user, notifies two local ports, deletes the stored CSV files, restores the default
        /// settings and stops the listener threads. When nobody is signed in, the sign-in screen
        /// opens instead.
        /// </summary>
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            if (userExist)
            {
                DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ProfileDeletedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result.Equals(DialogResult.Yes))
                {
                    this.Enabled = false;
                    Cursor.Current = Cursors.WaitCursor;
                    // The model's user data and this form's menus are reset first, so the form
                    // already looks signed out before the slower file and socket steps.
                    PicoSplash.picoModel.dashBoard.userExist = false;
                    PicoSplash.picoModel.userName = null;
                    PicoSplash.picoModel.userPassword = null;
                    PicoSplash.picoModel.userProfile = null;
                    PicoSplash.picoModel.userToken = null;
                    PicoSplash.picoModel.dashBoard.signoutMenu.Text = "Sign In";
                    PicoSplash.picoModel.dashBoard.menuItem23.Enabled = false;
                    PicoSplash.picoModel.dashBoard.menuItem12.Enabled = false;
                    PicoSplash.picoModel.dashBoard.menuItem22.Enabled = false;
                    PicoSplash.picoModel.dashBoard.menuItem13.Enabled = false;
                    PicoSplash.picoModel.dashBoard.menuItem14.Enabled = false;

                    try
                    {
                        int port;
                        IPAddress ipAd;
                        TcpClient server1;
                        NetworkStream n;

                        // The notice to port 15029 is best effort; no listener there is ignored.
                        // So is the notice to 15040 below.
                        port = 15029;
                        ipAd = IPAddress.Parse("127.0.0.1");
                        server1 = new TcpClient(ipAd.ToString(), port); // using loop back address

                        n = server1.GetStream();
                        n.WriteByte(this.semaphore);
                        n.ReadByte();

                        server1.Close();
                        server1 = null;
                        n.Close();
                        n = null;
                    }
                    catch (Exception ddd)
                    {
                    }
                    // Removes the stored user, blog account, provider and settings files;
                    // saveSettings below writes a new settings file with the defaults.
                    System.IO.File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\UserIn.csv");
                    System.IO.File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\BlogAccountss.csv");
                    System.IO.File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\BlogServiceProviders.csv");
                    System.IO.File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Settings.csv");

                    // initial settings
                    PicoSplash.picoModel.subscriptionTimer = 0;

                    // The same defaults the constructor writes when no settings can be read.
                    PicoSplash.picoModel.show = false;
                    PicoSplash.picoModel.DefaultBlogAccountIndex = -1;
                    PicoSplash.picoModel.loadingString = "null";
                    PicoSplash.picoModel.subscriptionTimer = 0;
                    PicoSplash.picoModel.downloadsPath = "\\MyPicoDownloads\\";
                    PicoSplash.picoModel.DownloadNotification = true;
                    PicoSplash.picoModel.UpdateTimer = 0;
                    PicoSplash.picoModel.homeboard = "Dashboard";
                    PicoSplash.picoModel.timeToCheckUpdate = "";
                    PicoSplash.picoModel.RetrieveHomePageTimer = 900000;
                    PicoSplash.picoModel.AutoBlogger = false;
                    PicoSplash.picoModel.picoDb.saveSettings();

                    int port1;
                    IPAddress ipAd1;
                    TcpClient server2;
                    NetworkStream n2;

                    try
                    {
                    port1 = 15040;
                    ipAd1 = IPAddress.Parse("127.0.0.1");
                    server2 = new TcpClient(ipAd1.ToString(), port1); // using loop back address

                    n2 = server2.GetStream();
                    n2.WriteByte(this.semaphore);
                    n2.ReadByte();

                    server2.Close();
                    server2 = null;
                    n2.Close();
                    n2 = null;
                    }
                    catch (Exception)
                    {
                    }

                    // After the database sign-out the caption drops the user name and both
                    // loopback listeners are stopped.
                    PicoSplash.picoModel.picoDb.signOutFromDB();
                    userExist = false;
                    PicoSplash.picoModel.dashBoard.changeTitleofForm();
                    // abortDownloading is not set on this path; only the exit handler sets it.
                    this.killAllThreads();
                    this.Enabled = true;
                    Cursor.Current = Cursors.Default;
                    if (this.gridList != null)
                    {
                        this.gridList.selectedCoulmn = 0;
                        this.gridList.selectedRow = 0;
                        // Focus returns to the first grid cell, as it does on activation.
                        selectedControlIndex = 1;
                        this.gridList.Focus();
                        this.gridList.Invalidate();
                    }
                    else
                    {
                        this.HomePage.Focus();
                        this.HomePage.Invalidate();
                    }
                }
            }
            else
            {
                PicoSplash.picoModel.InitiateSignIn();
            }
        }
        /// <summary>
        /// Each abort has its own try, so a failure on the first thread still lets the second one
        /// be aborted.
        /// </summary>
        private void killAllThreads()
        {
            try
            {
                this.AppRunning.Abort();
            }
            catch (Exception dddd)
            {
            }
            try
            {
                this.DownLoadCheck.Abort();
            }
            catch (Exception dddd)
            {
            }
        }
        /// <summary>
        /// The invite form receives the signed-in flag.
        /// </summary>
        private void menuItem6_Click_1(object sender, System.EventArgs e)
        {
            InviteFriend invite = new InviteFriend(userExist);
            invite.Show();
        }
        /// <summary>
        /// Listens on loopback port 15032 for feed notices. Each connection carries one 8-byte
        /// ASCII number, which is acknowledged before the matching feed screen opens. A socket or
        /// parse error ends the loop, and unlike the download listener this one does not restart
        /// itself.
        /// </summary>
        public void checkApplication()
        {
            NetworkStream serverStream;
            TcpListener serverSocket = null;
            TcpClient server1 = new TcpClient();

            IPAddress ipAd;
            ipAd = IPAddress.Parse("127.0.0.1");
            try
            {
                int port;
                port = 15032;
                serverSocket = new TcpListener(ipAd, port);
                serverSocket.Start();

                try
                {
                    while (true)
                    {
                        server1 = serverSocket.AcceptTcpClient();
                        serverStream = server1.GetStream();
                        byte[] as_k = new byte[8];
                        serverStream.Read(as_k, 0, 8);
                        // All 8 bytes are parsed, so the sender must fill the field with text that
                        // Int32.Parse accepts.
                        int feedType = Int32.Parse(System.Text.Encoding.ASCII.GetString(as_k, 0, as_k.Length));
                        // The acknowledgement is sent and the connection closed before the UI is
                        // touched, so the sender does not wait for the screen to open.
                        serverStream.WriteByte(this.semaphore);
                        server1.Close();
                        // Notice 2 opens the inbox, notice 0 the comment feeds and any other
                        // number the post feeds.
                        if (feedType == 2)
                        {
                            // Invoke blocks this listener until the screen has opened, so notices
                            // are handled one at a time.
                            this.Invoke(new EventHandler(showInbox));
                        }
                        else if (feedType == 0)
                        {
                            this.Invoke(new EventHandler(showCommentFeeds));
                        }
                        else
                        {
                            this.Invoke(new EventHandler(showPostFeeds));
                        }

                    }
                }
                catch (System.Net.Sockets.SocketException socketExc)
                {
                    server1.Close();
                    serverSocket.Stop();
                }
                server1.Close();
                serverSocket.Stop();
            }
            catch (Exception dashExp)
            {
            }
            serverSocket.Stop();
            serverSocket = null;
        }
        /// <summary>
        /// Listens on loopback port 15037 for download notices from a local process. Each message
        /// is a sequence of fixed 8-byte ASCII integer fields, and every field is answered with the
        /// one-byte semaphore. The order is: download count, path length, then (only if the length
        /// is above zero) the path bytes, the download's content type and a post id. The sender must keep
        /// this exact order, because each Read assumes the previous acknowledgement has already
        /// been sent.
        /// </summary>
        public void checkDownLoadNumber()
        {
            NetworkStream serverStream;
            TcpListener serverSocket = null;
            TcpClient server1 = new TcpClient();

            IPAddress ipAd;
            ipAd = IPAddress.Parse("127.0.0.1");
            try
            {
                int port;
                port = 15037;
                serverSocket = new TcpListener(ipAd, port);
                serverSocket.Start();
                try
                {
                    while (true)
                    {
                        // One connection carries one download notice; the following reads each
                        // expect the next field in the order described above.
                        server1 = serverSocket.AcceptTcpClient();
                        serverStream = server1.GetStream();
                        byte[] as_k = new byte[8];
                        serverStream.Read(as_k, 0, 8);
                        int numberofdownloads = Int32.Parse(System.Text.Encoding.ASCII.GetString(as_k, 0, as_k.Length));
                        serverStream.WriteByte(this.semaphore);
                        as_k = new byte[8];
                        serverStream.Read(as_k, 0, 8);
                        int downloadPathLength = Int32.Parse(System.Text.Encoding.ASCII.GetString(as_k, 0, as_k.Length));
                        serverStream.WriteByte(this.semaphore);

                        // The length is checked only after both fields have been acknowledged. A
                        // longer path drops the connection without reading the rest and without
                        // updating the download count.
                        if (downloadPathLength > MaxDownloadPathLength)
                        {
                            server1.Close();
                            continue;
                        }

                        if (downloadPathLength > 0)
                        {
                            byte[] am_k = new byte[downloadPathLength];
                            // The path is read with a single Read call of exactly the announced
                            // length.
                            serverStream.Read(am_k, 0, downloadPathLength);
                            this.downloadFilePath = System.Text.Encoding.ASCII.GetString(am_k, 0, downloadPathLength);
                            serverStream.WriteByte(this.semaphore);
                            as_k = new byte[8];
                            serverStream.Read(as_k, 0, 8);
                            this.downLoadType = PostItem.AttachmentThumb.ToThumbnailType(Int32.Parse(System.Text.Encoding.ASCII.GetString(as_k, 0, as_k.Length)));
                            serverStream.WriteByte(this.semaphore);
                            as_k = new byte[8];
                            serverStream.Read(as_k, 0, 8);
                            this.downloadPostId = Int32.Parse(System.Text.Encoding.ASCII.GetString(as_k, 0, as_k.Length));
                            serverStream.WriteByte(this.semaphore);
                            // The connection is closed before any dialog, so the sender is not
                            // held up while the user answers.
                            server1.Close();

                            PicoSplash.picoModel.numberOfDownloads = numberofdownloads;
                            this.Invoke(new EventHandler(updateDownloads));

                            // The question box is raised from this listener thread, and no further
                            // notice is accepted until it is answered.
                            if (PicoSplash.picoModel.DownloadNotification)
                            {
                                DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("RecievedNewDownloadFileMessageBox") + "\n" + PicoSplash.picoModel.picoResourceManager.GetString("OpenDownloadedFileMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                if (result.Equals(DialogResult.Yes))
                                {
                                    try
                                    {
                                        this.Invoke(new EventHandler(showPreview));
                                    }
                                    catch (Exception dashExp)
                                    {
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A length of 0 announces a count only, with no file to preview.
                            PicoSplash.picoModel.numberOfDownloads = numberofdownloads;
                            this.Invoke(new EventHandler(updateDownloads));
                            server1.Close();
                        }


                    }
                }
                catch (System.Net.Sockets.SocketException socketExc)
                {
                    server1.Close();
                    serverSocket.Stop();
                }
                server1.Close();
                serverSocket.Stop();
            }
            catch (Exception dashExp)
            {
                // A field that does not parse ends up here: the port is freed for the next listener.
                server1.Close();
                serverSocket.Stop();
            }
            // The listener restarts itself whenever its loop ends, including after a socket or
            // parse error. It stays down only when abortDownloading was set on exit. That flag must
            // therefore be set before DownLoadCheck is aborted, or a new listener thread starts.
            if (!this.abortDownloading)
            {
                this.DownLoadCheck = new Thread(new ThreadStart(this.checkDownLoadNumber));
                this.DownLoadCheck.Start();
            }
        }
        private void updateDownloads(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Opens the file from the last download notice, using the path, type and post id that the
        /// listener stored just before invoking this.
        /// </summary>
        private void showPreview(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiatePreviewMedia(downloadFilePath, downLoadType, downloadPostId);
        }
        /// <summary>
        /// Feed screen 0 shows comments, 1 the inbox and 2 posts, matching the menu items that call
        /// the same method.
        /// </summary>
        private void showCommentFeeds(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFeeds(0);
        }
        private void showInbox(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFeeds(1);
        }
        private void showPostFeeds(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFeeds(2);
        }
        private void menuItem22_Click(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFeeds(1);
        }
        private void menuItem9_Click_1(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.InitiateBlogAccounts(blogAccountParent.ViewBlogs);
        }
        /// <summary>
        /// Manual update check on the UI thread: the same steps as checkForUpdate, but it reports
        /// when no newer version exists and does not change the next automatic check date.
        /// </summary>
        private void menuItem24_Click(object sender, System.EventArgs e)
        {
            int size;
            string fileName;
            bool newversion;
            PicoWebservice30 pico = new PicoWebservice30();
            try
            {
                // The form is disabled with a wait cursor while the web service call runs.
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                pico.checkForUpdatedClientVersion(PicoSplash.picoModel.appInfo.ApplicationId, PicoSplash.picoModel.appInfo.ApplicationVersion, out newversion, out fileName, out size);
                this.Enabled = true;
                Cursor.Current = Cursors.Default;

                if (newversion)
                {
                    DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox") + "\t\n" + "File Name: " + fileName + "\t\n" + "Total Size: " + size, PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result.Equals(DialogResult.Yes))
                    {
                        // The form stays disabled from the helper notice until the counter is
                        // raised.
                        this.Enabled = false;

                        Cursor.Current = Cursors.WaitCursor;
                        int port;
                        IPAddress ipAd;
                        TcpClient server1;
                        NetworkStream n;
                        byte[] areply;

                        port = 15038;
                        ipAd = IPAddress.Parse("127.0.0.1");
                        server1 = new TcpClient(ipAd.ToString(), port); // using loop back address

                        n = server1.GetStream();
                        semaphore = Convert.ToByte('T');

                        DownLoadInfo newdown = new DownLoadInfo();
                        newdown.attachId = "0";
                        newdown.attachExt = "Cab";
                        newdown.attachSize = size;
                        newdown.attachTitel = "PPCPicoBlogger" + fileName;
                        newdown.contentType = 1;
                        newdown.creationTime = System.DateTime.Now.ToUniversalTime().ToString();
                        newdown.status = "pending";
                        newdown.postId = 0;

                        PicoSplash.picoModel.picoDb.insertNewDown(newdown);

                        int feedType = 1;
                        areply = Encoding.ASCII.GetBytes(feedType.ToString());
                        n.Write(areply, 0, areply.Length);
                        n.ReadByte();

                        server1.Close();
                        server1 = null;
                        n.Close();
                        n = null;
                        PicoSplash.picoModel.numberOfDownloads = PicoSplash.picoModel.numberOfDownloads + 1;

                        this.Enabled = true;
                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("LastVersionMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                }
            }
            catch (Exception dashExp)
            {
                // On failure the form and cursor are restored, and the web call or notice is not
                // retried.
                this.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Draws the pager strip: a "&lt;&lt;" box, "Page n of m" and a "&gt;&gt;" box. Dashboard
        /// colours are used on a white ground and video colours on a black one, and an arrow that
        /// cannot move is drawn greyed.
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            // The selection is kept on a usable arrow: on page 1 it moves to ">>" and on the last
            // page to "<<". Example: Up from a toolbar button on page 1 sets 2, and this changes
            // it to 3.
            if (selectedControlIndex == 3 || selectedControlIndex == 2)
            {
                if (this.gridList.aPageIndex == 1)
                {
                    selectedControlIndex = 3;
                }
                else if (this.gridList.aPageIndex == this.gridList.totalPages)
                {
                    selectedControlIndex = 2;
                }
            }
            Graphics g = this.CreateGraphics();

            float xRes = g.DpiX / 100;
            float yRes = g.DpiY / 100;
            g.Dispose();
            // The strip is drawn into a bitmap of the panel's size and copied in one step at the
            // end.
            Bitmap orgBack = new Bitmap(this.panel3.Width, this.panel3.Height);
            Graphics g1 = Graphics.FromImage(orgBack);

            if (HomePageIndex == 0) g1.FillRectangle(new SolidBrush(Color.White), this.panel3.ClientRectangle);
            else g1.FillRectangle(new SolidBrush(Color.Black), this.panel3.ClientRectangle);

            int hNext;
            int wNext;
            int stringWidth;
            int stringPos;
            int stringTop;

            hNext = (int)(g1.MeasureString("<<", PicoSplash.picoModel.paggingFont)).Height;
            wNext = (int)(g1.MeasureString("<<", PicoSplash.picoModel.paggingFont)).Width;
            stringWidth = (int)(g1.MeasureString("Page " + this.gridList.aPageIndex + " of " + this.gridList.totalPages, PicoSplash.picoModel.paggingFont)).Width;
            // The page text is centred using the form's width, not the panel's.
            stringPos = (this.Width - stringWidth) / 2;
            stringTop = (this.panel3.Height - hNext) / 2 - 2;
            // Dashboard style: a selected arrow has a blue filled box with white text, an
            // unselected one a double light grey frame.
            if (HomePageIndex == 0)
            {
                if (this.gridList.aPageIndex > 1)
                {
                    if (selectedControlIndex == 2)
                    {
                        g1.FillRectangle(bActiveShowD, 1, stringTop, wNext + 5, hNext + 5);
                        g1.FillRectangle(bActiveShowD, 1, stringTop, wNext + 5, hNext + 2);
                        g1.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, (this.panel3.Height - hNext) / 2);
                    }
                    else
                    {
                        g1.DrawRectangle(pDash, 1, stringTop, wNext + 5, hNext + 5);
                        g1.DrawRectangle(pDash, 2, stringTop + 1, wNext + 3, hNext + 3);
                        g1.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowD, 4, (this.panel3.Height - hNext) / 2);
                    }
                }
                else
                {
                    // Light grey box for an arrow that cannot move on this page.
                    g1.FillRectangle(new SolidBrush(Color.LightGray), 1, stringTop, wNext + 5, hNext + 5);
                    g1.DrawString("<<", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), 4, (this.panel3.Height - hNext) / 2);
                }
                g1.DrawString("Page " + this.gridList.aPageIndex + " of " + this.gridList.totalPages, PicoSplash.picoModel.paggingFont, bActiveShowD, (this.Width - stringWidth) / 2, (this.panel3.Height - hNext) / 2);
                if (this.gridList.aPageIndex < this.gridList.totalPages)
                {
                    if (selectedControlIndex == 3)
                    {
                        g1.FillRectangle(bActiveShowD, this.panel3.Width - wNext - 8, stringTop, wNext + 5, hNext + 5);
                        g1.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), this.panel3.Width - wNext - 4, (this.panel3.Height - hNext) / 2);
                    }
                    else
                    {
                        g1.DrawRectangle(pDash, this.panel3.Width - wNext - 8, stringTop, wNext + 5, hNext + 5);
                        g1.DrawRectangle(pDash, this.panel3.Width - wNext - 7, stringTop + 1, wNext + 3, hNext + 3);
                        g1.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowD, this.panel3.Width - wNext - 4, (this.panel3.Height - hNext) / 2);
                    }
                }
                else
                {
                    g1.FillRectangle(new SolidBrush(Color.LightGray), this.panel3.Width - wNext - 8, stringTop, wNext + 5, hNext + 5);
                    g1.DrawString(">>", PicoSplash.picoModel.paggingFont, new SolidBrush(Color.White), this.panel3.Width - wNext - 4, (this.panel3.Height - hNext) / 2);
                }
            }
            else
            {
                // Video style: a selected arrow has a red box, an unselected one a double grey
                // frame, and a disabled one a grey box, all with white text.
                if (this.gridList.aPageIndex > 1)
                {
                    if (selectedControlIndex == 2)
                    {
                        g1.FillRectangle(new SolidBrush(Color.Red), 1, stringTop, wNext + 5, hNext + 5);
                        g1.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowV, 4, (this.panel3.Height - hNext) / 2);
                    }
                    else
                    {
                        g1.DrawRectangle(pVideo, 1, stringTop, wNext + 5, hNext + 5);
                        g1.DrawRectangle(pVideo, 2, stringTop + 1, wNext + 3, hNext + 3);
                        g1.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowV, 4, (this.panel3.Height - hNext) / 2);
                    }
                }
                else
                {
                    g1.FillRectangle(new SolidBrush(Color.Gray), 1, stringTop, wNext + 5, hNext + 5);
                    g1.DrawString("<<", PicoSplash.picoModel.paggingFont, bActiveShowV, 4, (this.panel3.Height - hNext) / 2);
                }
                g1.DrawString("Page " + this.gridList.aPageIndex + " of " + this.gridList.totalPages, PicoSplash.picoModel.paggingFont, bActiveShowV, (this.Width - stringWidth) / 2, (this.panel3.Height - hNext) / 2);
                if (this.gridList.aPageIndex < this.gridList.totalPages)
                {
                    if (selectedControlIndex == 3)
                    {
                        g1.FillRectangle(new SolidBrush(Color.Red), this.panel3.Width - wNext - 8, stringTop, wNext + 5, hNext + 5);
                        g1.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowV, this.panel3.Width - wNext - 4, (this.panel3.Height - hNext) / 2);
                    }
                    else
                    {
                        g1.DrawRectangle(pVideo, this.panel3.Width - wNext - 8, stringTop, wNext + 5, hNext + 5);
                        g1.DrawRectangle(pVideo, this.panel3.Width - wNext - 7, stringTop + 1, wNext + 3, hNext + 3);
                        g1.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowV, this.panel3.Width - wNext - 4, (this.panel3.Height - hNext) / 2);
                    }
                }
                else
                {
                    g1.FillRectangle(new SolidBrush(Color.Gray), this.panel3.Width - wNext - 8, stringTop, wNext + 5, hNext + 5);
                    g1.DrawString(">>", PicoSplash.picoModel.paggingFont, bActiveShowV, this.panel3.Width - wNext - 4, (this.panel3.Height - hNext) / 2);
                }
            }
            e.Graphics.DrawImage(orgBack, 0, 0);
            orgBack.Dispose();
            g1.Dispose();
        }
        /// <summary>
        /// With one blog account its fans open directly. Otherwise the user first picks a blog, and
        /// with none the list says "No Blogs".
        /// </summary>
        private void menuItem27_Click(object sender, System.EventArgs e)
        {
            if (PicoSplash.picoModel.BlogAccountsArray.Count != 1)
            {
                PicoSplash.picoModel.InitiateBlogAccounts(blogAccountParent.MyFans);
            }
            else
            {
                PicoSplash.picoModel.InitiateMyFans(((BlogInfo)PicoSplash.picoModel.BlogAccountsArray[0]).BlogID, "My Fans");
            }
        }
        /// <summary>
        /// Runs on every activation and focus gain. It closes the other open forms, returns the
        /// focus to the first grid cell and then handles any pending request stored in
        /// loadingString.
        /// </summary>
        private void DashBoard_Activated(object sender, System.EventArgs e)
        {
            PicoSplash.picoModel.closeAllOpenForms();
            if (this.gridList != null)
            {
                this.gridList.selectedCoulmn = 0;
                this.gridList.selectedRow = 0;
                selectedControlIndex = 1;
                this.gridList.Focus();
                this.gridList.Invalidate();
            }
            else
            {
                this.HomePage.Focus();
                this.HomePage.Invalidate();
            }

            // "null" as text marks no pending request. "NewPost1" to "NewPost4" post the newest
            // picture or video, "Post" and "PM" open the post feeds and the inbox, and any other
            // value opens the comment feeds.
            if (PicoSplash.picoModel.loadingString != "null" && PicoSplash.picoModel.loadingString != null)
            {
                if (PicoSplash.picoModel.loadingString == "NewPost4")
                {
                    this.Invoke(new EventHandler(this.showNewPost4));
                }
                else if (PicoSplash.picoModel.loadingString == "NewPost3")
                {
                    this.Invoke(new EventHandler(this.showNewPost3));
                }
                else if (PicoSplash.picoModel.loadingString == "NewPost2")
                {
                    this.Invoke(new EventHandler(this.showNewPost2));
                }
                else if (PicoSplash.picoModel.loadingString == "NewPost1")
                {
                    this.Invoke(new EventHandler(this.showNewPost1));
                }
                else if (PicoSplash.picoModel.loadingString == "Post")
                {
                    PicoSplash.picoModel.InitiateMyFeeds(2);
                }
                else if (PicoSplash.picoModel.loadingString == "PM")
                {
                    PicoSplash.picoModel.InitiateMyFeeds(1);
                }
                else
                {
                    PicoSplash.picoModel.InitiateMyFeeds(0);
                }

                // The request is cleared and saved, so it is handled once and not repeated on the
                // next activation.
                PicoSplash.picoModel.loadingString = "null";
                PicoSplash.picoModel.picoDb.saveSettings();
            }
        }
        /// <summary>
        /// Reloads the current page of the current board at the interval set from
        /// RetrieveHomePageTimer.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Thread openthread = new Thread(new ThreadStart(this.loadGridListImages));
            openthread.Start();
        }
        /// <summary>
        /// Same focus handling as on activation, without closing forms or handling requests.
        /// </summary>
        private void DashBoard_Load(object sender, EventArgs e)
        {
            if (this.gridList != null)
            {
                this.gridList.selectedCoulmn = 0;
                this.gridList.selectedRow = 0;
                this.gridList.Focus();
                this.gridList.Invalidate();
            }
            else
            {
                this.HomePage.Focus();
                this.HomePage.Invalidate();
            }
        }
        /// <summary>
        /// The posting form opens on page 0 for the outbox; the drafts item opens page 1.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MainPosting mainposting = new MainPosting(0);
            mainposting.Show();
            Cursor.Current = Cursors.Default;
        }
        private void menuItem5_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MainPosting mainposting = new MainPosting(1);
            mainposting.Show();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// The comment feeds; the Post item below opens feed screen 2.
        /// </summary>
        private void menuItem17_Click(object sender, EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFeeds(0);
        }
        private void menuItem19_Click(object sender, EventArgs e)
        {
            PicoSplash.picoModel.InitiateMyFeeds(2);
        }
        private void menuItem20_Click(object sender, EventArgs e)
        {
            PicoBloggerSettings settings = new PicoBloggerSettings(3);
            settings.Show();
        }
    }
}
