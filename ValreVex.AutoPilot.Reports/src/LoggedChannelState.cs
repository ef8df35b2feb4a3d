/*
 * Row constructors cast stored state ids straight to this enum, so these values must match those
 * ids.
 */
namespace ValreVex.AutoPilot.Reports
{
    public enum LoggedChannelState
    {
        Normal = -1,
        Warning = 0,
        Critical = 1
    }
}
