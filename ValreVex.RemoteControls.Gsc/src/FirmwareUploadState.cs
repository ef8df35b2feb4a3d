/*
 * Declares eleven ordered firmware-upload states, from OpenPort through logon, data transfer and
 * Reboot to UploadComplete.
 */
namespace ValreVex.RemoteControls.Gsc
{
    public enum FirmwareUploadState
    {
        OpenPort,
        FindLocalUnit,
        RequestEncryptionKey,
        LogOn,
        CheckPassword,
        InitializationMode,
        RequestSend,
        DataTransfer,
        Finish,
        Reboot,
        UploadComplete
    }
}
