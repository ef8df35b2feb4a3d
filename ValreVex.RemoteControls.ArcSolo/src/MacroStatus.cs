/*
 * Enumerates macro execution states with explicit int codes 0 through 13.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum MacroStatus : int
    {
        Off = 0,
        Delay1 = 1,
        Delay2 = 2,
        On = 3,
        InDelay = 4,
        TimeWait = 5,
        ValueWait = 6,
        StatusWait = 7,
        ValueTimeWait = 8,
        StatusTimeWait = 9,
        AlarmWait = 10,
        MaintWait = 11,
        MacroDone = 12,
        Error = 13,

        /// <summary>
        /// Set at 255, well apart from the 0–13 run of states.
        /// </summary>
        Uninitialized = 255
    }
}
