/*
 * Firmware upload announcement with an 8-byte body. The image CRC sits at offset 4 and the image
 * length at offset 8, each a 32-bit value in host byte order. Several constructors take the same
 * two values in different integer types and store both as uint.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.FirmwareUpload)]
   public class MsgFirmwareUpload : ArcMessage {
      public const int FirmwareUploadSize = 8;
      public MsgFirmwareUpload()
         : base(ArcMessageType.FirmwareUpload) {
      }

      public MsgFirmwareUpload(uint crc, uint length)
         : base(ArcMessageType.FirmwareUpload) {
         Crc = crc;
         Length = length;
      }

      /// <summary>
      /// A negative length wraps; for example, -1 is stored as 4294967295.
      /// </summary>
      public MsgFirmwareUpload(uint crc, int length)
         : base(ArcMessageType.FirmwareUpload) {
         Crc = crc;
         Length = (uint)length;
      }

      /// <summary>
      /// Only the low 32 bits of the long CRC are kept, so 0x100000001 stores 1.
      /// </summary>
      public MsgFirmwareUpload(long crc, int length)
         : base(ArcMessageType.FirmwareUpload) {
         Crc = (uint)crc;
         Length = (uint)length;
      }

      public MsgFirmwareUpload(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }
         // Needs the header plus 8 bytes from index, otherwise ArgumentOutOfRangeException is
         // thrown.
         if(index > buffer.Length - MessageHeaderSize - MsgFirmwareUpload.FirmwareUploadSize) {
            throw new ArgumentOutOfRangeException("index");
         }
         // shift to the data
         index += MessageHeaderSize;

         Crc = BitConverter.ToUInt32(buffer, index);
         Length = BitConverter.ToUInt32(buffer, index + 4);
      }

      public uint Crc { get; set; }
      public uint Length { get; set; }

      #region Overrides of ArcMessage

      public override byte[] GetBytes() {
         byte[] payload = base.GetBytes();

         BitConverter.GetBytes(Crc).CopyTo(payload, MessageHeaderSize);
         BitConverter.GetBytes(Length).CopyTo(payload, MessageHeaderSize + 4);
         return payload;
      }

      /// <summary>
      /// Constant, so the CRC and length always fit the buffer that base.GetBytes allocates.
      /// </summary>
      public override void CalculateDataLength() {
         DataLength = FirmwareUploadSize;
      }
      #endregion Overrides of ArcMessage

      public override string ToString() {
         return String.Format("Firmware Upload (Length = {0})", Length);
      }
   }
}
