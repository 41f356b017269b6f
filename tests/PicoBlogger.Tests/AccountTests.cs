/*
 * Drives the PicoBlogger account flows end to end. Each test starts a ProgramRun and seeds users
 * and blogs directly in run.Server.Store. It then opens the program's forms through their private
 * click handlers, fills text boxes by field name and answers message boxes by button text. Results
 * are checked in three places: the server store's records, the files the program writes under
 * ProgramRun.Folder (UserIn.csv, BlogAccountss.csv and the Users photo folder), and form state
 * such as the dashboard title and menu texts. Most flows need a signed-in user, so AddAnn and
 * StartSignedIn put ann in place before the profile, password and sign-out tests. Every test holds
 * its ProgramRun in a using block, so it is disposed when the test ends.
 */
extern alias blogserver;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static PicoBlogger.Tests.ProgramRun;

namespace PicoBlogger.Tests
{
    /// <summary>The account jobs: sign in, sign up, sign out, view and edit the profile, password, exit, about.</summary>
    public class AccountTests
    {
        /// <summary>
        /// Resolves a name under ProgramRun.Folder, where the program writes its CSV files and the
        /// Users photo folder; for example, "UserIn.csv" becomes Folder/UserIn.csv.
        /// </summary>
        static string FilePath(string name)
        {
            return Path.Combine(ProgramRun.Folder, name);
        }

        /// <summary>Calls the private handler that a menu item or link calls.</summary>
        static void Type(object form, string box, string text)
        {
            // Finds the TextBox held in the named private field of form and sets its Text; in
            // WinForms this assignment raises TextChanged, which the remembered-user check below
            // relies on.
            ProgramRun.Field<TextBox>(form, box).Text = text;
        }

        /// <summary>
        /// Builds a 40×30 bitmap filled with one color and returns its PNG bytes; tests compare a
        /// stored photo with a fresh Png(color) call and expect identical bytes.
        /// </summary>
        internal static byte[] Png(Color color)
        {
            using (Bitmap b = new Bitmap(40, 30))
            using (MemoryStream m = new MemoryStream())
            {
                // Clear paints every pixel, so a pixel read at any point later gives this color.
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(color);
                b.Save(m, ImageFormat.Png);
                // ToArray copies the stream's content before the using block disposes it.
                return m.ToArray();
            }
        }

        /// <summary>Options > Sign In on the signed-out dashboard: the SignIn form.</summary>
        static SignIn OpenSignIn(DashBoard dash)
        {
            // On a signed-out dashboard menuItem6_Click is Sign In; the sign-out test shows that
            // the same handler asks to sign out once a user is signed in.
            Click(dash, "menuItem6_Click");
            // The click leaves the SignIn form in the model's private SignInfrm field, which is
            // read back here by name.
            return ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
        }

        /// <summary>Signs in through the SignIn form; returns the texts of the boxes answered with OK.</summary>
        static System.Collections.Generic.List<string> SignInAs(SignIn form, string user, string password, int boxes = 0)
        {
            Type(form, "txt_UserName", user);
            Type(form, "txt_Password", password);
            // boxes is the number of message boxes expected, each answered "OK"; the default 0 is
            // for a sign-in that succeeds without any box.
            return ProgramRun.Answer(() => Click(form, "options_Click"), Enumerable.Repeat("OK", boxes).ToArray());
        }

        /// <summary>
        /// Seeds user ann (password pw1) with a profile, a red photo and one blog, annblog,
        /// straight into the server store; the returned record holds the Token that the sign-in
        /// test expects at the start of UserIn.csv.
        /// </summary>
        static blogserver::BlogServer.UserRec AddAnn(ProgramRun run)
        {
            var ann = run.Server.Store.AddUser("ann", "pw1");
            ann.Profile.FirstName = "Ann";
            ann.Profile.City = "Oslo";
            ann.Profile.Email = "ann@example.com";
            ann.Profile.MobileNumber = "5551234";
            ann.Photo = Png(Color.Red);
            run.Server.Store.AddBlog(ann.Id, 100, "annblog", "ann", "");
            return ann;
        }

