/*
 * Enumerates connection results; Connected is zero and AccessDenied is seven, following
 * declaration order.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum ArcPlusConnectionResult
	{
		Connected,
		OpenPortFailed,
		BadPassword,
		CommunicationTimeout,
		Canceled,
		ConnectionDropped,
		ErrorDownloadingConfiguration,
		AccessDenied,
	}
}
