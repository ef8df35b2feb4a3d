/*
 * Base for outgoing system packets, sent as type System with the system packet kind in the channel
 * field and a caller-supplied parameter.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public abstract class SystemPacket : CommandPacketBase
    {
        public SystemPacketType SystemPacketType { get; set; }

        protected SystemPacket(SiteLetter sourceSite, SiteLetter destinationSite, CommandType commandType, SystemPacketType systemPacketType, int parameter)
            : base(PacketType.System, sourceSite, destinationSite, commandType, (int)systemPacketType, parameter)
        {
            SystemPacketType = systemPacketType;
        }

        public override string ToString()
        {
            return DestinationSite + ": " + SystemPacketType;
        }
    }
}
