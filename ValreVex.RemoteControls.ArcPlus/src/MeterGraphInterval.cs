namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// The interval of measurement.
	/// </summary>
	public enum MeterGraphInterval
	{
		/// <summary>
		/// An interval of one minute.
		/// </summary>
		Minute,
		/// <summary>
		/// An interval of one hour.
		/// </summary>
		Hour,
	}
}
