namespace VideoLan
{
    /// <summary>
    /// The VideoLAN manager (VLM) of a client, owner of the Vlm streams.
    /// </summary>
    public class VideoLanManager
    {
        internal VideoLanClient _Vlc;

        internal VideoLanManager(VideoLanClient Vlc)
        {
            _Vlc = Vlc;
        }
    }
}
