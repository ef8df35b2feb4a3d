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
		Calendar,

		// Other names the Jet engine uses for the schedules above.
		Manual = OnDemand,
		Startup = AtStartup,
		Daily = Time,
		Hourly = Calendar
	}
}
