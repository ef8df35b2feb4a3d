using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.RealTimeUpdate)]
   public class MsgRealTimeUpdate : ArcMessage {
      public MsgRealTimeUpdate()
         : base(ArcMessageType.RealTimeUpdate) {
      }

      public MsgRealTimeUpdate(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }

         int maxIndex = index + buffer[index] + MessageHeaderSize;
         index += MessageHeaderSize;
         // Elements have variable size, so each one's own length byte drives the step to the next.
         while(index < maxIndex) {
            // Byte index + 2 holds the element's value length; the element needs 3 header bytes
            // plus that many.
            if(index + 3 > maxIndex || index + 3 + buffer[index + 2] > maxIndex) {
               // The element does not fit in the declared message length.
               break;
            }
            // Stops before the collection's size would pass what the one-byte length field can
            // hold.
            if(Data.CalculateSize() + buffer[index + 2] + 2 + 1 > byte.MaxValue) {
               // Adding this one would overflow the buffer.
               break;
            }
            RealTimePidValue rtpv = new RealTimePidValue(buffer, index);
            Data.Add(rtpv);
            // 3 bytes of header + PidValue size.
            index += 3 + rtpv.Data.Length;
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
         foreach(PidValue pv in Data) {
            // Each element is its value bytes plus 3 header bytes; a 4-byte value counts 7.
            size += pv.Data.Length + 2 + 1;
         }
         DataLength = (byte)size;
      }
      #endregion Overrides of ArcMessage
   }
}
