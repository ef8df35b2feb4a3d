/*
 * Receive tracking for input channels: a received flag, a count, and a reset.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    public interface IArc16InputChannel
    {
        bool ValueReceived { get; set; }

        long ValueReceivedCount { get; set; }

        void InitializeValue();
    }
}
