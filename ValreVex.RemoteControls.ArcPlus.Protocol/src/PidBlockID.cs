/*
 * Maps each block kind to a fixed numeric identifier, written in hex.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    /// <summary>
    /// Declaration order does not follow numeric order, and each value is set explicitly, so moving
    /// members leaves their codes unchanged but editing a value changes the identifier.
    /// </summary>
    public enum PidBlockID
    {
        Site = 0x0001,
        Time = 0x0002,
        Analog = 0x0003,
        Status = 0x0004,
        Output = 0x0005,
        Alarm = 0x0006,
        Event = 0x0007,
        Macro = 0x0008,
        Timer = 0x000C,
        EsiConfig = 0x0011,
        Communications = 0x0012,
        Led = 0x0013,
        WebInterface = 0x000F,
        Email = 0x0014,
        Peripheral = 0x0019,
        String = 0x000A,
        Setpoint = 0x000B,
        Modem = 0x001A,
        Config = 0x0009,
        PlusX = 0x0015,
        Menu = 0x001B,
        Sntp = 0x001D,
        System = 0x00FD,
        Snmp = 0x001E,
        Capture = 0x0020
    }
}
