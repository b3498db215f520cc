/*
 * Holds one list entry's track details, cover image and selection and playing flags; the
 * constructor fills only artist, title and time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace CyroLia
{
    class Item
    {
        public bool selected, playing;
        public string trackTitle, artist, time, downloads, rating, id, store;
        public Bitmap image;
        public int Index;

        public Item(string artist, string trackTitle, string time)
        {
            this.artist = artist;
            this.trackTitle = trackTitle;
            this.time = time;
        }
    }
}
