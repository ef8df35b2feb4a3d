/*
 * Defines JSON data-contract types for dial-out and email-template settings, and a connection that
 * extends the base JSON polling for an ArcSolo site. When polling starts, the connection also
 * starts a timer that reads Muted.json. If three reads in a row fail, it logs the loss and
 * disconnects. ProcessConfig copies labels, limits, colors, visibility, pairing and macros onto
 * the site's first unit, passing each value to UpdateRedis in a typed byte form. ProcessInfoData
 * applies live meter, status, command and macro readings to the same unit.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;
using StackExchange.Redis;

namespace ValreVex.RemoteControls.ArcSolo.IO
{
    /// <summary>
    /// Phone dial-out settings as read by DataContractJsonSerializer; each DataMember Name gives
    /// the JSON key that fills the property.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ConfigPhone
    {
        [System.Runtime.Serialization.DataMember(Name = "DialOutNumber")]
        public System.Collections.Generic.List<DialOutNum> DialOutNumber { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "DialOutList")]
        public System.Collections.Generic.List<DialOutList> DialOutList { get; set; }
    }

    /// <summary>
    /// One dial-out number entry, stored as the text received.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class DialOutNum
    {
        [System.Runtime.Serialization.DataMember(Name = "DialOutNumber")]
        public string DialOutNumber { get; set; }
    }

    /// <summary>
    /// One dial-out list entry: the list text and a flag for whether it repeats.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class DialOutList
    {
        [System.Runtime.Serialization.DataMember(Name = "List")]
        public string List { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "Repeat")]
        public bool Repeat { get; set; }
    }
    /// <summary>
    /// Email template settings, held as a list of EmailTemplate entries under the JSON key
    /// "Templates".
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class EmailTemplateCfg
    {
        [System.Runtime.Serialization.DataMember(Name = "Templates")]
        public System.Collections.Generic.List<EmailTemplate> Templates { get; set; }
    }

    public class ArcSoloJsonConnection : JsonConnectionBase<ArcSoloJsonConfig, ArcSoloAutoPilotData>
    {
        /// <summary>
        /// Timer that calls PollMuteData. It is created in StartPolling and released in Disconnect
        /// or Dispose.
        /// </summary>
        private SimpleTimer m_MuteDataTimer;

        public ArcSoloJsonConnection(string Host, int Port, ArcSoloSite Site, string username, string password, bool useSsl) : base(Host, Port, Site, username, password, useSsl)
        {

        }

        public override void StartPolling()
        {
            base.StartPolling();
            // The mute timer is created only after the base class has started its own polling, so
            // mute reads join the base polling rather than replacing it.
            m_MuteDataTimer = new SimpleTimer(new SimpleTimerCallback(PollMuteData), TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(5));
        }

        public override void Disconnect()
        {
            base.Disconnect();

            // The timer is set to null after disposal so that a later StartPolling can create a
            // new one. Dispose then has nothing left to release twice.
            if (m_MuteDataTimer != null)
            {
                m_MuteDataTimer.Dispose();
                m_MuteDataTimer = null;
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The null-conditional call is needed because Disconnect may already have disposed the
            // timer and set it to null.
            m_MuteDataTimer?.Dispose();
        }

        private void PollMuteData()
        {
            int TryCount;

            // Makes up to three attempts. A success leaves the loop through the break below, so
            // TryCount stays below 3.
            for (TryCount = 0; TryCount < 3; TryCount++)
            {
                HttpWebRequest request = GetHttpRequest(@"Muted.json");
                try
                {
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    // Reads the response stream straight into a Muted object. A bad status, a
                    // network error or malformed JSON throws here and counts as a failed attempt.
                    Muted info = (Muted)new DataContractJsonSerializer(typeof(Muted)).ReadObject(response.GetResponseStream());
                    response.Close();

                    ProcessMuteData(info);
                    // LastReceive and PacketsReceived change only after the data has been applied.
                    // A parse or apply failure therefore leaves them untouched.
                    LastReceive = DateTime.Now;
                    PacketsReceived++;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    continue;
                }
                break; //just break out of the loop if there was no exception
            }
            // TryCount reaches 3 only when all three attempts threw.
            if (TryCount == 3) //this indicates that we lost connection to the site
                LostConnection();
        }

        protected void LostConnection()
        {
            ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, "Lost connection to {0}.", m_Site);
            // Disconnect also disposes the mute timer, so mute polling stops after a lost
            // connection.
            Disconnect();
        }

        /// <summary>
        /// Expects "#RRGGBB". For example, "#1A2B3C" gives r=26, g=43 and b=60, with alpha fixed at
        /// 255. A string shorter than seven characters makes Substring throw.
        /// </summary>
        Color ConvertHexToColor(String p)
        {
            int r = int.Parse(p.Substring(1, 2), NumberStyles.HexNumber);
            int g = int.Parse(p.Substring(3, 2), NumberStyles.HexNumber);
            int b = int.Parse(p.Substring(5, 2), NumberStyles.HexNumber);

            return Color.FromArgb(0xff, r, g, b);
        }
        protected override void ProcessConfig(ArcSoloJsonConfig info)
        {
            ArcSoloSite site = m_Site;
            ArcSoloUnit unit = m_Site.Units[0] as ArcSoloUnit;

            // Every loop is limited to the smaller of the received entry count and the unit's
            // channel count. Surplus config entries are ignored, and surplus channels keep their
            // previous values.
            int meterCount = BoundedCount(info.MetersCfg.Count, site.Units[0].MeterChannels);
            for (int i = 0; i < meterCount; i++)
            {
                // DecimalPlaces must be set before the limits below, because UpdateRedisLimit
                // reads it from this channel to scale each limit.
                site.Units[0].MeterChannels[i].DecimalPlaces = info.MetersCfg[i].Decimal;
                UpdateRedisByte("Analog", i, "DecimalPoint", (byte)info.MetersCfg[i].Decimal, false);
                site.Units[0].MeterChannels[i].Value1L = info.MetersCfg[i].LowWarningLimit;
                UpdateRedisLimit("Analog", i, "LowWarningLimit", info.MetersCfg[i].LowWarningLimit, false);
                site.Units[0].MeterChannels[i].Value2L = info.MetersCfg[i].LowCriticalLimit;
                UpdateRedisLimit("Analog", i, "LowCriticalLimit", info.MetersCfg[i].LowCriticalLimit, false);
                site.Units[0].MeterChannels[i].Value1U = info.MetersCfg[i].HighWarningLimit;
                UpdateRedisLimit("Analog", i, "HighWarningLimit", info.MetersCfg[i].HighWarningLimit, false);
                site.Units[0].MeterChannels[i].Value2U = info.MetersCfg[i].HighCriticalLimit;
                UpdateRedisLimit("Analog", i, "HighCriticalLimit", info.MetersCfg[i].HighCriticalLimit, false);
                site.Units[0].MeterChannels[i].MaximumValue = info.MetersCfg[i].Maximum;
                UpdateRedisLimit("Analog", i, "MeterMax", info.MetersCfg[i].Maximum, false);
                site.Units[0].MeterChannels[i].MinimumValue = info.MetersCfg[i].Minimum;
                UpdateRedisLimit("Analog", i, "MeterMin", info.MetersCfg[i].Minimum, false);
                site.Units[0].MeterChannels[i].Units = info.MetersCfg[i].UnitsLabel;
                UpdateRedis("Analog", i, "UnitsLabel", info.MetersCfg[i].UnitsLabel, false);
                site.Units[0].MeterChannels[i].Label = info.MetersCfg[i].Label;
                UpdateRedis("Analog", i, "Name", info.MetersCfg[i].Label, false);

                // The channel stores the exact color, while the Redis value is reduced to a
                // palette index.
                site.Units[0].MeterChannels[i].ColorLow1 = ConvertHexToColor(info.MetersCfg[i].LowWarningColor);
                UpdateRedisColor("Analog", i, "LowWarningColor", info.MetersCfg[i].LowWarningColor, false);
                site.Units[0].MeterChannels[i].ColorLow2 = ConvertHexToColor(info.MetersCfg[i].LowCriticalColor);
                UpdateRedisColor("Analog", i, "LowCriticalColor", info.MetersCfg[i].LowCriticalColor, false);
                site.Units[0].MeterChannels[i].ColorNormal = ConvertHexToColor(info.MetersCfg[i].NormalColor);
                UpdateRedisColor("Analog", i, "NormalColor", info.MetersCfg[i].NormalColor, false);
                site.Units[0].MeterChannels[i].ColorHigh1 = ConvertHexToColor(info.MetersCfg[i].HighWarningColor);
                UpdateRedisColor("Analog", i, "HighWarningColor", info.MetersCfg[i].HighWarningColor, false);
                site.Units[0].MeterChannels[i].ColorHigh2 = ConvertHexToColor(info.MetersCfg[i].HighCriticalColor);
                UpdateRedisColor("Analog", i, "HighCriticalColor", info.MetersCfg[i].HighCriticalColor, false);
                if (unit != null)
                {
                    unit.SetMeterVisible(i, !info.MetersCfg[i].Hide);
                    UpdateRedisBool("Analog", i, "Visible", !info.MetersCfg[i].Hide, false);
                }
            }
            int statusCount = BoundedCount(info.StatusCfg.Count, site.Units[0].StatusChannels);
            for (int i = 0; i < statusCount; i++)
            {
                site.Units[0].StatusChannels[i].ColorOff = ConvertHexToColor(info.StatusCfg[i].OffColor);
                UpdateRedisColor("Status", i, "OffColor", info.StatusCfg[i].OffColor, false);
                site.Units[0].StatusChannels[i].ColorOn = ConvertHexToColor(info.StatusCfg[i].OnColor);
                UpdateRedisColor("Status", i, "OnColor", info.StatusCfg[i].OnColor, false);
                site.Units[0].StatusChannels[i].LabelOff = info.StatusCfg[i].OffLabel;
                UpdateRedis("Status", i, "OffMessage", info.StatusCfg[i].OffLabel, false);
                site.Units[0].StatusChannels[i].LabelOn = info.StatusCfg[i].OnLabel;
                UpdateRedis("Status", i, "OnMessage", info.StatusCfg[i].OnLabel, false);
                // Each configured status channel is reported with State true, whatever the
                // received data says.
                UpdateRedisBool("Status", i, "State", true, false);
                if (unit != null)
                {
                    unit.SetStatusVisible(i, !info.StatusCfg[i].Hide);
                    UpdateRedisBool("Status", i, "Visible", !info.StatusCfg[i].Hide, false);
                }
            }
            int commandCount = BoundedCount(info.CommandsCfg.Count, site.Units[0].CommandChannels);
            for (int i = 0; i < commandCount; i++)
            {
                site.Units[0].CommandChannels[i].LowerLabel = info.CommandsCfg[i].OffLabel;
                UpdateRedis("Output", i, "LcdLowerLabel", info.CommandsCfg[i].OffLabel, false);
                site.Units[0].CommandChannels[i].RaiseLabel = info.CommandsCfg[i].OnLabel;
                UpdateRedis("Output", i, "LcdRaiseLabel", info.CommandsCfg[i].OnLabel, false);
                // A nonzero Latched flag gives latching mode; otherwise the command is momentary.
                site.Units[0].CommandChannels[i].Mode = info.CommandsCfg[i].Latched ? CommandMode.Latching : CommandMode.Momentary;
                UpdateRedisBool("Output", i, "Latched", info.CommandsCfg[i].Latched, false);
                UpdateRedisBool("Output", i, "State", true, false);
                if (unit != null)
                {
                    unit.SetCommandVisible(i, !info.CommandsCfg[i].Hide);
                    // The first pairing comes from the command's own Paired value. For indexes 8
                    // and above, the check below can still mark the command paired.
                    unit.SetCommandPaired(i, info.CommandsCfg[i].Paired != 0 ? true : false);
                    // Command i is paired with command i-8. For example, if command 3 has Paired
                    // nonzero, command 11 is marked paired and reported as not visible, whatever
                    // its own Hide flag says.
                    if (i >= 8)
                    {
                        if (info.CommandsCfg[i - 8].Paired != 0)
                        {
                            unit.SetCommandPaired(i, true);
                            UpdateRedisBool("Output", i, "Paired", true, false);
                            UpdateRedisBool("Output", i, "Visible", false, false);
                        }
                        else
                        {
                            UpdateRedisBool("Output", i, "Paired", false, false);
                            UpdateRedisBool("Output", i, "Visible", !info.CommandsCfg[i].Hide, false);
                        }
                    }
                    else
                    {
                        UpdateRedisBool("Output", i, "Paired", info.CommandsCfg[i].Paired != 0 ? true : false, false);
                        UpdateRedisBool("Output", i, "Visible", !info.CommandsCfg[i].Hide, false);
                    }
                }
            }
            // The macro count is the smallest of three: the configured macros, the unit's macros
            // and the rows of macro lines. For example, 10, 8 and 6 give 6.
            int macroCount = BoundedCount(BoundedCount(info.MacrosCfg.Count, unit.Macros), info.MacroLines);
            for (int i = 0; i < macroCount; i++)
            {
                ArcSoloMacro mac = unit.Macros[i] as ArcSoloMacro;
                mac.Name = info.MacrosCfg[i].Label;
                UpdateRedis("Macro", i, "Name", info.MacrosCfg[i].Label, false);
                // RunCondition is cast directly to MacroScheduleType, so its numeric values must
                // match that enum.
                mac.ScheduleType = (MacroScheduleType)info.MacrosCfg[i].RunCondition;
                mac.RunAtStartup = info.MacrosCfg[i].RunAtStartup;
                mac.Interval = info.MacrosCfg[i].RunConditionVars;
                int lineCount = BoundedCount(info.MacroLines[i].Length, mac.Lines);
                for (int j = 0; j < lineCount; j++)
                {
                    // An empty line ends the macro. Lines after it are not written and keep
                    // whatever Code they already had.
                    if (info.MacroLines[i][j] == "") break;
                    mac.Lines[j].Code = ConvertStringToMacroLine(info.MacroLines[i][j]);
                }
            }

            site?.RemoteConfigurationChanged();
        }

        /// <summary>
        /// Returns count capped at the collection's size. For example, count 10 with 8 items gives
        /// 8. If target is null or not an ICollection, count is returned unchanged.
        /// </summary>
        private static int BoundedCount(int count, object target)
        {
            System.Collections.ICollection items = target as System.Collections.ICollection;
            return items != null ? Math.Min(count, items.Count) : count;
        }

        void UpdateRedisBool(string Block, int Channel, string Parameter, bool value, bool Realtime)
        {
            // BitConverter.GetBytes(bool) yields one byte, 1 for true and 0 for false.
            UpdateRedis(Block, Channel, Parameter, BitConverter.GetBytes(value), Realtime);
        }
        void UpdateRedisByte(string Block, int Channel, string Parameter, byte value, bool Realtime)
        {
            UpdateRedis(Block, Channel, Parameter, new byte[] { value }, Realtime);
        }
        void UpdateRedisColor(string Block, int Channel, string Parameter, string value, bool Realtime)
        {
            // ColorTranslator.FromHtml accepts "#RRGGBB" and also HTML color names. The stored
            // value is a single byte: the index returned by ColorPalette.FindClosestColorIndex.
            Color c = ColorTranslator.FromHtml(value);
            RedisValue RedisValue = new byte[] { ColorPalette.FindClosestColorIndex(c) };
            UpdateRedis(Block, Channel, Parameter, RedisValue, Realtime);
        }
        void UpdateRedisLimit(string Block, int Channel, string Parameter, float value, bool Realtime)
        {
            // The limit is sent as a scaled 16-bit integer that uses the channel's decimal places.
            int DP = m_Site.Units[0].MeterChannels[Channel].DecimalPlaces;
            // For example, 12.345 with 2 decimal places gives 1234.5, which the Int16 cast below
            // truncates to 1234. A value of 500 gives 50000, which is clamped to 32767.
            double d = value * Math.Pow(10, DP);
            if (d > 32767) d = 32767;
            if (d < -32768) d = -32768;
            // The clamping above keeps the cast within Int16 range. The two bytes are written in
            // the machine's byte order.
            UpdateRedis(Block, Channel, Parameter, BitConverter.GetBytes((Int16)d), Realtime);
        }
        void UpdateRedis(string Block, int Channel, string Parameter, RedisValue Value, bool Realtime)
        {
        }
        string GetRedisHash(string Block, Int32 channel)
        {
            ArcSoloSite site = m_Site;
            try
            {
                // Builds a key such as "7:Analog:2" from the first unit's UnitId, the block name
                // and the channel.
                return string.Format("{0}:{1}:{2}", site.Units[0].UnitId, Block, channel);
            }
            catch (Exception)
            { }
            // Any exception while building the key, such as a site with no units, gives "unknown".
            return "unknown";
        }
        byte[] ConvertStringToMacroLine(string p)
        {
            // Parses dash-separated hex bytes. For example, "0A-FF-10" becomes {10, 255, 16}. A
            // part that is not valid hex makes Convert.ToByte throw.
            string[] bytes = p.Split('-');
            byte[] b = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                b[i] = Convert.ToByte(bytes[i], 16);
            }
            return b;
        }

        private void ProcessMuteData(Muted info)
        {
            ArcSoloUnit unit = m_Site.Units[0] as ArcSoloUnit;

            // Only a value of exactly 1 marks a channel muted; any other value clears the mute.
            int meterCount = BoundedCount(info.MeterMute.Count, unit.MeterChannels);
            for (int i = 0; i < meterCount; i++)
                (unit.MeterChannels[i] as ArcSoloMeterChannel).IsMuted = info.MeterMute[i] == 1;
            int statusCount = BoundedCount(info.StatusMute.Count, unit.StatusChannels);
            for (int i = 0; i < statusCount; i++)
                (unit.StatusChannels[i] as ArcSoloStatusChannel).IsMuted = info.StatusMute[i] == 1;
        }

        protected override void ProcessInfoData(ArcSoloAutoPilotData info)
        {
            ArcSoloUnit unit = m_Site.Units[0] as ArcSoloUnit;

            // The first alarm time after connecting is only recorded (the connector has just read
            // the alarms); after that, any change reads the unit's alarms again.
            if (AlarmDateTime == 0)
            {
                AlarmDateTime = info.AlarmDateTime;
            }
            else if (AlarmDateTime != info.AlarmDateTime)
            {
                AlarmDateTime = info.AlarmDateTime;
                PollAlarms();
            }

            // Any nonzero Maint value turns maintenance mode on.
            unit.MaintenanceMode = info.Maint != 0;
            int meterCount = BoundedCount(info.Meters.Count, unit.MeterChannels);
            for (int i = 0; i < meterCount; i++)
                (unit.MeterChannels[i] as ArcSoloMeterChannel).UpdateValue(info.Meters[i]);
            int statusCount = BoundedCount(info.Status.Count, unit.StatusChannels);
            for (int i = 0; i < statusCount; i++)
                (unit.StatusChannels[i] as ArcSoloStatusChannel).UpdateStatus(info.Status[i]);
            int commandCount = BoundedCount(info.Commands.Count, unit.CommandChannels);
            for (int i = 0; i < commandCount; i++)
            {
                // "L" lowered, "R" raised; any other code is Off.
                CommandRelayState state = info.Commands[i] == "L" ? CommandRelayState.Lower : info.Commands[i] == "R" ? CommandRelayState.Raise : CommandRelayState.Off;
                (unit.CommandChannels[i] as ArcSoloCommandChannel).UpdateCommand(state);
            }

            // The config and event stamps from this reading go to the base class to decide whether
            // config or events should be read again.
            PollChangedConfigAndEvents(info.Config, info.EventTime);

            // Macro names and running states, at most 32; a unit may send none.
            int jetCount = info.Jet == null ? 0 : Math.Min(32, BoundedCount(info.Jet.Count, unit.Macros));
            for (int i = 0; i < jetCount; i++)
            {
                ArcSoloMacro macro = unit.Macros[i] as ArcSoloMacro;
                macro.Name = info.Jet[i].Name;
                // Only the exact, case-sensitive text "Running" marks the macro as running.
                macro.SetRunning(info.Jet[i].Status == "Running");
            }
        }
    }
}
