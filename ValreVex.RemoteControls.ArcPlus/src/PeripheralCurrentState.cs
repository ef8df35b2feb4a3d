/*
 * Peripheral states; NotInstalled, at zero, is the default value of the enum.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum PeripheralCurrentState
	{
		NotInstalled,
		Installed,
		Missing,
	}
}
