using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
	/// <summary>
	/// The numbers are the command codes the unit uses, so they must not be renumbered. 23 and 27
	/// to 29 have no member.
	/// </summary>
	public enum MacroCommandType : int
	{
		BlankLine = 0,
		IfMacro = 1,
		IfDate = 2,
		IfTime = 3,
		IfDay = 4,
		IfValue = 5,
		IfStatus = 6,
		IfMemory = 7,
		SetMacro = 8,
		SetMemory = 9,
		Increment = 10,
		Decrement = 11,
		Raise = 12,
		Lower = 13,
		Wait = 14,
		GotoLine = 15,
		Message = 16,
		End = 17,
		IfMaintMode = 18,
		IfAlarm = 19,
		IfNewValue = 20,
		IfNewStatus = 21,
		Alarm = 22,
		SetMute = 24,
		IfRelayState = 25,
		SendEmail = 26,
		SpeakPhrase = 30,
		SetLimit = 31,
		IfCalendarTime = 32,
		TakeCapture = 33,
		EmailLog = 34,
		Set = 35,
		If = 36,
		EmailReport = 37,
		StartTimer = 38,
		StopTimer = 39,
		ResetTimer = 40,
		IfMonth = 41,
		IfDayOfMonth = 42,
        SetSiteLimits = 43,

		// Other names the Jet designer's compiler uses for the commands above.
		CallReturn = End,
		Goto = GotoLine,
		MemoryIncrement = Increment,
		MemoryDecrement = Decrement,
		Email = SendEmail
	}

	/// <summary>
	/// Members have no explicit values, so each number follows from its position. Adding a member
	/// in the middle shifts the numbers of all members after it.
	/// </summary>
	public enum ParameterType : int
	{
		AlarmMessage,
		AlarmPriority,
		Calendar,
		CommandChannel,
		CommandDuration,
		Count,
		Date,
		DayOfWeek,
		DialOut,
		Email,
		EsiPhrase,
		GotoLine,
		InputChannel,
		InputChannelType,
		Limit,
		MacroList,
		Memory,
		MemoryValue,
		Message,
		MeterChannel,
		MeterValue,
		Milliseconds,
		Mute,
		OffOn,
		Operator,
		RelayState,
		Severity,
		Site,
		StatusChannel,
		StatusLabel,
		Time,
		LimitValue,
		LeftSideTypedValue,
		RightSideTypedValue,
		ValueComparison,
		EmailTemplate,
		TimerChannel,
		Month,
		DayOfMonth,

		// Other names the Jet designer's compiler uses for the parameters above.
		Goto = GotoLine,
		Switch = OffOn,
		Macro = MacroList,
		EmailList = Email,
		Dialout = DialOut,
		Priority = AlarmPriority,
		AlarmImpulseCount = Count,
		CalendarTime = Calendar,
		Day = DayOfWeek,
		SetLimitRawValue = LimitValue,
		ChannelNumber = InputChannel,
		Phrase = EsiPhrase,
		Duration = Milliseconds,
		Template = EmailTemplate,
		SetTargetValue = LeftSideTypedValue,
		SetSourceValue = RightSideTypedValue,
		IfComparison = ValueComparison,
		CalendarMonth = Month,
		CalendarDayOfMonth = DayOfMonth
	}

	public enum InputChannelType : int
	{
		/// <summary>
		/// Zero is the default of an unset field, so an uninitialised channel type reads as
		/// Invalid.
		/// </summary>
		Invalid = 0,
		Status = 1,
		Meter = 2,

		// Other names the Jet designer's compilers use: a status input is a metallic (contact)
		// or sense input, a meter input an ambient or measure input; Off is the unset type.
		Off = Invalid,
		Metallic = Status,
		Sense = Status,
		Ambient = Meter,
		Measure = Meter
	}

	/// <summary>
	/// A command in a macro
	/// </summary>
	public interface IMacroCommand : ICloneable
	{
		/// <summary>
		/// Convert command to bytes so it can be sent to the unit
		/// </summary>
		byte[] GetBytes();

		/// <summary>
		/// The unit in which this command resides
		/// </summary>
		IUnit GetUnit();

		/// <summary>
		/// Find a specific type of parameter in this command
		/// </summary>
		IMacroParameter FindParameter(ParameterType parameterType);

		/// <summary>
		/// Parameters of this command
		/// </summary>
		IList<IMacroParameter> Parameters { get; }

		/// <summary>
		/// Command type of this command
		/// </summary>
		MacroCommandType CommandType { get; }

		/// <summary>
		/// The macro structure that contains this command
		/// </summary>
		ArcPlusMacro MyMacro { get; }

		/// <summary>
		/// The line number this command occupies in the Macro structure
		/// </summary>
		int LineNumber { get; set; }
	}
}
