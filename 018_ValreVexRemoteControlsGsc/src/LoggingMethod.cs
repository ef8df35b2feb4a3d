namespace ValreVex.RemoteControls.Gsc
{
    public enum LoggingMethod
    {
        Direct,
        Captures
    }
}
