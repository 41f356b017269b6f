// The blog server stand-in's SOAP methods. Each has the name and parameters of the proxy method it
// answers (PicoWebservice30); Server calls it by name with every input already filled (no nulls).
// ErrorCode: 0 done, -1 unknown token, -2 name already taken, -3 wrong user name or password,
// -4 no such item, -5 not yours, -6 a needed value is missing, -9 not served or failed (see Server).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PicoBlogger.picobloggerWebService;

namespace BlogServer
{
    public class Service
    {
        const int Ok = 0, UnknownToken = -1, NameTaken = -2, WrongPassword = -3, NotFound = -4, NotYours = -5, Missing = -6;

        Server server;

        Store store
        {
            get { return server.Store; }
        }

        public Service(Server server)
        {
            this.server = server;
        }

        // Users ------------------------------------------------------------------------------------------

        public int SignUp(int UserServiceProviderId, string Username, string Password, string Email, string MobileNumber, ApplicationInfo ApplicationInfo, out string UserToken, out BlogServiceProvider[] BlogServiceProviderList)
        {
            UserToken = null;
            BlogServiceProviderList = Providers();
            if (Username.Trim() == "" || Password == "")
                return Missing;
            if (store.UserByName(Username) != null)
                return NameTaken;
            UserRec u = store.AddUser(Username, Password);
            u.Profile.Email = Email;
            u.Profile.MobileNumber = MobileNumber;
            UserToken = u.Token;
            return Ok;
        }

        public int SignIn(int UserServiceProviderId, string Username, string Password, ApplicationInfo ApplicationInfo, out string UserToken, out BlogAccount[] BlogAccountList, out BlogServiceProvider[] BlogServiceProviderList, out User UserProfile)
        {
            UserToken = null;
            BlogAccountList = null;
            UserProfile = null;
            BlogServiceProviderList = Providers();
            UserRec u = store.UserByName(Username);
            if (u == null || u.Password != Password)
                return WrongPassword;
            UserToken = u.Token;
            UserProfile = Profile(u);
            // Own blogs under provider 100 (always present), then one account per linked outside account.
            List<BlogAccount> accounts = new List<BlogAccount> { new BlogAccount { BlogServiceProviderId = 100, Username = u.Name, BlogList = BlogsOf(u, 100).Select(WireBlog).ToArray() } };
            foreach (IGrouping<string, BlogRec> g in store.Blogs.Where(b => b.OwnerId == u.Id && b.ProviderId != 100).GroupBy(b => b.ProviderId + "\n" + b.Username + "\n" + b.EndPoint))
                accounts.Add(new BlogAccount { BlogServiceProviderId = g.First().ProviderId, Username = g.First().Username, EndPoint = g.First().EndPoint, BlogList = g.Select(WireBlog).ToArray() });
            BlogAccountList = accounts.ToArray();
            return Ok;
        }

        public int UpdateUserPassword(int UserServiceProviderId, int userId, string UserToken, string NewPassword, out string UpdatedUserToken)
        {
            UpdatedUserToken = null;
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            if (NewPassword == "")
                return Missing;
            u.Password = NewPassword;
            u.Token = Guid.NewGuid().ToString("N");
            UpdatedUserToken = u.Token;
            return Ok;
        }

        public int UpdateUserProfile(int UserServiceProviderId, string UserToken, User UserProfile)
        {
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            u.Profile = UserProfile;
            return Ok;
        }

        public int UpdateUserProfilePhoto(int UserServiceProviderId, string UserToken, Attachment ProfilePhoto)
        {
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            u.Photo = ProfilePhoto.Data.Length > 0 ? ProfilePhoto.Data : null;
            return Ok;
        }

