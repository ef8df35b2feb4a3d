namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the date format to display on emails sent by the unit.
	/// </summary>
	public enum DateFormat
	{
		/// <summary>
		/// First comes month, then day, then year.
		/// </summary>
		MMDDYY,
		/// <summary>
		/// First comes day, then month, then year.
		/// </summary>
		DDMMYY,
	}
}
