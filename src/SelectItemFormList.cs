/*
 * Shows a short list of actions that depends on which screen opened it, then runs the one the user
 * picks and closes. The constructor stores a context string, the Load handler fills the list for
 * that context, and the Enter-key and OK handlers both test the selected row's index against the
 * order Load used. Picking View Post fetches the post and its first page of comments from the
 * server into a shared temporary XML file, caches profile photos on disk, and hands the filled
 * post to the shared model's post viewer. Picking Download rebuilds the attachment list, asks for
 * confirmation, records one pending download per attachment in the local database and notifies a
 * listener on the loopback address. The remaining choices pass straight through to methods of the
 * shared model held by PicoSplash.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace PicoBlogger
{
    /// <summary>
    /// Action picker whose rows and behaviour both depend on the context string given to the
    /// constructor. The Enter-key handler and the OK handler carry out the same actions with the
    /// same index layout, so a change to one action normally has to be made in both places, and in
    /// the BlogView branch too where one exists. All shared state lives in PicoSplash.picoModel;
    /// the form itself keeps only the context string and a service proxy.
    /// </summary>
    public class SelectItemFormList : PicoForm
    {
        /// <summary>
        /// Holds designer-created components for disposal; nothing in this class assigns it, so it
        /// stays null and Dispose passes over it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        /// <summary>
        /// Menu entry labelled Back; its handler closes the form without reading the selection or
        /// touching the shared model.
        /// </summary>
        private MenuItem menuItem1;
        /// <summary>
        /// Docked list showing the actions; rows are added in Load, and their positions are the
        /// indices both handlers test, so the order of the Add calls there is a contract with those
        /// handlers.
        /// </summary>
        private ListView listView1;
        /// <summary>
        /// Menu entry labelled OK; its handler acts on the selected row if there is one and closes
        /// the form in every case.
        /// </summary>
        private MenuItem menuItem2;
        /// <summary>
        /// Context supplied by the caller. Only the exact, case-sensitive strings PostView,
        /// BlogView, Popular and Search match a case in Load; any other value, null included,
        /// leaves the list empty. The OK handler has no BlogView case, so in that context only the
        /// Enter key carries out an action.
        /// </summary>
        String parentType;
        /// <summary>
        /// Web-service proxy used only by the Subscribe actions; a new instance is created each
        /// time Subscribe is chosen.
        /// </summary>
        PicoBlogger.picobloggerWebService.PicoWebservice30 pico1;

        /// <summary>
        /// Dispose pattern: the container is released only when disposing is true, and the base
        /// form always gets the call so it can free its own window resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A false disposing flag means the call came from finalization, where other managed
            // objects may already be collected, so the container is left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "OK";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(176, 180);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // SelectItemFormList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.listView1);
            this.Menu = this.mainMenu1;
            this.Name = "SelectItemFormList";
            this.Text = "Select";
            this.Load += new System.EventHandler(this.SelectItemFormList_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Records the context string and builds the controls; the list stays empty until the Load
        /// event fires, so constructing the form does no network or model access.
        /// </summary>
        public SelectItemFormList(String parentStr)
        {
            // Nothing here checks the value; an unknown string simply gives an empty list in Load
            // and no action in either handler.
            parentType = parentStr;
            // Creates the menu and list and hooks up the Load, KeyDown and Click handlers that
            // later read parentType.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list for the current context in a fixed order. PostView gives 0 View Post, 1
        /// View Blog, 2 View User Profile, 3 Download, 4 Send Comment, then 5 Send Private Message
        /// and 6 Subscribe for a signed-in user. BlogView lacks View Blog, so Download there is 2
        /// and Subscribe 5. The handlers compare SelectedIndices[0] against these exact numbers, so
        /// inserting or reordering a row here means renumbering every matching branch in both
        /// handlers.
        /// </summary>
        private void SelectItemFormList_Load(object sender, EventArgs e)
        {
            // Starts from an empty list so a repeated Load does not append a second copy of the
            // rows.
            listView1.Items.Clear();
            // Reused for each row; every assignment creates a new ListViewItem before it is added.
            ListViewItem also;
            switch (parentType)
            {
                // Five rows always, plus two more when a user exists: seven rows signed in, five
                // otherwise.
                case "PostView":
                    also = new ListViewItem("View Post");
                    listView1.Items.Add(also);
                    also = new ListViewItem("View Blog");
                    listView1.Items.Add(also);
                    also = new ListViewItem("View User Profile");
                    listView1.Items.Add(also);
                    also = new ListViewItem("Download");
                    listView1.Items.Add(also);
                    also = new ListViewItem("Send Comment");
                    listView1.Items.Add(also);
                    // userExist is read once, here; when it is false the list ends at index 4, so
                    // the private message and subscribe branches of the handlers cannot be chosen
                    // from this form.
                    if (PicoSplash.picoModel.dashBoard.userExist)
                    {
                        also = new ListViewItem("Send Private Message");
                        listView1.Items.Add(also);
                        also = new ListViewItem("Subscribe");
                        listView1.Items.Add(also);
                    }
                    else
                    {
                        ;
                    }

                    break;
                // Like PostView but without View Blog: six rows signed in (0 View Post to 5
                // Subscribe), four otherwise.
                case "BlogView":
                    also = new ListViewItem("View Post");
                    listView1.Items.Add(also);
                    also = new ListViewItem("View User Profile");
                    listView1.Items.Add(also);
                    also = new ListViewItem("Download");
                    listView1.Items.Add(also);
                    also = new ListViewItem("Send Comment");
                    listView1.Items.Add(also);
                    // Same sign-in test as PostView; without a user this list ends at index 3,
                    // Send Comment.
                    if (PicoSplash.picoModel.dashBoard.userExist)
                    {
                        also = new ListViewItem("Send Private Message");
                        listView1.Items.Add(also);
                        also = new ListViewItem("Subscribe");
                        listView1.Items.Add(also);
                    }
                    else
                    {
                        ;
                    }
                    break;
                // Three fixed rows; indices 0, 1 and 2 pick the period argument the handlers pass
                // to InitiateMostPopular.
                case "Popular":
                    also = new ListViewItem("Last Week");
                    listView1.Items.Add(also);
                    also = new ListViewItem("Last Month");
                    listView1.Items.Add(also);
                    also = new ListViewItem("All Time");
                    listView1.Items.Add(also);
                    
                    break;
                // Two rows whose index is handed unchanged to InitiateMainSearch, so 0 means
                // Search User and 1 Search Post by position alone.
                case "Search":
                    also = new ListViewItem("Search User");
                    listView1.Items.Add(also);
                    also = new ListViewItem("Search Post");
                    listView1.Items.Add(also);
                    break;
            }
        }

        /// <summary>
        /// Back closes the form and discards the selection; no model method is called.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the selected action when Enter is pressed and a row is selected; any other key, or
        /// Enter with nothing selected, leaves the form open and untouched. After the chosen branch
        /// finishes, whether it succeeded or showed an error, the cursor is reset and the form
        /// closes. Compared with menuItem2_Click, the post request here has no application id
        /// parameter, the private message branch has no sign-in check, and a BlogView case exists.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Every branch reads SelectedIndices[0], so this count check is what keeps those reads
            // from throwing when no row is selected.
            if ((e.KeyCode == System.Windows.Forms.Keys.Enter) && (listView1.SelectedIndices.Count > 0))
            {
                // Wait cursor covers the network work below; branches reset it before their
                // message boxes so a dialog does not appear under the busy cursor.
                Cursor.Current = Cursors.WaitCursor;
                switch (parentType)
                {
                    // Indices 0 to 6 below follow the PostView rows added in Load.
                    case "PostView":
                        {
                            // Index 0, View Post: refreshes the shared target post with its body,
                            // tags, attachments and first page of comments, caches profile photos,
                            // then opens the post viewer.
                            if (listView1.SelectedIndices[0] == 0)
                            {
                                //View Post
                                try
                                {
                                    // Taken from the shared model; everything parsed below is
                                    // written into this object before it is handed to the viewer.
                                    PostEntry postSelected = PicoSplash.picoModel.targetOpenPost;
                                    
                                    // A Graphics object is created only to read the screen DPI and
                                    // is disposed right after.
                                    Graphics gr = this.CreateGraphics();
                                    // DPI is scaled by 100, not 96: a 96-DPI screen gives 0.96 and
                                    // a 192-DPI screen gives 1.92.
                                    float dpiX = (float)gr.DpiX / 100.0f;
                                    float dpiY = (float)gr.DpiY / 100.0f;
                                    gr.Dispose();

                                    int widthInc = ((this.Width - 25) / 3);
                                    int heightInc = ((this.Width - 25) / 4);

                                    // Profile photo size sent to the server and built into cache
                                    // file names. The casts truncate: at 96 DPI, 0.96 times 40 is
                                    // 38.4, giving 38, and 0.96 times 30 is 28.8, giving 28; at
                                    // 192 DPI the result is 76 by 57.
                                    int pphoWidth = (int)(dpiX * 40);
                                    int pphoHeight = (int)(dpiY * 30);


                                    // 256-byte buffer shared by both XML downloads in this branch;
                                    // each photo copy below replaces it with a fresh one.
                                    byte[] content = new byte[256];
                                    String fullContent = "";


                                    //
                                    //get post
                                    //
                                    StreamWriter sw1;
                                    // Post details as XML by post id. GetResponse throws on a
                                    // failed connection or an error status code, and that
                                    // exception reaches the outer catch, which shows the generic
                                    // error instead of opening the viewer.
                                    HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + postSelected.id);
                                    HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();

                                    Stream responseStreamA = response1.GetResponseStream();

                                    // FileMode.Create truncates or creates the temp file, so it
                                    // holds only this response; the same path is reused for the
                                    // comments response further down.
                                    FileStream fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                    sw1 = new StreamWriter(fs1);

                                    // chars is sized with GetMaxCharCount(256), the most
                                    // characters 256 bytes can decode to, so GetChars never writes
                                    // past its end.
                                    Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                    char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                                    // Read returns 0 only at end of stream, which ends the loop; a
                                    // read shorter than 256 bytes is handled because only size1
                                    // bytes are decoded.
                                    int size1 = responseStreamA.Read(content, 0, 256);
                                    while (size1 > 0)
                                    {
                                        // Every 256-byte chunk goes through one decoder, which holds
                                        // a multi-byte UTF-8 character that straddles two chunks
                                        // until its remaining bytes arrive.
                                        int charCount = utf8Decoder.GetChars(content, 0, size1, chars, 0);
                                        sw1.Write(chars, 0, charCount);
                                        size1 = responseStreamA.Read(content, 0, 256);
                                    }
                                    // Closing the writer flushes its buffered text; the file has
                                    // to be complete before the XmlTextReader below opens it.
                                    sw1.Close();
                                    fs1.Close();
                                    // The request and response are released once the body is on
                                    // disk.
                                    request1.Abort();
                                    response1.Close();

                                    // Parsing runs from the saved file, so the whole response is
                                    // already written before any XML is read.
                                    XmlTextReader xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                    XmlDocument xmlDoc = new XmlDocument();
                                    // Whitespace between elements is not kept as nodes in the
                                    // loaded document.
                                    xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                    // With no resolver, external resources the document points to,
                                    // such as a DTD, are not fetched during the load.
                                    xmlR.XmlResolver = null;
                                    xmlDoc.Load(xmlR);
                                    // Closing the reader releases the temp file so the comments
                                    // request can recreate it.
                                    xmlR.Close();

                                    // Every lookup below assumes its child element exists; a
                                    // missing element makes SelectSingleNode return null, the next
                                    // member access throws, and the outer catch shows the generic
                                    // error.
                                    XmlNode xmlPost = xmlDoc.DocumentElement;

                                    //load tags
                                    XmlNodeList tagList = xmlPost.SelectSingleNode("TagList").SelectNodes("Tag");

                                    // Tags are replaced rather than merged, so opening the same
                                    // post twice does not duplicate them.
                                    postSelected.tagsList.Clear();
                                    for (int i1 = 0; i1 < tagList.Count; i1++)
                                    {
                                        postSelected.tagsList.Add(tagList[i1].InnerText);
                                    }

                                    postSelected.body = xmlPost.SelectSingleNode("Body").InnerText;
                                    // CommentsCount decides below whether comments are fetched at
                                    // all. int.Parse and bool.Parse throw on unexpected text,
                                    // which ends the whole action in the outer catch.
                                    postSelected.commentsCount = int.Parse(xmlPost.SelectSingleNode("CommentsCount").InnerText);
                                    postSelected.Published = bool.Parse(xmlPost.SelectSingleNode("Published").InnerText);
                                    // Stored as the raw attribute text; comment author ids below
                                    // are converted to integers instead.
                                    postSelected.AuthorId = xmlPost.SelectSingleNode("Author").Attributes["Id"].Value;


                                    //attachment list
                                    XmlNodeList attachList = xmlPost.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
                                    // The comment list is cleared here, before the count test, so
                                    // a post reporting zero comments ends with an empty list
                                    // rather than entries left from an earlier post.
                                    postSelected.attachmentList.Clear();
                                    postSelected.commentList.Clear();
                                    // One AttachmentInfo per Attachment element with all four
                                    // numeric children converted; a missing or non-numeric child
                                    // aborts the whole View Post action, not just that attachment.
                                    for (int i2 = 0; i2 < attachList.Count; i2++)
                                    {
                                        AttachmentInfo mycmnt = new AttachmentInfo();
                                        mycmnt.attachId = attachList[i2].Attributes["Id"].Value;
                                        mycmnt.ext = attachList[i2].Attributes["Extension"].Value;
                                        mycmnt.contentType = Convert.ToInt32(attachList[i2].SelectSingleNode("ContentType").InnerText);
                                        mycmnt.rate = Convert.ToInt32(attachList[i2].SelectSingleNode("Rate").InnerText);
                                        mycmnt.views = Convert.ToInt32(attachList[i2].SelectSingleNode("Views").InnerText);
                                        mycmnt.size = Convert.ToInt32(attachList[i2].SelectSingleNode("Size").InnerText);
                                        postSelected.attachmentList.Add(mycmnt);
                                    }

                                    //
                                    //comments
                                    //
                                    if (postSelected.commentsCount > 0)
                                    {
                                        // Only page 1 with four items is requested, so commentList
                                        // never holds more than four entries here even when
                                        // commentsCount is larger.
                                        request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/comments?postid=" + postSelected.id + "&page=1&itemsperpage=4");
                                        response1 = (HttpWebResponse)request1.GetResponse();

                                        responseStreamA = response1.GetResponseStream();

                                        // Recreating the file wipes the post XML; this works
                                        // because that document was loaded completely and its
                                        // reader closed above.
                                        fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                        sw1 = new StreamWriter(fs1);

                                        // A fresh decoder so no partial character left from the
                                        // post response is carried into this one; the chars buffer
                                        // from above is reused.
                                        utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                        size1 = responseStreamA.Read(content, 0, 256);
                                        while (size1 > 0)
                                        {
                                            // Each decoded chunk becomes a string before being
                                            // written; the file ends up with the same text a
                                            // direct write of the char range would give.
                                            fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                            sw1.Write(fullContent);
                                            size1 = responseStreamA.Read(content, 0, 256);
                                        }
                                        sw1.Close();
                                        fs1.Close();
                                        request1.Abort();
                                        response1.Close();

                                        // Parsed with the same settings as the post document: no
                                        // whitespace nodes and no resolver.
                                        xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                        xmlDoc = new XmlDocument();
                                        xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                        xmlR.XmlResolver = null;
                                        xmlDoc = new XmlDocument();
                                        xmlDoc.Load(xmlR);
                                        xmlR.Close();

                                        // Comment elements sit directly under the root; an empty
                                        // result makes the loop below do nothing.
                                        XmlNode xmlComments = xmlDoc.DocumentElement;
                                        XmlNodeList commentList = xmlComments.SelectNodes("Comment");

                                        // Each comment is parsed inside its own try, so one
                                        // malformed entry is dropped while the others still load.
                                        for (int i2 = 0; i2 < commentList.Count; i2++)
                                        {
                                            try
                                            {
                                                CommentInfo mycmnt = new CommentInfo();
                                                // A missing Id attribute or non-numeric text throws
                                                // here and drops this comment.
                                                mycmnt.commentId = Convert.ToInt32(commentList[i2].Attributes["Id"].Value);
                                                mycmnt.content = commentList[i2].SelectSingleNode("Content").InnerText;

                                                //"CreationTime": "20090610135833",
                                                String crTime = commentList[i2].SelectSingleNode("CreationTime").InnerText;
                                                // Reads the 14-digit CreationTime by fixed
                                                // positions: characters 0-3 year, 4-5 month, 6-7
                                                // day, 8-9 hour, 10-11 minute, 12-13 second. A
                                                // shorter string makes Substring throw and an
                                                // out-of-range part such as month 13 makes the
                                                // DateTime constructor throw; either way the comment
                                                // is dropped.
                                                DateTime crTimeDT = new DateTime(int.Parse(crTime.Substring(0, 4)), int.Parse(crTime.Substring(4, 2)), int.Parse(crTime.Substring(6, 2)), int.Parse(crTime.Substring(8, 2)), int.Parse(crTime.Substring(10, 2)), int.Parse(crTime.Substring(12, 2)));
                                                mycmnt.creationTime = crTimeDT;
                                                // Post id and title come from the local post object,
                                                // not from the comment XML.
                                                mycmnt.postId = postSelected.id;
                                                mycmnt.postTitel = postSelected.titel;
                                                mycmnt.authorId = Convert.ToInt32(commentList[i2].SelectSingleNode("Author").Attributes["Id"].Value);
                                                mycmnt.authorUserName = commentList[i2].SelectSingleNode("Author").Attributes["Username"].Value;
                                                // Parsed as an integer; only exactly 1 leads to a
                                                // photo download below.
                                                mycmnt.profilePhotoExists = int.Parse(commentList[i2].SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
                                                mycmnt.PostThumbnailPath = commentList[i2].SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
                                                mycmnt.PostAuthorID = int.Parse(commentList[i2].SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
                                                mycmnt.ContentType = int.Parse(commentList[i2].SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText);


                                                //user photo
                                                if (mycmnt.profilePhotoExists == 1 && IsUserFileName(mycmnt.authorUserName))
                                                {
                                                    // A download happens only when the server marks a
                                                    // photo as present and the user name passes
                                                    // IsUserFileName, since the name becomes part of the
                                                    // file path. The cache key is name, width, height
                                                    // and .png, so user abc at 96 DPI is stored as
                                                    // abc3828.png; an existing file skips the request,
                                                    // and a different DPI yields a different name and a
                                                    // fresh download.
                                                    if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png"))
                                                    {
                                                        // Photo requested by the comment author's numeric id
                                                        // at the computed size. This request sits outside
                                                        // the inner try, so a failure here drops the comment
                                                        // through the per-comment catch and no file is
                                                        // created.
                                                        request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto/" + mycmnt.authorId + "?width=" + pphoWidth + "&height=" + pphoHeight);
                                                        response1 = (HttpWebResponse)request1.GetResponse();


                                                        // Image bytes are copied raw, with no decoding, in
                                                        // 256-byte reads.
                                                        content = new byte[256];
                                                        FileStream fsp1 = null;
                                                        // done becomes true only after the whole body is
                                                        // copied; the finally block uses it to delete a
                                                        // partial file, so the File.Exists test above is
                                                        // satisfied only by a complete download.
                                                        bool done = false;
                                                        try
                                                        {
                                                            fsp1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png", FileMode.Create);


                                                            // Copies until Read returns 0; each write uses the
                                                            // byte count actually read.
                                                            int size2 = response1.GetResponseStream().Read(content, 0, 256);
                                                            while (size2 > 0)
                                                            {
                                                                fsp1.Write(content, 0, size2);
                                                                size2 = response1.GetResponseStream().Read(content, 0, 256);
                                                            }
                                                            done = true;
                                                        }
                                                        finally
                                                        {
                                                            // Runs on success and failure alike: the connection
                                                            // is released and the file closed before any delete,
                                                            // because an open file cannot be deleted.
                                                            request1.Abort();
                                                            response1.Close();
                                                            if (fsp1 != null)
                                                                fsp1.Close();
                                                            // Removes the partly written image; the exception
                                                            // that caused it still propagates and drops this
                                                            // comment.
                                                            if (!done)
                                                                File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ;
                                                    }
                                                }

                                                // Reached only if every field parsed and any photo
                                                // step finished, so a failed photo download also
                                                // leaves the comment out.
                                                postSelected.commentList.Add(mycmnt);
                                            }
                                            catch (System.Exception exep2)
                                            {
                                                // Keeps commentsCount in step with dropped entries:
                                                // if the post reports 10, four arrive and one fails,
                                                // commentList holds 3 and commentsCount becomes 9.
                                                postSelected.commentsCount--;
                                            }

                                        }
                                    }


                                    //
                                    //post user photo
                                    //
                                    try
                                    {
                                        // The author name is checked before it goes into a file
                                        // path; a rejected name throws into the catch below, which
                                        // still opens the viewer.
                                        if (!IsUserFileName(postSelected.AuthorName))
                                        {
                                            throw new ArgumentException("AuthorName");
                                        }
                                        // The post author's cache file is the name followed by the
                                        // two sizes; when it already exists no request is made.
                                        if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString()))
                                        {
                                            // Author photo requested by post id rather than user
                                            // id, at the same size as the comment photos.
                                            request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto?postid=" + postSelected.id + "&width=" + pphoWidth + "&height=" + pphoHeight);
                                            response1 = (HttpWebResponse)request1.GetResponse();

                                            content = new byte[256];
                                            FileStream fsp2 = null;
                                            // Same completion flag as for comment photos: a copy
                                            // that does not finish has its partial file deleted.
                                            bool done = false;
                                            try
                                            {
                                                fsp2 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString(), FileMode.Create);


                                                int size3 = response1.GetResponseStream().Read(content, 0, 256);
                                                while (size3 > 0)
                                                {
                                                    fsp2.Write(content, 0, size3);
                                                    size3 = response1.GetResponseStream().Read(content, 0, 256);
                                                }
                                                done = true;
                                            }
                                            finally
                                            {
                                                // Releases the connection and the file before the
                                                // delete below, on every outcome.
                                                request1.Abort();
                                                response1.Close();
                                                if (fsp2 != null)
                                                    fsp2.Close();
                                                if (!done)
                                                    File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString());
                                            }
                                        }

                                        //show post
                                        PicoSplash.picoModel.InitiatePostViewer(postSelected, true);
                                    }
                                    catch (System.Exception exep3)
                                    {
                                        // Any failure in the author-photo step, including a
                                        // rejected name or a failed download, still opens the post
                                        // but passes false instead of true.
                                        PicoSplash.picoModel.InitiatePostViewer(postSelected, false);
                                    }
                                }
                                catch (System.Exception exep)
                                {
                                    // Reached when the post fetch, the comments fetch or any
                                    // post-level parse fails; the viewer is not opened, and the
                                    // form still closes once the switch ends.
                                    Cursor.Current = Cursors.Default;
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 1)
                            {
                                //view blog
                                PicoSplash.picoModel.blogViewrYear = DateTime.Now.Year;
                                // Together with the year set above, points the blog viewer at the
                                // current month.
                                PicoSplash.picoModel.blogViewrMonth = DateTime.Now.Month;

                                // A new UserBlogInfo replaces any earlier target and takes the
                                // open post's author name and blog id before the viewer is
                                // started.
                                PicoSplash.picoModel.targetBlog = new UserBlogInfo();
                                PicoSplash.picoModel.targetBlog.blogUserName = PicoSplash.picoModel.targetOpenPost.AuthorName;
                                PicoSplash.picoModel.targetBlog.blogId = PicoSplash.picoModel.targetOpenPost.targetBlogId;
                                PicoSplash.picoModel.InitiateBlogViewer();
                            }
                            else if (listView1.SelectedIndices[0] == 2)
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                // Index 2, View User Profile: the post id is passed with zeros for
                                // the first two arguments, and the cursor is reset once the call
                                // returns.
                                PicoSplash.picoModel.InitiateUserProfile(0, 0, PicoSplash.picoModel.targetOpenPost.id);
                                Cursor.Current = Cursors.Default;
                            }
                            else if (listView1.SelectedIndices[0] == 3)
                            {
                                //get attachments

                                if (PicoSplash.picoModel.targetOpenPost.attachmentCount <= 0)
                                {
                                    // Index 3, Download, when the post's stored attachmentCount is
                                    // zero or below: the cursor is reset and a notice shown, and
                                    // no request is made.
                                    Cursor.Current = Cursors.Default;


                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("NoAttachmentsMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                                else
                                {
                                    // The post XML is fetched again so the list queued below
                                    // reflects the server's current attachments, not only the
                                    // count checked above.
                                    Cursor.Current = Cursors.WaitCursor;
                                    try
                                    {
                                        // Running total of attachment sizes; a long, so summing
                                        // many int sizes cannot overflow.
                                        long totalBytes = 0;
                                        PostEntry postSelected = PicoSplash.picoModel.targetOpenPost;
                                        
                                        //
                                        //get attachments
                                        //
                                        byte[] content = new byte[256];
                                        String fullContent = "";


                                        StreamWriter sw1;
                                        // Same post request as View Post; only the attachment list
                                        // is read from the response here.
                                        HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + postSelected.id);
                                        HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();

                                        Stream responseStreamA = response1.GetResponseStream();

                                        // Same temp file as every other XML download in this form,
                                        // overwritten from the start.
                                        FileStream fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                        sw1 = new StreamWriter(fs1);

                                        Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                        char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                                        int size1 = responseStreamA.Read(content, 0, 256);
                                        while (size1 > 0)
                                        {
                                            fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                            sw1.Write(fullContent);
                                            size1 = responseStreamA.Read(content, 0, 256);
                                        }
                                        sw1.Close();
                                        fs1.Close();
                                        request1.Abort();
                                        response1.Close();

                                        XmlTextReader xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                        XmlDocument xmlDoc = new XmlDocument();
                                        xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                        xmlR.XmlResolver = null;
                                        xmlDoc.Load(xmlR);
                                        xmlR.Close();

                                        XmlNode xmlPost = xmlDoc.DocumentElement;



                                        //attachment list
                                        XmlNodeList attachList = xmlPost.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
                                        // Rebuilt from the server response; rate and views are not
                                        // read on this path, so those fields keep their defaults
                                        // in the new entries.
                                        postSelected.attachmentList.Clear();
                                        // Distinct extensions in first-seen order, found by linear
                                        // search: attachments jpg, png, jpg give jpg, png.
                                        ArrayList fileTypes = new ArrayList();
                                        // Declared outside the loop, so it has to be set back to
                                        // false after each match.
                                        bool typeFound = false;
                                        for (int i2 = 0; i2 < attachList.Count; i2++)
                                        {
                                            AttachmentInfo mycmnt = new AttachmentInfo();
                                            mycmnt.attachId = attachList[i2].Attributes["Id"].Value;
                                            mycmnt.ext = attachList[i2].Attributes["Extension"].Value;
                                            for (int i3 = 0; i3 < fileTypes.Count; i3++)
                                            {
                                                if ((String)fileTypes[i3] == mycmnt.ext)
                                                {
                                                    typeFound = true;
                                                    break;
                                                }
                                            }
                                            if (!typeFound)
                                            {
                                                fileTypes.Add(mycmnt.ext);
                                            }
                                            else
                                            {
                                                // Without this reset every later attachment would
                                                // skip the Add, even when its extension is new.
                                                typeFound = false;
                                            }
                                            mycmnt.contentType = Convert.ToInt32(attachList[i2].SelectSingleNode("ContentType").InnerText);
                                            mycmnt.size = Convert.ToInt32(attachList[i2].SelectSingleNode("Size").InnerText);
                                            // Sizes accumulate as longs: attachments of 1500 and
                                            // 2500 bytes give totalBytes 4000, which is passed to
                                            // calculateSize for the prompt text.
                                            totalBytes += mycmnt.size;
                                            postSelected.attachmentList.Add(mycmnt);
                                        }

                                        String fileTypesMesg;
                                        // Plural label when there is more than one distinct type,
                                        // then the rest appended comma-separated: jpg and png give
                                        // Files Types: jpg, png, while one type gives File Type:
                                        // jpg. If the response lists no attachments, fileTypes[0]
                                        // throws and the catch below shows Server Error.
                                        if (fileTypes.Count > 1)
                                            fileTypesMesg = "Files Types: " + (String)fileTypes[0];
                                        else
                                            fileTypesMesg = "File Type: " + (String)fileTypes[0];

                                        for (int i3 = 1; i3 < fileTypes.Count; i3++)
                                        {
                                            fileTypesMesg += ", " + (String)fileTypes[i3];
                                        }


                                        // Cursor reset before the question so the dialog does not
                                        // appear under the wait cursor.
                                        Cursor.Current = Cursors.Default;

                                        //confirm download all
                                        DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox") + "\t\n" + fileTypesMesg + "\t\nTotal Size: " + PicoSplash.picoModel.calculateSize(totalBytes), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                                        // Only Yes queues downloads; No does nothing further and
                                        // the form still closes after the switch.
                                        if (result.Equals(DialogResult.Yes))
                                        {
                                            Cursor.Current = Cursors.WaitCursor;
                                            // Port of a listener on the loopback address. If
                                            // nothing is listening, the TcpClient constructor
                                            // throws before any download row is inserted, and the
                                            // catch shows Server Error.
                                            int port = 15038; // Port #                                

                                            IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
                                            TcpClient myClient = new TcpClient(ipAddress.ToString(), port);
                                            NetworkStream ns = myClient.GetStream();

                                            Convert.ToByte('T');

                                            // One database row per attachment, all marked pending,
                                            // inserted before the listener is told how many were
                                            // added.
                                            for (int i4 = 0; i4 < postSelected.attachmentList.Count; i4++)
                                            {
                                                AttachmentInfo myAttach = (AttachmentInfo)postSelected.attachmentList[i4];

                                                DownLoadInfo newDownload = new DownLoadInfo();
                                                newDownload.attachId = myAttach.attachId;
                                                newDownload.attachExt = myAttach.ext;
                                                newDownload.attachSize = myAttach.size;
                                                // Title is the author name, an underscore and the
                                                // current time formatted as seconds, minutes,
                                                // 12-hour hour, day, month and two-digit year;
                                                // entries queued within the same second share one
                                                // title.
                                                newDownload.attachTitel = postSelected.AuthorName + "_" + DateTime.Now.ToString("ssmmhhddMMyy");
                                                newDownload.contentType = myAttach.contentType;
                                                // UTC time in DateTime's default string form, which
                                                // follows the current culture's date and time
                                                // patterns.
                                                newDownload.creationTime = DateTime.Now.ToUniversalTime().ToString();
                                                newDownload.status = "pending";
                                                newDownload.postId = postSelected.id;

                                                // Rows go in one at a time; an exception part way
                                                // leaves the earlier rows in place and skips the
                                                // notification and counter update below.
                                                PicoSplash.picoModel.picoDb.insertNewDown(newDownload);
                                            }

                                            // The count goes out as ASCII decimal digits with no
                                            // terminator or length prefix: 3 attachments send the
                                            // single byte for 3, 12 send the bytes for 1 and 2.
                                            byte[] mySend = Encoding.ASCII.GetBytes(postSelected.attachmentList.Count.ToString());
                                            ns.Write(mySend, 0, mySend.Length);

                                            // Blocks until the listener sends one byte back or
                                            // closes its end; the value read is not examined.
                                            ns.ReadByte();

                                            
                                            // Client and stream are closed once the reply has
                                            // arrived.
                                            myClient.Close(); myClient = null; ns.Close(); ns = null;
                                            // Shared download counter grows by the number of rows
                                            // just queued, and only after the listener replied.
                                            PicoSplash.picoModel.numberOfDownloads += postSelected.attachmentList.Count;
                                            Cursor.Current = Cursors.Default;
                                        }
                                        else
                                        {
                                            ;
                                        }
                                    }
                                    catch (System.Exception exep)
                                    {
                                        Cursor.Current = Cursors.Default;
                                        // Any failure in fetching, parsing, building the type list
                                        // or talking to the listener ends here, with fixed Server
                                        // Error text instead of a resource string.
                                        MessageBox.Show("Server Error", PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    }
                                }


                                // Cursor reset for every Download outcome, including the
                                // no-attachments notice.
                                Cursor.Current = Cursors.Default;
                            }
                            else if (listView1.SelectedIndices[0] == 4)
                            {
                                //send comment
                                if (PicoSplash.picoModel.dashBoard.userExist)
                                {
                                    // Index 4, Send Comment: a signed-in user comments under their
                                    // user name, anyone else as Anonymous; the last argument is
                                    // empty, whereas the private message branch passes the post
                                    // author there.
                                    PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, PicoSplash.picoModel.targetOpenPost.id, "Send Comment", "");
                                }
                                else
                                {
                                    PicoSplash.picoModel.InitiateSendComment("Anonymous", PicoSplash.picoModel.targetOpenPost.id, "Send Comment", "");
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 5)
                            {
                                // Index 5, Send Private Message to the post author. There is no
                                // sign-in check here because Load adds this row only when a user
                                // exists.
                                PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, PicoSplash.picoModel.targetOpenPost.id, "Send Private Message", PicoSplash.picoModel.targetOpenPost.AuthorName);
                            }
                            else if (listView1.SelectedIndices[0] == 6)
                            {
                                //subscribe
                                pico1 = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                                // Stays 0 only when the call returns a value that converts to 0;
                                // the result is cast to int before the test below.
                                int status = 0;
                                try
                                {
                                    // A thrown exception is reported as an error, and the form
                                    // then closes.
                                    status = (int)pico1.SubscribeToPost(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, PicoSplash.picoModel.targetOpenPost.id, 0);
                                }
                                catch (System.Exception exep)
                                {
                                    Cursor.Current = Cursors.Default;
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    this.Close();
                                    return;
                                }

                                Cursor.Current = Cursors.Default;

                                // A non-zero status selects a resource string by number: status 3
                                // looks up Error3 and shows it with an error icon.
                                if (status != 0)
                                {
                                    //error
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + status.ToString()), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                                else
                                {
                                    //subscribed message
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                            }
                        }
                        break;
                    // BlogView has no View Blog row, so each action here sits one index lower than
                    // in PostView.
                    case "BlogView":
                        {
                            // Index 0, View Post: the same fetch, comment and photo steps as the
                            // PostView branch, applied to the same shared target post.
                            if (listView1.SelectedIndices[0] == 0)
                            {
                                //View Post
                                try
                                {
                                    // Target post from the shared model; the detail fields below
                                    // are written into it before the viewer gets it.
                                    PostEntry postSelected = PicoSplash.picoModel.targetOpenPost;
                                    
                                    Graphics gr = this.CreateGraphics();
                                    float dpiX = (float)gr.DpiX / 100.0f;
                                    float dpiY = (float)gr.DpiY / 100.0f;
                                    gr.Dispose();

                                    int widthInc = ((this.Width - 25) / 3);
                                    int heightInc = ((this.Width - 25) / 4);

                                    // Scaled by 100 as in the PostView branch: 120 DPI gives 1.2,
                                    // so the requested photo is 48 by 36.
                                    int pphoWidth = (int)(dpiX * 40);
                                    int pphoHeight = (int)(dpiY * 30);


                                    // Read buffer for both XML responses in this branch.
                                    byte[] content = new byte[256];
                                    String fullContent = "";


                                    //
                                    //get post
                                    //
                                    StreamWriter sw1;
                                    // Post details by id; a failed connection or error status
                                    // throws into the outer catch below.
                                    HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + postSelected.id);
                                    HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();

                                    Stream responseStreamA = response1.GetResponseStream();

                                    // Recreates the shared temp file, empty, for this response.
                                    FileStream fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                    sw1 = new StreamWriter(fs1);

                                    // A new decoder per response, with the output buffer sized for
                                    // the largest decode of 256 bytes.
                                    Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                    char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                                    int size1 = responseStreamA.Read(content, 0, 256);
                                    while (size1 > 0)
                                    {
                                        fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                        sw1.Write(fullContent);
                                        size1 = responseStreamA.Read(content, 0, 256);
                                    }
                                    // The writer is closed, flushing its text, before the file is
                                    // opened for parsing.
                                    sw1.Close();
                                    fs1.Close();
                                    request1.Abort();
                                    response1.Close();

                                    XmlTextReader xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                    XmlDocument xmlDoc = new XmlDocument();
                                    xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                    // No resolver, so nothing outside the response is loaded while
                                    // parsing.
                                    xmlR.XmlResolver = null;
                                    xmlDoc.Load(xmlR);
                                    xmlR.Close();

                                    // Root of the post document; a missing child element makes a
                                    // later lookup throw into the outer catch.
                                    XmlNode xmlPost = xmlDoc.DocumentElement;

                                    //load tags
                                    XmlNodeList tagList = xmlPost.SelectSingleNode("TagList").SelectNodes("Tag");

                                    // Tags replaced, not appended, on each visit.
                                    postSelected.tagsList.Clear();
                                    for (int i1 = 0; i1 < tagList.Count; i1++)
                                    {
                                        postSelected.tagsList.Add(tagList[i1].InnerText);
                                    }

                                    postSelected.body = xmlPost.SelectSingleNode("Body").InnerText;
                                    // The count read here gates the comments request and is later
                                    // reduced for each comment that fails to parse.
                                    postSelected.commentsCount = int.Parse(xmlPost.SelectSingleNode("CommentsCount").InnerText);
                                    postSelected.Published = bool.Parse(xmlPost.SelectSingleNode("Published").InnerText);
                                    postSelected.AuthorId = xmlPost.SelectSingleNode("Author").Attributes["Id"].Value;


                                    //attachment list
                                    XmlNodeList attachList = xmlPost.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
                                    // Attachments and comments both start empty before refilling,
                                    // so a post with no comments keeps none from an earlier post.
                                    postSelected.attachmentList.Clear();
                                    postSelected.commentList.Clear();
                                    // Four numeric children per attachment, each required; one bad
                                    // value aborts the whole action.
                                    for (int i2 = 0; i2 < attachList.Count; i2++)
                                    {
                                        AttachmentInfo mycmnt = new AttachmentInfo();
                                        mycmnt.attachId = attachList[i2].Attributes["Id"].Value;
                                        mycmnt.ext = attachList[i2].Attributes["Extension"].Value;
                                        mycmnt.contentType = Convert.ToInt32(attachList[i2].SelectSingleNode("ContentType").InnerText);
                                        mycmnt.rate = Convert.ToInt32(attachList[i2].SelectSingleNode("Rate").InnerText);
                                        mycmnt.views = Convert.ToInt32(attachList[i2].SelectSingleNode("Views").InnerText);
                                        mycmnt.size = Convert.ToInt32(attachList[i2].SelectSingleNode("Size").InnerText);
                                        postSelected.attachmentList.Add(mycmnt);
                                    }

                                    //
                                    //comments
                                    //
                                    if (postSelected.commentsCount > 0)
                                    {
                                        // First page of up to four comments only, whatever the
                                        // total.
                                        request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/comments?postid=" + postSelected.id + "&page=1&itemsperpage=4");
                                        response1 = (HttpWebResponse)request1.GetResponse();

                                        responseStreamA = response1.GetResponseStream();

                                        // Overwrites the post XML, which has already been loaded
                                        // and its reader closed.
                                        fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                        sw1 = new StreamWriter(fs1);

                                        // Fresh decoder, so this response starts with no
                                        // carried-over partial character.
                                        utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                        size1 = responseStreamA.Read(content, 0, 256);
                                        while (size1 > 0)
                                        {
                                            fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                            sw1.Write(fullContent);
                                            size1 = responseStreamA.Read(content, 0, 256);
                                        }
                                        sw1.Close();
                                        fs1.Close();
                                        request1.Abort();
                                        response1.Close();

                                        // Comments document parsed with the same whitespace and
                                        // resolver settings as the post.
                                        xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                        xmlDoc = new XmlDocument();
                                        xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                        xmlR.XmlResolver = null;
                                        xmlDoc = new XmlDocument();
                                        xmlDoc.Load(xmlR);
                                        xmlR.Close();

                                        XmlNode xmlComments = xmlDoc.DocumentElement;
                                        XmlNodeList commentList = xmlComments.SelectNodes("Comment");

                                        // Per-comment try: a malformed entry is skipped and the
                                        // count adjusted while the rest still load.
                                        for (int i2 = 0; i2 < commentList.Count; i2++)
                                        {
                                            try
                                            {
                                                CommentInfo mycmnt = new CommentInfo();
                                                mycmnt.commentId = Convert.ToInt32(commentList[i2].Attributes["Id"].Value);
                                                mycmnt.content = commentList[i2].SelectSingleNode("Content").InnerText;

                                                //"CreationTime": "20090610135833",
                                                String crTime = commentList[i2].SelectSingleNode("CreationTime").InnerText;
                                                // Fixed-position parse of the 14-digit time; a short
                                                // string or an invalid part throws and drops the
                                                // comment.
                                                DateTime crTimeDT = new DateTime(int.Parse(crTime.Substring(0, 4)), int.Parse(crTime.Substring(4, 2)), int.Parse(crTime.Substring(6, 2)), int.Parse(crTime.Substring(8, 2)), int.Parse(crTime.Substring(10, 2)), int.Parse(crTime.Substring(12, 2)));
                                                mycmnt.creationTime = crTimeDT;
                                                mycmnt.postId = postSelected.id;
                                                mycmnt.postTitel = postSelected.titel;
                                                // Author id as an integer, used below to request the
                                                // photo.
                                                mycmnt.authorId = Convert.ToInt32(commentList[i2].SelectSingleNode("Author").Attributes["Id"].Value);
                                                mycmnt.authorUserName = commentList[i2].SelectSingleNode("Author").Attributes["Username"].Value;
                                                // Only the value 1 leads to a photo fetch.
                                                mycmnt.profilePhotoExists = int.Parse(commentList[i2].SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
                                                mycmnt.PostThumbnailPath = commentList[i2].SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
                                                mycmnt.PostAuthorID = int.Parse(commentList[i2].SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
                                                mycmnt.ContentType = int.Parse(commentList[i2].SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText);


                                                //user photo
                                                if (mycmnt.profilePhotoExists == 1 && IsUserFileName(mycmnt.authorUserName))
                                                {
                                                    // Cached photo file named from user name and pixel
                                                    // sizes with .png; if present, no request is made.
                                                    if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png"))
                                                    {
                                                        // Request outside the inner try: a failure here
                                                        // drops the comment without creating a file.
                                                        request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto/" + mycmnt.authorId + "?width=" + pphoWidth + "&height=" + pphoHeight);
                                                        response1 = (HttpWebResponse)request1.GetResponse();


                                                        content = new byte[256];
                                                        FileStream fsp1 = null;
                                                        // Set true only once the body is fully copied.
                                                        bool done = false;
                                                        try
                                                        {
                                                            fsp1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString()+".png", FileMode.Create);


                                                            int size2 = response1.GetResponseStream().Read(content, 0, 256);
                                                            while (size2 > 0)
                                                            {
                                                                fsp1.Write(content, 0, size2);
                                                                size2 = response1.GetResponseStream().Read(content, 0, 256);
                                                            }
                                                            done = true;
                                                        }
                                                        finally
                                                        {
                                                            // Connection and file released before any delete.
                                                            request1.Abort();
                                                            response1.Close();
                                                            if (fsp1 != null)
                                                                fsp1.Close();
                                                            // Partial image removed so a later File.Exists test
                                                            // does not find it.
                                                            if (!done)
                                                                File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString()+".png");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ;
                                                    }
                                                }

                                                // Only comments that parsed fully and finished any
                                                // photo step are kept.
                                                postSelected.commentList.Add(mycmnt);
                                            }
                                            catch (System.Exception exep2)
                                            {
                                                // Count lowered by one per dropped comment: 5
                                                // reported, 4 returned and 1 failing leaves 3 in the
                                                // list and a count of 4.
                                                postSelected.commentsCount--;
                                            }

                                        }
                                    }


                                    //
                                    //post user photo
                                    //
                                    try
                                    {
                                        // Author name vetted before it forms part of a path; a
                                        // rejection still opens the viewer, with false.
                                        if (!IsUserFileName(postSelected.AuthorName))
                                        {
                                            throw new ArgumentException("AuthorName");
                                        }
                                        // Author cache is the name plus the two sizes; an existing
                                        // file skips the download.
                                        if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString()))
                                        {
                                            // Author photo fetched by post id at the computed
                                            // size.
                                            request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto?postid=" + postSelected.id + "&width=" + pphoWidth + "&height=" + pphoHeight);
                                            response1 = (HttpWebResponse)request1.GetResponse();


                                            content = new byte[256];
                                            FileStream fsp2 = null;
                                            // Completion flag: an unfinished copy has its file
                                            // deleted in the finally block.
                                            bool done = false;
                                            try
                                            {
                                                fsp2 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString(), FileMode.Create);


                                                int size3 = response1.GetResponseStream().Read(content, 0, 256);
                                                while (size3 > 0)
                                                {
                                                    fsp2.Write(content, 0, size3);
                                                    size3 = response1.GetResponseStream().Read(content, 0, 256);
                                                }
                                                done = true;
                                            }
                                            finally
                                            {
                                                // Request, response and file released on every
                                                // outcome.
                                                request1.Abort();
                                                response1.Close();
                                                if (fsp2 != null)
                                                    fsp2.Close();
                                                if (!done)
                                                    File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString());
                                            }
                                        }

                                        //show post
                                        PicoSplash.picoModel.InitiatePostViewer(postSelected, true);
                                    }
                                    catch (System.Exception exep3)
                                    {
                                        // A photo failure never blocks the viewer; only the second
                                        // argument changes to false.
                                        PicoSplash.picoModel.InitiatePostViewer(postSelected, false);
                                    }
                                }
                                catch (System.Exception exep)
                                {
                                    // Form re-enabled before the error box is shown.
                                    this.Enabled = true;
                                    Cursor.Current = Cursors.Default;
                                    // Generic error box; the form closes after the switch without
                                    // opening the viewer.
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 1)
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                // Index 1, View User Profile, by post id, with zeros for the first
                                // two arguments.
                                PicoSplash.picoModel.InitiateUserProfile(0, 0, PicoSplash.picoModel.targetOpenPost.id);
                                Cursor.Current = Cursors.Default;
                            }
                            else if (listView1.SelectedIndices[0] == 2)
                            {
                                //get attachments

                                if (PicoSplash.picoModel.targetOpenPost.attachmentCount <= 0)
                                {
                                    // Index 2, Download, with no attachments: the form is
                                    // re-enabled and a notice shown, with no request.
                                    this.Enabled = true;
                                    Cursor.Current = Cursors.Default;

                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("NoAttachmentsMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                                else
                                {
                                    // Busy cursor while the post XML is fetched again.
                                    Cursor.Current = Cursors.WaitCursor;
                                    try
                                    {
                                        // Total attachment bytes, kept as a long.
                                        long totalBytes = 0;
                                        PostEntry postSelected = PicoSplash.picoModel.targetOpenPost;
                                        
                                        //
                                        //get attachments
                                        //
                                        byte[] content = new byte[256];
                                        String fullContent = "";


                                        StreamWriter sw1;
                                        // Post XML fetched again for the current attachment list.
                                        HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + postSelected.id);
                                        HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();

                                        Stream responseStreamA = response1.GetResponseStream();

                                        // Shared temp file overwritten for this response.
                                        FileStream fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                        sw1 = new StreamWriter(fs1);

                                        Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                        char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                                        int size1 = responseStreamA.Read(content, 0, 256);
                                        while (size1 > 0)
                                        {
                                            fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                            sw1.Write(fullContent);
                                            size1 = responseStreamA.Read(content, 0, 256);
                                        }
                                        sw1.Close();
                                        fs1.Close();
                                        request1.Abort();
                                        response1.Close();

                                        XmlTextReader xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                        XmlDocument xmlDoc = new XmlDocument();
                                        xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                        xmlR.XmlResolver = null;
                                        xmlDoc.Load(xmlR);
                                        xmlR.Close();

                                        XmlNode xmlPost = xmlDoc.DocumentElement;



                                        //attachment list
                                        XmlNodeList attachList = xmlPost.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
                                        // Rebuilt so the queued rows match the response.
                                        postSelected.attachmentList.Clear();
                                        // Distinct extensions in first-seen order: pdf, pdf, zip
                                        // gives pdf, zip.
                                        ArrayList fileTypes = new ArrayList();
                                        bool typeFound = false;
                                        for (int i2 = 0; i2 < attachList.Count; i2++)
                                        {
                                            AttachmentInfo mycmnt = new AttachmentInfo();
                                            mycmnt.attachId = attachList[i2].Attributes["Id"].Value;
                                            mycmnt.ext = attachList[i2].Attributes["Extension"].Value;
                                            for (int i3 = 0; i3 < fileTypes.Count; i3++)
                                            {
                                                if ((String)fileTypes[i3] == mycmnt.ext)
                                                {
                                                    typeFound = true;
                                                    break;
                                                }
                                            }
                                            if (!typeFound)
                                            {
                                                fileTypes.Add(mycmnt.ext);
                                            }
                                            else
                                            {
                                                // Clearing the flag after a match lets the next new
                                                // extension be added.
                                                typeFound = false;
                                            }
                                            mycmnt.contentType = Convert.ToInt32(attachList[i2].SelectSingleNode("ContentType").InnerText);
                                            mycmnt.size = Convert.ToInt32(attachList[i2].SelectSingleNode("Size").InnerText);
                                            // Running sum, for example 700 plus 300 gives 1000.
                                            totalBytes += mycmnt.size;
                                            postSelected.attachmentList.Add(mycmnt);
                                        }

                                        String fileTypesMesg;
                                        // One type gives File Type: pdf, two give Files Types:
                                        // pdf, zip; none makes fileTypes[0] throw into the catch.
                                        if (fileTypes.Count > 1)
                                            fileTypesMesg = "Files Types: " + (String)fileTypes[0];
                                        else
                                            fileTypesMesg = "File Type: " + (String)fileTypes[0];

                                        for (int i3 = 1; i3 < fileTypes.Count; i3++)
                                        {
                                            fileTypesMesg += ", " + (String)fileTypes[i3];
                                        }


                                        // Default cursor while the confirmation dialog is up.
                                        Cursor.Current = Cursors.Default;

                                        //confirm download all
                                        DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox") + "\t\n" + fileTypesMesg + "\t\nTotal Size: " + PicoSplash.picoModel.calculateSize(totalBytes), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                                        // Anything other than Yes leaves the database and the
                                        // listener untouched.
                                        if (result.Equals(DialogResult.Yes))
                                        {
                                            // The form is disabled while rows are queued and the
                                            // listener notified; both the success path and the
                                            // catch turn it back on.
                                            this.Enabled = false;
                                            Cursor.Current = Cursors.WaitCursor;
                                            int port = 15038; // Port #                                

                                            IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
                                            // Connection to the loopback listener; a failure here
                                            // throws before any row is inserted.
                                            TcpClient myClient = new TcpClient(ipAddress.ToString(), port);
                                            NetworkStream ns = myClient.GetStream();

                                            Convert.ToByte('T');

                                            // One pending row per attachment in the rebuilt list.
                                            for (int i4 = 0; i4 < postSelected.attachmentList.Count; i4++)
                                            {
                                                AttachmentInfo myAttach = (AttachmentInfo)postSelected.attachmentList[i4];

                                                DownLoadInfo newDownload = new DownLoadInfo();
                                                newDownload.attachId = myAttach.attachId;
                                                newDownload.attachExt = myAttach.ext;
                                                newDownload.attachSize = myAttach.size;
                                                // Author name, an underscore and seconds-first
                                                // timestamp text.
                                                newDownload.attachTitel = postSelected.AuthorName + "_" + DateTime.Now.ToString("ssmmhhddMMyy");
                                                newDownload.contentType = myAttach.contentType;
                                                newDownload.creationTime = DateTime.Now.ToUniversalTime().ToString();
                                                newDownload.status = "pending";
                                                newDownload.postId = postSelected.id;

                                                // Inserted before the count is sent, so every row
                                                // exists by the time the listener hears the number.
                                                PicoSplash.picoModel.picoDb.insertNewDown(newDownload);
                                            }

                                            // Decimal digits in ASCII with no terminator: 5
                                            // attachments send one byte.
                                            byte[] mySend = Encoding.ASCII.GetBytes(postSelected.attachmentList.Count.ToString());
                                            ns.Write(mySend, 0, mySend.Length);

                                            // Waits for a one-byte reply or for the listener to
                                            // close.
                                            ns.ReadByte();

                                            
                                            myClient.Close(); myClient = null; ns.Close(); ns = null;
                                            // Counter grows only after the reply arrived.
                                            PicoSplash.picoModel.numberOfDownloads += postSelected.attachmentList.Count;
                                            // Re-enabled on the success path; the catch below does
                                            // the same on failure.
                                            this.Enabled = true;
                                            Cursor.Current = Cursors.Default;
                                        }
                                        else
                                        {
                                            ;
                                        }
                                    }
                                    catch (System.Exception exep)
                                    {
                                        // Re-enables the form whatever step failed.
                                        this.Enabled = true;
                                        Cursor.Current = Cursors.Default;
                                        // Fixed Server Error text for any failure in this branch.
                                        MessageBox.Show("Server Error", PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    }
                                }

                                // Cursor back to default on every Download outcome.
                                Cursor.Current = Cursors.Default;

                            }
                            else if (listView1.SelectedIndices[0] == 3)
                            {
                                //send comment
                                if (PicoSplash.picoModel.dashBoard.userExist)
                                {
                                    // Index 3, Send Comment: under the user name when signed in.
                                    PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, PicoSplash.picoModel.targetOpenPost.id, "Send Comment", "");
                                }
                                else
                                {
                                    // Anonymous when no user exists.
                                    PicoSplash.picoModel.InitiateSendComment("Anonymous", PicoSplash.picoModel.targetOpenPost.id, "Send Comment", "");
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 4)
                            {
                                // Index 4, private message to the post author; the row exists only
                                // when a user existed at load.
                                PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, PicoSplash.picoModel.targetOpenPost.id, "Send Private Message", PicoSplash.picoModel.targetOpenPost.AuthorName);
                            }
                            else if (listView1.SelectedIndices[0] == 5)
                            {
                                //subscribe
                                pico1 = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                                // Remains 0 unless the call returns something else.
                                int status = 0;
                                try
                                {
                                    // Any exception shows the generic error and closes the form,
                                    // returning before the status check.
                                    status = (int)pico1.SubscribeToPost(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, PicoSplash.picoModel.targetOpenPost.id, 0);
                                }
                                catch (System.Exception exep)
                                {
                                    Cursor.Current = Cursors.Default;
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    this.Close();
                                    return;
                                }

                                // Form enabled and cursor reset before the result box.
                                this.Enabled = true;
                                Cursor.Current = Cursors.Default;

                                // Non-zero status picks the Error resource string with that number
                                // appended, e.g. Error4 for status 4.
                                if (status != 0)
                                {
                                    //error
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + status.ToString()), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                                else
                                {
                                    //subscribed message
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                            }

                            break;
                        }
                    // Index 0 passes 7, index 1 passes 30 and index 2 an empty string, each with
                    // the dashboard's current home page index, zero and false.
                    case "Popular":
                        {
                            if (listView1.SelectedIndices[0] == 0)
                            {
                                PicoSplash.picoModel.InitiateMostPopular(PicoSplash.picoModel.dashBoard.HomePageIndex, "7", 0, false);
                            }
                            else if (listView1.SelectedIndices[0] == 1)
                            {
                                PicoSplash.picoModel.InitiateMostPopular(PicoSplash.picoModel.dashBoard.HomePageIndex, "30", 0, false);
                            }
                            else if (listView1.SelectedIndices[0] == 2)
                            {
                                PicoSplash.picoModel.InitiateMostPopular(PicoSplash.picoModel.dashBoard.HomePageIndex, "", 0, false);
                            }
                        }
                        break;
                    case "Search":
                        {
                            // Selected index forwarded unchanged; Load's order fixes 0 as user
                            // search and 1 as post search.
                            PicoSplash.picoModel.InitiateMainSearch(listView1.SelectedIndices[0]);
                        }
                        break;

                }
                // Reached after every branch that did not return early, error paths included.
                Cursor.Current = Cursors.Default;
                // The form closes once Enter has acted, whatever the outcome; only the subscribe
                // failure path closes it earlier on its own.
                this.Close();
            }
        }

        /// <summary>
        /// OK menu action: the same work as pressing Enter for PostView, Popular and Search, but
        /// there is no BlogView case, so in that context OK only closes the form. The PostView post
        /// requests add an application id query parameter, and Send Private Message asks a
        /// signed-out user to sign in. The form closes at the end even when nothing is selected.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            // With no selection the switch is skipped entirely and only the Close at the end runs.
            if (listView1.SelectedIndices.Count > 0)
            {
                // Busy cursor for the selected action; reset before message boxes and at the end.
                Cursor.Current = Cursors.WaitCursor;
                switch (parentType)
                {
                    case "PostView":
                        {
                            // Index 0, View Post, following the PostView row order: 0 View Post
                            // through 6 Subscribe.
                            if (listView1.SelectedIndices[0] == 0)
                            {
                                //View Post
                                try
                                {
                                    // Shared target post; the parsed details are written into it
                                    // before it goes to the viewer.
                                    PostEntry postSelected = PicoSplash.picoModel.targetOpenPost;
                                    
                                    Graphics gr = this.CreateGraphics();
                                    // DPI over 100: 96 DPI gives 0.96.
                                    float dpiX = (float)gr.DpiX / 100.0f;
                                    float dpiY = (float)gr.DpiY / 100.0f;
                                    gr.Dispose();

                                    int widthInc = ((this.Width - 25) / 3);
                                    int heightInc = ((this.Width - 25) / 4);

                                    // Truncated photo size: 38 by 28 at 96 DPI, 76 by 57 at 192
                                    // DPI.
                                    int pphoWidth = (int)(dpiX * 40);
                                    int pphoHeight = (int)(dpiY * 30);


                                    // Buffer reused by the post and comments downloads.
                                    byte[] content = new byte[256];
                                    String fullContent = "";


                                    //
                                    //get post
                                    //
                                    StreamWriter sw1;
                                    // The application id follows the post id as a query
                                    // parameter.
                                    HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + postSelected.id + "?ApplicationId=YOUR_APPLICATION_ID");
                                    // GetResponse throws for a failed connection or an error
                                    // status, ending in the outer catch.
                                    HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();

                                    Stream responseStreamA = response1.GetResponseStream();

                                    // Temp file recreated empty for this response.
                                    FileStream fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                    sw1 = new StreamWriter(fs1);

                                    Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                    char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                                    // The loop decodes only the bytes each Read returned and stops
                                    // when Read returns 0.
                                    int size1 = responseStreamA.Read(content, 0, 256);
                                    while (size1 > 0)
                                    {
                                        fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                        sw1.Write(fullContent);
                                        size1 = responseStreamA.Read(content, 0, 256);
                                    }
                                    // Flush and close before the parse reopens the file.
                                    sw1.Close();
                                    fs1.Close();
                                    request1.Abort();
                                    response1.Close();

                                    XmlTextReader xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                    XmlDocument xmlDoc = new XmlDocument();
                                    xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                    // No resolver: external references in the document are not
                                    // fetched.
                                    xmlR.XmlResolver = null;
                                    xmlDoc.Load(xmlR);
                                    xmlR.Close();

                                    // Missing child elements below make a lookup return null and
                                    // the next access throw.
                                    XmlNode xmlPost = xmlDoc.DocumentElement;

                                    //load tags
                                    XmlNodeList tagList = xmlPost.SelectSingleNode("TagList").SelectNodes("Tag");

                                    // Tags cleared and refilled from the response.
                                    postSelected.tagsList.Clear();
                                    for (int i1 = 0; i1 < tagList.Count; i1++)
                                    {
                                        postSelected.tagsList.Add(tagList[i1].InnerText);
                                    }

                                    postSelected.body = xmlPost.SelectSingleNode("Body").InnerText;
                                    // Gates the comments request; reduced later for each dropped
                                    // comment.
                                    postSelected.commentsCount = int.Parse(xmlPost.SelectSingleNode("CommentsCount").InnerText);
                                    // bool.Parse accepts only true or false, in any letter case,
                                    // with optional surrounding whitespace.
                                    postSelected.Published = bool.Parse(xmlPost.SelectSingleNode("Published").InnerText);
                                    postSelected.AuthorId = xmlPost.SelectSingleNode("Author").Attributes["Id"].Value;


                                    //attachment list
                                    XmlNodeList attachList = xmlPost.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
                                    // Both lists emptied before the refill, so zero comments
                                    // leaves an empty list.
                                    postSelected.attachmentList.Clear();
                                    postSelected.commentList.Clear();
                                    // All four numeric attachment children are required for every
                                    // attachment.
                                    for (int i2 = 0; i2 < attachList.Count; i2++)
                                    {
                                        AttachmentInfo mycmnt = new AttachmentInfo();
                                        mycmnt.attachId = attachList[i2].Attributes["Id"].Value;
                                        mycmnt.ext = attachList[i2].Attributes["Extension"].Value;
                                        mycmnt.contentType = Convert.ToInt32(attachList[i2].SelectSingleNode("ContentType").InnerText);
                                        mycmnt.rate = Convert.ToInt32(attachList[i2].SelectSingleNode("Rate").InnerText);
                                        mycmnt.views = Convert.ToInt32(attachList[i2].SelectSingleNode("Views").InnerText);
                                        mycmnt.size = Convert.ToInt32(attachList[i2].SelectSingleNode("Size").InnerText);
                                        postSelected.attachmentList.Add(mycmnt);
                                    }

                                    //
                                    //comments
                                    //
                                    if (postSelected.commentsCount > 0)
                                    {
                                        // Only the first four comments are requested.
                                        request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/comments?postid=" + postSelected.id + "&page=1&itemsperpage=4");
                                        response1 = (HttpWebResponse)request1.GetResponse();

                                        responseStreamA = response1.GetResponseStream();

                                        // Overwrites the post XML, already parsed and released.
                                        fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                        sw1 = new StreamWriter(fs1);

                                        // Fresh decoder for the comments response.
                                        utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                        size1 = responseStreamA.Read(content, 0, 256);
                                        while (size1 > 0)
                                        {
                                            fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                            sw1.Write(fullContent);
                                            size1 = responseStreamA.Read(content, 0, 256);
                                        }
                                        sw1.Close();
                                        fs1.Close();
                                        request1.Abort();
                                        response1.Close();

                                        // Comments document read with the same settings as the
                                        // post document.
                                        xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                        xmlDoc = new XmlDocument();
                                        xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                        xmlR.XmlResolver = null;
                                        xmlDoc = new XmlDocument();
                                        xmlDoc.Load(xmlR);
                                        xmlR.Close();

                                        XmlNode xmlComments = xmlDoc.DocumentElement;
                                        XmlNodeList commentList = xmlComments.SelectNodes("Comment");

                                        // Each comment in its own try; a failure is counted off,
                                        // not fatal.
                                        for (int i2 = 0; i2 < commentList.Count; i2++)
                                        {
                                            try
                                            {
                                                CommentInfo mycmnt = new CommentInfo();

                                                // Comment id parsed first; a bad value skips the
                                                // rest of this comment.
                                                mycmnt.commentId = Convert.ToInt32(commentList[i2].Attributes["Id"].Value);
                                                mycmnt.content = commentList[i2].SelectSingleNode("Content").InnerText;

                                                //"CreationTime": "20090610135833",
                                                String crTime = commentList[i2].SelectSingleNode("CreationTime").InnerText;
                                                // Year, month, day, hour, minute and second taken
                                                // from fixed positions of the 14-digit string.
                                                DateTime crTimeDT = new DateTime(int.Parse(crTime.Substring(0, 4)), int.Parse(crTime.Substring(4, 2)), int.Parse(crTime.Substring(6, 2)), int.Parse(crTime.Substring(8, 2)), int.Parse(crTime.Substring(10, 2)), int.Parse(crTime.Substring(12, 2)));
                                                mycmnt.creationTime = crTimeDT;
                                                mycmnt.postId = postSelected.id;
                                                mycmnt.postTitel = postSelected.titel;
                                                mycmnt.authorId = Convert.ToInt32(commentList[i2].SelectSingleNode("Author").Attributes["Id"].Value);
                                                mycmnt.authorUserName = commentList[i2].SelectSingleNode("Author").Attributes["Username"].Value;
                                                // Photo fetched only when this is exactly 1.
                                                mycmnt.profilePhotoExists = int.Parse(commentList[i2].SelectSingleNode("Author").Attributes["ProfilePhotoExists"].Value);
                                                mycmnt.PostThumbnailPath = commentList[i2].SelectSingleNode("Post").SelectSingleNode("ThumbnailId").InnerText;
                                                mycmnt.PostAuthorID = int.Parse(commentList[i2].SelectSingleNode("Post").SelectSingleNode("Author").Attributes["Id"].Value);
                                                mycmnt.ContentType = int.Parse(commentList[i2].SelectSingleNode("Post").SelectSingleNode("ContentType").InnerText);

                                                //user photo
                                                if (mycmnt.profilePhotoExists == 1 && IsUserFileName(mycmnt.authorUserName))
                                                {
                                                    // Cache file from name, width, height and .png; an
                                                    // existing file means no request.
                                                    if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png"))
                                                    {
                                                        // A failure here drops the comment and creates no
                                                        // file.
                                                        request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto/" + mycmnt.authorId + "?width=" + pphoWidth + "&height=" + pphoHeight);
                                                        response1 = (HttpWebResponse)request1.GetResponse();


                                                        // Raw byte buffer for the image copy.
                                                        content = new byte[256];
                                                        FileStream fsp1 = null;
                                                        // True only after a complete copy.
                                                        bool done = false;
                                                        try
                                                        {
                                                            fsp1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png", FileMode.Create);


                                                            int size2 = response1.GetResponseStream().Read(content, 0, 256);
                                                            while (size2 > 0)
                                                            {
                                                                fsp1.Write(content, 0, size2);
                                                                size2 = response1.GetResponseStream().Read(content, 0, 256);
                                                            }
                                                            done = true;
                                                        }
                                                        finally
                                                        {
                                                            // Released before the possible delete.
                                                            request1.Abort();
                                                            response1.Close();
                                                            if (fsp1 != null)
                                                                fsp1.Close();
                                                            // A partial image is removed.
                                                            if (!done)
                                                                File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + mycmnt.authorUserName + pphoWidth.ToString() + pphoHeight.ToString() + ".png");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ;
                                                    }
                                                }

                                                // Kept only if all parsing and any photo step
                                                // succeeded.
                                                postSelected.commentList.Add(mycmnt);
                                            }
                                            catch (System.Exception exep2)
                                            {
                                                // Example: 6 reported, 4 returned and 2 failing
                                                // gives 2 in the list and a count of 4.
                                                postSelected.commentsCount--;
                                            }
                                        }
                                    }

                                    //post user photo
                                    try
                                    {
                                        // Name vetted before use in a path; rejection goes to the
                                        // catch that opens the viewer with false.
                                        if (!IsUserFileName(postSelected.AuthorName))
                                        {
                                            throw new ArgumentException("AuthorName");
                                        }
                                        // An existing author cache file means no request.
                                        if (!File.Exists(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString()))
                                        {
                                            // Author photo by post id at the computed size.
                                            request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/users/profilephoto?postid=" + postSelected.id + "&width=" + pphoWidth + "&height=" + pphoHeight);
                                            response1 = (HttpWebResponse)request1.GetResponse();


                                            content = new byte[256];
                                            FileStream fsp2 = null;
                                            // Completion flag for the author photo copy.
                                            bool done = false;
                                            try
                                            {
                                                // File created only after the response was obtained.
                                                fsp2 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString(), FileMode.Create);


                                                int size3 = response1.GetResponseStream().Read(content, 0, 256);
                                                while (size3 > 0)
                                                {
                                                    fsp2.Write(content, 0, size3);
                                                    size3 = response1.GetResponseStream().Read(content, 0, 256);
                                                }
                                                done = true;
                                            }
                                            finally
                                            {
                                                // Connection and file released on every outcome.
                                                request1.Abort();
                                                response1.Close();
                                                if (fsp2 != null)
                                                    fsp2.Close();
                                                if (!done)
                                                    File.Delete(PicoSplash.picoModel.myDocumentsPath + "\\\\Users\\\\" + postSelected.AuthorName + pphoWidth.ToString() + pphoHeight.ToString());
                                            }
                                        }

                                        //show post
                                        PicoSplash.picoModel.InitiatePostViewer(postSelected, true);
                                    }
                                    catch (System.Exception exep3)
                                    {
                                        // The viewer opens regardless, with false after any
                                        // photo-step failure.
                                        PicoSplash.picoModel.InitiatePostViewer(postSelected, false);
                                    }
                                }
                                catch (System.Exception exep)
                                {
                                    // Post-level failure: generic error, no viewer, and the form
                                    // closes at the end.
                                    this.Enabled = true;
                                    Cursor.Current = Cursors.Default;
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 1)
                            {
                                //view blog
                                PicoSplash.picoModel.blogViewrYear = DateTime.Now.Year;
                                // Blog viewer targeted at the current year and month.
                                PicoSplash.picoModel.blogViewrMonth = DateTime.Now.Month;

                                // New blog target from the open post's author and blog id.
                                PicoSplash.picoModel.targetBlog = new UserBlogInfo();
                                PicoSplash.picoModel.targetBlog.blogUserName = PicoSplash.picoModel.targetOpenPost.AuthorName;
                                PicoSplash.picoModel.targetBlog.blogId = PicoSplash.picoModel.targetOpenPost.targetBlogId;
                                // Started after the target is filled in.
                                PicoSplash.picoModel.InitiateBlogViewer();
                            }
                            else if (listView1.SelectedIndices[0] == 2)
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                // Index 2, user profile by post id with zeros for the first two
                                // arguments.
                                PicoSplash.picoModel.InitiateUserProfile(0, 0, PicoSplash.picoModel.targetOpenPost.id);
                                Cursor.Current = Cursors.Default;
                            }
                            else if (listView1.SelectedIndices[0] == 3)
                            {
                                //get attachments

                                if (PicoSplash.picoModel.targetOpenPost.attachmentCount <= 0)
                                {
                                    // Index 3 with no attachments: notice only, no request.
                                    this.Enabled = true;
                                    Cursor.Current = Cursors.Default;

                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("NoAttachmentsMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                                else
                                {
                                    // Busy cursor while the attachment list is fetched.
                                    Cursor.Current = Cursors.WaitCursor;
                                    try
                                    {
                                        // Shared target post whose attachment list is rebuilt
                                        // below.
                                        long totalBytes = 0;
                                        PostEntry postSelected = PicoSplash.picoModel.targetOpenPost;
                                        
                                        //
                                        //get attachments
                                        //
                                        byte[] content = new byte[256];
                                        String fullContent = "";


                                        StreamWriter sw1;
                                        // The application id follows the post id as a query
                                        // parameter.
                                        HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(PicoSplash.picoModel.serverIP + "Webservices/rest/RestWebService.aspx/posts/" + postSelected.id + "?ApplicationId=YOUR_APPLICATION_ID");
                                        // GetResponse throws on failure, which the catch reports
                                        // as Server Error.
                                        HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();

                                        Stream responseStreamA = response1.GetResponseStream();

                                        // Shared temp file overwritten for this response.
                                        FileStream fs1 = new FileStream(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml", FileMode.Create, FileAccess.Write);
                                        sw1 = new StreamWriter(fs1);

                                        Decoder utf8Decoder = System.Text.Encoding.UTF8.GetDecoder();
                                        char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(256)];
                                        // Reads in 256-byte chunks until Read returns 0.
                                        int size1 = responseStreamA.Read(content, 0, 256);
                                        while (size1 > 0)
                                        {
                                            fullContent = new String(chars, 0, utf8Decoder.GetChars(content, 0, size1, chars, 0));
                                            sw1.Write(fullContent);
                                            size1 = responseStreamA.Read(content, 0, 256);
                                        }
                                        // Writer closed so the file is complete before parsing.
                                        sw1.Close();
                                        fs1.Close();
                                        request1.Abort();
                                        response1.Close();

                                        XmlTextReader xmlR = new XmlTextReader(PicoSplash.picoModel.myDocumentsPath + "\\\\MostRecent\\\\XMLTemp.xml");
                                        XmlDocument xmlDoc = new XmlDocument();
                                        xmlR.WhitespaceHandling = WhitespaceHandling.None;
                                        xmlR.XmlResolver = null;
                                        xmlDoc.Load(xmlR);
                                        xmlR.Close();

                                        XmlNode xmlPost = xmlDoc.DocumentElement;



                                        //attachment list
                                        XmlNodeList attachList = xmlPost.SelectSingleNode("AttachmentList").SelectNodes("Attachment");
                                        // Attachment list rebuilt from the response.
                                        postSelected.attachmentList.Clear();
                                        // Distinct extensions in first-seen order for the prompt.
                                        ArrayList fileTypes = new ArrayList();
                                        // Match flag shared across iterations.
                                        bool typeFound = false;
                                        for (int i2 = 0; i2 < attachList.Count; i2++)
                                        {
                                            AttachmentInfo mycmnt = new AttachmentInfo();
                                            mycmnt.attachId = attachList[i2].Attributes["Id"].Value;
                                            mycmnt.ext = attachList[i2].Attributes["Extension"].Value;
                                            for (int i3 = 0; i3 < fileTypes.Count; i3++)
                                            {
                                                if ((String)fileTypes[i3] == mycmnt.ext)
                                                {
                                                    typeFound = true;
                                                    break;
                                                }
                                            }
                                            if (!typeFound)
                                            {
                                                fileTypes.Add(mycmnt.ext);
                                            }
                                            else
                                            {
                                                // Flag reset so a later new extension is still
                                                // added.
                                                typeFound = false;
                                            }
                                            mycmnt.contentType = Convert.ToInt32(attachList[i2].SelectSingleNode("ContentType").InnerText);
                                            mycmnt.size = Convert.ToInt32(attachList[i2].SelectSingleNode("Size").InnerText);
                                            // Sizes summed as a long.
                                            totalBytes += mycmnt.size;
                                            postSelected.attachmentList.Add(mycmnt);
                                        }

                                        String fileTypesMesg;
                                        // Label pluralised above one type; an empty list throws
                                        // into the catch.
                                        if (fileTypes.Count > 1)
                                            fileTypesMesg = "Files Types: " + (String)fileTypes[0];
                                        else
                                            fileTypesMesg = "File Type: " + (String)fileTypes[0];

                                        // Remaining types appended after the first, each prefixed
                                        // by a comma and space.
                                        for (int i3 = 1; i3 < fileTypes.Count; i3++)
                                        {
                                            fileTypesMesg += ", " + (String)fileTypes[i3];
                                        }


                                        // Default cursor during the confirmation prompt.
                                        Cursor.Current = Cursors.Default;

                                        //confirm download all
                                        DialogResult result = MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("FileDownloadMessageBox") + "\t\n" + fileTypesMesg + "\t\nTotal Size: " + PicoSplash.picoModel.calculateSize(totalBytes), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                                        // Only Yes proceeds to queue downloads.
                                        if (result.Equals(DialogResult.Yes))
                                        {
                                            // Form disabled during queuing and notification;
                                            // re-enabled on success and in the catch.
                                            this.Enabled = false; 
                                            Cursor.Current = Cursors.WaitCursor;
                                            int port = 15038; // Port #                                

                                            IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
                                            // Connects to the loopback listener before any row is
                                            // written.
                                            TcpClient myClient = new TcpClient(ipAddress.ToString(), port);
                                            NetworkStream ns = myClient.GetStream();

                                            Convert.ToByte('T');

                                            // One pending row per attachment.
                                            for (int i4 = 0; i4 < postSelected.attachmentList.Count; i4++)
                                            {
                                                AttachmentInfo myAttach = (AttachmentInfo)postSelected.attachmentList[i4];

                                                DownLoadInfo newDownload = new DownLoadInfo();
                                                newDownload.attachId = myAttach.attachId;
                                                newDownload.attachExt = myAttach.ext;
                                                newDownload.attachSize = myAttach.size;
                                                // Title from author name and time text.
                                                newDownload.attachTitel = postSelected.AuthorName + "_" + DateTime.Now.ToString("ssmmhhddMMyy");
                                                newDownload.contentType = myAttach.contentType;
                                                newDownload.creationTime = DateTime.Now.ToUniversalTime().ToString();
                                                newDownload.status = "pending";
                                                newDownload.postId = postSelected.id;

                                                // Row insert; a failure leaves earlier rows and
                                                // skips the notification.
                                                PicoSplash.picoModel.picoDb.insertNewDown(newDownload);
                                            }

                                            // Count as ASCII digits, no terminator.
                                            byte[] mySend = Encoding.ASCII.GetBytes(postSelected.attachmentList.Count.ToString());
                                            ns.Write(mySend, 0, mySend.Length);

                                            // Waits for one reply byte or for the connection to
                                            // close.
                                            ns.ReadByte();

                                            
                                            myClient.Close(); myClient = null; ns.Close(); ns = null;
                                            // Counter raised by the number queued.
                                            PicoSplash.picoModel.numberOfDownloads += postSelected.attachmentList.Count;
                                            // Form re-enabled after the reply.
                                            this.Enabled = true; 
                                            Cursor.Current = Cursors.Default;
                                        }
                                        else
                                        {
                                            ;
                                        }
                                    }
                                    catch (System.Exception exep)
                                    {
                                        // The catch restores the form and shows Server Error.
                                        this.Enabled = true;
                                        Cursor.Current = Cursors.Default;
                                        MessageBox.Show("Server Error", PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    }

                                }

                                // Cursor default after any Download outcome.
                                Cursor.Current = Cursors.Default;

                            }
                            else if (listView1.SelectedIndices[0] == 4)
                            {
                                //send comment
                                if (PicoSplash.picoModel.dashBoard.userExist)
                                {
                                    // Index 4: comment under the user name when signed in.
                                    PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, PicoSplash.picoModel.targetOpenPost.id, "Send Comment", "");
                                }
                                else
                                {
                                    // Anonymous when no user exists.
                                    PicoSplash.picoModel.InitiateSendComment("Anonymous", PicoSplash.picoModel.targetOpenPost.id, "Send Comment", "");
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 5)
                            {
                                //send private message
                                if (PicoSplash.picoModel.dashBoard.userExist)
                                {
                                    // Private message to the post author when a user exists now;
                                    // the row itself was added only if one existed at load.
                                    PicoSplash.picoModel.InitiateSendComment(PicoSplash.picoModel.userName, PicoSplash.picoModel.targetOpenPost.id, "Send Private Message", PicoSplash.picoModel.targetOpenPost.AuthorName);
                                }
                                else
                                {
                                    //Please signin to continue
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SignInPleaseMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    // Sign-in opens after the notice is dismissed; the form then
                                    // closes at the end of the method.
                                    PicoSplash.picoModel.InitiateSignIn();
                                }
                            }
                            else if (listView1.SelectedIndices[0] == 6)
                            {
                                //subscribe
                                pico1 = new PicoBlogger.picobloggerWebService.PicoWebservice30();
                                // Remains 0 unless the call returns something else.
                                int status = 0;
                                try
                                {
                                    // Subscribes using the shared provider id and token for the
                                    // target post; an exception goes to the catch that closes the
                                    // form.
                                    status = (int)pico1.SubscribeToPost(PicoSplash.picoModel.userServiceProviderID, PicoSplash.picoModel.userToken, PicoSplash.picoModel.targetOpenPost.id, 0);
                                }
                                catch (System.Exception exep)
                                {
                                    Cursor.Current = Cursors.Default;
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("ErrorMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                    // Closes here and returns, skipping the Close at the end of
                                    // the method.
                                    this.Close();
                                    return;
                                }

                                // Form enabled and cursor reset before the result box.
                                this.Enabled = true;
                                Cursor.Current = Cursors.Default;

                                // Non-zero status shows Error plus the number, e.g. Error2 for
                                // status 2.
                                if (status != 0)
                                {
                                    //error
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("Error" + status.ToString()), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                                else
                                {
                                    //subscribed message
                                    MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("SubscribedMessageBox"), PicoSplash.picoModel.picoResourceManager.GetString("PicoBloggerMessageBox"));
                                }
                            }

                            break;
                        }
                    // Same period mapping as the Enter path: 7, 30 or an empty string.
                    case "Popular":
                        {
                            if (listView1.SelectedIndices[0] == 0)
                            {
                                PicoSplash.picoModel.InitiateMostPopular(PicoSplash.picoModel.dashBoard.HomePageIndex, "7", 0, false);
                            }
                            else if (listView1.SelectedIndices[0] == 1)
                            {
                                PicoSplash.picoModel.InitiateMostPopular(PicoSplash.picoModel.dashBoard.HomePageIndex, "30", 0, false);
                            }
                            else if (listView1.SelectedIndices[0] == 2)
                            {
                                PicoSplash.picoModel.InitiateMostPopular(PicoSplash.picoModel.dashBoard.HomePageIndex, "", 0, false);
                            }
                        }
                        break;
                    case "Search":
                        {
                            // Selected index passed on unchanged.
                            PicoSplash.picoModel.InitiateMainSearch(listView1.SelectedIndices[0]);
                        }
                        break;

                }
                // Cursor reset after the action, before the form closes.
                Cursor.Current = Cursors.Default;
            }
            // Runs in every case: after any action, with no selection, and for a BlogView context
            // that has no case here.
            this.Close();
        }

        /// <summary>
        /// True when a name can form part of a cache file name: it holds no backslash, slash or
        /// colon, so it cannot add a folder level or a drive. abc passes; a/b, a name with a
        /// backslash and c:x fail. A null name is accepted, and so is an empty one.
        /// </summary>
        private static bool IsUserFileName(String name)
        {
            return name == null || name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0;
        }

    }
}
