namespace CyroLia
{
    partial class AppleTrailers
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && started)
            {
                dxCovers.close();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dxCovers = new CyroLia.DXcovers();
            this.renderTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // dxCovers
            // 
            this.dxCovers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dxCovers.Location = new System.Drawing.Point(0, 0);
            this.dxCovers.Name = "dxCovers";
            this.dxCovers.Size = new System.Drawing.Size(450, 419);
            this.dxCovers.TabIndex = 0;
            this.dxCovers.TrailerEvent += new CyroLia.DXcovers.TrailerEventDelegate(this.dxCovers_TrailerEvent);
            // 
            // renderTimer
            // 
            this.renderTimer.Interval = 15;
            this.renderTimer.Tick += new System.EventHandler(this.renderTimer_Tick);
            // 
            // AppleTrailers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.dxCovers);
            this.Name = "AppleTrailers";
            this.Size = new System.Drawing.Size(450, 419);
            this.ResumeLayout(false);

        }

        #endregion

        private DXcovers dxCovers;
        private System.Windows.Forms.Timer renderTimer;
    }
}
