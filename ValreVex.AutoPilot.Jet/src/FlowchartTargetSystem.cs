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
		ArcSolo,

		// Other names the Jet designer uses for the systems above. A flowchart for AutoPilot
		// itself runs in the Jet engine; an ARC Plus macro takes absolute timing before firmware 3
		// and relative timing from it on, and the designer's two ARC Plus kinds (a unit's macro and
		// one restored from the library) are those two, so saving either goes to the unit; the
		// multi-site sampler is the GSC/VRC.
		JetGeneric = JetNative,
		AutoPilot = JetNative,
		ArcPlusAbsoluteTiming = ArcPlusVersion2,
		ArcPlusRelativeTiming = ArcPlusVersion3,
		ArcPlus = ArcPlusVersion2,
		ArcPlusLib = ArcPlusVersion3,
		ContinuousMonitor = ArcPlusVersion3,
		MultiSiteSampler = Gsc
	}
}
