/*
 * Lists the top-level video files of the folder stored in Settings.Default.LibraryFolder in an
 * embedded norvavioList and reports the played row through TrailerEvent. fill rebuilds both the
 * private path list and the list's rows from that setting; it runs whenever the control becomes
 * visible and after a folder is picked through the label's dialog. Both collections are filled in
 * the same sorted order, so a row index also selects that row's full path. setLook only swaps in
 * images from another list.
 */
namespace CyroLia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CyroLia.Properties;

    /// <summary>
    /// Lists the video files of the library folder kept in the settings; a double-click on a row
    /// raises TrailerEvent with chosenFile set to that file.
    /// </summary>
    public class VideoLibrary : UserControl
    {
        // The extensions of the open dialog's "Video files" filter.
        private static readonly string[] videoTypes = { ".asf", ".avi", ".divx", ".dv", ".flv", ".gxf", ".m1v", ".m2v",
            ".m2ts", ".m4v", ".mkv", ".mov", ".mp2", ".mp4", ".mpeg", ".mpeg1", ".mpeg2", ".mpeg4", ".mpg", ".mts", ".mxf",
            ".ogg", ".ogm", ".ogv", ".ogx", ".ps", ".rm", ".rmvb", ".ts", ".vob", ".wmv" };

        private IContainer components = null;
        internal norvavioList norvavioList1;
        private Label folderLabel;
        private FolderBrowserDialog folderDialog;
        /// <summary>
        /// Full paths in the same order as norvavioList1's rows, so a row index is also an index
        /// into this list.
        /// </summary>
        private List<string> files = new List<string>();
        /// <summary>
        /// Starts empty, so chosenFile returns "" until a row has been played.
        /// </summary>
        private string chosen = "";

        public event TrailerEventDelegate TrailerEvent;

        public VideoLibrary()
        {
            this.InitializeComponent();
            // Until the form hands over the playlist's look, rows are drawn on blank images.
            this.norvavioList1.playlistGDI1.playImage = new Bitmap(1, 1);
            this.norvavioList1.playlistGDI1.selectImage = new Bitmap(1, 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.norvavioList1 = new norvavioList();
            this.folderLabel = new Label();
            this.folderDialog = new FolderBrowserDialog();
            base.SuspendLayout();
            this.norvavioList1.BackColor = Color.Black;
            this.norvavioList1.BackgroundImageLayout = ImageLayout.Stretch;
            this.norvavioList1.Dock = DockStyle.Fill;
            this.norvavioList1.Location = new Point(0, 20);
            this.norvavioList1.Name = "norvavioList1";
            this.norvavioList1.Size = new Size(450, 399);
            this.norvavioList1.TabIndex = 1;
            this.norvavioList1.PlayEvent += new norvavioList.PlayEventDelegate(this.norvavioList1_PlayEvent);
            this.folderLabel.BackColor = Color.Black;
            this.folderLabel.Cursor = Cursors.Hand;
            this.folderLabel.Dock = DockStyle.Top;
            this.folderLabel.ForeColor = Color.FromArgb(137, 143, 162);
            this.folderLabel.Location = new Point(0, 0);
            this.folderLabel.Name = "folderLabel";
            this.folderLabel.Size = new Size(450, 20);
            this.folderLabel.TabIndex = 0;
            this.folderLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.folderLabel.Click += new EventHandler(this.folderLabel_Click);
            this.folderDialog.Description = "The video library folder";
            this.folderDialog.ShowNewFolderButton = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            base.Controls.Add(this.norvavioList1);
            base.Controls.Add(this.folderLabel);
            base.Name = "VideoLibrary";
            base.Size = new Size(450, 419);
            base.VisibleChanged += new EventHandler(this.VideoLibrary_VisibleChanged);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The file of the row last double-clicked.
        /// </summary>
        public string chosenFile
        {
            get { return this.chosen; }
        }

        /// <summary>
        /// Takes the playlist's background and row images.
        /// </summary>
        internal void setLook(norvavioList playlist)
        {
            this.norvavioList1.BackgroundImage = playlist.BackgroundImage;
            this.norvavioList1.playlistGDI1.playImage = playlist.playlistGDI1.playImage;
            this.norvavioList1.playlistGDI1.selectImage = playlist.playlistGDI1.selectImage;
        }

        /// <summary>
        /// Keeps the folder in the settings and lists its videos.
        /// </summary>
        public void setFolder(string folder)
        {
            // Saved before fill because fill reads the folder back from the settings rather than
            // from the argument.
            Settings.Default.LibraryFolder = folder;
            Settings.Default.Save();
            this.fill();
        }

        private void fill()
        {
            string folder = Settings.Default.LibraryFolder;
            // Both collections are cleared first, so an empty setting or a folder that no longer
            // exists ends with no rows instead of the previous ones.
            this.files.Clear();
            this.norvavioList1.Items.Clear();
            if (folder.Length > 0 && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    // The extension is lowercased first, so "Clip.MKV" matches ".mkv". A file with
                    // no extension gives "" and is skipped.
                    if (Array.IndexOf(videoTypes, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    {
                        this.files.Add(file);
                    }
                }
            }
            // Sorted before any rows are added, so the two collections keep the same order; for
            // example, "b.avi" and "A.mkv" become A, then b.
            this.files.Sort(StringComparer.CurrentCultureIgnoreCase);
            foreach (string file in this.files)
            {
                // Only the file name is shown, so "x.avi" and "x.mkv" look the same in the list
                // but still map to different paths.
                this.norvavioList1.Items.Add(new Item(Path.GetFileNameWithoutExtension(file), "", ""));
            }
            this.folderLabel.Text = folder.Length > 0 ? folder : "Click to choose the video library folder";
            this.norvavioList1.updateScroller();
            this.norvavioList1.playlistGDI1.Invalidate();
        }

        private void folderLabel_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the setting and the list unchanged.
            if (this.folderDialog.ShowDialog() == DialogResult.OK)
            {
                this.setFolder(this.folderDialog.SelectedPath);
            }
        }

        private void VideoLibrary_VisibleChanged(object sender, EventArgs e)
        {
            // The folder is read again each time the tab is shown, so new files appear.
            if (base.Visible)
            {
                this.fill();
            }
        }

        private void norvavioList1_PlayEvent(object sender, EventArgs e)
        {
            // chosen is set before the event is raised, so handlers that read chosenFile get this
            // row's path.
            this.chosen = this.files[this.norvavioList1.playingIndex];
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            TrailerEventDelegate handler = this.TrailerEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        public delegate void TrailerEventDelegate(object sender, EventArgs e);
    }
}
