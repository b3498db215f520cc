using System;
using System.IO;
using System.Windows.Forms;

namespace CyroLia
{
    /// <summary>
    /// The Apple trailers tab: a wall of trailer posters (DXcovers). TrailerEvent tells that the play
    /// button of a trailer's details was clicked; getStreamURL then gives that trailer's address.
    /// </summary>
    public partial class AppleTrailers : UserControl
    {
        public delegate void TrailerEventDelegate(object sender, EventArgs e);
        public event TrailerEventDelegate TrailerEvent;

        private bool started = false;

        public AppleTrailers()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The covers start the first time the control is shown with a handle, since the device is
        /// made at their size then, and are drawn only while the control is visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible && this.IsHandleCreated && !started)
            {
                started = true;
                // DXcovers saves the posters there but does not make the folder.
                Directory.CreateDirectory(Path.Combine(Application.StartupPath, "cache"));
                dxCovers.init();
            }
            renderTimer.Enabled = this.Visible && started;
        }

        private void renderTimer_Tick(object sender, EventArgs e)
        {
            dxCovers.render();
        }

        private void dxCovers_TrailerEvent(object sender, EventArgs e)
        {
            if (TrailerEvent != null)
                TrailerEvent(this, e);
        }

        public string getStreamURL()
        {
            return dxCovers.getStreamURL();
        }
    }
}
