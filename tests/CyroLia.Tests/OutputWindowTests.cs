/*
 * Hosts an OutputWindow filling a 480 by 360 form, built for each test by the constructor and
 * closed by Dispose. One test shows two property panels and checks that only the last one stays,
 * across the bottom, then clicks an equalizer slider and reads the raised event. The RAR tests
 * call openRar on a fresh archive. A stored one raises PlayEvent from rarControl and its clip is
 * played through VLC into backPanel's handle. A compressed one opens a RarDialog whose extraction
 * raises RAREvent.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VideoLan;
using Xunit;
using MyTrackBar = cbar.CBar;

namespace CyroLia.Tests
{
    /// <summary>
    /// The output window (issue 12): the equalizer panel (J23), RAR (J10), video inside backPanel.
    /// </summary>
    public class OutputWindowTests : IDisposable
    {
        private Form form = new Form();
        private OutputWindow output = new OutputWindow();

        public OutputWindowTests()
        {
            form.ClientSize = new System.Drawing.Size(480, 360);
            output.Dock = DockStyle.Fill;
            form.Controls.Add(output);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
        }

        /// <summary>
        /// Pumps messages every 10 ms until done holds or ten seconds pass, then checks done once
        /// more so a success at the deadline still counts.
        /// </summary>
        private static bool Pump(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
            return done();
        }

        [Fact]
        public void MovingAnEqualizerSliderRaisesItsBandAndValue()
        {
            output.showPanel(output.videoProperties);
            output.showPanel(output.equalizer);
            // One panel at a time, across the bottom of the window.
            Assert.False(output.videoProperties.Visible);
            // The panel is 124 pixels high, spans the full width and sits at the bottom edge.
            Assert.Equal(new System.Drawing.Rectangle(0, output.Height - 124, output.Width, 124), output.equalizer.Bounds);

            // Slider index 4 carries Tag 3, so the band number in the tag differs from the array
            // index.
            MyTrackBar slider = output.equalizer.sliders[4];
            object sender = null;
            ValueChangedArgs args = null;
            output.equalizer.ValueChangedEvent += delegate(object s, ValueChangedArgs e) { sender = s; args = e; };
            // A click above the middle of the track raises the gain.
            CBarTests.Mouse(slider, "MouseDown", 7, slider.Height / 2 - 8);
            CBarTests.Mouse(slider, "MouseUp", 0, 0);
            Assert.Same(output.equalizer, sender);
            Assert.Same(slider, args.EQSlider);
            Assert.Equal(3, (int)args.EQSlider.Tag);
            // The click must leave the gain between 1 and 20.
            Assert.InRange(args.EQSlider.Value, 1, 20);
        }

        [Fact]
        public void StoredRarRaisesPlayEventAndItsClipPlaysInsideBackPanel()
        {
            string archive = Path.Combine(TestSupport.NewFolder(), "stored.rar");
            RarControlTests.WriteStored(new[] { archive }, "clip.mkv", File.ReadAllBytes(TestSupport.Data("clip.mkv")));
            object sender = null;
            int extracted = 0;
            output.PlayEvent += delegate(object s, EventArgs e) { sender = s; };
            output.RAREvent += delegate { extracted++; };
            output.openRar(archive);
            Assert.Same(output.rarControl, sender);
            // A stored archive needs no extraction, so RAREvent must not fire.
            Assert.Equal(0, extracted);

            // As the form plays it: the archive, whose stored clip VLC reads in place.
            using (VideoLanClient vlc = new VideoLanClient("--no-video-title-show"))
            using (VlcMediaListPlayer player = vlc.NewMediaListPlayer())
            {
                player.SetDrawable(output.backPanel.Handle);
                player.Load(vlc.NewMedia(OutputWindow.rarMedia(((RarControl)sender).compressedFile)));
                player.Play();
                // More than 500 ms of play time shows that the clip decodes. The player state is
                // the message if the wait times out.
                Assert.True(Pump(() => player.Time > 500), player.State.ToString());
                // The 1900 to 2100 window accepts a length of about two seconds.
                Assert.InRange(player.Length, 1900, 2100);
            }
        }

        [Fact]
        public void CompressedRarRaisesRAREventWithTheRarControlAfterExtraction()
        {
            string archive = Path.Combine(TestSupport.NewFolder(), "compressed.rar"), target = TestSupport.NewFolder();
            File.Copy(TestSupport.Data("compressed.rar"), archive);
            object sender = null;
            DragEventArgs args = null;
            int played = 0;
            output.RAREvent += delegate(object s, DragEventArgs e) { sender = s; args = e; };
            output.PlayEvent += delegate { played++; };
            output.openRar(archive);
            RarDialog dialog = Application.OpenForms.OfType<RarDialog>().Single();
            // The dialog's box takes a path with backslashes, so the slashes are swapped.
            dialog.textBox1.Text = target.Replace('/', '\\');
            dialog.extract.PerformClick();

            // A compressed archive goes through extraction instead, so PlayEvent must not fire.
            Assert.Equal(0, played);
            Assert.Same(output.rarControl, sender);
            // The extracted folder, as a drop of it would name it.
            string folder = ((RarControl)sender).compressedFile;
            Assert.Equal(new[] { folder }, (string[])args.Data.GetData(DataFormats.FileDrop));
            // The extraction creates a folder named after the archive under the target, holding
            // the archive's jpg folder.
            Assert.True(Directory.Exists(Path.Combine(target, "compressed", "jpg")));
        }
    }
}
