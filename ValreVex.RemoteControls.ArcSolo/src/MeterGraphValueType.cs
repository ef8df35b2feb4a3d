/*
 * Distinguishes critical, warning and specific graph values by int codes 0–2.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum MeterGraphValueType : int
    {
        Critical = 0,
        Warning = 1,
        Specific = 2,
    }
}
