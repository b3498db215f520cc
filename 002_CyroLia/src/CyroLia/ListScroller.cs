/*
 * A custom vertical scrollbar control that draws its track and thumb from two images, each split
 * by init into an 8-pixel top cap, a stretched middle and an 8-pixel bottom cap. The thumb's top,
 * handlerFrom, is kept in pixels, and its height is scrollProcent times the control height. The
 * mouse wheel, a timer that runs while a button is held, and thumb dragging each clamp handlerFrom
 * to the range 0 through Height minus the thumb height and then raise ScrollEvent. Listeners read
 * the position as a fraction through getFrom. Callers size the thumb with setHandlerSize and place
 * it with setHandlerFrom. Until init runs, the drawn images are 1x1 placeholders.
 */
namespace CyroLia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class ListScroller : UserControl
    {
        private int relative;
        private bool handlerDrag = false;
        private int handlerFrom = 0;
        private int mouseDiff = 0;
        /// <summary>
        /// Thumb height as a fraction of the control height. OnPaint caps values of 1 or more at 1
        /// and hides the control.
        /// </summary>
        private double scrollProcent; //the procent, 0.1 means 10%

        private ScrollEventDelegate scrollEventHandler;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Timer scrolltimer;
        public Image back = new Bitmap(1, 1);
        private Image tback = new Bitmap(1, 1);
        private Image bback = new Bitmap(1, 1);
        public Image handle = new Bitmap(1, 1);
        private Image thandle = new Bitmap(1, 1);
        private Image bhandle = new Bitmap(1, 1);
        public ListScroller()
        {
            this.InitializeComponent();
            base.MouseWheel += new MouseEventHandler(this.ListControl_MouseWheel);
        }

        /// <summary>
        /// The cap slices are drawn at their natural size and only the middle slices are stretched,
        /// so both source images need more than 16 pixels of height for a middle to exist.
        /// </summary>
        public void init(Image back, Image handle)
        {
            this.tback = this.crop(back, back.Width, 8, 0, 0);
            this.bback = this.crop(back, back.Width, 8, 0, back.Height - 8);
            this.back = this.crop(back, back.Width, back.Height - 16, 0, 8);

            this.thandle = this.crop(handle, handle.Width, 8, 0, 0);
            this.bhandle = this.crop(handle, handle.Width, 8, 0, handle.Height - 8);
            this.handle = this.crop(handle, handle.Width, handle.Height - 16, 0, 8);
        }

        private void ListControl_MouseWheel(object sender, MouseEventArgs e)
        {
            this.mousewheel(e.Delta);
        }

        /// <summary>
        /// Positive delta moves the thumb up. A wheel notch of 120 moves it 12 pixels. With Height
        /// 150 and scrollProcent 0.4, the thumb is 60 pixels tall, so handlerFrom is held between 0
        /// and 90.
        /// </summary>
        internal void mousewheel(int delta)
        {
            this.handlerFrom += -delta / 10;

            if (this.handlerFrom < 0)
            {
                this.handlerFrom = 0;
            }
            else if (this.handlerFrom > (base.Height - ((int)(this.scrollProcent * base.Height))))
            {
                this.handlerFrom = base.Height - ((int)(this.scrollProcent * base.Height));
            }
            this.sendEvent();
            base.Invalidate();
        }

        private void sendEvent()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null to invoke.
            ScrollEventDelegate handler = this.scrollEventHandler;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Copies the width by height region at (x, y) into a new 32-bit ARGB bitmap at 1:1 scale.
        /// Nearest-neighbour interpolation keeps pixels unblended. Any exception yields null.
        /// </summary>
        public Image crop(Image image, int width, int height, int x, int y)
        {
            try
            {
                Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                graphics.DrawImage(image, new Rectangle(0, 0, width, height), x, y, width, height, GraphicsUnit.Pixel);
                graphics.Dispose();
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            if (this.scrollProcent >= 1)
            {
                this.scrollProcent = 1;
                this.Hide();
            }

            // The clamp is repeated because Height or scrollProcent may have changed since the
            // thumb last moved. The event is raised only when the thumb has to be pulled back up.
            if (this.handlerFrom < 0)
            {
                this.handlerFrom = 0;
            }
            else if (this.handlerFrom > (base.Height - ((int)(this.scrollProcent * base.Height))))
            {
                this.handlerFrom = base.Height - ((int)(this.scrollProcent * base.Height));
                this.sendEvent();
            }

            Graphics g = e.Graphics;
            g.DrawImage(this.tback, 0, 5);
            g.DrawImage(this.back, new Rectangle(0, 13, base.Width - 2, base.Height - 26));
            g.DrawImage(this.bback, 0, base.Height - 8 - 5);
            int handleHeight = (int)(this.scrollProcent * base.Height);
            // The middle runs from 13 pixels below handlerFrom for 1.01 times the thumb height
            // minus 26. For handleHeight 60, that is 34 pixels, ending at handlerFrom + 47, which
            // is exactly where the bottom cap is drawn.
            g.DrawImage(this.handle, new Rectangle(0, this.handlerFrom + 8 + 5, base.Width - 2, (int)((handleHeight * 1.01) - 8 - 8 - 10)));
            g.DrawImage(this.thandle, 0, this.handlerFrom + 5);
            g.DrawImage(this.bhandle, 0, (this.handlerFrom + handleHeight) - 8 - 5);
        }

        public void setHandlerSize(double procent)
        {
            this.scrollProcent = procent;
            base.Invalidate();
        }

        private void ListControl_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void ListControl_MouseDown(object sender, MouseEventArgs e)
        {
            // This offset converts screen Y into client Y, so the timer can keep following the
            // cursor after it leaves the control. A press inside the thumb starts a drag that
            // keeps the grab point under the cursor.
            this.mouseDiff = e.Y - Cursor.Position.Y;
            if ((e.Y > this.handlerFrom) && (e.Y < (this.handlerFrom + ((int)(this.scrollProcent * base.Height)))))
            {
                this.handlerDrag = true;
                this.relative = e.Y - this.handlerFrom;
            }
            this.scrolltimer.Start();
        }

        /// <summary>
        /// Outside a drag, the thumb bottom steps toward the cursor by at most 20 pixels per tick.
        /// A cursor 50 pixels above the bottom moves the thumb 20 pixels, while one 7 pixels above
        /// moves it 7.
        /// </summary>
        private void scrolltimer_Tick(object sender, EventArgs e)
        {
            int oldFrom = this.handlerFrom;
            int mouseY = Cursor.Position.Y + this.mouseDiff;
            int handleBottom = this.handlerFrom + (int)(this.scrollProcent * base.Height);
            if (!this.handlerDrag)
            {
                if (mouseY < handleBottom)
                {
                    if (mouseY - handleBottom > -20)
                    {
                        this.handlerFrom += mouseY - handleBottom;
                    }
                    else
                    {
                        this.handlerFrom -= 20;
                    }
                    if (this.handlerFrom < 0)
                    {
                        this.handlerFrom = 0;
                    }
                    if (oldFrom != this.handlerFrom)
                    {
                        this.sendEvent();
                        base.Invalidate();
                    }
                }
                else if (mouseY > handleBottom)
                {
                    if (mouseY - handleBottom < 20)
                    {
                        this.handlerFrom += mouseY - handleBottom;
                    }
                    else
                    {
                        this.handlerFrom += 20;
                    }
                    if (this.handlerFrom > (base.Height - ((int)(this.scrollProcent * base.Height))))
                    {
                        this.handlerFrom = base.Height - ((int)(this.scrollProcent * base.Height));
                    }
                    if (oldFrom != this.handlerFrom)
                    {
                        this.sendEvent();
                        base.Invalidate();
                    }
                }
            }
            else
            {
                // During a drag, the thumb top follows the cursor minus the offset recorded at
                // mouse down.
                this.handlerFrom = -this.relative + mouseY;
                if (this.handlerFrom < 0)
                {
                    this.handlerFrom = 0;
                }
                else if (this.handlerFrom > (base.Height - ((int)(this.scrollProcent * base.Height))))
                {
                    this.handlerFrom = base.Height - ((int)(this.scrollProcent * base.Height));
                }
                if (oldFrom != this.handlerFrom)
                {
                    this.sendEvent();
                    base.Invalidate();
                }
            }
        }

        public double getFrom()
        {
            // Returns the thumb top as a fraction of the control height. For example, handlerFrom
            // 45 with Height 150 gives 0.3.
            return (double)this.handlerFrom / base.Height;
        }

        public event ScrollEventDelegate ScrollEvent
        {
            // Synchronized makes subscribing and unsubscribing lock on the control instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.scrollEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.scrollEventHandler -= value;
            }
        }

        private void ListControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Stopping the timer ends both stepping and dragging, and clearing the flag makes the
            // next press decide afresh.
            this.scrolltimer.Stop();
            this.handlerDrag = false;
        }

        internal void setHandlerFrom(double pf)
        {
            // This neither clamps, repaints nor raises ScrollEvent. The next OnPaint clamps the
            // value.
            this.handlerFrom = (int)(pf * base.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.scrolltimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			//scrolltimer
			//
			this.scrolltimer.Tick += new System.EventHandler(this.scrolltimer_Tick);
			//
			//ListScroller
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "ListControl";
			this.Size = new System.Drawing.Size(15, 150);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListControl_MouseClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListControl_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListControl_MouseUp);
			this.ResumeLayout(false);
        }
        #endregion

        #region ScrollEventDelegate Nested Types
        public delegate void ScrollEventDelegate(object sender, EventArgs e);
        #endregion
    }
}
