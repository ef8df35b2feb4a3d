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
        Invalid,
        // The Gsc classes' names for the files above.
        Command = Commands,
        CommandMacro = Commands,
        DISPDEF = DisplaySettings,
        // The block a G-Link unit's firmware is uploaded as.
        ApplicationBlock = GLinkFirmware,
        // Names the Gsc classes use that have no entry in SetFile.FileNames: they stand apart from the
        // file indexes. Firmware labels the progress of a firmware load over the serial port;
        // InitilizationHistory is a block whose file name no file gives.
        Firmware = 0x100,
        InitilizationHistory = 0x101,
    }
}
