/*
 * Lets logging ask whether an object is ready and prepare it.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IDelayedLogging
    {
        bool ReadyToLog();
        void PrepareToLog();
    }
}
