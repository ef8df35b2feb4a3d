namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the sun calendar time type.
	/// </summary>
	public enum CalendarType
	{
		/// <summary>
		/// Gets the value of 'pre-sunrise.'
		/// </summary>
		PreSunrise,
		/// <summary>
		/// Gets the value of 'sunrise.'
		/// </summary>
		Sunrise,
		/// <summary>
		/// Gets the value of 'sunset.'
		/// </summary>
		Sunset,
		/// <summary>
		/// Gets the value of 'post-sunset.'
		/// </summary>
		PostSunset,
		/// <summary>
		/// Gets the value of 'user 1.'
		/// </summary>
		User1,
		/// <summary>
		/// Gets the value of 'user 2.'
		/// </summary>
		User2,
	}
}
