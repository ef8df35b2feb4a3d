namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents thee enforced range for the meter.
	/// </summary>
	public enum MeterRange
	{
		/// <summary>
		/// Enforce a range between zero and five.
		/// </summary>
		ZeroToFive,
		/// <summary>
		/// Enforce a range between minus five and plus five.
		/// </summary>
		MinusFiveToPlusFive,
		/// <summary>
		/// Enforce a range between zero and ten.
		/// </summary>
		ZeroToTen,
		/// <summary>
		/// Enforce a range between minus ten and plus ten.
		/// </summary>
		MinusTenToPlusTen
	}
}
