using System;
using System.Runtime.InteropServices;

namespace VideoLan
{
    /// <summary>
    /// libVLC 3's libvlc_event_t: type, the emitting object, then the union of event data
    /// (offsets of the 64-bit layout). Only the members the event-args classes read are named.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct VlcCallbackArgs
    {
        [FieldOffset(0)]
        public int type;
        [FieldOffset(8)]
        public IntPtr p_obj;
        [FieldOffset(16)]
        public media_state_changed_t media_state_changed;
        [FieldOffset(16)]
        public media_player_time_changed_t media_player_time_changed;
        [FieldOffset(16)]
        public media_player_position_changed_t media_player_position_changed;
        [FieldOffset(16)]
        public media_player_seekable_changed_t media_player_seekable_changed;
        [FieldOffset(16)]
        public media_player_pausable_changed_t media_player_pausable_changed;

        public struct media_state_changed_t { public VlcState new_state; }
        public struct media_player_time_changed_t { public long new_time; }
        public struct media_player_position_changed_t { public float new_position; }
        public struct media_player_seekable_changed_t { public int new_seekable; }
        public struct media_player_pausable_changed_t { public int new_pausable; }
    }
}
