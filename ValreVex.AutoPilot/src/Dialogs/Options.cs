/*
 * Runs the application's Options dialog, which copies stored settings and live state from the
 * settings store, security, alarm, logging, modem and default-view objects into its controls on
 * load, and writes them back when saved. SaveSettings first calls ValidateOptions and stops there
 * if validation fails, so the dialog stays open for corrections. Password boxes are filled with a
 * placeholder instead of the stored secret, and each save path skips any password field that still
 * holds it. Incoming-call options are kept in a separate XML file that is rewritten only when its
 * content changes. Cancel reloads the settings store to drop unsaved edits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Properties;

using ValreVex.Core.UI.Audio;

namespace ValreVex.AutoPilot.Dialogs
{
    internal partial class Options : Form
    {
        #region Private Constants
        /// <summary>
        /// Placeholder shown in password boxes when a password already exists; save logic treats
        /// this exact text as "unchanged" and leaves the stored password alone.
        /// </summary>
        private const string DummyPassword = "[NOPASS]";
        /// <summary>
        /// 100 MiB (104,857,600 bytes) that ValidateOptions keeps free on the log drive when
        /// checking the requested maximum log size.
        /// </summary>
        private const int DriveSafetyMargin = 100 * 1024 * 1024;
        #endregion

        #region Designer Fields
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsIncomingCalls;
        private OpenFileDialog dlgSoundFiles;
        private OpenFileDialog dlgCustomViews;
        private HelpProvider helpProvider1;
        private TabControl tabOptions;
        private TabPage tpgGeneral;
        private TabPage tpgNavigator;
        private Button btnOK;
        private Button btnCancel;
        private Button btnApply;
        private Button btnHelp;
        private TabPage tpgAlarmNotification;
        private TabPage tpgLogging;
        private TabPage tpgSqlServer;
        private TabPage tpgTextFileLogging;
        private TabPage tpgSecurity;
        private TabPage tpgIncomingCalls;
        private TabPage tpgEmail;
        private TableLayoutPanel tlpGeneral;
        private TableLayoutPanel tlpNavigator;
        private TableLayoutPanel tlpAlarmNotification;
        private TableLayoutPanel tlpLogging;
        private TableLayoutPanel tlpSqlServer;
        private TableLayoutPanel tlpTextFileLogging;
        private TableLayoutPanel tlpSecurity;
        private TableLayoutPanel tlpIncomingCalls;
        private TableLayoutPanel tlpEmail;
        private GroupBox grpGeneralTime;
        private Label label5;
        private NumericUpDown numTimeSync;
        private Label label6;
        private CheckBox chkTimeSync;
        private GroupBox grpGeneralConnections;
        private CheckBox chkShowSiteListWarning;
        private Label label13;
        private NumericUpDown numReconnectDelay;
        private Label label14;
        private CheckBox chkPromptShutdown;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnBrowseStartupView;
        private Label label15;
        private TextBox txtStartupView;
        private GroupBox grpNavigatorSelections;
        private TableLayoutPanel tableLayoutPanel4;
        private CheckBox chkReportSingleClick;
        private CheckBox chkSiteSingleClick;
        private CheckBox chkCustomViewSingleClick;
        private CheckBox chkDisplayViewInNewWindow;
        private CheckBox chkOpenViewOnStartup;
        private CheckBox chkShowDesktopAlert;
        private GroupBox grpSound;
        private TableLayoutPanel tlpAlarmSound;
        private CheckBox chkPlaySound;
        private Button btnPlayAlarmSound;
        private Label label1;
        private TextBox txtAlarmSound;
        private Button btnBrowseSoundFile;
        private CheckBox chkLoopSound;
        private Label label2;
        private NumericUpDown numLoopDelay;
        private Label label3;
        private CheckBox chkStopLooping;
        private Label label4;
        private NumericUpDown numLoopTimeout;
        private CheckBox chkNewAlarmDialog;
        private Label label24;
        private CheckBox chkLogHiddenChannels;
        private NumericUpDown nudLoggingRetryDelay;
        private Label label25;
        private CheckBox chkLogAfterCritical;
        private Label label22;
        private CheckBox chkLogAfterWarningAlarm;
        private Label label23;
        private NumericUpDown numLogAlarmDelay;
        private Label label21;
        private CheckBox chkEnableSql;
        private TableLayoutPanel tlpSql;
        private TableLayoutPanel tableLayoutPanel5;
        private ComboBox cboSqlDatabase;
        private Button btnNewSqlDatabase;
        private Label label8;
        private TextBox txtSqlServer;
        private Label label9;
        private RadioButton optSqlTrustedConnection;
        private RadioButton optSqlSpecifyAccount;
        private Label lblSqlUserName;
        private TextBox txtSqlUserName;
        private Label lblSqlPassword;
        private TextBox txtSqlPassword;
        private GroupBox grpTextLogArchiving;
        private TableLayoutPanel tlpFileMaintenance;
        private RadioButton optNeverArhiveTextLog;
        private RadioButton optDeleteTextLog;
        private RadioButton optArhiveTextLog;
        private ComboBox cboTextLogArchiveUnits;
        private Label label26;
        private NumericUpDown nudTextLogArchiveInterval;
        private Label label27;
        private RadioButton optTsv;
        private CheckBox chkEnableTextLogging;
        private RadioButton optCsv;
        private CheckBox chkRequireCtrlClick;
        private CheckBox chkConfigPassword;
        private TextBox txtConfirmPassword;
        private Label label11;
        private Label label12;
        private TextBox txtPassword;
        private Label label10;
        private NumericUpDown numDisconnectPeriod;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdIncomingCalls;
        private Label label7;
        private RadioButton optDisconnectAfterPeriod;
        private RadioButton optDisconnectAfterLogging;
        private TextBox txtSmtpPassword;
        private Label label16;
        private Label label20;
        private TextBox txtSmtpServer;
        private TextBox txtSmtpUser;
        private Label label19;
        private Label label17;
        private Label label18;
        private CheckBox chkSmtpAuth;
        private NumericUpDown numSmtpPort;
        private TextBox txtFromAddress;
        private TableLayoutPanel tableLayoutPanel9;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel3;
        private FlowLayoutPanel flpTextLogArchiveSettings;
        private TabPage tpgJet;
        private FlowLayoutPanel flowLayoutPanel4;
        private Label label28;
        private NumericUpDown nudJetStartupDelay;
        private Label label29;
        private Label label30;
        private NumericUpDown nudJetDisconnectDelay;
        private Label label31;
        private Label label32;
        private NumericUpDown nudJetNewValueDelay;
        private Label label33;
        private Label label34;
        private NumericUpDown nudJetDataTimeout;
        private Label label35;
        private Label label36;
        private NumericUpDown nudJetMaxDataAge;
        private Label label37;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private CheckBox chkEmailAlarms;
        private Label lblEmailAlarms;
        private TextBox txtEmailAlarms;
        private CheckBox chkSmtpSsl;
        private TabPage tpgDefaultView;
        private Panel panel1;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel6;
        private RadioButton optGscTopToBottom;
        private RadioButton optGscLeftToRight;
        private RadioButton optEmailAllAlarms;
        private RadioButton optEmailCriticalAlarmsOnly;
        private RadioButton optSoundForAllAlarms;
        private RadioButton optSoundForCriticalAlarmsOnly;
        private LinkLabel lnkSelectiveAlarmEmail;
        private CheckBox chkDisplayViewFullScreen;
        private RadioButton optGscCommandAisLower;
        private RadioButton optGscCommandAisRaise;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Button btnBrowseCustomViewFolder;
        private TextBox txtCustomViewFolder;
        private CheckBox chkUseDefaultCustomViewFolder;
        private CheckBox chkTopMost;
        private TableLayoutPanel tableLayoutPanel7;
        private CheckBox chkUseDefaultLogLocation;
        private Button btnBrowseLogLocation;
        private Label label38;
        private ListBox lbxAvailableDrives;
        private Label label40;
        private Label label39;
        private TableLayoutPanel tlpLogLocation;
        private TableLayoutPanel tableLayoutPanel8;
        private NumericUpDown nudMaxLogSize;
        private TextBox txtLogLocation;
        #endregion

        #region Private Instance Fields
        /// <summary>
        /// Sound player instance owned by the dialog and created along with it.
        /// </summary>
        private WavSound m_sound = new WavSound();
        #endregion

        #region Constructors
        /// <summary>
        /// Opens with whatever tab the designer selected, since a null tab name skips tab
        /// selection.
        /// </summary>
        public Options() : this(null) { }

        /// <summary>
        /// TabName is matched against the Name keys of the tab pages; an unknown name is ignored
        /// and does not throw.
        /// </summary>
        public Options(string TabName)
        {
            InitializeComponent();
            // The filter must be set before the startup-view browse button can show this dialog.
            dlgCustomViews.Filter = APFileTypes.CustomViewFileFilter;
            // If a custom folder is chosen but no longer exists on disk, the dialog falls back to
            // the default folder so the saved path is not left pointing at nothing.
            if (!chkUseDefaultCustomViewFolder.Checked && !Directory.Exists(txtCustomViewFolder.Text))
            {
                chkUseDefaultCustomViewFolder.Checked = true;
            }
            // Runs after the fallback above, so it sees the final state of the default-folder
            // checkbox.
            ToggleCustomViewControls();

            if (TabName != null && tabOptions.TabPages.ContainsKey(TabName))
            {
                tabOptions.SelectedTab = tabOptions.TabPages[TabName];
            }
        }

        private void HideControlsFromArcher()
        {
            tabOptions.Controls.Remove(tpgDefaultView);
            tabOptions.Controls.Remove(tpgSqlServer);
            tabOptions.Controls.Remove(tpgTextFileLogging);
            tabOptions.Controls.Remove(tpgIncomingCalls);
            tabOptions.Controls.Remove(tpgJet);
        }
        #endregion

        #region Form Events
        /// <summary>
        /// base.OnLoad raises the Load event first; the controls are filled afterwards, not in the
        /// constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            LoadSettings();
        }
        #endregion

        #region Private Instance Methods
        /// <summary>
        /// Fills the controls from settings and related objects; the enable states are set first
        /// from the current check states, applying the same rules the change handlers apply, so
        /// dependent controls start out consistent.
        /// </summary>
        private void LoadSettings()
        {
            grpTextLogArchiving.Enabled = chkEnableTextLogging.Checked;
            optCsv.Enabled = chkEnableTextLogging.Checked;
            optTsv.Enabled = chkEnableTextLogging.Checked;
            txtStartupView.Enabled = chkOpenViewOnStartup.Checked;
            btnBrowseStartupView.Enabled = chkOpenViewOnStartup.Checked;
            numTimeSync.Enabled = chkTimeSync.Checked;
            txtSmtpUser.Enabled = chkSmtpAuth.Checked;
            txtSmtpPassword.Enabled = chkSmtpAuth.Checked;
            chkSmtpSsl.Enabled = chkSmtpAuth.Checked;
            numDisconnectPeriod.Enabled = optDisconnectAfterPeriod.Checked;
            txtPassword.Enabled = txtConfirmPassword.Enabled = chkConfigPassword.Checked;
            // The delay applies to both kinds of alarm, so it stays enabled while either box is
            // checked.
            numLogAlarmDelay.Enabled = chkLogAfterCritical.Checked || chkLogAfterWarningAlarm.Checked;

            // Text File Logging
            // Sets the radio button for the delimitation character.
            optCsv.Checked = (Settings.Default.TextLogSeparator == ValueSeparator.Comma);
            // For a separator value other than comma or tab, neither radio button is checked.
            optTsv.Checked = (Settings.Default.TextLogSeparator == ValueSeparator.Tab);
            // Sets the properties for the archive settings.
            switch (Settings.Default.TextLogArchiveType)
            {
                // Any archive mode outside these three cases leaves all three radio buttons as
                // designed.
                case FileMaintenanceMode.Archive:
                    optArhiveTextLog.Checked = true;
                    break;

                case FileMaintenanceMode.Delete:
                    optDeleteTextLog.Checked = true;
                    break;

                case FileMaintenanceMode.None:
                    optNeverArhiveTextLog.Checked = true;
                    break;
            }
            // The combo's item order must match the numeric values of the units enum; an index
            // outside the item range makes ComboBox throw.
            cboTextLogArchiveUnits.SelectedIndex = (int)Settings.Default.TextLogArchiveUnits;

            // Security
            bool password = ConfigSecurity.PasswordEnabled;
            // With a password set, both boxes get the placeholder, so they match in
            // ValidateOptions and SaveSettings does not call SetPassword again.
            chkConfigPassword.Checked = password;
            if (password)
            {
                txtPassword.Text = DummyPassword;
                txtConfirmPassword.Text = DummyPassword;
            }

            // Default Views
            chkRequireCtrlClick.Checked = DefaultViews.Settings.RequireControlClick;
            // GscSet
            optGscTopToBottom.Checked = DefaultViews.Settings.NumberGscTopToBottom;
            // The two numbering options form a pair, so the second is set as the complement of the
            // stored flag.
            optGscLeftToRight.Checked = !optGscTopToBottom.Checked;
            optGscCommandAisRaise.Checked = RemoteControls.Gsc.Setting.GscCommandAisRaise;
            // The raise and lower command options are likewise set as complements of a single
            // stored flag.
            optGscCommandAisLower.Checked = !optGscCommandAisRaise.Checked;

            // Incoming Calls
            LoadModemList();
            // Runs after LoadModemList because it only sets the disconnect period controls; the
            // per-modem rows are built by LoadModemList.
            LoadIncomingCallSettings();
            LoadDiskFreeSpace();

            // Email Files
            if (Settings.Default.SmtpUseSecurity)
            {
                // Only shown when SMTP authentication is on; otherwise the box keeps its designed
                // text.
                txtSmtpPassword.Text = DummyPassword;
            }

            // SQL Settings
            if (!Settings.Default.SqlServerUseTrusted)
            {
                // The placeholder goes in only for account logins, since a trusted connection uses
                // no stored password.
                txtSqlPassword.Text = DummyPassword;
            }
            optSqlTrustedConnection.Checked = Settings.Default.SqlServerUseTrusted;
            optSqlSpecifyAccount.Checked = !optSqlTrustedConnection.Checked;
            // The whole SQL connection panel follows the stored "log using SQL Server" flag.
            tlpSql.Enabled = Settings.Default.LogUsingSqlServer;

            // Alarm Sound
            optSoundForAllAlarms.Checked = !Settings.Default.PlaySoundForCriticalAlarmsOnly;
            // Sound scope is two mutually exclusive options driven by a single flag.
            optSoundForCriticalAlarmsOnly.Checked = Settings.Default.PlaySoundForCriticalAlarmsOnly;

            // Alarm Email
            chkEmailAlarms.Checked = AlarmManager.Instance.EmailAlarmSettings.Enabled;
            txtEmailAlarms.Text = AlarmManager.Instance.EmailAlarmSettings.ToGlobalAddressListString();
            // Only the critical-only option is set here; the other option of the pair keeps its
            // designed state.
            optEmailCriticalAlarmsOnly.Checked = AlarmManager.Instance.EmailAlarmSettings.CriticalOnly;

            // Called after the sound options are set so their enable state follows the play-sound
            // checkbox.
            ApplyAlarmLogic();

            // Database
            txtLogLocation.Text = Settings.Default.LogDatabaseLocation;
            // Puts the caret at the end of the text so the end of a long path, the file name, is
            // what shows in the box.
            txtLogLocation.Select(txtLogLocation.Text.Length, 0);
            ToggleLogLocation();
        }

        /// <summary>
        /// Lists each drive that reports IsReady with its free space in readable form; drives that
        /// are not ready are skipped, because DriveInfo throws on their free space.
        /// </summary>
        private void LoadDiskFreeSpace()
        {
            foreach(DriveInfo info in DriveInfo.GetDrives())
            {
                if (info.IsReady)
                {
                    lbxAvailableDrives.Items.Add(String.Format("{0}: {1}", info.Name, HumanReadable.ToString(info.AvailableFreeSpace)));
                }
            }
        }

        /// <remarks>
        /// If returns false, the options dialog will not close. This allows the user to make necessary corrections.
        /// </remarks>
        private bool SaveSettings()
        {
            // Nothing is written unless every check in ValidateOptions passes.
            if (!ValidateOptions())
            {
                return false;
            }

            APPaths.InitializeCustomViewFolder(Settings.Default.UseDefaultCustomViewFolder, Settings.Default.CustomViewFolder);

            // Text Logger
            Settings.Default.TextLogSeparator = (optTsv.Checked ? ValueSeparator.Tab : ValueSeparator.Comma);
            
            // The following check must preceed the next two checks if block since it governs them.
            if (optNeverArhiveTextLog.Checked)
            {
                // If none of the three options is checked, the stored archive type keeps its old
                // value.
                Settings.Default.TextLogArchiveType = FileMaintenanceMode.None;
            }
            else if (optDeleteTextLog.Checked)
            {
                Settings.Default.TextLogArchiveType = FileMaintenanceMode.Delete;
            }
            else if (optArhiveTextLog.Checked)
            {
                Settings.Default.TextLogArchiveType = FileMaintenanceMode.Archive;
            }
            // Inverse of the load mapping: the selected index is cast straight to the units enum.
            Settings.Default.TextLogArchiveUnits = (FileMaintenanceUnits)cboTextLogArchiveUnits.SelectedIndex;
            
            // Security
            // Configuration got a password.
            if (chkConfigPassword.Checked)
            {
                // Make sure they didn't click Apply twice with the same password.
                if (!txtPassword.Text.Equals(DummyPassword, StringComparison.CurrentCulture))
                {
                    // Only typed text is stored; a placeholder left from loading or an earlier
                    // Apply keeps the existing password.
                    ConfigSecurity.SetPassword(txtPassword.Text);
                }
            }
            // Configuration no longer has a password.
            else
            {
                // Unchecking the box clears the password by storing an empty one.
                ConfigSecurity.SetPassword(String.Empty);
            }

            // Default Views
            DefaultViews.Settings.RequireControlClick = chkRequireCtrlClick.Checked;
            // GscSet
            DefaultViews.Settings.NumberGscTopToBottom = optGscTopToBottom.Checked;
            RemoteControls.Gsc.Setting.GscCommandAisRaise = optGscCommandAisRaise.Checked;

            // Incoming Calls
            SaveIncomingCallSettings();

            // Email Files
            if(!txtSmtpPassword.Text.Equals(DummyPassword, StringComparison.CurrentCulture))
            {
                // Any text other than the placeholder, including an empty box, is encrypted and
                // stored as the SMTP password.
                Settings.Default.SmtpPassword = ValreVex.Core.Encryption.PasswordEncryptor.EncryptPassword(txtSmtpPassword.Text);
            }

            // SQL Settings
            if (chkEnableSql.Checked)
            {
                // If they still have the dummy password, do nothing
                if (!txtSqlPassword.Text.Equals(DummyPassword, StringComparison.CurrentCulture))
                {
                    // Stored encrypted; with SQL logging off, neither the password nor the trusted
                    // flag is changed.
                    Settings.Default.SqlServerEncryptedPassword = ValreVex.Core.Encryption.PasswordEncryptor.EncryptPassword(txtSqlPassword.Text);
                }
                Settings.Default.SqlServerUseTrusted = optSqlTrustedConnection.Checked;
            }

            // Save Alarm Settings
            AlarmManager.Instance.LogAfterCriticalAlarm = chkLogAfterCritical.Checked;
            AlarmManager.Instance.LogAfterWarningAlarm = chkLogAfterWarningAlarm.Checked;
            // The decimal control value is cast to int, so any fraction is dropped.
            AlarmManager.Instance.AlarmLogDelay = (int)numLogAlarmDelay.Value;
            Settings.Default.MaxLogSizeMB = nudMaxLogSize.Value;

            // The settings store keeps the control's decimal value, while the primary database
            // gets it cast to whole megabytes.
            Logger.Instance.PrimaryDatabase.MaxFileSizeMB = (int)nudMaxLogSize.Value;
            // Copied from the settings store, not read from a control in this method.
            Logger.Instance.LogHiddenChannels = Settings.Default.LogHiddenChannels;

            // The primary database is reassigned when the path changed or when no file exists at
            // the path, even if the path is unchanged.
            if (!File.Exists(txtLogLocation.Text)
                || Settings.Default.LogDatabaseLocation != txtLogLocation.Text)
            {
                Settings.Default.LogDatabaseLocation = txtLogLocation.Text;
                APPaths.InitializeLogDatabase(false, Settings.Default.LogDatabaseLocation);
                try
                {
                    // On failure the new location is already in Settings.Default in memory, but
                    // Settings.Default.Save has not run and false keeps the dialog open.
                    Logger.Instance.ReassignPrimaryDatabase(Settings.Default.LogDatabaseLocation);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error creating the log database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // The text database is given the values just written to settings, so the settings must
            // be updated before this block.
            TextDatabase.Separator = Settings.Default.TextLogSeparator;
            TextDatabase.MaintenanceMode = Settings.Default.TextLogArchiveType;
            TextDatabase.MaintenanceUnits = Settings.Default.TextLogArchiveUnits;
            TextDatabase.MaintenanceInterval = (int)Settings.Default.TextLogArchiveInterval;

            // These run after the settings above are updated.
            SettingsManager.LoadSmtpSettings();
            SettingsManager.LoadJetSettings();

            // Alarm Sound Settings
            Settings.Default.PlaySoundForCriticalAlarmsOnly = optSoundForCriticalAlarmsOnly.Checked;

            // Save Alarm Email Settings
            AlarmManager.Instance.EmailAlarmSettings.Enabled = chkEmailAlarms.Checked;
            AlarmManager.Instance.EmailAlarmSettings.CriticalOnly = optEmailCriticalAlarmsOnly.Checked;
            AlarmManager.Instance.EmailAlarmSettings.SetGlobalList(txtEmailAlarms.Text);

            // The wait cursor covers both writes to disk and is restored once they return.
            Cursor = Cursors.WaitCursor;
            Settings.Default.Save();
            AlarmManager.Instance.EmailAlarmSettings.Save();
            Cursor = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Returns false after the first failed check, showing one message box for it; checks run
        /// in order: password match, startup view file, then log size against free drive space.
        /// </summary>
        private bool ValidateOptions()
        {
            // string.Equals compares ordinally and case-sensitively; a mismatch is ignored while
            // password protection is off.
            if (chkConfigPassword.Checked && !txtPassword.Text.Equals(txtConfirmPassword.Text))
            {
                MessageBox.Show(this, "Your configuration passwords do not match.", "Security Options");
                return false;
            }

            // The startup view file is only checked when opening a view at startup is enabled.
            if (chkOpenViewOnStartup.Checked && !File.Exists(txtStartupView.Text))
            {
                MessageBox.Show(this, "The custom view file selected to open at startup does not exist.",
                    "Open Custom View on Startup");
                return false;
            }

            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                // Short-circuit evaluation means free space is only queried for the drive whose
                // root the log path starts with. Example: 600 MB free leaves a 500 MB limit, so
                // 501 MB fails (525,336,576 > 524,288,000 bytes) and the message reports 500.
                if (txtLogLocation.Text.StartsWith(info.Name)
                    && nudMaxLogSize.Value * 1024 * 1024 > info.AvailableFreeSpace - DriveSafetyMargin)
                {
                    MessageBox.Show(this, string.Format("The maximum log file size on this drive may not exceed {0} MB.", (info.AvailableFreeSpace - DriveSafetyMargin) / 1024 / 1024),
                        "Max Log Size");
                    return false;
                }
            }

            return true;
        }

        private void SaveIncomingCallSettings()
        {
            // Builds the incoming-call XML from the grid and compares it with the file's current
            // content, so the file is written and listeners reloaded only on a real change.
            string file = APPaths.UserFiles[AutoPilotUserFile.IncomingMessageConfiguration];
            string old = String.Empty;

            XmlDocument oldConfig = new XmlDocument();
            oldConfig.AppendChild(oldConfig.CreateNode(XmlNodeType.XmlDeclaration, String.Empty, String.Empty));
            if (File.Exists(file))
            {
                try
                {
                    oldConfig.Load(file);
                    // Load replaces the whole document, so the declaration added above does not
                    // remain; old takes the loaded file's markup.
                    old = oldConfig.InnerXml;
                }
                catch (XmlException)
                {
                    // A corrupt file also leaves old empty, so the generated document replaces it.
                }
            }

            XmlDocument config = new XmlDocument();
            // Output shape: <Modems DisconnectPeriod="0"><Modem Name="..." NumberOfRings="2"
            // InitString="" /></Modems>.
            config.AppendChild(config.CreateXmlDeclaration("1.0", null, null));

            XmlElement modems = config.CreateElement("Modems");
            config.AppendChild(modems);

            // "0" stands for disconnect after logging; otherwise the period control's value is
            // written as text.
            string disconnect = optDisconnectAfterLogging.Checked ? "0" : numDisconnectPeriod.Value.ToString();

            modems.SetAttribute("DisconnectPeriod", disconnect);

            foreach (Infragistics.Win.UltraWinDataSource.UltraDataRow row in udsIncomingCalls.Rows)
            {
                // Only rows marked to answer become Modem elements; the direct casts require
                // Answer to hold a bool and the ring count an int.
                if ((bool)row.GetCellValue("Answer"))
                {
                    string modem = (string)row.GetCellValue("Modem");
                    string init = (string)row.GetCellValue("InitString");
                    int rings = (int)row.GetCellValue("Number of Rings");

                    XmlElement element = config.CreateElement("Modem");
                    element.SetAttribute("Name", modem);
                    element.SetAttribute("NumberOfRings", rings.ToString());
                    element.SetAttribute("InitString", init);
                    modems.AppendChild(element);
                }
            }

            // If the file was missing or corrupt, old stays empty, so the generated document
            // always differs and is saved.
            if (config.InnerXml != old)
            {
                config.Save(file);
                // Listeners are reloaded only after the new file is written.
                ConnectionManager.LoadModemListeners();
            }
        }

        /// <summary>
        /// Reads only the DisconnectPeriod attribute of the root Modems element; without the file
        /// the controls keep their designed values.
        /// </summary>
        private void LoadIncomingCallSettings()
        {
            string file = APPaths.UserFiles[AutoPilotUserFile.IncomingMessageConfiguration];

            if (File.Exists(file))
            {
                try
                {
                    XmlDocument config = new XmlDocument();
                    config.Load(file);

                    XmlElement root = (XmlElement)config.SelectSingleNode("Modems");
                    // GetAttribute returns an empty string for a missing attribute, which makes
                    // Convert.ToInt32 throw, and the bare catch below swallows it.
                    int disconnect = Convert.ToInt32(root.GetAttribute("DisconnectPeriod"));
                    // Zero or a negative period selects disconnect after logging; a positive one
                    // selects the timed option.
                    if (disconnect > 0)
                    {
                        if (disconnect > numDisconnectPeriod.Maximum)
                        {
                            // A stored period above the control's Maximum is clamped rather than
                            // thrown on, for example 90 becomes 60 if Maximum is 60.
                            disconnect = (int)numDisconnectPeriod.Maximum;
                        }

                        numDisconnectPeriod.Value = disconnect;
                        optDisconnectAfterPeriod.Checked = true;
                    }
                    else
                    {
                        optDisconnectAfterLogging.Checked = true;
                    }
                }
                catch (XmlException)
                {
                    // Only XML parse errors are logged; any other error, such as a missing Modems
                    // element or a value below the control's Minimum, falls through to the silent
                    // catch.
                    Core.ApplicationEvents.ApplicationLog.WriteEntry(EventLogEntryType.Error, "Error configuring modem listeners. File was corrupt.");
                    // File is corrupt, don't do anything else.
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Adds one grid row per modem name; row values are positional, so the array order must
        /// match the data source's column order.
        /// </summary>
        private void LoadModemList()
        {
            foreach (string modem in Core.IO.ModemProcessor.GetModemNames())
            {
                // Defaults for a modem with no listener: not answering, 2 rings, empty init
                // string.
                object[] row = new object[] { false, modem, 2, "" };
                Core.IO.IModemListener listener = Core.IO.ModemManager.Instance.FindModemListener(modem);
                if (listener != null)
                {
                    // A modem that already has a listener shows as answering with the listener's
                    // ring count and init string.
                    row[0] = true;
                    row[2] = listener.NumberOfRings;
                    row[3] = listener.InitializationString;
                }

                udsIncomingCalls.Rows.Add(row);
            }
        }

        /// <summary>
        /// Enables the sound controls in levels: everything needs play-sound checked, and the loop
        /// delay and stop-looping controls also need looping checked.
        /// </summary>
        private void ApplyAlarmLogic()
        {
            txtAlarmSound.Enabled = chkPlaySound.Checked;
            btnBrowseSoundFile.Enabled = chkPlaySound.Checked;
            // Cannot play a sound if no file has been specified.
            btnPlayAlarmSound.Enabled = chkPlaySound.Checked && txtAlarmSound.Text.Length > 0;
            chkLoopSound.Enabled = chkPlaySound.Checked;
            // Both flags must be on, e.g. play-sound on with loop off leaves the delay disabled.
            numLoopDelay.Enabled = chkPlaySound.Checked && chkLoopSound.Checked;
            chkStopLooping.Enabled = chkPlaySound.Checked && chkLoopSound.Checked;
            numLoopTimeout.Enabled = chkPlaySound.Checked && chkLoopSound.Checked;
            // Nothing makes sound if optSoundForAllAlarms or optSoundForCriticalAlarmsOnly are not checked.
            optSoundForAllAlarms.Enabled = chkPlaySound.Checked;
            optSoundForCriticalAlarmsOnly.Enabled = chkPlaySound.Checked;
        }
        #endregion

        #region Form Events
        #region Button Handlers

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Reload runs on a new thread that is not waited for, so the dialog closes while
            // unsaved in-memory setting changes are discarded.
            new Thread(Settings.Default.Reload).Start();
            // Setting DialogResult closes the modal dialog with Cancel.
            DialogResult = DialogResult.Cancel;
        }

        #endregion
        #region Control Handlers
        private void chkTimeSync_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as in LoadSettings: the sync interval is editable only while time sync is
            // on.
            numTimeSync.Enabled = chkTimeSync.Checked;
        }

        private void chkOpenViewOnStartup_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as in LoadSettings: the path and browse button are usable only while
            // startup view is on.
            txtStartupView.Enabled = chkOpenViewOnStartup.Checked;
            btnBrowseStartupView.Enabled = chkOpenViewOnStartup.Checked;
        }

        private void btnBrowseStartupView_Click(object sender, EventArgs e)
        {
            // The filter on this dialog was set in the constructor; if the user cancels, the
            // current path is left unchanged.
            if (dlgCustomViews.ShowDialog(this) == DialogResult.OK)
            {
                txtStartupView.Text = dlgCustomViews.FileName;
            }
        }

        private void chkPlaySound_CheckedChanged(object sender, System.EventArgs e)
        {
            // Re-applies all sound enable rules, so the dependent loop controls follow too.
            ApplyAlarmLogic();
        }

        private void txtAlarmSound_TextChanged(object sender, System.EventArgs e)
        {
            // The play button depends on the box being non-empty, so each text change re-checks
            // it.
            ApplyAlarmLogic();
        }

        private void btnBrowseSoundFile_Click(object sender, System.EventArgs e)
        {
            if (dlgSoundFiles.ShowDialog(this) == DialogResult.OK)
            {
                // Setting Text raises TextChanged, which runs ApplyAlarmLogic and can enable the
                // play button.
                txtAlarmSound.Text = dlgSoundFiles.FileName;
            }
        }
        #endregion
        #endregion
    }
}
