/*
 * Data contracts for the JSON documents, one class for each document or nested element, each key
 * taken from a DataMember Name. Two base classes hold shared members. AutoPilotDataBase carries
 * four UInt32 header fields for ArcSoloAutoPilotData. JsonConfigBase carries the meter, status and
 * command lists for both ArcSoloJsonConfig and ArcherJsonConfig. Element types such as MetersCfg,
 * StatusCfg, CommandsCfg and AlarmJson are the items of the lists inside those documents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

// This file contains the Contract that matches the modem JSON config file

namespace ValreVex.RemoteControls.ArcSolo.IO
{
    /// <summary>
    /// Combines the three value lists of ValuesJson and the Jet list of JetJson with the header
    /// fields from AutoPilotDataBase, so a single document fills all of them.
    /// </summary>
    [DataContract]
    public class ArcSoloAutoPilotData : AutoPilotDataBase
    {
    	[DataMember(Name = "Meters")]
        public List<float> Meters { get; set; }
    	[DataMember(Name = "Status")]
        public List<bool> Status { get; set; }
    	[DataMember(Name = "Commands")]
        public List<string> Commands { get; set; }
        [DataMember(Name = "Jet")]
        public List<JetElementJson> Jet { get; set; }
    }
    /// <summary>
    /// Members of a data contract base class are serialized together with those of the derived
    /// class, so these four keys sit at the same level as Meters and Jet.
    /// </summary>
    [DataContract]
    public class AutoPilotDataBase
    {
        [DataMember(Name = "Config")]
        public UInt32 Config { get; set; }
        /// <summary>
        /// The property is AlarmDateTime but the JSON key is "AlarmTime"; code uses the property
        /// name and the document uses the key.
        /// </summary>
        [DataMember(Name = "AlarmTime")]
        public UInt32 AlarmDateTime { get; set; }
        [DataMember(Name = "EventTime")]
        public UInt32 EventTime { get; set; }
        [DataMember(Name = "Maint")]
        public UInt32 Maint { get; set; }
    }

    /// <summary>
    /// Carries the same "Jet" list as ArcSoloAutoPilotData, for a document that holds only the Jet
    /// elements.
    /// </summary>
    [DataContract]
    public class JetJson
    {
        [DataMember(Name = "Jet")]
        public List<JetElementJson> Jet { get; set; }
    }

    [DataContract]
    public class JetElementJson
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }
        /// <summary>
        /// Status is text here, unlike the bool lists named Status in the value contracts.
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Plain holder for the login reply; nothing here checks or transforms the values, and
    /// Permission stays a raw int.
    /// </summary>
    [DataContract]
    public class AuthJson
    {
        [DataMember(Name ="SerialNumber")]
        public string SerialNumber { get; set; }
        [DataMember(Name = "Auth")]
        public string Auth { get; set; }
        [DataMember(Name = "Permission")]
        public int Permission { get; set; }
        [DataMember(Name = "Version")]
        public string Version { get; set; }
        [DataMember(Name = "ArcadiaAuth")]
        public string ArcadiaAuth { get; set; }
        [DataMember(Name = "NocAuth")]
        public string NocAuth { get; set; }
    }

		
            /// <summary>
            /// The DateTime property is a string holding whatever text the JSON gives. Inside this
            /// class the simple name DateTime means the property, so the System.DateTime type has
            /// to be written in full.
            /// </summary>
            [DataContract]
    public class InfoJson
    {
        [DataMember(Name = "Location")]
        public string Location { get; set; }
        [DataMember(Name = "User")]
        public string User { get; set; }
        [DataMember(Name = "DateTime")]
        public string DateTime { get; set; }
        [DataMember(Name = "WarpEnginePort")]
        public int WarpEnginePort { get; set; }
        [DataMember(Name = "WarpEnginePasswordHash")]
        public UInt32 WarpEnginePasswordHash { get; set; }
    }



            /// <summary>
            /// Same three keys as ArcSoloAutoPilotData, without the Jet list and the header fields.
            /// </summary>
            [DataContract]
    public class ValuesJson
    {
		[DataMember(Name = "Meters")]
        public List<float> Meters { get; set; }
    	[DataMember(Name = "Status")]
        public List<bool> Status { get; set; }
    	[DataMember(Name = "Commands")]
        public List<string> Commands { get; set; }
    }

    /// <summary>
    /// Base for both device configurations; each derived class adds its own lists under its own
    /// keys.
    /// </summary>
    [DataContract]
    public class JsonConfigBase
    {
        [DataMember(Name = "MetersCfg")]
        public List<MetersCfg> MetersCfg { get; set; }
        [DataMember(Name = "StatusCfg")]
        public List<StatusCfg> StatusCfg { get; set; }
        [DataMember(Name = "CommandsCfg")]
        public List<CommandsCfg> CommandsCfg { get; set; }
    }
 

     [DataContract]
    public class ArcSoloJsonConfig : JsonConfigBase
    {
       /// <summary>
       /// The property is EmailTemplate but the JSON key is "Templates".
       /// </summary>
       [DataMember(Name = "Templates")]
        public List<EmailTemplate> EmailTemplate { get; set; }
        [DataMember(Name = "MacrosCfg")]
        public List<MacrosCfg> MacrosCfg { get; set; }
        /// <summary>
        /// A jagged array: the JSON gives an array of string arrays, and each inner array can have
        /// its own length.
        /// </summary>
        [DataMember(Name = "MacroLines")]
        public string[][] MacroLines { get; set; }
    }

    
    /// <summary>
    /// Adds base-station settings. The ArcSolo keys Templates, MacrosCfg and MacroLines are not
    /// part of this contract.
    /// </summary>
    [DataContract]
    public class ArcherJsonConfig : JsonConfigBase
    {
        [DataMember(Name = "BaseStationCfg")]
        public List<BaseStationCfg> BaseStationCfg { get; set; }
    }

    /// <summary>
    /// Uses public fields rather than properties; DataMember applies to both, so the keys behave
    /// the same.
    /// </summary>
    [DataContract]
    public class BaseStationCfg
    {
        [DataMember(Name = "PttBaseStationName")]
        public string PttBaseStationName;
        [DataMember(Name = "PttFwdPowerChannel")]
        public int PttFwdPowerChannel;
        [DataMember(Name = "PttRefPowerChannel")]
        public int PttRefPowerChannel;
        [DataMember(Name = "PttStatusChannel")]
        public int PttStatusChannel;
        [DataMember(Name = "PttOnDelay")]
        public float PttOnDelay;
        [DataMember(Name = "PttOffDelay")]
        public float PttOffDelay;
        [DataMember(Name = "PttOnLevel")]
        public float PttOnLevel;
        [DataMember(Name = "PttOffLevel")]
        public float PttOffLevel;

        /// <summary>
        /// DataContractJsonSerializer creates objects without running constructors. If that
        /// serializer reads this type, the 255 applies only to instances built with new, and a
        /// deserialized object with no PttFwdPowerChannel key holds 0.
        /// </summary>
        public BaseStationCfg()
        {
            this.PttFwdPowerChannel = 255; // 255 = invalid channel, use PC
        }
    }

    [DataContract]
    public class EmailTemplate
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }
        [DataMember(Name = "String")]
        public string String { get; set; }
    }

    /// <summary>
    /// The four limits and Minimum and Maximum are independent floats, and the colors are free
    /// strings; nothing in this class checks their order or format.
    /// </summary>
    [DataContract]
    public class MetersCfg
    {
        [DataMember(Name = "Label")]
        public string Label { get; set; }
        [DataMember(Name = "UnitsLabel")]
        public string UnitsLabel { get; set; }
        [DataMember(Name = "LowCriticalColor")]
        public string LowCriticalColor { get; set; }
        [DataMember(Name = "LowWarningColor")]
        public string LowWarningColor { get; set; }
        [DataMember(Name = "NormalColor")]
        public string NormalColor { get; set; }
        [DataMember(Name = "HighWarningColor")]
        public string HighWarningColor { get; set; }
        [DataMember(Name = "HighCriticalColor")]
        public string HighCriticalColor { get; set; }
        [DataMember(Name = "AlarmEnabled")]
        public bool AlarmEnabled { get; set; }
        [DataMember(Name = "AlarmDelayMs")]
        public int AlarmDelayMs { get; set; }
        [DataMember(Name = "LowCriticalLimit")]
        public float LowCriticalLimit { get; set; }
        [DataMember(Name = "LowWarningLimit")]
        public float LowWarningLimit { get; set; }
        [DataMember(Name = "HighWarningLimit")]
        public float HighWarningLimit { get; set; }
        [DataMember(Name = "HighCriticalLimit")]
        public float HighCriticalLimit { get; set; }
        [DataMember(Name = "Hysteresis")]
        public float Hysteresis { get; set; }
        [DataMember(Name = "EmailList")]
        public int EmailList { get; set; }
        [DataMember(Name = "PhoneList")]
        public int PhoneList { get; set; }
        [DataMember(Name = "MeterType")]
        public int MeterType { get; set; }
        [DataMember(Name = "Calibration")]
        public float Calibration { get; set; }
        [DataMember(Name = "Hide")]
        public bool Hide { get; set; }
        [DataMember(Name = "Decimal")]
        public int Decimal { get; set; }
        [DataMember(Name = "Maximum")]
        public float Maximum { get; set; }
        [DataMember(Name = "Minimum")]
        public float Minimum { get; set; }
    };

    [DataContract]
    public class StatusCfg
    {
        [DataMember(Name = "Hide")]
        public bool Hide { get; set; }
        [DataMember(Name = "OnLabel")]
        public string OnLabel { get; set; }
        [DataMember(Name = "OffLabel")]
        public string OffLabel { get; set; }
        [DataMember(Name = "OnColor")]
        public string OnColor { get; set; }
        [DataMember(Name = "OffColor")]
        public string OffColor { get; set; }
        /// <summary>
        /// AlarmDelayMs is an int in MetersCfg but a string here, so this key's value is read as
        /// text.
        /// </summary>
        [DataMember(Name = "AlarmDelayMs")]
        public string AlarmDelayMs { get; set; }
        [DataMember(Name = "AlarmWhen")]
        public int AlarmWhen { get; set; }
        [DataMember(Name = "EmailList")]
        public int EmailList { get; set; }
        [DataMember(Name = "PhoneList")]
        public int PhoneList { get; set; }
        [DataMember(Name = "Invert")]
        public bool Invert { get; set; }
    }; 

    /// <summary>
    /// Shares Hide and the On and Off label and color keys with StatusCfg, but has Latched,
    /// MomentaryTime and Paired in place of the alarm settings.
    /// </summary>
    [DataContract]
     public class CommandsCfg
    {
        [DataMember(Name = "Hide")]
        public bool Hide { get; set; }
        [DataMember(Name = "OnLabel")]
        public string OnLabel { get; set; }
        [DataMember(Name = "OffLabel")]
        public string OffLabel { get; set; }
        [DataMember(Name = "OnColor")]
        public string OnColor { get; set; }
        [DataMember(Name = "OffColor")]
        public string OffColor { get; set; }
        [DataMember(Name = "Latched")]
        public bool Latched { get; set; }
        [DataMember(Name = "MomentaryTime")]
        public int MomentaryTime { get; set; }
        [DataMember(Name = "Paired")]
        public int Paired { get; set; }
    }   

    [DataContract]
    public class MacrosCfg
    {
        [DataMember(Name = "Label")]
        public string Label { get; set; }
        [DataMember(Name = "RunCondition")]
        public int RunCondition { get; set; }
        [DataMember(Name = "RunConditionVars")]
        public UInt32 RunConditionVars { get; set; }
		/// <summary>
		/// Like every other member here, a missing key leaves the default value, false for this
		/// bool.
		/// </summary>
		[DataMember(Name = "RunAtStartup")]
        public bool RunAtStartup { get; set; }
    }   

    [DataContract]
    public class MacroLineCfg
    {
        /// <summary>
        /// Holds one array of line strings, while ArcSoloJsonConfig.MacroLines holds an array of
        /// such arrays.
        /// </summary>
        [DataMember(Name = "Lines")]
        public string[] Lines { get; set; }
    }

    [DataContract]
    public class JetDataCfg
    {
        [DataMember(Name = "JetData")]
        public string[] JetData { get; set; }
    }

    [DataContract]
    public class JetMessageArray
    {
        /// <summary>
        /// An array of lists: each outer slot has its own list of indexed messages, and the JSON
        /// sets how many slots there are.
        /// </summary>
        [DataMember(Name = "JetMessages")]
        public List<JetMessageCfg>[] JetMessages { get; set; }
    }

    [DataContract]
    public class JetMessageCfg
    {
        [DataMember(Name = "Index")]
        public int Index { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

/// <summary>
/// Alarm times and Severity are carried as raw UInt32 numbers; these contracts do no date
/// conversion.
/// </summary>
[DataContract]
    public class AlarmsJson
    {        
        [DataMember(Name = "Alarms")]
        public List<AlarmJson> Alarms { get; set; }
    }

    [DataContract]
    public class AlarmJson
    {
        [DataMember(Name = "Id")]
        public UInt32 Id { get; set; }
        [DataMember(Name = "AlarmType")]
        public UInt32 AlarmType { get; set; }
        [DataMember(Name = "ActiveDateTimeUtc")]
        public UInt32 ActiveDateTimeUtc { get; set; }
        [DataMember(Name = "InactiveDateTimeUtc")]
        public UInt32 InactiveDateTimeUtc { get; set; }
        [DataMember(Name = "ClearedDateTimeUtc")]
        public UInt32 ClearedDateTimeUtc { get; set; }
        [DataMember(Name = "Severity")]
        public UInt32 Severity { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

     [DataContract]
    public class ActiveAlarms
    {
        /// <summary>
        /// The property is Active but the JSON key is "ActiveAlarms".
        /// </summary>
        [DataMember(Name = "ActiveAlarms")]
        public List<UInt32> Active { get; set; }
    }

     [DataContract]
    public class Muted
    {
        /// <summary>
        /// Two separate int lists for meters and statuses; nothing here ties their lengths
        /// together.
        /// </summary>
        [DataMember(Name = "MeterMute")]
        public List<int> MeterMute { get; set; }
        [DataMember(Name = "StatusMute")]
        public List<int> StatusMute { get; set; }
    }

[DataContract]
public class Event
    {
        /// <summary>
        /// The property is EventList but the JSON key is "Events".
        /// </summary>
        [DataMember(Name = "Events")]
        public List<EventData> EventList { get; set; }
    }

    [DataContract]
    public class EventData
    {
        /// <summary>
        /// Inside EventData the name DateTime means this UInt32 property, so the System.DateTime
        /// type has to be written in full.
        /// </summary>
        [DataMember(Name = "DateTime")]
        public UInt32 DateTime { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

[DataContract]
public class ConfigEmail
    {
        /// <summary>
        /// Mirrors Connector.ConfigPhone: a list of addresses and a list of lists, each item a
        /// contract with a single string member.
        /// </summary>
        [DataMember(Name = "EmailAddress")]
        public List<EmailAddress> EmailAddress { get; set; }
        [DataMember(Name = "EmailList")]
        public List<EmailList> EmailList { get; set; }
    }

    [DataContract]
    public class EmailAddress
    {
        [DataMember(Name = "Address")]
        public string Address{ get; set; }
    }

    [DataContract]
    public class EmailList
    {
        [DataMember(Name = "List")]
        public string List { get; set; }
    }
}
