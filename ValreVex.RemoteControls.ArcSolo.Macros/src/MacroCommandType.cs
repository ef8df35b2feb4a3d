namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Defines valid types of commands that can appear in a macro.
    /// </summary>
    public enum MacroCommandType
    {
        /// <summary>
        /// The line is empty and will have no effect.
        /// </summary>
        BlankLine = 0,

        /// <summary>
        /// If the first value is boolean true, all the following commands
        /// until the next end-if command are executed.
        /// </summary>
        IfMacro = 0x01,

        /// <summary>
        /// If the current day is on or after the given date, all the following commands
        /// until the next end if commands are executed.
        /// </summary>
        IfDate = 0x02,

        /// <summary>
        /// If this command occurs during the hour of the given time, all the following commands
        /// until the next end if command are executed.
        /// </summary>
        IfTime = 0x03,

        /// <summary>
        /// If the current day of the week is the same as the value given, all the following commands
        /// until the next end if command are executed.
        /// </summary>
        IfDay = 0x04,

        /// <summary>
        /// If the comparison between a value against a variable or limit value taken from the
        /// current Arc Solo unit evaluates to true, all the following commands until the next end
        /// if command are executed.
        /// </summary>
        IfValue = 0x05,

        /// <summary>
        /// If the given input channel contact has the same status as the given condition, all the
        /// following commands until the next end if command are executed.
        /// </summary>
        IfStatus = 0x06,

        /// <summary>
        /// If the given value has the same boolean value as the given condition, all the following
        /// commands until the next end if command are executed.
        /// </summary>
        IfMemory = 0x07,

        /// <summary>
        /// Runs all of the commands in the given macro.
        /// </summary>
        SetMacro = 0x08,

        /// <summary>
        /// Sets the boolean value of the given memory to the given boolean value.
        /// </summary>
        SetMemory = 0x09,

        /// <summary>
        /// Increments the value of a boolean, integer, number, or time memory by the
        /// given value (which may be 0).
        /// </summary>
        Increment = 0x0A,

        /// <summary>
        /// Decrements the value of a boolean, integer, number, or time memory by the
        /// given value (which may be 0).
        /// </summary>
        Decrement = 0x0B,

        /// <summary>
        /// Raises the value of the given limit value of the given measurement channel
        /// by the amount given.
        /// </summary>
        Raise = 0x0C,

        /// <summary>
        /// Lowers the value of the given limit value of the given measurement channel
        /// by the amount given.
        /// </summary>
        Lower = 0x0D,

        /// <summary>
        /// Waits for the given amount of time before executing the next command.
        /// </summary>
        Wait = 0x0E,

        /// <summary>
        /// Goes to the line of the current macro indicated by the given index.
        /// </summary>
        /// <remarks>Not currently supported.</remarks>
        GotoLine = 0x0F,

        /// <summary>
        /// Speaks the given English text string using the Espeak speech engine.
        /// </summary>
        Message = 0x10,

        /// <summary>
        /// Ends execution of the current macro. This value is only accepted as an inline
        /// argument to a macro. All others require a parameter.
        /// </summary>
        End = 0x11,

        /// <summary>
        /// If the in or the not-in parameters are true, all the following commands until the next
        /// end if command are executed.
        /// </summary>
        IfMaintMode = 0x12,

        /// <summary>
        /// If the condition given is true, all the following commands until the next end if
        /// command are executed.
        /// </summary>
        IfAlarm = 0x13,

        /// <summary>
        /// Generates a new alarm with the given message and priority.
        /// </summary>
        Alarm = 0x16,

        /// <summary>
        /// Set the mute parameter to true or false.
        /// </summary>
        SetMute = 0x18,

        /// <summary>
        /// If the condition given is true, all the following commands until the next end
        /// if command are executed.
        /// </summary>
        IfRelayState = 0x19,

        /// <summary>
        /// Sends an email to the given recipients with the given subject and message text.
        /// </summary>
        SendEmail = 0x1A,

        /// <summary>
        /// Speaks the English pronunciation or word of the given phrase.
        /// </summary>
        SpeakPhrase = 0x1E,

        /// <summary>
        /// Sets a new limit value for the given channel.
        /// </summary>
        SetLimit = 0x1F,

        /// <summary>
        /// If this command occurs during the given date and hour of the given date and time calendar, all
        /// the following commands until the next end if command are executed.
        /// </summary>
        IfCalendarTime = 0x20,

        /// <summary>
        /// Emails a log of the events in the database for the current site.
        /// </summary>
        EmailLog = 0x22,

        /// <summary>
        /// Executes a script from the Global Macros library.
        /// </summary>
        If = 0x24,

        /// <summary>
        /// Emails a report of the events in the database for the current site.
        /// </summary>
        EmailReport = 0x25,

        // The names the Jet designer's ARC Solo compiler gives these same commands.
        Goto = GotoLine,
        Email = SendEmail
    }
}
