using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// The rules of the playlist view (norvavioList over PlaylistGDI) that the playlist and the panels rest on.
    /// Rows are 17 pixels high; row i spans Y in (17 i, 17 i + 17].
    /// </summary>
    public class PlaylistViewTests
    {
        static norvavioList Filled(Form form, int count)
        {
            norvavioList list = new norvavioList();
            list.Size = new Size(200, 300);
            for (int i = 0; i < count; i++)
                list.Items.Add(new Item("artist " + i, "title " + i, "0:0" + i));
            form.Controls.Add(list);
            form.Show();
            Application.DoEvents();
            return list;
        }

        /// <summary>
        /// Holds or lets go of Ctrl in Mono's X11 keyboard state, which Control.ModifierKeys reads.
        /// </summary>
        static void Ctrl(bool down)
        {
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            state[(int)Keys.ControlKey] = (byte)(down ? 0x80 : 0);
        }

        static int Row(int index)
        {
            return index * 17 + 8;
        }

        [Fact]
        public void PlainClickSelectsOneRowAndDoubleClickPlaysIt()
        {
            using (Form form = new Form())
            {
                norvavioList list = Filled(form, 4);
                int plays = 0;
                list.PlayEvent += delegate { plays++; };
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(1));
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 10, Row(1));
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(2));
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 10, Row(2));
                ArrayList selected = list.SelectedItems;
                Assert.Single(selected);
                Assert.Equal(2, ((Item)selected[0]).Index);
                // Ctrl-click adds a row and a second Ctrl-click on it takes it away again.
                Ctrl(true);
                try
                {
                    CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(0));
                    Assert.Equal(2, list.SelectedItems.Count);
                    CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(2));
                }
                finally
                {
                    Ctrl(false);
                }
                Assert.Equal(0, ((Item)list.SelectedItems[0]).Index);
                Assert.Single(list.SelectedItems);

                Assert.Equal(-1, list.playingIndex);
                CBarTests.Mouse(list.playlistGDI1, "MouseDoubleClick", 10, Row(3));
                Assert.Equal(3, list.playingIndex);
                Assert.Equal(1, plays);
                // A double-click below the rows clears the playing row and starts nothing.
                CBarTests.Mouse(list.playlistGDI1, "MouseDoubleClick", 10, Row(6));
                Assert.Equal(-1, list.playingIndex);
                Assert.Equal(1, plays);
            }
        }

        [Fact]
        public void DragGivesTheDropIndexOnce()
        {
            using (Form form = new Form())
            {
                norvavioList list = Filled(form, 4);
                int drags = 0;
                list.DragEvent += delegate { drags++; };
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(0));
                CBarTests.Mouse(list.playlistGDI1, "MouseMove", 10, Row(2));
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 10, Row(2));
                Assert.Equal(1, drags);
                Assert.Equal(2, list.dragToIndex);
                Assert.Equal(-1, list.dragToIndex);

                // Past the last row the drop index is the end of the list; a release on the pressed row is no drag.
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(1));
                CBarTests.Mouse(list.playlistGDI1, "MouseMove", 10, Row(8));
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 10, Row(8));
                Assert.Equal(4, list.dragToIndex);
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(1));
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 10, Row(1));
                Assert.Equal(2, drags);
                // Nor is a press moved within its own row, or the plain click on another row after it.
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(0));
                CBarTests.Mouse(list.playlistGDI1, "MouseMove", 12, Row(0) + 2);
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 12, Row(0) + 2);
                CBarTests.Mouse(list.playlistGDI1, "MouseDown", 10, Row(2));
                CBarTests.Mouse(list.playlistGDI1, "MouseUp", 10, Row(2));
                Assert.Equal(2, drags);
            }
        }
    }
}
