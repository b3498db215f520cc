using System;
using MyTrackBar = cbar.CBar;

namespace CyroLia
{
    /// <summary>
    /// Event arguments that carry the track bar whose value changed
    /// </summary>
    public class ValueChangedArgs : EventArgs
    {
        /// <summary>
        /// trackbar containing the object
        /// </summary>
        private MyTrackBar trackBar;

        /// <summary>
        /// Constructive trackbar sitting in this class
        /// </summary>
        /// <param name = "tb">utilizing control</param>
        public ValueChangedArgs(MyTrackBar tb)
        {
            // The event hands back this same control, so handlers can read its current state.
            this.trackBar = tb;
        }
        /// <summary>
        ///     Used to return this EQ slider for information gathering purposes
        /// </summary>
        public MyTrackBar EQSlider
        {
            // Read-only, because the slider is fixed when the arguments are created.
            get
            {
                return this.trackBar;
            }
        }
    }
}
