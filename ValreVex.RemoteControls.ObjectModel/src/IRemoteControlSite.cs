using ValreVex.Core;
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A site with its units, its connection state and the events raised when its configuration
    /// changes.
    /// </summary>
    public interface IRemoteControlSite : IDisposable
    {
        /// <summary>
        /// Raised whenever the connection state of the site changes.
        /// </summary>
        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;
        /// <summary>
		/// Raised whenever the device indicates that the configuration of one or more units has changed.
		/// </summary>
		event EventHandler ConfigurationChanged;
        /// <summary>
		/// Raised whenever the site has determined that it needs to refresh its configuration.
		/// </summary>
		event EventHandler ConfigurationChanging;

        /// <summary>
        /// Thread-safe because units are changed by communication threads while the UI reads them.
        /// </summary>
        ThreadSafeCollection<IUnit> Units{ get; }

        /// <summary>
        /// The connection state of this site.
        /// </summary>
        SiteConnectionState SiteConnectionState { get; set; }

        /// <summary>
        /// Sends an active data request and blocks until it either succeeds or fails. Active data
        /// is defined as data pertaining to the outputs of units belonging to this site (channel data)
        /// as well as the name of the site and all units. It does not include anything that is static,
        /// such as unit IDs and connection type, which are loaded once when the site is created.
        /// </summary>
        /// <returns>True if the data request succeeded</returns>
        bool IsSiteGettingChannelData();

        /// <summary>
        /// ConnectionTime is when the site connected, and ConnectionAttemptTime is when the last
        /// attempt started.
        /// </summary>
        DateTime ConnectionTime { get; set; }
        DateTime ConnectionAttemptTime { get; set; }

        string NetworkName { get; set; }

        bool SiteConnectionStateChanging { get; }

        /// <summary>
        /// Checks whether a secure operation is allowed on a particular channel.
        /// </summary>
        bool IsOperationAllowed(SecureOperation operation, int channelNumber);

        bool IsOperationAllowed(SecureOperation operation);
    }
}
