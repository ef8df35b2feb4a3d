namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>QueryReceiveBlockAck</c>
    /// </summary>
    public class QueryReceiveBlockAck : Ack
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="QueryReceiveBlockAck" /> is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        public override bool Success
        {
            get
            {
                // A first value of zero means success; the failure constructor writes 1.
                return (Value1 == 0);
            }
        }


        /// <summary>
        /// Gets the failure cause.
        /// </summary>
        /// <value>
        /// The failure cause.
        /// </value>
        public SendBlockFailureCause FailureCause
        {
            get
            {
                // The cause is the second value, only meaningful when Success is false.
                return (SendBlockFailureCause)Value2;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryReceiveBlockAck" /> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public QueryReceiveBlockAck(byte[] buffer)
            : base(buffer)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryReceiveBlockAck"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        public QueryReceiveBlockAck(PacketAddress address)
            : base(PacketType.QueryReceiveBlock, address)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryReceiveBlockAck"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="failureCause">The failure cause.</param>
        public QueryReceiveBlockAck(PacketAddress address, SendBlockFailureCause failureCause)
            : base(PacketType.QueryReceiveBlock, address, 0x01, (ushort)failureCause)
        {
        }


        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            string status = Success ? "OK" : FailureCause.ToString();
            return string.Format("{0} [{1}]", base.ToString(), status);
        }
    }
}
