/*
 * A concrete ARC-16 alarm tied to its owning alarm list, adding nothing beyond the base alarm.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    public class Arc16Alarm : Alarm<Arc16AlarmList>
    {
        // Public constructor

        public Arc16Alarm(Arc16AlarmList myAlarmList)
            : base(myAlarmList)
        {
            // Nothing here
        }
    }
}
