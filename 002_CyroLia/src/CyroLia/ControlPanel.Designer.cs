using System;
using System.ComponentModel;

namespace CyroLia
{
    public partial class ControlPanel
    {
        #region Designer generated code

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
            if (disposing)
            {
                
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.timerAnimate = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerAnimate
            // 
            this.timerAnimate.Interval = 25;
            this.timerAnimate.Tick += new System.EventHandler(this.timerAnimate_Tick);
            // 
            // ControlPanel
            // 
            this.Name = "ControlPanel";
            this.MouseLeave += new System.EventHandler(this.ControlPanel_MouseLeave_1);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ControlPanel_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlPanel_MouseDown);
            this.Resize += new System.EventHandler(this.ControlPanel_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControlPanel_MouseUp);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Timer timerAnimate;

        #endregion
        #endregion
    }
}
