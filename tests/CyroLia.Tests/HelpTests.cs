/*
 * Drives the help menu of an opened player window. The visit item is checked by putting a stub
 * folder first on PATH and pointing BROWSER_LOG at a fresh file, then waiting until the stub has
 * logged the address it got. The update check runs against a local HTTP listener that serves
 * version.txt from a temporary folder, and the about box is read and closed through a dialog
 * helper.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J26 help: visiting the website through the browser, the update check, the about box.
    /// </summary>
    public class HelpTests
    {
        [Fact]
        public void VisitOpensTheSiteInTheBrowser()
        {
            // Mono's Process.Start(url) hands the address to the xdg-open found on PATH.
            string browser = Path.GetFullPath(Path.Combine(TestSupport.Data(""), "..", "..", "stubs", "Browser"));
            string log = Path.Combine(TestSupport.NewFolder(), "opened.txt");
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepending puts the stub ahead of any other opener of the same name on PATH.
            Environment.SetEnvironmentVariable("PATH", browser + Path.PathSeparator + path);
            Environment.SetEnvironmentVariable("BROWSER_LOG", log);
            try
            {
                using (PlayerSupport p = WindowTests.Open())
                {
                    p.Click("visitToolStripMenuItem_Click");
                    // The stub runs as another process, so the log is polled until it has content
                    // instead of being read at once.
                    Assert.True(PlayerSupport.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Length > 0));
                    Assert.Equal(new string[] { "http://www.norvavio.org/" }, File.ReadAllLines(log));
                }
            }
            finally
            {
                // PATH and BROWSER_LOG are process-wide, so they are restored even when an
                // assertion throws.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("BROWSER_LOG", null);
            }
        }

        /// <summary>
        /// The update service answers with the newest version: newer, the running one, or no
        /// answer at all.
        /// </summary>
        [Fact]
        public void TheUpdateCheckSaysWhetherANewerVersionExists()
        {
            string folder = TestSupport.NewFolder();
            HttpListener services = TestSupport.StartServices(folder);
            try
            {
                using (PlayerSupport p = WindowTests.Open())
                {
                    // The file is rewritten between calls, so each check reads the listener's
                    // current answer. The trailing newline must not reach the message.
                    File.WriteAllText(Path.Combine(folder, "version.txt"), "9.9.9\n");
                    Assert.Equal("Version 9.9.9 is available at http://www.norvavio.org/", p.Call("checkUpdates"));
                    File.WriteAllText(Path.Combine(folder, "version.txt"), "0.5.6");
                    Assert.Equal("You have the newest version (0.5.6).", p.Call("checkUpdates"));
                    // A stopped listener makes the next request fail. The finally block stops it
                    // as well for runs that throw before this line.
                    services.Stop();
                    Assert.StartsWith("The update check failed: ", (string)p.Call("checkUpdates"));

                    string caption = null;
                    KeyTests.WithDialog(p.Form, () => p.Click("aboutToolStripMenuItem_Click"), box =>
                    {
                        caption = box.Text;
                        box.Close();
                    });
                    Assert.Equal("About Norvavio", caption);
                }
            }
            finally
            {
                services.Stop();
            }
        }
    }
}
