/*
 * A user control that paints a now-playing card: a background image stretched over the whole
 * control, an album cover with a case image laid over it, and five text lines. Each text line gets
 * a black copy drawn first and a coloured copy one pixel higher, and text that overflows is
 * trimmed with an ellipsis. The rectangles are measured from the same origin as backRect, so
 * painting subtracts backRect's position to get control coordinates. OnPaint reads whatever
 * images, rectangles and strings the internal fields hold, and a resize invalidates the control so
 * it repaints.
 */
namespace CyroLia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a <see langword="MusicInfoPanel"/>.
    /// </summary>
    public class MusicInfoPanel : UserControl
    {
        /// <summary>
        /// The images start as 1x1 bitmaps so DrawImage has a non-null image before real ones are
        /// assigned.
        /// </summary>
        internal Image backImage = new Bitmap(1, 1);
        internal Image albumCaseImage = new Bitmap(1, 1);
        internal Image albumCoverImage = new Bitmap(1, 1);
        /// <summary>
        /// Every rectangle is converted to control coordinates by subtracting this one's position;
        /// with albumCoverRect.X at 120 and backRect.X at 100, the cover is drawn at x 20.
        /// </summary>
        internal Rectangle backRect = new Rectangle();
        internal Rectangle albumCaseRect = new Rectangle();
        internal Rectangle albumCoverRect = new Rectangle();
        internal Rectangle nowPlayingRect = new Rectangle();
        internal Rectangle titleRect = new Rectangle();
        internal Rectangle artistRect = new Rectangle();
        internal Rectangle albumRect = new Rectangle();
        internal Rectangle statsRect = new Rectangle();
        internal Font titleFont;
        internal Font artistFont;
        internal Font albumFont;
        internal Font statsFont;
        internal Font nowPlayingFont;
        internal Brush nowPlayingBrush;
        internal Brush titleBrush;
        internal Brush artistBrush;
        internal Brush albumBrush;
        internal Brush statsBrush;
        internal Brush shadowBrush;
        internal string nowPlayingText;
        internal string titleText;
        internal string artistText;
        internal string albumText;
        internal string statsText;
        private IContainer components;

        public MusicInfoPanel() : base()
        {
            InitializeComponent();
 
            // Artist, album and stats text share this single brush instance.
            artistBrush = albumBrush = statsBrush = 
                new SolidBrush(Color.FromArgb(0x89, 0x8F, 0xA2));
            nowPlayingBrush = new SolidBrush(Color.FromArgb(0xFD, 0xE8, 0x75));
            titleBrush = new SolidBrush(Color.White);
            shadowBrush = new SolidBrush(Color.Black);

            nowPlayingFont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            titleFont = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            // Artist and album text share this single Font instance.
            artistFont = albumFont = new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel);
            statsFont = new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel);

            // With Opaque set, the background is not erased before painting, so OnPaint must cover
            // the whole surface, which the stretched background image does; double buffering with
            // all painting in WM_PAINT keeps the layered drawing from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Stretching the background to the control's size fills the area that Opaque leaves
            // unerased.
            e.Graphics.DrawImage(backImage, 0, 0, Width + 1, Height);
            // The cover is drawn before the case so the case image sits on top of it.
            e.Graphics.DrawImage(albumCoverImage, albumCoverRect.X - 
                backRect.X, albumCoverRect.Y - backRect.Y, 
                albumCoverRect.Width, albumCoverRect.Height);
            e.Graphics.DrawImage(albumCaseImage, albumCaseRect.X - 
                backRect.X, albumCaseRect.Y - backRect.Y, 
                albumCaseRect.Width, albumCaseRect.Height);
            // EllipsisCharacter cuts overflowing text at a character and appends an ellipsis
            // instead of wrapping or clipping mid-glyph.
            StringFormat format = new StringFormat();
            format.Trimming = StringTrimming.EllipsisCharacter;
            // The layout box runs from the text's left edge to the control's right edge: with
            // Width 400, nowPlayingRect.X 150 and backRect.X 100, x is 50 and width is 350.
            Rectangle rect = new Rectangle(nowPlayingRect.X - backRect.X, 
                nowPlayingRect.Y - backRect.Y, Width - nowPlayingRect.X + backRect.X, 
                nowPlayingRect.Height + 3);
            // The coloured text box is one pixel higher than the shadow box, so the black copy
            // shows as a one-pixel shadow below it.
            Rectangle textRect = new Rectangle(nowPlayingRect.X - backRect.X, 
                nowPlayingRect.Y - backRect.Y - 1, Width - nowPlayingRect.X + backRect.X, 
                nowPlayingRect.Height + 3);
            // The shadow is drawn first so the coloured text covers it.
            e.Graphics.DrawString(nowPlayingText, nowPlayingFont, shadowBrush, rect, format);
            e.Graphics.DrawString(nowPlayingText, nowPlayingFont, nowPlayingBrush, textRect, format);
            // The title box is padded by 6 pixels in height, the artist box by 5, and the others
            // by 3.
            rect = new Rectangle(titleRect.X - backRect.X, titleRect.Y - backRect.Y, 
                Width - titleRect.X + backRect.X, titleRect.Height + 6);
            textRect = new Rectangle(titleRect.X - backRect.X, titleRect.Y - backRect.Y - 1, 
                Width - titleRect.X + backRect.X, titleRect.Height + 6);         
            e.Graphics.DrawString(titleText, titleFont, shadowBrush, rect, format);
            e.Graphics.DrawString(titleText, titleFont, titleBrush, textRect, format);
            rect = new Rectangle(artistRect.X - backRect.X, artistRect.Y - backRect.Y, 
                Width - artistRect.X + backRect.X, artistRect.Height + 5);
            textRect = new Rectangle(artistRect.X - backRect.X, artistRect.Y - backRect.Y - 1, 
                Width - artistRect.X + backRect.X, artistRect.Height + 5);
            e.Graphics.DrawString(artistText, artistFont, shadowBrush, rect, format);
            e.Graphics.DrawString(artistText, artistFont, artistBrush, textRect, format);
            rect = new Rectangle(statsRect.X - backRect.X, statsRect.Y - backRect.Y, 
                Width - statsRect.X + backRect.X, statsRect.Height + 3);
            textRect = new Rectangle(statsRect.X - backRect.X, statsRect.Y - backRect.Y - 1, 
                Width - statsRect.X + backRect.X, statsRect.Height + 3);
            e.Graphics.DrawString(statsText, statsFont, shadowBrush, rect, format);
            e.Graphics.DrawString(statsText, statsFont, statsBrush, textRect, format);
            rect = new Rectangle(albumRect.X - backRect.X, albumRect.Y - backRect.Y, 
                Width - albumRect.X + backRect.X, albumRect.Height + 3);
            textRect = new Rectangle(albumRect.X - backRect.X, albumRect.Y - backRect.Y - 1, 
                Width - albumRect.X + backRect.X, albumRect.Height + 3);          
            e.Graphics.DrawString(albumText, albumFont, shadowBrush, rect, format);
            e.Graphics.DrawString(albumText, albumFont, albumBrush, textRect, format);
            // The StringFormat is created for each paint and released here.
            format.Dispose();
        }

        /// <summary>
        /// Invalidating on resize makes the stretched background and the text widths be recomputed
        /// for the new size.
        /// </summary>
        private void MusicInfoPanel_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// When disposing is true, the designer component container is disposed before the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup that sets font-based autoscaling and attaches the Resize handler.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "MusicInfoPanel";
            Resize += new EventHandler(MusicInfoPanel_Resize);
            ResumeLayout(false);
        }
    }
}
