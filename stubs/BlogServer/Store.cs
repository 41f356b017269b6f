// The blog server stand-in's store: every user, blog, post, attachment, comment, private message and
// subscription it knows, kept in memory and written whole to the optional store file after each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PicoBlogger.picobloggerWebService;

namespace BlogServer
{
    public class UserRec
    {
        public int Id;
        public string Name = "";
        public string Password = "";
        public string Token = "";
        public byte[] Photo;
        // Everything else the user tells about himself, as UpdateUserProfile sent it.
        public User Profile = new User();
    }

    public class BlogRec
    {
        public int Id;
        public int OwnerId;
        // 100 for a blog on this server, else a linked blog at another provider.
        public int ProviderId = 100;
        public string Name = "";
        public string Title = "";
        public string Description = "";
        // The account at the other provider (Username, EndPoint); for provider 100 the owner's name and "".
        public string Username = "";
        public string EndPoint = "";
    }

    public class PostRec
    {
        public int Id;
        public int BlogId;
        public int AuthorId;
        public string Title = "";
        public string Body = "";
        public string Tags = "";
        public bool Publish;
        public int Visibility;
        public bool ShowOnDashboard;
        public DateTime Created;
        public int Hits;
    }

    public class AttachmentRec
    {
        public int Id;
        public int PostId;
        public string Title = "";
        public string MimeType = "";
        // 1 image, 2 audio, 4 video, 8 any other file.
        public int ContentType;
        public string Extension = "";
        public byte[] Data;
        public int Views;
    }

    public class CommentRec
    {
        public int Id;
        public int PostId;
        // 0 for an anonymous comment.
        public int AuthorId;
        public string Content = "";
        public DateTime Created;
    }

    public class MessageRec
    {
        public int Id;
        public int FromId;
        public int ToId;
        public string Content = "";
        public DateTime Created;
    }

    public class Subscription
    {
        public int UserId;
        // A blog id in BlogSubscriptions, a post id in PostSubscriptions.
        public int TargetId;
    }

    public class Store
    {
        public int LastId;
        // checkForUpdatedClientVersion offers this version when it is newer than the program's; "" offers none.
        public string LatestVersion = "";
        public int LatestVersionSize;
        public List<UserRec> Users = new List<UserRec>();
        public List<BlogRec> Blogs = new List<BlogRec>();
        public List<PostRec> Posts = new List<PostRec>();
        public List<AttachmentRec> Attachments = new List<AttachmentRec>();
        public List<CommentRec> Comments = new List<CommentRec>();
        public List<MessageRec> Messages = new List<MessageRec>();
        public List<Subscription> BlogSubscriptions = new List<Subscription>();
        public List<Subscription> PostSubscriptions = new List<Subscription>();

        [XmlIgnore]
        public string FileName;

        public static Store Load(string fileName)
        {
            Store store = new Store();
            if (fileName != null && File.Exists(fileName))
                using (FileStream fs = File.OpenRead(fileName))
                    store = (Store)new XmlSerializer(typeof(Store)).Deserialize(fs);
            store.FileName = fileName;
            return store;
        }

        public void Save()
        {
            if (FileName == null)
                return;
            MemoryStream ms = new MemoryStream();
            new XmlSerializer(typeof(Store)).Serialize(ms, this);
            File.WriteAllBytes(FileName, ms.ToArray());
        }

        public int NewId()
        {
            return ++LastId;
        }

        public UserRec AddUser(string name, string password)
        {
            UserRec u = new UserRec { Id = NewId(), Name = name, Password = password, Token = Guid.NewGuid().ToString("N") };
            u.Profile = (User)Server.Fill(new User { Gender = 3 }, typeof(User));
            Users.Add(u);
            return u;
        }

        public BlogRec AddBlog(int ownerId, int providerId, string name, string username, string endPoint)
        {
            BlogRec b = new BlogRec { Id = NewId(), OwnerId = ownerId, ProviderId = providerId, Name = name, Username = username, EndPoint = endPoint };
            Blogs.Add(b);
            return b;
        }

        public UserRec User(int id)
        {
            return Users.FirstOrDefault(u => u.Id == id);
        }

        public UserRec UserByName(string name)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public UserRec UserByToken(string token)
        {
            return Users.FirstOrDefault(u => u.Token == token);
        }

        public BlogRec Blog(int id)
        {
            return Blogs.FirstOrDefault(b => b.Id == id);
        }

        public BlogRec BlogByName(string name)
        {
            return Blogs.FirstOrDefault(b => b.ProviderId == 100 && string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public PostRec Post(int id)
        {
            return Posts.FirstOrDefault(p => p.Id == id);
        }

        public List<AttachmentRec> AttachmentsOf(PostRec p)
        {
            return Attachments.Where(a => a.PostId == p.Id).ToList();
        }

        public List<CommentRec> CommentsOf(PostRec p)
        {
            return Comments.Where(c => c.PostId == p.Id).ToList();
        }

        // A post's content type is its first attachment's, 0 for text only.
        public int ContentType(PostRec p)
        {
            AttachmentRec a = Attachments.FirstOrDefault(x => x.PostId == p.Id);
            return a == null ? 0 : a.ContentType;
        }

        // The first image attachment gives the thumbnail; "" when there is none.
        public string Thumbnail(PostRec p)
        {
            AttachmentRec a = Attachments.FirstOrDefault(x => x.PostId == p.Id && x.ContentType == 1);
            return a == null ? "" : a.Id.ToString();
        }

        public int Size(PostRec p)
        {
            return Attachments.Where(a => a.PostId == p.Id).Sum(a => a.Data == null ? 0 : a.Data.Length);
        }

        // The post's author or its blog's owner may change or delete it.
        public bool MayChange(UserRec u, PostRec p)
        {
            BlogRec b = Blog(p.BlogId);
            return p.AuthorId == u.Id || b != null && b.OwnerId == u.Id;
        }

        public void DeletePost(PostRec p)
        {
            Posts.Remove(p);
            Attachments.RemoveAll(a => a.PostId == p.Id);
            Comments.RemoveAll(c => c.PostId == p.Id);
            PostSubscriptions.RemoveAll(s => s.TargetId == p.Id);
        }

        public void DeleteBlog(BlogRec b)
        {
            foreach (PostRec p in Posts.Where(x => x.BlogId == b.Id).ToList())
                DeletePost(p);
            Blogs.Remove(b);
            BlogSubscriptions.RemoveAll(s => s.TargetId == b.Id);
        }
    }
}
