using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.IO
{
    /// <summary>
    /// A connection to an ARC Solo family unit over its web interface: every request is an HTTP(S)
    /// GET of a JSON file from the unit (or a POST of one setting), made with the unit's user name
    /// and password. Once connected, StartPolling reads the unit's AutoPilot data once a second and
    /// reads the configuration, alarms and events again whenever the unit reports that they
    /// changed (see the subclasses' ProcessInfoData).
    /// </summary>
    /// <typeparam name="TConfig">The unit's configuration (Config.json).</typeparam>
    /// <typeparam name="TInfo">The data the unit reports on each poll (AutoPilot.json).</typeparam>
    public abstract class JsonConnectionBase<TConfig, TInfo> : IJsonConnection
        where TConfig : class
        where TInfo : class
    {
        private const int RequestTimeoutMs = 5000;
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan ReceiveTimeout = TimeSpan.FromSeconds(30);

        protected ArcSoloSite m_Site;

        private readonly string m_host;
        private readonly int m_port;
        private readonly string m_username;
        private readonly string m_password;
        private readonly bool m_useSsl;
        private SimpleTimer m_pollTimer;
        private ConnectionState m_state;
        private int m_polling;

        protected JsonConnectionBase(string host, int port, ArcSoloSite site, string username, string password, bool useSsl)
        {
            m_host = host;
            m_port = port;
            m_Site = site;
            m_username = username;
            m_password = password;
            m_useSsl = useSsl;
        }

        public event EventHandler<PacketEventArgs<ArcSoloResponse>> PacketReceived;
        public event EventHandler<DisconnectedEventArgs> Disconnected;
        public event EventHandler ConnectionStateChanged;
        public event EventHandler<PacketEventArgs<object>> PacketSent;
        public event EventHandler<BadPacketEventArgs> BadPacketReceived;

        #region Metrics

        public long BytesSent { get; set; }
        public long BytesReceived { get; set; }
        public long PacketsSent { get; set; }
        public long PacketsReceived { get; set; }
        public DateTime LastSend { get; set; }
        public DateTime LastReceive { get; set; }
        public long BadPacketsReceived { get; set; }
        public long BadBytesReceived { get; set; }

        #endregion

        /// <summary>
        /// The unit's last reported configuration, alarm and event times; a change makes the poll
        /// read the configuration, alarms or events again.
        /// </summary>
        public uint ConfigDateTime { get; set; }
        public uint AlarmDateTime { get; set; }
        public uint EventDateTime { get; set; }

        public ConnectionState State
        {
            get { return m_state; }
            set
            {
                if (m_state != value)
                {
                    m_state = value;
                    ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool WaitingForResponse { get; private set; }

        public IPEndPoint MyIPEndPoint { get; private set; }

        /// <summary>
        /// Set by Authenticate from the permission the unit gives the user: 1 operator, 2 administrator.
        /// </summary>
        public bool IsAdmin { get; private set; }
        public bool IsOperator { get; private set; }

        #region Connection

        /// <summary>
        /// Opens (and closes) a TCP connection to the unit's web port to learn that it answers.
        /// </summary>
        public ConnectionResult Connect()
        {
            State = ConnectionState.Connecting;
            ConnectionResult result;
            try
            {
                IPAddress address;
                if (!IPAddress.TryParse(m_host, out address))
                {
                    address = Dns.GetHostAddresses(m_host)[0];
                }
                using (var client = new TcpClient(address.AddressFamily))
                {
                    IAsyncResult pending = client.BeginConnect(address, m_port, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(RequestTimeoutMs))
                    {
                        result = ConnectionResult.TcpTimeout;
                    }
                    else
                    {
                        client.EndConnect(pending);
                        MyIPEndPoint = new IPEndPoint(address, m_port);
                        result = ConnectionResult.Connected;
                    }
                }
            }
            catch (SocketException ex)
            {
                switch (ex.SocketErrorCode)
                {
                    case SocketError.ConnectionRefused: result = ConnectionResult.Refused; break;
                    case SocketError.HostNotFound: result = ConnectionResult.HostNotFound; break;
                    case SocketError.HostUnreachable: result = ConnectionResult.HostUnreachable; break;
                    case SocketError.NetworkUnreachable: result = ConnectionResult.NetworkUnreachable; break;
                    case SocketError.TimedOut: result = ConnectionResult.TcpTimeout; break;
                    default: result = ConnectionResult.TcpError; break;
                }
            }
            catch (ArgumentException)
            {
                result = ConnectionResult.InvalidHostName;
            }

            State = result == ConnectionResult.Connected ? ConnectionState.Connected : ConnectionState.NotConnected;
            return result;
        }

        public virtual void Disconnect()
        {
            if (m_pollTimer != null)
            {
                m_pollTimer.Dispose();
                m_pollTimer = null;
            }
            if (State != ConnectionState.NotConnected)
            {
                State = ConnectionState.NotConnected;
                Disconnected?.Invoke(this, new DisconnectedEventArgs(DisconnectCause.Local, ""));
            }
        }

        public virtual void Dispose()
        {
            Disconnect();
        }

        public void ForceLostConnection(string message)
        {
            ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, "{0}: {1}", m_Site, message);
            Disconnect();
        }

        /// <summary>
        /// The web interface takes settings, not packets: a packet's bytes are posted as they are.
        /// </summary>
        public void SendPacket(IWritable packet)
        {
            Post(Encoding.UTF8.GetString(packet.GetBytes()));
            PacketSent?.Invoke(this, new PacketEventArgs<object>(packet, 0, DateTime.Now));
        }

        #endregion

        #region HTTP

        /// <summary>
        /// A request for one file of the unit's web interface with the connection's credentials.
        /// </summary>
        protected HttpWebRequest GetHttpRequest(string fileName)
        {
            return GetHttpRequest(fileName, m_username, m_password);
        }

        protected HttpWebRequest GetHttpRequest(string fileName, string username, string password)
        {
            var uri = new UriBuilder(m_useSsl ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, m_host, m_port, fileName).Uri;
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = RequestTimeoutMs;
            request.ReadWriteTimeout = RequestTimeoutMs;
            request.KeepAlive = false;
            if (!string.IsNullOrEmpty(username))
            {
                request.Credentials = new NetworkCredential(username, password ?? "");
                request.PreAuthenticate = true;
            }
            return request;
        }

        /// <summary>
        /// Reads one JSON file of the unit; null (and counted as a bad packet) when it can't be
        /// read or parsed.
        /// </summary>
        protected T GetJson<T>(string fileName) where T : class
        {
            WaitingForResponse = true;
            LastSend = DateTime.Now;
            PacketsSent++;
            try
            {
                using (var response = (HttpWebResponse)GetHttpRequest(fileName).GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    var body = new MemoryStream();
                    stream.CopyTo(body);
                    BytesReceived += body.Length;
                    body.Position = 0;
                    var result = (T)new DataContractJsonSerializer(typeof(T)).ReadObject(body);
                    LastReceive = DateTime.Now;
                    PacketsReceived++;
                    return result;
                }
            }
            catch (WebException ex)
            {
                ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, "{0}: {1} {2}", m_Site, fileName, ex.Message);
                return null;
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                BadPacketsReceived++;
                BadPacketReceived?.Invoke(this, new BadPacketEventArgs(new byte[0], DateTime.Now));
                ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, "{0}: {1} {2}", m_Site, fileName, ex.Message);
                return null;
            }
            finally
            {
                WaitingForResponse = false;
            }
        }

        /// <summary>
        /// Posts one "Name=value" setting (or command) to the unit.
        /// </summary>
        protected bool SendCommand(string command)
        {
            return Post(command);
        }

        private bool Post(string body)
        {
            try
            {
                HttpWebRequest request = GetHttpRequest("Set.json");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                BytesSent += data.Length;
                PacketsSent++;
                LastSend = DateTime.Now;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    LastReceive = DateTime.Now;
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException ex)
            {
                ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, "{0}: {1} {2}", m_Site, body, ex.Message);
                return false;
            }
        }

        #endregion

        #region Reading the unit

        /// <summary>
        /// Logs in: the unit answers Auth.json only for a known user, with that user's permission.
        /// </summary>
        public bool Authenticate()
        {
            AuthJson auth = GetJson<AuthJson>("Auth.json");
            if (auth == null)
            {
                return false;
            }
            IsOperator = auth.Permission >= 1;
            IsAdmin = auth.Permission >= 2;
            return true;
        }

        /// <summary>
        /// The unit's location names it (saved as the unit's SiteName).
        /// </summary>
        public bool GetInfo()
        {
            InfoJson info = GetJson<InfoJson>("Info.json");
            if (info == null)
            {
                return false;
            }
            // The unit's name is saved with its network (as SiteName), so it shows before the next connection.
            if (m_Site.Units[0].UnitName != info.Location)
            {
                m_Site.Units[0].UnitName = info.Location;
                ValreVex.AutoPilot.Framework.SiteManager.BeginSave();
            }
            return true;
        }

        public bool GetValues()
        {
            ValuesJson values = GetJson<ValuesJson>("Values.json");
            if (values == null)
            {
                return false;
            }
            IUnit unit = m_Site.Units[0];
            for (int i = 0; values.Meters != null && i < values.Meters.Count && i < unit.MeterChannels.Count; i++)
            {
                (unit.MeterChannels[i] as ArcSoloMeterChannel)?.UpdateValue(values.Meters[i]);
            }
            for (int i = 0; values.Status != null && i < values.Status.Count && i < unit.StatusChannels.Count; i++)
            {
                (unit.StatusChannels[i] as ArcSoloStatusChannel)?.UpdateStatus(values.Status[i]);
            }
            for (int i = 0; values.Commands != null && i < values.Commands.Count && i < unit.CommandChannels.Count; i++)
            {
                CommandRelayState state;
                if (Enum.TryParse(values.Commands[i], true, out state))
                {
                    (unit.CommandChannels[i] as ArcSoloCommandChannel)?.UpdateCommand(state);
                }
            }
            return true;
        }

        public bool GetJetData()
        {
            return GetJson<JetDataCfg>("JetData.json") != null;
        }

        public bool GetJetMessages()
        {
            JetMessageArray messages = GetJson<JetMessageArray>("JetMessages.json");
            if (messages == null)
            {
                return false;
            }
            var unit = m_Site.Units[0] as ArcSoloUnit;
            if (unit != null && messages.JetMessages != null)
            {
                unit.MacroMessages.Clear();
                foreach (List<JetMessageCfg> list in messages.JetMessages)
                {
                    foreach (JetMessageCfg message in list ?? new List<JetMessageCfg>())
                    {
                        unit.MacroMessages.Add(message.Message);
                    }
                }
            }
            return true;
        }

        public bool GetEmailConfig()
        {
            return GetJson<ConfigEmail>("EmailConfig.json") != null;
        }

        public bool GetPhoneConfig()
        {
            ConfigPhone phone = GetJson<ConfigPhone>("PhoneConfig.json");
            if (phone == null)
            {
                return false;
            }
            var unit = m_Site.Units[0] as ArcSoloUnit;
            if (unit != null && phone.DialOutNumber != null)
            {
                unit.DialOutList.Clear();
                foreach (DialOutNum number in phone.DialOutNumber)
                {
                    unit.DialOutList.Add(number.DialOutNumber);
                }
            }
            return true;
        }

        public bool GetTemplates()
        {
            EmailTemplateCfg templates = GetJson<EmailTemplateCfg>("Templates.json");
            if (templates == null)
            {
                return false;
            }
            var unit = m_Site.Units[0] as ArcSoloUnit;
            if (unit != null && templates.Templates != null)
            {
                unit.TemplateName.Clear();
                foreach (EmailTemplate template in templates.Templates)
                {
                    unit.TemplateName.Add(template.Name);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the configuration and the events again when their time in the unit's AutoPilot
        /// data differs from the last one seen, the first poll included.
        /// </summary>
        protected void PollChangedConfigAndEvents(uint config, uint eventTime)
        {
            if (ConfigDateTime != config)
            {
                ConfigDateTime = config;
                PollChannelConfig();
            }
            if (EventDateTime != eventTime)
            {
                EventDateTime = eventTime;
                PollEvents();
            }
        }

        public void PollChannelConfig()
        {
            TConfig config = GetJson<TConfig>("Config.json");
            if (config != null)
            {
                ProcessConfig(config);
            }
        }

        public void PollAlarms()
        {
            PollAlarms(true);
        }

        /// <summary>
        /// Reads the unit's alarms; alarms not yet in the list are added (as new alarms when
        /// <paramref name="newAlarms"/> is set), known ones take the unit's inactive and cleared times.
        /// </summary>
        public void PollAlarms(bool newAlarms)
        {
            AlarmsJson alarms = GetJson<AlarmsJson>("Alarms.json");
            var list = m_Site.Units[0].AlarmList as AlarmList;
            if (alarms == null || alarms.Alarms == null || list == null)
            {
                return;
            }
            foreach (AlarmJson item in alarms.Alarms)
            {
                var alarm = new Alarm(list);
                alarm.AlarmId = (ushort)item.Id;
                alarm.AlarmUtcTime = FromUnixTime(item.ActiveDateTimeUtc);
                alarm.InactiveTime = FromUnixTime(item.InactiveDateTimeUtc);
                alarm.ClearedTime = FromUnixTime(item.ClearedDateTimeUtc);
                alarm.AlarmType = (AlarmType)item.AlarmType;
                alarm.Severity = (AlarmSeverity)item.Severity;
                alarm.Message = item.Message ?? "";
                alarm.Disposition = item.InactiveDateTimeUtc != 0 ? AlarmDisposition.Inactive : AlarmDisposition.Active;
                alarm.Cleared = item.ClearedDateTimeUtc != 0;

                int index = list.ContainsAlarm(alarm);
                if (index < 0)
                {
                    alarm.IsNew = newAlarms && !alarm.Cleared;
                    list.Add(alarm, alarm.IsNew);
                }
                else
                {
                    var known = (Alarm)list[index];
                    if (alarm.Disposition == AlarmDisposition.Inactive && known.Disposition != AlarmDisposition.Inactive)
                    {
                        known.InactiveTime = alarm.InactiveTime;
                        known.InactiveateAlarm();
                    }
                    if (alarm.Cleared && !known.Cleared)
                    {
                        known.ClearedTime = alarm.ClearedTime;
                        list.MarkAsCleared(known);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the unit's event log and adds, with the unit's times, the events newer than those
        /// the unit's event list already holds (read on an earlier connection or logged).
        /// </summary>
        protected void PollEvents()
        {
            Event events = GetJson<Event>("Events.json");
            var eventList = (m_Site.Units[0] as ISupportsEvents)?.EventList as EventList;
            if (events == null || events.EventList == null || eventList == null)
            {
                return;
            }
            DateTime last = eventList.Copy().Select(known => known.EventTimeUtc).DefaultIfEmpty().Max();
            foreach (EventData item in events.EventList)
            {
                if (FromUnixTime(item.DateTime) > last)
                {
                    eventList.AddNewEvent(item.Message, EventSeverity.Normal, EventCategory.General, FromUnixTime(item.DateTime));
                }
            }
        }

        public virtual void StartPolling()
        {
            if (m_pollTimer != null)
            {
                m_pollTimer.Dispose();
            }
            m_pollTimer = new SimpleTimer(Poll, TimeSpan.Zero, PollInterval);
        }

        /// <summary>
        /// One poll: the unit's AutoPilot data, handed to the subclass, then the channel values.
        /// A poll still running when the next is due makes that one skip.
        /// </summary>
        private void Poll()
        {
            if (System.Threading.Interlocked.Exchange(ref m_polling, 1) == 1)
            {
                return;
            }
            try
            {
                TInfo info = GetJson<TInfo>("AutoPilot.json");
                if (info != null)
                {
                    ProcessInfoData(info);
                    GetValues();
                }
                else if (ReceiveTimeoutExpired())
                {
                    ForceLostConnection("No answer from the unit");
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
            finally
            {
                System.Threading.Interlocked.Exchange(ref m_polling, 0);
            }
        }

        public bool ReceiveTimeoutExpired()
        {
            return DateTime.Now - LastReceive > ReceiveTimeout;
        }

        protected abstract void ProcessConfig(TConfig info);

        protected abstract void ProcessInfoData(TInfo info);

        private static DateTime FromUnixTime(uint seconds)
        {
            return seconds == 0 ? DateTime.MinValue : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
        }

        #endregion

        #region Commands

        public void Raise(int channel)
        {
            SendCommand("Commands[" + channel + "]=true");
        }

        public void Lower(int channel)
        {
            SendCommand("Commands[" + channel + "]=false");
        }

        public void StartMacro(int channel)
        {
            SendCommand("Jet[" + channel + "]=true");
        }

        public void StopMacro(int channel)
        {
            SendCommand("Jet[" + channel + "]=false");
        }

        public void ClearAlarm(uint alarmId)
        {
            SendCommand("ClearAlarm=" + alarmId);
        }

        public void ClearAllAlarms()
        {
            if (SendCommand("ClearAlarms=true"))
            {
                m_Site.Units[0].AlarmList.MarkAllAsCleared();
            }
        }

        public bool SetArcadiaAuthCode(string arcadiaAuth)
        {
            return SendCommand("ArcadiaAuth=" + arcadiaAuth);
        }

        public bool SetNocAuthCode(string nocAuth)
        {
            return SendCommand("NocAuth=" + nocAuth);
        }

        public bool SetRescueCode(string str)
        {
            return SendCommand("SetRescueCode=" + str);
        }

        public bool UseRescueCode(string str)
        {
            return SendCommand("UseRescueCode=" + str);
        }

        /// <summary>
        /// Sends a Jet flowchart's name and lines, one setting each.
        /// </summary>
        public void SaveJet(ArcSoloMacro jet)
        {
            if (State != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            SendCommand("MacrosCfg[" + jet.MacroNumber + "][Label]=" + jet.Name);
            for (int i = 0; i < jet.Lines.Count; i++)
            {
                // Lines go as dash-separated hex, the form the unit's configuration reports them in.
                SendCommand("MacroLines[" + jet.MacroNumber + "][" + i + "]=" + BitConverter.ToString(jet.Lines[i].Code));
            }
            SendCommand("MacroSaveConfig=true");
        }

        #endregion
    }
}
