/*
 * An owner-drawn playlist control that paints a scrollable list of Item rows in fixed 17-pixel
 * rows and turns mouse input into selection, play and drag-reorder signals. All state lives in
 * itemArray and the scroll offset from: OnPaint and currentIndex both place item i at y = (i -
 * from) * rowHeight, so drawing and hit-testing always agree. A press records the press row, moves
 * track a target row and auto-scroll, and the release raises DragEvent only if the two rows
 * differ. Outside code syncs scrolling through the fractions from getFrom, getDrawArea and
 * setDrawArea, and hears of drag scrolling through ScrollEvent.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing.Drawing2D;

namespace CyroLia
{
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Resources;
    using System.Windows.Forms;
    public class PlaylistGDI : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Row under the last mouse press, or -1 when no press is active; MouseMove only tracks a
        /// drag while this is not -1.
        /// </summary>
        private int fdIndex = -1;
        /// <summary>
        /// Index of the item drawn in the top row. It is moved by setDrawArea and by drag
        /// auto-scrolling.
        /// </summary>
        private int from;
        /// <summary>
        /// Drop target row; currentIndex can set it to itemArray.Count, which means below the last
        /// item.
        /// </summary>
        internal int tdIndex = -1;
        private bool ctrl = false;
        private PlayEventDelegate playEventHandler;
        private ScrollEventDelegate scrollEventHandler;
        private DragEventDelegate dragEventHandler;
        private bool dragShow = false;
        private int playRowHeight = 2;
        public Image playImage;

        /// <summary>
        /// Entries must be Item objects, because painting, selection and hit-testing cast every
        /// entry to Item.
        /// </summary>
        public System.Collections.ArrayList itemArray = new System.Collections.ArrayList();
        public Image selectImage;
        private int rowHeight = 17;
        /// <summary>
        /// The Synchronized accessors lock the control instance while a handler is added or
        /// removed.
        /// </summary>
        public event PlayEventDelegate PlayEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.playEventHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.playEventHandler -= value; }
        }

        public event ScrollEventDelegate ScrollEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.scrollEventHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.scrollEventHandler -= value; }

        }

        public event DragEventDelegate DragEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.dragEventHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.dragEventHandler -= value; }
        }

        public PlaylistGDI()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DoubleBuffered lets the many Invalidate calls from mouse handlers repaint without
        /// visible flicker.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.Disable;
            this.DoubleBuffered = true;
            this.Name = "PlaylistGDI";
            this.MouseMove += new MouseEventHandler(this.PlaylistGDI_MouseMove);
            this.MouseDoubleClick += new MouseEventHandler(this.PlaylistGDI_MouseDoubleClick);
            this.MouseDown += new MouseEventHandler(this.PlaylistGDI_MouseDown);
            this.Resize += new System.EventHandler(this.PlaylistGDI_Resize);
            this.MouseUp += new MouseEventHandler(this.PlaylistGDI_MouseUp);
            this.ResumeLayout(false);
        }

        private void sendPlayEvent()
        {
            // Copying the delegate to a local keeps it from turning null between the check and the
            // call. Handlers get empty EventArgs and must read state such as playingIndex or
            // tdIndex from the control.
            PlayEventDelegate playHandler = this.playEventHandler;
            if (playHandler != null)
            {
                playHandler(this, new EventArgs());
            }
        }

        private void sendScrollEvent()
        {
            ScrollEventDelegate scrollHandler = this.scrollEventHandler;
            if (scrollHandler != null)
            {
                scrollHandler(this, new EventArgs());
            }
        }

        private void sendDragEvent()
        {
            DragEventDelegate dragHandler = this.dragEventHandler;
            if (dragHandler != null)
            {
                dragHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Every item from the offset onward is drawn, and rows past the bottom edge are clipped.
        /// For example, with from = 3 item 5 starts at y = 34 and its text at y = 36.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            Graphics g = e.Graphics;
            using (Brush normalBrush = new SolidBrush(Color.FromArgb(0, 0, 0)))
            {
                Brush overBrush = new SolidBrush(Color.FromArgb(137, 143, 162)); //137 143 162
                Brush dragBrush = new SolidBrush(Color.Silver);

                StringFormat artistFormat = new StringFormat();
                artistFormat.Trimming = StringTrimming.EllipsisCharacter;

                StringFormat timeFormat = new StringFormat();
                timeFormat.Trimming = StringTrimming.EllipsisCharacter;
                timeFormat.Alignment = StringAlignment.Far;

                Rectangle artistR;
                Rectangle timeR;

                // These get placeholder values so they are definitely assigned; they are only used
                // for rows with an image, where they are recomputed.
                Rectangle downloadR = new Rectangle(0, 0, 1, 1);
                Rectangle ratingR = new Rectangle(0, 0, 1, 1);

                Font f = new Font("Arial", 8);
                for (int i = this.from; i < itemArray.Count; i++)
                {
                    // A row with an image starts its text at x = 24 so it clears the image drawn
                    // at x = 3. The download and rating columns sit at x = 124 and x = 224.
                    if (((Item)itemArray[i]).image != null)
                    {
                        artistR = new Rectangle(24, (i - from) * rowHeight + 2, this.Width - 3, 14);
                        timeR = new Rectangle(this.Width - 39, (i - from) * rowHeight + 2, 36, 14);

                        downloadR = new Rectangle(124, (i - from) * rowHeight + 2, this.Width - 3, 14);
                        ratingR = new Rectangle(224, (i - from) * rowHeight + 2, this.Width - 3, 14);
                    }
                    else
                    {
                        // Without an image, the artist box is narrowed by roughly the width of the
                        // time column at Width - 39.
                        artistR = new Rectangle(5, (i - from) * rowHeight + 2, this.Width - 40, 14);
                        timeR = new Rectangle(this.Width - 39, (i - from) * rowHeight + 2, 36, 14);
                    }


                    // Playing takes precedence over selected: a row that is both gets the play
                    // background and black text.
                    if (((Item)itemArray[i]).playing)
                    {
                        // The background is stretched over the full row height and drawn before
                        // the text so the text sits on top.
                        g.DrawImage(playImage, 3, (i - from) * rowHeight, this.Width-6, rowHeight);
                        g.DrawString(((Item)itemArray[i]).artist, f, normalBrush, artistR, artistFormat);
                        g.DrawString(((Item)itemArray[i]).time, f, normalBrush, timeR, timeFormat);

                        if (((Item)itemArray[i]).image != null)
                        {
                            g.DrawImage(((Item)itemArray[i]).image, 3, (i - from) * rowHeight + 2);
                            g.DrawString(((Item)itemArray[i]).downloads, f, normalBrush, downloadR, artistFormat);
                            g.DrawString(((Item)itemArray[i]).rating, f, normalBrush, ratingR, artistFormat);
                        }
                    }
                    else if (((Item)itemArray[i]).selected)
                    {
                        g.DrawImage(selectImage, 3, (i - from) * rowHeight, this.Width-6, rowHeight );
                        g.DrawString(((Item)itemArray[i]).artist, f, overBrush, artistR, artistFormat);
                        g.DrawString(((Item)itemArray[i]).time, f, overBrush, timeR, timeFormat);

                        if (((Item)itemArray[i]).image != null)
                        {
                            g.DrawString(((Item)itemArray[i]).downloads, f, overBrush, downloadR, artistFormat);
                            g.DrawString(((Item)itemArray[i]).rating, f, overBrush, ratingR, artistFormat);

                            g.DrawImage(((Item)itemArray[i]).image, 3, (i - from) * rowHeight + 2);
                        }
                    }
                    else
                    {
                        g.DrawString(((Item)itemArray[i]).artist, f, overBrush, artistR, artistFormat);
                        g.DrawString(((Item)itemArray[i]).time, f, overBrush, timeR, timeFormat);

                        if (((Item)itemArray[i]).image != null)
                        {
                            g.DrawString(((Item)itemArray[i]).downloads, f, overBrush, downloadR, artistFormat);
                            g.DrawString(((Item)itemArray[i]).rating, f, overBrush, ratingR, artistFormat);
                            g.DrawImage(((Item)itemArray[i]).image, 3, (i - from) * rowHeight + 2);
                        }
                    }
                }
                // The drop marker is a 2-pixel line at the top edge of the target row. With
                // tdIndex = 4 and from = 1 it sits at y = 50.
                if (dragShow)
                {
                    g.FillRectangle(dragBrush, 0, (tdIndex - from) * rowHeight-1, this.Width, 2);
                }
                overBrush.Dispose();
                dragBrush.Dispose();
                artistFormat.Dispose();
                timeFormat.Dispose();
                f.Dispose();
            }
        }

        public int playingIndex
        {
            get
            {
                // Returns the first playing item, or -1 if none is playing.
                int ret = -1;
                for (int i = 0; i < itemArray.Count; i++)
                {
                    if (((Item)itemArray[i]).playing)
                    {
                        ret = i;
                        break;
                    }
                }
                return ret;
            }

            set
            {

                // Negative values and empty lists are ignored. A value at or above Count throws
                // from the ArrayList indexer. The setter neither repaints nor raises PlayEvent.
                if (value >= 0 && itemArray.Count > 0)
                {
                    for (int i = 0; i < itemArray.Count; i++)
                    {
                        ((Item)itemArray[i]).playing = false;
                    }
                    ((Item)itemArray[value]).playing = true;
                }
            }
        }

        public ArrayList SelectedItems
        {
            get
            {
                // The result holds the same Item objects, not copies. Each one's Index is
                // refreshed to its current position, but only for items selected at the time of
                // the call.
                ArrayList al = new ArrayList();
                for (int i = 0; i < itemArray.Count; i++)
                {
                    if (((Item)itemArray[i]).selected)
                    {
                        ((Item)itemArray[i]).Index = i;
                        al.Add(itemArray[i]);
                    }
                }
                return al;
            }
        }

        public double getDrawArea()
        {
            // The viewport height as a fraction of the content height, counting two spare rows.
            // For example, Height 170 with 8 items gives 170 / (10 * 17) = 1.0; the value exceeds
            // 1 when everything fits.
            return (double)this.Height / ((itemArray.Count + 2) * rowHeight);
        }

        public ArrayList Items
        {
            get
            {
                // This is the live list, so changes show after the next repaint.
                return itemArray;
            }
        }

        private void mouseSelect(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int clickedIndex = currentIndex(e.Y);

                // The comparison must equal Keys.Control exactly, so Ctrl+Shift falls through to a
                // plain click.
                if (ModifierKeys == Keys.Control && clickedIndex > -1)
                {
                    if (clickedIndex < itemArray.Count)
                    {
                        ((Item)(itemArray[clickedIndex])).selected = !((Item)(itemArray[clickedIndex])).selected;
                    }
                }
                else if (clickedIndex > -1)
                {
                    // A plain click clears every selection first. A click below the list (index
                    // Count) therefore just deselects all, while -1 leaves the selection
                    // unchanged.
                    for (int i = 0; i < itemArray.Count; i++)
                    {
                        ((Item)(itemArray[i])).selected = false;
                    }
                    if (clickedIndex < itemArray.Count)
                    {
                        ((Item)(itemArray[clickedIndex])).selected = true;
                    }
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Maps a y pixel to an item index, where row i covers (i - from) * 17 exclusive to that
        /// value plus 17 inclusive. With from = 0 and 3 items, y 1..17 gives 0 and 35..51 gives 2.
        /// The y range 52..68 and y &lt;= 0 give -1, and y &gt; 68 gives 3, the item count.
        /// </summary>
        int currentIndex(int eY)
        {
            int clickedIndex = -1;
            for (int i = from; i < itemArray.Count; i++)
            {
                if ((eY > (i - from) * rowHeight) && (eY <= (i - from) * rowHeight + rowHeight))
                {
                    clickedIndex = i;

                }
            }
            if (eY > (itemArray.Count - from) * rowHeight + rowHeight)
            {
                return itemArray.Count;
            }

            return clickedIndex;
        }

        private void PlaylistGDI_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.setPlaying(e.Location);
            }
        }

        internal double getFrom()
        {
            // With an empty list this divides 0.0 by 0 and yields NaN.
            return (double)from / itemArray.Count;
        }

        internal void setDrawArea(double pr)
        {
            int oldFrom = from;
            // The fraction is truncated to an index: 20 items with pr = 0.37 gives 7. It is not
            // clamped, and pr = 1.0 draws no rows. Unlike drag scrolling, this raises no
            // ScrollEvent.
            from = (int)(itemArray.Count * pr);

            if (oldFrom != from)
            {
                this.Invalidate();
            }
        }

        private void PlaylistGDI_Resize(object sender, System.EventArgs e)
        {

        }

        private void PlaylistGDI_MouseDown(object sender, MouseEventArgs e)
        {
            // The press row is stored before selection changes. MouseMove compares every target
            // against it to decide whether a drag is under way; a press starts with no target.
            fdIndex = currentIndex(e.Y);
            tdIndex = -1;
            mouseSelect(e);

        }

        private void PlaylistGDI_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (fdIndex != -1)
                {
                    // The number of whole rows that fit: Height 100 gives 5.
                    int rows = this.Height / rowHeight;
                    tdIndex = currentIndex(e.Y);
                    // Once set, the hand cursor and marker stay until release, even if the pointer
                    // returns to the press row.
                    if (tdIndex != -1 && tdIndex != fdIndex)
                    {
                        this.Cursor = Cursors.Hand;
                        dragShow = true;
                    }
                    // Dragging within two rows of the top scrolls up by one item per mouse-move
                    // event, so the auto-scroll speed follows how often the mouse moves, not a
                    // timer.
                    // Above the list currentIndex gives -1 too, but so it does in the row below the
                    // last item, where the list must not scroll up.
                    if (((tdIndex < from + 2 && tdIndex != -1) || e.Y <= 0) && from > 0)
                    {
                        from--;
                        sendScrollEvent();
                    }
                    else if (tdIndex > from + rows - 2 && tdIndex <= itemArray.Count)
                    {
                        from++;
                        sendScrollEvent();
                    }

                }
                // The control repaints on every left-button move, even when no press was recorded.
                this.Invalidate();
            }
        }

        private void PlaylistGDI_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
            // A drop event is raised only when the target row differs from the press row. tdIndex
            // is not reset here, so handlers can read it after the event; the next press clears it.
            if (tdIndex != -1 && tdIndex != fdIndex)
            {
                sendDragEvent();
            }
            // The drag state is cleared after the event so handlers still see the marker state
            // unchanged.
            dragShow = false;
            fdIndex = -1;
            this.Invalidate();
        }

        internal void setPlaying(Point point)
        {
            // The point is in control coordinates. A hit in a -1 zone changes nothing. A hit below
            // the list clears every playing flag without raising PlayEvent.
            int clickedIndex = currentIndex(point.Y);

            if (clickedIndex > -1)
            {
                for (int i = 0; i < itemArray.Count; i++)
                {
                    ((Item)(itemArray[i])).playing = false;
                }
                if (clickedIndex < itemArray.Count)
                {
                    ((Item)(itemArray[clickedIndex])).playing = true;
                    sendPlayEvent();
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// These delegates share the EventHandler signature.
        /// </summary>
        public delegate void DragEventDelegate(Object sender, System.EventArgs e);

        public delegate void PlayEventDelegate(Object sender, System.EventArgs e);

        public delegate void ScrollEventDelegate(Object sender, System.EventArgs e);
    }

} 
