namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the stop bit values.
	/// </summary>
	public enum Arc16StopBits
	{
		/// <summary>
		/// Members take the implicit values 0, 1 and 2 in declaration order.
		/// </summary>
		One,
		OnePointFive,
		Two,
	}
}
