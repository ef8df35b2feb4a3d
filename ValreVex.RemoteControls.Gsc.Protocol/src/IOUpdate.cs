using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>IOUpdate</c>
    /// </summary>
    public class IOUpdate : Packet
    {
        /// <summary>
        /// Gets or sets the capture.
        /// </summary>
        /// <value>
        /// The capture.
        /// </value>
        public Capture Capture { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="IOUpdate"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public IOUpdate(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            // The whole payload is handed to Capture, starting at offset zero.
            Capture = new Capture(Payload, ref index);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="IOUpdate"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="capture">The capture.</param>
        public IOUpdate(PacketAddress address, Capture capture)
            : base(PacketType.IOValueUpdate, address)
        {
            Capture = capture;
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [{1}]", base.ToString(), Capture);
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            // The payload is rebuilt from Capture on every call, so changes to Capture after
            // construction are sent; capture lengths above 255 are truncated by the byte data
            // size.
            byte[] capture = Capture.GetBytes();
            SetDataSize(capture.Length);
            Buffer.BlockCopy(capture, 0, Payload, 0, capture.Length);
            return base.GetBytes();
        }
    }
}
