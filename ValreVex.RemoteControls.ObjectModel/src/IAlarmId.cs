/*
 * An alarm that can be cleared and carries a 16-bit identifier.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IAlarmId : IClearableAlarm, IAlarm
    {
        ushort AlarmId { get; }
    }
}
