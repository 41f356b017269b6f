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
    }
}
