/*
 * Lists six alarm states with fixed numeric values from zero to five.
 */
namespace ValreVex.AutoPilot
{
    internal enum AlarmState {
        NewActive = 0,
        NewIncidental = 1,
        Active = 2,
        Incidental = 3,
        Inactive = 4,
        Cleared = 5
    };
}
