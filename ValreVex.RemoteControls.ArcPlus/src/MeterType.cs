namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the type of meter.
	/// </summary>
	public enum MeterType
	{
		/// <summary>
		/// Meter type 'millivolt.'
		/// </summary>
		Millivolt,
		/// <summary>
		/// Meter type 'linear.'
		/// </summary>
		Linear,
		/// <summary>
		/// Meter type 'linear absolute.'
		/// </summary>
		LinearAbsolute,
		/// <summary>
		/// Meter type 'linear negative.'
		/// </summary>
		LinearNegative,
		/// <summary>
		/// Meter type 'degree.'
		/// </summary>
		Degree,
		/// <summary>
		/// Meter type 'indirect.'
		/// </summary>
		Indirect,
		/// <summary>
		/// Meter type 'power.'
		/// </summary>
		Power
	}
}
