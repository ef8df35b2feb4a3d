namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This interface declares that the unit can have it's configuration and channel data refreshed.
    /// If will trigger a full refresh and UI update.
    /// </summary>
    public interface IRefreshable
    {
        /// <summary>
        /// Invoke this method to refresh configuration, channel data, and UI state.
        /// </summary>
        void RequestRefresh();
    }
}
