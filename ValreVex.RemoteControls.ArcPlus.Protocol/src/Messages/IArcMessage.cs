using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  /// <summary>
  /// Messages as read from or written to the wire, with header fields and payload.
  /// </summary>
  public interface IArcMessage : IWritable {
    ArcMessageType MessageType { get; }

    /// <summary>
    /// gets/sets the length of the message data, not including the first message header bytes.
    /// </summary>
    Byte DataLength { get; }

    /// <summary>
    /// Gets the Payload Collection
    /// </summary>
    PayloadCollection Data { get; }

    /// <summary>
    /// Gets/sets the message sequence number
    /// </summary>
    UInt16 Sequence { get; set; }

    /// <summary>
    /// Header size plus DataLength.
    /// </summary>
    int MessageSize { get; }

    /// <summary>
    /// Calculates the proper data length
    /// </summary>
    void CalculateDataLength();
  }
}
