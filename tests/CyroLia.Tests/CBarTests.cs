using System;
using System.Reflection;
using System.Windows.Forms;
using cbar;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J30: the slider moves with a drag and a click on the track, in both layouts, and tells of it.
    /// </summary>
    public class CBarTests
    {
        internal static void Mouse(Control control, string what, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            MethodInfo method = typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(MouseEventArgs) }, null);
            method.Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        static CBar Shown(CBar.BarLayout layout, Form form)
        {
            CBar bar = new CBar();
            bar.ScrollbarLayout = layout;
            if (layout == CBar.BarLayout.Horizontal)
                bar.Width = 200;
            else
                bar.Height = 200;
            form.Controls.Add(bar);
            form.Show();
            Application.DoEvents();
            return bar;
        }

        [Theory]
        [InlineData(CBar.BarLayout.Horizontal)]
        [InlineData(CBar.BarLayout.Vertical)]
        public void ClickOnTrackMovesTheValueAndRaisesValueChanged(CBar.BarLayout layout)
        {
            using (Form form = new Form())
            {
                CBar bar = Shown(layout, form);
                int changes = 0;
                bar.ValueChanged += delegate { changes++; };
                // The middle of the track is half the range; the vertical bar has its top at MaxValue.
                Mouse(bar, "MouseDown", layout == CBar.BarLayout.Horizontal ? 100 : 7, layout == CBar.BarLayout.Horizontal ? 7 : 60);
                Mouse(bar, "MouseUp", 0, 0);
                Assert.Equal(1, changes);
                if (layout == CBar.BarLayout.Horizontal)
                    Assert.Equal(50, bar.Value);
                else
                    Assert.InRange(bar.Value, 70, 100);
            }
        }

        [Fact]
        public void DragFollowsThePointerAndStaysInRange()
        {
            using (Form form = new Form())
            {
                CBar bar = Shown(CBar.BarLayout.Horizontal, form);
                bar.MinValue = 10;
                bar.MaxValue = 110;
                bar.Value = 10;
                long seen = -1;
                bar.ValueChanged += delegate { seen = bar.Value; };
                Mouse(bar, "MouseMove", 30, 7, MouseButtons.None);
                Mouse(bar, "MouseDown", 30, 7);
                // The thumb is dragged only while the pointer stays on it, so the drag moves in small steps.
                for (int x = 30; x <= 195; x += 5)
                    Mouse(bar, "MouseMove", x, 7);
                Assert.Equal(10, bar.Value);
                Mouse(bar, "MouseUp", 195, 7);
                Assert.InRange(seen, 95, 110);
                Assert.Equal(seen, bar.Value);
            }
        }
    }
}
