namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Indicates an orientation that can be left at its default.
	/// </summary>
	public enum DefaultableOrientation : int
	{
		/// <summary>
		/// Indicates to use the default orientation.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Indicates a horizontal orientation.
		/// </summary>
        Horizontal = 1,

		/// <summary>
		/// Indicates a vertical orientation.
		/// </summary>
        Vertical = 2,
	}
}
