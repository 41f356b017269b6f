using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PicoBlogger.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_shows_the_splash_then_opens_the_dashboard_with_its_toolbar_grid_and_menus()
        {
            using (ProgramRun run = new ProgramRun())
            {
                run.Splash = new PicoSplash();
                Assert.NotNull(ProgramRun.Model.picoDb);
                Assert.True(File.Exists(Path.Combine(ProgramRun.Folder, "picoDB.xml")));
                run.Splash.Show();
                Assert.NotNull(ProgramRun.Field<PictureBox>(run.Splash, "pictureBox1").Image);

                Assert.True(ProgramRun.WaitFor(() => ProgramRun.Model.dashBoard != null && ProgramRun.Model.dashBoard.Visible));
                DashBoard dashBoard = ProgramRun.Model.dashBoard;
                Assert.False(run.Splash.Visible);
                Assert.Equal("Sign In", ProgramRun.Field<MenuItem>(dashBoard, "signoutMenu").Text);
                Assert.Equal(2, dashBoard.Menu.MenuItems.Count);
                Assert.Contains(ProgramRun.AllControls(dashBoard), c => c is GridList);
                foreach (string button in new[] { "HomePage", "newPost", "Search", "Popular", "Comments", "Downloads" })
                    Assert.Contains(ProgramRun.Field<CustomImageBox>(dashBoard, button), ProgramRun.AllControls(dashBoard));
            }
        }
    }
}
