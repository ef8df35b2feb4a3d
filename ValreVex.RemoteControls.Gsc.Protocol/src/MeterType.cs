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
		IndirectPower = 3,
		// A channel switched off (the set files' default meter channel); its wire value is not
		// given anywhere in the code, so it takes the next one.
		Off = 4
	}
}
