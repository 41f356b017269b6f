// The blog server stand-in's HTTP side on 127.0.0.1: POST is SOAP, read and answered with XmlSerializer
// mappings built from the proxy's own method signatures; GET is the REST part under
// Webservices/rest/RestWebService.aspx/. Usable in-process: new Server(storeFile).Start(port), then Stop().
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using PicoBlogger.picobloggerWebService;

namespace BlogServer
{
    public class Server
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string BindingNs = "http://www.mobilejournal.example";
        const string RestRoot = "/webservices/rest/restwebservice.aspx/";

        // Lock it while changing it from outside during a run.
        public readonly Store Store;
        public int Port;

        HttpListener listener;
        Service service;
        Dictionary<string, XmlSerializer[]> serializers = new Dictionary<string, XmlSerializer[]>();

        public Server(string storeFile = null)
        {
            Store = Store.Load(storeFile);
            service = new Service(this);
        }

        // Port 0 takes a free one; Port then says which.
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            try
            {
                listener.Close();
            }
            catch (NullReferenceException)
            {
                // Mono's HttpListener can fail so on a connection that ends while it closes; its socket is closed.
            }
        }

        public string BlogUrl(BlogRec b)
        {
            return b.ProviderId == 100 ? "http://127.0.0.1:" + Port + "/blogs/" + Uri.EscapeDataString(b.Name) : b.EndPoint;
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(Handle) { IsBackground = true }.Start(ctx);
            }
        }

        void Handle(object state)
        {
            HttpListenerContext ctx = (HttpListenerContext)state;
            try
            {
                string type = "text/xml; charset=utf-8";
                byte[] body;
                lock (Store)
                {
                    body = ctx.Request.HttpMethod == "POST" ? Soap(ctx.Request.InputStream) : Rest(ctx.Request.Url, ref type);
                }
                if (body == null)
                {
                    ctx.Response.StatusCode = 404;
                    return;
                }
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                // A client gone mid-response leaves the headers sent, and the status can no longer change.
                try
                {
                    ctx.Response.StatusCode = 500;
                }
                catch (InvalidOperationException)
                {
                }
            }
            finally
            {
                ctx.Response.Close();
            }
        }

        // SOAP ----------------------------------------------------------------------------------------

        byte[] Soap(Stream input)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(input);
            XmlElement call = doc.GetElementsByTagName("Body", SoapNs)[0].ChildNodes.OfType<XmlElement>().First();
            MethodInfo proxy = typeof(PicoWebservice30).GetMethod(call.LocalName);
            if (proxy == null || !proxy.IsDefined(typeof(SoapDocumentMethodAttribute), false))
                return null;
            XmlSerializer[] s = Serializers(proxy);
            object[] outputs = Invoke(proxy, (object[])s[0].Deserialize(new XmlNodeReader(call)));
            if (outputs.Length > 0 && outputs[0] is int && (int)outputs[0] != 0)
                Console.Error.WriteLine(proxy.Name + " -> " + outputs[0]);

            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                s[1].Serialize(w, outputs);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            Store.Save();
            return ms.ToArray();
        }

        // Request and response mappings as SoapHttpClientProtocol builds them: document/literal, wrapped,
        // one member per in parameter; the return value (ErrorCode) then the out parameters.
        XmlSerializer[] Serializers(MethodInfo m)
        {
            XmlSerializer[] s;
            if (serializers.TryGetValue(m.Name, out s))
                return s;
            SoapDocumentMethodAttribute a = (SoapDocumentMethodAttribute)m.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false)[0];
            List<XmlReflectionMember> request = new List<XmlReflectionMember>();
            List<XmlReflectionMember> response = new List<XmlReflectionMember>();
            response.Add(new XmlReflectionMember { MemberName = m.Name + "Result", MemberType = m.ReturnType, IsReturnValue = true, XmlAttributes = new XmlAttributes(m.ReturnTypeCustomAttributes) });
            foreach (ParameterInfo p in m.GetParameters())
                (p.IsOut ? response : request).Add(new XmlReflectionMember { MemberName = p.Name, MemberType = p.IsOut ? p.ParameterType.GetElementType() : p.ParameterType, XmlAttributes = new XmlAttributes(p) });
            XmlReflectionImporter importer = new XmlReflectionImporter(BindingNs);
            s = XmlSerializer.FromMappings(new XmlMapping[] {
                importer.ImportMembersMapping(a.RequestElementName != "" ? a.RequestElementName : m.Name, a.RequestNamespace, request.ToArray(), true),
                importer.ImportMembersMapping(a.ResponseElementName != "" ? a.ResponseElementName : m.Name + "Response", a.ResponseNamespace, response.ToArray(), true) });
            serializers[m.Name] = s;
            return s;
        }

        // Calls the Service method of the same name. A method the stand-in lacks, or one that fails,
        // answers -9 rather than a fault. Every out value goes out filled (see Fill).
        object[] Invoke(MethodInfo proxy, object[] inputs)
        {
            ParameterInfo[] ps = proxy.GetParameters();
            object[] args = new object[ps.Length];
            int k = 0;
            for (int i = 0; i < ps.Length; i++)
                if (!ps[i].IsOut)
                    args[i] = Fill(inputs[k++], ps[i].ParameterType);
            object ret = proxy.ReturnType == typeof(int) ? (object)(-9) : false;
            MethodInfo m = typeof(Service).GetMethod(proxy.Name);
            try
            {
                if (m != null)
                    ret = m.Invoke(service, args);
                else
                    Console.Error.WriteLine(proxy.Name + ": not served by the stand-in");
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            List<object> outputs = new List<object> { ret };
            for (int i = 0; i < ps.Length; i++)
                if (ps[i].IsOut)
                    outputs.Add(Fill(args[i], ps[i].ParameterType.GetElementType()));
            return outputs.ToArray();
        }

        // Strings null -> "", arrays null -> empty, data objects null -> new, all the way down, so
        // no caller ever meets a null.
        public static object Fill(object o, Type t)
        {
            if (t == typeof(string))
                return o ?? "";
            if (t.IsArray)
            {
                Array a = (Array)o ?? Array.CreateInstance(t.GetElementType(), 0);
                if (!t.GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++)
                        a.SetValue(Fill(a.GetValue(i), t.GetElementType()), i);
                return a;
            }
            if (o == null && t.IsValueType)
                return Activator.CreateInstance(t);
            if (t.IsClass && t.Namespace == typeof(Post).Namespace)
            {
                o = o ?? Activator.CreateInstance(t);
                foreach (PropertyInfo p in t.GetProperties())
                    if (p.CanWrite)
                        p.SetValue(o, Fill(p.GetValue(o), p.PropertyType));
            }
            return o;
        }

        // REST ----------------------------------------------------------------------------------------

        byte[] Rest(Uri url, ref string type)
        {
            string path = Regex.Replace(Uri.UnescapeDataString(url.AbsolutePath), "/+", "/").ToLowerInvariant();
            if (!path.StartsWith(RestRoot))
                return null;
            string[] seg = path.Substring(RestRoot.Length).TrimEnd('/').Split('/');
            Dictionary<string, string> q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in url.Query.TrimStart('?').Split('&'))
                if (pair.Contains('='))
                    q[Uri.UnescapeDataString(pair.Substring(0, pair.IndexOf('=')))] = Uri.UnescapeDataString(pair.Substring(pair.IndexOf('=') + 1).Replace('+', ' '));
            string rest = string.Join("/", seg);
            DateTime now = DateTime.UtcNow;

            if (rest == "posts/recent/dashboard" || rest == "posts/recent/videos")
                return PostList(Store.Posts.Where(p => p.Publish && p.ShowOnDashboard && (rest.EndsWith("dashboard") || Store.ContentType(p) == 4))
                    .OrderByDescending(p => p.Created).ThenByDescending(p => p.Id), q);
            if (rest == "posts/mostpopular" || rest == "posts/popular/videos")
                return PostList(Store.Posts.Where(p => p.Publish && (!q.ContainsKey("days") || p.Created >= now.AddDays(-Int(q, "days"))) && (rest == "posts/mostpopular" || Store.ContentType(p) == 4))
                    .OrderByDescending(p => p.Hits).ThenByDescending(p => p.Created), q);
            if (seg[0] == "posts" && seg.Length == 2)
            {
                PostRec p = Store.Post(LeadingInt(seg[1]));
                if (p == null)
                    return null;
                p.Hits++;
                Store.Save();
                return Bytes(PostXml(p));
            }
            if (rest == "comments/recent")
                return CommentList(Store.Comments.Where(c => Store.Post(c.PostId).Publish), q);
            if (rest == "comments" && q.ContainsKey("blogid"))
                return CommentList(Store.Comments.Where(c => Store.Post(c.PostId).BlogId == Int(q, "blogid")), q);
            if (rest == "comments" && q.ContainsKey("postid"))
                return CommentList(Store.Comments.Where(c => c.PostId == Int(q, "postid")), q);
            if (rest.StartsWith("users/profilephoto"))
            {
                UserRec u = seg.Length > 2 ? Store.User(LeadingInt(seg[2]))
                    : q.ContainsKey("username") ? Store.UserByName(q["username"]) : Owner(q);
                return u == null ? null : Image(u.Photo, q, ref type);
            }
            if (seg[0] == "users")
            {
                UserRec u = seg.Length > 1 ? Store.User(LeadingInt(seg[1])) : Owner(q);
                return u == null ? null : Bytes(UserXml(u));
            }
            if (seg[0] == "attachments" && seg.Length == 2)
            {
                // Attachment 0 is the newer client build: the update check queues it as a download row with
                // id "0" (DashBoard.cs checkForUpdate, menuItem24_Click) and the helper fetches attachments/0.
                if (seg[1] == "0" && Store.LatestVersion != "")
                {
                    type = "application/octet-stream";
                    return new byte[Store.LatestVersionSize];
                }
                AttachmentRec a = Store.Attachments.FirstOrDefault(x => x.Id == LeadingInt(seg[1]));
                if (a == null)
                    return null;
                if (Int(q, "width") > 0 || Int(q, "height") > 0)
                    return Image(a.Data, q, ref type);
                a.Views++;
                Store.Save();
                type = "application/octet-stream";
                return a.Data ?? new byte[0];
            }
            if (rest == "messages")
            {
                UserRec u = Store.UserByToken(q.ContainsKey("token") ? q["token"] : "");
                return Bytes(new XElement("MessageList", Store.Messages.Where(m => u != null && m.ToId == u.Id).OrderBy(m => m.Created).ThenBy(m => m.Id).Select(m =>
                    new XElement("Message", new XAttribute("Id", m.Id), new XElement("Content", m.Content), new XElement("CreationTime", Time(m.Created)), Mini("Author", Store.User(m.FromId))))));
            }
            return null;
        }

        // users?blogid= is the blog's owner, users?postid= the post's author.
        UserRec Owner(Dictionary<string, string> q)
        {
            if (q.ContainsKey("blogid"))
            {
                BlogRec b = Store.Blog(Int(q, "blogid"));
                return b == null ? null : Store.User(b.OwnerId);
            }
            PostRec p = Store.Post(Int(q, "postid"));
            return p == null ? null : Store.User(p.AuthorId);
        }

        byte[] PostList(IEnumerable<PostRec> posts, Dictionary<string, string> q)
        {
            List<PostRec> all = posts.ToList();
            return Bytes(new XElement("PostEntryList", new XAttribute("TotalSearchResultCount", all.Count), Page(all, Int(q, "page"), Int(q, "itemsperpage")).Select(p =>
                new XElement("PostEntry", new XAttribute("Id", p.Id),
                    new XElement("ContentType", Store.ContentType(p)),
                    new XElement("Title", p.Title),
                    new XElement("CreationTime", Time(p.Created)),
                    new XElement("TargetBlogId", p.BlogId),
                    new XElement("CommentsCount", Store.CommentsOf(p).Count),
                    new XElement("AttachmentCount", Store.AttachmentsOf(p).Count),
                    new XElement("ThumbnailId", Store.Thumbnail(p)),
                    new XElement("Published", p.Publish.ToString()),
                    new XElement("Size", Store.Size(p)),
                    new XElement("Author", new XAttribute("Id", p.AuthorId), new XAttribute("Name", Store.User(p.AuthorId).Name))))));
        }

        XElement PostXml(PostRec p)
        {
            return new XElement("Post", new XAttribute("Id", p.Id), new XAttribute("ContentType", Store.ContentType(p)),
                new XElement("Title", p.Title),
                new XElement("Body", p.Body),
                new XElement("CreationTime", Time(p.Created)),
                new XElement("TargetBlogId", p.BlogId),
                new XElement("Published", p.Publish.ToString()),
                new XElement("Size", Store.Size(p)),
                new XElement("CommentsCount", Store.CommentsOf(p).Count),
                new XElement("Author", new XAttribute("Id", p.AuthorId), new XAttribute("Name", Store.User(p.AuthorId).Name)),
                new XElement("TagList", Service.Words(p.Tags).Select(t => new XElement("Tag", t))),
                new XElement("AttachmentList", Store.AttachmentsOf(p).Select(a =>
                    new XElement("Attachment", new XAttribute("Id", a.Id), new XAttribute("Extension", a.Extension),
                        new XElement("ContentType", a.ContentType),
                        new XElement("Rate", 0),
                        new XElement("Views", a.Views),
                        new XElement("Size", a.Data == null ? 0 : a.Data.Length)))));
        }

        // Newest first; both author forms (Author/@Username and Author/Name) for the two kinds of reader.
        byte[] CommentList(IEnumerable<CommentRec> comments, Dictionary<string, string> q)
        {
            List<CommentRec> all = comments.OrderByDescending(c => c.Created).ThenByDescending(c => c.Id).ToList();
            return Bytes(new XElement("CommentList", new XAttribute("TotalCommentsCount", all.Count), Page(all, Int(q, "page"), Int(q, "itemsperpage")).Select(c =>
            {
                PostRec p = Store.Post(c.PostId);
                XElement author = Mini("Author", Store.User(c.AuthorId));
                author.Add(new XElement("Name", author.Attribute("Username").Value));
                return new XElement("Comment", new XAttribute("Id", c.Id),
                    new XElement("Content", c.Content),
                    new XElement("CreationTime", Time(c.Created)),
                    author,
                    new XElement("Post", new XAttribute("Id", p.Id),
                        new XElement("Title", p.Title),
                        new XElement("ThumbnailId", Store.Thumbnail(p)),
                        new XElement("ContentType", Store.ContentType(p)),
                        new XElement("Author", new XAttribute("Id", p.AuthorId))));
            })));
        }

        // <NAME Id Username ProfilePhotoExists="1|0"/>; no user is the anonymous author.
        static XElement Mini(string name, UserRec u)
        {
            return new XElement(name, new XAttribute("Id", u == null ? 0 : u.Id), new XAttribute("Username", u == null ? "Anonymous" : u.Name),
                new XAttribute("ProfilePhotoExists", u != null && u.Photo != null ? 1 : 0));
        }

        XElement UserXml(UserRec u)
        {
            User p = u.Profile;
            return new XElement("User", new XAttribute("Id", u.Id),
                new XElement("UserName", u.Name),
                new XElement("FirstName", p.FirstName),
                new XElement("LastName", p.LastName),
                new XElement("Email", p.Email),
                new XElement("MobileNumber", p.MobileNumber),
                new XElement("Birthdate", p.Birthday),
                new XElement("Gender", p.Gender),
                new XElement("City", p.City),
                new XElement("Country", p.Country),
                new XElement("State", p.State),
                new XElement("About", p.AboutMe),
                new XElement("Homepage", p.Homepage),
                new XElement("Interests", p.Interests),
                new XElement("Occupation", p.Occupation),
                new XElement("Organization", p.Organization),
                new XElement("ZipCode", p.ZipCode),
                new XElement("ProfilePhotoExists", (u.Photo != null).ToString()),
                new XElement("Blogs", Store.Blogs.Where(b => b.OwnerId == u.Id).Select(b =>
                    new XElement("Blog", new XAttribute("Id", b.Id), new XAttribute("Name", b.Name), new XAttribute("Url", BlogUrl(b)), new XAttribute("BlogServerProviderId", b.ProviderId)))));
        }

        // With width and/or height: scaled down to fit, aspect kept, as PNG. Without: the bytes as stored.
        static byte[] Image(byte[] data, Dictionary<string, string> q, ref string type)
        {
            if (data == null)
                return null;
            int w = Int(q, "width"), h = Int(q, "height");
            type = "application/octet-stream";
            if (w <= 0 && h <= 0)
                return data;
            try
            {
                using (Image src = System.Drawing.Image.FromStream(new MemoryStream(data)))
                {
                    double f = Math.Min(w > 0 ? (double)w / src.Width : 1, h > 0 ? (double)h / src.Height : 1);
                    if (f >= 1)
                        return data;
                    using (Bitmap dst = new Bitmap(Math.Max(1, (int)(src.Width * f)), Math.Max(1, (int)(src.Height * f))))
                    {
                        using (Graphics g = Graphics.FromImage(dst))
                            g.DrawImage(src, 0, 0, dst.Width, dst.Height);
                        MemoryStream ms = new MemoryStream();
                        dst.Save(ms, ImageFormat.Png);
                        type = "image/png";
                        return ms.ToArray();
                    }
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static IEnumerable<T> Page<T>(List<T> all, int page, int size)
        {
            if (size <= 0)
                size = 10;
            return all.Skip((Math.Max(page, 1) - 1) * size).Take(size);
        }

        public static string Time(DateTime t)
        {
            return t.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        static int Int(Dictionary<string, string> q, string key)
        {
            return q.ContainsKey(key) ? LeadingInt(q[key]) : 0;
        }

        // "12&applicationid=..." gives 12.
        static int LeadingInt(string s)
        {
            int n;
            int.TryParse(Regex.Match(s, "^-?[0-9]+").Value, out n);
            return n;
        }

        static byte[] Bytes(XElement x)
        {
            return new UTF8Encoding(false).GetBytes(x.ToString(SaveOptions.DisableFormatting));
        }
    }
}
