/*
 * Picks a connection method: HTTP (0) or Redis (1).
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    public enum ConnectionMethod : int
    {
        HTTP,
        Redis
    }
}
