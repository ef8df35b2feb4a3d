using System;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Provides a state machine that communicates with a GSC site.
    /// </summary>
    public abstract class GscSiteStateMachineBase : GscResponseTimeStateMachineBase
    {
        /// <summary>
        /// The object representing the remote control site to communicate with.
        /// </summary>
        public GscSite MySite { get; protected set; }

        /// <summary>
        /// The site's current setting overrides ResponseTime for every send.
        /// </summary>
        protected override int MaxResponseTime 
        { 
            get 
            { 
                return MySite.MaxResponseTime; 
            } 
        }

        /// <summary>
        /// The site itself serves as the response-time source passed to the base constructor.
        /// </summary>
        protected GscSiteStateMachineBase(GscSite site, Type enumType)
            : base(site, site.Connection, enumType)
        {
            MySite = site;
        }
    }
}
