/*
 * Binds the libVLC shared library through P/Invoke and gives the media-list-player calls an error
 * style built on a ref libvlc_exception_t. Wrappers that get a status back first clear libVLC's
 * per-thread error message, then hand the status to Check, which on a nonzero value calls Raise to
 * fill the struct with libVLC's own message or a fallback text. The struct's message is unmanaged
 * ANSI memory from Marshal.StringToHGlobalAnsi, and libvlc_exception_clear releases it. State
 * turns a native Ended into Error while the struct holds an InputError code, and ToString copies
 * libVLC's UTF-8 strings into managed ones. The remaining members are direct extern declarations
 * of instance, media, list, event, player, video, audio and equalizer calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VideoLan
{
    /// <summary>
    /// libVLC 3 calls (libvlc.so.5). The list-player calls keep the 0.9 shape with a
    /// libvlc_exception_t, which is filled from the 3.0 return codes and libvlc_errmsg().
    /// </summary>
    internal static class InteropMethods
    {
        /// <summary>
        /// Every DllImport in this class loads this one file name, so changing it moves all the
        /// bindings together.
        /// </summary>
        const string Lib = "libvlc.so.5";

        /// <summary>
        /// i_code of an input that failed (libVLC 3's EncounteredError event number).
        /// </summary>
        internal const int InputError = 0x10a;

        /// <summary>
        /// libVLC calls back through a native thunk for this delegate, so the caller must keep the
        /// delegate instance referenced for as long as it is attached; otherwise the garbage
        /// collector may collect it while libVLC still holds the pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void VlcEventCallback(IntPtr p_event, IntPtr p_data);

        #region exception

        /// <summary>
        /// This gives the struct all-default fields: not raised, code zero and no message pointer.
        /// Because ex is an out parameter, any message it held before is overwritten without being
        /// freed, which is what libvlc_exception_clear is for.
        /// </summary>
        internal static void libvlc_exception_init(out libvlc_exception_t ex)
        {
            ex = new libvlc_exception_t();
        }

        /// <summary>
        /// The result is 1 after Raise and 0 after init or clear.
        /// </summary>
        internal static int libvlc_exception_raised(ref libvlc_exception_t ex)
        {
            return ex.b_raised;
        }

        /// <summary>
        /// A struct that has been raised must go through here before it is dropped, because only
        /// this releases the HGlobal message that Raise allocated.
        /// </summary>
        internal static void libvlc_exception_clear(ref libvlc_exception_t ex)
        {
            if (ex.psz_message != IntPtr.Zero)
                Marshal.FreeHGlobal(ex.psz_message);
            // Resetting zeroes psz_message, so a second clear on the same struct frees nothing
            // twice.
            ex = new libvlc_exception_t();
        }

        /// <summary>
        /// Raises the exception with libVLC's last error message, or Message when libVLC gave none.
        /// </summary>
        internal static void Raise(ref libvlc_exception_t ex, int Code, string Message)
        {
            // The message is read before libvlc_clearerr because clearing discards it. Free is
            // false, so this string is not released here. A null pointer gives null and the
            // fallback below.
            string error = ToString(libvlc_errmsg(), false);
            // Clearing here means a later Check on this thread cannot pick up this call's message
            // again.
            libvlc_clearerr();
            // Freeing the previous message first lets a struct be raised several times without
            // leaking earlier messages.
            libvlc_exception_clear(ref ex);
            ex.b_raised = 1;
            ex.i_code = Code;
            // For example, if play_item_at_index(5) fails and libVLC set no message, error is null
            // and the struct carries "No item at index 5" with i_code set to the returned status.
            ex.psz_message = Marshal.StringToHGlobalAnsi(error ?? Message);
        }

        /// <summary>
        /// libVLC 3 moves a failed input on to Ended; while its error is raised the state stays Error.
        /// </summary>
        internal static VlcState State(VlcState Native, ref libvlc_exception_t ex)
        {
            // For example, Native Ended with b_raised 1 and i_code 0x10a gives Error. Ended raised
            // by Check with a return status such as -1 stays Ended, and any other native state
            // passes through unchanged.
            return Native == VlcState.Ended && ex.b_raised == 1 && ex.i_code == InputError ? VlcState.Error : Native;
        }

        /// <summary>
        /// libVLC keeps a thread's last error message until it is cleared, so the callers clear it
        /// before the call that Check looks at.
        /// </summary>
        static void Check(int Result, ref libvlc_exception_t ex, string Message)
        {
            // Only a nonzero result raises. A zero result leaves ex untouched, so a flag from an
            // earlier Raise stays set until the caller clears it.
            if (Result != 0)
                Raise(ref ex, Result, Message);
        }

        /// <summary>
        /// Reads a UTF-8 string from libVLC, freeing it with libvlc_free when it is the caller's.
        /// </summary>
        internal static string ToString(IntPtr p, bool Free)
        {
            // A null pointer means libVLC gave no string. Raise depends on this to fall back to
            // its own message.
            if (p == IntPtr.Zero)
                return null;
            // The loop counts bytes up to the NUL terminator, not characters. A two-byte UTF-8
            // letter adds 2 to length.
            int length = 0;
            while (Marshal.ReadByte(p, length) != 0)
                length++;
            byte[] bytes = new byte[length];
            // The bytes are copied before libvlc_free runs, because the pointer is no longer
            // readable once it has been freed.
            Marshal.Copy(p, bytes, 0, length);
            if (Free)
                libvlc_free(p);
            // Decoding as UTF-8 keeps non-ASCII titles and paths intact. An empty native string
            // gives an empty managed string, not null.
            return Encoding.UTF8.GetString(bytes);
        }

        #endregion

        #region media list player

        /// <summary>
        /// Going through State makes the list player report Error instead of Ended once an input
        /// failure has been raised on the same ex.
        /// </summary>
        internal static VlcState libvlc_media_list_player_get_state(IntPtr p_mlp, ref libvlc_exception_t ex)
        {
            return State(mlp_get_state(p_mlp), ref ex);
        }

        /// <summary>
        /// The libVLC 3 calls behind this wrapper and the next two return void, so ex is accepted
        /// only to keep the older call shape and is never raised here.
        /// </summary>
        internal static void libvlc_media_list_player_set_media_player(IntPtr p_mlp, IntPtr p_mi, ref libvlc_exception_t ex)
        {
            mlp_set_media_player(p_mlp, p_mi);
        }

        /// <summary>
        /// The list set here is the one the list player plays from; like the other void wrappers,
        /// this one leaves ex unchanged.
        /// </summary>
        internal static void libvlc_media_list_player_set_media_list(IntPtr p_mlp, IntPtr p_mlist, ref libvlc_exception_t ex)
        {
            mlp_set_media_list(p_mlp, p_mlist);
        }

        /// <summary>
        /// This starts the list player on its current list with no status to check, so a failure
        /// cannot show up in ex from this call.
        /// </summary>
        internal static void libvlc_media_list_player_play(IntPtr p_mlp, ref libvlc_exception_t ex)
        {
            mlp_play(p_mlp);
        }

        /// <summary>
        /// This clears, calls, then checks. A nonzero status raises ex with the status as i_code,
        /// and libVLC's message is preferred over the index text.
        /// </summary>
        internal static void libvlc_media_list_player_play_item_at_index(IntPtr p_mlp, int Index, ref libvlc_exception_t ex)
        {
            // Clearing first makes sure any message Raise reads belongs to this call and not to an
            // earlier failure on the thread.
            libvlc_clearerr();
            Check(mlp_play_item_at_index(p_mlp, Index), ref ex, "No item at index " + Index);
        }

        /// <summary>
        /// Same order as the index variant: the error is cleared, then a nonzero status from libVLC
        /// is raised into ex.
        /// </summary>
        internal static void libvlc_media_list_player_play_item(IntPtr p_mlp, IntPtr p_md, ref libvlc_exception_t ex)
        {
            libvlc_clearerr();
            Check(mlp_play_item(p_mlp, p_md), ref ex, "The media is not in the play-list");
        }

        /// <summary>
        /// This fails when the list has no item after the current one. The status and message reach
        /// the caller through ex, not through an exception.
        /// </summary>
        internal static void libvlc_media_list_player_next(IntPtr p_mlp, ref libvlc_exception_t ex)
        {
            libvlc_clearerr();
            Check(mlp_next(p_mlp), ref ex, "No next item in the play-list");
        }

        /// <summary>
        /// A void call, so ex is never touched here.
        /// </summary>
        internal static void libvlc_media_list_player_pause(IntPtr p_mlp, ref libvlc_exception_t ex)
        {
            mlp_pause(p_mlp);
        }

        /// <summary>
        /// Also void; ex is passed through only for the uniform shape.
        /// </summary>
        internal static void libvlc_media_list_player_stop(IntPtr p_mlp, ref libvlc_exception_t ex)
        {
            mlp_stop(p_mlp);
        }

        /// <summary>
        /// Creation and release are exposed without ex. A handle from new is paired with a release
        /// call.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_list_player_new(IntPtr p_instance);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_list_player_release(IntPtr p_mlp);
        /// <summary>
        /// The private extern is bound under the real entry point, so the internal wrapper can keep
        /// the native name while adding the ex parameter.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_get_state")]
        static extern VlcState mlp_get_state(IntPtr p_mlp);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_set_media_player")]
        static extern void mlp_set_media_player(IntPtr p_mlp, IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_set_media_list")]
        static extern void mlp_set_media_list(IntPtr p_mlp, IntPtr p_mlist);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_play")]
        static extern void mlp_play(IntPtr p_mlp);
        /// <summary>
        /// The returned int is the status Check reads: zero passes, and anything else raises.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_play_item_at_index")]
        static extern int mlp_play_item_at_index(IntPtr p_mlp, int i_index);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_play_item")]
        static extern int mlp_play_item(IntPtr p_mlp, IntPtr p_md);
        /// <summary>
        /// Returns a status like the other play calls, and it is read by Check in the wrapper
        /// above.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_next")]
        static extern int mlp_next(IntPtr p_mlp);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_pause")]
        static extern void mlp_pause(IntPtr p_mlp);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_list_player_stop")]
        static extern void mlp_stop(IntPtr p_mlp);

        #endregion

        #region instance, media, media list, events

        /// <summary>
        /// argc must match the number of strings in argv. A zero result means libVLC did not start,
        /// and its reason can be read with libvlc_errmsg.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_new(int argc, string[] argv);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_release(IntPtr p_instance);
        /// <summary>
        /// The pointer is read through ToString with Free false, and the message stays until
        /// libvlc_clearerr runs on the same thread.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_errmsg();
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_clearerr();
        /// <summary>
        /// ToString uses this when Free is true, for strings handed over to the caller.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_free(IntPtr p);

        /// <summary>
        /// Takes a local file path; the location variant below takes a full address with a scheme.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_new_path(IntPtr p_instance, string path);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_new_location(IntPtr p_instance, string psz_mrl);
        /// <summary>
        /// Each option applies to this one media and is added one string per call.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_add_option(IntPtr p_md, string psz_options);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_release(IntPtr p_md);
        /// <summary>
        /// Returns a native UTF-8 pointer, which is read through ToString.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_get_mrl(IntPtr p_md);
        /// <summary>
        /// e_meta selects which metadata field is read. The result is a native string pointer, and
        /// it may be null when the field is absent.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_get_meta(IntPtr p_md, int e_meta);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_list_new(IntPtr p_instance);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_list_release(IntPtr p_ml);
        /// <summary>
        /// Lock and unlock are a pair around list access such as add_media and count. A lock that
        /// is left held blocks other users of the list.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_list_lock(IntPtr p_ml);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_list_unlock(IntPtr p_ml);
        /// <summary>
        /// Returns a status where zero means the media was added.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_list_add_media(IntPtr p_ml, IntPtr p_md);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_list_count(IntPtr p_ml);

        /// <summary>
        /// An event manager belongs to the player it came from, and callbacks are attached to it by
        /// event type.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_player_event_manager(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_list_player_event_manager(IntPtr p_mlp);
        /// <summary>
        /// A zero return means the callback was attached, and it is detached with the same event
        /// type, callback and user_data.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_event_attach(IntPtr p_em, int i_event_type, VlcEventCallback f_callback, IntPtr user_data);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_event_detach(IntPtr p_em, int i_event_type, VlcEventCallback f_callback, IntPtr user_data);

        #endregion

        #region media player

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_player_new(IntPtr p_instance);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_release(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_set_media(IntPtr p_mi, IntPtr p_md);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_media_player_get_media(IntPtr p_mi);
        /// <summary>
        /// Returns a status directly to the caller. No ex is involved for media-player calls.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_play(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_pause(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_stop(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern VlcState libvlc_media_player_get_state(IntPtr p_mi);
        /// <summary>
        /// drawable is an X11 window id, and the video is drawn into that window.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_set_xwindow(IntPtr p_mi, uint drawable);
        /// <summary>
        /// on works as a flag, with 0 for off and any other value for on. Key input below works the
        /// same way.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_mouse_input(IntPtr p_mi, uint on);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_key_input(IntPtr p_mi, uint on);

        /// <summary>
        /// Time and length are in milliseconds, and position below is a fraction of the length
        /// between 0 and 1.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long libvlc_media_player_get_time(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_set_time(IntPtr p_mi, long i_time);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long libvlc_media_player_get_length(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern float libvlc_media_player_get_position(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_set_position(IntPtr p_mi, float f_pos);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern float libvlc_media_player_get_rate(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_set_rate(IntPtr p_mi, float rate);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_get_chapter_count(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_get_chapter(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_set_chapter(IntPtr p_mi, int i_chapter);
        /// <summary>
        /// The return value is the number of descriptions written through pp_chapters. That count
        /// is passed back to libvlc_chapter_descriptions_release along with the pointer.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_get_full_chapter_descriptions(IntPtr p_mi, int i_chapters_of_title, out IntPtr pp_chapters);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_chapter_descriptions_release(IntPtr p_chapters, uint i_count);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_media_player_navigate(IntPtr p_mi, uint navigate);
        /// <summary>
        /// b_select is marshaled as one byte to match a C bool. Without I1 the default bool
        /// marshaling would pass four bytes.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_add_slave(IntPtr p_mi, int i_type, string psz_uri, [MarshalAs(UnmanagedType.I1)] bool b_select);
        /// <summary>
        /// Releases the linked description lists returned by the spu and audio track description
        /// calls.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_track_description_list_release(IntPtr p_track_description);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern float libvlc_video_get_scale(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_scale(IntPtr p_mi, float f_factor);
        /// <summary>
        /// Aspect ratio and crop geometry come back as native string pointers, and null means no
        /// value is set.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_video_get_aspect_ratio(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_aspect_ratio(IntPtr p_mi, string psz_aspect);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_video_get_crop_geometry(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_crop_geometry(IntPtr p_mi, string psz_geometry);
        /// <summary>
        /// option picks which adjust setting is read or written. The int and float setters write to
        /// the same settings.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern float libvlc_video_get_adjust_float(IntPtr p_mi, uint option);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_adjust_float(IntPtr p_mi, uint option, float value);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_video_set_adjust_int(IntPtr p_mi, uint option, int value);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_video_get_spu_description(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_video_get_spu(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_video_set_spu(IntPtr p_mi, int i_spu);
        /// <summary>
        /// The spu and audio delays are in microseconds, passed as a 64-bit long.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long libvlc_video_get_spu_delay(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_video_set_spu_delay(IntPtr p_mi, long i_delay);

        /// <summary>
        /// Volume is an integer percentage; set returns a status, and get_mute returns an int flag.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_get_volume(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_set_volume(IntPtr p_mi, int i_volume);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_get_mute(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_audio_set_mute(IntPtr p_mi, int status);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_audio_get_track_description(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_get_track(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_set_track(IntPtr p_mi, int i_track);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long libvlc_audio_get_delay(IntPtr p_mi);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_set_delay(IntPtr p_mi, long i_delay);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint libvlc_audio_equalizer_get_band_count();
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern float libvlc_audio_equalizer_get_band_frequency(uint u_index);
        /// <summary>
        /// u_index picks the preset. The handle returned here is released with
        /// libvlc_audio_equalizer_release.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr libvlc_audio_equalizer_new_from_preset(uint u_index);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern float libvlc_audio_equalizer_get_preamp(IntPtr p_equalizer);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void libvlc_audio_equalizer_release(IntPtr p_equalizer);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_equalizer_set_preamp(IntPtr p_equalizer, float f_preamp);
        /// <summary>
        /// u_band is a band index below the count from libvlc_audio_equalizer_get_band_count, and a
        /// nonzero return means the amp was not set.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_audio_equalizer_set_amp_at_index(IntPtr p_equalizer, float f_amp, uint u_band);
        /// <summary>
        /// Applies the equalizer settings to the player and returns a status, where zero means
        /// success.
        /// </summary>
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libvlc_media_player_set_equalizer(IntPtr p_mi, IntPtr p_equalizer);

        #endregion
    }
}
