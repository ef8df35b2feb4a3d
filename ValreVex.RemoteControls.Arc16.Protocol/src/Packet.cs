/*
 * Common base for all packets: one constructor validates and decodes the header of a received
 * buffer, and another builds an outgoing packet from a type and source site. The static
 * CreatePacket runs the same header checks and picks a subclass by packet type. PacketSizes gives
 * the exact byte length for each type, and GetChecksum computes the seven-bit value stored in byte
 * 1.
 */
using System;
using System.Collections.Generic;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public abstract class Packet : LicensedComponent
    {
        public PacketType PacketType { get; set; }
        public SiteLetter SourceSite { get; set; }

        /// <summary>
        /// Guards the one-time creation of the shared size table.
        /// </summary>
        private static object s_packetSizeLock = new object();

        private static Dictionary<PacketType, int> s_packetSizes;

        /// <summary>
        /// Required value of the top three bits of byte 0.
        /// </summary>
        public const int HeaderId = 7;

        /// <summary>
        /// Header, checksum and at least one more byte; GetChecksum rejects anything shorter.
        /// </summary>
        public const int MinimumPacketLength = 3;

        /// <summary>
        /// XOR seed for the checksum.
        /// </summary>
        private const int ChecksumStart = 0xaa;

        protected Packet(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            if (buffer.Length < MinimumPacketLength)
                throw new InvalidPacketSizeException();

            if ((buffer[0] >> 5) != HeaderId)
                throw new InvalidPacketSizeException();

            // The checksum is verified before the type is read, so a corrupted type field surfaces
            // as BadChecksumException.
            if (GetChecksum(buffer) != buffer[1])
                throw new BadChecksumException();

            // Bits 2-4 of byte 0 give the type; for example 0xe4 yields 1, Label, and its low two
            // bits give source site A.
            PacketType = (PacketType)((buffer[0] >> 2) & 0x7);
            // The length must match the table exactly, so a Value packet with a trailing eighth
            // byte is rejected.
            if (buffer.Length != PacketSizes[PacketType])
                throw new InvalidPacketSizeException();

            SourceSite = (SiteLetter)(buffer[0] & 0x3);
        }

        protected Packet(PacketType packetType, SiteLetter sourceSite)
        {
            PacketType = packetType;
            SourceSite = sourceSite;
        }

        public override string ToString()
        {
            return SourceSite + ": " + PacketType;
        }

        /// <summary>
        /// Builds the table on first access under the lock; later calls return the same dictionary.
        /// </summary>
        public static Dictionary<PacketType, int> PacketSizes
        {
            get
            {
                lock (s_packetSizeLock)
                {
                    if (s_packetSizes == null)
                    {
                        s_packetSizes = new Dictionary<PacketType, int>();

                        s_packetSizes.Add(PacketType.Value, 7);
                        s_packetSizes.Add(PacketType.Label, 10);
                        s_packetSizes.Add(PacketType.Command, 5);
                        s_packetSizes.Add(PacketType.System, 5);
                        s_packetSizes.Add(PacketType.ChassisId, 13);
                        s_packetSizes.Add(PacketType.EepromReport, 11);
                        s_packetSizes.Add(PacketType.EepromModify, 11);
                    }
                }

                return s_packetSizes;
            }
        }

        /// <summary>
        /// Returns a decoded subclass for ChassisId, Value and Label packets. It returns null for
        /// any other type and for a label kind with no subclass. Each subclass constructor repeats
        /// these checks through the base constructor.
        /// </summary>
        public static Packet CreatePacket(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            if (buffer.Length < MinimumPacketLength)
                throw new InvalidPacketSizeException();

            if ((buffer[0] >> 5) != HeaderId)
                throw new InvalidPacketSizeException();

            if (GetChecksum(buffer) != buffer[1])
                throw new BadChecksumException();

            var packetType = (PacketType)((buffer[0] >> 2) & 0x7);

            Packet packet = null;
            switch (packetType)
            {
                case PacketType.ChassisId:
                    packet = new ChassisIdPacket(buffer);
                    break;
                case PacketType.Value:
                    packet = new ValuePacket(buffer);
                    break;
                case PacketType.Label:
                    packet = LabelPacket.CreateLabelPacket(buffer);
                    break;
            }

            return packet;
        }

        /// <summary>
        /// XORs byte 0 with 0xaa and every byte from index 2 on, skipping byte 1 because it holds
        /// the checksum, then keeps seven bits; for example bytes 0xe4, any, 0x10 give 0xe4 ^ 0xaa
        /// = 0x4e, then ^ 0x10 = 0x5e.
        /// </summary>
        public static int GetChecksum(byte[] packet)
        {
            if (packet == null)
                throw new ArgumentNullException("packet");

            if (packet.Length < MinimumPacketLength)
                throw new ArgumentException("Packet is too short to calculate checksum", "packet");

            int checksum = packet[0] ^ ChecksumStart;
            for (int i = 2; i < packet.Length; i++)
            {
                checksum ^= packet[i];
            }

            checksum &= 0x7f;

            return checksum;
        }
    }
}
