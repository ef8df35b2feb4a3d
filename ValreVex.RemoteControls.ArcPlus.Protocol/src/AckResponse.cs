namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    /// <summary>
    /// Serves as a container for the AckState and AckCode enumeration values.
    /// </summary>
    public class AckResponse
    {
        /// <summary>
        /// Gets or sets the AckState value that corresponds to the received acknowledgement to a sent message.
        /// </summary>
        public AckState State { get; set; }

        /// <summary>
        /// Gets or sets the AckCode value that corresponds to the received acknowledgement to a sent message.
        /// </summary>
        public AckCode Code { get; set; }

        /// <summary>
        /// Gets or sets the numeric received ack result.
        /// </summary>
        public byte ResultValue
        {
            // The two parts occupy separate bit ranges, so adding them equals OR-ing them as long
            // as State stays within 0x03 and Code keeps its low two bits clear.
            get { return (byte)((int)State + (int)Code); }
            set
            {
                // The low two bits carry the state, e.g. 0x06 gives State 2 and Code 0x04.
                State = (AckState)(value & 0x03);
                // The code keeps its bit positions rather than being shifted down, so the enum
                // values are multiples of 4.
                Code = (AckCode)(value & 0xFC);
            }
        }

        /// <summary>
        /// Initializes a new instance of the AckResponse class.
        /// </summary>
        public AckResponse()
        {

        }

        /// <summary>
        /// Initializes a new instance of the AckResponse class and assigns state and code values.
        /// </summary>
        /// <param name="state">The state value to assign</param>
        /// <param name="code">The code value to assing</param>
        public AckResponse(AckState state, AckCode code)
        {
            State = state;
            Code = code;
        }

        /// <summary>
        /// Initializes a new instance of the AckResponse class and correclty sets the State and Code property values using
        /// the received result value.
        /// </summary>
        /// <param name="resultValue">The numeric result value recieved in an acknowledgent</param>
        public AckResponse(byte resultValue)
        {
            // Assigning through ResultValue splits the byte with the same masks used when the
            // value is set later.
            ResultValue = resultValue;
        }
    }
}
