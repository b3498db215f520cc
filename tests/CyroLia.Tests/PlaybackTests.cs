using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VideoLan;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J11 transport and J14 the playlist through the form, and the rules they rest on: time
    /// texts, next at the end of a track, going on past a file VLC can't open.
    /// </summary>
    public class PlaybackTests
    {
        static readonly string Song = TestSupport.Data("song.mp3"), Clip = TestSupport.Data("clip.mkv");
        const string SongTitle = "Test Artist - Test Title";

        static T Field<T>(Control control, string name)
        {
            return (T)control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(control);
        }

        /// <summary>
        /// A press and release on a skinned button, placed as the control's OnPaint draws it: the
        /// middle group follows the centre, rewind sits at the left, the rest at the right edge.
        /// </summary>
        internal static void Press(Control control, string button)
        {
            Rectangle rect = Field<Rectangle>(control, button + "Rect"), back = Field<Rectangle>(control, "backRect");
            int x = rect.X + rect.Width / 2, y = rect.Y - back.Y + rect.Height / 2;
            if (button == "rewind")
                x -= back.X;
            else if (Array.IndexOf(new string[] { "skipB", "skipF", "play", "stop", "eject" }, button) >= 0)
                x += Field<int>(control, "centerdiff");
            else
                x += control.Width - Field<int>(control, "rightEdge");
            CBarTests.Mouse(control, "MouseDown", x, y);
            CBarTests.Mouse(control, "MouseUp", x, y);
        }

        /// <summary>
        /// A press on the seek bar at a fraction of its track.
        /// </summary>
        static void Seek(ControlPanel panel, double fraction)
        {
            int begin = Field<int>(panel, "seekBarBegin"), end = Field<int>(panel, "seekBarEnd"), inset = Field<int>(panel, "progDiff");
            Rectangle bar = panel.seekprogressRect;
            int x = begin + inset + (int)Math.Round(fraction * (end - begin - 2 * inset));
            CBarTests.Mouse(panel, "MouseDown", x, bar.Y - Field<Rectangle>(panel, "backRect").Y + bar.Height / 2);
            CBarTests.Mouse(panel, "MouseUp", x, 0);
        }

        static bool Plays(PlayerSupport p, string file)
        {
            tracks current = p.Get<playlistcontrol>("playlistcontrol1").current;
            return current != null && current.getFileName() == file && p.Player.State == VlcState.Playing && p.Player.Time > 0;
        }

        [Fact]
        public void TransportButtonsSeekBarAndScreenTexts()
        {
            using (PlayerSupport p = new PlayerSupport())
            {
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                p.Call("openFiles", new object[] { new string[] { Song, Clip } });
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Song) && panel.titleText == SongTitle), panel.titleText);

                // Play/pause: the play button is active while playing; pressed, it pauses.
                Press(panel, "play");
                Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Paused));
                Assert.Equal(ControlPanel.ButtonState.STANDARD, panel.playState);

                // The seek bar's middle moves to 1 s of 2: the screen shows elapsed and remaining.
                Seek(panel, 0.5);
                Assert.True(PlayerSupport.WaitFor(() => Math.Abs(p.Player.Position - 0.5) < 0.05 && panel.timePText == "0:01" && panel.timeRText == "-0:01"),
                    p.Player.Position + " " + panel.timePText + " " + panel.timeRText);

                // Fast-forward doubles the speed; rewind goes back 10 s (to the start) at normal speed.
                Press(panel, "fastforward");
                Assert.Equal(2f, p.Player.Rate);
                Press(panel, "rewind");
                Assert.Equal(1f, p.Player.Rate);
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Time < 500 && panel.timePText == "0:00"), p.Player.Time.ToString());

                // Jump ahead a minute (the Controls menu) goes past the end: the next entry plays.
                Press(panel, "play");
                Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Playing));
                p.Get<ToolStripMenuItem>("jumpAheadToolStripMenuItem").PerformClick();
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Clip)));

                // Skip back and forward walk the playlist.
                Press(panel, "skipB");
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Song) && panel.titleText == SongTitle), panel.titleText);
                Press(panel, "skipF");
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Clip)));

                // Stop ends playback and clears the times.
                Press(panel, "stop");
                Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Stopped));
                Assert.Equal("", panel.timePText + panel.timeRText);
                Assert.Equal(ControlPanel.ButtonState.STANDARD, panel.playState);
            }
        }

        [Fact]
        public void PlaylistDoubleClickNextAtTheEndAndRepeat()
        {
            using (PlayerSupport p = new PlayerSupport())
            {
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                playlistcontrol list = p.Get<playlistcontrol>("playlistcontrol1");
                Press(panel, "playlist");
                Assert.False(p.Get<SplitContainer>("splitContainer").Panel2Collapsed);
                p.Call("openFiles", new object[] { new string[] { Song, Clip } });
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Song)));

                // At the end of the song the next entry plays; at the end of the list playback stops.
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Clip)));
                Assert.True(PlayerSupport.WaitFor(() => panel.playState == ControlPanel.ButtonState.STANDARD));
                Assert.NotEqual(VlcState.Playing, p.Player.State);
                Assert.Equal(1, list.norvavioList1.playingIndex);

                // A double-click on the first row plays it.
                CBarTests.Mouse(list.norvavioList1.playlistGDI1, "MouseDoubleClick", 10, 8);
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Song)));

                // With repeat on, the end of the list goes on at its top.
                Press(list.plControl1, "repeat");
                Assert.Equal(PlControl.ButtonState.ACTIVE, list.plControl1.repeatState);
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Clip)));
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Song)));
            }
        }

        [Fact]
        public void TimeTexts()
        {
            Assert.Equal("0:00", Norvavio.timeString(0));
            Assert.Equal("0:09", Norvavio.timeString(9999));
            Assert.Equal("59:59", Norvavio.timeString(3599000));
            Assert.Equal("1:00:00", Norvavio.timeString(3600000));
            Assert.Equal("26:03:04", Norvavio.timeString(((26 * 60 + 3) * 60 + 4) * 1000L));
            Assert.Equal("0:00", Norvavio.timeString(-1500));
        }

        [Fact]
        public void AFileVlcCannotOpenShowsItsMessageAndTheListGoesOn()
        {
            string folder = TestSupport.NewFolder();
            string missing = Path.Combine(folder, "missing.mkv"), text = Path.Combine(folder, "notes.mkv");
            File.WriteAllText(text, "not a media file\n");
            using (PlayerSupport p = new PlayerSupport())
            {
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                List<string> shown = new List<string>();
                panel.Invalidated += delegate { shown.Add(panel.titleText); };
                p.Call("openFiles", new object[] { new string[] { missing, text, Clip } });
                Assert.True(PlayerSupport.WaitFor(() => Plays(p, Clip)), string.Join(" | ", shown));
                Assert.Contains("VLC could not play " + new Uri(missing).AbsoluteUri, shown);
                // The broken file (TagLib can't read it) is listed too; VLC passes over it.
                Assert.Equal(3, p.Get<playlistcontrol>("playlistcontrol1").count);

                // The last entry failing leaves its message on the screen and the play button off.
                p.Call("openFiles", new object[] { new string[] { missing } });
                Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Error));
                PlayerSupport.Pump(300);
                Assert.Equal("VLC could not play " + new Uri(missing).AbsoluteUri, panel.titleText);
                Assert.Equal(ControlPanel.ButtonState.STANDARD, panel.playState);
            }
            Directory.Delete(folder, true);
        }
    }
}
