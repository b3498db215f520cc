namespace VideoLan
{
    /// <summary>
    /// Player state, numbered as libVLC 3's libvlc_state_t.
    /// </summary>
    public enum VlcState
    {
        NothingSpecial = 0,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Ended,
        Error
    }
}
