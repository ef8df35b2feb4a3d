/*
 * Declares the delegate shape for code that takes a response packet.
 */
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    public delegate void ResponseHandler(Packet packet);
}
