/*
 * Subscription target that holds one connectable site and is keyed by the site itself.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine {
    
    internal class SiteSubscription : ISubscriptionTarget {

        #region Properties ^^^^^
        
        public IUserConnectable Site { get; private set; }
        
        public Object Key {
            get { return Site; }
        }

        public bool DisconnectOnUnsubscribe { get; set; }

        #endregion

        #region Public Methods ^^^^^
        
        public SiteSubscription(IUserConnectable site) {
            Site = site;
        }
        
        public bool IsObsolete() {
            // The subscription counts as obsolete once the site is back to NotConnected.
            return Site.SiteConnectionState == SiteConnectionState.NotConnected;
        }

        public void Unsubscribe() {
            // Disconnects only when asked to; JetExecutive.Connect asks for this when it made the
            // connection itself instead of the connection manager.
            if (DisconnectOnUnsubscribe) {
                Site.Disconnect();
            }
        }

        #endregion
    }
}
