/*
 * Real-time updates that can be switched on or off, plus a value refresh.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IRealTime
    {
        bool UpdatesEnabled { get; set; }
        void RefreshValue();
    }
}
