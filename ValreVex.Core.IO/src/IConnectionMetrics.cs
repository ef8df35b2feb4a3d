using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Traffic counters of a connection.
    /// </summary>
    public interface IConnectionMetrics
    {
        long BytesSent { get; set; }
        long BytesReceived { get; set; }
        long PacketsSent { get; set; }
        long PacketsReceived { get; set; }
        DateTime LastSend { get; set; }
        DateTime LastReceive { get; set; }
        long BadPacketsReceived { get; set; }
        long BadBytesReceived { get; set; }
    }
}
