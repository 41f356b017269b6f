extern alias blogserver;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PicoBlogger.Tests
{
    public class InteractingTests
    {
        ITestOutputHelper output;
        public InteractingTests(ITestOutputHelper output) { this.output = output; }

        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        [Fact]
        public void Explore()
        {
            using (ProgramRun run = new ProgramRun())
            {
                var store = run.Server.Store;
                var ann = store.AddUser("ann", "pw1");
                var bob = store.AddUser("bob", "pw2");
                var blog = store.AddBlog(ann.Id, 100, "annblog", "ann", "");
                var post = new blogserver::BlogServer.PostRec { Id = store.NewId(), BlogId = blog.Id, AuthorId = ann.Id, Title = "Hello", Body = "World", Publish = true, ShowOnDashboard = true, Created = DateTime.UtcNow };
                store.Posts.Add(post);
                DashBoard dash = run.Start();
                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.DashBoardImages.Count > 0), "no posts");
                Call(dash, "menuItem6_Click", null, EventArgs.Empty);
                SignIn signIn = ProgramRun.Field<SignIn>(ProgramRun.Model, "SignInfrm");
                ProgramRun.Field<TextBox>(signIn, "txt_UserName").Text = "ann";
                signIn.txt_Password.Text = "pw1";
                var texts = ProgramRun.Answer(() => Call(signIn, "options_Click", null, EventArgs.Empty));
                output.WriteLine("signed " + dash.userExist + " " + string.Join("|", texts));
                GridList grid = ProgramRun.AllControls(dash).OfType<GridList>().First();
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                SelectItemFormList sel = ProgramRun.Field<SelectItemFormList>(ProgramRun.Model, "selectItemList");
                ListView lv = ProgramRun.Field<ListView>(sel, "listView1");
                lv.Items[0].Selected = true;
                Call(sel, "menuItem2_Click", null, EventArgs.Empty);
                output.WriteLine(string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
            }
        }
    }
}