        [Fact]
        public void Sign_in_saves_token_blogs_profile_and_photo_and_a_remembered_user_signs_in_without_typing_the_password()
        {
            using (ProgramRun run = new ProgramRun())
            {
                var ann = AddAnn(run);
                DashBoard dash = run.Start();
                SignIn form = OpenSignIn(dash);
                Type(form, "txt_UserName", "ann");
                Type(form, "txt_Password", "pw1");
                // Checking Remember password is what lets the second sign-in below fill the
                // password box for ann from saved data.
                ProgramRun.Field<CheckBox>(form, "RememberPasswordCheckbox").Checked = true;
                // No message box is expected on success, so the click is made without Answer.
                Click(form, "options_Click");

                // A successful sign-in disposes the form, greets the user in the dashboard title
                // and turns the menu item into Sign Out.
                Assert.True(form.IsDisposed);
                Assert.Equal("Dashboard - Hi ann,", dash.Text);
                Assert.Equal("Sign Out", dash.signoutMenu.Text);
                // UserIn.csv starts with the token, user name, password and first name as
                // comma-separated fields, in this order.
                Assert.StartsWith(ann.Token + ",ann,pw1,Ann,", File.ReadAllText(FilePath("UserIn.csv")));
                Assert.Contains("annblog", File.ReadAllText(FilePath("BlogAccountss.csv")));
                // The photo is saved under Users/<user name> as exactly the bytes the server
                // holds.
                Assert.Equal(Png(Color.Red), File.ReadAllBytes(Path.Combine(FilePath("Users"), "ann")));

                // A remembered user: typing the name fills the password box, and Sign In uses the saved password.
                File.Delete(FilePath("UserIn.csv"));
                // InitiateSignIn opens a new SignIn form, so SignInfrm is read again; because
                // UserIn.csv was deleted, the final check can only pass if this second sign-in
                // writes the file anew.
                ProgramRun.Model.InitiateSignIn();
                form = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
                Type(form, "txt_UserName", "ann");
                // Typing the remembered name fills the password box with "%%%%" rather than the
                // saved password; Sign In then sends the stored password, as the token line shows.
                Assert.Equal("%%%%", form.txt_Password.Text);
                Click(form, "options_Click");
                Assert.StartsWith(ann.Token + ",ann,pw1,", File.ReadAllText(FilePath("UserIn.csv")));
            }
        }

        [Fact]
        public void Sign_in_asks_for_both_fields_and_shows_the_servers_error_for_a_wrong_password()
        {
            using (ProgramRun run = new ProgramRun())
            {
                AddAnn(run);
                SignIn form = OpenSignIn(run.Start());
                // An empty password fails the local check with one box; a wrong password reaches
                // the server and its error also comes back as a single box.
                Assert.Equal(new[] { "Please fill in all the required fields." }, SignInAs(form, "ann", "", 1));
                Assert.Equal(new[] { "The user name or password is not correct." }, SignInAs(form, "ann", "bad", 1));
                // Neither failure writes UserIn.csv or changes the title from the plain
                // "Dashboard".
                Assert.False(File.Exists(FilePath("UserIn.csv")));
                Assert.Equal("Dashboard", ProgramRun.Model.dashBoard.Text);
            }
        }

        /// <summary>
        /// Sign Up is reached through the link on the SignIn form, so SignIn is opened first; the
        /// new form lands in the model's SignUpfrm field.
        /// </summary>
        static SignUp OpenSignUp(DashBoard dash)
        {
            Click(OpenSignIn(dash), "SignUpLinkLabel_Click");
            return ProgramRun.Field<SignUp>(ProgramRun.Model, "SignUpfrm");
        }

        /// <summary>
        /// Fills the three fields under test plus a fixed mobile number and email, presses OK and
        /// answers the single expected box with button; the fixed email is what the sign-up test
        /// then finds on the server.
        /// </summary>
        static System.Collections.Generic.List<string> SignUpAs(SignUp form, string user, string password, string confirm, string button)
        {
            Type(form, "txt_UserName", user);
            Type(form, "txt_Password", password);
            Type(form, "txt_confirm", confirm);
            Type(form, "txt_MobileNumber", "5559876");
            Type(form, "txt_Email", "bob@example.com");
            return ProgramRun.Answer(() => Click(form, "Ok_Click"), button);
        }

        [Fact]
        public void Sign_up_creates_the_user_on_the_server_signs_in_and_greets_the_user()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = run.Start();
                SignUp form = OpenSignUp(dash);
                // Answering "No" to the profile question still leaves bob created and signed in,
                // as the checks below show.
                Assert.Equal(new[] { "Your account has been created. Do you want to complete your profile now?" }, SignUpAs(form, "bob", "pw2", "pw2", "No"));

