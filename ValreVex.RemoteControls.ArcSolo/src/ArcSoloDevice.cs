/*
 * Connects to an ArcSolo unit over HTTP with JSON and copies what it reports into the first unit
 * of the site. It also defines the data contracts that DataContractJsonSerializer maps those JSON
 * documents onto. The connection class overrides the polling lifecycle to add a mute-data timer
 * next to the base class's own polling. When polled info data shows a changed alarm, configuration
 * or event stamp, the matching follow-up poll is started. Configuration data sets channel limits,
 * colours, labels, visibility and macros. Info data sets live values, relay states and macro run
 * state.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
using System.Net.Sockets;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ValreVex.RemoteControls.ArcSolo
{
    /// <summary>
    /// Works only on m_Site.Units[0]. Each per-channel loop stops at the shorter of the device's
    /// list and the unit's channels, so a size mismatch drops the extra entries and never indexes
    /// past either end.
    /// </summary>
    public class ArcSoloJsonConnection : JsonConnectionBase<ArcSoloJsonConfig, ArcSoloAutoPilotData>
    {
        /// <summary>
        /// Created by StartPolling and torn down by Disconnect or Dispose. It stays null until
        /// polling starts.
        /// </summary>
        private SimpleTimer m_MuteDataTimer;

        public ArcSoloJsonConnection(string Host, int Port, IRemoteControlSite Site) : base(Host, Port, Site)
        {

        }

        public override void StartPolling()
        {
            base.StartPolling();
            // The mute timer starts after base polling and calls PollMuteData with timings of
            // three and five seconds. Each call replaces the previous timer reference.
            m_MuteDataTimer = new SimpleTimer(PollMuteData, TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(5));
        }

        public override void Disconnect()
        {
            base.Disconnect();
            // The null check lets Disconnect run more than once. It also lets PollMuteData call it
            // after repeated failures without a second Dispose on the timer.
            if(m_MuteDataTimer != null)
            {
                m_MuteDataTimer.Dispose();
                m_MuteDataTimer = null;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (m_MuteDataTimer != null)
            {
                m_MuteDataTimer.Dispose();
            }
        }

        /// <summary>
        /// Sends an HTTP request for the remote device's mute data and causes the class to parse the response.
        /// </summary>
        private void PollMuteData()
        {
            // Makes up to three attempts, building a fresh request each time. The first success
            // processes the data and returns. Each exception is written to the console and
            // retried, and after three failures the loop falls through to Disconnect.
            for (int i = 0; i < 3; i++)
            {
                // The cast result is dereferenced without a check, so the site is expected to be
                // an ArcSoloSite whose ActiveConnection supplies the HTTP credentials.
                ArcSoloSite s = m_Site as ArcSoloSite;
                UnitBase u = m_Site.Units[0];
                string filename = "Muted.json";
                HttpWebRequest request = GetHttpRequest(filename, s.ActiveConnection.Username, s.ActiveConnection.Password);
                try
                {
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(Muted));
                    Muted info = (Muted)ser.ReadObject(response.GetResponseStream());
                    // The response is closed only after ReadObject has consumed the stream, and
                    // processing runs only once the whole document has been parsed.
                    response.Close();

                    ProcessMuteData(info);

                    // LastReceive and PacketsReceived advance only when parsing and processing
                    // both finished without an exception.
                    LastReceive = DateTime.Now;
                    PacketsReceived++;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    continue;
                }
                return;
            }
            Disconnect();
        }

        /// <summary>
        /// Applies a configuration document to the unit's channels and macros. After that it
        /// notifies the site once through RemoteConfigurationChanged, which runs only after every
        /// channel and macro has been updated.
        /// </summary>
        protected override void ProcessConfig(ArcSoloJsonConfig info)
        {
            // This can be null if the unit is not an ArcSoloUnit. The visibility and pairing calls
            // below check for that, but the plain channel properties are written through the base
            // unit either way.
            ArcSoloUnit u = m_Site.Units[0] as ArcSoloUnit;

            int meterCount = Math.Min(info.MetersCfg.Count, ItemCount(m_Site.Units[0].MeterChannels));
            for (int i = 0; i < meterCount; i++)
            {
                // Value1 holds the warning pair and Value2 the critical pair, with L for the low
                // side and U for the high side.
                m_Site.Units[0].MeterChannels[i].Value1L = info.MetersCfg[i].LowWarningLimit;
                m_Site.Units[0].MeterChannels[i].Value2L = info.MetersCfg[i].LowCriticalLimit;
                m_Site.Units[0].MeterChannels[i].Value1U = info.MetersCfg[i].HighWarningLimit;
                m_Site.Units[0].MeterChannels[i].Value2U = info.MetersCfg[i].HighCriticalLimit;
                m_Site.Units[0].MeterChannels[i].MaximumValue = info.MetersCfg[i].Maximum;
                m_Site.Units[0].MeterChannels[i].MinimumValue = info.MetersCfg[i].Minimum;
                m_Site.Units[0].MeterChannels[i].Units = info.MetersCfg[i].UnitsLabel;
                m_Site.Units[0].MeterChannels[i].Label = info.MetersCfg[i].Label;
                m_Site.Units[0].MeterChannels[i].ColorLow1 = ConvertHexToColor(info.MetersCfg[i].LowWarningColor);
                m_Site.Units[0].MeterChannels[i].ColorLow2 = ConvertHexToColor(info.MetersCfg[i].LowCriticalColor);
                m_Site.Units[0].MeterChannels[i].ColorNormal = ConvertHexToColor(info.MetersCfg[i].NormalColor);
                m_Site.Units[0].MeterChannels[i].ColorHigh1 = ConvertHexToColor(info.MetersCfg[i].HighWarningColor);
                m_Site.Units[0].MeterChannels[i].ColorHigh2 = ConvertHexToColor(info.MetersCfg[i].HighCriticalColor);
                m_Site.Units[0].MeterChannels[i].DecimalPlaces = info.MetersCfg[i].Decimal;
                // The device reports Hide, so the flag is inverted to get visibility.
                if (u != null)
                    u.SetMeterVisible(i, !info.MetersCfg[i].Hide);
            }

            int statusCount = Math.Min(info.StatusCfg.Count, ItemCount(m_Site.Units[0].StatusChannels));
            for (int i = 0; i < statusCount; i++)
            {
                m_Site.Units[0].StatusChannels[i].ColorOff = ConvertHexToColor(info.StatusCfg[i].OffColor);
                m_Site.Units[0].StatusChannels[i].ColorOn = ConvertHexToColor(info.StatusCfg[i].OnColor);
                m_Site.Units[0].StatusChannels[i].LabelOff = info.StatusCfg[i].OffLabel;
                m_Site.Units[0].StatusChannels[i].LabelOn = info.StatusCfg[i].OnLabel;
                if (u != null)
                    u.SetStatusVisible(i, !info.StatusCfg[i].Hide);
            }

            int commandCount = Math.Min(info.CommandsCfg.Count, ItemCount(m_Site.Units[0].CommandChannels));
            for (int i = 0; i < commandCount; i++)
            {
                m_Site.Units[0].CommandChannels[i].LowerLabel = info.CommandsCfg[i].OffLabel;
                m_Site.Units[0].CommandChannels[i].RaiseLabel = info.CommandsCfg[i].OnLabel;
                // A Latched command becomes Latching, and anything else becomes Momentary.
                m_Site.Units[0].CommandChannels[i].Mode = info.CommandsCfg[i].Latched ? CommandMode.Latching : CommandMode.Momentary;
                if (u != null)
                {
                    u.SetCommandVisible(i, !info.CommandsCfg[i].Hide);
                    // The call sets the command's own pairing first. The check below can then
                    // force it to true, so a command is paired if its own Paired is nonzero or if
                    // the command eight places earlier is paired. For example, index 9 is paired
                    // when CommandsCfg[1].Paired is nonzero, even if its own value is 0.
                    u.SetCommandPaired(i, info.CommandsCfg[i].Paired != 0);
                    if((i >= 8) && (info.CommandsCfg[i - 8].Paired != 0))
                        u.SetCommandPaired(i, true);
                }
            }

            // JET Config
            int macroCount = Math.Min(info.MacrosCfg.Count, ItemCount(u.Macros));
            for (int i = 0; i < macroCount; i++)
            {
                ArcSoloMacro macro = u.Macros[i] as ArcSoloMacro;
                macro.Name = info.MacrosCfg[i].Label;
                // RunCondition is cast straight to MacroScheduleType, so the device's integer
                // codes must match that enum's values.
                macro.ScheduleType = (MacroScheduleType)info.MacrosCfg[i].RunCondition;
                macro.RunAtStartup = info.MacrosCfg[i].RunAtStartup;
                macro.Interval = info.MacrosCfg[i].RunConditionVars;
                // MacroLines may be missing or shorter than MacrosCfg. A macro with no line array
                // keeps its existing lines, though its name, schedule and interval have already
                // been updated.
                string[] lines = (info.MacroLines != null && i < info.MacroLines.Length) ? info.MacroLines[i] : null;
                if (lines == null) continue;
                int lineCount = Math.Min(lines.Length, ItemCount(macro.Lines));
                for (int j = 0; j < lineCount; j++)
                {
                    // An empty string ends the macro. Lines after the first empty entry are left
                    // as they were and never parsed.
                    if (lines[j] == "") break;
                    macro.Lines[j].Code = ConvertStringToMacroLine(lines[j]);
                }
            }

            ArcSoloSite site = m_Site as ArcSoloSite;
            if (site != null)
                site.RemoteConfigurationChanged();
        }

        /// <summary>
        /// Counts any sequence for the Math.Min bounds. Null counts as zero, and an ICollection
        /// gives its Count directly. Any other sequence is enumerated once, which can cost more and
        /// may differ between passes for lazy sequences.
        /// </summary>
        private static int ItemCount(System.Collections.IEnumerable items)
        {
            if (items == null) return 0;
            System.Collections.ICollection collection = items as System.Collections.ICollection;
            if (collection != null) return collection.Count;
            int n = 0;
            foreach (object item in items) n++;
            return n;
        }

        /// <summary>
        /// Turns a dash-separated hex string into bytes, one byte per part. For example, "0A-FF-01"
        /// splits into three parts and gives {10, 255, 1}. A part that is not valid hex or exceeds
        /// FF makes Convert.ToByte throw, and nothing in ProcessConfig catches that.
        /// </summary>
        private byte[] ConvertStringToMacroLine(string p)
        {
            string[] bytes =  p.Split('-');
            byte[] retVal = new byte[bytes.Length];
            for(int i = 0; i < bytes.Length; i++)
            {
                retVal[i] = Convert.ToByte(bytes[i], 16);
            }
            return retVal;
        }

        /// <summary>
        /// Marks each meter or status channel muted when the device reports exactly 1 at its index.
        /// Any other value clears the flag.
        /// </summary>
        private void ProcessMuteData(Muted info)
        {
            ArcSoloUnit u = m_Site.Units[0] as ArcSoloUnit;
            int meterCount = Math.Min(info.MeterMute.Count, ItemCount(u.MeterChannels));
            for(int i = 0; i < meterCount; i++)
            {
                IMeterChannel meter = u.MeterChannels[i];
                ArcSoloMeterChannel m = meter as ArcSoloMeterChannel;
                // The result of the as cast is used unchecked, so every meter channel here must be
                // an ArcSoloMeterChannel.
                m.IsMuted = (info.MeterMute[i] == 1);
            }
            int statusCount = Math.Min(info.StatusMute.Count, ItemCount(u.StatusChannels));
            for(int i = 0; i < statusCount; i++)
            {
                IStatusChannel status = u.StatusChannels[i];
                ArcSoloStatusChannel s = status as ArcSoloStatusChannel;
                s.IsMuted = (info.StatusMute[i] == 1);
            }
        }

        /// <summary>
        /// Handles each polled info document in this order: alarm stamp, maintenance flag, meter
        /// values, status values, command relay states, config and event stamps, and finally macro
        /// run state.
        /// </summary>
        protected override void ProcessInfoData(ArcSoloAutoPilotData info)
        {
            ArcSoloUnit u = m_Site.Units[0] as ArcSoloUnit;
            // A zero AlarmDateTime means no stamp has been seen yet, so the first value is only
            // stored. A later value that differs from the stored one is stored and also triggers
            // PollAlarms.
            if(AlarmDateTime == 0)
            {
                Console.WriteLine("Old Alarm Date = " + AlarmDateTime + "  New Alarm Date " + info.AlarmDateTime);
                AlarmDateTime = info.AlarmDateTime;
            } else if (AlarmDateTime != info.AlarmDateTime)
            {
                Console.WriteLine("Old Alarm Date = " + AlarmDateTime + "  New Alarm Date " + info.AlarmDateTime);
                AlarmDateTime = info.AlarmDateTime;
                PollAlarms();
            }

            bool newMaint = info.Maint != 0;
            u.MaintenanceMode = newMaint;
            int meterCount = Math.Min(info.Meters.Count, ItemCount(m_Site.Units[0].MeterChannels));
            for (int i = 0; i < meterCount; i++)
            {
                (m_Site.Units[0].MeterChannels[i] as ArcSoloMeterChannel).UpdateValue(info.Meters[i]);
            }

            int statusCount = Math.Min(info.Status.Count, ItemCount(m_Site.Units[0].StatusChannels));
            for (int i = 0; i < statusCount; i++)
            {
                (m_Site.Units[0].StatusChannels[i] as ArcSoloStatusChannel).UpdateStatus(info.Status[i]);
            }

            int commandCount = Math.Min(info.Commands.Count, ItemCount(m_Site.Units[0].CommandChannels));
            for (int i = 0; i < commandCount; i++)
            {
                CommandRelayState newState = CommandRelayState.Off;
                // The device codes O, L and R map to Off, Lower and Raise. Any other string leaves
                // the default Off.
                switch (info.Commands[i])
                {
                    case "O":
                        newState = CommandRelayState.Off;
                        break;
                    case "L":
                        newState = CommandRelayState.Lower;
                        break;
                    case "R":
                        newState = CommandRelayState.Raise;
                        break;
                    default:
                        break;
                }
                (m_Site.Units[0].CommandChannels[i] as ArcSoloCommandChannel).UpdateCommand(newState);
            }

            // The first document always differs from an unset stamp, so it normally triggers one
            // configuration poll. After that, PollChannelConfig runs only when the device's config
            // stamp changes.
            if(ConfigDateTime != info.Config)
            {
                ConfigDateTime = info.Config;
                PollChannelConfig();
            }

            // Events are fetched again only when the event timestamp moves. The stored stamp is
            // updated before the poll starts.
            if(EventDateTime != info.EventTime)
            {
                EventDateTime = info.EventTime;
                PollEvents();
            }

            // At most 32 macros are updated, and fewer if the device's Jet list or the unit's
            // macro list is shorter. A null Jet list counts as zero entries.
            int jetCount = Math.Min(32, Math.Min(ItemCount(info.Jet), ItemCount(u.Macros)));
            for(int i = 0; i < jetCount; i++)
            {
                ArcSoloMacro macro = u.Macros[i] as ArcSoloMacro;
                macro.Name = info.Jet[i].Name;
                // A macro counts as running only when its status string is exactly "Running". Any
                // other text, including different capitalisation, counts as stopped.
                macro.SetRunning(info.Jet[i].Status == "Running");
            }
        }
        
    }

    /// <summary>
    /// Holds the device's identity and access details. DataMember names give the exact JSON keys,
    /// so renaming a C# property does not change the wire format.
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
        public uint WarpEnginePasswordHash { get; set; }

    }

    /// <summary>
    /// Holds the live values: meter readings as floats, status inputs as booleans, and command
    /// states as strings.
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
    /// Holds the configuration lists that both device variants share. They are read index by index
    /// against the unit's meter, status and command channels.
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


    /// <summary>
    /// Adds e-mail templates and macro definitions to the shared configuration. The C# property
    /// EmailTemplate is bound to the JSON key "Templates".
    /// </summary>
    [DataContract]
    public class ArcSoloJsonConfig : JsonConfigBase
    {
        [DataMember(Name = "Templates")]
        public List<EmailTemplate> EmailTemplate { get; set; }

        [DataMember(Name = "MacrosCfg")]
        public List<MacrosCfg> MacrosCfg { get; set; }

        /// <summary>
        /// Holds one string array per macro, with each entry a dash-separated hex line that
        /// ConvertStringToMacroLine decodes.
        /// </summary>
        [DataMember(Name = "MacroLines")]
        public string[][] MacroLines { get; set; }
    }

    [DataContract]
    public class ArcherJsonConfig : JsonConfigBase
    {
        [DataMember(Name = "BaseStationCfg")]
        public List<BaseStationCfg> BaseStationCfg { get; set; }
    }

    [DataContract]
    public class BaseStationCfg
    {
        /// <summary>
        /// DataContractJsonSerializer creates objects without running constructors, so this 255
        /// default applies only to instances built in code. Deserialized instances get whatever the
        /// JSON supplies, or 0.
        /// </summary>
        public BaseStationCfg()
        {
            PttFwdPowerChannel = 255;
        }
        /// <summary>
        /// Unlike the other contracts, this class uses public fields instead of properties.
        /// DataMember applies to both in the same way.
        /// </summary>
        [DataMember(Name = "PttBaseStationName")]
        public string PttBaseStationName;  // Radio PTT control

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
    /// Holds one meter's settings. ProcessConfig copies only the labels, the colours, the four
    /// limits, the minimum and maximum, the decimal places and Hide onto the channel.
    /// </summary>
    [DataContract]
    public class MetersCfg
    {
        [DataMember(Name = "Label")]
        public string Label { get; set; }

        [DataMember(Name = "UnitsLabel")]
        public string UnitsLabel { get; set; }

        /// <summary>
        /// Colours arrive as strings and are converted with ConvertHexToColor when applied.
        /// </summary>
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

        /// <summary>
        /// Sets the number of decimal places the meter channel displays.
        /// </summary>
        [DataMember(Name = "Decimal")]
        public int Decimal { get; set; }

        [DataMember(Name = "Maximum")]
        public float Maximum { get; set; }

        [DataMember(Name = "Minimum")]
        public float Minimum { get; set; }
    }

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
    }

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

        /// <summary>
        /// An integer where any nonzero value counts as paired. The same flag also pairs the
        /// command eight positions later.
        /// </summary>
        [DataMember(Name = "Paired")]
        public int Paired { get; set; }
    }

    [DataContract]
    public class MacrosCfg
    {
        [DataMember(Name = "Label")]
        public string Label { get; set; }

        /// <summary>
        /// Holds the integer that ProcessConfig casts to MacroScheduleType. RunConditionVars
        /// becomes the macro's Interval.
        /// </summary>
        [DataMember(Name = "RunCondition")]
        public int RunCondition { get; set; }

        [DataMember(Name = "RunConditionVars")]
        public uint RunConditionVars { get; set; }

        [DataMember(Name = "RunAtStartup")]
        public bool RunAtStartup { get; set; }
    }

    [DataContract]
    public class MacroLineCfg
    {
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
        /// Holds an array of lists, with one list of indexed messages per array slot.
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
    /// Describes the authorization data, made up of a serial number, an auth string and an integer
    /// permission level.
    /// </summary>
    [DataContract]
    public class AuthJson
    {
        [DataMember(Name = "SerialNumber")]
        public string SerialNumber { get; set; }

        [DataMember(Name = "Auth")]
        public string Auth { get; set; }

        [DataMember(Name = "Permission")]
        public int Permission { get; set; }
    }
}
