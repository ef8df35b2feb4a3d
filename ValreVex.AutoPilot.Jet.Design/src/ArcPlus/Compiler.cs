/*
 * Turns an ordered list of flowchart objects into the byte code of an ARC Plus macro. Compile
 * first stores the list and numbers its lines. Where a line's primary target is not the next line,
 * it inserts an explicit goto object. It then compiles each line in turn and joins the bytes. Each
 * compile method is tagged with LineCompilerAttribute for one settings type; it builds
 * parameter/value pairs and hands them to the shared Compile helper, which creates a command for
 * TargetMacro and serializes it. Goto parameters read LineIds from the stored list, and message
 * parameters find or claim entries in the site's message tables, so compiling can change those
 * tables. EditSchedule is a separate dialog helper for a flowchart's run schedule.
 */
using System;
using System.Collections.Generic;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Esi;
using ValreVex.RemoteControls.ArcPlus.Macros;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.Macros;
using InputChannelType = ValreVex.RemoteControls.ArcPlus.Macros.InputChannelType;
// The flowchart's own settings, not the unit's or the object model's of the same names.
using AlarmSeverity = ValreVex.AutoPilot.Jet.ObjectSettings.AlarmSeverity;
using EmailSettings = ValreVex.AutoPilot.Jet.ObjectSettings.EmailSettings;
// The macro schedule dialog stands in the ARC Solo macros namespace; ARC Plus macros take the same schedule.
using MacroScheduleDialog = ValreVex.RemoteControls.ArcSolo.Macros.MacroScheduleDialog;

namespace ValreVex.AutoPilot.Jet.Design.ArcPlus
{
    /// <summary>
    /// Compiles a flowchart into bytecode for an ArcPlus5 macro.
    /// </summary>
    internal sealed class Compiler : JetCompilerBase
    {
        #region Private Fields

        /// <summary>
        /// The ordered lines of the current compile, set by Compile before any line is compiled.
        /// CompileGoto and GetGotoLine look up targets in it by unique id, so they only work once a
        /// Compile call has set it.
        /// </summary>
        FlowchartObjectCollection m_lines;

        #endregion

        #region IJetCompiler Members

        /// <summary>
        /// Compiles a flowchart into byte code.
        /// </summary>
        /// <param name="orderedLines">The ordered flowchart lines.</param>
        /// <returns>The Raw Bytecode</returns>
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="JetCompilerException" />
        protected override byte[] Compile(FlowchartObjectCollection orderedLines)
        {
            if (orderedLines == null) throw new ArgumentNullException("orderedLines");

            // This must be stored before the per-line compile, because goto lookups read m_lines
            // and must see the same collection that AssignLineNumbers fills with gotos.
            m_lines = orderedLines;

            // Numbering has to finish before any line compiles, because a goto can point forward
            // to a line whose LineId is only read when the jump is compiled.
            AssignLineNumbers(orderedLines);

            // create a list of bytes for the entire macro
            List<byte> macroCode = new List<byte>();

            // Compile the macro
            for (int i = 0; i < orderedLines.Count; i++)
            {
                // Convert it into bytes and put it in our pile
                macroCode.AddRange(
                    CompileLine(
                        orderedLines[i],
                        i < (orderedLines.Count - 1) ? orderedLines[i + 1] :
                            null
                        ));
            }

            // The result is each line's output back to back in list order, inserted gotos
            // included, with nothing added between or around them.
            return macroCode.ToArray();
        }

        /// <summary>
        /// Walks the list once, giving each line after the first a LineId one less than its index.
        /// Right after any line whose primary goto is not the next line's unique id, it inserts a
        /// FlowchartGoto. Count is read again on each pass, so inserted gotos get numbered too.
        /// Example: [Start, A, B, C] with A's primary goto at C becomes [Start, A, Goto(C), B, C],
        /// with ids A=0, Goto=1, B=2, C=3.
        /// </summary>
        static void AssignLineNumbers(FlowchartObjectCollection lines)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                // Index 0 is left unnumbered, so the entry after it gets id 0. CompileStart emits
                // no bytes, so a leading start object takes no place in the code.
                if (i > 0)
                    lines[i].LineId = i - 1;

                // A FlowchartGoto is excluded from the check, so its own target never causes a
                // further goto to be inserted after it.
                ISupportsPrimaryGoto gotoObj = lines[i] as ISupportsPrimaryGoto;
                if (lines[i] is FlowchartGoto)
                    gotoObj = null;

                // The last line has no successor, so it is compared with Guid.Empty. A last line
                // whose primary goto holds a real id gets a trailing goto.
                Guid next = i < (lines.Count - 1) ? lines[i + 1].UniqueId : Guid.Empty;

