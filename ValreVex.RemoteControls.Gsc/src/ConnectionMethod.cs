/*
 * Declares the three ways a connection can be made: direct, TCP or dialup.
 */
namespace ValreVex.RemoteControls.Gsc
{
    public enum ConnectionMethod
    {
        Direct,
        Tcp,
        Dialup
    }
}
