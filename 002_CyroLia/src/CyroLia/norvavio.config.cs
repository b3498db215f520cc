using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CyroLia.Properties;
using Un4seen.Bass.AddOn.Vis;
using VideoLan;

namespace CyroLia
{
    /// <summary>
    /// Options, hotkeys and visualizations, read at the start and again after the settings
    /// screen.
    /// </summary>
    public partial class Norvavio : Form
    {
        private const string siteAddress = "http://www.norvavio.org/";

        /// <summary>
        /// The options kept in settings and the texts the player shows.
        /// </summary>
        private void loadConfig()
        {
            ainfoConfig = Settings.Default.MusicInfo;
            acoverConfig = Settings.Default.AlbumCovers;
            vinfoConfig = Settings.Default.VideoInfo;
            vcoverConfig = Settings.Default.VideoCovers;
            subConfig = Settings.Default.Subtitles;
            visConfig = Settings.Default.Visualization;
            bufferBytes = 256 * 1024;
            playString = "Now playing";
            buffString = "Buffering";
            cancelString = "Buffering cancelled";
            showSubtitles = "Show subtitles";
            hideSubtitles = "Hide subtitles";
            videoFile = "";
            tabsControl.setTabTexts("Player", "Trailers", "Library", "Last.fm");
            tabsControl.titleBarText = this.Text;
            controlPanel.titleFont = installedFont(controlPanel.titleFont);
            controlPanel.timePFont = installedFont(controlPanel.timePFont);
            controlPanel.timeRFont = installedFont(controlPanel.timeRFont);
        }

        /// <summary>
        /// libgdiplus built with Pango draws the letters of a private collection's font as empty
        /// boxes. Where the skin's screen font is also installed, the installed one draws them.
        /// </summary>
        private static Font installedFont(Font font)
        {
            foreach (FontFamily family in FontFamily.Families)
            {
                if (font != null && family.Name == font.FontFamily.Name)
                    return new Font(family, font.Size, font.Style);
            }
            return font;
        }

