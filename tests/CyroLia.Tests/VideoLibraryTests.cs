/*
 * Checks the video library panel. setFolder lists a folder's video files and saves the folder in
 * Settings.Default.LibraryFolder, and a double-click through norvavioList1.setPlaying reports the
 * chosen file by TrailerEvent through chosenFile. Rows reads each row's artist text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CyroLia.Properties;
using Xunit;

namespace CyroLia.Tests
{
    public class VideoLibraryTests
    {
        private static List<string> Rows(VideoLibrary library)
        {
            List<string> rows = new List<string>();
            foreach (Item item in library.norvavioList1.Items)
            {
                rows.Add(item.artist);
            }
            return rows;
        }

        [Fact]
        public void ListsTheVideosOfTheKeptFolderAndPlaysTheDoubleClickedOne()
        {
            string folder = TestSupport.NewFolder();
            // The upper-case .MKV, the reversed copy order and notes.txt show that rows are sorted
            // by name and shown without extension. They also show that .MKV is taken whatever its
            // case and the text file is left out.
            File.Copy(TestSupport.Data("clip.mkv"), Path.Combine(folder, "b clip.MKV"));
            File.Copy(TestSupport.Data("clip.mkv"), Path.Combine(folder, "a clip.mkv"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a video");
            // A separate library sets the folder, so the one shown below can only find it through
            // the saved setting.
            new VideoLibrary().setFolder(folder);

            // The choice is saved: a fresh read of the settings and a new library (the next start) see it.
            Settings.Default.Reload();
            Assert.Equal(folder, Settings.Default.LibraryFolder);
            using (Form form = new Form())
            {
                VideoLibrary library = new VideoLibrary();
                library.Visible = false;
                form.Controls.Add(library);
                form.Show();
                library.Visible = true;
                Assert.Equal(new[] { "a clip", "b clip" }, Rows(library));

                List<string> played = new List<string>();
                library.TrailerEvent += delegate { played.Add(library.chosenFile); };
                // What a double-click on the second row calls.
                library.norvavioList1.setPlaying(new Point(5, 17 + 8));
                // chosenFile is the full path with the file's own name and case, not the row text.
                Assert.Equal(new[] { Path.Combine(folder, "b clip.MKV") }, played);
            }
        }

        [Fact]
        public void AnEmptyOrMissingFolderListsNothing()
        {
            VideoLibrary library = new VideoLibrary();
            string folder = TestSupport.NewFolder();
            File.Copy(TestSupport.Data("clip.mkv"), Path.Combine(folder, "clip.mkv"));
            library.setFolder(folder);
            Assert.Single(Rows(library));

            // An empty folder and a folder that does not exist both leave no rows, without an
            // exception.
            library.setFolder(TestSupport.NewFolder());
            Assert.Empty(Rows(library));
            library.setFolder(Path.Combine(folder, "gone"));
            Assert.Empty(Rows(library));
        }
    }
}
