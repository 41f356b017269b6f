/*
 * Checks writing and sending posts end to end: the composer, drafts, tags, previews and the
 * Outbox, with the helper process the splash starts carrying each post to a blog server whose
 * store the tests read directly. A post's progress is followed through picoDB.xml, whose Posts
 * rows the helper drops once the server has taken the post, so WaitForPost waits on that file
 * before looking in the store. Several tests hold the store's monitor, under which the server
 * serves one request at a time, to keep a post mid-send while they stop, delete or retry it from
 * the Outbox. Forms are driven by invoking handlers by name and reading private fields through
 * ProgramRun.
 */
extern alias blogserver;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using BS = blogserver::BlogServer;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>Writing and my posts (Outbox, Drafts), sent through the helper process.</summary>
    public class WritingTests
    {
        /// <summary>
        /// Writes a test file under media in the program's folder and returns its path. A ".png"
        /// name gets a solid blue PNG, 2000 × 1500 when the name starts with "big" and 64 × 48
        /// otherwise. Any other name gets bytes counting 0, 1, 2 and so on, wrapping at 256: the
        /// default gives 100 bytes, 0 to 99. Calling it again for the same name rewrites the same
        /// content, which the asserts use to get the bytes the server should hold.
        /// </summary>
        static string Media(string name, int bytes = 100)
        {
            string path = Path.Combine(ProgramRun.Folder, "media", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (name.EndsWith(".png"))
                using (Bitmap b = name.StartsWith("big") ? new Bitmap(2000, 1500) : new Bitmap(64, 48))
                {
                    using (Graphics g = Graphics.FromImage(b))
                        g.Clear(Color.Blue);
                    b.Save(path, ImageFormat.Png);
                }
            else
                File.WriteAllBytes(path, Enumerable.Range(0, bytes).Select(i => (byte)i).ToArray());
            return path;
        }

        /// <summary>
        /// The helper counts as up once something accepts a connection on port 15041. A refused
        /// connection throws SocketException and reads as false.
        /// </summary>
        static bool HelperUp()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 15041))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the program with ann (blog annblog at provider 100) signed in through the SignIn form, and waits
        /// for the helper process the splash starts.
        /// </summary>
        static DashBoard StartSignedIn(ProgramRun run, out BS.BlogRec blog, Action<BS.UserRec> seed = null)
        {
            // Ann and her blog are added before run.Start, so the server already has them at
            // sign-in. seed lets a test add more of ann's blogs before the program starts.
            BS.UserRec ann = run.Server.Store.AddUser("ann", "pw1");
            blog = run.Server.Store.AddBlog(ann.Id, 100, "annblog", "ann", "");
            if (seed != null)
                seed(ann);
            DashBoard dash = run.Start();
            Click(dash, "menuItem6_Click");
            // The SignIn form is read from the model's SignInfrm field.
            SignIn form = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
            ProgramRun.Field<TextBox>(form, "txt_UserName").Text = "ann";
            ProgramRun.Field<TextBox>(form, "txt_Password").Text = "pw1";
            Click(form, "options_Click");
            Assert.True(dash.userExist, "not signed in");
            // Posts go out through the helper, so each test waits for its port before composing.
            Assert.True(ProgramRun.WaitFor(HelperUp), "the helper did not start");
            return dash;
        }

        /// <summary>New on the dashboard's toolbar.</summary>
        static NewPostView New(DashBoard dash)
        {
            // Enter on the toolbar's New item, with a null sender. The composer it opens is read
            // from the model's newPost field.
            Call(dash, "newPost_KeyDown", null, new KeyEventArgs(Keys.Return));
            return ProgramRun.Field<NewPostView>(ProgramRun.Model, "newPost");
        }

        /// <summary>Enter on a row of the form opens the text editor; the user types and presses OK.</summary>
        static void Write(NewPostView post, Control row, string text)
        {
            // OnKeyDown is protected, so it is invoked by name. Enter opens the composer's text
            // editor, and OK writes the typed text back into the row.
            Call(row, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.True(post.texEditor.Visible);
            ProgramRun.Field<TextBox>(post.texEditor, "textBox1").Text = text;
            Click(post.texEditor, "OK_Click");
        }

        /// <summary>Enter on the composer's Tags row opens the tags form.</summary>
        static TagsForm OpenTags(NewPostView post)
        {
            // The tags form is read back from the model's tagForm field.
            Call(post.tagControl, "OnKeyDown", new KeyEventArgs(Keys.Return));
            return ProgramRun.Field<TagsForm>(ProgramRun.Model, "tagForm");
        }

        static BS.PostRec WaitForPost(ProgramRun run, string title)
        {
            // The helper drops the post from picoDB.xml once the server has taken it; the program's next write of the
            // file must not meet the helper's.
            Assert.True(ProgramRun.WaitFor(() => !Posts().Any(r => (string)r["title"] == title)), "the post was not sent");
            // Posts is read under the store's lock, which the server holds while serving. Single
            // fails if the title arrived twice or not at all.
            lock (run.Server.Store)
                return run.Server.Store.Posts.Single(p => p.Title == title);
        }

        [Fact]
        public void New_photo_post_is_sent_by_the_helper_reaches_the_server_and_shows_on_the_dashboard()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                DashBoard dash = StartSignedIn(run, out blog);
                NewPostView post = New(dash);
                // Post is disabled until a title is written.
                Assert.False(ProgramRun.Field<MenuItem>(post, "Post").Enabled);
                Write(post, post.TitleControl, "Harbour");
                Assert.True(ProgramRun.Field<MenuItem>(post, "Post").Enabled);
                Write(post, post.textControl, "Boats at dawn");
                post.resetTag("sea,boats");
                Pick(() => Click(post, "attachImage_Click"), Media("harbour.png"));
                Click(post, "Post_Click");

                BS.PostRec sent = WaitForPost(run, "Harbour");
                Assert.Equal(new object[] { blog.Id, "Boats at dawn", "sea,boats", true }, new object[] { sent.BlogId, sent.Body, sent.Tags, sent.Publish });
                BS.AttachmentRec att = run.Server.Store.Attachments.Single(a => a.PostId == sent.Id);
                // The assert expects a PNG to arrive with content type 1 and MIME type image/png,
                // compared in lower case.
                Assert.Equal(new object[] { "harbour.png", 1, "image/png" }, new object[] { att.Title, att.ContentType, att.MimeType.ToLower() });
                // Calling Media again rewrites the same PNG, so its bytes are the ones the server
                // must hold.
                Assert.Equal(File.ReadAllBytes(Media("harbour.png")), att.Data);
                Assert.True(post.IsDisposed);

                // The dashboard's next refresh shows it, with its thumbnail fetched by the helper.
                Click(dash, "timer1_Tick");
                // The wait also covers the dashboard becoming enabled again after the refresh.
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.DashBoardImages.Cast<PostEntry>().Any(p => p.titel == "Harbour") && dash.Enabled));
                PostEntry shown = ProgramRun.Model.DashBoardImages.Cast<PostEntry>().First(p => p.titel == "Harbour");
                // Thumbnails are saved in the PBIs folder under names starting with PBIs and the
                // entry's thumbnailId.
                Assert.True(ProgramRun.WaitFor(() => Directory.GetFiles(Path.Combine(ProgramRun.Folder, "PBIs"), "PBIs" + shown.thumbnailId + "*").Length > 0), "no thumbnail");
            }
        }

        /// <summary>The Posts rows of picoDB.xml, or as the program does, of picoDB.bak while the file is rewritten.</summary>
        static System.Data.DataRow[] Posts()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            // The schema is loaded first so the rows read below get its tables and columns.
            ds.ReadXmlSchema(Path.Combine(ProgramRun.Folder, "picoDB.xsd"));
            try
            {
                ds.ReadXml(Path.Combine(ProgramRun.Folder, "picoDB.xml"));
            }
            catch (Exception)
            {
                // Rows half-read from picoDB.xml are cleared before the backup is read.
                ds.Clear();
                ds.ReadXml(Path.Combine(ProgramRun.Folder, "picoDB.bak"));
            }
            // The tests read the title and state columns of these rows.
            return ds.Tables["Posts"].Rows.Cast<System.Data.DataRow>().ToArray();
        }

        /// <summary>
        /// My posts > Outbox (0) or Drafts (1). The menu handlers keep their form in a local; PicoModel's
        /// InitiateMainPosting opens the same form and keeps it where it can be reached.
        /// </summary>
        static MainPosting MyPosts(int tab)
        {
            // Tab 0 opens the Outbox and tab 1 the Drafts. The form is then read from postItems.
            ProgramRun.Model.InitiateMainPosting(tab);
            return ProgramRun.Model.postItems;
        }

        static string[] Titles(Panel panel)
        {
            // Every control in the panel must be a PostItem, otherwise Cast throws.
            return panel.Controls.Cast<PostItem>().Select(i => i.itemTitel).ToArray();
        }

        [Fact]
        public void Text_post_and_audio_video_and_other_file_attachments_reach_the_server_with_type_and_mime_from_the_file()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                NewPostView post = New(StartSignedIn(run, out blog));
                Write(post, post.textControl, "Just words");
                // With Publish cleared, the post reaches the server with Publish false.
                post.publish.Checked = false;
                Click(post, "Post_Click");
                // A sent post leaves picoDB, so no rows means this text-only post went out. The
                // server then holds exactly one post.
                Assert.True(ProgramRun.WaitFor(() => Posts().Length == 0), "the post was not sent");
                Assert.False(run.Server.Store.Posts.Single().Publish);

                post = New(ProgramRun.Model.dashBoard);
                Write(post, post.TitleControl, "Mixed");
                foreach (string name in new[] { "song.MP3", "clip.3gp", "notes.xyz" })
                    post.attacheData(Media(name), -1);
                // Audio, video and another file together make the post Generic.
                Assert.Equal(ThumbnailType.Generic, post.currentPostType);
                Click(post, "Post_Click");
                BS.PostRec mixed = WaitForPost(run, "Mixed");
                var sent = run.Server.Store.Attachments.Where(a => a.PostId == mixed.Id).OrderBy(a => a.Id).Select(a => a.Title + " " + a.MimeType.ToLower() + " " + a.ContentType);
                // Attachments are in upload order. The MIME type follows the extension, shown in
                // lower case (song.MP3 gives audio/mp3). The expected content types are 2 for
                // audio, 4 for video and 8 for the other file. The unknown extension gives an
                // empty MIME type, hence the double space.
                Assert.Equal(new[] { "song.MP3 audio/mp3 2", "clip.3gp video/3gp 4", "notes.xyz  8" }, sent);
                // The 3gp file arrives byte for byte.
                Assert.Equal(File.ReadAllBytes(Media("clip.3gp")), run.Server.Store.Attachments.Single(a => a.Title == "clip.3gp").Data);
            }
        }

        [Fact]
        public void The_composer_shows_post_to_title_publish_attach_body_and_tags_one_under_another()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                NewPostView post = New(StartSignedIn(run, out blog));
                Control[] rows = { post.postToControl, post.TitleControl, ProgramRun.Field<Control>(post, "publish"), ProgramRun.Field<Control>(post, "AddAttach"), post.textControl, post.tagControl };
                // The loop starts at 1 so each row is compared with the one above it. Rows that
                // exactly touch, where Top equals the Bottom above, pass.
                for (int i = 1; i < rows.Length; i++)
                    Assert.True(rows[i].Top >= rows[i - 1].Bottom, "row " + i + " lies over the row above it");
            }
        }

        [Fact]
        public void Cancel_on_the_composer_brings_the_dashboard_forward_which_closes_the_composer()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                DashBoard dash = StartSignedIn(run, out blog);
                NewPostView post = New(dash);
                // Cancel is pressed only after the composer has become the active form.
                Assert.True(ProgramRun.WaitFor(() => Form.ActiveForm == post), "the composer did not come forward");
                Click(post, "Cancel_Click");
                Assert.True(ProgramRun.WaitFor(() => post.IsDisposed && Form.ActiveForm == dash), "the composer stays over the dashboard");
            }
        }

        [Fact]
        public void Save_and_cancel_keep_drafts_which_the_drafts_list_posts_edits_and_deletes()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                DashBoard dash = StartSignedIn(run, out blog);
                NewPostView post = New(dash);
                Write(post, post.TitleControl, "Draft one");
                // Save keeps the post as a draft and asks nothing.
                Click(post, "Save_Click");
                post = New(dash);
                Write(post, post.TitleControl, "Draft two");
                // Cancel after writing asks once. Yes keeps "Draft two" as a draft.
                Assert.Single(ProgramRun.Answer(() => Click(post, "Cancel_Click"), "Yes"));
                post = New(dash);
                Write(post, post.TitleControl, "Gone");
                // No discards the post, so "Gone" never reaches picoDB.
                ProgramRun.Answer(() => Click(post, "Cancel_Click"), "No");
                post = New(dash);
                Write(post, post.TitleControl, "Draft three");
                Click(post, "Save_Click");
                // Drafts are listed in saving order with state "saved".
                Assert.Equal(new[] { "Draft one saved", "Draft two saved", "Draft three saved" }, Posts().Select(r => r["title"] + " " + r["state"]));
                // Saving sends nothing to the server.
                Assert.Empty(run.Server.Store.Posts);

                // My posts > Drafts
                MainPosting drafts = MyPosts(1);
                Assert.Equal(new[] { "Draft one", "Draft two", "Draft three" }, Titles(ProgramRun.Field<Panel>(drafts, "savedPanel")));

                // Edit the first: it opens in the editor; posted unchanged, it leaves the drafts.
                Click(drafts, "menuItem5_Click");
                post = ProgramRun.Field<NewPostView>(ProgramRun.Model, "newPost");
                Assert.Equal("Draft one", post.TitleControl.getTitle());
                Click(post, "Post_Click");
                WaitForPost(run, "Draft one");
                // The Drafts screen is opened again so the list is read after the post.
                drafts = MyPosts(1);
                Assert.Equal(new[] { "Draft two", "Draft three" }, Titles(ProgramRun.Field<Panel>(drafts, "savedPanel")));

                // Post the selected draft, then delete the other.
                Click(drafts, "retryMenu_Click");
                WaitForPost(run, "Draft two");
                Assert.Equal(new[] { "Draft three" }, Titles(ProgramRun.Field<Panel>(drafts, "savedPanel")));
                // Delete removes the last draft, which leaves picoDB empty and shows the empty
                // label.
                Click(drafts, "menuItem3_Click");
                Assert.Empty(Posts());
                Assert.True(ProgramRun.Field<Label>(drafts, "emptyLabel").Visible);
                // Only the two posted drafts reached the server. The titles are sorted so the
                // order of arrival does not matter.
                Assert.Equal(new[] { "Draft one", "Draft two" }, run.Server.Store.Posts.Select(p => p.Title).OrderBy(t => t));
            }
        }

        [Fact]
        public void Edit_on_a_draft_opens_a_composer_that_comes_forward_and_saves_the_new_title()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                NewPostView post = New(StartSignedIn(run, out blog));
                Write(post, post.TitleControl, "Draft A");
                // with a picture: the composer it was saved from, taken off its form, must not fail on a later paint
                Pick(() => Click(post, "attachImage_Click"), Media("draft.png"));
                Click(post, "Save_Click");
                MainPosting drafts = MyPosts(1);
                Click(drafts, "menuItem5_Click");     // Options > Edit
                post = ProgramRun.Field<NewPostView>(ProgramRun.Model, "newPost");
                // the Drafts screen behind kept the keys (after a menu click) while it stayed open
                Assert.True(ProgramRun.WaitFor(() => drafts.IsDisposed && Form.ActiveForm == post, 5000), "the composer does not have the keys");
                // The new title replaces the old one in the same picoDB row, so a single saved row
                // remains.
                Write(post, post.TitleControl, "Draft B");
                Click(post, "Save_Click");
                Assert.Equal(new[] { "Draft B saved" }, Posts().Select(r => r["title"] + " " + r["state"]));
            }
        }

        [Fact]
        public void Tags_are_added_searched_checked_into_the_post_and_removed_with_their_checks()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // The Tags file is a flat list of id, name and flag triples, each ending in a
                // comma. T marks a tag in use and F one that is not. It is written before the
                // composer opens, so the tags form reads it.
                File.WriteAllText(Path.Combine(ProgramRun.Folder, "Tags"), "1,news,T,");
                BS.BlogRec blog;
                NewPostView post = New(StartSignedIn(run, out blog));
                TagsForm tags = OpenTags(post);
                ListView list = ProgramRun.Field<ListView>(tags, "listTags");
                TextBox box = ProgramRun.Field<TextBox>(tags, "textBox1");
                // Each call types a name, presses Add and returns the texts of the message boxes
                // it answered with OK. The result is empty when the tag was accepted.
                Func<string, string[]> add = name => { box.Text = name; return ProgramRun.Answer(() => Click(tags, "addMenu_Click"), "OK").ToArray(); };
                Assert.Empty(add("cats"));
                Assert.Empty(add("dogs"));
                // A duplicate name, a blank name and a name containing a comma each bring one
                // message, and none is added.
                Assert.Single(add("cats"));
                Assert.Single(add(" "));
                Assert.Single(add("cats, dogs"));
                // The new tags take the next ids, 2 and 3, with flag F.
                Assert.Equal("1,news,T,2,cats,F,3,dogs,F,", File.ReadAllText(Path.Combine(ProgramRun.Folder, "Tags")));

                // Remove: nothing selected, a tag in use, then cats, the one row a search leaves.
                Assert.Single(ProgramRun.Answer(() => Click(tags, "removeMenu_Click"), "OK"));
                // The first row is news, which is flagged T, so removing it is refused.
                list.Items[0].Selected = true;
                Assert.Single(ProgramRun.Answer(() => Click(tags, "removeMenu_Click"), "OK"));
                list.Items[0].Selected = false;
                // Search followed by typing "c" filters the list to cats alone.
                Click(tags, "searchMenu_Click");
                box.Text = "c";
                list.Items[0].Selected = true;
                Click(tags, "removeMenu_Click");
                // Only the cats triple is gone. Ids are not renumbered, so dogs keeps 3.
                Assert.Equal("1,news,T,3,dogs,F,", File.ReadAllText(Path.Combine(ProgramRun.Folder, "Tags")));

                // Search, check with Enter, OK: the post takes the checked tags, which a new search still shows,
                // and so does OK while a search hides them.
                box.Text = "d";
                Assert.Equal(new[] { "dogs" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // The row is both selected and checked, so Enter acts on a checked row.
                list.Items[0].Selected = list.Items[0].Checked = true;
                Call(tags, "listTags_KeyDown", list, new KeyEventArgs(Keys.Return));
                box.Text = "";
                // Clearing the search brings all rows back, with dogs still checked.
                Assert.Equal(new[] { "dogs" }, list.CheckedItems.Cast<ListViewItem>().Select(i => i.Text));
                // "n" hides dogs, yet OK still gives the post dogs and flags it T in the file.
                box.Text = "n";
                Click(tags, "menuItem1_Click");
                Assert.Equal("dogs", post.tagControl.getTag());
                Assert.Equal("1,news,T,3,dogs,T,", File.ReadAllText(Path.Combine(ProgramRun.Folder, "Tags")));
            }
        }

        [Fact]
        public void Tags_checked_into_a_post_are_in_use_and_cannot_be_removed_in_a_later_composer()
        {
            using (ProgramRun run = new ProgramRun())
            {
                File.WriteAllText(Path.Combine(ProgramRun.Folder, "Tags"), "1,sunny,F,2,rainy,F,");
                BS.BlogRec blog;
                DashBoard dash = StartSignedIn(run, out blog);
                NewPostView post = New(dash);
                TagsForm tags = OpenTags(post);
                ListView list = ProgramRun.Field<ListView>(tags, "listTags");
                // Both rows are checked. OK joins them in list order with ", ".
                list.Items[0].Checked = list.Items[1].Checked = true;
                Click(tags, "menuItem1_Click");
                Assert.Equal("sunny, rainy", post.tagControl.getTag());
                Assert.Equal("1,sunny,T,2,rainy,T,", File.ReadAllText(Path.Combine(ProgramRun.Folder, "Tags")));

                // A later composer reads the Tags file again, as after a restart.
                tags = OpenTags(New(dash));
                foreach (ListViewItem item in ProgramRun.Field<ListView>(tags, "listTags").Items)
                {
                    item.Selected = true;
                    // Each tag is selected in turn and refused with the same message.
                    Assert.Equal(new[] { "This tag is in use and cannot be removed." }, ProgramRun.Answer(() => Click(tags, "removeMenu_Click"), "OK"));
                    item.Selected = false;
                }
            }
        }

        [Fact]
        public void A_linked_blog_without_password_asks_for_it_refuses_an_empty_one_then_posts()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // The name is too long for the Post to row, which shows it cut.
                string name = "annlinked" + new string('x', 300);
                BS.BlogRec blog, linked = null;
                // The linked blog, at provider 7 with its own address, is added through seed so
                // the server has it before the program starts.
                DashBoard dash = StartSignedIn(run, out blog, ann => linked = run.Server.Store.AddBlog(ann.Id, 7, name, "ann7", "http://elsewhere.example/"));
                NewPostView post = New(dash);
                // The linked blog's position in the program's account list is passed together with
                // its name.
                int index = ProgramRun.Model.BlogAccountsArray.Cast<BlogInfo>().ToList().FindIndex(b => b.BlogName == name);
                post.resetPostTo(name, index);
                // The name is 9 + 300 = 309 characters, and the row holds a shortened text, so
                // accountName differs from it.
                Assert.NotEqual(name, post.postToControl.accountName);
                Write(post, post.TitleControl, "Linked");
                // Save asks for the password too, and keeps the post open.
                Assert.Single(ProgramRun.Answer(() => Click(post, "Save_Click"), "OK"));
                Assert.False(post.IsDisposed);
                // Post brings one message and then the password form, which is read from the
                // model's bolgPassForm field.
                Assert.Single(ProgramRun.Answer(() => Click(post, "Post_Click"), "OK"));
                AddBlogPassword ask = ProgramRun.Field<AddBlogPassword>(ProgramRun.Model, "bolgPassForm");
                // OK with the password box empty is refused with one message.
                Assert.Single(ProgramRun.Answer(() => Click(ask, "menuItem1_Click"), "OK"));
                ProgramRun.Field<TextBox>(ask, "textBox2").Text = "lpw";
                Click(ask, "menuItem1_Click");
                // The password is saved in BlogAccountss.csv just before the blog's name.
                Assert.Contains(",lpw," + name, File.ReadAllText(Path.Combine(ProgramRun.Folder, "BlogAccountss.csv")));
                // With the password known, Post now sends to the linked blog.
                Click(post, "Post_Click");
                Assert.Equal(linked.Id, WaitForPost(run, "Linked").BlogId);
            }
        }

        [Fact]
        public void Preview_shows_a_photo_scaled_and_an_audio_file_as_its_icon()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                NewPostView post = New(StartSignedIn(run, out blog));
                // 2000 × 1500 is a 4:3 picture, larger than the preview.
                post.attacheData(Media("big.png"), -1);
                post.attacheData(Media("song.mp3"), -1);
                AttachmentsView view = ProgramRun.Field<AttachmentsView>(post, "attachments");
                // Enter on the attachments view previews its current column, the photo first. The
                // preview is read from the model's Previewmedia field.
                Call(view, "OnKeyDown", new KeyEventArgs(Keys.Return));
                PreviewMedia preview = ProgramRun.Field<PreviewMedia>(ProgramRun.Model, "Previewmedia");
                Image photo = ProgramRun.Field<PictureBox>(preview, "picturebox").Image;
                // The photo fits inside the preview, with its width within one pixel of the
                // preview's width.
                Assert.True(photo.Width <= preview.Width && photo.Height <= preview.Height && photo.Width >= preview.Width - 1, photo.Size + " " + preview.Size);
                // The 4:3 shape is kept to within two pixels. For example, 240 × 180 gives 240 − 4
                // × 180 / 3 = 0.
                Assert.InRange(photo.Width - 4 * photo.Height / 3, -2, 2);
                // Play stays off for a photo.
                Assert.False(ProgramRun.Field<MenuItem>(preview, "playMenu").Enabled);

                // The audio file: its icon, and Play (the device's player is not on this machine).
                view.currentCoulmn = 1;
                Call(view, "OnKeyDown", new KeyEventArgs(Keys.Return));
                preview = ProgramRun.Field<PreviewMedia>(ProgramRun.Model, "Previewmedia");
                Assert.True(preview.Visible);
                Assert.True(ProgramRun.Field<MenuItem>(preview, "playMenu").Enabled);
                // The audio file shows the Audio resource image at its own size.
                Assert.Equal(((Image)ProgramRun.Model.picoResourceManager.GetObject("Audio")).Size, ProgramRun.Field<PictureBox>(preview, "picturebox").Image.Size);
            }
        }

        [Fact]
        public void Outbox_shows_the_post_being_sent_with_progress_and_deletes_stops_and_retries()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                DashBoard dash = StartSignedIn(run, out blog);
                NewPostView kept = New(dash);
                Write(kept, kept.TitleControl, "Kept");
                // This saved draft checks that stopping and retrying sent posts leave drafts
                // alone.
                Click(kept, "Save_Click");
                // The server stand-in serves one request at a time under its store's lock: holding it keeps the
                // first post sending, its 20 MB not all out.
                System.Threading.Monitor.Enter(run.Server.Store);
                try
                {
                    foreach (string title in new[] { "Slow", "Second", "Third" })
                    {
                        NewPostView post = New(dash);
                        Write(post, post.TitleControl, title);
                        // Each post carries the same 20,000,000-byte file.
                        post.attacheData(Media("slow.bin", 20000000), -1);
                        Click(post, "Post_Click");
                        // After each Post, the test waits until picoDB shows a row in state
                        // sending.
                        Assert.True(ProgramRun.WaitFor(() => Posts().Any(r => (string)r["state"] == "sending")));
                    }

                    // My posts > Outbox
                    MainPosting outbox = MyPosts(0);
                    ProgressBar progress = ProgramRun.Field<ProgressBar>(outbox, "SendingProg");
                    // Both the bar and the current item's text wait at 50 while the server is
                    // held.
                    Assert.True(ProgramRun.WaitFor(() => progress.Value == 50 && ProgramRun.Field<PostItem>(outbox, "currentItem").sendingSize == "50%"), "no progress");
                    Assert.Equal("Slow", ProgramRun.Field<PostItem>(outbox, "currentItem").itemTitel);
                    // The other two wait in the pending panel in posting order.
                    Assert.Equal(new[] { "Second", "Third" }, Titles(ProgramRun.Field<Panel>(outbox, "pendingPanel")));
                    // To the drafts and back: the drafts no longer lie over the outbox.
                    Click(outbox, "menuItem3_Click_1");
                    Assert.True(ProgramRun.Field<Panel>(outbox, "savedPanel").Visible);
                    Click(outbox, "menuItem3_Click_1");
                    Assert.False(ProgramRun.Field<Panel>(outbox, "savedPanel").Visible);

                    // Delete a pending post. The one being sent is let through, then the next is held: its progress shows.
                    outbox.GetType().GetField("selectedOutboxIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(outbox, 1);
                    Click(outbox, "menuItem3_Click");
                    Assert.Equal(new[] { "Third" }, Titles(ProgramRun.Field<Panel>(outbox, "pendingPanel")));
                    // Releasing the store lets Slow finish on the server.
                    System.Threading.Monitor.Exit(run.Server.Store);
                    // The loop polls under the lock and breaks while still holding it as soon as
                    // Slow is on the server, so Third is held mid-send as Slow was. The finally
                    // below releases this hold.
                    while (true)
                    {
                        System.Threading.Monitor.Enter(run.Server.Store);
                        if (run.Server.Store.Posts.Any(p => p.Title == "Slow"))
                            break;
                        System.Threading.Monitor.Exit(run.Server.Store);
                        System.Threading.Thread.Sleep(5);
                    }
                    // Third is now the current item, and its progress shows.
                    Assert.True(ProgramRun.WaitFor(() => progress.Value == 50 && ProgramRun.Field<PostItem>(outbox, "currentItem").itemTitel == "Third"), "the next post's progress is not shown");

                    // Closed while it waits on the helper, the Outbox ends its progress reader.
                    System.Threading.Thread reader = ProgramRun.Field<System.Threading.Thread>(outbox, "thRunProgress");
                    // The Outbox is closed while its progress reader waits on the helper.
                    outbox.Close();
                    Assert.True(ProgramRun.WaitFor(() => !reader.IsAlive), "the progress reader outlived the Outbox");

                    // Stop the one being sent.
                    outbox = MyPosts(0);
                    // Index 0 picks the post being sent, Third.
                    outbox.GetType().GetField("selectedOutboxIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(outbox, 0);
                    Click(outbox, "menuItem4_Click");
                    // Stop marks Third as canceled in picoDB. Kept is untouched, and Slow has
                    // already left the file.
                    Assert.Equal(new[] { "Kept saved", "Third canceled" }, Posts().Select(r => r["title"] + " " + r["state"]));
                    Panel failed = ProgramRun.Field<Panel>(outbox, "failedPanel");
                    Assert.Equal("canceled", failed.Controls.Cast<PostItem>().Single().itemState);
                }
                finally
                {
                    // Releases the hold taken when the polling loop broke, or the first hold if an
                    // assert failed before the loop.
                    System.Threading.Monitor.Exit(run.Server.Store);
                }

                // Retry the stopped post: it is sent, and the Outbox no longer lists it.
                MainPosting box = ProgramRun.Model.postItems;
                // In the Outbox opened before Stop, index 1 picks the canceled Third for Retry.
                box.GetType().GetField("selectedOutboxIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(box, 1);
                Click(box, "retryMenu_Click");
                BS.PostRec sent = WaitForPost(run, "Third");
                // Third is sent once, with its one attachment.
                Assert.Single(run.Server.Store.Attachments.Where(a => a.PostId == sent.Id));
                // Second was deleted before sending and never reached the server.
                Assert.DoesNotContain(run.Server.Store.Posts, p => p.Title == "Second");
                Assert.Equal(new[] { "Kept saved" }, Posts().Select(r => r["title"] + " " + r["state"]));
                // After the lists reload, only the saved draft remains, so the Outbox shows its
                // empty label.
                Click(box, "reLoadAll");
                Assert.True(ProgramRun.Field<Label>(box, "emptyLabel").Visible);
                // Stop with no post being sent does nothing.
                box.GetType().GetField("selectedOutboxIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(box, 0);
                // Stop runs with nothing being sent. The test only requires it not to fail.
                Click(box, "menuItem4_Click");
            }
        }

        [Fact]
        public void A_post_stopped_while_the_server_holds_it_is_kept_unsent_or_else_sent_once_and_no_longer_listed()
        {
            using (ProgramRun run = new ProgramRun())
            {
                BS.BlogRec blog;
                DashBoard dash = StartSignedIn(run, out blog);
                // A first post, so that the helper sends the next one at once.
                NewPostView post = New(dash);
                Write(post, post.TitleControl, "First");
                // First is sent in full before the test goes on.
                Click(post, "Post_Click");
                WaitForPost(run, "First");

                // The next post reaches the server whole, which holds it unanswered (see the Outbox test above) while the user stops it.
                MainPosting outbox;
                // Held so the server answers no request while Late is posted and stopped.
                System.Threading.Monitor.Enter(run.Server.Store);
                try
                {
                    post = New(dash);
                    Write(post, post.TitleControl, "Late");
                    Click(post, "Post_Click");
                    Assert.True(ProgramRun.WaitFor(() => Posts().Any(r => (string)r["state"] == "sending")));
                    outbox = MyPosts(0);
                    // Stop is pressed on the post that is being sent while the server holds it.
                    Click(outbox, "menuItem4_Click");
                }
                finally
                {
                    // Releasing the store lets the server answer what it received.
                    System.Threading.Monitor.Exit(run.Server.Store);
                }

                // Once the helper is done with it (and the server with what it got), the post is either unsent and kept
                // as canceled, or on the server and no longer listed: never both, or Retry sends it twice.
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Field<ProgressBar>(outbox, "SendingProg").Value == 100), "not ended");
                // The result is ignored: this only allows up to 2 seconds for the server to record
                // Late, since either outcome passes.
                ProgramRun.WaitFor(() => run.Server.Store.Posts.Any(p => p.Title == "Late"), 2000);
                // Read once, so the assert below checks the state this line saw.
                bool sent = run.Server.Store.Posts.Any(p => p.Title == "Late");
                // If Late was sent, no rows remain. If not, one canceled row remains.
                Assert.Equal(sent ? new string[0] : new[] { "Late canceled" }, Posts().Select(r => r["title"] + " " + r["state"]));
            }
        }
    }
}
