/*
 * Declares the events the mouse-up handler raises when a pressed button is released, one event per
 * button.
 */
namespace CyroLia
{
    public partial class PlControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised on every repeat toggle, on or off, with empty arguments.
        /// </summary>
        public event RepeatEventDelegate RepeatEvent;
        public event ShuffleEventDelegate ShuffleEvent;
        public event LoadEventDelegate LoadEvent;
        public event SaveEventDelegate SaveEvent;
        public event AddEventDelegate AddEvent;
        public event RemoveEventDelegate RemoveEvent;
    }
}
