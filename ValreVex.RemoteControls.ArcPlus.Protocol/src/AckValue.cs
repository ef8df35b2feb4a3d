using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{    
    /// <summary>
    /// Contains a technical protocol data unit associated with a received acknowledgement that is
    /// used to infer success or failure of a sent message.
    /// </summary>
    public class AckValue : IPayloadValue, ValreVex.Core.IWritable
    {
        /// <summary>
        /// The fixed size of the ack value payload element.
        /// </summary>
        public const int AckSize = 3;

        /// <summary>
        /// Gets or sets the received AckResponse object.
        /// </summary>
        public AckResponse AckResponse { get; set; }

        /// <summary>
        /// Gets or sets the sequence number of the ACK (received acknowledgement) that is being responded to.
        /// </summary>
        public ushort AckSequence { get; set; }

        /// <summary>
        /// Gets the correct length of the AckValue do to data integrity fixed size of 3.
        /// </summary>
        public int Size
        {
            // The size is always 3: a two-byte sequence number followed by one result byte.
            get { return AckSize; }
        }

        /// <summary>
        /// Initializes a new instance of the AckValue class.
        /// </summary>
        public AckValue()
        {
            // Creates the response here so that GetBytes and ToString can read it without a null
            // check on a default-built instance.
            AckResponse = new AckResponse();
        }

        /// <summary>
        /// Initializes a new instance of the AckValue class using the ackSequence and AckResponse 
        /// assignments to properties.
        /// </summary>
        /// <param name="ackSequence">The sequence number of the ACK (received acknowledgement) that is being responded to</param>
        /// <param name="ackResponse">The received AckResponse object for the message.</param>
        public AckValue(ushort ackSequence, AckResponse ackResponse)
        {
            AckSequence = ackSequence;
            // Stores the reference as given, so a null response leads GetBytes and ToString to
            // throw.
            AckResponse = ackResponse;
        }

        /// <summary>
        /// Initializes a new instance of the AckValue class using the ackSequence and resultValue to 
        /// construct an AckResponse object that is then assigned to the AckResponse property.
        /// </summary>
        /// <param name="ackSequence">The sequence number of the ACK (received acknowledgement) that is being responded to</param>
        /// <param name="resultValue">The received numeric result value for the message</param>
        public AckValue(ushort ackSequence, byte resultValue)
        {
            AckSequence = ackSequence;
            AckResponse = new AckResponse(resultValue);
        }

        /// <summary>
        /// Initializes a new instance of the AckValue class by converting the specfied buffer into a AckValue.
        /// </summary>
        /// <param name="buffer">The byte array containing the acknowledgement information encoded by the hardware.</param>
        /// <param name="index">An offset to read from, based on a 0-based indexing into the given buffer</param>
        public AckValue(byte[] buffer, int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // Three bytes must be available from index, so the largest valid index is Length - 3;
            // a 3-byte buffer accepts only index 0. A negative index is not rejected here.
            if (index > (buffer.Length - 2 - 1))
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // BitConverter uses the machine's byte order, which is little-endian on the usual .NET
            // Framework platforms, unlike the big-endian alarm record.
            AckSequence = BitConverter.ToUInt16(buffer, index);
            AckResponse = new AckResponse(buffer[index + 2]);
        }

        /// <summary>
        /// Gets the AckValue object in a correctly formed byte array according to the size specified for the object.
        /// </summary>
        /// <returns>An encoded byte array of the AckValue object</returns>
        public byte[] GetBytes()
        {
            byte[] buffer = new byte[Size];

            // Uses the same byte order as the buffer constructor, so the bytes written here read
            // back to the same sequence number.
            BitConverter.GetBytes(AckSequence).CopyTo(buffer, 0);
            buffer[2] = AckResponse.ResultValue;

            return buffer;
        }

        /// <summary>
        /// Gets the sequence number and its states of the AckValue object.
        /// </summary>
        /// <returns>A formatted string containing the AckSequence number to the received AckResponse ResultValue</returns>
        public override string ToString()
        {
            return "Seq " + AckSequence.ToString() + " = " + AckResponse.State.ToString() + "." + AckResponse.Code.ToString();
        }
    }
}
