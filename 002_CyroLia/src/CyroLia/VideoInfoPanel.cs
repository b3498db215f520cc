/*
 * Paints a video-info panel from images, layout rectangles, fonts, brushes and text that other
 * code puts into the internal fields. OnPaint stretches the background over the whole control,
 * then draws the cover and case images, then four text blocks (now playing, title, summary,
 * stats). Every rectangle is in the same coordinate space as backRect, so subtracting backRect's
 * origin turns it into panel-local pixels. Each text is drawn twice: black first, then its colour
 * one pixel higher, so the black copy shows as a drop shadow beneath it. Resizing repaints the
 * panel, so the background is stretched again to the new size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CyroLia
{
    public class VideoInfoPanel : UserControl
    {
        /// <summary>
        /// The 1x1 bitmaps give OnPaint something to draw until other code assigns real images.
        /// </summary>
        internal Image backImage = new Bitmap(1, 1);
        internal Image dvdCaseImage = new Bitmap(1, 1);
        internal Image dvdCoverImage = new Bitmap(1, 1);

        /// <summary>
        /// Only each rectangle's offset from backRect's origin and its height are used. Text boxes
        /// always stretch to the panel's right edge whatever their stored width is.
        /// </summary>
        internal Rectangle backRect;
        internal Rectangle dvdCaseRect;
        internal Rectangle dvdCoverRect;
        internal Rectangle nowPlayingRect;
        internal Rectangle titleRect;
        internal Rectangle summaryRect;
        internal Rectangle statsRect;

        internal Font titleFont;
        internal Font summaryFont;
        internal Font statsFont;
        internal Font nowPlayingFont;

        internal Brush nowPlayingBrush;
        internal Brush titleBrush, summaryBrush, statsBrush;
        internal Brush shadowBrush;

        internal String nowPlayingText, titleText, summaryText, statsText;

        private System.ComponentModel.IContainer components;

		public VideoInfoPanel()
		{
            InitializeComponent();

            // Summary and stats text share one brush instance, so changing it affects both.
            summaryBrush = statsBrush = new SolidBrush(Color.FromArgb(137, 143, 162));
            nowPlayingBrush = new SolidBrush(Color.FromArgb(253, 232, 117));
            titleBrush = new SolidBrush(Color.White);
            shadowBrush = new SolidBrush(Color.Black);

            nowPlayingFont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            titleFont = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            summaryFont = new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel);
            statsFont = new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel);


			// Opaque stops the background from being erased. This only works because OnPaint
			// covers the full client area with backImage. Double buffering makes the layered
			// drawing show in one step.
			SetStyle(ControlStyles.UserPaint | 
				ControlStyles.Opaque | 
				ControlStyles.AllPaintingInWmPaint, 
				true);
			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

			e.Graphics.DrawImage(backImage, 0, 0, this.Width + 1, this.Height);  // The +1 gets rid of the dark line

			// Cover is drawn before the case, so the case image lies on top of it.
			e.Graphics.DrawImage(dvdCoverImage, dvdCoverRect.X - backRect.X, dvdCoverRect.Y - backRect.Y, dvdCoverRect.Width, dvdCoverRect.Height);
			e.Graphics.DrawImage(dvdCaseImage, dvdCaseRect.X - backRect.X, dvdCaseRect.Y - backRect.Y, dvdCaseRect.Width, dvdCaseRect.Height);

			StringFormat format = new StringFormat();
	        // Text that does not fit is cut at a character and ends in an ellipsis.
	        format.Trimming = StringTrimming.EllipsisCharacter;

			Rectangle rect;
			Rectangle textRect;

			// Example: backRect.X = 100, nowPlayingRect.X = 130 and Width = 400 give a box at x =
			// 30 that is 370 wide. Its height is the stored height plus 3.
			rect = new Rectangle(nowPlayingRect.X - backRect.X, nowPlayingRect.Y - backRect.Y, this.Width - (nowPlayingRect.X - backRect.X), nowPlayingRect.Height + 3);
			// Same box shifted up one pixel. The coloured text drawn here leaves the black copy
			// showing one pixel below it.
			textRect = new Rectangle(nowPlayingRect.X - backRect.X, (nowPlayingRect.Y - backRect.Y) - 1, this.Width - (nowPlayingRect.X - backRect.X), nowPlayingRect.Height + 3);
			e.Graphics.DrawString(nowPlayingText, nowPlayingFont, shadowBrush, rect, format);
			e.Graphics.DrawString(nowPlayingText, nowPlayingFont, nowPlayingBrush, textRect, format);

			rect = new Rectangle(titleRect.X - backRect.X, titleRect.Y - backRect.Y, this.Width - (titleRect.X - backRect.X), titleRect.Height + 3);
			textRect = new Rectangle(titleRect.X - backRect.X, (titleRect.Y - backRect.Y) - 1, this.Width - (titleRect.X - backRect.X), titleRect.Height + 3);
			e.Graphics.DrawString(titleText, titleFont, shadowBrush, rect, format);
			e.Graphics.DrawString(titleText, titleFont, titleBrush, textRect, format);

			rect = new Rectangle(summaryRect.X - backRect.X, summaryRect.Y - backRect.Y, this.Width - (summaryRect.X - backRect.X), summaryRect.Height + 3);
			textRect = new Rectangle(summaryRect.X - backRect.X, (summaryRect.Y - backRect.Y) - 1, this.Width - (summaryRect.X - backRect.X), summaryRect.Height + 3);
			e.Graphics.DrawString(summaryText, summaryFont, shadowBrush, rect, format);
			e.Graphics.DrawString(summaryText, summaryFont, summaryBrush, textRect, format);

			rect = new Rectangle(statsRect.X - backRect.X, statsRect.Y - backRect.Y, this.Width - (statsRect.X - backRect.X), statsRect.Height + 3);
			textRect = new Rectangle(statsRect.X - backRect.X, (statsRect.Y - backRect.Y) - 1, this.Width - (statsRect.X - backRect.X), statsRect.Height + 3);
			e.Graphics.DrawString(statsText, statsFont, shadowBrush, rect, format);
			e.Graphics.DrawString(statsText, statsFont, statsBrush, textRect, format);
			format.Dispose();
		}


        private void VideoInfoPanel_Resize(object sender, EventArgs e)
        {
            // Forces a repaint, so the background is stretched again to the new size.
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VideoInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VideoInfoPanel";
            this.Resize += new System.EventHandler(this.VideoInfoPanel_Resize);
            this.ResumeLayout(false);

        }
    }
}
