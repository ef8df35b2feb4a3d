/*
 * Base for messages carrying PIDs in their default 4-byte form. The parsing constructor reads them
 * in 4-byte steps through Pid.TryParse. Output goes through the payload collection's GetBytes,
 * sized at four bytes per entry.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  using System;
  using Packets;

  public abstract class MsgSubscriptionBase : ArcMessage {
    protected MsgSubscriptionBase(ArcMessageType messageType)
        : base(messageType) {}

    protected MsgSubscriptionBase(byte[] buffer, int index)
        : base(buffer, index) {
      if (buffer == null) {
        throw new ArgumentNullException("buffer");
      }
      int maxIndex = index + buffer[index] + MessageHeaderSize;
      index += MessageHeaderSize;
      // Takes whole 4-byte slots only; DataLength 10 yields two PIDs and ignores two bytes.
      for (; index + 4 <= maxIndex; index += 4) {
        Pid tempPid;
        Pid.TryParse(buffer, index, out tempPid);
        Data.Add(tempPid);
      }
    }

    #region Overrides of ArcMessage

    /// <summary>
    /// Gets the complete message as a byte array
    /// </summary>
    /// <returns></returns>
    public override byte[] GetBytes() {
      byte[] payload = base.GetBytes();
      Data.GetBytes().CopyTo(payload, MessageHeaderSize);
      return payload;
    }

    /// <summary>
    /// Override base calculateion because of variable length Pids
    /// </summary>
    public override void CalculateDataLength() {
      // If Data.GetBytes wrote more than four bytes per entry, the CopyTo in GetBytes would throw
      // for lack of room.
      DataLength = (byte)(Data.Count * 4);
    }

    #endregion Overrides of ArcMessage
  }
}
