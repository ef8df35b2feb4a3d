/*
 * Packet kind carried in bits 2-4 of byte 0, whose numeric value is cast directly to and from this
 * enum.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public enum PacketType
    {
        Value,
        Label,
        Command,
        System,
        ChassisId,
        EepromReport,
        EepromModify
    }
}
