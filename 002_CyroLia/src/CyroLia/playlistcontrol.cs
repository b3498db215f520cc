namespace CyroLia
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The playlist panel: PlControl's buttons over the rows of norvavioList. Row i of the list
    /// shows entry i of trackList; the playing mark is the row's Item.playing flag.
    /// </summary>
    public class playlistcontrol : UserControl
    {
        private IContainer components = null;
        internal PlControl plControl1;
        internal norvavioList norvavioList1;
        private OpenFileDialog addDialog;
        private OpenFileDialog loadDialog;
        private SaveFileDialog saveDialog;
        private List<tracks> trackList = new List<tracks>();
        private Random random = new Random();

        public event PlayEventDelegate PlayEvent;

        public event LastFMEventDelegate LastFMEvent;

        public playlistcontrol()
        {
            this.InitializeComponent();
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
            this.plControl1 = new PlControl();
            this.norvavioList1 = new norvavioList();
            this.addDialog = new OpenFileDialog();
            this.loadDialog = new OpenFileDialog();
            this.saveDialog = new SaveFileDialog();
            base.SuspendLayout();
            this.plControl1.Dock = DockStyle.Top;
            this.plControl1.Location = new Point(0, 0);
            this.plControl1.Name = "plControl1";
            this.plControl1.Size = new Size(245, 91);
            this.plControl1.TabIndex = 0;
            this.plControl1.AddEvent += new PlControl.AddEventDelegate(this.plControl1_AddEvent);
            this.plControl1.RemoveEvent += new PlControl.RemoveEventDelegate(this.plControl1_RemoveEvent);
            this.plControl1.SaveEvent += new PlControl.SaveEventDelegate(this.plControl1_SaveEvent);
            this.plControl1.LoadEvent += new PlControl.LoadEventDelegate(this.plControl1_LoadEvent);
            this.norvavioList1.BackgroundImageLayout = ImageLayout.Stretch;
            this.norvavioList1.Dock = DockStyle.Fill;
            this.norvavioList1.Location = new Point(0, 91);
            this.norvavioList1.Name = "norvavioList1";
            this.norvavioList1.Size = new Size(245, 328);
            this.norvavioList1.TabIndex = 1;
            this.norvavioList1.PlayEvent += new norvavioList.PlayEventDelegate(this.norvavioList1_PlayEvent);
            this.norvavioList1.DragEvent += new norvavioList.DragEventDelegate(this.norvavioList1_DragEvent);
            this.addDialog.Multiselect = true;
            this.addDialog.Filter = "All files | *.*";
            this.loadDialog.Filter = "Playlists (*.m3u) | *.m3u";
            this.saveDialog.Filter = "Playlists (*.m3u) | *.m3u";
            this.saveDialog.DefaultExt = "m3u";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.norvavioList1);
            base.Controls.Add(this.plControl1);
            base.Name = "playlistcontrol";
            base.Size = new Size(245, 419);
            base.ResumeLayout(false);
        }

        public int count
        {
            get { return this.trackList.Count; }
        }

        /// <summary>
        /// The playing entry, or null when no row is marked playing.
        /// </summary>
        internal tracks current
        {
            get
            {
                int index = this.norvavioList1.playingIndex;
                return index < 0 ? null : this.trackList[index];
            }
        }

        /// <summary>
        /// Adds a file, with the artist, title and length of its tags when it has both an artist
        /// and a title, else under its file name; anything that is not a file is a stream address.
        /// </summary>
        public void add(string fileName)
        {
            string artist = fileName;
            string title = "";
            int length = 0;
            if (File.Exists(fileName))
            {
                artist = Path.GetFileNameWithoutExtension(fileName);
                try
                {
                    using (TagLib.File file = TagLib.File.Create(fileName))
                    {
                        if (!String.IsNullOrEmpty(file.Tag.FirstPerformer) && !String.IsNullOrEmpty(file.Tag.Title))
                        {
                            artist = file.Tag.FirstPerformer;
                            title = file.Tag.Title;
                        }
                        length = (int)Math.Round(file.Properties.Duration.TotalSeconds);
                    }
                }
                catch (Exception)
                {
                    // TagLib throws more than its own exceptions for a broken file (a plain
                    // Exception for a bad .mkv); such a file is listed under its name.
                }
            }
            this.add(new tracks(artist, title, length, fileName));
        }

        /// <summary>
        /// Adds an entry as it is, e.g. a Last.fm track.
        /// </summary>
        internal void add(tracks track)
        {
            this.trackList.Add(track);
            this.norvavioList1.Items.Add(new Item(track.getTags(), track.getTrack(), track.getDurationSec() > 0 ? track.getDuration() : ""));
            this.changed();
        }

        public void remove(int index)
        {
            this.trackList.RemoveAt(index);
            this.norvavioList1.Items.RemoveAt(index);
            this.changed();
        }

        /// <summary>
        /// Marks the entry playing and raises PlayEvent; LastFMEvent follows when it is the last
        /// Last.fm entry of the list.
        /// </summary>
        public void play(int index)
        {
            this.norvavioList1.playingIndex = index;
            this.norvavioList1.Invalidate(true);
            PlayEventDelegate handler = this.PlayEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
            if (!this.trackList[index].isLastFM())
            {
                return;
            }
            for (int i = index + 1; i < this.trackList.Count; i++)
            {
                if (this.trackList[i].isLastFM())
                {
                    return;
                }
            }
            LastFMEventDelegate lastFM = this.LastFMEvent;
            if (lastFM != null)
            {
                lastFM(this, new EventArgs());
            }
        }

        /// <summary>
        /// Plays the next entry: another one at random with shuffle on, else the one below,
        /// wrapping to the top with repeat on. Returns false, playing nothing, at the end.
        /// </summary>
        public bool next()
        {
            return this.step(1);
        }

        public bool previous()
        {
            return this.step(-1);
        }

        private bool step(int direction)
        {
            int index = this.norvavioList1.playingIndex;
            if (this.trackList.Count == 0)
            {
                return false;
            }
            // The toggles are on in PlControl's ACTIVE, ACTIVEHOVER and ACTIVEPRESSED states.
            if (this.plControl1.shuffleState >= PlControl.ButtonState.ACTIVE && this.trackList.Count > 1)
            {
                int other = this.random.Next(index < 0 ? this.trackList.Count : this.trackList.Count - 1);
                index = index >= 0 && other >= index ? other + 1 : other;
            }
            else
            {
                index += direction;
                if (index < 0 || index >= this.trackList.Count)
                {
                    if (this.plControl1.repeatState < PlControl.ButtonState.ACTIVE)
                    {
                        return false;
                    }
                    index = direction > 0 ? 0 : this.trackList.Count - 1;
                }
            }
            this.play(index);
            return true;
        }

        /// <summary>
        /// Writes the list as an extended .m3u: each entry's length and tags, then its address.
        /// </summary>
        public void save(string path)
        {
            List<string> lines = new List<string>();
            lines.Add("#EXTM3U");
            foreach (tracks track in this.trackList)
            {
                lines.Add("#EXTINF:" + track.getDurationSec() + "," + track.getTags());
                lines.Add(track.getFileName());
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        /// <summary>
        /// Replaces the list with an .m3u's entries; paths are taken from the playlist's folder.
        /// An entry without #EXTINF is added as a file.
        /// </summary>
        public void load(string path)
        {
            string[] lines = File.ReadAllLines(path);
            this.trackList.Clear();
            this.norvavioList1.Items.Clear();
            string info = null;
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.StartsWith("#EXTINF:"))
                {
                    info = text.Substring(8);
                }
                else if (text.Length > 0 && !text.StartsWith("#"))
                {
                    string fileName = text.Contains("://") ? text : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), text);
                    if (info == null)
                    {
                        this.add(fileName);
                        continue;
                    }
                    int comma = info.IndexOf(',');
                    string tags = info.Substring(comma + 1);
                    int dash = tags.IndexOf(" - ");
                    int length;
                    Int32.TryParse(info.Substring(0, Math.Max(comma, 0)), NumberStyles.Integer, CultureInfo.InvariantCulture, out length);
                    this.add(new tracks(dash < 0 ? tags : tags.Substring(0, dash), dash < 0 ? "" : tags.Substring(dash + 3), length, fileName));
                    info = null;
                }
            }
            this.changed();
        }

        private void changed()
        {
            this.norvavioList1.updateScroller();
            this.norvavioList1.Invalidate(true);
        }

        private void norvavioList1_PlayEvent(object sender, EventArgs e)
        {
            this.play(this.norvavioList1.playingIndex);
        }

        /// <summary>
        /// Moves the selected rows, in their order, before the row they were dropped on; the
        /// playing flag moves with its Item.
        /// </summary>
        private void norvavioList1_DragEvent(object sender, EventArgs e)
        {
            int to = this.norvavioList1.dragToIndex;
            ArrayList moved = this.norvavioList1.SelectedItems;
            List<tracks> movedTracks = new List<tracks>();
            for (int i = moved.Count - 1; i >= 0; i--)
            {
                int index = ((Item)moved[i]).Index;
                if (index < to)
                {
                    to--;
                }
                movedTracks.Insert(0, this.trackList[index]);
                this.trackList.RemoveAt(index);
                this.norvavioList1.Items.RemoveAt(index);
            }
            this.trackList.InsertRange(to, movedTracks);
            this.norvavioList1.Items.InsertRange(to, moved);
            this.changed();
        }

        private void plControl1_AddEvent(object sender, EventArgs e)
        {
            if (this.addDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in this.addDialog.FileNames)
                {
                    this.add(fileName);
                }
            }
        }

        private void plControl1_RemoveEvent(object sender, EventArgs e)
        {
            ArrayList selected = this.norvavioList1.SelectedItems;
            for (int i = selected.Count - 1; i >= 0; i--)
            {
                this.remove(((Item)selected[i]).Index);
            }
        }

        private void plControl1_SaveEvent(object sender, EventArgs e)
        {
            if (this.saveDialog.ShowDialog() == DialogResult.OK)
            {
                this.save(this.saveDialog.FileName);
            }
        }

        private void plControl1_LoadEvent(object sender, EventArgs e)
        {
            if (this.loadDialog.ShowDialog() == DialogResult.OK)
            {
                this.load(this.loadDialog.FileName);
            }
        }

        public delegate void PlayEventDelegate(object sender, EventArgs e);

        public delegate void LastFMEventDelegate(object sender, EventArgs e);
    }
}
