/*
 * Parses a warning alarm using exactly the AlarmNotification layout and behaviour.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class WarningAlarmNotification : AlarmNotification
    {
        public WarningAlarmNotification(byte[] buffer)
            : base(buffer)
        {
        }
    }
}
