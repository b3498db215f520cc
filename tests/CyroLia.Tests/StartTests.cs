using System.Drawing;
using System.Windows.Forms;
using CyroLia.Properties;
using VideoLan;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J1: the start opens the skinned window at the saved bounds and plays the files named on
    /// the command line once the window is shown.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void OpensTheSkinnedWindowAtTheSavedBoundsAndPlaysTheCommandLine()
        {
            Settings.Default.WRect = new Rectangle(40, 30, 760, 560);
            Settings.Default.WState = FormWindowState.Normal;
            Settings.Default.WFull = false;
            using (PlayerSupport player = new PlayerSupport(TestSupport.Data("clip.mkv")))
            {
                Assert.Equal(new Rectangle(40, 30, 760, 560), player.Form.Bounds);
                Assert.True(PlayerSupport.WaitFor(() => player.Player.State == VlcState.Playing && player.Player.Time > 0));
                Assert.Equal(1, player.Get<playlistcontrol>("playlistcontrol1").count);
                // The skin's control panel background is drawn (the layer is not the default black).
                using (Bitmap shot = new Bitmap(player.Form.Width, player.Form.Height))
                {
                    ControlPanel panel = player.Get<ControlPanel>("controlPanel");
                    panel.DrawToBitmap(shot, new Rectangle(0, 0, panel.Width, panel.Height));
                    Assert.NotEqual(Color.Black.ToArgb(), shot.GetPixel(5, 5).ToArgb());
                }
            }
        }
    }
}
