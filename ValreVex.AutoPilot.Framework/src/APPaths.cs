using System;
using System.Collections.Generic;
using System.IO;

namespace ValreVex.AutoPilot.Framework
{
    /// <summary>
    /// The folders and files of the program: the user's under application data, the program's
    /// beside the executable. The user folders are created on first use; a user folder left by
    /// AutoPilot 2010 is renamed to the current one.
    /// </summary>
    public static class APPaths
    {
        public static readonly Dictionary<AutoPilotUserFolder, string> UserFolders = new Dictionary<AutoPilotUserFolder, string>();
        public static readonly Dictionary<AutoPilotUserFile, string> UserFiles = new Dictionary<AutoPilotUserFile, string>();
        public static readonly Dictionary<AutoPilotSystemFolder, string> SystemFolders = new Dictionary<AutoPilotSystemFolder, string>();
        public static readonly Dictionary<AutoPilotSystemFile, string> SystemFiles = new Dictionary<AutoPilotSystemFile, string>();

        /// <summary>True when this start renamed the AutoPilot 2010 user folder.</summary>
        public static bool UpgradedSettingsFolder { get; private set; }

        static APPaths()
        {
            string user = GetUserFileFolder();
            string old = GetAP2010UserFileFolder();
            if (!Directory.Exists(user) && Directory.Exists(old))
            {
                Directory.Move(old, user);
                UpgradedSettingsFolder = true;
            }

            string jet = Path.Combine(user, "Jet");
            string logs = Path.Combine(user, "Logs");
            UserFolders[AutoPilotUserFolder.AutoPilotData] = user;
            UserFolders[AutoPilotUserFolder.Settings] = Path.Combine(user, "Settings");
            UserFolders[AutoPilotUserFolder.Networks] = Path.Combine(user, "Networks");
            UserFolders[AutoPilotUserFolder.Cache] = Path.Combine(user, "Cache");
            UserFolders[AutoPilotUserFolder.ArcCache] = Path.Combine(user, "Cache", "ArcPlus");
            UserFolders[AutoPilotUserFolder.GscCache] = Path.Combine(user, "Cache", "Gsc");
            UserFolders[AutoPilotUserFolder.Arc16Cache] = Path.Combine(user, "Cache", "Arc16");
            UserFolders[AutoPilotUserFolder.Reports] = Path.Combine(user, "Reports");
            UserFolders[AutoPilotUserFolder.CustomViews] = Path.Combine(user, "Custom Views");
            UserFolders[AutoPilotUserFolder.TextLogs] = Path.Combine(logs, "Text");
            UserFolders[AutoPilotUserFolder.TextLogArchive] = Path.Combine(logs, "Archive");
            UserFolders[AutoPilotUserFolder.Databases] = logs;
            UserFolders[AutoPilotUserFolder.Licensing] = Path.Combine(user, "Licensing");
            UserFolders[AutoPilotUserFolder.Jet] = jet;
            UserFolders[AutoPilotUserFolder.JetBackup] = Path.Combine(jet, "Backup");
            UserFolders[AutoPilotUserFolder.Calendars] = Path.Combine(jet, "Calendars");
            UserFolders[AutoPilotUserFolder.VirtualChannels] = Path.Combine(jet, "Virtual Channels");
            UserFolders[AutoPilotUserFolder.Temp] = Path.Combine(user, "Temp");
            foreach (string folder in UserFolders.Values)
            {
                Directory.CreateDirectory(folder);
            }

            string settings = UserFolders[AutoPilotUserFolder.Settings];
            string logDatabase = Path.Combine(logs, "AutoPilot.db");
            UserFiles[AutoPilotUserFile.SecurityTest] = Path.Combine(user, "SecurityTest.tmp");
            UserFiles[AutoPilotUserFile.DefaultLogDatabase] = logDatabase;
            UserFiles[AutoPilotUserFile.LogDatabase] = logDatabase;
            UserFiles[AutoPilotUserFile.AccessLogDatabase] = Path.Combine(logs, "AutoPilot.mdb");
            UserFiles[AutoPilotUserFile.IncomingCallSettings] = Path.Combine(settings, "IncomingCalls.xml");
            UserFiles[AutoPilotUserFile.Networks] = Path.Combine(UserFolders[AutoPilotUserFolder.Networks], "Networks.xml");
            UserFiles[AutoPilotUserFile.NetworkDevices] = Path.Combine(UserFolders[AutoPilotUserFolder.Networks], "NetworkDevices.xml");
            UserFiles[AutoPilotUserFile.AuthCodeArchive] = Path.Combine(UserFolders[AutoPilotUserFolder.Licensing], "AuthCodes.xml");
            UserFiles[AutoPilotUserFile.Licenses] = Path.Combine(UserFolders[AutoPilotUserFolder.Licensing], "Licenses.xml");
            UserFiles[AutoPilotUserFile.ConfigPassword] = Path.Combine(settings, "ConfigPassword.dat");
            UserFiles[AutoPilotUserFile.SubordinateAlarmsDefinitions] = Path.Combine(settings, "AlarmRelationships.xml");
            UserFiles[AutoPilotUserFile.ChartCache] = Path.Combine(UserFolders[AutoPilotUserFolder.Cache], "Charts.dat");
            UserFiles[AutoPilotUserFile.VirtualChartCache] = Path.Combine(UserFolders[AutoPilotUserFolder.Cache], "VirtualCharts.dat");
            UserFiles[AutoPilotUserFile.ApplicationEventLog] = Path.Combine(logs, "ApplicationEvents.log");
            UserFiles[AutoPilotUserFile.CustomViewWindowSettings] = Path.Combine(settings, "CustomViewWindows.xml");
            UserFiles[AutoPilotUserFile.LegacyEmailAlarms] = Path.Combine(settings, "AlarmNotificationList.xml");
            UserFiles[AutoPilotUserFile.EmailAlarmSettings] = Path.Combine(settings, "EmailAlarms.dat");
            UserFiles[AutoPilotUserFile.FlexDocking] = Path.Combine(settings, "Navigator.xml");
            UserFiles[AutoPilotUserFile.FlexDockingBackup] = Path.Combine(settings, "Navigator.bak");
            UserFiles[AutoPilotUserFile.PidValidatorLog] = Path.Combine(logs, "DataValidatorLog.txt");
            UserFiles[AutoPilotUserFile.UserConfigBackup] = Path.Combine(settings, "user.config.bak");
            UserFiles[AutoPilotUserFile.DockingManager] = Path.Combine(settings, "Docking.xml");
            UserFiles[AutoPilotUserFile.ApiServerConnections] = Path.Combine(settings, "ApiServerConnections.xml");
            UserFiles[AutoPilotUserFile.TowerLightMonitors] = Path.Combine(settings, "TowerLightMonitors.xml");

            string program = GetProgramFilesFolder();
            SystemFolders[AutoPilotSystemFolder.Mibs] = Path.Combine(program, "MIBs");
            SystemFolders[AutoPilotSystemFolder.Templates] = Path.Combine(program, "Templates");
            SystemFolders[AutoPilotSystemFolder.CustomViewTemplates] = Path.Combine(program, "Templates", "Custom Views");
            SystemFolders[AutoPilotSystemFolder.CommonApplicationDataFolder] = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValreVex", "AutoPilot");

            string mibs = SystemFolders[AutoPilotSystemFolder.Mibs];
            SystemFiles[AutoPilotSystemFile.HelpFile] = Path.Combine(program, "AutoPilot.chm");
            SystemFiles[AutoPilotSystemFile.JetHelp] = Path.Combine(program, "Jet.chm");
            SystemFiles[AutoPilotSystemFile.CustomViewsHelpFile] = Path.Combine(program, "CustomViews.chm");
            SystemFiles[AutoPilotSystemFile.CustomViewComponents] = Path.Combine(program, "CustomViewComponents.xml");
            SystemFiles[AutoPilotSystemFile.SnmpV1Mib] = Path.Combine(mibs, "RFC1213-MIB.txt");
            SystemFiles[AutoPilotSystemFile.SnmpV1Smi] = Path.Combine(mibs, "RFC1155-SMI.txt");
            SystemFiles[AutoPilotSystemFile.SnmpV1Mib1Traps] = Path.Combine(mibs, "RFC1215-TRAP.txt");
            SystemFiles[AutoPilotSystemFile.SnmpV2Mib] = Path.Combine(mibs, "SNMPv2-MIB.txt");
            SystemFiles[AutoPilotSystemFile.SnmpV2Smi] = Path.Combine(mibs, "SNMPv2-SMI.txt");
            SystemFiles[AutoPilotSystemFile.SnmpV2cMib1Traps] = Path.Combine(mibs, "SNMPv2-TC.txt");
            SystemFiles[AutoPilotSystemFile.ArcPlusMib] = Path.Combine(mibs, "ArcPlus.mib");
            SystemFiles[AutoPilotSystemFile.GarrezoMib] = Path.Combine(mibs, "Garrezo.mib");
            SystemFiles[AutoPilotSystemFile.SqlServerScript] = Path.Combine(program, "AutoPilot.sql");
            SystemFiles[AutoPilotSystemFile.Eula] = Path.Combine(program, "Eula.rtf");
            SystemFiles[AutoPilotSystemFile.DefaultViewTemplate] = Path.Combine(SystemFolders[AutoPilotSystemFolder.Templates], "Default.cv");
            SystemFiles[AutoPilotSystemFile.RTSeriesAssembly] = Path.Combine(program, "ValreVex.RTSeries.dll");
        }

