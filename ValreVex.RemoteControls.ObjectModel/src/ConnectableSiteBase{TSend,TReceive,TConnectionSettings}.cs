using System;
using System.IO;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Abstract base class for all connectible sites.
    /// </summary>
    public abstract class ConnectableSiteBase<TSend, TReceive, TConnectionSettings> :
        RemoteControlSiteBase, IUserConnectable
        where TSend : IWritable
        where TConnectionSettings: IConnectionSettings
    {
        private delegate void DisconnectHandler();

        private TConnectionSettings m_originalConnection;
        public abstract void CancelConnection();

        protected ConnectableSiteBase()
        {
            ConnectToBackupAutomatically = true;
        }

        /// <summary>
        /// Occurs when an event occurs related to the current connection progress
        /// </summary>
        public event EventHandler<SiteConnectionProgressEventArgs> SiteConnectionProgress;

        /// <summary>
        /// Occurs when an event occurs related to the result of the current connection progress
        /// </summary>
        public event EventHandler<SiteConnectionResultEventArgs> SiteConnectionResult;

        /// <summary>
        /// Occurs when a request for site security level completes.
        /// </summary>
        public event EventHandler<SecurityLevelReadEventArgs> SecurityLevelRead;

        /// <summary>
        /// Raises the SiteConnectionProgress event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSiteConnectionProgress(SiteConnectionProgressEventArgs e)
        {
            if(SiteConnectionProgress != null)
                SiteConnectionProgress(this, e);
        }

        /// <summary>
        /// Raises the SiteConnectionResult event
        /// </summary>
        /// <param name="e"></param>
        protected void OnSiteConnectionResult(SiteConnectionResultEventArgs e)
        {
            if(SiteConnectionResult != null)
                SiteConnectionResult(this, e);
        }

        /// <summary>
        /// Raises the SecurityLevelRead event
        /// </summary>
        /// <param name="e"></param>
        protected void OnSecurityLevelRead(SecurityLevelReadEventArgs e)
        {
            if(SecurityLevelRead != null)
                SecurityLevelRead(this, e);
        }

        /// <summary>
        /// Gets the underlying connection
        /// </summary>
        public IConnection Connection { get; protected set; }

        /// <summary>
        /// Gets or sets the primary connection settings
        /// </summary>
        public TConnectionSettings PrimaryConnection { get; set; }

        /// <summary>
        /// Gets or sets the backup connection settings
        /// </summary>
        public TConnectionSettings BackupConnection { get; set; }

        /// <summary>
        /// Gets the settings relevant to the active connection
        /// </summary>
        public TConnectionSettings ActiveConnection { get; protected set; }

        public ConnectionCause ConnectionCause { get; set; }

        public DisconnectCause DisconnectionCause { get; set; }

        public string DisconnectionMessage { get; set; }

        /// <summary>
        /// Gets or sets whether the site should be (re)connected when
        /// an unforced disconnect has occurred.
        /// </summary>
        public bool KeepConnected { get; set; }

        /// <summary>
        /// Gets or sets whether the site should connect to the backup connection
        /// automatically after a primary connection failure.
        /// </summary>
        public bool ConnectToBackupAutomatically { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes after which the site should reconnect to its
        /// primary connection when connected to the backup.  If zero, no attempts are made
        /// to reconnect to the primary.
        /// </summary>
        public int RetryPrimaryInterval { get; set; }

        /// <summary>
        /// Gets whether a separate backup connection has been defined
        /// </summary>
        public bool BackupConnectionAvailable => BackupConnection != null;

        /// <summary>
        /// Gets a value indicating whether an attempt should be made to reconnect via the primary connection
        /// </summary>
        public bool RetryPrimaryDue
        {
            get
            {
                var retry = false;

                // While on the backup link, this measures from the time the connection was made.
                // With an interval of 15 and a connection at 10:00, a primary retry is due from
                // 10:15.
                if( UsingBackupConnection && RetryPrimaryInterval > 0 )
                {
                    var connectionDuration = DateTime.Now - ConnectionTime;
                    retry = connectionDuration.TotalMinutes >= RetryPrimaryInterval;
                }
                else if( KeepConnected &&
                         SiteConnectionState == SiteConnectionState.NotConnected )
                {
                    // When kept connected but down, a retry is due once 60 seconds have passed
                    // since the last attempt, whichever link it used.
                    var connectionDuration = DateTime.Now - ConnectionAttemptTime;
                    retry = connectionDuration.TotalMinutes >= new TimeSpan(0, 0, 60).TotalMinutes;
                }

                return retry;
            }
        }

        public bool UsingBackupConnection
        {
            get
            {
                // Without a backup, any active settings count as primary. An active connection
                // that differs from PrimaryConnection only counts as backup when a backup is
                // defined.
                if(ActiveConnection != null && BackupConnection != null)
                    return !ActiveConnection.Equals(PrimaryConnection);

                return false;
            }
        }

        /// <summary>
        /// Determines if the server thinks the remote site should initiate an
        /// automatic connection.To support unforced disconnect/reconnect.
        /// </summary>
        public bool AutomaticConnectionRequired
        {
            get
            {
                if(SiteConnectionState == SiteConnectionState.NotConnected)
                {
                    // The cause is reset as a side effect, so reading this property can change
                    // ConnectionCause.
                    if(KeepConnected)
                        if((DateTime.Now - ConnectionAttemptTime).TotalMinutes >= 1)
                        {
                            ConnectionCause = ConnectionCause.Uninitialized;
                            return true;
                        }

                    // An unforced drop falls back to the backup at most once per minute. That
                    // limit relies on ConnectionAttemptTimeBackup, which only ConnectBackup sets.
                    if(DisconnectionCause == DisconnectCause.Unforced
                       && BackupConnectionAvailable
                       && ConnectToBackupAutomatically)
                        if((DateTime.Now - ConnectionAttemptTimeBackup).TotalMinutes >= 1)
                            return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Initiates a connection
        /// </summary>
        public virtual void Connect()
        {
            Connect(ConnectionCause.User);
        }

        /// <summary>
        /// Disconnects the underlying connection
        /// </summary>
        public void Disconnect()
        {
            if(SiteConnectionState == SiteConnectionState.Connected)
            {
                // The state is set before the asynchronous disconnect starts, so a second call
                // finds it no longer Connected and does nothing.
                SiteConnectionState = SiteConnectionState.Disconnecting;

                var disconnectHandler = new DisconnectHandler(BeginRunDisconnect);
                // The callback calls EndInvoke on the same delegate to finish the asynchronous
                // call. Delegate BeginInvoke only runs on .NET Framework.
                disconnectHandler.BeginInvoke(result => ((DisconnectHandler) result.AsyncState).EndInvoke(result),
                                              disconnectHandler);

                // This is set after the asynchronous disconnect is queued, so BeginRunDisconnect
                // may run before the cause reads Forced.
                DisconnectionCause = DisconnectCause.Forced;
            }
        }

        protected virtual void BeginRunDisconnect()
        {
            // If there is no connection object, the state goes straight to NotConnected. If there
            // is one, this method never changes the state.
            if(Connection != null)
                try
                {
                    Connection.Disconnect();
                    Connection.Dispose();
                    // Connection is only cleared after Disconnect and Dispose both succeed. If
                    // either throws, the reference stays set.
                    Connection = null;
                }
                catch(IOException e)
                {
                    Console.WriteLine(e.Message);
                }
                catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            else
                SiteConnectionState = SiteConnectionState.NotConnected;
        }

        /// <summary>
        /// Gets the connection description. 
        /// Necessary until all connections have suitable ToString methods.
        /// </summary>
        /// <returns></returns>
        public virtual string GetConnectionDescription()
        {
            if(SiteConnectionState == SiteConnectionState.Connected)
                return Connection.ToString();
            else
                return "Not connected";
        }

        /// <summary>
        /// Saves the primary connection for later restoration, in case the primary connection
        /// fails.
        /// </summary>
        public void SaveOriginalConnection()
        {
            // This stores whatever is active at the moment, not necessarily PrimaryConnection.
            // Call it while the primary is active.
            m_originalConnection = ActiveConnection;
        }

        /// <summary>
        /// Restores the primary connection.
        /// </summary>
        public void RestoreOriginalConnection()
        {
            ActiveConnection = m_originalConnection;
        }

        /// <summary>
        /// Connects via the backup connection
        /// </summary>
        /// <param name="cause"></param>
        public void ConnectBackup(ConnectionCause cause)
        {
            // This is stamped before connecting so that AutomaticConnectionRequired waits a full
            // minute before the next automatic backup attempt.
            ConnectionAttemptTimeBackup = DateTime.Now;
            Connect(BackupConnection, cause);
        }

        /// <summary>
        /// Connects using the primary connection
        /// </summary>
        /// <param name="cause"></param>
        public void ConnectPrimary(ConnectionCause cause)
        {
            Connect(PrimaryConnection, cause);
        }

        public void Answer(IConnection connection)
        {
            if(SiteConnectionState != SiteConnectionState.Connected)
            {
                // An answer while already connected is ignored, and the existing connection is
                // kept.
                ConnectionCause = ConnectionCause.AnsweredCall;
                Connection = connection;
                SiteConnectionState = SiteConnectionState.Connected;
            }
        }

        protected virtual void InitializeConnection()
        {
        }

        /// <summary>
        /// Initiates a connection using the specified connection settings.
        /// </summary>
        /// <param name="settings"></param>
        public virtual void Connect(TConnectionSettings settings)
        {
            // ActiveConnection must be set before InitializeConnection, since overrides build the
            // connection from it.
            ActiveConnection = settings;
            InitializeConnection();
            SiteConnectionState = SiteConnectionState.Connecting;
            // This timestamp drives the one-minute retry checks in RetryPrimaryDue and
            // AutomaticConnectionRequired.
            ConnectionAttemptTime = DateTime.Now;
        }

        public void Connect(TConnectionSettings settings, ConnectionCause cause)
        {
            ConnectionCause = cause;
            Connect(settings);
        }

        /// <summary>
        /// Connects using the primary connection.
        /// </summary>
        /// <param name="cause"></param>
        public void Connect(ConnectionCause cause)
        {
            Connect(PrimaryConnection, cause);
        }

        public virtual void Reconnect()
        {
            // The first reconnect is recorded as ConnectionRecovery and any later one as
            // Reconnect. This lets repeated recovery be told apart from the first attempt.
            ConnectionCause = ConnectionCause == ConnectionCause.ConnectionRecovery || ConnectionCause == ConnectionCause.Reconnect
                ? ConnectionCause.Reconnect
                : ConnectionCause.ConnectionRecovery;

            // This reuses the active settings, so a site on the backup reconnects to the backup.
            Connect(ActiveConnection);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
                if(Connection != null)
                    Connection.Dispose();

            base.Dispose(disposing);
        }
    }
}
