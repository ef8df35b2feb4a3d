// Stand-in for Tftp.Net (README): an ERROR packet (RFC 1350: opcode 5, error code, message, 0).
using System.IO;
using System.Text;

namespace Tftp.Net
{
    public class TftpErrorPacket
    {
        public static readonly TftpErrorPacket IllegalOperation = new TftpErrorPacket(4, "Illegal TFTP operation");

        public TftpErrorPacket(ushort errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public ushort ErrorCode { get; private set; }

        public string ErrorMessage { get; private set; }

        internal byte[] ToBytes()
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0);
            ms.WriteByte(5);
            ms.WriteByte((byte)(ErrorCode >> 8));
            ms.WriteByte((byte)ErrorCode);
            byte[] text = Encoding.ASCII.GetBytes(ErrorMessage);
            ms.Write(text, 0, text.Length);
            ms.WriteByte(0);
            return ms.ToArray();
        }
    }
}
