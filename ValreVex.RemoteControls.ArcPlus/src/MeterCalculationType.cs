namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the type of calculation to display.
	/// </summary>
	public enum MeterCalculationType
	{
		/// <summary>
		/// Display the current input.
		/// </summary>
		Normal,
		/// <summary>
		/// Display 15-minute average.
		/// </summary>
		Average,
		/// <summary>
		/// Display the lowest value over the course of 24 hours.
		/// </summary>
		Minimum,
		/// <summary>
		/// Display the highest value over the course of 24 hours.
		/// </summary>
		Maximum,
	}
}
