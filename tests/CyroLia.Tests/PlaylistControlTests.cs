/*
 * Exercises playlistcontrol the way the user and the player drive it: stepping through entries
 * with and without repeat and shuffle, removing entries, saving and loading m3u lists, dragging
 * rows, and the LastFM event. Most tests place the control in a shown form through Shown. They
 * press rows by calling the inner views' protected mouse handlers through Mouse, and read back
 * what the rows display through Rows. The PlayEvent and LastFMEvent handlers record
 * norvavioList1.playingIndex at the moment each event fires, so the recorded lists give the order
 * in which entries started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CyroLia.Tests
{
    public class PlaylistControlTests
    {
        /// <summary>
        /// Three sample files: an mp3 whose tags give its row text, and a video and a subtitle file
        /// whose rows both show the bare name "clip".
        /// </summary>
        private static readonly string[] files = { TestSupport.Data("song.mp3"), TestSupport.Data("clip.mkv"), TestSupport.Data("clip.srt") };

        // Rows are 17 pixels high; y = 17 * row + 8 is inside the row.
        private static void Mouse(Control control, string method, int y)
        {
            // Calls the protected handler by name through reflection, so no real input is needed;
            // the press is always the left button, one click, at x 5.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0) });
        }

        /// <summary>
        /// The form is shown before any entry is added, and the playlist fills the 300 by 500 form.
        /// </summary>
        private static playlistcontrol Shown(Form form, params string[] entries)
        {
            playlistcontrol playlist = new playlistcontrol();
            playlist.Dock = DockStyle.Fill;
            form.Size = new System.Drawing.Size(300, 500);
            form.Controls.Add(playlist);
            form.Show();
            foreach (string entry in entries)
            {
                playlist.add(entry);
            }
            return playlist;
        }

        // The rows' text, with the time after a "|". (TagLib estimates the sample mp3's length short.)
        private static List<string> Rows(playlistcontrol playlist, bool time = false)
        {
            // Each row's display text lives in the item's artist field; with time set, the item's
            // time is joined after a bar, so an entry with no known length ends in a bare "|".
            return playlist.norvavioList1.Items.Cast<Item>().Select(item => item.artist + (time ? "|" + item.time : "")).ToList();
        }

        [Fact]
        public void DoubleClickNextAndPreviousWalkTheListWithRepeatAndShuffle()
        {
            using (Form form = new Form())
            {
                playlistcontrol playlist = Shown(form, files);
                Assert.Equal(new[] { "Test Artist - Test Title", "clip", "clip" }, Rows(playlist));
                Assert.Equal(new[] { "clip|0:02", "clip|" }, Rows(playlist, true).Skip(1));
                List<int> played = new List<int>();
                playlist.PlayEvent += delegate { played.Add(playlist.norvavioList1.playingIndex); };

                // y 25 lies in row 1 (17 to 34), so the double-click starts files[1] and PlayEvent
                // records 1.
                Mouse(playlist.norvavioList1.playlistGDI1, "OnMouseDoubleClick", 17 + 8);
                Assert.Equal(files[1], playlist.current.getFileName());
                Assert.True(playlist.next());
                // Without repeat, next on the last row returns false and starts nothing, so played
                // gains no entry; the third previous below stops at row 0 the same way.
                Assert.False(playlist.next());
                Assert.True(playlist.previous());
                Assert.True(playlist.previous());
                Assert.False(playlist.previous());
                // Four starts: the double-click, one next and two previous calls; the calls that
                // returned false add nothing.
                Assert.Equal(new[] { 1, 2, 1, 0 }, played);
                Assert.Equal(0, playlist.norvavioList1.playingIndex);

                // With repeat on the list wraps: previous from row 0 goes to row 2, and next from
                // row 2 goes back to row 0.
                playlist.plControl1.repeatState = PlControl.ButtonState.ACTIVE;
                Assert.True(playlist.previous());
                Assert.True(playlist.next());
                Assert.Equal(new[] { 2, 0 }, played.GetRange(4, 2));

                // ACTIVEHOVER counts as shuffle on just as ACTIVE does; each shuffled next must
                // land on a row other than the current one.
                playlist.plControl1.shuffleState = PlControl.ButtonState.ACTIVEHOVER;
                for (int i = 0; i < 20; i++)
                {
                    int before = playlist.norvavioList1.playingIndex;
                    Assert.True(playlist.next());
                    Assert.NotEqual(before, playlist.norvavioList1.playingIndex);
                }
                // The 6 starts before shuffle plus 20 shuffled ones.
                Assert.Equal(26, played.Count);
            }
        }

        [Fact]
        public void RemovingThePlayingEntryOrSelectedRowsKeepsRowsAndEntriesTogether()
        {
            using (Form form = new Form())
            {
                playlistcontrol playlist = Shown(form, files);
                playlist.play(1);
                // Removing the playing entry clears the playing mark and current rather than
                // moving them to a neighbour.
                playlist.remove(1);
                Assert.Equal(2, playlist.count);
                Assert.Equal(-1, playlist.norvavioList1.playingIndex);
                Assert.Null(playlist.current);

                playlist.add(files[1]);
                // The list is now mp3, srt, mkv; play(2) starts the re-added mkv, and removing row
                // 0 shifts it to row 1 while current stays on that file.
                playlist.play(2);
                playlist.remove(0);
                Assert.Equal(files[1], playlist.current.getFileName());
                Assert.Equal(1, playlist.norvavioList1.playingIndex);

                // The remove button removes the selected rows.
                ((Item)playlist.norvavioList1.Items[0]).selected = true;
                ((Item)playlist.norvavioList1.Items[1]).selected = true;
                // Rows 0 and 1 (the srt and the playing mkv) are selected; the mp3 added after
                // them is unselected and must survive.
                playlist.add(files[0]);
                // The button is put in its PRESSED state by hand so that the release at y 0 acts
                // as a click on remove.
                playlist.plControl1.removeState = PlControl.ButtonState.PRESSED;
                Mouse(playlist.plControl1, "OnMouseUp", 0);
                Assert.Equal(new[] { "Test Artist - Test Title" }, Rows(playlist));
                // With the playing row gone, next still starts the only row left.
                Assert.True(playlist.next());
                Assert.Equal(files[0], playlist.current.getFileName());
            }
        }

        [Fact]
        public void SaveThenLoadGivesTheSameList()
        {
            string folder = TestSupport.NewFolder();
            string path = Path.Combine(folder, "list.m3u");
            using (Form form = new Form())
            {
                // The list mixes a tagged file, a stream URL with no file behind it and a subtitle
                // file, so the saved list must keep rows that have no tags or length.
                playlistcontrol playlist = Shown(form, files[0], "http://radio.invalid/stream", files[2]);
                // A tracks entry whose artist holds a comma and whose title holds " - ", with a
                // length of 185 seconds shown as 3:05; these must come back unchanged from the
                // saved list.
                playlist.add(new tracks("An, Artist", "A - Title", 185, "http://radio.invalid/a.mp3", "Album", "", ""));
                playlist.save(path);
                List<string> saved = Rows(playlist, true);

                // The extra entry checks that load replaces the list rather than appending to it.
                playlist.add(files[1]);
                playlist.load(path);
                Assert.Equal(saved, Rows(playlist, true));
                Assert.Equal(new[] { "http://radio.invalid/stream|", "clip|", "An, Artist - A - Title|3:05" }, saved.Skip(1));
                // Row 3 plays the tracks entry's URL, not its display text.
                playlist.play(3);
                Assert.Equal("http://radio.invalid/a.mp3", playlist.current.getFileName());
                playlist.play(0);
                Assert.Equal(files[0], playlist.current.getFileName());

                // A plain list's paths are taken from its folder, and the rows from the files' tags.
                File.Copy(files[0], Path.Combine(folder, "song.mp3"));
                // A bare relative name with no extended info, resolved against the list file's
                // folder.
                File.WriteAllLines(path, new[] { "song.mp3" });
                playlist.load(path);
                Assert.Equal(new[] { "Test Artist - Test Title" }, Rows(playlist));
            }
        }

        [Fact]
        public void DragMovesTheSelectedRowAndThePlayingMarkStaysOnItsFile()
        {
            using (Form form = new Form())
            {
                playlistcontrol playlist = Shown(form, files);
                Control rows = playlist.norvavioList1.playlistGDI1;
                playlist.play(0);

                // Row 0 dropped below the last row.
                Mouse(rows, "OnMouseDown", 8);
                // y 76 is row 4, past the third and last row, so row 0 is dropped at the end of
                // the list.
                Mouse(rows, "OnMouseMove", 17 * 4 + 8);
                Mouse(rows, "OnMouseUp", 17 * 4 + 8);
                // The playing mark follows its file from row 0 to row 2.
                Assert.Equal(2, playlist.norvavioList1.playingIndex);
                Assert.Equal(files[0], playlist.current.getFileName());

                // Row 1 dropped on row 0.
                Mouse(rows, "OnMouseDown", 17 + 8);
                // The list is now mkv, srt, mp3; row 1 (the srt) is dropped on row 0.
                Mouse(rows, "OnMouseMove", 8);
                Mouse(rows, "OnMouseUp", 8);
                Assert.Equal(files[0], playlist.current.getFileName());
                Assert.Equal(new[] { "clip", "clip", "Test Artist - Test Title" }, Rows(playlist));
                // Previous from row 2 reaching the mkv shows that the srt went to the front and
                // the mkv to row 1.
                Assert.True(playlist.previous());
                Assert.Equal(files[1], playlist.current.getFileName());
            }
        }

        [Fact]
        public void LastFMEventFiresWhenTheLastLastFMEntryStarts()
        {
            // No form is needed here, since play is called directly.
            playlistcontrol playlist = new playlistcontrol();
            playlist.add(files[0]);
            playlist.add(new tracks("A", "One", 100, "http://radio.invalid/1.mp3", "", "", ""));
            playlist.add(new tracks("A", "Two", 100, "http://radio.invalid/2.mp3", "", "", ""));
            playlist.add(files[1]);
            List<int> fetched = new List<int>();
            playlist.LastFMEvent += delegate { fetched.Add(playlist.norvavioList1.playingIndex); };
            for (int i = 0; i < 4; i++)
            {
                playlist.play(i);
            }
            // Rows 0 to 3 are started in turn, and only row 2, the last tracks entry, raises the
            // event.
            Assert.Equal(new[] { 2 }, fetched);

            playlist.add(new tracks("A", "Three", 100, "http://radio.invalid/3.mp3", "", "", ""));
            // Once another tracks entry follows it, row 2 is no longer the last one, and starting
            // it again raises nothing.
            playlist.play(2);
            Assert.Equal(new[] { 2 }, fetched);
        }
    }
}
