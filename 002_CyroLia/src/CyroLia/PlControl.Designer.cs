using System;
using System.Windows.Forms;
using System.Drawing;

namespace CyroLia
{
    partial class PlControl
    {
        internal enum ButtonState { STANDARD, HOVER, PRESSED, ACTIVE, ACTIVEHOVER, ACTIVEPRESSED };
        internal ButtonState saveState;
        internal ButtonState loadState;
        internal ButtonState addState;
        internal ButtonState removeState;
        internal ButtonState repeatState;
        internal ButtonState shuffleState;

        private int rightEdge;

        public delegate void RepeatEventDelegate(object sender, System.EventArgs e);
        public delegate void ShuffleEventDelegate(object sender, System.EventArgs e);
        public delegate void LoadEventDelegate(object sender, System.EventArgs e);
        public delegate void SaveEventDelegate(object sender, System.EventArgs e);
        public delegate void AddEventDelegate(object sender, System.EventArgs e);
        public delegate void RemoveEventDelegate(object sender, System.EventArgs e);

        public PlControl()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            rightEdge = backRect.X + backRect.Width;

            e.Graphics.DrawImage(backImage, 0, 0, this.Width+2, this.Height);
            e.Graphics.DrawImage(decoImage, decoRect.X - backRect.X, decoRect.Y - backRect.Y);
            e.Graphics.DrawImage(deco2Image, this.Width - rightEdge + deco2Rect.X, deco2Rect.Y - backRect.Y, deco2Rect.Width, deco2Rect.Height);
            
            if (saveState == ButtonState.STANDARD)
                e.Graphics.DrawImage(saveImage, this.Width - rightEdge + saveRect.X, saveRect.Y - backRect.Y, saveRect.Width, saveRect.Height);
            else if (saveState == ButtonState.HOVER)
                e.Graphics.DrawImage(saveHImage, this.Width - rightEdge + saveHRect.X, saveHRect.Y - backRect.Y, saveHRect.Width, saveHRect.Height);
            else if (saveState == ButtonState.PRESSED)
                e.Graphics.DrawImage(savePImage, this.Width - rightEdge + savePRect.X, savePRect.Y - backRect.Y, savePRect.Width, savePRect.Height);
                
            if (loadState == ButtonState.STANDARD)
                e.Graphics.DrawImage(loadImage, this.Width - rightEdge + loadRect.X, loadRect.Y - backRect.Y, loadRect.Width, loadRect.Height);
            else if (loadState == ButtonState.HOVER)
                e.Graphics.DrawImage(loadHImage, this.Width - rightEdge + loadHRect.X, loadHRect.Y - backRect.Y, loadHRect.Width, loadHRect.Height);
            else if (loadState == ButtonState.PRESSED)
                e.Graphics.DrawImage(loadPImage, this.Width - rightEdge + loadPRect.X, loadPRect.Y - backRect.Y, loadPRect.Width, loadPRect.Height);
                
            if (addState == ButtonState.STANDARD)
                e.Graphics.DrawImage(addImage, this.Width - rightEdge + addRect.X, addRect.Y - backRect.Y, addRect.Width, addRect.Height);
            else if (addState == ButtonState.HOVER)
                e.Graphics.DrawImage(addHImage, this.Width - rightEdge + addHRect.X, addHRect.Y - backRect.Y, addHRect.Width, addHRect.Height);
            else if (addState == ButtonState.PRESSED)
                e.Graphics.DrawImage(addPImage, this.Width - rightEdge + addPRect.X, addPRect.Y - backRect.Y, addPRect.Width, addPRect.Height);
            
