using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyroLia
{
	/// <summary>
	/// A panel skinned from skin coordinates like VideoProperties: the background, a close button
	/// kept to the right edge that hides the panel, and the title. The equalizer and the online
	/// subtitles panels are drawn on it.
	/// </summary>
	public class PropertiesPanel : UserControl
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

		internal enum ButtonState { STANDARD, HOVER, PRESSED }
		private ButtonState closeState;

		protected Brush textBrush = new SolidBrush(Color.FromArgb(137, 143, 162));
		protected Font textFont = new Font("Arial", 11, FontStyle.Regular, GraphicsUnit.Pixel);

		#endregion

		public PropertiesPanel()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		#region Methods

		/// <summary>
		/// Where the panel's own content starts, below the title.
		/// </summary>
		protected int contentTop
		{
			get { return titleTextRect.Y - backRect.Y + titleTextRect.Height + 6; }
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
		}

		private bool overClose(Point e)
		{
			int backWidth = backRect.X + backRect.Width;
			return Width - backWidth + closeRect.X < e.X && Width - backWidth + closeRect.X + closeRect.Width > e.X &&
				closeRect.Y - backRect.Y < e.Y && closeRect.Y - backRect.Y + closeRect.Height > e.Y;
		}

		#endregion

		#region Events

		private void PropertiesPanel_MouseMove(object sender, MouseEventArgs e)
		{
			ButtonState state = overClose(e.Location) ? ButtonState.HOVER : ButtonState.STANDARD;
			if(closeState != state)
			{
				closeState = state;
				Invalidate();
			}
		}

		/// <summary>
		/// Close only hides the panel; what it holds stays for the next time it is shown.
		/// </summary>
		private void PropertiesPanel_MouseDown(object sender, MouseEventArgs e)
		{
			if(overClose(e.Location))
			{
				Hide();
			}
		}

		#endregion

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PropertiesPanel
			// 
			this.Name = "PropertiesPanel";
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PropertiesPanel_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PropertiesPanel_MouseDown);
			this.ResumeLayout(false);
		}
	}
}
