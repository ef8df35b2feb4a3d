/*
 * Builds macro commands for ArcPlus macros, either empty for a given command type or decoded from
 * a byte buffer. Two lookup tables, filled once on first use, give each command type a display
 * format string and an ordered list of parameter types. Create attaches one parameter per listed
 * type, in table order, and that order does three jobs: it is the placeholder order in the format
 * string, the order of fields in the binary encoding, and the order in which the buffer overload
 * reads parameters back. MacroCommand.Clone relies on the buffer overload to rebuild a command
 * from its own bytes.
 */
using System;
using System.Collections.Generic;
namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    public static class CommandFactory
    {
        #region Initialization
        /// <summary>
        /// Set only at the end of Initialize, so the tables are filled once even when several
        /// threads call Create at the same time.
        /// </summary>
        private static bool s_initialized = false;
        /// <summary>
        /// Every thread that initializes the tables locks this object, so no thread sees the
        /// dictionaries while they are half filled.
        /// </summary>
        private static object s_lock = new object();
        /// <summary>
        /// Takes the lock on every call, then fills both tables only if they have not been built
        /// yet. Dictionary.Add throws on a duplicate key, so a command type listed twice in either
        /// table would make the first Create call fail.
        /// </summary>
        private static void Initialize()
        {
            lock (s_lock)
            {
                if (!s_initialized)
                {
                    // Placeholders {n} refer to the command's Parameters list by position, not by
                    // their position in the text.
                    s_formats = new Dictionary<MacroCommandType,string>();
                    // The placeholders are out of order here: {4} is the fifth parameter,
                    // AlarmPriority, so priority is printed before the dialout and email lists
                    // even though it comes last in the parameter list.
                    s_formats.Add(MacroCommandType.Alarm, "Alarm \"{0}\" severity: {1}, priority: {4}, dialout list: {2}, email list: {3}");
                    s_formats.Add(MacroCommandType.Decrement, "Decrement memory {0}");
                    s_formats.Add(MacroCommandType.EmailLog, "Email a log to email list: {0}");
                    // End has a format but no parameter-type entry, so Create gives it an empty
                    // Parameters list and its text never uses placeholders.
                    s_formats.Add(MacroCommandType.End, "End macro");
                    s_formats.Add(MacroCommandType.GotoLine, "Goto line {0}");
                    s_formats.Add(MacroCommandType.IfAlarm, "If alarm count on site \"{0}\" {1} {2}, goto line {3}");
                    s_formats.Add(MacroCommandType.IfCalendarTime, "If time {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfDate, "If date {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfDay, "If day {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfMacro, "If macro \"{0}\" {1} {2}, goto line {3}");
                    s_formats.Add(MacroCommandType.IfMaintMode, "If maintenance mode on site \"{0}\" {1} {2}, goto line {3}");
                    s_formats.Add(MacroCommandType.IfMemory, "If memory {0} {1} {2}, goto line {3}");
                    // Site is parameter {0} and the channel is {1}, but the text names the channel
                    // first. The same swap appears in the other site-and-channel formats below.
                    s_formats.Add(MacroCommandType.IfNewStatus, "If (new) status of \"{1}\" on site \"{0}\" {2} \"{3}\", goto line {4}");
                    s_formats.Add(MacroCommandType.IfNewValue, "If (new) value of \"{1}\" on site \"{0}\" {2} {3}, goto line {4}");
                    s_formats.Add(MacroCommandType.IfRelayState, "If relay state \"{1}\" on site \"{0}\" {2} {3}, goto line {4}");
                    s_formats.Add(MacroCommandType.IfStatus, "If status of \"{1}\" on site \"{0}\" {2} \"{3}\", goto line {4}");
                    s_formats.Add(MacroCommandType.IfTime, "If time {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfValue, "If value of \"{1}\" on site \"{0}\" {2} {3}, goto line {4}");
                    s_formats.Add(MacroCommandType.Increment, "Increment memory {0}");
                    s_formats.Add(MacroCommandType.Lower, "Lower \"{1}\" on site \"{0}\" for {2}");
                    s_formats.Add(MacroCommandType.Message, "Message \"{0}\"");
                    s_formats.Add(MacroCommandType.Raise, "Raise \"{1}\" on site \"{0}\" for {2}");
                    s_formats.Add(MacroCommandType.SendEmail, "Send email message \"{1}\" to email list \"{0}\"");
                    s_formats.Add(MacroCommandType.EmailReport, "Email report \"{1}\" to email list \"{0}\"");
                    // Uses all four SetLimit parameters. Example: parameters (site, meter channel,
                    // "High Warning", value) print as Set High Warning of "<channel>" on "<site>"
                    // to <value>.
                    s_formats.Add(MacroCommandType.SetLimit, "Set {2} of \"{1}\" on \"{0}\" to {3}");
                    s_formats.Add(MacroCommandType.SetMacro, "Turn macro \"{0}\" {1}");
                    s_formats.Add(MacroCommandType.SetMemory, "Set memory {0} to {1}");
                    s_formats.Add(MacroCommandType.SetMute, "Set {1} \"{2}\" on \"{0}\" to {3}");
                    s_formats.Add(MacroCommandType.SpeakPhrase, "Speak \"{0}\"");
                    s_formats.Add(MacroCommandType.Wait, "Wait for {0}");
                    s_formats.Add(MacroCommandType.Set, "Set {0} = {1}");
                    s_formats.Add(MacroCommandType.If, "If {0}, goto line {1}");
                    // TakeCapture has an empty parameter array, so its encoding is only the
                    // command-type byte.
                    s_formats.Add(MacroCommandType.TakeCapture, "Take Capture");
                    s_formats.Add(MacroCommandType.StartTimer, "Start {1} Timer on {0}");
                    s_formats.Add(MacroCommandType.StopTimer, "Stop {1} Timer on {0}");
                    s_formats.Add(MacroCommandType.ResetTimer, "Reset {1} Timer on {0}");
                    s_formats.Add(MacroCommandType.SetSiteLimits, "Set Site Limits on \"{0}\" to {1}");

                    // The order of each array is the order of fields on the wire, so reordering an
                    // entry changes how saved buffers decode, not just how they display.
                    s_parameterTypes = new Dictionary<MacroCommandType,IEnumerable<ParameterType>>();
                    s_parameterTypes.Add(MacroCommandType.Alarm, new ParameterType[] {
                        ParameterType.AlarmMessage,
                        ParameterType.Severity,
                        ParameterType.DialOut,
                        ParameterType.Email,
                        ParameterType.AlarmPriority});
                    s_parameterTypes.Add(MacroCommandType.Decrement, new ParameterType[] {
                        ParameterType.Memory});
                    s_parameterTypes.Add(MacroCommandType.EmailLog, new ParameterType[] {
                        ParameterType.Email});
                    s_parameterTypes.Add(MacroCommandType.GotoLine, new ParameterType[] {
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfAlarm, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.Operator,
                        ParameterType.Count,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfCalendarTime, new ParameterType[] {
                        ParameterType.Operator,
                        ParameterType.Calendar,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfDate, new ParameterType[] {
                        ParameterType.Operator,
                        ParameterType.Date,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfDay, new ParameterType[] {
                        ParameterType.Operator,
                        ParameterType.DayOfWeek,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfMacro, new ParameterType[] {
                        ParameterType.MacroList,
                        ParameterType.Operator,
                        ParameterType.OffOn,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfMaintMode, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.Operator,
                        ParameterType.OffOn,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfMemory, new ParameterType[] {
                        ParameterType.Memory,
                        ParameterType.Operator,
                        ParameterType.MemoryValue,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfNewStatus, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.StatusChannel,
                        ParameterType.Operator,
                        ParameterType.StatusLabel,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfNewValue, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.MeterChannel,
                        ParameterType.Operator,
                        ParameterType.MeterValue,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfRelayState, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.CommandChannel,
                        ParameterType.Operator,
                        ParameterType.RelayState,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfStatus, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.StatusChannel,
                        ParameterType.Operator,
                        ParameterType.StatusLabel,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfTime, new ParameterType[] {
                        ParameterType.Operator,
                        ParameterType.Time,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfValue, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.MeterChannel,
                        ParameterType.Operator,
                        ParameterType.MeterValue,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.Increment, new ParameterType[] {
                        ParameterType.Memory});
                    s_parameterTypes.Add(MacroCommandType.Lower, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.CommandChannel,
                        ParameterType.CommandDuration});
                    s_parameterTypes.Add(MacroCommandType.Message, new ParameterType[] {ParameterType.Message});
                    s_parameterTypes.Add(MacroCommandType.Raise, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.CommandChannel,
                        ParameterType.CommandDuration});
                    s_parameterTypes.Add(MacroCommandType.SendEmail, new ParameterType[] {
                        ParameterType.Email,
                        ParameterType.Message});
                    s_parameterTypes.Add(MacroCommandType.EmailReport, new ParameterType[] {
                        ParameterType.Email,
                        ParameterType.EmailTemplate});
                    s_parameterTypes.Add(MacroCommandType.SetLimit, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.MeterChannel,
                        ParameterType.Limit,
                        ParameterType.LimitValue});
                    s_parameterTypes.Add(MacroCommandType.SetMacro, new ParameterType[] {
                        ParameterType.MacroList,
                        ParameterType.OffOn});
                    s_parameterTypes.Add(MacroCommandType.SetMemory, new ParameterType[] {
                        ParameterType.Memory,
                        ParameterType.MemoryValue});
                    s_parameterTypes.Add(MacroCommandType.SetMute, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.InputChannelType,
                        ParameterType.InputChannel,
                        ParameterType.Mute});
                    s_parameterTypes.Add(MacroCommandType.SpeakPhrase, new ParameterType[] {ParameterType.EsiPhrase});
                    s_parameterTypes.Add(MacroCommandType.Wait, new ParameterType[] {ParameterType.Milliseconds});
                    s_parameterTypes.Add(MacroCommandType.Set, new ParameterType[] {
                        ParameterType.LeftSideTypedValue,
                        ParameterType.RightSideTypedValue});
                    s_parameterTypes.Add(MacroCommandType.If, new ParameterType[] {
                        ParameterType.ValueComparison,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.TakeCapture, new ParameterType[] {});
                    s_parameterTypes.Add(MacroCommandType.StartTimer, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.TimerChannel});
                    s_parameterTypes.Add(MacroCommandType.StopTimer, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.TimerChannel});
                    s_parameterTypes.Add(MacroCommandType.ResetTimer, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.TimerChannel});
                    // IfMonth and IfDayOfMonth have parameter lists but no format entry, so Create
                    // leaves their Format unset and MacroCommand.ToString prints only the line
                    // prefix for them.
                    s_parameterTypes.Add(MacroCommandType.IfMonth, new ParameterType[] {
                        ParameterType.Operator,
                        ParameterType.Month,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.IfDayOfMonth, new ParameterType[] {
                        ParameterType.Operator,
                        ParameterType.DayOfMonth,
                        ParameterType.GotoLine});
                    s_parameterTypes.Add(MacroCommandType.SetSiteLimits, new ParameterType[] {
                        ParameterType.Site,
                        ParameterType.OffOn});

                    // Set last, after both tables are complete, so a failure part way through
                    // leaves the flag false.
                    s_initialized = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Display format per command type. A type with no entry gets no Format on the command.
        /// </summary>
        private static IDictionary<MacroCommandType, string> s_formats;
        /// <summary>
        /// Ordered parameter types per command type. A type with no entry gets a command with no
        /// parameters.
        /// </summary>
        private static IDictionary<MacroCommandType, IEnumerable<ParameterType>> s_parameterTypes;
        /// <summary>
        /// Does not reject unknown command types. A type that is missing from both tables still
        /// produces a MacroCommand, with a null Format and no parameters.
        /// </summary>
        public static IMacroCommand Create(ArcPlusMacro macro, MacroCommandType commandType, int lineNumber)
        {
            // Called on every Create, so no caller has to set up the tables first.
            Initialize();
            MacroCommand command = new MacroCommand(macro, commandType, lineNumber);
            if (s_formats.ContainsKey(commandType))
            {
                command.Format = s_formats[commandType];
            }
            // ParameterFactory builds each parameter with a back reference to this command, so
            // parameters are created only after the command exists.
            if (s_parameterTypes.ContainsKey(commandType))
            {
                foreach (ParameterType parameterType in s_parameterTypes[commandType])
                {
                    command.Parameters.Add(ParameterFactory.Create(command, parameterType));
                }
            }
            return command;
        }

        /// <summary>
        /// Decodes one macro statement from its byte encoding. The first byte is the command type,
        /// and each parameter then reads its own fixed-size field in table order.
        /// </summary>
        public static IMacroCommand Create(ArcPlusMacro macro, byte[] buffer, int lineNumber)
        {
            // Checked before the try block, so a null buffer raises ArgumentNullException itself
            // and is not wrapped in InvalidMacroCommandException.
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // Any failure while decoding becomes InvalidMacroCommandException with the original
            // exception kept as the inner exception. This covers an empty buffer (end of stream on
            // ReadByte), a buffer too short for the parameters, and a field value a parameter
            // rejects.
            try
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        // The cast accepts any byte value. A byte that matches no table entry
                        // yields a command with no parameters, and any bytes after the first are
                        // ignored.
                        MacroCommandType commandType = (MacroCommandType)br.ReadByte();
                        IMacroCommand command = Create(macro, commandType, lineNumber);
                        // Each parameter consumes exactly as many bytes as its Read takes, so the
                        // reads stay aligned only if every parameter type reads the same number of
                        // bytes its GetBytes writes.
                        foreach (IMacroParameter parameter in command.Parameters)
                        {
                            parameter.Read(br);
                        }
                        return command;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InvalidMacroCommandException("Invalid macro statement", ex);
            }
        }
    }
}
