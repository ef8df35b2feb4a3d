/*
 * Maps each macro parameter type to a function that builds the matching parameter object for a
 * given command. The lookup table is filled once, lazily, under a lock on the first Create call,
 * and after that it is only read. Create builds a new object on every call, so commands never
 * share a parameter instance. Any type missing from the table raises ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
	internal static class ParameterFactory
	{
		/// <summary>
		/// Every table entry has this shape: it takes the owning command and the type being built,
		/// and passes both on to a parameter constructor.
		/// </summary>
		private delegate IMacroParameter ParameterCreationDelegate(IMacroCommand myCommand, ParameterType parameterType);

		/// <summary>
		/// Guards the first fill of s_creators so that two threads calling Create at once cannot
		/// both build and assign the table.
		/// </summary>
		private static object s_lock = new object();
		private static IDictionary<ParameterType, ParameterCreationDelegate> s_creators;
		/// <summary>
		/// The null check inside the lock makes the fill happen once, and later calls take the
		/// lock, find the table built and return. Dictionary.Add throws on a repeated key, so each
		/// type can appear only once below.
		/// </summary>
		private static void Initialize()
		{
			lock (s_lock)
			{
				if (s_creators == null)
				{
					s_creators = new Dictionary<ParameterType, ParameterCreationDelegate>();
					// Some byte entries pass a third argument of 255 to MacroParameter, while the
					// other byte entries use the two-argument constructor.
					s_creators.Add(ParameterType.AlarmMessage, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p, 255); });
					s_creators.Add(ParameterType.AlarmPriority, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Calendar, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.CommandChannel, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					// The two TimeSpanParameter entries differ only in the value handed to the
					// constructor: zero for CommandDuration and one second for Milliseconds.
					s_creators.Add(ParameterType.CommandDuration, delegate(IMacroCommand c, ParameterType p) { return new TimeSpanParameter(c, p, TimeSpan.Zero); });
					s_creators.Add(ParameterType.Count, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Date, delegate(IMacroCommand c, ParameterType p) { return new DateMacroParameter(c, p); });
					s_creators.Add(ParameterType.DayOfWeek, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.DialOut, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p, 255); });
					s_creators.Add(ParameterType.Email, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p, 255); });
					s_creators.Add(ParameterType.EsiPhrase, delegate(IMacroCommand c, ParameterType p) { return new EsiPhraseParameter(c, p); });
					s_creators.Add(ParameterType.GotoLine, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.InputChannel, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.InputChannelType, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Limit, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.LimitValue, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<float>(c, p); });
					s_creators.Add(ParameterType.MacroList, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Memory, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.MemoryValue, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<int>(c, p); });
					s_creators.Add(ParameterType.Message, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p, 255); });
					s_creators.Add(ParameterType.EmailTemplate, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p, 255); });
					s_creators.Add(ParameterType.MeterChannel, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					// LimitValue uses a plain float MacroParameter, whereas MeterValue uses
					// MeterValueParameter with its own three-byte read.
					s_creators.Add(ParameterType.MeterValue, delegate(IMacroCommand c, ParameterType p) { return new MeterValueParameter(c, p); });
					s_creators.Add(ParameterType.Milliseconds, delegate(IMacroCommand c, ParameterType p) { return new TimeSpanParameter(c, p, TimeSpan.FromSeconds(1)); });
					s_creators.Add(ParameterType.Mute, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.OffOn, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Operator, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.RelayState, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Severity, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					// Site is the only entry stored as a ushort, and MemoryValue (int) and
					// LimitValue (float) are the other non-byte generic entries.
					s_creators.Add(ParameterType.Site, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<ushort>(c, p); });
					s_creators.Add(ParameterType.StatusChannel, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.StatusLabel, delegate(IMacroCommand c, ParameterType p) { return new MacroParameter<byte>(c, p); });
					s_creators.Add(ParameterType.Time, delegate(IMacroCommand c, ParameterType p) { return new TimeParameter(c, p); });
					// Both typed-value sides share one class, and the ParameterType argument is
					// the only thing that differs between the two entries.
					s_creators.Add(ParameterType.LeftSideTypedValue, delegate(IMacroCommand c, ParameterType p) { return new TypedValueParameter(c, p); });
					s_creators.Add(ParameterType.RightSideTypedValue, delegate(IMacroCommand c, ParameterType p) { return new TypedValueParameter(c, p); });
					s_creators.Add(ParameterType.ValueComparison, delegate(IMacroCommand c, ParameterType p) { return new ValueComparisonParameter(c, p); });
				}
			}
		}
		public static IMacroParameter Create(IMacroCommand myCommand, ParameterType parameterType)
		{
			// Initialize runs on every call, so the table is guaranteed to exist before the lookup
			// below.
			Initialize();
			if (s_creators.ContainsKey(parameterType))
			{
				return s_creators[parameterType](myCommand, parameterType);
			}
			// Reached for any ParameterType not registered in Initialize, such as an enum member
			// that has no matching entry in the table.
			throw new ArgumentException("Unsupported parameter type", "parameterType");
		}
	}
}
