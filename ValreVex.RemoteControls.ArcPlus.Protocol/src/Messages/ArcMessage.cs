using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   /// <summary>
   /// Base of every message: a 4-byte header of data length, sequence and type, followed by
   /// type-specific data that subclasses write after the header.
   /// </summary>
   public class ArcMessage : LicensedComponent, IArcMessage {
      public const int MessageHeaderSize = 4;

      #region Constructor Methods
      /// <summary>
      /// Initializes a new instance for the ArcMessage type. 
      /// </summary>
      /// <param name="messageType"></param>
      public ArcMessage(ArcMessageType messageType) {
         Data = new PayloadCollection();
         MessageType = messageType;
      }

      /// <summary>
      /// Initializes a new instance of the ArcMessage
      /// type from a byte buffer
      /// </summary>
      /// <param name="buffer"></param>
      /// <param name="index"></param>
      public ArcMessage(byte[] buffer, int index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }
         // At least the 4 header bytes must be present from index onward, or the header reads
         // below would run past the buffer.
         if(index > buffer.Length - MessageHeaderSize) {
            throw new UnreadablePacketException();
         }

         Data = new PayloadCollection();

         DataLength = buffer[index];
         // The sequence is read in the machine's byte order by BitConverter, the same order
         // GetBytes writes it in.
         Sequence = BitConverter.ToUInt16(buffer, index + 1);
         MessageType = (ArcMessageType)buffer[index + 3];
         // The declared data must lie wholly inside the buffer; a length byte of 10 at index 0
         // needs at least 14 bytes.
         if(index + MessageHeaderSize + DataLength > buffer.Length) {
            throw new UnreadablePacketException();
         }
      }
      #endregion Constructor Methods

      #region Properties
      /// <summary>
      /// Gets the Payload Collection
      /// </summary>
      public PayloadCollection Data { get; private set; }

      /// <summary>
      /// gets/sets the length of the message data, not including the first message header bytes.
      /// </summary>
      public byte DataLength { get; set; }

      /// <summary>
      /// Gets the total size of the message, including the message header.
      /// </summary>
      public int MessageSize {
         // DataLength is a byte, so a message is at most 255 + 4 = 259 bytes.
         get { return DataLength + MessageHeaderSize; }
      }

      /// <summary>
      /// Gets/sets the message sequence number
      /// </summary>
      public ushort Sequence { get;set; }
      #endregion Properties

      #region Implementation of IArcMessage
      /// <summary>
      /// Gets the MessageType of this message
      /// </summary>
      public ArcMessageType MessageType { get; private set; }

      /// <summary>
      /// Gets the complete message as a byte array
      /// </summary>
      /// <returns></returns>
      public virtual byte[] GetBytes() {
         //Calculate the DataLength based on the Payloa Collection
         CalculateDataLength();
         
         // The header is recalculated first so the array is sized for the data the subclass then
         // copies in after byte 4.
         byte[] payload = new byte[MessageHeaderSize + DataLength];

         payload[0] = DataLength;
         BitConverter.GetBytes(Sequence).CopyTo(payload, 1);
         payload[3] = (byte)MessageType;

         return payload;
      }

      /// <summary>
      /// Calculates the proper data length
      /// </summary>
      public virtual void CalculateDataLength() {
         // The base message carries no data, so only the header is written.
         DataLength = 0;
      }
      #endregion Implementation of IArcMessage

      #region Factory Methods
      public MsgAck CreateAck() {
         // Default acknowledgement accepts the data without error.
         return CreateAck(new AckResponse(AckState.DataAccepted, AckCode.NoError));
      }

      public MsgAck CreateAck(AckResponse response) {
         MsgAck ack = new MsgAck();
         AckValue av = new AckValue();
         av.AckResponse = response;
         // The ack echoes this message's sequence so the peer can match it to the message it
         // answers.
         av.AckSequence = Sequence;
         ack.Data.Add(av);
         return ack;
      }
      #endregion Factory Methods

      #region Overrides of Object
      /// <summary>
      /// Provide a nice formatted string output for debugging.
      /// </summary>
      /// <returns></returns>
      public override string ToString() {
         return string.Format("{0} [{1}] Size: {2} Seq: {3}", MessageType, Data, MessageSize, Sequence);
      }
      #endregion Overrides of Object
   }
}
