/*
 * Schedules and performs telemetry logging and capture downloads for remote-control units, plus
 * virtual-channel logging. Each call to RunTelemetryLogger picks the first site that has due units
 * and connects to it if needed. It then logs telemetry and downloads captures for each unit,
 * disconnects if it opened the connection or a unit failed, saves the network, and finally logs
 * virtual channels if they are due. Units carry NextLog, LastLog and success flags: the due checks
 * read them, UpdateLogTime and UpdateCaptureTime advance them, and a failed attempt makes the next
 * retry wait LoggingDelay minutes after the site's last connection attempt. Events bracket each
 * unit's logging and capture download.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging.LogItems;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.AutoPilot.Jet.ObjectModel;
using Ionic.Zip;

namespace ValreVex.AutoPilot.Logging
{
    // ValreVex.AutoPilot.AlarmState (the alarm grid\'s) would hide the channel alarm state here.
    using AlarmState = ValreVex.RemoteControls.ObjectModel.AlarmState;

	/// <summary>
	/// Holds no fields other than the four events; all scheduling state lives on the units, the
	/// virtual channel engine and Logger.Instance.
	/// </summary>
	internal sealed class TelemetryLogger
	{
		/// <summary>
		/// LogTelemetry raises LoggingFinished in a finally block, so subscribers see it even when
		/// logging throws or the unit has no channels.
		/// </summary>
		public event EventHandler<LoggingEventArgs> LoggingStarted;
		public event EventHandler<LoggingEventArgs> LoggingFinished;
		public event EventHandler<CaptureDownloadEventArgs> CaptureDownloadStarted;
		public event EventHandler<CaptureDownloadEventArgs> CaptureDownloadFinished;

		/// <summary>
		/// Selects the sites units to log.
		/// </summary>
		private static IList<ILoggableUnit> GetNextDueSite()
		{
			// Walks networks, sites and units under reader locks and collects due units from the
			// first site that has any; the two breaks stop the search once that site's units are
			// fully gathered, so a call returns units of one site only, or an empty list.
			var unitsToLog = new List<ILoggableUnit>();

			using (SiteManager.Networks.CreateReaderLock())
			{
				foreach (INetwork network in SiteManager.Networks)
				{
					using (network.Sites.CreateReaderLock())
					{
						foreach (IRemoteControlSite site in network.Sites)
						{
							using (site.Units.CreateReaderLock())
							{
								foreach (IUnit unit in site.Units)
								{
									// A unit is tested for logging first; the capture test runs
									// only when logging is not due.
									var loggableUnit = unit as ILoggableUnit;
									var captureUnit = unit as ICaptureable;

									if (loggableUnit != null && WillLogTarget(loggableUnit))
									{
										unitsToLog.Add(loggableUnit);
									}
									else if (captureUnit != null && WillDownloadCaptures(captureUnit))
									{
										unitsToLog.Add(loggableUnit);
									}
								}
							}

							if (unitsToLog.Count > 0)
							{
								break;
							}
						}
					}

					if (unitsToLog.Count > 0)
					{
						break;
					}
				}
			}

			return unitsToLog;
		}

		/// <summary>
		/// Builds one PttSnapshot from the passed values, wraps it in a PttLog and writes it with
		/// LogPtt, bracketed by the logging events.
		/// </summary>
		internal void LogPttData(ArcherUnit unit, DateTime utcNow, int baseStationChannelNumber, float fwdPowerValue, float refPowerValue, bool pttStatusValue)
		{
			OnLoggingStarted(unit);
			var pttSnapshots = new List<PttSnapshot>();
			var snapshot = new PttSnapshot();
			snapshot.ChannelNumber = baseStationChannelNumber;
			snapshot.FwdPower = fwdPowerValue;
			snapshot.RefPower = refPowerValue;
			snapshot.PttStatus = pttStatusValue;
			snapshot.Timestamp = utcNow;
			pttSnapshots.Add(snapshot);

			var logItem = new PttLog(unit, snapshot);
			var items = new LogItemCollection();

			items.Add(logItem);

			// Exceptions from the database write are dropped, so LoggingFinished is still raised
			// afterwards.
			try
			{
				Logger.Instance.Databases.LogPtt(items);
			}
			catch (System.Exception)
			{
			}
			
			OnLoggingFinished(unit);
		}

		/// <summary>
		/// Returns true if the unit's captures should be downloaded.
		/// </summary>
		private static bool WillDownloadCaptures(ICaptureable captureUnit)
		{
			if (captureUnit == null)
			{
				throw new ArgumentNullException("captureUnit");
			}

			// Due when downloads are enabled and the scheduled time (local clock) has passed.
			bool downloadCaptures = captureUnit != null
			&& captureUnit.DownloadCapturesEnabled
			&& captureUnit.NextCaptureDownloadTime <= DateTime.Now;

			IUnit unit = captureUnit as IUnit;
			// After a failed download, a retry waits until LoggingDelay minutes have passed since
			// the site's last connection attempt; with LoggingDelay 5 the limit is 300 s, so an
			// attempt 200 s ago gives false and one 301 s ago gives true.
			if (unit != null && downloadCaptures && !captureUnit.LastCaptureDownloadSucceeded)
			{
				TimeSpan sinceLastConnection = DateTime.Now - unit.MySite.ConnectionAttemptTime;
				int closeDelaySec = Logger.Instance.LoggingDelay * 60;
				downloadCaptures = sinceLastConnection.TotalSeconds > closeDelaySec;
			}

			return downloadCaptures;
		}

		/// <summary>
		/// Returns true if the target should be logged.
		/// </summary>
		private static bool WillLogTarget(ILoggable target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			bool doLogging = target != null && target.LoggingEnabled && target.NextLog <= DateTime.Now;

			ILoggableUnit unit = target as ILoggableUnit;
			// A unit with no meter and no status channels is never due, whatever its schedule.
			if (unit != null && unit.MeterChannels.Count + unit.StatusChannels.Count == 0)
			{
				doLogging = false;
			}
		
			// Same backoff as for captures: after a failed log, wait LoggingDelay minutes from the
			// last connection attempt.
			if (unit != null && doLogging && !unit.LastLogSuccessful)
			{
				TimeSpan sinceLastConnection = DateTime.Now - unit.MySite.ConnectionAttemptTime;
				int loggingDelaySec = Logger.Instance.LoggingDelay * 60;
				doLogging = sinceLastConnection.TotalSeconds > loggingDelaySec;
			}

			return doLogging;
		}

		/// <summary>
		/// Verifies a connection to a site can be made
		/// and makes it if needed.
		/// </summary>
		private static bool VerifyConnection(IRemoteControlSite site, ref bool madeConnection)
		{
			if (site == null)
			{
				throw new ArgumentNullException("site");
			}

			// Only IUserConnectable sites are connected here; any other site is just checked for
			// the Connected state.
			var userConnectable = site as IUserConnectable;
			if (userConnectable != null)
			{
				if (site.SiteConnectionState == SiteConnectionState.NotConnected ||
					site.SiteConnectionState == SiteConnectionState.NotConnected)
				{
					// When there is no connection manager or it does not connect automatically,
					// this code connects directly and sets madeConnection so the caller
					// disconnects afterwards.
					if (Logger.Instance.ConnectionManager == null ||
						!Logger.Instance.ConnectionManager.ConnectAutomaticallyIfNeeded(userConnectable))
					{
						// make the connection
						madeConnection = true;
						userConnectable.Connect(ConnectionCause.Logging);
					}

					// wait for connection to finish or timeout
					var connectStart = DateTime.Now;
					// Polls every millisecond while Connecting and gives up with false after two
					// minutes, leaving madeConnection as already set.
					while (site.SiteConnectionState == SiteConnectionState.Connecting)
					{
						Thread.Sleep(1);

						// prevent connection from taking longer than 2 min
						if (DateTime.Now - connectStart > TimeSpan.FromMinutes(2))
						{
							return false;
						}
					}

					// see if we should make a backup connection
					if (site.SiteConnectionState != SiteConnectionState.Connected && userConnectable.BackupConnectionAvailable)
					{
						Thread.Sleep(1000);
						madeConnection = true;
						userConnectable.ConnectBackup(ConnectionCause.Logging);

						// wait for connection to finish
						connectStart = DateTime.Now;
						while (site.SiteConnectionState == SiteConnectionState.Connecting)
						{
							Thread.Sleep(1);

							// prevent connection from taking longer than 2 min
							if (DateTime.Now - connectStart > TimeSpan.FromMinutes(2))
							{
								return false;
							}
						}
					}
				}
			}

			// The result is only the current state, whether the connection was made here or
			// already existed.
			bool connectionMade = site.SiteConnectionState == SiteConnectionState.Connected;

			if (connectionMade)
			{
				// Sites implementing IDelayedLogging are told to prepare and then polled until
				// ready, with no time limit on that wait.
				var delayedLogging = site as IDelayedLogging;
				if (delayedLogging != null)
				{
					delayedLogging.PrepareToLog();

					while (!delayedLogging.ReadyToLog())
					{
						Thread.Sleep(1);
					}
				}
			}

			return connectionMade;
		}

		/// <summary>
		/// Snapshots every Connected virtual channel component at one shared UTC time. It sets the
		/// engine's LastLog in local time and advances its NextLog even when no component is
		/// connected. The database write happens only when at least one item exists.
		/// </summary>
		public void LogVirtualChannelTelemetry()
		{
			var items = new LogItemCollection();

			var components = VirtualChannelEngine.Instance.GetComponents();
			DateTime utcNow = DateTime.Now.ToUniversalTime();
			foreach (var component in components)
			{
				if (component.State == VirtualChannelState.Connected)
				{
					items.Add(new VirtualTelemetryLog(component, utcNow));
				}
			}

			VirtualChannelEngine.Instance.LastLog = utcNow.ToLocalTime();
			UpdateLogTime(VirtualChannelEngine.Instance);

			if (items.Count > 0)
			{
				Logger.Instance.Databases.LogVirtualChannels(items);
			}
		}

		/// <summary>
		/// For each index i where pttValues[i] is true, reads base station channel i's config for
		/// the forward and reflected power channel numbers and logs a snapshot for each. Meters,
		/// Status, MeterChannels and StatusChannels are indexed by those channel numbers, not by i.
		/// The loop runs to Meters.Length, so pttValues and BaseStationChannels need at least that
		/// many entries. Snapshots are written with ForceAdd true.
		/// </summary>
		public void LogArcherData(ArcherUnit Unit, DateTime time, float[] Meters, bool[] Status, bool[] pttValues)
		{

			var snapshots = new List<TelemetrySnapshot>();

			OnLoggingStarted(Unit);

			for (int i = 0; i < Meters.Length; i++)
			{
				if (pttValues[i])
				{
					int fwdChannel = Unit.BaseStationChannels[i].Config.PttFwdPowerChannel;
					var Snapshot = new TelemetrySnapshot();
					Snapshot.ChannelNumber = fwdChannel;
					Snapshot.MeterName = Unit.MeterChannels[fwdChannel].Label;
					Snapshot.MeterUnits = Unit.MeterChannels[fwdChannel].Units;
					Snapshot.MeterValue = Meters[fwdChannel];
					Snapshot.StatusMessage = Status[fwdChannel] ? Unit.StatusChannels[fwdChannel].LabelOn : Unit.StatusChannels[fwdChannel].LabelOff;
					Snapshot.StatusValue = Status[fwdChannel];
					Snapshot.Timestamp = time;
					snapshots.Add(Snapshot);

					int refChannel = Unit.BaseStationChannels[i].Config.PttRefPowerChannel;
					Snapshot = new TelemetrySnapshot();
					Snapshot.ChannelNumber = refChannel;
					Snapshot.MeterName = Unit.MeterChannels[refChannel].Label;
					Snapshot.MeterUnits = Unit.MeterChannels[refChannel].Units;
					Snapshot.MeterValue = Meters[refChannel];
					Snapshot.StatusMessage = Status[refChannel] ? Unit.StatusChannels[refChannel].LabelOn : Unit.StatusChannels[refChannel].LabelOff;
					Snapshot.StatusValue = Status[refChannel];
					Snapshot.Timestamp = time;
					snapshots.Add(Snapshot);
				}
			}
			LogSnapshots(Unit, snapshots, true);
			OnLoggingFinished(Unit);
		}

		/// <summary>
		/// Logs telemetry for the unit.
		/// </summary>
		public void LogTelemetry(ILoggableUnit unit)
		{
			if (unit == null)
			{
				throw new ArgumentNullException("unit");
			}

			try
			{
				// LoggingStarted is raised before the empty-unit check, and the finally block
				// pairs it with LoggingFinished even on the early return.
				OnLoggingStarted(unit);

				// check for an empty unit
				if (unit.MeterChannels.Count + unit.StatusChannels.Count == 0)
				{
					// An empty unit returns without touching LastLog.
					return;
				}

				bool logHiddenChannels = Logger.Instance.LogHiddenChannels;

				// force the values to update
				unit.GetCurrentChannelValues();

				// A channel is logged if it has a meter or status channel and either is visible,
				// or if hidden channels are logged; for example, channel 3 with only a hidden
				// meter is logged only when LogHiddenChannels is true.
				var channelsToLoad = new List<int>();
				for (int i = 0; i < unit.ChannelCount; i++)
				{
					bool hasStatusChannel = unit.StatusChannels.Contains(i);
					bool hasMeterChannel = unit.MeterChannels.Contains(i);
					bool isVisible = (hasStatusChannel && unit.StatusChannels[i].Visible) ||
									 (hasMeterChannel && unit.MeterChannels[i].Visible);

					if ((hasMeterChannel || hasStatusChannel) && (isVisible || logHiddenChannels))
					{
						channelsToLoad.Add(i);
					}
				}

				if (channelsToLoad.Count > 0)
				{
					// get the snapshot
					IList<TelemetrySnapshot> snapshots = unit.GetTelemetrySnapshots(DateTime.UtcNow, channelsToLoad);

					// Log each channel to the Logger
					LogSnapshots(unit, snapshots, false);
				}

				// Set in local time only after a successful write; UpdateLogTime uses it to
				// compute the next due time.
				unit.LastLog = DateTime.Now;
			}
			catch (TimeoutException e)
			{
				// Timeout, connection and missing-data errors are rethrown as LoggingException;
				// other exception types propagate unchanged.
				throw new LoggingException("Timeout", e);
			}
			catch (InvalidOperationException e)
			{
				throw new LoggingException("Site connection error.", e);
			}
			catch (System.IO.FileNotFoundException e)
			{
				throw new LoggingException("Telemetry data not found on remote site", e);
			}
			finally
			{
				OnLoggingFinished(unit);
			}
		}

		/// <summary>
		/// Wraps each snapshot in a TelemetryLog and skips the database call for an empty list;
		/// ForceAdd is passed through unchanged.
		/// </summary>
		private static void LogSnapshots(IUnit unit, IList<TelemetrySnapshot> snapshots, bool ForceAdd)
		{
			// Log the snapshots to the Logger
			var items = new LogItemCollection();
			foreach (TelemetrySnapshot snapshot in snapshots)
			{
				var timelog = new TelemetryLog(unit, snapshot);
				items.Add(timelog);
			}

			if (items.Count > 0)
			{
				Logger.Instance.Databases.LogTelemetry(items, ForceAdd);
			}
		}

		/// <summary>
		/// Writes one record per minute on channel 0 for the past 365 days, about 525,600 items, in
		/// a single collection and a single database call. The first value is 100; later values
		/// fall in [100, 105) because NextDouble returns [0, 1).
		/// </summary>
		public static void TestAdd1YearOfData(IUnit unit)
		{
			float val = 100;
			var dt = DateTime.Now - new TimeSpan(365,0,0,0);
			var items = new LogItemCollection();
			var rnd = new Random();

			while (dt < DateTime.Now)
			{
				TelemetrySnapshot snapshot = new TelemetrySnapshot();
				snapshot.ChannelNumber = 0;
				snapshot.MeterAlarmState = AlarmState.Normal;
				snapshot.MeterName = "Test";
				snapshot.MeterUnits = "----";
				snapshot.MeterValue = val;
				snapshot.StatusAlarmState = AlarmState.Normal;
				snapshot.StatusMessage = "Normal";
				snapshot.StatusValue = false;
				snapshot.Timestamp = dt;

				dt += new TimeSpan(0, 1, 0);

				// change the value by 5% every minute
				val = 100 + 5 * (float)rnd.NextDouble();

				TelemetryLog timelog = new TelemetryLog(unit, snapshot);
				items.Add(timelog);
			}

			Logger.Instance.Databases.LogTelemetry(items, false);
		}

		/// <summary>
		/// Instigates the logging engine, logging that which nesseccary.
		/// </summary>
		public void RunTelemetryLogger()
		{
			if (Logger.Instance.LoggingEnabled)
			{
				// Only one site is handled per call; other due sites wait for later calls.
				IList<ILoggableUnit> unitsToLog = GetNextDueSite();

				// Log the site
				if (unitsToLog.Count > 0)
				{
					ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "Logging site {0}.", unitsToLog[0].MySite.NetworkName);
					bool madeConnection = false;
					// Every unit in the list shares unitsToLog[0].MySite because GetNextDueSite
					// gathers from a single site.
					if (VerifyConnection(unitsToLog[0].MySite, ref madeConnection))
					{
						// log each unit
						foreach (ILoggableUnit unit in unitsToLog)
						{
							// The due test is repeated, so a unit selected only for captures skips
							// telemetry here.
							if (unit.LoggingEnabled && unit.NextLog <= DateTime.Now)
							{
								// A failure also sets madeConnection to true, so the site is
								// disconnected after any unit fails.
								madeConnection = LogTelemetryFromUnit(madeConnection, unit);
							}

							var captureUnit = unit as ICaptureable;
							if (captureUnit != null &&
								captureUnit.DownloadCapturesEnabled &&
								captureUnit.NextCaptureDownloadTime <= DateTime.Now)
							{
								madeConnection = DownloadCapturesFromUnit(madeConnection, unit, captureUnit);
							}
						}

						// disconnect from sites that aren't set to stay connected
						if (madeConnection)
						{
							IUserConnectable userConnectableSite = unitsToLog[0].MySite as IUserConnectable;
							if (userConnectableSite != null && userConnectableSite.SiteConnectionState == SiteConnectionState.Connected)
							{
								ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "Disconnecting site {0}.", userConnectableSite.NetworkName);
								userConnectableSite.Disconnect();
							}
						}
					}
					else
					{
						ApplicationLog.WriteFormattedEntry(EventLogEntryType.Error, "Failed to connect to site {0}.", unitsToLog[0].MySite.NetworkName);
						// Marking every unit unsuccessful makes the LoggingDelay backoff apply to
						// the next attempt for both telemetry and captures.
						MarkUnitsAsUnsuccessful(unitsToLog);
					}

					// save our changes in the client engine since we changed lastlog, lastconnect etc
					SiteManager.Networks.FindNetwork(unitsToLog[0].MySite).Save(APPaths.UserFolders[AutoPilotUserFolder.Networks]);
				}

				// log the virtual channels
				if (WillLogTarget(VirtualChannelEngine.Instance))
				{
					// The virtual channels use the same due test, but their LastLogSuccessful
					// backoff does not apply because the engine is not an ILoggableUnit.
					this.LogVirtualChannelTelemetry();
				}
			}
		}

		/// <summary>
		/// Clears the success flags for telemetry and, where supported, for captures.
		/// </summary>
		private static void MarkUnitsAsUnsuccessful(IList<ILoggableUnit> unitsToLog)
		{
			foreach (var unit in unitsToLog)
			{
				unit.LastLogSuccessful = false;

				var captureDownloadUnit = unit as ICaptureable;
				if (captureDownloadUnit != null)
				{
					captureDownloadUnit.LastCaptureDownloadSucceeded = false;
				}
			}
		}

		/// <summary>
		/// The flag is cleared before the download, so any exception leaves it false.
		/// NextCaptureDownloadTime advances only on success, so a failing unit stays due and is
		/// governed by the backoff. Errors are logged, not rethrown, and the method then returns
		/// true.
		/// </summary>
		private bool DownloadCapturesFromUnit(bool madeConnection, ILoggableUnit unit, ICaptureable captureUnit)
		{
			try
			{
				captureUnit.LastCaptureDownloadSucceeded = false;
				LogCaptures(unit);
				UpdateCaptureTime(captureUnit);
				captureUnit.LastCaptureDownloadSucceeded = true;
			}
			catch (Exception e)
			{
				ApplicationLog.WriteFormattedEntry(e, "Error! Captures for {0} not downloaded.", unit);
				madeConnection = true;
			}

			return madeConnection;
		}

		/// <summary>
		/// Mirrors the capture path: LastLogSuccessful is set true and NextLog advanced only after
		/// LogTelemetry succeeds, and any failure is logged and returns true so the caller
		/// disconnects.
		/// </summary>
		private bool LogTelemetryFromUnit(bool madeConnection, ILoggableUnit unit)
		{
			try
			{
				unit.LastLogSuccessful = false;
				LogTelemetry(unit);
				UpdateLogTime(unit);
				unit.LastLogSuccessful = true;
				ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "Logged site {0}.", unit.UnitName);
			}
			catch (LoggingException e)
			{
				ApplicationLog.WriteFormattedEntry(e, "Error logging telemetry for {0}.", unit);
				madeConnection = true;
			}
			catch (Exception e)
			{
				ApplicationLog.WriteFormattedEntry(e, "Error! Telemetry for {0} not logged.", unit);
				madeConnection = true;
			}

			return madeConnection;
		}

		/// <summary>
		/// Downloads and logs the captures for the unit.
		/// </summary>
		public void LogCaptures(ILoggableUnit unit)
		{
			try
			{
				// The finally block pairs this with CaptureDownloadFinished. The cast below
				// assumes the unit implements ICaptureable, as the callers here check.
				OnCaptureDownloadStarted(unit);

				var captureUnit = unit as ICaptureable;
				List<TelemetrySnapshot> snapshots = captureUnit.GetCaptureSnapshots();

				// Log each channel to the Logger
				LogSnapshots(unit, snapshots, true);

				// set the captures time to the newest time we got
				captureUnit.LastCaptureDownloadTime = GetNewestSnapshotTime(snapshots, captureUnit.LastCaptureDownloadTime);
			}
			catch (TimeoutException e)
			{
				throw new LoggingException("Timeout", e);
			}
			catch (InvalidOperationException e)
			{
				throw new LoggingException("Site connection error.", e);
			}
			finally
			{
				OnCaptureDownloadFinished(unit);
			}
		}

		/// <summary>
		/// Returns the latest snapshot timestamp later than t, converted to local time, or t
		/// unchanged when the list is empty or nothing is newer.
		/// </summary>
		private DateTime GetNewestSnapshotTime(List<TelemetrySnapshot> snapshots, DateTime t)
		{
			foreach (var snapshot in snapshots)
			{
				if (snapshot.Timestamp > t)
				{
					t = snapshot.Timestamp.ToLocalTime();
				}
			}

			return t;
		}

		/// <summary>
		/// Updates the targets Next Poll field.
		/// </summary>
		private static void UpdateLogTime(ILoggable target)
		{
			// Steps NextLog forward by whole intervals until it passes LastLog, keeping the
			// original grid; for example, interval 15, NextLog 10:00 and LastLog 10:32 give delta
			// 32, floor(32/15)=2, plus 1 is 3, so NextLog becomes 10:45. If NextLog is already
			// after LastLog, nothing changes. A zero or negative interval sets NextLog to LastLog.
			if (target.LoggingInterval > 0)
			{
				if (target.NextLog <= target.LastLog)
				{
					TimeSpan delta = target.LastLog - target.NextLog;
					target.NextLog = target.NextLog.AddMinutes((Math.Floor(delta.TotalMinutes / target.LoggingInterval) + 1) * target.LoggingInterval);
				}
			}
			else
			{
				target.NextLog = target.LastLog;
			}
		}

		/// <summary>
		/// Updates the targets Next Poll field.
		/// </summary>
		private void UpdateCaptureTime(ICaptureable unit)
		{
			// Same stepping, measured against the current time; for example, interval 60,
			// NextCaptureDownloadTime 08:00 and now 08:10 give floor(10/60)=0, plus 1, so the next
			// time is 09:00. A zero or negative interval copies LastCaptureDownloadTime.
			if (unit.DownloadCapturesInterval > 0)
			{
				if (unit.NextCaptureDownloadTime <= DateTime.Now)
				{
					TimeSpan delta = DateTime.Now - unit.NextCaptureDownloadTime;
					unit.NextCaptureDownloadTime = unit.NextCaptureDownloadTime.AddMinutes((Math.Floor(delta.TotalMinutes / unit.DownloadCapturesInterval) + 1) * unit.DownloadCapturesInterval);
				}
			}
			else
			{
				unit.NextCaptureDownloadTime = unit.LastCaptureDownloadTime;
			}
		}

		/// <summary>
		/// Each raiser checks for subscribers first, because invoking an event with no handlers
		/// would throw.
		/// </summary>
		private void OnLoggingStarted(IUnit unit)
		{
			if (LoggingStarted != null)
			{
				LoggingStarted(this, new LoggingEventArgs(unit));
			}
		}

		private void OnLoggingFinished(IUnit unit)
		{
			if (LoggingFinished != null)
			{
				LoggingFinished(this, new LoggingEventArgs(unit));
			}
		}

		private void OnCaptureDownloadStarted(IUnit unit)
		{
			if (CaptureDownloadStarted != null)
			{
				CaptureDownloadStarted(this, new CaptureDownloadEventArgs(unit));
			}
		}

		private void OnCaptureDownloadFinished(IUnit unit)
		{
			if (CaptureDownloadFinished != null)
			{
				CaptureDownloadFinished(this, new CaptureDownloadEventArgs(unit));
			}
		}
	}
}
