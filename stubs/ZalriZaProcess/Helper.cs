// Stand-in for the helper process ZalriZaProcess.exe, which is not in the sources. The program's splash starts it
// from the program's folder (PicoSplash.cs:46-62) and talks to it on the loopback ports of ProcessPorts
// (ConstantsAndEnums.cs). It speaks each port exactly as the program's side does and does the real work through
// the blog server named in the program's own config file (appSettings serverIP and PicoWebservice30) and the
// program's picoDB.xml and CSV files: it sends queued posts, downloads files, fetches thumbnails and user photos,
// and fills the feed tables. Tests run it in-process with Helper.Start(folder) and Helper.Stop().
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using PicoBlogger.picobloggerWebService;

namespace ZalriZaProcess
{
    public class Helper
    {
        private static Helper current;

        private string folder, serverIP, soapUrl;
        private bool running = true;
        private List<TcpListener> listeners = new List<TcpListener>();
        private object dbLock = new object();
        // set at start too, so work queued while no helper ran is picked up
        private AutoResetEvent postsWaiting = new AutoResetEvent(true);
        private AutoResetEvent downloadsWaiting = new AutoResetEvent(true);
        private AutoResetEvent feedsWake = new AutoResetEvent(true);
        private BlockingCollection<object[]> notices = new BlockingCollection<object[]>();
        private Queue<List<string[]>> imageRequests = new Queue<List<string[]>>();
        private Progress posting = new Progress(), downloading = new Progress();
        private HashSet<int> seenPosts = new HashSet<int>(), seenComments = new HashSet<int>();

        // the post being sent and the download running, and what stops them
        private int currentPost = -1;
        private bool postCanceled;
        private PicoWebservice30 postProxy;
        private string currentDownload;
        private bool downloadCanceled;
        private HttpWebRequest downloadRequest;

