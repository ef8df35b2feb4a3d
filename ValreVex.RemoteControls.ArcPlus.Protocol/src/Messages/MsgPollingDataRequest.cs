/*
 * Request for polling data that lists PollChannel entries of 2 bytes each. Entries are read in
 * 2-byte steps and written back through the collection's GetBytes.
 */
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.RequestPollingData)]
   public class MsgPollingDataRequest : ArcMessage {
      public MsgPollingDataRequest()
         : base(ArcMessageType.RequestPollingData) {
      }

      public MsgPollingDataRequest(PollChannel PollChannel)
         : base(ArcMessageType.RequestPollingData) {
         Data.Add(PollChannel);
      }

      public MsgPollingDataRequest(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }

         // maxIndex is index plus the declared length plus 4. DataLength 6 yields three channels;
         // a trailing odd byte is dropped.
         int maxIndex = index + buffer[index] + MessageHeaderSize;
         index += MessageHeaderSize;
         for(; index + 2 <= maxIndex; index += 2) {
            // Parsing stops once the collection's CalculateSize plus the next 2 bytes would pass
            // 255, the most a single length byte can declare.
            if(Data.CalculateSize() + 2 > byte.MaxValue) {
               // Adding this one would overflow the buffer.
               break;
            }
            PollChannel pc = new PollChannel(buffer, index);
            Data.Add(pc);
         }
      }

      #region Overrides of ArcMessage
      /// <summary>
      /// Calculates the proper data length
      /// </summary>
      public override void CalculateDataLength() {
         // Counts 2 bytes per entry, matching the parse stride.
         DataLength = (byte)(Data.Count * 2);
      }

      /// <summary>
      /// Gets the complete message as a byte array
      /// </summary>
      /// <returns></returns>
      public override byte[] GetBytes() {
         byte[] payload = base.GetBytes();
         Data.GetBytes().CopyTo(payload, MessageHeaderSize);
         return payload;
      }
      #endregion Overrides of ArcMessage
   }
}
