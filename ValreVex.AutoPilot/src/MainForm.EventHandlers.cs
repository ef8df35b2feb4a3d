/*
 * Handles the main window's lifecycle and its events from the application's managers. On load it
 * restores saved window geometry, syncs the view toolbar with the dock panes, subscribes to
 * network, logger and connection events, and may open a startup custom view. Closing takes two
 * passes: the first cancels the close, saves settings, stops the engines and services, and queues
 * AsynchronousClose. That method disposes the networks off the UI thread and then calls Close
 * again, and the ShuttingDown flag lets the second pass through. Handlers that can be raised from
 * other threads re-post themselves with BeginInvoke before touching controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.Snmp;
using Infragistics.Win.UltraWinToolbars;
using ValreVex.AutoPilot.Framework;
using System.IO;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.Core.UI;
using Infragistics.Win;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.Reports;
using System.Drawing.Design;
using ValreVex.AutoPilot.Logging;
using System.Threading;
using System.Reflection;
using System.Configuration;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinDock;
using ValreVex.Core.ApplicationEvents;
using System.Diagnostics;
using System.Security.Principal;
using ValreVex.AutoPilot.Properties;
using ValreVex.AutoPilot.Dialogs;
using System.Drawing;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Jet;
using ValreVex.Core.Scripting;
using Infragistics.Win.Misc;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.AutoPilot.Charts;
using System.Linq;
using Resources = ValreVex.AutoPilot.Properties.Resources;
using Settings = ValreVex.AutoPilot.Properties.Settings;

namespace ValreVex.AutoPilot
{
    internal partial class MainForm : Form, IDefaultViewService, IStatusbarHost, ISynchronizeInvoke, ICustomViewDisplayer, ISplashScreen
    {
        protected override void OnLoad(EventArgs e)
        {
            // The whole load sequence is in one try block, so an exception at any step is logged
            // and every later step is skipped, including the event subscriptions and the startup
            // view.
            try
            {
                base.OnLoad(e);

                UpdateLicenseStatement();

                // A saved size with zero or negative width or height is ignored and the designer
                // size is kept. The same values are copied to the pre-full-screen fields, so
                // leaving full screen returns to this geometry.
                if (Settings.Default.MainWindowSize.Width > 0 && Settings.Default.MainWindowSize.Height > 0)
                {
                    this.Size = Settings.Default.MainWindowSize;
                    m_preFullScreenSize = this.Size;
                }

                if (Settings.Default.MainWindowLocation.X >= 0 && Settings.Default.MainWindowLocation.Y >= 0)
                {
                    this.Location = Settings.Default.MainWindowLocation;
                    m_preFullScreenLocation = this.Location;
                }
                else
                {
                    // With no saved location the window is centred in the primary working area.
                    // For example, a 1920x1040 area and an 800x600 window give (560, 220).
                    this.Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
                }

                // A window saved as minimized is restored as Normal instead, so the form never
                // opens minimized from settings.
                if (Settings.Default.MainWindowState != FormWindowState.Minimized)
                {
                    this.WindowState = Settings.Default.MainWindowState;
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                }

                this.Activate();

                // The menu is refreshed first. The View state buttons below are then checked to
                // match whether each dock pane is currently open.
                ToggleMenu();

                ((StateButtonTool)utbMain.Tools["ViewResources"]).Checked = !udmDock.ControlPanes["Resources"].Closed;
                ((StateButtonTool)utbMain.Tools["ViewEvents"]).Checked = !udmDock.ControlPanes["Events"].Closed;
                ((StateButtonTool)utbMain.Tools["ViewAllAlarms"]).Checked = !udmDock.ControlPanes["Alarms"].Closed;
                ((StateButtonTool)utbMain.Tools["ViewMacros"]).Checked = !udmDock.ControlPanes["Macros"].Closed;
                ((StateButtonTool)utbMain.Tools["ViewNavigator"]).Checked = !udmDock.ControlPanes["Navigator"].Closed;

                if (Settings.Default.AutoPilotFullScreen)
                {
                    // This branch runs only when the saved setting is true, so the field is set to
                    // false before ToggleFullScreenMode is called with true.
                    m_fullScreenMode = !Settings.Default.AutoPilotFullScreen;
                    ToggleFullScreenMode(Settings.Default.AutoPilotFullScreen);
                }

                NetworkManager.Instance.PollingStarted += new EventHandler(NetworkManager_PollingStarted);
                NetworkManager.Instance.PollingCompleted += new EventHandler(NetworkManager_PollingCompleted);

                ValreVex.AutoPilot.Logging.Logger.Instance.LoggingStarted += new EventHandler<ValreVex.AutoPilot.Logging.LoggingEventArgs>(MainLogger_LoggingStarted);
                ValreVex.AutoPilot.Logging.Logger.Instance.LoggingFinished += new EventHandler<ValreVex.AutoPilot.Logging.LoggingEventArgs>(MainLogger_LoggingFinished);
                ValreVex.AutoPilot.Logging.Logger.Instance.CaptureDownloadStarted += new EventHandler<ValreVex.AutoPilot.Logging.LoggingEventArgs>(MainLogger_CaptureDownloadStarted);
                ValreVex.AutoPilot.Logging.Logger.Instance.CaptureDownloadFinished += new EventHandler<ValreVex.AutoPilot.Logging.LoggingEventArgs>(MainLogger_CaptureDownloadFinished);

                // The startup view is launched after the window state has been restored, so its
                // choice to minimize the form takes precedence.
                LaunchCustomViewOnStartup();

                // Initialize receives this form before the SiteListChanged handler is attached.
                ConnectionManager.Instance.Initialize(this);
                ConnectionManager.Instance.SiteListChanged += new EventHandler<SiteListChangedEventArgs>(ConnectionManager_SiteListChanged);

                PrintService.Instance.Enabled = true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        private void LaunchCustomViewOnStartup()
        {
            // When enabled, the saved file path is opened either in a separate window or inside
            // the main fill panel. A missing file is only logged as a warning.
            if (Settings.Default.OpenCustomViewOnStartup)
            {
                string startupView = Settings.Default.StartupView;

                if (File.Exists(startupView))
                {
                    if (Settings.Default.DisplayNewViewFullScreen)
                    {
                        DisplayViewNewWindow(startupView);
                        // If the view opens in its own window, the main form is minimized behind
                        // it.
                        this.WindowState = FormWindowState.Minimized;
                    }
                    else
                    {
                        DisplayView(startupView, this.MainForm_Fill_Panel);
                    }
                }
                else
                {
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning, startupView, "Unable to load custom view on startup: file not found.");
                }
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            // Location is recorded only in the Normal state, so maximizing or minimizing does not
            // overwrite the restorable position.
            if (this.WindowState == FormWindowState.Normal)
            {
                Settings.Default.MainWindowLocation = this.Location;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Size is saved only after m_initialized is set and only in the Normal state, so
            // resizes during construction or maximize do not replace the stored size.
            if ((m_initialized) && (this.WindowState == FormWindowState.Normal))
            {
                Settings.Default.MainWindowSize = this.Size;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // This is the second pass, started from AsynchronousClose. Cleanup has already run, so
            // the close goes ahead uncancelled. base.OnFormClosing runs on both passes.
            if (Program.MyApplication.ShuttingDown)
            {
                return;
            }

            if (Settings.Default.PromptOnShutdown)
            {
                // The confirmation applies only to closes from the user or Application.Exit.
                // Closes for other reasons, such as Windows shutdown, skip the prompt.
                if (e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.UserClosing)
                {
                    DialogResult result = MessageBox.Show(this, "Are you sure you want to close " + Application.ProductName + "?", "Shutdown", MessageBoxButtons.YesNo);

                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // The flag is set before any cleanup, so the later Close call bypasses the prompt and
            // the cleanup.
            Program.MyApplication.ShuttingDown = true;
            this.Hide();

            // The grid layouts and alarm filter options are written into Settings here, before the
            // single Save call below.
            Settings.Default.DockingAlarmList = GridLayout.Save(almAlarms, GridLayout.Types.Alarms);
            Settings.Default.DockingEventLIst = GridLayout.Save(evlEvents, GridLayout.Types.Events);

            Settings.Default.ShowClearedAlarms = almAlarms.ShowClearedAlarms;
            Settings.Default.ShowActiveAlarmsOnly = almAlarms.ShowActiveOnly;
            // The setting has the opposite meaning to the grid property, so duplicates are shown
            // when ShowUniqueOnly is false.
            Settings.Default.ShowDuplicateAlarms = !almAlarms.ShowUniqueOnly;

            Settings.Default.LoggingEnabled = ValreVex.AutoPilot.Logging.Logger.Instance.LoggingEnabled;
            Settings.Default.AutoPilotFullScreen = m_fullScreenMode;

            // A chart cache write error is logged and does not stop the shutdown. Only
            // ChartCacheIOException is caught here.
            try
            {
                ChartCache.Instance.WriteData(Framework.APPaths.UserFiles[Framework.AutoPilotUserFile.ChartData]);
                ChartCache.Instance.WriteVirtualData(Framework.APPaths.UserFiles[Framework.AutoPilotUserFile.VirtualChannelData]);
            }
            catch (ChartCacheIOException ex)
            {
                ApplicationLog.WriteEntry(ex);
            }

            // Minimized is saved as Normal, which matches the rule in OnLoad.
            Settings.Default.MainWindowState = this.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : this.WindowState;

            Settings.Default.Save();

            ClearPanel(MainForm_Fill_Panel);

            // The Jet and virtual channel engines are stopped only if running. The logger, print
            // service and network manager are then stopped in turn.
            if (JetEngine.Instance.Running)
            {
                JetEngine.Instance.Stop();
            }

            if (VirtualChannelEngine.Instance.Running)
            {
                VirtualChannelEngine.Instance.Stop();
            }

            ValreVex.AutoPilot.Logging.Logger.Instance.Stop();
            PrintService.Instance.Shutdown();

            NetworkManager.Instance.Stop();

            // Failures from any of these shutdown calls are logged. A failure skips the remaining
            // calls inside this block but does not end the close sequence.
            try
            {
                AlarmManager.Instance.Shutdown();
                ConnectionManager.Instance.Shutdown();

                TimeSync.Instance.Shutdown();
                this.Navigator.Dispose();

                ChartCache.Instance.Stop();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }

            ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "{0} Stopped.", Application.ProductName);

            // This first close is always cancelled. The form actually closes on the pool-thread
            // path, after the networks are disposed.
            e.Cancel = true;

            ThreadPool.QueueUserWorkItem(new WaitCallback(AsynchronousClose));
        }

        /// <summary>
        /// Runs on a pool thread. It disposes every network under the collection's reader lock,
        /// then marshals Close back to the UI thread. A network that fails to dispose is logged and
        /// the rest are still disposed before Close is queued. Any other exception is swallowed.
        /// </summary>
        private void AsynchronousClose(object state)
        {
            try
            {
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        try
                        {
                            network.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ApplicationLog.WriteEntry(ex);
                        }
                    }
                }

                // Close has to run on the UI thread. It starts the second OnFormClosing pass,
                // which returns early because ShuttingDown is already true.
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
            catch (Exception)
            {
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            // The menu is refreshed every time the form is activated, before the base Activated
            // event is raised.
            ToggleMenu();
            base.OnActivated(e);
        }

        private void Instance_PerformanceWarning(object sender, EventArgs e)
        {
            // Warning and failure signals are only written to the application log, at Warning and
            // Error level respectively.
            ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Jet is running flowcharts at a slower than normal speed. Consider adding resources or decreasing the load on this computer to ensure reliability.", "Jet Performance Warning");
        }

        private void Instance_PerformanceFailure(object sender, EventArgs e)
        {
            ApplicationLog.WriteEntry(EventLogEntryType.Error, "Jet is not able to run flowcharts at an adequate speed. Scheduled flowcharts may not run. Additional computing resources are required.", "Critical Jet Performance Problem");
        }

        private void ConnectionManager_SiteListChanged(object sender, SiteListChangedEventArgs e)
        {
            // Site list changes can arrive off the UI thread, so the call is re-posted with the
            // same arguments before the dialog is shown.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<SiteListChangedEventArgs>(ConnectionManager_SiteListChanged), sender, e);
                return;
            }

            if (Settings.Default.ShowSiteListChangeWarning)
            {
                // The site is compared against the saved site-list user file. The prompt appears
                // only if the setting is on and the comparison reports a change.
                if (e.Site.SiteListHasChanged(ValreVex.AutoPilot.Framework.APPaths.UserFiles[AutoPilotUserFile.SiteList]))
                {
                    ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "The site list on {0} has changed. Use the Network Wizard to add or remove sites.", e.Site.NetworkName);

                    SiteListChangeDialog dialog = new SiteListChangeDialog(e.Site.NetworkName);
                    // Answering Yes opens the Edit Network wizard for the network the site belongs
                    // to. Any other answer only leaves the log entry.
                    if (dialog.ShowDialog() == DialogResult.Yes)
                    {
                        this.ShowEditNetworkWizard(e.Site.MyNetwork);
                    }
                }
            }
        }

        private void AlarmManager_NewAlarmReceived(object sender, AlarmManagerEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<AlarmManagerEventArgs>(AlarmManager_NewAlarmReceived), sender, e);
                return;
            }

            // No desktop alert is shown when the setting is off, but the alarm is still received
            // elsewhere.
            if (Settings.Default.ShowAlarmDesktopAlert)
            {
                UltraDesktopAlertShowWindowInfo windowInfo = new UltraDesktopAlertShowWindowInfo();
                windowInfo.Caption = e.Alarm.GetAlarmTypeDescription();

                windowInfo.Text = e.Alarm.Message + " on ";
                // The alarm is stored in the alert's Data, so the alert button handler can clear
                // it later.
                windowInfo.Data = e.Alarm;
                windowInfo.Image = Resources.NewAlarmNotification;

                // The network name appears only when more than one network exists. For example,
                // the text reads "Low battery on North: Unit1" with two networks, and "Low battery
                // on Unit1" with one.
                if (SiteManager.Networks.Count > 1)
                    windowInfo.Text += e.Alarm.MyAlarmList.MyUnit.MySite.NetworkName + ": ";

                windowInfo.Text += e.Alarm.MyAlarmList.MyUnit.UnitName;

                this.udaDesktopAlert.Show(windowInfo);
            }
        }

        private void ApplicationLog_NewApplicationEvent(object sender, ApplicationEventEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ApplicationEventEventArgs>(ApplicationLog_NewApplicationEvent), sender, e);
                return;
            }

            // Only Error entries reveal the NewEvent panel. Nothing here hides the panel again.
            if (e.ApplicationEvent.EntryType == EventLogEntryType.Error)
            {
                // The disposed check covers events posted while the form is being torn down.
                if (sbrStatus.IsDisposed == false)
                {
                    if (sbrStatus.Panels["NewEvent"].Visible == false)
                    {
                        sbrStatus.Panels["NewEvent"].Visible = true;
                    }
                }
            }
        }

        private void sbrStatus_PanelClick(object sender, PanelClickEventArgs e)
        {
            // A click opens the event list only from the NewEvent panel, and only while that panel
            // is enabled.
            if (e.Panel.Key == "NewEvent" && e.Panel.Enabled == true)
            {
                Cursor = Cursors.WaitCursor;
                ShowApplicationEventList();
                Cursor = Cursors.Default;
            }
        }

        private void udmDock_AfterPaneButtonClick(object sender, PaneButtonEventArgs e)
        {
            // The fill panel is re-laid out after any pane button click, because docking changes
            // the space it gets.
            this.MainForm_Fill_Panel.PerformLayout();

            // Closing a pane unchecks its matching View toolbar button, so the button reflects the
            // closed pane. Pane keys not listed here change no button.
            if (e.Button == PaneButton.Close)
            {
                switch (e.Pane.Key)
                {
                    case "Resources":
                        ((StateButtonTool)utbMain.Tools["ViewResources"]).Checked = false;
                        break;

                    case "Alarms":
                        ((StateButtonTool)utbMain.Tools["ViewAllAlarms"]).Checked = false;
                        break;

                    case "Events":
                        ((StateButtonTool)utbMain.Tools["ViewEvents"]).Checked = false;
                        break;

                    case "Macros":
                        ((StateButtonTool)utbMain.Tools["ViewMacros"]).Checked = false;
                        break;

                    case "LogViewer":
                        ((StateButtonTool)utbMain.Tools["LogViewer"]).Checked = false;
                        break;

                    case "Jet":
                        ((StateButtonTool)utbMain.Tools["ViewJet"]).Checked = false;
                        break;

                    case "VirtualChannels":
                        ((StateButtonTool)utbMain.Tools["ViewVirtualChannels"]).Checked = false;
                        break;

                    default:
                        break;
                }
            }
        }

        private void utbMain_AfterToolbarReset(object sender, ToolbarEventArgs e)
        {
            // A toolbar reset can restore tools that ToggleMenu adjusts, so the menu is refreshed
            // afterwards.
            this.ToggleMenu();
        }

        private void customView_ContentChanged(object sender, EventArgs e)
        {
            // The navigator selection is kept on the file of the custom view currently shown.
            Navigator.SetSelectedView(m_customView.FileName);
        }

        private void m_networks_NetworkRemoved(object sender, Core.CollectionChangeEventArgs<INetwork> e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<Core.CollectionChangeEventArgs<INetwork>>(m_networks_NetworkRemoved), sender, e);
                return;
            }

            if (m_defaultView != null)
            {
                // Networks are matched by name. The fill panel is cleared only when the current
                // default view's unit belongs to the removed network.
                if (m_defaultView.MyUnit.MySite.NetworkName == e.Item.NetworkName)
                {
                    ClearPanel(MainForm_Fill_Panel);
                }
            }
        }

        private void mlMacros_ContextMenuRequested(object sender, ContextMenuRequestedEventArgs e)
        {
            // Each list's context menu is a popup defined on its own toolbar manager and shown at
            // the point the list reports.
            this.utbMacros.ShowPopup("ContextMenu", e.Point, (Control)sender);
        }

        private void fclJet_ContextMenuRequested(object sender, ContextMenuRequestedEventArgs e)
        {
            this.utbJet.ShowPopup("FlowchartContextMenu", e.Point, (Control)sender);
        }

        private void vclVirtualChannels_ContextMenuRequested(object sender, ContextMenuRequestedEventArgs e)
        {
            this.utbVirtualChannels.ShowPopup("VirtualChannelContextMenu", e.Point, (Control)sender);
        }

        private void utbMain_BeforeDisplayCustomizeDialog(object sender, Infragistics.Win.UltraWinToolbars.BeforeDisplayCustomizeDialogEventArgs e)
        {
            // While configuration is locked, the customize dialog is cancelled and a message
            // explains why.
            if (this.ConfigurationLocked)
            {
                MessageBox.Show(this, "Please unlock AutoPilot configuration to customize the toolbar.", "Configuration Locked");
                e.Cancel = true;
            }
        }

        private void udaDesktopAlert_AlertButtonClicked(object sender, AlertButtonClickedEventArgs e)
        {
            try
            {
                // The alarm is cleared only if the alert carries a clearable alarm and its site is
                // connected and Ready. Otherwise the click does nothing.
                IClearableAlarm _alarm = e.WindowInfo.Data as IClearableAlarm;

                if (_alarm != null)
                {
                    if (_alarm.MyAlarmList.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Ready)
                    {
                        _alarm.ClearAlarm();
                    }
                }
            }
            catch
            {
                // Any exception while clearing is shown to the user as one generic message and is
                // not logged.
                MessageBox.Show(this, "Unable to clear alarm.", "Clear Alarm");
            }
        }

        private void NetworkManager_PollingStarted(object sender, EventArgs e)
        {
        }

        private void NetworkManager_PollingCompleted(object sender, EventArgs e)
        {
        }

        private void MainLogger_LoggingFinished(object sender, ValreVex.AutoPilot.Logging.LoggingEventArgs e)
        {
            // Logging and capture download share the "Logging" status panel, so either finishing
            // event hides the icon, even if the other activity is still running.
            HideStatusIcon("Logging");
        }

        private void MainLogger_LoggingStarted(object sender, Logging.LoggingEventArgs e)
        {
            // The unit's ToString text is used as the tooltip and, through ToggleStatusIcon, as
            // the main status text too.
            ShowStatusIcon("Logging", "Logging " + e.Unit.ToString() + "...");
 
        }

        private void MainLogger_CaptureDownloadStarted(object sender, Logging.LoggingEventArgs e)
        {
            ShowStatusIcon("Logging", "Downloading captures from " + e.Unit.ToString() + "...");
        }

        private void MainLogger_CaptureDownloadFinished(object sender, Logging.LoggingEventArgs e)
        {
            HideStatusIcon("Logging");
        }

        private void tmrLicense_Tick(object sender, EventArgs e)
        {
            // The license statement is refreshed on every timer tick, as well as once during load.
            UpdateLicenseStatement();
        }

        private void btnJetPerformance_Click(object sender, EventArgs e)
        {
            // The dialog is modeless and owned by this form, and a new instance is created on each
            // click.
            var dialog = new JetPerformanceDialog();
            dialog.Show(this);
        }


        public UltraDesktopAlertWindowInfo Show(UltraDesktopAlertShowWindowInfo windowInfo)
        {
            // The call is forwarded to the form's desktop alert component, and its window info is
            // returned to the caller.
            return udaDesktopAlert.Show(windowInfo);
        }


        #region IStatusbarHost Members

        public void ToggleStatusbarPanel(string key, bool visible)
        {
            // An unknown key is not checked here, so the behaviour depends on the panels
            // collection indexer.
            sbrStatus.Panels[key].Visible = visible;
        }

        public UltraStatusPanel GetStatusPanel(string key)
        {
            return sbrStatus.Panels[key];
        }

        private void ToggleStatusIcon(String key, String toolTip, bool visible)
        {
            // Callers may run on pool threads, such as the timed hide below, so the update is
            // re-posted to the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ToggleStatusIconHandler(ToggleStatusIcon), key, toolTip, visible);
                return;
            }

            try
            {
                // The main panel text mirrors the tooltip, so hiding an icon also blanks the main
                // status text.
                sbrStatus.Panels[key].ToolTipText = toolTip;
                sbrStatus.Panels[key].Visible = visible;
                sbrStatus.Panels["Main"].Text = toolTip;
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void ShowStatusIcon(String key, int duration)
        {
            ShowStatusIcon(key, "", duration);
        }

        public void ShowStatusIcon(String key, String toolTip, int duration)
        {
            ShowStatusIcon(key, toolTip);

            // A pool thread sleeps for the duration in milliseconds and then hides the icon. For
            // example, 3000 hides it about three seconds later. The hide is not cancelled if the
            // same key is shown again meanwhile.
            ThreadPool.QueueUserWorkItem(delegate(Object s) {
                System.Threading.Thread.Sleep(duration);
                HideStatusIcon(key);
            });
        }

        public void ShowStatusIcon(String key)
        {
            ShowStatusIcon(key, "");
        }

        public void ShowStatusIcon(String key, String toolTip)
        {
            ToggleStatusIcon(key, toolTip, true);
        }

        public void HideStatusIcon(String key)
        {
            ToggleStatusIcon(key, "", false);
        }

        #endregion

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses are passed to the open custom view so it can match its key mappings.
            // Without a custom view they are ignored here.
            if (m_customView != null)
            {
                m_customView.CheckForKeyMapInControls(e);
            }
        }

        internal void DeleteFromFlex(Framework.Navigator.NavigatorNodeBase Node)
        {
            // The node is deleted through FlexManager.
            FlexManager.DeleteNode(Node);
        }

        internal void DeleteFileNode(string fileName)
        {
            // The file is removed from FlexManager by name.
            FlexManager.Remove(fileName);
        }
    }
}
