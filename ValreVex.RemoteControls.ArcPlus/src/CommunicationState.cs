/*
 * Communication stages numbered in declared order, from Connecting at zero to Connected at three.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum CommunicationState
	{
		Connecting,
		VerifyingPassword,
		ReadingConfiguration,
		Connected
	}
}
