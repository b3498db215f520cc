using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace CyroLia
{
	/// <summary>
	/// The Last.fm radio tab. Tuning in to an artist or tag station takes a session from LFMAnom and
	/// fetches the station's XSPF playlist with it. Each fetch fills trackList with Last.fm tracks
	/// entries and raises UpdateListEvent for the form to add them to the playlist.
	/// </summary>
	public class LastFMain : UserControl
	{
		#region Variables

		/// <summary>
		/// The tracks of the last fetch.
		/// </summary>
		internal ArrayList trackList = new ArrayList();

		private string session;
		private string station;

		private const string playlistURL = "http://ws.audioscrobbler.com/radio/xspf.php";
		private const string xspf = "http://xspf.org/ns/0/";

		#endregion

		#region Constructor

		public LastFMain()
		{
			InitializeComponent();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Fetches the next part of the tuned station's playlist. The form asks for it when the
		/// playlist has played its last Last.fm track; before a session is had it does nothing.
		/// </summary>
		public void getNextTracks()
		{
			if(session == null)
			{
				return;
			}

			XmlDocument playlist = new XmlDocument();
			try
			{
				using(WebClient client = new WebClient())
				{
					playlist.Load(new MemoryStream(client.DownloadData(playlistURL + "?sk=" + session + "&station=" + Uri.EscapeDataString(station))));
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			XmlNamespaceManager ns = new XmlNamespaceManager(playlist.NameTable);
			ns.AddNamespace("x", xspf);
			trackList = new ArrayList();
			foreach(XmlNode track in playlist.SelectNodes("/x:playlist/x:trackList/x:track", ns))
			{
				// XSPF gives the duration in milliseconds.
				int duration;
				int.TryParse(getText(track, "duration", ns), out duration);
				trackList.Add(new tracks(getText(track, "creator", ns), getText(track, "title", ns), duration / 1000, getText(track, "location", ns),
					getText(track, "album", ns), getText(track, "image", ns), getText(track, "info", ns)));
			}

			if(trackList.Count > 0 && UpdateListEvent != null)
			{
				UpdateListEvent(this, new EventArgs());
			}
		}

		private static string getText(XmlNode track, string name, XmlNamespaceManager ns)
		{
			XmlNode node = track.SelectSingleNode("x:" + name, ns);
			return node == null ? "" : node.InnerText;
		}

		#endregion

		#region Events

		/// <summary>
		/// An artist station plays the artist and similar artists, a tag station the tag. A failed
		/// session was already reported by LFMAnom, so nothing is fetched then.
		/// </summary>
		private void tuneButton_Click(object sender, EventArgs e)
		{
			string name = stationTextBox.Text.Trim();
			if(name.Length == 0)
			{
				return;
			}

			station = tagRadioButton.Checked ? "lastfm://globaltags/" + name : "lastfm://artist/" + name + "/similarartists";
			session = new LFMAnom().getSession();
			getNextTracks();
		}

		public delegate void UpdateListEventDelegate(object sender, EventArgs e);

		public event UpdateListEventDelegate UpdateListEvent;

		#endregion

		#region Code

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private IContainer components = null;
		private Label stationLabel;
		internal TextBox stationTextBox;
		private RadioButton artistRadioButton;
		internal RadioButton tagRadioButton;
		internal Button tuneButton;

		private void InitializeComponent()
		{
			this.stationLabel = new System.Windows.Forms.Label();
			this.stationTextBox = new System.Windows.Forms.TextBox();
			this.artistRadioButton = new System.Windows.Forms.RadioButton();
			this.tagRadioButton = new System.Windows.Forms.RadioButton();
			this.tuneButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// stationLabel
			// 
			this.stationLabel.AutoSize = true;
			this.stationLabel.Location = new System.Drawing.Point(12, 12);
			this.stationLabel.Name = "stationLabel";
			this.stationLabel.Text = "Last.fm radio: an artist or a tag";
			// 
			// stationTextBox
			// 
			this.stationTextBox.Location = new System.Drawing.Point(12, 32);
			this.stationTextBox.Name = "stationTextBox";
			this.stationTextBox.Size = new System.Drawing.Size(220, 20);
			this.stationTextBox.TabIndex = 0;
			// 
			// artistRadioButton
			// 
			this.artistRadioButton.AutoSize = true;
			this.artistRadioButton.Checked = true;
			this.artistRadioButton.Location = new System.Drawing.Point(12, 58);
			this.artistRadioButton.Name = "artistRadioButton";
			this.artistRadioButton.TabIndex = 1;
			this.artistRadioButton.TabStop = true;
			this.artistRadioButton.Text = "Artist";
			// 
			// tagRadioButton
			// 
			this.tagRadioButton.AutoSize = true;
			this.tagRadioButton.Location = new System.Drawing.Point(120, 58);
			this.tagRadioButton.Name = "tagRadioButton";
			this.tagRadioButton.TabIndex = 2;
			this.tagRadioButton.Text = "Tag";
			// 
			// tuneButton
			// 
			this.tuneButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.tuneButton.Location = new System.Drawing.Point(238, 30);
			this.tuneButton.Name = "tuneButton";
			this.tuneButton.Size = new System.Drawing.Size(75, 23);
			this.tuneButton.TabIndex = 3;
			this.tuneButton.Text = "Tune in";
			this.tuneButton.Click += new System.EventHandler(this.tuneButton_Click);
			// 
			// LastFMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ForeColor = System.Drawing.Color.FromArgb(137, 143, 162);
			this.Controls.Add(this.stationLabel);
			this.Controls.Add(this.stationTextBox);
			this.Controls.Add(this.artistRadioButton);
			this.Controls.Add(this.tagRadioButton);
			this.Controls.Add(this.tuneButton);
			this.Name = "LastFMain";
			this.Size = new System.Drawing.Size(450, 419);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#endregion
	}
}
