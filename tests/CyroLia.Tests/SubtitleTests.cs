/*
 * Drives the subtitle panel's search and load against a local HTTP service that
 * TestSupport.StartServices runs over a temporary folder, with this process's web requests routed
 * through it. Each test fills the served folder and calls searchSubtitles with a media path. It
 * then reads the rows of norvavioList1 and double-clicks a row through setPlaying, to see whether
 * LoadSubtitleEvent fires and which file it leaves beside the media.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace CyroLia.Tests
{
    public class SubtitleTests
    {
        [Fact]
        public void SearchListsTheMatchesAndADoubleClickLoadsOne()
        {
            // Only movie.eng.srt and movie.fra.srt share the media's base name "movie".
            // other.eng.srt shows that a file of another name is not listed, so the search yields
            // two rows with eng first.
            string served = TestSupport.NewFolder();
            File.Copy(TestSupport.Data("clip.srt"), Path.Combine(served, "movie.eng.srt"));
            File.WriteAllText(Path.Combine(served, "movie.fra.srt"), "1\r\n00:00:00,000 --> 00:00:01,000\r\nBonjour\r\n");
            File.Copy(TestSupport.Data("clip.srt"), Path.Combine(served, "other.eng.srt"));
            string media = Path.Combine(TestSupport.NewFolder(), "movie.mkv");
            File.Copy(TestSupport.Data("clip.mkv"), media);
            HttpListener services = TestSupport.StartServices(served);
            try
            {
                using (Form form = new Form())
                {
                    SubtitleProperties panel = Show(form);
                    string loaded = null;
                    // Captures subtitleFile when the event fires, so the assertion sees the path
                    // the panel reported at that moment.
                    panel.LoadSubtitleEvent += delegate { loaded = panel.subtitleFile; };
                    panel.searchSubtitles(media);

                    Assert.Equal(2, panel.norvavioList1.Items.Count);
                    Item fra = (Item)panel.norvavioList1.Items[1];
                    Assert.Equal("movie.fra.srt", fra.artist);
                    Assert.Equal("fra", fra.time);
                    Assert.Equal("0", fra.downloads);
                    Assert.Equal("0.0", fra.rating);
                    Assert.Equal("eng", ((Item)panel.norvavioList1.Items[0]).time);

                    // a double-click on the second row
                    panel.norvavioList1.setPlaying(new Point(10, 17 + 5));
                    string written = Path.Combine(Path.GetDirectoryName(media), "movie.fra.srt");
                    Assert.Equal(written, loaded);
                    Assert.Equal(File.ReadAllBytes(Path.Combine(served, "movie.fra.srt")), File.ReadAllBytes(written));

                    // After the load, a fresh search reports downloads "1" for the fra entry,
                    // which had "0" before.
                    panel.searchSubtitles(media);
                    Assert.Equal("1", ((Item)panel.norvavioList1.Items[1]).downloads);
                }
            }
            finally
            {
                // Stopped in finally so the listener does not outlive a failed assertion.
                services.Stop();
            }
        }

        [Fact]
        public void NoMatchOrNoServiceListsNoSubtitle()
        {
            string served = TestSupport.NewFolder();
            File.Copy(TestSupport.Data("clip.srt"), Path.Combine(served, "other.eng.srt"));
            HttpListener services = TestSupport.StartServices(served);
            using (Form form = new Form())
            {
                SubtitleProperties panel = Show(form);
                bool loaded = false;
                panel.LoadSubtitleEvent += delegate { loaded = true; };
                panel.searchSubtitles(TestSupport.Data("clip.mkv"));
                // With no file named after clip.mkv, the panel shows one placeholder row whose id
                // is null, and double-clicking it raises no load.
                Item row = (Item)Assert.Single(panel.norvavioList1.Items);
                Assert.Equal("No subtitles found", row.artist);
                Assert.Null(row.id);

                panel.norvavioList1.setPlaying(new Point(10, 5));
                Assert.False(loaded);

                // With the listener stopped, the search still yields one null-id row, but its text
                // differs from the no-match message, so a failed request is told apart from an
                // empty result.
                services.Stop();
                panel.searchSubtitles(TestSupport.Data("clip.mkv"));
                row = (Item)Assert.Single(panel.norvavioList1.Items);
                Assert.Null(row.id);
                Assert.NotEqual("No subtitles found", row.artist);
            }
        }

        static SubtitleProperties Show(Form form)
        {
            SubtitleProperties panel = new SubtitleProperties();
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }
    }
}
