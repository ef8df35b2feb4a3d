namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Defines a types of a parameter within a macro command.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// The message that will appear on the alarm.
        /// </summary>
        AlarmMessage = 0x00,

        /// <summary>
        /// The priority (critical, major, or minor) of an alarm.
        /// </summary>
        AlarmPriority = 0x01,

        /// <summary>
        /// One of the current site's calendar configurations, indicating specific
        /// dates and hours.
        /// </summary>
        Calendar = 0x02,

        /// <summary>
        /// Specifies the unit channel.
        /// </summary>
        CommandChannel = 0x03,

        /// <summary>
        /// The length of one execution of the current command.
        /// </summary>
        CommandDuration = 0x04,

        /// <summary>
        /// The number of time to do something (such as count the number of input
        /// status changes), or the time to wait after an input channel's status
        /// is different from the setting before generating an alarm.
        /// </summary>
        Count = 0x05,

        /// <summary>
        /// A DateTime object containing a date with no time component.
        /// </summary>
        Date = 0x06,

        /// <summary>
        /// A valid DayOfWeek.
        /// </summary>
        DayOfWeek = 0x07,

        /// <summary>
        /// Indicates whether the unit should dial out during this command.
        /// </summary>
        DialOut = 0x08,

        /// <summary>
        /// The email or site email of a recipient of an email message.
        /// </summary>
        Email = 0x09,

        /// <summary>
        /// The Espeak-encoded version of an English word.
        /// </summary>
        EsiPhrase = 0x0A,

        /// <summary>
        /// Indicates which line of the current macro to go to next.
        /// </summary>
        GotoLine = 0x0B,

        /// <summary>
        /// Indicates which channel the unit should perform the command on.
        /// </summary>
        InputChannel = 0x0C,

        /// <summary>
        /// A type of input channel (limit values for status changes or measurements).
        /// </summary>
        InputChannelType = 0x0D,

        /// <summary>
        /// Indicates which of the channel's limit values to take an action on, or represents
        /// the actual value of the limit.
        /// </summary>
        Limit = 0x0E,

        /// <summary>
        /// Another macro to run.
        /// </summary>
        MacroList = 0x0F,

        /// <summary>
        /// The name of input status memory, output status memory, or user memory in which to
        /// write the given memory value.
        /// </summary>
        Memory = 0x10,

        /// <summary>
        /// The value to write into the memory.
        /// </summary>
        MemoryValue = 0x11,

        /// <summary>
        /// The text of an email message.
        /// </summary>
        Message = 0x12,

        /// <summary>
        /// The unique id of a measurement channel database record.
        /// </summary>
        MeterChannel = 0x13,

        /// <summary>
        /// The value of a measurement.
        /// </summary>
        MeterValue = 0x14,

        /// <summary>
        /// A number of milliseconds.
        /// </summary>
        Milliseconds = 0x15,

        /// <summary>
        /// A boolean value (x==true, !x==false) whether or not the unit is muted.
        /// </summary>
        Mute = 0x16,

        /// <summary>
        /// A boolean value (on==true==x, off==false==!x).
        /// </summary>
        OffOn = 0x17,

        /// <summary>
        /// An operator used to compare two values. Not all operators are
        /// allowed in different situations.
        /// </summary>
        Operator = 0x18,

        /// <summary>
        /// A boolean value (true enables the relay, false disables it).
        /// </summary>
        RelayState = 0x19,

        /// <summary>
        /// A message severity level.
        /// </summary>
        Severity = 0x1A,

        /// <summary>
        /// The unique id of a site database record.
        /// </summary>
        Site = 0x1B,

        /// <summary>
        /// The unique id of a status channel database record.
        /// </summary>
        StatusChannel = 0x1C,

        /// <summary>
        /// The given name of a status channel at this site.
        /// </summary>
        StatusLabel = 0x1D,

        /// <summary>
        /// A DateTime object containing a time of day with no date component.
        /// </summary>
        Time = 0x1E,

        /// <summary>
        /// A numeric limit for an input channel's status.
        /// </summary>
        LimitValue = 0x1F,

        /// <summary>
        /// A typed value on the left side of a binary expression.
        /// </summary>
        LeftSideTypedValue = 0x20,

        /// <summary>
        /// A typed value on the right side of a binary expression.
        /// </summary>
        RightSideTypedValue = 0x21,

        /// <summary>
        /// A value comparison (on the left and right side of an operator).
        /// </summary>
        ValueComparison = 0x22,

        /// <summary>
        /// The unique id of an email template database record.
        /// </summary>
        EmailTemplate = 0x23,

        // The names the Jet designer's ARC Solo compiler gives these same parameters.
        Goto = GotoLine,
        SiteId = Site,
        RelationalOperator = Operator,
        EqualityOperator = Operator,
        MemoryIndex = Memory,
        MacroNumber = MacroList,
        AlarmSeverity = Severity,
        Dialout = DialOut,
        AcknowledgePriority = AlarmPriority,
        EmailList = Email,
        LotCount = Count,
        DayType = DayOfWeek,
        LimitType = Limit,
        ChannelType = InputChannelType,
        Channel = InputChannel,
        MuteAtEnd = Mute,
        WaitTime = Milliseconds,
        ReportType = EmailTemplate,
        Comparison = ValueComparison
    }
}
