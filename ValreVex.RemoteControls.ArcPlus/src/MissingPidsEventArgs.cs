/*
 * Event data holding a sequence of ArcParameter items, kept by reference, plus an Ignore flag that
 * any handler can set and that starts false.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class MissingPidsEventArgs : EventArgs
    {
        public IEnumerable<ArcParameter> Pids { get; protected set; }

        public bool Ignore { get; set; }
        
        public MissingPidsEventArgs(IEnumerable<ArcParameter> pids)
        {
            this.Pids = pids;
        }
    }
}
