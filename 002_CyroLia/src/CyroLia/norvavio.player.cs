using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VideoLan;

namespace CyroLia
{
    /// <summary>
    /// Playback: VLC plays the playlist's entries into the output window; the control panel, the
    /// info panels and the tabs' panels drive it.
    /// </summary>
    public partial class Norvavio : Form
    {
        private VideoLanClient vlc;
        private VlcMediaListPlayer player;

        /// <summary>
        /// VLC is started once the window and its video panel exist; then the files named on the
        /// command line are opened.
        /// </summary>
        private void Norvavio_Shown(object sender, EventArgs e)
        {
            vlc = new VideoLanClient("--no-video-title-show");
            player = vlc.NewMediaListPlayer();
            player.SetDrawable(outputWindow.backPanel.Handle);
            player.StateChanged += new VlcMediaPlayer.StateChangedDelegate(player_StateChanged);
            player.Played += new VlcMediaPlayer.PlayedDelegate(player_Played);
            outputWindow.videoProperties.BrightnessEvent += new VideoProperties.BrightnessEventDelegate(videoProperties_Changed);
            outputWindow.videoProperties.ContrastEvent += new VideoProperties.ContrastEventDelegate(videoProperties_Changed);
            outputWindow.videoProperties.HueEvent += new VideoProperties.HueEventDelegate(videoProperties_Changed);
            outputWindow.videoProperties.SaturationEvent += new VideoProperties.SaturationEventDelegate(videoProperties_Changed);
            outputWindow.equalizer.ValueChangedEvent += new EqualizerProperties.ValueChangedEventDelegate(equalizer_ValueChangedEvent);
            outputWindow.equalizer.setBands(player);
            outputWindow.subsPanel.LoadSubtitleEvent += new SubtitleProperties.LoadSubtitleEventDelegate(subsPanel_LoadSubtitleEvent);
            videoLibrary1.setLook(playlistcontrol1.norvavioList1);
            timerUpdate.Start();
            timerLoad.Start();
        }

        private void timerLoad_Tick(object sender, EventArgs e)
        {
            timerLoad.Stop();
            if (!loadOnes && args != null && args.CommandLine.Count > 0)
            {
                loadOnes = true;
                string[] files = new string[args.CommandLine.Count];
                args.CommandLine.CopyTo(files, 0);
                openFiles(files);
            }
        }

        #region opening

        /// <summary>
        /// Adds files, folders and addresses to the playlist and plays the first new entry.
        /// A folder's media files take its place in the order (a search in the background
        /// would play its first file after the others had started, and takes one at a time).
        /// </summary>
        private void openFiles(string[] names)
        {
            int first = playlistcontrol1.count;
            foreach (string name in names)
            {
                if (Directory.Exists(name))
                {
                    foreach (string file in mediaFiles(name))
                        playlistcontrol1.add(file);
                }
                else
                    playlistcontrol1.add(name);
            }
            if (playlistcontrol1.count > first)
                playlistcontrol1.play(first);
        }

        private void loadFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                openFiles(openFileDialog.FileNames);
        }

