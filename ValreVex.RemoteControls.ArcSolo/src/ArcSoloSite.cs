/*
 * Connects to an ArcSolo site and sends it commands, choosing either a JSON (HTTP) or Redis
 * connection based on the active connection method. Connect, ConnectForAlarms and
 * ConnectForTcpOnly all go through RunConnect, which hooks Disconnected and starts a Connector.
 * The Connector reports back through HandleConnectionResult and Authorize. Raise and Lower pick a
 * path from SiteConnectionState, while the macro and alarm commands pick one from whether
 * Connection is null. When a command does not go over the connection, an 8-byte UDP datagram goes
 * to the first unit's poll port. Rescue-code calls open a temporary TCP-only connection when the
 * site is not already Connected.
 */
using System;
using System.Text;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.IO;
using System.Threading;
using System.Net.Sockets;
using ValreVex.RemoteControls.ArcSolo.IO;
using ValreVex.AutoPilot.Framework.Polling;
using System.Windows.Forms;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ArcSoloSite : ConnectableSiteBase<ConnectionSettings>, IUserConnectable, ISupportsAuthCode, IArcadiaSite
    {
        public INetwork MyNetwork;

        public override string ToString()
        {
            return NetworkName;
        }

        public string Username
        {
            get
            {
                return ActiveConnection.Username;
            }
        }

        public string Password
        {
            get
            {
                return ActiveConnection.Password;
            }
        }

        public override string NetworkName
        {
            get
            {
                return MyNetwork.NetworkName;
            }
        }
        public System.Version Version { get; set; }

        public override SiteConnectionState SiteConnectionState
        {
            get
            {
                return base.SiteConnectionState;
            }
            set
            {
                base.SiteConnectionState = value;
            }
        }

        public ArcSoloSite()
            : this(null)
        {
            PrimaryConnection = new ConnectionSettings();
        }

        readonly Version MinimumVersionForArcadia = new Version("1.0.39");

        public ArcSoloSite(INetwork myNetwork)
        {
            MyNetwork = myNetwork;

            PrimaryConnection = new ConnectionSettings();
        }

        /// <summary>
        /// Casts whatever the base holds to IJsonConnection, so both the JSON and Redis connections
        /// built in InitializeConnection are reached through this property.
        /// </summary>
        public IJsonConnection Connection
        {
            get
            {
                return (IJsonConnection)base.Connection;
            }
            set
            {
                base.Connection = value;
            }
        }

        /// <summary>
        /// Kept so CancelConnection can stop the attempt that RunConnect began; it stays null until
        /// the first connect.
        /// </summary>
        private Connector m_connector;

        public override void CancelConnection()
        {
            if (m_connector != null)
            {
                m_connector.Cancel();
            }
        }

        protected override void InitializeConnection()
        {
            // The switch reads ActiveConnection, but host and port always come from
            // PrimaryConnection. HTTP, and any method not listed, gets the JSON connection with
            // the username and password.
            switch (ActiveConnection.ConnectionMethod)
            {
                case ConnectionMethod.HTTP:
                default:
                    {
                        Connection = new ArcSoloJsonConnection(PrimaryConnection.HostName, PrimaryConnection.Port, this, Username, Password, false);
                        break;
                    }
                case ConnectionMethod.Redis:
                    {
                        Connection = new ArcSoloRedisConnection(PrimaryConnection.HostName, PrimaryConnection.Port, this, SerialNumber);
                        break;
                    }
            }
        }

        public override void Connect(ConnectionSettings settings)
        {
            // The base call runs first, before RunConnect reads Connection and ActiveConnection.
            base.Connect(settings);
            RunConnect();
        }

        public void ConnectForAlarms()
        {
            base.Connect(PrimaryConnection);
            RunConnect(ConnectionCause.DownloadAlarms);
        }

        public void ConnectForTcpOnly()
        {
            base.Connect(PrimaryConnection);
            RunConnect(ConnectionCause.TcpOnly);
        }

        private void RunConnect(ConnectionCause downloadAlarms)
        {
            // Set before RunConnect so the Connector created there receives this cause.
            ConnectionCause = downloadAlarms;
            RunConnect();
        }

        private void RunConnect()
        {
            ((IConnection)Connection).Disconnected += new EventHandler<DisconnectedEventArgs>(Connection_Disconnected);

            // Only the first unit's alarm list is cleared before each attempt.
            Units[0].AlarmList.Clear();

            m_connector = CreateConnector(ActiveConnection.Username, ActiveConnection.Password, ConnectionCause);
            m_connector.BeginConnect();
        }

        protected virtual Connector CreateConnector(string username, string password, ConnectionCause cause)
        {
            return new Connector(this, ActiveConnection.Username, ActiveConnection.Password, ConnectionCause);
        }

        #region ISupportsAuthCode Members

        public string SerialNumber { get; set; }
        public string ArcadiaAuthCode { get; set; }
        public string NocAuthCode { get; set; }
        public void WriteAuthCode(string authCode)
        {
        }

        public void RemoteConfigurationChanged()
        {
            OnConfigurationChanged();
        }

        public event EventHandler<AuthorizationRequiredEventArgs> AuthorizationRequired;
        public event EventHandler<RegisterArcadiaAuthCodeEventArgs> RegisterArcadiaAuthCode;

        internal void OnAuthorizationRequired(AuthorizationRequiredEventArgs e)
        {
            if (AuthorizationRequired != null) AuthorizationRequired(this, e);
        }

        public bool Authorize(string serialNumber, string authCode)
        {
            // The third argument is true only when this connect was started with
            // ConnectionCause.AuthorizeForArcadia. Subscribers answer by setting e.Authorized,
            // which becomes the return value.
            AuthorizationRequiredEventArgs e = new AuthorizationRequiredEventArgs(serialNumber, authCode, (ConnectionCause == ConnectionCause.AuthorizeForArcadia ));

            OnAuthorizationRequired(e);

            if (!e.Authorized)
            {
                return false;
            }

            return true;
        }

        #endregion

        private void Connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            try
            {
                ((IConnection)Connection).Disconnected -= new EventHandler<DisconnectedEventArgs>(Connection_Disconnected);

                DisconnectionCause = e.Cause;
                DisconnectionMessage = e.Message;
                SiteConnectionState = SiteConnectionState.NotConnected;

                Connection.Dispose();
            }
            catch (Exception)
            {
                // Swallow exception
            }
        }



        internal void HandleConnectionResult(SiteConnectionResult result, string message)
        {
            // On success polling starts before the state becomes Connected. The first unit's id is
            // then published with the serial number and both auth codes.
            if (result == ObjectModel.SiteConnectionResult.Success)
            {
                Connection.StartPolling();
                ConnectionTime = DateTime.Now;
                SiteConnectionState = SiteConnectionState.Connected;

                OnRegisterArcadiaAuthCode(new RegisterArcadiaAuthCodeEventArgs(SerialNumber, Units[0].UnitId.ToString(), ArcadiaAuthCode, NocAuthCode));
            }
            else
            {
                SiteConnectionState = SiteConnectionState.NotConnected;
                ((IConnection)Connection).Disconnected -= new EventHandler<DisconnectedEventArgs>(Connection_Disconnected);

                // A TcpOnlyConnect result ends the session as ConfigurationChanged and keeps the
                // earlier message. Every other failure is recorded as Abort with the given
                // message.
                if (result == ObjectModel.SiteConnectionResult.TcpOnlyConnect)
                {
                    DisconnectionCause = DisconnectCause.ConfigurationChanged;
                }
                else
                {
                    DisconnectionCause = DisconnectCause.Abort;
                    DisconnectionMessage = message;
                }
            }

            // Raised on both paths, after the state and cause are set, so listeners see the final
            // values.
            OnSiteConnectionResult(new SiteConnectionResultEventArgs(result, message));
        }

        private void OnRegisterArcadiaAuthCode(RegisterArcadiaAuthCodeEventArgs e)
        {
            if (RegisterArcadiaAuthCode != null)
            {
                RegisterArcadiaAuthCode(this, e);
            }
        }

        public void Raise(int Channel)
        {
            // In PollConnected state the command goes out as a UDP datagram; in any other state it
            // goes through Connection.
            if (SiteConnectionState == SiteConnectionState.PollConnected)
            {
                // The channel is cast to ushort, so its low 16 bits are sent in bytes 6-7.
                SendUdpCommand(CMD_RAISE, (ushort)Channel);
            }
            else
            {
                Connection.Raise(Channel);
            }
        }

        public void Lower(int Channel)
        {
            if (SiteConnectionState == SiteConnectionState.PollConnected)
            {
                SendUdpCommand(CMD_LOWER, (ushort)Channel);
            }
            else
            {
                Connection.Lower(Channel);
            }
        }

        /// <summary>
        /// Opens a new UDP client for each command, sends once to the host's poll port on the first
        /// unit, and closes the client. No reply is read.
        /// </summary>
        private void SendUdpCommand(byte messageType, ushort channel)
        {
            UdpClientAdapter udpSocket = new UdpClientAdapter();

            int pollPort = ((ISupportsPolling)Units[0]).PollPort;
            udpSocket.Connect(PrimaryConnection.HostName, pollPort);

            byte[] commandArray = GetUdpCommandArray(messageType, channel);
            udpSocket.Send(commandArray, commandArray.Length);

            udpSocket.Close();
        }

        const byte MSG_POLL_COMMAND = 0x03;
        const byte CMD_RAISE = 1;
        const byte CMD_LOWER = 2;
        const byte CMD_RUN_MACRO = 3;
        const byte CMD_STOP_MACRO = 4;
        const byte CMD_CLEAR_ALARM = 5;
        const byte CMD_CLEAR_ALL_ALARMS = 6;

        /// <summary>
        /// Layout: byte 0 is MSG_POLL_COMMAND, and bytes 1-4 are the first four bytes of
        /// BitConverter's encoding of PollPasswordHash in machine byte order. Byte 5 is the command
        /// and bytes 6-7 are the channel, low byte first. For example, channel 258 (0x0102) gives
        /// byte 6 = 0x02 and byte 7 = 0x01.
        /// </summary>
        private byte[] GetUdpCommandArray(byte type, ushort channel)
        {
            byte[] buffer = new byte[8];
            buffer[0] = MSG_POLL_COMMAND;
            Array.Copy(BitConverter.GetBytes(((ArcSoloBaseUnit)Units[0]).PollPasswordHash), 0, buffer, 1, 4);
            buffer[5] = type;
            buffer[6] = (byte)(channel & 0x00FF);
            buffer[7] = (byte)(channel >> 8);

            return buffer;
        }

        public void MacroStart(int channel)
        {
            // The macro and alarm commands use UDP only when Connection is null, unlike Raise and
            // Lower, which test the connection state.
            if (Connection != null)
            {
                Connection.StartMacro(channel);
            }
            else
            {
                SendUdpCommand(CMD_RUN_MACRO, (ushort)channel);
            }
        }

        public void MacroStop(int channel)
        {
            if (Connection != null)
            {
                Connection.StopMacro(channel);
            }
            else
            {
                SendUdpCommand(CMD_STOP_MACRO, (ushort)channel);
            }
        }

        public void ClearAlarm(ushort alarmId)
        {
            if (Connection != null)
            {
                Connection.ClearAlarm(alarmId);
            }
            else
            {
                SendUdpCommand(CMD_CLEAR_ALARM, alarmId);
            }
        }

        internal void ClearAllAlarms()
        {
            if (Connection != null)
            {
                Connection.ClearAllAlarms();
            }
            else
            {
                // Clear-all carries no alarm id, so bytes 6-7 are zero.
                SendUdpCommand(CMD_CLEAR_ALL_ALARMS, 0);
            }
        }

        public bool IsArcadiaSupported(out string message)
        {
            message = "Arcadia is supported.";
            return true;
        }

        public bool PromptForPassword { get; set; }

        /// <summary>
        /// When the site is not Connected, this starts a TCP-only connect and polls every
        /// millisecond while the state is Connecting. The loop ends as soon as the state is no
        /// longer Connecting. After 30 seconds it returns false. madeConnection tells callers to
        /// disconnect afterwards.
        /// </summary>
        private bool VerifyConnection(out bool madeConnection)
        {
            madeConnection = false;

            if (this.SiteConnectionState != SiteConnectionState.Connected)
            {
                ConnectForTcpOnly();
                DateTime timeout = DateTime.Now;
                while (this.SiteConnectionState == SiteConnectionState.Connecting)
                {
                    Thread.Sleep(1);
                    if (DateTime.Now - timeout > TimeSpan.FromSeconds(30))
                    {
                        return false;
                    }
                }

                madeConnection = true;
            }

            return true;
        }

        public bool SetAuthCode(PidParameter pid, string authCode)
        {
            // Any other pid returns false without touching the connection.
            if (PidParameter.SiteArcadiaAuthCode == pid)
            {
                return Connection.SetArcadiaAuthCode(authCode);
            }
            else if (PidParameter.SiteNocAuthCode == pid)
            {
                return Connection.SetNocAuthCode(authCode);
            }

            return false;
        }

        public void SetRescueCode(string current, string newRescueCode)
        {
            bool made;
            if (VerifyConnection(out made))
            {
                char GS = (char)(0x1f);
                // The current and new codes are sent as one string joined by the 0x1f character
                // held in GS.
                string setCommand = string.Format("{0}{1}{2}", current, GS, newRescueCode);

                if (!Connection.SetRescueCode(setCommand))
                {
                    MessageBox.Show("There was an error setting the Rescue Code to " + Units[0].UnitName);
                }

                // Only a connection opened by VerifyConnection is closed, so an existing session
                // stays up.
                if (made)
                {
                    Disconnect();
                }
            }
        }

        public void UseRescueCode(string current)
        {
            bool made;
            if (VerifyConnection(out made))
            {
                if (!Connection.UseRescueCode(current))
                {
                    MessageBox.Show("There was an error resetting the admin password on " + Units[0].UnitName);
                }

                if (made)
                {
                    Disconnect();
                }
            }
        }
    }
}
