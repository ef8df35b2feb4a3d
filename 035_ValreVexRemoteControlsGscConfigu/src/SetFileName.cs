namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the possible file names.
    /// </summary>
    public enum SetFileName
    {
        /// <summary>
        /// Order must match SetFile.FileNames, since values are used as indexes into it.
        /// </summary>
        UnitName = 0,
        Dialout,
        Security,
        Meters,
        Status,
        Commands,
        Macros,
        TimedEvents,
        Mutes,
        PhoneListMapping,
        PhoneList,
        VoiceInterface,
        AlarmQueue,
        CaptureQueue,
        DisplaySettings,
        GLinkFirmware,
        /// <summary>
        /// Must stay last so it equals the number of file names and matches nothing.
        /// </summary>
        Invalid
    }
}
