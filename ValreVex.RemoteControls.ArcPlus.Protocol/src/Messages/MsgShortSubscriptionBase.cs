/*
 * Base for messages whose body is a list of PIDs in their 2-byte RealTime form. It parses them in
 * 2-byte steps and writes them back through its own encoder rather than the collection's GetBytes,
 * which keeps the short form.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  using System;
  using ValreVex.RemoteControls.ObjectModel;
  using Packets;

  public abstract class MsgShortSubscriptionBase : ArcMessage {
    protected MsgShortSubscriptionBase(ArcMessageType messageType)
        : base(messageType) {}

    protected MsgShortSubscriptionBase(byte[] buffer, int index)
        : base(buffer, index) {
      if (buffer == null) {
        throw new ArgumentNullException("buffer");
      }

      int maxIndex = index + buffer[index] + MessageHeaderSize;
      index += MessageHeaderSize;
      // Only whole 2-byte slots inside the declared length are read; DataLength 5 gives two PIDs.
      for (; index + 2 <= maxIndex; index += 2) {
        Pid tempPid;
        Pid.TryParse(buffer, index, PidLength.RealTime, out tempPid);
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
      GetPayloadBytes().CopyTo(payload, MessageHeaderSize);
      return payload;
    }

    /// <summary>
    /// Override base calculateion because of variable length Pids
    /// </summary>
    public override void CalculateDataLength() {
      DataLength = (byte)(Data.Count * 2);
    }

    #endregion Overrides of ArcMessage

    #region Helper Methods

    /// <summary>
    /// Every element must be a Pid or the cast throws. Each writes 2 bytes at consecutive offsets,
    /// matching the size CalculateDataLength reports.
    /// </summary>
    private byte[] GetPayloadBytes() {
      int index = 0;
      byte[] payload = new byte[Data.Count * 2];
      foreach (IPayloadValue value in Data) {
        ((Pid)value).GetBytes(PidLength.RealTime).CopyTo(payload, index);
        index += 2;
      }
      return payload;
    }

    #endregion Helper Methods
  }
}
