/*
 * Event data pairing a ushort local alias with a SiteListItemCollection; outside code can't change
 * either after the constructor sets them.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class SiteListReceivedEventArgs : EventArgs
    {
        public ushort LocalAlias { get; protected set; }

        public SiteListItemCollection SiteList { get; protected set; }

        public SiteListReceivedEventArgs(ushort localAlias, SiteListItemCollection siteList)
        {
            this.LocalAlias = localAlias;
            this.SiteList = siteList;
        }
    }
}
