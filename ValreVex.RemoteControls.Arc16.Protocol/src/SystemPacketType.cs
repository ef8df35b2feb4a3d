/*
 * System packet kind, written into the four-bit channel field of command bytes.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public enum SystemPacketType
    {
        None,
        ClearAlarms = 0x02,
        WhoIsThis = 0xf
    }
}
