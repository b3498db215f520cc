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
	public class EqualizerProperties : UserControl
	{
		#region Variables

		/// <summary>
		/// The skin images start as 1x1 placeholders, so painting works before a skin is assigned.
		/// </summary>
		internal Image backImage = new Bitmap(1,1);
		internal Image closeImage = new Bitmap(1,1);
		internal Image closeHImage = new Bitmap(1,1);
		internal Image closePImage = new Bitmap(1,1);

		internal Rectangle backRect;
		internal Rectangle closeRect;
		internal Rectangle closeHRect;
		internal Rectangle closePRect;
		internal Rectangle titleTextRect;

		internal string titleString;

		/// <summary>
		/// The gain range of VLC's equalizer, in dB.
		/// </summary>
		internal const int minGain = -20;
		internal const int maxGain = 20;

		/// <summary>
		/// Slider 0 is the preamp; slider i is band i - 1, at the frequency of label i.
		/// </summary>
		internal MyTrackBar[] sliders;
		private string[] labels = { "Preamp", "60", "170", "310", "600", "1K", "3K", "6K", "12K", "14K", "16K" };

		internal enum ButtonState { STANDARD, HOVER, PRESSED }
		private ButtonState closeState;

		private Brush textBrush;
		private Font textFont;

		#endregion

		#region Constructor

		public EqualizerProperties()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			titleString = "Equalizer";
			textBrush = new SolidBrush(Color.FromArgb(137, 143, 162));
			textFont = new Font("Arial", 11, FontStyle.Regular, GraphicsUnit.Pixel);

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
			int top = titleTextRect.Y - backRect.Y + titleTextRect.Height + 6;
			int step = Math.Max(14, (Width - 12) / sliders.Length);
			for(int i = 0; i < sliders.Length; i++)
			{
				sliders[i].SetBounds(6 + i * step + (step - 14) / 2, top, 14, Height - top - 18);
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawImage(backImage, 0, 0, Width + 1, Height);
			// The close button keeps to the control's right edge, as on VideoProperties.
			int backWidth = backRect.X + backRect.Width;

			if(closeState == ButtonState.STANDARD)
			{
				e.Graphics.DrawImage(closeImage, Width - backWidth + closeRect.X, closeRect.Y - backRect.Y, closeRect.Width, closeRect.Height);
			}
			else if (closeState == ButtonState.HOVER)
			{
				e.Graphics.DrawImage(closeHImage, Width - backWidth + closeHRect.X, closeHRect.Y - backRect.Y, closeHRect.Width, closeHRect.Height);
			}
			else if (closeState == ButtonState.PRESSED)
			{
				e.Graphics.DrawImage(closePImage, Width - backWidth + closePRect.X, closePRect.Y - backRect.Y, closePRect.Width, closePRect.Height);
			}

			StringFormat format = new StringFormat();
			format.Trimming =  StringTrimming.EllipsisCharacter;

			Rectangle textRect = new Rectangle(titleTextRect.X - backRect.X - 20, titleTextRect.Y - backRect.Y - 1, Width - titleTextRect.X + backRect.X, titleTextRect.Height + 3);
			e.Graphics.DrawString(titleString, textFont, textBrush, textRect, format);

			// Each label is centred under its slider.
			format.Alignment = StringAlignment.Center;
			for(int i = 0; i < sliders.Length; i++)
			{
				textRect = new Rectangle(sliders[i].Left - 12, sliders[i].Bottom + 2, sliders[i].Width + 24, 14);
				e.Graphics.DrawString(labels[i], textFont, textBrush, textRect, format);
			}
		}

		private bool overClose(Point e)
		{
			int backWidth = backRect.X + backRect.Width;
			return Width - backWidth + closeRect.X < e.X && Width - backWidth + closeRect.X + closeRect.Width > e.X &&
				closeRect.Y - backRect.Y < e.Y && closeRect.Y - backRect.Y + closeRect.Height > e.Y;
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

		private void EqualizerProperties_MouseMove(object sender, MouseEventArgs e)
		{
			ButtonState state = overClose(e.Location) ? ButtonState.HOVER : ButtonState.STANDARD;
			if(closeState != state)
			{
				closeState = state;
				Invalidate();
			}
		}

		/// <summary>
		/// Close only hides the panel; the gains stay for the next time it is shown.
		/// </summary>
		private void EqualizerProperties_MouseDown(object sender, MouseEventArgs e)
		{
			if(overClose(e.Location))
			{
				Hide();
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
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EqualizerProperties_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EqualizerProperties_MouseDown);
			this.Resize += new System.EventHandler(this.EqualizerProperties_Resize);
			this.VisibleChanged += new System.EventHandler(this.EqualizerProperties_Resize);
			this.ResumeLayout(false);
		}

		#endregion

		#endregion
	}
}
