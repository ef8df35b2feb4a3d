/*
 * Enumerates seven meter kinds, from Millivolt to Power, with int codes 0–6.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum MeterType : int
    {
        Millivolt = 0,
        Linear = 1,
        LinearAbsolute = 2,
        LinearNegative = 3,
        Degree = 4,
        Indirect = 5,
        Power = 6
    }
}
