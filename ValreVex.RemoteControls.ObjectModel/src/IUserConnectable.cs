using ValreVex.Core;
using ValreVex.Core.IO;
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A site that a user can connect to, with automatic fallback to a backup connection.
    /// </summary>
    public interface IUserConnectable : IRemoteControlSite, IDisposable
    {
        bool ConnectToBackupAutomatically { get; set; }
        bool KeepConnected { get; set; }
        /// <summary>
        /// The cause of the current connection
        /// </summary>
        ConnectionCause ConnectionCause { get; set; }
        /// <summary>
        /// The cause of the last disconnection
        /// </summary>
        DisconnectCause DisconnectionCause { get; set; }
        /// <summary>
        /// Optionally provides insight into the last disconnection
        /// </summary>
        string DisconnectionMessage { get; set; }
        /// <summary>
        /// True if a backup connection is available, false otherwise.
        /// </summary>
        bool BackupConnectionAvailable { get; }
        /// <summary>
        /// Indicates wether retryPrimaryInterval has expired or not.
        /// </summary>
        bool RetryPrimaryDue { get; }
        bool UsingBackupConnection { get; }
        IConnection Connection { get; }
        /// <summary>
        /// RetryPrimaryInterval controls when RetryPrimaryDue becomes true while the backup
        /// connection is in use.
        /// </summary>
        int RetryPrimaryInterval { get; set; }
        void Connect();
        void Connect(ConnectionCause cause);
        void ConnectBackup(ConnectionCause cause);
        void ConnectPrimary(ConnectionCause cause);
        void Disconnect();
        string GetConnectionDescription();
        void CancelConnection(); //allow user to cancel the connection automation.
        void Reconnect();
        /// <summary>
        /// RestoreOriginalConnection restores the connection saved by SaveOriginalConnection.
        /// </summary>
        void RestoreOriginalConnection();
        void SaveOriginalConnection();
        void Answer(IConnection connection);
        /// <summary>
        /// Should automatic connections be allowed
        /// </summary>
        bool AutomaticConnectionRequired { get; }
        event EventHandler<SiteConnectionProgressEventArgs> SiteConnectionProgress;
        event EventHandler<SiteConnectionResultEventArgs> SiteConnectionResult;
        /// <summary>
        /// Raised whenever a security level change is read from the unit.
        /// </summary>
        event EventHandler<SecurityLevelReadEventArgs> SecurityLevelRead;
    }
}
