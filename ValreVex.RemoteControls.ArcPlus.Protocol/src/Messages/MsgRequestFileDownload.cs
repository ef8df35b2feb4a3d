/*
 * Request naming a file to download. The body is the file name in UTF-8 followed by one zero
 * terminator, and it has no parsing constructor.
 */
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  [ArcMessageTypeAttribute(ArcMessageType.RequestFileDownload)]
  public class MsgRequestFileDownload : ArcMessage {
    public MsgRequestFileDownload()
        : base(ArcMessageType.RequestFileDownload) {}

    public MsgRequestFileDownload(string filename)
        : base(ArcMessageType.RequestFileDownload) {
      Filename = filename;
    }

    public string Filename { get; set; }

    public override byte[] GetBytes() {
      byte[] payload = base.GetBytes();
      // A null or empty name writes only the header, in step with CalculateDataLength returning 0.
      if (!string.IsNullOrEmpty(Filename)) {
        Encoding.UTF8.GetBytes(Filename).CopyTo(payload, MessageHeaderSize);
        // The last byte is the terminator. For example, "log" gives DataLength 4: bytes 4-6 hold
        // the name and byte 7 is zero.
        payload[payload.Length - 1] = 0;
      }
      return payload;
    }

    public override void CalculateDataLength() {
      // Sized from the name's UTF-8 byte count plus one for the terminator; an empty name sends no
      // data.
      DataLength = (byte)(string.IsNullOrEmpty(Filename)
                              ? 0
                              : Encoding.UTF8.GetByteCount(Filename) + 1);
    }

    public override string ToString() {
      return string.Format("Request File Download ({0})", Filename);
    }
  }
}
