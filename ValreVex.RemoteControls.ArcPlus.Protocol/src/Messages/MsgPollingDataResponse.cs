using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.ResponsePollingData)]
   public class MsgPollingDataResponse : ArcMessage {
      #region Constructor Methods
      /// <summary>
      /// Initializes a new instance of the type
      /// </summary>
      public MsgPollingDataResponse()
         : base(ArcMessageType.ResponsePollingData) {
      }

      /// <summary>
      /// Initializes a new instance of the type
      /// </summary>
      /// <param name="PollChannel"></param>
      public MsgPollingDataResponse(PollChannelValue PollChannel)
         : base(ArcMessageType.ResponsePollingData) {
         Data.Add(PollChannel);
      }

      /// <summary>
      /// Initializes a new instance of the type bassed on the information in a buffer already
      /// flagged as a Polling Data Response
      /// </summary>
      /// <param name="buffer"></param>
      /// <param name="index"></param>
      public MsgPollingDataResponse(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }

         // The end of this message is its own length byte plus the header.
         int maxIndex = index + buffer[index] + MessageHeaderSize;
         index += MessageHeaderSize;
         // Each channel value takes 6 bytes; leftover bytes shorter than that are ignored.
         for(; index + 6 <= maxIndex; index += 6) {
            // Stops before the collection's size would pass what the one-byte length field can
            // hold.
            if(Data.CalculateSize() + 6 > byte.MaxValue) {
               // Adding this one would overflow the buffer.
               break;
            }
            PollChannelValue pc = new PollChannelValue(buffer, index);
            Data.Add(pc);
         }
      }
      #endregion Constructor Methods

      #region Overrides of ArcMessage
      /// <summary>
      /// Calculates the proper data length
      /// </summary>
      public override void CalculateDataLength() {
         // 6 bytes per value; more than 42 values would wrap the byte length.
         DataLength = (byte)(Data.Count * 6);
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
