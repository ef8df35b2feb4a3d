/*
 * Values are stored as Int32 in the virtual cache file, so keep them stable.
 */
namespace ValreVex.AutoPilot.Charts
{
    public enum ChartSourceType
    {
        Meter = 0,
        Status = 1,
        VirtualMeter = 2,
        VirtualStatus = 3
    }
}
