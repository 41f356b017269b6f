/*
 * Drives the running program through its Settings screens, the Invite a friend form and the
 * start-up actions that Settings.csv defers, and checks both the files they write and what the
 * program then does with them. Handlers are invoked by name through ProgramRun's Call, and forms
 * are found in Application.OpenForms, so each step runs on the test thread as a click would. A TCP
 * listener on port 15040 counts the notifications a Settings save sends. Modal answers dialogs
 * that block the handler that opened them by polling from a WinForms timer. Restart disposes the
 * open forms and starts the program again on the same folder, which is how settings that apply
 * only at start-up are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>Settings, invite a friend and the deferred start-up actions.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Invokes a form's handler by name, with the form as sender and empty event args, which
        /// are the arguments a menu or button click would pass.
        /// </summary>
        static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        static T Form<T>() where T : Form
        {
            // Takes the last form of that type listed in Application.OpenForms, or null when none
            // of that type is open.
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        /// <summary>Stands in for the helper on port 15040: counts the 'T' bytes and answers each as helper.md says.</summary>
        class SettingChanged : IDisposable
        {
            /// <summary>
            /// Number of connections whose first byte was 'T'. The listener thread increments it
            /// with Interlocked and the test thread reads it.
            /// </summary>
            public int Count;
            /// <summary>
            /// Listens on loopback only, at a fixed port, so a notification counts only if the
            /// program connects to 15040 on this machine.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 15040);

            public SettingChanged()
            {
                // Starting the listener before the thread binds the port by the time the
                // constructor returns, ahead of any save the test makes.
                listener.Start();
                // A background thread, so it cannot keep the test process alive. When Stop makes
                // AcceptTcpClient throw, the empty catch ends the thread.
                new Thread(delegate ()
                {
                    try
                    {
                        // Handles one connection at a time: it reads one byte, replies, and closes
                        // the client when the using block ends.
                        while (true)
                            using (TcpClient c = listener.AcceptTcpClient())
                            {
                                NetworkStream s = c.GetStream();
                                if (s.ReadByte() == 'T')
                                    Interlocked.Increment(ref Count);
                                // The reply is written whether or not the byte was counted.
                                s.WriteByte((byte)'T');
                            }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                // Frees the port and ends the accept loop. After this, connections to 15040 are
                // refused, which the second test relies on to save with nothing listening.
                listener.Stop();
            }
        }

        /// <summary>Seeds ann with two blogs and signs her in through the SignIn form, as Options > Sign In does.</summary>
        static void SignIn(ProgramRun run, DashBoard dash)
        {
            // The user and her two blogs are added to the server's store before signing in, so the
            // Posting page has a second blog, annsecond, to pick as the default.
            var ann = run.Server.Store.AddUser("ann", "pw");
            run.Server.Store.AddBlog(ann.Id, 100, "annblog", "ann", "");
            run.Server.Store.AddBlog(ann.Id, 100, "annsecond", "ann", "");
            // Options > Sign In opens the SignIn form, which is then found through OpenForms.
            Click(dash, "menuItem6_Click");
            SignIn form = Form<SignIn>();
            ProgramRun.Field<TextBox>(form, "txt_UserName").Text = "ann";
            ProgramRun.Field<TextBox>(form, "txt_Password").Text = "pw";
            Click(form, "options_Click");
            // The Settings menu must be enabled after sign-in, because the settings tests open it
            // next.
            Assert.True(dash.menuItem14.Enabled, "Settings stays disabled after sign-in");
        }

        /// <summary>Runs action, which opens a modal dialog (not a message box); answer answers it and says so.</summary>
        static void Modal(Action action, Func<Form, bool> answer)
        {
            // A WinForms timer ticks through the UI thread's message loop. The modal dialog's own
            // loop keeps pumping that loop while action is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // The list is copied with ToList because answering may close a form while the loop
                // runs. Only visible modal forms are offered. When answer returns false for a form
                // it does not recognise, the timer keeps running for the next tick.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible && answer(f))
                        timer.Stop();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is also stopped here, for the case where action returns or throws and
                // answer never handled a dialog.
                timer.Stop();
            }
        }

        static Button Button(Form f, string text)
        {
            // Buttons are matched on their text with '&' removed, so a button captioned "&OK" is
            // found as "OK". The result is null when no button matches.
            return ProgramRun.AllControls(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == text);
        }

        /// <summary>Closes the program's screens and starts it again on the same files.</summary>
        internal static DashBoard Restart(ProgramRun run)
        {
            ProgramRun.EndListeners();
            // The list is copied because disposing a form takes it out of OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            return run.Start();
        }

        static string[] SettingsCsv()
        {
            // Settings.csv is a single comma-separated line. The tests index its fields from zero:
            // field 0 is show on dashboard and field 2 is the deferred action.
            return File.ReadAllText(Path.Combine(ProgramRun.Folder, "Settings.csv")).Split(',');
        }

        [Fact]
        public void Settings_pages_save_to_settings_csv_tell_the_helper_and_take_effect()
        {
            using (ProgramRun run = new ProgramRun())
            using (SettingChanged helper = new SettingChanged())
            {
                DashBoard dash = run.Start();
                SignIn(run, dash);
                // The count is taken after sign-in, so only notifications from the save below are
                // compared.
                int before = helper.Count;

                Click(dash, "menuItem15_Click");        // Settings > Application
                PicoBloggerSettings settings = Form<PicoBloggerSettings>();
                ProgramRun.Field<ComboBox>(settings, "HomePageComboBox").SelectedItem = "Video Dashboard";
                ProgramRun.Field<ComboBox>(settings, "RetrieveHomePageComboBox").SelectedItem = "5 Minutes";
                ProgramRun.Field<ComboBox>(settings, "RetrieveSubscriptionComboBox").SelectedItem = "2 Hours";
                ProgramRun.Field<ComboBox>(settings, "CheckUpdateComboBox").SelectedItem = "3 Days";
                Click(settings, "menuItem5_Click");     // Posting
                ProgramRun.Field<ComboBox>(settings, "DefaultBlogAccount").SelectedItem = "annsecond";
                Click(settings, "menuItem4_Click");     // Download
                ProgramRun.Field<CheckBox>(settings, "finishDownloadNotificationCheckBox").Checked = false;
                // The folder dialog is modal, so its OK is pressed from Modal's timer. Forms
                // without an OK button are passed over until the dialog appears.
                Modal(() => ProgramRun.Field<MenuItem>(settings, "menuItem7").PerformClick(), f =>    // Change Folder: pick the program's folder
                {
                    if (Button(f, "OK") == null)
                        return false;
                    // The path is set on the model's folder browser before OK. The saved folder,
                    // field 4, comes out as this path with a trailing backslash.
                    ProgramRun.Model.folderBrowes.SelectedPath = ProgramRun.Folder;
                    Button(f, "OK").PerformClick();
                    return true;
                });
                Click(settings, "menuItem8_Click");     // Autoblogger
                ProgramRun.Field<ComboBox>(settings, "DefaultMoblogComboBox").SelectedItem = "No Title";
                Click(settings, "menuItem1_Click");     // Save

                // A single save both closes the form and sends exactly one notification.
                Assert.True(settings.IsDisposed);
                Assert.True(ProgramRun.WaitFor(() => helper.Count == before + 1), "the helper was not told");
                string[] csv = SettingsCsv();
                // Intervals are stored in milliseconds. 2 hours is 2 × 3,600,000 = 7200000. 3 days
                // is 3 × 86,400,000 = 259200000. 5 minutes is 300000, which the restart reads back
                // as timer1's interval. Field 7 holds the date three days from now.
                Assert.Equal(new[] { "True", "1", "null", "7200000", ProgramRun.Folder + "\\", "259200000", "Video Dashboard",
                    DateTime.Now.AddDays(3).ToShortDateString(), "True", "True", "Post Moblog", "", "300000", "False", "" }, csv);

                // A new post targets the default blog now; home page and refresh apply from the next start.
                Call(dash, "newPost_KeyDown", dash, new KeyEventArgs(Keys.Return));
                // The post-to row of the new composer holds the chosen default blog in
                // RaccountNmae, read under that name.
                Assert.Equal("annsecond", ProgramRun.Field<string>(ProgramRun.Model.newPost.postToControl, "RaccountNmae"));
                // Home page and refresh are read at start, so they are checked only after a
                // restart on the same files.
                dash = Restart(run);
                Assert.Equal(1, dash.HomePageIndex);
                Assert.Equal(300000, dash.timer1.Interval);
                Click(dash, "menuItem15_Click");
                Click(Form<PicoBloggerSettings>(), "menuItem1_Click");     // Save with nothing changed
                // Saving with nothing changed writes the same fields again.
                Assert.Equal(csv, SettingsCsv());
                // This pause gives any notification time to arrive before the test checks that
                // none was sent.
                Thread.Sleep(300);
                Assert.Equal(before + 1, helper.Count);
            }
        }

        [Fact]
        public void Show_on_dashboard_shows_as_saved_and_a_save_of_another_page_keeps_it()
        {
            using (ProgramRun run = new ProgramRun())
            using (SettingChanged helper = new SettingChanged())
            {
                DashBoard dash = run.Start();
                SignIn(run, dash);
                Click(dash, "menuItem16_Click");        // Settings > Posting
                // Show on dashboard is cleared and saved on the Posting page. Download is then
                // saved as a separate page.
                ProgramRun.Field<CheckBox>(Form<PicoBloggerSettings>(), "showOnPico").Checked = false;
                Click(Form<PicoBloggerSettings>(), "menuItem1_Click");
                Click(dash, "menuItem18_Click");        // Settings > Download
                ProgramRun.Field<CheckBox>(Form<PicoBloggerSettings>(), "finishDownloadNotificationCheckBox").Checked = false;
                Click(Form<PicoBloggerSettings>(), "menuItem1_Click");
                // Field 0 still reads False, so saving the Download page wrote back the saved
                // Posting value.
                Assert.Equal("False", SettingsCsv()[0]);
                Click(dash, "menuItem16_Click");
                // Reopening Posting shows the value as it was saved.
                Assert.False(ProgramRun.Field<CheckBox>(Form<PicoBloggerSettings>(), "showOnPico").Checked);

                // With nothing listening on the helper's port the change is still saved and the form closes.
                helper.Dispose();
                ProgramRun.Field<CheckBox>(Form<PicoBloggerSettings>(), "showOnPico").Checked = true;
                Click(Form<PicoBloggerSettings>(), "menuItem1_Click");
                // The form closes even though the connection to 15040 is refused.
                Assert.Null(Form<PicoBloggerSettings>());
                Assert.Equal("True", SettingsCsv()[0]);
            }
        }

        static string Res(string name)
        {
            // Expected texts come from the program's own string resources, so the asserts follow
            // whatever the resources hold.
            return ProgramRun.Model.picoResourceManager.GetString(name);
        }

        [Fact]
        public void Invite_a_friend_checks_the_fields_chooses_a_contact_and_sends_the_sms()
        {
            // Both files lie in the program's folder. Contacts.txt is written before the program
            // starts. SentSms.txt gets one line per sent message and is deleted first so the test
            // starts from no file.
            string contacts = Path.Combine(ProgramRun.Folder, "Contacts.txt"), sent = Path.Combine(ProgramRun.Folder, "SentSms.txt");
            File.Delete(sent);
            // A single tab-separated contact. Its fourth field is the number that Choose Contact
            // copies into Send to.
            File.WriteAllText(contacts, "Bob\tSmith\t\t+4470001\t\t\t\t\t\t\t\t\t\n");
            try
            {
                using (ProgramRun run = new ProgramRun())
                {
                    DashBoard dash = run.Start();
                    Click(dash, "menuItem6_Click_1");       // Invite a friend
                    InviteFriend invite = Form<InviteFriend>();
                    Assert.Equal(Res("DefaultInviteFriendSmsMessage3"), ProgramRun.Field<TextBox>(invite, "MessageTextBox").Text);
                    // With Send to empty, Send shows one prompt and writes nothing.
                    Assert.Equal(new[] { Res("SmsFillinMessageBox") }, ProgramRun.Answer(() => Click(invite, "menuItem1_Click"), "OK"));
                    Assert.False(File.Exists(sent));

                    // The contact list is a modal dialog. The first row is selected and
                    // DialogResult is set to OK, which closes the dialog and returns OK to Choose
                    // Contact.
                    Modal(() => Click(invite, "menuItem3_Click"), f =>     // Choose Contact: Bob
                    {
                        ListBox list = ProgramRun.AllControls(f).OfType<ListBox>().FirstOrDefault();
                        if (list == null)
                            return false;
                        list.SelectedIndex = 0;
                        f.DialogResult = DialogResult.OK;
                        return true;
                    });
                    Assert.Equal("+4470001", ProgramRun.Field<TextBox>(invite, "SendToTextBox").Text);
                    ProgramRun.Field<TextBox>(invite, "MessageTextBox").Text = "Come and blog";
                    // Answering Yes to the success message leaves the form open. Each sent line is
                    // the number, a tab, then the message.
                    Assert.Equal(new[] { Res("SmsSendSuccessful") }, ProgramRun.Answer(() => Click(invite, "menuItem1_Click"), "Yes"));
                    Assert.Equal(new[] { "+4470001\tCome and blog" }, File.ReadAllLines(sent));
                    Assert.False(invite.IsDisposed);        // kept open for another friend
                    Assert.Equal("", ProgramRun.Field<TextBox>(invite, "SendToTextBox").Text);
                }
            }
            finally
            {
                // Both files are removed whether or not the asserts passed, so later runs start
                // without contacts.
                File.Delete(contacts);
                File.Delete(sent);
            }
        }

        /// <summary>Writes a deferred action into Settings.csv (field 2) as it stands before the program starts.</summary>
        static void Defer(string action)
        {
            string[] csv = SettingsCsv();
            // The action is written into field 2 before the restart. Once the program has run the
            // action it writes "null" back, which the deferred test checks after each restart.
            csv[2] = action;
            File.WriteAllText(Path.Combine(ProgramRun.Folder, "Settings.csv"), string.Join(",", csv));
        }

        [Fact]
        public void Deferred_actions_open_a_new_post_of_the_newest_picture_or_the_inbox_once()
        {
            // This path is rooted, so it lies at the root of the current drive, where the test
            // expects the newest picture to be looked for.
            string pictures = "/My Documents/My Pictures";
            // The folder is created only when it is absent, and only then are pictures written and
            // the folder deleted in finally. An existing folder is left alone.
            bool made = !Directory.Exists("/My Documents");
            if (made)
                Directory.CreateDirectory(pictures);
            try
            {
                using (ProgramRun run = new ProgramRun())
                {
                    DashBoard dash = run.Start();
                    SignIn(run, dash);
                    string older = null, newest = null;
                    if (made)
                    {
                        older = Path.Combine(pictures, "older.jpg");
                        newest = Path.Combine(pictures, "newest.jpg");
                        using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8))
                        {
                            b.Save(older, System.Drawing.Imaging.ImageFormat.Jpeg);
                            b.Save(newest, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        // older.jpg is dated a day back, so newest.jpg has the latest creation
                        // time.
                        File.SetCreationTime(older, DateTime.Now.AddDays(-1));
                    }

                    // "PM" makes the program open the inbox on start.
                    Defer("PM");
                    dash = Restart(run);
                    Assert.True(ProgramRun.WaitFor(() => Form<MyFeeds>() != null), "no inbox");
                    Assert.Equal("My Inbox", Form<MyFeeds>().Text);
                    Assert.Equal("null", SettingsCsv()[2]);

                    Defer("NewPost1");
                    dash = Restart(run);
                    Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.newPost != null && ProgramRun.Model.newPost.Visible), "no new post");
                    UserPostInfo post = ProgramRun.Field<UserPostInfo>(ProgramRun.Model.newPost, "openPost");
                    // The new post's attachment is the picture with the latest creation time.
                    Assert.Equal(newest, Path.GetFullPath(post.attachmentPaths[0].ToString()));
                    Assert.Equal(post.creationTime, post.titel);          // default title "DateTime"
                    // The post targets the first blog account.
                    Assert.Equal(((BlogInfo)ProgramRun.Model.BlogAccountsArray[0]).BlogID, post.targetBlogID);
                    Assert.Equal("null", SettingsCsv()[2]);

                    // With no videos there is nothing to post: the start goes on and the action is done with.
                    if (made)
                    {
                        // This step runs only when the test made the folder, which holds no
                        // videos.
                        Defer("NewPost2");
                        dash = Restart(run);
                        Assert.Equal("null", SettingsCsv()[2]);
                    }
                }
            }
            finally
            {
                if (made)
                    Directory.Delete("/My Documents", true);
            }
        }
    }
}
