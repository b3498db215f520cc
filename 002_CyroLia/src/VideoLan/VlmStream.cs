namespace VideoLan
{
    /// <summary>
    /// A named stream of the VideoLAN manager (base of the broadcast and VOD streams).
    /// </summary>
    public class VlmStream
    {
        protected VideoLanManager _Vlm;
        private string _Name;

        internal VlmStream(VideoLanManager Vlm, string Name)
        {
            _Vlm = Vlm;
            _Name = Name;
        }

        public string Name
        {
            get { return _Name; }
        }
    }
}
