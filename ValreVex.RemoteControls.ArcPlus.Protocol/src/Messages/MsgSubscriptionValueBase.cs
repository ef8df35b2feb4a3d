using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   /// <summary>
   /// Base for messages carrying Pid values: each is a 4-byte Pid, a length byte and that many
   /// value bytes.
   /// </summary>
   public abstract class MsgSubscriptionValueBase : ArcMessage {
      protected MsgSubscriptionValueBase(ArcMessageType messageType)
         : base(messageType) {
      }

       protected MsgSubscriptionValueBase(byte[] buffer, int index) : base(buffer, index) {
           if (buffer == null) {
               throw new ArgumentNullException("buffer");
           }
           int maxIndex = index + buffer[index] + MessageHeaderSize;
           index += MessageHeaderSize;
           while(index < maxIndex) {
               // Byte index + 4 holds the value length; the element needs 5 header bytes plus that
               // many.
               if(index + 5 > maxIndex || index + 5 + buffer[index + 4] > maxIndex) {
                   // The element does not fit in the declared message length.
                   break;
               }
               // Stops before the collection's size would pass what the one-byte length field can
               // hold.
               if(Data.CalculateSize() + buffer[index + 4] + 4 + 1 > byte.MaxValue) {
                   // Adding this one would overflow the buffer.
                   break;
               }
               PidValue value = new PidValue(buffer, index);
               Data.Add(value);
               // 5 bytes of header + PidValue size.
               index += 5 + value.Data.Length;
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
         int size = 0;
         try {
            foreach(PidValue pv in this.Data) {
               // Each value counts 5 header bytes plus its data; a 2-byte value counts 7.
               size += pv.Data.Length + 4 + 1;
            }
         } catch(Exception) {}
         // An exception from the loop is swallowed and the total reached so far is used.
         DataLength = (byte)size;
      }
      #endregion Overrides of ArcMessage
   }
}
