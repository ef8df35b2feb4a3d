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
		Hourly = Calendar,

		// Other names the Jet designer uses: no schedule and never run are on demand, a fixed
		// rate or a run every so many seconds is the interval.
		None = OnDemand,
		RunNever = OnDemand,
		RunAtStartup = AtStartup,
		FixedRate = Interval,
		RunSeconds = Interval,

		// Unit macro schedules the designer sets and reads that no schedule above stands for; they
		// are stored as their number like the others (the next free values), and the Jet engine
		// does not start a flowchart on them.
		FixedDelay = 5,
		RunMinutes = 6,
		RunOnce = 7,
		Weekly = 8
	}
}
