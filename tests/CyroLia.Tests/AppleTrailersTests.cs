using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using VideoLan;
using Xunit;

namespace CyroLia.Tests
{
    public class AppleTrailersTests
    {
        const string Media = "http://www.apple.com/trailers/home/media/";

        [Fact]
        public void TrailersTab_LoadsPosters_OpensDetails_PlaysTheChosenTrailer()
        {
            // Two trailers: the sample clip under two names, each with a poster of its own.
            string folder = TestSupport.NewFolder();
            string cache = Path.Combine(Application.StartupPath, "cache");
            // Remembered so that cleanup removes the cache folder only when this test caused it to
            // be created.
            bool hadCache = Directory.Exists(cache);
            // The posters are cached beside the test host: start without them, leave it as it was.
            string[] cached = { "alpha.png", "Falpha.png", "beta.jpg", "Fbeta.jpg" };
            // Names with the F prefix are the full-size copies and plain names the halved ones.
            // Deleting them first means the size checks read files that the wall has just written;
            // File.Delete on a missing file does nothing.
            if (hadCache)
                foreach (string poster in cached)
                    File.Delete(Path.Combine(cache, poster));
            foreach (string poster in new string[] { "alpha.png", "beta.jpg" })
            {
                // Each poster gets a clip with its base name, so alpha.png pairs with alpha.mkv
                // and beta.jpg with beta.mkv.
                File.Copy(TestSupport.Data("clip.mkv"), Path.Combine(folder, Path.ChangeExtension(poster, ".mkv")));
                using (Bitmap image = new Bitmap(60, 90))
                {
                    using (Graphics g = Graphics.FromImage(image))
                        g.Clear(Color.SteelBlue);
                    // The format follows the extension, so a real PNG and a real JPEG are served.
                    image.Save(Path.Combine(folder, poster), poster.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
                }
            }

            HttpListener services = TestSupport.StartServices(folder);
            Form form = new Form();
            try
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(0, 0);
                form.ClientSize = new Size(640, 400);
                AppleTrailers trailers = new AppleTrailers();
                trailers.Dock = DockStyle.Fill;
                // Added hidden, so the covers start only when the control turns visible after
                // form.Show.
                trailers.Visible = false;
                form.Controls.Add(trailers);
                // The covers are taken as the first child of AppleTrailers; the cast throws if
                // that changes.
                DXcovers covers = (DXcovers)trailers.Controls[0];
                bool finished = false;
                covers.FinishedEvent += delegate { finished = true; };
                object played = null;
                // Records the sender so the test can check that AppleTrailers itself raised the
                // event, and only after the play button.
                trailers.TrailerEvent += delegate(object sender, EventArgs e) { played = sender; };
                form.Show();
                // The tab is shown: the covers start. The pointer rests mid-window, where the wall stays put.
                trailers.Visible = true;
                Cursor.Position = form.PointToScreen(new Point(320, 200));
                Assert.True(Pump(() => finished, 30000), "FinishedEvent");

                // Both posters came through the feed and were saved, full size and halved.
                using (Image full = Image.FromFile(Path.Combine(cache, "Falpha.png")))
                    Assert.Equal(new Size(60, 90), full.Size);
                using (Image small = Image.FromFile(Path.Combine(cache, "beta.jpg")))
                    Assert.Equal(new Size(30, 45), small.Size);

                // The same camera as the covers' at rest, to find where things are on the screen.
                Common3D c3d = new Common3D();
                c3d.initW = c3d.width = covers.Width;
                c3d.initH = c3d.height = covers.Height;
                // The copy gets its own device on the covers' window; only its viewport and
                // transforms are used, to project points.
                c3d.InitializeDevice(covers.Handle, covers.Width, covers.Height);
                c3d.SetUpCamera();

                // Just above the first cover there is none: nothing opens.
                Click(covers, ScreenPoint(c3d, new Vector3(0.45f, 1.45f, 0.0f)));
                // With a condition that never holds, Pump is a plain 500 ms wait with messages
                // flowing, long enough for a wrong click to have set a stream address.
                Pump(() => false, 500);
                Assert.Null(trailers.getStreamURL());

                // The first cover (upper row, first column, at the top left) opens its details.
                Point first = ScreenPoint(c3d, new Vector3(0.45f, 0.625f, 0.0f));
                // With a 640-wide window the point must land left of about 160 and above about
                // 200, which shows the projection matches the wall's layout; the message prints
                // the point if it does not.
                Assert.True(first.X < covers.Width / 4 && first.Y < covers.Height / 2, first.ToString());
                Click(covers, first);
                Assert.True(Pump(() => trailers.getStreamURL() != null, 10000), "details");
                Assert.Equal(Media + "alpha.mkv", trailers.getStreamURL());
                Assert.Null(played);

                // The panels slide 5 units down to rest; then the play button plays the trailer.
                Pump(() => false, 2500);
                CustomVertex.PositionNormalTextured[] info, text, play, cover;
                // play[0] and play[3] are taken as opposite corners of the play button. For
                // example, corners at (a, b) and (c, d) give the centre ((a+c)/2, (b+d)/2), moved
                // 5 down for the slide.
                c3d.changeInfoSize(out info, out text, out play, out cover);
                Click(covers, ScreenPoint(c3d, new Vector3((play[0].X + play[3].X) / 2, (play[0].Y + play[3].Y) / 2 - 5.0f, play[0].Z)));
                Assert.Same(trailers, played);
                Assert.Equal(Media + "alpha.mkv", trailers.getStreamURL());

                // VLC plays that address, reaching the stand-in through http_proxy as the program does.
                Environment.SetEnvironmentVariable("http_proxy", ((WebProxy)WebRequest.DefaultWebProxy).Address.ToString());
                using (VideoLanClient vlc = new VideoLanClient("--no-video-title-show"))
                using (VlcMediaListPlayer player = vlc.NewMediaListPlayer())
                {
                    player.Load(vlc.NewMedia(trailers.getStreamURL()));
                    player.Play();
                    // Playing alone is not enough: a Time above zero shows the stream actually
                    // advanced.
                    Assert.True(Pump(() => player.State == VlcState.Playing && player.Time > 0, 10000), player.State.ToString());
                    Assert.InRange(player.Length, 1900, 2100);
                    player.Stop();
                }
            }
            finally
            {
                // Cleared first so the proxy setting does not carry over to other tests in the
                // process.
                Environment.SetEnvironmentVariable("http_proxy", null);
                Cursor.Position = Point.Empty;
                form.Dispose();
                services.Stop();
                // Only the four poster names are removed. Directory.Delete without recursion
                // throws if anything else is left in the folder.
                if (Directory.Exists(cache))
                {
                    foreach (string poster in cached)
                        File.Delete(Path.Combine(cache, poster));
                    if (!hadCache)
                        Directory.Delete(cache);
                }
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheWallIsBuiltWhenTheFirstPosterFails()
        {
            // The feed's first poster is no image; the second cover still opens its trailer.
            string folder = TestSupport.NewFolder();
            string cache = Path.Combine(Application.StartupPath, "cache");
            bool hadCache = Directory.Exists(cache);
            // Created up front. Because cleanup removes only beta's two files, the folder can be
            // deleted only if the failing alpha poster left nothing in it.
            Directory.CreateDirectory(cache);
            foreach (string name in new string[] { "alpha", "beta" })
                File.Copy(TestSupport.Data("clip.mkv"), Path.Combine(folder, name + ".mkv"));
            // Text served under a poster name, so the first poster fails to load as an image.
            File.WriteAllText(Path.Combine(folder, "alpha.png"), "no image");
            using (Bitmap image = new Bitmap(60, 90))
                image.Save(Path.Combine(folder, "beta.jpg"), ImageFormat.Jpeg);
            HttpListener services = TestSupport.StartServices(folder);
            Form form = new Form();
            try
            {
                form.ClientSize = new Size(640, 400);
                // DXcovers is used on its own here, and init after Show starts it in place of the
                // tab's visibility.
                DXcovers covers = new DXcovers();
                covers.Dock = DockStyle.Fill;
                form.Controls.Add(covers);
                bool finished = false;
                covers.FinishedEvent += delegate { finished = true; };
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(0, 0);
                form.Show();
                covers.init();
                Cursor.Position = form.PointToScreen(new Point(320, 200));
                Assert.True(Pump(() => finished, 30000), "FinishedEvent");
                Common3D c3d = new Common3D();
                c3d.initW = c3d.width = covers.Width;
                c3d.initH = c3d.height = covers.Height;
                c3d.InitializeDevice(covers.Handle, covers.Width, covers.Height);
                c3d.SetUpCamera();
                // Taken as where the second cover lies: the first cover's column at 0.45, but
                // lower than the first cover's 0.625.
                Click(covers, ScreenPoint(c3d, new Vector3(0.45f, -0.94f, 0.0f)));
                Assert.True(Pump(() => covers.getStreamURL() != null, 10000), "details");
                Assert.Equal(Media + "beta.mkv", covers.getStreamURL());
            }
            finally
            {
                Cursor.Position = Point.Empty;
                form.Dispose();
                services.Stop();
                File.Delete(Path.Combine(cache, "beta.jpg"));
                File.Delete(Path.Combine(cache, "Fbeta.jpg"));
                if (!hadCache)
                    Directory.Delete(cache);
                Directory.Delete(folder, true);
            }
        }

        static Point ScreenPoint(Common3D c3d, Vector3 world)
        {
            // Projects with an identity world matrix through the device's view, projection and
            // viewport. The depth in Z is dropped and the casts truncate to whole pixels.
            Vector3 p = Vector3.Project(world, c3d.device.Viewport, c3d.device.Transform.Projection, c3d.device.Transform.View, Matrix.Identity);
            return new Point((int)p.X, (int)p.Y);
        }

        /// <summary>
        /// A left click where the pointer rests: the press and the release at that window point.
        /// </summary>
        static void Click(Control control, Point at)
        {
            // One click, with no wheel movement, at the given window point.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
            foreach (string name in new string[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        static bool Pump(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets paints, timers and handlers run on this thread during the wait;
                // the 10 ms sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked again after the loop, so the result is the condition's own and not merely
            // whether the time ran out.
            return done();
        }
    }
}