                // The inserted goto sits at i + 1 and is visited on the next pass, where it is
                // numbered but not checked again.
                if (gotoObj != null && gotoObj.PrimaryGoto != next)
                    lines.Insert(i + 1, new FlowchartGoto(gotoObj.PrimaryGoto));
            }
        }

        #endregion

        #region Compilation Methods

        /// <summary>
        /// Shared builder for every command here. It creates an empty command of the given type for
        /// TargetMacro, lets each pair write its value into the matching parameter, then serializes
        /// the command. TargetMacro must be set first. With no pairs no parameter is assigned, as
        /// for CallReturn and TakeCapture.
        /// </summary>
        byte[] Compile(MacroCommandType commandType, params IParameterValuePair[] values)
        {
            IMacroCommand command = CommandFactory.Create(TargetMacro, commandType, 0);

            foreach (IParameterValuePair value in values)
            {
                value.AssignTo(command);
            }

            return command.GetBytes();
        }

        /// <summary>
        /// Looks up the parameter of the given type and sets its value. The cast requires that
        /// parameter to implement IMacroParameterValue&lt;T&gt; and throws InvalidCastException
        /// otherwise.
        /// </summary>
        static void SetValue<T>(IMacroCommand command, ParameterType parameterType, T value)
        {
            ((IMacroParameterValue<T>)command.FindParameter(parameterType)).Value = value;
        }

        protected override byte[] CompileEnd(FlowchartEnd endObject)
        {
            // An end object becomes a call-return command with no parameters.
            return Compile(MacroCommandType.CallReturn);
        }

        protected override byte[] CompileStart(FlowchartStart startObject)
        {
            // A start object emits no bytes, so it adds nothing between the commands around it.
            return new byte[0];
        }

        /// <summary>
        /// Compiles the jump for a primary goto that is not the next line, such as the
        /// FlowchartGoto objects that AssignLineNumbers inserts.
        /// </summary>
        protected override byte[] CompileGoto(ISupportsPrimaryGoto gotoSource)
        {
            if (gotoSource == null) throw new ArgumentNullException("gotoSource");

            // The target's LineId goes into a one-byte goto field, so only ids 0 to 255 can be
            // expressed.
            if (m_lines.Contains(gotoSource.PrimaryGoto))
                return Compile(
                    MacroCommandType.Goto,
                    new ParameterValuePair<byte>(
                        ParameterType.Goto,
                        (byte)m_lines[gotoSource.PrimaryGoto].LineId)
                    );

            // A primary target id that is not in the current list stops the compile with a
            // JetCompilerException.
            throw new JetCompilerException("Goto target not found.");
        }

        /// <summary>
        /// Every If command's goto parameter comes from here, so conditionals jump by their
        /// alternate goto. Their primary goto is covered by falling through to the next line or by
        /// an inserted goto.
        /// </summary>
        public byte GetGotoLine(IFlowchartObject line)
        {
            ISupportsAlternateGoto gotoObj = line as ISupportsAlternateGoto;
            // Passing an object that is not a conditional is a caller error (ArgumentException),
            // while a target absent from the list is a compile error.
            if (gotoObj == null)
                throw new ArgumentException("Object is not a conditional", "line");

            if (m_lines.Contains(gotoObj.AlternateGoto))
                return (byte)m_lines[gotoObj.AlternateGoto].LineId;

            throw new JetCompilerException("Invalid goto target");
        }

        /// <summary>
        /// Channel numbers pass through unchanged, unlike memory indexes, and are cast to one byte.
        /// </summary>
        ParameterValuePair<byte> CreateChannelParameter(ParameterType parameterType, ChannelSettingsBase settings)
        {
            return new ParameterValuePair<byte>(parameterType,
                (byte)settings.ChannelNumber);
        }

        /// <summary>
        /// For timers the channel field carries TimerIndex. Which overload is used depends on the
        /// static type of the settings argument.
        /// </summary>
        ParameterValuePair<byte> CreateChannelParameter(ParameterType parameterType, TimerSettingsBase settings)
        {
            return new ParameterValuePair<byte>(parameterType,
                (byte)settings.TimerIndex);
        }

        /// <summary>
        /// Site ids go into a two-byte field, so they range from 0 to 65535.
        /// </summary>
        ParameterValuePair<ushort> CreateSiteParameter(SiteSettingsBase settings)
        {
            return new ParameterValuePair<ushort>(ParameterType.Site,
                (ushort)settings.SiteId);
        }

        ParameterValuePair<byte> CreateGotoParameter(IFlowchartObject line)
        {
            return new ParameterValuePair<byte>(ParameterType.Goto,
                GetGotoLine(line));
        }

        /// <summary>
        /// There are two overloads because the operator comes from either ISupportsOperator or
        /// ISupportsEqualityOperator; both write the operator's underlying number.
        /// </summary>
        ParameterValuePair<byte> CreateOperatorParameter(ISupportsOperator settings)
        {
            return new ParameterValuePair<byte>(ParameterType.Operator,
                (byte)settings.Operator);
        }

        ParameterValuePair<byte> CreateOperatorParameter(ISupportsEqualityOperator settings)
        {
            return new ParameterValuePair<byte>(ParameterType.Operator,
                (byte)settings.Operator);
        }

        /// <summary>
        /// The switch field takes the OffOn value's underlying number as is.
        /// </summary>
        ParameterValuePair<byte> CreateOffOnParameter(OffOn value)
        {
            return new ParameterValuePair<byte>(ParameterType.Switch,
                (byte)value);
        }

        ParameterValuePair<byte> CreateMemoryParameter(MemorySettingsBase settings)
        {
            // Settings count memories from 1 and the command counts from 0: MemoryIndex 1 is sent
            // as 0, and MemoryIndex 8 as 7.
            return new ParameterValuePair<byte>(ParameterType.Memory,
                (byte)(settings.MemoryIndex - 1));
        }

        /// <summary>
        /// Memory values keep their full int range and are not shifted like the index.
        /// </summary>
        ParameterValuePair<int> CreateMemoryValueParameter(int value)
        {
            return new ParameterValuePair<int>(ParameterType.MemoryValue,
                value);
        }

        /// <summary>
        /// The channel number is unchanged; only the parameter type marks it as a status channel.
        /// </summary>
        ParameterValuePair<byte> CreateStatusChannelParameter(ChannelSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.StatusChannel, settings);
        }

        /// <summary>
        /// The status label is the settings' Value narrowed to one byte.
        /// </summary>
        ParameterValuePair<byte> CreateStatusLabelParameter(IfStatusSettings settings)
        {
            return new ParameterValuePair<byte>(ParameterType.StatusLabel,
                (byte)settings.Value);
        }

        ParameterValuePair<byte> CreateMeterChannelParameter(ChannelSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.MeterChannel, settings);
        }

        /// <summary>
        /// Meter values are cast to float for the command. Unlike SetLimit, no decimal-place
        /// scaling is applied.
        /// </summary>
        ParameterValuePair<float> CreateMeterValueParameter(IfValueSettings settings)
        {
            return new ParameterValuePair<float>(ParameterType.MeterValue,
                (float)settings.Value);
        }

        ParameterValuePair<byte> CreateCommandChannelParameter(ChannelSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.CommandChannel, settings);
        }

        ParameterValuePair<byte> CreateTimerChannelParameter(TimerSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.TimerChannel, settings);
        }

        /// <summary>
        /// Command durations are read as seconds here, while Wait reads milliseconds: Duration 3
        /// gives a three-second raise or lower.
        /// </summary>
        ParameterValuePair<TimeSpan> CreateCommandDurationParameter(CommandChannelSettingsBase settings)
        {
            return new ParameterValuePair<TimeSpan>(ParameterType.CommandDuration,
                TimeSpan.FromSeconds(settings.Duration));
        }

        /// <summary>
        /// Resolving the index can write the text into the site's macro message table, so building
        /// this parameter can change the site.
        /// </summary>
        ParameterValuePair<byte> CreateMessageParameter(string value)
        {
            return new ParameterValuePair<byte>(ParameterType.Message,
                (byte)GetMessageIndex(value));
        }

        ParameterValuePair<byte> CreateMacroParameter(MacroSettingsBase settings)
        {
            return new ParameterValuePair<byte>(ParameterType.Macro,
                (byte)settings.MacroNumber);
        }

        /// <summary>
        /// Takes the list number already as a byte, so callers cast their settings value first.
        /// </summary>
        ParameterValuePair<byte> CreateEmailListParameter(byte emailList)
        {
            return new ParameterValuePair<byte>(ParameterType.EmailList, emailList);
        }

        #endregion

        #region Default Commands

        [LineCompilerAttribute(typeof(AlarmSettings))]
        public byte[] CompileAlarm(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            // Like every compile method here, the cast throws InvalidCastException if the line's
            // settings are of another type.
            AlarmSettings settings = (AlarmSettings)line.Settings;

            // The alarm text goes through GetAlarmMessageIndex, which may claim a free entry in
            // the site's alarm message table. Severity is mapped to the ARC Plus enum by
            // GetSeverity, while dialout, email and priority are cast straight to bytes.
            return Compile(MacroCommandType.Alarm,
                new ParameterValuePair<byte>(ParameterType.AlarmMessage,
                    (byte)GetAlarmMessageIndex(settings.Message)),
                new ParameterValuePair<byte>(ParameterType.Severity,
                    (byte)GetSeverity((AlarmSeverity)settings.Severity)),
                new ParameterValuePair<byte>(ParameterType.Dialout,
                    (byte)settings.Dialout),
                new ParameterValuePair<byte>(ParameterType.EmailList,
                    (byte)settings.Email),
                new ParameterValuePair<byte>(ParameterType.Priority,
                    (byte)settings.Priority)
                );
        }

        [LineCompilerAttribute(typeof(DecrementSettings))]
        public byte[] CompileDecrement(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            DecrementSettings settings = (DecrementSettings)line.Settings;

            // Decrement needs only the memory slot, shifted to 0-based.
            return Compile(MacroCommandType.MemoryDecrement,
                CreateMemoryParameter(settings)
                );
        }

        [LineCompilerAttribute(typeof(EmailSettings))]
        public byte[] CompileEmail(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            EmailSettings settings = (EmailSettings)line.Settings;

            // The email text is looked up in the macro message table, not the alarm table, so it
            // shares entries with Message commands.
            return Compile(MacroCommandType.Email,
                CreateEmailListParameter((byte)settings.EmailList),
                CreateMessageParameter(settings.Message)
                );
        }

        [LineCompilerAttribute(typeof(IfAlarmSettings))]
        public byte[] CompileIfAlarm(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfAlarmSettings settings = (IfAlarmSettings)line.Settings;

            // The impulse count is sent one less than the count the user sets: Count 1 is sent as
            // 0, and Count 3 as 2.
            return Compile(MacroCommandType.IfAlarm,
                CreateSiteParameter(settings),
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.AlarmImpulseCount,
                    (byte)(settings.Count - 1)),
                CreateGotoParameter(line)
                );
        }

        [LineCompilerAttribute(typeof(IfCalendarTimeSettings))]
        public byte[] CompileIfCalendarTime(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfCalendarTimeSettings settings = (IfCalendarTimeSettings)line.Settings;

            // The calendar time is the settings' Value cast to one byte, followed by the alternate
            // goto like every conditional.
            return Compile(MacroCommandType.IfCalendarTime,
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.CalendarTime,
                    (byte)settings.Value),
                CreateGotoParameter(line)
                );
        }

        [LineCompilerAttribute(typeof(IfDateSettings))]
        public byte[] CompileIfDate(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfDateSettings settings = (IfDateSettings)line.Settings;

            // The date is passed as a DateTime; the parameter object does the encoding.
            return Compile(MacroCommandType.IfDate,
                CreateOperatorParameter(settings),
                new ParameterValuePair<DateTime>(ParameterType.Date,
                    settings.Value),
                CreateGotoParameter(line)
                );
        }

        [LineCompilerAttribute(typeof(IfDaySettings))]
        public byte[] CompileIfDay(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfDaySettings settings = (IfDaySettings)line.Settings;

            // The day is the settings' Value narrowed to one byte.
            return Compile(MacroCommandType.IfDay,
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.Day,
                    (byte)settings.Value),
                CreateGotoParameter(line)
                );
        }

        [LineCompilerAttribute(typeof(IfMacroSettings))]
        public byte[] CompileIfMacro(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfMacroSettings settings = (IfMacroSettings)line.Settings;

            return Compile(MacroCommandType.IfMacro,
                CreateMacroParameter(settings),
                CreateOperatorParameter(settings),
                CreateOffOnParameter(settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfMaintModeSettings))]
        public byte[] CompileIfMaintMode(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfMaintModeSettings settings = (IfMaintModeSettings)line.Settings;

            return Compile(MacroCommandType.IfMaintMode,
                CreateSiteParameter(settings),
                CreateOperatorParameter(settings),
                CreateOffOnParameter(settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfMemorySettings))]
        public byte[] CompileIfMemory(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfMemorySettings settings = (IfMemorySettings)line.Settings;

            // The memory index is shifted to 0-based, but the compared value is sent unchanged.
            return Compile(MacroCommandType.IfMemory,
                CreateMemoryParameter(settings),
                CreateOperatorParameter(settings),
                CreateMemoryValueParameter(settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfNewStatusSettings))]
        public byte[] CompileIfNewStatus(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfNewStatusSettings settings = (IfNewStatusSettings)line.Settings;

            // Takes the same parameters in the same order as IfStatus; only the command type
            // differs.
            return Compile(MacroCommandType.IfNewStatus,
                CreateSiteParameter(settings),
                CreateStatusChannelParameter(settings),
                CreateOperatorParameter(settings),
                CreateStatusLabelParameter(settings),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfNewValueSettings))]
        public byte[] CompileIfNewValue(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfNewValueSettings settings = (IfNewValueSettings)line.Settings;

            // Takes the same parameters in the same order as IfValue; only the command type
            // differs.
            return Compile(MacroCommandType.IfNewValue,
                CreateSiteParameter(settings),
                CreateMeterChannelParameter(settings),
                CreateOperatorParameter(settings),
                CreateMeterValueParameter(settings),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfRelayStateSettings))]
        public byte[] CompileIfRelayState(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfRelayStateSettings settings = (IfRelayStateSettings)line.Settings;

            // The relay is addressed as a command channel, the same kind of channel that Raise and
            // Lower drive.
            return Compile(MacroCommandType.IfRelayState,
                CreateSiteParameter(settings),
                CreateCommandChannelParameter(settings),
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.RelayState,
                    (byte)settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfStatusSettings))]
        public byte[] CompileIfStatus(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfStatusSettings settings = (IfStatusSettings)line.Settings;

            return Compile(MacroCommandType.IfStatus,
                CreateSiteParameter(settings),
                CreateStatusChannelParameter(settings),
                CreateOperatorParameter(settings),
                CreateStatusLabelParameter(settings),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfTimeSettings))]
        public byte[] CompileIfTime(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfTimeSettings settings = (IfTimeSettings)line.Settings;

            // The time is passed as a DateTime, as in IfDate.
            return Compile(MacroCommandType.IfTime,
                CreateOperatorParameter(settings),
                new ParameterValuePair<DateTime>(ParameterType.Time,
                    settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfValueSettings))]
        public byte[] CompileIfValue(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfValueSettings settings = (IfValueSettings)line.Settings;

            return Compile(MacroCommandType.IfValue,
                CreateSiteParameter(settings),
                CreateMeterChannelParameter(settings),
                CreateOperatorParameter(settings),
                CreateMeterValueParameter(settings),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IncrementSettings))]
        public byte[] CompileIncrement(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IncrementSettings settings = (IncrementSettings)line.Settings;

            // Increment needs only the memory slot, shifted to 0-based like Decrement.
            return Compile(MacroCommandType.MemoryIncrement,
                CreateMemoryParameter(settings)
                );
        }

        [LineCompilerAttribute(typeof(LowerSettings))]
        public byte[] CompileLower(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            LowerSettings settings = (LowerSettings)line.Settings;

            // Raise and Lower take the same site, command channel and seconds-based duration; only
            // the command type differs.
            return Compile(MacroCommandType.Lower,
                CreateSiteParameter(settings),
                CreateCommandChannelParameter(settings),
                CreateCommandDurationParameter(settings)
            );
        }

        [LineCompilerAttribute(typeof(MessageSettings))]
        public byte[] CompileMessage(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            MessageSettings settings = (MessageSettings)line.Settings;

            // The message is stored by index, so the same text used twice in a flowchart points to
            // one table entry.
            return Compile(MacroCommandType.Message,
                CreateMessageParameter(settings.Message)
                );
        }

        [LineCompilerAttribute(typeof(TakeCaptureSettings))]
        public byte[] CompileTakeCapture(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            // Unused Settings
            _ = (TakeCaptureSettings)line.Settings;

            // The command carries no parameters, so it adds only the command's own bytes.
            return Compile(MacroCommandType.TakeCapture);
        }

        [LineCompilerAttribute(typeof(RaiseSettings))]
        public byte[] CompileRaise(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            RaiseSettings settings = (RaiseSettings)line.Settings;

            return Compile(MacroCommandType.Raise,
                CreateSiteParameter(settings),
                CreateCommandChannelParameter(settings),
                CreateCommandDurationParameter(settings)
            );
        }

        [LineCompilerAttribute(typeof(SetSiteLimits))]
        public byte[] CompileSetSiteLimits(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SetSiteLimits settings = (SetSiteLimits)line.Settings;

            // Sends the site and an OffOn switch value.
            return Compile(MacroCommandType.SetSiteLimits,
                CreateSiteParameter(settings),
                CreateOffOnParameter(settings.Value)
            );
        }

        [LineCompilerAttribute(typeof(SetLimitSettings))]
        public byte[] CompileSetLimit(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SetLimitSettings settings = (SetLimitSettings)line.Settings;


            // Limits are sent as raw integers scaled by the channel's decimal places. The result
            // depends on the unit that the site's network returns for this site id when the
            // compile runs.
            short rawValue = GetRawValue((ushort)settings.SiteId, settings.ChannelNumber, settings.Value);

            return Compile(MacroCommandType.SetLimit,
                CreateSiteParameter(settings),
                CreateMeterChannelParameter(settings),
                new ParameterValuePair<byte>(ParameterType.Limit,
                    (byte)settings.Limit),
                new ParameterValuePair<short> (ParameterType.SetLimitRawValue,
                    rawValue)
            );
        }

        [LineCompilerAttribute(typeof(SetMacroSettings))]
        public byte[] CompileSetMacro(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SetMacroSettings settings = (SetMacroSettings)line.Settings;

            // Sends the macro number and an OffOn switch value.
            return Compile(MacroCommandType.SetMacro,
                CreateMacroParameter(settings),
                CreateOffOnParameter(settings.Value)
            );
        }

        [LineCompilerAttribute(typeof(SetMemorySettings))]
        public byte[] CompileSetMemory(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SetMemorySettings settings = (SetMemorySettings)line.Settings;

            // The index is shifted to 0-based, and the value is written as given.
            return Compile(MacroCommandType.SetMemory,
                CreateMemoryParameter(settings),
                CreateMemoryValueParameter(settings.Value)
            );
        }

        [LineCompilerAttribute(typeof(SetMuteSettings))]
        public byte[] CompileSetMute(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SetMuteSettings settings = (SetMuteSettings)line.Settings;

            // The flowchart's channel type is translated to the ARC Plus enum. A type that matches
            // neither case becomes that enum's zero value.
            return Compile(MacroCommandType.SetMute,
                CreateSiteParameter(settings),
                new ParameterValuePair<byte>(ParameterType.InputChannelType,
                    (byte)GetInputChannelType(settings.ChannelType)),
                CreateChannelParameter(ParameterType.ChannelNumber, settings),
                new ParameterValuePair<byte>(ParameterType.Mute,
                    (byte)settings.Value)
            );
        }

        [LineCompilerAttribute(typeof(SpeakPhraseSettings))]
        public byte[] CompileSpeakPhrase(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SpeakPhraseSettings settings = (SpeakPhraseSettings)line.Settings;

            // The phrase text is wrapped in an EsiPhrase for the Phrase parameter.
            return Compile(MacroCommandType.SpeakPhrase,
                new ParameterValuePair<EsiPhrase>(ParameterType.Phrase,
                    new EsiPhrase(settings.Phrase))
            );
        }

        [LineCompilerAttribute(typeof(WaitSettings))]
        public byte[] CompileWait(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            WaitSettings settings = (WaitSettings)line.Settings;

            // Wait durations are milliseconds: Duration 1500 gives a 1.5-second wait.
            return Compile(MacroCommandType.Wait,
                new ParameterValuePair<TimeSpan>(ParameterType.Duration,
                    TimeSpan.FromMilliseconds(settings.Duration))
            );
        }

        #endregion

        #region Arc+ Commands

        [LineCompilerAttribute(typeof(EmailReportSettings))]
        public byte[] CompileEmailReport(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            EmailReportSettings settings = (EmailReportSettings)line.Settings;

            // The template number is cast to one byte next to the email list.
            return Compile(MacroCommandType.EmailReport,
                CreateEmailListParameter((byte)settings.EmailList),
                new ParameterValuePair<byte>(ParameterType.Template,
                    (byte)settings.Template)
                );
        }

        [LineCompilerAttribute(typeof(SetSettings))]
        public byte[] CompileSet(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            SetSettings settings = (SetSettings)line.Settings;

            // Target and source TypedValue objects are passed to their parameters unchanged.
            return Compile(MacroCommandType.Set,
                new ParameterValuePair<TypedValue>(ParameterType.SetTargetValue,
                    settings.TargetValue),
                new ParameterValuePair<TypedValue>(ParameterType.SetSourceValue,
                    settings.SourceValue)
                );
        }

        [LineCompilerAttribute(typeof(IfSettings))]
        public byte[] CompileIf(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfSettings settings = (IfSettings)line.Settings;

            // The whole comparison comes from the settings' ToValueComparison. The goto is the
            // alternate target, as for the other conditionals.
            return Compile(MacroCommandType.If,
                new ParameterValuePair<ValueComparison>(ParameterType.IfComparison,
                    settings.ToValueComparison()),
                CreateGotoParameter(line)
                );
        }

        [LineCompilerAttribute(typeof(StartTimerSettings))]
        public byte[] CompileStartTimer(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            StartTimerSettings settings = (StartTimerSettings)line.Settings;

            // Start, stop and reset timer take the same site and TimerIndex parameters; only the
            // command type differs.
            return Compile(MacroCommandType.StartTimer,
                CreateSiteParameter(settings),
                CreateTimerChannelParameter(settings)
            );
        }

        [LineCompilerAttribute(typeof(StopTimerSettings))]
        public byte[] CompileStopTimer(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            StopTimerSettings settings = (StopTimerSettings)line.Settings;

            return Compile(MacroCommandType.StopTimer,
                CreateSiteParameter(settings),
                CreateTimerChannelParameter(settings)
            );
        }

        [LineCompilerAttribute(typeof(ResetTimerSettings))]
        public byte[] CompileResetTimer(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            ResetTimerSettings settings = (ResetTimerSettings)line.Settings;

            return Compile(MacroCommandType.ResetTimer,
                CreateSiteParameter(settings),
                CreateTimerChannelParameter(settings)
            );
        }

        [LineCompilerAttribute(typeof(IfMonthSettings))]
        public byte[] CompileIfMonth(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfMonthSettings settings = (IfMonthSettings)line.Settings;

            // The month is the settings' Value narrowed to one byte.
            return Compile(MacroCommandType.IfMonth,
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.CalendarMonth,
                    (byte)settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompilerAttribute(typeof(IfDayOfMonthSettings))]
        public byte[] CompileIfDayOfMonth(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");

            IfDayOfMonthSettings settings = (IfDayOfMonthSettings)line.Settings;

            // The day of the month is the settings' Value narrowed to one byte.
            return Compile(MacroCommandType.IfDayOfMonth,
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.CalendarDayOfMonth,
                    (byte)settings.Value),
                CreateGotoParameter(line)
            );
        }
        #endregion

        #region Values

        /// <summary>
        /// Off maps to 0, and every other OffOn value maps to 1.
        /// </summary>
        static byte GetOffOnValue(OffOn value)
        {
            return (byte)(value == OffOn.Off ? 0 : 1);
        }

        static InputChannelType GetInputChannelType(Jet.ObjectSettings.InputChannelType channelType)
        {
            // Starting at the enum's zero value means a flowchart type that matches neither case
            // falls through to it.
            InputChannelType value = 0;

            switch (channelType)
            {
                // The flowchart's channel types are named Status and Meter (a settings label
                // shows the name, so they take no other names).
                case global::ValreVex.AutoPilot.Jet.ObjectSettings.InputChannelType.Status:
                    value = InputChannelType.Metallic;
                    break;
                case global::ValreVex.AutoPilot.Jet.ObjectSettings.InputChannelType.Meter:
                    value = InputChannelType.Ambient;
                    break;
            }

            return value;
        }

        /// <summary>
        /// The default label shares the Alert case. Any severity other than Fault, including values
        /// outside the enum, therefore compiles as Alert.
        /// </summary>
        static ArcPlusAlarmSeverity GetSeverity(AlarmSeverity severity)
        {
            ArcPlusAlarmSeverity value = ArcPlusAlarmSeverity.Alert;

            switch (severity)
            {
                default:
                case AlarmSeverity.Alert:
                    value = ArcPlusAlarmSeverity.Alert;
                    break;

                case AlarmSeverity.Fault:
                    value = ArcPlusAlarmSeverity.Fault;
                    break;
            }

            return value;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Opens the schedule editor.
        /// </summary>
        /// <param name="owner">The window that owns the dialog.</param>
        /// <param name="flowchart">The flowchart whose schedule is being edited.</param>
        public static void EditSchedule(
            System.Windows.Forms.IWin32Window owner,
            IActiveFlowchart flowchart)
        {
            // The dialog treats start-up as a flag beside the schedule type. AtStartup is shown as
            // type None with runAtStartup set, and None or any other schedule not listed also
            // shows as None.
            MacroScheduleType type = MacroScheduleType.None;

            // The interval is handed to the dialog as uint and cast back to int when OK is
            // pressed.
            uint interval = (uint)flowchart.Schedule.Interval;

            bool runAtStartup = false;

            switch (flowchart.Schedule.Schedule)
            {
                case ScheduleType.AtStartup:
                    runAtStartup = true;
                    break;
                case ScheduleType.FixedDelay:
                    type = MacroScheduleType.FixedDelay;
                    break;
                case ScheduleType.FixedRate:
                    type = MacroScheduleType.FixedRate;
                    break;
                case ScheduleType.Manual:
                    type = MacroScheduleType.Manual;
                    break;
            }

            using (MacroScheduleDialog d = new MacroScheduleDialog(
                "Flowchart Schedule",
                type,
                interval,
                runAtStartup))
            {
                // Cancelling leaves both the schedule and its Dirty flag untouched.
                if (d.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    flowchart.Schedule.Interval = (int)d.Interval;

                    // The start-up flag wins over the selected type, so any type chosen alongside
                    // it is dropped.
                    if (d.RunAtStartup)
                        flowchart.Schedule.Schedule = ScheduleType.AtStartup;
                    else
                    {
                        switch (d.Schedule)
                        {
                            case MacroScheduleType.FixedDelay:
                                flowchart.Schedule.Schedule = ScheduleType.FixedDelay;
                                break;
                            case MacroScheduleType.FixedRate:
                                flowchart.Schedule.Schedule = ScheduleType.FixedRate;
                                break;
                            case MacroScheduleType.Manual:
                                flowchart.Schedule.Schedule = ScheduleType.Manual;
                                break;
                            // Any dialog type with no flowchart equivalent, None included, stores
                            // None.
                            default:
                                flowchart.Schedule.Schedule = ScheduleType.None;
                                break;
                        }
                    }

                    // Either way, cause a flowchart save
                    flowchart.Schedule.Dirty = true;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Must be set before Compile, because the command factory, both message tables and
        /// GetRawValue's unit lookup all go through it.
        /// </summary>
        public ArcPlusMacro TargetMacro { get; set; }
        #endregion

        #region Private
        /// <summary>
        /// Looks up the alarm text in the site's alarm user messages with a case-insensitive,
        /// current-culture comparison and returns the matching entry's ListIndex. With no match, it
        /// writes the text into the first empty entry and returns that entry's index. Example: with
        /// entries "Door open", an empty second entry and "High temp", the text "HIGH TEMP" gives
        /// the third entry's index, while "Low flow" fills the second entry.
        /// </summary>
        public int GetAlarmMessageIndex(string message)
        {
            int returnValue = -1;

            bool found = false;

            int emptyMessage = -1;

            foreach (UserMessage m in TargetMacro.MyUnit.MySite.ArcPlus.AlarmUserMessages)
            {
                if (m.Message.Equals(message, StringComparison.CurrentCultureIgnoreCase))
                {
                    returnValue = m.ListIndex;

                    found = true;
                    break;
                }

                // Only the first empty entry is remembered; later empty ones are passed over.
                if (string.IsNullOrEmpty(m.Message) && emptyMessage < 0)
                    emptyMessage = m.ListIndex;
            }

            if (!found)
            {
                // No match and no empty entry means the table is full, so the compile fails.
                if (emptyMessage < 0)
                    throw new JetCompilerException("Alarm message capacity exceeded.");

                // The empty entry is addressed by its ListIndex, and that same number is returned
                // as the command's message index.
                TargetMacro.MyUnit.MySite.ArcPlus.AlarmUserMessages[emptyMessage].Message = message;

                returnValue = emptyMessage;
            }

            return returnValue;
        }

        /// <summary>
        /// Uses the same look-up-or-claim steps as GetAlarmMessageIndex, but on the macro message
        /// table, for Message and Email commands. A repeated text reuses its entry, so each
        /// distinct text takes one slot.
        /// </summary>
        public int GetMessageIndex(string message)
        {
            int returnValue = -1;

            bool found = false;

            int emptyMessage = -1;

            foreach (MacroMessage m in TargetMacro.MyUnit.MySite.ArcPlus.MacroMessages)
            {
                if (m.Message.Equals(message, StringComparison.CurrentCultureIgnoreCase))
                {
                    returnValue = m.ListIndex;

                    found = true;
                    break;
                }

                if (string.IsNullOrEmpty(m.Message) && emptyMessage < 0)
                    emptyMessage = m.ListIndex;
            }

            if (!found)
            {
                if (emptyMessage < 0)
                    throw new JetCompilerException("Macro message capacity exceeded.");

                TargetMacro.MyUnit.MySite.ArcPlus.MacroMessages[emptyMessage].Message = message;

                returnValue = emptyMessage;
            }

            return returnValue;
        }

        /// <summary>
        /// Converts a value in display units to the unit's raw integer by multiplying by 10 raised
        /// to the meter channel's decimal places. Example: 12.34 on a channel with 2 decimal places
        /// gives 1234, and with 0 places the value is only rounded. Math.Round rounds halves to
        /// even here, so 0.125 at 2 places gives 12. The scaled result has to fit a short, -32768
        /// to 32767.
        /// </summary>
        short GetRawValue(ushort siteID, int channelNumber, double value)
        {
            short rawValue;

            // The unit is looked up by site id in the site's network, so the target site must be
            // known to that network.
            var unit = TargetMacro.MyUnit.MySite.MyNetwork.GetUnit(siteID);

            // channelNumber is used directly as a 0-based index into MeterChannels. If no unit is
            // found, there is no channel list, or the index is out of range, the compile fails.
            if (unit != null
                && unit.MeterChannels != null
                && (channelNumber >= 0 && channelNumber < unit.MeterChannels.Count))
            {
                //Determine conversion using the channel's decimal places
                int dp = unit.MeterChannels[channelNumber].DecimalPlaces;
                rawValue = (short)Math.Round(value * Math.Pow(10, dp));
            }
            else
                throw new JetCompilerException("Invalid channel."); 

            return rawValue;
        }
        #endregion
    }
}
