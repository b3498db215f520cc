/*
 * A composite list control that places a playlist drawing surface, filling the control, beside a
 * narrow scroller docked on the right, which starts hidden. The list's scroll events and this
 * control's resizes update the scroller. The scroller's scroll events move the list's drawn area.
 * The list's drag and play events are raised again to the host as this control's own events. The
 * item, selection and playing-index properties read and write the drawing surface directly.
 */
namespace CyroLia
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class norvavioList : UserControl
    {
        private IContainer components = null;
        internal PlaylistGDI playlistGDI1;
        internal ListScroller listControl1;

        public event DragEventDelegate DragEvent;

        public event PlayEventDelegate PlayEvent;

        /// <summary>
        /// The play and scroller handlers are attached only after InitializeComponent, because both
        /// child controls are created there; the drag and list-scroll handlers are attached inside
        /// it.
        /// </summary>
        public norvavioList()
        {
            this.InitializeComponent();
            this.playlistGDI1.PlayEvent += new PlaylistGDI.PlayEventDelegate(this.playlistGDI1_PlayEvent);
            this.listControl1.ScrollEvent += new ListScroller.ScrollEventDelegate(this.listControl1_ScrollEvent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.playlistGDI1 = new PlaylistGDI();
            this.listControl1 = new ListScroller();
            base.SuspendLayout();
            this.playlistGDI1.AutoValidate = AutoValidate.Disable;
            this.playlistGDI1.Dock = DockStyle.Fill;
            this.playlistGDI1.Location = new Point(0, 0);
            this.playlistGDI1.Name = "playlistGDI1";
            this.playlistGDI1.playingIndex = -1;
            this.playlistGDI1.Size = new Size(179, 367);
            this.playlistGDI1.TabIndex = 0;
            this.playlistGDI1.DragEvent += new PlaylistGDI.DragEventDelegate(this.playlistGDI1_DragEvent);
            this.playlistGDI1.ScrollEvent += new PlaylistGDI.ScrollEventDelegate(this.playlistGDI1_ScrollEvent);
            this.listControl1.BackColor = Color.Transparent;
            this.listControl1.Dock = DockStyle.Right;
            this.listControl1.Location = new Point(179, 0);
            this.listControl1.Name = "listControl1";
            this.listControl1.Size = new Size(13, 367);
            this.listControl1.TabIndex = 1;
            this.listControl1.Visible = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.playlistGDI1);
            base.Controls.Add(this.listControl1);
            base.Name = "norvavioList";
            base.Size = new Size(192, 367);
            base.Resize += new EventHandler(this.norvavioList_Resize);
            base.ResumeLayout(false);
        }

        private void norvavioList_Resize(object sender, EventArgs e)
        {
            this.updateScroller();
        }

        private void listControl1_ScrollEvent(object sender, EventArgs e)
        {
            // The scroller's current position becomes the list's new draw start, which keeps the
            // drawn rows in step with the handle.
            this.playlistGDI1.setDrawArea(this.listControl1.getFrom());
        }

        /// <summary>
        /// Wheel input is passed on only while the scroller is visible, so when every row fits, the
        /// wheel has no effect here.
        /// </summary>
        internal void mouseWheel(int delta)
        {
            if (this.listControl1.Visible)
            {
                this.listControl1.mousewheel(delta);
            }
        }

        private void playlistGDI1_DragEvent(object sender, EventArgs e)
        {
            this.sendDragEvent();
        }

        private void playlistGDI1_PlayEvent(object sender, EventArgs e)
        {
            this.sendEvent();
        }

        private void playlistGDI1_ScrollEvent(object sender, EventArgs e)
        {
            this.updateScroller();
        }

        private void sendDragEvent()
        {
            // The delegate is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            DragEventDelegate handler = this.DragEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void sendEvent()
        {
            PlayEventDelegate handler = this.PlayEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        internal void setPlaying(Point point)
        {
            this.playlistGDI1.setPlaying(point);
        }

        /// <summary>
        /// A draw area of 1.0 or more hides the scroller. A smaller value, such as 0.25, shows it
        /// with a handle size of 0.25, placed at the list's getFrom value.
        /// </summary>
        public void updateScroller()
        {
            double from = this.playlistGDI1.getFrom();
            double drawArea = this.playlistGDI1.getDrawArea();
            if (drawArea >= 1.0)
            {
                this.listControl1.Visible = false;
            }
            else
            {
                this.listControl1.Visible = true;
                this.listControl1.setHandlerFrom(from);
                this.listControl1.setHandlerSize(drawArea);
            }
        }

        public ArrayList Items
        {
            get
            {
                return this.playlistGDI1.itemArray;
            }
            set
            {
                this.playlistGDI1.itemArray = value;
            }
        }

        public int playingIndex
        {
            get
            {
                return this.playlistGDI1.playingIndex;
            }
            set
            {
                this.playlistGDI1.playingIndex = value;
            }
        }

        public ArrayList SelectedItems
        {
            get
            {
                return this.playlistGDI1.SelectedItems;
            }
        }

        /// <summary>
        /// Reading this resets tdIndex to -1, so a second read returns -1 until the list sets a new
        /// target; read it once per drag event.
        /// </summary>
        public int dragToIndex
        {
            get
            {
                int tdIndex = this.playlistGDI1.tdIndex;
                this.playlistGDI1.tdIndex = -1;
                return tdIndex;
            }
        }

        public delegate void DragEventDelegate(object sender, EventArgs e);

        public delegate void PlayEventDelegate(object sender, EventArgs e);
    }
}
