/*
 * Chooses whether a status alarms when on, when off, or never.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum StatusAlarmBehavior : int
    {
        AlarmWhenOn = 0,
        AlarmWhenOff = 1,
        Disabled = 2
    };
}
