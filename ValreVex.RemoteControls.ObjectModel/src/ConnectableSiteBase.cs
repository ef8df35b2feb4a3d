using System;
using System.IO;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Base for sites that connect over a primary or backup connection. Derived classes supply the
    /// actual transport and must implement CancelConnection.
    /// </summary>
    public abstract class ConnectableSiteBase<TConnectionSettings> : RemoteControlSiteBase, IUserConnectable where TConnectionSettings : IConnectionSettings
    {
        #region Private fields ********************************************


        /// <summary>
        /// This is the connection that was in place when the site was last
        /// connected. We keep it around so that an automatic reconnect will
        /// work, even after a call is answered.
        /// </summary>
        private TConnectionSettings m_originalConnection;

        #endregion


        /// <summary>
        /// This is the IConnection object through which the site connects. You
        /// can use it to monitor the state of the connection, but don't
        /// call its connect or disconnect methods. Just use the connect and
        /// disconnect methods of the site. IConnection objects get
        /// created and disposed by the site automatically.
        /// </summary>
        public IConnection Connection { get; protected set; }


        #region Connection settings and status ****************************

        /// <summary>
        /// This is the preffered connection. Normally the site will connect
        /// using this connection.
        /// </summary>
        public TConnectionSettings PrimaryConnection { get; set; }


        /// <summary>
        /// Some remote control sites allow for a backup connection to be
        /// established. This is an alternate connection that would be used in
        /// the event that the primary connection is unavailable or stops
        /// working.
        /// </summary>
        public TConnectionSettings BackupConnection { get; set; }


        /// <summary>
        /// This is the connection with which the site is currently connected.
        /// If it's not connnected, then this is the connection that will be
        /// used when the site reconnects.
        /// </summary>
        /// <remarks>This probably won't be used very much outside of the
        /// object model, but it's there anyway.</remarks>
        public TConnectionSettings ActiveConnection { get; protected set; }


        /// <summary>
        /// When a site is attempted to be connected the connection cause is set 
        /// before the actual connect.  This allows the site to know how it was 
        /// connected.
        /// </summary>
        public ConnectionCause ConnectionCause { get; set; }


        #endregion


        /// <summary>
        /// Backup fallback is on by default. It only takes effect when BackupConnection is not
        /// null.
        /// </summary>
        protected ConnectableSiteBase()
        {
            ConnectToBackupAutomatically = true;
        }


        #region Events ****************************************************

        /// <summary>
        /// It fires while a site is connecting. Se the Connect() method for a
        /// more detailed description. The ConnectionProgressEventArgs object
        /// that gets sent will contain a string which is a description of the
        /// current step being performed, and a number between 0 and 1 which
        /// describes a percentage complete of the entire operation. Some
        /// connection types don't have a way of communicating this progress,
        /// and the number will just be a 0.
        /// </summary>
        public event EventHandler<SiteConnectionProgressEventArgs> SiteConnectionProgress;


        /// <summary>
        /// This fires after a connection attempt has succeeded or faield.
        /// If it fails, the reason will be included.
        /// </summary>
        public event EventHandler<SiteConnectionResultEventArgs> SiteConnectionResult;


        /// <summary>
        /// This event fires after the security level has been read from the
        /// remote site. If the security level is too high, the operator can
        /// cancel the connection. 
        /// </summary>
        public event EventHandler<SecurityLevelReadEventArgs> SecurityLevelRead;


        /// <summary>
        /// These wrappers test the event for null and then invoke it. A handler that throws
        /// propagates out of the caller.
        /// </summary>
        protected virtual void OnSiteConnectionProgress(SiteConnectionProgressEventArgs e)
        {
            if (SiteConnectionProgress != null)
                SiteConnectionProgress(this, e);
        }


        protected void OnSiteConnectionResult(SiteConnectionResultEventArgs e)
        {
            if (SiteConnectionResult != null)
                SiteConnectionResult(this, e);
        }


        protected void OnSecurityLevelRead(SecurityLevelReadEventArgs e)
        {
            if (SecurityLevelRead != null)
                SecurityLevelRead(this, e);
        }



        #endregion


        #region Connection and disconnection ******************************

        /// <summary>
        /// This KeepConnected setting specifies whether this site should
        /// try to reconnect automatically if it is disconnected suddenly. If the site is
        /// disconnected normally, then it will not try to reconnect, even if
        /// this value is set to true. Turning it off while the site is
        /// connected by an automatic connection disconnects the site.
        /// </summary>
        private bool m_KeepConnected;
        /// <summary>
        /// Setting false while connected by an automatic connection disconnects at once. Setting
        /// true never connects by itself; AutomaticConnectionRequired reports the need instead.
        /// </summary>
        public bool KeepConnected
        {
            get
            {
                return m_KeepConnected;
            }
            set
            {
                m_KeepConnected = value;

                if (SiteConnectionState == SiteConnectionState.Connected)
                {
                    if (ConnectionCause == ConnectionCause.AutomaticConnection)
                    {
                        if (!m_KeepConnected)
                            Disconnect();
                    }
                }
            }
        }


        /// <summary>
        /// This specifies whether the site should try to connect via the
        /// BackupConnection if it can't connect via the PrimaryConnection. If
        /// no backup connection exists, then this property doesn't mean
        /// anything and will be ignored.
        /// </summary>
        public bool ConnectToBackupAutomatically { get; set; }


        /// <summary>
        /// If the unit is connected on the backup connection, this is the
        /// time in minutes that the site will wait before retrying the
        /// primary connection.
        /// </summary>
        public int RetryPrimaryInterval { get; set; }


        /// <summary>
        /// This will be true if the site contains a backup connection. This
        /// allows for the site to automatically reconnect on the backup
        /// connection if the primary connection fails.
        /// </summary>
        public bool BackupConnectionAvailable
        {
            get
            {
                return (BackupConnection != null);
            }
        }


        /// <summary>
        /// This is part of a automatic connection. This will be true
        /// if the primary connection should be retried, regardless of whether
        /// the site is connected on the primary or backup connection.
        /// This property is not used if you don't have a backup connection.    
        /// </summary>
        public bool RetryPrimaryDue
        {

            get
            {
                bool retryPrimary = false;

                // A RetryPrimaryInterval of zero or less disables retrying the primary while on
                // backup. For example, with an interval of 5, the primary is due 5 minutes after
                // ConnectionTime.
                if (UsingBackupConnection && (RetryPrimaryInterval > 0))
                {
                    TimeSpan ElapsedTime = DateTime.Now - (ConnectionTime);
                    retryPrimary = (ElapsedTime.TotalMinutes >= RetryPrimaryInterval);
                }
                else if (KeepConnected && SiteConnectionState == SiteConnectionState.NotConnected)
                {
                    TimeSpan ElapsedTime = DateTime.Now - (ConnectionAttemptTime);
                    // This compares against a fixed one minute (60 seconds is 1.0 minute), so
                    // while not connected a retry is due once a minute after the last attempt.
                    retryPrimary = (ElapsedTime.TotalMinutes >= (new TimeSpan(0, 0, 60)).TotalMinutes);
                }
                return retryPrimary;
            }
        }


        /// <summary>
        /// This is true if the site is connecting on the backup connection.
        /// If no backup connection is established, then it is always false,
        /// even if connected.
        /// </summary>
        public bool UsingBackupConnection
        {
            get
            {
                // Equality uses the settings type's Equals. With a null PrimaryConnection, any
                // non-null ActiveConnection counts as backup.
                if ((ActiveConnection != null) && (BackupConnection != null))
                    return (!ActiveConnection.Equals(PrimaryConnection));
                else
                    return false;
            }
        }


        /// <summary>
        /// True if this site is substantially disconnected and may be
        /// required to reconnect.
        /// </summary>
        public bool AutomaticConnectionRequired
        {
            get
            {
                // PollConnected is treated like not connected here, so a polled site can still ask
                // for a full reconnect.
                if ((SiteConnectionState == SiteConnectionState.NotConnected || SiteConnectionState == SiteConnectionState.PollConnected))
                {
                    if (KeepConnected)
                    {
                        // try to reconnect immediately if
                        // the site is not connected
                        if ((DateTime.Now - ConnectionAttemptTime).TotalMinutes >= 1)
                        {
                            // This getter has a side effect: it resets ConnectionCause whenever it
                            // returns true on the KeepConnected path.
                            ConnectionCause = ConnectionCause.Uninitialized;
                            return true;
                        }
                    }
                    // The backup path is throttled separately through ConnectionAttemptTimeBackup,
                    // which only ConnectBackup sets.
                    if ((DisconnectionCause == DisconnectCause.Abnormal) &&
                            BackupConnectionAvailable &&
                            ConnectToBackupAutomatically)
                    {
                        // try to reconnect to the backup connection
                        // only once per minute...
                        if ((DateTime.Now - ConnectionAttemptTimeBackup).TotalMinutes >= 1)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }


        /// <summary>
        /// This tells why the site was disconnected... if abnormally, then
        /// the site may try to reconnect automatically. You as the
        /// implementer are responsible for detecting the cause of
        /// disconnection on your IConnection object and modifying this
        /// property accordingly to enable automatic reconnection when
        /// appropriate. You should change this value to Abnormal as soon as
        /// you know that the site's connection was closed unexpectedly.
        /// </summary>
        public DisconnectCause DisconnectionCause { get; set; }


        /// <summary>
        /// This is a message describing the disconnection. It is normally an
        /// empty string, in which case there is no disconnection message.
        /// It's just so that if one of the observers wants to, they can
        /// display this message.
        /// </summary>
        public string DisconnectionMessage { get; set; }


        /// <summary>
        /// This connects the site on its primary connection at the user's
        /// request.
        /// </summary>
        public virtual void Connect()
        {
            Connect(ConnectionCause.User);
        }


        /// <summary>
        /// This disconnects the site, if it is connected. The actual
        /// disconnection runs asynchronously in BeginRunDisconnect().
        /// </summary>
        public void Disconnect()
        {
            // Only a Connected site is disconnected. Calls while Connecting, Disconnecting or
            // PollConnected do nothing.
            if (SiteConnectionState == SiteConnectionState.Connected)
            {
                // The state is set to Disconnecting before the asynchronous work starts, so a
                // second Disconnect call returns without queuing another disconnect.
                SiteConnectionState = SiteConnectionState.Disconnecting;

                DisconnectHandler handler = new DisconnectHandler(BeginRunDisconnect);
                // Delegate BeginInvoke runs BeginRunDisconnect on a thread-pool thread. The
                // callback calls EndInvoke so the async call completes. This pattern requires .NET
                // Framework; it is unsupported on .NET Core.
                handler.BeginInvoke(result => ((DisconnectHandler)result.AsyncState).EndInvoke(result), handler);

                // The cause is marked Normal right after queuing, so AutomaticConnectionRequired
                // does not try the backup after a user disconnect.
                DisconnectionCause = DisconnectCause.Normal;
            }
        }


        /// <summary>
        /// This closes and disposes the connection. If there is no
        /// connection, the site is simply marked as not connected.
        /// </summary>
        protected virtual void BeginRunDisconnect()
        {
            // When a connection exists, the site state is not changed here. The NotConnected
            // transition is then left to whatever reacts to the connection closing.
            if (Connection != null)
            {
                try
                {
                    Connection.Disconnect();
                    Connection.Dispose();
                    Connection = null;
                }
                catch (IOException ex)
                {
                    // Exceptions from Disconnect or Dispose are only written to the console. If
                    // one is thrown, Connection keeps its old reference.
                    Console.WriteLine(ex.Message);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            else
            {
                SiteConnectionState = SiteConnectionState.NotConnected;
            }
        }


        /// <summary>
        /// This returns a description of the current connection.
        /// </summary>
        public virtual string GetConnectionDescription()
        {
            // Connection is assumed non-null whenever the state is Connected. Answer may set it to
            // whatever was passed.
            if (SiteConnectionState == SiteConnectionState.Connected)
                return Connection.ToString();

            return "Not connected";
        }


        /// <summary>
        /// Saves and restores the settings around an answered call, so Reconnect goes back to the
        /// settings the site itself used.
        /// </summary>
        public void SaveOriginalConnection()
        {
            m_originalConnection = ActiveConnection;
        }


        public void RestoreOriginalConnection()
        {
            ActiveConnection = m_originalConnection;
        }


        public void ConnectBackup(ConnectionCause cause)
        {
            // The backup attempt time is stamped before connecting, so the once-a-minute backup
            // throttle counts from the attempt, not from its result.
            ConnectionAttemptTimeBackup = DateTime.Now;
            this.Connect(BackupConnection, cause);
        }


        public void ConnectPrimary(ConnectionCause cause)
        {
            this.Connect(PrimaryConnection, cause);
        }


        public void Answer(IConnection connection)
        {
            // An incoming call is ignored if the site is already connected; the passed connection
            // is then neither stored nor disposed here.
            if (SiteConnectionState != SiteConnectionState.Connected)
            {
                ConnectionCause = ConnectionCause.AnsweredCall;

                this.Connection = connection;

                SiteConnectionState = SiteConnectionState.Connected;
            }
        }


        /// <summary>
        /// This is called by the Connect method just before the actual
        /// connection is made. In derived objects, this allows them to do
        /// whatever initializing of the connection needs to be done before the
        /// site is connected. 
        /// </summary>
        protected virtual void InitializeConnection()
        {
        }


        /// <summary>
        /// This establishes a connection with the remote site, whether control
        /// or monitor using whatever settings were configured in a prior call
        /// to Connect(T settings). The actual transport medium used may be an
        /// IP connection, RAS modem connection, Serial modem connection, etc.
        /// Everything necessary to accomplish the connection is abstracted
        /// by the T object and the IConnection object associated with it.
        /// <para>
        /// This method firest the SiteConnectionProgress event with progress
        /// messages and progress percetages. Some connection types don't have
        /// a way to communicate these, so the string will only sometimes be a
        /// description of the current operation. And the progress will only
        /// sometimes be anything other than zero. It is entirely depended upon
        /// the implemntation of the IConnection object engaged in this Connect
        /// operation.
        /// </para>
        /// </summary>
        public virtual void Connect(TConnectionSettings settings)
        {
            // The order matters: ActiveConnection must be set before InitializeConnection so
            // overrides see the chosen settings. ConnectionAttemptTime is stamped last and drives
            // the one-minute retry checks.
            ActiveConnection = settings;

            InitializeConnection();

            SiteConnectionState = SiteConnectionState.Connecting;
            ConnectionAttemptTime = DateTime.Now;
        }


        public void Connect(TConnectionSettings settings, ConnectionCause cause)
        {
            this.ConnectionCause = cause;
            this.Connect(settings);
        }


        public void Connect(ConnectionCause cause)
        {
            Connect(PrimaryConnection, cause);
        }


        /// <summary>
        /// This method gets called when the object model is ready to do an
        /// automatic reconnection. Derived objects should just call Connect
        /// with the last connection parameters; there's usually nothing
        /// special that needs to happen in a reconnect, however this virtual
        /// method is provided if there is. In derived sites that use modems,
        /// for example, this method may re-init the dial string.
        /// </summary>
        public virtual void Reconnect()
        {
            // The first recovery attempt is tagged ConnectionRecovery, and every later one is
            // tagged Reconnect.
            if (this.ConnectionCause == ConnectionCause.ConnectionRecovery || this.ConnectionCause == ConnectionCause.Reconnect)
            {
                this.ConnectionCause = ConnectionCause.Reconnect;
            }
            else
            {
                this.ConnectionCause = ConnectionCause.ConnectionRecovery;
            }

            // Reconnect uses ActiveConnection, which may be the backup, or the settings restored
            // by RestoreOriginalConnection.
            this.Connect(ActiveConnection);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the connection is disposed. The reference is kept, and no disconnect call
                // is made first.
                if (Connection != null)
                {
                    Connection.Dispose();

                }
            }

            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// This cancels a pending connection.  Site's connection method needs to launch 
        /// a separate thread to connect and must return.  Then it can be cancelled.
        /// </summary>
        public abstract void CancelConnection();


        private delegate void DisconnectHandler();
    }

}
