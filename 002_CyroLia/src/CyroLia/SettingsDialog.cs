/*
 * Shows the hotkey editor in a scrolling panel beside five option check boxes, which are filled
 * from the stored settings when the dialog is built. Nothing is written until OK, whose handler
 * saves the keys and copies every box back before the form closes with DialogResult OK. Cancel
 * closes the dialog and leaves everything stored as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyroLia.Properties;

namespace CyroLia
{
    /// <summary>
    /// The settings screen: the hotkeys of HotKeyPanel and the options the player reads in
    /// loadConfig. OK saves the keys to keymap.ini and the options to the settings.
    /// </summary>
    public class SettingsDialog : Form
    {
        private IContainer components = null;
        private Panel keysPanel;
        internal HotKeyPanel hotKeyPanel;
        internal CheckBox musicInfoBox;
        internal CheckBox albumCoversBox;
        internal CheckBox videoInfoBox;
        internal CheckBox videoCoversBox;
        internal CheckBox subtitlesBox;
        private Button okButton;
        private Button cancelButton;

        public SettingsDialog()
        {
            // The boxes exist only after InitializeComponent, so the stored values are loaded
            // after it.
            InitializeComponent();
            musicInfoBox.Checked = Settings.Default.MusicInfo;
            albumCoversBox.Checked = Settings.Default.AlbumCovers;
            videoInfoBox.Checked = Settings.Default.VideoInfo;
            videoCoversBox.Checked = Settings.Default.VideoCovers;
            subtitlesBox.Checked = Settings.Default.Subtitles;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.keysPanel = new Panel();
            this.hotKeyPanel = new HotKeyPanel();
            this.musicInfoBox = new CheckBox();
            this.albumCoversBox = new CheckBox();
            this.videoInfoBox = new CheckBox();
            this.videoCoversBox = new CheckBox();
            this.subtitlesBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.keysPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // keysPanel
            // 
            this.keysPanel.AutoScroll = true;
            this.keysPanel.Controls.Add(this.hotKeyPanel);
            this.keysPanel.Location = new Point(12, 12);
            this.keysPanel.Name = "keysPanel";
            this.keysPanel.Size = new Size(500, 300);
            this.keysPanel.TabIndex = 0;
            // 
            // hotKeyPanel
            // 
            this.hotKeyPanel.Location = new Point(0, 0);
            this.hotKeyPanel.Name = "hotKeyPanel";
            this.hotKeyPanel.TabIndex = 0;
            // 
            // musicInfoBox
            // 
            this.musicInfoBox.AutoSize = true;
            this.musicInfoBox.Location = new Point(12, 322);
            this.musicInfoBox.Name = "musicInfoBox";
            this.musicInfoBox.TabIndex = 1;
            this.musicInfoBox.Text = "Show music info when a track starts";
            // 
            // albumCoversBox
            // 
            this.albumCoversBox.AutoSize = true;
            this.albumCoversBox.Location = new Point(12, 345);
            this.albumCoversBox.Name = "albumCoversBox";
            this.albumCoversBox.TabIndex = 2;
            this.albumCoversBox.Text = "Show album covers";
            // 
            // videoInfoBox
            // 
            this.videoInfoBox.AutoSize = true;
            this.videoInfoBox.Location = new Point(12, 368);
            this.videoInfoBox.Name = "videoInfoBox";
            this.videoInfoBox.TabIndex = 3;
            this.videoInfoBox.Text = "Show video info when a video starts";
            // 
            // videoCoversBox
            // 
            this.videoCoversBox.AutoSize = true;
            this.videoCoversBox.Location = new Point(12, 391);
            this.videoCoversBox.Name = "videoCoversBox";
            this.videoCoversBox.TabIndex = 4;
            this.videoCoversBox.Text = "Show video covers";
            // 
            // subtitlesBox
            // 
            this.subtitlesBox.AutoSize = true;
            this.subtitlesBox.Location = new Point(12, 414);
            this.subtitlesBox.Name = "subtitlesBox";
            this.subtitlesBox.TabIndex = 5;
            this.subtitlesBox.Text = "Show subtitles when a video starts";
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(356, 440);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(437, 440);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            // 
            // SettingsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(524, 475);
            this.Controls.Add(this.keysPanel);
            this.Controls.Add(this.musicInfoBox);
            this.Controls.Add(this.albumCoversBox);
            this.Controls.Add(this.videoInfoBox);
            this.Controls.Add(this.videoCoversBox);
            this.Controls.Add(this.subtitlesBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.keysPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs from the Click event, before the modal dialog closes with OK.
        /// </summary>
        internal void okButton_Click(object sender, EventArgs e)
        {
            hotKeyPanel.save();
            Settings.Default.MusicInfo = musicInfoBox.Checked;
            Settings.Default.AlbumCovers = albumCoversBox.Checked;
            Settings.Default.VideoInfo = videoInfoBox.Checked;
            Settings.Default.VideoCovers = videoCoversBox.Checked;
            Settings.Default.Subtitles = subtitlesBox.Checked;
            // Persists the copied values; without it they would last only for this run.
            Settings.Default.Save();
        }
    }
}
