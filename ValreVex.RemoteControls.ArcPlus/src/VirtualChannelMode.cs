/*
 * Virtual channel modes numbered zero to five; Normal, at zero, is the default.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum VirtualChannelMode
	{
		Normal,
		Virtual,
		PlusX,
		Settable,
		Arc16,
		Snmp
	}
}
