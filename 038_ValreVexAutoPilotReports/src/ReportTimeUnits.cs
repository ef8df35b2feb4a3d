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
		Year
	}
}
