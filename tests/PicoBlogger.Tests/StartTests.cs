/*
 * Checks the start sequence. Creating the splash sets up the model's database and writes
 * picoDB.xml, and showing the splash loads its picture. The splash then gives way to a visible
 * dashboard with two menus, a grid and its toolbar images. A second test checks the dashboard's
 * position and that its pager and toolbar lie inside its client area.
 */
using System.Drawing;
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
                // Constructing the splash alone is expected to create picoDb and the XML file,
                // before Show is called.
                run.Splash = new PicoSplash();
                Assert.NotNull(ProgramRun.Model.picoDb);
                Assert.True(File.Exists(Path.Combine(ProgramRun.Folder, "picoDB.xml")));
                run.Splash.Show();
                Assert.NotNull(ProgramRun.Field<PictureBox>(run.Splash, "pictureBox1").Image);

                // The dashboard appears later without any further call, so WaitFor polls until it
                // is both created and visible.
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

        [Fact]
        public void Dashboard_opens_at_the_top_left_with_its_pager_and_toolbar_inside_its_client_area()
        {
            using (ProgramRun run = new ProgramRun())
            {
                DashBoard dash = run.Start();
                Assert.Equal(Point.Empty, dash.Location);
                foreach (string part in new[] { "panel3", "mainToolBare", "HomePage", "Downloads" })
                {
                    Control c = ProgramRun.Field<Control>(dash, part);
                    // Each part's client rectangle is mapped to screen coordinates and then into
                    // the dashboard's client coordinates, so nesting inside panels makes no
                    // difference. A part that extends past the client edge fails.
                    Assert.True(dash.ClientRectangle.Contains(dash.RectangleToClient(c.RectangleToScreen(c.ClientRectangle))), part);
                }
            }
        }
    }
}
