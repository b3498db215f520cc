using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using CookComputing.XmlRpc;

namespace CyroLia
{
	/// <summary>
	/// Skinned panel of online subtitles, drawn from skin coordinates like VideoProperties. It asks
	/// the subtitle service for the subtitles of a media file and lists them in norvavioList1; a
	/// double-clicked row is downloaded beside the media file and LoadSubtitleEvent is raised with
	/// subtitleFile naming it.
	/// </summary>
	public class SubtitleProperties : PropertiesPanel
	{
		#region Variables

		/// <summary>
		/// The subtitle file last downloaded, for the LoadSubtitleEvent listener.
		/// </summary>
		internal string subtitleFile;

		private string mediaFile;
		private string token;
		private ISubtitleService service;

		private Image subtitleIcon;

		#endregion

		#region Constructor

		public SubtitleProperties()
		{
			InitializeComponent();

			titleString = "Online subtitles";

			// The list's row pictures come with the skin; these stand in until then.
			norvavioList1.playlistGDI1.playImage = new Bitmap(1,1);
			norvavioList1.playlistGDI1.selectImage = new Bitmap(1,1);

			// Rows with a picture show their downloads and rating too.
			subtitleIcon = new Bitmap(16, 12);
			using(Graphics g = Graphics.FromImage(subtitleIcon))
			using(Pen pen = new Pen(Color.FromArgb(137, 143, 162)))
			{
				g.DrawRectangle(pen, 0, 0, 15, 11);
				g.DrawLine(pen, 3, 7, 12, 7);
				g.DrawLine(pen, 5, 9, 10, 9);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Logs in to the subtitle service and lists the subtitles it has for the media file, searched
		/// by its name and size. A failure or an empty search is said in the list.
		/// </summary>
		public void searchSubtitles(string fileName)
		{
			mediaFile = fileName;
			ArrayList items = new ArrayList();
			try
			{
				service = XmlRpcProxyGen.Create<ISubtitleService>();
				token = check(service.LogIn("", "", "en", "CyroLia")).token;

				SubtitleQuery query = new SubtitleQuery();
				query.tag = Path.GetFileName(fileName);
				query.moviebytesize = new FileInfo(fileName).Length.ToString();
				SubtitleReply reply = check(service.SearchSubtitles(token, new SubtitleQuery[] { query }));

				foreach(SubtitleData found in reply.data)
				{
					Item item = new Item(found.SubFileName, "", found.SubLanguageID);
					item.downloads = found.SubDownloadsCnt;
					item.rating = found.SubRating;
					item.id = found.IDSubtitleFile;
					item.image = (Bitmap)subtitleIcon;
					items.Add(item);
				}
				if(items.Count == 0)
				{
					items.Add(new Item("No subtitles found", "", ""));
				}
			}
			catch(Exception ex)
			{
				items.Add(new Item(ex.Message, "", ""));
			}

			norvavioList1.Items = items;
			norvavioList1.updateScroller();
			norvavioList1.playlistGDI1.Invalidate();
		}

		private static SubtitleReply check(SubtitleReply reply)
		{
			if(reply.status == null || !reply.status.StartsWith("200"))
			{
				throw new Exception("Subtitle service: " + reply.status);
			}
			return reply;
		}

		/// <summary>
		/// The list fills the panel below the title.
		/// </summary>
		private void layoutList()
		{
			int top = contentTop;
			norvavioList1.SetBounds(6, top, Math.Max(0, Width - 12), Math.Max(0, Height - top - 6));
		}


		#endregion

		#region Events

		private void SubtitleProperties_Resize(object sender, EventArgs e)
		{
			layoutList();
			Invalidate();
		}

		/// <summary>
		/// The skin's title position may come after the height, so the list is placed again when
		/// the panel is shown.
		/// </summary>
		private void SubtitleProperties_VisibleChanged(object sender, EventArgs e)
		{
			layoutList();
		}

		/// <summary>
		/// A double-clicked subtitle is downloaded beside the media file under its own name. The
		/// message rows have no id and do nothing.
		/// </summary>
		private void norvavioList1_PlayEvent(object sender, EventArgs e)
		{
			int index = norvavioList1.playingIndex;
			if(index < 0 || ((Item)norvavioList1.Items[index]).id == null)
			{
				return;
			}

			Item item = (Item)norvavioList1.Items[index];
			try
			{
				SubtitleReply reply = check(service.DownloadSubtitles(token, new string[] { item.id }));
				string path = Path.Combine(Path.GetDirectoryName(mediaFile), Path.GetFileName(item.artist));
				// The service sends the file gzipped, in base64.
				using(GZipStream zip = new GZipStream(new MemoryStream(Convert.FromBase64String(reply.data[0].data)), CompressionMode.Decompress))
				using(FileStream output = File.Create(path))
				{
					zip.CopyTo(output);
				}
				subtitleFile = path;
			}
			catch(Exception ex)
			{
				norvavioList1.Items = new ArrayList(new Item[] { new Item(ex.Message, "", "") });
				norvavioList1.playlistGDI1.Invalidate();
				return;
			}

			if(LoadSubtitleEvent != null)
			{
				LoadSubtitleEvent(this, new EventArgs());
			}
		}

		public delegate void LoadSubtitleEventDelegate(object sender, EventArgs e);

		public event LoadSubtitleEventDelegate LoadSubtitleEvent;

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
		internal norvavioList norvavioList1;

		private void InitializeComponent()
		{
			this.norvavioList1 = new CyroLia.norvavioList();
			this.SuspendLayout();
			// 
			// norvavioList1
			// 
			this.norvavioList1.BackColor = System.Drawing.Color.Transparent;
			this.norvavioList1.Location = new System.Drawing.Point(6, 24);
			this.norvavioList1.Name = "norvavioList1";
			this.norvavioList1.Size = new System.Drawing.Size(360, 94);
			this.norvavioList1.TabIndex = 0;
			this.norvavioList1.PlayEvent += new CyroLia.norvavioList.PlayEventDelegate(this.norvavioList1_PlayEvent);
			// 
			// SubtitleProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.norvavioList1);
			this.Name = "SubtitleProperties";
			this.Size = new System.Drawing.Size(372, 124);
			this.Resize += new System.EventHandler(this.SubtitleProperties_Resize);
			this.VisibleChanged += new System.EventHandler(this.SubtitleProperties_VisibleChanged);
			this.ResumeLayout(false);
		}

		#endregion

		#endregion
	}
}
