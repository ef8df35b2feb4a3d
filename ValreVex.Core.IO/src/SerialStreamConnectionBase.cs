using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// A connection whose received bytes form a stream that a packet assembler cuts into packets.
    /// </summary>
    /// <typeparam name="TProcessor">Moves the bytes.</typeparam>
    /// <typeparam name="TAssembler">Finds the packets in the received bytes.</typeparam>
    /// <typeparam name="TSend">The type of packets that will be sent.</typeparam>
    /// <typeparam name="TReceive">The type of packets that will be received.</typeparam>
    public abstract class SerialStreamConnectionBase<TProcessor, TAssembler, TSend, TReceive> : ConnectionBase<TProcessor, TSend, TReceive>
        where TProcessor : ICommunicationsProcessor, new()
        where TAssembler : IPacketAssembler, new()
        where TSend : IWritable
    {
        protected SerialStreamConnectionBase()
        {
            Assembler = new TAssembler();
            Assembler.PacketAssembled += Assembler_PacketAssembled;
            Assembler.BadPacketReceived += Assembler_BadPacketReceived;
        }

        /// <summary>
        /// Gets the packet assembler fed with every received byte.
        /// </summary>
        protected TAssembler Assembler { get; private set; }

        /// <summary>
        /// Makes a packet of an assembled byte sequence; throws when the bytes are no valid packet.
        /// </summary>
        protected abstract TReceive CreatePacket(byte[] buffer);

        /// <summary>
        /// Opens the connection; a new connection starts assembling from an empty buffer.
        /// </summary>
        public override ConnectionResult Connect()
        {
            Assembler.Reset();
            return base.Connect();
        }

        protected override void DataProcessor_DataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            Assembler.ReadData(e.GetData());
        }

        void Assembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            byte[] bytes = e.GetBuffer();
            TReceive packet;
            try
            {
                packet = CreatePacket(bytes);
            }
            catch (PacketException)
            {
                // Bytes that frame correctly but make no packet (bad checksum, unknown type).
                CountBadPacket(bytes);
                return;
            }

            BytesReceived += bytes.Length;
            PacketsReceived++;
            LastReceive = DateTime.Now;
            OnPacketReceived(new PacketEventArgs<TReceive>(packet, bytes.Length, LastReceive));
        }

        void Assembler_BadPacketReceived(object sender, PacketAssembledEventArgs e)
        {
            CountBadPacket(e.GetBuffer());
        }

        private void CountBadPacket(byte[] bytes)
        {
            BadBytesReceived += bytes.Length;
            BadPacketsReceived++;
            OnBadPacketReceived(new BadPacketEventArgs(bytes, DateTime.Now));
        }
    }
}
