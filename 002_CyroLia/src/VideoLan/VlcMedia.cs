/*
 * Wraps a libVLC media handle: its getters read the address and meta tags through InteropMethods,
 * and Dispose and the finalizer both give the handle back to libVLC through the same Release.
 */
using System;

namespace VideoLan
{
    /// <summary>
    /// A libVLC media: a file, an address or a disc.
    /// </summary>
    public class VlcMedia : IDisposable
    {
        internal IntPtr p_media;

        /// <summary>
        /// Takes over the handle; Release later hands it back to libVLC.
        /// </summary>
        internal VlcMedia(IntPtr p_media)
        {
            this.p_media = p_media;
        }

        /// <summary>
        /// Frees the handle only when Dispose was never called.
        /// </summary>
        ~VlcMedia()
        {
            Release();
        }

        public string Mrl
        {
            get { return InteropMethods.ToString(InteropMethods.libvlc_media_get_mrl(p_media), true); }
        }

        // libvlc_meta_t numbers: Title 0, Artist 1, Album 4. Known once the media is parsed or playing.
        public string Title
        {
            get { return InteropMethods.ToString(InteropMethods.libvlc_media_get_meta(p_media, 0), true); }
        }

        public string Artist
        {
            get { return InteropMethods.ToString(InteropMethods.libvlc_media_get_meta(p_media, 1), true); }
        }

        public string Album
        {
            get { return InteropMethods.ToString(InteropMethods.libvlc_media_get_meta(p_media, 4), true); }
        }

        public void Dispose()
        {
            Release();
            // Release has already freed the handle, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        private void Release()
        {
            if (p_media != IntPtr.Zero)
                InteropMethods.libvlc_media_release(p_media);
            // Zeroing makes a repeated Release a no-op.
            p_media = IntPtr.Zero;
        }
    }
}
