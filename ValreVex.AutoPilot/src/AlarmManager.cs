/*
 * Tracks alarm events across a tree of networks, sites, units and alarm lists, and turns each new
 * alarm into a status bar update, an alarm window, a sound, an e-mail and an optional queued unit
 * log. Initialize hooks every existing network, and collection events then extend or trim the
 * hooks as networks, sites and units come and go. UnregisterAll walks the same tree again at
 * Shutdown to detach them. Several UI methods re-post themselves to the host's thread through
 * BeginInvoke, so the window, caption and sound are driven from that thread. Initialize must run
 * first, because m_myHost and EmailAlarmSettings stay null until it does.
 */
using ValreVex.AutoPilot.EmailAlerts;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.Core;
using ValreVex.Core.UI.Audio;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Logging;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace ValreVex.AutoPilot
{
    /// <summary>
    /// Singleton that reacts to alarms from every network, site and unit: status bar, new-alarm
    /// window, sound, e-mail and log-after-alarm queueing.
    /// </summary>
    sealed class AlarmManager : IDisposable
    {
        /// <summary>
        /// Has the same signature as NewAlarm, so NewAlarm can pass itself to BeginInvoke when
        /// called off the host thread.
        /// </summary>
        private delegate void NewAlarmNotification(IAlarm newAlarm);

        private delegate void UpdateAlarmListCaption(int count);

        /// <summary>
        /// Created once by the static initializer on first use of the type; the private constructor
        /// keeps it the only instance.
        /// </summary>
        private static readonly AlarmManager s_instance = new AlarmManager();

        /// <summary>
        /// One player is shared by all alarms: NewAlarm starts it, HandleNewAlarms stops it and
        /// Shutdown disposes it.
        /// </summary>
        private WavSound m_sound = new WavSound();

        /// <summary>
        /// Receives the units whose alarms pass the log-after flags; it is disposed in Shutdown.
        /// </summary>
        AlarmLoggerQueue m_logAfterAlarmQueue = new AlarmLoggerQueue();
        /// <summary>
        /// Null until the first CreateNewAlarmDialog, and replaced there whenever the window has
        /// been disposed.
        /// </summary>
        NewAlarmList m_newAlarmDialog;
        /// <summary>
        /// Every UI path dereferences this host, so a call made before Initialize throws
        /// NullReferenceException.
        /// </summary>
        IStatusbarHost m_myHost;        

        public static AlarmManager Instance
        {
            get { return s_instance; }
        }

        private AlarmManager()
        {
        }

        /// <summary>
        /// Read on each alarm in AlarmList_NewAlarm, so a change takes effect for the next alarm.
        /// </summary>
        public bool LogAfterCriticalAlarm { get; set; }
        
        public bool LogAfterWarningAlarm { get; set; }

        /// <summary>
        /// Seconds without a new alarm before a queued unit is logged.
        /// </summary>
        public int AlarmLogDelay { get; set; }

        /// <summary>
        /// Loaded once in Initialize; NewAlarm reads Enabled, CriticalOnly and the recipient lookup
        /// from it.
        /// </summary>
        public Settings EmailAlarmSettings { get; private set; }

        /// <summary>
        /// Must run before alarms arrive; NewAlarm uses the host and EmailAlarmSettings set here.
        /// </summary>
        public void Initialize(IStatusbarHost myHost)
        {
            m_myHost = myHost;

            EmailAlarmSettings = Settings.Load();

            LogAfterCriticalAlarm = Properties.Settings.Default.LogAfterCriticalAlarm;
            LogAfterWarningAlarm = Properties.Settings.Default.LogAfterWarningAlarm;
            AlarmLogDelay = (int)Properties.Settings.Default.AlarmLogDelay;

            // Existing networks are hooked under the reader lock; collection events then cover
            // networks added or removed later.
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    RegisterNetworkEvents(network);
                }
            }

            SiteManager.Networks.ItemAdded += networks_NetworkAdded;
            SiteManager.Networks.ItemRemoved += networks_NetworkRemoved;
        }

        /// <summary>
        /// Steps run in a fixed order: status bar, window, sound, e-mail, then the NewAlarmReceived
        /// event, so subscribers see the alarm after every built-in reaction.
        /// </summary>
        public void NewAlarm(IAlarm newAlarm)
        {
            // Alarm events can arrive on other threads; all UI and sound work is marshalled to the
            // host's thread, and returns before it runs.
            if (m_myHost.InvokeRequired)
            {
                // The alarm is wrapped as the single argument. The re-posted call then finds
                // InvokeRequired false and runs the steps below.
                m_myHost.BeginInvoke(new NewAlarmNotification(NewAlarm), new object[] { newAlarm });
                return;
            }

            // The Alarm panel reflects the total uncleared count across all networks, not only
            // this alarm.
            HandleUnclearedAlarms();

            if (Properties.Settings.Default.ShowNewAlarmMessage)
            {
                ShowNewAlarmDialog();
            }

            // With critical-only set, warnings still show the window but stay silent.
            if (Properties.Settings.Default.AlarmSoundEnabled && (!Properties.Settings.Default.PlaySoundForCriticalAlarmsOnly || newAlarm.Severity == AlarmSeverity.Critical))
            {
                // A sound already playing is left alone rather than restarted.
                if (!m_sound.Playing)
                {
                    string sound = Properties.Settings.Default.AlarmSound;

                    // A missing sound file only skips the sound; the e-mail and the event below
                    // still go ahead.
                    if (File.Exists(sound))
                    {
                        bool loop = Properties.Settings.Default.LoopAlarmSound;
                        int delay = (int)Properties.Settings.Default.LoopDelay;
                        // A timeout of 0 is passed when the loop timeout is turned off.
                        int timeout = Properties.Settings.Default.LoopTimeoutEnabled ? (int)Properties.Settings.Default.LoopTimeout : 0;

                        m_sound.Play(sound, loop, delay, timeout);
                    }
                }
            }

            if (EmailAlarmSettings.Enabled)
            {
                // With CriticalOnly set, a Warning alarm sends no mail; with it cleared, alarms of
                // any severity qualify.
                if (newAlarm.Severity == AlarmSeverity.Critical || !EmailAlarmSettings.CriticalOnly)
                {
                    // E-mail is silently skipped when SMTP is not ready; nothing is retried here.
                    if (SmtpManager.IsReady())
                    {
                        // The settings pick recipients per alarm, so different alarms can reach
                        // different addresses or none.
                        ICollection<string> emailAddresses = EmailAlarmSettings.GetEmailAddresses(newAlarm);

                        // No message is queued when no recipients match this alarm.
                        if (emailAddresses.Count > 0)
                        {
                            StringBuilder body = new StringBuilder();

                            // Builds lines such as "High Limit Alarm on <unit>:", then the
                            // message, a blank line, the time in "g" (short date and short time)
                            // format, severity and priority, two blank lines and a sender line. An
                            // unlisted alarm type yields "" here, so the first line then starts
                            // with a space.
                            body.AppendFormat("{0} Alarm on {1}:\r\n", GetAlarmType(newAlarm), newAlarm.MyAlarmList.MyUnit);
                            body.AppendLine(newAlarm.Message);
                            body.AppendLine();
                            body.AppendFormat("Time:\t\t{0}\r\n", newAlarm.AlarmLocalTime.ToString("g"));
                            body.AppendFormat("Severity:\t{0}\r\n", newAlarm.Severity);
                            body.AppendFormat("Priority:\t{0}\r\n", newAlarm.Priority);
                            body.AppendLine();
                            body.AppendLine();
                            body.AppendFormat("Sent by {0} running on {1}", Application.ProductName, Environment.MachineName);

                            // The subject is "Alarm: " followed by the alarm message; the unit
                            // name is passed as the first argument.
                            SmtpManager.QueueMessage(new MailMessageSettings(newAlarm.MyAlarmList.MyUnit.UnitName, emailAddresses, "Alarm: " + newAlarm.Message, body.ToString()));
                        }
                    }
                }
            }

            // Raised whether or not the sound or the e-mail actually happened.
            OnNewAlarmReceived(newAlarm);
        }

        /// <summary>
        /// Returns an empty string for alarm types not listed.
        /// </summary>
        static string GetAlarmType(IAlarm alarm)
        {
            // Stays empty for any AlarmType without a case below.
            string ret = "";

            switch (alarm.AlarmType)
            {
                case AlarmType.HighLimit:
                    ret = "High Limit";
                    break;

                case AlarmType.LowLimit:
                    ret = "Low Limit";
                    break;

                case AlarmType.Status:
                    ret = "Status";
                    break;

                case AlarmType.System:
                    ret = "System";
                    break;

                case AlarmType.User:
                    ret = "User";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Refreshes caption and status bar after alarms clear or sites disconnect; the sound stops
        /// only once no new alarms remain.
        /// </summary>
        public void HandleNewAlarms()
        {
            if (m_myHost.InvokeRequired)
            {
                // MethodInvoker fits this parameterless method; the call returns before the queued
                // run.
                m_myHost.BeginInvoke(new MethodInvoker(HandleNewAlarms), null);
                return;
            }

            // At a count of zero or below the sound stops; any remaining new alarm keeps it
            // playing.
            if (SiteManager.Networks.NewAlarmCount <= 0)
            {
                m_sound.Stop();
            }

            // The caption and the sound decision both come from the same NewAlarmCount.
            UpdateNewAlarmListCaption(SiteManager.Networks.NewAlarmCount);
            HandleUnclearedAlarms();
        }

        /// <summary>
        /// Unhooks events first so no alarm handler runs against the disposed queue, dialog or
        /// sound.
        /// </summary>
        public void Shutdown()
        {
            UnregisterAll();

            m_logAfterAlarmQueue.Dispose();

            // The window may never have been created if no alarm was ever shown.
            if (m_newAlarmDialog != null)
            {
                m_newAlarmDialog.Close();
                m_newAlarmDialog.Dispose();
            }

            m_sound.Dispose();
        }

        public void Dispose()
        {
            // Dispose and Shutdown are the same operation.
            Shutdown();
        }

        private void AlarmList_NewAlarm(object sender, AlarmEventArgs e)
        {
            // A null alarm is ignored completely: nothing is queued and no notification runs.
            if (e.Alarm != null)
            {
                // && binds tighter than ||, so each flag applies only to its own severity.
                if (LogAfterWarningAlarm && e.Alarm.Severity == AlarmSeverity.Warning || LogAfterCriticalAlarm && e.Alarm.Severity == AlarmSeverity.Critical)
                {
                    // The sender is an alarm list because only RegisterAlarmListEvents attaches
                    // this handler.
                    IAlarmList list = (IAlarmList)sender;

                    // Queueing happens on the raising thread, before NewAlarm marshals anything to
                    // the host.
                    m_logAfterAlarmQueue.Enqueue(list.MyUnit);
                }

                // Every non-null alarm is notified, whatever the log-after flags say.
                NewAlarm(e.Alarm);
            }
        }

        private void AlarmList_AlarmCleared(object sender, AlarmEventArgs e)
        {
            // Clearing one alarm, clearing all alarms and removing an alarm all take the same
            // refresh path.
            HandleNewAlarms();
        }

        private void AlarmList_AllAlarmsCleared(object sender, EventArgs e)
        {
            HandleNewAlarms();
        }

        private void alarms_AlarmRemoved(object sender, AlarmEventArgs e)
        {
            HandleNewAlarms();
        }

        private void site_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            // Only sites hooked in RegisterSiteEvents raise this, so the cast matches the sender.
            IRemoteControlSite site = (IRemoteControlSite)sender;
            
            // Going Offline or Remote can change the alarm counts, so the display is refreshed.
            if (site.SiteConnectionState == SiteConnectionState.Offline || site.SiteConnectionState == SiteConnectionState.Remote)
            {
                HandleNewAlarms();
            }
        }

        private void network_SiteAdded(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
        {
            // Hooks the new site and the alarm lists of every unit it already holds.
            RegisterSiteEvents(e.Item);
        }

        private void network_RemovingSite(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
        {
            // Unhooks the site along with the alarm lists of all its current units.
            UnregisterSiteEvents(e.Item);
        }

        private void networks_NetworkAdded(object sender, CollectionChangeEventArgs<INetwork> e)
        {
            RegisterNetworkEvents(e.Item);
        }

        private void networks_NetworkRemoved(object sender, CollectionChangeEventArgs<INetwork> e)
        {
            UnregisterNetworkEvents(e.Item);
        }

        private void Units_UnitAdded(object sender, CollectionChangeEventArgs<IUnit> e)
        {
            // Only the unit's alarm list is hooked; the unit itself has no handlers here.
            RegisterAlarmListEvents(e.Item.AlarmList);
        }

        private void Units_RemovingUnit(object sender, CollectionChangeEventArgs<IUnit> e)
        {
            UnregisterAlarmListEvents(e.Item.AlarmList);
        }

        private void CreateNewAlarmDialog()
        {
            // Recreated if the user closed the window, since closing disposes it.
            if (m_newAlarmDialog == null || m_newAlarmDialog.IsDisposed)
            {
                // A new window starts hidden; ShowNewAlarmDialog is what shows it.
                m_newAlarmDialog = new NewAlarmList();
            }
        }

        private void ShowNewAlarmDialog()
        {
            if (m_myHost.InvokeRequired)
            {
                m_myHost.BeginInvoke(new MethodInvoker(ShowNewAlarmDialog), null);
                return;
            }

            CreateNewAlarmDialog();

            // An already visible window is left as it is; only its caption is refreshed below.
            if (!m_newAlarmDialog.Visible)
            {
                m_newAlarmDialog.Show();
            }

            // Runs after Show because UpdateNewAlarmListCaption skips hidden windows.
            UpdateNewAlarmListCaption(SiteManager.Networks.NewAlarmCount);
        }

        private void HandleUnclearedAlarms()
        {
            bool enabled = SiteManager.Networks.UnclearedAlarmCount > 0;
            // The panel named "Alarm" stays enabled while any alarm in any network remains
            // uncleared.
            m_myHost.ToggleStatusbarPanel("Alarm", enabled);
        }

        /// <summary>
        /// Examples: 3 gives "3 New Alarms", 1 gives "1 New Alarm", and 0 or a negative count gives
        /// "No New Alarms".
        /// </summary>
        private void UpdateNewAlarmListCaption(int alarmCount)
        {
            // Ensures a non-null window; a freshly created one is hidden, so the check below
            // returns at once.
            CreateNewAlarmDialog();

            // A hidden window keeps its old caption; ShowNewAlarmDialog sets it again after
            // showing.
            if (!m_newAlarmDialog.Visible) return;

            if (alarmCount > 1)
            {
                m_newAlarmDialog.Text = alarmCount.ToString() + " New Alarms";
            }
            else if (alarmCount == 1)
            {
                m_newAlarmDialog.Text = "1 New Alarm";
            }
            else
            {
                m_newAlarmDialog.Text = "No New Alarms";
            }
        }

        private void RegisterNetworkEvents(INetwork network)
        {
            // Sites present now are hooked under the reader lock; the handlers attached afterwards
            // cover sites added or removed later.
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    RegisterSiteEvents(site);
                }
            }

            network.Sites.ItemAdded += network_SiteAdded;
            network.Sites.RemovingItem += network_RemovingSite;
        }

        private void UnregisterNetworkEvents(INetwork network)
        {
            // Mirrors RegisterNetworkEvents so that no site or alarm list of the removed network
            // keeps a handler.
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    UnregisterSiteEvents(site);
                }
            }

            network.Sites.ItemAdded -= network_SiteAdded;
            network.Sites.RemovingItem -= network_RemovingSite;
        }

        private void RegisterSiteEvents(IRemoteControlSite site)
        {
            // Handlers are attached before units are enumerated so a unit added meanwhile is not
            // missed.
            site.ConnectionStateChanged += site_BasicConnectionStateChanged;

            site.Units.ItemAdded += Units_UnitAdded;
            site.Units.RemovingItem += Units_RemovingUnit;

            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    RegisterAlarmListEvents(unit.AlarmList);
                }
            }
        }

        private void UnregisterSiteEvents(IRemoteControlSite site)
        {
            // Removes the same handlers RegisterSiteEvents added, then those of every current
            // unit's alarm list.
            site.ConnectionStateChanged -= site_BasicConnectionStateChanged;

            site.Units.ItemAdded -= Units_UnitAdded;
            site.Units.RemovingItem -= Units_RemovingUnit;

            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    UnregisterAlarmListEvents(unit.AlarmList);
                }
            }
        }

        /// <summary>
        /// C# events keep duplicate subscriptions, so a list registered twice would handle each
        /// alarm twice, and one Unregister call would remove only one copy.
        /// </summary>
        private void RegisterAlarmListEvents(IAlarmList alarms)
        {
            alarms.NewAlarm += AlarmList_NewAlarm;
            alarms.AlarmCleared += AlarmList_AlarmCleared;
            alarms.AllAlarmsCleared += AlarmList_AllAlarmsCleared;
            alarms.AlarmRemoved += alarms_AlarmRemoved;
        }

        private void UnregisterAlarmListEvents(IAlarmList alarms)
        {
            alarms.NewAlarm -= AlarmList_NewAlarm;
            alarms.AlarmCleared -= AlarmList_AlarmCleared;
            alarms.AllAlarmsCleared -= AlarmList_AllAlarmsCleared;
            alarms.AlarmRemoved -= alarms_AlarmRemoved;
        }

        /// <summary>
        /// Leaves the static event-logger hook from HookNewAlarms in place.
        /// </summary>
        private void UnregisterAll()
        {
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    UnregisterNetworkEvents(network);
                }
            }

            SiteManager.Networks.ItemAdded -= networks_NetworkAdded;
            SiteManager.Networks.ItemRemoved -= networks_NetworkRemoved;
        }

        /// <summary>
        /// Raised last in NewAlarm, on the host's thread.
        /// </summary>
        public event EventHandler<AlarmManagerEventArgs> NewAlarmReceived;

        private void OnNewAlarmReceived(IAlarm alarm)
        {
            // With no subscribers, no event args are built.
            if (NewAlarmReceived != null)
            {
                NewAlarmReceived(this, new AlarmManagerEventArgs(alarm));
            }
        }

        /// <summary>
        /// Static so it can be hooked apart from Initialize; Instance must be initialized before
        /// alarms flow through it.
        /// </summary>
        internal static void HookNewAlarms()
        {
            // Each call adds another subscription, so calling it twice would forward every
            // matching alarm twice.
            Logger.Instance.EventLogger.NewAlarm += new EventHandler<NewAlarmEventArgs>(EventLogger_NewAlarm);
        }

        private static void EventLogger_NewAlarm(object sender, NewAlarmEventArgs e)
        {
            // Only alarms from ArcPlus units currently downloading alarms are forwarded from the
            // event logger.
            if (e.Alarm.MyAlarmList.MyUnit is RemoteControls.ArcPlus.ArcPlusUnit && (e.Alarm.MyAlarmList.MyUnit as RemoteControls.ArcPlus.ArcPlusUnit).m_downloadingAlarms)
            {
                // Forwarded alarms enter NewAlarm directly, so they skip the log-after-alarm
                // queueing done in AlarmList_NewAlarm.
                AlarmManager.Instance.NewAlarm(e.Alarm);
            }
        }
    }
}
