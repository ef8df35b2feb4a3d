namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the current status of the macro.
	/// </summary>
	public enum MacroStatus
	{
		/// <summary>
		/// Off through Error take the values 0 to 13. Uninitialized is set apart at 0xFF.
		/// </summary>
		Off,
		Delay1,
		Delay2,
		On,
		InDelay,
		TimeWait,
		ValueWait,
		StatusWait,
		ValueTimeWait,
		StatusTimeWait,
		AlarmWait,
		MaintWait,
		MacroDone,
		Error,
		/// <summary>
		/// Not initialized.
		/// </summary>
		Uninitialized = 0xFF,
	}
}
