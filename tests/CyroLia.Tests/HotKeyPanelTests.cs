/*
 * Checks that a HotKeyPanel reads keymap.ini from the start-up folder when it is built, writes its
 * rows back in the same format on save, and takes a new combination from a key press in a row's
 * box. The keymap array is written as the input and then compared line for line with what save
 * produces, so row order matters. The file is deleted before and after the test.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CyroLia.Tests
{
    public class HotKeyPanelTests
    {
        // keymap.ini as HotKeyPanel.save() writes it: one "Label = keys" line per row, keys as KeyData prints them.
        static readonly string[] keymap =
        {
            "Play / Pause = Space", "Stop = S, Control", "Next = N", "Previous = P", "Fullscreen = F, Alt", "Info = I",
            "Playlist = L", "Volume up = Up, Control", "Volume down = Down, Control", "Cycle audio language = A",
            "Cycle subtitles = T", "Cycle aspect ratios = R", "Cycle crop modes = C", "Play file = O, Control",
            "Play folder = O, Shift, Control", "Play DVD = D, Control", "Play audio CD = C, Control",
            "Play web stream = U, Control", "DVD navigation: Up = Up", "DVD navigation: Down = Down",
            "DVD navigation: Left = Left", "DVD navigation: Right = Right", "DVD navigation: Activate = Return",
            "Fastforward = Right, Control", "Rewind = Left, Control", "Quit = F4, Alt"
        };

        /// <summary>
        /// Finds a row by control name. Single throws if no row, or more than one, has that name.
        /// </summary>
        static HotKeySet Row(HotKeyPanel panel, string name)
        {
            return panel.Controls.OfType<HotKeySet>().Single(row => row.Name == name);
        }

        [Fact]
        public void KeymapLoadsEditsAndSavesBack()
        {
            string file = Path.Combine(Application.StartupPath, "keymap.ini");
            try
            {
                // No keymap.ini yet: an empty one is made and the rows have no keys.
                File.Delete(file);
                // Building a panel with no file present must create one, which the next assertion
                // finds empty.
                Assert.Equal("", Row(new HotKeyPanel(), "hotKeySet2").getKeys());
                Assert.Empty(File.ReadAllLines(file));

                File.WriteAllLines(file, keymap);
                HotKeyPanel panel = new HotKeyPanel();
                Assert.Equal("S, Control", Row(panel, "hotKeySet2").getKeys());
                // Control numbers do not follow line order: hotKeySet26 holds Return from the 23rd
                // line, and hotKeySet10 holds Volume up from the 8th.
                Assert.Equal("Return", Row(panel, "hotKeySet26").getKeys());
                Assert.Equal("F4, Alt", Row(panel, "hotKeySet21").getKeys());
                panel.save();
                Assert.Equal(keymap, File.ReadAllLines(file));

                // Keys pressed in a row's box replace its keys.
                TextBox box = Row(panel, "hotKeySet10").Controls.OfType<TextBox>().Single();
                KeyEventArgs press = new KeyEventArgs(Keys.Add | Keys.Shift);
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { press });
                // The handler sets SuppressKeyPress, so the press does not become text in the box.
                Assert.True(press.SuppressKeyPress);
                panel.save();
                // Index 7 is the Volume up line, so the edited row is saved in its own place with
                // the modifier after the key.
                Assert.Equal("Volume up = Add, Shift", File.ReadAllLines(file)[7]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
