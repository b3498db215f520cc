using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using VideoLan;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J21, J27-J29 through Norvavio: what the subtitles panel and the tabs' panels choose plays,
    /// from the services stand-in, which VLC reaches through http_proxy.
    /// </summary>
    public class PanelsPlayTests
    {
        [Fact]
        public void OnlineSubtitlesTrailersLibraryAndLastFmPlay()
        {
            string served = TestSupport.NewFolder(), library = TestSupport.NewFolder();
            File.Copy(TestSupport.Data("clip.mkv"), Path.Combine(served, "alpha.mkv"));
            using (Bitmap poster = new Bitmap(6, 9))
                poster.Save(Path.Combine(served, "alpha.png"));
            File.Copy(TestSupport.Data("song.mp3"), Path.Combine(served, "a.mp3"));
            File.Copy(TestSupport.Data("song.mp3"), Path.Combine(served, "b.mp3"));
            File.Copy(TestSupport.Data("clip.srt"), Path.Combine(served, "movie.eng.srt"));
            string movie = Path.Combine(library, "movie.mkv"), other = Path.Combine(library, "other.mkv");
            File.Copy(TestSupport.Data("clip.mkv"), movie);
            File.Copy(TestSupport.Data("clip.mkv"), other);
            HttpListener services = TestSupport.StartServices(served);
            Environment.SetEnvironmentVariable("http_proxy", ((WebProxy)WebRequest.DefaultWebProxy).Address.ToString());
            try
            {
                using (PlayerSupport p = new PlayerSupport(movie))
                {
                    playlistcontrol playlist = p.Get<playlistcontrol>("playlistcontrol1");
                    // The list's entry plays when VLC plays its media (a stream only once it is buffered).
                    Func<bool> playing = () =>
                    {
                        using (VlcMedia media = p.Player.Media)
                            return p.Player.State == VlcState.Playing && media != null && media.Mrl.EndsWith(Path.GetFileName(playlist.current.getFileName()));
                    };
                    Func<string, bool> plays = file => PlayerSupport.WaitFor(() => playlist.current.getFileName() == file && playing(), 15000);
                    Assert.True(plays(movie));
                    p.Click("controlPanel_PauseEvent");
                    Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VlcState.Paused));

                    // J21: the panel finds the subtitles for the playing file; a double-click loads them.
                    int tracks = p.Player.SubtitleTracks.Length;
                    p.Get<ToolStripMenuItem>("menuonlineSubtitlesToolStripMenuItem").PerformClick();
                    SubtitleProperties subtitles = p.Get<OutputWindow>("outputWindow").subsPanel;
                    Assert.True(subtitles.Visible);
                    Assert.Equal("movie.eng.srt", ((Item)Assert.Single(subtitles.norvavioList1.Items)).artist);
                    subtitles.norvavioList1.setPlaying(new Point(10, 5));
                    Assert.True(PlayerSupport.WaitFor(() => p.Player.SubtitleTracks.Length == tracks + 1));

                    // J28: a double-click on the library's second row plays it on the player's tab.
                    VideoLibrary videos = p.Get<VideoLibrary>("videoLibrary1");
                    videos.setFolder(library);
                    p.Click("tabsControl_Tab3Event");
                    videos.norvavioList1.setPlaying(new Point(5, 17 + 8));
                    Assert.True(plays(other));
                    Assert.True(p.Get<OutputWindow>("outputWindow").Visible);

                    // J27: the trailer whose details were opened (the panel's address) plays when
                    // its play button is clicked.
                    AppleTrailers trailers = p.Get<AppleTrailers>("appleTrailers1");
                    string trailer = "http://www.apple.com/trailers/home/media/alpha.mkv";
                    typeof(DXcovers).GetField("trailerURL", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(trailers.Controls[0], trailer);
                    typeof(AppleTrailers).GetMethod("dxCovers_TrailerEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trailers, new object[] { trailers.Controls[0], EventArgs.Empty });
                    Assert.True(plays(trailer));
                    Assert.InRange(p.Player.Length, 1900, 2100);
                    p.Click("controlPanel_StopEvent");

                    // J29: the tuned station's two tracks join the list and play one after the
                    // other; when the last of them starts, two more are fetched and play on.
                    LastFMain lastFM = p.Get<LastFMain>("lastFMain1");
                    p.Click("tabsControl_Tab4Event");
                    int first = playlist.count;
                    lastFM.stationTextBox.Text = "Test Artist";
                    lastFM.tuneButton.PerformClick();
                    Assert.Equal(first + 2, playlist.count);
                    Func<int, bool> playsEntry = index => PlayerSupport.WaitFor(() => playlist.norvavioList1.playingIndex == index && playing(), 15000);
                    Assert.True(playsEntry(first));
                    Assert.StartsWith("http://play.last.fm/", playlist.current.getFileName());
                    Assert.True(playsEntry(first + 1));
                    Assert.Equal(first + 4, playlist.count);
                    Assert.True(playsEntry(first + 2));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", null);
                services.Stop();
            }
        }
    }
}