        public int SearchUsers(string SearchString, string Names, string MobileNumbers, int Gender, bool IncludeInterestsAndAbountMe, bool IncludeExtendedAttributes, string Country, string CityOrState, bool OnlyWithPhotos, string OnlyAgesFromDate, string OnlyAgesToDate, ProximityPoint Proximity, int Role, int SortBy, int SortOrder, int PageNumber, int ItemsPerPage, out User[] Users, out int TotalSearchResultCount)
        {
            List<UserRec> found = store.Users.Where(u =>
                (SearchString == "" || Has(u.Name, SearchString) || Has(u.Profile.FirstName, SearchString) || Has(u.Profile.LastName, SearchString)
                    || IncludeInterestsAndAbountMe && (Has(u.Profile.Interests, SearchString) || Has(u.Profile.AboutMe, SearchString)))
                && (Names == "" || Has(u.Name, Names) || Has(u.Profile.FirstName, Names) || Has(u.Profile.LastName, Names))
                && (MobileNumbers == "" || Has(u.Profile.MobileNumber, MobileNumbers))
                && (Gender == 0 || u.Profile.Gender == Gender)
                && (Country == "" || Has(u.Profile.Country, Country))
                && (CityOrState == "" || Has(u.Profile.City, CityOrState) || Has(u.Profile.State, CityOrState))
                && (!OnlyWithPhotos || u.Photo != null)
                && AgeFits(u.Profile.Birthday, OnlyAgesFromDate, OnlyAgesToDate)).ToList();
            // SortBy 1 user name, 2 first name, 3 last name, else sign-up order; SortOrder 1 descending.
            Func<UserRec, string> key = u => SortBy == 1 ? u.Name : SortBy == 2 ? u.Profile.FirstName : SortBy == 3 ? u.Profile.LastName : u.Id.ToString("D10");
            found = (SortOrder == 1 ? found.OrderByDescending(key, StringComparer.OrdinalIgnoreCase) : found.OrderBy(key, StringComparer.OrdinalIgnoreCase)).ToList();
            TotalSearchResultCount = found.Count;
            Users = Server.Page(found, PageNumber, ItemsPerPage).Select(Profile).ToArray();
            return Ok;
        }

        // Blogs ------------------------------------------------------------------------------------------

        public int SynchronizeBlogServiceProviders(out BlogServiceProvider[] BlogServiceProviderList)
        {
            BlogServiceProviderList = Providers();
            return Ok;
        }

        public int CreateBlog(int UserServiceProviderId, string UserToken, string BlogName, string BlogTitle, string BlogDescription, out Blog Blog)
        {
            Blog = null;
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            if (BlogName.Trim() == "")
                return Missing;
            if (store.BlogByName(BlogName) != null)
                return NameTaken;
            BlogRec b = store.AddBlog(u.Id, 100, BlogName, u.Name, "");
            b.Title = BlogTitle;
            b.Description = BlogDescription;
            Blog = WireBlog(b);
            return Ok;
        }

        // Links the user's account at an outside provider; that account holds one blog, named after it.
        public int AddBlogAccount(int UserServiceProviderId, string UserToken, int BlogServiceProviderId, string Username, string Password, string EndPoint, out Blog[] BlogList)
        {
            BlogList = null;
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            BlogServiceProvider p = Providers().FirstOrDefault(x => x.Id == BlogServiceProviderId && x.Id != 100);
            if (p == null || Username == "" || p.EndPointRequired == 1 && EndPoint == "")
                return Missing;
            List<BlogRec> blogs = BlogsOf(u, p.Id).Where(b => b.Username == Username && b.EndPoint == EndPoint).ToList();
            if (blogs.Count == 0)
                blogs.Add(store.AddBlog(u.Id, p.Id, Username, Username, EndPoint));
            BlogList = blogs.Select(WireBlog).ToArray();
            return Ok;
        }

        public int GetBlogInfobyid(int id, out int OwenerId, out string Title, out string Description, out bool ProfilePhotoExists, out ClientUserMini[] Subscribers)
        {
            OwenerId = 0;
            Title = null;
            Description = null;
            ProfilePhotoExists = false;
            Subscribers = null;
            BlogRec b = store.Blog(id);
            if (b == null)
                return NotFound;
            OwenerId = b.OwnerId;
            Title = b.Title != "" ? b.Title : b.Name;
            Description = b.Description;
            ProfilePhotoExists = store.User(b.OwnerId).Photo != null;
            Subscribers = Fans(b).Select(Mini).ToArray();
            return Ok;
        }

        public int DeleteBlog(string AuthenticationToken, int BlogId)
        {
            UserRec u = store.UserByToken(AuthenticationToken);
            if (u == null)
                return UnknownToken;
            BlogRec b = store.Blog(BlogId);
            if (b == null)
                return NotFound;
            if (b.OwnerId != u.Id)
                return NotYours;
            store.DeleteBlog(b);
            return Ok;
        }

