/*
 * Builds the application's main window and, in its constructor, runs the whole startup sequence
 * while reporting each stage to the splash screen. Startup first rewrites stored paths that still
 * point at a renamed older user folder and upgrades the settings file. It then restores
 * per-version toolbar and docking layouts and brings up the subsystems in a fixed order: sites,
 * SNMP devices, charts, navigator, alarms, logging, modems, time sync, reports and Jet. Risky
 * steps have their own try blocks, so a failure there is logged and startup continues. Any other
 * exception stops the remaining steps and is logged by the outer handler, so the form is still
 * created.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Controls;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Calendars;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Jet.Design;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.AutoPilot.VirtualChannels;

using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.Snmp;
using ValreVex.RemoteControls.ObjectModel;

using ArcSite = ValreVex.RemoteControls.ArcPlus.ArcSite;
using Settings = ValreVex.AutoPilot.Properties.Settings;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTree;

using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.Encryption;
using ValreVex.Core.UI.Toolbars;
using Infragistics.Win.UltraWinGrid;
using System.Threading;


namespace ValreVex.AutoPilot
{
	internal partial class MainForm : Form, IDefaultViewService, IStatusbarHost, ISynchronizeInvoke, ICustomViewDisplayer, ISplashScreen
	{
        #region Class Variables

        /// <summary>
        /// Upper limit in megabytes for the MaxLogSizeMB setting; a larger stored value is lowered
        /// to this during startup.
        /// </summary>
        private const int MAX_LOG_FILE_SIZE = 2048;
        private DefaultViewContainer m_defaultView = null;
		private Viewer m_customView = null;
		private bool m_fullScreenMode = false;
		private Point m_preFullScreenLocation;
		private Size m_preFullScreenSize;
		private FormWindowState m_preFullScreenState;
		/// <summary>
		/// Filled in the constructor with five handlers, one for each toolbar manager on the form.
		/// </summary>
		private ToolBarHandlerCollection m_toolbarHandlers = null;
		/// <summary>
		/// Stays false while InitializeComponent runs and becomes true right after it.
		/// </summary>
		private bool m_initialized = false;
		private const int MaxNumberOfGdiExceptions = 100;
		
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panAlarms;
        private System.Windows.Forms.Panel panAlarms_Fill_Panel;
        internal AlarmGrid almAlarms;
        private UltraToolbarsDockArea _panAlarms_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager utbAlarms;
        private UltraToolbarsDockArea _panAlarms_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _panAlarms_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _panAlarms_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.PictureBox picAnswerModem;
        public System.Windows.Forms.Panel MainForm_Fill_Panel;
        public UltraToolbarsManager utbMain;
        internal AutoHideControl _MainFormNewAutoHideControl;
        internal DockableWindow dockableWindow4;
        private System.Windows.Forms.Panel panMacroList;
        internal MacroList mlMacros;
        private UltraToolbarsDockArea _panMacroList_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager utbMacros;
        private UltraToolbarsDockArea _panMacroList_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _panMacroList_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _panMacroList_Toolbars_Dock_Area_Bottom;
        internal UltraDockManager udmDock;
        private System.Windows.Forms.Panel panEvents;
        private EventGrid evlEvents;
        private System.Windows.Forms.Panel panNavigator;
        private UltraTree trvNavigator;
        internal WindowDockingArea windowDockingArea2;
        internal DockableWindow dockableWindow3;
        internal WindowDockingArea windowDockingArea1;
        internal DockableWindow dockableWindow1;
        internal DockableWindow dockableWindow2;
        internal UnpinnedTabArea _MainFormNewUnpinnedTabAreaTop;
        internal UnpinnedTabArea _MainFormNewUnpinnedTabAreaBottom;
        internal UnpinnedTabArea _MainFormNewUnpinnedTabAreaLeft;
        internal UnpinnedTabArea _MainFormNewUnpinnedTabAreaRight;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
        private UltraStatusBar sbrStatus;
        private System.Windows.Forms.PictureBox picConfigSync;
        private System.Windows.Forms.PictureBox picSyncNetworkDevice;
        private System.Windows.Forms.PictureBox picTimeSync;
        private System.Windows.Forms.PictureBox picLogging;
        private System.Windows.Forms.PictureBox picPrintReport;
        private System.Windows.Forms.PictureBox picEmailReport;
        private System.Windows.Forms.PictureBox picConnectionStatus;
        internal UltraDesktopAlert udaDesktopAlert;
        private System.Windows.Forms.PrintDialog dlgPrint;
        private System.Windows.Forms.Timer tmrLicense;
        private System.Windows.Forms.Panel panJet;
        private System.Windows.Forms.Panel panJet_Fill_Panel;
        private UltraToolbarsDockArea _panJet_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager utbJet;
        private UltraToolbarsDockArea _panJet_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _panJet_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _panJet_Toolbars_Dock_Area_Bottom;
        internal FlowchartList fclJet;
        private System.Windows.Forms.Panel panVirtualChannels;
        private System.Windows.Forms.Panel panVirtualChannels_Fill_Panel;
        private UltraToolbarsDockArea _panVirtualChannels_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager utbVirtualChannels;
        private UltraToolbarsDockArea _panVirtualChannels_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _panVirtualChannels_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _panVirtualChannels_Toolbars_Dock_Area_Bottom;
        internal VirtualChannelList vclVirtualChannels;
        private WindowDockingArea windowDockingArea5;
        private WindowDockingArea windowDockingArea3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnJetPerformance;
        private JetPerformanceGauge jetPerformanceGauge1;
        internal DockableWindow dockableWindow7;
        internal DockableWindow dockableWindow5;
        private System.Windows.Forms.Panel panFlex;
        private UltraTree trvFlex;
        private WindowDockingArea windowDockingArea4;
        internal DockableWindow dockableWindow6;
        private DockableWindow dockableWindow8;

        #endregion

        #region Properties

        /// <summary>
        /// Assigned once in the constructor after the chart cache is read; stays null if startup
        /// fails before that point.
        /// </summary>
        public ValreVex.AutoPilot.Navigator.NavigatorManager Navigator { get; private set; }
		/// <summary>
		/// Assigned inside its own try block, so it can be null or only partly loaded if
		/// construction or loading threw.
		/// </summary>
		public ValreVex.AutoPilot.Navigator.FlexManager FlexManager { get; private set; }
		/// <summary>
		/// Starts true whenever a configuration password is enabled and can be changed afterwards
		/// by other code.
		/// </summary>
		public bool ConfigurationLocked { get; set; }

        #endregion

        #region Convert2010ToAutoPilot
        /// <summary>
        /// Moves a stored path from the old AutoPilot 2010 user folder to the current user folder,
        /// but only when the old folder no longer exists on disk; every other string is returned
        /// unchanged. A null input throws NullReferenceException at the StartsWith call.
        /// </summary>
        private static string Convert2010ToAutoPilot(string InputString)
        {
            // If the old folder still exists, paths under it are kept as they are, so files that
            // were never moved stay reachable. The prefix match is case-sensitive.
            if (InputString.StartsWith( APPaths.GetAP2010UserFileFolder()) && 
                ! Directory.Exists(APPaths.GetAP2010UserFileFolder()))
            {
                var CorrectedStringBuilder = new StringBuilder(InputString);
                // Strips exactly the old-folder prefix and then puts the new folder in its place.
                // For example, oldFolder\Views\a.xml becomes newFolder\Views\a.xml, and the rest
                // of the path keeps its relative part.
                CorrectedStringBuilder.Remove(0, APPaths.GetAP2010UserFileFolder().Length);
                CorrectedStringBuilder.Insert(0, APPaths.GetUserFileFolder());
                InputString = CorrectedStringBuilder.ToString();
            }
            return InputString;
        }
        #endregion

        #region Constructor
        public MainForm()
		{
			// Everything below runs inside this try. An exception that no inner block catches
			// skips all later startup steps and ends up in the catch at the bottom.
			try
			{
				// Handle exceptions as they happen
				Program.MyApplication.UnhandledException += new Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventHandler(MyApplication_UnhandledException);
				// Together with the VB application hook above, covers unhandled exceptions from
				// any thread and from the Windows Forms message loop.
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                System.Windows.Forms.Application.ThreadException += Application_ThreadException;

				// Set the default private log location
				ApplicationLog.LogPath = APPaths.UserFiles[AutoPilotUserFile.Log];

				// If user file migration occurred, log it
				if (APPaths.UpgradedSettingsFolder)
				{
					ApplicationLog.WriteEntry(EventLogEntryType.Information, "AutoPilot 2010 settings folder renamed to AutoPilot.");
				}

				// Load up application settings
				Program.MyApplication.SetSplashScreenStatus("Migrating settings...");
                // These three converted values are only written to disk if the Save below runs.
                // Otherwise they apply to the in-memory settings of this session.
                Settings.Default.CustomViewFolder = Convert2010ToAutoPilot(Settings.Default.CustomViewFolder);
                Settings.Default.AlarmSound = Convert2010ToAutoPilot(Settings.Default.AlarmSound);
                Settings.Default.StartupView = Convert2010ToAutoPilot(Settings.Default.StartupView);

                // Upgraded is set true and saved after the first attempt, so the upgrade is tried
                // only once. It is set even when the upgrade failed and the corrupt file was moved
                // aside.
                if (!Settings.Default.Upgraded)
				{
					try
					{
						Settings.Default.Upgrade();
					}
					catch (ConfigurationErrorsException settingException)
					{
						MessageBox.Show(string.Format("The file '{0}' is corrupt.  AutoPilot will move it to *.bak.", settingException.Filename));
						// File.Copy without overwrite throws if the target exists, so any older
						// .bak is deleted first. The corrupt file is then copied and removed,
						// which leaves settings to fall back to their defaults.
						string backupPath = settingException.Filename + ".bak";
						if (File.Exists(backupPath))
						{
							File.Delete(backupPath);
						}

						File.Copy(settingException.Filename, backupPath);
						File.Delete(settingException.Filename);
					}

					Settings.Default.Upgraded = true;
					Settings.Default.Save();
				}

				// Initialize AIMS Paths
				APPaths.InitializeCustomViewFolder(Settings.Default.UseDefaultCustomViewFolder, Settings.Default.CustomViewFolder);
				APPaths.InitializeLogDatabase(Settings.Default.UseDefaultLogLocation, Settings.Default.LogDatabaseLocation);

				// Load SMTP Settings
				Program.MyApplication.SetSplashScreenStatus("Initializing SMTP...");
				SettingsManager.LoadSmtpSettings();

				Program.MyApplication.SetSplashScreenStatus("Initializing display...");

                // Initialize the display
                InitializeComponent();
				// The form title reuses the product name, and the final splash status message
				// reads it back.
				Text = Application.ProductName;
				HideControlsFromAutoPilot();

                // Indicate that this form is initialized so that LocationChanged and SizeChanged events will do their thing
                m_initialized = true;

				// Setup the toolbars control
				((ISupportInitialize) utbMain).BeginInit();
				// Adding the product version to the key gives each version its own saved layout. A
				// layout saved by an older version is therefore not applied to a newer one.
				utbMain.SaveSettings = true;
				utbMain.SettingsKey += "_" + Application.ProductVersion.ToString();
				utbMain.LoadComponentSettings();
				((ISupportInitialize) utbMain).EndInit();

				((ISupportInitialize) udmDock).BeginInit();
				// Same per-version persistence for the docking layout, restored between BeginInit
				// and EndInit so the dock manager applies it as one batch.
				udmDock.SaveSettings = true;
				udmDock.SettingsKey += "_" + Application.ProductVersion.ToString();
				udmDock.LoadComponentSettings();
				((ISupportInitialize) udmDock).EndInit();

				// Each handler is tied to one toolbar manager. The Jet and virtual channel
				// handlers also get the list controls they act on.
				m_toolbarHandlers = new ToolBarHandlerCollection();
				m_toolbarHandlers.Add(new AutoPilot.ToolbarHandlers.MainToolbarHandler(this, utbMain));
				m_toolbarHandlers.Add(new AutoPilot.ToolbarHandlers.AlarmsToolbarHandler(this, utbAlarms));
				m_toolbarHandlers.Add(new AutoPilot.ToolbarHandlers.MacroToolbarHandler(this, utbMacros));
				m_toolbarHandlers.Add(new AutoPilot.ToolbarHandlers.JetToolbarHandler(this, utbJet, fclJet));
				m_toolbarHandlers.Add(new AutoPilot.ToolbarHandlers.VirtualChannelToolbarHandler(this, utbVirtualChannels, vclVirtualChannels));

				// Load log archive settings so the log component uses the right type for archiving
				TextDatabase.Separator = Settings.Default.TextLogSeparator;
				// Set before logging starts so the text log archives with the configured mode,
				// units and interval; the interval is cast to int here.
				TextDatabase.MaintenanceMode = Settings.Default.TextLogArchiveType;
				TextDatabase.MaintenanceUnits = Settings.Default.TextLogArchiveUnits;
				TextDatabase.MaintenanceInterval = (int) Settings.Default.TextLogArchiveInterval;

				// Subscribing before the Started entry is written lets the handler receive that
				// first entry as well.
				ApplicationLog.NewApplicationEvent += new EventHandler<ValreVex.Core.ApplicationEvents.ApplicationEventEventArgs>(ApplicationLog_NewApplicationEvent);
				ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "{0} Started.", Application.ProductName);

                // Configure cache downloading options
				Program.MyApplication.SetSplashScreenStatus("Initializing site data cache...");
				// Cache behavior is set before any cache is initialized, and each network type
				// gets its own cache folder.
				ArcSite.Behavior.DownloadAllPids = false;
				ArcSite.Behavior.SynchronizeConfiguration = true;
				CacheManager.Initialize(ValreVex.AutoPilot.Framework.APPaths.UserFolders[AutoPilotUserFolder.GscSiteCache]);
				ArcPlusNetwork.InitializeCache(ValreVex.AutoPilot.Framework.APPaths.UserFolders[AutoPilotUserFolder.ArcPlusSiteCache]);
				Arc16CacheManager.Initialize(ValreVex.AutoPilot.Framework.APPaths.UserFolders[AutoPilotUserFolder.Arc16SiteCache]);

				// Try to load the Custom View Network Interfaces, but don't break if there aren't any
				Program.MyApplication.SetSplashScreenStatus("Loading Custom View components...");
				string customViewSettingsPath = APPaths.SystemFiles[AutoPilotSystemFile.CustomViewLibrary];
				// The library is optional and is loaded only when the file is present. A load
				// failure is not caught here and would end startup through the outer catch.
				if (File.Exists(customViewSettingsPath))
				{
					Assembly.LoadFile(customViewSettingsPath);
				}

                // Load up and bind the Alarms and Events Lists here if they exist - This MUST be done after toolbar stuff gets set up!
                Program.MyApplication.SetSplashScreenStatus("Loading grid settings...");
                GridLayout.Load(almAlarms, GridLayout.Types.Alarms, ValreVex.AutoPilot.Properties.Settings.Default.DockingAlarmList);
				GridLayout.Load(evlEvents, GridLayout.Types.Events, ValreVex.AutoPilot.Properties.Settings.Default.DockingEventLIst);

                // Load up site settings such as polling
                Program.MyApplication.SetSplashScreenStatus("Loading sites...");
				// The four network types are registered before Load so that stored sites of each
				// type can be rebuilt.
				SiteManager.Initialize(new Type[] {typeof(ValreVex.RemoteControls.ArcPlus.ArcPlusNetwork), 
                                                   typeof(ValreVex.RemoteControls.Arc16.Arc16Network), 
                                                   typeof(ValreVex.RemoteControls.Gsc.GscNetwork), 
                                                   typeof(ValreVex.RemoteControls.ArcSolo.ArcSoloNetwork) });

				try
				{
					// The removal handler is attached only when Load succeeds. A failed load is
					// logged, and polling is still initialized below.
					SiteManager.Load();
				    SiteManager.Networks.ItemRemoved += this.m_networks_NetworkRemoved;
				}
				catch (Exception loadEx)
				{
					ApplicationLog.WriteEntry(loadEx, "Unable to load sites");
				}

                // Load up settings for polling....
				SiteManager.InitializePollManager();

				// Start discovery and usage of SNMP devices
				Program.MyApplication.SetSplashScreenStatus("Loading Network Devices...");
				SnmpNetwork snmpNetwork = new SnmpNetwork();
				// Only IOException is caught here. The SNMP network is created either way, empty
				// if its file could not be read.
				try
				{
					snmpNetwork.LoadFromFile(ValreVex.AutoPilot.Framework.APPaths.UserFiles[AutoPilotUserFile.NetworkDevices]);
				}
				catch (IOException snmpLoadEx)
				{
					ApplicationLog.WriteEntry(snmpLoadEx, "Unable to load Network Devices.");
				}
                
                // A false result only logs a warning. The SNMP network is still added to the site
                // networks below.
                if (!NetworkManager.Instance.Initialize(snmpNetwork) )
                {
                    ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(EventLogEntryType.Warning,"SNMP management is disabled. Another SNMP manager may already be running.");
                }

				SiteManager.Networks.Add(snmpNetwork);

				// Chart settings
				Program.MyApplication.SetSplashScreenStatus("Initializing charts...");
				// The form acts as the splash-screen target for the SQLite database.
				SqliteDatabase.MySpashScreen = this;
				try
				{
					// A cache I/O failure is logged and startup goes on; ReadCache below still
					// runs.
					ChartCache.Instance.Start(ValreVex.AutoPilot.Logging.Logger.Instance);
				}
				catch (ChartCacheIOException cacheIOException)
				{
					ApplicationLog.WriteEntry(cacheIOException);
				}
			 
				// Preload custom views and read the chart cache
				Program.MyApplication.SetSplashScreenStatus("Loading charts...");
				// Custom views are preloaded before the chart cache is read.
				PreloadCustomViews();
				ValreVex.AutoPilot.Charts.ChartCache.Instance.ReadCache();

                // Initialize the new navigator
                Program.MyApplication.SetSplashScreenStatus("Initializing Navigator...");
                Navigator = new ValreVex.AutoPilot.Navigator.NavigatorManager(this, trvNavigator);

                Program.MyApplication.SetSplashScreenStatus("Initializing Flex...");
                try
                {
                    // The Flex tree is given the navigator tree as well. Any failure here is
                    // logged and does not stop startup.
                    FlexManager = new FlexManager (this, trvFlex, trvNavigator);
                    FlexManager.Initialize(new Type[] { typeof(ValreVex.AutoPilot.Navigator.FlexFolderNode) });
                    FlexManager.Load();
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex, "Unable to Flex Dock.");
                }
                

                // Configure alarming subsystem
                Program.MyApplication.SetSplashScreenStatus("Initializing Alarm Handler...");
                // Alarm handling is initialized with this form, and new-alarm notifications are
                // routed to it. The alarm grid and event grid are then bound to the loaded
                // networks.
                AlarmManager.Instance.Initialize(this);
				AlarmManager.Instance.NewAlarmReceived += new EventHandler<AlarmManagerEventArgs>(AlarmManager_NewAlarmReceived);
				almAlarms.SetAlarmSource(SiteManager.Networks);
                evlEvents.BindNetwork();

				// Initialize logging subsystem and start the database thread
				try
				{
					Program.MyApplication.SetSplashScreenStatus("Starting Logger...");

					// Log-size warnings are raised through a popup manager built with a ten-minute
					// interval.
					ValreVex.AutoPilot.Logging.Logger.Instance.PrimaryDatabase.PopUpManager = new RecurringPopupManager<LogFileSizeWarning>(new TimeSpan(0, 10, 0));

                    // Check that setting for oversize limit
                    if (ValreVex.AutoPilot.Properties.Settings.Default.MaxLogSizeMB > MAX_LOG_FILE_SIZE)
                    {
                        // Caps the stored setting itself. For example, 5000 becomes 2048, and the
                        // value is then cast to int for the database.
                        ValreVex.AutoPilot.Properties.Settings.Default.MaxLogSizeMB = MAX_LOG_FILE_SIZE;
                    }
					ValreVex.AutoPilot.Logging.Logger.Instance.PrimaryDatabase.MaxFileSizeMB = (int) (Settings.Default.MaxLogSizeMB);
					ValreVex.AutoPilot.Logging.Logger.Instance.ToggleTextLogging(Settings.Default.TextLogEnabled);

					// The SQL password is stored encrypted in settings and is decrypted only to
					// build the connection settings.
					ValreVex.AutoPilot.Logging.Logger.Instance.ToggleSqlLogging(Settings.Default.LogUsingSqlServer, new SqlDatabaseSettings(Settings.Default.SqlServerAddress, Settings.Default.SqlServerDatabase, Settings.Default.SqlServerUseTrusted, Settings.Default.SqlServerUserName, PasswordEncryptor.DecryptPassword(Settings.Default.SqlServerEncryptedPassword)));
					ValreVex.AutoPilot.Logging.Logger.Instance.ConnectionManager = ConnectionManager.Instance;

					ValreVex.AutoPilot.Logging.Logger.Instance.LoggingDelay = (int) (Settings.Default.LoggingRetryDelay);
					ValreVex.AutoPilot.Logging.Logger.Instance.LogHiddenChannels = Settings.Default.LogHiddenChannels;
					// LoggingEnabled is applied after Start. HookNewAlarms is inside the same try,
					// so an exception earlier in this block also leaves new alarms unhooked.
					ValreVex.AutoPilot.Logging.Logger.Instance.Start();
					ValreVex.AutoPilot.Logging.Logger.Instance.LoggingEnabled = Settings.Default.LoggingEnabled;
					AlarmManager.HookNewAlarms();
				}
				catch (Exception loggingEx)
				{
					ApplicationLog.WriteEntry(loggingEx);
				}

				// Load event lists
				Program.MyApplication.SetSplashScreenStatus("Loading site event lists...");
				// Outside the logging try block, so an exception here goes to the outer catch.
				ValreVex.AutoPilot.Logging.Logger.Instance.LoadEventLists();

				// Connect to remotes listening for incoming calls... we have to
				// do this last so we don't get a connection while we're still initializing
				Program.MyApplication.SetSplashScreenStatus("Initializing modems for incoming calls...");
				ConnectionManager.LoadModemListeners();

				// Load time sync and start the time
				Program.MyApplication.SetSplashScreenStatus("Initializing time synchronization...");
				// Time sync and report printing are both initialized with this form.
				TimeSync.Instance.Initialize(this);

				// Initialize report printing
				Program.MyApplication.SetSplashScreenStatus("Starting reports...");
				PrintService.Instance.Initialize(this);

				// Initialize Alarms data
				Program.MyApplication.SetSplashScreenStatus("Configuring alarm list...");
				// Each alarm filter is loaded from settings and mirrored in its toolbar toggle.
				// The duplicate filter is stored inverted, so ShowUniqueOnly is the negation of
				// ShowDuplicateAlarms and the toggle is checked when duplicates are shown.
				almAlarms.ShowClearedAlarms = Settings.Default.ShowClearedAlarms;
				((StateButtonTool) utbAlarms.Tools["ShowCleared"]).Checked = almAlarms.ShowClearedAlarms;

				// Only show active alarms
				almAlarms.ShowActiveOnly = Settings.Default.ShowActiveAlarmsOnly;
				((StateButtonTool) utbAlarms.Tools["ShowActiveAlarmsOnly"]).Checked = almAlarms.ShowActiveOnly;

				// Show unique alarms
				almAlarms.ShowUniqueOnly = ! Settings.Default.ShowDuplicateAlarms;
				((StateButtonTool) utbAlarms.Tools["ShowDuplicateAlarms"]).Checked = ! almAlarms.ShowUniqueOnly;

				// If there is a configuration password, then lock the configuration
				ConfigurationLocked = ConfigSecurity.PasswordEnabled;

				// Initialize Jet
				Program.MyApplication.SetSplashScreenStatus("Initializing Jet...");
				SettingsManager.LoadJetSettings();
				// Jet uses the shared connection manager and shows custom views through this form.
				// Its performance warning and failure events are handled here.
				ValreVex.AutoPilot.Jet.Engine.JetEngine.Instance.ConnectionManager = ConnectionManager.Instance;
				ValreVex.AutoPilot.Jet.Engine.JetEngine.Instance.CustomViewDisplayer = this;
				ValreVex.AutoPilot.Jet.Engine.JetEngine.Instance.PerformanceFailure += new EventHandler(Instance_PerformanceFailure);
				ValreVex.AutoPilot.Jet.Engine.JetEngine.Instance.PerformanceWarning += new EventHandler(Instance_PerformanceWarning);

			    // Load up calendars so that we can start the Jet Engine - we must have
				// calendars for events to schedule correctly.
				ValreVex.AutoPilot.Jet.Calendars.CalendarManager.Load(ValreVex.AutoPilot.Framework.APPaths.UserFolders[AutoPilotUserFolder.Calendars]);

				// Any one of the Jet, Demo or SiteLicense licenses is enough. Without one, neither
				// engine is started, although its settings and calendars are still loaded.
				if (AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Jet) || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Demo) || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense))
				{
					// The virtual channel engine is started before the Jet engine.
					ValreVex.AutoPilot.VirtualChannels.VirtualChannelEngine.Instance.Start();
					ValreVex.AutoPilot.Jet.Engine.JetEngine.Instance.Start();
				}

				// We're done loading!!!
				Program.MyApplication.SetSplashScreenStatus(string.Format("Starting {0}...", Text));

                // Enable form-wide key capture
                KeyPreview = true;
            }
			catch (Exception ex)
			{
                // Logs the failure and leaves the form in whatever state the steps before the
                // exception reached.
                ApplicationLog.WriteEntry(ex, "Unable to initialize.");
            }
		}

        #endregion






        private readonly System.TimeSpan MaxTimeForGdiExceptions = new System.TimeSpan(1, 0, 0); // 1 hr
        private Queue<DateTime> TimeOfExceptions = new Queue<DateTime>();
    }


}
