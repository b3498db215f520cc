using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyroLia.Properties;
using VideoLan;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J12, J15-J20, J22-J24 through Norvavio as Program makes it: the control panel, the menus
    /// and the output window's panels change what VLC plays.
    /// </summary>
    public class PlayerMenusTests
    {
        static PlayerSupport Playing(string file, bool pause)
        {
            Settings.Default.MusicInfo = Settings.Default.VideoInfo = Settings.Default.Subtitles = true;
            Settings.Default.Visualization = "";
            PlayerSupport p = new PlayerSupport(TestSupport.Data(file));
            Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Playing && p.Player.Time > 0));
            if (pause)
            {
                p.Click("controlPanel_PauseEvent");
                Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Paused));
            }
            return p;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        static ToolStripMenuItem Item(PlayerSupport p, string name)
        {
            return p.Get<ToolStripMenuItem>(name);
        }

        /// <summary>
        /// Shows one of the tab bar's menus as its entry does, so it fills itself.
        /// </summary>
        static ContextMenuStrip Menu(PlayerSupport p, string handler, string strip)
        {
            p.Click(handler);
            ContextMenuStrip menu = p.Get<ContextMenuStrip>(strip);
            Assert.True(PlayerSupport.WaitFor(() => menu.Visible));
            return menu;
        }

        [Fact]
        public void VolumeFollowsTheBarTheWheelTheMenuAndMute()
        {
            using (PlayerSupport p = Playing("song.mp3", true))
            {
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                // VLC plays at the volume the bar shows.
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Volume == panel.getVolume()), p.Player.Volume + " " + panel.getVolume());

                // A click at 80% of the volume bar.
                int begin = Field<int>(panel, "volumeBegin"), diff = Field<int>(panel, "vpDiff");
                int x = begin + diff + (int)(0.8 * (Field<int>(panel, "volumeEnd") - begin - 2 * diff));
                int y = panel.volumeProgressRect.Y - Field<System.Drawing.Rectangle>(panel, "backRect").Y + panel.volumeProgressRect.Height / 2;
                CBarTests.Mouse(panel, "MouseDown", x, y);
                CBarTests.Mouse(panel, "MouseUp", x, y);
                Assert.InRange(panel.getVolume(), 78, 82);
                int volume = panel.getVolume();
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Volume == volume), p.Player.Volume.ToString());

                // The wheel away from the playlist, then the Controls menu's entries.
                typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Form, new object[] { new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120) });
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Volume == volume - 5), p.Player.Volume.ToString());
                Item(p, "volumeUpToolStripMenuItem").PerformClick();
                Item(p, "volumeUpToolStripMenuItem").PerformClick();
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Volume == volume + 5), p.Player.Volume.ToString());
                Item(p, "volumeDownToolStripMenuItem").PerformClick();
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Volume == volume), p.Player.Volume.ToString());

                // Mute, clicked twice at once, mutes and unmutes; its check mark tells which.
                ToolStripMenuItem mute = Item(p, "volumeMuteToolStripMenuItem");
                mute.PerformClick();
                Assert.True(mute.Checked);
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Mute));
                mute.PerformClick();
                mute.PerformClick();
                Assert.True(mute.Checked);
                PlayerSupport.Pump(300);
                Assert.True(p.Player.Mute);
                mute.PerformClick();
                Assert.False(mute.Checked);
                Assert.True(PlayerSupport.WaitFor(() => !p.Player.Mute));
            }
        }

        [Fact]
        public void InfoPanelsShowTheTrackForAWhileAndFromTheInfoButton()
        {
            using (PlayerSupport p = Playing("song.mp3", false))
            {
                OutputWindow output = p.Get<OutputWindow>("outputWindow");
                MusicInfoPanel music = output.musicInfoPanel;
                Timer musicTimer = p.Get<Timer>("timerMusicInfo");
                Assert.True(music.Visible);
                Assert.Equal(new[] { "Test Artist", "Test Title", "Test Album" }, new[] { music.artistText, music.titleText, music.albumText });
                Assert.Matches("^0:0[12]$", music.statsText);
                // The timer hides it again.
                Assert.True(musicTimer.Enabled);
                p.Click("timerMusicInfo_Tick");
                Assert.False(music.Visible);
                // Shown again while its timer runs, the info stays its full time.
                musicTimer.Interval = 1000;
                p.Call("showInfo", false);
                PlayerSupport.Pump(600);
                p.Call("showInfo", false);
                PlayerSupport.Pump(600);
                Assert.True(music.Visible);
                Assert.True(PlayerSupport.WaitFor(() => !music.Visible, 2000));
                // The timer hides the info it showed, not a panel the user has opened since.
                p.Call("showInfo", false);
                p.Click("equalizerToolStripMenuItem_Click");
                p.Click("timerMusicInfo_Tick");
                Assert.True(output.equalizer.Visible);
                p.Click("controlPanel_HideInfoEvent");
                // The info button shows it and keeps it.
                p.Click("controlPanel_ShowInfoEvent");
                Assert.True(music.Visible);
                Assert.False(musicTimer.Enabled);
                p.Click("controlPanel_HideInfoEvent");
                Assert.False(music.Visible);

                // A video opened while the song plays shows the video info.
                p.Call("openFiles", new object[] { new[] { TestSupport.Data("clip.mkv") } });
                VideoInfoPanel video = output.videoInfoPanel;
                Assert.True(PlayerSupport.WaitFor(() => video.Visible));
                Assert.Equal("Sample Clip", video.titleText);
                Assert.Equal(TestSupport.Data("clip.mkv"), video.summaryText);
                Assert.Matches("^0:0[12]$", video.statsText);
                Assert.True(p.Get<Timer>("timerVideoInfo").Enabled);
            }
        }

        static ToolStripItem Entry(ToolStripItemCollection items, string text)
        {
            return items.Cast<ToolStripItem>().First(item => item.Text.Contains(text));
        }

        /// <summary>
        /// Answers the next dialog as a user would: types the text into it, if any, and presses
        /// OK (or Cancel for null).
        /// </summary>
        static Timer Answer(string text)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    timer.Stop();
                    foreach (TextBox box in dialog.Controls.OfType<TextBox>())
                        box.Text = text;
                    ((Button)(text == null ? dialog.CancelButton : dialog.AcceptButton)).PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void VideoSizeAspectCropAndAdjustmentsReachVlc()
        {
            using (PlayerSupport p = Playing("clip.mkv", true))
            {
                // J16: the Video menu's Size entries.
                foreach (KeyValuePair<string, float> size in new Dictionary<string, float> { { "menuhalfSize", 0.5f }, { "menudoubleSize", 2 }, { "menuorigSize", 1 }, { "menuscaleToFit", 0 } })
                {
                    Item(p, size.Key + "ToolStripMenuItem").PerformClick();
                    Assert.Equal(size.Value, p.Player.Scale);
                }

                // J17: the entries' texts are VLC's ratios and crops, a decimal one in whole numbers
                // as libVLC 3 reads them; Standard is the media's own.
                ToolStripItemCollection aspects = Item(p, "menuaspectRatioToolStripMenuItem").DropDownItems;
                ToolStripItemCollection crops = Item(p, "menucropModesToolStripMenuItem").DropDownItems;
                Entry(aspects, "16:9").PerformClick();
                Entry(crops, "2.35:1").PerformClick();
                Assert.Equal("16:9", p.Player.AspectRatio);
                Assert.Equal("235:100", p.Player.CropGeometry);
                ContextMenuStrip menu = Menu(p, "tabsControl_MenuVideoEvent", "menuvContextMenuStrip");
                Assert.True(((ToolStripMenuItem)Entry(aspects, "16:9")).Checked);
                Assert.True(((ToolStripMenuItem)Entry(crops, "2.35:1")).Checked);
                menu.Close();
                Entry(aspects, "Standard").PerformClick();
                Entry(crops, "Standard").PerformClick();
                Assert.Null(p.Player.AspectRatio);
                Assert.Null(p.Player.CropGeometry);

                // J18: clicks on the adjustment panel's bars; the middle of each is the normal picture.
                Item(p, "menuvideoAdjustToolStripMenuItem").PerformClick();
                VideoProperties panel = p.Get<OutputWindow>("outputWindow").videoProperties;
                Assert.True(panel.Visible);
                Action<System.Drawing.Rectangle, double> click = (bar, at) =>
                    CBarTests.Mouse(panel, "MouseDown", bar.X - panel.backRect.X + (int)(bar.Width * at), bar.Y - panel.backRect.Y + bar.Height / 2);
                click(panel.brightnessBarRect, 0.75);
                Assert.Equal(1.5, p.Player.Brightness, 1);
                Assert.Equal(new[] { 1f, 0f, 1f }, new[] { p.Player.Contrast, p.Player.Hue, p.Player.Saturation });
                click(panel.contrastBarRect, 0.25);
                click(panel.hueBarRect, 0.25);
                click(panel.saturationBarRect, 0.75);
                Assert.Equal(0.5, p.Player.Contrast, 1);
                Assert.InRange(p.Player.Hue, -95, -85);
                Assert.Equal(1.5, p.Player.Saturation, 1);
            }
        }

        [Fact]
        public void ChaptersSubtitlesAndAudioTracksFromTheirMenus()
        {
            using (PlayerSupport p = Playing("clip.mkv", true))
            {
                // J20: the embedded track from the Subtitles menu, hidden and shown again.
                ContextMenuStrip menu = Menu(p, "tabsControl_MenuSubtitlesEvent", "subtitlesContextMenuStrip");
                ToolStripItemCollection subtitles = Item(p, "menuembeddedSubtitlesToolStripMenuItem").DropDownItems;
                ToolStripItem embedded = subtitles[1];
                embedded.PerformClick();
                Assert.Equal((int)embedded.Tag, p.Player.SubtitleTrack);
                ToolStripMenuItem toggle = Item(p, "menutoggleSubsToolStripMenuItem");
                Assert.Equal("Hide subtitles", toggle.Text);
                toggle.PerformClick();
                Assert.Equal(-1, p.Player.SubtitleTrack);
                Assert.Equal("Show subtitles", toggle.Text);
                toggle.PerformClick();
                Assert.Equal((int)embedded.Tag, p.Player.SubtitleTrack);
                menu.Close();
                // A file from the open dialog joins the tracks.
                string other = Path.Combine(TestSupport.NewFolder(), "other.srt");
                File.Copy(TestSupport.Data("clip.srt"), other);
                int tracks = p.Player.SubtitleTracks.Length;
                p.Get<OpenFileDialog>("openSubDialog").FileName = other;
                using (Answer(""))
                    Item(p, "menusubFromFileToolStripMenuItem").PerformClick();
                Assert.True(PlayerSupport.WaitFor(() => p.Player.SubtitleTracks.Length == tracks + 1));
                // Sync asks for milliseconds; VLC takes microseconds. What is no number changes nothing.
                using (Answer("250"))
                    Item(p, "menusyncSubtitlesToolStripMenuItem").PerformClick();
                Assert.Equal(250000, p.Player.SubtitleDelay);
                using (Answer("soon"))
                    Item(p, "menusyncSubtitlesToolStripMenuItem").PerformClick();
                Assert.Equal(250000, p.Player.SubtitleDelay);

                // J22: the Audio menu lists the clip's languages; French is chosen.
                menu = Menu(p, "tabsControl_MenuAudioEvent", "menuAContextMenuStrip");
                ToolStripItemCollection audio = Item(p, "menulanguageToolStripMenuItem").DropDownItems;
                Entry(audio, "[English]");
                ToolStripItem french = Entry(audio, "[French]");
                french.PerformClick();
                Assert.True(PlayerSupport.WaitFor(() => p.Player.AudioTrack == (int)french.Tag));
                menu.Close();
                using (Answer("-300"))
                    Item(p, "menusyncAudioToolStripMenuItem").PerformClick();
                Assert.Equal(-300000, p.Player.AudioDelay);
                using (Answer(null))
                    Item(p, "menusyncAudioToolStripMenuItem").PerformClick();
                Assert.Equal(-300000, p.Player.AudioDelay);

                // J19: the clip's two chapters; a click on the second jumps there, which the
                // paused player shows once it plays on (the time it paused at may come first).
                menu = Menu(p, "tabsControl_MenuChaptersEvent", "chaptersContextMenuStrip");
                Assert.Equal(new[] { "Opening", "Ending" }, menu.Items.Cast<ToolStripItem>().Select(item => item.Text));
                menu.Items[1].PerformClick();
                menu.Close();
                long paused = p.Player.Time;
                p.Click("controlPanel_PlayEvent");
                Assert.True(PlayerSupport.WaitFor(() => p.Player.Time > paused + 100));
                Assert.InRange(p.Player.Time, 900, 2100);
            }
        }

        [DllImport("libvlc.so.5", CallingConvention = CallingConvention.Cdecl)]
        static extern float libvlc_audio_equalizer_get_amp_at_index(IntPtr p_equalizer, uint u_band);

        [DllImport("libvlc.so.5", CallingConvention = CallingConvention.Cdecl)]
        static extern float libvlc_audio_equalizer_get_preamp(IntPtr p_equalizer);

        [Fact]
        public void VisualizationWhileAudioPlaysAndTheEqualizersSliders()
        {
            using (PlayerSupport p = Playing("song.mp3", false))
            {
                // J24: Disable and the visualization found in Visuals; the chosen one shows while
                // audio plays and is kept in the settings.
                ContextMenuStrip menu = Menu(p, "tabsControl_MenuVisualizationEvent", "visualizationContextMenuStrip");
                Assert.Equal(new[] { "Disable", "Blank" }, menu.Items.Cast<ToolStripItem>().Select(item => item.Text));
                Assert.True(((ToolStripMenuItem)menu.Items[0]).Checked);
                VisualizationControl visualization = p.Get<OutputWindow>("outputWindow").visualization;
                Assert.Equal(VlcState.Playing, p.Player.State);
                menu.Items[1].PerformClick();
                Assert.True(visualization.Visible);
                Settings.Default.Reload();
                Assert.Equal("Blank", Settings.Default.Visualization);
                menu.Items[0].PerformClick();
                Assert.False(visualization.Visible);
                Settings.Default.Reload();
                Assert.Equal("", Settings.Default.Visualization);
                menu.Close();

                // J23: the sliders are named by libVLC 3's bands. A click high on a band's slider
                // raises that band and leaves the preamp at libVLC's flat 12 dB; low on the preamp
                // lowers it.
                Item(p, "equalizerToolStripMenuItem").PerformClick();
                EqualizerProperties equalizer = p.Get<OutputWindow>("outputWindow").equalizer;
                Assert.True(equalizer.Visible);
                Assert.Equal(new[] { "Preamp", "31", "63", "125", "250", "500", "1K", "2K", "4K", "8K", "16K" }, equalizer.labels);
                cbar.CBar band = equalizer.sliders[4], preamp = equalizer.sliders[0];
                CBarTests.Mouse(band, "MouseDown", 7, band.Height / 4);
                CBarTests.Mouse(band, "MouseUp", 0, 0);
                IntPtr settings = (IntPtr)typeof(VlcMediaPlayer).GetField("p_equalizer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p.Player);
                Assert.Equal(12, libvlc_audio_equalizer_get_preamp(settings));
                CBarTests.Mouse(preamp, "MouseDown", 7, preamp.Height * 3 / 4);
                CBarTests.Mouse(preamp, "MouseUp", 0, 0);
                Assert.InRange(band.Value, 1, 20);
                Assert.InRange(preamp.Value, -20, -1);
                Assert.Equal(band.Value, libvlc_audio_equalizer_get_amp_at_index(settings, 3));
                Assert.Equal(preamp.Value, libvlc_audio_equalizer_get_preamp(settings));
            }
        }
    }
}
