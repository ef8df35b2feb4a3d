/*
 * Four meter spans, zero-based or symmetric at five or ten, coded 0–3.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum MeterRange : int
    {
        ZeroToFive = 0,
        MinusFiveToPlusFive = 1,
        ZeroToTen = 2,
        MinusTenToPlusTen = 3,
    }
}
