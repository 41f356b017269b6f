extern alias blogserver;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PicoBlogger.Tests
{
    /// <summary>
    /// One run of the program as Program.Main starts it, on a fresh set of the program's files, with the blog
    /// server stand-in in-process on the port that this assembly's config names.
    /// </summary>
    public class ProgramRun : IDisposable
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(PicoSplash).Assembly.Location);
        public readonly blogserver::BlogServer.Server Server = new blogserver::BlogServer.Server();
        public PicoSplash Splash;
        /// <summary>Message boxes that no test answered: each is closed after 20 s so that the test fails, not hangs.</summary>
        public readonly List<string> Unanswered = new List<string>();
        readonly System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
        readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

        public ProgramRun()
        {
            foreach (string name in new[] { "picoDB.xml", "picoDB.bak", "UserIn.csv", "Settings.csv", "BlogAccountss.csv", "BlogServiceProviders.csv", "Tags" })
                File.Delete(Path.Combine(Folder, name));
            foreach (string name in new[] { "PBIs", "Users", "MostRecent", "DashBoard" })
                if (Directory.Exists(Path.Combine(Folder, name)))
                    Directory.Delete(Path.Combine(Folder, name), true);
            watchdog.Interval = 1000;
            watchdog.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().FullName.Contains("MessageBoxForm")).ToList())
                {
                    if (!seen.ContainsKey(f))
                        seen[f] = DateTime.Now;
                    else if (DateTime.Now - seen[f] > TimeSpan.FromSeconds(20))
                    {
                        Unanswered.Add(MessageText(f));
                        f.Close();
                    }
                }
            };
            watchdog.Start();
            Server.Start(new Uri(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["serverIP"].Value).Port);
        }

        public static PicoModel Model
        {
            get { return PicoSplash.picoModel; }
        }

        /// <summary>Starts the program: the splash, then after its timer the dashboard, once it is forward.</summary>
        public DashBoard Start()
        {
            Splash = new PicoSplash();
            Splash.Show();
            // the dashboard's activation may open a deferred screen in its turn
            Assert.True(WaitFor(() => Model.dashBoard != null && Model.dashBoard.Visible && Form.ActiveForm != null && Form.ActiveForm != Splash), "the dashboard did not come forward");
            return Model.dashBoard;
        }

        /// <summary>Pumps the message loop until done() or the time runs out.</summary>
        public static bool WaitFor(Func<bool> done, int ms = 60000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs action, which shows message boxes; each box is answered with the next of the given buttons.
        /// Returns the texts of the boxes shown.
        /// </summary>
        public static List<string> Answer(Action action, params string[] buttons)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.GetType().FullName.Contains("MessageBoxForm") || texts.Count >= buttons.Length)
                        continue;
                    Button b = AllControls(f).OfType<Button>().First(x => x.Text.Replace("&", "") == buttons[texts.Count]);
                    // Mono drops a click on a button that is not shown yet
                    if (!b.CanSelect)
                        continue;
                    texts.Add(MessageText(f));
                    b.PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
                WaitFor(() => texts.Count == buttons.Length, 30000);
            }
            finally
            {
                timer.Stop();
            }
            return texts;
        }

        /// <summary>Runs action, which opens the picture picker (WinForms' file dialog), and picks path in it.</summary>
        public static void Pick(Action action, string path)
        {
            DateTime clicked = DateTime.MinValue;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button open = AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
                    // a click before the dialog shows is dropped: click once it can take one, and again if it stays
                    if (open == null || !open.CanSelect || DateTime.Now - clicked < TimeSpan.FromSeconds(2))
                        continue;
                    clicked = DateTime.Now;
                    // the file name box is the one that takes typing (the type box is a drop-down list)
                    AllControls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    open.PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            Assert.True(clicked != DateTime.MinValue, "no file dialog");
        }

        static string MessageText(Form box)
        {
            // Mono's message box keeps its text in a private field.
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? box.Text : (string)field.GetValue(box);
        }

        public static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in AllControls(child))
                    yield return g;
            }
        }

        /// <summary>Calls a method of one of the program's forms, as its menu item, key or timer does.</summary>
        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>A key pressed on the focused control c, handed on as the message loop hands it on.</summary>
        public static void Press(Control c, Keys key)
        {
            Message m = Message.Create(c.Handle, 0x100, (IntPtr)key, IntPtr.Zero);     // WM_KEYDOWN
            if (!c.PreProcessMessage(ref m))
                Call(c, "WndProc", m);
        }

        /// <summary>The lines of text that a control draws: the bands of dark rows in its picture.</summary>
        public static int DrawnLines(Control c)
        {
            int lines = 0;
            bool ink = false;
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, c.Width, c.Height));
                for (int y = 0; y < b.Height; y++)
                {
                    bool row = Enumerable.Range(0, b.Width).Any(x => b.GetPixel(x, y).GetBrightness() < 0.5);
                    if (row && !ink)
                        lines++;
                    ink = row;
                }
            }
            return lines;
        }

        /// <summary>Runs the handler that a menu item's click runs.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>Reads a private field of one of the program's forms, as the screen shows it.</summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Ends the dashboard's listeners on 15032 and 15037 as the program's Exit does (DashBoard menuItem1_Click); a
        /// disposed dashboard's would keep the ports from the next one's.
        /// </summary>
        public static void EndListeners()
        {
            if (Model == null || Model.dashBoard == null)
                return;
            Model.dashBoard.GetType().GetField("abortDownloading", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Model.dashBoard, true);
            foreach (string listener in new[] { "AppRunning", "DownLoadCheck" })
            {
                Thread thread = Field<Thread>(Model.dashBoard, listener);
                if (thread != null)
                {
                    thread.Abort();
                    thread.Join(5000);
                }
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void Dispose()
        {
            watchdog.Stop();
            EndListeners();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // A disposed form's timers tick on; their handlers would run against the next run's program.
                foreach (Control c in new Control[] { f }.Concat(AllControls(f)))
                    foreach (var field in c.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                        if (field.FieldType == typeof(System.Windows.Forms.Timer) && field.GetValue(c) != null)
                            ((System.Windows.Forms.Timer)field.GetValue(c)).Stop();
                if (!(f is PicoSplash))
                    f.Dispose();
            }
            if (Splash != null)
                Splash.Dispose();
            Application.DoEvents();
            Server.Stop();
            // The helper process that the splash started from the program's folder runs on after the program, as
            // on the device: end it, so that the next run starts its own.
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string commandLine = File.ReadAllText("/proc/" + p.Id + "/cmdline");
                    if (commandLine.Contains(Folder) && commandLine.Contains("ZalriZaProcess.exe"))
                    {
                        p.Kill();
                        p.WaitForExit(5000);
                    }
                }
                catch (Exception)
                {
                }
            }
            Assert.Empty(Unanswered);
        }
    }
}
