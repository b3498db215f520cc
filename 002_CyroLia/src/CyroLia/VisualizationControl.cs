/*
 * Shows a BassVis Sonique visualization plugin for a BASS stream. Other code sets the plugin and
 * _stream handles. start() runs a 30 ms timer whose ticks invalidate the control, and each repaint
 * renders the plugin into the control's device context. When stopped, the control is painted
 * black. Resizing passes the new size to the plugin.
 */
#region Using Declerations

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Un4seen.Bass;
using Un4seen.Bass.AddOn.Vis;

#endregion

namespace CyroLia
{
   public class VisualizationControl : System.Windows.Forms.UserControl
   {
      private System.ComponentModel.IContainer components;
      private Timer timerVis;

      /// <summary>
      /// Stream handle passed to the plugin on each render.
      /// </summary>
      internal int _stream;
      internal int plugin;

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null) components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() 
      {
         this.components = new System.ComponentModel.Container();
         this.timerVis = new System.Windows.Forms.Timer(this.components);
         this.SuspendLayout();
         // 
         // timerVis
         // 
         this.timerVis.Interval = 30;
         this.timerVis.Tick += new System.EventHandler(this.timerVis_Tick);
         // 
         // VisualizationControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "VisualizationControl";
         this.Resize += new System.EventHandler(this.VisualizationControl_Resize);
         this.ResumeLayout(false);

      }
      #region Constructor

      public VisualizationControl()
      {
         InitializeComponent();
         SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      }

      #endregion

      #region Public methods

      public void start()
      {
         timerVis.Start();
      }

      public void stop()
      {
         timerVis.Stop();
      }

      #endregion
      
      #region Events
      protected override void OnPaint(PaintEventArgs e)
      {
         // The running timer is what tells OnPaint to render. After stop() the next repaint clears
         // to black.
         if (timerVis.Enabled)
         {
            // The HDC must be released before the Graphics object is used again.
            IntPtr h = e.Graphics.GetHdc();
            BassVis.BASS_SONIQUEVIS_Render(plugin, _stream, h);
            e.Graphics.ReleaseHdc(h);
         }
         else
         {
            e.Graphics.Clear(Color.Black);
         }
      }

      private void VisualizationControl_Resize(object sender, System.EventArgs e)
      {
         // This runs on every resize, even while the timer is stopped.
         BassVis.BASS_SONIQUEVIS_Resize(plugin, this.Width, this.Height);
      }

      private void timerVis_Tick(object sender, System.EventArgs e)
      {
         Invalidate();
      }

      #endregion
   }
} // namespace
