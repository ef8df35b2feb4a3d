namespace ValreVex.AutoPilot.Reports
{
	/// <summary>
	/// Units used by date filters and by telemetry row limits.
	/// </summary>
	public enum ReportTimeUnits
	{
		Minute,
		Hour,
		Day,
		Week,
        Month,
		Year,
		/// <summary>
		/// A count of readings rather than a span of time: the report wizard sets it for the
		/// telemetry summary, where one printed row takes that many readings.
		/// </summary>
		Samples,
		// The plural names the report wizard lists for the units above.
		Minutes = Minute,
		Hours = Hour,
		Days = Day,
		Weeks = Week,
		Months = Month,
		Years = Year
	}
}