                // Single fails unless exactly one user named bob exists.
                var bob = run.Server.Store.Users.Single(u => u.Name == "bob");
                Assert.Equal("pw2", bob.Password);
                Assert.Equal("bob@example.com", bob.Profile.Email);
                Assert.StartsWith(bob.Token + ",bob,pw2,", File.ReadAllText(FilePath("UserIn.csv")));
                Assert.Equal("Dashboard - Hi bob,", dash.Text);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void Sign_up_s_check_box_leaves_the_fields_that_fit_on_screen()
        {
            using (ProgramRun run = new ProgramRun())
            {
                SignUp form = OpenSignUp(run.Start());
                // The focus check needs Sign Up to be the active window, so the test waits for
                // that first.
                Assert.True(ProgramRun.WaitFor(() => Form.ActiveForm == form), "Sign Up did not come forward");
                ProgramRun.Field<CheckBox>(form, "checkBox1").Focus();
                Assert.True(ProgramRun.Field<CheckBox>(form, "checkBox1").Focused);
                // After the check box gets focus, the user name box's top, converted to form
                // coordinates, must still lie between 0 and the form height.
                Assert.InRange(form.PointToClient(ProgramRun.Field<TextBox>(form, "txt_UserName").PointToScreen(Point.Empty)).Y, 0, form.Height);
            }
        }

        [Fact]
        public void Sign_up_rejects_empty_fields_a_mismatched_confirmation_and_a_taken_name()
        {
            using (ProgramRun run = new ProgramRun())
            {
                AddAnn(run);
                DashBoard dash = run.Start();
                SignUp form = OpenSignUp(dash);
                // Every attempt reuses the same open form; empty user name, mismatched
                // confirmation and the name ann (seeded by AddAnn) each give their own message.
                Assert.Equal(new[] { "Please fill in all the required fields." }, SignUpAs(form, "", "pw2", "pw2", "OK"));
                Assert.Equal(new[] { "The password and its confirmation do not match." }, SignUpAs(form, "bob", "pw2", "pw3", "OK"));
                Assert.Equal(new[] { "This user name is already taken. Please choose another one." }, SignUpAs(form, "ann", "pw2", "pw2", "OK"));
                // With the server out of reach the sign-up fails and nothing is kept.
                run.Server.Stop();
                // With the server stopped, the client shows a generic failure text.
                Assert.Equal(new[] { "The server could not complete the request. Please try again later." }, SignUpAs(form, "bob", "pw2", "pw2", "OK"));
                // userExist stays false, the store still holds only ann, and no UserIn.csv is
                // written.
                Assert.False(dash.userExist);
                Assert.Single(run.Server.Store.Users);
                Assert.False(File.Exists(FilePath("UserIn.csv")));
            }
        }

        /// <summary>Starts the program and signs ann in through the SignIn form.</summary>
        static DashBoard StartSignedIn(ProgramRun run)
        {
            AddAnn(run);
            DashBoard dash = run.Start();
            // With the default of 0 boxes, the sign-in must succeed without any message box.
            SignInAs(OpenSignIn(dash), "ann", "pw1");
            // The greeting check fails here, before the caller's own assertions, if sign-in did
            // not complete.
            Assert.Equal("Dashboard - Hi ann,", dash.Text);
            return dash;
        }

        [Fact]
        public void Sign_out_removes_the_users_files_clears_the_database_and_resets_the_menus()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = StartSignedIn(run);
                // A saved draft is put into the local database so the test can show that sign-out
                // empties it.
                ProgramRun.Model.picoDb.insertNewPost(new UserPostInfo { titel = "draft", body = "b", creationTime = "", sizeString = "", targetBlogPass = "", state = "saved", attachmentPaths = new System.Collections.ArrayList(), tags = "" });
                Assert.NotEmpty(ProgramRun.Model.picoDb.getSavedPosts());

                // Signing out asks once, and answering Yes goes ahead.
                Assert.Equal(new[] { "Signing out deletes your profile data from this device. Do you want to sign out?" }, ProgramRun.Answer(() => Click(dash, "menuItem6_Click"), "Yes"));

