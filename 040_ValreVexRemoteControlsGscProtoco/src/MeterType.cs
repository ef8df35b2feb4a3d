namespace ValreVex.RemoteControls.Gsc.Protocol
{
	/// <summary>
	/// Meter input ranges with explicit wire values 0 to 3.
	/// </summary>
	public enum MeterType
	{
		ZeroToTen = 0,
		MinusFiveToPlusFive = 1,
		LinearToPower = 2,
		IndirectPower = 3
	}
}
