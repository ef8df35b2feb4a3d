namespace ValreVex.AutoPilot.Jet
{
	/// <summary>
	/// This enum has one value per system. TargetSystems is the flags version.
	/// </summary>
	public enum FlowchartTargetSystem
	{
		JetNative,
		ArcPlusVersion2,
		ArcPlusVersion3,
		Gsc,
		ArcSolo
	}
}
