/*
 * Connects to an ARC Plus site by running an ordered list of step delegates that the constructor
 * picks from the connection mode. BeginConnect runs RunConnection on a delegate's asynchronous
 * invocation. RunConnection executes each step in turn until one returns false, Cancel is called
 * or the connection drops, then reports Success, Canceled or Failed to the site and either keeps
 * or disposes the connection. Most steps register or refresh parameters, send them with
 * PollAllArcData and block in WaitForArcData until nothing is pending. The steps share m_cancel,
 * m_configChanged and two progress fields: each download step adds the previous block size to the
 * running progress and sets its own.
 */
using System;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;

using NotConnectedException = ValreVex.RemoteControls.ArcPlus.IO.NotConnectedException;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// One instance holds one fixed step list. RunConnection resets m_configChanged and the
	/// progress fields at its start, but m_cancel and m_connectionDropped stay set once raised.
	/// </summary>
	internal sealed class Connector
	{
		#region "Constructor"

		public Connector(ArcSite site, string password, ConnectionMode mode, bool encrypted)
		{
			m_site = site;
			m_password = password;
			m_disconnectWhenDone = (mode == ConnectionMode.DownloadAlarms);

			// AnswerCall has no OpenConnection step, so the sequence begins on a connection that
			// already exists.
			if (mode != ConnectionMode.AnswerCall)
			{
				m_states.Add(OpenConnection);
			}

			// TcpOnly stops after opening the socket: no key exchange, login or download.
			if (mode == ConnectionMode.TcpOnly)
			{
				return;
			}

            if (encrypted)
            {
                m_states.Add(RequestSecureConnection);
            }

			// Key exchange and login follow for every other mode, so CheckPassword always runs
			// after the key has been obtained.
			m_states.Add(RequestEncryptionKey);
			m_states.Add(CheckPassword);

			// Reconnect modes skip the download setup, the firmware check and the permission
			// check. ReconnectForUpload also adds nothing in the next switch, so it ends right
			// after CheckPassword.
			switch (mode)
			{
				case ConnectionMode.Reconnect:
				case ConnectionMode.ReconnectForUpload:
					break;
				default:
					m_states.Add(PrepareForDownload);
					m_states.Add(ValidateFirmwareVersion);
					m_states.Add(CheckPermissions);
					break;
			}

			// Order matters here. ReadFromCache must come before CheckCrc so the cached CRC is
			// what gets compared, and CheckCrc must come before the download steps because it sets
			// m_configChanged, which they test.
			switch (mode)
			{
				case ConnectionMode.Full:
				case ConnectionMode.AnswerCall:
					m_states.Add(AuthorizeSite);
					m_states.Add(PrepareArcPlus);
					m_states.Add(ReadFromCache);
					m_states.Add(CheckCrc);
					m_states.Add(DownloadArcPlusSettings);
					m_states.Add(DownloadSiteList);
					m_states.Add(DownloadArcPlusChannels);
					m_states.Add(DownloadTimers);
					m_states.Add(DownloadMacros);
					m_states.Add(DownloadJetData);
					m_states.Add(DownloadUserList);
					m_states.Add(DownloadNetworkPassword);
					m_states.Add(DownloadArc16s);
					// Event and alarm steps are only added when the site has a network whose flags
					// allow them. Without a network, neither list is downloaded.
					if (m_site.MyNetwork != null)
					{
						if (!m_site.MyNetwork.IgnoreEvents)
						{
							m_states.Add(DownloadEventList);
						}
						if (!m_site.MyNetwork.IgnoreAlarms)
						{
							m_states.Add(DownloadAlarmList);
						}
					}
					m_states.Add(CompleteDownload);
					m_states.Add(Subscribe);
					break;
				case ConnectionMode.DownloadConfiguration:
					m_states.Add(AuthorizeSite);
					m_states.Add(PrepareArcPlus);
					m_states.Add(ReadFromCache);
					m_states.Add(CheckCrc);
					m_states.Add(DownloadArcPlusSettings);
					m_states.Add(DownloadSiteList);
					m_states.Add(DownloadArcPlusChannels);
					m_states.Add(DownloadTimers);
					m_states.Add(DownloadMacros);
					m_states.Add(DownloadJetData);
					m_states.Add(DownloadUserList);
					m_states.Add(DownloadNetworkPassword);
					m_states.Add(DownloadArc16s);
					m_states.Add(CompleteDownload);
					break;
				// SiteList and DownloadAlarms never run CheckCrc, so m_configChanged stays true
				// from RunConnection and their refresh steps always do a full read.
				case ConnectionMode.SiteList:
					m_states.Add(AuthorizeSite);
					m_states.Add(DownloadArcPlusSettings);
					m_states.Add(DownloadSiteList);
					break;
				case ConnectionMode.Reconnect:
					m_states.Add(Subscribe);
					break;
				case ConnectionMode.DownloadAlarms:
					m_states.Add(AuthorizeSite);
					m_states.Add(DownloadSiteList);
					m_states.Add(DownloadAlarmListForWarpEngine);
					break;
            }
		}
		
		#endregion
		#region "Public interface"

		/// <summary>
		/// Completion callback for BeginConnect. The handler travels as AsyncState so EndInvoke can
		/// be called on the same delegate. Any exception that escaped RunConnection is discarded
		/// here.
		/// </summary>
		public void EndConnect(IAsyncResult result)
		{
			try
			{
				((RunConnectionHandler)result.AsyncState).EndInvoke(result);
			}
			catch (NullReferenceException)
			{ }
			catch (Exception)
			{ }
		}

		public void BeginConnect()
		{
			// RunConnection runs on the thread that asynchronous delegate invocation provides. The
			// caller returns at once and learns the outcome through the site's
			// HandleConnectionResult.
			RunConnectionHandler handler = RunConnection;
			handler.BeginInvoke(EndConnect, handler);
		}

		private void RunConnection()
		{
			// Keep-alive stays off while the steps run. It is switched back on only after a
			// successful run that keeps the connection open.
			m_site.Connection.KeepAlive = false;

			using (m_site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in m_site.Units)
				{
					unit.ResetValueReceived(true);
				}
			}
			// The handler sets m_cancel and m_connectionDropped, which stop the step loop and the
			// wait loops. The finally block detaches it.
			m_site.Connection.Disconnected += Connection_Disconnected;
			// Defaults to a full download. Only CheckCrc can clear it.
			m_configChanged = true;

			try
			{
				if (m_site.ArcPlus != null && m_site.ArcPlus.ArcData != null)
				{
					// The stored configuration CRC is cleared before any step runs, so a value
					// from an earlier session does not carry into this run. A failure here is
					// ignored.
					m_site.ArcPlus.ArcData[PidParameter.ArcPlusConfigCrcPid].SetData(0);
				}
			}
			catch (Exception)
			{ }

			m_currentDownloadProgress = 0;
			m_currentDownloadBlockSize = 0;
			try
			{
				bool result = true;
				foreach (ConnectionStateHandler state in m_states)
				{
					// m_cancel is checked before each step. A cancel set during the final step
					// goes unnoticed because the loop then ends with result still true.
					if (m_cancel || !state())
					{
						result = false;
						break;
					}
				}

				if (result)
				{
					if (m_disconnectWhenDone)
					{
						m_site.HandleConnectionResult(SiteConnectionResult.Success, "Disconnecting");
						m_site.Connection.Dispose();
					}
					else
					{
						m_site.HandleConnectionResult(SiteConnectionResult.Success, "Connected");
						m_site.Connection.KeepAlive = true;
					}
				}
				else
				{
					// A dropped connection sets both flags, so it is reported as Failed, not
					// Canceled. A refused authorization or a user Cancel reports Canceled.
					if (m_cancel && !m_connectionDropped)
                    {
                        m_site.HandleConnectionResult(SiteConnectionResult.Canceled, "Cancelled");
					}
					else
					{
						m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Failed");
					}
					m_site.Connection.Dispose();
				}
			}
            catch (TimeoutException ex)
			{
				// Timeouts caused by a cancelled alarms connection attempt can leave a new connection
				// not-fully-established. We want to start the connection again completely from the beginning
				// for alarms. Disconnect, not reconnect. This way the user will still be able to use the
				// instrument during the connection attempt
				ApplicationLog.WriteEntry(ex);

                // The alarm-only download treats a timeout as finished and tears the connection
                // down completely. The next alarm attempt then starts from scratch instead of
                // reusing a half-built connection.
                if (m_disconnectWhenDone)
                {
                    m_site.HandleConnectionResult(SiteConnectionResult.Success, "Disconnecting");
                    m_site.Connection.Dispose();
                }
                else
				{
					m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Timeout");
					// Other modes call Disconnect rather than Dispose after a timeout, unlike the
					// failure paths above.
					m_site.Connection.Disconnect();
				}
			}
			catch (OperationCanceledException ex)
			{
				// silently ignore
				ApplicationLog.WriteEntry(ex);
			}
			catch (System.Threading.ThreadAbortException ex)
			{
				// silently ignore
				ApplicationLog.WriteEntry(ex);
			}
			catch (System.Threading.ThreadInterruptedException ex)
			{
				// silently ignore
				ApplicationLog.WriteEntry(ex);
			}
            catch (Exception ex)
            {
                // Any other failure is logged, reported as Failed, and the connection is disposed.
                ApplicationLog.WriteEntry(ex);
                m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Failed");
                m_site.Connection.Dispose();
            }
            finally
			{
				try
				{
					// The connection may have been replaced or cleared by the site during the run.
					// A failure while unsubscribing is only logged.
					if (m_site.Connection != null)
					{
						m_site.Connection.Disconnected -= Connection_Disconnected;
					}
				}
				catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex);
				}
			}
		}

		/// <summary>
		/// Only raises a flag. The steps and wait loops poll it, so blocking calls such as Connect
		/// or SendSynchronously finish before the cancel takes effect.
		/// </summary>
		public void Cancel()
		{
			m_cancel = true;
		}

		#endregion
		#region "Private helpers"

		private bool OpenConnection()
		{
			bool result = false;
			m_site.Connection.KeepAlive = false;
			m_site.HandleConnectionProgress("Connecting...");
			ConnectionResult connectResult = m_site.Connection.Connect();

			// A cancel during Connect returns false without reporting anything here. RunConnection
			// then reports Canceled.
			if (m_cancel)
			{
				result = false;
			}
			else if (connectResult != ConnectionResult.Connected)
			{
				m_site.HandleConnectionResult(SiteConnectionResult.Failed, ConnectionResultMessage.GetStatusMessage(connectResult));
			}
			else
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Asks for a nonce and waits up to 5 seconds in 1 ms sleeps until Token.Nonce becomes
		/// non-null, or until cancel. It returns true in every case, so RequestEncryptionKey always
		/// runs next.
		/// </summary>
		private bool RequestSecureConnection()
        {
			m_site.Connection.Token.SetPassword(m_password);
			m_site.HandleConnectionProgress("Securing connection...");
            // Cleared first so that only a nonce arriving after this request ends the wait.
            m_site.Connection.Token.Nonce = null;
            try
            {
                TimeSpan timeout = new TimeSpan(0, 0, 5);
                m_site.Connection.QueueMessage(new MsgRequestSecureConnection(m_site.ActiveConnection.UserName), ArcUnitNumber.Plus);
                m_site.Connection.FlushQueue();
                ValreVex.Core.Timeout to = new ValreVex.Core.Timeout(timeout);
                while (m_site.Connection.Token.Nonce == null)
                {
                    System.Threading.Thread.Sleep(1);
                    if (to.Expired || m_cancel)
                    {
                        break;
                    }
                }
            }
            catch (NotConnectedException)
            {
                m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Connection dropped");
			}

			return true;
        }

		private bool RequestEncryptionKey()
		{
			bool result = false;
			m_site.Connection.Token.SetPassword(m_password);
			m_site.HandleConnectionProgress("Verifying password...");
			// KeyValue 0 means no key yet. The loop below waits for it to become non-zero.
			m_site.Connection.Token.KeyValue = 0;
			try
			{
				// TCP gets one attempt using the connection's MaxResponseTime. Other methods get
				// three attempts of 5 seconds each, so a silent modem fails after about 15
				// seconds.
				int attempts = (m_site.ActiveConnection.ConnectionMethod == ConnectionMethod.Tcp) ? 1 : 3;
				bool timeoutOccurred = false;
				TimeSpan timeout = (attempts > 1) ? TimeSpan.FromSeconds(5) : m_site.Connection.MaxResponseTime;

				for (int attempt = 0; attempt < attempts; attempt++)
				{
					m_site.Connection.QueueMessage(new MsgRequestUserKey(m_site.ActiveConnection.UserName), ArcUnitNumber.Plus);
					m_site.Connection.FlushQueue();
					timeoutOccurred = false;

					ValreVex.Core.Timeout to = new ValreVex.Core.Timeout(timeout);
					while (m_site.Connection.Token.KeyValue == 0)
					{
						System.Threading.Thread.Sleep(1);
						if (to.Expired)
						{
							timeoutOccurred = true;
							break;
						}
						if (m_cancel)
						{
							break;
						}
					}
					// Stops retrying as soon as a key arrives or the user cancels. timeoutOccurred
					// therefore describes only the last attempt.
					if (m_site.Connection.Token.KeyValue != 0 || m_cancel)
					{
						break;
					}
				}

				if (timeoutOccurred)
				{
					m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Timeout");
				}
				// Success depends only on a key being present. A cancel with no key returns false
				// without the Timeout message.
				result = m_site.Connection.Token.KeyValue != 0;
			}
			catch (NotConnectedException)
			{
				m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Connection dropped");
			}

			return result;
		}

		private bool CheckPassword()
		{
            // Login is checked with one synchronous QueryLogin exchange. Any acknowledgement other
            // than Valid counts as bad credentials.
            bool result = (m_site.Connection.SendSynchronously(new ArcMessage(ArcMessageType.QueryLogin), m_site.Connection.MaxResponseTime).State == AckState.Valid);

			if (!result)
			{
				m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Incorrect username or password");
			}

			return result;
		}

		private bool PrepareForDownload()
		{
			// Sets the divisor CalculateInitializedPidPercentage uses. Modes without this step
			// keep the field's initial 25000.
			m_expectedPidCount = ArcSite.Behavior.DownloadAllPids ? 63000 : 22000;
			m_site.HandleConnectionProgress("Downloading configuration...");
			using (m_site.Units.CreateReaderLock())
			{
				foreach (ArcUnit unit in m_site.Units)
				{
					// Every unit is marked not received, so WaitForArcData and the progress
					// fraction measure only this download.
					unit.ArcData.MarkAllNotReceived();
				}
			}
			return true;
		}

		private bool ValidateFirmwareVersion()
		{
			bool result = false;

			if (m_site.ArcPlus == null)
			{
				// Creates the ARC Plus unit on first connect, since every later step dereferences
				// m_site.ArcPlus.
				m_site.Units.Add(new ArcPlusUnit(m_site));
			}

			m_site.ArcPlus.SiteList.Clear();
            m_site.ArcPlus.ArcData.SetAllStates(PidState.Ok);
			m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusFirmwareVersionPid));
			PollAllArcData();
			// The version must be on hand before the comparison, and AuthorizeSite later chooses
			// its serial-number pid from it.
			WaitForArcData();

			try
			{
				System.Version version = m_site.ArcPlus.FirmwareVersion;
				System.Version requiredVersion = ArcSite.Behavior.MinimumFirmwareVersion;
				m_site.ArcPlus.ArcData.FirmwareVersion = m_site.ArcPlus.FirmwareVersion;
				// A version that cannot be read or parsed falls into the catch blocks below and
				// leaves result false, which is reported as a firmware failure.
				result = version >= requiredVersion;
			}
			catch (ArgumentNullException)
			{ }
			catch (ArgumentOutOfRangeException)
			{ }
			catch (ArgumentException)
			{ }
			catch (FormatException)
			{ }
			catch (OverflowException)
			{ }

			if (!result)
			{
				m_site.HandleConnectionResult(SiteConnectionResult.Failed, string.Format("Firmware version {0} or newer is required. Site firmware is version {1}", ArcSite.Behavior.MinimumFirmwareVersion, m_site.ArcPlus.FirmwareVersion));
			}

			return result;
		}

		private bool AuthorizeSite()
		{
			// This step also runs without ValidateFirmwareVersion, so it creates the ARC Plus unit
			// itself when none exists.
			if (m_site.ArcPlus == null)
			{
				m_site.Units.Add(new ArcPlusUnit(m_site));
			}

			// get the serial number first
			if (m_site.ArcPlus.FirmwareVersion >= ArcPlusUnit.FullSerialNumberVersion)
			{
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusFullSerialNumberPid));
			}
			else
			{
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusSerialNumberPid));
			}

			// then the features list
			m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusFeaturesPid));
			PollAllArcData();
			WaitForArcData();

			string serialNumber = m_site.ArcPlus.SerialNumberDigits;
			string authCode = m_site.ArcPlus.AutoPilotAuthorizationCode;

			AuthorizationRequiredEventArgs eventArgs = new AuthorizationRequiredEventArgs(serialNumber, authCode);
			// The site's subscribers decide through eventArgs.Authorized. The serial number and
			// code passed in are the values polled just above.
			m_site.OnAuthorizationRequired(eventArgs);

			if (!eventArgs.Authorized)
			{
				// A refusal is treated as a cancel, not a failure, so RunConnection reports
				// Canceled. No failure message is sent from here.
				m_cancel = true;
			}

			return eventArgs.Authorized;
		}

		private bool CheckPermissions()
		{
			m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusPermissionPid));
			PollAllArcData();
			WaitForArcData();

			ArcPermissions permissions = m_site.ArcPlus.CurrentPermissions;
			bool authorized = false;
			try
			{
				// If the security-level handler throws, authorized stays false and the step fails
				// with the access-level message.
				m_site.HandleSecurityLevelRead(permissions.ToArcPermission(), out authorized);
			}
			catch (Exception)
			{ }

			if (!authorized)
			{
				m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Insufficient user access level");
			}

			return authorized;
		}

		private bool PrepareArcPlus()
		{
			m_site.HandleConnectionProgress("Preparing ARC Plus...");

			if (m_site.ArcPlus == null)
			{
				m_site.Units.Add(new ArcPlusUnit(m_site));
				// Default user data is created only for a unit made here. An existing unit keeps
				// its user list.
				m_site.ArcPlus.UserList.CreateDefaultData();
			}

			m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusSimpleConfigPid));

			PollAllArcData();
			WaitForArcData();
			return true;
		}

		private bool DownloadArcPlusSettings()
		{
			m_site.HandleConnectionProgress("Reading site settings...");
			m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusConfigurationPid));
			PollAllArcData();
			WaitForArcData();
			// The custom vocabulary pid is read only when ESI is installed and the firmware is at
			// least CustomVocabularyVersion, both known from the configuration just read.
			if (m_site.ArcPlus.EsiInstalled && m_site.ArcPlus.FirmwareVersion >= ArcPlusUnit.CustomVocabularyVersion)
			{
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.EsiCustomVocabularyPid));
				PollAllArcData();
				WaitForArcData();
			}

			string errorMessage;
			if (!m_site.IsArcadiaSupported(out errorMessage))
			{
				// An unsupported site shows a blocking message box on this worker thread.
				// Returning false then ends the sequence, which is reported as Failed.
				System.Windows.Forms.MessageBox.Show(errorMessage, "Arcadia not supported");
				return false;
			}

			m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusFirmwareVersionPid));		// re-read the firmware version, now that we have the configuration
			PollAllArcData();
			WaitForArcData();

			// With an unchanged CRC, the cached settings loaded by ReadFromCache stand and the
			// full refresh is skipped.
			if (!m_configChanged)
			{
				return true;
			}

			m_site.ArcPlus.RefreshData();
			PollAllArcData();
			WaitForArcData();
			return true;
		}

		private bool ReadFromCache()
		{
			m_site.HandleConnectionProgress("Reading cache...");
			if (m_site.ArcPlus != null)
			{
				// A default unit is created before the cache is read, using the current alias and
				// hierarchy, so cached values have a unit to land in.
				m_site.ArcPlus.CreateDefaultUnit(string.Empty, m_site.ArcPlus.Alias, m_site.ArcPlus.Hierarchy);
				m_site.ArcPlus.ReadFromCache();
                // Cached values are marked Ok so that later polls do not request them again.
                m_site.ArcPlus.ArcData.SetAllStates(PidState.Ok);
			}

			return true;
		}
		
		private bool CheckCrc()
		{
			if (m_site.ArcPlus != null)
			{
				// Compares the CRC present before the poll with the freshly polled one. Any
				// difference, or a forced full download, means the whole configuration is read
				// again.
				uint crcRead = m_site.ArcPlus.ConfigCrc;
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(PidParameter.ArcPlusConfigCrcPid));
				PollAllArcData();
				WaitForArcData();
				m_configChanged = (crcRead != m_site.ArcPlus.ConfigCrc);
			}
			else
			{
				m_configChanged = true;
			}

			if (m_site.ForceFullDownloadOnNext)
			{
				m_configChanged = true;
			}

			if (m_configChanged)
			{
				m_site.HandleFullConfigurationDownloadRequired();
			}

			return true;
		}

		private bool DownloadSiteList()
		{
			// The first progress step. Example without DownloadAllPids: progress 0 + 0 = 0, block
			// becomes 0.01. DownloadArcPlusChannels then starts at 0.01 with a block of 0.6.
			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = ArcSite.Behavior.DownloadAllPids ? 0.05 : 0.01;
			m_site.HandleConnectionProgress("Reading site list...", m_currentDownloadProgress);

			if (!m_configChanged)
			{
				return true;
			}

			m_site.ArcPlus.RefreshSiteList();
			PollAllArcData();
			WaitForArcData();
			// The site is notified only after a real refresh, not when the list was skipped.
			m_site.HandleSiteListReceived();
			return true;
		}

		private bool DownloadArcPlusChannels()
		{
			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = 0.6;
			m_site.HandleConnectionProgress("Reading channel settings...", m_currentDownloadProgress);

			if (!m_configChanged)
			{
				return true;
			}

			// The VeloNet setup pids are registered only when the firmware supports the
			// annunciator setup pid.
			if (m_site.ArcPlus.ArcData[VeloNetProtocolPid.VeloNetAnnunciatorSetup].IsValidFor(m_site.ArcPlus.FirmwareVersion))
			{
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(VeloNetProtocolPid.VeloNetAnnunciatorSetup));
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(VeloNetProtocolPid.VeloNetSoft1Setup));
				m_site.ArcPlus.ArcData.RegisterPid(new Pid(VeloNetProtocolPid.VeloNetSoft2Setup));
			}

			// Channels must be created before RefreshChannelData so their parameters exist to be
			// polled.
			m_site.ArcPlus.CreateChannels();
			m_site.ArcPlus.RefreshChannelData();
			PollAllArcData();
			WaitForArcData();
			return true;
		}
		
		private bool DownloadMacros()
		{
			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = ArcSite.Behavior.DownloadAllPids ? 0.2 : 0.1;
			m_site.HandleConnectionProgress("Reading macros...", m_currentDownloadProgress);

			if (!m_configChanged)
			{
				return true;
			}

			// Two rounds are needed: the first polls each macro's line count, and RefreshMacros
			// can then request the lines themselves.
			m_site.ArcPlus.PrepareMacroData();
			foreach (ArcPlusMacro macro in m_site.ArcPlus.Macros)
			{
				macro.RefreshLineCount();
			}
			PollAllArcData();
			WaitForArcData();
			m_site.ArcPlus.RefreshMacros();
			PollAllArcData();
			WaitForArcData();
			return true;
		}

		private bool DownloadTimers()
		{
			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = ArcSite.Behavior.DownloadAllPids ? 0.2 : 0.1;
			m_site.HandleConnectionProgress("Reading timers...", m_currentDownloadProgress);

			// Unlike the other download steps, timers and API settings are read even when the
			// configuration CRC is unchanged.
			m_site.ArcPlus.RefreshTimers();
			m_site.ArcPlus.RefreshApiSettings();
			PollAllArcData();
			WaitForArcData();

			return true;
		}

		private bool DownloadJetData()
		{
			// Jet data is loaded only when supported, regardless of m_configChanged, and adds
			// nothing to the progress.
			if (m_site.ArcPlus.SupportsJet)
			{
				m_site.ArcPlus.Jet.Load();
			}

			return true;
		}

		private bool DownloadUserList()
		{
			if (!m_configChanged)
			{
				return true;
			}

			// The user list is downloaded only with the UsersSetup permission read in
			// CheckPermissions. Otherwise the step succeeds without reading it.
			if (m_site.ArcPlus.CurrentPermissions.GetPermission(UserPermissions.UsersSetup))
			{
				m_site.ArcPlus.RefreshUserList();
				PollAllArcData();
				WaitForArcData();
			}

			return true;
		}

		private bool DownloadNetworkPassword()
		{
			if (!m_configChanged)
			{
				return true;
			}

			if (m_site.ArcPlus.CurrentPermissions.GetPermission(UserPermissions.NetworkPassword))
			{
				m_site.ArcPlus.RefreshNetworkPassword();
				PollAllArcData();
				WaitForArcData();
			}

			return true;
		}

		private bool DownloadArc16s()
		{
			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = 0.05;
			m_site.HandleConnectionProgress(string.Empty, m_currentDownloadProgress);

			// Arc16Sites is a bit mask where bit i means unit number i+1. For example, 5 (binary
			// 101) selects units 1 and 3.
			for (short i = 0; i < 4; ++i)
			{
				ArcUnitNumber unitNumber = (ArcUnitNumber)(i + 1);
				if ((m_site.ArcPlus.Arc16Sites & (1 << i)) == (1 << i))
				{
					Arc16Unit unit = (Arc16Unit)m_site.GetUnit(unitNumber);
					string unitName = string.Empty;
					ushort alias = 0;
					string hierarchy = string.Empty;

					if (unit == null)
					{
						// A flagged unit that does not exist yet is created only when
						// AlwaysAddArc16s is set. Otherwise it is skipped.
						if (ArcSite.Behavior.AlwaysAddArc16s)
						{
							unit = new Arc16Unit(m_site, unitNumber);
							m_site.Units.Add(unit);
						}
					}
					else
					{
						try
						{
							unitName = unit.UnitName;
							alias = unit.Alias;
							hierarchy = unit.Hierarchy;
						}
						catch (ArcPlusNotFoundException)
						{
							// If the unit's properties cannot be read, the unit is skipped for
							// this download.
							unit = null;
						}
					}

					if (unit != null)
					{
						unit.ArcData.FirmwareVersion = m_site.ArcPlus.FirmwareVersion;
						unit.RefreshData();
						PollAllArcData();
						WaitForArcData();

						// With an alias of 0 after the refresh, the name, alias and hierarchy
						// captured before the refresh are used to rebuild the default unit.
						if (!ArcSite.Behavior.AlwaysAddArc16s && unit.Alias == 0)
						{
							unit.CreateDefaultUnit(unitName, alias, hierarchy);
						}
					}
				}
			}

			return true;
		}

		private bool DownloadEventList()
		{
			int iterations = 0;

			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = ArcSite.Behavior.DownloadAllPids ? 0.05 : 0.15;
			m_site.HandleConnectionProgress("Reading event list...", m_currentDownloadProgress);

			m_site.ArcPlus.EventList.RefreshData();
			// Waits until the event list holds MaxEvents entries. There is no fixed time limit,
			// only the connection's receive timeout.
			while (m_site.ArcPlus.EventList.Count < EventData.MaxEvents)
			{
				if (m_site.Connection.ReceiveTimeoutExpired())
				{
                    MissingPidsEventArgs eventArgs = new MissingPidsEventArgs(GetMissingPids());
					// Subscribers receive the parameters still missing. Ignore keeps the partial
					// list; otherwise the thrown TimeoutException reaches RunConnection's timeout
					// handling.
					m_site.OnMissingPidsDetected(eventArgs);
                    if (eventArgs.Ignore)
                    {
                        break;
                    }
                    else
                    {
                        throw new TimeoutException("Timeout downloading event list.");
                    }
				}
				if (m_cancel)
				{
					break;
				}

				// Progress is reported on iterations 0, 4, 8 and so on, which is about every 200
				// ms with the 50 ms sleep.
				if (iterations++ % 4 == 0)
				{
					// Example: block 0.15, received fraction 0.4 and progress 0.86 give 0.15 × 0.4
					// + 0.86 = 0.92.
					double progress = m_currentDownloadBlockSize * CalculateInitializedPidPercentage() + m_currentDownloadProgress;
					m_site.HandleConnectionProgress(progress);
				}

				System.Threading.Thread.Sleep(50);
			}

			return true;
		}
		
		private bool DownloadAlarmList()
		{
			int iterations = 0;

			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = ArcSite.Behavior.DownloadAllPids ? 0.05 : 0.09;
			m_site.HandleConnectionProgress("Reading alarm list...", m_currentDownloadProgress);
			using (m_site.Units.CreateReaderLock())
			{
				foreach (ArcUnit unit in m_site.Units)
				{
					// Each unit's alarm list is refreshed and awaited in turn while the units
					// reader lock is held. An ignored timeout moves on to the next unit.
					unit.AlarmList.RefreshData();
					while (unit.AlarmList.Count < AlarmData.MaxAlarms)
					{
						if (m_site.Connection.ReceiveTimeoutExpired())
						{
                            MissingPidsEventArgs args = new MissingPidsEventArgs(GetMissingPids());
                            m_site.OnMissingPidsDetected(args);
                            if (args.Ignore)
                            {
                                break;
                            }
                            else
                            {
                                throw new TimeoutException("Timeout downloading alarm list from " + m_site.ArcPlus.UnitName + ".");
                            }
						}
						if (m_cancel)
						{
							break;
						}

						if (iterations++ % 4 == 0)
						{
							double progress = m_currentDownloadBlockSize * CalculateInitializedPidPercentage() + m_currentDownloadProgress;
							m_site.HandleConnectionProgress(progress);
						}

						System.Threading.Thread.Sleep(50);
					}

					// A cancel ends both loops, so later units are not refreshed.
					if (m_cancel)
					{
						break;
					}
				}
			}

			return true;
		}

		private bool DownloadAlarmListForWarpEngine()
		{
			int iterations = 0;

			m_currentDownloadProgress += m_currentDownloadBlockSize;
			m_currentDownloadBlockSize = ArcSite.Behavior.DownloadAllPids ? 0.05 : 0.09;
			m_site.HandleConnectionProgress("Reading alarm list...", m_currentDownloadProgress);
			using (m_site.Units.CreateReaderLock())
			{
				foreach (ArcUnit unit in m_site.Units)
				{
					// Same as DownloadAlarmList except that RefreshDataWithoutClear is called
					// instead of RefreshData.
					unit.AlarmList.RefreshDataWithoutClear();
					while (unit.AlarmList.Count < AlarmData.MaxAlarms)
					{
						if (m_site.Connection.ReceiveTimeoutExpired())
						{
							MissingPidsEventArgs args = new MissingPidsEventArgs(GetMissingPids());
							m_site.OnMissingPidsDetected(args);
							if (args.Ignore)
							{
								break;
							}
							else
							{
								throw new TimeoutException("Timeout downloading alarm list from " + m_site.ArcPlus.UnitName + ".");
							}
						}
						if (m_cancel)
						{
							break;
						}

						if (iterations++ % 4 == 0)
						{
							double progress = m_currentDownloadBlockSize * CalculateInitializedPidPercentage() + m_currentDownloadProgress;
							m_site.HandleConnectionProgress(progress);
						}

						System.Threading.Thread.Sleep(50);
					}

					if (m_cancel)
					{
						break;
					}
				}
			}

			return true;
		}
		
		private bool CompleteDownload()
		{
			// Adds the last block in full and reports the final figure, which still includes a
			// received-fraction term.
			m_currentDownloadProgress += m_currentDownloadBlockSize;
			double progress = m_currentDownloadBlockSize * CalculateInitializedPidPercentage() + m_currentDownloadProgress;
			m_site.HandleConnectionProgress(progress);
			return true;
		}
		
		private bool Subscribe()
		{
			m_site.HandleConnectionProgress("Subscribing to real-time data...", m_currentDownloadProgress);
			using (m_site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in m_site.Units)
				{
					((ArcUnit)unit).Subscribe();
				}
			}
			// One flush after every unit has subscribed, rather than one per unit.
			m_site.Connection.FlushQueue();

			return true;
		}

		private void PollAllArcData()
		{
            using (m_site.Units.CreateReaderLock())
			{
				foreach (ArcUnit unit in m_site.Units)
				{
					// Each unit polls its own parameters under its site letter. The single flush
					// after the loop sends them all together.
					unit.ArcData.PollUninitialized(m_site.Connection, unit.SiteLetter);
				}
			}
			m_site.Connection.FlushQueue();
		}

		/// <summary>
		/// Parameters stuck in BulkInitialize are set back to Uninitialized, so the next
		/// PollAllArcData requests them again.
		/// </summary>
		private void PrepareBulkInitializeRetry()
		{
            using (m_site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in m_site.Units)
				{
					((ArcUnit)unit).ArcData.SetAllStates(PidState.Uninitialized, delegate(ArcParameter p)
					{
						return p.State == PidState.BulkInitialize;
					});
				}
			}
		}
		
		/// <summary>
		/// Returns a fraction, not a percentage. For example, 11000 received against an expected
		/// 22000 gives 0.5.
		/// </summary>
		private double CalculateInitializedPidPercentage()
		{
			double count = 0;

			using (m_site.Units.CreateReaderLock())
			{
				foreach (ArcUnit unit in m_site.Units)
				{
					count += unit.ArcData.CalculateReceivedCount();
				}
			}

			return count / m_expectedPidCount;
		}

		private IEnumerable<ArcParameter> GetMissingPids()
		{
            List<ArcParameter> parameters = new List<ArcParameter>();

			using (m_site.Units.CreateReaderLock())
			{
				foreach (ArcUnit unit in m_site.Units)
				{
					// Takes TopUninitialized(20) from each unit, so the list grows with the number
					// of units.
					parameters.AddRange(unit.ArcData.TopUninitialized(20));
				}
			}

            return parameters;
		}

		private void WaitForArcData()
		{
			int iterations = 0;

			// LastReceive is reset to now, so time spent before this wait does not count toward
			// RePollModemPids' idle check.
			m_site.Connection.LastReceive = DateTime.Now;
			while (m_site.IsArcDataPending())
			{
				if (m_cancel)
				{
					// A cancel returns quietly and leaves data pending. The step then carries on,
					// and RunConnection's loop stops before the next step.
					return;
				}

				if (m_site.Connection.ReceiveTimeoutExpired())
				{
                    MissingPidsEventArgs args = new MissingPidsEventArgs(GetMissingPids());
                    m_site.OnMissingPidsDetected(args);
                    if (args.Ignore)
                    {
                        return;
                    }
                    else
                    {
                        throw new TimeoutException("Timeout waiting for response from site");
                    }
				}

				// Only modem links re-poll. Other methods rely on the receive timeout alone.
				if (m_site.ActiveConnection.ConnectionMethod == ConnectionMethod.Modem)
				{
					RePollModemPids();
				}

				if (iterations++ % 4 == 0)
				{
					double progress = m_currentDownloadBlockSize * CalculateInitializedPidPercentage() + m_currentDownloadProgress;
					m_site.HandleConnectionProgress(progress);
				}

				System.Threading.Thread.Sleep(50);
			}
		}
		
		private void RePollModemPids()
		{
			TimeSpan timeSinceReceive = DateTime.Now - m_site.Connection.LastReceive;
			TimeSpan timeSinceSend = DateTime.Now - m_site.Connection.LastSend;

			// Both directions must be idle. Example: with a 10 second modem timeout, a receive 12
			// seconds ago and a send 11 seconds ago trigger a re-poll, but a send 3 seconds ago
			// does not.
			if (timeSinceReceive > m_site.ModemPollingTimeout && timeSinceSend > m_site.ModemPollingTimeout)
			{
				PrepareBulkInitializeRetry();
				PollAllArcData();
			}
		}

		private void Connection_Disconnected(object sender, DisconnectedEventArgs e)
		{
			m_connectionDropped = true;
			m_cancel = true;
			// The reason is reported immediately. RunConnection then adds its own Failed report
			// once the loop stops.
			m_site.HandleConnectionResult(SiteConnectionResult.Failed, e.Message);
		}

		#endregion
		#region "Private data"

		private delegate bool ConnectionStateHandler();
		private delegate void RunConnectionHandler();

		/// <summary>
		/// Written by Cancel, AuthorizeSite and the disconnect handler, and read by the loops on
		/// the connecting thread, hence volatile.
		/// </summary>
		private volatile bool m_cancel;
		private string m_password;
		private ArcSite m_site;
		/// <summary>
		/// Built only in the constructor. RunConnection runs the steps in insertion order.
		/// </summary>
		private List<ConnectionStateHandler> m_states = new List<ConnectionStateHandler>();
		/// <summary>
		/// True forces the download steps to refresh. Cleared only by CheckCrc when the CRC matches
		/// and no full download is forced.
		/// </summary>
		private bool m_configChanged;
		/// <summary>
		/// Share of overall progress that the current step's waits may add on top of
		/// m_currentDownloadProgress.
		/// </summary>
		private double m_currentDownloadBlockSize;
		private double m_currentDownloadProgress;
		private volatile int m_expectedPidCount = 25000;
		private volatile bool m_connectionDropped;
		/// <summary>
		/// True only for DownloadAlarms: a successful run then disposes the connection instead of
		/// keeping it alive.
		/// </summary>
		private bool m_disconnectWhenDone;

		#endregion
	}
}
