/*
 * Marks a node that offers one parameterless ShowAlarmList action.
 */
namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface INodeSupportsAlarms
    {
        void ShowAlarmList();
    }
}