                // Each file name is passed as the assertion message, so a failure names the file
                // left behind.
                foreach (string name in new[] { "UserIn.csv", "BlogAccountss.csv", "BlogServiceProviders.csv" })
                    Assert.False(File.Exists(FilePath(name)), name);
                Assert.Empty(ProgramRun.Model.picoDb.getSavedPosts());
                // The menu item reads Sign In again, and menuItem23 is disabled.
                Assert.Equal("Sign In", dash.signoutMenu.Text);
                Assert.False(dash.menuItem23.Enabled);
                Assert.Equal("Dashboard", dash.Text);
            }
        }

        [Fact]
        public void View_my_profile_shows_the_saved_fields_and_photo()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = StartSignedIn(run);
                // menuItem10_Click opens the profile view, which the model keeps in its
                // showExistUserProf field.
                Click(dash, "menuItem10_Click");
                ExistUserProfile view = ProgramRun.Field<ExistUserProfile>(ProgramRun.Model, "showExistUserProf");
                Assert.True(view.Visible);
                Assert.Equal("Ann", ProgramRun.Field<Label>(view, "firstnametext").Text);
                Assert.Equal("Oslo", ProgramRun.Field<Label>(view, "citytext").Text);
                Assert.Equal("ann@example.com", ProgramRun.Field<Label>(view, "emailtext").Text);

                Panel header = ProgramRun.Field<Panel>(view, "titelPanel");
                using (Bitmap shot = new Bitmap(header.Width, header.Height))
                {
                    header.DrawToBitmap(shot, new Rectangle(0, 0, header.Width, header.Height));
                    // The header is drawn into a bitmap and sampled at x = y = half its height;
                    // red there means the header shows the photo the server stored for ann.
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(header.Height / 2, header.Height / 2).ToArgb());
                }
            }
        }
    
        /// <summary>Go to > My profile > Edit: the SignUpUserProfile form.</summary>
        static SignUpUserProfile OpenEditProfile(DashBoard dash)
        {
            // menuItem11_Click opens the editor; the helper returns whatever form the model's
            // fullUserProfile field holds after the click.
            Click(dash, "menuItem11_Click");
            return ProgramRun.Model.fullUserProfile;
        }

        [Fact]
        public void Edit_my_profile_and_photo_updates_the_server_and_shows_the_new_photo()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = StartSignedIn(run);
                SignUpUserProfile form = OpenEditProfile(dash);
                // The editor is prefilled from the saved profile.
                Assert.Equal("Oslo", ProgramRun.Field<TextBox>(form, "CityTextBox").Text);
                Type(form, "CityTextBox", "Bergen");
                string png = Path.Combine(Path.GetTempPath(), "acct-photo.png");
                File.WriteAllBytes(png, Png(Color.Blue));
                // RefreshUserImage is given the file path directly instead of going through a file
                // dialog.
                form.RefreshUserImage(png);
                // A blue pixel at (5,5) shows the picture box took the new image.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)ProgramRun.Field<PictureBox>(form, "UserImageBox").Image).GetPixel(5, 5).ToArgb());

                // menuItem1_Click saves, and a single OK box confirms both the profile and the
                // photo.
                Assert.Equal(new[] { "Your profile has been updated." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));

                var ann = run.Server.Store.Users.Single();
                Assert.Equal("Bergen", ann.Profile.City);
                Assert.Equal(Png(Color.Blue), ann.Photo);
                // Fields in UserIn.csv are comma-delimited, so ",Bergen," matches the city as a
                // whole field.
                Assert.Contains(",Bergen,", File.ReadAllText(FilePath("UserIn.csv")));
                // Reading Users/ann back shows the local photo file was replaced, not just the
                // server copy.
                using (Bitmap shown = PicoModel.ReadBitmap(Path.Combine(FilePath("Users"), "ann")))
                    Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(5, 5).ToArgb());

                // With the server out of reach neither is said to be updated, and UserIn.csv keeps the old city.
                form = OpenEditProfile(dash);
                Type(form, "CityTextBox", "Tromso");
                form.RefreshUserImage(png);
                run.Server.Stop();
                // The profile failure and the photo failure are reported separately, profile
                // first, and each is answered with OK.
                Assert.Equal(new[] { "The profile could not be updated.", "The photo could not be updated." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK", "OK"));
                // UserIn.csv still holds Bergen, so a failed save leaves the local copy unchanged.
                Assert.Contains(",Bergen,", File.ReadAllText(FilePath("UserIn.csv")));
            }
        }

        [Fact]
        public void Edit_my_profile_saves_About_Me_to_the_server_and_UserIn_csv_and_shows_it_after_a_restart()
        {
            using (ProgramRun run = new ProgramRun())
            {
                SignUpUserProfile form = OpenEditProfile(StartSignedIn(run));
                // A comma in a field does not split it in UserIn.csv.
                Type(form, "AboutMeTextBox", "Sailor, skier");
                Assert.Equal(new[] { "Your profile has been updated." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));
                Assert.Equal("Sailor, skier", run.Server.Store.Users.Single().Profile.AboutMe);
                // The comma is written as the entity &#44;, so the CSV row keeps its field count;
                // the server receives the plain text.
                Assert.Contains(",Sailor&#44; skier,", File.ReadAllText(FilePath("UserIn.csv")));

                // The dashboard returned by SettingsTests.Restart is new, so the value checked
                // below must come from saved data rather than the old forms.
                DashBoard dash = SettingsTests.Restart(run);
                Assert.Equal("Sailor, skier", ProgramRun.Field<TextBox>(OpenEditProfile(dash), "AboutMeTextBox").Text);
                Click(dash, "menuItem10_Click");
                Assert.Equal("Sailor, skier", ProgramRun.Field<Label>(ProgramRun.Field<ExistUserProfile>(ProgramRun.Model, "showExistUserProf"), "aboutmetext").Text);
            }
        }

        [Fact]
        public void Edit_my_profile_opens_again_after_each_save_with_the_saved_birthday_and_Next_goes_through_its_pages()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = StartSignedIn(run);
                SignUpUserProfile form = OpenEditProfile(dash);
                Assert.Single(ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));    // saves today as the birthday

                form = OpenEditProfile(dash);
                // menuItem6_Click is Options > Next; three presses move from the first page to the
                // one holding UserImagePanel.
                for (int page = 0; page < 3; page++)
                    Click(form, "menuItem6_Click");     // Options > Next
                // An exception in a focus handler ends the program under Mono, closing its forms.
                Assert.True(form.Visible && ProgramRun.Field<Panel>(form, "UserImagePanel").Visible);
                ProgramRun.Field<DateTimePicker>(form, "BirthdayPicker").Value = new DateTime(1985, 3, 14);
                Assert.Equal(new[] { "Your profile has been updated." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));

                form = OpenEditProfile(dash);
                // Only the date part is compared, because the picker's Value may carry a time of
                // day.
                Assert.Equal(new DateTime(1985, 3, 14), ProgramRun.Field<DateTimePicker>(form, "BirthdayPicker").Value.Date);
            }
        }

        [Fact]
        public void Edit_my_profile_requires_email_and_mobile_and_a_numeric_time_zone()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = StartSignedIn(run);
                SignUpUserProfile form = OpenEditProfile(dash);
                // Clearing Email makes the save stop at the required-fields check.
                Type(form, "EmailTextBox", "");
                Type(form, "CityTextBox", "Bergen");
                Assert.Equal(new[] { "Please fill in all the required fields." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));
                Type(form, "EmailTextBox", "ann@example.com");
                // A non-numeric time zone is rejected with its own message.
                Type(form, "TimeZoneTextBox", "two");
                Assert.Equal(new[] { "Please enter a valid time zone." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));
                // Oslo is still on the server, so neither rejected save sent the edited city.
                Assert.Equal("Oslo", run.Server.Store.Users.Single().Profile.City);
                // The form stays open with the edits, so the time zone can be corrected.
                Assert.False(form.IsDisposed);
                Type(form, "TimeZoneTextBox", "2");
                Assert.Equal(new[] { "Your profile has been updated." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));
                Assert.Equal("Bergen", run.Server.Store.Users.Single().Profile.City);
            }
        }

        /// <summary>
        /// menuItem3_Click switches the editor to its password boxes, and the save goes through the
        /// same menuItem1_Click as a profile save; boxes is the number of expected message boxes,
        /// each answered OK, and the tests pass 0 for a successful change.
        /// </summary>
        static System.Collections.Generic.List<string> ChangePassword(SignUpUserProfile form, string old, string password, string confirm, int boxes)
        {
            Click(form, "menuItem3_Click");
            Type(form, "OldPasswordTextBox", old);
            Type(form, "NewPasswordTextBox", password);
            Type(form, "ConfirmPasswordTextBox", confirm);
            return ProgramRun.Answer(() => Click(form, "menuItem1_Click"), Enumerable.Repeat("OK", boxes).ToArray());
        }

        [Fact]
        public void Change_password_makes_the_server_accept_the_new_password_instead_of_the_old()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = StartSignedIn(run);
                ChangePassword(OpenEditProfile(dash), "pw1", "pw9", "pw9", 0);
                Assert.Equal("pw9", run.Server.Store.Users.Single().Password);

                // The old password must now fail at the server with its usual error.
                ProgramRun.Model.InitiateSignIn();
                SignIn form = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
                Assert.Equal(new[] { "The user name or password is not correct." }, SignInAs(form, "ann", "pw1", 1));
            }
        }

        [Fact]
        public void Change_password_is_kept_after_a_restart_whose_profile_save_the_server_accepts()
        {
            using (ProgramRun run = new ProgramRun())
            {
                ChangePassword(OpenEditProfile(StartSignedIn(run)), "pw1", "pw9", "pw9", 0);
                // After the restart, the profile save must authenticate with the new password; the
                // server accepting the Bergen city shows the change was kept across the restart.
                SignUpUserProfile form = OpenEditProfile(SettingsTests.Restart(run));
                Type(form, "CityTextBox", "Bergen");
                Assert.Equal(new[] { "Your profile has been updated." }, ProgramRun.Answer(() => Click(form, "menuItem1_Click"), "OK"));
                Assert.Equal("Bergen", run.Server.Store.Users.Single().Profile.City);
            }
        }

        [Fact]
        public void Change_password_checks_the_old_password_the_confirmation_and_empty_boxes()
        {
            using (ProgramRun run = new ProgramRun())
            {
                SignUpUserProfile form = OpenEditProfile(StartSignedIn(run));
                // Each rule gives its own message (wrong old password, mismatched confirmation,
                // empty new boxes), and all three attempts reuse the same form.
                Assert.Equal(new[] { "The old password is not correct." }, ChangePassword(form, "bad", "pw9", "pw9", 1));
                Assert.Equal(new[] { "The new password and its confirmation do not match." }, ChangePassword(form, "pw1", "pw9", "pw8", 1));
                Assert.Equal(new[] { "Please fill in all the required fields." }, ChangePassword(form, "pw1", "", "", 1));
                // None of the rejected changes reaches the store, which keeps pw1.
                Assert.Equal("pw1", run.Server.Store.Users.Single().Password);
            }
        }

        /// <summary>A form that refuses to close when the program exits, so that Application.Exit ends no test run.</summary>
        class ExitGuard : Form
        {
            /// <summary>
            /// Set when Application.Exit tries to close this form; |= keeps it true if other
            /// closings follow.
            /// </summary>
            public bool ExitCalled;

            protected override void OnFormClosing(FormClosingEventArgs e)
            {
                ExitCalled |= e.CloseReason == CloseReason.ApplicationExitCall;
                // Only closes caused by Application.Exit are cancelled; other close reasons go
                // through.
                e.Cancel = e.CloseReason == CloseReason.ApplicationExitCall;
            }
        }

        [Fact]
        public void Exit_asks_first_then_closes_the_dashboard_stops_its_threads_and_exits()
        {
            using (ExitGuard guard = new ExitGuard())
            using (ProgramRun run = new ProgramRun())
            {
                // The guard is shown before the program starts, so it is already open when Exit is
                // called.
                guard.Show();
                DashBoard dash = run.Start();
                // Answering No leaves the dashboard open.
                Assert.Equal(new[] { "Do you want to exit?" }, ProgramRun.Answer(() => Click(dash, "menuItem1_Click"), "No"));
                Assert.True(dash.Visible);

                // The AppRunning thread is read before exiting, because the dashboard is disposed
                // afterwards.
                System.Threading.Thread listener = ProgramRun.Field<System.Threading.Thread>(dash, "AppRunning");
                ProgramRun.Answer(() => Click(dash, "menuItem1_Click"), "Yes");
                Assert.True(dash.IsDisposed);
                // Join with a 5000 ms limit fails the test if the thread is still running after
                // five seconds.
                Assert.True(listener.Join(5000));
                Assert.True(guard.ExitCalled);
            }
        }

        [Fact]
        public void About_shows_the_application_version()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Click(run.Start(), "menuItem7_Click");
                About about = ProgramRun.Field<About>(ProgramRun.Model, "Aboutfrm");
                Assert.True(about.Visible);
                Assert.Contains("1.0.0", ProgramRun.Field<Label>(about, "label1").Text);
            }
        }
    }
}
