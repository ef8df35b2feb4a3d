/*
 * Declares the outcomes a firmware upload can end with: success, cancellation or one of five
 * failures.
 */
namespace ValreVex.RemoteControls.Gsc
{
    public enum FirmwareUploadResult
    {
        Success,
        Canceled,
        PortOpenFailed,
        InvalidPassword,
        AccessDenied,
        UploadError,
        ConnectionLost
    }
}
