/*
 * Numbers email alarm kinds from zero, with None as zero.
 */
namespace ValreVex.AutoPilot.EmailAlerts
{
    public enum EmailAlarmType
    {
        None = 0,
        Meter = 1,
        Status = 2,
        User = 3,
        System = 4,
    }
}
