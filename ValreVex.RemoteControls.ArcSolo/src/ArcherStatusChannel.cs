/*
 * Adds an Inverted flag to the status channel; construction is otherwise passed through unchanged.
 */
using System;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ArcherStatusChannel : ArcSoloStatusChannel
    {
        public Boolean Inverted { get; set; }

        public ArcherStatusChannel(ArcSoloBaseUnit myUnit)
            : base(myUnit)
        {

        }
    }
}
