/*
 * Represents one unit at an ARC site, whose state lives in ArcData, a PID-keyed dictionary. Most
 * properties read and write PIDs through ArcData, while the unit name and hierarchy come from the
 * site list entry that matches Alias. Incoming data reaches ArcData through the site's
 * UnitDataUpdate event, filtered by SiteLetter. Channels are built once by CreateChannels, then
 * refreshed, subscribed and polled through the site connection. GetCurrentChannelValues and
 * RevertChanges queue polls and then wait on ArcData.Uninitialized. Settings round-trip through
 * Save and the XML constructor, and PID data through a per-alias cache file.
 */
using System;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Esi;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using ArcUnitNumber = ValreVex.RemoteControls.ArcPlus.Protocol.Packets.ArcUnitNumber;
using System.IO;

namespace ValreVex.RemoteControls.ArcPlus
{
	public abstract class ArcUnit : Unit<ArcSite>, ISettings, ISupportsCustomView, ISupportsHierarchy
	{
		#region Fields

		private bool m_channelsCreated;
		private SimpleTimer m_timer;
		private const int StatusPollPeriodMs = 10000;
		/// <summary>
		/// This is only a lower bound on waits: the timeout used is the larger of this and the
		/// connection's MaxResponseTime, so 20 s gives 60 s and 90 s gives 90 s.
		/// </summary>
		private static readonly TimeSpan MinGetValuesTimeout = TimeSpan.FromSeconds(60);

		#endregion

		#region Constructors

		protected ArcUnit(ArcSite mySite, ArcUnitNumber siteLetter)
			: base(mySite)
		{
			AlarmList = new AlarmCollection(this);
			NextLog = DateTime.MinValue;
			LastLog = DateTime.MinValue;
			SiteLetter = siteLetter;
			ArcData = new PidDictionary(this);
			if (mySite != null)
			{
				// The site raises this event for messages from every unit it hosts, so
				// UnitDataUpdate must filter by SiteLetter.
				mySite.UnitDataUpdate += UnitDataUpdate;
			}
			// Hands PollStatusState to a timer with 0 and StatusPollPeriodMs (10000) as its timing
			// arguments.
			new SimpleTimer(PollStatusState, 0, StatusPollPeriodMs);
		}

		/// <summary>
		/// Chaining to the basic constructor first means ArcData and the event subscription exist
		/// before the settings are read; missing elements take the defaults given here.
		/// </summary>
		protected ArcUnit(IXPathNavigable xml, ArcSite mySite, ArcUnitNumber siteLetter)
			: this(mySite, siteLetter)
		{
			if (xml == null)
			{
				throw new ArgumentNullException("xml");
			}
			LoggingEnabled = XmlProcessor.ReadValue(xml, "LoggingEnabled", false);
			LoggingInterval = XmlProcessor.ReadValue(xml, "LoggingInterval", 0);
			NextLog = XmlProcessor.ReadValue(xml, "NextLog", DateTime.MinValue);
			LastLog = XmlProcessor.ReadValue(xml, "LastLog", DateTime.MinValue);
			CustomView = XmlProcessor.ReadValue(xml, "CustomView", "");
		}

		#endregion

		#region ArcUnit Members

		public abstract void CreateDefaultUnit(string unitName, ushort alias, string hierarchy);

		public string CachePath
		{
			get
			{
				// The file name comes from Alias, which is read from ArcData, so alias 12 gives
				// "12.dat" under the network cache path.
				return Path.Combine(ArcPlusNetwork.CachePath,
				                    string.Format("{0}.dat", Alias));
			}
		}

		public override bool CommandsAllowed
		{
			get { return MySite.ArcPlus.CurrentPermissions.GetPermission(UserPermissions.IssueCommands); }
		}

		/// <remarks>This will never be deleted. It is always 0.</remarks>
		public ushort PidChannelNumber
		{
			get { return 0; }
		}

		public new AlarmCollection AlarmList
		{
		    get { return (AlarmCollection) base.AlarmList; }
		    protected set { base.AlarmList = value; }
		}

		public PidDictionary ArcData { get; protected set; }

		public IEventList EventList { get; protected set; }

		private string m_offlineHierarchy = "";
		public string Hierarchy
		{
			get
			{
				// Falls back to a local field while no site list entry has this alias, so a value
				// set then is kept only locally.
				return MySiteListItemExists() ? FindMySiteListItem().Hierarchy : m_offlineHierarchy;
			}
			set
			{
				if (MySiteListItemExists())
				{
					FindMySiteListItem().Hierarchy = value;
				}
				else
				{
					m_offlineHierarchy = value;
				}
			}
		}


