/*
 * Outgoing system packet asking the destination site to clear alarms, sent as a Lower command with
 * parameter zero.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class ClearAlarmsPacket : SystemPacket
    {
        public ClearAlarmsPacket(SiteLetter sourceSite, SiteLetter destinationSite)
            : base(sourceSite, destinationSite, CommandType.Lower, SystemPacketType.ClearAlarms, 0)
        {
        }
    }
}
