namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Defines the state in which an alarm occurs on a status channel.
	/// </summary>
	public enum StatusAlarmBehavior
	{
		/// <summary>
		/// An alarm occurs when the status transitions from off to on.
		/// </summary>
		AlarmWhenOn,
		/// <summary>
		/// An alarm occurs when the status transitions from on to off.
		/// </summary>
		AlarmWhenOff,
		/// <summary>
		/// No alarm occurs.
		/// </summary>
		Disabled
	}
}
