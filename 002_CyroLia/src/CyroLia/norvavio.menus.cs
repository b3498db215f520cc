using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using VideoLan;

namespace CyroLia
{
    /// <summary>
    /// The context menus' entries: controls, video size, aspect ratio and crop, chapters, audio
    /// and subtitle tracks, the equalizer, settings and help.
    /// </summary>
    public partial class Norvavio : Form
    {
        #region menus shown

        /// <summary>
        /// Hotkeys wait while a menu is open, so its keys move through the menu.
        /// </summary>
        private void menuShown(object sender)
        {
            listenToKeys = !((ToolStripDropDown)sender).Visible;
        }

        private void playContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
        }

        private void helpContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
        }

        /// <summary>
        /// Stop, next, previous and the jumps are offered only while something plays.
        /// </summary>
        private void controlsContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
            VlcState state = player.State;
            bool playing = state == VlcState.Playing || state == VlcState.Paused;
            stopToolStripMenuItem.Enabled = jumpAheadToolStripMenuItem.Enabled = jumpBackToolStripMenuItem.Enabled = playing;
            nextToolStripMenuItem.Enabled = previousToolStripMenuItem.Enabled = playlistcontrol1.count > 1;
        }

        private void menuvContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
            checkOne(menuaspectRatioToolStripMenuItem.DropDownItems, aspIndex);
            checkOne(menucropModesToolStripMenuItem.DropDownItems, cropIndex);
        }

        private void menuAContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
            fillTracks();
        }

        private void subtitlesContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
            fillTracks();
        }

        private void chaptersContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
            if (chaptersContextMenuStrip.Visible)
                fillChapters(chaptersContextMenuStrip.Items);
        }

        private void visualizationContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            menuShown(sender);
            foreach (ToolStripItem item in visualizationContextMenuStrip.Items)
                ((ToolStripMenuItem)item).Checked = item.Text == visConfig || visConfig.Length == 0 && item.Text == disableString;
        }

        private static void checkOne(ToolStripItemCollection items, int index)
        {
            for (int i = 0; i < items.Count; i++)
                ((ToolStripMenuItem)items[i]).Checked = i == index;
        }

        #endregion

        #region controls

        private void playPauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (player.State == VlcState.Playing)
            {
                player.Pause();
                controlPanel.playState = ControlPanel.ButtonState.STANDARD;
            }
            else
            {
                controlPanel.playState = ControlPanel.ButtonState.ACTIVE;
                controlPanel_PlayEvent(sender, e);
            }
            controlPanel.Invalidate();
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stopPlayback();
        }

        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            playlistcontrol1.next();
        }

        private void previousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            playlistcontrol1.previous();
        }

        private void jumpAheadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            jump(60000);
        }

        private void jumpBackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            jump(-60000);
        }

        private void volumeUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            controlPanel.volumeChange(5);
        }

        private void volumeDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            controlPanel.volumeChange(-5);
        }

        /// <summary>
        /// VLC reports a new mute state only after a while, so the entry's check mark keeps it.
        /// </summary>
        private void volumeMuteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            volumeMuteToolStripMenuItem.Checked = !volumeMuteToolStripMenuItem.Checked;
            player.Mute = volumeMuteToolStripMenuItem.Checked;
        }

        #endregion

        #region video

        private void videoAdjustToolStripMenuItem_Click(object sender, EventArgs e)
        {
            outputWindow.showPanel(outputWindow.videoProperties);
        }

        /// <summary>
        /// The panel's bars run 0 to 1 with the normal picture in the middle; VLC's adjust filter
        /// takes contrast, brightness and saturation 1 and hue 0 as normal, so they run 0 to 2 and
        /// -180 to 180.
        /// </summary>
        private void videoProperties_Changed(object sender, EventArgs e)
        {
            VideoProperties properties = outputWindow.videoProperties;
            player.Brightness = (float)(properties.brightnessProcentage * 2);
            player.Contrast = (float)(properties.contrastProcentage * 2);
            player.Hue = (float)(properties.hueProcentage * 360 - 180);
            player.Saturation = (float)(properties.saturationProcentage * 2);
        }

        private void scaleToFitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            player.Scale = 0;
        }

        private void origSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            player.Scale = 1;
        }

        private void halfSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            player.Scale = 0.5f;
        }

        private void doubleSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            player.Scale = 2;
        }

        /// <summary>
        /// The entry's text is the ratio VLC takes; "Standard" is the media's own.
        /// </summary>
        private void aspectRatioClicked(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            aspIndex = item.Owner.Items.IndexOf(item);
            player.AspectRatio = aspIndex == 0 ? null : vlcRatio(item.Text);
        }

        private void cropModesClicked(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            cropIndex = item.Owner.Items.IndexOf(item);
            player.CropGeometry = cropIndex == 0 ? null : vlcRatio(item.Text);
        }

        /// <summary>
        /// libVLC 3 reads whole numbers on each side of a ratio's colon: the menu's "2.21:1" is
        /// handed on as "221:100".
        /// </summary>
        internal static string vlcRatio(string ratio)
        {
            string[] sides = ratio.Split(':');
            decimal width = decimal.Parse(sides[0], CultureInfo.InvariantCulture);
            decimal height = decimal.Parse(sides[1], CultureInfo.InvariantCulture);
            while (width != decimal.Truncate(width) || height != decimal.Truncate(height))
            {
                width *= 10;
                height *= 10;
            }
            return width.ToString("0") + ":" + height.ToString("0");
        }

        /// <summary>
        /// One entry per chapter of the playing media; clicking one jumps to it.
        /// </summary>
        private void fillChapters(ToolStripItemCollection items)
        {
            string[] names = player.ChapterNames;
            oldChapterCount = player.ChapterCount;
            items.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(names[i] == null || names[i].Length == 0 ? "Chapter " + (i + 1) : names[i], null, new EventHandler(chapterClicked));
                item.Tag = i;
                item.Checked = i == player.Chapter;
                items.Add(item);
            }
        }

        private void chapterClicked(object sender, EventArgs e)
        {
            player.Chapter = (int)((ToolStripItem)sender).Tag;
        }

        #endregion

        #region audio and subtitles

        /// <summary>
        /// The audio language and embedded subtitle entries list the playing media's tracks;
        /// clicking one chooses it.
        /// </summary>
        private void fillTracks()
        {
            KeyValuePair<int, string>[] audio = player.AudioTracks;
            KeyValuePair<int, string>[] subtitles = player.SubtitleTracks;
            fillTrackItems(languageToolStripMenuItem, audio, player.AudioTrack, audioTrackClicked);
            fillTrackItems(menulanguageToolStripMenuItem, audio, player.AudioTrack, audioTrackClicked);
            fillTrackItems(embeddedSubtitlesToolStripMenuItem, subtitles, player.SubtitleTrack, subtitleTrackClicked);
            fillTrackItems(menuembeddedSubtitlesToolStripMenuItem, subtitles, player.SubtitleTrack, subtitleTrackClicked);
            toggleSubsToolStripMenuItem.Text = menutoggleSubsToolStripMenuItem.Text = player.SubtitleTrack == -1 ? showSubtitles : hideSubtitles;
        }

        private static void fillTrackItems(ToolStripMenuItem menu, KeyValuePair<int, string>[] tracks, int current, EventHandler clicked)
        {
            menu.DropDownItems.Clear();
            foreach (KeyValuePair<int, string> track in tracks)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(track.Value, null, clicked);
                item.Tag = track.Key;
                item.Checked = track.Key == current;
                menu.DropDownItems.Add(item);
            }
        }

        private void audioTrackClicked(object sender, EventArgs e)
        {
            player.AudioTrack = (int)((ToolStripItem)sender).Tag;
        }

        private void subtitleTrackClicked(object sender, EventArgs e)
        {
            player.SubtitleTrack = (int)((ToolStripItem)sender).Tag;
            fillTracks();
        }

        /// <summary>
        /// Asks for a delay in milliseconds; the answer is kept when it is a number.
        /// </summary>
        private bool askDelay(string title, long current, out long delay)
        {
            string answer = Microsoft.VisualBasic.Interaction.InputBox("Delay in milliseconds:", title, (current / 1000).ToString(), -1, -1);
            return long.TryParse(answer, out delay);
        }

        private void syncAudioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            long delay;
            if (askDelay("Sync audio", player.AudioDelay, out delay))
                player.AudioDelay = delay * 1000;
        }

        private void syncSubtitlesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            long delay;
            if (askDelay("Sync subtitles", player.SubtitleDelay, out delay))
                player.SubtitleDelay = delay * 1000;
        }

        private void subFromFile_Click(object sender, EventArgs e)
        {
            if (openSubDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in openSubDialog.FileNames)
                    player.LoadSubtitles(file);
            }
        }

        /// <summary>
        /// Hiding keeps the shown track in subIndex, and showing brings it back (or the first
        /// track when none was shown yet).
        /// </summary>
        private void toggleSubsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (player.SubtitleTrack != -1)
            {
                subIndex = player.SubtitleTrack;
                player.SubtitleTrack = -1;
            }
            else
            {
                KeyValuePair<int, string>[] tracks = player.SubtitleTracks;
                if (subIndex <= 0 && tracks.Length > 1)
                    subIndex = tracks[1].Key;
                player.SubtitleTrack = subIndex;
            }
            fillTracks();
        }

        private void onlineSubtitlesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            outputWindow.showPanel(outputWindow.subsPanel);
            if (playlistcontrol1.current != null)
                outputWindow.subsPanel.searchSubtitles(playlistcontrol1.current.getFileName());
        }

        private void subsPanel_LoadSubtitleEvent(object sender, EventArgs e)
        {
            player.LoadSubtitles(outputWindow.subsPanel.subtitleFile);
        }

        private void equalizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            outputWindow.showPanel(outputWindow.equalizer);
        }

        /// <summary>
        /// The preamp slider's Tag is -1; each band's slider carries its band.
        /// </summary>
        private void equalizer_ValueChangedEvent(object sender, ValueChangedArgs e)
        {
            int band = (int)e.EQSlider.Tag;
            if (band < 0)
                player.SetEqualizerPreamp(e.EQSlider.Value);
            else
                player.SetEqualizerAmp(band, e.EQSlider.Value);
        }

        #endregion

        #region settings and help

        private void SettingsStripMenuItem_Click(object sender, EventArgs e)
        {
            controlPanel_ShowSettingsEvent(sender, e);
        }

        /// <summary>
        /// The settings screen edits the hotkeys and the options; OK saves both and the player
        /// reads them again.
        /// </summary>
        private void controlPanel_ShowSettingsEvent(object sender, EventArgs e)
        {
            listenToKeys = false;
            using (SettingsDialog dialog = new SettingsDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    loadConfig();
                    loadKeyMap();
                }
            }
            listenToKeys = true;
            controlPanel.settingsState = ControlPanel.ButtonState.STANDARD;
            controlPanel.Invalidate();
        }

        /// <summary>
        /// Mono 6 finds xdg-open for Process.Start(url) but does not run it (mono/mono#19836),
        /// so there the desktop's opener is started itself.
        /// </summary>
        private void visitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(siteAddress);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                Process.Start("xdg-open", siteAddress);
            }
        }

        private void updatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, checkUpdates(), "Check for updates");
        }

        /// <summary>
        /// Asks the update service for the newest version and says whether it is newer than
        /// this one.
        /// </summary>
        internal string checkUpdates()
        {
            try
            {
                string newest;
                using (WebClient client = new WebClient())
                    newest = client.DownloadString(siteAddress + "version.txt").Trim();
                if (new Version(newest) > new Version(productVersion))
                    return "Version " + newest + " is available at " + siteAddress;
                return "You have the newest version (" + productVersion + ").";
            }
            catch (Exception ex)
            {
                return "The update check failed: " + ex.Message;
            }
        }

        /// <summary>
        /// The player's own version (0.5.6). Application.ProductVersion is the host's, with the
        /// build's "+commit" tail that Version does not read.
        /// </summary>
        private static string productVersion
        {
            get { return typeof(Norvavio).Assembly.GetName().Version.ToString(3); }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Norvavio " + productVersion + "\nA media player playing through libVLC.\n" + siteAddress, "About Norvavio");
        }

        #endregion
    }
}
