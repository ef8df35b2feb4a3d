using System;
using System.IO.Ports;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// Represents a connection to an ARC+ unit over an RS-232 serial port. Packets are framed as
    /// on a modem link (<see cref="PacketSerial"/>), read back through a
    /// <see cref="SerialPacketAssembler"/>.
    /// </summary>
    public sealed class Rs232Connection : Connection<SerialProcessor, PacketSerial>
    {
        private SerialPacketAssembler m_assembler;

        /// <summary>
        /// Gets the serial port being used.
        /// </summary>
        public string PortName
        {
            get { return DataProcessor.Comport; }
        }

        /// <summary>
        /// Gets the port's baud rate.
        /// </summary>
        public int PortSpeed
        {
            get { return DataProcessor.BaudRate; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rs232Connection"/> class: 8 data bits, no
        /// parity, one stop bit, no handshake.
        /// </summary>
        /// <param name="portName">The serial port, for example COM1.</param>
        /// <param name="portSpeed">The baud rate.</param>
        public Rs232Connection(string portName, int portSpeed)
        {
            DataProcessor.Comport = portName;
            DataProcessor.BaudRate = portSpeed;
            DataProcessor.DataBits = 8;
            DataProcessor.StopBits = StopBits.One;
            DataProcessor.Parity = Parity.None;
            DataProcessor.Handshake = Handshake.None;

            m_assembler = new SerialPacketAssembler();
            m_assembler.BadPacketReceived += m_assembler_BadPacketReceived;
            m_assembler.PacketAssembled += m_assembler_PacketAssembled;
        }

        /// <summary>
        /// Feeds the bytes received from the port to the packet assembler.
        /// </summary>
        protected override void DataProcessor_DataReceived(object sender, ValreVex.Core.IO.DataReceivedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            m_assembler.ReadData(e.GetData());
        }

        private void m_assembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            byte[] buffer = e.GetBuffer();

            try
            {
                var packet = new PacketSerial(buffer);
                BytesReceived += buffer.Length;
                PacketsReceived++;
                LastReceive = DateTime.Now;

                MarkMessageAsAcked(packet);
                OnPacketReceived(new PacketEventArgs<Packet>(packet, buffer.Length, DateTime.Now));
            }
            catch (UnreadablePacketException)
            {
                BadBytesReceived += buffer.Length;
                BadPacketsReceived++;
                OnBadPacketReceived(new BadPacketEventArgs(buffer, DateTime.Now));
            }
        }

        private void m_assembler_BadPacketReceived(object sender, PacketAssembledEventArgs e)
        {
            OnBadPacketReceived(new BadPacketEventArgs(e.GetBuffer(), DateTime.Now));
        }
    }
}
