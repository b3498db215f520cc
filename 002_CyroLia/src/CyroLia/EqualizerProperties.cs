using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MyTrackBar = cbar.CBar;

namespace CyroLia
{
	/// <summary>
	/// Skinned equalizer panel, drawn from skin coordinates like VideoProperties. It holds one
	/// vertical slider for the preamp and one for each of VLC's ten bands, all in dB from -20 to
	/// +20. A released slider raises ValueChangedEvent carrying that slider; its Tag is the band
	/// index, or -1 for the preamp.
	/// </summary>
	public class EqualizerProperties : PropertiesPanel
	{
		#region Variables

		/// <summary>
		/// The gain range of VLC's equalizer, in dB.
		/// </summary>
		internal const int minGain = -20;
		internal const int maxGain = 20;

		/// <summary>
		/// Slider 0 is the preamp; slider i is band i - 1, at the frequency of label i (setBands
		/// names them).
		/// </summary>
		internal MyTrackBar[] sliders;
		internal string[] labels = { "Preamp", "", "", "", "", "", "", "", "", "", "" };

		#endregion

		#region Constructor

		public EqualizerProperties()
		{
			InitializeComponent();

			titleString = "Equalizer";

			sliders = new MyTrackBar[labels.Length];
			for(int i = 0; i < sliders.Length; i++)
			{
				MyTrackBar slider = new MyTrackBar();
				slider.ScrollbarLayout = MyTrackBar.BarLayout.Vertical;
				slider.MinValue = minGain;
				slider.MaxValue = maxGain;
				slider.Value = 0;
				slider.Tag = i - 1;
				// CBar's event has no arguments, so each slider's handler knows its own slider.
				slider.ValueChanged += delegate { slider_ValueChanged(slider); };
				sliders[i] = slider;
				Controls.Add(slider);
			}
			layoutSliders();
		}

		#endregion

		#region Methods

		/// <summary>
		/// The sliders share the width below the title, each above its label.
		/// </summary>
		private void layoutSliders()
		{
			int top = contentTop;
			int step = Math.Max(14, (Width - 12) / sliders.Length);
			for(int i = 0; i < sliders.Length; i++)
			{
				sliders[i].SetBounds(6 + i * step + (step - 14) / 2, top, 14, Height - top - 18);
			}
		}

		/// <summary>
		/// Labels each band's slider with the frequency libVLC gives the band, and puts the preamp
		/// slider at the player's preamp (libVLC's flat one before any change).
		/// </summary>
		internal void setBands(VideoLan.VlcMediaPlayer player)
		{
			for(int band = 0; band < player.EqualizerBandCount && band + 1 < labels.Length; band++)
			{
				float frequency = player.EqualizerBandFrequency(band);
				labels[band + 1] = frequency < 1000 ? ((int)(frequency + 0.5f)).ToString() : (frequency / 1000) + "K";
			}
			sliders[0].Value = (long)Math.Round(player.EqualizerPreamp);
			Invalidate();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			// Each label is centred under its slider.
			StringFormat format = new StringFormat();
			format.Trimming =  StringTrimming.EllipsisCharacter;
			format.Alignment = StringAlignment.Center;
			for(int i = 0; i < sliders.Length; i++)
			{
				Rectangle textRect = new Rectangle(sliders[i].Left - 12, sliders[i].Bottom + 2, sliders[i].Width + 24, 14);
				e.Graphics.DrawString(labels[i], textFont, textBrush, textRect, format);
			}
		}

		#endregion

		#region Events

		private void slider_ValueChanged(MyTrackBar slider)
		{
			if(ValueChangedEvent != null)
			{
				ValueChangedEvent(this, new ValueChangedArgs(slider));
			}
		}

		/// <summary>
		/// The skin's title position may come after the height, so the sliders are placed again
		/// on a resize and when the panel is shown.
		/// </summary>
		private void EqualizerProperties_Resize(object sender, EventArgs e)
		{
			layoutSliders();
			Invalidate();
		}

		public delegate void ValueChangedEventDelegate(object sender, ValueChangedArgs e);

		public event ValueChangedEventDelegate ValueChangedEvent;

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

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// EqualizerProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "EqualizerProperties";
			this.Size = new System.Drawing.Size(372, 124);
			this.Resize += new System.EventHandler(this.EqualizerProperties_Resize);
			this.VisibleChanged += new System.EventHandler(this.EqualizerProperties_Resize);
			this.ResumeLayout(false);
		}

		#endregion

		#endregion
	}
}
