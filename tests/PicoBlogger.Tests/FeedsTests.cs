/*
 * Drives the PicoBlogger forms end to end against the blog server that ProgramRun holds, covering
 * feeds, the inbox, subscriptions, fans and blog accounts. Each test first fills the server's
 * store through World, then starts the program and signs in as ann with StartAsAnn; the feed tests
 * also call TurnOnFeeds, which returns only once the helper has written picoDB.xml and a feed list
 * is open. Forms are reached through fields of ProgramRun.Model, and their handlers are run by
 * name with Click or Call. Message boxes are answered in order by ProgramRun.Answer, which returns
 * their texts. Results are checked on the server's store and in Settings.csv, BlogAccountss.csv
 * and picoDB.xml under ProgramRun.Folder.
 */
extern alias blogserver;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>
    /// Feeds, inbox, subscriptions, fans and blog accounts, tried by ann and bob, who follow each
    /// other's blogs and posts on the server stand-in; the feeds are filled by the helper process the program starts.
    /// </summary>
    public class FeedsTests
    {
        /// <summary>Calls the handler that a menu item calls.</summary>
        static T OpenForm<T>() where T : Form
        {
            T form = null;
            // Polls with ProgramRun.WaitFor until a form of type T that is not disposed is open,
            // and takes the newest one because an older disposed or replaced copy may still be
            // listed; the test fails with the type's name if none appears.
            Assert.True(ProgramRun.WaitFor(() => (form = Application.OpenForms.OfType<T>().LastOrDefault(f => !f.IsDisposed)) != null), typeof(T).Name + " did not open");
            return form;
        }

        static string Settings(int field)
        {
            // Reads the whole file as a single line, splits it on commas and returns the field at
            // that index, so a file with fewer fields throws here.
            return File.ReadAllText(Path.Combine(ProgramRun.Folder, "Settings.csv")).Split(',')[field];
        }

        /// <summary>
        /// ann and bob each have a blog and a post and follow each other's blog and post; bob has commented on his
        /// post and sent ann a private message.
        /// </summary>
        class World
        {
            public blogserver::BlogServer.UserRec Ann, Bob;
            public blogserver::BlogServer.BlogRec AnnBlog, BobBlog;
            public blogserver::BlogServer.PostRec AnnPost, BobPost;

            public World(ProgramRun run)
            {
                // All records go straight into the server's store before the program starts, so
                // ann's sign-in and the helper's first poll already see them; every id comes from
                // the store's AddUser, AddBlog or NewId.
                var s = run.Server.Store;
                Ann = s.AddUser("ann", "pw1");
                Bob = s.AddUser("bob", "pw2");
                AnnBlog = s.AddBlog(Ann.Id, 100, "annblog", "ann", "");
                BobBlog = s.AddBlog(Bob.Id, 100, "bobblog", "bob", "");
                // The Created times are spaced out: ann's post two hours ago, bob's post one hour
                // ago, bob's comment 30 minutes ago and the message 10 minutes ago.
                AnnPost = new blogserver::BlogServer.PostRec { Id = s.NewId(), BlogId = AnnBlog.Id, AuthorId = Ann.Id, Title = "Ann's walk", Body = "Hills", Publish = true, Created = DateTime.UtcNow.AddHours(-2) };
                BobPost = new blogserver::BlogServer.PostRec { Id = s.NewId(), BlogId = BobBlog.Id, AuthorId = Bob.Id, Title = "Bob's boat", Body = "Sails", Tags = "sea", Publish = true, Created = DateTime.UtcNow.AddHours(-1) };
                s.Posts.Add(AnnPost);
                s.Posts.Add(BobPost);
                // Blog and post subscriptions run both ways, so ann follows bob's blog and post
                // and bob follows ann's, which makes bob a fan of annblog.
                s.BlogSubscriptions.Add(new blogserver::BlogServer.Subscription { UserId = Ann.Id, TargetId = BobBlog.Id });
                s.BlogSubscriptions.Add(new blogserver::BlogServer.Subscription { UserId = Bob.Id, TargetId = AnnBlog.Id });
                s.PostSubscriptions.Add(new blogserver::BlogServer.Subscription { UserId = Ann.Id, TargetId = BobPost.Id });
                s.PostSubscriptions.Add(new blogserver::BlogServer.Subscription { UserId = Bob.Id, TargetId = AnnPost.Id });
                // The one comment is on bob's post, which ann follows, so it is the only comment
                // that can reach ann's feeds.
                s.Comments.Add(new blogserver::BlogServer.CommentRec { Id = s.NewId(), PostId = BobPost.Id, AuthorId = Bob.Id, Content = "Wind is up", Created = DateTime.UtcNow.AddMinutes(-30) });
                s.Messages.Add(new blogserver::BlogServer.MessageRec { Id = s.NewId(), FromId = Bob.Id, ToId = Ann.Id, Content = "Sail with me?", Created = DateTime.UtcNow.AddMinutes(-10) });
            }
        }

        /// <summary>Starts the program and signs ann in through Options > Sign In.</summary>
        static DashBoard StartAsAnn(ProgramRun run)
        {
            DashBoard dash = run.Start();
            // This handler opens the sign-in form, which is then read from the model's SignInfrm
            // field and filled in before its options_Click handler runs.
            Click(dash, "menuItem6_Click");
            SignIn signIn = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
            ProgramRun.Field<TextBox>(signIn, "txt_UserName").Text = "ann";
            ProgramRun.Field<TextBox>(signIn, "txt_Password").Text = "pw1";
            Click(signIn, "options_Click");
            // The dashboard title changes to greet the user only after the server accepts the
            // sign-in, so this proves ann is signed in.
            Assert.Equal("Dashboard - Hi ann,", dash.Text);
            return dash;
        }

        /// <summary>
        /// Settings > Application: ticks "retrieve subscriptions" every minute and saves, which tells the helper; the
        /// helper then polls the server and writes the new posts, comments and messages to picoDB.xml.
        /// </summary>
        static void TurnOnFeeds(DashBoard dash)
        {
            Click(dash, "menuItem15_Click");
            PicoBloggerSettings settings = OpenForm<PicoBloggerSettings>();
            // Choosing index 0 of the interval list must write "60000" into the fourth field of
            // Settings.csv, which is checked next.
            ProgramRun.Field<CheckBox>(settings, "RetrieveSubscripCheckBox").Checked = true;
            ProgramRun.Field<ComboBox>(settings, "RetrieveSubscriptionComboBox").SelectedIndex = 0;
            Click(settings, "menuItem1_Click");
            Assert.Equal("60000", Settings(3));
            // The helper polls the server on its own, so this waits until picoDB.xml holds a
            // PostSubscriptions element before any feed list is read.
            Assert.True(ProgramRun.WaitFor(() => File.ReadAllText(Path.Combine(ProgramRun.Folder, "picoDB.xml")).Contains("<PostSubscriptions>")), "the helper wrote no feeds");
            // The helper's notice on 15032 then opens a feed list; a list the test opens before it would be replaced.
            Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.myfeeds != null), "no feed list opened");
        }

        static ArrayList Listed(MyFeeds feeds)
        {
            // Gets the allComments list from inside the form's commGridList control; comment feeds
            // and the inbox both show their rows through this list.
            return ProgramRun.Field<ArrayList>(ProgramRun.Field<Control>(feeds, "commGridList"), "allComments");
        }

        [Fact]
        public void My_feeds_lists_comments_on_followed_posts_opens_and_deletes_one()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // Only the records written into the store are needed, so the World object is not
                // kept.
                new World(run);
                DashBoard dash = StartAsAnn(run);
                TurnOnFeeds(dash);

                Click(dash, "menuItem17_Click");
                MyFeeds feeds = ProgramRun.Model.myfeeds;
                // Only bob's comment on the followed post is listed, because ann's own post has no
                // comments.
                Assert.Equal("Wind is up", ((CommentInfo)Assert.Single(Listed(feeds))).content);
                Click(feeds, "menuItem5_Click");
                // Opening the selected row shows it in the model's commentViewr form, whose
                // Commentbody holds the comment's text.
                Assert.Contains("Wind is up", ProgramRun.Field<string>(ProgramRun.Field<ViewComment>(ProgramRun.Model, "commentViewr"), "Commentbody"));

                // Deleting the only comment must empty the local comment store, show the
                // empty-list label and disable both delete and open.
                Click(feeds, "menuItem4_Click");
                Assert.Empty(ProgramRun.Model.picoDb.getAllComments());
                Assert.True(ProgramRun.Field<Label>(feeds, "label1").Visible);
                Assert.False(ProgramRun.Field<MenuItem>(feeds, "menuItem4").Enabled || ProgramRun.Field<MenuItem>(feeds, "menuItem5").Enabled);
            }
        }

        [Fact]
        public void My_inbox_lists_a_new_private_message_which_is_read_answered_and_deleted()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                DashBoard dash = StartAsAnn(run);
                TurnOnFeeds(dash);

                Click(dash, "menuItem22_Click");
                MyFeeds inbox = ProgramRun.Model.myfeeds;
                // This same form type serves as the inbox and is told apart here by its title.
                Assert.Equal("My Inbox", inbox.Text);
                Assert.Equal("Sail with me?", ((CommentInfo)Assert.Single(Listed(inbox))).content);
                // Waits, under the store's lock, until no message to ann is left on the server,
                // which shows the helper fetched it and the server removed it.
                Assert.True(ProgramRun.WaitFor(() => { lock (run.Server.Store) return !run.Server.Store.Messages.Any(m => m.ToId == w.Ann.Id); }));
                Click(inbox, "menuItem5_Click");
                ViewComment message = ProgramRun.Field<ViewComment>(ProgramRun.Model, "commentViewr");
                // The short message body must fit on one drawn line of the viewer's label.
                Assert.Equal(1, DrawnLines(ProgramRun.Field<Label>(message, "bodyLabel")));
                // Answering from the viewer opens the model's sendComment form; its reply goes to
                // bob, who sent the message.
                Click(message, "menuItem3_Click");
                SendComment reply = ProgramRun.Field<SendComment>(ProgramRun.Model, "sendComment");
                ProgramRun.Field<TextBox>(reply, "textBox1").Text = "Yes, at noon";
                // Sending shows one message box, which is answered with OK.
                ProgramRun.Answer(() => Click(reply, "menuItem2_Click"), "OK");
                Assert.Contains(run.Server.Store.Messages, m => m.FromId == w.Ann.Id && m.ToId == w.Bob.Id && m.Content == "Yes, at noon");

                Click(inbox, "menuItem4_Click");
                // Deleting the message from the inbox empties the private messages in the local
                // store and disables delete and open.
                Assert.Empty(ProgramRun.Model.picoDb.getAllPM());
                Assert.False(ProgramRun.Field<MenuItem>(inbox, "menuItem4").Enabled || ProgramRun.Field<MenuItem>(inbox, "menuItem5").Enabled);
            }
        }

        [Fact]
        public void My_feeds_of_posts_shows_followed_posts_opens_one_in_the_post_viewer_and_deletes_it()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                DashBoard dash = StartAsAnn(run);
                TurnOnFeeds(dash);

                Click(dash, "menuItem19_Click");
                MyFeeds feeds = ProgramRun.Model.myfeeds;
                // The post grid may fill in after the form opens, so this polls until bob's
                // followed post is its one entry.
                Assert.True(ProgramRun.WaitFor(() => feeds.postGridList.GridListImages.Count == 1));
                Assert.Equal(w.BobPost.Id, ((PostEntry)feeds.postGridList.GridListImages[0]).id);
                Click(feeds, "menuItem5_Click");
                // Opening the entry loads the post into the model's postViewer; its id, body and
                // title must match what bob's post has on the server.
                Assert.Equal(w.BobPost.Id, ProgramRun.Model.postViewer.targetPost.id);
                Assert.Equal("Sails", ProgramRun.Model.postViewer.targetPost.body);
                Assert.Equal("Bob's boat", ProgramRun.Model.postViewer.targetPost.titel);
                // Opened again, it shows its tag and comment once.
                Click(feeds, "menuItem5_Click");
                // After the second open the viewer must still hold exactly one tag and one
                // comment, with nothing added twice.
                Assert.Equal(new[] { "sea" }, ProgramRun.Model.postViewer.targetPost.tagsList.Cast<string>());
                Assert.Single(ProgramRun.Model.postViewer.targetPost.commentList);

                Click(feeds, "menuItem4_Click");
                Assert.Empty(ProgramRun.Model.picoDb.getAllPostsSubscribed());
                // The grid may update after the delete, so this waits until it is both empty and
                // hidden.
                Assert.True(ProgramRun.WaitFor(() => feeds.postGridList.GridListImages.Count == 0 && !feeds.postGridList.Visible), "the deleted post is still listed");
                Assert.False(ProgramRun.Field<MenuItem>(feeds, "menuItem4").Enabled || ProgramRun.Field<MenuItem>(feeds, "menuItem5").Enabled);
            }
        }

        /// <summary>The user grid of My Fans / My Subscriptions, with its selection at the user named.</summary>
        static UserGridList SelectUser(MyFans form, string name)
        {
            UserGridList grid = form.gridList;
            // Finds the user's position in drawUsers; the grid is treated as one row, so that
            // position becomes the selected column.
            int i = Array.FindIndex(grid.drawUsers, u => u.Name == name);
            Assert.True(i >= 0, name + " is not listed");
            grid.selectedRow = 0;
            grid.selectedCoulmn = i;
            return grid;
        }

        [Fact]
        public void Manage_feeds_lists_the_followed_blogs_views_one_and_unsubscribes_from_it()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                DashBoard dash = StartAsAnn(run);
                // Opens My Feeds without turning feeds on; its menuItem3 then opens the
                // subscriptions list, which reuses the MyFans form.
                Click(dash, "menuItem17_Click");

                Click(ProgramRun.Model.myfeeds, "menuItem3_Click");
                MyFans subscriptions = ProgramRun.Model.myFans;
                SelectUser(subscriptions, "bobblog");
                // Opening the selected blog sets the model's targetBlog and shows the blog viewer.
                ProgramRun.Field<MenuItem>(subscriptions, "menuItem5").PerformClick();
                Assert.Equal(w.BobBlog.Id, ProgramRun.Model.targetBlog.blogId);
                Assert.True(ProgramRun.Model.blogViewer.Visible);

                // Unsubscribing asks once for confirmation, and the question starts with the
                // blog's name; answering Yes removes ann's only blog subscription on the server
                // and empties and hides the grid.
                Assert.StartsWith("bobblog", Assert.Single(ProgramRun.Answer(() => Click(subscriptions, "menuItem2_Click"), "Yes")));
                Assert.DoesNotContain(run.Server.Store.BlogSubscriptions, s => s.UserId == w.Ann.Id);
                Assert.Empty(subscriptions.gridList.drawUsers);
                Assert.False(subscriptions.gridList.Visible);
            }
        }

        [Fact]
        public void My_fans_lists_who_follows_the_blog_sends_a_fan_a_message_and_removes_the_fan()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                DashBoard dash = StartAsAnn(run);

                // Opens the fans of ann's blog; bob is the one fan because he is the only one
                // following annblog.
                Click(dash, "menuItem27_Click");
                MyFans fans = ProgramRun.Model.myFans;
                UserGridList grid = SelectUser(fans, "bob");
                Assert.Single(grid.drawUsers);
                // menuItem3 opens the model's sendComment form addressed to the selected fan, and
                // the message must arrive on the server addressed to bob.
                ProgramRun.Field<MenuItem>(fans, "menuItem3").PerformClick();
                SendComment pm = ProgramRun.Field<SendComment>(ProgramRun.Model, "sendComment");
                ProgramRun.Field<TextBox>(pm, "textBox1").Text = "Thanks for following";
                ProgramRun.Answer(() => Click(pm, "menuItem2_Click"), "OK");
                Assert.Contains(run.Server.Store.Messages, m => m.ToId == w.Bob.Id && m.Content == "Thanks for following");

                // Removing the fan and answering Yes deletes bob's subscription to annblog on the
                // server and empties the grid.
                ProgramRun.Answer(() => Click(fans, "menuItem2_Click"), "Yes");
                Assert.DoesNotContain(run.Server.Store.BlogSubscriptions, s => s.TargetId == w.AnnBlog.Id);
                Assert.Empty(grid.drawUsers);
            }
        }

        static string[] AccountLines()
        {
            return File.ReadAllLines(Path.Combine(ProgramRun.Folder, "BlogAccountss.csv"));
        }

        [Fact]
        public void My_blogs_lists_the_accounts_views_one_sets_the_default_picks_a_posts_blog_and_deletes_one()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                // The store now holds three blogs for ann in the order annblog, annphotos,
                // anntravel, which is the order the accounts list must show.
                var second = run.Server.Store.AddBlog(w.Ann.Id, 100, "annphotos", "ann", "");
                run.Server.Store.AddBlog(w.Ann.Id, 100, "anntravel", "ann", "");
                DashBoard dash = StartAsAnn(run);

                Click(dash, "menuItem9_Click_1");
                BlogAccounts accounts = ProgramRun.Model.BlogAccountsform;
                Assert.Equal(new[] { "annblog", "annphotos", "anntravel" }, ProgramRun.Model.BlogAccountsArray.Cast<BlogInfo>().Select(b => b.BlogName));
                accounts.selectedIndex = 1;
                Click(accounts, "Options_SetasDefault_Click");
                // The second field of Settings.csv holds the default blog's position in the list,
                // here 1 for annphotos.
                Assert.Equal("1", Settings(1));
                Click(accounts, "menuItem1_Click");
                Assert.Equal(second.Id, ProgramRun.Model.targetBlog.blogId);

                // A new post's "Post to": Enter opens the accounts, OK hands the chosen blog back.
                ProgramRun.Model.InitiateNewPost(null, false, false, null, 0);
                // Pressing Enter in the new post's "Post to" control opens the accounts list;
                // Back_Click then hands the blog at index 0 back to the control.
                Call(ProgramRun.Model.newPost.postToControl, "OnKeyDown", new KeyEventArgs(Keys.Return));
                accounts = ProgramRun.Model.BlogAccountsform;
                accounts.selectedIndex = 0;
                Click(accounts, "Back_Click");
                Assert.Equal("annblog", ProgramRun.Field<string>(ProgramRun.Model.newPost.postToControl, "RaccountNmae"));

                Click(dash, "menuItem9_Click_1");
                accounts = ProgramRun.Model.BlogAccountsform;
                accounts.selectedIndex = 1;
                // With the server out of reach the delete says why and keeps the blog.
                run.Server.Stop();
                // With the server stopped the delete shows two boxes, the Yes/No question and then
                // an error answered with OK, and annphotos stays in the accounts file.
                Assert.Equal(2, ProgramRun.Answer(() => Click(accounts, "Options_Delete_Click"), "Yes", "OK").Count);
                Assert.Contains(AccountLines(), l => l.Contains("annphotos"));
                // The server is started again on the same port so that the program's saved address
                // still reaches it.
                run.Server.Start(run.Server.Port);
                // A default after the deleted blog moves up with it; a deleted default leaves none.
                accounts.selectedIndex = 2;
                Click(accounts, "Options_SetasDefault_Click");
                accounts.selectedIndex = 1;
                // Trace: with anntravel at index 2 as default, deleting annphotos at index 1 moves
                // anntravel up to 1, so the setting reads "1"; the next delete at index 1 removes
                // anntravel itself and the setting becomes "-1".
                ProgramRun.Answer(() => Click(accounts, "Options_Delete_Click"), "Yes");
                Assert.Null(run.Server.Store.Blog(second.Id));
                Assert.Equal("1", Settings(1));
                Assert.DoesNotContain(AccountLines(), l => l.Contains("annphotos"));
                ProgramRun.Answer(() => Click(accounts, "Options_Delete_Click"), "Yes");
                Assert.Equal("-1", Settings(1));

                // A line of the accounts file that can't be read leaves the file as it is.
                File.AppendAllText(Path.Combine(ProgramRun.Folder, "BlogAccountss.csv"), "\n");
                // An appended empty line can't be read as an account, so ReadBlogAccounts returns
                // false and leaves annblog in the file.
                Assert.False(ProgramRun.Model.picoDb.ReadBlogAccounts());
                Assert.Contains(AccountLines(), l => l.Contains("annblog"));

                // The last blog is deleted from a post's "Post to"; OK then closes the list.
                ProgramRun.Model.InitiateNewPost(null, false, false, null, 0);
                Call(ProgramRun.Model.newPost.postToControl, "OnKeyDown", new KeyEventArgs(Keys.Return));
                accounts = ProgramRun.Model.BlogAccountsform;
                accounts.selectedIndex = 0;
                // This deletes annblog, the last blog left; Back_Click on the now empty list must
                // close the form.
                ProgramRun.Answer(() => Click(accounts, "Options_Delete_Click"), "Yes");
                Click(accounts, "Back_Click");
                Assert.True(accounts.IsDisposed);
                // With no blog left Fans and My Blogs show "No Blogs" (and stay open), with nothing to open or show fans of.
                Click(dash, "menuItem27_Click");
                // Fans with no blog left shows the accounts form instead of a fan list.
                Assert.True(ProgramRun.Model.BlogAccountsform.Visible);
                Click(dash, "menuItem9_Click_1");
                accounts = ProgramRun.Model.BlogAccountsform;
                // The condition never holds, so this only waits 500 ms to give a pending close
                // time to happen before the form is checked.
                ProgramRun.WaitFor(() => false, 500);
                Assert.False(accounts.IsDisposed);
                Assert.True(ProgramRun.Field<Label>(accounts, "label1").Visible);
                Assert.False(ProgramRun.Field<MenuItem>(accounts, "menuItem2").Enabled);
                // Enter on the empty list must do nothing and throw nothing; no assertion follows
                // because getting through the call is the check.
                Call(accounts, "BlogAccounts_KeyDown", accounts, new KeyEventArgs(Keys.Return));

                // More blogs than the screen holds, added on another screen: back at the front the list
                // shows its scroll bar beside the rows, and Down walks to the last one.
                File.WriteAllLines(Path.Combine(ProgramRun.Folder, "BlogAccountss.csv"), Enumerable.Range(1, 40).Select(i => "100," + i + ",,blog" + i + ","));
                Call(accounts, "BlogAccounts_Activated", accounts, EventArgs.Empty);
                VScrollBar bar = ProgramRun.Field<VScrollBar>(accounts, "vScrollBar1");
                Assert.True(bar.Visible);
                // The layout may settle after activation, so this waits up to 5000 ms for the row
                // panel to end at or left of the scroll bar.
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Field<Panel>(accounts, "panel1").Right <= bar.Left, 5000), "the rows cover the scroll bar");
                Click(dash, "menuItem9_Click_1");
                accounts = ProgramRun.Model.BlogAccountsform;
                Assert.True(ProgramRun.Field<VScrollBar>(accounts, "vScrollBar1").Visible);
                // The list reopens at index 0, so 39 presses of Down reach index 39, the last of
                // the 40 blogs.
                for (int i = 0; i < 39; i++)
                    Call(accounts, "BlogAccounts_KeyDown", accounts, new KeyEventArgs(Keys.Down));
                Assert.Equal(39, accounts.selectedIndex);
            }
        }

        static AddBlogLink OpenAddLink(DashBoard dash)
        {
            Click(dash, "menuItem9_Click_1");
            // menuItem4 of the accounts list opens the form for linking an account, which is read
            // from the model's AddBlogAccountLinkform field.
            Click(ProgramRun.Model.BlogAccountsform, "menuItem4_Click");
            return ProgramRun.Field<AddBlogLink>(ProgramRun.Model, "AddBlogAccountLinkform");
        }

        static System.Collections.Generic.List<string> Link(AddBlogLink form, string user, string password, int boxes)
        {
            // Selects the provider entry by its shown text; the blog it links is found on the
            // server by ProviderId 101.
            ProgramRun.Field<ComboBox>(form, "cmb_BlogType").SelectedItem = "Sample Journal Host";
            ProgramRun.Field<TextBox>(form, "txt_UserName").Text = user;
            ProgramRun.Field<TextBox>(form, "txt_Password").Text = password;
            // Answers the given number of message boxes with OK and returns their texts, so a
            // count of 0 means the link must go through without any box.
            return ProgramRun.Answer(() => Click(form, "Ok_Click"), Enumerable.Repeat("OK", boxes).ToArray());
        }

        [Fact]
        public void Add_link_links_an_account_at_another_provider_to_the_blog_accounts()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                AddBlogLink form = OpenAddLink(StartAsAnn(run));
                Link(form, "annjournal", "secret", 0);

                // Linking creates a server blog for ann with ProviderId 101 and the linked user
                // name, and the accounts file gains a last line starting with 101 and that blog's
                // id.
                var linked = run.Server.Store.Blogs.Single(b => b.OwnerId == w.Ann.Id && b.ProviderId == 101);
                Assert.Equal("annjournal", linked.Username);
                Assert.Contains("101," + linked.Id + ",", AccountLines().Last());
                Assert.True(form.IsDisposed);
            }
        }

        static CreateNewBlog OpenCreateNew(DashBoard dash)
        {
            Click(dash, "menuItem9_Click_1");
            // menuItem3 of the accounts list opens the form for creating a blog, which is read
            // from the model's CreateBlogAccountform field.
            Click(ProgramRun.Model.BlogAccountsform, "menuItem3_Click");
            return ProgramRun.Field<CreateNewBlog>(ProgramRun.Model, "CreateBlogAccountform");
        }

        [Fact]
        public void Create_new_makes_a_blog_on_the_server_and_adds_it_to_the_blog_accounts()
        {
            using (ProgramRun run = new ProgramRun())
            {
                World w = new World(run);
                CreateNewBlog form = OpenCreateNew(StartAsAnn(run));
                ProgramRun.Field<TextBox>(form, "txt_BlogName").Text = "annrecipes";
                ProgramRun.Field<TextBox>(form, "txt_Title").Text = "Recipes";
                Click(form, "Ok_Click");

                var blog = run.Server.Store.BlogByName("annrecipes");
                Assert.Equal(w.Ann.Id, blog.OwnerId);
                Assert.Equal("Recipes", blog.Title);
                // The created blog must be owned by ann with the given title, and the last line of
                // the accounts file starts with 100 and its id, like the blogs made in World.
                Assert.StartsWith("100," + blog.Id + ",", AccountLines().Last());
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void Linking_and_creating_refuse_empty_fields_an_account_already_linked_and_a_taken_name()
        {
            using (ProgramRun run = new ProgramRun())
            {
                new World(run);
                DashBoard dash = StartAsAnn(run);
                AddBlogLink link = OpenAddLink(dash);
                // An empty password gives the EditUserMessage1 text and keeps the form open so the
                // next call can fill it in again.
                Assert.Equal(new[] { Text("EditUserMessage1") }, Link(link, "annjournal", "", 1));
                Assert.False(link.IsDisposed);
                Link(link, "annjournal", "secret", 0);
                link = OpenAddLink(dash);
                // Linking the same account a second time gives BlogAccountExists and leaves just
                // one blog with ProviderId 101 on the server.
                Assert.Equal(new[] { Text("BlogAccountExists") }, Link(link, "annjournal", "secret", 1));
                Assert.Single(run.Server.Store.Blogs, b => b.ProviderId == 101);

                CreateNewBlog create = OpenCreateNew(dash);
                // An empty blog name gives EditUserMessage1, and bobblog, which already exists on
                // the server, gives Error-2.
                Assert.Equal(new[] { Text("EditUserMessage1") }, ProgramRun.Answer(() => Click(create, "Ok_Click"), "OK"));
                ProgramRun.Field<TextBox>(create, "txt_BlogName").Text = "bobblog";
                Assert.Equal(new[] { Text("Error-2") }, ProgramRun.Answer(() => Click(create, "Ok_Click"), "OK"));
                // The file keeps only annblog and the linked journal, so neither refused create
                // added a line.
                Assert.Equal(2, AccountLines().Length);
            }
        }

        static string Text(string resource)
        {
            // Expected messages are looked up in the program's own resources, so the assertions
            // compare against whatever text the program shows.
            return ProgramRun.Model.picoResourceManager.GetString(resource);
        }
    }
}
