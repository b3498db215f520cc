/*
 * Paints the splitter with a replaceable image, stretched over the splitter's rectangle on each
 * paint and redrawn whenever the splitter moves.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CyroLia
{
    /// <summary>
    /// A SplitContainer whose splitter is the skin's image, stretched over the splitter's area.
    /// </summary>
    public class CustomSplitContainer : SplitContainer
    {
        /// <summary>
        /// The 1×1 bitmap lets OnPaint draw before another image is assigned; it must not be null,
        /// since DrawImage throws on null.
        /// </summary>
        public Image image = new Bitmap(1, 1);

        public CustomSplitContainer()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after the base painting so the image covers the default splitter.
            e.Graphics.DrawImage(image, this.SplitterRectangle);
        }

        private void CustomSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // A move changes SplitterRectangle, so the whole control is repainted to clear the old
            // spot and draw the new one.
            this.Invalidate();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomSplitContainer
            // 
            this.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.CustomSplitContainer_SplitterMoved);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
