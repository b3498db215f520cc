using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using CyroLia.Properties;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J2 window chrome, J3 tabs and J13 fullscreen, driven through the tab bar, the edges and
    /// the video panel as the pointer drives them.
    /// </summary>
    public class WindowTests : IDisposable
    {
        static readonly Rectangle start = new Rectangle(40, 30, 760, 560);

        /// <summary>
        /// The pointer is left in the screen's corner, away from the windows of later tests.
        /// </summary>
        public void Dispose()
        {
            Cursor.Position = Screen.PrimaryScreen.Bounds.Location + Screen.PrimaryScreen.Bounds.Size - new Size(1, 1);
        }

        internal static PlayerSupport Open()
        {
            Settings.Default.WRect = start;
            Settings.Default.WState = FormWindowState.Normal;
            Settings.Default.WFull = false;
            return new PlayerSupport();
        }

        /// <summary>
        /// Clicks one of the tab bar's buttons (0-3 the tabs, 4 minimize, 5 maximize, 6
        /// fullscreen, 7 close) where the skin puts it.
        /// </summary>
        internal static void ClickButton(PlayerSupport p, int button)
        {
            TabsControl tabs = p.Get<TabsControl>("tabsControl");
            Rectangle r = (Rectangle)typeof(TabsControl).GetMethod("buttonRect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tabs, new object[] { button, 0 });
            Point c = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // The press takes the focus, as the pointer's does.
            tabs.Select();
            CBarTests.Mouse(tabs, "MouseDown", c.X, c.Y);
            CBarTests.Mouse(tabs, "MouseUp", c.X, c.Y);
            PlayerSupport.Pump(100);
        }

        /// <summary>
        /// Presses the left button on the control, moves the pointer by the offset, waits until
        /// the window has followed and releases the button.
        /// </summary>
        static void Drag(Control control, Point at, Size by, Func<bool> followed)
        {
            Point pointer = new Point(400, 300);
            Cursor.Position = pointer;
            CBarTests.Mouse(control, "MouseDown", at.X, at.Y);
            Cursor.Position = pointer + by;
            Assert.True(PlayerSupport.WaitFor(followed, 5000));
            CBarTests.Mouse(control, "MouseUp", at.X, at.Y);
        }

        /// <summary>
        /// Xvfb has no window manager, and only a window manager minimizes and maximizes a
        /// window: jwm does it here, once it answers a request to maximize.
        /// </summary>
        static Process WindowManager(Form f)
        {
            Process wm = Process.Start(new ProcessStartInfo("jwm") { UseShellExecute = false });
            bool answered = PlayerSupport.WaitFor(() =>
            {
                f.WindowState = FormWindowState.Maximized;
                PlayerSupport.Pump(100);
                return f.WindowState == FormWindowState.Maximized;
            });
            if (!answered)
                Stop(wm);
            Assert.True(answered);
            f.WindowState = FormWindowState.Normal;
            Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Normal));
            return wm;
        }

        static void Stop(Process wm)
        {
            wm.Kill();
            wm.WaitForExit();
            wm.Dispose();
        }

        [Fact]
        public void MovesResizesAndClosesThroughTheTabBarEdgesAndControlPanel()
        {
            using (PlayerSupport p = Open())
            {
                Form f = p.Form;
                TabsControl tabs = p.Get<TabsControl>("tabsControl");
                // The bare title bar (no button, no menu entry) moves the window until released.
                MethodInfo hit = typeof(TabsControl).GetMethod("hitTest", BindingFlags.Instance | BindingFlags.NonPublic);
                Point bare = new Point(tabs.Width / 2, 3);
                while ((int)hit.Invoke(tabs, new object[] { bare }) >= 0)
                    bare.X += 5;
                Drag(tabs, bare, new Size(30, 20), () => f.Location == new Point(70, 50));
                Cursor.Position = new Point(500, 500);
                PlayerSupport.Pump(300);
                Assert.Equal(new Rectangle(70, 50, 760, 560), f.Bounds);

                // The right edge, the left edge (the right side stays) and the control panel's bottom.
                formEdge right = p.Get<formEdge>("rightEdge");
                Drag(right, new Point(5, right.Height / 2), new Size(40, 0), () => f.Width == 800);
                formEdge left = p.Get<formEdge>("leftEdge");
                Drag(left, new Point(3, left.Height / 2), new Size(-30, 0), () => f.Left == 40 && f.Width == 830);
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                Drag(panel, new Point(panel.Width / 2, panel.Height - 2), new Size(0, 25), () => f.Height == 585);
                Cursor.Position = new Point(200, 200);
                PlayerSupport.Pump(300);
                Rectangle bounds = new Rectangle(40, 50, 830, 585);
                Assert.Equal(bounds, f.Bounds);

                // Fullscreen from the tab bar; the Fullscreen menu entry brings the window back.
                ClickButton(p, 6);
                Assert.Equal(Screen.FromControl(f).Bounds, f.Bounds);
                Assert.False(tabs.Visible);
                p.Click("fullscreenToolStripMenuItem_Click");
                Assert.Equal(bounds, f.Bounds);
                Assert.True(tabs.Visible);

                Process wm = WindowManager(f);
                try
                {
                    ClickButton(p, 5);
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Maximized));
                    ClickButton(p, 5);
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Normal && f.Bounds == bounds));
                    ClickButton(p, 4);
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Minimized));
                    f.WindowState = FormWindowState.Normal;
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Normal));
                }
                finally
                {
                    Stop(wm);
                }

                // Close keeps the bounds for the next start.
                ClickButton(p, 7);
                Assert.True(f.IsDisposed);
                Assert.Equal(bounds, Settings.Default.WRect);
                Assert.Equal(FormWindowState.Normal, Settings.Default.WState);
                Assert.False(Settings.Default.WFull);
            }
        }

        /// <summary>
        /// Closed in fullscreen, the window keeps the bounds it had before and starts fullscreen
        /// again; closed maximized, it keeps the bounds it is restored to and starts maximized.
        /// </summary>
        [Fact]
        public void ClosingKeepsTheBoundsFromBeforeFullscreenOrMaximize()
        {
            using (PlayerSupport p = Open())
            {
                ClickButton(p, 6);
                KeyTests.Press(p.Form, Keys.Q | Keys.Control);
                Assert.True(p.Form.IsDisposed);
            }
            Assert.Equal(start, Settings.Default.WRect);
            Assert.True(Settings.Default.WFull);
            Assert.Equal(FormWindowState.Normal, Settings.Default.WState);
            using (PlayerSupport p = new PlayerSupport())
            {
                Assert.Equal(Screen.FromControl(p.Form).Bounds, p.Form.Bounds);
                p.Click("fullscreenToolStripMenuItem_Click");
                Assert.Equal(start, p.Form.Bounds);
                Process wm = WindowManager(p.Form);
                try
                {
                    ClickButton(p, 5);
                    Assert.True(PlayerSupport.WaitFor(() => p.Form.WindowState == FormWindowState.Maximized));
                    ClickButton(p, 7);
                    Assert.Equal(start, Settings.Default.WRect);
                    Assert.False(Settings.Default.WFull);
                    Assert.Equal(FormWindowState.Maximized, Settings.Default.WState);
                    using (PlayerSupport again = new PlayerSupport())
                    {
                        Assert.True(PlayerSupport.WaitFor(() => again.Form.WindowState == FormWindowState.Maximized));
                        ClickButton(again, 5);
                        Assert.True(PlayerSupport.WaitFor(() => again.Form.WindowState == FormWindowState.Normal && again.Form.Bounds == start));
                    }
                }
                finally
                {
                    Stop(wm);
                    Settings.Default.WState = FormWindowState.Normal;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Fullscreen from a maximized window covers the screen; leaving it maximizes the window
        /// again, and restoring it gives back the normal bounds from before.
        /// </summary>
        [Fact]
        public void FullscreenFromMaximizedComesBackMaximizedWithTheNormalBounds()
        {
            using (PlayerSupport p = Open())
            {
                Form f = p.Form;
                Process wm = WindowManager(f);
                try
                {
                    ClickButton(p, 5);
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Maximized));
                    ClickButton(p, 6);
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Normal && f.Bounds == Screen.FromControl(f).Bounds));
                    p.Click("fullscreenToolStripMenuItem_Click");
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Maximized));
                    ClickButton(p, 5);
                    Assert.True(PlayerSupport.WaitFor(() => f.WindowState == FormWindowState.Normal && f.Bounds == start));
                }
                finally
                {
                    Stop(wm);
                }
            }
        }

        [Fact]
        public void TabsShowThePlayerTrailersLibraryAndRadio()
        {
            // The trailers tab reads its feed: the services stand-in answers it, not the web.
            HttpListener services = TestSupport.StartServices(TestSupport.NewFolder());
            try
            {
                using (PlayerSupport p = Open())
                {
                    Control[] panels = { p.Get<OutputWindow>("outputWindow"), p.Get<AppleTrailers>("appleTrailers1"), p.Get<VideoLibrary>("videoLibrary1"), p.Get<LastFMain>("lastFMain1") };
                    TabsControl tabs = p.Get<TabsControl>("tabsControl");
                    foreach (int tab in new int[] { 1, 3, 2, 0 })
                    {
                        ClickButton(p, tab);
                        for (int i = 0; i < 4; i++)
                        {
                            Assert.Equal(i == tab, panels[i].Visible);
                            Assert.Equal(i == tab ? TabsControl.ButtonState.ACTIVE : TabsControl.ButtonState.STANDARD, tabs.states[i]);
                        }
                    }
                }
            }
            finally
            {
                services.Stop();
            }
        }

        /// <summary>
        /// A double-click on the video fills the screen; the control panel slides away and the
        /// pointer hides, both come back when the pointer moves and go again after 3 s idle.
        /// </summary>
        [Fact]
        public void DoubleClickOnTheVideoTogglesFullscreenAndTheControlsHideWhenIdle()
        {
            using (PlayerSupport p = Open())
            {
                Control video = p.Get<OutputWindow>("outputWindow").backPanel;
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                MethodInfo doubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic);
                Cursor.Position = new Point(600, 400);
                doubleClick.Invoke(video, new object[] { EventArgs.Empty });
                Assert.True(p.Get<bool>("fullScreen"));
                Assert.Equal(Screen.FromControl(p.Form).Bounds, p.Form.Bounds);
                Assert.True(PlayerSupport.WaitFor(() => !panel.Visible && !p.Get<bool>("showMouse")));

                Cursor.Position = new Point(620, 420);
                Assert.True(PlayerSupport.WaitFor(() => panel.Visible && p.Get<bool>("showMouse")));
                Assert.True(PlayerSupport.WaitFor(() => !panel.Visible && !p.Get<bool>("showMouse"), 10000));

                doubleClick.Invoke(video, new object[] { EventArgs.Empty });
                Assert.False(p.Get<bool>("fullScreen"));
                Assert.Equal(start, p.Form.Bounds);
                Assert.True(panel.Visible && p.Get<bool>("showMouse"));
            }
        }
    }
}