        /// <summary>The user's folder of this version.</summary>
        public static string GetUserFileFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValreVex", "AutoPilot");
        }

        /// <summary>The user's folder of AutoPilot 2010, whose paths may still stand in saved files.</summary>
        public static string GetAP2010UserFileFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValreVex", "AutoPilot 2010");
        }

        /// <summary>The folder of the program's own files.</summary>
        public static string GetProgramFilesFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>The program folder of AutoPilot 2010, whose paths may still stand in saved files.</summary>
        public static string GetAP2010ProgramFilesFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "ValreVex", "AutoPilot 2010");
        }

        /// <summary>Uses the given folder for custom views when it is chosen and exists, else the default one.</summary>
        public static void InitializeCustomViewFolder(bool useDefault, string folder)
        {
            if (useDefault || string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                folder = Path.Combine(GetUserFileFolder(), "Custom Views");
            }
            UserFolders[AutoPilotUserFolder.CustomViews] = folder;
        }

        /// <summary>Uses the given file as the log database when it is chosen, else the default one.</summary>
        public static void InitializeLogDatabase(bool useDefault, string fileName)
        {
            UserFiles[AutoPilotUserFile.LogDatabase] = useDefault || string.IsNullOrEmpty(fileName)
                ? UserFiles[AutoPilotUserFile.DefaultLogDatabase]
                : fileName;
        }

        /// <summary>True when a file can be written to and deleted from the user's folder.</summary>
        public static bool TestUserFileReadWrite()
        {
            string path = UserFiles[AutoPilotUserFile.SecurityTest];
            try
            {
                File.WriteAllText(path, DateTime.Now.ToString());
                File.ReadAllText(path);
                File.Delete(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
