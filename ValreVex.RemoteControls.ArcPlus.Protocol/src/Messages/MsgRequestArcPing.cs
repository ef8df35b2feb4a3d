/*
 * Request for a ping, carrying one 4-byte Key after the header in host byte order, laid out like
 * MsgArcPing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.RequestArcPing)]
   public class MsgRequestArcPing : ArcMessage {
      public const int RequestArcPingSize = 4;

      public MsgRequestArcPing()
         : base(ArcMessageType.RequestArcPing) {
      }

      public MsgRequestArcPing(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }
         // With DataLength 0 the base check can pass on a bare 4-byte header, so this check makes
         // sure the key bytes exist.
         if(index > buffer.Length - MessageHeaderSize - 4) { // 4 is the size of the key
            throw new ArgumentOutOfRangeException("index");
         }
         // shift to the data
         index += MessageHeaderSize;

         Key = BitConverter.ToUInt32(buffer, index);
      }

      public uint Key { get; set; }

      #region Overrides of ArcMessage

      public override byte[] GetBytes() {
         byte[] payload = base.GetBytes();

         BitConverter.GetBytes(Key).CopyTo(payload, MessageHeaderSize);

         return payload;
      }

      /// <summary>
      /// Constant 4, so the message is always 8 bytes long.
      /// </summary>
      public override void CalculateDataLength() {
         DataLength = RequestArcPingSize;
      }
      #endregion Overrides of ArcMessage
   }
}
