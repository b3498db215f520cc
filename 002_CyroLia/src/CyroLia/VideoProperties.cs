/*
 * Implements a skinned panel with four sliders (brightness, hue, saturation and contrast), a close
 * button and text labels. Each layout rectangle shares one coordinate space with backRect, and
 * drawing and hit tests subtract backRect's origin to get control coordinates. The close button
 * and text widths are laid out from the control's right edge instead. MouseDown picks the element
 * under the cursor and starts a slider drag. MouseMove continues that drag, or updates hover
 * states when no drag is active. MouseUp ends every drag, and each slider change raises its event
 * after the stored fraction is updated and a repaint is requested.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CyroLia
{
	public class VideoProperties : UserControl
	{
		#region Variables

		/// <summary>
		/// Every skin image starts as a 1x1 bitmap, so OnPaint has something to draw until another
		/// image is stored in the field.
		/// </summary>
		internal Image backImage = new Bitmap(1,1);
		internal Image backButtonImage = new Bitmap(1,1);
		internal Image backButtonHImage = new Bitmap(1,1);
		internal Image backButtonPImage = new Bitmap(1,1);
		internal Image forwardButtonImage = new Bitmap(1,1);
		internal Image forwardButtonHImage = new Bitmap(1,1);
		internal Image forwardButtonPImage = new Bitmap(1,1);
		internal Image closeImage = new Bitmap(1,1);
		internal Image closeHImage = new Bitmap(1,1);
		internal Image closePImage = new Bitmap(1,1);
		internal Image brightnessBarImage = new Bitmap(1,1);
		internal Image brightnessHandleImage = new Bitmap(1,1);
		internal Image hueBarImage = new Bitmap(1,1);
		internal Image hueHandleImage = new Bitmap(1,1);
		internal Image saturationBarImage = new Bitmap(1,1);
		internal Image saturationHandleImage = new Bitmap(1,1);
		internal Image contrastBarImage = new Bitmap(1,1);
		internal Image contrastHandleImage = new Bitmap(1,1);

		/// <summary>
		/// Origin of the shared layout space: the X and Y of each other rectangle are offset by
		/// this rectangle's X and Y when painting and hit testing.
		/// </summary>
		internal Rectangle backRect;
		internal Rectangle oldBackRect;

		internal Rectangle backButtonRect;
		internal Rectangle forwardButtonRect;
		internal Rectangle closeRect;

		internal Rectangle backButtonHRect;
		internal Rectangle forwardButtonHRect;
		internal Rectangle closeHRect;

		internal Rectangle backButtonPRect;
		internal Rectangle forwardButtonPRect;
		internal Rectangle closePRect;

		internal Rectangle brightnessBarRect;
		internal Rectangle brightnessHandleRect;
		internal Rectangle hueBarRect;
		internal Rectangle hueHandleRect;
		internal Rectangle saturationBarRect;
		internal Rectangle saturationHandleRect;
		internal Rectangle contrastBarRect;
		internal Rectangle contrastHandleRect;
		internal Rectangle brightnessTextRect;
		internal Rectangle hueTextRect;
		internal Rectangle saturationTextRect;
		internal Rectangle contrastTextRect;
		internal Rectangle titleTextRect;

		internal string titleString;
		internal string brightnessString;
		internal string hueString;
		internal string saturationString;
		internal string contrastString;

		/// <summary>
		/// Slider positions as fractions of the bar width, starting at the middle. Mouse input
		/// stores values strictly between 0 and 1, because the hit tests use strict comparisons.
		/// </summary>
		internal double brightnessProcentage = 0.5d;
		internal double hueProcentage = 0.5d;
		internal double saturationProcentage = 0.5d;
		internal double contrastProcentage = 0.5d;

		internal enum ButtonState { STANDARD, HOVER, PRESSED }
		private ButtonState forwardButtonState;
		private ButtonState backButtonState;
		private ButtonState closeState;

		/// <summary>
		/// Drag flags: set by MouseDown when the left button hits a bar, and cleared together only
		/// by MouseUp. While one is set, MouseMove moves that slider instead of updating hover
		/// states.
		/// </summary>
		private bool saturationChange;
		private bool brightnessChange;
		private bool hueChange;
		private bool contrastChange;

		private Brush textBrush;
		private Font textFont;

		#endregion

		#region Constructor

		public VideoProperties()
		{
			InitializeComponent();
			// Opaque together with AllPaintingInWmPaint skips the background erase, so OnPaint
			// must cover the whole client area itself, which the stretched background image does.
			SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			titleString = "Video adjustments";
			brightnessString = "Brightness";
			saturationString = "Saturation";
			contrastString = "Contrast";
			hueString = "Hue";

			// The brush and font live as long as the control and are released in Dispose.
			textBrush = new SolidBrush(Color.FromArgb(137, 143, 162));
			textFont = new Font("Arial", 11, FontStyle.Regular, GraphicsUnit.Pixel);
		}

		#endregion

		#region Methods

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// The background is stretched one pixel wider than the control, presumably to close a
			// rounding gap at the right edge, and is drawn first so that every later element sits
			// on top of it.
			e.Graphics.DrawImage(backImage, 0, 0, Width + 1, Height);
			// Right edge of the background rectangle in skin space. Subtracting it from Width
			// keeps the close button's distance from the right edge fixed as the control resizes.
			// For example, with Width 400, backWidth 372 and closeRect.X 350, the button is drawn
			// at x 378.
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

			e.Graphics.DrawImage(brightnessBarImage, brightnessBarRect.X - backRect.X, brightnessBarRect.Y - backRect.Y, brightnessBarRect.Width, brightnessBarRect.Height);
			e.Graphics.DrawImage(hueBarImage, hueBarRect.X - backRect.X, hueBarRect.Y - backRect.Y, hueBarRect.Width, hueBarRect.Height);
			e.Graphics.DrawImage(saturationBarImage, saturationBarRect.X - backRect.X, saturationBarRect.Y - backRect.Y, saturationBarRect.Width, saturationBarRect.Height);
			e.Graphics.DrawImage(contrastBarImage, contrastBarRect.X - backRect.X, contrastBarRect.Y - backRect.Y, contrastBarRect.Width, contrastBarRect.Height);

			// Brightness and contrast handles are drawn as a fill that starts at the bar's left
			// edge and is bar width times the fraction wide. With a 200 px bar at 0.25 the fill is
			// 50 px wide.
			e.Graphics.DrawImage(brightnessHandleImage, brightnessBarRect.X - backRect.X, brightnessHandleRect.Y - backRect.Y, (int)(brightnessBarRect.Width * brightnessProcentage), brightnessHandleRect.Height);
			// Hue and saturation handles are knobs whose left edge travels over bar width minus
			// knob width. With a 200 px bar, a 10 px knob and 0.5, the knob sits at offset 95, so
			// at 1.0 it would end exactly at the bar's right end.
			e.Graphics.DrawImage(hueHandleImage, hueBarRect.X - backRect.X + (int)((hueBarRect.Width - hueHandleRect.Width) * hueProcentage), hueHandleRect.Y - backRect.Y, hueHandleRect.Width, hueHandleRect.Height);
			e.Graphics.DrawImage(saturationHandleImage, saturationBarRect.X - backRect.X + (int)((saturationBarRect.Width - saturationHandleRect.Width) * saturationProcentage), saturationHandleRect.Y - backRect.Y, saturationHandleRect.Width, saturationHandleRect.Height);
			e.Graphics.DrawImage(contrastHandleImage, contrastHandleRect.X - backRect.X, contrastHandleRect.Y - backRect.Y, (int)(contrastBarRect.Width * contrastProcentage), contrastHandleRect.Height);

			StringFormat format = new StringFormat();
			// Labels too long for their rectangle end in an ellipsis instead of being clipped
			// mid-character.
			format.Trimming =  StringTrimming.EllipsisCharacter;

			// The title box is shifted 20 px left and 1 px up and made 3 px taller. Its width
			// reaches to 20 px short of the control's right edge, while the other labels below
			// extend all the way to the right edge.
			Rectangle textRect = new Rectangle(titleTextRect.X - backRect.X - 20, titleTextRect.Y - backRect.Y - 1, Width - titleTextRect.X + backRect.X, titleTextRect.Height + 3);
			e.Graphics.DrawString(titleString, textFont, textBrush, textRect, format);

			textRect = new Rectangle(contrastTextRect.X - backRect.X, contrastTextRect.Y - backRect.Y - 1, Width - contrastTextRect.X + backRect.X, contrastTextRect.Height + 3);
			e.Graphics.DrawString(contrastString, textFont, textBrush, textRect, format);

			textRect = new Rectangle(saturationTextRect.X - backRect.X, saturationTextRect.Y - backRect.Y - 1, Width - saturationTextRect.X + backRect.X, saturationTextRect.Height + 3);
			e.Graphics.DrawString(saturationString, textFont, textBrush, textRect, format);

			textRect = new Rectangle(hueTextRect.X - backRect.X, hueTextRect.Y - backRect.Y - 1, Width - hueTextRect.X + backRect.X, hueTextRect.Height + 3);
			e.Graphics.DrawString(hueString, textFont, textBrush, textRect, format);

			textRect = new Rectangle(brightnessTextRect.X - backRect.X, brightnessTextRect.Y - backRect.Y - 1, Width - brightnessTextRect.X + backRect.X, brightnessTextRect.Height + 3);
			e.Graphics.DrawString(brightnessString, textFont, textBrush, textRect, format);
			format.Dispose();
		}

		/// <summary>
		/// Drops every HOVER state back to STANDARD and repaints. PRESSED states are left
		/// untouched, so a press survives the cursor moving away.
		/// </summary>
		private void resetStandard()
		{
			if(backButtonState == ButtonState.HOVER)
			{
				backButtonState = ButtonState.STANDARD;
				Invalidate();
			}

			if(forwardButtonState == ButtonState.HOVER)
			{
				forwardButtonState = ButtonState.STANDARD;
				Invalidate();
			}

			if(closeState == ButtonState.HOVER)
			{
				closeState = ButtonState.STANDARD;
				Invalidate();
			}
		}

		/// <summary>
		/// Hover hit test in control coordinates. Reset runs first, so only the one button still
		/// under the cursor ends up in HOVER. Buttons are tested in the order back, forward, close,
		/// and the first hit wins. Edges count as outside because the comparisons are strict.
		/// </summary>
		internal void updateStates(Point e)
		{
			resetStandard();

			// Only the close test uses this value, since that button is anchored to the right edge
			// like in OnPaint.
			int backWidth = backRect.X + backRect.Width;

			if(backButtonRect.X - backRect.X < e.X && backButtonRect.X - backRect.X + backButtonRect.Width > e.X &&
				backButtonRect.Y - backRect.Y < e.Y && backButtonRect.Y - backRect.Y + backButtonRect.Height > e.Y)
			{
				if(backButtonState != ButtonState.PRESSED)
				{
					backButtonState = ButtonState.HOVER;
				}

				Invalidate();

				return;
			}
			else if(forwardButtonRect.X - backRect.X < e.X && forwardButtonRect.X - backRect.X + forwardButtonRect.Width > e.X &&
				forwardButtonRect.Y - backRect.Y < e.Y && forwardButtonRect.Y - backRect.Y + forwardButtonRect.Height > e.Y)
			{
				if(forwardButtonState != ButtonState.PRESSED)
				{
					forwardButtonState = ButtonState.HOVER;
				}

				Invalidate();

				return;
			}
			else if(Width - backWidth + closeRect.X < e.X && Width - backWidth + closeRect.X + closeRect.Width > e.X &&
				closeRect.Y - backRect.Y < e.Y && closeRect.Y - backRect.Y + closeRect.Height > e.Y)
			{
				if(closeState != ButtonState.PRESSED)
				{
					closeState = ButtonState.HOVER;
				}

				Invalidate();

				return;
			}
		}

		#endregion

		#region Events

		#region Methods

		/// <summary>
		/// The drag flags are checked in the order contrast, brightness, hue, saturation, and only
		/// the first one set is handled. During a drag only X is tested against the bar, so the
		/// cursor may leave the bar vertically and keep adjusting it. When X leaves the bar, the
		/// value just stops changing, so it is never pinned to 0 or 1.
		/// </summary>
		private void VideoProperties_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(contrastChange)
			{
				if(contrastBarRect.X - backRect.X < e.X && contrastBarRect.X - backRect.X + contrastBarRect.Width > e.X && e.Button == MouseButtons.Left)
				{
					// Converts the cursor to an offset from the bar's left edge in control
					// coordinates. For example, with bar X 120, backRect.X 20 and e.X 150, the
					// offset is 50, which on a 200 px bar gives 0.25.
					double value = e.X - contrastBarRect.X + backRect.X;

					contrastProcentage = value / contrastBarRect.Width;

					Invalidate();

					// The event arguments carry no value, so a handler has to read the updated
					// fraction field, which is already set at this point.
					if(ContrastEvent != null)
					{
						ContrastEvent(this, new EventArgs());
					}
				}
			}
			else if(brightnessChange)
			{
				if(brightnessBarRect.X - backRect.X < e.X && brightnessBarRect.X - backRect.X + brightnessBarRect.Width > e.X && e.Button == MouseButtons.Left)
				{
					double value = e.X - brightnessBarRect.X + backRect.X;

					brightnessProcentage = value / brightnessBarRect.Width;

					Invalidate();

					if(BrightnessEvent != null)
					{
						BrightnessEvent(this, new EventArgs());
					}
				}
			}
			else if( hueChange)
			{
				if(hueBarRect.X - backRect.X < e.X && hueBarRect.X - backRect.X + hueBarRect.Width > e.X && e.Button == MouseButtons.Left)
				{
					double value = e.X - hueBarRect.X + backRect.X;

					hueProcentage = value / hueBarRect.Width;

					Invalidate();

					if(HueEvent != null)
					{
						HueEvent(this, new EventArgs());
					}
				}
			}
			else if(saturationChange)
			{
				if(saturationBarRect.X - backRect.X < e.X && saturationBarRect.X - backRect.X + saturationBarRect.Width > e.X && e.Button == MouseButtons.Left)
				{
					double value = e.X - saturationBarRect.X + backRect.X;

					saturationProcentage = value / saturationBarRect.Width;

					Invalidate();

					if(SaturationEvent != null)
					{
						SaturationEvent(this, new EventArgs());
					}
				}
			}
			else
			{
				updateStates(new Point(e.X, e.Y));
			}
		}

		/// <summary>
		/// Hit tests run in the order back, forward, close, hue, saturation, contrast, brightness,
		/// and the first match wins. Back and forward only receive the hover state here. A hit on
		/// close hides the control. A left-button hit on a bar sets its fraction from the cursor X,
		/// starts its drag and raises its event. Other buttons only affect the buttons, not the
		/// bars.
		/// </summary>
		private void VideoProperties_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int backWidth = backRect.X + backRect.Width;

			if(backButtonRect.X - backRect.X < e.X && backButtonRect.X - backRect.X + backButtonRect.Width > e.X &&
				backButtonRect.Y - backRect.Y < e.Y && backButtonRect.Y - backRect.Y + backButtonRect.Height > e.Y)
			{
				if(backButtonState != ButtonState.PRESSED)
				{
					backButtonState = ButtonState.HOVER;
				}

				Invalidate();

				return;
			}
			else if(forwardButtonRect.X - backRect.X < e.X && forwardButtonRect.X - backRect.X + forwardButtonRect.Width > e.X &&
				forwardButtonRect.Y - backRect.Y < e.Y && forwardButtonRect.Y - backRect.Y + forwardButtonRect.Height > e.Y)
			{
				if(forwardButtonState != ButtonState.PRESSED)
				{
					forwardButtonState = ButtonState.HOVER;
				}

				Invalidate();

				return;
			}
			else if(Width - backWidth + closeRect.X < e.X && Width - backWidth + closeRect.X + closeRect.Width > e.X &&
				closeRect.Y - backRect.Y < e.Y && closeRect.Y - backRect.Y + closeRect.Height > e.Y)
			{
				// Close hides the control rather than disposing it, so it keeps its state and can
				// be shown again.
				Hide();

				return;
			}
			else if(hueBarRect.X - backRect.X < e.X && hueBarRect.X - backRect.X + hueBarRect.Width > e.X &&
				hueBarRect.Y - backRect.Y < e.Y && hueBarRect.Y - backRect.Y + hueBarRect.Height > e.Y)
			{
				if(e.Button == MouseButtons.Left)
				{
					double value = e.X - hueBarRect.X + backRect.X;

					hueProcentage = value / hueBarRect.Width;

					// Marks this bar as being dragged so that later MouseMove calls keep updating
					// it until MouseUp.
					hueChange = true;

					Invalidate();

					if(HueEvent != null)
					{
						HueEvent(this, new EventArgs());
					}
				}
			}
			else if(saturationBarRect.X - backRect.X < e.X && saturationBarRect.X - backRect.X + saturationBarRect.Width > e.X &&
				saturationBarRect.Y - backRect.Y < e.Y && saturationBarRect.Y - backRect.Y + saturationBarRect.Height > e.Y)
			{
				if(e.Button == MouseButtons.Left)
				{
					double value = e.X - saturationBarRect.X + backRect.X;

					saturationProcentage = value / saturationBarRect.Width;

					saturationChange = true;

					Invalidate();

					if(SaturationEvent != null)
					{
						SaturationEvent(this, new EventArgs());
					}
				}
			}
			else if(contrastBarRect.X - backRect.X < e.X && contrastBarRect.X - backRect.X + contrastBarRect.Width > e.X &&
				contrastBarRect.Y - backRect.Y < e.Y && contrastBarRect.Y - backRect.Y + contrastBarRect.Height > e.Y)
			{
				if(e.Button == MouseButtons.Left)
				{
					double value = e.X - contrastBarRect.X + backRect.X;

					contrastProcentage = value / contrastBarRect.Width;

					contrastChange = true;

					Invalidate();

					if(ContrastEvent != null)
					{
						ContrastEvent(this, new EventArgs());
					}
				}
			}
			else if(brightnessBarRect.X - backRect.X < e.X && brightnessBarRect.X - backRect.X + brightnessBarRect.Width > e.X &&
				brightnessBarRect.Y - backRect.Y < e.Y && brightnessBarRect.Y - backRect.Y + brightnessBarRect.Height > e.Y)
			{
				if(e.Button == MouseButtons.Left)
				{
					double value = e.X - brightnessBarRect.X + backRect.X;

					brightnessProcentage = value / brightnessBarRect.Width;

					brightnessChange = true;

					Invalidate();

					if(BrightnessEvent != null)
					{
						BrightnessEvent(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// The close button position and the label widths depend on Width, so a resize needs a full
		/// repaint.
		/// </summary>
		private void VideoProperties_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// All drag flags are cleared regardless of which button was released or where the cursor
		/// is, so every drag ends on any mouse-up over the control.
		/// </summary>
		private void VideoProperties_MouseUp(object sender, MouseEventArgs e)
		{
			contrastChange = false;
			saturationChange = false;
			brightnessChange = false;
			hueChange = false;
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// All four slider events share the same signature. Each is raised synchronously from the
		/// mouse handlers after the matching fraction and repaint request are updated.
		/// </summary>
		public delegate void SaturationEventDelegate(object sender, EventArgs e);

		public event SaturationEventDelegate SaturationEvent;

		public delegate void BrightnessEventDelegate(object sender, EventArgs e);

		public event BrightnessEventDelegate BrightnessEvent;

		public delegate void HueEventDelegate(object sender, EventArgs e);

		public event HueEventDelegate HueEvent;

		public delegate void ContrastEventDelegate(object sender, EventArgs e);

		public event ContrastEventDelegate ContrastEvent;

		#endregion

		#endregion

		#region Code

        /// <summary>
        /// Besides the designer container, this also releases the text brush and font created in
        /// the constructor. This happens only on explicit disposal, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            if(disposing)
            {
                textBrush.Dispose();
                textFont.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        /// <summary>
        /// Sets the initial size to 372x124, scales with DPI, and wires up the mouse and resize
        /// handlers that drive hover, drag and repaint.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VideoProperties
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.RowHeader;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VideoProperties";
            this.Size = new System.Drawing.Size(372, 124);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VideoProperties_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VideoProperties_MouseDown);
            this.Resize += new System.EventHandler(this.VideoProperties_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VideoProperties_MouseUp);
            this.ResumeLayout(false);
        }

        #endregion

		#endregion
	}
}
