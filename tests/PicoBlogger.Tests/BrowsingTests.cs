extern alias blogserver;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using BS = blogserver::BlogServer;

namespace PicoBlogger.Tests
{
    /// <summary>Browsing and reading (jobs B1-B12, B14) against a seeded server stand-in.</summary>
    public class BrowsingTests
    {
        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        static void Key(object o, string handler, Keys key)
        {
            Call(o, handler, o, new KeyEventArgs(key));
        }

        // ann writes blog "annblog" with n published dashboard posts, newest first by id; post 1 has an image
        // attachment and two comments by bob.
        static BS.PostRec[] Seed(ProgramRun run, int n)
        {
            BS.Store s = run.Server.Store;
            BS.UserRec ann = s.AddUser("ann", "pw"), bob = s.AddUser("bob", "pw");
            BS.BlogRec blog = s.AddBlog(ann.Id, 100, "annblog", "ann", "");
            BS.PostRec[] posts = new BS.PostRec[n];
            for (int i = 0; i < n; i++)
            {
                posts[i] = new BS.PostRec { Id = s.NewId(), BlogId = blog.Id, AuthorId = ann.Id, Title = "Post " + (i + 1), Body = "Body " + (i + 1), Publish = true, ShowOnDashboard = true, Created = DateTime.UtcNow.AddHours(-i), Hits = n - i };
                s.Posts.Add(posts[i]);
            }
            s.Attachments.Add(new BS.AttachmentRec { Id = s.NewId(), PostId = posts[0].Id, Title = "pic", MimeType = "image/png", ContentType = 1, Extension = "png", Data = Png() });
            s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = posts[0].Id, AuthorId = bob.Id, Content = "First comment", Created = DateTime.UtcNow.AddMinutes(-2) });
            s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = posts[0].Id, AuthorId = bob.Id, Content = "Second comment", Created = DateTime.UtcNow.AddMinutes(-1) });
            return posts;
        }

        static byte[] Png()
        {
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8))
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                b.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        // Opens the SelectItemFormList the program opens for parent and presses Enter on its item.
        static void Choose(string parent, string item)
        {
            ProgramRun.Model.InitiateSelectItem(parent);
            SelectItemFormList f = ProgramRun.Field<SelectItemFormList>(ProgramRun.Model, "selectItemList");
            ListView list = ProgramRun.Field<ListView>(f, "listView1");
            list.Items.Cast<ListViewItem>().First(i => i.Text == item).Selected = true;
            Call(f, "listView1_KeyDown", list, new KeyEventArgs(Keys.Enter));
        }

        static BS.PostRec AddPost(ProgramRun run, BS.PostRec like, string title, DateTime created, int hits, int attachmentType)
        {
            BS.Store s = run.Server.Store;
            BS.PostRec p = new BS.PostRec { Id = s.NewId(), BlogId = like.BlogId, AuthorId = like.AuthorId, Title = title, Publish = true, ShowOnDashboard = true, Created = created, Hits = hits };
            s.Posts.Add(p);
            if (attachmentType != 0)
                s.Attachments.Add(new BS.AttachmentRec { Id = s.NewId(), PostId = p.Id, ContentType = attachmentType, Extension = attachmentType == 4 ? "3gp" : "png", Data = Png() });
            return p;
        }

        static string[] Titles(System.Collections.IEnumerable posts)
        {
            return posts.Cast<PostEntry>().Select(p => p.titel).ToArray();
        }

        static bool Loaded(DashBoard dash, int count)
        {
            return ProgramRun.Model.DashBoardImages.Count == count && dash.Enabled && !ProgramRun.Field<Control>(dash, "waitBox").Visible;
        }

        [Fact]
        public void B1_dashboard_shows_recent_posts_pages_on_and_tips_the_selected_post()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 700);
                DashBoard dash = run.Start();
                GridList grid = ProgramRun.Field<GridList>(dash, "gridList");
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, grid.aPageSize)));
                Assert.Equal("Post 1", ((PostEntry)ProgramRun.Model.DashBoardImages[0]).titel);
                Assert.True(grid.Visible);
                Assert.True(ProgramRun.WaitFor(() => dash.panel2.Visible, 5000), "no tooltip");
                Assert.Equal("Post 1", grid.imageTitel);
                Assert.Equal(2, grid.numComments);

                // A page that fails to load (server down) hides the grid; the next good page shows it again.
                run.Server.Stop();
                dash.selectedControlIndex = 3;
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => !grid.Visible && dash.Enabled));
                run.Server.Start(run.Server.Port);
                dash.selectedControlIndex = 2;
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => grid.aPageIndex == 1 && grid.Visible && Loaded(dash, grid.aPageSize)), "the grid stays hidden");

                dash.selectedControlIndex = 3;
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => grid.aPageIndex == 2 && Loaded(dash, Math.Min(grid.aPageSize, 700 - grid.aPageSize))));
                Assert.Equal("Post " + (grid.aPageSize + 1), ((PostEntry)ProgramRun.Model.DashBoardImages[0]).titel);
            }
        }
    
        [Fact]
        public void B2_video_dashboard_shows_the_recent_video_posts()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                AddPost(run, posts[0], "My clip", DateTime.UtcNow, 1, 4);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 3)));
                Key(dash, "HomePage_KeyDown", Keys.Return);
                Assert.Equal(1, dash.HomePageIndex);
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 1)));
                Assert.Equal(new[] { "My clip" }, Titles(ProgramRun.Model.DashBoardImages));
            }
        }

        [Fact]
        public void B3_most_popular_lists_posts_by_hits_for_the_week_month_all_time_and_videos()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                AddPost(run, posts[0], "Old hit", DateTime.UtcNow.AddDays(-100), 50, 0);
                AddPost(run, posts[0], "Month hit", DateTime.UtcNow.AddDays(-20), 40, 4);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 4)));
                foreach (var period in new[] { new { Item = "Last Week", Expect = new[] { "Post 1", "Post 2" } },
                    new { Item = "Last Month", Expect = new[] { "Month hit", "Post 1", "Post 2" } },
                    new { Item = "All Time", Expect = new[] { "Old hit", "Month hit", "Post 1", "Post 2" } } })
                {
                    Key(dash, "Popular_KeyDown", Keys.Return);
                    Choose("Popular", period.Item);
                    MostPopular popular = ProgramRun.Field<MostPopular>(ProgramRun.Model, "mostPopular");
                    Assert.True(ProgramRun.WaitFor(() => popular.gridList.GridListImages.Count == period.Expect.Length), period.Item);
                    Assert.Equal(period.Expect, Titles(popular.gridList.GridListImages));
                }
                Key(dash, "HomePage_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 1)));
                Key(dash, "Popular_KeyDown", Keys.Return);
                Choose("Popular", "All Time");
                MostPopular videos = ProgramRun.Field<MostPopular>(ProgramRun.Model, "mostPopular");
                Assert.Equal("Most Popular Videos", videos.Text);
                Assert.True(ProgramRun.WaitFor(() => videos.gridList.GridListImages.Count == 1));
                Assert.Equal(new[] { "Month hit" }, Titles(videos.gridList.GridListImages));
            }
        }
    
        [Fact]
        public void B5_post_search_lists_the_matching_posts_and_says_when_nothing_matches()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Seed(run, 3);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 3)));
                Key(dash, "Search_KeyDown", Keys.Return);
                Choose("Search", "Search Post");
                PicoSearch search = ProgramRun.Model.mainSearch;
                ProgramRun.Field<TextBox>(search, "postKeyText").Text = "Body 2";
                Call(search, "menuItem2_Click", search, EventArgs.Empty);
                PostSearchResult result = ProgramRun.Model.postResultForm;
                Assert.True(ProgramRun.WaitFor(() => result.gridList.GridListImages.Count == 1));
                Assert.Equal(new[] { "Post 2" }, Titles(result.gridList.GridListImages));
                Assert.False(ProgramRun.Field<Label>(result, "label1").Visible);

                ProgramRun.Field<TextBox>(search, "postKeyText").Text = "no such words";
                Call(search, "menuItem2_Click", search, EventArgs.Empty);
                result = ProgramRun.Model.postResultForm;
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Field<Label>(result, "label1").Visible));
                Assert.Equal(ProgramRun.Model.picoResourceManager.GetString("NoResultLabel"), ProgramRun.Field<Label>(result, "label1").Text);
            }
        }

        [Fact]
        public void B6_user_search_lists_the_users_and_Enter_opens_the_profile()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Seed(run, 1);
                DashBoard dash = run.Start();
                Key(dash, "Search_KeyDown", Keys.Return);
                Choose("Search", "Search User");
                PicoSearch search = ProgramRun.Model.mainSearch;
                ProgramRun.Field<TextBox>(search, "keyText").Text = "bob";
                Call(search, "menuItem2_Click", search, EventArgs.Empty);
                UserSearchResult result = ProgramRun.Model.userResultForm;
                Assert.True(ProgramRun.WaitFor(() => result.gridList.drawUsers != null && result.gridList.drawUsers.Length == 1));
                int bob = run.Server.Store.UserByName("bob").Id;
                Assert.Equal(bob, result.gridList.drawUsers[0].Id);
                result.gridList.Focus();
                Call(result.gridList, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Form profile = ProgramRun.Field<Form>(ProgramRun.Model, "showUserProf");
                Assert.NotNull(profile);
                Assert.Equal(bob, ProgramRun.Field<PicoBlogger.picobloggerWebService.User>(profile, "targetUser").Id);
            }
        }
    }
}
