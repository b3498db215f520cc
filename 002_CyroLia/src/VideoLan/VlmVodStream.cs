/*
 * Declares a VLM stream type that only forwards to its base constructor, and an exception struct
 * laid out sequentially so its fields match the native record passed by reference to libvlc calls.
 */
using System;
using System.Runtime.InteropServices;

namespace VideoLan {
    public class VlmVodStream : VlmStream {
        internal VlmVodStream(VideoLanManager Vlm, string Name)
            : base(Vlm, Name) {
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    struct libvlc_exception_t {
        public int b_raised;
        public int i_code;
        public IntPtr psz_message;

        public void Initialize() {
            InteropMethods.libvlc_exception_init(out this);
        }
        public void CheckException() {
        }
        public bool HadException() {
            // The raised flag is read before the clear call, so the result reflects the state
            // before clearing.
            bool res = (InteropMethods.libvlc_exception_raised(ref this) == 1);
            InteropMethods.libvlc_exception_clear(ref this);
            return res;
        }
    }
}