        private static void Main()
        {
            // The program's own config file beside this exe names the server for both programs.
            string dir = Path.GetDirectoryName(typeof(Helper).Assembly.Location);
            KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(Path.Combine(dir, "PicoBlogger.exe")).AppSettings.Settings;
            try
            {
                Start(dir, settings["serverIP"].Value, settings["PicoWebservice30"].Value);
            }
            catch (SocketException)
            {
                return;     // another copy holds the ports
            }
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts the helper in this process on the files of folder. The program then runs in this process too,
        /// so the server is the one this process's appSettings name.
        /// </summary>
        public static void Start(string folder)
        {
            Start(folder, ConfigurationManager.AppSettings["serverIP"], ConfigurationManager.AppSettings["PicoWebservice30"]);
        }

        public static void Stop()
        {
            if (current != null)
                current.Close();
            current = null;
        }

        private static void Start(string folder, string serverIP, string soapUrl)
        {
            Helper h = new Helper();
            h.folder = folder;
            h.serverIP = serverIP;
            h.soapUrl = soapUrl;
            try
            {
                h.Listen(15015, h.ImageRequest);
                h.Listen(15016, h.ImagesReady);
                h.Listen(15017, delegate (TcpClient c, NetworkStream s) { Number(s); Ack(s); h.postsWaiting.Set(); });
                h.Listen(15021, h.posting.Serve);
                h.Listen(15023, h.downloading.Serve);
                h.Listen(15029, h.Signout);
                h.Listen(15030, h.StopDownload);
                h.Listen(15034, delegate (TcpClient c, NetworkStream s) { h.DeletePost(Number(s)); Ack(s); });
                h.Listen(15038, delegate (TcpClient c, NetworkStream s) { Number(s); Ack(s); h.downloadsWaiting.Set(); });
                h.Listen(15040, delegate (TcpClient c, NetworkStream s) { Field(s, -1); Ack(s); h.feedsWake.Set(); });
                h.Listen(15041, h.StopPost);
            }
            catch (Exception)
            {
                h.Close();
                throw;
            }
            current = h;
            h.Run(h.Posting);
            h.Run(h.Downloading);
            h.Run(h.Feeds);
            h.Run(h.Notifier);
        }

        private void Close()
        {
            running = false;
            foreach (TcpListener l in listeners)
                l.Stop();
            postsWaiting.Set();
            downloadsWaiting.Set();
            feedsWake.Set();
            notices.CompleteAdding();
        }

        private void Run(ThreadStart work)
        {
            Thread t = new Thread(delegate ()
            {
                try
                {
                    work();
                }
                catch (Exception)
                {
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        // Each connection is served on its own thread; the program often leaves its side open, so the
        // helper closes it once the message is handled.
        private void Listen(int port, Action<TcpClient, NetworkStream> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeners.Add(listener);
            Run(delegate
            {
                while (running)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Run(delegate
                    {
                        try
                        {
                            serve(client, client.GetStream());
                        }
                        finally
                        {
                            client.Close();
                        }
                    });
                }
            });
        }

        #region wire
        // A field from the program comes in one receive (length -1); a string of known length may take several.
        private static string Field(NetworkStream s, int length)
        {
            byte[] bytes = new byte[length < 0 ? 64 : length];
            int n = 0;
            while (length < 0 ? n == 0 : n < length)
            {
                int r = s.Read(bytes, n, bytes.Length - n);
                if (r == 0)
                    throw new IOException("closed");
                n += r;
            }
            return Encoding.ASCII.GetString(bytes, 0, n);
        }

        private static int Number(NetworkStream s)
        {
            return int.Parse(Field(s, -1));
        }

        // length, then the string, each acknowledged
        private static string Text(NetworkStream s)
        {
            int length = Number(s);
            Ack(s);
            string text = Field(s, length);
            Ack(s);
            return text;
        }

        private static void Ack(NetworkStream s)
        {
            s.WriteByte(Convert.ToByte('T'));
        }

        // numbers to the program: 8 ASCII digits, zero-padded, then its acknowledgement
        private static void Send(NetworkStream s, int n)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(n.ToString("00000000"));
            s.Write(bytes, 0, bytes.Length);
            if (s.ReadByte() < 0)
                throw new IOException("closed");
        }

        // ports the program listens on (15032, 15037): ints as 8 bytes, strings as they are, each acknowledged
        private void Notifier()
        {
            foreach (object[] notice in notices.GetConsumingEnumerable())
            {
                try
                {
                    TcpClient client = new TcpClient("127.0.0.1", (int)notice[0]);
                    NetworkStream s = client.GetStream();
                    for (int i = 1; i < notice.Length; i++)
                    {
                        if (notice[i] is int)
                        {
                            Send(s, (int)notice[i]);
                        }
                        else
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes((string)notice[i]);
                            s.Write(bytes, 0, bytes.Length);
                            s.ReadByte();
                        }
                    }
                    client.Close();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region files
        private string FilePath(string name)
        {
            return Path.Combine(folder, name);
        }

        private string[] ReadCsv(string name)
        {
            // a comma inside a field is stored as &#44; (PicoDB.SaveUserInfo)
            return Array.ConvertAll(File.ReadAllText(FilePath(name)).Split(','), f => f.Replace("&#44;", ","));
        }

        // Whole-file read and rewrite with a .bak copy, as PicoDB does.
        private DataSet Load()
        {
            DataSet ds = new DataSet();
            ds.ReadXmlSchema(FilePath("picoDB.xsd"));
            try
            {
                ds.ReadXml(FilePath("picoDB.xml"));
            }
            catch (Exception)
            {
                ds.Clear();
                ds.ReadXml(FilePath("picoDB.bak"));
            }
            return ds;
        }

        // Written aside and renamed into place, so that the program, which rewrites the file too, never meets a
        // half-written or interleaved one from this side.
        private void Save(DataSet ds)
        {
            ds.WriteXml(FilePath("picoDB.new"));
            File.Copy(FilePath("picoDB.new"), FilePath("picoDB.bak"), true);
            File.Replace(FilePath("picoDB.new"), FilePath("picoDB.xml"), null);
        }

        private DataRow First(string table, string state)
        {
            lock (dbLock)
            {
                foreach (DataRow r in Load().Tables[table].Rows)
                    if (r["state"].ToString() == state)
                        return r;
            }
            return null;
        }

        // the first row whose key column holds value (and whose state is from, unless from is null) gets state to
        private void SetState(string table, string key, object value, string from, string to)
        {
            lock (dbLock)
            {
                DataSet ds = Load();
                foreach (DataRow r in ds.Tables[table].Rows)
                {
                    if (r[key].Equals(value) && (from == null || r["state"].ToString() == from))
                    {
                        r["state"] = to;
                        Save(ds);
                        return;
                    }
                }
            }
        }

        private void DeletePost(int id)
        {
            lock (dbLock)
            {
                DataSet ds = Load();
                Delete(ds.Tables["Posts"], "id", id);
                Delete(ds.Tables["Attachments"], "postid", id);
                Save(ds);
            }
        }

        private static void Delete(DataTable table, string column, int id)
        {
            for (int i = table.Rows.Count - 1; i >= 0; i--)
                if ((int)table.Rows[i][column] == id)
                    table.Rows.RemoveAt(i);
        }

        private PicoWebservice30 Proxy()
        {
            PicoWebservice30 proxy = new PicoWebservice30();
            proxy.Url = soapUrl;
            return proxy;
        }
        #endregion

        #region thumbnails (15015, 15016)
        // count, then per image: URL, PATH (each length first) and INDEX, all acknowledged
        private void ImageRequest(TcpClient c, NetworkStream s)
        {
            int count = Number(s);
            Ack(s);
            List<string[]> items = new List<string[]>();
            for (int i = 0; i < count; i++)
            {
                string url = Text(s), path = Text(s);
                items.Add(new string[] { url, path, Field(s, -1) });
                // queued before the last acknowledgement: the program then connects to 15016 at once
                if (i == count - 1)
                    lock (imageRequests)
                        imageRequests.Enqueue(items);
                Ack(s);
            }
        }

        // each index once its file is in place (fetched or not)
        private void ImagesReady(TcpClient c, NetworkStream s)
        {
            List<string[]> items;
            lock (imageRequests)
            {
                // The request is queued before the program connects. UserGridList connects even when it asked
                // for nothing: with no request waiting, there is nothing to send.
                if (imageRequests.Count == 0)
                    return;
                items = imageRequests.Dequeue();
            }
            foreach (string[] item in items)
            {
                try
                {
                    // written beside and moved in, since the program tests File.Exists
                    File.WriteAllBytes(item[1] + ".part", new WebClient().DownloadData(item[0]));
                    File.Delete(item[1]);
                    File.Move(item[1] + ".part", item[1]);
                }
                catch (Exception)
                {
                }
                Send(s, int.Parse(item[2]));
            }
        }
        #endregion

        #region posts (15017, 15021, 15034, 15041)
        private void Posting()
        {
            while (running)
            {
                postsWaiting.WaitOne();
                try
                {
                    DataRow post;
                    while (running && (post = First("Posts", "pending")) != null)
                        SendPost(post);
                }
                catch (Exception)
                {
                    // picoDB.xml met while the program rewrote it: look again shortly.
                    Thread.Sleep(500);
                    postsWaiting.Set();
                }
            }
        }

        private void SendPost(DataRow row)
        {
            int id = (int)row["id"];
            posting.Begin();
            lock (this)
            {
                currentPost = id;
                postCanceled = false;
                postProxy = null;
            }
            bool sent = false;
            try
            {
                SetState("Posts", "id", id, null, "sending");
                string[] user = ReadCsv("UserIn.csv");
                int blogId = (int)row["taregtBlogId"];
                string password = row["targetBlogPass"].ToString();
                // as DashBoard.cs:686-713: provider 100 takes the user's password, others the account's own
                if (password == "")
                {
                    foreach (string line in File.ReadAllLines(FilePath("BlogAccountss.csv")))
                    {
                        string[] account = line.Split(',');
                        if (int.Parse(account[1]) == blogId)
                        {
                            password = account[0] == "100" ? user[2] : account[2];
                            break;
                        }
                    }
                }

                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow a in row.Table.DataSet.Tables["Attachments"].Rows)
                    if ((int)a["postid"] == id)
                        rows.Add(a);
                Attachment[] attachments = new Attachment[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    string path = rows[i]["attachmentPath"].ToString();
                    attachments[i] = new Attachment();
                    attachments[i].Data = File.ReadAllBytes(path);
                    attachments[i].MimeType = rows[i]["mimeType"].ToString();
                    attachments[i].Title = Path.GetFileName(path);
                    posting.Set(50 * (i + 1) / rows.Count);
                }

                Post post = new Post();
                post.TargetBlogId = blogId;
                post.TargetBlogPassword = password;
                post.Title = row["title"].ToString();
                post.Body = row["body"].ToString();
                post.Tags = row["tags"].ToString();
                post.Publish = Convert.ToBoolean(row["published"].ToString());
                post.CreationTime = DateTime.Parse(row["creationTime"].ToString()).ToString("yyyyMMddHHmmss");
                // ThumbnailType (Video 2, Audio 4) to the server's content codes (2 audio, 4 video)
                int type = (int)row["postType"];
                post.ContentType = type == 2 ? 4 : type == 4 ? 2 : type;
                post.AttachmentCount = attachments.Length;
                post.AttachmentList = attachments;

                ApplicationInfo application = new ApplicationInfo();
                application.ApplicationId = 16;
                PostProxy proxy = new PostProxy();
                proxy.Url = soapUrl;
                proxy.Helper = this;
                lock (this)
                    postProxy = proxy;
                int postId;
                if (!postCanceled)
                    sent = proxy.SendPost(user[0], 200, post, Convert.ToBoolean(row["showOnPico"].ToString()), application, out postId) == 0;
            }
            catch (Exception)
            {
            }
            // the final state is in the database before the progress reads 100
            try
            {
                lock (this)
                {
                    if (sent)
                        DeletePost(id);
                    else if (!postCanceled)
                        SetState("Posts", "id", id, null, "failed");
                }
            }
            finally
            {
                currentPost = -1;
                posting.End();
            }
        }

        /// <summary>
        /// Sends a post as it is written, not gathered first, and its end only if it was not stopped meanwhile: till
        /// then a stop aborts it, and the server never gets it whole; once the post is out, no stop aborts it, and the
        /// server's answer says whether it took it.
        /// </summary>
        private class PostProxy : PicoWebservice30
        {
            public Helper Helper;

            protected override WebRequest GetWebRequest(Uri uri)
            {
                HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);
                request.AllowWriteStreamBuffering = false;
                request.SendChunked = true;
                return request;
            }

            // in 64 KB chunks: the 1 KB ones of bufferSize make a large post several times slower
            protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
            {
                return new PostWriter(new StreamWriter(message.Stream, new UTF8Encoding(false), 65536), Helper);
            }
        }

        // The message's writer. Flush sends what it still holds (the last one the message's end), only while the post
        // is not stopped; from the first on, a stop no longer aborts the request but keeps the end from going out.
        private class PostWriter : XmlTextWriter
        {
            private Helper helper;

            public PostWriter(TextWriter writer, Helper helper) : base(writer)
            {
                this.helper = helper;
            }

            public override void Flush()
            {
                lock (helper)
                {
                    if (helper.postCanceled)
                        throw new WebException("stopped");
                    helper.postProxy = null;
                }
                base.Flush();
            }
        }

        private void StopPost(TcpClient c, NetworkStream s)
        {
            int id = Number(s);
            lock (this)
            {
                SetState("Posts", "id", id, null, "canceled");
                if (id == currentPost)
                {
                    postCanceled = true;
                    if (postProxy != null)
                        postProxy.Abort();
                }
            }
            Ack(s);
        }

        private void Signout(TcpClient c, NetworkStream s)
        {
            Field(s, -1);
            lock (this)
            {
                if (currentPost >= 0)
                {
                    postCanceled = true;
                    if (postProxy != null)
                        postProxy.Abort();
                }
            }
            seenPosts = new HashSet<int>();
            seenComments = new HashSet<int>();
            Ack(s);
        }
        #endregion

        #region downloads (15023, 15030, 15037, 15038)
        private void Downloading()
        {
            while (running)
            {
                downloadsWaiting.WaitOne();
                try
                {
                    DataRow download;
                    while (running && (download = First("DownLoads", "pending")) != null)
                        Download(download);
                }
                catch (Exception)
                {
                    // picoDB.xml met while the program rewrote it: look again shortly.
                    Thread.Sleep(500);
                    downloadsWaiting.Set();
                }
            }
        }

        private void Download(DataRow row)
        {
            string titel = row["titel"].ToString();
            string folderPath = ReadCsv("Settings.csv")[4];
            string path = folderPath + titel + "." + row["extention"], written = null;
            downloading.Begin();
            lock (this)
            {
                currentDownload = titel;
                downloadCanceled = false;
                downloadRequest = null;
            }
            bool done = false;
            try
            {
                SetState("DownLoads", "titel", titel, "pending", "Downloading");
                Directory.CreateDirectory(folderPath);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverIP + "webservices/rest/restwebservice.aspx/attachments/" + row["id"]);
                lock (this)
                    downloadRequest = request;
                if (downloadCanceled)
                    throw new WebException("canceled");
                using (WebResponse response = request.GetResponse())
                using (Stream from = response.GetResponseStream())
                using (FileStream to = File.Create(path))
                {
                    written = path;
                    long total = response.ContentLength, got = 0;
                    byte[] buffer = new byte[8192];
                    int n;
                    while ((n = from.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        to.Write(buffer, 0, n);
                        got += n;
                        if (total > 0)
                            downloading.Set((int)(got * 99 / total));
                    }
                    // a server gone away ends the body early, with no error
                    if (got < total)
                        throw new IOException("cut off");
                }
                done = true;
            }
            catch (Exception)
            {
            }
            try
            {
                lock (this)
                {
                    if (downloadCanceled)
                        done = false;
                    else
                        SetState("DownLoads", "titel", titel, "Downloading", done ? "finished" : "failed");
                }
                if (!done && written != null)
                    File.Delete(written);
            }
            finally
            {
                currentDownload = null;
                downloading.End();
            }

            // 15037: pending + current, then the finished file, or only the count
            int count = 0;
            lock (dbLock)
            {
                foreach (DataRow r in Load().Tables["DownLoads"].Rows)
                    if (r["state"].ToString() == "pending" || r["state"].ToString() == "Downloading")
                        count++;
            }
            if (done)
                notices.Add(new object[] { 15037, count, path.Length, path, (int)row["contentType"], (int)row["postId"] });
            else
                notices.Add(new object[] { 15037, count, 0 });
        }

        // length of the titel, the titel, each acknowledged
        private void StopDownload(TcpClient c, NetworkStream s)
        {
            int length = Number(s);
            Ack(s);
            string titel = Field(s, length);
            lock (this)
            {
                if (titel == currentDownload)
                {
                    downloadCanceled = true;
                    SetState("DownLoads", "titel", titel, "Downloading", "canceled");
                    if (downloadRequest != null)
                        downloadRequest.Abort();
                }
            }
            Ack(s);
        }
        #endregion

        #region feeds (15032)
        private void Feeds()
        {
            while (running)
            {
                double interval = 0;
                try
                {
                    interval = Double.Parse(ReadCsv("Settings.csv")[3]);
                    string[] user = ReadCsv("UserIn.csv");
                    if (interval > 0 && user[0] != "")
                        Poll(user[0], int.Parse(user[19]));
                }
                catch (Exception)
                {
                }
                feedsWake.WaitOne(interval > 0 ? (int)Math.Min(interval, int.MaxValue) : Timeout.Infinite);
            }
        }

        private void Poll(string token, int userId)
        {
            HashSet<int> posts = seenPosts, comments = seenComments;
            lock (dbLock)
            {
                DataSet ds = Load();
                foreach (DataRow r in ds.Tables["PostSubscriptions"].Rows)
                    posts.Add((int)r["id"]);
                foreach (DataRow r in ds.Tables["Comments"].Rows)
                    if (r["Type"].ToString() == "Comment")
                        comments.Add((int)r["id"]);
            }

            PicoWebservice30 proxy = Proxy();
            Post[] subscribed;
            int total;
            proxy.PostsIAMLookingAt(200, token, userId, 1, 100, out subscribed, out total);
            List<object[]> newPosts = new List<object[]>(), newComments = new List<object[]>(), newMessages = new List<object[]>();
            foreach (Post p in subscribed ?? new Post[0])
            {
                if (posts.Add(p.Id))
                    newPosts.Add(new object[] { p.Id, p.ContentType, p.CreationTime, p.Title ?? "", p.TargetBlogId, p.CommentsCount,
                        p.AttachmentCount, p.ThumbnailId ?? "", p.Publish.ToString(), p.Size, p.Author.Name ?? "", p.Author.Id.ToString() });
                foreach (XmlNode n in Rest("comments?postid=" + p.Id + "&page=1&itemsperpage=100").SelectNodes("Comment"))
                    if (comments.Add(int.Parse(n.Attributes["Id"].Value)))
                        newComments.Add(FeedRow(n, "Comment", p.Id));
            }
            XmlNodeList messages = Rest("messages?token=" + Uri.EscapeDataString(token)).SelectNodes("Message");
            foreach (XmlNode n in messages)
                newMessages.Add(FeedRow(n, "PM", 0));
            if (newPosts.Count + newComments.Count + newMessages.Count == 0)
                return;

            lock (dbLock)
            {
                DataSet ds = Load();
                Append(ds.Tables["PostSubscriptions"], newPosts, 2);
                Append(ds.Tables["Comments"], newComments, 3);
                Append(ds.Tables["Comments"], newMessages, 3);
                Save(ds);
            }
            foreach (XmlNode n in messages)
                proxy.RemoveMessageFromUser(200, token, int.Parse(n.Attributes["Id"].Value));
            // 2 opens My Inbox, 0 the comment feeds, anything else the post feeds
            notices.Add(new object[] { 15032, newMessages.Count > 0 ? 2 : newComments.Count > 0 ? 0 : 1 });
        }

        private XmlElement Rest(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(serverIP + "Webservices/rest/RestWebService.aspx/" + path);
            return doc.DocumentElement;
        }

        // a Comments row: id, Type, content, creationTime, postId, authorId, authorName, photoExist
        private static object[] FeedRow(XmlNode n, string type, int postId)
        {
            XmlNode author = n.SelectSingleNode("Author");
            return new object[] { int.Parse(n.Attributes["Id"].Value), type, n.SelectSingleNode("Content").InnerText,
                n.SelectSingleNode("CreationTime").InnerText, postId, int.Parse(author.Attributes["Id"].Value),
                author.Attributes["Username"].Value, int.Parse(author.Attributes["ProfilePhotoExists"].Value) };
        }

        // appended oldest first (the program lists them newest first); the server's yyyyMMddHHmmss becomes the
        // local text DateTime.Parse reads back
        private static void Append(DataTable table, List<object[]> rows, int time)
        {
            rows.Sort(delegate (object[] a, object[] b) { return string.CompareOrdinal((string)a[time], (string)b[time]); });
            foreach (object[] r in rows)
            {
                r[time] = DateTime.ParseExact((string)r[time], "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString();
                table.Rows.Add(r);
            }
        }
        #endregion

        /// <summary>
        /// Progress of the post being sent (15021) or the download running (15023) to every screen that listens:
        /// each new percentage as 8 bytes, acknowledged; after the first value of 100 one more, then the end.
        /// A screen that connects when nothing runs gets 100 at once.
        /// </summary>
        private class Progress
        {
            private int job, value = 100;

            public void Begin()
            {
                lock (this)
                {
                    job++;
                    value = 0;
                    Monitor.PulseAll(this);
                }
            }

            public void Set(int percent)
            {
                lock (this)
                {
                    value = percent;
                    Monitor.PulseAll(this);
                }
            }

            public void End()
            {
                Set(100);
            }

            public void Serve(TcpClient c, NetworkStream s)
            {
                int mine, sent = -1, v;
                lock (this)
                    mine = job;
                do
                {
                    lock (this)
                    {
                        while (job == mine && value == sent)
                            Monitor.Wait(this);
                        v = job == mine ? value : 100;
                    }
                    Send(s, v);
                    sent = v;
                }
                while (v < 100);
                Send(s, v);
            }
        }
    }
}
