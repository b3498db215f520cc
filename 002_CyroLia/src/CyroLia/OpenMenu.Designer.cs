namespace CyroLia
{
    partial class OpenMenu
    {
        public OpenMenu()
        {
            InitializeComponent();

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        internal System.Drawing.Rectangle backRect;
        internal System.Drawing.Rectangle oldBackRect;

        internal System.Drawing.Rectangle backButtonRect;
        internal System.Drawing.Rectangle forwardButtonRect;
        internal System.Drawing.Rectangle closeRect;

        internal System.Drawing.Rectangle backButtonHRect;
        internal System.Drawing.Rectangle forwardButtonHRect;
        internal System.Drawing.Rectangle closeHRect;

        internal System.Drawing.Rectangle backButtonPRect;
        internal System.Drawing.Rectangle forwardButtonPRect;
        internal System.Drawing.Rectangle closePRect;

        internal System.Drawing.Image backImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image backButtonImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image backButtonHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image backButtonPImage = new System.Drawing.Bitmap(1, 1);
        
        internal System.Drawing.Image forwardButtonImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image forwardButtonHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image forwardButtonPImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image closeImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image closeHImage = new System.Drawing.Bitmap(1, 1);
        internal System.Drawing.Image closePImage = new System.Drawing.Bitmap(1, 1);

        internal System.Drawing.Image cImage = new System.Drawing.Bitmap(1, 1);

        private System.ComponentModel.IContainer components = null;
    }
}
