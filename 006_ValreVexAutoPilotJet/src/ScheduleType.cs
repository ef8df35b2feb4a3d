namespace ValreVex.AutoPilot.Jet
{
	/// <summary>
	/// These are the ways a flowchart can be triggered to run.
	/// </summary>
	public enum ScheduleType
	{
		OnDemand,
		AtStartup,
		Interval,
		Time,
		Calendar
	}
}
