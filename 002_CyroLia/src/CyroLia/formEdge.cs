/*
 * Paints a border strip from a top cap, a stretched middle and a bottom cap, repaints on resize,
 * and shows resize cursors that depend on where the pointer is along the strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyroLia
{
    public partial class formEdge : UserControl
    {
        public Image middle;
        public Image top;
        public Image bottom;
        private bool rightEdge;
        public formEdge()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn until all three images are set.
            if (middle != null && top != null && bottom != null)
            {
                e.Graphics.DrawImage(top, 0, 0);
                // The middle image is stretched one pixel longer than the gap so no seam shows:
                // Height 100 with 10-pixel caps draws 81 rows from y 10, and the bottom cap then
                // covers row 90.
                e.Graphics.DrawImage(middle, 0, top.Height, this.Width, this.Height-bottom.Height-top.Height+1);
                e.Graphics.DrawImage(bottom, 0, this.Height - bottom.Height);
            }
        }
        private void formEdge_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        private void formEdge_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                // Within 6 pixels of the top or bottom a diagonal cursor shows, mirrored once
                // setRightEdge has run; elsewhere a horizontal one shows. The cursor is left
                // unchanged while the left button is held.
                if (e.Y < 6 &&rightEdge)
                    this.Cursor = Cursors.SizeNESW;
                else if (this.Height - e.Y < 6 &&rightEdge)
                    this.Cursor = Cursors.SizeNWSE;
                else if (e.Y <6)
                    this.Cursor=Cursors.SizeNWSE;
                else if (this.Height - e.Y < 6)
                    this.Cursor = Cursors.SizeNESW;
                else if(this.Cursor!=Cursors.SizeWE)
                    this.Cursor = Cursors.SizeWE;
            }

        }
        internal void setRightEdge()
        {
            rightEdge = true;
        }
    }
}
