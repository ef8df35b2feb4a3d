/*
 * Lets a caller switch alarming on or off for an object.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IAlarmable
    {
        bool AlarmEnable { get; set; }
    }
}