            if (removeState == ButtonState.STANDARD)
                e.Graphics.DrawImage(removeImage, this.Width - rightEdge + removeRect.X, removeRect.Y - backRect.Y, removeRect.Width, removeRect.Height);
            else if (removeState == ButtonState.HOVER)
                e.Graphics.DrawImage(removeHImage, this.Width - rightEdge + removeHRect.X, removeHRect.Y - backRect.Y, removeHRect.Width, removeHRect.Height);
            else if (removeState == ButtonState.PRESSED)
                e.Graphics.DrawImage(removePImage, this.Width - rightEdge + removePRect.X, removePRect.Y - backRect.Y, removePRect.Width, removePRect.Height);
            
            
            if (repeatState == ButtonState.STANDARD)
                e.Graphics.DrawImage(repeatImage, this.Width - rightEdge + repeatRect.X, repeatRect.Y - backRect.Y, repeatRect.Width, repeatRect.Height);
            else if (repeatState == ButtonState.HOVER)
                e.Graphics.DrawImage(repeatHImage, this.Width - rightEdge + repeatHRect.X, repeatHRect.Y - backRect.Y, repeatHRect.Width, repeatHRect.Height);
            else if (repeatState == ButtonState.PRESSED)
                e.Graphics.DrawImage(repeatPImage, this.Width - rightEdge + repeatPRect.X, repeatPRect.Y - backRect.Y, repeatPRect.Width, repeatPRect.Height);
            else if (repeatState == ButtonState.ACTIVE)
                e.Graphics.DrawImage(repeatAImage, this.Width - rightEdge + repeatARect.X, repeatARect.Y - backRect.Y, repeatARect.Width, repeatARect.Height);
            else if (repeatState == ButtonState.ACTIVEHOVER)
                e.Graphics.DrawImage(repeatAHImage, this.Width - rightEdge + repeatAHRect.X, repeatAHRect.Y - backRect.Y, repeatAHRect.Width, repeatAHRect.Height);
            else if (repeatState == ButtonState.ACTIVEPRESSED)
                e.Graphics.DrawImage(repeatAPImage, this.Width - rightEdge + repeatAPRect.X, repeatAPRect.Y - backRect.Y, repeatAPRect.Width, repeatAPRect.Height);
            
