using System;
using System.ComponentModel;

namespace CyroLia
{
    public partial class TabsControl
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
            this.SuspendLayout();
            // 
            // TabsControl
            // 
            this.Name = "TabsControl";
            this.MouseLeave += new System.EventHandler(this.TabsControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TabsControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabsControl_MouseDown);
            this.Resize += new System.EventHandler(this.TabsControl_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TabsControl_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
