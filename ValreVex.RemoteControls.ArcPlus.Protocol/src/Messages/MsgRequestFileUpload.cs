/*
 * Request to upload a file. The body is the UTF-8 name, a zero terminator, then the 4-byte length
 * in host byte order.
 */
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  [ArcMessageTypeAttribute(ArcMessageType.RequestFileUpload)]
  public class MsgRequestFileUpload : ArcMessage {
    public MsgRequestFileUpload()
        : base(ArcMessageType.RequestFileUpload) {}

    public MsgRequestFileUpload(string filename, int length)
        : base(ArcMessageType.RequestFileUpload) {
      Filename = filename;
      Length = length;
    }

    public string Filename { get; set; }

    public int Length { get; set; }

    public override byte[] GetBytes() {
      byte[] payload = base.GetBytes();
      if (!string.IsNullOrEmpty(Filename)) {
        Encoding.UTF8.GetBytes(Filename).CopyTo(payload, MessageHeaderSize);
        payload[payload.Length - 1] = 0;
        // The length goes after the name's UTF-8 byte count plus the terminator, so this placement
        // follows CalculateDataLength's sizing.
        System.BitConverter.GetBytes(Length).CopyTo(payload, MessageHeaderSize
                                                             + Encoding.UTF8.GetByteCount(Filename) + 1);
      }
      return payload;
    }

    /// <summary>
    /// For example, name "a.b" gives 3 + 1 + 4 = 8 data bytes. Without a name, 4 bytes are still
    /// reserved for the length.
    /// </summary>
    public override void CalculateDataLength() {
      DataLength = (byte)(string.IsNullOrEmpty(Filename)
                              ? 4
                              : Encoding.UTF8.GetByteCount(Filename) + 1 + 4);
    }

    public override string ToString() {
      return string.Format("Request File Upload ({0})", Filename, Length);
    }
  }
}
