/*
 * Wraps a libVLC media list handle. Count and Add hold the list's own lock around each native
 * call. The handle is released once, by Dispose or else by the finalizer, and then zeroed so a
 * later Release does nothing.
 */
using System;

namespace VideoLan
{
    /// <summary>
    /// A libVLC media list, the play-list of a VlcMediaListPlayer.
    /// </summary>
    public class VlcMediaList : IDisposable
    {
        /// <summary>
        /// Owned by this object and released by Release, so it must not be released elsewhere.
        /// </summary>
        internal IntPtr p_mlist;

        internal VlcMediaList(IntPtr p_mlist)
        {
            this.p_mlist = p_mlist;
        }

        ~VlcMediaList()
        {
            Release();
        }

        public int Count
        {
            get
            {
                // The lock keeps the count consistent while other threads may be changing the
                // list.
                InteropMethods.libvlc_media_list_lock(p_mlist);
                int count = InteropMethods.libvlc_media_list_count(p_mlist);
                InteropMethods.libvlc_media_list_unlock(p_mlist);
                return count;
            }
        }

        /// <summary>
        /// Appends the media; the list keeps its own reference to it.
        /// </summary>
        public void Add(VlcMedia Media)
        {
            InteropMethods.libvlc_media_list_lock(p_mlist);
            int result = InteropMethods.libvlc_media_list_add_media(p_mlist, Media.p_media);
            InteropMethods.libvlc_media_list_unlock(p_mlist);
            // The lock is released before throwing, so a failed add never leaves the list locked.
            if (result != 0)
                throw new InvalidOperationException("The media list is read-only");
        }

        public void Dispose()
        {
            Release();
            // Release has already zeroed the handle, so skipping the finalizer loses nothing.
            GC.SuppressFinalize(this);
        }

        private void Release()
        {
            // A zero handle means it was already released, so Dispose followed by the finalizer
            // releases it only once.
            if (p_mlist != IntPtr.Zero)
                InteropMethods.libvlc_media_list_release(p_mlist);
            p_mlist = IntPtr.Zero;
        }
    }
}
