namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Delegate for the GetBytes method common to many macro command types.
    /// </summary>
    /// <returns>The command value as an array of bytes.</returns>
    internal delegate byte[] GetBytesHandler();
}
