namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// The aliases share values with Direct or Captures, so they compare equal, and ToString may
    /// return either name.
    /// </summary>
    public enum LoggingMethod
    {
        Direct,
        Captures,
        // Other versions' names: Coarse takes the current readings, DownloadCaptures and
        // VitaSnmp log the captures the unit takes (QuickLog takes one first).
        Coarse = Direct,
        DownloadCaptures = Captures,
        VitaSnmp = Captures,
    }
}
