namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the parity types.
	/// </summary>
	public enum Arc16Parity
	{
		/// <summary>
		/// No parity.
		/// </summary>
		None,
		/// <summary>
		/// Odd parity.
		/// </summary>
		Odd,
		/// <summary>
		/// Even parity.
		/// </summary>
		Even,
	}
}
