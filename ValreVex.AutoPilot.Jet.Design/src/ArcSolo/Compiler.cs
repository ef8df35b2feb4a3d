/*
 * Turns an ordered list of flowchart objects into one byte program for a target macro, and also
 * provides a dialog that edits a flowchart's schedule. Compile first numbers the lines and inserts
 * an explicit goto object wherever a line's primary goto would not simply fall through to the next
 * line. It then passes each line, together with the line after it, to CompileLine and joins the
 * resulting bytes. Each method marked LineCompiler builds one command from the factory, fills its
 * parameters through ParameterValuePair objects and returns that command's bytes. The goto methods
 * look up target ids in m_lines, which holds the numbered list from the current Compile call, so
 * they only work once Compile has run. Lines that carry text write it into the target macro's
 * message table under their line number, and alarm lines reuse or claim a slot in the unit's alarm
 * message list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ArcSolo.Macros;
using ValreVex.RemoteControls.ObjectModel.Macros;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Jet.Design.ArcSolo
{
    sealed class Compiler : JetCompilerBase
    {
        /// <summary>
        /// Every command is created for this macro, and the message, alarm and limit methods read
        /// its Messages table and unit. It therefore needs a value before any line that uses them
        /// is compiled.
        /// </summary>
        public ArcSoloMacro TargetMacro { get; set; }
        /// <summary>
        /// Holds the list from the most recent Compile call, including the goto objects that
        /// AssignLineNumbers inserted. CompileGoto and GetGotoLine resolve target ids against this
        /// list. Until Compile has run it is null.
        /// </summary>
        private FlowchartObjectCollection m_lines;

        /// <summary>
        /// Encapsulates compiling the collection of objects.
        /// </summary>
        protected override byte[] Compile(FlowchartObjectCollection orderedLines)
        {
            if (orderedLines == null) throw new ArgumentNullException("orderedLines");

            // This is the same collection object that AssignLineNumbers changes next, so the field
            // also sees the inserted gotos and the final line ids.
            m_lines = orderedLines;

            // Numbering has to finish before any line is compiled, because a goto parameter reads
            // the LineId of its target, which may come later in the list. The insertions made here
            // also change Count, and the loop below reads Count after they are done.
            AssignLineNumbers(orderedLines);


            List<byte> commands = new List<byte>();
            for (int i = 0; i < orderedLines.Count; i++)
            {
                // Each line gets its successor, or null for the last one. For example, with three
                // lines, index 2 receives null.
                commands.AddRange(CompileLine(orderedLines[i], (i < orderedLines.Count - 1 ? orderedLines[i + 1] : null)));
            }
            return commands.ToArray();
        }

        /// <summary>
        /// Assigns the LineIds to the lines based on their position in the flowchart.
        /// Line IDs are zero-based and the start object is skipped.
        /// Also inserts extra gotos if required.
        /// </summary>
        private static void AssignLineNumbers(FlowchartObjectCollection lines)
        {
            // The loop bound is read again on every pass, so a goto inserted at i + 1 is visited
            // and numbered on the next iteration.
            for (int i = 0; i < lines.Count; i++)
            {
                // Index 0 gets no LineId, and every later line is numbered one less than its
                // index. For example, [Start, A, B] gives A = 0 and B = 1.
                if (i > 0)
                {
                    lines[i].LineId = i - 1;
                }

                ISupportsPrimaryGoto gotoLine = lines[i] as ISupportsPrimaryGoto;
                // A FlowchartGoto is never treated as a source here, so the goto inserted after
                // one line does not cause a second insertion after itself.
                if (lines[i] is FlowchartGoto)
                {
                    gotoLine = null;
                }

                // For the last line there is no next line to fall through to, so its target can
                // never match a successor.
                Guid nextGuid = (i < lines.Count - 1) ? lines[i + 1].UniqueId : Guid.Empty;

                // The insertion shifts every later line up by one position. Example: in [Start, A,
                // B, C] where A's primary goto is C, a goto to C is inserted after A, giving A =
                // 0, the goto = 1, B = 2 and C = 3.
                if (gotoLine != null && gotoLine.PrimaryGoto != nextGuid)
                {
                    // the next line is not the goto target, so an explicit goto must be inserted.
                    lines.Insert(i + 1, new FlowchartGoto(gotoLine.PrimaryGoto));
                }
            }
        }


        private byte[] Compile(MacroCommandType commandType, params IParameterValuePair[] values)
        {
            // A new command is created for each call. Each pair writes its value into the matching
            // parameter of that command, and the command then turns itself into bytes.
            IMacroCommand command = CommandFactory.Create(this.TargetMacro, commandType, 0);

            foreach (IParameterValuePair pair in values)
            {
                pair.AssignTo(command);
            }

            return command.GetBytes();
        }

        private static void SetValue<T>(IMacroCommand command, ParameterType parameterType, T value)
        {
            var parameter = (IMacroParameterValue<T>)command.FindParameter(parameterType);
            parameter.Value = value;
        }

        protected override byte[] CompileEnd(FlowchartEnd endObject)
        {
            return Compile(MacroCommandType.End);
        }

        /// <summary>
        /// Always returns an empty byte array.
        /// </summary>
        protected override byte[] CompileStart(FlowchartStart startObject)
        {
            // The start object produces no command bytes.
            return new byte[0];
        }

        protected override byte[] CompileGoto(ISupportsPrimaryGoto gotoSource)
        {
            if (gotoSource == null) throw new ArgumentNullException("gotoSource");

            // The target id is looked up in the numbered list, so a target that is not part of
            // this compilation fails with JetCompilerException instead of producing a jump.
            if (m_lines.Contains(gotoSource.PrimaryGoto))
            {
                // The target's LineId is narrowed to a byte to fit the one-byte goto parameter.
                return Compile(MacroCommandType.Goto,
                               new ParameterValuePair<byte>(ParameterType.Goto, (byte)m_lines[gotoSource.PrimaryGoto].LineId));
            }
            else
            {
                throw new JetCompilerException("Goto target not found.");
            }
        }

        /// <summary>
        /// Gives the line number of a conditional's alternate target, which is separate from the
        /// primary target that AssignLineNumbers handled. Objects that do not support an alternate
        /// goto are rejected with ArgumentException, and an alternate target missing from m_lines
        /// throws JetCompilerException.
        /// </summary>
        public byte GetGotoLine(IFlowchartObject line)
        {
            ISupportsAlternateGoto alternateGotoSource = line as ISupportsAlternateGoto;
            if (alternateGotoSource == null) throw new ArgumentException("Object is not a conditional", "line");

            if (m_lines.Contains(alternateGotoSource.AlternateGoto))
            {
                return (byte)m_lines[alternateGotoSource.AlternateGoto].LineId;
            }
            else
            {
                throw new JetCompilerException("Invalid goto target");
            }
        }
        
        private ParameterValuePair<byte> CreateChannelParameter(ParameterType parameterType, ChannelSettingsBase settings)
        {
            return new ParameterValuePair<byte>(parameterType, (byte)settings.ChannelNumber);
        }

        private ParameterValuePair<ushort> CreateSiteParameter(SiteSettingsBase settings)
        {
            return new ParameterValuePair<ushort>(ParameterType.SiteId, 1);
        }

        private ParameterValuePair<byte> CreateGotoParameter(IFlowchartObject line)
        {
            return new ParameterValuePair<byte>(ParameterType.Goto, GetGotoLine(line));
        }

        private ParameterValuePair<byte> CreateOperatorParameter(ISupportsOperator settings)
        {
            return new ParameterValuePair<byte>(ParameterType.RelationalOperator, (byte)settings.Operator);
        }

        private ParameterValuePair<byte> CreateOperatorParameter(ISupportsEqualityOperator settings)
        {
            return new ParameterValuePair<byte>(ParameterType.EqualityOperator, (byte)settings.Operator);
        }

        private ParameterValuePair<byte> CreateOffOnParameter(OffOn value)
        {
            return new ParameterValuePair<byte>(ParameterType.OffOn, (byte)value);
        }

        private ParameterValuePair<byte> CreateMemoryParameter(MemorySettingsBase settings)
        {
            // The settings index is shifted down by one before it is written. For example,
            // MemoryIndex 3 is sent as 2. The same shift is applied to the Dialout, Email and
            // EmailList values elsewhere in this class.
            return new ParameterValuePair<byte>(ParameterType.MemoryIndex, (byte)(settings.MemoryIndex - 1));
        }

        private ParameterValuePair<int> CreateMemoryValueParameter(int value)
        {
            return new ParameterValuePair<int>(ParameterType.MemoryValue, value);
        }

        private ParameterValuePair<byte> CreateStatusChannelParameter(ChannelSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.StatusChannel, settings);
        }

        private ParameterValuePair<byte> CreateStatusLabelParameter(IfStatusSettings settings)
        {
            return new ParameterValuePair<byte>(ParameterType.StatusLabel, (byte)settings.Value);
        }

        private ParameterValuePair<byte> CreateMeterChannelParameter(ChannelSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.MeterChannel, settings);
        }

        private ParameterValuePair<float> CreateMeterValueParameter(IfValueSettings settings)
        {
            return new ParameterValuePair<float>(ParameterType.MeterValue, (float)settings.Value);
        }

        private ParameterValuePair<byte> CreateCommandChannelParameter(ChannelSettingsBase settings)
        {
            return CreateChannelParameter(ParameterType.CommandChannel, settings);
        }

        private ParameterValuePair<TimeSpan> CreateCommandDurationParameter(CommandChannelSettingsBase settings)
        {
            // Duration is read as a number of seconds, so 5 becomes a five-second span.
            // CompileWait instead reads its duration as milliseconds.
            return new ParameterValuePair<TimeSpan>(ParameterType.CommandDuration, TimeSpan.FromSeconds(settings.Duration));
        }

        private ParameterValuePair<byte> CreateMessageParameter(int line)
        {
            // The message index written here is the line's own LineId. It matches the key under
            // which CompileMessage, CompileEmail and CompileAlarmSolo store the text in
            // TargetMacro.Messages.
            return new ParameterValuePair<byte>(ParameterType.Message, (byte)line);
        }

        private ParameterValuePair<byte> CreateAlarmMessageParameter(int line)
        {
            return new ParameterValuePair<byte>(ParameterType.AlarmMessage, (byte)line);
        }

        private ParameterValuePair<byte> CreateMacroParameter(MacroSettingsBase settings)
        {
            return new ParameterValuePair<byte>(ParameterType.MacroNumber, (byte)settings.MacroNumber);
        }

        [LineCompiler(typeof(AlarmSettings))]
        public byte[] CompileAlarm(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            // The alarm message text is not stored per line. It is turned into an index in the
            // unit's alarm message list, and looking it up can write the text into an empty slot
            // of that list as a side effect.
            AlarmSettings settings = (AlarmSettings)line.Settings;

            // Dialout and Email are shifted down by one, but Priority is written as it is.
            // Severity is converted to the object-settings enum and then mapped by GetSeverity, so
            // any value other than Check or Critical is sent as Check.
            return Compile(MacroCommandType.Alarm,
                new ParameterValuePair<byte>(ParameterType.AlarmMessage, (byte)this.GetAlarmMessageIndex(settings.Message)),
                new ParameterValuePair<byte>(ParameterType.AlarmSeverity, (byte)GetSeverity((ValreVex.AutoPilot.Jet.ObjectSettings.AlarmSeverity)settings.Severity)),
                new ParameterValuePair<byte>(ParameterType.Dialout, (byte)(settings.Dialout - 1)),
                new ParameterValuePair<byte>(ParameterType.Email, (byte)(settings.Email - 1)),
                new ParameterValuePair<byte>(ParameterType.AcknowledgePriority, (byte)(settings.Priority)));
        }


        [LineCompiler(typeof(AlarmSoloSettings))]
        public byte[] CompileAlarmSolo(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            AlarmSoloSettings settings = (AlarmSoloSettings)line.Settings;

            // The table is updated inside a lock on the table itself. An existing entry for this
            // line id is removed before the new one is added, so recompiling a line replaces its
            // text instead of keeping the older text.
            lock (TargetMacro.Messages)
            {
                if (TargetMacro.Messages.ContainsKey(line.LineId))
                {
                    TargetMacro.Messages.Remove(line.LineId);
                }
                TargetMacro.Messages.Add(line.LineId, settings.Message);
            }

            // The alarm message index is the line's LineId, which is the same key the text was
            // stored under just above.
            return Compile(MacroCommandType.Alarm,
                CreateAlarmMessageParameter(line.LineId),
                new ParameterValuePair<byte>(ParameterType.AlarmSeverity, (byte)0),     // Note: ALARM SOLO only has "check alarm" severity.
                new ParameterValuePair<byte>(ParameterType.Dialout, (byte)(settings.Dialout - 1)),
                new ParameterValuePair<byte>(ParameterType.Email, (byte)(settings.Email - 1)));
        }

        [LineCompiler(typeof(DecrementSettings))]
        public byte[] CompileDecrement(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            DecrementSettings settings = (DecrementSettings)line.Settings;

            return Compile(MacroCommandType.Decrement,
                CreateMemoryParameter(settings));
        }


        [LineCompiler(typeof(EmailSettings))]
        public byte[] CompileEmail(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            EmailSettings settings = (EmailSettings)line.Settings;

            // The same remove-then-add update as for a solo alarm, which keeps exactly one text
            // per line id.
            lock (TargetMacro.Messages)
            {
                if (TargetMacro.Messages.ContainsKey(line.LineId))
                {
                    TargetMacro.Messages.Remove(line.LineId);
                }
                TargetMacro.Messages.Add(line.LineId, settings.Message);
            }

            // The message is identified by the line's LineId, in the same way CompileMessage does
            // it.
            return Compile(MacroCommandType.Email,
                new ParameterValuePair<byte>(ParameterType.EmailList, (byte)(settings.EmailList - 1)),
                CreateMessageParameter(line.LineId));
        }

        [LineCompiler(typeof(IfAlarmSettings))]
        public byte[] CompileIfAlarm(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfAlarmSettings settings = (IfAlarmSettings)line.Settings;

            // The condition's jump uses the alternate target, found through GetGotoLine. The
            // fall-through path comes from the line order that AssignLineNumbers arranged. Count
            // is narrowed to a byte.
            return Compile(MacroCommandType.IfAlarm,
                CreateSiteParameter(settings),
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.LotCount, (byte)settings.Count),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfCalendarTimeSettings))]
        public byte[] CompileIfCalendarTime(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfCalendarTimeSettings settings = (IfCalendarTimeSettings)line.Settings;

            return Compile(MacroCommandType.IfCalendarTime,
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.Calendar, (byte)settings.Value),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfDateSettings))]
        public byte[] CompileIfDate(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfDateSettings settings = (IfDateSettings)line.Settings;

            // The date is passed as a DateTime parameter, and the command decides how to encode
            // it.
            return Compile(MacroCommandType.IfDate,
                CreateOperatorParameter(settings),
                new ParameterValuePair<DateTime>(ParameterType.Date, settings.Value),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfDaySettings))]
        public byte[] CompileIfDay(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfDaySettings settings = (IfDaySettings)line.Settings;

            return Compile(MacroCommandType.IfDay,
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.DayType, (byte)settings.Value),
                CreateGotoParameter(line));
        }
        
        [LineCompiler(typeof(IfMacroSettings))]
        public byte[] CompileIfMacro(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfMacroSettings settings = (IfMacroSettings)line.Settings;

            // The macro number, relational operator and off/on value go in as separate parameters,
            // followed by the alternate goto line.
            return Compile(MacroCommandType.IfMacro,
                CreateMacroParameter(settings),
                CreateOperatorParameter(settings),
                CreateOffOnParameter(settings.Value),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfMaintModeSettings))]
        public byte[] CompileIfMaintMode(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfMaintModeSettings settings = (IfMaintModeSettings)line.Settings;

            return Compile(MacroCommandType.IfMaintMode,
                CreateSiteParameter(settings),
                CreateOperatorParameter(settings),
                CreateOffOnParameter(settings.Value),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfMemorySettings))]
        public byte[] CompileIfMemory(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfMemorySettings settings = (IfMemorySettings)line.Settings;

            // The memory slot is shifted down by one, while the compared value is passed as a full
            // int.
            return Compile(MacroCommandType.IfMemory,
                CreateMemoryParameter(settings),
                CreateOperatorParameter(settings),
                CreateMemoryValueParameter(settings.Value),
                CreateGotoParameter(line)
            );
        }

        [LineCompiler(typeof(IfRelayStateSettings))]
        public byte[] CompileIfRelayState(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfRelayStateSettings settings = (IfRelayStateSettings)line.Settings;

            // RelayState is a cast of the settings value to a byte, and the channel is taken from
            // the settings' channel number.
            return Compile(MacroCommandType.IfRelayState,
                CreateSiteParameter(settings),
                CreateCommandChannelParameter(settings),
                CreateOperatorParameter(settings),
                new ParameterValuePair<byte>(ParameterType.RelayState, (byte)settings.Value),
                CreateGotoParameter(line));
        }


        [LineCompiler(typeof(IfStatusSettings))]
        public byte[] CompileIfStatus(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfStatusSettings settings = (IfStatusSettings)line.Settings;

            // The status label is the settings value narrowed to a byte.
            return Compile(MacroCommandType.IfStatus,
                CreateSiteParameter(settings),
                CreateStatusChannelParameter(settings),
                CreateOperatorParameter(settings),
                CreateStatusLabelParameter(settings),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfTimeSettings))]
        public byte[] CompileIfTime(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfTimeSettings settings = (IfTimeSettings)line.Settings;

            return Compile(MacroCommandType.IfTime,
                CreateOperatorParameter(settings),
                new ParameterValuePair<DateTime>(ParameterType.Time, settings.Value),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IfValueSettings))]
        public byte[] CompileIfValue(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfValueSettings settings = (IfValueSettings)line.Settings;

            // The meter value is converted from the settings type to float, so values with more
            // precision than a float can hold are rounded.
            return Compile(MacroCommandType.IfValue,
                CreateSiteParameter(settings),
                CreateMeterChannelParameter(settings),
                CreateOperatorParameter(settings),
                CreateMeterValueParameter(settings),
                CreateGotoParameter(line));
        }

        [LineCompiler(typeof(IncrementSettings))]
        public byte[] CompileIncrement(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IncrementSettings settings = (IncrementSettings)line.Settings;

            return Compile(MacroCommandType.Increment,
                CreateMemoryParameter(settings));
        }


        [LineCompiler(typeof(LowerSettings))]
        public byte[] CompileLower(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            LowerSettings settings = (LowerSettings)line.Settings;

            return Compile(MacroCommandType.Lower,
                CreateSiteParameter(settings),
                CreateCommandChannelParameter(settings),
                CreateCommandDurationParameter(settings)
            );
        }

        [LineCompiler(typeof(MessageSettings))]
        public byte[] CompileMessage(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            MessageSettings settings = (MessageSettings)line.Settings;

            // The same remove-then-add update as for email and solo alarm lines, so the message
            // table holds one text per line id.
            lock (TargetMacro.Messages)
            {
                if (TargetMacro.Messages.ContainsKey(line.LineId))
                {
                    TargetMacro.Messages.Remove(line.LineId);
                }
                TargetMacro.Messages.Add(line.LineId, settings.Message);
            }
            

            return Compile(MacroCommandType.Message,
                CreateMessageParameter(line.LineId));
        }


        [LineCompiler(typeof(RaiseSettings))]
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


        [LineCompiler(typeof(SetLimitSettings))]
        public byte[] CompileSetLimit(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            SetLimitSettings settings = (SetLimitSettings)line.Settings;

            // Scales the value by the meter channel's decimal places. This throws
            // JetCompilerException if the unit or the channel cannot be found.
            short rawValue = this.GetRawValue(settings.SiteId, settings.ChannelNumber, settings.Value);

            // The limit type is the settings enum cast to a byte, and the limit value is sent as a
            // float.
            return Compile(MacroCommandType.SetLimit,
                CreateSiteParameter(settings),
                CreateMeterChannelParameter(settings),
                new ParameterValuePair<byte>(ParameterType.LimitType, (byte)settings.Limit),
                new ParameterValuePair<float>(ParameterType.LimitValue, (float)settings.Value));
        }

        [LineCompiler(typeof(SetMacroSettings))]
        public byte[] CompileSetMacro(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            SetMacroSettings settings = (SetMacroSettings)line.Settings;

            // The macro number and the off/on state are the only parameters. The off/on enum is
            // cast directly to a byte.
            return Compile(MacroCommandType.SetMacro,
                CreateMacroParameter(settings),
                CreateOffOnParameter(settings.Value));
        }

        [LineCompiler(typeof(SetMemorySettings))]
        public byte[] CompileSetMemory(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            SetMemorySettings settings = (SetMemorySettings)line.Settings;

            return Compile(MacroCommandType.SetMemory,
                CreateMemoryParameter(settings),
                CreateMemoryValueParameter(settings.Value));
        }

        [LineCompiler(typeof(SetMuteSettings))]
        public byte[] CompileSetMute(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            SetMuteSettings settings = (SetMuteSettings)line.Settings;

            // The channel type is translated by GetInputChannelType, so any type other than Meter
            // or Status is sent as Off. MuteAtEnd is the settings value cast to a byte.
            return Compile(MacroCommandType.SetMute,
                CreateSiteParameter(settings),
                new ParameterValuePair<byte>(ParameterType.ChannelType, (byte)GetInputChannelType(settings.ChannelType)),
                CreateChannelParameter(ParameterType.Channel, settings),
                new ParameterValuePair<byte>(ParameterType.MuteAtEnd, (byte)settings.Value)
            );
        }

        [LineCompiler(typeof(SpeakPhraseSettings))]
        public byte[] CompileSpeakPhrase(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");
            SpeakPhraseSettings settings = (SpeakPhraseSettings)line.Settings;

            // The phrase text from the settings is wrapped in an EsiPhrase before it is handed to
            // the command.
            return Compile(MacroCommandType.SpeakPhrase,
                new ParameterValuePair<EsiPhrase>(ParameterType.EsiPhrase, new EsiPhrase(settings.Phrase)));
        }


        [LineCompiler(typeof(WaitSettings))]
        public byte[] CompileWait(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            WaitSettings settings = (WaitSettings)line.Settings;

            // Duration is read as milliseconds here, so 1500 becomes 1.5 seconds.
            return Compile(MacroCommandType.Wait,
                new ParameterValuePair<TimeSpan>(ParameterType.WaitTime, TimeSpan.FromMilliseconds(settings.Duration)));
        }


        [LineCompiler(typeof(EmailReportSettings))]
        public byte[] CompileEmailReport(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            EmailReportSettings settings = (EmailReportSettings)line.Settings;

            // EmailList is shifted down by one, while Template is written unchanged as the report
            // type.
            return Compile(MacroCommandType.EmailReport,
                new ParameterValuePair<byte>(ParameterType.EmailList, (byte)(settings.EmailList - 1)),
                new ParameterValuePair<byte>(ParameterType.ReportType, (byte)settings.Template));
        }



        [LineCompiler(typeof(IfSettings))]
        public byte[] CompileIf(IFlowchartObject line)
        {
            if (line == null) throw new ArgumentNullException("line");


            IfSettings settings = (IfSettings)line.Settings;

            // The whole comparison is packed into a single ValueComparison parameter by the
            // settings object, and it is followed by the alternate goto line.
            return Compile(MacroCommandType.If,
                new ParameterValuePair<ValueComparison>(ParameterType.Comparison, settings.ToValueComparison()),
                CreateGotoParameter(line));
        }

        private static byte GetOffOnValue(OffOn value)
        {
            return (byte)(value == OffOn.Off ? 0 : 1);
        }

        private static RemoteControls.ArcPlus.Macros.InputChannelType GetInputChannelType(ValreVex.AutoPilot.Jet.ObjectSettings.InputChannelType channelType)
        {
            // Starts from Off, so any channel type not handled in the switch is sent as Off.
            RemoteControls.ArcPlus.Macros.InputChannelType type = RemoteControls.ArcPlus.Macros.InputChannelType.Off;
            switch (channelType)
            {
                // The flowchart's channel types are named Meter and Status (a settings label
                // shows the name, so they take no other names).
                case ValreVex.AutoPilot.Jet.ObjectSettings.InputChannelType.Meter:
                    type = RemoteControls.ArcPlus.Macros.InputChannelType.Measure;
                    break;
                case ValreVex.AutoPilot.Jet.ObjectSettings.InputChannelType.Status:
                    type = RemoteControls.ArcPlus.Macros.InputChannelType.Sense;
                    break;
            }
            return type;
        }

        private static RemoteControls.ArcPlus.Protocol.ArcPlusAlarmSeverity GetSeverity(ValreVex.AutoPilot.Jet.ObjectSettings.AlarmSeverity severity)
        {
            // Starts from Check, so any severity other than Critical, including unexpected values,
            // is sent as Check.
            RemoteControls.ArcPlus.Protocol.ArcPlusAlarmSeverity newSeverity = RemoteControls.ArcPlus.Protocol.ArcPlusAlarmSeverity.Check;
            switch (severity)
            {
                case ValreVex.AutoPilot.Jet.ObjectSettings.AlarmSeverity.Check:
                    newSeverity = RemoteControls.ArcPlus.Protocol.ArcPlusAlarmSeverity.Check;
                    break;
                case ValreVex.AutoPilot.Jet.ObjectSettings.AlarmSeverity.Critical:
                    newSeverity = RemoteControls.ArcPlus.Protocol.ArcPlusAlarmSeverity.Critical;
                    break;
            }
            return newSeverity;
        }


        /// <summary>
        /// Translates the flowchart's schedule into the dialog's model and shows it modally. On OK
        /// it writes the result back into the flowchart. Cancelling leaves the schedule untouched.
        /// </summary>
        public static void EditSchedule(System.Windows.Forms.IWin32Window owner, IActiveFlowchart flowchart)
        {
            MacroScheduleType type = default(MacroScheduleType);
            // The stored int interval is cast to the dialog's uint interval, and on OK it is cast
            // back to int.
            uint interval = (uint)flowchart.Schedule.Interval;
            bool schedule = false;
            // AtStartup is shown only as the run-at-startup flag and leaves the type at its
            // default. Any schedule not listed here, such as None, shows the default type with
            // that flag cleared.
            switch (flowchart.Schedule.Schedule)
            {
                case ScheduleType.AtStartup:
                    schedule = true;
                    break;
                case ScheduleType.Daily:
                    type = MacroScheduleType.Daily;
                    break;
                case ScheduleType.Hourly:
                    type = MacroScheduleType.Hourly;
                    break;
                case ScheduleType.Weekly:
                    type = MacroScheduleType.Weekly;
                    break;
            }


            // The using block disposes the dialog whether or not the user accepts it.
            using (MacroScheduleDialog dialog = new MacroScheduleDialog("Flowchart Schedule", type, interval, schedule))
            {
                if (dialog.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    flowchart.Schedule.Interval = (int)dialog.Interval;
                    // Run at startup takes priority over whatever schedule type is selected in the
                    // dialog.
                    if (dialog.RunAtStartup)
                    {
                        flowchart.Schedule.Schedule = ScheduleType.AtStartup;
                    }
                    else
                    {
                        switch (dialog.Schedule)
                        {
                            case MacroScheduleType.Weekly:
                                flowchart.Schedule.Schedule = ScheduleType.Weekly;
                                break;
                            case MacroScheduleType.Daily:
                                flowchart.Schedule.Schedule = ScheduleType.Daily;
                                break;
                            case MacroScheduleType.Hourly:
                                flowchart.Schedule.Schedule = ScheduleType.Hourly;
                                break;
                            // A dialog type without a matching flowchart schedule becomes None.
                            default:
                                flowchart.Schedule.Schedule = ScheduleType.None;
                                break;
                        }
                    }
                    // Dirty is set on every OK, even when no value changed.
                    flowchart.Schedule.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Returns the index of the message in the unit's alarm message list. If the message is not
        /// there, it is stored in the first empty slot, which changes the unit's list.
        /// </summary>
        public int GetAlarmMessageIndex(string message)
        {
            int alarmMessageIndex = -1;
            bool messageFound = false;
            int emptyIndex = -1;
            for (int i = 0; i < TargetMacro.MyUnit.AlarmUserMessages.Count; i++)
            {
                string m = TargetMacro.MyUnit.AlarmUserMessages[i];
                // Matching ignores case and uses the current culture, and the first match wins. A
                // match is found even if it comes after an empty slot, because the loop keeps
                // going. For example, [empty, "Door"] with "door" returns 1.
                if (string.Equals(m, message, StringComparison.CurrentCultureIgnoreCase))
                {
                    alarmMessageIndex = i;
                    messageFound = true;
                    break;
                }
                else if (string.IsNullOrEmpty(m) && emptyIndex < 0)
                {
                    emptyIndex = i;
                }
            }

            if (messageFound == false)
            {
                if (emptyIndex < 0)
                {
                    // Reached only when there is no match and no null or empty slot, meaning every
                    // slot already holds some other message.
                    throw new JetCompilerException("Alarm message capacity exceeded.");
                }
                else
                {
                    TargetMacro.MyUnit.AlarmUserMessages[emptyIndex] = message;
                    alarmMessageIndex = emptyIndex;
                }
            }

            return alarmMessageIndex;
        }

        /// <summary>
        /// Converts a reading into an integer by scaling it by the channel's number of decimal
        /// places. For example, 12.34 with 2 decimals becomes Math.Round(1234.0) = 1234.
        /// </summary>
        private short GetRawValue(int siteID, int channelNumber, double value)
        {
            // The unit is found through the network by siteID, not taken from the target macro's
            // own unit.
            IUnit unit = TargetMacro.MyUnit.MySite.MyNetwork.GetUnit(siteID);
            short rawValue;
            // channelNumber is used directly as a zero-based index into MeterChannels. A missing
            // unit, a null channel list or an index outside the list throws JetCompilerException.
            if (unit != null && unit.MeterChannels != null && channelNumber >= 0 && channelNumber < unit.MeterChannels.Count)
            {
                int decimals = unit.MeterChannels[channelNumber].DecimalPlaces;
                // Math.Round with no mode rounds midpoints to the nearest even value, and the
                // result is then narrowed to a short.
                rawValue = (short)Math.Round(value * Math.Pow(10, decimals));
            }
            else
            {
                throw new JetCompilerException("Invalid channel.");
            }
            return rawValue;
        }
    }
}
