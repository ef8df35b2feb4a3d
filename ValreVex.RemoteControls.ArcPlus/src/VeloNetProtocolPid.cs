using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// The VeloNet setup PIDs that the connector reads with the channel settings when the firmware
	/// has them. Their device codes are not in the sources: numbered from 0x7200, apart from the
	/// PidParameter names added at 0x7000 and 0x7100.
	/// </summary>
	public static class VeloNetProtocolPid
	{
		public const PidParameter VeloNetAnnunciatorSetup = (PidParameter)0x7200;
		public const PidParameter VeloNetSoft1Setup = (PidParameter)0x7201;
		public const PidParameter VeloNetSoft2Setup = (PidParameter)0x7202;
	}
}
