/*
 * Checks the auto-repeat of a CBar arrow. A press on the right arrow steps the value once and
 * returns only after a half-second wait. Pumped messages then keep stepping the value while the
 * button is held, and a release stops it.
 */
using System.Diagnostics;
using System.Windows.Forms;
using cbar;
using Xunit;

namespace CyroLia.Tests
{
    public class CBarArrowTests
    {
        /// <summary>
        /// Subclass that lets the test call the protected OnMouseDown and OnMouseUp with a
        /// left-button event.
        /// </summary>
        class HeldBar : CBar
        {
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        [Fact]
        public void HeldArrowWaitsThenRepeats()
        {
            using (Form form = new Form())
            {
                HeldBar bar = new HeldBar();
                bar.Width = 200;
                bar.Height = 20;
                form.Controls.Add(bar);
                form.Show();
                Stopwatch watch = Stopwatch.StartNew();
                // The right arrow steps one LargeChange (10), then kernel32's Sleep holds 500 ms before the repeat.
                bar.Press(190, 10);
                // Press returns only after the wait, so the time read just after it proves the
                // wait. The check allows 10 ms of slack below 500.
                Assert.True(watch.ElapsedMilliseconds >= 490, "Sleep returned after " + watch.ElapsedMilliseconds + " ms");
                Assert.Equal(10, bar.Value);
                // Pumping until 1.2 s lets the repeat step for about 700 ms after the wait.
                while (watch.ElapsedMilliseconds < 1200)
                    Application.DoEvents();
                bar.Release(190, 10);
                long held = bar.Value;
                Assert.True(held > 10, "value " + held);
                // Further pumped messages after the release must leave the value unchanged.
                for (int i = 0; i < 20; i++)
                    Application.DoEvents();
                Assert.Equal(held, bar.Value);
            }
        }
    }
}
