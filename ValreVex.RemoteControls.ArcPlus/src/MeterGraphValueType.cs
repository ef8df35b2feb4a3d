namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Specifies the value of the meter to represent in a trend graph.
	/// </summary>
	public enum MeterGraphValueType
	{
		/// <summary>
		/// The highest threshold.
		/// </summary>
		Critical,
		/// <summary>
		/// The second highest threshold.
		/// </summary>
		Warning,
		/// <summary>
		/// A specific value.
		/// </summary>
		Specific,
	}
}