        // Posts ------------------------------------------------------------------------------------------

        public int SendPost(string UserToken, int UserServiceProviderId, Post PostEntry, bool ShowOnDashboard, ApplicationInfo ApplicationInfo, out int postId)
        {
            postId = 0;
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            BlogRec b = store.Blog(PostEntry.TargetBlogId);
            if (b == null)
                return NotFound;
            if (b.OwnerId != u.Id)
                return NotYours;
            PostRec p = new PostRec { Id = store.NewId(), BlogId = b.Id, AuthorId = u.Id, Title = PostEntry.Title, Body = PostEntry.Body, Tags = PostEntry.Tags,
                Publish = PostEntry.Publish, Visibility = PostEntry.Visibility, ShowOnDashboard = ShowOnDashboard, Created = DateTime.UtcNow };
            store.Posts.Add(p);
            foreach (Attachment a in PostEntry.AttachmentList)
                AddAttachment(p, a);
            postId = p.Id;
            return Ok;
        }

        // visibility is the publish flag: 1 published, 0 not.
        public int UpdatePost(int PostId, string AuthenticationToken, int visibility, string title, string body, string tags)
        {
            PostRec p;
            int error = Mine(AuthenticationToken, PostId, out p);
            if (error != Ok)
                return error;
            p.Visibility = visibility;
            p.Publish = visibility == 1;
            p.Title = title;
            p.Body = body;
            p.Tags = tags;
            return Ok;
        }

        public int DeletePost(int PostId, string AuthenticationToken)
        {
            PostRec p;
            int error = Mine(AuthenticationToken, PostId, out p);
            if (error == Ok)
                store.DeletePost(p);
            return error;
        }

        public int AddMediaToMoblog(string AuthenticationToken, Attachment[] Attachments, int MoblogId)
        {
            PostRec p;
            int error = Mine(AuthenticationToken, MoblogId, out p);
            if (error == Ok)
                foreach (Attachment a in Attachments)
                    AddAttachment(p, a);
            return error;
        }

        public int DeleteAttachment(string AuthenticationToken, string AttachmentId)
        {
            AttachmentRec a = store.Attachments.FirstOrDefault(x => x.Id.ToString() == AttachmentId);
            if (a == null)
                return store.UserByToken(AuthenticationToken) == null ? UnknownToken : NotFound;
            PostRec p;
            int error = Mine(AuthenticationToken, a.PostId, out p);
            if (error == Ok)
                store.Attachments.Remove(a);
            return error;
        }

        // Keyword over the title (and body, comments when asked), tags (any of them), date range
        // "yyyyMMdd" inclusive, blog ids, published only when PublishedPosts is 1, content type when
        // not 0. SortBy 2 by hits, else by time; SortOrder 1 descending. PageNumber from 1.
        public int PostSearch(string SearchString, bool IncludeBody, bool IncludeComments, string LocationList, string TagList, bool UntaggedPostsOnly, string OnlyPostsFromDate, string OnlyPostsToDate, ProximityPoint Proximity, int SortBy, int SortOrder, int PageNumber, int ItemsPerPage, string BlogList, int PostVisibility, int PublishedPosts, int postContentType, out Post[] PostEntryList, out int TotalSearchResultCount)
        {
            string key = SearchString.Trim();
            string[] tags = Words(TagList);
            string[] blogs = Words(BlogList);
            DateTime from = Day(OnlyPostsFromDate, DateTime.MinValue), to = Day(OnlyPostsToDate, DateTime.MaxValue.AddDays(-1)).AddDays(1);
            List<PostRec> found = store.Posts.Where(p =>
                (key == "" || Has(p.Title, key) || IncludeBody && Has(p.Body, key) || IncludeComments && store.CommentsOf(p).Any(c => Has(c.Content, key)))
                && (tags.Length == 0 || Words(p.Tags).Any(t => tags.Contains(t, StringComparer.OrdinalIgnoreCase)))
                && (!UntaggedPostsOnly || Words(p.Tags).Length == 0)
                && p.Created >= from && p.Created < to
                && (blogs.Length == 0 || blogs.Contains(p.BlogId.ToString()))
                && (PublishedPosts != 1 || p.Publish)
                && (postContentType == 0 || store.ContentType(p) == postContentType)).ToList();
            Func<PostRec, long> order = p => SortBy == 2 ? p.Hits : p.Created.Ticks;
            found = (SortOrder == 1 ? found.OrderByDescending(order).ThenByDescending(p => p.Id) : found.OrderBy(order).ThenBy(p => p.Id)).ToList();
            TotalSearchResultCount = found.Count;
            PostEntryList = Server.Page(found, PageNumber, ItemsPerPage).Select(WirePost).ToArray();
            return Ok;
        }

