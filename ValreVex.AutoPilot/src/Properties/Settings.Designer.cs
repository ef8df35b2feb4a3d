namespace ValreVex.AutoPilot.Properties {
    
    /// <summary>
    /// The per-user settings of the program, kept by ApplicationSettingsBase in the user's config file.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public decimal AlarmLogDelay {
            get {
                return ((decimal)(this["AlarmLogDelay"]));
            }
            set {
                this["AlarmLogDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AlarmSound {
            get {
                return ((string)(this["AlarmSound"]));
            }
            set {
                this["AlarmSound"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AlarmSoundEnabled {
            get {
                return ((bool)(this["AlarmSoundEnabled"]));
            }
            set {
                this["AlarmSoundEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoPilotFullScreen {
            get {
                return ((bool)(this["AutoPilotFullScreen"]));
            }
            set {
                this["AutoPilotFullScreen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomViewFolder {
            get {
                return ((string)(this["CustomViewFolder"]));
            }
            set {
                this["CustomViewFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplayNewViewFullScreen {
            get {
                return ((bool)(this["DisplayNewViewFullScreen"]));
            }
            set {
                this["DisplayNewViewFullScreen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplayReportOnSingleClick {
            get {
                return ((bool)(this["DisplayReportOnSingleClick"]));
            }
            set {
                this["DisplayReportOnSingleClick"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplaySiteOnSingleClick {
            get {
                return ((bool)(this["DisplaySiteOnSingleClick"]));
            }
            set {
                this["DisplaySiteOnSingleClick"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplayViewInNewWindow {
            get {
                return ((bool)(this["DisplayViewInNewWindow"]));
            }
            set {
                this["DisplayViewInNewWindow"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplayViewOnSingleClick {
            get {
                return ((bool)(this["DisplayViewOnSingleClick"]));
            }
            set {
                this["DisplayViewOnSingleClick"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DockingAlarmList {
            get {
                return ((string)(this["DockingAlarmList"]));
            }
            set {
                this["DockingAlarmList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DockingEventLIst {
            get {
                return ((string)(this["DockingEventLIst"]));
            }
            set {
                this["DockingEventLIst"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EmailCriticalAlarmsOnly {
            get {
                return ((bool)(this["EmailCriticalAlarmsOnly"]));
            }
            set {
                this["EmailCriticalAlarmsOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FullScreenTopMost {
            get {
                return ((bool)(this["FullScreenTopMost"]));
            }
            set {
                this["FullScreenTopMost"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public decimal JetDataTimeout {
            get {
                return ((decimal)(this["JetDataTimeout"]));
            }
            set {
                this["JetDataTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public decimal JetDisconnectDelay {
            get {
                return ((decimal)(this["JetDisconnectDelay"]));
            }
            set {
                this["JetDisconnectDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public decimal JetMaximumValueAge {
            get {
                return ((decimal)(this["JetMaximumValueAge"]));
            }
            set {
                this["JetMaximumValueAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2500")]
        public decimal JetNewValueDelay {
            get {
                return ((decimal)(this["JetNewValueDelay"]));
            }
            set {
                this["JetNewValueDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public decimal JetStartupDelay {
            get {
                return ((decimal)(this["JetStartupDelay"]));
            }
            set {
                this["JetStartupDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogAfterCriticalAlarm {
            get {
                return ((bool)(this["LogAfterCriticalAlarm"]));
            }
            set {
                this["LogAfterCriticalAlarm"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogAfterWarningAlarm {
            get {
                return ((bool)(this["LogAfterWarningAlarm"]));
            }
            set {
                this["LogAfterWarningAlarm"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogDatabaseLocation {
            get {
                return ((string)(this["LogDatabaseLocation"]));
            }
            set {
                this["LogDatabaseLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogHiddenChannels {
            get {
                return ((bool)(this["LogHiddenChannels"]));
            }
            set {
                this["LogHiddenChannels"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogUsingSqlServer {
            get {
                return ((bool)(this["LogUsingSqlServer"]));
            }
            set {
                this["LogUsingSqlServer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LoggingEnabled {
            get {
                return ((bool)(this["LoggingEnabled"]));
            }
            set {
                this["LoggingEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public decimal LoggingRetryDelay {
            get {
                return ((decimal)(this["LoggingRetryDelay"]));
            }
            set {
                this["LoggingRetryDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LoopAlarmSound {
            get {
                return ((bool)(this["LoopAlarmSound"]));
            }
            set {
                this["LoopAlarmSound"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public decimal LoopDelay {
            get {
                return ((decimal)(this["LoopDelay"]));
            }
            set {
                this["LoopDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public decimal LoopTimeout {
            get {
                return ((decimal)(this["LoopTimeout"]));
            }
            set {
                this["LoopTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LoopTimeoutEnabled {
            get {
                return ((bool)(this["LoopTimeoutEnabled"]));
            }
            set {
                this["LoopTimeoutEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MainWindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["MainWindowLocation"]));
            }
            set {
                this["MainWindowLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size MainWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["MainWindowSize"]));
            }
            set {
                this["MainWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Maximized")]
        public global::System.Windows.Forms.FormWindowState MainWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["MainWindowState"]));
            }
            set {
                this["MainWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public decimal MaxLogSizeMB {
            get {
                return ((decimal)(this["MaxLogSizeMB"]));
            }
            set {
                this["MaxLogSizeMB"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OpenCustomViewOnStartup {
            get {
                return ((bool)(this["OpenCustomViewOnStartup"]));
            }
            set {
                this["OpenCustomViewOnStartup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PlaySoundForCriticalAlarmsOnly {
            get {
                return ((bool)(this["PlaySoundForCriticalAlarmsOnly"]));
            }
            set {
                this["PlaySoundForCriticalAlarmsOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PromptOnShutdown {
            get {
                return ((bool)(this["PromptOnShutdown"]));
            }
            set {
                this["PromptOnShutdown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public decimal ReconnectDelay {
            get {
                return ((decimal)(this["ReconnectDelay"]));
            }
            set {
                this["ReconnectDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowActiveAlarmsOnly {
            get {
                return ((bool)(this["ShowActiveAlarmsOnly"]));
            }
            set {
                this["ShowActiveAlarmsOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowAlarmDesktopAlert {
            get {
                return ((bool)(this["ShowAlarmDesktopAlert"]));
            }
            set {
                this["ShowAlarmDesktopAlert"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowClearedAlarms {
            get {
                return ((bool)(this["ShowClearedAlarms"]));
            }
            set {
                this["ShowClearedAlarms"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowDuplicateAlarms {
            get {
                return ((bool)(this["ShowDuplicateAlarms"]));
            }
            set {
                this["ShowDuplicateAlarms"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowNewAlarmMessage {
            get {
                return ((bool)(this["ShowNewAlarmMessage"]));
            }
            set {
                this["ShowNewAlarmMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowSiteListChangeWarning {
            get {
                return ((bool)(this["ShowSiteListChangeWarning"]));
            }
            set {
                this["ShowSiteListChangeWarning"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SmtpFromAddress {
            get {
                return ((string)(this["SmtpFromAddress"]));
            }
            set {
                this["SmtpFromAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SmtpPassword {
            get {
                return ((string)(this["SmtpPassword"]));
            }
            set {
                this["SmtpPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public decimal SmtpPort {
            get {
                return ((decimal)(this["SmtpPort"]));
            }
            set {
                this["SmtpPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SmtpServer {
            get {
                return ((string)(this["SmtpServer"]));
            }
            set {
                this["SmtpServer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SmtpSsl {
            get {
                return ((bool)(this["SmtpSsl"]));
            }
            set {
                this["SmtpSsl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SmtpUseSecurity {
            get {
                return ((bool)(this["SmtpUseSecurity"]));
            }
            set {
                this["SmtpUseSecurity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SmtpUsername {
            get {
                return ((string)(this["SmtpUsername"]));
            }
            set {
                this["SmtpUsername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlServerAddress {
            get {
                return ((string)(this["SqlServerAddress"]));
            }
            set {
                this["SqlServerAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlServerDatabase {
            get {
                return ((string)(this["SqlServerDatabase"]));
            }
            set {
                this["SqlServerDatabase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlServerEncryptedPassword {
            get {
                return ((string)(this["SqlServerEncryptedPassword"]));
            }
            set {
                this["SqlServerEncryptedPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SqlServerUseTrusted {
            get {
                return ((bool)(this["SqlServerUseTrusted"]));
            }
            set {
                this["SqlServerUseTrusted"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlServerUserName {
            get {
                return ((string)(this["SqlServerUserName"]));
            }
            set {
                this["SqlServerUserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartupView {
            get {
                return ((string)(this["StartupView"]));
            }
            set {
                this["StartupView"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public decimal TextLogArchiveInterval {
            get {
                return ((decimal)(this["TextLogArchiveInterval"]));
            }
            set {
                this["TextLogArchiveInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::ValreVex.AutoPilot.Logging.FileMaintenanceMode TextLogArchiveType {
            get {
                return ((global::ValreVex.AutoPilot.Logging.FileMaintenanceMode)(this["TextLogArchiveType"]));
            }
            set {
                this["TextLogArchiveType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Days")]
        public global::ValreVex.AutoPilot.Logging.FileMaintenanceUnits TextLogArchiveUnits {
            get {
                return ((global::ValreVex.AutoPilot.Logging.FileMaintenanceUnits)(this["TextLogArchiveUnits"]));
            }
            set {
                this["TextLogArchiveUnits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TextLogEnabled {
            get {
                return ((bool)(this["TextLogEnabled"]));
            }
            set {
                this["TextLogEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Comma")]
        public global::ValreVex.AutoPilot.Logging.ValueSeparator TextLogSeparator {
            get {
                return ((global::ValreVex.AutoPilot.Logging.ValueSeparator)(this["TextLogSeparator"]));
            }
            set {
                this["TextLogSeparator"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TimeSyncEnabled {
            get {
                return ((bool)(this["TimeSyncEnabled"]));
            }
            set {
                this["TimeSyncEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("24")]
        public decimal TimeSyncFrequency {
            get {
                return ((decimal)(this["TimeSyncFrequency"]));
            }
            set {
                this["TimeSyncFrequency"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Upgraded {
            get {
                return ((bool)(this["Upgraded"]));
            }
            set {
                this["Upgraded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseDefaultCustomViewFolder {
            get {
                return ((bool)(this["UseDefaultCustomViewFolder"]));
            }
            set {
                this["UseDefaultCustomViewFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseDefaultLogLocation {
            get {
                return ((bool)(this["UseDefaultLogLocation"]));
            }
            set {
                this["UseDefaultLogLocation"] = value;
            }
        }
    }
}
