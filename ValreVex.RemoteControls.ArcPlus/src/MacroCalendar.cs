namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// The unit's macro calendars (the days on which scheduled macros run). It is refreshed and
    /// given defaults with the unit's other settings.
    /// </summary>
    public class MacroCalendar : ArcPlusSettings
    {
        public MacroCalendar(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }
    }
}
