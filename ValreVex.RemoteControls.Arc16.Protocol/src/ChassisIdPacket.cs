/*
 * Decodes a chassis identification packet by unscrambling bytes 2 to 12 into a six-character
 * serial number followed by a four-character password, and rejects the packet when the serial
 * number does not parse as an integer.
 */
using System;
using System.Text;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class ChassisIdPacket : Packet
    {
        private const int EncryptedDataSize = 11;
        private const int PasswordSize = 4;
        private const int SerialNumberSize = 6;

        public string SerialNumber { get; private set; }
        public string Password { get; private set; }

        public ChassisIdPacket(byte[] buffer)
            : base(buffer)
        {
            // The base constructor only matches the length to whatever type the header names, so
            // this keeps the 11-byte copy from index 2 within the buffer.
            if (buffer.Length < 13)
                throw new InvalidPacketSizeException();

            var encryptedData = new byte[EncryptedDataSize];
            Buffer.BlockCopy(buffer, 2, encryptedData, 0, EncryptedDataSize);
            var decrypted = FastArray.CloneBuffer(encryptedData);
            decrypted[10] &= 0x7f;

            // Works from byte 9 down to 0, XORing each byte with the next byte of the
            // still-scrambled copy and keeping seven bits; byte 10 is only masked.
            for (int i = 9; i >= 0; i--)
            {
                decrypted[i] ^= encryptedData[i + 1];
                decrypted[i] &= 0x7f;
            }

            SerialNumber = Encoding.UTF8.GetString(decrypted, 0, SerialNumberSize);
            Password = Encoding.UTF8.GetString(decrypted, SerialNumberSize, PasswordSize);

            int temp;
            if (!int.TryParse(SerialNumber, out temp))
                throw new InvalidPacketException("Serial number is non-numeric");
        }
    }
}
