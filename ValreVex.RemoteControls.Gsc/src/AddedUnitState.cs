/*
 * Declares seven named states, from QueryUnitStatus to Connected, for a unit that has been added.
 */
namespace ValreVex.RemoteControls.Gsc
{
    public enum AddedUnitState
    {
        QueryUnitStatus,
        QueryMacroStatus,
        TakeCapture,
        QueryModemVersion,
        DirectoryListing,
        DownloadConfiguration,
        Connected
    }
}