		[PidProperty(PidParameter.MaintenanceModeState, 1), RequiredPidProperty]
		public override bool MaintenanceMode
		{
			get
			{
				try
				{
					// Any failure to read or convert the PID is reported as false rather than
					// thrown.
					return ArcData[PidParameter.MaintenanceModeState].ToBool();
				}
				catch (Exception)
				{
					//The state shouldn't be either, but if its always going to be something,
					//we may as well make it false.
					return false; 
				}
			}
			set { ArcData[PidParameter.MaintenanceModeState].SetData(value); }
		}

		/// <returns>The Unit Name on the ARC if the unit is in the site list.</returns>
		public override string UnitName
		{
			get
			{
				try
				{
					// Errors while looking up the site list are swallowed, so the getter always
					// returns a name, "ARC Plus" at worst; the setter below throws
					// ArcPlusNotFoundException when no entry exists.
					if (MySiteListItemExists())
					{
						return FindMySiteListItem().SiteName;
					}
				}
				catch (Exception)
				{
				}
				return "ARC Plus";
			}
			set { FindMySiteListItem().SiteName = value; }
		}

		[PidProperty(PidParameter.SiteRemoteAlias, 2), RequiredPidProperty]
		public ushort Alias
		{
			get { return ArcData[PidParameter.SiteRemoteAlias].ToUInt16(); }
			set { ArcData[PidParameter.SiteRemoteAlias].SetData(value); }
		}

		public override int UnitId
		{
			get { return Alias; }
			// The cast keeps only the low 16 bits in the default unchecked context, e.g. 70000
			// becomes 4464.
			set { Alias = (ushort) value; }
		}

		public virtual int UnhiddenChannelCount
		{
			get { return ChannelCount; }
		}

		public ArcUnitNumber SiteLetter { get; set; }

		/// <summary>
		/// The unit label that is displayed on the unit summary screen.
		/// </summary>
		[PidProperty(PidParameter.SiteLabel, 16)]
		public EsiPhrase EsiSiteLabel
		{
			get { return new EsiPhrase(ArcData[PidParameter.SiteLabel].Data); }
			// The label is stored as the phrase's raw bytes, and the getter rebuilds an EsiPhrase
			// from them on each read.
			set { ArcData[PidParameter.SiteLabel].SetData(value.GetBytes()); }
		}

        public override int UtcOffset
		{
			// The offset belongs to the ARC's time settings, shared by the site, and is narrowed
			// to short on write.
			get { return MySite.ArcPlus.TimeSettings.UtcOffset; }
			set { MySite.ArcPlus.TimeSettings.UtcOffset = (short) value; }
		}

		public override string NetworkName
		{
			get { return MySite.NetworkName; }
		}

		#endregion

		#region Implementation

