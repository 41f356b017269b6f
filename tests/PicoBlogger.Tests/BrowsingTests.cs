/*
 * Exercises reading and browsing against the server store. Each test seeds run.Server.Store with
 * users, blogs, posts, attachments and comments, then starts the program. It then drives the
 * dashboard, search, post, comment, blog and profile forms by calling their private key and click
 * handlers. Forms fill in after the call returns, so checks on loaded content go through
 * ProgramRun.WaitFor with a condition such as Loaded, which waits for the dashboard's item count,
 * its Enabled state and a hidden wait box. Some tests stop the server mid-test to check the error
 * path, and one restarts it on the same port to check recovery. Choose picks an entry in the
 * program's select-item list, which is the route to most views from a post or a menu.
 */
extern alias blogserver;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using BS = blogserver::BlogServer;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>Browsing and reading against a seeded server stand-in.</summary>
    public class BrowsingTests
    {
        /// <summary>
        /// Calls handler with o as both target and sender and a KeyEventArgs for key, as if the
        /// control had raised KeyDown.
        /// </summary>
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
                // Post i+1 is created i hours ago with n−i hits, so posts[0] ("Post 1") is the
                // newest and most viewed; with n = 3, for example, the hits are 3, 2 and 1.
                posts[i] = new BS.PostRec { Id = s.NewId(), BlogId = blog.Id, AuthorId = ann.Id, Title = "Post " + (i + 1), Body = "Body " + (i + 1), Publish = true, ShowOnDashboard = true, Created = DateTime.UtcNow.AddHours(-i), Hits = n - i };
                s.Posts.Add(posts[i]);
            }
            s.Attachments.Add(new BS.AttachmentRec { Id = s.NewId(), PostId = posts[0].Id, Title = "pic", MimeType = "image/png", ContentType = 1, Extension = "png", Data = Png() });
            // The two comments are 2 and 1 minutes old, so views that list newest first show
            // Second comment before First comment.
            s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = posts[0].Id, AuthorId = bob.Id, Content = "First comment", Created = DateTime.UtcNow.AddMinutes(-2) });
            s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = posts[0].Id, AuthorId = bob.Id, Content = "Second comment", Created = DateTime.UtcNow.AddMinutes(-1) });
            return posts;
        }

        /// <summary>
        /// Returns a blank 8×8 bitmap as PNG bytes, used as attachment or photo data.
        /// </summary>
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
            // InitiateSelectItem opens the list for parent; the item is selected by its text and
            // Enter is sent to the list's KeyDown handler, which acts on that selection. First
            // throws if no item has the given text.
            ProgramRun.Model.InitiateSelectItem(parent);
            SelectItemFormList f = ProgramRun.Field<SelectItemFormList>(ProgramRun.Model, "selectItemList");
            ListView list = ProgramRun.Field<ListView>(f, "listView1");
            list.Items.Cast<ListViewItem>().First(i => i.Text == item).Selected = true;
            Call(f, "listView1_KeyDown", list, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>
        /// Adds a published dashboard post in the same blog and by the same author as like; a
        /// nonzero attachmentType adds one attachment of that type, with extension 3gp for 4 and
        /// png otherwise. The tests pass 4 for the posts they expect to see among videos.
        /// </summary>
        static BS.PostRec AddPost(ProgramRun run, BS.PostRec like, string title, DateTime created, int hits, int attachmentType)
        {
            BS.Store s = run.Server.Store;
            BS.PostRec p = new BS.PostRec { Id = s.NewId(), BlogId = like.BlogId, AuthorId = like.AuthorId, Title = title, Publish = true, ShowOnDashboard = true, Created = created, Hits = hits };
            s.Posts.Add(p);
            if (attachmentType != 0)
                s.Attachments.Add(new BS.AttachmentRec { Id = s.NewId(), PostId = p.Id, ContentType = attachmentType, Extension = attachmentType == 4 ? "3gp" : "png", Data = Png() });
            return p;
        }

        // The comments a form's (internal) commentGridList shows.
        static System.Collections.ArrayList Comments(object form, string grid)
        {
            // Makes two reflection reads: first the grid control by name from the form, then its
            // allComments list.
            return ProgramRun.Field<System.Collections.ArrayList>(ProgramRun.Field<Control>(form, grid), "allComments");
        }

        static string[] Titles(System.Collections.IEnumerable posts)
        {
            // Casts each item to PostEntry, so a list holding any other type throws.
            return posts.Cast<PostEntry>().Select(p => p.titel).ToArray();
        }

        static bool Loaded(DashBoard dash, int count)
        {
            // Holds only once the model has count dashboard items, the dashboard is enabled again
            // and waitBox is hidden; a count of 0 matches an empty page.
            return ProgramRun.Model.DashBoardImages.Count == count && dash.Enabled && !ProgramRun.Field<Control>(dash, "waitBox").Visible;
        }

        [Fact]
        public void Dashboard_shows_recent_posts_pages_on_and_tips_the_selected_post()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // 700 posts ensure that a second page exists.
                BS.PostRec[] posts = Seed(run, 700);
                DashBoard dash = run.Start();
                GridList grid = ProgramRun.Field<GridList>(dash, "gridList");
                // The first page holds aPageSize items, with Post 1 first because it is the
                // newest.
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, grid.aPageSize)));
                Assert.Equal("Post 1", ((PostEntry)ProgramRun.Model.DashBoardImages[0]).titel);
                Assert.True(grid.Visible);
                // panel2 shows the tip for the selected tile, with its title and the two seeded
                // comments.
                Assert.True(ProgramRun.WaitFor(() => dash.panel2.Visible), "no tooltip");
                Assert.Equal("Post 1", grid.imageTitel);
                Assert.Equal(2, grid.numComments);

                // A page that fails to load (server down) hides the grid; the next good page shows it again.
                run.Server.Stop();
                // Index 3 on the pager with Return asks for the next page, and this load fails
                // because the server is stopped.
                dash.selectedControlIndex = 3;
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => !grid.Visible && dash.Enabled));
                run.Server.Start(run.Server.Port);
                // After the server restarts on the same port, index 2 loads page 1 again and the
                // grid reappears.
                dash.selectedControlIndex = 2;
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => grid.aPageIndex == 1 && grid.Visible && Loaded(dash, grid.aPageSize)), "the grid stays hidden");

                dash.selectedControlIndex = 3;
                Key(dash, "panel3_KeyDown", Keys.Return);
                // Page 2 holds min(aPageSize, 700 − aPageSize) items; with a page size of 500 that
                // is 200 items, starting at Post 501.
                Assert.True(ProgramRun.WaitFor(() => grid.aPageIndex == 2 && Loaded(dash, Math.Min(grid.aPageSize, 700 - grid.aPageSize))));
                Assert.Equal("Post " + (grid.aPageSize + 1), ((PostEntry)ProgramRun.Model.DashBoardImages[0]).titel);
            }
        }
    
        [Fact]
        public void Dashboard_keys_go_down_from_the_tiles_to_the_pager_and_the_toolbar_and_back_from_an_empty_page()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Seed(run, 3);
                DashBoard dash = run.Start();
                GridList grid = ProgramRun.Field<GridList>(dash, "gridList");
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 3)));
                // Down from the tiles moves focus to the pager, panel3, and a second Down moves it
                // to the HomePage toolbar; Up then returns to the pager.
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.True(dash.panel3.Focused, "the pager");
                Key(dash, "panel3_KeyDown", Keys.Down);
                Assert.True(dash.HomePage.Focused, "the toolbar");
                Key(dash, "HomePage_KeyDown", Keys.Up);
                // Right then Return on the pager loads page 2, which is empty with only 3 posts;
                // the grid still takes focus, so Down keeps working.
                Key(dash, "panel3_KeyDown", Keys.Right);
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => grid.aPageIndex == 2 && Loaded(dash, 0) && grid.Focused));
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.True(dash.panel3.Focused, "the pager of the empty page");
                // Left and Return go back to page 1 with its three posts.
                Key(dash, "panel3_KeyDown", Keys.Left);
                Key(dash, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => grid.aPageIndex == 1 && Loaded(dash, 3)));
            }
        }

        [Fact]
        public void Video_dashboard_shows_the_recent_video_posts()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                // attachmentType 4 makes "My clip" the only video post.
                AddPost(run, posts[0], "My clip", DateTime.UtcNow, 1, 4);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 3)));
                // Return on HomePage switches the dashboard to view index 1, which lists only My
                // clip.
                Key(dash, "HomePage_KeyDown", Keys.Return);
                Assert.Equal(1, dash.HomePageIndex);
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 1)));
                Assert.Equal(new[] { "My clip" }, Titles(ProgramRun.Model.DashBoardImages));
            }
        }

        [Fact]
        public void Most_popular_lists_posts_by_hits_for_the_week_month_all_time_and_videos()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                // A title of three-byte characters crosses the 256-byte blocks the response is read in.
                string oldHit = "Old hit " + new string('\u20ac', 300);
                // Ranked by hits: oldHit 50 (100 days old), Month hit 40 (20 days old, a video),
                // Post 1 2, Post 2 1. The week keeps Post 1 and 2, the month adds Month hit, and
                // all time adds oldHit.
                AddPost(run, posts[0], oldHit, DateTime.UtcNow.AddDays(-100), 50, 0);
                AddPost(run, posts[0], "Month hit", DateTime.UtcNow.AddDays(-20), 40, 4);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 4)));
                foreach (var period in new[] { new { Item = "Last Week", Expect = new[] { "Post 1", "Post 2" } },
                    new { Item = "Last Month", Expect = new[] { "Month hit", "Post 1", "Post 2" } },
                    new { Item = "All Time", Expect = new[] { oldHit, "Month hit", "Post 1", "Post 2" } } })
                {
                    // Each period opens Popular from the dashboard and picks the period in the
                    // select list; mostPopular is read after each choice.
                    Key(dash, "Popular_KeyDown", Keys.Return);
                    Choose("Popular", period.Item);
                    MostPopular popular = ProgramRun.Field<MostPopular>(ProgramRun.Model, "mostPopular");
                    Assert.True(ProgramRun.WaitFor(() => popular.gridList.GridListImages.Count == period.Expect.Length), period.Item);
                    Assert.Equal(period.Expect, Titles(popular.gridList.GridListImages));
                }
                // Back on the video dashboard, All Time lists only the video post, and the title
                // reads Most Popular Videos.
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
        public void Post_search_lists_the_matching_posts_and_says_when_nothing_matches()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Seed(run, 3);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 3)));
                Key(dash, "Search_KeyDown", Keys.Return);
                Choose("Search", "Search Post");
                PicoSearch search = ProgramRun.Model.mainSearch;
                // "Body 2" matches only the second post's body, so the search covers post bodies.
                ProgramRun.Field<TextBox>(search, "postKeyText").Text = "Body 2";
                Call(search, "menuItem2_Click", search, EventArgs.Empty);
                PostSearchResult result = ProgramRun.Model.postResultForm;
                Assert.True(ProgramRun.WaitFor(() => result.gridList.GridListImages.Count == 1));
                Assert.Equal(new[] { "Post 2" }, Titles(result.gridList.GridListImages));
                // label1 is hidden when there are results and shows the NoResultLabel resource
                // text when there are none.
                Assert.False(ProgramRun.Field<Label>(result, "label1").Visible);

                ProgramRun.Field<TextBox>(search, "postKeyText").Text = "no such words";
                Call(search, "menuItem2_Click", search, EventArgs.Empty);
                result = ProgramRun.Model.postResultForm;
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Field<Label>(result, "label1").Visible));
                Assert.Equal(ProgramRun.Model.picoResourceManager.GetString("NoResultLabel"), ProgramRun.Field<Label>(result, "label1").Text);

                // With the server out of reach the search says so and shows no old results.
                run.Server.Stop();
                ProgramRun.Field<TextBox>(search, "postKeyText").Text = "Body 2";
                // With the server stopped, the search shows one box, keeps the earlier result form
                // and leaves the search form enabled.
                Assert.Equal(new[] { "The search could not be completed." }, ProgramRun.Answer(() => Call(search, "menuItem2_Click", search, EventArgs.Empty), "OK"));
                Assert.Same(result, ProgramRun.Model.postResultForm);
                Assert.True(search.Enabled);
            }
        }

        [Fact]
        public void User_search_lists_the_users_and_Enter_opens_the_profile()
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
                // drawUsers may be null before results arrive, hence the null check before Length.
                Assert.True(ProgramRun.WaitFor(() => result.gridList.drawUsers != null && result.gridList.drawUsers.Length == 1));
                int bob = run.Server.Store.UserByName("bob").Id;
                Assert.Equal(bob, result.gridList.drawUsers[0].Id);
                // With the grid focused, Return opens the profile of the selected user, bob.
                result.gridList.Focus();
                Call(result.gridList, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Form profile = ProgramRun.Field<Form>(ProgramRun.Model, "showUserProf");
                Assert.NotNull(profile);
                Assert.Equal(bob, ProgramRun.Field<PicoBlogger.picobloggerWebService.User>(profile, "targetUser").Id);

                // With the server out of reach the search says so and shows no old results.
                run.Server.Stop();
                ProgramRun.Field<TextBox>(search, "keyText").Text = "ann";
                Assert.Equal(new[] { "The search could not be completed." }, ProgramRun.Answer(() => Call(search, "menuItem2_Click", search, EventArgs.Empty), "OK"));
                Assert.Same(result, ProgramRun.Model.userResultForm);
                Assert.True(search.Enabled);
            }
        }

        [Fact]
        public void Latest_comments_list_the_site_s_comments_newest_first_and_open_one_read_in_full()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                // Adds a three-line comment by ann on Post 2, newer than the seeded ones.
                run.Server.Store.Comments.Add(new BS.CommentRec { Id = run.Server.Store.NewId(), PostId = posts[1].Id, AuthorId = posts[1].AuthorId, Content = "One\ntwo\nthree", Created = DateTime.UtcNow });
                DashBoard dash = run.Start();
                Key(dash, "Comments_KeyDown", Keys.Return);
                RecentComment recent = ProgramRun.Model.recentComment;
                // The list holds three comments in all: the new one plus bob's two.
                Assert.True(ProgramRun.WaitFor(() => Comments(recent, "gridList").Count == 3 && recent.Enabled));
                // menuItem3_Click opens the selected comment, the newest one, whose body must draw
                // as three lines.
                Call(recent, "menuItem3_Click", recent, EventArgs.Empty);
                Assert.Equal(3, DrawnLines(ProgramRun.Field<Label>(ProgramRun.Field<ViewComment>(ProgramRun.Model, "commentViewr"), "bodyLabel")));
                // Down moves the selection to the second entry, Second comment, which opens as a
                // single line under Post 1's title.
                Call(ProgramRun.Field<Control>(recent, "gridList"), "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.Equal("Second comment", ((CommentInfo)Comments(recent, "gridList")[1]).content);
                Call(recent, "menuItem3_Click", recent, EventArgs.Empty);
                ViewComment view = ProgramRun.Field<ViewComment>(ProgramRun.Model, "commentViewr");
                Assert.Equal("Second comment", ProgramRun.Field<Label>(view, "bodyLabel").Text);
                Assert.Equal(1, DrawnLines(ProgramRun.Field<Label>(view, "bodyLabel")));
                Assert.Equal("Post 1", ProgramRun.Field<Label>(view, "titelLabel").Text);
            }
        }

        [Fact]
        public void View_a_post_then_all_its_comments_then_one_comment()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                BS.Store s = run.Server.Store;
                // Comments 3 to 6 are 57 to 54 seconds old, newer than the seeded two, so the
                // viewer lists 6, 5, 4, 3.
                for (int i = 3; i <= 6; i++)
                    s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = posts[0].Id, AuthorId = s.UserByName("bob").Id, Content = "Comment " + i, Created = DateTime.UtcNow.AddSeconds(i - 60) });
                // ann's photo is set to red so the viewer's header can be checked for it.
                s.UserByName("ann").Photo = AccountTests.Png(System.Drawing.Color.Red);
                DashBoard dash = run.Start();
                GridList grid = ProgramRun.Field<GridList>(dash, "gridList");
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 2)));
                grid.Focus();
                // Return on the focused grid sets targetOpenPost to the selected first post before
                // View Post opens it.
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(posts[0].Id, ProgramRun.Model.targetOpenPost.id);
                Choose("PostView", "View Post");
                PostViewer viewer = ProgramRun.Model.postViewer;
                Assert.NotNull(viewer);
                // The title shows the author's photo that was fetched for the post, not the grey default.
                Control header = ProgramRun.Field<Control>(viewer, "titelPanel");
                using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(header.Width, header.Height))
                {
                    header.DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, header.Width, header.Height));
                    Assert.Equal(System.Drawing.Color.Red.ToArgb(), shot.GetPixel(header.Height / 2, header.Height / 2).ToArgb());
                }
                Assert.Equal("Body 1", viewer.targetPost.body);
                Assert.Equal(1, viewer.targetPost.attachmentList.Count);
                Assert.NotNull(viewer.postGridList);
                Assert.Equal(new[] { "Comment 6", "Comment 5", "Comment 4", "Comment 3" }, viewer.targetPost.commentList.Cast<CommentInfo>().Select(c => c.content).ToArray());
                // With six comments, the viewer lists four and shows the View all comments row.
                Assert.True(ProgramRun.Field<Control>(viewer, "viewTotalComments").Visible);

                Key(viewer, "viewTotalComments_KeyDown", Keys.Return);
                RecentComment all = ProgramRun.Model.recentComment;
                // The full list has all six comments, with the oldest, First comment, last.
                Assert.True(ProgramRun.WaitFor(() => Comments(all, "gridList").Count == 6 && all.Enabled));
                Assert.Equal("First comment", ((CommentInfo)Comments(all, "gridList")[5]).content);

                // Down then Return on the comment items opens the second comment shown, Comment 5.
                Key(viewer, "commentItem_KeyDown", Keys.Down);
                Key(viewer, "commentItem_KeyDown", Keys.Return);
                ViewComment view = ProgramRun.Field<ViewComment>(ProgramRun.Model, "commentViewr");
                Assert.Equal("Comment 5", ProgramRun.Field<Label>(view, "bodyLabel").Text);
                Assert.Equal("Post 1", ProgramRun.Field<Label>(view, "titelLabel").Text);
                Assert.StartsWith("bob", ProgramRun.Field<Label>(view, "userNameLabel").Text);
                // menuItem4_Click on the comment view opens its author's profile, bob's.
                Call(view, "menuItem4_Click", view, EventArgs.Empty);
                Assert.Equal("bob", Profile().Name);
            }
        }

        [Fact]
        public void B7_Up_from_view_all_comments_and_Down_Up_in_a_two_row_attachment_grid_keep_the_viewer_open()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 1);
                BS.Store s = run.Server.Store;
                // five comments (the "View all comments" row shows) and three attachments (two grid rows)
                for (int i = 3; i <= 5; i++)
                {
                    s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = posts[0].Id, AuthorId = posts[0].AuthorId, Content = "Comment " + i, Created = DateTime.UtcNow });
                    if (i < 5)
                        s.Attachments.Add(new BS.AttachmentRec { Id = s.NewId(), PostId = posts[0].Id, Title = "pic" + i, MimeType = "image/png", ContentType = 1, Extension = "png", Data = Png() });
                }
                Assert.True(ProgramRun.WaitFor(() => Loaded(run.Start(), 1)));
                ProgramRun.Model.targetOpenPost = (PostEntry)ProgramRun.Model.DashBoardImages[0];
                Choose("PostView", "View Post");
                PostViewer viewer = ProgramRun.Model.postViewer;
                // Up from View all comments, then Down and Up in the two-row attachment grid, must
                // move focus without closing the viewer.
                Key(viewer, "viewTotalComments_KeyDown", Keys.Up);
                Key(viewer, "postGridList_KeyDown", Keys.Down);
                Key(viewer, "postGridList_KeyDown", Keys.Up);
                Assert.Equal(2, viewer.postGridList.maxRow);
                Assert.True(viewer.Visible);
            }
        }

        [Fact]
        public void B9_Down_in_a_long_comment_scrolls_its_text()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 1);
                // The comment is the numbers 1 to 80 on separate lines, much taller than the view.
                run.Server.Store.Comments.Add(new BS.CommentRec { Id = run.Server.Store.NewId(), PostId = posts[0].Id, AuthorId = posts[0].AuthorId, Content = string.Join("\n", Enumerable.Range(1, 80)), Created = DateTime.UtcNow });
                Key(run.Start(), "Comments_KeyDown", Keys.Return);
                RecentComment recent = ProgramRun.Model.recentComment;
                Assert.True(ProgramRun.WaitFor(() => Comments(recent, "gridList").Count == 3 && recent.Enabled));
                Call(recent, "menuItem3_Click", recent, EventArgs.Empty);
                ViewComment view = ProgramRun.Field<ViewComment>(ProgramRun.Model, "commentViewr");
                // Keys need the view to be the active window, so the test waits for that first.
                Assert.True(ProgramRun.WaitFor(() => Form.ActiveForm == view), "the comment did not come forward");
                Label body = ProgramRun.Field<Label>(view, "bodyLabel");
                int top = body.Top;
                // Down is pressed on the focused control, or on the view itself; the body label's
                // Top must decrease as the text scrolls.
                Press(view.ActiveControl ?? view, Keys.Down);
                Assert.True(body.Top < top, "the text did not move");
            }
        }

        // Opens the blog of the dashboard's first post through the post's "View Blog".
        static BlogViewer OpenBlog(DashBoard dash, int posts)
        {
            // Waits for posts dashboard items first, because DashBoardImages[0] is read next.
            Assert.True(ProgramRun.WaitFor(() => Loaded(dash, posts)), "dashboard");
            ProgramRun.Model.targetOpenPost = (PostEntry)ProgramRun.Model.DashBoardImages[0];
            Choose("PostView", "View Blog");
            return ProgramRun.Model.blogViewer;
        }

        static bool Shows(BlogViewer blog, params string[] titles)
        {
            // True only when the blog view is enabled, its grid is visible and the grid's titles
            // match titles exactly and in order.
            GenericGridList grid = ProgramRun.Field<GenericGridList>(blog, "gridList");
            return blog.Enabled && grid.Visible && Titles(grid.GridListImages).SequenceEqual(titles);
        }

        [Fact]
        public void Blog_viewer_shows_a_month_pages_on_and_steps_through_months_even_an_empty_one()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 1);
                // month is the first day of the current month, so a post one hour before it falls
                // in the previous month.
                DateTime month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                AddPost(run, posts[0], "Last month", month.AddHours(-1), 1, 0);
                // Posts 2 to 700 are seconds old and Post 1 comes from Seed, so the current month
                // holds 700 posts, with Post 1 the newest.
                for (int i = 2; i <= 700; i++)
                    AddPost(run, posts[0], "Post " + i, DateTime.Now.AddSeconds(-i), 1, 0);
                DashBoard dash = run.Start();
                // The dashboard shows min(701, its page size) posts, 701 being every post the seed
                // and the loop add.
                BlogViewer blog = OpenBlog(dash, Math.Min(701, ProgramRun.Field<GridList>(dash, "gridList").aPageSize));
                GenericGridList grid = ProgramRun.Field<GenericGridList>(blog, "gridList");
                int size = grid.PageSize;
                Assert.True(ProgramRun.WaitFor(() => Shows(blog, Enumerable.Range(1, size).Select(i => "Post " + i).ToArray())), "page 1: " + string.Join(",", Titles(grid.GridListImages)));
                // TotalNumber counts this month's 700 posts, not the post from last month.
                Assert.Equal(700, grid.TotalNumber);

                // Index 2 with Return on panel3 moves the blog to its next page.
                blog.selectedControlIndex = 2;
                Key(blog, "panel3_KeyDown", Keys.Return);
                Assert.True(ProgramRun.WaitFor(() => grid.PageIndex == 2 && Shows(blog, Enumerable.Range(size + 1, Math.Min(size, 700 - size)).Select(i => "Post " + i).ToArray())), "page 2: " + string.Join(",", Titles(grid.GridListImages)));

                // << to last month, << to an empty month (the grid hides), >> back to last month.
                foreach (var step in new[] { new { Arrow = 4, Expect = new[] { "Last month" } }, new { Arrow = 4, Expect = new string[0] }, new { Arrow = 3, Expect = new[] { "Last month" } } })
                {
                    // Arrow 4 steps one month back and arrow 3 one month forward: to last month,
                    // then to the empty month before it (grid hidden, TotalNumber 0), then back.
                    blog.selectedControlIndex = step.Arrow;
                    Key(blog, "panel2_KeyDown", Keys.Return);
                    Assert.True(ProgramRun.WaitFor(() => step.Expect.Length == 0 ? blog.Enabled && !grid.Visible && grid.TotalNumber == 0 : Shows(blog, step.Expect)), "month " + ProgramRun.Model.blogViewrMonth);
                }
                // blogViewrMonth ends on last month's number.
                Assert.Equal(month.AddMonths(-1).Month, ProgramRun.Model.blogViewrMonth);
                // The month header's bar runs from "<<" to ">>" under the white month name.
                System.Drawing.Bitmap header = new System.Drawing.Bitmap(blog.panel2.Width, blog.panel2.Height);
                blog.panel2.DrawToBitmap(header, new System.Drawing.Rectangle(0, 0, header.Width, header.Height));
                // The pixels at x = 40 and x = width − 40 on row 1 must match, showing one bar
                // spans the header, and some column between them must have a bright pixel from the
                // month name.
                Assert.Equal(header.GetPixel(40, 1), header.GetPixel(header.Width - 40, 1));
                Assert.Contains(Enumerable.Range(40, header.Width - 80), x => Enumerable.Range(0, header.Height).Any(y => header.GetPixel(x, y).GetBrightness() > 0.5));
            }
        }

        [Fact]
        public void Blog_options_show_the_blog_s_most_popular_posts_and_its_recent_comments()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 2);
                BS.Store s = run.Server.Store;
                BS.BlogRec other = s.AddBlog(s.UserByName("bob").Id, 100, "bobblog", "bob", "");
                // Bob's hit has 99 hits and a comment but sits in bobblog, so it must not appear
                // in ann's blog options.
                BS.PostRec elsewhere = AddPost(run, posts[0], "Bob's hit", DateTime.UtcNow.AddDays(-1), 99, 0);
                elsewhere.BlogId = other.Id;
                s.Comments.Add(new BS.CommentRec { Id = s.NewId(), PostId = elsewhere.Id, AuthorId = s.UserByName("ann").Id, Content = "Elsewhere", Created = DateTime.UtcNow });
                DashBoard dash = run.Start();
                // Waits for 3 dashboard posts: Post 1, Post 2 and Bob's hit.
                BlogViewer blog = OpenBlog(dash, 3);
                Assert.True(ProgramRun.WaitFor(() => blog.Enabled), "blog");

                // menuItem5_Click lists this blog's most popular posts; menuItem6_Click below
                // lists its recent comments, newest first.
                Call(blog, "menuItem5_Click", blog, EventArgs.Empty);
                MostPopular popular = ProgramRun.Model.mostPopular;
                Assert.True(ProgramRun.WaitFor(() => popular.gridList.GridListImages.Count == 2), "popular");
                Assert.Equal(new[] { "Post 1", "Post 2" }, Titles(popular.gridList.GridListImages));

                Call(blog, "menuItem6_Click", blog, EventArgs.Empty);
                RecentComment recent = ProgramRun.Model.recentComment;
                Assert.True(ProgramRun.WaitFor(() => Comments(recent, "gridList").Count == 2 && recent.Enabled), "comments " + Comments(recent, "gridList").Count);
                Assert.Equal(new[] { "Second comment", "First comment" }, Comments(recent, "gridList").Cast<CommentInfo>().Select(c => c.content).ToArray());
            }
        }

        /// <summary>
        /// Reads the profile form from showUserProf, asserts it is still open and returns its
        /// targetUser.
        /// </summary>
        static PicoBlogger.picobloggerWebService.User Profile()
        {
            Form profile = ProgramRun.Field<Form>(ProgramRun.Model, "showUserProf");
            Assert.False(profile.IsDisposed, "the profile closed");
            return ProgramRun.Field<PicoBlogger.picobloggerWebService.User>(profile, "targetUser");
        }

        [Fact]
        public void User_profile_opens_for_a_post_s_author_and_a_blog_s_owner()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Seed(run, 1);
                BS.UserRec ann = run.Server.Store.UserByName("ann");
                ann.Profile.FirstName = "Annie";
                // The birthday is stored as year, month and day digits, and the profile shows it
                // as the local long date.
                ann.Profile.Birthday = "19840307";
                ann.Photo = Png();
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 1)));
                ProgramRun.Model.targetOpenPost = (PostEntry)ProgramRun.Model.DashBoardImages[0];
                Choose("PostView", "View User Profile");
                Assert.Equal("ann", Profile().Name);
                Assert.Equal("Annie", Profile().FirstName);
                Assert.Equal(new DateTime(1984, 3, 7).ToLongDateString(), Profile().Birthday);

                BlogViewer blog = OpenBlog(dash, 1);
                Assert.True(ProgramRun.WaitFor(() => blog.Enabled));
                // menuItem4_Click on the blog opens its owner's profile.
                Call(blog, "menuItem4_Click", blog, EventArgs.Empty);
                Assert.Equal(ann.Id, Profile().Id);
            }
        }

        [Fact]
        public void View_blog_of_a_user_with_two_blogs_lets_one_be_picked_with_the_keys_and_subscribed()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.PostRec[] posts = Seed(run, 1);
                // Gives ann a second blog with one post, so her profile offers two blogs to pick
                // from.
                BS.BlogRec second = run.Server.Store.AddBlog(posts[0].AuthorId, 100, "annsecond", "ann", "");
                AddPost(run, posts[0], "In the second blog", DateTime.Now.AddMinutes(-5), 1, 0).BlogId = second.Id;
                DashBoard dash = run.Start();
                Click(dash, "menuItem6_Click");     // Options > Sign In, as bob
                SignIn signIn = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
                ProgramRun.Field<TextBox>(signIn, "txt_UserName").Text = "bob";
                ProgramRun.Field<TextBox>(signIn, "txt_Password").Text = "pw";
                Click(signIn, "options_Click");
                // Once signed in as bob, the dashboard shows two posts.
                Assert.True(ProgramRun.WaitFor(() => Loaded(dash, 2)));
                ProgramRun.Model.targetOpenPost = (PostEntry)ProgramRun.Model.DashBoardImages[0];
                Choose("PostView", "View User Profile");
                Form profile = ProgramRun.Field<Form>(ProgramRun.Model, "showUserProf");
                // menuItem6_Click on the profile lists ann's blogs in userBlogAccount.
                Call(profile, "menuItem6_Click", profile, EventArgs.Empty);
                UserBlogAccounts pick = ProgramRun.Field<UserBlogAccounts>(ProgramRun.Model, "userBlogAccount");
                Assert.True(ProgramRun.WaitFor(() => Form.ActiveForm == pick), "the blogs did not come forward");
                // Down selects the second blog, and Subscribe then records a subscription to it,
                // confirmed with one OK.
                Press(pick.ActiveControl ?? pick, Keys.Down);
                ProgramRun.Answer(() => Call(pick, "menuItem4_Click", pick, EventArgs.Empty), "OK");     // Subscribe
                Assert.Equal(second.Id, run.Server.Store.BlogSubscriptions.Single().TargetId);
                // Return on the list opens the selected blog, which shows only its own post.
                Key(pick, "UserBlogAccounts_KeyDown", Keys.Return);
                Assert.Equal(second.Id, ProgramRun.Model.targetBlog.blogId);
                BlogViewer blog = ProgramRun.Model.blogViewer;
                Assert.True(ProgramRun.WaitFor(() => Shows(blog, "In the second blog")));
            }
        }
    }
}
