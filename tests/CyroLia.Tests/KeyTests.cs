using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CyroLia.Properties;
using Xunit;

namespace CyroLia.Tests
{
    /// <summary>
    /// J25: the keys of keymap.ini drive the player; the settings screen edits them and the
    /// options.
    /// </summary>
    public class KeyTests
    {
        /// <summary>
        /// Hands a key press to the control as Windows Forms does before the control takes it:
        /// through ProcessCmdKey, up the parents to the form's.
        /// </summary>
        internal static void Press(Control target, Keys keys)
        {
            Message msg = Message.Create(target.Handle, 256, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero);
            typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { msg, keys });
            PlayerSupport.Pump(50);
        }

        /// <summary>
        /// Runs show, which opens a modal dialog; answer gets the dialog once it is open.
        /// </summary>
        internal static void WithDialog(Form owner, Action show, Action<Form> answer)
        {
            bool answered = false;
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form != owner && form.Visible && form.Modal && !answered)
                        {
                            answered = true;
                            answer(form);
                            return;
                        }
                    }
                };
                timer.Start();
                show();
            }
            Assert.True(answered);
        }

        [Fact]
        public void TheSettingsScreenChangesAHotkeyAndAnOption()
        {
            using (PlayerSupport p = WindowTests.Open())
            {
                string keymap = Path.Combine(Application.StartupPath, "keymap.ini");
                string[] shipped = File.ReadAllLines(keymap);
                bool musicInfo = Settings.Default.MusicInfo;
                try
                {
                    WithDialog(p.Form, () => p.Click("SettingsStripMenuItem_Click"), form =>
                    {
                        SettingsDialog settings = (SettingsDialog)form;
                        // The Fullscreen row's box takes the key pressed in it.
                        HotKeySet row = (HotKeySet)typeof(HotKeyPanel).GetField("hotKeySet7", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settings.hotKeyPanel);
                        TextBox box = (TextBox)row.Controls[1];
                        Assert.Equal("F", box.Text);
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.G | Keys.Shift) });
                        settings.musicInfoBox.Checked = !musicInfo;
                        ((Button)settings.AcceptButton).PerformClick();
                    });
                    Assert.Contains("Fullscreen = G, Shift", File.ReadAllLines(keymap));
                    Assert.Equal(!musicInfo, Settings.Default.MusicInfo);
                    Assert.Equal(!musicInfo, p.Get<bool>("ainfoConfig"));
                    // The player reads the new key at once; the old one does nothing now.
                    Press(p.Form, Keys.F);
                    Assert.False(p.Get<bool>("fullScreen"));
                    Press(p.Form, Keys.G | Keys.Shift);
                    Assert.True(p.Get<bool>("fullScreen"));
                }
                finally
                {
                    File.WriteAllLines(keymap, shipped);
                    Settings.Default.MusicInfo = musicInfo;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// handleKeys: a mapped key runs its action, an unmapped one nothing; keys typed into a
        /// text box stay there; a Control combination matches as keymap.ini writes it.
        /// </summary>
        [Fact]
        public void KeysRunTheirActionsExceptInATextBox()
        {
            using (PlayerSupport p = WindowTests.Open())
            {
                ControlPanel panel = p.Get<ControlPanel>("controlPanel");
                int volume = panel.getVolume();
                Press(p.Form, Keys.Up);
                Assert.Equal(volume + 5, panel.getVolume());
                Press(p.Form, Keys.F);
                Assert.True(p.Get<bool>("fullScreen"));
                Press(p.Form, Keys.F);
                Assert.False(p.Get<bool>("fullScreen"));

                // Unmapped: F12, and Q without the Control of "Q, Control" (Quit).
                Press(p.Form, Keys.F12);
                Press(p.Form, Keys.Q);
                Assert.Equal(volume + 5, panel.getVolume());
                Assert.False(p.Get<bool>("fullScreen") || p.Form.IsDisposed);

                // Typed into Last.fm's station box, the keys are text.
                WindowTests.ClickButton(p, 3);
                TextBox station = p.Get<LastFMain>("lastFMain1").stationTextBox;
                p.Form.ActiveControl = station;
                Press(station, Keys.F);
                Press(station, Keys.Up);
                Assert.Same(station, p.Form.ActiveControl);
                Assert.False(p.Get<bool>("fullScreen"));
                Assert.Equal(volume + 5, panel.getVolume());

                WindowTests.ClickButton(p, 0);
                Press(p.Form, Keys.Q | Keys.Control);
                Assert.True(p.Form.IsDisposed);
            }
        }

        /// <summary>
        /// A and V with no tracks leave the player as it was; with the clip's two languages A goes
        /// from the one that plays to the other and back, never to "Disable".
        /// </summary>
        [Fact]
        public void TrackKeysDoNothingWithoutTracksAndCycleFromThePlayingOne()
        {
            using (PlayerSupport p = WindowTests.Open())
            {
                Press(p.Form, Keys.A);
                Press(p.Form, Keys.V);
                Assert.False(p.Form.IsDisposed);
            }
            using (PlayerSupport p = new PlayerSupport(TestSupport.Data("clip.mkv")))
            {
                Assert.True(PlayerSupport.WaitFor(() => p.Player.State == VideoLan.VlcState.Playing && p.Player.AudioTrack != -1));
                int first = p.Player.AudioTrack;
                Press(p.Form, Keys.A);
                int second = p.Player.AudioTrack;
                Assert.NotEqual(-1, second);
                Assert.NotEqual(first, second);
                Press(p.Form, Keys.A);
                Assert.Equal(first, p.Player.AudioTrack);
            }
        }

        /// <summary>
        /// keymap.ini's "Return" is the key Mono prints as "Enter": the values match.
        /// </summary>
        [Fact]
        public void AKeyWithTwoNamesMatchesEither()
        {
            using (PlayerSupport p = WindowTests.Open())
                Assert.True((bool)p.Call("handleKeys", new KeyEventArgs(Keys.Enter)));
        }
    }
}
