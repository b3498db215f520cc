/*
 * Exercises the Last.fm client classes against a local service started by
 * TestSupport.StartServices. Two session classes of the same name in different namespaces must
 * each get a key that the service issued. Tuning a LastFMain on a shown form must raise one track
 * per served file and fetch more on request. With the service stopped, both sessions are null, no
 * tracks arrive, and error boxes appear that a timer closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace CyroLia.Tests
{
    public class LastFmTests
    {
        [Fact]
        public void SessionKeysAreTheOnesTheServiceIssued()
        {
            HttpListener services = TestSupport.StartServices(TestSupport.NewFolder());
            try
            {
                // One LFMAnom is in the global namespace and the other in WindowsApplication4.
                // Each must get its own issued key.
                string key = new LFMAnom().getSession();
                string key2 = new WindowsApplication4.LFMAnom().getSession();
                Assert.Contains(key, Services.LastFm.Sessions);
                Assert.Contains(key2, Services.LastFm.Sessions);
                Assert.NotEqual(key, key2);
            }
            finally
            {
                services.Stop();
            }
        }

        [Fact]
        public void TuningInRaisesOneLastFmTrackPerServedFileAndFetchesMore()
        {
            string folder = TestSupport.NewFolder();
            File.Copy(TestSupport.Data("song.mp3"), Path.Combine(folder, "a.mp3"));
            File.Copy(TestSupport.Data("song.mp3"), Path.Combine(folder, "b song.mp3"));
            HttpListener services = TestSupport.StartServices(folder);
            try
            {
                using (Form form = new Form())
                {
                    List<tracks> raised = new List<tracks>();
                    LastFMain lastFM = Tune(form, "Test Artist", raised);

                    Assert.Equal(2, raised.Count);
                    Assert.EndsWith("/a.mp3", raised[0].getFileName());
                    // The space in the served file name comes back percent-encoded in the stream
                    // address.
                    Assert.EndsWith("/b%20song.mp3", raised[1].getFileName());
                    foreach (tracks t in raised)
                    {
                        Assert.True(t.isLastFM());
                        Assert.StartsWith("http://play.last.fm/stream/", t.getFileName());
                        Assert.Equal("Test Artist", t.getArtist());
                        Assert.Equal("Test Title", t.getTrack());
                        Assert.Equal("Test Album", t.getAlbum());
                    }
                    // the stream address serves the file
                    Assert.Equal(File.ReadAllBytes(TestSupport.Data("song.mp3")), new WebClient().DownloadData(raised[1].getFileName()));

                    lastFM.getNextTracks();
                    // Raised grows by the two tracks of the second fetch, not by all four, so
                    // trackList holds only the latest fetch when the event fires.
                    Assert.Equal(4, raised.Count);
                }
            }
            finally
            {
                services.Stop();
            }
        }

        [Fact]
        public void WithTheServiceStoppedNoSessionAndNoTracks()
        {
            // Starting the service and stopping it at once leaves nothing answering, so every
            // request fails.
            TestSupport.StartServices(TestSupport.NewFolder()).Stop();
            List<string> dialogs = new List<string>();
            // The error boxes are modal and block the calls that show them. A timer ticking inside
            // their message loops closes them and records each caption.
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += delegate { CloseDialogs(dialogs); };
            closer.Start();
            using (Form form = new Form())
            {
                Assert.Null(new LFMAnom().getSession());
                Assert.Null(new WindowsApplication4.LFMAnom().getSession());
                List<tracks> raised = new List<tracks>();
                Tune(form, "Test Artist", raised).getNextTracks();
                closer.Stop();

                Assert.Empty(raised);
                // Exactly three boxes open across the two session calls, the tune and the extra
                // fetch, and each is titled Error.
                Assert.Equal(3, dialogs.Count);
                Assert.All(dialogs, text => Assert.Equal("Error", text));
            }
        }

        static LastFMain Tune(Form form, string station, List<tracks> raised)
        {
            LastFMain lastFM = new LastFMain();
            // The handler copies trackList each time the event fires, so raised keeps the tracks
            // of every fetch in order.
            lastFM.UpdateListEvent += delegate { foreach (tracks t in lastFM.trackList) raised.Add(t); };
            form.Controls.Add(lastFM);
            form.Show();
            lastFM.stationTextBox.Text = station;
            // Tuning completes within the click, so the tracks are already raised when Tune
            // returns.
            lastFM.tuneButton.PerformClick();
            return lastFM;
        }

        /// <summary>
        /// Closes the open message boxes (every form but the test's own), keeping their captions.
        /// </summary>
        static void CloseDialogs(List<string> captions)
        {
            // The open forms are copied first because closing a form changes Application.OpenForms
            // during the loop.
            foreach (Form f in new List<Form>(System.Linq.Enumerable.OfType<Form>(Application.OpenForms)))
            {
                // Only modal forms are closed, which leaves the test's own shown form open.
                if (f.Modal)
                {
                    captions.Add(f.Text);
                    f.Close();
                }
            }
        }
    }
}