        // Comments and messages --------------------------------------------------------------------------

        public int SendComment(int UserServiceProviderId, string UserToken, int PostId, string Comment, ApplicationInfo ApplicationInfo)
        {
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            return AddComment(u.Id, PostId, Comment);
        }

        public int SendCommentAnonmously(int PostId, string CommentSubject)
        {
            return AddComment(0, PostId, CommentSubject);
        }

        // The comment's author, the post's author or the blog's owner may delete it.
        public int DeleteComment(int CommentId, string AuthenticationToken)
        {
            UserRec u = store.UserByToken(AuthenticationToken);
            if (u == null)
                return UnknownToken;
            CommentRec c = store.Comments.FirstOrDefault(x => x.Id == CommentId);
            if (c == null)
                return NotFound;
            if (c.AuthorId != u.Id && !store.MayChange(u, store.Post(c.PostId)))
                return NotYours;
            store.Comments.Remove(c);
            return Ok;
        }

        // Username names a user, or else a blog whose owner gets the message.
        public int SendMessage(int UserServiceProviderId, string UserToken, string Username, string Message, ApplicationInfo ApplicationInfo)
        {
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            UserRec to = store.UserByName(Username);
            BlogRec b = store.BlogByName(Username);
            if (to == null && b != null)
                to = store.User(b.OwnerId);
            if (to == null)
                return NotFound;
            store.Messages.Add(new MessageRec { Id = store.NewId(), FromId = u.Id, ToId = to.Id, Content = Message, Created = DateTime.UtcNow });
            return Ok;
        }

        // Called by the helper once it has stored a message from the REST messages list.
        public int RemoveMessageFromUser(int userServiceProviderId, string AuthenticationToken, int messageId)
        {
            UserRec u = store.UserByToken(AuthenticationToken);
            if (u == null)
                return UnknownToken;
            return store.Messages.RemoveAll(m => m.Id == messageId && m.ToId == u.Id) > 0 ? Ok : NotFound;
        }

        // Subscriptions ----------------------------------------------------------------------------------

        public int SubscribeToBlog(int UserServiceProviderId, string UserToken, int BlogId, int SubscribtionType)
        {
            return Subscribe(store.BlogSubscriptions, UserToken, store.Blog(BlogId) != null, BlogId);
        }

        public int SubscribeToPost(int UserServiceProviderId, string UserToken, int PostId, int SubscribtionType)
        {
            return Subscribe(store.PostSubscriptions, UserToken, store.Post(PostId) != null, PostId);
        }

        public int UnsubscribeFromBlog(int UserServiceProviderId, string UserToken, int BlogId)
        {
            UserRec u = store.UserByToken(UserToken);
            if (u == null)
                return UnknownToken;
            return store.BlogSubscriptions.RemoveAll(s => s.UserId == u.Id && s.TargetId == BlogId) > 0 ? Ok : NotFound;
        }

        // The blog's owner drops one of its fans.
        public int UnsubscribeUserFromBlogAccount(int UserServiceProvider, int SubscriberId, string OwnerAuthenticationToken, int blogAccountId)
        {
            UserRec u = store.UserByToken(OwnerAuthenticationToken);
            if (u == null)
                return UnknownToken;
            BlogRec b = store.Blog(blogAccountId);
            if (b == null)
                return NotFound;
            if (b.OwnerId != u.Id)
                return NotYours;
            return store.BlogSubscriptions.RemoveAll(s => s.UserId == SubscriberId && s.TargetId == b.Id) > 0 ? Ok : NotFound;
        }