            if (shuffleState == ButtonState.STANDARD)
                e.Graphics.DrawImage(shuffleImage, this.Width - rightEdge + shuffleRect.X, shuffleRect.Y - backRect.Y, shuffleRect.Width, shuffleRect.Height);
            else if (shuffleState == ButtonState.HOVER)
                e.Graphics.DrawImage(shuffleHImage, this.Width - rightEdge + shuffleHRect.X, shuffleHRect.Y - backRect.Y, shuffleHRect.Width, shuffleHRect.Height);
            else if (shuffleState == ButtonState.PRESSED)
                e.Graphics.DrawImage(shufflePImage, this.Width - rightEdge + shufflePRect.X, shufflePRect.Y - backRect.Y, shufflePRect.Width, shufflePRect.Height);
            else if (shuffleState == ButtonState.ACTIVE)
                e.Graphics.DrawImage(shuffleAImage, this.Width - rightEdge + shuffleARect.X, shuffleARect.Y - backRect.Y, shuffleARect.Width, shuffleARect.Height);
            else if (shuffleState == ButtonState.ACTIVEHOVER)
                e.Graphics.DrawImage(shuffleAHImage, this.Width - rightEdge + shuffleAHRect.X, shuffleAHRect.Y - backRect.Y, shuffleAHRect.Width, shuffleAHRect.Height);
            else if (shuffleState == ButtonState.ACTIVEPRESSED)
                e.Graphics.DrawImage(shuffleAPImage, this.Width - rightEdge + shuffleAPRect.X, shuffleAPRect.Y - backRect.Y, shuffleAPRect.Width, shuffleAPRect.Height);
            
            
           
        }
        private void PlControl_MouseDown(object sender, MouseEventArgs e)
        {
            int x = this.Width - rightEdge + loadRect.X;
            int y = loadRect.Y - backRect.Y;
            int width = loadRect.Width;
            int height = loadRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    loadState = ButtonState.PRESSED;
                    this.Invalidate();
                    return;
                }
            }
            x = this.Width - rightEdge + saveRect.X;
            y = saveRect.Y - backRect.Y;
            width = saveRect.Width;
            height = saveRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    saveState = ButtonState.PRESSED;
                    this.Invalidate();
                    return;
                }
            }
            
             x = this.Width - rightEdge + addRect.X;
             y = addRect.Y - backRect.Y;
             width = addRect.Width;
             height = addRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    addState = ButtonState.PRESSED;
                    this.Invalidate();
                    return;
                }
            }
            
             x = this.Width - rightEdge + removeRect.X;
             y = removeRect.Y - backRect.Y;
             width = removeRect.Width;
             height = removeRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    removeState = ButtonState.PRESSED;
                    this.Invalidate();
                    return;
                }
            }
            
             x = this.Width - rightEdge + repeatRect.X;
             y = repeatRect.Y - backRect.Y;
             width = repeatRect.Width;
             height = repeatRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    //must check if it is toggled on or off atm in order to determine which images to load
                    if (repeatState == ButtonState.ACTIVE || repeatState == ButtonState.ACTIVEHOVER)
                        repeatState = ButtonState.ACTIVEPRESSED;
                    else if (repeatState == ButtonState.STANDARD || repeatState == ButtonState.HOVER)
                        repeatState = ButtonState.PRESSED;
                    this.Invalidate();
                    return;
                }
            }
            
             x = this.Width - rightEdge + shuffleRect.X;
             y = shuffleRect.Y - backRect.Y;
             width = shuffleRect.Width;
             height = shuffleRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    //must check if it is toggled on or off atm in order to determine which images to load
                    if (shuffleState == ButtonState.ACTIVE || shuffleState == ButtonState.ACTIVEHOVER)
                        shuffleState = ButtonState.ACTIVEPRESSED;
                    else if (shuffleState == ButtonState.STANDARD || shuffleState == ButtonState.HOVER)
                        shuffleState = ButtonState.PRESSED;
                    this.Invalidate();
                }
            }
        }

        private void PlControl_MouseLeave(Object sender, EventArgs e)
        {
            resetStandard();
        }
        private void resetStandard()
        {
            if (loadState == ButtonState.HOVER)
            {
                loadState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (saveState == ButtonState.HOVER)
            {
                saveState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (addState == ButtonState.HOVER)
            {
                addState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (removeState == ButtonState.HOVER)
            {
                removeState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (repeatState == ButtonState.HOVER)
            {
                repeatState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (shuffleState == ButtonState.HOVER)
            {
                shuffleState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (repeatState == ButtonState.ACTIVEHOVER)
            {
                repeatState = ButtonState.ACTIVE;
                this.Invalidate();
            }
            if (shuffleState == ButtonState.ACTIVEHOVER)
            {
                shuffleState = ButtonState.ACTIVE;
                this.Invalidate();
            }
        }
        
        private void PlControl_MouseMove(Object sender, MouseEventArgs e)
        {            
            updateUI(e.Location);
        }

        internal void updateUI(Point e)
        { 
            resetStandard();
            int x = this.Width - rightEdge + loadRect.X;
            int y = loadRect.Y - backRect.Y;
            int width = loadRect.Width;
            int height = loadRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    if(loadState != ButtonState.PRESSED)
                        loadState = ButtonState.HOVER;
                    this.Invalidate();
                    return;
                }
            }
             x = this.Width - rightEdge + saveRect.X;
             y = saveRect.Y - backRect.Y;
             width = saveRect.Width;
             height = saveRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    if (saveState != ButtonState.PRESSED)
                        saveState = ButtonState.HOVER;
                    this.Invalidate();
                    return;
                }
            }
             x = this.Width - rightEdge + addRect.X;
             y = addRect.Y - backRect.Y;
             width = addRect.Width;
             height = addRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    if (addState != ButtonState.PRESSED)
                        addState = ButtonState.HOVER;
                    this.Invalidate();
                    return;
                }
            }
             x = this.Width - rightEdge + removeRect.X;
             y = removeRect.Y - backRect.Y;
             width = removeRect.Width;
             height = removeRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    if (removeState != ButtonState.PRESSED)
                        removeState = ButtonState.HOVER;
                    this.Invalidate();
                    return;
                }
            }
             x = this.Width - rightEdge + repeatRect.X;
             y = repeatRect.Y - backRect.Y;
             width = repeatRect.Width;
             height = repeatRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    //we must check if it is toggled on or off atm in order to determine which images to load
                    if (repeatState == ButtonState.ACTIVE)
                        repeatState = ButtonState.ACTIVEHOVER;
                    else if (repeatState == ButtonState.STANDARD)
                        repeatState = ButtonState.HOVER;
                    this.Invalidate();
                    return;
                }
            }
             x = this.Width - rightEdge + shuffleRect.X;
             y = shuffleRect.Y - backRect.Y;
             width = shuffleRect.Width;
             height = shuffleRect.Height;
            if (x < e.X && x + width > e.X)
            {
                if (y < e.Y && y + height > e.Y)
                {
                    //we must check if it is toggled on or off atm in order to determine which images to load
                    if (shuffleState == ButtonState.ACTIVE)
                        shuffleState = ButtonState.ACTIVEHOVER;
                    else if (shuffleState == ButtonState.STANDARD)
                        shuffleState = ButtonState.HOVER;
                    this.Invalidate();
                }
            }
        }

        private void PlControl_MouseUp(Object sender, MouseEventArgs e)
        {
            this.Invalidate();
            if (shuffleState == ButtonState.ACTIVEPRESSED)
            {
                shuffleState = ButtonState.STANDARD;
                if (ShuffleEvent != null)
                {
                    ShuffleEvent(this, new System.EventArgs());
                }
                return;
            }
            else if (shuffleState == ButtonState.PRESSED)
            {
                shuffleState = ButtonState.ACTIVE;
                if (ShuffleEvent != null)
                {
                    ShuffleEvent(this, new System.EventArgs());
                }
                return;
            }
            else if (repeatState == ButtonState.ACTIVEPRESSED)
            {
                repeatState = ButtonState.STANDARD;
                if (RepeatEvent != null)
                {
                    RepeatEvent(this, new System.EventArgs());
                }
                return;
            }
            else if (repeatState == ButtonState.PRESSED)
            {
                repeatState = ButtonState.ACTIVE;
                if (RepeatEvent != null)
                {
                    RepeatEvent(this, new System.EventArgs());
                }
                return;
            }
            
            
            else if (loadState == ButtonState.PRESSED)
            {
                loadState = ButtonState.STANDARD;
                if (LoadEvent != null)
                {
                    LoadEvent(this, new System.EventArgs());
                }
                return;
            }
            
             if (saveState == ButtonState.PRESSED)
            {
                saveState = ButtonState.STANDARD;
                if (SaveEvent != null)
                {
                    SaveEvent(this, new System.EventArgs());
                }
                return;
            }
            
             if (addState == ButtonState.PRESSED)
            {
                addState = ButtonState.STANDARD;
                if (AddEvent != null)
                {
                    AddEvent(this, new System.EventArgs());
                }
                return;
            }
            
             if (removeState == ButtonState.PRESSED)
            {
                removeState = ButtonState.STANDARD;
                if (RemoveEvent != null)
                {
                    RemoveEvent(this, new System.EventArgs());
                }
                return;
            }
            

        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PlControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "PlControl";
            this.Size = new System.Drawing.Size(110, 91);
            this.MouseLeave += new System.EventHandler(this.PlControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlControl_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PlControl_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion

        internal Rectangle backRect;
        internal Rectangle decoRect;
        internal Rectangle deco2Rect;

        internal Rectangle saveRect;
        internal Rectangle saveHRect;
        internal Rectangle savePRect;

        internal Rectangle loadRect;
        internal Rectangle loadHRect;
        internal Rectangle loadPRect;

        internal Rectangle shuffleRect;
        internal Rectangle shuffleHRect;
        internal Rectangle shufflePRect;

        internal Rectangle repeatARect;
        internal Rectangle repeatAHRect;
        internal Rectangle repeatAPRect;
        
        internal Rectangle shuffleARect;
        internal Rectangle shuffleAHRect;
        internal Rectangle shuffleAPRect;

        internal Rectangle repeatRect;
        internal Rectangle repeatHRect;
        internal Rectangle repeatPRect;

        internal Rectangle addRect;
        internal Rectangle addHRect;
        internal Rectangle addPRect;

        internal Rectangle removeRect;
        internal Rectangle removeHRect;
        internal Rectangle removePRect;

        internal System.Drawing.Image backImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image decoImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image deco2Image = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image saveImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image saveHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image savePImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image loadImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image loadHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image loadPImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image shuffleImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image shuffleHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image shufflePImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image repeatAImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image repeatAHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image repeatAPImage = new System.Drawing.Bitmap(1, 1);
        
        internal System.Drawing.Image shuffleAImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image shuffleAHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image shuffleAPImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image repeatImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image repeatHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image repeatPImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image addImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image addHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image addPImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image removeImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image removeHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image removePImage = new System.Drawing.Bitmap(1, 1);

        private System.ComponentModel.IContainer components = null;
    }
}