        private void folderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = dirPath;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                searchFolder(folderBrowserDialog1.SelectedPath);
        }

        private void dVDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFiles(new string[] { "dvd://" });
        }

        private void audioCDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFiles(new string[] { "cdda://" });
        }

        private void internetStreamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string address = Microsoft.VisualBasic.Interaction.InputBox("Address of the stream:", "URL (Internet stream)", streamString, -1, -1);
            if (address.Length > 0)
            {
                streamString = address;
                openFiles(new string[] { address });
            }
        }

        private void controlPanel_OpenEvent(object sender, EventArgs e)
        {
            playContextMenuStrip.Show(controlPanel, controlPanel.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// The files of a folder and its subfolders that the open dialog's "Media files" filter
        /// shows are added in name order; the first of them plays.
        /// </summary>
        private void searchFolder(string path)
        {
            dirPath = path;
            if (dirSearch.IsBusy)
                return;
            dirSearch.WorkerReportsProgress = true;
            dirSearch.RunWorkerAsync(new object[] { path, playlistcontrol1.count });
        }

        private void dirSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arguments = (object[])e.Argument;
            foreach (string file in mediaFiles((string)arguments[0]))
                dirSearch.ReportProgress(0, file);
            e.Result = arguments[1];
        }

        internal List<string> mediaFiles(string folder)
        {
            List<string> files = new List<string>();
            string patterns = openFileDialog.Filter.Split('|')[1];
            foreach (string pattern in patterns.Split(';'))
            {
                foreach (string file in Directory.GetFiles(folder, pattern.Trim(), SearchOption.AllDirectories))
                {
                    if (!files.Contains(file))
                        files.Add(file);
                }
            }
            files.Sort(StringComparer.OrdinalIgnoreCase);
            return files;
        }

        private void dirSearch_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            playlistcontrol1.add((string)e.UserState);
        }

        private void dirSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && playlistcontrol1.count > (int)e.Result)
                playlistcontrol1.play((int)e.Result);
        }

        #endregion

        #region playing

        private void playlistcontrol1_PlayEvent(object sender, EventArgs e)
        {
            if (playlistcontrol1.current != null)
                playMedia(playlistcontrol1.current.getFileName());
        }

        /// <summary>
        /// A .rar goes to the output window, which plays a stored one in place or extracts it; an
        /// internet stream is buffered first; everything else plays at once.
        /// </summary>
        private void playMedia(string file)
        {
            if (bufferWorker.IsBusy)
                bufferWorker.CancelAsync();
            currBuffer = "";
            bufferStop = false;
            if (!file.Contains("://") && file.ToLower().EndsWith(".rar"))
                outputWindow.openRar(file);
            else if (file.StartsWith("http://") || file.StartsWith("https://"))
                startBuffering(file);
            else
                startPlayback(file);
        }

        /// <summary>
        /// Hands one media to VLC. Local paths may come with backslashes (RarControl and the
        /// folder search under MONO_IOMAP), which VLC does not read, so they are made native.
        /// </summary>
        private void startPlayback(string file)
        {
            if (!file.Contains("://"))
                file = file.Replace('\\', Path.DirectorySeparatorChar);
            controlPanel.bufferText = "";
            controlPanel.titleText = Path.GetFileName(file);
            waitingFile = file;
            videoFile = isVideo(file) ? file : "";
            // The list player goes on with the media it plays unless it is stopped first.
            player.Stop();
            player.Load(vlc.NewMedia(file));
            // The index starts the new list: after a media VLC could not open, a plain Play
            // would try that one again.
            player.Play(0);
            player.Rate = 1;
            controlPanel.playState = ControlPanel.ButtonState.ACTIVE;
            controlPanel.Invalidate();
        }

        /// <summary>
        /// Discs and the files of the open dialog's "Video files" filter count as video.
        /// </summary>
        private bool isVideo(string file)
        {
            if (file.StartsWith("dvd://"))
                return true;
            string extension = Path.GetExtension(file).ToLower();
            return extension.Length > 1 && openFileDialog.Filter.Split('|')[3].Contains("*" + extension + ";");
        }

        private void outputWindow_PlayEvent(object sender, EventArgs e)
        {
            startPlayback(OutputWindow.rarMedia(((RarControl)sender).compressedFile));
        }

        private void player_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewState == VlcState.Playing && waitingFile.Length > 0)
            {
                waitingFile = "";
                trackStarted();
            }
            else if (e.NewState == VlcState.Error)
            {
                // The message names the media VLC could not open; the list goes on with the next one.
                // The screen draws the title only beside a time text, so the time of the track
                // before gives way to a blank one.
                controlPanel.titleText = Marshal.PtrToStringAnsi(player.p_exception.psz_message);
                controlPanel.playState = ControlPanel.ButtonState.STANDARD;
                controlPanel.timePText = " ";
                controlPanel.timeRText = "";
                controlPanel.setProgress(0);
                controlPanel.Invalidate();
                playlistcontrol1.next();
            }
        }

        /// <summary>
        /// The end of a track: the list player has played it and what VLC found inside it (an
        /// archive's or a folder's files). Its Ended comes earlier, while the list player may still
        /// go on, and acting on that one raced with it.
        /// </summary>
        private void player_Played(object sender, EventArgs e)
        {
            if (!playlistcontrol1.next())
                stopPlayback();
        }

        /// <summary>
        /// A new track shows its title, its info panel for a while and, for audio, the chosen
        /// visualization.
        /// </summary>
        private void trackStarted()
        {
            bool video = videoFile.Length > 0;
            using (VlcMedia media = player.Media)
            {
                tracks track = playlistcontrol1.current;
                string artist = media != null && media.Artist != null ? media.Artist : (track != null && track.isLastFM() ? track.getArtist() : "");
                string title = media == null || media.Title == null ? controlPanel.titleText : media.Title;
                controlPanel.titleText = artist.Length > 0 ? artist + " - " + title : title;
                if (video)
                {
                    outputWindow.videoInfoPanel.nowPlayingText = playString;
                    outputWindow.videoInfoPanel.titleText = title;
                    outputWindow.videoInfoPanel.summaryText = videoFile;
                    outputWindow.videoInfoPanel.dvdCoverImage = vcoverConfig ? coverImage(videoFile) : new Bitmap(1, 1);
                }
                else
                {
                    outputWindow.musicInfoPanel.nowPlayingText = playString;
                    outputWindow.musicInfoPanel.titleText = title;
                    outputWindow.musicInfoPanel.artistText = artist;
                    outputWindow.musicInfoPanel.albumText = media == null || media.Album == null ? (track == null ? "" : track.getAlbum()) : media.Album;
                    outputWindow.musicInfoPanel.albumCoverImage = acoverConfig && track != null ? coverImage(track.getFileName()) : new Bitmap(1, 1);
                }
            }
            fillChapters(chaptersToolStripMenuItem.DropDownItems);
            fillTracks();
            splitContainer.Panel1.ContextMenuStrip = video ? videoContextMenuStrip : audioContextMenuStrip;
            if (!video && visConfig.Length > 0)
                outputWindow.showVisualization();
            else
                outputWindow.hideVisualization();
            // The last frame of a video before stays on the screen until it is painted over.
            if (!video)
                outputWindow.backPanel.Invalidate();
            if (video && !subConfig)
                player.SubtitleTrack = -1;
            if (video ? vinfoConfig : ainfoConfig)
                showInfo(video);
        }

        /// <summary>
        /// A file's cover: a picture in its tags, else a .jpg or .png of the same name or the
        /// folder's folder.jpg beside it, else the address of a cover on the web.
        /// </summary>
        private Image coverImage(string file)
        {
            try
            {
                if (file.Contains("://"))
                {
                    tracks track = playlistcontrol1.current;
                    if (track == null || track.getCover().Length == 0)
                        return new Bitmap(1, 1);
                    using (WebClient client = new WebClient())
                        return Image.FromStream(new MemoryStream(client.DownloadData(track.getCover())));
                }
                using (TagLib.File tags = TagLib.File.Create(file))
                {
                    if (tags.Tag.Pictures.Length > 0)
                        return Image.FromStream(new MemoryStream(tags.Tag.Pictures[0].Data.Data));
                }
            }
            catch (Exception)
            {
            }
            foreach (string cover in new string[] { Path.ChangeExtension(file, ".jpg"), Path.ChangeExtension(file, ".png"), Path.Combine(Path.GetDirectoryName(file), "folder.jpg") })
            {
                if (File.Exists(cover))
                    return Image.FromFile(cover);
            }
            return new Bitmap(1, 1);
        }

        private void stopPlayback()
        {
            if (bufferWorker.IsBusy)
            {
                bufferStop = true;
                bufferWorker.CancelAsync();
            }
            player.Stop();
            outputWindow.hideVisualization();
            controlPanel.playState = ControlPanel.ButtonState.STANDARD;
            controlPanel.timePText = controlPanel.timeRText = "";
            controlPanel.setProgress(0);
        }

        /// <summary>
        /// Time shown on the control panel's screen: m:ss, or h:mm:ss from an hour on.
        /// </summary>
        internal static string timeString(long milliseconds)
        {
            TimeSpan time = TimeSpan.FromMilliseconds(Math.Max(milliseconds, 0));
            if (time.Hours > 0)
                return (int)time.TotalHours + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
            return time.Minutes + ":" + time.Seconds.ToString("00");
        }

        /// <summary>
        /// Elapsed and remaining time and the seek bar follow the playing media.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            VlcState state = player.State;
            if (state != VlcState.Playing && state != VlcState.Paused)
                return;
            long time = player.Time;
            long length = player.Length;
            controlPanel.timePText = timeString(time);
            controlPanel.timeRText = length > 0 ? "-" + timeString(length - time) : "";
            controlPanel.setProgress(length > 0 ? (double)time / length : 0);
            if (player.ChapterCount != oldChapterCount)
                fillChapters(chaptersToolStripMenuItem.DropDownItems);
            // Each new audio output starts at the volume the sound server kept from the last
            // run; VLC plays at the bar's.
            int volume = player.Volume;
            if (volume >= 0 && volume != controlPanel.getVolume())
                player.Volume = controlPanel.getVolume();
        }

        #endregion

        #region control panel

        private void controlPanel_PlayEvent(object sender, EventArgs e)
        {
            if (player.State == VlcState.Paused)
                player.Pause();
            else if (playlistcontrol1.current != null)
                playMedia(playlistcontrol1.current.getFileName());
            else if (playlistcontrol1.count > 0)
                playlistcontrol1.play(0);
            else
                controlPanel.playState = ControlPanel.ButtonState.STANDARD;
        }

        private void controlPanel_PauseEvent(object sender, EventArgs e)
        {
            player.Pause();
        }

        private void controlPanel_StopEvent(object sender, EventArgs e)
        {
            stopPlayback();
        }

        private void controlPanel_SkipForward(object sender, EventArgs e)
        {
            playlistcontrol1.next();
        }

        private void controlPanel_SkipBackward(object sender, EventArgs e)
        {
            playlistcontrol1.previous();
        }

        /// <summary>
        /// Fast-forward plays faster, up to eight times; pressed again at eight it plays normally.
        /// </summary>
        private void controlPanel_fastForward(object sender, EventArgs e)
        {
            player.Rate = player.Rate >= 8 ? 1 : player.Rate * 2;
        }

        /// <summary>
        /// VLC cannot play backwards, so rewinding steps back 10 seconds at normal speed.
        /// </summary>
        private void controlPanel_rewind(object sender, EventArgs e)
        {
            player.Rate = 1;
            jump(-10000);
        }

        private void jump(long milliseconds)
        {
            player.Time = Math.Max(player.Time + milliseconds, 0);
        }

        private void controlPanel_SeekChange(object sender, EventArgs e)
        {
            player.Position = (float)controlPanel.getProgress();
        }

        private void controlPanel_VolumeChange(object sender, EventArgs e)
        {
            player.Volume = controlPanel.getVolume();
        }

        private void controlPanel_ShowPlaylist(object sender, EventArgs e)
        {
            splitContainer.Panel2Collapsed = false;
            controlPanel.playlistState = ControlPanel.ButtonState.ACTIVE;
        }

        private void controlPanel_HidePlaylist(object sender, EventArgs e)
        {
            splitContainer.Panel2Collapsed = true;
            controlPanel.playlistState = ControlPanel.ButtonState.STANDARD;
        }

        private void controlPanel_ShowInfoEvent(object sender, EventArgs e)
        {
            showInfo(videoFile.Length > 0);
            timerMusicInfo.Stop();
            timerVideoInfo.Stop();
        }

        private void controlPanel_HideInfoEvent(object sender, EventArgs e)
        {
            outputWindow.hidePanels();
            controlPanel.infoState = ControlPanel.ButtonState.STANDARD;
        }

        /// <summary>
        /// Shows the music or the video info over the output window; a new track hides it
        /// again after the info timer's full 10 seconds.
        /// </summary>
        private void showInfo(bool video)
        {
            string stats = timeString(player.Length);
            if (video)
            {
                outputWindow.videoInfoPanel.statsText = stats;
                outputWindow.showPanel(outputWindow.videoInfoPanel);
                timerVideoInfo.Stop();
                timerVideoInfo.Start();
            }
            else
            {
                outputWindow.musicInfoPanel.statsText = stats;
                outputWindow.showPanel(outputWindow.musicInfoPanel);
                timerMusicInfo.Stop();
                timerMusicInfo.Start();
            }
            controlPanel.infoState = ControlPanel.ButtonState.ACTIVE;
            controlPanel.Invalidate();
        }

        /// <summary>
        /// An info timer hides the info panel it showed, not one the user has opened since.
        /// </summary>
        private void timerMusicInfo_Tick(object sender, EventArgs e)
        {
            timerMusicInfo.Stop();
            if (outputWindow.shownPanel == outputWindow.musicInfoPanel)
                controlPanel_HideInfoEvent(sender, e);
        }

        private void timerVideoInfo_Tick(object sender, EventArgs e)
        {
            timerVideoInfo.Stop();
            if (outputWindow.shownPanel == outputWindow.videoInfoPanel)
                controlPanel_HideInfoEvent(sender, e);
        }

        #endregion

        #region internet stream

        /// <summary>
        /// An internet stream plays once its first bytes have come in; the control panel shows
        /// how far the buffer is.
        /// </summary>
        private void startBuffering(string address)
        {
            currBuffer = address;
            bufferCounter = 0;
            startTime = DateTime.Now;
            controlPanel.titleText = address;
            controlPanel.bufferText = buffString;
            controlPanel.Invalidate();
            // A worker still busy with an earlier stream was cancelled; it starts this one when done.
            if (!bufferWorker.IsBusy)
                bufferWorker.RunWorkerAsync(address);
        }

        private void bufferWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WebRequest request = WebRequest.Create((string)e.Argument);
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                byte[] buffer = new byte[4096];
                int read;
                int total = 0;
                while (total < bufferBytes && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (bufferWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    total += read;
                    bufferWorker.ReportProgress((int)(100L * Math.Min(total, bufferBytes) / bufferBytes));
                }
            }
            e.Result = e.Argument;
        }

        private void bufferWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bufferCounter = e.ProgressPercentage;
            controlPanel.bufferText = buffString + " " + bufferCounter + "%";
            controlPanel.Invalidate();
        }

        private void bufferWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (bufferStop)
                controlPanel.bufferText = cancelString;
            else if (e.Error != null)
                controlPanel.bufferText = e.Error.Message;
            else if (e.Cancelled || (string)e.Result != currBuffer)
            {
                // Something else was asked for meanwhile: another stream is buffered next.
                if (currBuffer.Length > 0)
                    bufferWorker.RunWorkerAsync(currBuffer);
            }
            else
                startPlayback(currBuffer);
            controlPanel.Invalidate();
        }

        #endregion

        #region panels of the tabs

        private void appleTrailers1_TrailerEvent(object sender, EventArgs e)
        {
            showTab(1);
            openFiles(new string[] { appleTrailers1.getStreamURL() });
        }

        private void videoLibrary1_TrailerEvent(object sender, EventArgs e)
        {
            showTab(1);
            openFiles(new string[] { videoLibrary1.chosenFile });
        }

        /// <summary>
        /// The tuned station's tracks join the playlist; the first plays unless something
        /// already does (or is buffered, as the last track is when it asks for more).
        /// </summary>
        private void lastFMain1_UpdateListEvent(object sender, EventArgs e)
        {
            int first = playlistcontrol1.count;
            foreach (tracks track in lastFMain1.trackList)
                playlistcontrol1.add(track);
            VlcState state = player.State;
            if (playlistcontrol1.count > first && !bufferWorker.IsBusy && state != VlcState.Playing && state != VlcState.Paused && state != VlcState.Opening)
                playlistcontrol1.play(first);
        }

        private void playlistcontrol1_LastFMEvent(object sender, EventArgs e)
        {
            lastFMain1.getNextTracks();
        }

        #endregion
    }
}