        public int WhoIsLookingAtMyBlog(int userProviderId, string AuthenticationToken, int BlogId, int PageNumber, int ItemsPerPage, out ClientUserMini[] Subscribers, out int TotalSearchResultCount)
        {
            Subscribers = null;
            TotalSearchResultCount = 0;
            if (store.UserByToken(AuthenticationToken) == null)
                return UnknownToken;
            BlogRec b = store.Blog(BlogId);
            if (b == null)
                return NotFound;
            List<UserRec> fans = Fans(b);
            TotalSearchResultCount = fans.Count;
            Subscribers = Server.Page(fans, PageNumber, ItemsPerPage).Select(Mini).ToArray();
            return Ok;
        }

        // The blogs the token's user subscribes to, in subscription order.
        public int BlogsIAMLookingAt(int UserServiceProvider, string AuthenticationToken, int UserId, out SubscriptionInfo[] BlogSubscriptions)
        {
            BlogSubscriptions = null;
            UserRec u = store.UserByToken(AuthenticationToken);
            if (u == null)
                return UnknownToken;
            BlogSubscriptions = store.BlogSubscriptions.Where(s => s.UserId == u.Id).Select(s => store.Blog(s.TargetId)).Where(b => b != null)
                .Select(b => new SubscriptionInfo { BlogId = b.Id, BlogName = b.Name, OwnerId = b.OwnerId, ProfilePhotoExists = store.User(b.OwnerId).Photo != null }).ToArray();
            return Ok;
        }

        // The posts the token's user subscribes to, newest first.
        public int PostsIAMLookingAt(int UserServiceProvider, string AuthenticationToken, int UserId, int PageNumber, int ItemsPerPage, out Post[] PostEntryList, out int TotalNumberOfPosts)
        {
            PostEntryList = null;
            TotalNumberOfPosts = 0;
            UserRec u = store.UserByToken(AuthenticationToken);
            if (u == null)
                return UnknownToken;
            List<PostRec> posts = store.PostSubscriptions.Where(s => s.UserId == u.Id).Select(s => store.Post(s.TargetId)).Where(p => p != null)
                .OrderByDescending(p => p.Created).ThenByDescending(p => p.Id).ToList();
            TotalNumberOfPosts = posts.Count;
            PostEntryList = Server.Page(posts, PageNumber, ItemsPerPage).Select(WirePost).ToArray();
            return Ok;
        }

        // Update check -----------------------------------------------------------------------------------

        // A newer build exists when the store's LatestVersion (from the command line or the store file;
        // "" = none) is above the program's version: compared as versions (1.2.10 > 1.2.9) when both
        // parse as such, else as plain text.
        public int checkForUpdatedClientVersion(int applicationId, string applicationVersion, out bool newBuildExists, out string newApplicationVersion, out int applicationSize)
        {
            Version latest, current;
            int compare = Version.TryParse(store.LatestVersion, out latest) && Version.TryParse(applicationVersion, out current)
                ? latest.CompareTo(current) : string.CompareOrdinal(store.LatestVersion, applicationVersion);
            newBuildExists = store.LatestVersion != "" && compare > 0;
            newApplicationVersion = newBuildExists ? store.LatestVersion : applicationVersion;
            applicationSize = newBuildExists ? store.LatestVersionSize : 0;
            return Ok;
        }

        // Helpers ----------------------------------------------------------------------------------------

        static BlogServiceProvider[] Providers()
        {
            return new[] {
                new BlogServiceProvider { Id = 100, Name = "This server", EndPointRequired = 0, Enabled = true, Order = 0 },
                new BlogServiceProvider { Id = 101, Name = "Sample Journal Host", EndPointRequired = 0, Enabled = true, Order = 1 },
                new BlogServiceProvider { Id = 102, Name = "Own Server Journal", EndPointRequired = 1, Enabled = true, Order = 2 } };
        }

        int Mine(string token, int postId, out PostRec p)
        {
            p = store.Post(postId);
            UserRec u = store.UserByToken(token);
            if (u == null)
                return UnknownToken;
            if (p == null)
                return NotFound;
            return store.MayChange(u, p) ? Ok : NotYours;
        }

        int AddComment(int authorId, int postId, string text)
        {
            if (store.Post(postId) == null)
                return NotFound;
            store.Comments.Add(new CommentRec { Id = store.NewId(), PostId = postId, AuthorId = authorId, Content = text, Created = DateTime.UtcNow });
            return Ok;
        }

