/*
 * Polls one ArcSolo unit over UDP. Run connects to the site's primary host on the unit's poll
 * port, starts one receive and sends a request that lists the system, status and meter channels it
 * wants. The reply is parsed into typed five-byte records that update the unit's channels and
 * alarm counts, and then Finished is raised so the owning slot can dispose the poller. A changed
 * alarm count or configuration time asks the site to connect, and the ConnectionStateChanged
 * handler disconnects it once it reaches Connected. Failures and timeouts go through Terminate,
 * which also drops a PollConnected site back to NotConnected.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Polling
{
	public class ArcSoloPoller : UnitPoller
	{
		/// <summary>
		/// Uses a real UDP client and the default 10 second inactivity timeout; the three-argument
		/// constructor lets a caller supply another IUdpClient.
		/// </summary>
		public ArcSoloPoller(ArcSoloUnit Unit) :this(Unit, new UdpClientAdapter(), INACTIVITY_TIMEOUT_MS)
		{
		}

		public ArcSoloPoller(ArcSoloUnit Unit, IUdpClient Client, int InactivityTimeout) : base(Unit)
		{
			m_Udp = Client;
			m_ArcSolo = Unit;
			m_InactivityTimeout=InactivityTimeout;

			// The poll time is stamped before the connection check, so even when the constructor
			// throws, PollManager will not offer this unit again until its poll rate has passed.
			m_ArcSolo.LastPollTime = DateTime.Now;

			// Refuses to poll a site that already holds a full connection; UnitPollerFactory
			// catches this exception and returns null, leaving the slot idle.
			if (m_ArcSolo.MySite.SiteConnectionState == SiteConnectionState.Connected)
			{
				throw new InvalidOperationException("Site is already connected.");
			}
		}


		protected override void Run()
		{
			m_RetryCount = MAX_RETRIES;

			try
			{
				m_Udp.Connect(m_ArcSolo.MySite.PrimaryConnection.HostName, m_ArcSolo.PollPort);
				// Only this one receive is started per poll, so a lost reply or a packet that is
				// not a poll response leaves the poll to end through CheckTimeout.
				m_Udp.BeginReceive(ReceivePacketHandler, null);
				SendRequestPollData();
			}
			catch (Exception)
			{
				// Any connect or send failure ends the poll at once, raising Finished so the slot
				// becomes free.
				Terminate("Solo::Run");
			}
		}

		private void ReceivePacketHandler(IAsyncResult Result)
		{
			// Dispose nulls the client, so a callback that arrives after the poll has finished is
			// ignored.
			if (m_Udp == null)
			{
				return;
			}

			// EndReceive overwrites this endpoint with the sender's address; it is not used
			// afterwards.
			var ep = new IPEndPoint(IPAddress.Any, 0);
			byte[]packet;
			try
			{
				packet = m_Udp?.EndReceive(Result, ref ep);
			}
			catch (Exception)
			{
				// A closed client or an error reply leaves the poll to CheckTimeout.
				return;
			}

			if (packet == null)
			{
				return;
			}

			// Byte 0 is the message type; any other type is not parsed, although the alarm
			// connection check below still runs.
			if (packet.Length != 0 && packet[0] == MSG_POLL_RESPONSE)
			{
				m_ArcSolo.LastPollSucceeded = true;

				// A site that is fully connected or connecting keeps its state; otherwise a good
				// reply marks it PollConnected, which ConnectForAlarms requires.
				if (m_ArcSolo.MySite.SiteConnectionState != SiteConnectionState.Connected &&
				    m_ArcSolo.MySite.SiteConnectionState != SiteConnectionState.Connecting)
				{
					m_ArcSolo.MySite.SiteConnectionState = SiteConnectionState.PollConnected;
				}

				UpdateValues(packet);
				// Raising Finished lets the slot dispose this poller, which closes the UDP client.
				FinishedSuccessfully();
			}

			ConnectForAlarms();
		}

		private void ConnectForAlarms()
		{
			// Acts only when a changed alarm count set the request flag, no download is under way
			// and the site holds only a poll connection; the flag is cleared so one change leads
			// to one connection.
			if (m_downloadAlarmsRequired && !m_downloadingAlarms &&
			    m_ArcSolo.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
			{
				m_downloadAlarmsRequired = false;
				m_downloadingAlarms = true;
				m_ArcSolo.MySite.ConnectForAlarms();
				m_ArcSolo.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
			}
		}



		void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			if (m_downloadingAlarms)
			{
				// Connecting is ignored; Connected schedules a disconnect; NotConnected or
				// PollConnected ends the download by unsubscribing and clearing the flag, so a
				// later change can start another.
				switch (e.NewState)
				{
					case SiteConnectionState.Connecting:
						break;
					case SiteConnectionState.Connected:
						try
						{
							// The one-second wait and the disconnect run on a separate task rather
							// than inside the event call; failures inside the task are logged
							// there, and the outer catch only covers starting the task.
							Task.Factory.StartNew(()=>
							{
								try
								{
									System.Threading.Thread.Sleep(1000);
									m_ArcSolo.MySite.Disconnect();
								}
								catch (Exception ex)
								{
									ApplicationLog.WriteEntry(ex);
								}
								return;
							});
						}
						catch (Exception f)
						{
							ApplicationLog.WriteEntry(f);
						}
						break;
					case SiteConnectionState.NotConnected:
					case SiteConnectionState.PollConnected:
						m_ArcSolo.MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;
						m_downloadingAlarms = false;
						break;
					default:
						break;
				}
				
			}
		}

		private void UpdateValues(byte[]packet)
		{
			// Index 0 holds the message type, so records start at 1. Each record is a channel type
			// byte and a five-byte payload read by the matching Process method, which returns the
			// next index, or packet.Length to stop the loop.
			int packetIndex = 1;

			while (packetIndex < packet.Length)
			{
				switch ((PollChannelType)packet[packetIndex++])
				{
					case PollChannelType.System:
						packetIndex = ProcessSystem(packet, packetIndex);
						break;
					case PollChannelType.Status:
						packetIndex = ProcessStatus(packet, packetIndex);
						break;
					case PollChannelType.Meter:
						packetIndex = ProcessMeter(packet, packetIndex);
						break;
				}


			}
		}

		private int ProcessMeter(byte[]packet, int packetIndex)
		{
			// A truncated record ends parsing by returning the packet length; the meter payload is
			// channel, status, decimal places and a two-byte signed value.
			if (packetIndex+LEN_OF_DATA_PAYLOAD > packet.Length)
			{
				return packet.Length;
			}

			var channel = packet[packetIndex++];
			// A channel number outside the unit's range abandons the rest of the packet instead of
			// indexing past the channel list.
			if (channel >= m_ArcSolo.ChannelCount)
			{
				return packet.Length;
			}

			var status = packet[packetIndex++];
			// Bit 7 of the status byte is the mute flag and bit 0 is the hidden flag; for example,
			// 0x81 is both muted and hidden.
			var isMuted = ((status & MutedBitmask) == MutedBitmask);
			var isHidden = ((status & HiddenBitmask) == HiddenBitmask);
			var decimalPlaces= packet[packetIndex++];
			// pull out the value
			var temp = BitConverter.ToInt16(packet, packetIndex);
			packetIndex+=2;
			
			var value = (float) temp;

			// The raw integer is divided by a power of ten: raw 1234 with 2 places becomes 12.34.
			// A value of 0, or anything above 4, leaves it unscaled.
			switch (decimalPlaces)
			{
				case 1: //tenths
					value /= 10.0f;
					break;
				case 2: //hundredths
					value /= 100.0f;
					break;
				case 3: //thousandths
					value /= 1000.0f;
					break;
				case 4: //ten thousandths
					value /= 10000.0f;
					break;
				default: //for 0 and everything else
					break;
			}

			((ArcSoloMeterChannel)m_ArcSolo.MeterChannels[channel]).IsMuted = isMuted;

			// RemoteConfigurationChanged is called only when visibility actually changes, so
			// repeated polls with the same flag do not call it.
			if (((ArcSoloMeterChannel)m_ArcSolo.MeterChannels[channel]).Visible != !isHidden)
			{
				((ArcSoloMeterChannel)m_ArcSolo.MeterChannels[channel]).SetVisible(!isHidden);
				m_ArcSolo.MySite.RemoteConfigurationChanged();
			}

			((ArcSoloMeterChannel)m_ArcSolo.MeterChannels[channel]).DecimalPlaces = decimalPlaces;
			((ArcSoloMeterChannel)m_ArcSolo.MeterChannels[channel]).Online = true;
			((ArcSoloMeterChannel)m_ArcSolo.MeterChannels[channel]).UpdateValue(value);
			return packetIndex;
		}

		private short GetShortScaledValue(float f, byte decimalPlaces)
		{
			return (short) ((f)*Math.Pow(10, decimalPlaces));
		}

		private int ProcessStatus(byte[]packet, int packetIndex)
		{
			// The status payload is channel, status, a state byte and two label indexes; the label
			// indexes are read only to move past them.
			if (packetIndex+LEN_OF_DATA_PAYLOAD > packet.Length)
			{
				return packet.Length;
			}

			var channel = packet[packetIndex++];
			if (channel >= m_ArcSolo.ChannelCount)
			{
				return packet.Length;
			}
			var status = packet[packetIndex++];
			var isMuted = ((status & MutedBitmask) == MutedBitmask);
			var isHidden = ((status & HiddenBitmask) == HiddenBitmask);
			// Any non-zero byte reads as true.
			var state = BitConverter.ToBoolean(packet, packetIndex);
			packetIndex++;
			var onLabelIndex = packet[packetIndex++];
			var offLabelIndex = packet[packetIndex++];
			((ArcSoloStatusChannel)m_ArcSolo.StatusChannels[channel]).IsMuted = isMuted;
			if (((ArcSoloStatusChannel)m_ArcSolo.StatusChannels[channel]).Visible != !isHidden)
			{
				((ArcSoloStatusChannel)m_ArcSolo.StatusChannels[channel]).SetVisible(!isHidden);
				m_ArcSolo.MySite.RemoteConfigurationChanged();
			}

			((ArcSoloStatusChannel)m_ArcSolo.StatusChannels[channel]).UpdateStatus(state);
			return packetIndex;
		}

		private string GetSubscriptionKey(string block, int channel, string param)
		{
			return $"RT:{m_ArcSolo.UnitId}:{block}:{channel}:{param}";
		}
		private int ProcessSystem(byte[]packet, int packetIndex)
		{
			// The system payload is a channel byte followed by a four-byte integer.
			if (packetIndex+LEN_OF_DATA_PAYLOAD > packet.Length)
			{
				return packet.Length;
			}

			var systemChannel = (SystemChannels)packet[packetIndex++];
			var value = BitConverter.ToInt32(packet, packetIndex);
			packetIndex += 4;

			switch (systemChannel)
			{
				case SystemChannels.LastConfigurationChange:
					// A stored value of zero means none has been seen yet, so the first reading is
					// only stored. A later value that differs (for example 500, then 600) connects
					// the site to download alarms and subscribes the handler that later
					// disconnects it.
					if (m_ArcSolo.ConfigDateTime != 0 && m_ArcSolo.ConfigDateTime != value)
					{
						m_downloadingAlarms = true;
						m_ArcSolo.MySite.Connect(ConnectionCause.DownloadAlarms);
						m_ArcSolo.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
					}

					m_ArcSolo.ConfigDateTime = value;
					break;
				case SystemChannels.UnclearedAlarmCount:
					// A changed count only sets the request flag, and only when the unit downloads
					// alarms; ConnectForAlarms acts on it after the whole reply is parsed.
					if (m_ArcSolo.AlarmList.UnclearedAlarmCount != value)
					{
						m_ArcSolo.AlarmList.UnclearedCriticalAlarmCount = value;
						if (m_ArcSolo.DownloadAlarms)
						{
							m_downloadAlarmsRequired = true;
						}
					}

					break;
				// These channels are parsed so the index moves past them, but their values are not
				// stored.
				case SystemChannels.ActiveAlarmCount:
					break;
				case SystemChannels.MacrosRunning:
					break;
				case SystemChannels.MetersInAlarm:
					break;
				case SystemChannels.StatusInAlarm:
					break;
				case SystemChannels.ActiveCriticalAlarmCount:
					if (m_ArcSolo.AlarmList.ActiveCriticalAlarmCount != value)
					{
						m_ArcSolo.AlarmList.ActiveCriticalAlarmCount = value;
						if (m_ArcSolo.DownloadAlarms)
						{
							m_downloadAlarmsRequired = true;
						}
					}

					break;
				case SystemChannels.ActiveWarningAlarmCount:
					if (m_ArcSolo.AlarmList.ActiveWarningAlarmCount != value)
					{
						m_ArcSolo.AlarmList.ActiveWarningAlarmCount = value;
						if (m_ArcSolo.DownloadAlarms)
						{
							m_downloadAlarmsRequired = true;
						}
					}

					break;
			}

			return packetIndex;

		}

		private void MySite_ConnectionStateChanged1(object sender, ConnectionStateChangedEventArgs e)
		{
			var state = e.NewState;
			if (state == SiteConnectionState.Connected)
			{
				m_ArcSolo.MySite.Disconnect();
			}
		}

		private void SendRequestPollData()
		{
			// Five header bytes (the type and the four-byte password hash) are followed by pairs
			// of type and channel bytes; only the first count bytes are sent.
			var txBuffer = new byte[77];

			txBuffer[0] = MSG_POLL_REQUEST;


			Array.Copy(BitConverter.GetBytes(m_ArcSolo.PollPasswordHash), 0, txBuffer, 1, 4);

			int count = 5;

			//add poll requests
			txBuffer[count++] = (byte)PollChannelType.System;
			txBuffer[count++] = (byte)SystemChannels.UnclearedAlarmCount;
			txBuffer[count++] = (byte)PollChannelType.System;
			txBuffer[count++] = (byte)SystemChannels.ActiveCriticalAlarmCount;
			// The configuration channel is requested at most once per ConfigPollRate, and the
			// timestamp is updated when the request is built, not when a reply arrives.
			if (DateTime.Now - UnitToPoll.LastConfigPoll >= UnitToPoll.ConfigPollRate)
			{
				UnitToPoll.LastConfigPoll = DateTime.Now;
				txBuffer[count++] = (byte)PollChannelType.System;
				txBuffer[count++] = (byte)SystemChannels.LastConfigurationChange;
			}

			foreach (var systemChannel in m_ArcSolo.StatusChannelsToPoll)
			{
				txBuffer[count++] = (byte)PollChannelType.Status;
				txBuffer[count++] = (byte)systemChannel;
			}

			foreach (var systemChannel in m_ArcSolo.MeterChannelsToPoll)
			{
				txBuffer[count++] = (byte)PollChannelType.Meter;
				txBuffer[count++] = (byte)systemChannel;
			}
			m_Udp.Send(txBuffer, count);
		}


		protected override void Terminate(string str)
		{
			// Finished is raised first, so the slot has already disposed this poller before the
			// unit is marked failed.
			base.Terminate(str);
			m_ArcSolo.LastPollSucceeded = false;
			// Only a poll-level connection is dropped; a site that is fully connected or
			// connecting keeps its state.
			if (m_ArcSolo.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
			{
				m_ArcSolo.MySite.SiteConnectionState = SiteConnectionState.NotConnected;
			}
		}

		public override void Dispose()
		{
			// A second call finds the client null and does nothing.
			if (m_Udp != null)
			{
				m_Udp.Close();
				m_Udp = null;
			}
			
		}

		/// <summary>
		/// Each value is cast to or from the single type byte that begins a record.
		/// </summary>
		public enum PollChannelType
		{
			System = 0,
			Status = 1,
			Meter = 2,
			Command = 3,

		}

		public enum SystemChannels
		{
			UnclearedAlarmCount = 0,
			ActiveAlarmCount = 1,
			MacrosRunning = 2,
			MetersInAlarm = 3,
			StatusInAlarm = 4,
			ActiveCriticalAlarmCount = 5,
			ActiveWarningAlarmCount = 6,
			LastConfigurationChange =7,
			Unknown=8,
		}

		IUdpClient m_Udp;
		private ArcSoloUnit m_ArcSolo;
		private int m_RetryCount;
		private bool m_downloadAlarmsRequired;
		/// <summary>
		/// True while a connection for downloading alarms is pending or open; it blocks further
		/// requests until the state handler sees NotConnected or PollConnected.
		/// </summary>
		private bool m_downloadingAlarms;
		private int m_InactivityTimeout = INACTIVITY_TIMEOUT_MS;

		private const int MAX_RETRIES = 10;
		private const int INACTIVITY_TIMEOUT_MS = 10000;
		private const byte MSG_POLL_REQUEST = 0x01;
		private const byte MSG_POLL_RESPONSE = 0x02;
		private const byte MSG_POLL_COMMAND = 0x03;

		/// <summary>
		/// The number of bytes after each record's type byte, the same for all three record kinds.
		/// </summary>
		private const int LEN_OF_DATA_PAYLOAD = 5;

		private const int HiddenBitmask = 0x01;
		private const int MutedBitmask = 0x80;
		private const int AlarmBitmask = 0x70;
		private const int AlarmShift = 4;
		private const int StatusAlarmBitmask = 0x10;

	}

}
