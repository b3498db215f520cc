// Stand-in for Bass.Net's visualization add-on (Un4seen.Bass.AddOn.Vis): the calls VisualizationControl
// and the player's visualization menu make.
// There are no Sonique plugins here, so nothing is ever drawn.
using System;

namespace Un4seen.Bass.AddOn.Vis
{
    public static class BassVis
    {
        private static int plugins;

        /// <summary>
        /// Loads a plugin file to render at the size given; its handle, or 0 when there is no such
        /// file.
        /// </summary>
        public static int BASS_SONIQUEVIS_CreateVis(string file, int width, int height)
        {
            return System.IO.File.Exists(file) ? ++plugins : 0;
        }

        public static bool BASS_SONIQUEVIS_Free(int plugin)
        {
            return plugin != 0;
        }

        /// <summary>
        /// Draws the plugin's frame for the stream on the device context; false: nothing was drawn.
        /// </summary>
        public static bool BASS_SONIQUEVIS_Render(int plugin, int stream, IntPtr hdc)
        {
            return false;
        }

        /// <summary>
        /// Sets the size the plugin renders at; false: there is no plugin to resize.
        /// </summary>
        public static bool BASS_SONIQUEVIS_Resize(int plugin, int width, int height)
        {
            return false;
        }
    }
}
