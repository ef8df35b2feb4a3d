/*
 * Shared encoder for outgoing command and system packets: it holds destination, command type,
 * channel and parameter and lays them into a buffer sized for the packet type, writing the
 * checksum last.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public abstract class CommandPacketBase : Packet, IWritable
    {
        public SiteLetter DestinationSite { get; set; }
        public CommandType CommandType { get; set; }
        public int Channel { get; set; }
        public int Parameter { get; set; }

        protected CommandPacketBase(PacketType packetType, SiteLetter sourceSite, SiteLetter destinationSite, CommandType commandType, int channel, int parameter)
            : base(packetType, sourceSite)
        {
            DestinationSite = destinationSite;
            CommandType = commandType;
            Channel = channel;
            Parameter = parameter;
        }
        
        public byte[] GetBytes()
        {
            byte[] packetBytes = new byte[PacketSizes[PacketType]];

            // The top three bits 111 (0xe0) are header id 7, bits 2-4 the packet type and bits 0-1
            // the source site.
            packetBytes[0] = (byte)(0xe0 + ((int)PacketType << 2) + (int)SourceSite);

            // The destination site fills bits 4-5 and the channel bits 0-3; site C (2) with
            // channel 5 gives 0x25.
            int siteChannel = ((int)DestinationSite << 4) + Channel;

            packetBytes[2] = (byte)(((int)CommandType << 6) + siteChannel);
            // Byte 3 repeats the command type with the inverted six-bit site and channel, so 0x25
            // becomes 0x1a.
            packetBytes[3] = (byte)(((int)CommandType << 6) + (~siteChannel & 0x3f));
            packetBytes[4] = (byte)Parameter;

            // Set last because GetChecksum reads byte 0 and every byte from index 2, which must
            // already hold their final values.
            packetBytes[1] = (byte)GetChecksum(packetBytes);

            return packetBytes;
        }
    }
}
