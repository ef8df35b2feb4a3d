/*
 * Holds one typed value of an ARC SOLO macro command, converts it to and from the unit's binary
 * form, and renders it as readable text. GetBytes and Read hand serialization to
 * GenericBitConverter. ToString looks up a formatter by the parameter's ParameterType in a static
 * table that is built lazily under a lock. Many formatters resolve names through the owning
 * command's unit, its site's network, or sibling parameters found with FindParameter. Static
 * members belong to each closed generic type, so MacroParameter<byte> and MacroParameter<float>
 * each build their own table and lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel.Macros;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a macro parameter for an ARC SOLO macro
    /// </summary>
    /// <typeparam name="T">Data type of the parameter</typeparam>
    public class MacroParameter<T> : IMacroParameterValue<T>, IMacroParameter
    {
        /// <summary>
        /// Creates a new macro parameter instance
        /// </summary>
        /// <param name="myCommand">A reference to the command that contains me</param>
        /// <param name="parameterType">The parameter's type</param>
        public MacroParameter(IMacroCommand myCommand, ParameterType parameterType)
        {
            // The command reference lets the static formatters reach the owning macro, unit and
            // sibling parameters, so ToString depends on it being set.
            this.MyCommand = myCommand;
            this.ParameterType = parameterType;
        }

        /// <summary>
        /// Creates a new macro parameter instance with an initial value
        /// </summary>
        /// <param name="myCommand">A reference to the command that contains me</param>
        /// <param name="parameterType">The parameter's type</param>
        /// <param name="value">The parameter's value</param>
        public MacroParameter(IMacroCommand myCommand, ParameterType parameterType, T value) : this(myCommand, parameterType)
        {
            // Chains to the two-argument constructor first. Without this overload, Value keeps
            // default(T) until assigned or read.
            this.Value = value;
        }

        /// <summary>
        /// Gets the parameter as the bytes to send to the unit
        /// </summary>
        /// <returns>The bytes</returns>
        public virtual byte[] GetBytes()
        {
            // Subclasses override this when the wire layout of a parameter type is not the plain
            // encoding of T.
            return GenericBitConverter.GetBytes<T>(this.Value);
        }

        /// <summary>
        /// Reads the parameter from a binary reader
        /// </summary>
        /// <param name="br">The reader</param>
        public virtual void Read(System.IO.BinaryReader br)
        {
            // Overwrites any current value with whatever GenericBitConverter decodes for T from
            // the reader.
            this.Value = GenericBitConverter.ReadValue<T>(br);
        }

        #region IMacroParameter Members

        /// <summary>
        /// Gets/sets the parameter's value
        /// </summary>
        public T Value
        {
            // Plain auto-property. Setting it does not notify the command or re-serialize
            // anything.
            get;
            set;
        }

        /// <summary>
        /// Gets the parameter's type
        /// </summary>
        public ParameterType ParameterType { get; private set; }

        #endregion

        #region IMacroCommandMember Members

        /// <summary>
        /// Gets a reference to the command that contains me
        /// </summary>
        public IMacroCommand MyCommand { get; private set; }

        #endregion


        /// <summary>
        /// Gets the string representation of the parameter based on its type
        /// </summary>
        /// <returns>The string representation</returns>
        public override string ToString()
        {
            // Each access to StringConverters runs Initialize, so the first ToString on any
            // instance of this closed type builds the table.
            if (StringConverters.ContainsKey(this.ParameterType))
            {
                // The formatter receives Value boxed as object and unboxes it to a fixed type. T
                // must match that type exactly: a byte-based entry fed an int Value would throw
                // InvalidCastException.
                return StringConverters[this.ParameterType](this.Value, this.MyCommand);
            }
            // Parameter types without a formatter fall back to the value's own text, for example a
            // float 3.5 gives "3.5" in the current culture.
            return this.Value.ToString();
        }

        /// <summary>
        /// Receives the owning command so that formatters can resolve unit channels, macro names
        /// and sibling parameters.
        /// </summary>
        private delegate string StringConverterDelegate(object value, IMacroCommand command);

        /// <summary>
        /// Filled once by Initialize and only read afterwards. It is keyed by ParameterType, so
        /// each type has at most one formatter.
        /// </summary>
        private static IDictionary<ParameterType, StringConverterDelegate> s_stringConverters;

        private static IDictionary<ParameterType, StringConverterDelegate> StringConverters
        {
            get
            {
                // Initialize is called on every access and takes the lock each time, even after
                // the table is built.
                MacroParameter<T>.Initialize();
                return s_stringConverters;
            }
        }

        private static bool s_initialized;

        /// <summary>
        /// Builds the formatter table for the first caller. Later callers find s_initialized set
        /// and return without changes.
        /// </summary>
        private static void Initialize()
        {
            lock (s_lock)
            {
                // The flag is tested inside the lock, so two threads calling ToString together
                // cannot both build the table. Dictionary.Add would throw on a duplicate key.
                if (!s_initialized)
                {
                    s_stringConverters = new Dictionary<ParameterType, StringConverterDelegate>();
                    // Alarm message values are byte indexes into the owning unit's user message
                    // list.
                    s_stringConverters.Add(Macros.ParameterType.AlarmMessage, delegate(object v, IMacroCommand c)
                    {
                        return c.MyMacro.MyUnit.AlarmUserMessages[(byte)v];
                    });
                    s_stringConverters.Add(Macros.ParameterType.Calendar, delegate(object v, IMacroCommand c)
                    {
                        // Indexed enumeration formatters share one pattern: the byte value picks a
                        // string from EnumerationStrings for that type, which is then lowercased.
                        // A value past the end of that list throws.
                        return EnumerationStrings.Strings[Macros.ParameterType.Calendar][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.CommandChannel, delegate(object v, IMacroCommand c)
                    {
                        // The text depends on the command type and channel labels, as worked out
                        // in GetCommandChannelString.
                        return GetCommandChannelString((byte)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.CommandDuration, delegate(object v, IMacroCommand c)
                    {
                        // A zero duration is shown as "[default]". Any other value uses TimeSpan's
                        // text, for example 00:00:05.
                        return ((TimeSpan)v) == TimeSpan.Zero ? "[default]" : v.ToString();
                    });
                    s_stringConverters.Add(Macros.ParameterType.Date, delegate(object v, IMacroCommand c)
                    {
                        // The short date format follows the current culture.
                        return ((DateTime)v).ToShortDateString();
                    });
                    s_stringConverters.Add(Macros.ParameterType.DayOfWeek, delegate(object v, IMacroCommand c)
                    {
                        // The byte is cast straight to System.DayOfWeek, so 0 is Sunday and 6 is
                        // Saturday. Values above 6 print as the number.
                        return ((System.DayOfWeek)(byte)v).ToString();
                    });
                    s_stringConverters.Add(Macros.ParameterType.EsiPhrase, delegate(object v, IMacroCommand c)
                    {
                        return v.ToString();
                    });
                    s_stringConverters.Add(Macros.ParameterType.GotoLine, delegate(object v, IMacroCommand c)
                    {
                        // Lines are stored zero-based and shown one-based: a stored 0 reads "1", a
                        // stored 9 reads "10".
                        return ((byte)v + 1).ToString();
                    });
                    s_stringConverters.Add(Macros.ParameterType.InputChannel, delegate(object v, IMacroCommand c)
                    {
                        return GetInputChannelString((byte)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.InputChannelType, delegate(object v, IMacroCommand c)
                    {
                        // This list is indexed from value minus one, so stored 1 maps to the first
                        // entry. A stored 0 gives index -1 and throws.
                        return EnumerationStrings.Strings[Macros.ParameterType.InputChannelType][(byte)v - 1].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.Limit, delegate(object v, IMacroCommand c)
                    {
                        return EnumerationStrings.Strings[Macros.ParameterType.Limit][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.LimitValue, delegate(object v, IMacroCommand c)
                    {
                        // Unboxes to float and so calls the float overload of GetLimitValueString.
                        // The short overload is not reached from here.
                        return GetLimitValueString((float)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.MacroList, delegate(object v, IMacroCommand c)
                    {
                        return GetMacroName((byte)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.Memory, delegate(object v, IMacroCommand c)
                    {
                        return GetMacroVariableName((byte)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.MeterChannel, delegate(object v, IMacroCommand c)
                    {
                        // The byte is widened to int so that the overload taking the command's own
                        // unit is chosen, not the alias-based one.
                        return GetMeterChannelName((int)(byte)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.Mute, delegate(object v, IMacroCommand c)
                    {
                        return EnumerationStrings.Strings[Macros.ParameterType.Mute][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.OffOn, delegate(object v, IMacroCommand c)
                    {
                        return EnumerationStrings.Strings[Macros.ParameterType.OffOn][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.Operator, delegate(object v, IMacroCommand c)
                    {
                        return EnumerationStrings.Strings[Macros.ParameterType.Operator][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.RelayState, delegate(object v, IMacroCommand c)
                    {
                        return EnumerationStrings.Strings[Macros.ParameterType.RelayState][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.Severity, delegate(object v, IMacroCommand c)
                    {
                        return EnumerationStrings.Strings[Macros.ParameterType.Severity][(byte)v].ToLower();
                    });
                    s_stringConverters.Add(Macros.ParameterType.StatusChannel, delegate(object v, IMacroCommand c)
                    {
                        return GetStatusChannelName((int)(byte)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.StatusLabel, delegate(object v, IMacroCommand c)
                    {
                        // Any nonzero byte counts as on, so 1 and 255 both select the On label.
                        return GetStatusLabel((byte)v != 0, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.LeftSideTypedValue, delegate(object v, IMacroCommand c)
                    {
                        // Left and right typed values use the same formatter. Only the
                        // ParameterType key tells them apart.
                        return GetTypedValueString((TypedValue)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.RightSideTypedValue, delegate(object v, IMacroCommand c)
                    {
                        return GetTypedValueString((TypedValue)v, c);
                    });
                    s_stringConverters.Add(Macros.ParameterType.ValueComparison, delegate(object v, IMacroCommand c)
                    {
                        // Gives a whole "left operator right" expression, built from the
                        // typed-value formatter.
                        return GetValueComparisonString((ValueComparison)v, c);
                    });
                    // The flag is set only after every entry is added. An exception during the
                    // build leaves it false, so the next call tries again.
                    s_initialized = true;
                }
            }
        }

        private static object s_lock = new object();

        /// <summary>
        /// Looks a unit up by alias across the whole network that holds this macro's unit, not only
        /// the owning unit. The result may be null.
        /// </summary>
        private static IUnit GetUnit(ushort alias, IMacroCommand macroCommand)
        {
            int a = (int)alias;
            return macroCommand.MyMacro.MyUnit.MySite.MyNetwork.GetUnit(a);
        }

        private static IMeterChannel GetMeterChannel(IUnit unit, int channelNumber, IMacroCommand macroCommand)
        {
            // Returns null when the unit, its channel collection or the channel number is missing,
            // and the name helpers then fall back to "Channel n".
            if (unit == null || unit.MeterChannels == null || !unit.MeterChannels.Contains(channelNumber)) return null;
            return unit.MeterChannels[channelNumber];
        }

        private static IMeterChannel GetMeterChannel(int channelNumber, IMacroCommand macroCommand)
        {
            // Without an alias, the channel is looked up on the unit that the command itself
            // returns from GetUnit.
            return GetMeterChannel(macroCommand.GetUnit(), channelNumber, macroCommand);
        }

        private static IMeterChannel GetMeterChannel(ushort alias, int channelNumber, IMacroCommand macroCommand)
        {
            // The alias form lets a typed value refer to a meter on another unit of the network.
            return GetMeterChannel(GetUnit(alias, macroCommand), channelNumber, macroCommand);
        }

        private static IStatusChannel GetStatusChannel(IUnit unit, int channelNumber, IMacroCommand macroCommand)
        {
            if (unit == null || unit.StatusChannels == null || !unit.StatusChannels.Contains(channelNumber)) return null;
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

        private static ICommandChannel GetCommandChannel(int channelNumber, IMacroCommand macroCommand)
        {
            var unit = macroCommand.GetUnit();
            if (unit == null || unit.CommandChannels == null || !unit.CommandChannels.Contains(channelNumber)) return null;
            return unit.CommandChannels[channelNumber];
        }

        private static IMacro GetMacro(int macroNumber, IMacroCommand macroCommand)
        {
            var macroContainer = macroCommand.GetUnit() as ISupportsMacros;
            // Macro numbers are zero-based positions in the unit's macro list, checked against
            // Count. The unit must implement ISupportsMacros, or the lookup gives null.
            if (macroContainer == null || macroContainer.Macros == null || macroNumber < 0 || macroNumber >= macroContainer.Macros.Count) return null;
            return macroContainer.Macros[macroNumber];
        }

        private static string GetMeterChannelName(IMeterChannel channel, int channelNumber)
        {
            // The fallback is one-based: channel number 3 with no matching channel reads "Channel
            // 4".
            if (channel == null) return string.Format("Channel {0}", channelNumber + 1);
            return channel.ToString().Trim();
        }

        private static string GetMeterChannelName(int channelNumber, IMacroCommand macroCommand)
        {
            return GetMeterChannelName(GetMeterChannel(channelNumber, macroCommand), channelNumber);
        }

        private static string GetMeterChannelName(ushort alias, int channelNumber, IMacroCommand macroCommand)
        {
            return GetMeterChannelName(GetMeterChannel(alias, channelNumber, macroCommand), channelNumber);
        }

        private static string GetStatusChannelName(IStatusChannel channel, int channelNumber)
        {
            if (channel == null) return string.Format("Channel {0}", channelNumber + 1);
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

        private static string GetMacroName(int macroNumber, IMacroCommand macroCommand)
        {
            var macro = GetMacro(macroNumber, macroCommand);
            // An unknown macro number 4 reads "Macro 5". Otherwise the macro's own trimmed text is
            // used.
            if (macro == null) return string.Format("Macro {0}", macroNumber + 1);
            return macro.ToString().Trim();
        }

        private static string GetInputChannelString(int channelNumber, IMacroCommand macroCommand)
        {
            // The channel number alone is ambiguous, so the sibling InputChannelType parameter
            // decides whether it names a status or a meter channel.
            IMacroParameterValue<byte> parm = macroCommand.FindParameter(ParameterType.InputChannelType) as IMacroParameterValue<byte>;
            string s = "";
            if (parm != null)
            {
                // If that sibling is missing, is not an IMacroParameterValue<byte>, or holds
                // another channel type, the result stays an empty string.
                switch ((InputChannelType)parm.Value)
                {
                    case Macros.InputChannelType.Status:
                        s = GetStatusChannelName(channelNumber, macroCommand);
                        break;

                    case Macros.InputChannelType.Meter:
                        s = GetMeterChannelName(channelNumber, macroCommand);
                        break;
                }
            }
            return s;
        }

        private static string GetCommandChannelString(int channelNumber, IMacroCommand macroCommand)
        {
            // Both labels start as the one-based fallback, so a channel that cannot be found still
            // gets a readable name.
            string s = string.Format("Channel {0}", channelNumber + 1);
            var raiseLabel = s;
            var lowerLabel = s;
            var unit = macroCommand.GetUnit();
            ICommandChannel channel;
            // The range check uses Count, so numbers from 0 to Count-1 are accepted. A channel
            // with an empty label keeps the fallback for that label.
            if (unit != null && unit.CommandChannels != null && channelNumber >= 0 && channelNumber < unit.CommandChannels.Count)
            {
                channel = unit.CommandChannels[channelNumber];
                s = channelNumber.ToString();
                if (!string.IsNullOrEmpty(channel.RaiseLabel)) raiseLabel = channel.RaiseLabel;
                if (!string.IsNullOrEmpty(channel.LowerLabel)) lowerLabel = channel.LowerLabel;
            }
            // Only Raise, Lower and IfRelayState pick a label. Other command types return s as it
            // was set above.
            switch (macroCommand.CommandType)
            {
                case MacroCommandType.Raise:
                    s = raiseLabel;
                    break;

                case MacroCommandType.Lower:
                    s = lowerLabel;
                    break;

                // The relay state sibling picks a label. For example, with labels "Open" and
                // "Close", Raised gives "Open", Lowered gives "Close", and any other state gives
                // "Open / Close".
                case MacroCommandType.IfRelayState:
                    IMacroParameterValue<byte> parm = macroCommand.FindParameter(ParameterType.RelayState) as IMacroParameterValue<byte>;
                    if (parm != null)
                    {
                        switch ((CommandRelayState)parm.Value)
                        {
                            case CommandRelayState.Raised:
                                s = raiseLabel;
                                break;

                            case CommandRelayState.Lowered:
                                s = lowerLabel;
                                break;

                            default:
                                s = raiseLabel + " / " + lowerLabel;
                                break;
                        }
                    }
                    break;
            }
            // Trimming covers labels stored with padding spaces.
            return s.Trim();

        }

        private static string GetMacroVariableName(int index, IMacroCommand macroCommand)
        {
            // The index is used on MacroVariableNames without a range check, so the list must
            // cover it.
            string n= macroCommand.MyMacro.MyUnit.MacroVariableNames[index];
            if (!string.IsNullOrEmpty(n)) return n.Trim();
            // Unnamed variables are shown one-based: index 0 reads "1".
            return (index + 1).ToString();
        }

        private static string GetLimitValueString(short value, IMacroCommand macroCommand)
        {
            // Limits are stored unscaled and take their scale from the meter channel chosen by the
            // sibling MeterChannel parameter on the command's own unit.
            IMacroParameterValue<byte> parm = macroCommand.FindParameter(ParameterType.MeterChannel) as IMacroParameterValue<byte>;
            double x = 0;
            int decPlaces = 0;
            if (parm != null)
            {
                IMeterChannel meter = GetMeterChannel((int)parm.Value, macroCommand);
                if (meter != null)
                {
                    decPlaces = meter.DecimalPlaces;
                }
            }
            // The stored value is divided by ten to the meter's decimal places: 1234 with 2 places
            // gives 12.34. Without a meter the scale is 1.
            x = (double)value / Math.Pow(10, decPlaces);
            return x.ToString();
        }

        private static string GetLimitValueString(float value, IMacroCommand macroCommand)
        {
            IMacroParameterValue<byte> parm = macroCommand.FindParameter(ParameterType.MeterChannel) as IMacroParameterValue<byte>;
            double x = 0;
            int decPlaces = 0;
            if (parm != null)
            {
                IMeterChannel meter = GetMeterChannel((int)parm.Value, macroCommand);
                if (meter != null)
                {
                    decPlaces = meter.DecimalPlaces;
                }
            }
            // Works like the short overload. For example, 250 with 1 decimal place gives 25, and
            // the result is formatted in the current culture.
            x = (double)value / Math.Pow(10, decPlaces);
            return x.ToString();
        }

        private static string GetUnitName(ushort alias, IMacroCommand macroCommand)
        {
            // The alias picks the unit whose name is shown; an unknown alias shows its number.
            var unit = GetUnit(alias, macroCommand);
            // Known units give UnitName as it is, without trimming.
            if (unit == null) return alias.ToString();
            return unit.UnitName;
        }

        private static string GetStatusLabel(bool value, IMacroCommand macroCommand)
        {
            // The sibling StatusChannel parameter chooses which channel's On/Off labels apply. If
            // it or the channel is missing, the text is empty.
            IMacroParameterValue<byte> parm = macroCommand.FindParameter(ParameterType.StatusChannel) as IMacroParameterValue<byte>;
            string s = "";
            if (parm != null)
            {
                var sc = GetStatusChannel((int)parm.Value, macroCommand);
                if (sc != null)
                {
                    // A null label here would make the Trim below throw.
                    s = value ? sc.LabelOn : sc.LabelOff;
                }
            }
            return s.Trim();
        }

        private static string GetTypedValueString(TypedValue value, IMacroCommand macroCommand)
        {
            string s = "";
            // Value types other than the four handled below give an empty string.
            switch (value.ValueType)
            {
                case ObjectModel.Macros.MacroValueType.Constant:
                    s = value.Value.ToString();
                    break;

                case ObjectModel.Macros.MacroValueType.MeterValue:
                    // The alias is used twice: once to find the channel on that unit and once for
                    // the unit's name, for example "Flow on Pump House".
                    s = string.Format("{0} on {1}", GetMeterChannelName(value.Alias, value.Channel, macroCommand), GetUnitName(value.Alias, macroCommand));
                    break;

                case ObjectModel.Macros.MacroValueType.StatusState:
                    s = string.Format("{0} on {1}", GetStatusChannelName(value.Alias, value.Channel, macroCommand), GetUnitName(value.Alias, macroCommand));
                    break;

                case ObjectModel.Macros.MacroValueType.Variable:
                    // For variables, the Channel field holds the variable index, so Channel 2 with
                    // no name reads "var 3".
                    s = string.Format("var {0}", GetMacroVariableName(value.Channel, macroCommand));
                    break;
            }
            return s;
        }

        private static string GetValueComparisonString(ValueComparison value, IMacroCommand macroCommand)
        {
            // The operator text comes from the same Operator string list as the Operator
            // parameter, lowercased.
            return string.Format("{0} {1} {2}",
                GetTypedValueString(value.LeftValue, macroCommand),
                EnumerationStrings.Strings[ParameterType.Operator][(byte)value.Operator].ToLower(),
                GetTypedValueString(value.RightValue, macroCommand));
        }
    }
}