        /// <summary>
        /// keymap.ini beside the program holds one "Label = keys" line per action, the keys as
        /// KeyEventArgs.KeyData prints them (HotKeyPanel writes it). handleKeys compares their
        /// values, so a key with two names (Return, Enter) matches either.
        /// </summary>
        private void loadKeyMap()
        {
            string path = Application.StartupPath + "\\keymap.ini";
            keymap = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        /// <summary>
        /// Runs the action whose keys in keymap.ini are the pressed ones; returns whether there
        /// was one. Keys typed into a text box stay there.
        /// </summary>
        private bool handleKeys(KeyEventArgs e)
        {
            Control focused = this.ActiveControl;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            if (!listenToKeys || !loadComplete || focused is TextBoxBase)
                return false;
            foreach (string line in keymap)
            {
                int equals = line.IndexOf(" = ");
                Keys keys;
                if (equals > 0 && Enum.TryParse(line.Substring(equals + 3).Trim(), out keys) && keys == e.KeyData)
                    return keyAction(line.Substring(0, equals));
            }
            return false;
        }

        private bool keyAction(string action)
        {
            EventArgs e = EventArgs.Empty;
            switch (action)
            {
                case "Play / Pause": playPauseToolStripMenuItem_Click(this, e); break;
                case "Stop": stopPlayback(); break;
                case "Next": playlistcontrol1.next(); break;
                case "Previous": playlistcontrol1.previous(); break;
                case "Fullscreen": fullscreen(); break;
                case "Info":
                    if (controlPanel.infoState == ControlPanel.ButtonState.ACTIVE)
                        controlPanel_HideInfoEvent(this, e);
                    else
                        controlPanel_ShowInfoEvent(this, e);
                    break;
                case "Playlist":
                    if (splitContainer.Panel2Collapsed)
                        controlPanel_ShowPlaylist(this, e);
                    else
                        controlPanel_HidePlaylist(this, e);
                    controlPanel.Invalidate();
                    break;
                case "Volume up": controlPanel.volumeChange(5); break;
                case "Volume down": controlPanel.volumeChange(-5); break;
                case "Cycle audio language":
                    player.AudioTrack = cycle(player.AudioTracks, player.AudioTrack, 1);
                    break;
                case "Cycle subtitles":
                    player.SubtitleTrack = cycle(player.SubtitleTracks, player.SubtitleTrack, 0);
                    break;
                case "Cycle aspect ratios":
                    aspIndex = (aspIndex + 1) % menuaspectRatioToolStripMenuItem.DropDownItems.Count;
                    aspectRatioClicked(menuaspectRatioToolStripMenuItem.DropDownItems[aspIndex], e);
                    break;
                case "Cycle crop modes":
                    cropIndex = (cropIndex + 1) % menucropModesToolStripMenuItem.DropDownItems.Count;
                    cropModesClicked(menucropModesToolStripMenuItem.DropDownItems[cropIndex], e);
                    break;
                case "Play file": loadFileToolStripMenuItem_Click(this, e); break;
                case "Play folder": folderToolStripMenuItem_Click(this, e); break;
                case "Play DVD": dVDToolStripMenuItem_Click(this, e); break;
                case "Play audio CD": audioCDToolStripMenuItem_Click(this, e); break;
                case "Play web stream": internetStreamToolStripMenuItem_Click(this, e); break;
                case "DVD navigation: Up": player.Navigate(VlcNavigation.Up); break;
                case "DVD navigation: Down": player.Navigate(VlcNavigation.Down); break;
                case "DVD navigation: Left": player.Navigate(VlcNavigation.Left); break;
                case "DVD navigation: Right": player.Navigate(VlcNavigation.Right); break;
                case "DVD navigation: Activate": player.Navigate(VlcNavigation.Activate); break;
                case "Fastforward": controlPanel_fastForward(this, e); break;
                case "Rewind": controlPanel_rewind(this, e); break;
                case "Quit": this.Close(); break;
                default: return false;
            }
            return true;
        }

        /// <summary>
        /// The id of the track after the current one, back to the entry at first after the last
        /// (1 leaves out the "Disable" entry); with no track to go to, the current one.
        /// </summary>
        private static int cycle(KeyValuePair<int, string>[] tracks, int current, int first)
        {
            if (tracks.Length <= first)
                return current;
            int index = Array.FindIndex(tracks, track => track.Key == current) + 1;
            return tracks[index < first || index >= tracks.Length ? first : index].Key;
        }

        /// <summary>
        /// Lists the visualization plug-ins in the Visuals folder beside the program in the
        /// Visualization menus, after a Disable entry; the chosen one is kept in settings.
        /// </summary>
        private void loadVisualization()
        {
            visualizationContextMenuStrip.Items.Add(disableString, null, new EventHandler(visualizationClicked));
            visualizationToolStripMenuItem.DropDownItems.Add(disableString, null, new EventHandler(visualizationClicked));
            string folder = Application.StartupPath + "\\Visuals";
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.svp"))
                {
                    ToolStripItem item = visualizationContextMenuStrip.Items.Add(Path.GetFileNameWithoutExtension(file), null, new EventHandler(visualizationClicked));
                    item.Tag = file;
                    visualizationToolStripMenuItem.DropDownItems.Add(item.Text, null, new EventHandler(visualizationClicked)).Tag = file;
                    if (item.Text == visConfig)
                        startVisualization(file);
                }
            }
        }

        private void visualizationClicked(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            if (item.Tag == null)
            {
                visConfig = "";
                outputWindow.hideVisualization();
            }
            else
            {
                visConfig = item.Text;
                startVisualization((string)item.Tag);
                if (player != null && player.State == VlcState.Playing && videoFile.Length == 0)
                    outputWindow.showVisualization();
            }
            Settings.Default.Visualization = visConfig;
            Settings.Default.Save();
        }

        private void startVisualization(string file)
        {
            VisualizationControl visualization = outputWindow.visualization;
            if (visualization.plugin != 0)
                BassVis.BASS_SONIQUEVIS_Free(visualization.plugin);
            visualization.plugin = BassVis.BASS_SONIQUEVIS_CreateVis(file, visualization.Width, visualization.Height);
        }

        /// <summary>
        /// The same cut as the list scroller's.
        /// </summary>
        private Image crop(Image image, int width, int height, int x, int y)
        {
            return playlistcontrol1.norvavioList1.listControl1.crop(image, width, height, x, y);
        }
    }
}
