/*
 * Drives the program's screens end to end through reflection and checks the results both in the
 * message boxes it shows and in the in-process server's store. Each test creates a ProgramRun and
 * seeds its store through Seed, and every test does so before Start. Handlers are run with Click
 * or Call, and boxes are answered through Answer. Forms the program opened are found through
 * fields of the shared static model (ProgramRun.Model). Box texts are compared by resource name
 * through Res, so the checks follow the program's own strings.
 */
extern alias blogserver;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using blogserver::BlogServer;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>
    /// Comments, private messages, subscriptions, deleting and editing one's own post, saving a user to the contacts:
    /// ann owns the blog "annblog" with the post "Hello" (one comment by bob); bob is the other user.
    /// </summary>
    public class InteractingTests
    {
        /// <summary>
        /// Set by Seed. xUnit makes a new instance of the class for each test, so these always hold
        /// the current test's records.
        /// </summary>
        UserRec ann, bob;
        BlogRec blog;
        PostRec post;

        /// <summary>
        /// Returns run so that a test can seed inside its using header. The records are added
        /// straight to the store, with ids from NewId, and need no sign-in.
        /// </summary>
        ProgramRun Seed(ProgramRun run)
        {
            Store store = run.Server.Store;
            ann = store.AddUser("ann", "pw1");
            bob = store.AddUser("bob", "pw2");
            blog = store.AddBlog(ann.Id, 100, "annblog", "ann", "");
            // This must stay the only post. C5 expects Posts to be empty after one delete.
            post = new PostRec { Id = store.NewId(), BlogId = blog.Id, AuthorId = ann.Id, Title = "Hello", Body = "World", Publish = true, Visibility = 1, ShowOnDashboard = true, Created = DateTime.UtcNow };
            store.Posts.Add(post);
            // C1 expects this comment first in Comments. C6 adds a second one to it.
            store.Comments.Add(new CommentRec { Id = store.NewId(), PostId = post.Id, AuthorId = bob.Id, Content = "Nice", Created = DateTime.UtcNow });
            return run;
        }

        /// <summary>
        /// Reads the text from the same resource manager the program uses, so a box's text and the
        /// expected string always match.
        /// </summary>
        static string Res(string name)
        {
            return ProgramRun.Model.picoResourceManager.GetString(name);
        }

        /// <summary>
        /// field names a field of the model in which the program keeps a form it has opened.
        /// </summary>
        static T Open<T>(string field)
        {
            return ProgramRun.Field<T>(ProgramRun.Model, field);
        }

        /// <summary>Options > Sign In, the user's name and password, Sign In.</summary>
        static void SignIn(DashBoard dash, string name, string password)
        {
            // Opens the sign-in form only while signed out. When signed in, the same handler asks
            // Yes/No, and the owner test uses that to sign out.
            Click(dash, "menuItem6_Click");
            SignIn signIn = Open<SignIn>("SignInfrm");
            // The user name box is non-public and is read by reflection; the password box is
            // reachable directly.
            ProgramRun.Field<TextBox>(signIn, "txt_UserName").Text = name;
            signIn.txt_Password.Text = password;
            Click(signIn, "options_Click");
            // userExist is the sign of a successful sign-in. A wrong password fails the test here.
            Assert.True(dash.userExist);
        }

        /// <summary>Enter on the dashboard's first tile, then the item'th choice of the list (0 View Post, 2 View User
        /// Profile, 5 Send Private Message, 6 Subscribe) and OK; returns the boxes' texts, answered with OK.</summary>
        static string Choose(DashBoard dash, int item, int boxes = 0)
        {
            // The dashboard's tiles appear after the program's own loading, so this pumps messages
            // until at least one image is there.
            Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.DashBoardImages.Count > 0), "the dashboard shows no post");
            // The first GridList is found depth-first. Its protected OnKeyDown is called as a real
            // Enter would reach it.
            Call(ProgramRun.AllControls(dash).OfType<GridList>().First(), "OnKeyDown", new KeyEventArgs(Keys.Enter));
            SelectItemFormList select = Open<SelectItemFormList>("selectItemList");
            ProgramRun.Field<ListView>(select, "listView1").Items[item].Selected = true;
            // Answers boxes OKs. With boxes 0 the wait ends at once and "" is returned; with 2
            // boxes it returns texts such as "A|B".
            return string.Join("|", ProgramRun.Answer(() => Click(select, "menuItem2_Click"), Enumerable.Repeat("OK", boxes).ToArray()));
        }

        static PostViewer OpenPost(DashBoard dash)
        {
            // Each call opens a new viewer, and the model's postViewer then points to it. A test
            // that needs the current state reopens rather than reusing an old viewer.
            Choose(dash, 0);
            return ProgramRun.Model.postViewer;
        }

        /// <summary>Runs a menu handler that asks Yes/No, answers Yes, then OK; returns the boxes' texts.</summary>
        static string[] Confirm(object form, string handler)
        {
            // Expects exactly two boxes: the Yes/No question, then the OK result, returned in that
            // order.
            return ProgramRun.Answer(() => Click(form, handler), "Yes", "OK").ToArray();
        }

        /// <summary>Types text into the open Send Comment / private message form and sends it; returns the boxes' texts.</summary>
        static string Send(string text)
        {
            // The same form serves comments and private messages.
            SendComment form = Open<SendComment>("sendComment");
            ProgramRun.Field<TextBox>(form, "textBox1").Text = text;
            // Trimmed-empty text such as "  " expects one box, the fill-in warning, answered with
            // OK. Other text expects none. A box nobody answered is closed by the watchdog after
            // 20 s and fails the run on Dispose.
            return string.Join("|", ProgramRun.Answer(() => Click(form, "menuItem2_Click"), text.Trim() == "" ? new[] { "OK" } : new string[0]));
        }

        [Fact]
        public void C1_Comment_is_sent_signed_out_and_signed_in_and_then_shows_under_the_post()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                DashBoard dash = run.Start();
                // menuItem5 opens the Send Comment form for the viewed post.
                Click(OpenPost(dash), "menuItem5_Click");
                Assert.Equal(Res("FillInCommentMessageBox"), Send("  "));
                // The blank comment was refused; only the seeded one is stored.
                Assert.Single(run.Server.Store.Comments);
                // Sent while signed out. The store records it with AuthorId 0, as the check below
                // shows.
                Send("From a guest");
                SignIn(dash, "bob", "pw2");
                Click(OpenPost(dash), "menuItem5_Click");
                Send("From bob");

                // The store keeps insertion order: seeded, guest, bob.
                Assert.Equal(new[] { "Nice:" + bob.Id, "From a guest:0", "From bob:" + bob.Id }, run.Server.Store.Comments.Select(c => c.Content + ":" + c.AuthorId));
                PostViewer viewer = OpenPost(dash);
                // The viewer lists the same three comments newest first, the reverse of the store.
                Assert.Equal(new[] { "From bob", "From a guest", "Nice" }, ProgramRun.Field<PostEntry>(viewer, "targetPost").commentList.Cast<CommentInfo>().Select(c => c.content));
            }
        }
    
        [Fact]
        public void C2_Private_message_is_sent_from_a_post_and_from_a_profile_and_signed_out_asks_to_sign_in()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                DashBoard dash = run.Start();
                // Item 2 opens the profile of the post's author. Signed out, its message item only
                // asks for a sign-in and opens the sign-in form.
                Choose(dash, 2);
                Assert.Equal(new[] { Res("SignInPleaseMessageBox") }, ProgramRun.Answer(() => Click(Open<UserProfile>("showUserProf"), "menuItem2_Click"), "OK"));
                Assert.NotNull(Open<SignIn>("SignInfrm"));

                SignIn(dash, "bob", "pw2");
                // Item 5 messages the post's author, so the message goes to ann.
                Choose(dash, 5);
                Send("Hi ann");
                Choose(dash, 2);
                Click(Open<UserProfile>("showUserProf"), "menuItem2_Click");
                Send("Me again");
                // Both messages are stored from bob to ann, in the order sent.
                Assert.Equal(new[] { "Hi ann", "Me again" }, run.Server.Store.Messages.Where(m => m.FromId == bob.Id && m.ToId == ann.Id).Select(m => m.Content));
            }
        }

        [Fact]
        public void C3_Subscribe_to_a_post_from_the_post_and_from_the_list()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                DashBoard dash = run.Start();
                SignIn(dash, "bob", "pw2");
                // menuItem4 of the post viewer subscribes to the post and confirms with one box.
                Assert.Equal(new[] { Res("SubscribedMessageBox") }, ProgramRun.Answer(() => Click(OpenPost(dash), "menuItem4_Click"), "OK"));
                Assert.Equal(new[] { post.Id }, run.Server.Store.PostSubscriptions.Where(x => x.UserId == bob.Id).Select(x => x.TargetId));
                // Cleared so that the next check proves the list's Subscribe item stores the
                // subscription on its own.
                run.Server.Store.PostSubscriptions.Clear();
                // One box, so the joined result holds a single text with no "|".
                Assert.Equal(Res("SubscribedMessageBox"), Choose(dash, 6, 1));
                Assert.Equal(new[] { post.Id }, run.Server.Store.PostSubscriptions.Where(x => x.UserId == bob.Id).Select(x => x.TargetId));
            }
        }

        [Fact]
        public void C4_Subscribe_to_a_blog_from_the_blog_view_and_from_the_users_blog_list()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                // Added before Start, so ann's blog list holds two blogs.
                BlogRec second = run.Server.Store.AddBlog(ann.Id, 100, "annotes", "ann", "");
                DashBoard dash = run.Start();
                SignIn(dash, "bob", "pw2");
                // menuItem6 opens the post's blog in the model's blogViewer.
                Click(OpenPost(dash), "menuItem6_Click");
                Assert.Equal(new[] { Res("SubscribedMessageBox") }, ProgramRun.Answer(() => Click(ProgramRun.Model.blogViewer, "menuItem3_Click"), "OK"));

                Choose(dash, 2);
                Click(Open<UserProfile>("showUserProf"), "menuItem3_Click");
                UserBlogAccounts blogs = Open<UserBlogAccounts>("userBlogAccount");
                // Down moves the list's selection to the second blog. The final check expects the
                // list's subscription to go to that blog, after the first came from the blog view.
                Call(blogs, "UserBlogAccounts_KeyDown", blogs, new KeyEventArgs(Keys.Down));
                Assert.Equal(new[] { Res("SubscribedMessageBox") }, ProgramRun.Answer(() => Click(blogs, "menuItem4_Click"), "OK"));
                Assert.Equal(new[] { blog.Id, second.Id }, run.Server.Store.BlogSubscriptions.Where(x => x.UserId == bob.Id).Select(x => x.TargetId));
            }
        }

        [Fact]
        public void C5_Delete_my_post()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                DashBoard dash = run.Start();
                SignIn(dash, "ann", "pw1");
                PostViewer viewer = OpenPost(dash);
                // ann owns the post, so delete is offered.
                Assert.True(ProgramRun.Field<MenuItem>(viewer, "deletepostmenu").Enabled);
                Assert.Equal(new[] { Res("DeleteMyPostMessageBox"), Res("PostdeletedMessageBox") }, Confirm(viewer, "deletepostmenu_Click"));
                Assert.Empty(run.Server.Store.Posts);
                // A successful delete also closes the viewer.
                Assert.True(viewer.IsDisposed);
            }
        }

        [Fact]
        public void C6_Delete_a_comment_on_my_post_from_the_post_and_from_the_comment()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                // An extra guest comment one minute later. It is the newer comment, and two
                // comments let one delete leave one behind.
                run.Server.Store.Comments.Add(new CommentRec { Id = run.Server.Store.NewId(), PostId = post.Id, AuthorId = 0, Content = "Second", Created = DateTime.UtcNow.AddMinutes(1) });
                DashBoard dash = run.Start();
                SignIn(dash, "ann", "pw1");
                PostViewer viewer = OpenPost(dash);
                Assert.True(viewer.DeleteComment.Enabled);

                // With the server out of reach each place says the comment was not deleted, and stays usable.
                Call(viewer, "viewTotalComments_KeyDown", viewer, new KeyEventArgs(Keys.Return));
                // Opened by Return on the comment count; it lists all comments of the post.
                RecentComment all = Open<RecentComment>("recentComment");
                // The list loads after opening. The wait ends once the form is enabled and both
                // comments are in its grid.
                Assert.True(ProgramRun.WaitFor(() => all.Enabled && ProgramRun.Field<System.Collections.ArrayList>(ProgramRun.Field<Control>(all, "gridList"), "allComments").Count == 2));
                // Return on the comment item opens a single comment's view.
                Call(viewer, "commentItem_KeyDown", viewer, new KeyEventArgs(Keys.Return));
                ViewComment one = Open<ViewComment>("commentViewr");
                // Stopped only after all three forms are open, so every delete below fails at the
                // server.
                run.Server.Stop();
                foreach (var place in new[] { Tuple.Create((Form)viewer, "DeleteComment_Click"), Tuple.Create((Form)all, "deletecommentmenu_Click"), Tuple.Create((Form)one, "DeleteCommentMenu_Click") })
                {
                    Assert.Equal(new[] { Res("DeleteCommentMessageBox"), Res("CommentNotdeletedMessageBox") }, Confirm(place.Item1, place.Item2));
                    Assert.True(place.Item1.Enabled && !place.Item1.IsDisposed);
                }
                // Restarted on the same port. The store object is kept, so both comments are still
                // there.
                run.Server.Start(run.Server.Port);
                Assert.Equal(2, run.Server.Store.Comments.Count);

                // With the server back, the same viewer's delete succeeds.
                Assert.Equal(new[] { Res("DeleteCommentMessageBox"), Res("CommentdeletedMessageBox") }, Confirm(viewer, "DeleteComment_Click"));
                Assert.Single(run.Server.Store.Comments);

                // A fresh viewer shows the one comment that is left.
                viewer = OpenPost(dash);
                Call(viewer, "commentItem_KeyDown", viewer, new KeyEventArgs(Keys.Return));
                ViewComment view = Open<ViewComment>("commentViewr");
                Assert.True(ProgramRun.Field<MenuItem>(view, "DeleteCommentMenu").Enabled);
                // Deleting from the single comment's view empties the store.
                Assert.Equal(new[] { Res("DeleteCommentMessageBox"), Res("CommentdeletedMessageBox") }, Confirm(view, "DeleteCommentMenu_Click"));
                Assert.Empty(run.Server.Store.Comments);
            }
        }

        [Fact]
        public void Only_the_owner_is_offered_delete_and_edit_a_failed_delete_says_so_and_signed_out_subscribing_asks_to_sign_in()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                DashBoard dash = run.Start();
                PostViewer viewer = OpenPost(dash);
                // Signed out, subscribing only asks for a sign-in, and nothing is stored.
                Assert.Equal(new[] { Res("SignInPleaseMessageBox") }, ProgramRun.Answer(() => Click(viewer, "menuItem4_Click"), "OK"));
                Assert.Empty(run.Server.Store.PostSubscriptions);

                SignIn(dash, "bob", "pw2");
                viewer = OpenPost(dash);
                // bob is not the owner, so both delete items are disabled but subscribing stays
                // enabled.
                Assert.False(ProgramRun.Field<MenuItem>(viewer, "deletepostmenu").Enabled);
                Assert.False(viewer.DeleteComment.Enabled);
                Assert.True(ProgramRun.Field<MenuItem>(viewer, "menuItem4").Enabled);
                // For a non-owner the edit menu item is never created, so the field is null.
                Assert.Null(ProgramRun.Field<MenuItem>(viewer, "editeMenue"));

                // While signed in, the same menu item asks Yes/No and signs out, so ann can sign
                // in next.
                ProgramRun.Answer(() => Click(dash, "menuItem6_Click"), "Yes");
                SignIn(dash, "ann", "pw1");
                viewer = OpenPost(dash);
                Assert.NotNull(ProgramRun.Field<MenuItem>(viewer, "editeMenue"));
                // With the post gone from the store, the server-side delete fails and the
                // not-deleted box follows.
                run.Server.Store.Posts.Clear();
                Assert.Equal(new[] { Res("DeleteMyPostMessageBox"), Res("PostNotdeletedMessageBox") }, Confirm(viewer, "deletepostmenu_Click"));
            }
        }

        [Fact]
        public void B13_Save_a_user_to_the_contacts()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                // ProgramRun's cleanup does not clear this file, so it is deleted here and
                // Single() sees only this run's entry.
                File.Delete(Path.Combine(ProgramRun.Folder, "Contacts.txt"));
                // Set on the stored record before Start; they become the first four tab-separated
                // columns of the contact line.
                ann.Profile.FirstName = "Ann";
                ann.Profile.LastName = "Lee";
                ann.Profile.Email = "ann@example.org";
                ann.Profile.MobileNumber = "5550100";
                DashBoard dash = run.Start();
                // Signed out, the author's profile still saves to contacts; no sign-in box is
                // expected.
                Choose(dash, 2);
                Assert.Equal(new[] { Res("SavetoContactMessageBox"), Res("ContactAddedMessageBox") }, Confirm(Open<UserProfile>("showUserProf"), "menuItem7_Click"));
                string[] contact = File.ReadAllLines(Path.Combine(ProgramRun.Folder, "Contacts.txt")).Single().Split('\t');
                Assert.Equal(new[] { "Ann", "Lee", "ann@example.org", "5550100" }, contact.Take(4));
            }
        }

        [Fact]
        public void C7_Edit_my_published_post_title_body_tags_publish_and_its_attachments()
        {
            using (ProgramRun run = Seed(new ProgramRun()))
            {
                Store store = run.Server.Store;
                // A real 8×6 PNG, used both as the seeded attachment's bytes and as the file
                // picked later.
                string file = Path.Combine(ProgramRun.Folder, "b.png");
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 6))
                    b.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                store.Attachments.Add(new AttachmentRec { Id = store.NewId(), PostId = post.Id, Title = "a.png", MimeType = "Image/png", ContentType = 1, Extension = "png", Data = File.ReadAllBytes(file) });
                DashBoard dash = run.Start();
                SignIn(dash, "ann", "pw1");
                PostViewer viewer = OpenPost(dash);
                SimpleGridList grid = ProgramRun.Field<SimpleGridList>(viewer, "postGridList");
                // The thumbnail cache name joins "PBIs", the attachment id, the width and the
                // height without separators. For example, id 7 at 120×90 gives "PBIs712090".
                Assert.True(ProgramRun.WaitFor(() => File.Exists(Path.Combine(ProgramRun.Folder, "PBIs", "PBIs" + store.Attachments[0].Id + grid.newWidth + grid.newHeight))), "the attachment's thumbnail did not show");
                Click(viewer, "editeMenue_Click");
                NewPostView edit = ProgramRun.Model.newPost;
                // In edit mode the Save item reads "Update".
                Assert.Equal("Update", ProgramRun.Field<MenuItem>(edit, "Save").Text);

                // Remove deletes the seeded attachment from the server's store.
                Click(edit, "Remove_Click");
                Assert.Empty(store.Attachments);
                // Answers the picture picker with the PNG written above, so the store gains an
                // attachment titled b.png.
                Pick(() => Click(edit, "menuItem5_Click"), file);
                Assert.Equal("b.png", store.Attachments.Single().Title);
                // The server gives no id for an attachment added here, so Remove can't delete it on the server,
                // and it stays listed.
                Click(edit, "Remove_Click");
                Assert.Equal("b.png", store.Attachments.Single().Title);
                Assert.Single(PicoSplash.picoModel.arrayL);
                // Sets the title, body and tags through the form's reset methods, and unchecks
                // publish.
                edit.resetTitle("Hello again");
                edit.resetText("New body");
                edit.resetTag("one two");
                edit.publish.Checked = false;
                Click(edit, "Save_Click");
                // post is the very record seeded into the store, so the server's update shows
                // through it. Tags are compared trimmed.
                Assert.Equal(new object[] { "Hello again", "New body", "one two", false }, new object[] { post.Title, post.Body, post.Tags.Trim(), post.Publish });
            }
        }
    }
}
