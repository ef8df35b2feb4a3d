/*
 * Declares the outcomes an alias write can end with: success, cancellation, or one of five failure
 * kinds.
 */
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    public enum AliasWriterResult
    {
        Success,
        Canceled,
        PortOpenFailed,
        InvalidPassword,
        AccessDenied,
        ConnectionLost,
        Timeout
    }
}
