namespace ValreVex.AutoPilot.DefaultViews.Properties {
    
    
    /// <summary>
    /// User settings of the default views, with plain defaults.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public decimal LogViewerMaxDays {
            get {
                return ((decimal)(this["LogViewerMaxDays"]));
            }
            set {
                this["LogViewerMaxDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogViewerShowAlarms {
            get {
                return ((bool)(this["LogViewerShowAlarms"]));
            }
            set {
                this["LogViewerShowAlarms"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogViewerShowEvents {
            get {
                return ((bool)(this["LogViewerShowEvents"]));
            }
            set {
                this["LogViewerShowEvents"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogViewerShowStatus {
            get {
                return ((bool)(this["LogViewerShowStatus"]));
            }
            set {
                this["LogViewerShowStatus"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NumberGscTopToBottom {
            get {
                return ((bool)(this["NumberGscTopToBottom"]));
            }
            set {
                this["NumberGscTopToBottom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RequireControlClick {
            get {
                return ((bool)(this["RequireControlClick"]));
            }
            set {
                this["RequireControlClick"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ViewMode {
            get {
                return ((int)(this["ViewMode"]));
            }
            set {
                this["ViewMode"] = value;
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
    }
}