		private void PollStatusState()
		{
			try
			{
				// Runs only while connected. It queues a poll for each enabled status channel,
				// then flushes once so they are sent together. Errors are logged so the timer
				// callback never throws.
				if (MySite.SiteConnectionState == SiteConnectionState.Connected)
				{
					foreach (IStatusChannel channel in StatusChannels)
					{
						ArcPlusStatusChannel realChannel = channel as ArcPlusStatusChannel;
						if (realChannel != null && realChannel.UpdatesEnabled)
						{
							realChannel.PollStatusState();
						}
					}
					MySite.Connection.FlushQueue();
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteEntry(ex);
			}
		}

		#region Cache

		internal bool ReadFromCache()
		{
			bool valueRead = false;
			// Returns true only when a cache path is set, the file exists and the read raised no
			// IOException; other exception types propagate.
			if (!string.IsNullOrEmpty(ArcPlusNetwork.CachePath))
			{
				string path = CachePath;
				if (System.IO.File.Exists(path))
				{
					try
					{
						ArcData.ReadFromFile(path);
						valueRead = true;
					}
					catch (System.IO.IOException)
					{
					}
				}
			}
			return valueRead;
		}

		internal void WriteToCache()
		{
			if (!string.IsNullOrEmpty(ArcPlusNetwork.CachePath))
			{
				string path = CachePath;
				// An IOException while writing is ignored, leaving any earlier cache file as it
				// was.
				try
				{
					ArcData.WriteToFile(path);
				}
				catch (System.IO.IOException)
				{
				}
			}
		}

		#endregion

		#region Save

		/// <summary>
		/// Hook for derived units; it is called inside the open Site element, after every base
		/// setting and before the element is closed.
		/// </summary>
		protected virtual void SaveExtra(XmlWriter xml, ushort hostSiteAlias)
		{
		}

		public void Save(XmlWriter xml, ushort hostSiteAlias)
		{
			if (xml == null)
			{
				throw new ArgumentNullException("xml");
			}
			xml.WriteStartElement("Site");
			// Alias is written as an attribute, the rest as settings; SiteEnabled and Authorized
			// are always written as true.
			XmlProcessor.AddAttribute(xml, "Alias", Alias.ToString());
			XmlProcessor.AddSetting(xml, "SiteName", UnitName);
			XmlProcessor.AddSetting(xml, "SiteEnabled", true);
			XmlProcessor.AddSetting(xml, "Authorized", true);
			XmlProcessor.AddSetting(xml, "IPAddress", MySite.PrimaryConnection.HostName);
			XmlProcessor.AddSetting(xml, "Port", MySite.PrimaryConnection.Port);
			XmlProcessor.AddSetting(xml, "Encrypted", MySite.PrimaryConnection.Encrypted);
			XmlProcessor.AddSetting(xml, "LoggingEnabled", LoggingEnabled);
			XmlProcessor.AddSetting(xml, "LoggingInterval", LoggingInterval);
			XmlProcessor.AddSetting(xml, "NextLog", NextLog);
			XmlProcessor.AddSetting(xml, "LastLog", LastLog);
			XmlProcessor.AddSetting(xml, "KeepConnected", MySite.KeepConnected);
			XmlProcessor.AddSetting(xml, "ConnectToBackupAutomatically", MySite.ConnectToBackupAutomatically);
			XmlProcessor.AddSetting(xml, "SiteLetter", (int) SiteLetter);
			XmlProcessor.AddSetting(xml, "HostAlias", (int) hostSiteAlias);
			XmlProcessor.AddSetting(xml, "Hierarchy", Hierarchy);

			XmlProcessor.AddSetting(xml, "ConnectionType", (int)MySite.PrimaryConnection.ConnectionMethod);
			XmlProcessor.AddSetting(xml, "ModemName", MySite.PrimaryConnection.ModemName);
			XmlProcessor.AddSetting(xml, "ModemInitializationString", MySite.PrimaryConnection.ModemInitializationString);
			XmlProcessor.AddSetting(xml, "Rs232PortName", MySite.PrimaryConnection.Rs232PortName);
			XmlProcessor.AddSetting(xml, "Rs232PortSpeed", MySite.PrimaryConnection.Rs232PortSpeed);
			XmlProcessor.AddSetting(xml, "PhoneNumber", MySite.PrimaryConnection.PhoneNumber);
			XmlProcessor.AddSetting(xml, "DialingPause", MySite.PrimaryConnection.DialingPause);
			XmlProcessor.AddSetting(xml, "LowSpeedSupportEnabled", MySite.PrimaryConnection.LowSpeedSupportEnabled);

			// Stored as whole milliseconds, so any fraction of a millisecond is dropped.
			XmlProcessor.AddSetting(xml, "ModemPollingTimeout", (int)MySite.ModemPollingTimeout.TotalMilliseconds);
			XmlProcessor.AddSetting(xml, "CustomView", CustomView);

			XmlProcessor.AddSetting(xml, "RetryPrimaryInterval", MySite.RetryPrimaryInterval);
			// Backup is considered enabled whenever a backup connection object exists.
			XmlProcessor.AddSetting(xml, "BackupConnectionEnabled", MySite.BackupConnection != null);

			//We have to always save values for these fields because we need a consistent XML schema.
			//Otherwise future versions of the program won't be able to read the settings for this version
			//(and previous versions won't be able to read them for future versions).
			XmlProcessor.AddSetting(xml, "BackupConnectionType", MySite.BackupConnection != null ? (int)MySite.BackupConnection.ConnectionMethod : default(int));
			XmlProcessor.AddSetting(xml, "BackupIPAddress", MySite.BackupConnection != null ? MySite.BackupConnection.HostName : "");
			XmlProcessor.AddSetting(xml, "BackupPort", MySite.BackupConnection != null ? MySite.BackupConnection.Port : default(int));
			XmlProcessor.AddSetting(xml, "BackupEncrypted", MySite.BackupConnection != null ? MySite.BackupConnection.Encrypted : default(bool));
			XmlProcessor.AddSetting(xml, "BackupModemName", MySite.BackupConnection != null ? MySite.BackupConnection.ModemName : "");
			XmlProcessor.AddSetting(xml, "BackupModemInitializationString", MySite.BackupConnection != null ? MySite.BackupConnection.ModemInitializationString : "");
			XmlProcessor.AddSetting(xml, "BackupRs232PortName", MySite.BackupConnection != null ? MySite.BackupConnection.Rs232PortName : "");
			// When there is no backup connection, 57600 is written as the port speed instead of 0.
			XmlProcessor.AddSetting(xml, "BackupRs232PortSpeed", MySite.BackupConnection != null ? MySite.BackupConnection.Rs232PortSpeed : 57600);
			XmlProcessor.AddSetting(xml, "BackupPhoneNumber", MySite.BackupConnection != null ? MySite.BackupConnection.PhoneNumber : "");
			XmlProcessor.AddSetting(xml, "BackupDialingPause", MySite.BackupConnection != null ? MySite.BackupConnection.DialingPause : default(int));
			XmlProcessor.AddSetting(xml, "BackupLowSpeedSupportEnabled", MySite.BackupConnection != null ? MySite.BackupConnection.LowSpeedSupportEnabled : default(bool));
			SaveExtra(xml, hostSiteAlias);
			xml.WriteEndElement();
		}

		#endregion

		#region Channel emulation

		/// <summary>
		/// Prepares specific pids to be read.
		/// This guarantees that the data will be downloaded
		/// when the GetAllValues function is called.
		/// </summary>
		public virtual void PrepareData()
		{

		}

		/// <summary>
		/// Instructs the ARC to resend the current screen we are viewing.
		/// This guarantees that data will be downloaded when we call
		/// GetAllValues.
		/// </summary>
		public void RefreshScreen()
		{
			// The refresh is sent as an empty payload, and the flush puts it on the wire at once.
			MySite.Connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.SiteRefreshScreen), new byte[0]), SiteLetter);
			MySite.Connection.FlushQueue();
		}

		/// <summary>
		/// Refreshes non-channel PIDs.
		/// </summary>
		public virtual void RefreshData()
		{
			ArcData.RefreshPidProperties(GetType());
		}

		/// <summary>
		/// Initializes the default data values.
		/// </summary>
		public virtual void CreateDefaultData()
		{
			ArcData.CreateDefaultPidProperties(GetType());
		}

		/// <summary>
		/// Guarded by m_channelsCreated, so after the first run later calls do nothing, even if
		/// ChannelCount changes. Each index i gets one meter, one status and one command channel
		/// sharing number i.
		/// </summary>
		public void CreateChannels()
		{
			if (!m_channelsCreated)
			{
				MeterChannels.Clear();
				StatusChannels.Clear();
				CommandChannels.Clear();
				for (int i = 0; i < ChannelCount; i++)
				{
					ArcPlusMeterChannel meterChannel = new ArcPlusMeterChannel(this);
					ArcPlusStatusChannel statusChannel = new ArcPlusStatusChannel(this);
					ArcPlusCommandChannel commandChannel = new ArcPlusCommandChannel(this);

					meterChannel.ChannelNumber = i;
					statusChannel.ChannelNumber = i;
					commandChannel.ChannelNumber = i;

					MeterChannels.Add(meterChannel);
					StatusChannels.Add(statusChannel);
					CommandChannels.Add(commandChannel);
				}
				m_channelsCreated = true;
			}
		}

		/// <summary>
		/// Updates the current channel information.
		/// </summary>
		public void RefreshChannelData()
		{
			// Refreshes channel PIDs for indices 0 to ChannelCount. One-shot subscriptions are
			// added only when Behavior.DownloadAllPids is set, and they are queued here but not
			// flushed.
			ArcData.RefreshPidProperties(typeof (ArcPlusMeterChannel), 0, ChannelCount);
			ArcData.RefreshPidProperties(typeof (ArcPlusStatusChannel), 0, ChannelCount);
			ArcData.RefreshPidProperties(typeof (ArcPlusCommandChannel), 0, ChannelCount);
			for (ushort i = 0; i < ChannelCount; i++)
			{
				if (ArcSite.Behavior.DownloadAllPids)
				{
					MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.ChannelMeter, i)), SiteLetter);
					MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.ChannelStatus, i)), SiteLetter);
					MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.ChannelCommand, i)), SiteLetter);
				}
			}
		}

		public void RefreshChannelDefaultData()
		{
			ArcData.CreateDefaultPidProperties(typeof (ArcPlusMeterChannel), 0, ChannelCount);
			ArcData.CreateDefaultPidProperties(typeof (ArcPlusStatusChannel), 0, ChannelCount);
			ArcData.CreateDefaultPidProperties(typeof (ArcPlusCommandChannel), 0, ChannelCount);
		}

		private delegate void RevertChangeHandler();

		public IAsyncResult BeginRevertChanges()
		{
			RevertChangeHandler operation = RevertChanges;
			// Runs RevertChanges on a thread pool thread; the delegate is passed as AsyncState so
			// the callback can call EndInvoke on it and observe its completion.
			return operation.BeginInvoke(result => ((RevertChangeHandler) result.AsyncState).EndInvoke(result), operation);
		}

		private void RevertChanges()
		{
			ArcData.RevertChanges();
			// Restores ArcData's values, then requests every PID that still lacks data, so the
			// wait below has something to wait for.
			ArcData.PollUninitialized(MySite.Connection, SiteLetter);
			// Waits until every PID has data, or until the timeout passes if the unit never
			// answers.
			TimeSpan timeout = MySite.ActiveConnection.MaxResponseTime < MinGetValuesTimeout
			                   	? MinGetValuesTimeout
			                   	: MySite.ActiveConnection.MaxResponseTime;
			DateTime startTime = DateTime.Now;
			// Checks about every millisecond. Unlike GetCurrentChannelValues, reaching the timeout
			// ends the wait without an error.
			while (ArcData.Uninitialized && DateTime.Now - startTime <= timeout)
			{
				Thread.Sleep(1);
			}
		}

		public virtual bool IsInputChannelInstalled(int channelNumber)
		{
			return true;
		}

		public virtual bool IsCommandChannelInstalled(int channelNumber)
		{
			return true;
		}

		public virtual bool IsChannelHidden(int channelNumber)
		{
			return false;
		}

		internal void CleanupNotificationAssignments(IList<byte> usedEmailLists, IList<byte> usedDialoutLists)
		{
			foreach (ArcPlusMeterChannel channel in MeterChannels)
			{
				channel.CriticalEmailList = CleanupNotificationAssignment(channel.CriticalEmailList, usedEmailLists);
				channel.WarningEmailList = CleanupNotificationAssignment(channel.WarningEmailList, usedEmailLists);
				channel.CriticalDialoutList = CleanupNotificationAssignment(channel.CriticalDialoutList, usedDialoutLists);
				channel.WarningDialoutList = CleanupNotificationAssignment(channel.WarningDialoutList, usedDialoutLists);
			}
			foreach (ArcPlusStatusChannel channel in StatusChannels)
			{
				channel.AlarmEmailList = CleanupNotificationAssignment(channel.AlarmEmailList, usedEmailLists);
				channel.AlarmDialoutList = CleanupNotificationAssignment(channel.AlarmDialoutList, usedDialoutLists);
			}
		}

		/// <summary>
		/// 255 passes through unchanged, and any other value absent from usedNumbers becomes 255:
		/// with used {1, 2}, 3 becomes 255 and 2 stays 2.
		/// </summary>
		private static byte CleanupNotificationAssignment(byte value, IList<byte> usedNumbers)
		{
			if (value != 255 && !usedNumbers.Contains(value))
			{
				value = 255;
			}
			return value;
		}

		#endregion

		/// <exception cref="System.InvalidOperationException">Thrown when the unit is not connected.</exception>
		public override void GetCurrentChannelValues()
		{
			// Every channel is cast to its ArcPlus type, so a channel of another type raises
			// InvalidCastException. After asking each channel for its value and polling
			// uninitialized PIDs, it waits in 250 ms steps. It re-polls whenever MaxResponseTime
			// has passed since the last poll and throws TimeoutException once the overall timeout
			// passes. With MaxResponseTime 10 s, the timeout is 60 s and re-polls come roughly
			// every 10 s.
			try
			{
				//If the channel hasn't been loaded yet, receive the data.
				foreach (IMeterChannel channel in MeterChannels)
				{
					((ArcPlusMeterChannel) channel).RefreshValue(false);
				}
				foreach (IStatusChannel channel in StatusChannels)
				{
					((ArcPlusStatusChannel) channel).RefreshValue(false);
				}
				//The first time, the properties should request the data.
				//But in case there is no connection, we should read all
				//the uninitialized pids.
				ArcData.PollUninitialized(MySite.Connection, SiteLetter);

				//Wait for the data to be initialized.
				TimeSpan timeout = MySite.ActiveConnection.MaxResponseTime < MinGetValuesTimeout
				                   	? MinGetValuesTimeout
				                   	: MySite.ActiveConnection.MaxResponseTime;
				DateTime startTime = DateTime.Now;
				DateTime lastPollTime = DateTime.Now;
				while (ArcData.Uninitialized)
				{
					Thread.Sleep(250);
					//Timeout if its taking too long.
					if (DateTime.Now - startTime > timeout)
					{
						ArcData.FirstUninitialized();
						throw new TimeoutException("Timeout loading channel values.");
					}
					//Try to poll again if we still don't have all the data.
					if (DateTime.Now - lastPollTime > MySite.ActiveConnection.MaxResponseTime)
					{
						//Poll again incase a data request was lost the first time.
						ArcData.PollUninitialized(MySite.Connection, SiteLetter);
						lastPollTime = DateTime.Now;
					}
				}
			}
			catch (NotConnectedException ex)
			{
				// A NotConnectedException from anywhere in the refresh or wait becomes an
				// InvalidOperationException, with the original as its inner exception.
				throw new InvalidOperationException("Not connected.", ex);
			}
		}

		/// <summary>
		/// Subscribes only the channels with UpdatesEnabled, then the alarm list and the real-time
		/// maintenance-mode PID; the last message is queued but not flushed here.
		/// </summary>
		internal virtual void Subscribe()
		{
			foreach (ArcPlusMeterChannel channel in MeterChannels)
			{
				if (channel.UpdatesEnabled)
				{
					channel.Subscribe();
				}
			}
			foreach (ArcPlusStatusChannel channel in StatusChannels)
			{
				if (channel.UpdatesEnabled)
				{
					channel.Subscribe();
				}
			}
			foreach (ArcPlusCommandChannel channel in CommandChannels)
			{
				if (channel.UpdatesEnabled)
				{
					channel.Subscribe();
				}
			}
			AlarmList.Subscribe();
			MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.MaintenanceModeState)), SiteLetter);
		}

		/// <remarks>
		/// My entry in the site list is defined as the entry with my alias.
		/// </remarks>
		public virtual SiteListItem FindMySiteListItem()
		{
			// Unlike MySiteListItemExists, this does not check MySite.ArcPlus for null before
			// using it.
			if (MySite.ArcPlus.SiteList.Contains(Alias))
			{
				return MySite.ArcPlus.SiteList[Alias];
			}
			throw new ArcPlusNotFoundException();
		}

		/// <remarks>
		/// My entry in the site list is defined as the entry with my alias.
		/// </remarks>
		/// <returns>True if my site list exists.</returns>
		public bool MySiteListItemExists()
		{
			// Guards against a missing ArcPlus object as well as a missing entry, so Hierarchy and
			// UnitName can call it before the ARC data is loaded.
			return MySite.ArcPlus != null && MySite.ArcPlus.SiteList.Contains(Alias);
		}

		/// <summary>
		/// Sends a command to this unit.
		/// </summary>
		/// <param name="msg">The command to send.</param>
		public void SendCommand(IArcMessage msg)
		{
			MySite.SendCommand(msg, SiteLetter);
		}

		/// <summary>
		/// Called when an update event is sent by the site
		/// (a message was received from the unit).
		/// </summary>
		/// <param name="sender">The object that is sending the event.</param>
		/// <param name="e">The event arguments.</param>
		protected internal virtual void UnitDataUpdate(object sender, DataUpdateEventArgs e)
		{
			// A null argument throws ArgumentNullException.
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			if (e.SiteLetter == SiteLetter)
			{
				// The data is stored before the maintenance event is raised, so handlers that read
				// MaintenanceMode see the new value.
				ArcData.SetDataOk(e.PidValue.Pid, e.PidValue.Data);
				if (e.PidValue.Pid.Parameter == PidParameter.MaintenanceModeState)
				{
					OnMaintenanceModeChanged();
				}
			}
		}

		#endregion

		#region ISupportsCustomView Members

		public string CustomView { get; set; }

		#endregion
	}
}
