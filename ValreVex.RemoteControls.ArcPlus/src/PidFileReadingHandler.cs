namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Called when a PID file is being read.
    /// </summary>
    public delegate void PidFileReadingHandler(string path, bool readDirty, byte[] blockIdFilter);
}
