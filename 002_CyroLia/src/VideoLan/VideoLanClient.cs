using System;

namespace VideoLan
{
    /// <summary>
    /// The libVLC instance; makes the media, media lists and players that play through it.
    /// </summary>
    public class VideoLanClient : IDisposable
    {
        internal IntPtr p_instance;

        /// <summary>
        /// Args are libVLC command-line options, e.g. "--no-video-title-show".
        /// </summary>
        public VideoLanClient(params string[] Args)
        {
            p_instance = InteropMethods.libvlc_new(Args.Length, Args);
            if (p_instance == IntPtr.Zero)
                throw new InvalidOperationException("libVLC could not start: " + InteropMethods.ToString(InteropMethods.libvlc_errmsg(), false));
        }

        /// <summary>
        /// A media from an address (anything with "://", e.g. dvd://, http://) or a file path,
        /// with media options such as ":network-caching=1000".
        /// </summary>
        public VlcMedia NewMedia(string MrlOrPath, params string[] Options)
        {
            IntPtr p_media = MrlOrPath.Contains("://")
                ? InteropMethods.libvlc_media_new_location(p_instance, MrlOrPath)
                : InteropMethods.libvlc_media_new_path(p_instance, MrlOrPath);
            if (p_media == IntPtr.Zero)
                throw new ArgumentException("libVLC refused " + MrlOrPath);
            foreach (string option in Options)
                InteropMethods.libvlc_media_add_option(p_media, option);
            return new VlcMedia(p_media);
        }

        public VlcMediaList NewMediaList()
        {
            return new VlcMediaList(InteropMethods.libvlc_media_list_new(p_instance));
        }

        public VlcMediaPlayer NewMediaPlayer()
        {
            return new VlcMediaPlayer(this, InteropMethods.libvlc_media_player_new(p_instance));
        }

        /// <summary>
        /// A list player with an empty play-list, playing through its own media player.
        /// </summary>
        public VlcMediaListPlayer NewMediaListPlayer()
        {
            return new VlcMediaListPlayer(this, NewMediaList(),
                InteropMethods.libvlc_media_list_player_new(p_instance),
                InteropMethods.libvlc_media_player_new(p_instance));
        }

        /// <summary>
        /// Players and media hold their own reference to the instance, so they outlive this.
        /// </summary>
        public void Dispose()
        {
            if (p_instance != IntPtr.Zero)
                InteropMethods.libvlc_release(p_instance);
            p_instance = IntPtr.Zero;
        }
    }
}
