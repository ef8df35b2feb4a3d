using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Properties;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot
{
    /// <summary>
    /// Makes the connections the user asks for (Connect, Connect As, Connect to Backup), keeps
    /// sites marked keep-connected connected, answers sites that dial in on the modems set up in
    /// Options > Incoming Calls, and reports ARC Plus sites whose site list changed.
    /// </summary>
    internal sealed class ConnectionManager : IConnectionManager
    {
        private static readonly ConnectionManager s_instance = new ConnectionManager();

        private const int CheckInterval = 10000;

        private readonly object m_lock = new object();
        private readonly List<ArcSite> m_siteListSites = new List<ArcSite>();
        private readonly List<ISupportsDialin> m_answeredSites = new List<ISupportsDialin>();
        private System.Threading.Timer m_timer;

        public event EventHandler<SiteListChangedEventArgs> SiteListChanged;

        private ConnectionManager()
        {
        }

        public static ConnectionManager Instance
        {
            get { return s_instance; }
        }

        public void Initialize(ISynchronizeInvoke host)
        {
            ModemManager.Instance.CallAnswered += ModemManager_CallAnswered;
            ModemManager.Instance.CallMissed += ModemManager_CallMissed;
            RegisterSites();
            m_timer = new System.Threading.Timer(Timer_Tick, null, CheckInterval, CheckInterval);
        }

        public void Shutdown()
        {
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
            ModemManager.Instance.CallAnswered -= ModemManager_CallAnswered;
            ModemManager.Instance.CallMissed -= ModemManager_CallMissed;
            ModemManager.Instance.Clear();
            lock (m_lock)
            {
                foreach (ArcSite site in m_siteListSites)
                {
                    site.SiteListReceived -= ArcSite_SiteListReceived;
                }
                m_siteListSites.Clear();
                m_answeredSites.Clear();
            }
        }

        #region User connections

        /// <summary>
        /// Connects a site on the given settings (its primary or backup connection); with
        /// connectAs the user first gives another user name and password.
        /// </summary>
        public static void Connect<TSettings>(ConnectableSiteBase<TSettings> site, TSettings settings, bool connectAs, IWin32Window owner)
            where TSettings : IConnectionSettings
        {
            if (!PrepareSettings(ref settings, connectAs, owner))
            {
                return;
            }
            Run(owner, site, delegate { site.Connect(settings, ConnectionCause.User); });
        }

        public static void Connect<TSend, TReceive, TSettings>(ConnectableSiteBase<TSend, TReceive, TSettings> site, TSettings settings, bool connectAs, IWin32Window owner)
            where TSend : IWritable
            where TSettings : IConnectionSettings
        {
            if (!PrepareSettings(ref settings, connectAs, owner))
            {
                return;
            }
            Run(owner, site, delegate { site.Connect(settings, ConnectionCause.User); });
        }

        /// <summary>
        /// Connects every site of a network, on its primary or its backup connection.
        /// </summary>
        public static void Connect(INetwork network, bool connectAs, bool backup, IWin32Window owner)
        {
            string userName = null;
            string password = null;
            if (connectAs && !AskCredentials(owner, ref userName, out password))
            {
                return;
            }

            List<IUserConnectable> sites = new List<IUserConnectable>();
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    var connectable = site as IUserConnectable;
                    if (connectable != null)
                    {
                        sites.Add(connectable);
                    }
                }
            }

            foreach (IUserConnectable site in sites)
            {
                if (site.SiteConnectionState == SiteConnectionState.Connected)
                {
                    continue;
                }
                if (backup)
                {
                    if (site.BackupConnectionAvailable)
                    {
                        Run(owner, site, delegate { site.ConnectBackup(ConnectionCause.User); });
                    }
                }
                else if (connectAs)
                {
                    IUserConnectable target = site;
                    Run(owner, site, delegate
                    {
                        target.SaveOriginalConnection();
                        ConnectWithCredentials(target, userName, password);
                    });
                }
                else
                {
                    Run(owner, site, delegate { site.Connect(ConnectionCause.User); });
                }
            }
        }

        /// <summary>
        /// Connects with the primary settings given the other user name and password; the saved
        /// settings keep their own.
        /// </summary>
        private static void ConnectWithCredentials(IUserConnectable site, string userName, string password)
        {
            var property = site.GetType().GetProperty("PrimaryConnection");
            object settings = property == null ? null : property.GetValue(site, null);
            if (settings == null)
            {
                site.Connect(ConnectionCause.User);
                return;
            }
            object copy = settings is ICloneable ? ((ICloneable)settings).Clone() : settings;
            ApplyCredentials(copy, userName, password);
            var connect = site.GetType().GetMethod("Connect", new Type[] { settings.GetType(), typeof(ConnectionCause) });
            connect.Invoke(site, new object[] { copy, ConnectionCause.User });
        }

        private static bool PrepareSettings<TSettings>(ref TSettings settings, bool connectAs, IWin32Window owner)
        {
            if (settings == null)
            {
                MessageBox.Show(owner, "No connection is set up for this site.", "Connect");
                return false;
            }
            if (connectAs)
            {
                string userName = null;
                string password;
                if (!AskCredentials(owner, ref userName, out password))
                {
                    return false;
                }
                object copy = settings is ICloneable ? ((ICloneable)settings).Clone() : settings;
                ApplyCredentials(copy, userName, password);
                settings = (TSettings)copy;
            }
            return true;
        }

        /// <summary>
        /// Sets the user name (where the family's settings have one) and the password.
        /// </summary>
        private static void ApplyCredentials(object settings, string userName, string password)
        {
            var property = settings.GetType().GetProperty("UserName") ?? settings.GetType().GetProperty("Username");
            if (property != null && property.CanWrite && property.PropertyType == typeof(string))
            {
                property.SetValue(settings, userName, null);
            }
            var withPassword = settings as ConnectionSettingsBase;
            if (withPassword != null)
            {
                withPassword.SetPassword(password);
            }
        }

        /// <summary>
        /// Runs a connect call; a refusal (such as the component licence's) is logged and shown.
        /// </summary>
        private static void Run(IWin32Window owner, IRemoteControlSite site, MethodInvoker connect)
        {
            try
            {
                connect();
            }
            catch (Exception ex)
            {
                Exception shown = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                ApplicationLog.WriteFormattedEntry(EventLogEntryType.Error, shown, "Unable to connect to {0}.", site);
                MessageBox.Show(owner, string.Format("Unable to connect to {0}.\r\n\r\n{1}", site, shown.Message), "Connect",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static bool AskCredentials(IWin32Window owner, ref string userName, out string password)
        {
            using (var dialog = new CredentialsDialog())
            {
                dialog.UserName = userName ?? string.Empty;
                bool ok = dialog.ShowDialog(owner) == DialogResult.OK;
                userName = dialog.UserName;
                password = dialog.Password;
                return ok;
            }
        }

        /// <summary>
        /// The prompt of Connect As: another user name and password for this connection only.
        /// </summary>
        private sealed class CredentialsDialog : Form
        {
            private readonly TextBox txtUserName = new TextBox();
            private readonly TextBox txtPassword = new TextBox();

            public CredentialsDialog()
            {
                Text = "Connect As";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new Size(280, 110);

                var lblUserName = new Label { Text = "User name:", Location = new Point(10, 14), AutoSize = true };
                var lblPassword = new Label { Text = "Password:", Location = new Point(10, 44), AutoSize = true };
                txtUserName.SetBounds(90, 10, 180, 20);
                txtPassword.SetBounds(90, 40, 180, 20);
                txtPassword.UseSystemPasswordChar = true;
                var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                btnOk.SetBounds(114, 76, 75, 23);
                btnCancel.SetBounds(195, 76, 75, 23);
                AcceptButton = btnOk;
                CancelButton = btnCancel;
                Controls.AddRange(new Control[] { lblUserName, txtUserName, lblPassword, txtPassword, btnOk, btnCancel });
            }

            public string UserName
            {
                get { return txtUserName.Text; }
                set { txtUserName.Text = value; }
            }

            public string Password
            {
                get { return txtPassword.Text; }
            }
        }

        #endregion

        #region Automatic connections

        /// <summary>
        /// Sites kept connected are this manager's to connect: it connects them when they are not
        /// and answers true, so the caller (logging, Jet) leaves the connection open afterwards.
        /// </summary>
        public bool ConnectAutomaticallyIfNeeded(IUserConnectable site)
        {
            if (!site.KeepConnected)
            {
                return false;
            }
            if (site.SiteConnectionState != SiteConnectionState.Connected &&
                site.SiteConnectionState != SiteConnectionState.Connecting)
            {
                site.Connect(ConnectionCause.AutomaticConnection);
            }
            return true;
        }

        private void Timer_Tick(object state)
        {
            try
            {
                RegisterSites();
                foreach (IUserConnectable site in GetConnectableSites())
                {
                    CheckSite(site);
                }
                CheckAnsweredCalls();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        /// Reconnects a site that asks for it (kept connected, or lost abnormally with a backup
        /// to fall to), no sooner than the reconnect delay of the options after the last try,
        /// and goes back to the primary connection when its retry is due.
        /// </summary>
        private static void CheckSite(IUserConnectable site)
        {
            try
            {
                if (site.AutomaticConnectionRequired)
                {
                    if ((DateTime.Now - site.ConnectionAttemptTime).TotalMinutes < (double)Settings.Default.ReconnectDelay)
                    {
                        return;
                    }
                    if (site.DisconnectionCause == DisconnectCause.Abnormal && site.BackupConnectionAvailable && site.ConnectToBackupAutomatically)
                    {
                        site.ConnectBackup(ConnectionCause.AutomaticConnection);
                    }
                    else
                    {
                        site.Connect(ConnectionCause.AutomaticConnection);
                    }
                }
                else if (site.UsingBackupConnection && site.RetryPrimaryDue)
                {
                    site.ConnectPrimary(ConnectionCause.AutomaticConnection);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning, ex, "Unable to connect to {0} automatically.", site);
            }
        }

        private static List<IUserConnectable> GetConnectableSites()
        {
            var result = new List<IUserConnectable>();
            if (SiteManager.Networks == null)
            {
                return result;
            }
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    using (network.Sites.CreateReaderLock())
                    {
                        foreach (IRemoteControlSite site in network.Sites)
                        {
                            var connectable = site as IUserConnectable;
                            if (connectable != null)
                            {
                                result.Add(connectable);
                            }
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region Site lists

        private void RegisterSites()
        {
            foreach (IUserConnectable site in GetConnectableSites())
            {
                var arcSite = site as ArcSite;
                if (arcSite == null)
                {
                    continue;
                }
                lock (m_lock)
                {
                    if (!m_siteListSites.Contains(arcSite))
                    {
                        m_siteListSites.Add(arcSite);
                        arcSite.SiteListReceived += ArcSite_SiteListReceived;
                    }
                }
            }
        }

        private void ArcSite_SiteListReceived(object sender, SiteListReceivedEventArgs e)
        {
            var site = sender as ArcSite;
            if (site != null && SiteListChanged != null)
            {
                SiteListChanged(this, new SiteListChangedEventArgs(site));
            }
        }

        #endregion

        #region Incoming calls

        /// <summary>
        /// (Re)starts a listener on each modem that Options > Incoming Calls set to answer, with
        /// its rings and initialization string, and the disconnect period of answered calls.
        /// </summary>
        public static void LoadModemListeners()
        {
            ModemManager.Instance.Clear();

            string file = APPaths.UserFiles[AutoPilotUserFile.IncomingMessageConfiguration];
            if (!File.Exists(file))
            {
                return;
            }

            try
            {
                XmlDocument config = new XmlDocument();
                config.Load(file);
                XmlElement root = (XmlElement)config.SelectSingleNode("Modems");
                if (root == null)
                {
                    return;
                }

                int disconnect;
                ModemManager.Instance.IncomingCallDisconnectPeriod =
                    int.TryParse(root.GetAttribute("DisconnectPeriod"), out disconnect) && disconnect > 0 ? disconnect : 0;

                foreach (XmlElement element in root.SelectNodes("Modem"))
                {
                    string name = element.GetAttribute("Name");
                    try
                    {
                        int rings;
                        if (!int.TryParse(element.GetAttribute("NumberOfRings"), out rings))
                        {
                            rings = 2;
                        }
                        ModemManager.Instance.Add(new ModemListener(name, rings, element.GetAttribute("InitString")));
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.WriteFormattedEntry(EventLogEntryType.Error, ex, "Unable to answer calls on the modem {0}.", name);
                    }
                }
            }
            catch (XmlException)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Error, "Error configuring modem listeners. File was corrupt.");
            }
        }

        /// <summary>
        /// A site called in: the site identifiers of the loaded networks find which one, and that
        /// site takes the call; an unknown caller is hung up on.
        /// </summary>
        private void ModemManager_CallAnswered(object sender, CallEventArgs e)
        {
            IModem modem = e.ModemListener.Modem;
            try
            {
                SiteIdentificationResult result;
                string description;
                ISupportsDialin site = SiteIdentifierCollection.CreateCollection(SiteManager.Networks).IdentifySite(modem, out result, out description);
                if (result == SiteIdentificationResult.UnitFound && site != null)
                {
                    site.AcceptCall(modem);
                    lock (m_lock)
                    {
                        if (!m_answeredSites.Contains(site))
                        {
                            m_answeredSites.Add(site);
                        }
                    }
                    ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "Answered a call from {0} on {1}.", site, e.ModemListener.ModemName);
                }
                else
                {
                    ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning, "A call on {0} from {1} was not answered: {2}.", e.ModemListener.ModemName, description, result);
                    modem.Hangup();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteFormattedEntry(EventLogEntryType.Error, ex, "Error answering a call on {0}.", e.ModemListener.ModemName);
            }
        }

        private void ModemManager_CallMissed(object sender, CallEventArgs e)
        {
            ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning, "Missed a call on {0}.", e.ModemListener.ModemName);
        }

        /// <summary>
        /// Answered calls end when their disconnect period is over, with a warning a minute before.
        /// </summary>
        private void CheckAnsweredCalls()
        {
            List<ISupportsDialin> sites;
            lock (m_lock)
            {
                sites = new List<ISupportsDialin>(m_answeredSites);
            }
            foreach (ISupportsDialin site in sites)
            {
                if (site.SiteConnectionState != SiteConnectionState.Connected || site.ConnectionCause != ConnectionCause.AnsweredCall)
                {
                    lock (m_lock)
                    {
                        m_answeredSites.Remove(site);
                    }
                    continue;
                }
                switch (site.DetermineCallDisposition())
                {
                    case IncomingCallDisposition.WarningDue:
                        ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning, "The call from {0} will be ended in one minute.", site);
                        break;
                    case IncomingCallDisposition.DisconnectDue:
                        site.Disconnect();
                        break;
                }
            }
        }

        #endregion
    }
}
