using System;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	/// <summary>
	/// These are bit flags. ArcPlus covers both versions 2 and 3, and All is 0x1F.
	/// </summary>
	[Flags]
	public enum TargetSystems
	{
		None = 0,
		JetNative = 0x1,
		ArcPlusVersion2 = 0x2,
		ArcPlusVersion3 = 0x4,
		ArcPlus = ArcPlusVersion2 | ArcPlusVersion3,
		Gsc = 0x8,
		ArcSolo = 0x10,
		All = JetNative | ArcPlusVersion2 | ArcPlusVersion3 | Gsc | ArcSolo,

		// Other names the Jet designer uses: a monitor flowchart runs in AutoPilot's Jet
		// engine watching the unit, a controller flowchart runs on the unit as a macro.
		ArcPlusMonitor = JetNative,
		ArcSoloMonitor = JetNative,
		ArcPlusController = ArcPlus,
		ArcSoloController = ArcSolo
	}

	/// <summary>
	/// Describes a data type that can be displayed in the
	/// property grid.
	/// </summary>
	/// <remarks>
	/// These are the fundamental types: integer, float, string, date-time - their
	/// strongly typed objects.
	/// </remarks>
	public enum FlowchartObjectPropertyType
	{
		/// <summary>
		/// The values are numbered by their position, so adding one in the middle renumbers every
		/// value after it.
		/// </summary>
		NetworkName,
		SiteId,
		Macro,
		InputChannel,
		MeterChannel,
		StatusChannel,
		CommandChannel,
		CommandDuration,
		Double,
		Integer,
		Date,
		Time,
		DayOfWeek,
		Calendar,
		CalendarTime,
		Operator,
		EqualityOperator,
		OffOn,
		RelayState,
		AlarmSeverity,
		DialoutList,
		EmailList,
		InputChannelType,
		MuteState,
		MeterLimit,
		EsiPhrase,
		String,
		Flowchart,
		LongString,
		EmailTemplate,
		LeftSideTypedValue,
		RightSideTypedValue,
		CustomView,
		WindowState,
		ShowCustomView,
		TimerChannel,
		Month,
		DayOfMonth,

		// Another name the designer uses.
		EmailReportTemplate = EmailTemplate
	}

	/// <summary>
	/// Provides an enumeration of all the supported AutoPilot objects
	/// that can be utilized in a flowchart.
	/// </summary>
	public enum FlowchartSettingsObjectType
	{
		/// <summary>
		/// If these are stored as integers, insert new values only at the end.
		/// </summary>
		None,
		IfValue,
		IfNewValue,
		IfStatus,
		IfNewStatus,
		IfRelayState,
		IfAlarm,
		IfMaintMode,
		Raise,
		Lower,
		Alarm,
		SetMute,
		SetLimit,
		IfDate,
		IfTime,
		IfCalendarTime,
		IfDay,
		IfMemory,
		SetMemory,
		Increment,
		Decrement,
		IfMacro,
		SetMacro,
		Wait,
		Message,
		SendEmail,
		SpeakPhrase,
		SetFlowchart,
		IfFlowchart,
		SendNativeEmail,
		TakeLog,
		ClearAlarms,
		LogMessage,
		If,
		Set,
		EmailReport,
		CommentText,
		AlarmSolo,
		TakeCapture,

		OpenCustomView,
		CloseCustomView,

		StartTimer,
		StopTimer,
		ResetTimer,

		IfMonth,
		IfDayOfMonth,
		SetSiteLimits,

		// Other names the Jet engine uses for the objects above.
		OpenCustomViewWindow = OpenCustomView,
		CloseCustomViewWindow = CloseCustomView,
		NativeEmail = SendNativeEmail
	}

	public enum FlowchartOperator
	{
		Equals,
		NotEquals,
		LessThan,
		GreaterThan,

		EqualTo = Equals
	}

	public enum FlowchartEqualityOperator
	{
		Equals,
		NotEquals,

		Equal = Equals
	}

	/// <summary>
	/// This has the same members in the same order as FlowchartCalendarTime, so a cast between them
	/// maps by position.
	/// </summary>
	public enum CalendarTime
	{
		PreSunrise,
		Sunrise,
		Sunset,
		PostSunset,
		User1,
		User2
	}

	public enum OffOn
	{
		Off,
		On
	}

	public enum InputChannelType
	{
		Status,
		Meter
	}

	public enum RelayState
	{
		/// <summary>
		/// The numbers are set explicitly, so they stay stable if the members are reordered.
		/// </summary>
		Off = 0,
		Raised = 1,
		Lowered = 2
	}

	public enum MuteState
	{
		Muted,
		Unmuted,

		Mute = Muted
	}

	public enum AlarmSeverity
	{
		Warning,
		Critical,

		// Other names the Jet designer's compilers use for the two severities.
		Alert = Warning,
		Check = Warning,
		Fault = Critical
	}

	public enum MeterLimit
	{
		LowCritical,
		LowWarning,
		HighWarning,
		HighCritical
	}

    public enum CustomViewWindowState
    {
        Normal,
        Minimized,
        Maximized,
        AutoPilotView,

        // The name MainForm uses: the view shown in AutoPilot's main window.
        MainWindow = AutoPilotView
    }
}
