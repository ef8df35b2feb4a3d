/*
 * Warning is 0 and Critical is 1, the reverse of MeterGraphValueType's order.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum StatusSeverity : int
    {
        Warning = 0,
        Critical = 1,
    }
}
