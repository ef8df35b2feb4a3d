/*
 * Time synchronisation: a sync call plus the time of the last sync.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsTimeSync
    {
        DateTime LastTimeSync { get; set; }
        void SynchronizeTime();
    }
}
