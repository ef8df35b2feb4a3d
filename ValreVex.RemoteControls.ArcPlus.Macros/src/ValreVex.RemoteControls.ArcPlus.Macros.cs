/*
 * Builds macro parameters and converts them to and from the byte layout the unit uses.
 * ParameterFactory keeps a table that maps each ParameterType to a lambda constructing the
 * matching parameter class; the table is filled once, lazily and under a lock, and Create looks up
 * and invokes the entry. The parameter subclasses override GetBytes and Read as mirror pairs:
 * meter values take 3 bytes, time spans a 4-byte millisecond count, typed values a type byte plus
 * 3 data bytes, and value comparisons 7 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.Macros;
using ValreVex.RemoteControls.ArcPlus;
using ValueComparison = ValreVex.RemoteControls.ObjectModel.Macros.ValueComparison;
using ValreVex.RemoteControls.ArcPlus.Esi;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
	internal static class ParameterFactory
	{
		/// <summary>
		/// Guards the one-time fill of s_creators so two threads calling Create at once cannot both
		/// add entries.
		/// </summary>
		private static object s_lock = new object();

		/// <summary>
		/// Null until Initialize runs. Alias names in ParameterType share numeric values with the
		/// main names, so Goto and GotoLine both find the same entry.
		/// </summary>
		private static IDictionary<ParameterType, ParameterCreationDelegate> s_creators;
		/// <summary>
		/// Every call takes the lock. Only the first call finds the table null and fills it; later
		/// calls see it already built and return.
		/// </summary>
		private static void Initialize()
		{
			lock (s_lock)
			{
				if (s_creators == null)
				{
					s_creators = new Dictionary<ParameterType, ParameterCreationDelegate>();

					// AlarmMessage, DialOut, Email, Message and EmailTemplate start with the value
					// 255. The other plain byte parameters keep the type's default of 0.
					s_creators.Add(ParameterType.AlarmMessage, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p, value: 255));
					s_creators.Add(ParameterType.AlarmPriority, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Calendar, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.CommandChannel, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					// CommandDuration starts at zero, while Milliseconds (below) starts at one
					// second, which GetBytes writes as 1000.
					s_creators.Add(ParameterType.CommandDuration, (c, p) => new TimeSpanParameter(myCommand: c, parameterType: p, value: TimeSpan.Zero));
					s_creators.Add(ParameterType.Count, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Date, (c, p) => new DateMacroParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.DayOfWeek, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.DialOut, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p, value: 255));
					s_creators.Add(ParameterType.Email, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p, value: 255));
					s_creators.Add(ParameterType.EsiPhrase, (c, p) => new EsiPhraseParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.GotoLine, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.InputChannel, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.InputChannelType, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Limit, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					// The type argument sets each value's type: short for LimitValue, int for
					// MemoryValue, ushort for Site, and byte for the rest of the plain parameters.
					s_creators.Add(ParameterType.LimitValue, (c, p) => new MacroParameter<short>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.MacroList, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Memory, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.MemoryValue, (c, p) => new MacroParameter<int>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Message, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p, value: 255));
					s_creators.Add(ParameterType.EmailTemplate, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p, value: 255));
					s_creators.Add(ParameterType.MeterChannel, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.MeterValue, (c, p) => new MeterValueParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Milliseconds, (c, p) => new TimeSpanParameter(myCommand: c, parameterType: p, value: TimeSpan.FromSeconds(1)));
					s_creators.Add(ParameterType.Mute, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.OffOn, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Operator, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.RelayState, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Severity, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Site, (c, p) => new MacroParameter<ushort>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.StatusChannel, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.StatusLabel, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Time, (c, p) => new TimeParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.LeftSideTypedValue, (c, p) => new TypedValueParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.RightSideTypedValue, (c, p) => new TypedValueParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.ValueComparison, (c, p) => new ValueComparisonParameter(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.TimerChannel, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.Month, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
					s_creators.Add(ParameterType.DayOfMonth, (c, p) => new MacroParameter<byte>(myCommand: c, parameterType: p));
				}
			}
		}

        /// <summary>
        /// Calls Initialize first so the table exists before the lookup. Each call returns a new
        /// instance bound to the given command.
        /// </summary>
        public static IMacroParameter Create(IMacroCommand myCommand, ParameterType parameterType)
		{
			Initialize();

			// Look up correct parameter implementation
			if (s_creators.ContainsKey(parameterType))
			{
				return s_creators[parameterType].Invoke(myCommand, parameterType);
			}
			else
			{
				// Any ParameterType without an entry in the table ends here with an
				// ArgumentException, so a newly added enum member needs a matching entry.
				throw new ArgumentException("parameterType", "Unsupported parameter type");
			}
		}

        private delegate IMacroParameter ParameterCreationDelegate(IMacroCommand myCommand, ParameterType parameterType);
	}

	internal delegate byte[] GetBytesHandler();

	/// <summary>
	/// Holds a meter reading as a float that the TypedValue helpers pack into the unit's 3-byte
	/// form and parse back from it.
	/// </summary>
	internal class MeterValueParameter : MacroParameter<Single>
	{
		public MeterValueParameter(IMacroCommand myCommand, ParameterType parameterType) : base(myCommand, parameterType)
		{
		}

        public override byte[] GetBytes()
        {
            return ValreVex.RemoteControls.ObjectModel.Macros.TypedValue.ToArray(this.Value);
        }

        public override void Read(BinaryReader br)
        {
            // Reads exactly 3 bytes, which matches the width that ParseSingle decodes.
            this.Value = ValreVex.RemoteControls.ObjectModel.Macros.TypedValue.ParseSingle(br.ReadBytes(3));
        }			
	}

	public class TimeSpanParameter : MacroParameter<TimeSpan>
	{
		public TimeSpanParameter(IMacroCommand myCommand, ParameterType parameterType, TimeSpan value) : base(myCommand, parameterType)
		{
			this.Value = value;
		}

		public override byte[] GetBytes()
		{
			// Writes the total milliseconds as an int, dropping any fraction. For example, 1.5 s
			// becomes 1500, and 2.7 ms becomes 2.
			return System.BitConverter.GetBytes((int)Value.TotalMilliseconds);
		} 
		
		public override void Read(BinaryReader br)
		{
			// Reads the 4-byte millisecond count that GetBytes writes.
			this.Value = TimeSpan.FromMilliseconds(br.ReadInt32());
		}		
	}

	internal class TypedValueParameter : MacroParameter<TypedValue>
    {
        /// <summary>
        /// One type byte followed by three data bytes.
        /// </summary>
        public const int DataSize = 4;

        public TypedValueParameter(IMacroCommand myCommand, ParameterType parameterType) : base(myCommand, parameterType)
        {
        }

        #region IMacroParameter Members

        public override byte[] GetBytes()
        {
            // Serialize
            byte[] buffer = new byte[4];
            // The first byte carries the value type, so Read can rebuild the TypedValue from it.
            buffer[0] = (byte) this.Value.ValueType;
            // Copies the first 3 bytes of the value's own encoding into positions 1–3.
            // Buffer.BlockCopy throws if that encoding is shorter than 3 bytes.
            Buffer.BlockCopy(this.Value.GetBytes(), 0, buffer, 1, 3);
            return buffer;
        }


        public override void Read(BinaryReader br)
        {
            // The order matters: the type byte comes first and then the 3 data bytes, mirroring
            // GetBytes.
            MacroValueType valueType = (MacroValueType) br.ReadByte();
            byte[] rawValueData = br.ReadBytes(3);

            this.Value = new TypedValue(valueType: valueType, data: rawValueData);
        }

        #endregion IMacroParameter Members
    }

	internal class ValueComparisonParameter : MacroParameter<ValueComparison>
    {
        /// <summary>
        /// Read consumes exactly this many bytes for each comparison. GetBytes delegates to
        /// ValueComparison, so the two stay in step only if that encoding is also 7 bytes.
        /// </summary>
        private const int DataSize = 7;

        public ValueComparisonParameter(IMacroCommand myCommand, ParameterType parameterType) : base(myCommand, parameterType)
        {
        }

        public override byte[] GetBytes()
        {
            return this.Value.GetBytes();
        }

        public override void Read(BinaryReader br)
        {
            this.Value = new ValueComparison(br.ReadBytes(DataSize));
        }
    }
}
