using System;
using System.Windows.Forms;
using Xunit;
using MyTrackBar = cbar.CBar;

namespace CyroLia.Tests
{
    /// <summary>
    /// The output window (issue 12): the equalizer panel (J23), RAR (J10), video inside backPanel.
    /// </summary>
    public class OutputWindowTests
    {
        [Fact]
        public void MovingAnEqualizerSliderRaisesItsBandAndValue()
        {
            using (Form form = new Form())
            {
                EqualizerProperties equalizer = new EqualizerProperties();
                form.Controls.Add(equalizer);
                form.Show();
                Application.DoEvents();
                MyTrackBar slider = equalizer.sliders[4];
                object sender = null;
                ValueChangedArgs args = null;
                equalizer.ValueChangedEvent += delegate(object s, ValueChangedArgs e) { sender = s; args = e; };
                // A click above the middle of the track raises the gain.
                CBarTests.Mouse(slider, "MouseDown", 7, slider.Height / 2 - 8);
                CBarTests.Mouse(slider, "MouseUp", 0, 0);
                Assert.Same(equalizer, sender);
                Assert.Same(slider, args.EQSlider);
                Assert.Equal(3, (int)args.EQSlider.Tag);
                Assert.InRange(args.EQSlider.Value, 1, 20);
            }
        }
    }
}
