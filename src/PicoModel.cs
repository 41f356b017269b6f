/*
 * Holds the client's shared state and is the one place that opens, replaces and closes its
 * windows. Apart from the folder dialog, which is only dropped, every window-opening Initiate
 * method closes the window its field still refers to and swallows any error from that close. It
 * then clears the field, builds a fresh window from its arguments and shows it, so each field
 * tracks at most one window and closeAllOpenForms can shut them all with the same step. The
 * constructor loads the string resources, measures the paging font into reduceHeight, and creates
 * the working folders that later calls write into. Among them is MostRecent, where loadPosts saves
 * a downloaded post list before parsing it into PostEntry objects and a page count. The remaining
 * helpers format elapsed time and byte sizes, wrap text to a pixel width, fit sizes into a box and
 * scale bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Resources;
using Microsoft.Win32;
using System.Net;
using System.Xml;
using PicoBlogger.picobloggerWebService;

namespace PicoBlogger
{
    public partial class PicoModel
    {
        #region object IDEs
        public double subscriptionTimer;
        public double RetrieveHomePageTimer;
        public double UpdateTimer;
        public string timeToCheckUpdate;
        /// <summary>
        /// Window references let each Initiate method find and close the previous instance before
        /// opening a new one; closeAllOpenForms walks the same fields, so a window that was never
        /// stored in one of them is not closed by it.
        /// </summary>
        private SignIn SignInfrm;
        private SignUp SignUpfrm;
        public DashBoard dashBoard;
        public Form Settingsfrm;
        public Form EditUserSettingsfrm;
        private About Aboutfrm;
        public BlogAccounts BlogAccountsform;
        private AddBlogLink AddBlogAccountLinkform;
        private CreateNewBlog CreateBlogAccountform;
        public NewPostView newPost;
        public Form PostedItemsfrm;
        public Form Draftsfrm;
        public Form M_view;
        public Form outBoxFrm;
        public Form previewFrm;
        public Form imagPreviewFrm;
        public Form postSettingsfrm;
        public Form OpenFDialog;
        public Form SelectBlogAccountfrm;
        /// <summary>
        /// Stays null until InitiatePicoDB creates it; later calls reuse that same instance.
        /// </summary>
        public PicoDB picoDb;
        public System.Collections.ArrayList CurrFiles;

        public string title;
        public string body;
        public int blogAccountIndex;
        public int postDataIndex;
        public int myCount;
        public bool isPosting;
        public bool attachExist;
        public long numIcons;
        public bool postCut;
        /// <summary>
        /// Built in the constructor as a 42 by 29 pixel panel whose Paint handler is panelPaint, so
        /// it shows whatever imag holds when it repaints.
        /// </summary>
        private Panel thumbnailPanel;
        /// <summary>
        /// Set to null in the constructor; while it stays null panelPaint draws nothing onto the
        /// panel.
        /// </summary>
        private System.Drawing.Bitmap imag;
        public ASCIIEncoding asc;
        public bool exit = false;
        public bool firstTime = false;
        public bool connected = false;
        public bool exitThreads = false;
        public bool postRuning = false;
        public bool dataBaseReady=false;
        public int postState;

        public System.Collections.ArrayList BlogAccountsArray = new System.Collections.ArrayList();
        public System.Collections.ArrayList DashBoardImages = new System.Collections.ArrayList();
        /// <summary>
        /// Starts at -1, which lies below every valid list index.
        /// </summary>
        public int DefaultBlogAccountIndex = -1;
        /// <summary>
        /// Holds the text "null", not a null reference, until something assigns it.
        /// </summary>
        public string loadingString = "null";
        public string sendingData;
        public int itemIndex;
        public int runPoster;
        public int posterLoaded;
        public string tagsIndex;
        public ResourceManager picoResourceManager;
        private SelectItemFormList selectItemList;
        #endregion
        #region Variables Declaration

        /// <summary>
        /// Application object
        /// </summary>
        public System.Collections.ArrayList BlogServiceProviders = null;
        /// <summary>
        /// The constructor replaces this with an empty User, so it is non-null once construction
        /// finishes.
        /// </summary>
        public User userProfile = null;
        public byte[] userPhoto = null;
        public string userToken = null;
        public string userName = null;
        public string userPassword = null;

        public Blog[] retBlogs = null;
        public BlogAccount[] blogAcc;
        public Blog firstBlog;
        public ApplicationInfo appInfo;
        public string myDocumentsPath;

        /// <summary>
        /// height difference for adjust search and pagging tabs
        /// </summary>
        public int reduceHeight = 0;


        /// <summary>
        /// timer object for dashBoard
        /// </summary>
        public System.Windows.Forms.Timer t;

        /// <summary>
        /// duaration when dashbord proccess data loaded
        /// </summary>
        public int timerCheck = 0;
        /// <summary>
        /// Starts with a backslash, so it names a folder at the root of the current drive, not one
        /// under myDocumentsPath; the constructor creates the same literal folder.
        /// </summary>
        public string downloadsPath = "\\MyPicoDownloads\\";
        public bool DownloadNotification = true;

        /// <summary>
        /// loadPosts appends this to serverIP with nothing in between, so it has to be set before
        /// that call; if it is null the request goes to serverIP alone, since string concatenation
        /// treats null as empty.
        /// </summary>
        public string gridListReqStr;

        public int blogViewrYear;
        public int blogViewrMonth;

        public UserBlogInfo targetBlog;
        #region Screens
        public UserSearchResult userResultForm;
        public PostSearchResult postResultForm;
        public BlogViewer blogViewer;
        private SendComment sendComment;
        public PostViewer postViewer;
        private ViewComment commentViewr;
        public MyDownloads downloads;
        public PicoSearch mainSearch;
        private UserProfile showUserProf;
        private ExistUserProfile showExistUserProf;
        public RecentComment recentComment;
        public MyFeeds myfeeds;
        public MyFans myFans;
        public SignUpUserProfile fullUserProfile;
        private UserBlogAccounts userBlogAccount;
        private PreviewMedia Previewmedia;
        private FileDetails fileDetails;
        public FolderBrowserDialog folderBrowes;
        private AddBlogPassword bolgPassForm;

        /// <summary>
        /// Tages List
        /// </summary>
        private TagsForm tagForm;
        private DeleteConfirmation confirmForm;

        public string homeboard = "Dash Board";
        private InviteFriend inviteFriend;
        public MainPosting postItems;
        public MostPopular mostPopular;
        public System.Collections.ArrayList arrayL = new System.Collections.ArrayList();


        public System.Collections.ArrayList currentPosts = new System.Collections.ArrayList();
        public System.Collections.ArrayList mediaFiles = new System.Collections.ArrayList();
        public bool show = true;
        public System.Collections.ArrayList allTagsItems = new System.Collections.ArrayList();

        public bool canExit1 = true;
        public bool canExit2 = true;
        public bool canPostNext = true;
        public int userServiceProviderID = 200;
        #endregion)
        #endregion
        #region Pagging parameters and call WS
        /// <summary>
        /// Font for Paging
        /// </summary>
        public Font paggingFont = new Font(FontFamily.GenericSerif, 9f, FontStyle.Regular);

        public int numberOfDownloads=0;
        public PostEntry targetOpenPost;
        public bool AutoBlogger = true;
        public bool AskBeforePosting = true;
        public string DefaultAction="";
        public string DefaultMoblogTitle="";
        /// <summary>
        /// Evaluated once per model from the web service's serverIP setting, with a fixed default
        /// address used when that setting returns null.
        /// </summary>
        public string serverIP = PicoBlogger.picobloggerWebService.PicoWebservice30.Setting("serverIP") ?? "http://www.blogserver.example/";
        #endregion
        #region Constructor
        /// <summary>
        /// The resource manager is created before ApplicationVersion is read from it, and the
        /// folders are created last because their paths depend on myDocumentsPath.
        /// </summary>
        public PicoModel()
        {
            // Looks up the embedded PicoBlogger.PicoBloggerResource table in this assembly;
            // GetString returns null for a key the table does not hold, so ApplicationVersion can
            // end up null.
            this.picoResourceManager = new ResourceManager("PicoBlogger.PicoBloggerResource",
                System.Reflection.Assembly.GetExecutingAssembly());
            
            // A .resources file can't hold names differing only in case: "PicobloggerMessageBox" finds "PicoBloggerMessageBox".
            this.picoResourceManager.IgnoreCase = true;

            this.appInfo = new ApplicationInfo();
            this.appInfo.ApplicationVersion = this.picoResourceManager.GetString("ApplicationVersion");
            this.appInfo.ApplicationId = 16;

            this.imag = null;

            this.userProfile = new User();

            //calucate height difference
            Bitmap b = new Bitmap(10, 10);
            Font f = new Font(FontFamily.GenericSerif, 9f, FontStyle.Bold);
            // A throwaway 10 by 10 bitmap supplies a Graphics object for measuring text without
            // needing any window; both are disposed right after the measurement.
            Graphics g = Graphics.FromImage(b);

            // Height of the sample text "Ag" in paggingFont plus six hundredths of the vertical
            // DPI, each part truncated to whole pixels; at 96 DPI the padding is 6 * 96 / 100 =
            // 5.76, so 5 pixels are added to the text height.
            reduceHeight = (int)g.MeasureString("Ag", paggingFont).Height + (int)(6f * g.DpiY / 100);

            g.Dispose();
            b.Dispose();
            thumbnailPanel = new Panel();
            thumbnailPanel.Size = new Size(42, 29);
            thumbnailPanel.Paint += new PaintEventHandler(panelPaint);

            this.asc = new ASCIIEncoding();

            // myDocumentsPath is set to the folder holding the running assembly's first module, so
            // PBIs, Users and MostRecent are created beside the program itself.
            myDocumentsPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            // CreateDirectory returns without error when the folder already exists, so these calls
            // succeed on every start, not only the first.
            Directory.CreateDirectory(myDocumentsPath + "\\\\PBIs");
            Directory.CreateDirectory(myDocumentsPath + "\\\\Users");
            // Same literal path as downloadsPath: a folder at the root of the current drive,
            // independent of myDocumentsPath.
            Directory.CreateDirectory("\\MyPicoDownloads\\");
            // MostRecent is where loadPosts writes its temporary XML files, so it has to exist
            // before the first grid load.
            Directory.CreateDirectory(myDocumentsPath + "\\\\MostRecent");
        }
        /// <summary>
        /// Paint handler for thumbnailPanel; it draws imag at the origin at its own size, so
        /// anything beyond the panel's 42 by 29 area is clipped.
        /// </summary>
        public void panelPaint(Object sender, PaintEventArgs e)
        {
            if (imag != null)
            {
                e.Graphics.DrawImage(imag, 0, 0);
            }
        }
        #endregion
        #region Screen initiate Method


        /// <summary>
        /// Only the first call builds a PicoDB; later calls leave the existing one in place, and
        /// nothing in this class resets it to null.
        /// </summary>
        public void InitiatePicoDB()
        {
            if (picoDb == null )
            {
                picoDb = new PicoDB();
            }
        }

        #region About
        /// <summary>
        /// Window-opening Initiate methods follow this pattern: close the window the field still
        /// refers to, ignore any exception Close throws, clear the field, then build a new window
        /// and show it. Calling the method again therefore replaces the window rather than stacking
        /// a second one.
        /// </summary>
        public void InitiateAbout()
        {
            if (Aboutfrm != null)
            {
                try
                {
                    this.Aboutfrm.Close();
                }
                catch (Exception)
                {
                    //when about Close it's data will be null as blogger close data 
                }
                Aboutfrm = null;
            }
            // Show is modeless, so this returns at once while the new window stays open alongside
            // the others.
            Aboutfrm = new About();
            Aboutfrm.Show();
        }
        #endregion
        #region Add BlogAccount Link
        /// <summary>
        /// Replaces the add-blog-link window in the same way as InitiateAbout.
        /// </summary>
        public void InitiateAddBlogAccountLink()
        {
            if (AddBlogAccountLinkform != null)
            {
                try
                {
                    this.AddBlogAccountLinkform.Close();
                }
                catch (Exception)
                {
                    //when AddBlogAccountLinkform Close it's data will be null as blogger close data 
                }
                AddBlogAccountLinkform = null;
            }
            AddBlogAccountLinkform = new AddBlogLink();
            AddBlogAccountLinkform.Show();
        }
        #endregion
        #region AddBlogPassword
        /// <summary>
        /// Id and Name go to the new window's constructor; any window already open is closed first
        /// even if it was opened for another Id, so only one password prompt is tracked.
        /// </summary>
        public void InitiateAddBlogPass(int Id, string Name)
        {
            if (bolgPassForm != null)
            {
                try
                {
                    this.bolgPassForm.Close();
                }
                catch (Exception)
                {
                    //when about Close it's data will be null as blogger close data 
                }
                bolgPassForm = null;
            }
            bolgPassForm = new AddBlogPassword(Id,Name);
            bolgPassForm.Show();
        }
        #endregion
        #region All Tags
        /// <summary>
        /// The tags window is built around whatever newPost holds at call time, which is null
        /// before any InitiateNewPost call and after closeAllOpenForms.
        /// </summary>
        public void InitiateAllTags()
        {
            if (tagForm != null)
            {
                try
                {
                    this.tagForm.Close();
                }
                catch (Exception)
                {
                    //when about Close it's data will be null as blogger close data 
                }
                tagForm = null;
            }
            tagForm = new TagsForm(newPost);
            tagForm.Show();
        }
        #endregion
        #region Blog Accounts
        /// <summary>
        /// blogParent is passed unchanged to the new BlogAccounts window.
        /// </summary>
        public void InitiateBlogAccounts(blogAccountParent blogParent)
        {
            if (BlogAccountsform != null)
            {
                try
                {
                    this.BlogAccountsform.Close();
                }
                catch (Exception)
                {
                    //when BlogAccountsform Close it's data will be null as blogger close data 
                }
                BlogAccountsform = null;
            }
            BlogAccountsform = new BlogAccounts(blogParent);
            BlogAccountsform.Show();
        }
        #endregion
        #region Blog Viewer
        /// <summary>
        /// Replaces any open blog viewer with a new one built without arguments.
        /// </summary>
        public void InitiateBlogViewer()
        {
            if (blogViewer != null)
            {
                try
                {
                    this.blogViewer.Close();
                }
                catch (Exception)
                {
                    //when blogViewer Close it's data will be null as blogger close data 
                }
                blogViewer = null;
            }
            blogViewer = new BlogViewer();
            blogViewer.Show();
        }
        #endregion
        #region CreateNewBlog
        /// <summary>
        /// Replaces the create-blog window; its constructor takes no arguments.
        /// </summary>
        public void InitiateCreatNewBlog()
        {
            if (CreateBlogAccountform != null)
            {
                try
                {
                    this.CreateBlogAccountform.Close();
                }
                catch (Exception)
                {
                    //when CreateBlogAccountform Close it's data will be null as blogger close data 
                }
                CreateBlogAccountform = null;
            }
            CreateBlogAccountform = new CreateNewBlog();
            CreateBlogAccountform.Show();
        }
        #endregion
        #region Delete Confirmation
        /// <summary>
        /// The item text, extension and pending flag pass straight to the confirmation window; an
        /// earlier confirmation that is still open is closed, not queued behind the new one.
        /// </summary>
        public void InitiateDeleteComfirm(string itemStr, string ext, bool pending)
        {
            if (confirmForm != null)
            {
                try
                {
                    this.confirmForm.Close();
                }
                catch (Exception)
                {
                    //when viewer Close it's data will be null
                }
                confirmForm = null;
            }
            confirmForm = new DeleteConfirmation(itemStr, ext, pending);
            confirmForm.Show();
        }
        #endregion
        #region Exist User profile
        /// <summary>
        /// The profile window receives the given User reference as passed in.
        /// </summary>
        public void InitiateExistUserProfile(User userProf)
        {
            if (showExistUserProf != null)
            {

                try
                {
                    this.showExistUserProf.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                showExistUserProf = null;
            }
            showExistUserProf = new ExistUserProfile(userProf);
            showExistUserProf.Show();
        }
        #endregion
        #region FileDetails
        /// <summary>
        /// path is handed unchanged to the FileDetails constructor.
        /// </summary>
        public void InitiateFileDetails(string path)
        {
            if (fileDetails != null)
            {
                try
                {
                    this.fileDetails.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                fileDetails = null;
            }
            fileDetails = new FileDetails(path);
            fileDetails.Show();
        }
        #endregion
        #region Folder Browse
        /// <summary>
        /// Unlike the other Initiate methods this one shows a modal dialog, and the earlier dialog
        /// object is simply dropped without Close or Dispose.
        /// </summary>
        public void InitiateFolderBrowes(string path, bool showNewFolderButton)
        {
            if (folderBrowes != null)
            {
                folderBrowes = null;
            }
            folderBrowes = new FolderBrowserDialog();
            folderBrowes.ShowNewFolderButton = showNewFolderButton;
            folderBrowes.SelectedPath = path;
            // ShowDialog blocks until the user dismisses the dialog and its DialogResult is not
            // returned, so callers read folderBrowes.SelectedPath afterwards; on cancel it keeps
            // the starting path passed in.
            folderBrowes.ShowDialog();
        }
        #endregion
        #region Invite Friend
        /// <summary>
        /// userExist is passed to the InviteFriend constructor; the close step below has an empty
        /// catch like the others.
        /// </summary>
        public void InitiateInviteFriend(bool userExist)
        {

            if (inviteFriend != null)
            {
                try
                {
                    this.inviteFriend.Close();
                }
                catch (Exception)
                {

                }
                inviteFriend = null;
            }
            inviteFriend = new InviteFriend(userExist);
            inviteFriend.Show();


        }
        #endregion
        #region MainPosting
        /// <summary>
        /// tabIndex is passed to the new MainPosting window.
        /// </summary>
        public void InitiateMainPosting(int tabIndex)
        {
            if (postItems != null)
            {
                try
                {
                    postItems.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                postItems = null;
            }
            postItems = new MainPosting(tabIndex);
            postItems.Show();

        }
        #endregion
        #region MostPopular
        /// <summary>
        /// All four arguments go unchanged to the MostPopular constructor.
        /// </summary>
        public void InitiateMostPopular(int HomeType, string dates, int blogId, bool privateBlog)
        {
            if (mostPopular != null)
            {
                try
                {
                    mostPopular.Close();
                }
                catch (Exception)
                {
                    //when   Close it's data will be null
                }
                mostPopular = null;
            }

            mostPopular = new MostPopular(HomeType, dates, blogId, privateBlog);
            mostPopular.Show();
        }
        #endregion
        #region My Downloads

        /// <summary>
        /// Replaces the downloads window; the new one takes no arguments.
        /// </summary>
        public void InitiateMyDownloads()
        {
            if (downloads != null)
            {
                try
                {
                    this.downloads.Close();
                }
                catch (Exception)
                {
                    //when  Close it's data will be null
                }
                downloads = null;
            }
            downloads = new MyDownloads();
            downloads.Show();
        }
        #endregion
        #region MyFans

        /// <summary>
        /// blogId and paretStr are passed unchanged to the MyFans window.
        /// </summary>
        public void InitiateMyFans(int blogId, string paretStr)
        {
            if (myFans != null)
            {
                try
                {
                    this.myFans.Close();
                }
                catch (Exception)
                {
                    //when myfans Close it's data will be null
                }
                myFans = null;
            }
            myFans = new MyFans(blogId, paretStr);
            myFans.Show();
        }
        #endregion
        #region MyFeeds

        /// <summary>
        /// tabIndex is passed to the new MyFeeds window.
        /// </summary>
        public void InitiateMyFeeds(int tabIndex)
        {
            if (myfeeds != null)
            {
                try
                {
                    this.myfeeds.Close();
                }
                catch (Exception)
                {
                    //when myfeeds Close it's data will be null
                }
                myfeeds = null;
            }
            myfeeds = new MyFeeds(tabIndex);
            myfeeds.Show();
      
        }
        #endregion
        #region NewPost
        /// <summary>
        /// Closing the old editor before building the new one keeps newPost pointing at the editor
        /// just opened, which InitiateAllTags then uses as its argument.
        /// </summary>
        public void InitiateNewPost(UserPostInfo post, bool savedPost, bool update, ArrayList thums, int postID)
        {

            if (newPost != null)
            {
                try
                {
                    this.newPost.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                newPost = null;
            }
            newPost = new NewPostView(post, savedPost, update, thums, postID);
            newPost.Show();

        }
        #endregion
        #region PicoSearch
        /// <summary>
        /// Opens the search window that InitiateUserSearch and InitiatePostSearch later hand to
        /// their result windows.
        /// </summary>
        public void InitiateMainSearch(int tabIndex)
        {
            if (mainSearch != null)
            {
                try
                {
                    this.mainSearch.Close();
                }
                catch (Exception)
                {
                    //whenmainSearch Close it's data will be null as blogger close data 
                }
                mainSearch = null;
            }
            mainSearch = new PicoSearch(tabIndex);
            mainSearch.Show();
        }
        /// <summary>
        /// Passes mainSearch as it is at call time, which is null if InitiateMainSearch has not run
        /// or closeAllOpenForms has cleared it.
        /// </summary>
        public void InitiateUserSearch(User[] users, int total)
        {
            if (userResultForm != null)
            {
                try
                {
                    this.userResultForm.Close();
                }
                catch (Exception)
                {
                    //when usersearchform Close it's data will be null as blogger close data 
                }
                userResultForm = null;
            }
            userResultForm = new UserSearchResult(users, total, mainSearch);
            userResultForm.Show();
        }
        /// <summary>
        /// Same as InitiateUserSearch but for post results, again handing over the current
        /// mainSearch.
        /// </summary>
        public void InitiatePostSearch(Post[] posts, int total)
        {
            if (postResultForm != null)
            {
                try
                {
                    this.postResultForm.Close();
                }
                catch (Exception)
                {
                    //when postsearchform Close it's data will be null as blogger close data 
                }
                postResultForm = null;
            }
            postResultForm = new PostSearchResult(posts, total, mainSearch);
            postResultForm.Show();
        }
        #endregion
        #region post viewer
        /// <summary>
        /// Initiate post viewer
        /// </summary>
        public void InitiatePostViewer(PostEntry post,bool photoExist)
        {
            if (postViewer != null)
            {
                try
                {
                    this.postViewer.Close();
                }
                catch (Exception)
                {
                    //when viewer Close it's data will be null
                }
                postViewer = null;
            }
            postViewer = new PostViewer(post);
            // photoExist is set after construction but before Show, so it is already in place when
            // the form's Load event runs, though not while the PostViewer constructor runs.
            postViewer.photoExist = photoExist ;
            postViewer.Show();
        }
        #endregion
        #region PreviewMedia
        /// <summary>
        /// The path, thumbnail type and post id go straight to the PreviewMedia constructor.
        /// </summary>
        public void InitiatePreviewMedia(string path,ThumbnailType thType,int PostId)
        {
            if (Previewmedia != null)
            {
                try
                {
                    this.Previewmedia.Close();
                }
                catch (Exception)
                {
                    //when viewer Close it's data will be null
                }
                Previewmedia = null;
            }
            Previewmedia = new PreviewMedia(path,thType,PostId);
            Previewmedia.Show();
        }
        #endregion
        #region RecentComment
        public void InitiateRecentComment(bool Recent, int postid, int total, int blogId)
        {
            // All four arguments pass unchanged to the RecentComment constructor once any earlier
            // window is gone.
            if (recentComment != null)
            {
                try
                {
                    this.recentComment.Close();
                }
                catch (Exception)
                {
                }
                recentComment = null;
            }
            recentComment = new RecentComment(Recent, postid, total, blogId);
            recentComment.Show();
        }
        #endregion
        #region SelectItemFormList
        /// <summary>
        /// parent is passed to the SelectItemFormList constructor unchanged.
        /// </summary>
        public void InitiateSelectItem(string parent)
        {
            if (selectItemList != null)
            {
                try
                {
                    this.selectItemList.Close();
                }
                catch (Exception)
                {
                    //when selectItemList Close it's data will be null as blogger close data 
                }
                selectItemList = null;
            }
            selectItemList = new SelectItemFormList(parent);
            selectItemList.Show();
        }
        #endregion
        #region SendComment
        /// <summary>
        /// name, postId, type and userPM pass unchanged to the SendComment constructor.
        /// </summary>
        public void InitiateSendComment(string name,int postId, string type, String userPM)
        {
            if (sendComment != null)
            {
                try
                {
                    this.sendComment.Close();
                }
                catch (Exception)
                {
                    //when sendcomment Close it's data will be null 
                }
                sendComment = null;
            }
            sendComment = new SendComment(name, postId, type, userPM);
            sendComment.Show();
        }
        #endregion
        #region SignIn
        /// <summary>
        /// Initiate signin form
        /// </summary>
        public void InitiateSignIn()
        {
            
            // showSignIn and closeSignIn use SignInfrm directly, so this has to run before either
            // of them.
            if (SignInfrm != null)
            {
                try
                {
                    this.SignInfrm.Close();
                }
                catch (Exception)
                {
                    //when signin Close it's data will be null as we use close 
                }
                SignInfrm = null;
            }
            SignInfrm = new SignIn();
            SignInfrm.Show();
        }
        #endregion
        #region SignUp
        /// <summary>
        /// initiate signup form
        /// </summary>
        public void InitiateSignUp()
        {
            // Fills SignUpfrm, which showSignUp and closeSignUp then use without checking for
            // null.
            if (SignUpfrm != null)
            {
                try
                {
                    this.SignUpfrm.Close();
                }
                catch (Exception)
                {
                    //when SignUpfrm Close it's data will be null as blogger close data 
                }
                SignUpfrm = null;
            }
            SignUpfrm = new SignUp();
            SignUpfrm.Show();
        }
        #endregion
        #region SignUpUser Profile
        /// <summary>
        /// Replaces the sign-up profile window; the new one takes no arguments.
        /// </summary>
        public void InitiateFullUserProfile()
        {
            if (fullUserProfile != null)
            {
                try
                {
                    this.fullUserProfile.Close();
                }
                catch (Exception)
                {
                    //when fullUserProfile Close it's data will be null as blogger close data 
                }
                fullUserProfile = null;
            }
            fullUserProfile = new SignUpUserProfile();
            fullUserProfile.Show();
        }
        #endregion
        #region UserBlogAccounts
        /// <summary>
        /// arr is passed on as a reference; this method makes no copy of the list.
        /// </summary>
        public void InitiateUserBlogAccount(ArrayList arr)
        {
            if (userBlogAccount != null)
            {
                try
                {
                    this.userBlogAccount.Close();
                }
                catch (Exception)
                {
                    //when userBlogAccount Close it's data will be null as blogger close data 
                }
                userBlogAccount = null;
            }
            userBlogAccount = new UserBlogAccounts(arr);
            userBlogAccount.Show();
        }
        #endregion
        #region UserProfile
        /// <summary>
        /// initiate profile form
        /// </summary>
        public void InitiateUserProfile(int userId,int blogID, int postId)
        {
            // userId, blogID and postId pass unchanged to the UserProfile constructor.
            if (showUserProf != null)
            {
                try
                {
                    this.showUserProf.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                showUserProf = null;
            }
            showUserProf = new UserProfile(userId,blogID,postId);
            showUserProf.Show();
        }
        #endregion
        #region ViewComment
        /// <summary>
        /// All twelve arguments go to the ViewComment constructor in the same order; inside this
        /// method the userName and body parameters hide the model fields of those names.
        /// </summary>
        public void InitiateViewComment(int commentId, string userName, string day,
            string titel,string body, int profilePhotoExist, int userID, 
            int postId, string FormLable, string ThumbnailPath, int thumbnailtype, int postauthorid)
        {
            if (commentViewr != null)
            {
                try
                {
                    this.commentViewr.Close();
                }
                catch (Exception)
                {
                    //when sendcomment Close it's data will be null 
                }
                commentViewr = null;
            }
            commentViewr = new ViewComment(commentId, userName, day,titel,body,profilePhotoExist,
                userID,postId,FormLable,ThumbnailPath,thumbnailtype,postauthorid);
            commentViewr.Show();
        }
        #endregion
        #endregion
        #region master close methods
        /// <summary>
        /// method will close all open screens
        /// </summary>
        public void closeAllOpenForms()
        {
            #region Closing
            // Each block repeats the Initiate close step for one window; because every Close sits
            // in its own try, a window that throws does not stop the later ones from being closed
            // and cleared.
            if (Aboutfrm != null)
            {
                try
                {
                    this.Aboutfrm.Close();
                }
                catch (Exception)
                {
                    //when about Close it's data will be null as blogger close data 
                }
                Aboutfrm = null;
            }

            if (AddBlogAccountLinkform != null)
            {
                try
                {
                    this.AddBlogAccountLinkform.Close();
                }
                catch (Exception)
                {
                    //when AddBlogAccountLinkform Close it's data will be null as blogger close data 
                }
                AddBlogAccountLinkform = null;
            }

            if (bolgPassForm != null)
            {
                try
                {
                    this.bolgPassForm.Close();
                }
                catch (Exception)
                {
                    //when about Close it's data will be null as blogger close data 
                }
                bolgPassForm = null;
            }
            if (tagForm != null)
            {
                try
                {
                    this.tagForm.Close();
                }
                catch (Exception)
                {
                    //when about Close it's data will be null as blogger close data 
                }
                tagForm = null;
            }
            if (BlogAccountsform != null)
            {
                try
                {
                    this.BlogAccountsform.Close();
                }
                catch (Exception)
                {
                    //when BlogAccountsform Close it's data will be null as blogger close data 
                }
                BlogAccountsform = null;

            }

            if (blogViewer != null)
            {
                try
                {
                    this.blogViewer.Close();
                }
                catch (Exception)
                {
                    //when blogViewer Close it's data will be null as blogger close data 
                }
                blogViewer = null;
            }

            if (CreateBlogAccountform != null)
            {
                try
                {
                    this.CreateBlogAccountform.Close();
                }
                catch (Exception)
                {
                    //when CreateBlogAccountform Close it's data will be null as blogger close data 
                }
                CreateBlogAccountform = null;
            }
            if (confirmForm != null)
            {
                try
                {
                    this.confirmForm.Close();
                }
                catch (Exception)
                {
                    //when viewer Close it's data will be null
                }
                confirmForm = null;
            }

            if (showExistUserProf != null)
            {

                try
                {
                    this.showExistUserProf.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                showExistUserProf = null;
            }
            if (fileDetails != null)
            {
                try
                {
                    this.fileDetails.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                fileDetails = null;
            }

            // The folder dialog is only dropped, as in InitiateFolderBrowes, while every other
            // window here is also closed.
            if (folderBrowes != null)
            {
                folderBrowes = null;
            }
            if (inviteFriend != null)
            {
                try
                {
                    this.inviteFriend.Close();
                }
                catch (Exception)
                {

                }
                inviteFriend = null;
            }
            if (postItems != null)
            {
                try
                {
                    postItems.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                postItems = null;
            }
            if (mostPopular != null)
            {
                try
                {
                    this.mostPopular.Close();
                }
                catch (Exception)
                {
                    //when downloads Close it's data will be null
                }
                mostPopular = null;
            }

            if (downloads != null)
            {
                try
                {
                    this.downloads.Close();
                }
                catch (Exception)
                {
                    //when downloads Close it's data will be null
                }
                downloads = null;
            }

            if (myFans != null)
            {
                try
                {
                    this.myFans.Close();
                }
                catch (Exception)
                {
                    //when myfans Close it's data will be null
                }
                myFans = null;
            }

            if (myfeeds != null)
            {
                try
                {
                    this.myfeeds.Close();
                }
                catch (Exception)
                {
                    //when downloads Close it's data will be null
                }
                myfeeds = null;
            }

            // Clearing newPost here means a later InitiateAllTags gets null until InitiateNewPost
            // runs again.
            if (newPost != null)
            {
                try
                {
                    this.newPost.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                newPost = null;
            }


            // mainSearch is cleared too, so result windows opened afterwards receive null until
            // InitiateMainSearch runs again.
            if (mainSearch != null)
            {
                try
                {
                    this.mainSearch.Close();
                }
                catch (Exception)
                {
                    //whenmainSearch Close it's data will be null as blogger close data 
                }
                mainSearch = null;
            }

            if (userResultForm != null)
            {
                try
                {
                    this.userResultForm.Close();
                }
                catch (Exception)
                {
                    //when usersearchform Close it's data will be null as blogger close data 
                }
                userResultForm = null;
            }
            if (postResultForm != null)
            {
                try
                {
                    this.postResultForm.Close();
                }
                catch (Exception)
                {
                    //when postsearchform Close it's data will be null as blogger close data 
                }
                postResultForm = null;
            }

            if (postViewer != null)
            {
                try
                {
                    this.postViewer.Close();
                }
                catch (Exception)
                {
                    //when viewer Close it's data will be null
                }
                postViewer = null;
            }

            if (Previewmedia != null)
            {
                try
                {
                    this.Previewmedia.Close();
                }
                catch (Exception)
                {
                    //when viewer Close it's data will be null
                }
                Previewmedia = null;
            }
            if (recentComment != null)
            {
                try
                {
                    this.recentComment.Close();
                }
                catch (Exception)
                {
                }
                recentComment = null;
            }
            if (selectItemList != null)
            {
                try
                {
                    this.selectItemList.Close();
                }
                catch (Exception)
                {
                    //when selectItemList Close it's data will be null as blogger close data 
                }
                selectItemList = null;
            }

            if (sendComment != null)
            {
                try
                {
                    this.sendComment.Close();
                }
                catch (Exception)
                {
                    //when sendcomment Close it's data will be null 
                }
                sendComment = null;
            }

            // After this, showSignIn and showSignUp need InitiateSignIn or InitiateSignUp first,
            // because their fields are null.
            if (SignInfrm != null)
            {
                try
                {
                    this.SignInfrm.Close();
                }
                catch (Exception)
                {
                    //when signin Close it's data will be null as we use close 
                }
                SignInfrm = null;
            }

            if (SignUpfrm != null)
            {
                try
                {
                    this.SignUpfrm.Close();
                }
                catch (Exception)
                {
                    //when SignUpfrm Close it's data will be null as blogger close data 
                }
                SignUpfrm = null;
            }

            if (fullUserProfile != null)
            {
                try
                {
                    this.fullUserProfile.Close();
                }
                catch (Exception)
                {
                    //when fullUserProfile Close it's data will be null as blogger close data 
                }
                fullUserProfile = null;
            }

            if (userBlogAccount != null)
            {
                try
                {
                    this.userBlogAccount.Close();
                }
                catch (Exception)
                {
                    //when userBlogAccount Close it's data will be null as blogger close data 
                }
                userBlogAccount = null;
            }


            if (showUserProf != null)
            {
                try
                {
                    this.showUserProf.Close();
                }
                catch (Exception)
                {
                    //when showexistuserprofile Close it's data will be null
                }
                showUserProf = null;
            }

            if (commentViewr != null)
            {
                try
                {
                    this.commentViewr.Close();
                }
                catch (Exception)
                {
                    //when sendcomment Close it's data will be null 
                }
                // Fields such as dashBoard, Settingsfrm, Draftsfrm and the other Form-typed fields
                // are not touched by this method.
                commentViewr = null;
            }
            #endregion
        }
        #endregion
        #region Get text Line
        /// <summary>
        /// Splits text into lines that fit within wid pixels when drawn in font, appends them to
        /// lines and returns how many it added. A line ends after a newline character, which stays
        /// at the end of that line, or where the measured width reaches wid. In that case it looks
        /// back up to 15 characters for a space to break after, and otherwise cuts one character
        /// before the overflow point. The rest of the text always forms a final line, so an empty
        /// text adds one empty string and returns 1.
        /// </summary>
        public int getTextLines(string text, Font font, ArrayList lines, int wid)
        {
            Bitmap b = new Bitmap(10, 10);
            Graphics g = Graphics.FromImage(b);
            string str;
            int begin = 0;
            int i;
            int num_lines = 0;
            string last = "";
            // i is the exclusive end of the candidate line text[begin..i), so the character at i
            // is not yet part of it; the very last character is only picked up by the tail step
            // after the loop.
            for (i = 0; i < text.Length; i++)
            {
                str = text.Substring(begin, i - begin);
                // The newline was the previous character, so this line keeps it and the next line
                // starts at i.
                if (str.EndsWith("\n"))
                {
                    lines.Add(str);
                    num_lines++;
                    begin = i;
                }
                else if (g.MeasureString(str, font).Width >= wid)
                {
                    // last keeps the over-wide text in case no space is found within reach.
                    last = str;
                    bool BreakLoop = false;
                    int size = 0;
                    // Looks back at most 15 characters and never down to an empty string; e.g.
                    // text "ab cd" where "ab c" first reaches wid at i = 4: j = 3 gives "ab ",
                    // which ends in a space, so "ab " is added and i drops by 1 to 3.
                    for (int j = str.Length - 1; j > 0 && size < 15; j--)
                    {
                        size++;
                        str = str.Substring(0, j);
                        if (str.EndsWith(" "))
                        {

                            lines.Add(str);
                            num_lines++;
                            BreakLoop = true;
                            // Moving i back by the trimmed count makes the next line start right
                            // after the space; in the "ab cd" case begin becomes 3, the tail after
                            // the loop is "cd", and the call returns 2.
                            i -= size;
                            break;
                        }
                    }
                    // No space within reach: the line is cut one character short of where it
                    // overflowed, e.g. "abcdef" reaching wid at i = 6 adds "abcde" and the next
                    // line starts at index 5 with "f".
                    if (!BreakLoop)
                    {
                        last = last.Substring(0, last.Length - 1);
                        lines.Add(last);
                        num_lines++;
                        i--;
                    }
                    begin = i;
                }
            }
            // After the loop i equals text.Length, so this takes everything from begin to the end,
            // even when that is an empty string.
            str = text.Substring(begin, i - begin);
            lines.Add(str);
            num_lines++;

            b.Dispose();
            g.Dispose();
            return num_lines;
        }
        #endregion
        #region visibility methods
        /// <summary>
        /// Shows SignInfrm again; it throws a NullReferenceException if InitiateSignIn has not run
        /// or closeSignIn has cleared the field.
        /// </summary>
        public void showSignIn(object sender, EventArgs e)
        {
            SignInfrm.Show();
        }
        /// <summary>
        /// Same as showSignIn for SignUpfrm, with the same need for InitiateSignUp to have run
        /// first.
        /// </summary>
        public void showSignUp(object sender, EventArgs e)
        {
            SignUpfrm.Show();
        }
        /// <summary>
        /// Hides, closes and then forgets the sign-in window; with the field null afterwards,
        /// showSignIn fails until InitiateSignIn runs again, and a second closeSignIn call throws
        /// at Hide.
        /// </summary>
        public void closeSignIn(Object sender, EventArgs e)
        {
            SignInfrm.Hide();
            this.SignInfrm.Close();
            SignInfrm = null;
        }
        /// <summary>
        /// Same sequence for the sign-up window, with the same null requirements.
        /// </summary>
        public void closeSignUp(Object sender, EventArgs e)
        {
            SignUpfrm.Hide();
            this.SignUpfrm.Close();
            SignUpfrm = null;
        }
        #endregion
        #region Scaling and Resizing Methods

        /// <summary>
        /// Loads an image file through the file APIs, which take the program's backslashed paths on every platform.
        /// </summary>
        public static Bitmap ReadBitmap(string path)
        {
            // The whole file is read into memory first, so the file itself is not held open; the
            // MemoryStream is not disposed here, and GDI+ needs a bitmap's source stream to stay
            // open while the bitmap is in use.
            return new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
        }

        /// <summary>
        /// Resize the image to Thumbnail image size
        /// </summary>
        public static System.Drawing.Bitmap GetThumbnailImage(System.Drawing.Bitmap image,
            int width, int height)
        {
            // Stretches the whole image into a new width by height bitmap, ignoring the source's
            // aspect ratio; the caller owns the returned bitmap and the source is left unchanged.
            Bitmap Thumbnail = new System.Drawing.Bitmap(width, height);
            Graphics g = Graphics.FromImage(Thumbnail);

            g.DrawImage(image,
                new Rectangle(0, 0, width, height));
            g.Dispose();
            return (Thumbnail);
        }
        public static System.Drawing.Bitmap GetmostRecentImage(System.Drawing.Bitmap image,
            int width, int height)
        {
            Bitmap mostRecent = new System.Drawing.Bitmap(width, height);
            Graphics g = Graphics.FromImage(mostRecent);

            // Unlike GetThumbnailImage this names the source rectangle in pixels, so the full
            // pixel area is used whatever resolution the image declares; the aspect ratio is still
            // not kept.
            g.DrawImage(image,
                new Rectangle(0, 0, width, height),
                new Rectangle(0, 0, image.Width, image.Height),
                GraphicsUnit.Pixel);
            g.Dispose();
            return (mostRecent);
        }
        #endregion 
        #region Load Grid List

        /// <summary>
        /// method will call Home Board Get Most Recent Service
        /// </summary>
        public bool loadPosts( int w,  int h, int aPageIndex, int aPageSize,out int aTotalNumber,out int totalPages, out ArrayList GridListImages)
        {
            // The outs get defaults first so they hold defined values even when the method fails:
            // no results, one page and an empty list.
            aTotalNumber = 0;
            totalPages = 1;
            GridListImages = new ArrayList();
            try
            {
                byte[] BlockRead = new byte[256];
                // serverIP is read through PicoSplash.picoModel while gridListReqStr comes from
                // this instance; aPageIndex and aPageSize do not appear in the request and only
                // shape the temp file name and the page count.
                HttpWebRequest Req = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + gridListReqStr);
                HttpWebResponse Response = (HttpWebResponse)Req.GetResponse();
                Stream ReadStream = Response.GetResponseStream();
                // The temp file name joins page index and page size with no separator, e.g. page 2
                // with size 10 gives XMLTemp210.xml in MostRecent; an existing file of that name
                // is overwritten.
                FileStream fs = new FileStream(
                    myDocumentsPath + "\\\\MostRecent\\\\XMLTemp" + aPageIndex.ToString() + aPageSize.ToString() + ".xml", 
                    FileMode.Create, FileAccess.Write);
                // StreamWriter's default encoding is UTF-8, so the saved file is UTF-8 text like
                // the response it was decoded from.
                StreamWriter writer = new StreamWriter(fs);
                Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                // Twice the byte block; each UTF-8 byte decodes to at most one UTF-16 char, so a
                // block's output fits even with a few bytes carried over from the previous block.
                char[] CharBlock = new char[BlockRead.Length * 2];
                int BytesRead = ReadStream.Read(BlockRead, 0, 256);
                while (BytesRead > 0)
                {
                    // Each block is decoded as UTF-8 by one decoder that carries partial
                    // characters over to the next block, then written through the StreamWriter.
                    int CharsRead = utf8Decoder.GetChars(BlockRead, 0, BytesRead, CharBlock, 0);
                    writer.Write(CharBlock, 0, CharsRead);
                    BytesRead = ReadStream.Read(BlockRead, 0, 256);
                }

                // Closing the writer flushes its buffered text to disk before the same file is
                // reopened for parsing below.
                writer.Close();
                fs.Close();
                Req.Abort();
                Response.Close();
                GridListImages.Clear();
                // Parsing reads the saved file, not the network stream, so the XML loaded is
                // exactly what was written to disk.
                XmlTextReader reader = new XmlTextReader(myDocumentsPath + "\\\\MostRecent\\\\XMLTemp" + aPageIndex.ToString() + aPageSize.ToString() + ".xml");
                // With no resolver on the reader or the document, external DTDs and entities
                // referenced by the XML are not fetched.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                doc.Load(reader);
                reader.Close();
                XmlNode rootNode = doc.DocumentElement;
                // A missing TotalSearchResultCount attribute means zero results.
                if (rootNode.Attributes["TotalSearchResultCount"] != null)
                    aTotalNumber = Convert.ToInt32(rootNode.Attributes["TotalSearchResultCount"].Value);
                else
                    aTotalNumber = 0;
                // Ceiling division: 23 results with page size 10 gives 23 / 10 = 2 plus 1 for the
                // remainder 3, so 3 pages; 20 gives exactly 2 and 0 gives 0. A page size of 0
                // throws here, which the catch turns into false with totalPages still 1.
                totalPages = (aTotalNumber % aPageSize) > 0 ? (aTotalNumber / aPageSize) + 1 : (aTotalNumber / aPageSize);
                // Only PostEntry elements directly under the root element are read.
                XmlNodeList prodListNodeList = rootNode.SelectNodes("PostEntry");
                for (int i = 0; i < prodListNodeList.Count; i++)
                {
                    XmlNode node = prodListNodeList.Item(i);
                    PostEntry view = new PostEntry();
                    // Any missing element or attribute, or text that does not convert, throws and
                    // makes the whole call return false; entries added before it stay in
                    // GridListImages.
                    view.id = Convert.ToInt32(node.Attributes["Id"].Value);
                    view.contentType = Convert.ToInt32(node.SelectSingleNode("ContentType").InnerText);
                    view.titel = node.SelectSingleNode("Title").InnerText;
                    string timeString = node.SelectSingleNode("CreationTime").InnerText;
                    // CreationTime must hold at least 14 digits: four for the year, then two each
                    // for month, day, hour, minute and second; the result has DateTimeKind
                    // Unspecified.
                    view.creationTime = new DateTime(Int32.Parse(timeString.Substring(0, 4)), Int32.Parse(timeString.Substring(4, 2)), Int32.Parse(timeString.Substring(6, 2)), Int32.Parse(timeString.Substring(8, 2)), Int32.Parse(timeString.Substring(10, 2)), Int32.Parse(timeString.Substring(12, 2)));
                    view.targetBlogId = Convert.ToInt32(node.SelectSingleNode("TargetBlogId").InnerText);
                    view.commentsCount = Convert.ToInt32(node.SelectSingleNode("CommentsCount").InnerText);
                    view.attachmentCount = Convert.ToInt32(node.SelectSingleNode("AttachmentCount").InnerText);
                    view.thumbnailId = node.SelectSingleNode("ThumbnailId").InnerText;
                    // Convert.ToBoolean accepts only "True" or "False" text, in any letter case.
                    view.Published = Convert.ToBoolean(node.SelectSingleNode("Published").InnerText);
                    view.size = Convert.ToInt64(node.SelectSingleNode("Size").InnerText);
                    view.AuthorName = node.SelectSingleNode("Author").Attributes["Name"].Value;
                    view.AuthorId = node.SelectSingleNode("Author").Attributes["Id"].Value;
                    GridListImages.Add(view);
                }

            }
            catch (Exception)
            {
                // Every failure, whether network, file, XML or conversion, is reported only as
                // false; the outs keep the values they held when it occurred.
                return false;
            }
            return true;
        }
        #endregion
        #region Get Post Data
 
        /// <summary>
        /// Method return String with Months and Call DateDiff Method
        /// </summary>
        public string GetStringToDateDiff(DateTime createdDate)
        {
            // Walks up the units, moving on only when the current count passes its limit: over 60
            // seconds goes to minutes, over 60 minutes to hours, over 24 hours to days, over 30
            // days to months and over 12 months to years. Each count is rounded rather than
            // truncated, so 90 seconds reads "2 mins ago", exactly 3600 seconds reads "60 mins
            // ago" and 61 minutes reads "1 hour ago".
            int nDateDiff = 0;
            if((nDateDiff = DateDiff("s",createdDate))>60)//second
            {
                if((nDateDiff = DateDiff("m", createdDate)) > 60) //minute
                {
                    if ((nDateDiff = DateDiff("h", createdDate)) > 24)//hours
                    {
                        if((nDateDiff=DateDiff("d",createdDate))>30)//days
                        {
                            // Months count as 30 days and years as 365: 370 days gives 12 months,
                            // not over 12, so "12 Months ago", while 400 days gives 13 months and
                            // then "1 year ago".
                            if((nDateDiff=DateDiff("mon",createdDate))>12)
                            {
                                nDateDiff = DateDiff("yyyy", createdDate);
                                if (nDateDiff > 1)
                                {
                                    return nDateDiff.ToString() + " years ago";
                                }
                                return nDateDiff.ToString() + " year ago";
                            }
                            if (nDateDiff > 1)
                            {
                                return nDateDiff.ToString() + " Months ago";
                            }
                            return nDateDiff.ToString() + " Month ago";
                        }
                        if (nDateDiff>1)
                        {
                            return nDateDiff.ToString() + " days ago";
                        }
                        return nDateDiff.ToString() + " day ago";
                    }
                    if (nDateDiff > 1)
                    {
                        return nDateDiff.ToString() + " hours ago";
                    }
                    return nDateDiff.ToString() + " hour ago";
                } 
                if (nDateDiff>1)
                {
                    return nDateDiff.ToString() + " mins ago";
                }
                return nDateDiff.ToString() + " min ago";
            }
            // Zero, the negative counts a future createdDate produces, and the -1 that DateDiff
            // returns on overflow all fall through to "Just Now".
            if (nDateDiff > 1)
            {
                return nDateDiff.ToString() + " secs ago";
            }
            else  if(nDateDiff==1)
            {
                return nDateDiff.ToString() + " sec ago";
            }
            return "Just Now";
        }

        /// <summary>
        /// return difference between Creation date 
        /// and now by specified method only
        /// </summary>
        private static int DateDiff(string howtocompare, System.DateTime startDate)
        {
            // Compares against the current UTC time by raw ticks, so createdDate is taken as UTC
            // whatever its Kind says.
            System.DateTime endDate =System.DateTime.Now.ToUniversalTime();
            int diff = 0;
            try
            {
                // Create a TimeSpan object that contains the difference
                // between the two dates.
                TimeSpan TS = new System.TimeSpan(endDate.Ticks - startDate.Ticks);

                // Determine which time interval to use for the difference.
                switch (howtocompare.ToLower())
                {
                    // Get the total number of minutes.
                    case "m":
                        // Convert.ToInt32 rounds to the nearest integer with halves going to the
                        // even neighbour, so 1.5 minutes becomes 2 and 2.5 minutes also becomes 2.
                        diff = Convert.ToInt32(TS.TotalMinutes);
                        break;
                    // Get the total number of seconds.
                    case "s":
                        // Seconds exceed the int range after about 68 years, which the catch turns
                        // into -1.
                        diff = Convert.ToInt32(TS.TotalSeconds);
                        break;
                    // Get the total number of hours.
                    case "h":
                        diff = Convert.ToInt32(TS.TotalHours);
                        break;
                    // Get the total number of ticks.
                    case "t":
                        // A tick count exceeds Int32.MaxValue after about 214 seconds, so longer
                        // spans in this unit end in the catch.
                        diff = Convert.ToInt32(TS.Ticks);
                        break;
                    // Get the total number of milliseconds.
                    case "mm":
                        diff = Convert.ToInt32(TS.TotalMilliseconds);
                        break;
                    // Get the total number of years.
                    case "yyyy":
                        diff = Convert.ToInt32(TS.TotalDays / 365);
                        break;
                    // Get the total number of quarters.
                    case "q":
                        diff = Convert.ToInt32(TS.TotalDays / 365 / 4);
                        break;
                    // Get the total number of days.
                    case "d":
                        diff = Convert.ToInt32(TS.TotalDays);
                        break;
                    //Get the total number of Months
                    case "mon":
                        diff = Convert.ToInt32(TS.TotalDays / 30);
                        break;
                    // Otherwise use the total number of days.
                    default:
                        diff = Convert.ToInt32(TS.TotalDays);
                        break;
                }
            }
            catch
            {
                // An overflow from Convert.ToInt32 lands here, so -1 marks a span too large for
                // the chosen unit.
                diff = -1;
            }
            return diff;
        }

        /// <summary>
        /// method will return image size according new Size maintaining aspect ratio
        /// </summary>
        public void CalculateWithAspectRatio(Size OriginalSize, Size NewSize, out Size CorrectSize)
        {
            // Holds the final size calculations
            CorrectSize = OriginalSize;

            // Check to see if dimensions are out of bounds
            if ((OriginalSize.Height > NewSize.Height) ||
                (OriginalSize.Width > NewSize.Width))
            {
                // Calculate the adjusted width and height based on the aspect
                // ratio

                CorrectSize.Width = (NewSize.Height * OriginalSize.Width) / OriginalSize.Height;
                // Both candidate sizes are computed and each is then capped at the box, which
                // keeps the aspect ratio; e.g. 800 by 600 into 200 by 200 gives width 200 * 800 /
                // 600 = 266 and height 200 * 600 / 800 = 150, and capping the width yields 200 by
                // 150. Sizes already inside the box come back unchanged, never enlarged, and an
                // out-of-bounds size with a zero side divides by zero.
                CorrectSize.Height = (NewSize.Width * OriginalSize.Height) / OriginalSize.Width;

                // Adjust the size if it is out of bounds

                if (CorrectSize.Width > NewSize.Width)
                    CorrectSize.Width = NewSize.Width;

                if (CorrectSize.Height > NewSize.Height)
                    CorrectSize.Height = NewSize.Height;

            }
        }

        /// <summary>
        /// Method will convert byte size to understandable
        /// </summary>
        /// <param name="targetSize">Parameter is byte </param>
        /// <returns>Return string with Kb Mb Gb</returns>
        public string calculateSize(long targetSize)
        {
            // Each step divides by 1024 with integer division, dropping the remainder: 1536 bytes
            // gives "1 KB", and 5,000,000 bytes gives 4882 KB and then "4 MB". GB is the largest
            // unit, so bigger sizes keep counting in GB.
            string strSize="0 byte";
            // Values under 1024, including 0 and negatives, are shown as a raw byte count.
            if(targetSize<1024)
                strSize=targetSize.ToString()+" byte";
            else 
            {
                targetSize=(int)targetSize/1024;
                if(targetSize<1024)
                    strSize=targetSize.ToString()+" KB";
                else
                {
                    targetSize=(int)targetSize/1024;
                    if(targetSize<1024)
                        strSize=targetSize.ToString()+" MB";
                    else 
                    {
                            targetSize=(int)targetSize/1024;
                            strSize = targetSize.ToString() + " GB";
                   }
                }
            }
            return strSize; 
                
        }
        #endregion
    }
}
