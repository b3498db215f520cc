/*
 * A broadcast stream that only passes its manager and name to the base stream.
 */
using VideoLan;

namespace VideoLan
{
    /// <summary>
    /// A broadcast stream.
    /// </summary>
    public class VlmBroadcastStream : VlmStream
    {
        internal VlmBroadcastStream(VideoLanManager Vlm, string Name)
            : base(Vlm, Name)
        {
        }
    }
}
