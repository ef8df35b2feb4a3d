/*
 * Builds macro commands either from a command type or from a byte buffer. Two lookup tables are
 * filled once under a lock. One maps each command type to a display format and the other to the
 * ordered parameter types it carries. Create(type) makes the command, sets its format and adds one
 * parameter per listed type through ParameterFactory. Create(buffer) reads the type byte, calls
 * Create(type), then lets each parameter read its own bytes in that same order, so the table order
 * is also the byte layout and the argument order for the format placeholders.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    public static class CommandFactory
    {
        /// <summary>
        /// Guards the one-time filling of both tables so that concurrent first calls cannot each
        /// build them.
        /// </summary>
        private static object s_lock = new Object();
        /// <summary>
        /// Set last inside the lock, after both tables are complete, and checked while the lock is
        /// held on every call.
        /// </summary>
        private static bool s_initialized;
        /// <summary>
        /// Composite format strings in which each {n} is the n-th entry of the command's parameter
        /// list, because MacroCommand.ToString passes the parameters in list order.
        /// </summary>
        private static IDictionary<MacroCommandType, String> s_formats;
        /// <summary>
        /// Ordered parameter types per command; this order is both the serialized byte order and
        /// the index order used by the matching format string.
        /// </summary>
        private static IDictionary<MacroCommandType, IEnumerable<ParameterType>> s_parameterTypes;

        private static void Initialize()
        {
            // The lock is taken on every call, not only the first, so every caller sees fully
            // built tables.
            lock (s_lock)
            {
                if (!s_initialized)
                {
                    s_formats = new Dictionary<MacroCommandType, String>();
                    // Placeholders need not follow list order: priority is printed second but is
                    // {4}, the fifth parameter (AlarmPriority), listed after DialOut {2} and Email
                    // {3}.
                    s_formats.Add(MacroCommandType.Alarm, "Alarm \"{0}\" severity: {1}, priority: {4}, dialout list: {2}, email list: {3}");
                    s_formats.Add(MacroCommandType.Decrement, "Decrement memory {0}");
                    s_formats.Add(MacroCommandType.EmailLog, "Email a log to email list: {0}");
                    // End has a format but no parameter entry, so an End command has no parameters
                    // and its type byte is the only byte it writes.
                    s_formats.Add(MacroCommandType.End, "End macro");
                    s_formats.Add(MacroCommandType.GotoLine, "Goto line {0}");
                    s_formats.Add(MacroCommandType.IfAlarm, "If alarm count on site \"{0}\" {1} {2}, goto line {3}");
                    s_formats.Add(MacroCommandType.IfCalendarTime, "If time {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfDate, "If date {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfDay, "If day {0} {1}, goto line {2}");
                    s_formats.Add(MacroCommandType.IfMacro, "If macro \"{0}\" {1} {2}, goto line {3}");
                    s_formats.Add(MacroCommandType.IfMaintMode, "If maintenance mode on site \"{0}\" {1} {2}, goto line {3}");
                    s_formats.Add(MacroCommandType.IfMemory, "If memory {0} {1} {2}, goto line {3}");
                    // Site is parameter {0} and CommandChannel {1}, yet the text names the channel
                    // first; indexes must stay matched to the IfRelayState parameter list.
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
                    // For SetLimit, {0} is Site, {1} MeterChannel, {2} Limit and {3} LimitValue,
                    // so the limit kind is printed before the channel.
                    s_formats.Add(MacroCommandType.SetLimit, "Set {2} of \"{1}\" on \"{0}\" to {3}");
                    s_formats.Add(MacroCommandType.SetMacro, "Turn macro \"{0}\" {1}");
                    s_formats.Add(MacroCommandType.SetMemory, "Set memory {0} to {1}");
                    s_formats.Add(MacroCommandType.SetMute, "Set {1} \"{2}\" on \"{0}\" to {3}");
                    s_formats.Add(MacroCommandType.SpeakPhrase, "Speak \"{0}\"");
                    s_formats.Add(MacroCommandType.Wait, "Wait for {0}");
                    s_formats.Add(MacroCommandType.If, "If {0}, goto line {1}");

                    s_parameterTypes = new Dictionary<MacroCommandType, IEnumerable<ParameterType>>();
                    s_parameterTypes.Add(MacroCommandType.Alarm, new ParameterType[] { ParameterType.AlarmMessage, ParameterType.Severity, ParameterType.DialOut, ParameterType.Email, ParameterType.AlarmPriority });
                    s_parameterTypes.Add(MacroCommandType.Decrement, new ParameterType[] { ParameterType.Memory });
                    s_parameterTypes.Add(MacroCommandType.EmailLog, new ParameterType[] { ParameterType.Email });
                    s_parameterTypes.Add(MacroCommandType.GotoLine, new ParameterType[] { ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfAlarm, new ParameterType[] { ParameterType.Site, ParameterType.Operator, ParameterType.Count, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfCalendarTime, new ParameterType[] { ParameterType.Operator, ParameterType.Calendar, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfDate, new ParameterType[] { ParameterType.Operator, ParameterType.Date, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfDay, new ParameterType[] { ParameterType.Operator, ParameterType.DayOfWeek, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfMacro, new ParameterType[] { ParameterType.MacroList, ParameterType.Operator, ParameterType.OffOn, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfMaintMode, new ParameterType[] { ParameterType.Site, ParameterType.Operator, ParameterType.OffOn, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfMemory, new ParameterType[] { ParameterType.Memory, ParameterType.Operator, ParameterType.MemoryValue, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfRelayState, new ParameterType[] { ParameterType.Site, ParameterType.CommandChannel, ParameterType.Operator, ParameterType.RelayState, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfStatus, new ParameterType[] { ParameterType.Site, ParameterType.StatusChannel, ParameterType.Operator, ParameterType.StatusLabel, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfTime, new ParameterType[] { ParameterType.Operator, ParameterType.Time, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.IfValue, new ParameterType[] { ParameterType.Site, ParameterType.MeterChannel, ParameterType.Operator, ParameterType.MeterValue, ParameterType.GotoLine });
                    s_parameterTypes.Add(MacroCommandType.Increment, new ParameterType[] { ParameterType.Memory });
                    s_parameterTypes.Add(MacroCommandType.Lower, new ParameterType[] { ParameterType.Site, ParameterType.CommandChannel, ParameterType.CommandDuration });
                    s_parameterTypes.Add(MacroCommandType.Message, new ParameterType[] { ParameterType.Message });
                    s_parameterTypes.Add(MacroCommandType.Raise, new ParameterType[] { ParameterType.Site, ParameterType.CommandChannel, ParameterType.CommandDuration });
                    s_parameterTypes.Add(MacroCommandType.SendEmail, new ParameterType[] { ParameterType.Email, ParameterType.Message });
                    s_parameterTypes.Add(MacroCommandType.EmailReport, new ParameterType[] { ParameterType.Email, ParameterType.EmailTemplate });
                    s_parameterTypes.Add(MacroCommandType.SetLimit, new ParameterType[] { ParameterType.Site, ParameterType.MeterChannel, ParameterType.Limit, ParameterType.LimitValue });
                    s_parameterTypes.Add(MacroCommandType.SetMacro, new ParameterType[] { ParameterType.MacroList, ParameterType.OffOn });
                    s_parameterTypes.Add(MacroCommandType.SetMemory, new ParameterType[] { ParameterType.Memory, ParameterType.MemoryValue });
                    s_parameterTypes.Add(MacroCommandType.SetMute, new ParameterType[] { ParameterType.Site, ParameterType.InputChannelType, ParameterType.InputChannel, ParameterType.Mute });
                    s_parameterTypes.Add(MacroCommandType.SpeakPhrase, new ParameterType[] { ParameterType.EsiPhrase });
                    s_parameterTypes.Add(MacroCommandType.Wait, new ParameterType[] { ParameterType.Milliseconds });
                    s_parameterTypes.Add(MacroCommandType.If, new ParameterType[] { ParameterType.ValueComparison, ParameterType.GotoLine });

                    s_initialized = true;
                }
            }
        }

        /// <summary>
        /// Creates a command whose parameters hold whatever ParameterFactory gives them. A type
        /// missing from both tables gets a null Format and an empty parameter list, so its ToString
        /// shows only the line-number prefix.
        /// </summary>
        public static IMacroCommand Create(ArcSoloMacro macro, MacroCommandType commandType, int lineNumber)
        {
            // Must run before either table is read, because both are null until it has run.
            Initialize();

            MacroCommand newCommand = new MacroCommand(macro, commandType, lineNumber);
            if (s_formats.ContainsKey(commandType))
                newCommand.Format = s_formats[commandType];

            if (s_parameterTypes.ContainsKey(commandType))
            {
                foreach (ParameterType parameterType in s_parameterTypes[commandType])
                {
                    // Parameters are appended in table order, and that order later drives both
                    // Read in the buffer overload and the format indexes.
                    newCommand.Parameters.Add(ParameterFactory.Create(newCommand, parameterType));
                }
            }

            return newCommand;
        }

        /// <summary>
        /// Rebuilds a command from its serialized form: one type byte followed by each parameter's
        /// bytes in table order. Bytes after the last parameter are never read, so the zero padding
        /// from MacroCommand.GetBytes is ignored. For example, a buffer starting with the Decrement
        /// type byte yields one Memory parameter that reads the bytes after it.
        /// </summary>
        public static IMacroCommand Create(ArcSoloMacro macro, byte[] buffer, int lineNumber)
        {
            // Checked before the try block, so a null buffer surfaces as ArgumentNullException
            // instead of being wrapped.
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            try
            {
                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        // The cast does not validate the byte, so an undefined value gives a
                        // command with no format and no parameters instead of an error.
                        MacroCommandType commandType = (MacroCommandType)br.ReadByte();
                        IMacroCommand command = Create(macro, commandType, lineNumber);
                        foreach (IMacroParameter parameter in command.Parameters)
                        {
                            // Each parameter takes its own bytes from the shared reader, so this
                            // order must match the order in which the bytes were written.
                            parameter.Read(br);
                        }
                        return command;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading, such as a buffer too short for the parameters or an
                // impossible date, is rethrown with the original as the inner exception.
                throw new InvalidMacroCommandException("Invalid macro statement", ex);
            }
        }
    }
}
