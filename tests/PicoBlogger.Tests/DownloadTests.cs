/*
 * Drives the program end to end through its private handlers to test attachment downloads, the My
 * downloads screen and the update check against an in-process blog server. Each test builds a Run,
 * which seeds the server's store with two posts, starts the program, saves the download folder and
 * notice flag, and waits for the posts and the helper's port; disposing it stops the program and
 * clears the folder. Download state is read straight from picoDB.xml through Downloads, and the UI
 * is checked by reading private fields. Some tests put a raw listener on the server's port to hold
 * or cut off a download, then restart the real server on that port.
 */
extern alias blogserver;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using BS = blogserver::BlogServer;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>
    /// Downloads and the check for update, with the helper process that the splash starts.
    /// </summary>
    public class DownloadTests
    {
        /// <summary>
        /// The trailing slash lets tests build file paths by plain concatenation of folder, title
        /// and extension.
        /// </summary>
        static readonly string DownloadFolder = Path.Combine(ProgramRun.Folder, "TestDownloads") + "/";

        /// <summary>
        /// Encodes an 8x8 bitmap as PNG, so the image attachment holds a decodable file; the bytes
        /// are taken out of the stream before the bitmap is disposed.
        /// </summary>
        static byte[] Png()
        {
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8))
            {
                MemoryStream ms = new MemoryStream();
                b.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Title and Extension both get the extension; Id and PostId stay unset until Run ties the
        /// record to its post.
        /// </summary>
        static BS.AttachmentRec Attachment(int contentType, string ext, byte[] data)
        {
            return new BS.AttachmentRec { Title = ext, ContentType = contentType, Extension = ext, Data = data };
        }

        /// <summary>
        /// One start of the program with ann's posts on the dashboard (the first one carries the given
        /// attachments, a second one none), the downloads folder and the notice setting saved through the
        /// program's own settings, and the helper that the splash started listening.
        /// </summary>
        class Run : IDisposable
        {
            public ProgramRun Program = new ProgramRun();
            public DashBoard Dash;
            public BS.PostRec Post;

            /// <summary>
            /// The folder is deleted first so files left by an earlier run cannot satisfy the file
            /// checks.
            /// </summary>
            public Run(bool notify, params BS.AttachmentRec[] attachments)
            {
                if (Directory.Exists(DownloadFolder))
                    Directory.Delete(DownloadFolder, true);
                BS.Store s = Program.Server.Store;
                BS.UserRec ann = s.AddUser("ann", "pw");
                BS.BlogRec blog = s.AddBlog(ann.Id, 100, "annblog", "ann", "");
                // Created an hour before the post with files, so the tests find the files post at
                // dashboard column 0 and this one at column 1.
                s.Posts.Add(new BS.PostRec { Id = s.NewId(), BlogId = blog.Id, AuthorId = ann.Id, Title = "Plain", Body = "No files", Publish = true, ShowOnDashboard = true, Created = DateTime.UtcNow.AddHours(-1) });
                Post = new BS.PostRec { Id = s.NewId(), BlogId = blog.Id, AuthorId = ann.Id, Title = "Files", Body = "Body", Publish = true, ShowOnDashboard = true, Created = DateTime.UtcNow };
                s.Posts.Add(Post);
                foreach (BS.AttachmentRec a in attachments)
                {
                    // Each attachment gets a fresh store id and is tied to the files post; a Run
                    // with no attachments leaves that post empty as well.
                    a.Id = s.NewId();
                    a.PostId = Post.Id;
                    s.Attachments.Add(a);
                }
                Dash = Program.Start();
                // Set only after Start, then saved through the program's settings store so the
                // values are written out, not just held in the model.
                ProgramRun.Model.downloadsPath = DownloadFolder;
                ProgramRun.Model.DownloadNotification = notify;
                ProgramRun.Model.picoDb.saveSettings();
                // Two images means both seeded posts reached the dashboard.
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.DashBoardImages.Count == 2), "no posts");
                // Polled until port 15038 accepts a connection.
                Assert.True(ProgramRun.WaitFor(() => Accepts(15038)), "the helper did not start");
            }

            public void Dispose()
            {
                // The program is disposed before the folder is removed.
                Program.Dispose();
                if (Directory.Exists(DownloadFolder))
                    Directory.Delete(DownloadFolder, true);
            }
        }

        /// <summary>
        /// A connect that succeeds, closed at once, counts as listening; a refused connection or
        /// any other exception gives false.
        /// </summary>
        static bool Accepts(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // The DownLoads rows of picoDB.xml. The program and the helper rewrite the whole file, so a read may meet
        // it half written: read again.
        static DataRow[] Downloads()
        {
            // Up to 51 attempts 20 ms apart, about a second; when the attempt with i at 50 fails,
            // its exception is rethrown. The schema is loaded first so columns such as postId come
            // back typed, which the int casts rely on.
            for (int i = 0; ; i++)
            {
                try
                {
                    DataSet ds = new DataSet();
                    ds.ReadXmlSchema(Path.Combine(ProgramRun.Folder, "picoDB.xsd"));
                    ds.ReadXml(Path.Combine(ProgramRun.Folder, "picoDB.xml"));
                    return ds.Tables["DownLoads"].Rows.Cast<DataRow>().ToArray();
                }
                catch (Exception)
                {
                    if (i == 50)
                        throw;
                    Thread.Sleep(20);
                }
            }
        }

        static bool AllInState(int count, string state)
        {
            DataRow[] rows = Downloads();
            // Both the count and every state must match; two rows with one still "Downloading"
            // give false, so WaitFor keeps polling.
            return rows.Length == count && rows.All(r => (string)r["state"] == state);
        }

        // Enter on the dashboard's post at index, then Enter on the item of the options list.
        static void Choose(DashBoard dash, int index, string item)
        {
            // Only row 0 is used, with the post picked by column. The options list is found
            // through the model, and First throws if no item has exactly that text.
            GridList grid = ProgramRun.Field<GridList>(dash, "gridList");
            grid.selectedRow = 0;
            grid.selectedCoulmn = index;
            Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            SelectItemFormList f = ProgramRun.Field<SelectItemFormList>(ProgramRun.Model, "selectItemList");
            ListView list = ProgramRun.Field<ListView>(f, "listView1");
            list.Items.Cast<ListViewItem>().First(i => i.Text == item).Selected = true;
            Call(f, "listView1_KeyDown", list, new KeyEventArgs(Keys.Enter));
        }

        // Downloads Enter on the dashboard's toolbar.
        static MyDownloads OpenMyDownloads(DashBoard dash)
        {
            // The form is taken from the model afterwards, since the handler returns nothing.
            Call(dash, "Downloads_KeyDown", null, new KeyEventArgs(Keys.Return));
            return ProgramRun.Model.downloads;
        }

        static List<PostItem> Items(MyDownloads f, string panel)
        {
            // Every control in the panel is cast to PostItem, keeping control order, which tests
            // compare with row order.
            return ProgramRun.Field<Panel>(f, panel).Controls.Cast<PostItem>().ToList();
        }

        static PreviewMedia Preview()
        {
            return ProgramRun.Field<PreviewMedia>(ProgramRun.Model, "Previewmedia");
        }

        [Fact]
        public void F1_Download_on_a_post_saves_its_attachments_in_the_download_folder_and_My_downloads_lists_them_as_finished()
        {
            // The text attachment holds three bytes, so its size shows as "3 byte".
            byte[] png = Png(), txt = { 65, 66, 67 };
            using (Run run = new Run(false, Attachment(1, "png", png), Attachment(8, "txt", txt)))
            {
                // Answer replies "Yes" to the boxes raised during the action and returns their
                // texts; box 0 is the confirmation listing types and total size.
                List<string> boxes = ProgramRun.Answer(() => Choose(run.Dash, 0, "Download"), "Yes");
                Assert.Contains("Files Types: png, txt", boxes[0]);
                // The total is the sum of the two attachments, the PNG length plus 3.
                Assert.Contains("Total Size: " + (png.Length + txt.Length) + " byte", boxes[0]);
                Assert.True(ProgramRun.WaitFor(() => AllInState(2, "finished")), "not downloaded");
                DataRow[] rows = Downloads();
                Assert.Equal(new[] { "png", "txt" }, rows.Select(r => (string)r["extention"]));
                // Each file is saved as its row's titel plus the extension, directly in the
                // download folder.
                Assert.Equal(png, File.ReadAllBytes(DownloadFolder + rows[0]["titel"] + ".png"));
                Assert.Equal(txt, File.ReadAllBytes(DownloadFolder + rows[1]["titel"] + ".txt"));
                Assert.All(rows, r => Assert.StartsWith("ann_", (string)r["titel"]));
                Assert.Equal(run.Post.Id, (int)rows[0]["postId"]);

                MyDownloads my = OpenMyDownloads(run.Dash);
                Assert.Equal(rows.Select(r => (string)r["titel"]), Items(my, "finishedPanel").Select(i => i.itemTitel));
                Assert.Equal(new[] { png.Length + " byte", "3 byte" }, Items(my, "finishedPanel").Select(i => i.itemTotalSize));
                // Nothing is waiting, so the pending panel stays hidden.
                Assert.False(ProgramRun.Field<Panel>(my, "pendingPanel").Visible);

                // A post without attachments says so and queues nothing.
                boxes = ProgramRun.Answer(() => Choose(run.Dash, 1, "Download"), "OK");
                Assert.Equal("This post has no attachments.", boxes[0]);
                // Still two rows means the post without attachments queued nothing.
                Assert.Equal(2, Downloads().Length);
            }
        }

        [Fact]
        public void Cancel_the_running_download_in_My_downloads_then_retry_and_open_it()
        {
            byte[] doc = { 1, 2, 3, 4 };
            using (Run run = new Run(false, Attachment(8, "doc", doc)))
            {
                // The viewer's grid handler downloads the post's only attachment after one
                // confirmation.
                Choose(run.Dash, 0, "View Post");
                PostViewer viewer = ProgramRun.Model.postViewer;
                // The server now takes the request and never answers, so the download stays running.
                run.Program.Server.Stop();
                // The listener accepts one connection and keeps its socket in held, so the request
                // is neither answered nor closed; the callback swallows the exception raised when
                // the listener stops before accepting.
                TcpListener silent = new TcpListener(IPAddress.Loopback, run.Program.Server.Port);
                silent.Start();
                List<Socket> held = new List<Socket>();
                silent.BeginAcceptSocket(delegate (IAsyncResult r) { try { held.Add(silent.EndAcceptSocket(r)); } catch (Exception) { } }, null);
                try
                {
                    List<string> boxes = ProgramRun.Answer(() => Call(viewer, "postGridList_KeyDown", null, new KeyEventArgs(Keys.Return)), "Yes");
                    Assert.Contains("File Type: doc", boxes[0]);
                    // The running state is spelled with a capital D, unlike the other states.
                    Assert.True(ProgramRun.WaitFor(() => AllInState(1, "Downloading")), "not started");
                    string titel = (string)Downloads()[0]["titel"];

                    MyDownloads my = OpenMyDownloads(run.Dash);
                    Assert.True(ProgramRun.Field<Panel>(my, "CurrentDownloadPanel").Visible);
                    Assert.Equal(titel, ProgramRun.Field<PostItem>(my, "currentItem").itemTitel);
                    // menuItem3 is Cancel; the returned text is the question it asks.
                    Assert.Equal("Do you want to cancel this download?", ProgramRun.Answer(() => Click(my, "menuItem3_Click"), "Yes")[0]);
                    Assert.True(ProgramRun.WaitFor(() => AllInState(1, "canceled")));
                    Assert.Equal("canceled", Items(my, "failedPanel").Single().itemState);
                    // Cancel again, with no download running, asks nothing.
                    Click(my, "menuItem3_Click");
                    // A cancelled download leaves no file behind.
                    Assert.False(File.Exists(DownloadFolder + titel + ".doc"));
                }
                finally
                {
                    // Runs even when an assert fails, so the port is free before the real server
                    // is started on it again.
                    silent.Stop();
                    held.ForEach(s => s.Close());
                }
                run.Program.Server.Start(run.Program.Server.Port);

                MyDownloads again = OpenMyDownloads(run.Dash);
                // The same menuItem5 acts as Retry on the failed item and as Open once it has
                // finished.
                again.selectedIndex = 1;
                Click(again, "menuItem5_Click");    // Retry
                Assert.True(ProgramRun.WaitFor(() => AllInState(1, "finished")), "not retried");
                // Called by hand so the panels are rebuilt from the new state before they are
                // checked.
                again.reLoadAll(null, EventArgs.Empty);
                Assert.False(ProgramRun.Field<Panel>(again, "failedPanel").Visible);
                Assert.Equal("finished", Items(again, "finishedPanel").Single().itemState);
                Click(again, "menuItem5_Click");    // Open
                // The preview's file path must hold exactly the attachment's bytes.
                Assert.Equal(doc, File.ReadAllBytes(ProgramRun.Field<string>(Preview(), "FilePath")));
            }
        }

        [Fact]
        public void A_download_cut_off_by_the_server_going_away_ends_failed()
        {
            // Three million zero bytes, so the cut-off response below delivers only a third.
            using (Run run = new Run(false, Attachment(8, "bin", new byte[3000000])))
            {
                Choose(run.Dash, 0, "View Post");
                PostViewer viewer = ProgramRun.Model.postViewer;
                // The server now answers with the size and a third of the bytes, then goes away.
                run.Program.Server.Stop();
                TcpListener dying = new TcpListener(IPAddress.Loopback, run.Program.Server.Port);
                dying.Start();
                // Each connection reads one request, sends a header promising 3000000 bytes and
                // 1000000 of them, then the socket closes, so the client sees the stream end
                // early. The loop serves any further attempts; stopping the listener makes
                // AcceptSocket throw and ends the thread, which as a background thread cannot keep
                // the process alive.
                new Thread(delegate ()
                {
                    try
                    {
                        while (true)
                            using (Socket s = dying.AcceptSocket())
                            {
                                s.Receive(new byte[8192]);
                                s.Send(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 3000000\r\n\r\n"));
                                s.Send(new byte[1000000]);
                            }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
                try
                {
                    ProgramRun.Answer(() => Call(viewer, "postGridList_KeyDown", null, new KeyEventArgs(Keys.Return)), "Yes");
                    // Waits for either end state, so a wrongly finished download fails the state
                    // assert below instead of timing out here.
                    Assert.True(ProgramRun.WaitFor(() => Downloads().Any(r => new[] { "finished", "failed" }.Contains((string)r["state"]))), "not ended");
                }
                finally
                {
                    dying.Stop();
                }
                run.Program.Server.Start(run.Program.Server.Port);
                Assert.Equal("failed", (string)Downloads().Single()["state"]);
                Assert.Equal(new[] { "failed" }, Items(OpenMyDownloads(run.Dash), "failedPanel").Select(i => i.itemState));
                // No partial file remains in the folder.
                Assert.Empty(Directory.GetFiles(DownloadFolder));
            }
        }

        [Fact]
        public void F2_My_downloads_filters_by_type_shows_details_and_removes_a_download_with_its_file()
        {
            // One attachment of each kind, the video one 5 MiB.
            using (Run run = new Run(false, Attachment(1, "png", Png()), Attachment(2, "mp3", new byte[3000]), Attachment(4, "3gp", new byte[5 * 1024 * 1024]), Attachment(8, "txt", new byte[7])))
            {
                ProgramRun.Answer(() => Choose(run.Dash, 0, "Download"), "Yes");
                Assert.True(ProgramRun.WaitFor(() => AllInState(4, "finished")), "not downloaded");
                MyDownloads my = OpenMyDownloads(run.Dash);
                ComboBox filter = ProgramRun.Field<ComboBox>(my, "FilterCombo");
                Assert.Equal(new[] { "png", "mp3", "3gp", "txt" }, Items(my, "finishedPanel").Select(i => i.itemExt));
                // The PNG is skipped because its size depends on the encoder. Sizes drop the
                // fraction: 3000 bytes is 2.93 KB and shows "2 KB", 5*1024*1024 bytes shows "5
                // MB".
                Assert.Equal(new[] { "2 KB", "5 MB", "7 byte" }, Items(my, "finishedPanel").Skip(1).Select(i => i.itemTotalSize));
                // Filter positions 0, 1 and 2 leave image, video and audio as asserted; position 3
                // later shows every kind.
                filter.SelectedIndex = 0;
                Assert.Equal("png", Items(my, "finishedPanel").Single().itemExt);
                filter.SelectedIndex = 1;
                Assert.Equal("3gp", Items(my, "finishedPanel").Single().itemExt);
                Assert.Equal(ThumbnailType.Video, Items(my, "finishedPanel").Single().itemType);
                filter.SelectedIndex = 2;
                PostItem audio = Items(my, "finishedPanel").Single();
                Assert.Equal("mp3", audio.itemExt);
                Assert.Equal(ThumbnailType.Audio, audio.itemType);

                // Details of the audio download, then Remove: the file and its row go, the list shows the others.
                my.selectedIndex = 1;
                Click(my, "detailsMenue_Click");
                FileDetails details = ProgramRun.Field<FileDetails>(ProgramRun.Model, "fileDetails");
                Assert.Equal("Name: " + audio.itemTitel + ".mp3", ProgramRun.Field<Label>(details, "nameLabel").Text);
                Assert.Equal("Type: mp3", ProgramRun.Field<Label>(details, "typeLabel").Text);
                Assert.Equal("Size: 2 KB", ProgramRun.Field<Label>(details, "sizeLabel").Text);
                // menuItem4 opens the delete confirmation, whose label names the file.
                Click(my, "menuItem4_Click");
                DeleteConfirmation confirm = ProgramRun.Field<DeleteConfirmation>(ProgramRun.Model, "confirmForm");
                Assert.Equal(audio.itemTitel + ".mp3 will be removed. Are you sure?", ProgramRun.Field<Label>(confirm, "label1").Text);
                // The filter is widened before confirming, so the list afterwards shows all
                // remaining kinds.
                filter.SelectedIndex = 3;
                Click(confirm, "menuItem1_Click");
                Assert.False(File.Exists(DownloadFolder + audio.itemTitel + ".mp3"));
                // The row leaves picoDB.xml as well as the file leaving the folder.
                Assert.Equal(new[] { "png", "3gp", "txt" }, Downloads().Select(r => (string)r["extention"]));
                Assert.Equal(new[] { "png", "3gp", "txt" }, Items(my, "finishedPanel").Select(i => i.itemExt));
            }
        }

        [Fact]
        public void The_finished_download_notice_asks_and_opens_the_file()
        {
            // The notice flag is on, so a second box follows the download.
            using (Run run = new Run(true, Attachment(2, "mp3", new byte[100])))
            {
                // The first Yes confirms the download, the second answers the finished notice and
                // opens the preview.
                List<string> boxes = ProgramRun.Answer(() => Choose(run.Dash, 0, "Download"), "Yes", "Yes");
                Assert.Equal("A download has finished.\nDo you want to open it now?", boxes[1]);
                // The preview appears only after the download, so it is polled for.
                Assert.True(ProgramRun.WaitFor(() => Preview() != null));
                Assert.Equal(DownloadFolder + Downloads()[0]["titel"] + ".mp3", ProgramRun.Field<string>(Preview(), "FilePath"));
                Assert.Equal(ThumbnailType.Audio, ProgramRun.Field<ThumbnailType>(Preview(), "fileType"));
                Assert.Equal(run.Post.Id, ProgramRun.Field<int>(Preview(), "postId"));
            }
        }

        [Fact]
        public void Check_for_update_says_the_version_is_the_latest_or_downloads_the_new_build()
        {
            using (Run run = new Run(false))
            {
                // Before LatestVersion is set the check reports the current version as latest and
                // queues nothing.
                Assert.Equal("You already have the latest version.", ProgramRun.Answer(() => Click(run.Dash, "menuItem24_Click"), "OK")[0]);
                Assert.Empty(Downloads());

                run.Program.Server.Store.LatestVersion = "1.0.1";
                run.Program.Server.Store.LatestVersionSize = 2048;
                string box = ProgramRun.Answer(() => Click(run.Dash, "menuItem24_Click"), "Yes")[0];
                // Fields are split by tab and newline, and the size is raw bytes with no unit,
                // unlike My downloads.
                Assert.Equal("Do you want to download?\t\nFile Name: 1.0.1\t\nTotal Size: 2048", box);
                Assert.True(ProgramRun.WaitFor(() => AllInState(1, "finished")), "not downloaded");
                // The build is saved as its titel plus ".Cab", at the advertised 2048 bytes.
                Assert.Equal("PPCPicoBlogger1.0.1", Downloads()[0]["titel"]);
                Assert.Equal(2048, new FileInfo(DownloadFolder + "PPCPicoBlogger1.0.1.Cab").Length);
            }
        }

        [Fact]
        public void The_server_stand_in_started_on_its_own_answers_after_a_client_drops_a_download_mid_response()
        {
            using (Run run = new Run(false))
            {
                // The stand-in in its own process, as the README starts it, with a newer build to download.
                string store = Path.Combine(ProgramRun.Folder, "TestStore.xml");
                // The store is saved to a file so the separate process can load it, with a
                // 20,000,000-byte build; the in-process server is stopped to free the port.
                new BS.Store { LatestVersion = "1.0.1", LatestVersionSize = 20000000, FileName = store }.Save();
                run.Program.Server.Stop();
                // The process gets the port and the store file as its arguments.
                using (Process server = Process.Start("mono", Path.Combine(ProgramRun.Folder, "BlogServer.exe") + " " + run.Program.Server.Port + " " + store))
                {
                    try
                    {
                        Assert.True(ProgramRun.WaitFor(() => Accepts(run.Program.Server.Port)), "the server did not start");
                        // Sends a raw GET for an attachment and reads only the first chunk of the
                        // answer before dropping the connection.
                        using (TcpClient client = new TcpClient("127.0.0.1", run.Program.Server.Port))
                        {
                            byte[] get = System.Text.Encoding.ASCII.GetBytes("GET /Webservices/rest/RestWebService.aspx/attachments/0 HTTP/1.1\r\nHost: 127.0.0.1:" + run.Program.Server.Port + "\r\n\r\n");
                            client.GetStream().Write(get, 0, get.Length);
                            client.GetStream().Read(new byte[1000], 0, 1000);
                            client.LingerState = new LingerOption(true, 0);     // dropped: a reset, not a close
                        }
                        // Still running a second after the reset.
                        Assert.False(server.WaitForExit(1000), "the server ended");
                        ProgramRun.Answer(() => Click(run.Dash, "menuItem24_Click"), "Yes");
                        // A whole update download through the same process shows it still serves.
                        Assert.True(ProgramRun.WaitFor(() => AllInState(1, "finished")), "the server stopped serving");
                    }
                    finally
                    {
                        // Whether or not the asserts pass, the process is ended and awaited before
                        // its store file is deleted.
                        if (!server.HasExited)
                            server.Kill();
                        server.WaitForExit();
                        File.Delete(store);
                    }
                }
            }
        }

        [Fact]
        public void The_automatic_check_at_start_asks_when_due_and_sets_the_next_date()
        {
            using (Run run = new Run(false))
            {
                run.Program.Server.Store.LatestVersion = "1.0.1";
                // menuItem6 opens sign-in; the seeded user's name and password are typed in.
                Click(run.Dash, "menuItem6_Click");
                SignIn signIn = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
                ProgramRun.Field<TextBox>(signIn, "txt_UserName").Text = "ann";
                ProgramRun.Field<TextBox>(signIn, "txt_Password").Text = "pw";
                ProgramRun.Answer(() => Click(signIn, "options_Click"));
                // userExist confirms the sign-in took effect.
                Assert.True(run.Dash.userExist);
                // UpdateTimer is in milliseconds: 2 × 86,400,000 is two days. The check date set
                // to yesterday makes a check due at the next start.
                ProgramRun.Model.UpdateTimer = 2 * 86400000.0;
                ProgramRun.Model.timeToCheckUpdate = DateTime.Now.AddDays(-1).ToShortDateString();
                ProgramRun.Model.picoDb.saveSettings();

                // The program starts again with the user's files.
                ProgramRun.EndListeners();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    f.Dispose();
                // Declining the offer must still move the next check date.
                List<string> boxes = ProgramRun.Answer(() => run.Program.Start(), "No");
                Assert.StartsWith("Do you want to download?\t\nFile Name: 1.0.1", boxes[0]);
                // The field at index 7 must become today plus two days, the saved UpdateTimer; it
                // is polled since it may be written after the box is answered.
                Assert.True(ProgramRun.WaitFor(() => File.ReadAllText(Path.Combine(ProgramRun.Folder, "Settings.csv")).Split(',')[7] == DateTime.Now.AddDays(2).ToShortDateString()));
                // Declining queued nothing.
                Assert.Empty(Downloads());
            }
        }
    }
}
