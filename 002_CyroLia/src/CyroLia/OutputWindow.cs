using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace CyroLia
{
	/// <summary>
	/// The player's screen. VLC draws into backPanel's handle; the visualization covers it while
	/// audio plays, and the info, adjustment, equalizer and subtitle panels are shown over the
	/// bottom of it when the form asks. A .rar handed to openRar is opened with rarControl: a
	/// stored one raises PlayEvent so the form plays compressedFile, an extracted one raises
	/// RAREvent. Both are raised with the RarControl as sender.
	/// </summary>
	public class OutputWindow : UserControl
	{
		#region Variables

		internal RarControl rarControl = new RarControl();

		/// <summary>
		/// The panel showPanel showed last; null once hidePanels has hidden them.
		/// </summary>
		internal Control shownPanel;

		#endregion

		#region Constructor

		public OutputWindow()
		{
			InitializeComponent();
			rarControl.NoExtractionEvent += new RarControl.NoExtractionEventDelegate(rarControl_NoExtractionEvent);
			rarControl.ExtractionCompleteEvent += new RarControl.ExtractionCompleteEventDelegate(rarControl_ExtractionCompleteEvent);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Shows one of the panels across the bottom of the window, in place of any other. Its
		/// anchors keep it there when the window is resized.
		/// </summary>
		internal void showPanel(Control panel)
		{
			hidePanels();
			panel.SetBounds(0, Height - panel.Height, Width, panel.Height);
			panel.Show();
			shownPanel = panel;
		}

		internal void hidePanels()
		{
			musicInfoPanel.Hide();
			videoInfoPanel.Hide();
			videoProperties.Hide();
			equalizer.Hide();
			subsPanel.Hide();
			shownPanel = null;
		}

		/// <summary>
		/// The visualization the form has set up covers the video while audio plays.
		/// </summary>
		internal void showVisualization()
		{
			visualization.Show();
			visualization.start();
		}

		internal void hideVisualization()
		{
			visualization.stop();
			visualization.Hide();
		}

		/// <summary>
		/// RarControl cuts its paths at backslashes, so the archive is named the Windows way
		/// (MONO_IOMAP resolves it here).
		/// </summary>
		public void openRar(string fileName)
		{
			rarControl.OpenRarFile(fileName.Replace('/', '\\'));
		}

		/// <summary>
		/// The file VLC plays for a stored archive's compressedFile: the archive itself, whose
		/// first file VLC reads in place. The ":file-rar=" volume list is dropped.
		/// </summary>
		internal static string rarMedia(string compressedFile)
		{
			int tail = compressedFile.IndexOf(" :file-rar=");
			string archive = tail < 0 ? compressedFile : compressedFile.Substring(0, tail);
			return archive.Replace('\\', Path.DirectorySeparatorChar);
		}

		#endregion

		#region Events

		private void rarControl_NoExtractionEvent(object sender, EventArgs e)
		{
			if(PlayEvent != null)
			{
				PlayEvent(rarControl, new EventArgs());
			}
		}

		/// <summary>
		/// The extracted folder is handed on as if it had been dropped on the window.
		/// </summary>
		private void rarControl_ExtractionCompleteEvent(object sender, EventArgs e)
		{
			if(RAREvent != null)
			{
				DataObject data = new DataObject(DataFormats.FileDrop, new string[] { rarControl.compressedFile });
				RAREvent(rarControl, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			}
		}

		public delegate void RAREventDelegate(object sender, DragEventArgs e);

		public event RAREventDelegate RAREvent;

		public delegate void PlayEventDelegate(object sender, EventArgs e);

		public event PlayEventDelegate PlayEvent;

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
		internal Panel backPanel;
		internal MusicInfoPanel musicInfoPanel;
		internal VideoInfoPanel videoInfoPanel;
		internal VideoProperties videoProperties;
		internal EqualizerProperties equalizer;
		internal SubtitleProperties subsPanel;
		internal VisualizationControl visualization;

		/// <summary>
		/// Controls added first lie on top: the panels, then the visualization, then backPanel.
		/// </summary>
		private void InitializeComponent()
		{
			this.backPanel = new System.Windows.Forms.Panel();
			this.musicInfoPanel = new CyroLia.MusicInfoPanel();
			this.videoInfoPanel = new CyroLia.VideoInfoPanel();
			this.videoProperties = new CyroLia.VideoProperties();
			this.equalizer = new CyroLia.EqualizerProperties();
			this.subsPanel = new CyroLia.SubtitleProperties();
			this.visualization = new CyroLia.VisualizationControl();
			this.SuspendLayout();
			// 
			// backPanel
			// 
			this.backPanel.BackColor = System.Drawing.Color.Black;
			this.backPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backPanel.Location = new System.Drawing.Point(0, 0);
			this.backPanel.Name = "backPanel";
			this.backPanel.Size = new System.Drawing.Size(450, 419);
			this.backPanel.TabIndex = 0;
			// 
			// musicInfoPanel
			// 
			this.musicInfoPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.musicInfoPanel.Name = "musicInfoPanel";
			this.musicInfoPanel.Visible = false;
			// 
			// videoInfoPanel
			// 
			this.videoInfoPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.videoInfoPanel.Name = "videoInfoPanel";
			this.videoInfoPanel.Visible = false;
			// 
			// videoProperties
			// 
			this.videoProperties.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.videoProperties.Name = "videoProperties";
			this.videoProperties.Visible = false;
			// 
			// equalizer
			// 
			this.equalizer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.equalizer.Name = "equalizer";
			this.equalizer.Visible = false;
			// 
			// subsPanel
			// 
			this.subsPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.subsPanel.Name = "subsPanel";
			this.subsPanel.Visible = false;
			// 
			// visualization
			// 
			this.visualization.Dock = System.Windows.Forms.DockStyle.Fill;
			this.visualization.Name = "visualization";
			this.visualization.Visible = false;
			// 
			// OutputWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.musicInfoPanel);
			this.Controls.Add(this.videoInfoPanel);
			this.Controls.Add(this.videoProperties);
			this.Controls.Add(this.equalizer);
			this.Controls.Add(this.subsPanel);
			this.Controls.Add(this.visualization);
			this.Controls.Add(this.backPanel);
			this.Name = "OutputWindow";
			this.Size = new System.Drawing.Size(450, 419);
			this.ResumeLayout(false);
		}

		#endregion

		#endregion
	}
}
