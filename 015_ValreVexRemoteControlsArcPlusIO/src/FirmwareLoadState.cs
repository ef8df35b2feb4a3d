namespace ValreVex.RemoteControls.ArcPlus.IO
{
    public enum FirmwareLoadState
    {
        Loading,
        Complete,
        FileError,
        TcpError,
    }

}