        int Subscribe(List<Subscription> list, string token, bool exists, int id)
        {
            UserRec u = store.UserByToken(token);
            if (u == null)
                return UnknownToken;
            if (!exists)
                return NotFound;
            if (!list.Any(s => s.UserId == u.Id && s.TargetId == id))
                list.Add(new Subscription { UserId = u.Id, TargetId = id });
            return Ok;
        }

        // MimeType "Image/..", "Audio/..", "Video/.." (any case) give 1, 2, 4; anything else 8.
        void AddAttachment(PostRec p, Attachment a)
        {
            string mime = a.MimeType.ToLowerInvariant();
            int dot = a.Title.LastIndexOf('.');
            store.Attachments.Add(new AttachmentRec { Id = store.NewId(), PostId = p.Id, Title = a.Title, MimeType = a.MimeType, Data = a.Data,
                ContentType = mime.StartsWith("image/") ? 1 : mime.StartsWith("audio/") ? 2 : mime.StartsWith("video/") ? 4 : 8,
                Extension = dot >= 0 ? a.Title.Substring(dot + 1) : mime.Substring(mime.IndexOf('/') + 1) });
        }

        List<BlogRec> BlogsOf(UserRec u, int providerId)
        {
            return store.Blogs.Where(b => b.OwnerId == u.Id && b.ProviderId == providerId).ToList();
        }

        List<UserRec> Fans(BlogRec b)
        {
            return store.BlogSubscriptions.Where(s => s.TargetId == b.Id).Select(s => store.User(s.UserId)).Where(x => x != null).ToList();
        }

        User Profile(UserRec u)
        {
            User p = u.Profile;
            p.Id = u.Id;
            p.Name = u.Name;
            p.ProfilePhotoExists = u.Photo != null;
            p.Blogs = store.Blogs.Where(b => b.OwnerId == u.Id).Select(WireBlog).ToArray();
            p.PostCount = store.Posts.Count(x => x.AuthorId == u.Id);
            return p;
        }

        ClientUserMini Mini(UserRec u)
        {
            return new ClientUserMini { Id = u.Id, Username = u.Name, ProfilePhotoExists = u.Photo != null };
        }

        Blog WireBlog(BlogRec b)
        {
            return new Blog { Id = b.Id, Name = b.Name, Url = server.BlogUrl(b) };
        }

        Post WirePost(PostRec p)
        {
            BlogRec b = store.Blog(p.BlogId);
            return new Post { Id = p.Id, TargetBlogId = p.BlogId, Title = p.Title, Body = p.Body, Tags = p.Tags, Publish = p.Publish, Visibility = p.Visibility,
                HitCount = p.Hits, CreationTime = Server.Time(p.Created), ContentType = store.ContentType(p), Size = store.Size(p),
                AttachmentCount = store.AttachmentsOf(p).Count, CommentsCount = store.CommentsOf(p).Count, ThumbnailId = store.Thumbnail(p),
                Author = new User { Id = p.AuthorId, Name = store.User(p.AuthorId).Name }, Blog = WireBlog(b), BlogServiceProviderId = b.ProviderId };
        }

        public static string[] Words(string s)
        {
            return s.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static bool Has(string s, string part)
        {
            return s != null && s.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        static DateTime Day(string s, DateTime otherwise)
        {
            DateTime d;
            return s.Length >= 8 && DateTime.TryParseExact(s.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : otherwise;
        }

        // Ages come as "<age>0101" (from) and "<age>1231" (to); "" is no bound.
        static bool AgeFits(string birthday, string from, string to)
        {
            if (from.Length <= 4 && to.Length <= 4)
                return true;
            DateTime born = Day(birthday, DateTime.MinValue);
            if (born == DateTime.MinValue)
                return false;
            DateTime today = DateTime.UtcNow.Date;
            int age = today.Year - born.Year - (today < born.AddYears(today.Year - born.Year) ? 1 : 0);
            int low, high;
            return (from.Length <= 4 || int.TryParse(from.Substring(0, from.Length - 4), out low) && age >= low)
                && (to.Length <= 4 || int.TryParse(to.Substring(0, to.Length - 4), out high) && age <= high);
        }
    }
}
