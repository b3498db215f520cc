/*
 * Exercises the skinned tab bar through its protected mouse handlers, with the layers of the
 * shipped player.psd handed to it as the player does. Show sizes the control to the skin's
 * background plus an extra width, shows it, and records every event TabsControl declares into
 * fired. Centre maps a skin layer's rect into control coordinates. Drawn and Layer compare a
 * rendered pixel with a layer's centre pixel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PhotoshopFile;
using Xunit;

namespace CyroLia.Tests
{
    public class TabsControlTests : IDisposable
    {
        /// <summary>
        /// Hands the control the mouse events Windows Forms raises for the pointer.
        /// </summary>
        class Probe : TabsControl
        {
            /// <summary>
            /// Calling the On... methods directly feeds the control's own handlers without a real
            /// pointer; Click is a press followed by a release at the same point.
            /// </summary>
            public void Move(Point p) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); }
            public void Down(Point p, MouseButtons b = MouseButtons.Left) { OnMouseDown(new MouseEventArgs(b, 1, p.X, p.Y, 0)); }
            public void Up(Point p, MouseButtons b = MouseButtons.Left) { OnMouseUp(new MouseEventArgs(b, 1, p.X, p.Y, 0)); }
            public void Click(Point p) { Down(p); Up(p); }
        }

        /// <summary>
        /// buttons and buttonEvents are index-parallel: entry i of buttons must raise
        /// buttonEvents[i]. Indexes 4 to 7 are the window buttons, measured from the right edge.
        /// </summary>
        static readonly string[] buttons = { "Tab1", "Tab2", "Tab3", "Tab4", "Minimize", "Maximize", "Fullscreen", "Close" };
        static readonly string[] buttonEvents = { "Tab1Event", "Tab2Event", "Tab3Event", "Tab4Event", "MinimizedEvent", "MaximizedEvent", "FullscreenEvent", "CloseEvent" };
        static readonly string[] menuEvents = { "MenuPlayEvent", "MenuControlsEvent", "MenuVideoEvent", "MenuAudioEvent", "MenuSubtitlesEvent", "MenuChaptersEvent", "MenuVisualizationEvent", "MenuEqualizerEvent", "MenuSettingsEvent", "MenuHelpEvent" };

        Form form = new Form();
        Probe tabs = new Probe();
        Dictionary<string, Rectangle> rects = new Dictionary<string, Rectangle>();
        Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();
        List<string> fired = new List<string>();

        /// <summary>
        /// The tab bar in a shown 720x536 form, skinned from the shipped skin as loadSkin does,
        /// at the given width, with every one of its events recorded in fired.
        /// </summary>
        void Show(int extraWidth)
        {
            LoadSkin();
            Rectangle back = rects["topBackground"];
            form.ClientSize = new Size(720, 536);
            tabs.Bounds = new Rectangle(0, 0, back.Width + extraWidth, back.Height);
            form.Controls.Add(tabs);
            form.Show();
            Application.DoEvents();
            // Only events declared on TabsControl itself are hooked, not those inherited from
            // Control. Copying ev.Name into name gives each lambda its own value, and
            // CreateDelegate rebinds the EventHandler's method to each event's own handler type.
            foreach (EventInfo ev in typeof(TabsControl).GetEvents().Where(ev => ev.DeclaringType == typeof(TabsControl)))
            {
                string name = ev.Name;
                EventHandler h = (s, e) => fired.Add(name);
                ev.AddEventHandler(tabs, Delegate.CreateDelegate(ev.EventHandlerType, h.Target, h.Method));
            }
            // 19 is the 8 button events, the 10 menu events and TopEvent, so an added or removed
            // event fails here before any click is checked.
            Assert.Equal(19, typeof(TabsControl).GetEvents().Count(ev => ev.DeclaringType == typeof(TabsControl)));
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Hands the shipped skin's tab bar layers to the control as loadSkin does.
        /// </summary>
        void LoadSkin()
        {
            PsdFile psd = new PsdFile();
            psd.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "skins", "player.psd"));
            foreach (Layer layer in psd.Layers)
            {
                // Each layer is kept by name in images and rects. When TabsControl has a public
                // set<LayerName>(Bitmap, Rectangle) method, the layer is passed to it; other
                // layers serve only the lookups below.
                images[layer.Name] = ImageDecoder.DecodeImage(layer);
                rects[layer.Name] = layer.Rect;
                // setTab1Standard ... setClosePressed
                MethodInfo set = typeof(TabsControl).GetMethod("set" + layer.Name, new Type[] { typeof(Bitmap), typeof(Rectangle) });
                if (set != null)
                {
                    set.Invoke(tabs, new object[] { images[layer.Name], layer.Rect });
                }
            }
            tabs.setBackground(images["topBackground"], rects["topBackground"]);
            tabs.setBrushes(images["TabTextFill"]);
            tabs.tabTextRect1 = rects["TabText1"];
            tabs.tabTextRect2 = rects["TabText2"];
            tabs.tabTextRect3 = rects["TabText3"];
            tabs.tabTextRect4 = rects["TabText4"];
            tabs.menuStripRect = rects["menuStrip"];
            tabs.titleBarRect = rects["TitleBar"];
            tabs.titleBarText = "Norvavio 0.5.6";
        }

        /// <summary>
        /// Where a skin rect lands in the control: tabs and menu keep their distance from the
        /// background's left edge, the title and the window buttons from its right edge.
        /// </summary>
        Point Centre(string layer, bool rightAnchored)
        {
            Rectangle back = rects["topBackground"], r = rects[layer];
            // Right-anchored rects keep their gap to the background's right edge. Example:
            // background X 0 and Right 700, rect X 650 and width 20, control width 900: x = 900 -
            // 700 + 650 = 850, centre 860. Left-anchored, the same rect gives 650 + 10 = 660.
            int x = rightAnchored ? tabs.Width - back.Right + r.X : r.X - back.X;
            return new Point(x + r.Width / 2, r.Y - back.Y + r.Height / 2);
        }

        Color Drawn(Point p)
        {
            using (Bitmap b = new Bitmap(tabs.Width, tabs.Height))
            {
                // Renders the whole control off screen, so the pixel reflects the control's
                // current state.
                tabs.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
                return b.GetPixel(p.X, p.Y);
            }
        }

        Color Layer(string name)
        {
            Bitmap b = images[name];
            return b.GetPixel(b.Width / 2, b.Height / 2);
        }

        /// <summary>
        /// Runs at the skin's width and 200 pixels wider, so the right-anchored buttons are also
        /// checked away from their skin positions.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(200)]
        public void EachTabButtonAndMenuEntryClickRaisesItsEventOnce(int extraWidth)
        {
            Show(extraWidth);
            for (int i = 0; i < buttons.Length; i++)
            {
                fired.Clear();
                // i >= 4 selects the right-anchored window buttons; each click must raise exactly
                // its own event.
                tabs.Click(Centre(buttons[i] + "Standard", i >= 4));
                Assert.Equal(new[] { buttonEvents[i] }, fired);
            }
            // A clicked tab becomes the selected one, and the form can select another.
            Assert.Equal(new[] { TabsControl.ButtonState.STANDARD, TabsControl.ButtonState.STANDARD, TabsControl.ButtonState.STANDARD, TabsControl.ButtonState.ACTIVE }, tabs.states.Take(4).ToArray());
            // Tab4 was clicked last, so only index 3 was ACTIVE. setActiveTab(2) then selects
            // states[1], counting tabs from 1.
            tabs.setActiveTab(2);
            Assert.Equal(TabsControl.ButtonState.ACTIVE, tabs.states[1]);
            Assert.Equal(TabsControl.ButtonState.STANDARD, tabs.states[3]);

            // Along the menu strip every entry comes once, in order; each click raises at most one
            // event, and the form is told to show the menu under the clicked entry.
            Rectangle back = rects["topBackground"], strip = rects["menuStrip"];
            List<string> entries = new List<string>();
            int lastX = -1;
            // Clicks every second pixel across the strip and extraWidth beyond it; a run of clicks
            // on the same entry is recorded once.
            for (int x = strip.X - back.X; x < strip.Right - back.X + extraWidth; x += 2)
            {
                fired.Clear();
                tabs.Click(new Point(x, strip.Y - back.Y + strip.Height / 2));
                Assert.True(fired.Count <= 1);
                if (fired.Count == 1 && fired[0].StartsWith("Menu") && (entries.Count == 0 || entries.Last() != fired[0]))
                {
                    entries.Add(fired[0]);
                    Assert.Equal(strip.Bottom - back.Y, tabs.menuLocation.Y);
                    // Each new entry's menu X must exceed the previous one and not pass the click,
                    // so menu positions grow left to right. Y is the strip's bottom in control
                    // coordinates.
                    Assert.InRange(tabs.menuLocation.X, lastX + 1, x);
                    lastX = tabs.menuLocation.X;
                }
            }
            Assert.Equal(menuEvents, entries);
        }

        [Fact]
        public void HoverAndPressChangeTheLookAndOnlyAReleaseOverTheButtonClicks()
        {
            Show(100);
            Point min = Centre("MinimizeStandard", true), title = Centre("TitleBar", true);
            TabsControl.ButtonState[] before = tabs.states.ToArray();
            tabs.Move(min);
            Assert.Equal(TabsControl.ButtonState.HOVER, tabs.states[4]);
            Assert.Equal(Layer("MinimizeHover"), Drawn(min));
            tabs.Down(min);
            Assert.Equal(TabsControl.ButtonState.PRESSED, tabs.states[4]);
            Assert.Equal(Layer("MinimizePressed"), Drawn(min));
            tabs.Move(title);
            // Leaving the button while held keeps it PRESSED. Releasing over the title bar
            // restores every state from before and raises no event.
            Assert.Equal(TabsControl.ButtonState.PRESSED, tabs.states[4]);
            tabs.Up(title);
            Assert.Equal(before, tabs.states);
            Assert.Equal(Layer("MinimizeStandard"), Drawn(min));
            Assert.Empty(fired);

            // The selected tab pressed and dragged off stays selected.
            Point tab1 = Centre("Tab1Standard", false);
            // Tab1 starts ACTIVE; pressed it shows PRESSED, and released elsewhere it returns to
            // ACTIVE, drawn with the Tab1Pressed layer.
            tabs.Down(tab1);
            Assert.Equal(TabsControl.ButtonState.PRESSED, tabs.states[0]);
            tabs.Up(title);
            Assert.Equal(TabsControl.ButtonState.ACTIVE, tabs.states[0]);
            Assert.Equal(Layer("Tab1Pressed"), Drawn(tab1));
            Assert.Empty(fired);

            // Maximize shows the maximized state until it is clicked again.
            Point max = Centre("MaximizeStandard", true);
            tabs.Click(max);
            // maxState is kept apart from states. ACTIVE is drawn with the MaximizePressed layer
            // once the pointer leaves. The second click, with the pointer over the button, leaves
            // HOVER, and each click raises MaximizedEvent.
            Assert.Equal(TabsControl.ButtonState.ACTIVE, tabs.maxState);
            tabs.Move(title);
            Assert.Equal(Layer("MaximizePressed"), Drawn(max));
            tabs.Click(max);
            Assert.Equal(TabsControl.ButtonState.HOVER, tabs.maxState);
            Assert.Equal(new[] { "MaximizedEvent", "MaximizedEvent" }, fired);
        }

        [Fact]
        public void APressOnTheTitleBarRaisesTopEvent()
        {
            Show(0);
            Point title = Centre("TitleBar", true);
            // A right press and release on the title bar raise nothing. TopEvent comes on the left
            // press itself, and the release adds nothing.
            tabs.Down(title, MouseButtons.Right);
            tabs.Up(title, MouseButtons.Right);
            Assert.Empty(fired);
            tabs.Down(title);
            Assert.Equal(new[] { "TopEvent" }, fired);
            tabs.Up(title);
            Assert.Equal(new[] { "TopEvent" }, fired);
        }

        [Fact]
        public void TheSplitterIsDrawnWithTheSkinImage()
        {
            LoadSkin();
            CustomSplitContainer split = new CustomSplitContainer();
            split.Size = new Size(699, 419);
            form.Controls.Add(split);
            form.Show();
            split.image = images["Splitter"];
            split.SplitterWidth = rects["Splitter"].Width;
            // With the splitter placed at 450, x 451 shows the skin image's centre colour, while x
            // 440 lies in the first panel and must differ.
            split.SplitterDistance = 450;
            using (Bitmap b = new Bitmap(699, 419))
            {
                split.DrawToBitmap(b, new Rectangle(0, 0, 699, 419));
                Assert.Equal(Layer("Splitter"), b.GetPixel(451, 200));
                Assert.NotEqual(Layer("Splitter"), b.GetPixel(440, 200));
            }
        }
    }
}
