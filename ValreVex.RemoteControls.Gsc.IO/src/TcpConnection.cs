using System;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.Gsc.IO
{
    /// <summary>
    /// Represents a <see cref="Connection"/> that establishes communications with
    /// a Global Shop Control 4002 over a TCP/IP connection.
    /// </summary>
    public sealed class TcpConnection : Connection<TcpProcessor>
    {
        #region Properties

        /// <summary>
        /// Gets the name of the host.
        /// </summary>
        /// <value>The name of the host.</value>
        /// <remarks>This can also be the IP address of the host.</remarks>
        public string HostName
        {
            // Host and port are read through to the TCP processor.
            get { return DataProcessor.HostName; }
        }

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port
        {
            get { return DataProcessor.Port; }
        }

        /// <summary>
        /// Gets a value indicating whether [node assigned].
        /// </summary>
        /// <value><c>true</c> if [node assigned]; otherwise, <c>false</c>.</value>
        public bool NodeAssigned { get; private set; }

        /// <summary>
        /// Gets the node number.
        /// </summary>
        /// <value>The node number.</value>
        public int NodeNumber { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpConnection"/> class.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="port">The port.</param>
        public TcpConnection(string hostName, int port)
        {
            DataProcessor.HostName = hostName;
            DataProcessor.Port = port;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Handles the <see cref="ValreVex.Core.IO.ICommunicationsProcessor.DataReceived"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ValreVex.Core.IO.DataReceivedEventArgs" /> instance containing the event data.</param>
        protected override void DataProcessor_DataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            // The first data chunk after connecting is treated as the node assignment and is
            // echoed back. It is never passed to the packet assembler.
            if (!NodeAssigned)
            {
                // Only the first byte is used as the node number; any other bytes in the same
                // chunk are discarded.
                NodeNumber = e.GetData()[0];
                NodeAssigned = true;
                // The node number is written back as a single byte.
                DataProcessor.Write(new[] { (byte)NodeNumber });
            }
            else
            {
                // Only after the node is assigned does data go through the base class to the
                // packet assembler.
                base.DataProcessor_DataReceived(sender, e);
            }
        }

        #endregion
    }
}
