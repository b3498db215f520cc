/*
 * Plays the sample clip, song and a missing file through the VideoLan wrapper and checks the
 * states, times, tracks, chapters, errors and drawing it reports. Each test gets a new client and
 * media-list player, and every StateChanged is appended to states. Pump runs the Windows Forms
 * message loop while it polls a condition. Dispose frees the player before the client that made
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VideoLan;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// The VideoLan wrapper on libVLC 3. Audio plays in real time only with pulseaudio's null sink
    /// running (.ci/run starts it).
    /// </summary>
    public class VideoLanTests : IDisposable
    {
        private VideoLanClient vlc = new VideoLanClient("--no-video-title-show");
        private VlcMediaListPlayer player;
        private List<VlcState> states = new List<VlcState>();

        public VideoLanTests()
        {
            player = vlc.NewMediaListPlayer();
            // The id of the constructing thread, checked inside every StateChanged call.
            int thread = Thread.CurrentThread.ManagedThreadId;
            player.StateChanged += delegate(object sender, StateChangedEventArgs e)
            {
                // Raised on the creating thread, not on libVLC's.
                Assert.Equal(thread, Thread.CurrentThread.ManagedThreadId);
                states.Add(e.NewState);
            };
        }

        public void Dispose()
        {
            player.Dispose();
            vlc.Dispose();
        }

        /// <summary>
        /// Calls Application.DoEvents and sleeps 10 ms between checks until Done holds or the time
        /// runs out, then evaluates Done once more, so a condition met on the last round still
        /// counts. With () =&gt; false it serves as a wait that keeps pumping.
        /// </summary>
        private static bool Pump(Func<bool> Done, int Milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(Milliseconds);
            while (!Done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return Done();
        }

        [Fact]
        public void PlaysMediaToItsEnd()
        {
            long time = 0, length = 0;
            // time keeps the largest Time seen, and length is read inside the handler while the
            // media is playing.
            player.TimeChanged += delegate(object sender, TimeChangedEventArgs e)
            {
                time = Math.Max(time, e.Time);
                length = player.Length;
            };
            player.Load(vlc.NewMedia(TestSupport.Data("clip.mkv")));
            DateTime start = DateTime.Now;
            player.Play();

            Assert.True(Pump(() => states.Contains(VlcState.Ended)), string.Join(",", states));
            Assert.True(states.IndexOf(VlcState.Playing) < states.IndexOf(VlcState.Ended));
            // The clip lasts about 2 seconds, so Length must be 1900 to 2100 ms and the furthest
            // time reached at least 1000 ms.
            Assert.InRange(length, 1900, 2100);
            Assert.InRange(time, 1000, 2100);
            // Real time: a 2-second clip does not end at once.
            Assert.True(DateTime.Now - start > TimeSpan.FromSeconds(1.5));
            Assert.Equal(VlcState.Ended, player.State);
        }

        [Fact]
        public void PausesResumesAndStops()
        {
            player.Load(vlc.NewMedia(TestSupport.Data("clip.mkv")));
            player.Play();
            Assert.True(Pump(() => player.State == VlcState.Playing));
            player.Pause();
            Assert.True(Pump(() => states.Contains(VlcState.Paused)));
            // The first 300 ms let the pause settle, and the time read after it must not move
            // across a further 500 ms. The second Pause call resumes.
            Pump(() => false, 300);
            long time = player.Time;
            Pump(() => false, 500);
            Assert.Equal(time, player.Time);
            player.Pause();
            Assert.True(Pump(() => player.State == VlcState.Playing));
            player.Stop();
            Assert.True(Pump(() => states.Contains(VlcState.Stopped)));
            Assert.Equal(VlcState.Stopped, player.State);
        }

        [Fact]
        public void NextPlaysTheSecondItemThenFailsAtTheEnd()
        {
            VlcMediaList list = vlc.NewMediaList();
            list.Add(vlc.NewMedia(TestSupport.Data("clip.mkv")));
            list.Add(vlc.NewMedia(TestSupport.Data("song.mp3")));
            player.Load(list);
            player.Play();
            Assert.True(Pump(() => player.State == VlcState.Playing));
            // Next from the first item reaches song.mp3; success is read from p_exception right
            // after the call.
            player.Next();
            Assert.False(player.p_exception.HadException());
            Assert.True(Pump(() => player.Media.Mrl.EndsWith("song.mp3") && player.State == VlcState.Playing));
            // The info panels read the meta of the media now playing.
            VlcMedia song = player.Media;
            Assert.Equal(new[] { "Test Artist", "Test Title", "Test Album" }, new[] { song.Artist, song.Title, song.Album });

            // There is no third item, so Next sets b_raised to 1 with a message containing "next".
            // HadException reports it once and then returns false, so a call both reads and clears
            // it.
            player.Next();
            Assert.Equal(1, player.p_exception.b_raised);
            Assert.Contains("next", Marshal.PtrToStringAnsi(player.p_exception.psz_message));
            Assert.True(player.p_exception.HadException());
            Assert.False(player.p_exception.HadException());
        }

        [Fact]
        public void MissingFileEndsInErrorWithTheMessage()
        {
            string missing = TestSupport.Data("missing.mkv");
            player.Load(vlc.NewMedia(missing));
            player.Play();

            Assert.True(Pump(() => states.Contains(VlcState.Error)), string.Join(",", states));
            // The extra 500 ms gives later state changes time to arrive before the exact sequence
            // is checked.
            Pump(() => false, 500);
            // libVLC 3 follows the error with Stopped and Ended; the wrapper stays in Error.
            Assert.Equal(new[] { VlcState.Opening, VlcState.Error }, states.ToArray());
            Assert.Equal(VlcState.Error, player.State);
            Assert.Equal(1, player.p_exception.b_raised);
            Assert.Contains("missing.mkv", Marshal.PtrToStringAnsi(player.p_exception.psz_message));
        }

        [Fact]
        public void ClipTracksChaptersAndSubtitles()
        {
            player.Load(vlc.NewMedia(TestSupport.Data("clip.mkv")));
            player.Play();
            // Waiting for 3 audio tracks ensures the Disable entry and the media's two tracks are
            // all listed before they are read.
            Assert.True(Pump(() => player.State == VlcState.Playing && player.AudioTracks.Length == 3));
            player.Pause();
            Assert.True(Pump(() => player.State == VlcState.Paused));

            // libVLC lists "Disable" (-1) before the media's tracks.
            KeyValuePair<int, string>[] audio = player.AudioTracks;
            Assert.Equal(-1, audio[0].Key);
            // Index 2 is the media's second track, the French one.
            player.AudioTrack = audio[2].Key;
            Assert.Equal(audio[2].Key, player.AudioTrack);
            Assert.Equal("Track 2 - [French]", audio[2].Value);
            // The embedded track and clip.srt beside the clip.
            Assert.Equal(3, player.SubtitleTracks.Length);
            // -1 turns subtitles off; LoadSubtitles then adds other.srt as a fourth track.
            player.SubtitleTrack = -1;
            Assert.Equal(-1, player.SubtitleTrack);
            string other = System.IO.Path.Combine(TestSupport.NewFolder(), "other.srt");
            System.IO.File.Copy(TestSupport.Data("clip.srt"), other);
            player.LoadSubtitles(other);
            Assert.False(player.p_exception.HadException());
            Assert.True(Pump(() => player.SubtitleTracks.Length == 4));

            Assert.Equal(2, player.ChapterCount);
            Assert.Equal(new[] { "Opening", "Ending" }, player.ChapterNames);
            // Of the 2 chapters, 1 is checked back through the Chapter property, and after
            // resuming the time must fall within 900 to 2100 ms.
            player.Chapter = 1;
            Assert.True(Pump(() => player.Chapter == 1));
            // The paused player shows the new time once it plays on; the time
            // it paused at may still be reported first.
            long paused = player.Time;
            player.Pause();
            Assert.True(Pump(() => player.Time > paused + 100));
            Assert.InRange(player.Time, 900, 2100);
        }

        [Fact]
        public void DrawsIntoAPanelOfAShownForm()
        {
            Form form = new Form();
            form.ClientSize = new Size(320, 240);
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.BackColor = Color.Black;
            form.Controls.Add(panel);
            form.Show();
            // The form is shown and the loop pumped for 300 ms before the panel's handle goes to
            // SetDrawable.
            Pump(() => false, 300);

            player.SetDrawable(panel.Handle);
            player.Load(vlc.NewMedia(TestSupport.Data("clip.mkv")));
            player.Play();
            Assert.True(Pump(() => player.Time > 500));
            // Copies the panel's area from the screen and counts distinct colours at every 8th
            // pixel along its middle row.
            Rectangle area = panel.RectangleToScreen(panel.ClientRectangle);
            int colours = 0;
            using (Bitmap shot = new Bitmap(area.Width, area.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                HashSet<int> seen = new HashSet<int>();
                for (int x = 0; x < shot.Width; x += 8)
                    seen.Add(shot.GetPixel(x, shot.Height / 2).ToArgb());
                colours = seen.Count;
            }
            form.Close();
            // The test pattern's colour bars, not the black panel.
            Assert.True(colours > 5, colours + " colours");
        }
    }
}
