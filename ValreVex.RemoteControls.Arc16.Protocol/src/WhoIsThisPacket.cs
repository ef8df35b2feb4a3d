/*
 * Outgoing system query sent as a Lower command whose parameter byte carries the given encryption
 * key.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class WhoIsThisPacket : SystemPacket
    {
        public WhoIsThisPacket(SiteLetter sourceSite, SiteLetter destinationSite, int encryptionKey)
            : base(sourceSite, destinationSite, CommandType.Lower, SystemPacketType.WhoIsThis, encryptionKey)
        {
        }
    }
}
