/*
 * Ping message carrying a single 4-byte Key after the header. The key is written and read with
 * BitConverter in host byte order.
 */
using ValreVex.Core;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.ArcPing)]
   public class MsgArcPing : ArcMessage {
      public const int ArcPingSize = 4;

      public MsgArcPing()
         : base(ArcMessageType.ArcPing) {
      }

      public MsgArcPing(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }
         // Requires the header plus 4 key bytes from index. A buffer that passes the base check
         // with DataLength 0 but lacks the key throws ArgumentOutOfRangeException here.
         if(index > buffer.Length - MessageHeaderSize - ArcPingSize) {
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
      /// Fixed at 4 whatever the Key, so base.GetBytes always allocates an 8-byte message.
      /// </summary>
      public override void CalculateDataLength() {
         DataLength = ArcPingSize;
      }
      #endregion Overrides of ArcMessage

      public override string ToString() {
         return "ARC Ping";
      }
   }
}
