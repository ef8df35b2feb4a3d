/*
 * Selects minute (0) or hour (1) granularity for meter graphs.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum MeterGraphInterval : int
    {
        Minute = 0,
        Hour = 1,
    }
}
