using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Each parameter ID packs a class in its high byte and a member in its low byte, so 0x0330 is
    /// member 0x30 of the analog class 0x03. Values are exchanged with site units and must not be
    /// renumbered.
    /// </summary>
    public enum PidParameter
    {
        /// <summary>
        /// Zero belongs to no class, so it marks an unset or unrecognised parameter.
        /// </summary>
        Unknown                         = 0,
        SiteLinkStatus                  = 0x0101,
        SiteMaintenanceMode             = 0x0104,
        SiteDebug                       = 0x010F,
        SiteName                        = 0x0110,
        SiteNumChannels                 = 0x0112,
        SiteEsiLabel                    = 0x0114,
        SiteChannelHidden               = 0x0115,
        SiteUserName                    = 0x0116,
        SiteUserPassword                = 0x0117,
        SiteUserPermissions             = 0x0118,
        SiteHierarchy                   = 0x011A,
        SiteLastPingTime                = 0x011B,
        SiteUnitNumber                  = 0x011C,
        SiteChannelHiddenBitmap         = 0x011F,
        SiteNetworkBitmask              = 0x0121,
        SiteCurrentUserPermissions      = 0x0122,
        SiteRemotePrivateIpAddress      = 0x0123,
        SiteRemotePublicIpAddress       = 0x0124,
        SiteRemotePortNumber            = 0x0125,
        SiteCurrentUserPassword         = 0x0126,
        SiteAutoPilotAuthCode           = 0x0127,
        SiteUserPin                     = 0x0128,
        SiteRefreshScreen               = 0x0129,
        SiteAvailableChannels           = 0x012A,
        SiteAvailableStatusChannels     = 0x012B,
        SiteRestoreOutputsOnPowerUp     = 0x012C,
        SitePowerUpAlarmSnooze          = 0x012D,
        SiteRemoteMacAddress            = 0x012E,
        SiteRemoteAlias                 = 0x012F,
        SiteIndex                       = 0x0130,
        SiteEnableSiteListUpdater       = 0x0131,
        SiteFirmwareAuthCode            = 0x0132,
        SiteSnmpAsAgentAuthCode         = 0x0133,
        SiteUserChannelBankRestriction  = 0x0134,
        SiteUserChannelBankAccess       = 0x0135,
        SiteArcadiaAuthCode             = 0x0136,
        SiteNocAuthCode                 = 0x0137,
        SiteLocation                    = 0x0180,
        SiteWarpEnginePort              = 0x0181,
        SiteWarpEnginePasswordHash      = 0x0182,
        SiteDebugEnable                 = 0x01EF,
        /// <summary>
        /// Within a class, 0xEF is the debug member and 0xFF addresses the whole class; the same
        /// pattern holds for analog (0x03EF, 0x03FF), status, output and the others.
        /// </summary>
        SiteAll                         = 0x01FF,
        
        /// <summary>
        /// Time parameters form class 0x02.
        /// </summary>
        TimeInDst                       = 0x0201,
        TimeUtc                         = 0x0210,
        TimeZone                        = 0x0211,
        TimeAutoDst                     = 0x0212,
        TimeStartDaylight               = 0x0214,
        TimeStopDaylight                = 0x0215,
        TimeDaylightOffset              = 0x0216,
        TimeDateFormat                  = 0x0217,
        TimeZoneAbbr                    = 0x0218,
        TimeString                      = 0x0219,
        TimeLocal                       = 0x021A,
        TimeDebugEnable                 = 0x02EF,
        TimeAll                         = 0x02FF,
        
        /// <summary>
        /// Analog channel parameters form class 0x03; limits, colours and actions come in
        /// high-critical, high-warning, low-warning and low-critical sets.
        /// </summary>
        AnalogRaw                       = 0x0301,
        AnalogScaled                    = 0x0302,
        AnalogHighWarningStatus         = 0x0303,
        AnalogLowWarningStatus          = 0x0304,
        AnalogHistory                   = 0x0305,
        AnalogHighCriticalStatus        = 0x0306,
        AnalogLowCriticalStatus         = 0x0307,
        AnalogState                     = 0x0308,
        AnalogIsMuted                   = 0x0309,
        AnalogFloatScaledRt             = 0x030A,
        AnalogType                      = 0x0311,
        AnalogCanCalibrate              = 0x0312,
        AnalogCalibrationValue          = 0x0313,
        AnalogHighWarningLimit          = 0x0314,
        AnalogLowWarningLimit           = 0x0315,
        AnalogDecimalPoint              = 0x0318,
        AnalogMaxVoltage                = 0x0319,
        AnalogAlarmEnable               = 0x031A,
        AnalogAlarmDelay                = 0x031B,
        AnalogCriticalDialOutList       = 0x031C,
        AnalogCriticalEmailList         = 0x031D,
        AnalogHighCriticalLimit         = 0x031E,
        AnalogLowCriticalLimit          = 0x031F,
        AnalogWarningDialOutList        = 0x0324,
        AnalogWarningEmailList          = 0x0325,
        AnalogGraphHigh                 = 0x0326,
        AnalogGraphLow                  = 0x0327,
        AnalogGraphSetting              = 0x0328,
        AnalogInterval                  = 0x0329,
        AnalogHighCriticalColor         = 0x032A,
        AnalogHighWarningColor          = 0x032B,
        AnalogNormalColor               = 0x032C,
        AnalogLowWarningColor           = 0x032D,
        AnalogLowCriticalColor          = 0x032E,
        AnalogUnitsLabel                = 0x032F,
        AnalogName                      = 0x0330,
        AnalogEsiLabel                  = 0x0331,
        AnalogEsiUnitLabel              = 0x0332,
        AnalogSnooze                    = 0x0333,
        AnalogCalibrate                 = 0x0334,
        AnalogEnableVirtual             = 0x0335,
        AnalogVirtualEquation           = 0x0336,
        AnalogMeterMin                  = 0x0337,
        AnalogMeterMax                  = 0x0338,
        AnalogPostAlarmPause            = 0x0339,
        AnalogPlusXDeviceId             = 0x033A,
        AnalogPlusXDeviceChannel        = 0x033B,
        AnalogFloatScaled               = 0x033C,
        AnalogCaptureHighCritical       = 0x033D,
        AnalogCaptureHighWarning        = 0x033E,
        AnalogCaptureLowWarning         = 0x033F,
        AnalogCaptureLowCritical        = 0x0340,
        AnalogSampleTime                = 0x0341,
        AnalogCalculationType           = 0x0342,
        AnalogHighCriticalAction        = 0x0343,
        AnalogHighWarningAction         = 0x0344,
        AnalogLowWarningAction          = 0x0345,
        AnalogLowCriticalAction         = 0x0346,
        AnalogCriticalPriority          = 0x0347,
        AnalogWarningPriority           = 0x0348,
        AnalogAlarmHysteresis           = 0x0349,
        AnalogCurrentColor              = 0x034A,
        AnalogChannelState              = 0x034B,
        AnalogBankOld                   = 0x034C,
        AnalogHighCriticalAlarmAction   = 0x034E,
        AnalogHighWarningAlarmAction    = 0x034F,
        AnalogLowWarningAlarmAction     = 0x0350,
        AnalogLowCriticalAlarmAction    = 0x0351,
        AnalogNormalAction              = 0x0352,
        AnalogOnlineAction              = 0x0353,
        AnalogOfflineAction             = 0x0354,
        AnalogSetFromMacro              = 0x0355,
        AnalogBankBitmask               = 0x0356,
        AnalogEmailWhenInactive         = 0x0357,
        /// <summary>
        /// Hidden at 0x80 and Visible at 0xEE sit outside the ordinary numbered run, just below the
        /// debug and all members.
        /// </summary>
        AnalogHidden                    = 0x0380,
        AnalogVisible                   = 0x03EE,
        AnalogDebugEnable               = 0x03EF,
        AnalogAll                       = 0x03FF,
        
        /// <summary>
        /// Status channel parameters form class 0x04.
        /// </summary>
        StatusStatus                    = 0x0401,
        StatusIsMuted                   = 0x0402,
        StatusState                     = 0x0410,
        StatusOnMessage                 = 0x0412,
        StatusOffMessage                = 0x0413,
        StatusAlarmEnable               = 0x0414,
        StatusAlarmDelay                = 0x0415,
        StatusAlarmWhenOn               = 0x0416,
        StatusEsiStatusLabel            = 0x0417,
        StatusAlarmEmailList            = 0x0418,
        StatusAlarmDialOutList          = 0x0419,
        StatusEsiOnMessage              = 0x041A,
        StatusEsiOffMessage             = 0x041B,
        StatusSeverity                  = 0x041C,
        StatusOnColor                   = 0x041D,
        StatusOffColor                  = 0x041E,
        StatusSnooze                    = 0x041F,
        StatusInvert                    = 0x0420,
        StatusEnableVirtual             = 0x0421,
        StatusVirtualEquation           = 0x0422,
        StatusPostAlarmPause            = 0x0423,
        StatusPlusXDeviceId             = 0x0424,
        StatusPlusXDeviceChannel        = 0x0425,
        StatusOnMacro                   = 0x0426,
        StatusOffMacro                  = 0x0427,
        StatusCaptureOn                 = 0x0428,
        StatusCaptureOff                = 0x0429,
        StatusOnAction                  = 0x042A,
        StatusOffAction                 = 0x042B,
        StatusPriority                  = 0x042C,
        StatusCurrentColor              = 0x042D,
        StatusChannelState              = 0x042E,
        StatusBankOld                   = 0x042F,
        StatusAlarmAction               = 0x0431,
        StatusSampleTime                = 0x0432,
        StatusCalculationType           = 0x0433,
        StatusOffDelay                  = 0x0434,
        StatusOnlineAction              = 0x0435,
        StatusOfflineAction             = 0x0436,
        /// <summary>
        /// The leading k differs from its neighbours, but the name is used as it stands, so
        /// renaming it would break any code that refers to it.
        /// </summary>
        kStatusSetFromMacro             = 0x0437,
        StatusBankBitmask               = 0x0438,
        StatusEmailWhenInactive         = 0x0439,
        /// <summary>
        /// This value has high byte 0x40, not 0x04, unlike OutputHidden at 0x0580 and AnalogHidden
        /// at 0x0380, so it does not fall into the status class by its high byte.
        /// </summary>
        StatusHidden                    = 0x4080,
        StatusVisible                   = 0x04EE,
        StatusDebugEnable               = 0x04EF,
        StatusAll                       = 0x04FF,
        
        /// <summary>
        /// Output parameters form class 0x05.
        /// </summary>
        OutputRelayState                = 0x0501,
        OutputState                     = 0x0502,
        OutputIsRaised                  = 0x0503,
        OutputIsLowered                 = 0x0504,
        OutputRaise                     = 0x0511,
        OutputLower                     = 0x0512,
        OutputLatched                   = 0x0513,
        OutputPulseWidth                = 0x0514,
        OutputLcdRaiseLabel             = 0x0515,
        OutputLcdRaiseBacklight         = 0x0516,
        OutputLcdLowerLabel             = 0x0517,
        OutputLcdLowerBacklight         = 0x0518,
        OutputEnableVirtual             = 0x0519,
        OutputVirtualChannel            = 0x051A,
        OutputPlusXDeviceId             = 0x051B,
        OutputPlusXDeviceChannel        = 0x051C,
        OutputSet                       = 0x051D,
        OutputChannelState              = 0x051E,
        OutputBankOld                   = 0x051F,
        /// <summary>
        /// Keeps the k prefix as written; references depend on the exact name.
        /// </summary>
        kOutputWriteAck                 = 0x0520,
        OutputBankBitmask               = 0x0521,
        OutputHidden                    = 0x0580,
        OutputPaired                    = 0x0581,
        OutputVisible                   = 0x05EE,
        OutputDebugEnable               = 0x05EF,
        OutputAll                       = 0x05FF,
        
        /// <summary>
        /// Alarm parameters form class 0x06; the 0x068x members describe one alarm record: type,
        /// active, inactive and cleared times, severity and message.
        /// </summary>
        AlarmRecentlyCleared            = 0x0601,
        AlarmNewest                     = 0x0602,
        AlarmLocalCount                 = 0x0603,
        AlarmExpunged                   = 0x0604,
        AlarmRecentlyInactive           = 0x0605,
        AlarmAdd                        = 0x0610,
        AlarmClear                      = 0x0611,
        AlarmGet                        = 0x0614,
        AlarmClearAllGlobal             = 0x0615,
        AlarmClearAllLocal              = 0x0616,
        AlarmMute                       = 0x0619,
        AlarmEsiPrimarySite             = 0x061A,
        AlarmLedConfig                  = 0x061B,
        AlarmRelayConfig                = 0x061C,
        AlarmEsiBackupSite              = 0x061D,
        AlarmEsiContactTimeout          = 0x061E,
        AlarmEsiClearAlarm              = 0x061F,
        AlarmEsiRetryAlarm              = 0x0620,
        AlarmUserMessages               = 0x0621,
        AlarmStatusEmailTemplate        = 0x0622,
        AlarmAnalogEmailTemplate        = 0x0623,
        AlarmMasterEmail                = 0x0624,
        AlarmClearAlarmId				= 0x0625,			
        AlarmTotalCount				    = 0x0626,
        AlarmUnclearedWarningCount		= 0x0627,
        AlarmUnclearedCriticalCount		= 0x0628,
        AlarmOnLostPlusXFlag			= 0x0629,
        AlarmEmailOnInactive			= 0x062C,
        AlarmAlarmType                  = 0x0680,
        AlarmAlarmActiveDateTimeUtc     = 0x0681,		
        AlarmAlarmInactiveDateTimeUtc   = 0x0682,				
        AlarmAlarmClearedDateTimeUtc    = 0x0683,
        AlarmAlarmSeverity              = 0x0684,
        AlarmAlarmMessage               = 0x0685,				
        AlarmDebugEnable                = 0x06EF,
        AlarmAll                        = 0x06FF,
        
        /// <summary>
        /// Event log parameters form class 0x07.
        /// </summary>
        EventNewest                     = 0x0701,
        EventRecentlyCleared            = 0x0702,
        EventGet                        = 0x0710,
        EventCount                      = 0x0711,
        EventClear                      = 0x0712,
        EventClearAll                   = 0x0713,
        EventAdd                        = 0x0714,
        EventEnable                     = 0x0715,
        EventDebugEnable                = 0x07EF,
        EventAll                        = 0x07FF,
        
        /// <summary>
        /// Macro parameters form class 0x08; this class ends in MacroMacroCodeAll, not MacroAll.
        /// </summary>
        MacroCurrentState               = 0x0801,
        MacroType                       = 0x0810,
        MacroName                       = 0x0811,
        MacroCode                       = 0x0814,
        MacroStartLcdLabel              = 0x0815,
        MacroStopLcdLabel               = 0x0816,
        MacroMessageTable               = 0x0817,
        MacroCalendars                  = 0x0818,
        MacroSchedule                   = 0x081A,
        MacroEsiLabel                   = 0x081B,
        MacroCount                      = 0x081C,
        MacroRunningBitmap              = 0x081D,
        MacroNetworkTimeout             = 0x081E,
        MacroPowerUpSnooze              = 0x081F,
        MacroStart                      = 0x0820,
        MacroStop                       = 0x0821,
        MacroRunAtPowerUp               = 0x0822,
        MacroVariableName               = 0x0823,
        MacroJetStorage                 = 0x0824,
        MacroNameBitmap                 = 0x0825,
        MacroEmailTemplate              = 0x0826,
        MacroEmailTemplate2             = 0x0827,
        MacroEmailTemplateName          = 0x0828,
        MacroUserCalendarLocalTime      = 0x0829,
        MacroSave                       = 0x0880,
        MacroDebugEnable                = 0x08EF,
        MacroMacroCodeAll               = 0x08FF,
        
        /// <summary>
        /// Timer parameters form class 0x0C and are listed ahead of classes with lower numbers;
        /// enum order has no effect on the values.
        /// </summary>
        TimerIsRunning                  = 0x0C01,
        TimerTotalSeconds               = 0x0C02,
        TimerTotalMinutes               = 0x0C03,
        TimerTotalHours                 = 0x0C04,
        TimerTotal1000Hours             = 0x0C05,
        TimerSeconds                    = 0x0C06,
        TimerMinutes                    = 0x0C07,
        TimerHours                      = 0x0C08,
        TimerDays                       = 0x0C09,
        TimerResumeOnPowerUp            = 0x0C11,
        TimerStart                      = 0x0C12,
        TimerStop                       = 0x0C13,
        TimerReset                      = 0x0C14,
        TimerName                       = 0x0C15,
        TimerAll                        = 0x0CFF,
        
        /// <summary>
        /// Class 0x11 ends in EsiConfigPhoneListAll rather than a plain All name.
        /// </summary>
        EsiConfigCustomSpeechSignature          = 0x1101,
        EsiConfigPresent                        = 0x1110,
        EsiConfigCallOnAlarms                   = 0x1111,
        EsiConfigAnswer                         = 0x1112,
        EsiConfigLocal                          = 0x1113,
        EsiConfigGreetingMessage                = 0x1114,
        EsiConfigRingCount                      = 0x1115,
        EsiConfigToneDial                       = 0x1116,
        EsiConfigMasterPasscode                 = 0x111A,
        EsiConfigUserPasscode                   = 0x111B,
        EsiConfigWelcomeMessage                 = 0x111C,
        EsiConfigRejectionMessage               = 0x111D,
        EsiConfigGoodbyeMessage                 = 0x111E,
        EsiConfigExtendedContextHelpTimeout     = 0x1120,
        EsiConfigPhoneList      		        = 0x1121,
        EsiConfigGreetingTimeout		        = 0x1122,
        EsiConfigGreetingRepeatCount	        = 0x1123,
        EsiConfigLoginTimeout			        = 0x1124,
        EsiConfigAlarm					        = 0x1125,
        EsiConfigAlarmCancel			        = 0x1126,
        EsiConfigTimeBetweenDialOuts	        = 0x1127,
        EsiConfigNetworkSubscribeTimeout        = 0x1128,
        EsiConfigPhoneListName			        = 0x1129,
        EsiConfigCommandTimeout			        = 0x112A,
        EsiConfigContextHelpTimeout		        = 0x112B,
        EsiConfigCommandHelpTimeout		        = 0x112C,
        EsiConfigLastChanceTimeout		        = 0x112D,
        EsiConfigSitePreset				        = 0x112E,
        EsiConfigMacroPreset			        = 0x112F,
        EsiConfigAlarmCancelAll			        = 0x1130,
        EsiConfigPostCommandTimeout		        = 0x1131,
        EsiConfigOnCallPhoneList		        = 0x1132,
        EsiConfigDebugEnable			        = 0x11EF,
        EsiConfigPhoneListAll			        = 0x11FF,
        
        /// <summary>
        /// Communications settings form class 0x12.
        /// </summary>
        CommunicationsPublicIPAddress       = 0x1211,
        CommunicationsPrivateIPAddress      = 0x1212,
        CommunicationsPortNumber            = 0x1213,
        CommunicationsSubnet                = 0x1214,
        CommunicationsGateway               = 0x1215,
        CommunicationsMacAddress            = 0x1216,
        CommunicationsDns                   = 0x1217,
        CommunicationsLinkLossTimeout       = 0x1218,
        CommunicationsWebPort               = 0x1219,
        CommunicationsNetwork               = 0x121A,
        CommunicationsNetworkPassword       = 0x121B,
        CommunicationsTcpConnectionTimeout  = 0x121C,
        CommunicationsFirmwareUploadTimeout = 0x121D,
        CommunicationsTcpSettingsFlag       = 0x121E,
        CommunicationsAllowUnencrypted      = 0x121F,
        CommunicationsDebugEnable           = 0x12EF,
        CommunicationsAll                   = 0x12FF,
        
        LedSiteId                           = 0x1310,
        LedPid                              = 0x1311,
        LedOnColor                          = 0x1312,
        LedOffColor                         = 0x1313,
        LedFpLedMode                        = 0x1314,
        LedDebugEnable                      = 0x13EF,
        LedAll                              = 0x13FF,
        
        /// <summary>
        /// Class 0x0F follows class 0x13 in the listing; only the numeric value matters.
        /// </summary>
        WebInterfaceCustomView              = 0x0F10,
        WebInterfaceDefaultTheme            = 0x0F11,
        WebInterfaceDefaultPage             = 0x0F12,
        WebInterfaceQuickView               = 0x0F13,
        WebInterfaceBankName                = 0x0F14,
        WebInterfaceDefaultBank             = 0x0F15,
        WebInterfaceWelcome                 = 0x0F16,
        WebInterfaceAutoConfirm             = 0x0F17,
        WebInterfaceTimeout                 = 0x0F18,
        WebInterfaceDebugEnable             = 0x0FEF,
        WebInterfaceAll                     = 0x0FFF,
        
        /// <summary>
        /// Class 0x0D.
        /// </summary>
        Arc16Sites                          = 0x0D01,
        Arc16Baud                           = 0x0D10,
        Arc16Parity                         = 0x0D11,
        Arc16StopBits                       = 0x0D12,
        Arc16Name                           = 0x0D13,
        Arc16DebugEnable                    = 0x0DEF,
        Arc16All                            = 0x0DFF,
        
        
        
        // ARC Plus Email Client

        EmailServerName                   = 0x1410,
        /// <summary>
        /// Email client settings form class 0x14; the class-wide member is EmailEmailAll.
        /// </summary>
        EmailServerPort                   = 0x1411,
        EmailUsername                     = 0x1412,
        EmailPassword                     = 0x1413,
        EmailFrom                         = 0x1414, 
        EmailReplyTo                      = 0x1415,
        EmailAddress                      = 0x1416,
        EmailSend                         = 0x1417,
        EmailLifetime                     = 0x1418,
        EmailAddressListName              = 0x1419,
        EmailHostname                     = 0x141A,
        EmailResponseTimeout              = 0x141B,
        EmailUseCloudService              = 0x141C,
        EmailCloudServerName              = 0x141D,
        EmailCloudServerPort              = 0x141E,
        EmailCloudProtocol                = 0x141F,
        EmailCloudDebugEnable             = 0x1420,
        EmailDebugEnable                  = 0x14EF,
        EmailEmailAll                     = 0x14FF,

        // ARC Plus Peripherals
        
        PeripheralInputUnitConfiguredState             = 0x1910,
        /// <summary>
        /// Peripheral unit parameters form class 0x19.
        /// </summary>
        PeripheralOutputUnitConfiguredState            = 0x1911,
        PeripheralStatusUnitConfiguredState            = 0x1912,
        PeripheralMissingAlarm                         = 0x1913,
        PeripheralMissingAlarmDialOutList              = 0x1914,
        PeripheralMissingAlarmEmailList                = 0x1915,
        PeripheralInputUnitCurrentState                = 0x1916,
        PeripheralOutputUnitCurrentState               = 0x1917,
        PeripheralStatusUnitCurrentState               = 0x1918,
        PeripheralInputUnitVersion                     = 0x1919,
        PeripheralOutputUnitVersion                    = 0x191A,
        PeripheralStatusUnitVersion                    = 0x191B,
        PeripheralMissingUnitTimeout                   = 0x191C,
        PeripheralDebugEnable                          = 0x19EF,
        PeripheralAll                                  = 0x19FF,

        // ARC Plus Test 
        TestKnobButton                                 = 0xFF10,
        /// <summary>
        /// Test members use class 0xFF, so TestAll is 0xFFFF, the largest value in the enumeration.
        /// </summary>
        TestKnobWheel                                  = 0xFF11,
        TestLcdButton                                  = 0xFF12,
        TestAnalog                                     = 0xFF13,
        TestStatus                                     = 0xFF14,
        TestEsiEvent                                   = 0xFF15,
        TestArc16ScaledValue                           = 0xFF16,
        TestArc16Decimal                               = 0xFF17,
        TestArc16Alarm                                 = 0xFF18,
        TestCommand                                    = 0xFF32,
        TestSdu                                        = 0xFF33,
        TestFrontPanel                                 = 0xFF34,
        TestVfd                                        = 0xFF35,
        TestLcd                                        = 0xFF36,
        TestRelay                                      = 0xFF37,
        TestEsiCommand                                 = 0xFF38,
        TestPlusBus                                    = 0xFF64,
        TestEsi                                        = 0xFF65,
        TestAll                                        = 0xFFFF,
        
        // Only used by Old Protocol
        
        OldRuntimeStatus               = 0xFE02,
        /// <summary>
        /// Class 0xFE members appear only in the old protocol, as the heading above notes.
        /// </summary>
        OldInverted                    = 0xFE11,
        OldStep                        = 0xFE12,
        OldTime                        = 0xFE13,
        OldGlobalCount                 = 0xFE16,
        OldLogEnable                   = 0xFE17,
        OldLocalSiteId                 = 0xFE18,
        OldEnabled                     = 0xFE19,
        OldMasterPasscode              = 0xFE1A,
        OldUserPasscode                = 0xFE1B,
        OldGraphThresholds             = 0xFE1D,
        OldSetArcPlusSite              = 0xFE1E,
        OldSetArc16Site                = 0xFE1F,
        OldEnableHighCritical          = 0xFE20,
        OldEnableHighWarning           = 0xFE21,
        OldEnableLowWarning            = 0xFE22,
        OldEnableLowCritical           = 0xFE23,
        OldGraphHighEndpoint           = 0xFE27,
        OldGraphLowEndpoint            = 0xFE28,
        OldShowInLocalTime             = 0xFE29,
        OldTimeouts                    = 0xFE2D,
        OldComErrorCount               = 0xFE30,
        OldGraphScale                  = 0xFE31,
        OldInactivityTimeout           = 0xFE33,
        
        // Only used by Mighty Mod
        
        StringValue                     = 0x0A01,
        /// <summary>
        /// String and setpoint members (classes 0x0A and 0x0B) have no debug or all members.
        /// </summary>
        StringState                     = 0x0A02,
        StringAlarmEnable               = 0x0A10,
        StringAlarmDelay                = 0x0A11,
        StringSeverity                  = 0x0A12,
        StringPostAlarmPause            = 0x0A13,
        StringPriority                  = 0x0A14,
        StringCompareString             = 0x0A15,
        StringAlarmWhenMatches          = 0x0A16,
        
        SetpointValue                   = 0x0B01,
        SetpointState                   = 0x0B02,
        SetpointName                    = 0x0B10,
        
        // Site Only
        
        ModemInitString                 = 0x1A10,
        /// <summary>
        /// Modem settings form class 0x1A.
        /// </summary>
        ModemEnableDialOut              = 0x1A11,
        ModemEnableDialIn               = 0x1A12,
        ModemInactivityTimeout          = 0x1A13,
        ModemSerialBaudRate             = 0x1A14,
        ModemSerialRs232                = 0x1A15,
        ModemDebugEnable                = 0x1AEF,
        ModemAll                        = 0x1AFF,
        
        // Config Only

        ConfigBlockIDChanged            = 0x0901,
        /// <summary>
        /// Configuration members form class 0x09.
        /// </summary>
        ConfigSWVersion                 = 0x0910,
        ConfigRestoreFactoryDefaults    = 0x091A,
        ConfigBufferSize                = 0x091B,
        ConfigSerialNumberOld           = 0x091C,
        ConfigViewClearedAlarms         = 0x091D,
        ConfigViewOnlyOnStatus          = 0x091E,
        ConfigCrc                       = 0x091F,
        ConfigLocalSiteAlias            = 0x0920,
        ConfigSerialNumberWrite         = 0x0921,
        ConfigDisplayVersion            = 0x0922,
        ConfigPhoneVersion              = 0x0923,
        ConfigFrontPanelPasscode        = 0x0924,
        ConfigWriteToFlash              = 0x0925,
        ConfigDateTime                  = 0x0926,
        ConfigSetRescueCode             = 0x0927,
        ConfigUseRescueCode             = 0x0928,
        ConfigSerialNumber              = 0x0929,
        ConfigDebugEnable               = 0x09EF,
        ConfigAll                       = 0x09FF,
        
        
        
        // Site Only
        
        PlusXDeviceIpAddress            = 0x1510,
        /// <summary>
        /// PlusX device members form class 0x15; the raise and lower commands sit at 0x64 and 0x65
        /// in the low byte.
        /// </summary>
        PlusXDevicePort                 = 0x1511,
        PlusXDeviceType                 = 0x1512,
        PlusXPlusPort                   = 0x1513,
        PlusXDeviceDescription          = 0x1514,
        PlusXRaiseCommand               = 0x1564,
        PlusXLowerCommand               = 0x1565,
        PlusXDebugEnable                = 0x15EF,
        PlusXAll                        = 0x15FF,
        
        // Menu Class
        MenuVfdOn                       = 0x1B10,
        /// <summary>
        /// Menu members form class 0x1B.
        /// </summary>
        MenuVfdOff                      = 0x1B11,
        MenuVfdWaitTime                 = 0x1B12,
        MenuDebugEnable                 = 0x1BEF,
        MenuAll                         = 0x1BFF,
        
        // Capture Class
        
        CaptureAnalogValues             = 0x1C01,
        /// <summary>
        /// Capture value members form class 0x1C; the capture log action members use class 0x20.
        /// </summary>
        CaptureStatusValues             = 0x1C02,
        CaptureCommandValue             = 0x1C03,
        CaptureAnalogState              = 0x1C04,
        CaptureStatusState              = 0x1C05,
        CaptureCommandState             = 0x1C06,
        CaptureAnalogValueArray         = 0x1C07,
        CaptureStatusValueArray         = 0x1C08,
        CaptureCommandValueArray        = 0x1C09,
        CaptureAnalogStateArray         = 0x1C0A,
        CaptureStatusStateArray         = 0x1C0B,
        CaptureCommandStateArray        = 0x1C0C,
        CaptureTime                     = 0x1C0D,
        CaptureTake                     = 0x1C0E,
        CaptureArc16AnalogValue         = 0x1C0F,
        CaptureArc16StatusValue         = 0x1C10,
        CaptureArc16AnalogValueArray    = 0x1C11,
        CaptureArc16StatusValueArray    = 0x1C12,
        CaptureAll                      = 0x1CFF,
        
        // Sntp Class
        
        SntpPollPeriod                  = 0x1D01,
        /// <summary>
        /// SNTP members form class 0x1D.
        /// </summary>
        SntpServerIp                    = 0x1D02,
        SntpServerPort                  = 0x1D03,
        SntpAll                         = 0x1DFF,
        
        // System
        
        SystemAllPids                       = 0xFD01,
        
        // Snmp Class
        
        SnmpManagerAddress                  = 0x1E01,
        /// <summary>
        /// SNMP agent members form class 0x1E.
        /// </summary>
        SnmpManagerPort                     = 0x1E02,
        SnmpCommunity                       = 0x1E03,
        SnmpEnableV2Traps                   = 0x1E04,
        SnmpEnableConfigurableOid           = 0x1E05,
        SnmpV1Enterprise                    = 0x1E06,
        SnmpV1Oid                           = 0x1E07,
        SnmpV1Channel                       = 0x1E08,
        SnmpV1RepeatRate                    = 0x1E09,
        SnmpAgentPort                       = 0x1E0A,
        SnmpAll                             = 0x1EFF,

        // Snmp As Manager Device
      
        SnmpAsManagerDeviceIPAddress             = 0x1F01,
        /// <summary>
        /// SNMP-as-manager members all share class 0x1F, split by low byte into ranges: device at
        /// 0x0x, string table at 0x21, meter at 0x4x, status at 0x5x, raise at 0x6x, lower at 0x7x,
        /// traps at 0x8x and general settings at 0xFx.
        /// </summary>
        SnmpAsManagerDevicePort                  = 0x1F02,
        SnmpAsManagerDeviceReadString            = 0x1F03,
        SnmpAsManagerDeviceWriteString           = 0x1F04,
        SnmpAsManagerDevicePollingRate           = 0x1F05,
        SnmpAsManagerDeviceMultipleOidsFlag      = 0x1F06,
        SnmpAsManagerDeviceOidPrefixLength       = 0x1F07,
        SnmpAsManagerDeviceOidPrefix             = 0x1F08,
        SnmpAsManagerDeviceName                  = 0x1F09,
        SnmpAsManagerDeviceSnmpVersion           = 0x1F16,

        SnmpAsManagerStringTable                 = 0x1F21,
        

        // Snmp As Manager Meter
         
        SnmpAsManagerMeterDevice        = 0x1F41,
        SnmpAsManagerMeterOid           = 0x1F42,
        SnmpAsManagerMeterOidLength     = 0x1F43,
        SnmpAsManagerMeterDataType      = 0x1F44,
        SnmpAsManagerMeterDataArgument  = 0x1F45,
         

        // Snmp As Manager Status
         
        SnmpAsManagerStatusDevice           = 0x1F51,
        SnmpAsManagerStatusOid              = 0x1F52,
        SnmpAsManagerStatusOidLength        = 0x1F53,
        SnmpAsManagerStatusDataType         = 0x1F54,
        SnmpAsManagerStatusDataArgument     = 0x1F55,


        // Snmp As Manager Raise

        SnmpAsManagerRaiseDevice                = 0x1F61,
        SnmpAsManagerRaiseOid                   = 0x1F62,
        SnmpAsManagerRaiseOidLength             = 0x1F63,
        SnmpAsManagerRaiseDataType              = 0x1F64,
        SnmpAsManagerRaiseDataArgument          = 0x1F65,

        /// <summary>
        /// The Off set repeats the five Raise fields five members later (0x61 to 0x66, for
        /// example).
        /// </summary>
        SnmpAsManagerRaiseOffDevice             = 0x1F66,
        SnmpAsManagerRaiseOffOid                = 0x1F67,
        SnmpAsManagerRaiseOffOidLength          = 0x1F68,
        SnmpAsManagerRaiseOffDataType           = 0x1F69,
        SnmpAsManagerRaiseOffDataArgument       = 0x1F6A,

        
        // Snmp As Manager Lower
        SnmpAsManagerLowerDevice            = 0x1F71,
        SnmpAsManagerLowerOid               = 0x1F72,
        SnmpAsManagerLowerOidLength         = 0x1F73,
        SnmpAsManagerLowerDataType          = 0x1F74,
        SnmpAsManagerLowerDataArgument      = 0x1F75,
        
        /// <summary>
        /// Mirrors the Lower set five members higher, like the Raise Off set.
        /// </summary>
        SnmpAsManagerLowerOffDevice         = 0x1F76,
        SnmpAsManagerLowerOffOid            = 0x1F77,
        SnmpAsManagerLowerOffOidLength      = 0x1F78,
        SnmpAsManagerLowerOffDataType       = 0x1F79,
        SnmpAsManagerLowerOffDataArgument   = 0x1F7A,

        

        // Snmp As Manager Trapping
         
        SnmpAsManagerV1TrapDevice               = 0x1F80,
        SnmpAsManagerV1TrapGeneric              = 0x1F81,
        SnmpAsManagerV1TrapSpecific             = 0x1F82,
        SnmpAsManagerV1TrapAlarmMessage         = 0x1F83,
        SnmpAsManagerV1TrapAlarmSeverity        = 0x1F84,
        SnmpAsManagerV1TrapDialOutList          = 0x1F85,
        SnmpAsManagerV1TrapEmailList            = 0x1F86,

        /// <summary>
        /// The V2 trap members start at 0x88, leaving 0x87 unused after the V1 set.
        /// </summary>
        SnmpAsManagerV2TrapDevice               = 0x1F88,
        SnmpAsManagerV2TrapOidLength            = 0x1F89,
        SnmpAsManagerV2TrapOid                  = 0x1F8A,
        SnmpAsManagerV2TrapAlarmMessage         = 0x1F8B,
        SnmpAsManagerV2TrapAlarmSeverity        = 0x1F8C,
        SnmpAsManagerV2TrapDialOutList          = 0x1F8D,
        SnmpAsManagerV2TrapEmailList            = 0x1F8E,
        
        // Snmp As Manager

        SnmpAsManagerAuthorization              = 0x1FF0,
        SnmpAsManagerPollRate                   = 0x1FF1,
        SnmpAsManagerPort                       = 0x1FF2,
        
        SnmpAsManagerAll                        = 0x1FFF,
        

        
        // System Configuration
        // Capture Log Action Pids
        
        CaptureEnable                       = 0x2001,
        /// <summary>
        /// Capture log action members use class 0x20, separate from the capture values in class
        /// 0x1C.
        /// </summary>
        CapturePeriod                       = 0x2002,
        CaptureHighestChannel               = 0x2003,
        CaptureNow                          = 0x2004,
        CaptureNextCaptureTime              = 0x2005,
        CaptureRead                         = 0x2006,
        CaptureLogA                         = 0x2007,
        CaptureLogB                         = 0x2008,
        CaptureLogC                         = 0x2009,
        CaptureLogEnd                       = 0x200A,
        CaptureAuthorization                = 0x200B,
        
        // WebInterface API
        
        ApiToken                            = 0x2101,
        /// <summary>
        /// API token members form class 0x21 and have no class-wide member.
        /// </summary>
        ApiPermission                       = 0x2102,
        ApiMetric                           = 0x2103,
        ApiResetMetric                      = 0x2104,
        ApiTokenDescription                 = 0x2105,
        ApiEnabled                          = 0x2106,
    }
}
