/*
 * Acknowledgement message whose data is a list of 3-byte AckValue entries. ArcMessage.CreateAck
 * builds one from a response and the sequence number of the message being acknowledged.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.Ack)]
   public class MsgAck : ArcMessage {
      public MsgAck()
         : base(ArcMessageType.Ack) {
      }

      public MsgAck(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }

         // maxIndex is one past the declared data. The loop takes only whole 3-byte entries, so
         // DataLength 7 gives two values and ignores the last byte.
         int maxIndex = index + buffer[index] + MessageHeaderSize;
         index += MessageHeaderSize;
         for(; index + 3 <= maxIndex; index += 3) {
            Data.Add(new AckValue(buffer, index));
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
      /// Calculates the proper data length
      /// </summary>
      public override void CalculateDataLength() {
         // The byte cast keeps the low 8 bits, so more than 85 entries wrap around.
         DataLength = (byte)(Data.Count * 3);
      }
      #endregion Overrides of ArcMessage
   }
}
