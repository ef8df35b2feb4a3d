/*
 * Event data pairing one PidValue with the ArcUnitNumber of the site it belongs to.
 */
using System;

using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class DataUpdateEventArgs : EventArgs
    {
        public PidValue PidValue { get; protected set; }

        public ArcUnitNumber SiteLetter { get; protected set; }

        /// <summary>
        /// Stores both arguments unchecked; afterwards only subclasses can reassign them, through
        /// the protected setters.
        /// </summary>
        public DataUpdateEventArgs(PidValue pidValue, ArcUnitNumber siteLetter)
        {
            this.PidValue = pidValue;
            this.SiteLetter = siteLetter;
        }
    }
}
