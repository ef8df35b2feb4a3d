using System;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.IO
{
    /// <summary>
    /// Represents a connection to a Global Shop Control 4002
    /// </summary>
    public abstract class Connection<T> : SerialStreamConnectionBase<T, PacketAssembler, Packet, Packet>, IGscConnection
        where T : ICommunicationsProcessor, new()
    {
        #region Properties

        /// <summary>
        /// Holds download file transfer counts; the constructor always assigns a fresh instance, so
        /// it is never null after construction.
        /// </summary>
        public FileTransferMetrics DownlaodFtpMetrics { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a real-time update is received from the GSC.
        /// </summary>
        public event EventHandler<RealTimeUpdateEventArgs> RealTimeUpdate;

        /// <summary>
        /// Raises the <see cref="RealTimeUpdate"/> event.
        /// </summary>
        /// <param name="e">The event argument.</param>
        protected void OnRealTimeUpdate(RealTimeUpdateEventArgs e)
        {
            if (RealTimeUpdate != null)
            {
                RealTimeUpdate(this, e);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// When the connection is not Connected the packet is silently dropped, with no exception
        /// and no send.
        /// </summary>
        public void SendPacket(Packet packet, bool isResend)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }

            if (State == ConnectionState.Connected)
            {
                // The resend flag is set on the caller's packet object itself, so it stays set
                // after this call returns.
                packet.IsResend = isResend;
                base.SendPacket(packet);
            }
        }
        #endregion

        #region IStreamMessageConnection

        /// <summary>
        /// Creates the packet.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>System.Byte[].</returns>
        protected override Packet CreatePacket(byte[] buffer)
        {
            return Packet.CreatePacket(buffer);
        }

        #endregion
                /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// </summary>
        protected Connection()
        {
            DownlaodFtpMetrics = new FileTransferMetrics();
            // Subscribed once per instance in the constructor, so real-time packets reach
            // OnRealTimeUpdate for the connection's lifetime.
            Assembler.RealTimePacketAssembled += this.Assembler_RealTimePacketAssembled;

        }

        /// <summary>
        /// Handles the RealTimePacketAssembled event of the Assembler control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PacketAssembledEventArgs"/> instance containing the event data.</param>
        void Assembler_RealTimePacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            // save the packet bytes
            byte[] bytes = e.GetBuffer();

            // Traffic counters are only bumped after the RealTimeUpdate parse succeeds; a
            // PacketException sends the same bytes to the bad counters instead, so each packet is
            // counted exactly once.
            try
            {
                // create the packet
                RealTimeUpdate packet = new RealTimeUpdate(bytes);
                BytesReceived += bytes.Length;
                PacketsReceived++;
                LastReceive = DateTime.Now;

                // Handlers run on the receiving thread, inside this try; a PacketException thrown
                // by a handler after the counters were updated would also count the packet as bad.
                OnRealTimeUpdate(new RealTimeUpdateEventArgs(packet, DateTime.Now));
            }
            catch (PacketException)
            {
                // all PacketExceptions are bad packets
                BadBytesReceived += bytes.Length;
                BadPacketsReceived++;
            }
        }
    }
}
