/*
 * Holds one track's artist, title, duration in seconds, file name or stream address, and optional
 * album and cover data, and formats them for display. The four-argument constructor fills only the
 * basic fields. The seven-argument one also fills album and cover. Playing, checked, video and
 * buffer flags are kept on the instance and changed through setters or internal fields.
 */
namespace CyroLia
{
    class tracks
    {
        string artist ="";
        string trackName = "";
        private int durationSec=0;
        string filename="";
        private bool playing=false;

        string album = "";
        string coverURL = "";
        string lastFMsite = "";

        public tracks(string artist, string trackName, int durationSec, string filename) 
        {
            this.artist = artist;
            this.trackName = trackName;
            this.durationSec = durationSec;
            this.filename = filename;
           
        }

        public tracks(string artist, string trackName, int durationSec, string lastFMStream,
            string album, string coverURL, string lastFMsite)
        {
            this.artist = artist;
            this.trackName = trackName;
            this.durationSec = durationSec;
            // The stream address goes into the same filename field, so getFileName returns it for
            // tracks built this way.
            this.filename = lastFMStream;

            this.album = album;
            this.coverURL = coverURL;
            this.lastFMsite = "test";
        }

        public string getTags()
        {
            // With an empty title only the artist is returned, without the " - " separator.
            if (trackName.Length > 0)
            {
                return artist + " - " + trackName;
            }

            return artist;
        }
                       
      
        public string getDuration()
        {
            // Negative durations are shown as 0:00.
            if (durationSec < 0)
            {
                return "0:00";
            }

            int min = durationSec/60;
            int sec = durationSec%60;

            string secSTR;

            // Seconds are padded to two digits: 125 seconds gives min 2 and sec 5, so the result
            // is 2:05.
            if (sec < 10) { secSTR = "0" + sec; }
            else {  secSTR = ""+sec; }

            return min + ":" + secSTR;
        }
        
       
        public string getFileName() {  return this.filename; }
        internal int getDurationSec(){ return this.durationSec;}

        internal bool isVideo;
        internal bool useBuffer = false;

        bool check = false;

        public bool isLastFM()
        {
            // Only the seven-argument constructor assigns lastFMsite, so tracks from the
            // four-argument constructor return false here.
            return lastFMsite.Length > 0;
        }

        public string getArtist() { return this.artist; }
        public string getTrack() { return this.trackName; }

        public string getAlbum() { return album; }

        public string getCover() { return this.coverURL; }

        public bool isChecked() { return check; }
        /// <summary>
        /// No method clears check, so once set it stays true for this instance.
        /// </summary>
        public void setChecked() {this.check = true;  }


        internal void setFileName(string fileName) { this.filename = fileName; }
        internal void setArtist(string artist) { this.artist = artist; }

        internal void setDuration(int durationSec) { this.durationSec = durationSec; }

        internal void setPlaying(bool playing) { this.playing = playing; }

        internal bool getPlaying() { return this.playing; }
    }
}
