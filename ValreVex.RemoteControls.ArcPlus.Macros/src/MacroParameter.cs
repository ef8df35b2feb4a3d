/*
 * Holds one typed argument of a macro command: its value, its parameter type and the command that
 * owns it. The value is converted to and from raw bytes through GenericBitConverter, and ToString
 * turns it into display text. Text is built by looking up a converter for the parameter type in a
 * shared table that is filled on first use. Many converters follow MacroCommand.MyMacro to the
 * unit to fetch names, labels and lists. Some also read sibling parameters of the same command
 * through FindParameter, so their text depends on what else that command holds when ToString runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    /// <summary>
    /// Static fields belong to each closed generic type, so MacroParameter&lt;byte&gt; and
    /// MacroParameter&lt;short&gt; each build their own converter table on first use.
    /// </summary>
    public class MacroParameter<T> : IMacroParameterValue<T>, IMacroParameter
    {
        /// <summary>
        /// Signature of each display converter: it gets the boxed Value and the owning command,
        /// from which it reaches the unit and the sibling parameters.
        /// </summary>
        private delegate string StringConverterDelegate(object value, IMacroCommand command);

        /// <summary>
        /// Creates the lock object before any Initialize call can need it; the table itself stays
        /// null until first accessed.
        /// </summary>
        static MacroParameter() { s_lock = new object(); s_initialized = false; }

        public T Value { get; set; }
        public ParameterType ParameterType { get; private set; }
        /// <summary>
        /// Owning command; converters use it to reach the unit and the sibling parameters, so it
        /// must not be null when ToString meets a converted type.
        /// </summary>
        public IMacroCommand MyCommand { get; private set; }

        /// <summary>
        /// Leaves Value at default(T) until it is set or filled by Read.
        /// </summary>
        public MacroParameter(IMacroCommand myCommand, ParameterType parameterType)
        {
            MyCommand = myCommand;
            ParameterType = parameterType;
        }

        public MacroParameter(IMacroCommand myCommand, ParameterType parameterType, T value)
            : this(myCommand, parameterType)
        {
            Value = value;
        }

        /// <summary>
        /// Serialises only Value; the parameter type and command are not part of the bytes, so Read
        /// must be called on an instance already built with the right ParameterType.
        /// </summary>
        public virtual byte[] GetBytes()
        {
            return GenericBitConverter.GetBytes(Value);
        }

        /// <summary>
        /// Reads exactly as many bytes as GenericBitConverter uses for T and advances the reader
        /// past them, so successive parameters are read in their stored order.
        /// </summary>
        public virtual void Read(BinaryReader br)
        {
            Value = GenericBitConverter.ReadValue<T>(br);
        }

        public override string ToString()
        {
            // Types with no converter in the table fall back to the value's own ToString.
            if (!StringConverters.ContainsKey(ParameterType))
            {
                return Value.ToString();
            }

            // Each converter unboxes the value as one fixed type, such as byte for Calendar or
            // short for LimitValue, so T must match the type the converter expects for this
            // ParameterType.
            return StringConverters[ParameterType](Value, MyCommand);
        }

        private static object s_lock;
        private static bool s_initialized;
        private static IDictionary<ParameterType, StringConverterDelegate> s_stringConverters;

        /// <summary>
        /// Every read goes through Initialize, so the table is built on first use whichever thread
        /// gets there first.
        /// </summary>
        private static IDictionary<ParameterType, StringConverterDelegate> StringConverters
        {
            get
            {
                Initialize();
                return s_stringConverters;
            }
        }

        private static void Initialize()
        {
            // The lock is taken on every access, so two threads can never both see s_initialized
            // as false and fill the table twice; a second Add of the same key would throw.
            lock (s_lock)
            {
                if (!s_initialized)
                {
                    s_stringConverters = new Dictionary<ParameterType, StringConverterDelegate>();

                    // Uses the byte value directly as an index into the unit's alarm message list;
                    // the owning macro must be a Macro<ArcPlusUnit> for the cast to succeed.
                    s_stringConverters.Add(ParameterType.AlarmMessage, delegate(object v, IMacroCommand c) { return ((Macro<ArcPlusUnit>)c.MyMacro).MyUnit.AlarmUserMessages[(byte)v].Message; });
                    s_stringConverters.Add(ParameterType.Calendar, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.Calendar][(byte)v].ToLower(); });
                    s_stringConverters.Add(ParameterType.CommandChannel, delegate(object v, IMacroCommand c) { return GetCommandChannelString((byte)v, c); });
                    // A zero duration shows "[default]"; for example, 00:00:30 shows as
                    // "00:00:30", while TimeSpan.Zero shows the placeholder.
                    s_stringConverters.Add(ParameterType.CommandDuration, delegate(object v, IMacroCommand c) { return ((TimeSpan)v) == TimeSpan.Zero ? "[default]" : v.ToString(); });
                    s_stringConverters.Add(ParameterType.Date, delegate(object v, IMacroCommand c) { return ((DateTime)v).ToShortDateString(); });
                    s_stringConverters.Add(ParameterType.DayOfWeek, delegate(object v, IMacroCommand c) { return ((DayOfWeek)(byte)v).ToString(); });
                    // 0xff marks no list and shows "(none)"; any smaller value is used as an index
                    // into the dial-out lists. The Email entry below uses the same rule.
                    s_stringConverters.Add(ParameterType.DialOut, delegate(object v, IMacroCommand c) { return ((byte)v) < 0xff ? ((Macro<ArcPlusUnit>)c.MyMacro).MyUnit.EsiSettings.DialoutLists[(byte)v].ListName : "(none)"; });
                    s_stringConverters.Add(ParameterType.Email, delegate(object v, IMacroCommand c) { return ((byte)v) < 0xff ? ((Macro<ArcPlusUnit>)c.MyMacro).MyUnit.EmailSettings.EmailLists[(byte)v].ListName : "(none)"; });
                    s_stringConverters.Add(ParameterType.EsiPhrase, delegate(object v, IMacroCommand c) { return v.ToString(); });
                    // Stored line numbers are zero-based but shown one-based: a stored 0 shows "1"
                    // and a stored 4 shows "5".
                    s_stringConverters.Add(ParameterType.GotoLine, delegate(object v, IMacroCommand c) { return ((byte)(v) + 1).ToString(); });
                    s_stringConverters.Add(ParameterType.InputChannel, delegate(object v, IMacroCommand c) { return GetInputChannelString((byte)v, c); });
                    // The stored value is one-based, so a stored 1 reads the first name string; a
                    // stored 0 would give index -1.
                    s_stringConverters.Add(ParameterType.InputChannelType, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.InputChannelType][((byte)v) - 1].ToLower(); });
                    s_stringConverters.Add(ParameterType.Limit, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.Limit][((byte)v)].ToLower(); });
                    // LimitValue is a short scaled by the meter channel's decimal places; see
                    // GetLimitValueString.
                    s_stringConverters.Add(ParameterType.LimitValue, delegate(object v, IMacroCommand c) { return GetLimitValueString((short)v, c); });
                    s_stringConverters.Add(ParameterType.MacroList, delegate(object v, IMacroCommand c) { return GetMacroName((byte)v, c); });
                    s_stringConverters.Add(ParameterType.Memory, delegate(object v, IMacroCommand c) { return GetMacroVariableName((byte)v, c); });
                    s_stringConverters.Add(ParameterType.Message, delegate(object v, IMacroCommand c) { return ((Macro<ArcPlusUnit>)c.MyMacro).MyUnit.MacroMessages[(byte)v].Message; });
                    s_stringConverters.Add(ParameterType.EmailTemplate, delegate(object v, IMacroCommand c) { return ((Macro<ArcPlusUnit>)c.MyMacro).MyUnit.EmailTemplates[(byte)v].Name; });
                    s_stringConverters.Add(ParameterType.MeterChannel, delegate(object v, IMacroCommand c) { return GetMeterChannelName((int)(byte)v, c); });
                    s_stringConverters.Add(ParameterType.Mute, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.Mute][(byte)v].ToLower(); });
                    s_stringConverters.Add(ParameterType.OffOn, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.OffOn][(byte)v].ToLower(); });
                    s_stringConverters.Add(ParameterType.Operator, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.Operator][(byte)v].ToLower(); });
                    s_stringConverters.Add(ParameterType.RelayState, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.RelayState][(byte)v].ToLower(); });
                    s_stringConverters.Add(ParameterType.Severity, delegate(object v, IMacroCommand c) { return EnumerationStrings.Strings[ParameterType.Severity][(byte)v].ToLower(); });
                    // Site values are ushort aliases, not bytes, and are resolved to names through
                    // the unit's site list.
                    s_stringConverters.Add(ParameterType.Site, delegate(object v, IMacroCommand c) { return GetUnitName((ushort)v, c); });
                    s_stringConverters.Add(ParameterType.StatusChannel, delegate(object v, IMacroCommand c) { return GetStatusChannelName((int)(byte)v, c); });
                    // Any non-zero byte picks the status channel's "on" label, and zero picks the
                    // "off" label.
                    s_stringConverters.Add(ParameterType.StatusLabel, delegate(object v, IMacroCommand c) { return GetStatusLabel((byte)v != 0, c); });
                    // Only the time of day is kept: 13:30:00 becomes 48600 seconds, which
                    // ArcTime.GetDateTime turns back into a DateTime for long-time formatting.
                    s_stringConverters.Add(ParameterType.Time, delegate(object v, IMacroCommand c) { return ArcTime.GetDateTime((uint)((DateTime)v).TimeOfDay.TotalSeconds).ToLongTimeString(); });
                    s_stringConverters.Add(ParameterType.LeftSideTypedValue, delegate(object v, IMacroCommand c) { return GetTypedValueString((TypedValue)v, c); });
                    s_stringConverters.Add(ParameterType.RightSideTypedValue, delegate(object v, IMacroCommand c) { return GetTypedValueString((TypedValue)v, c); });
                    s_stringConverters.Add(ParameterType.ValueComparison, delegate(object v, IMacroCommand c) { return GetValueComparisonString((ValueComparison)v, c); });
                    s_stringConverters.Add(ParameterType.TimerChannel, delegate(object v, IMacroCommand c) { return GetTimerChannelName((int)(byte)v, c); });

                    // Set only after every entry is added, inside the lock, so later callers never
                    // see a half-filled table.
                    s_initialized = true;
                }
            }
        }

        /// <summary>
        /// Walks from the command's unit to its site and network so that an alias can name any unit
        /// on the network, not only the one running the macro.
        /// </summary>
        private static IUnit GetUnit(ushort alias, IMacroCommand macroCommand)
        {
            return ((Unit<ArcSite>)((Macro<ArcPlusUnit>)macroCommand.MyMacro).MyUnit).MySite.MyNetwork.GetUnit(alias);
        }

        /// <summary>
        /// Returns null rather than throwing when the unit, its channel collection or the channel
        /// is missing, so the name helpers can fall back to "Channel n".
        /// </summary>
        private static IMeterChannel GetMeterChannel(IUnit unit, int channelNumber, IMacroCommand macroCommand)
        {
            if (unit == null ||
                unit.MeterChannels == null ||
                !unit.MeterChannels.Contains(channelNumber))
            {
                return null;
            }

            return unit.MeterChannels[channelNumber];
        }

        /// <summary>
        /// Only the upper bound is checked; callers pass a byte widened to int, so the number is
        /// never negative there.
        /// </summary>
        private static ArcPlusTimerChannel GetTimerChannel(ArcPlusUnit unit, int channelNumber, IMacroCommand macroCommand)
        {
            if (unit == null ||
                unit.TimerChannels == null ||
                channelNumber >= unit.TimerChannels.Count)
            {
                return null;
            }

            return unit.TimerChannels[channelNumber];
        }

        /// <summary>
        /// Resolves against the unit that runs the macro, while the alias overload below resolves
        /// against another unit on the network; the status channel helpers follow the same pattern.
        /// </summary>
        private static IMeterChannel GetMeterChannel(int channelNumber, IMacroCommand macroCommand)
        {
            return GetMeterChannel(macroCommand.GetUnit(), channelNumber, macroCommand);
        }

        private static ArcPlusTimerChannel GetTimerChannel(int channelNumber, IMacroCommand macroCommand)
        {
            return GetTimerChannel((ArcPlusUnit)macroCommand.GetUnit(), channelNumber, macroCommand);
        }

        private static IMeterChannel GetMeterChannel(ushort alias, int channelNumber, IMacroCommand macroCommand)
        {
            return GetMeterChannel(GetUnit(alias, macroCommand), channelNumber, macroCommand);
        }

        /// <summary>
        /// Same null-returning lookup as for meter channels, over the unit's status channels.
        /// </summary>
        private static IStatusChannel GetStatusChannel(IUnit unit, int channelNumber, IMacroCommand macroCommand)
        {
            if (unit == null ||
                unit.StatusChannels == null ||
                !unit.StatusChannels.Contains(channelNumber))
            {
                return null;
            }

            return unit.StatusChannels[channelNumber];
        }

        private static IStatusChannel GetStatusChannel(int channelNumber, IMacroCommand macroCommand)
        {
            return GetStatusChannel(macroCommand.GetUnit(), channelNumber, macroCommand);
        }

        private static IStatusChannel GetStatusChannel(ushort alias, int channelNumber, IMacroCommand macroCommand)
        {
            return GetStatusChannel(GetUnit(alias, macroCommand), channelNumber, macroCommand);
        }

        /// <summary>
        /// Returns null when the unit, its command channels or the channel number is missing.
        /// </summary>
        private static ICommandChannel GetCommandChannel(int channelNumber, IMacroCommand macroCommand)
        {
            IUnit mu = macroCommand.GetUnit();
            if (mu == null ||
                mu.CommandChannels == null ||
                !mu.CommandChannels.Contains(channelNumber))
            {
                return null;
            }

            return mu.CommandChannels[channelNumber];
        }

        /// <summary>
        /// Only units that implement ISupportsMacros can have macros; any other unit, or a number
        /// out of range, gives null.
        /// </summary>
        private static IMacro GetMacro(int macroNumber, IMacroCommand macroCommand)
        {
            ISupportsMacros msu = macroCommand.GetUnit() as ISupportsMacros;
            if (msu == null ||
                msu.Macros == null ||
                macroNumber < 0 ||
                macroNumber >= msu.Macros.Count)
            {
                return null;
            }

            return msu.Macros[macroNumber];
        }

        /// <summary>
        /// A missing channel is named by its one-based number: channel 0 becomes "Channel 1".
        /// </summary>
        private static string GetMeterChannelName(IMeterChannel channel, int channelNumber)
        {
            if (channel == null)
            {
                return string.Format("Channel {0}", channelNumber + 1);
            }

            return channel.ToString().Trim();
        }

        private static string GetMeterChannelName(int channelNumber, IMacroCommand macroCommand)
        {
            return GetMeterChannelName(GetMeterChannel(channelNumber, macroCommand), channelNumber);
        }

        private static string GetTimerChannelName(int channelNumber, IMacroCommand macroCommand)
        {
            return GetTimerChannelName(GetTimerChannel(channelNumber, macroCommand), channelNumber);
        }

        /// <summary>
        /// Falls back to a one-based "Channel n" label like the meter and status helpers, otherwise
        /// uses the timer's Name as stored.
        /// </summary>
        private static string GetTimerChannelName(ArcPlusTimerChannel timer, int i)
        {
            if (timer == null)
            {
                return string.Format("Channel {0}", i + 1);
            }

            return timer.Name;
        }

        private static string GetMeterChannelName(ushort alias, int channelNumber, IMacroCommand macroCommand)
        {
            return GetMeterChannelName(GetMeterChannel(alias, channelNumber, macroCommand), channelNumber);
        }

        private static string GetStatusChannelName(IStatusChannel channel, int channelNumber)
        {
            if (channel == null)
            {
                return string.Format("Channel {0}", channelNumber + 1);
            }

            return channel.ToString().Trim();
        }

        private static string GetStatusChannelName(int channelNumber, IMacroCommand macroCommand)
        {
            return GetStatusChannelName(GetStatusChannel(channelNumber, macroCommand), channelNumber);
        }

        private static string GetStatusChannelName(ushort alias, int channelNumber, IMacroCommand macroCommand)
        {
            return GetStatusChannelName(GetStatusChannel(alias, channelNumber, macroCommand), channelNumber);
        }

        /// <summary>
        /// A missing macro gets a one-based label: macro number 2 becomes "Macro 3".
        /// </summary>
        private static string GetMacroName(int macroNumber, IMacroCommand macroCommand)
        {
            IMacro m = GetMacro(macroNumber, macroCommand);
            if (m == null)
            {
                return string.Format("Macro {0}", macroNumber + 1);
            }

            return m.ToString().Trim();
        }

        /// <summary>
        /// Which kind of channel the number refers to comes from the sibling InputChannelType
        /// parameter; with no such parameter, or a type other than Status or Meter, the result is
        /// an empty string.
        /// </summary>
        private static string GetInputChannelString(int channelNumber, IMacroCommand macroCommand)
        {
            string s = "";

            IMacroParameterValue<byte> p = macroCommand.FindParameter(ParameterType.InputChannelType) as IMacroParameterValue<byte>;
            if (p != null)
            {
                InputChannelType t = (InputChannelType)p.Value;

                switch (t)
                {
                    case InputChannelType.Status:
                        s = GetStatusChannelName(channelNumber, macroCommand);
                        break;
                    case InputChannelType.Meter:
                        s = GetMeterChannelName(channelNumber, macroCommand);
                        break;
                }
            }

            return s;
        }

        /// <summary>
        /// Default label is the one-based "Channel n" for both directions; a channel's own raise
        /// and lower labels replace these only when they are non-empty.
        /// </summary>
        private static string GetCommandChannelString(int channelNumber, IMacroCommand macroCommand)
        {
            string s = string.Format("Channel {0}", channelNumber + 1);
            string raiseLabel = s;
            string lowerLabel = s;

            IUnit mu = macroCommand.GetUnit();
            if (mu != null &&
                mu.CommandChannels != null &&
                channelNumber >= 0 &&
                channelNumber < mu.CommandChannels.Count)
            {
                ICommandChannel ch = mu.CommandChannels[channelNumber];
                // When the channel exists, s becomes the zero-based number; that text is what is
                // returned for command types not handled in the switch below.
                s = channelNumber.ToString();
                if (!string.IsNullOrEmpty(ch.RaiseLabel))
                {
                    raiseLabel = ch.RaiseLabel;
                }
                if (!string.IsNullOrEmpty(ch.LowerLabel))
                {
                    lowerLabel = ch.LowerLabel;
                }
            }

            // Raise and Lower commands show only the matching label; IfRelayState picks one by the
            // sibling RelayState parameter.
            switch (macroCommand.CommandType)
            {
                case MacroCommandType.Raise:
                    s = raiseLabel;
                    break;
                case MacroCommandType.Lower:
                    s = lowerLabel;
                    break;
                case MacroCommandType.IfRelayState:
                    IMacroParameterValue<byte> p = macroCommand.FindParameter(ParameterType.RelayState) as IMacroParameterValue<byte>;
                    if (p != null)
                    {
                        switch ((CommandRelayState)p.Value)
                        {
                            case CommandRelayState.Raised:
                                s = raiseLabel;
                                break;
                            case CommandRelayState.Lowered:
                                s = lowerLabel;
                                break;
                            // Any other relay state shows both labels, as in "Up / Down"; with no
                            // RelayState parameter, s keeps its earlier value.
                            default:
                                s = raiseLabel + " / " + lowerLabel;
                                break;
                        }
                    }
                    break;
            }

            return s.Trim();
        }

        /// <summary>
        /// Indexes the unit's variable name list directly; an empty name falls back to the
        /// one-based index, so index 0 shows "1".
        /// </summary>
        private static string GetMacroVariableName(int index, IMacroCommand macroCommand)
        {
            MacroVariableName v = ((Macro<ArcPlusUnit>)macroCommand.MyMacro).MyUnit.MacroVariableNames[index];
            if (!string.IsNullOrEmpty(v.VariableName))
            {
                return v.VariableName.Trim();
            }

            return (index + 1).ToString();
        }

        /// <summary>
        /// The stored short is divided by ten to the power of the decimal places of the channel in
        /// the sibling MeterChannel parameter; without that parameter or channel, dp stays 0 and
        /// the value shows unscaled.
        /// </summary>
        private static string GetLimitValueString(short value, IMacroCommand macroCommand)
        {
            int dp = 0;

            IMacroParameterValue<byte> p = macroCommand.FindParameter(ParameterType.MeterChannel) as IMacroParameterValue<byte>;
            if (p != null)
            {
                IMeterChannel ch = GetMeterChannel(p.Value, macroCommand);
                if (ch != null)
                {
                    dp = ch.DecimalPlaces;
                }
            }

            // Example: a stored 1234 on a channel with 2 decimal places gives 12.34.
            double d = value / Math.Pow(10, dp);

            return d.ToString();
        }

        /// <summary>
        /// Looks the alias up in this unit's own site list; an unknown alias or an empty site name
        /// falls back to the alias number in decimal.
        /// </summary>
        private static string GetUnitName(ushort alias, IMacroCommand macroCommand)
        {
            string s = alias.ToString();

            SiteListItemCollection sl = ((Macro<ArcPlusUnit>)macroCommand.MyMacro).MyUnit.SiteList;
            if (sl.Contains(alias))
            {
                SiteListItem sli = sl[alias];
                if (!string.IsNullOrEmpty(sli.SiteName))
                {
                    s = sli.SiteName;
                }
            }

            return s;
        }

        /// <summary>
        /// Needs the sibling StatusChannel parameter; if it or its channel is missing, the label is
        /// an empty string.
        /// </summary>
        private static string GetStatusLabel(bool value, IMacroCommand macroCommand)
        {
            string s = "";

            IMacroParameterValue<byte> p = macroCommand.FindParameter(ParameterType.StatusChannel) as IMacroParameterValue<byte>;
            if (p != null)
            {
                IStatusChannel ch = GetStatusChannel(p.Value, macroCommand);
                if (ch != null)
                {
                    s = value ? ch.LabelOn : ch.LabelOff;
                }
            }

            return s.Trim();
        }

        /// <summary>
        /// Used for both sides of a comparison; a value type not listed here produces an empty
        /// string.
        /// </summary>
        private static string GetTypedValueString(TypedValue value, IMacroCommand macroCommand)
        {
            string s = "";

            switch (value.ValueType)
            {
                case MacroValueType.Constant:
                    s = value.Value.ToString();
                    break;
                case MacroValueType.Meter:
                    // Meter and status values name the channel on the unit given by Alias, then
                    // that unit's name from the site list, as in "Channel 3 on 12".
                    s = string.Format("{0} on {1}", GetMeterChannelName(value.Alias, value.Channel, macroCommand), GetUnitName(value.Alias, macroCommand));
                    break;
                case MacroValueType.Status:
                    s = string.Format("{0} on {1}", GetStatusChannelName(value.Alias, value.Channel, macroCommand), GetUnitName(value.Alias, macroCommand));
                    break;
                // For variables the Channel field holds the variable index, not a channel number.
                case MacroValueType.Variable:
                    s = string.Format("var {0}", GetMacroVariableName(value.Channel, macroCommand));
                    break;
            }

            return s;
        }
        /// <summary>
        /// Builds "left operator right", using the same operator names as the Operator parameter,
        /// with both sides formatted by GetTypedValueString.
        /// </summary>
        private static string GetValueComparisonString(ValueComparison value, IMacroCommand macroCommand)
        {
            return string.Format("{0} {1} {2}",
                                 GetTypedValueString(value.LeftValue, macroCommand),
                                 EnumerationStrings.Strings[ParameterType.Operator][(byte)value.Operator].ToLower(),
                                 GetTypedValueString(value.RightValue, macroCommand));
        }


    }
}
