/*
 * Bridges a remote unit's live data, channel configuration and alarms to a Redis server, and sends
 * its commands the same way. Connect gets a multiplexer from RedisDictionary, checks two license
 * fields, subscribes to an alarm pattern channel and to 48 per-channel "RT:" channels, and then
 * marks the connection Connected. Read requests build lists of Pid whose block, channel and
 * parameter become the hash key "<serial without its first two characters>:<block>:<channel>" and
 * the field name. Each reply is wrapped in an ArcSoloResponse and applied by UpdateUnitData to the
 * site's first unit. Commands are strings left-pushed onto the shared "Commands" list.
 * PidsRequested and PidsReceived, guarded by pidCountLock, track the latest read batch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Timers;

using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

using StackExchange.Redis;

namespace ValreVex.RemoteControls.ArcSolo
{
    /// <summary>
    /// Every unit lookup goes through m_Site.Units[0], so the site must hold at least one unit
    /// before Connect or any alarm or data method runs. Data keys are built from the constructor's
    /// serial, and alarm keys from that unit's UnitId.
    /// </summary>
    public class ArcSoloRedisConnection:IJsonConnection, IConnection
    {
        /// <summary>
        /// Guards the reply counters. Read continuations may finish on other threads, and
        /// WaitingForResponse reads the counters at the same time. GetAlarmsPids also holds this
        /// lock for a whole alarm sync, so two syncs cannot interleave.
        /// </summary>
        private object pidCountLock = new object();
        /// <summary>
        /// Assigned only in Connect. Every member that talks to Redis, Dispose included,
        /// dereferences it and so requires Connect to have run first.
        /// </summary>
        private ConnectionMultiplexer redis;                  
        private readonly string hostName;
        private readonly int port;
        private readonly ArcSoloSite m_Site;
        /// <summary>
        /// Only Substring(2) of this value is used, so "AB1234" gives the key prefix "1234". A
        /// serial shorter than two characters makes each key builder throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private readonly string SerialNumber;            
        /// <summary>
        /// Set to the size of the batch that was started most recently; a new batch overwrites it
        /// rather than adding to it.
        /// </summary>
        private int PidsRequested;
        /// <summary>
        /// Reset to zero when a batch starts and incremented once per completed read, always under
        /// pidCountLock.
        /// </summary>
        private int PidsReceived;
        /// <summary>
        /// Start time of the latest batch. ReceiveTimeoutExpired measures its 35 seconds from this
        /// value.
        /// </summary>
        private DateTime PidRequestStart;
        private const int ReceiveTimeoutSeconds = 35;
        
        private SimpleTimer m_Timer;
        private ISubscriber subscriber;
        /// <summary>
        /// Names of every channel subscribed to: the alarm pattern plus the 48 RT keys. Dispose
        /// uses them to unsubscribe.
        /// </summary>
        private List<string> subscriptionList = new List<string>();
        [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "<Pending>")]
        public ArcSoloRedisConnection(string hostName, int port, ArcSoloSite site, string SerialNumber)
        {
            // The constructor only stores its arguments; no Redis traffic happens until Connect.
            this.hostName = hostName;
            this.port = port;
            this.m_Site = site;
            this.SerialNumber = SerialNumber;
        }


        #region IJsonConnection Properties
        /// <summary>
        /// True while the latest batch still has reads outstanding. For example, GetValues requests
        /// 48 values, so after 30 replies this returns true and after all 48 it returns false.
        /// </summary>
        public bool WaitingForResponse
        {
            get
            {
                lock(pidCountLock)
                { 
                    return PidsReceived < PidsRequested; 
                }
            }
        }
        
        public System.Net.IPEndPoint MyIPEndPoint => throw new NotImplementedException();
        public ConnectionState State { get; set; }

        public event EventHandler<PacketEventArgs<ArcSoloResponse>> PacketReceived;
        public event EventHandler<BadPacketEventArgs> BadPacketReceived;
        /// <summary>
        /// Raised by ForceLostConnection, and so also when the multiplexer reports
        /// ConnectionFailed.
        /// </summary>
        public event EventHandler<DisconnectedEventArgs> Disconnected;
        public event EventHandler ConnectionStateChanged;
        public event EventHandler<PacketEventArgs<object>> PacketSent;
        #endregion

        #region IConnectionMetrics Properties
        public long BytesSent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public long BytesReceived { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public long PacketsSent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public long PacketsReceived { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public DateTime LastSend { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public DateTime LastReceive { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public long BadPacketsReceived { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public long BadBytesReceived { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        #endregion
        
        #region IJsonConnection Methods
        [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "<Pending>")]
        public ConnectionResult Connect()
        {
            // The multiplexer is obtained from RedisDictionary for this host and port rather than
            // created here. Dispose detaches this object's handlers and subscriptions but does not
            // close the multiplexer.
            this.redis = RedisDictionary.Get(hostName, port);            
            // The license check runs before anything is subscribed. On failure Connect returns
            // without subscribing, without changing State and without attaching the failure
            // handler.
            if (!VerifyNocLicense())
            {
                return ConnectionResult.Failure;
            }
            // Subscribe also starts the per-channel RT subscriptions through StartPollingData, so
            // live value updates begin during Connect.
            this.Subscribe();
            State = ConnectionState.Connected;
            // Attached only after a successful license check, and removed again in Dispose.
            redis.ConnectionFailed += Redis_ConnectionFailed;

            // The result reflects the multiplexer's connection at this moment, after the
            // subscriptions have been requested.
            if (redis.IsConnected)
            {
                return ConnectionResult.Success;
            }
            else
            {
                return ConnectionResult.Failure;
            }
        }

        /// <summary>
        /// Turns a multiplexer connection failure into this object's Disconnected event with cause
        /// Unspecified.
        /// </summary>
        private void Redis_ConnectionFailed(object sender, ConnectionFailedEventArgs e)
        {
            ForceLostConnection("Redis connection failed.");
        }

        /// <summary>
        /// Reads two encoded fields, "NocLicense" and "ArcadiaLicense", from the hash
        /// "&lt;unitId&gt;:Site:0". Each is decoded with LicenseEncoder, wrapped in a
        /// LicenseWithExpiration tied to the site serial, and both must pass IsValid with their own
        /// arguments. For example, UnitId "U1" reads hash "U1:Site:0". Any exception, such as a
        /// missing field, a short serial or an empty unit list, yields false.
        /// </summary>
        private bool VerifyNocLicense()
        {
            try
            {
                string hashKey = m_Site.Units[0].UnitId + ":Site:0";
                string hashField = "NocLicense";
                string encodedLicenseString = (string)redis.GetDatabase().HashGet(hashKey, hashField);
                byte[] nocLicenseBytes = LicenseEncoder.Convert(encodedLicenseString);
                hashField = "ArcadiaLicense";
                encodedLicenseString = (string)redis.GetDatabase().HashGet(hashKey, hashField);
                byte[] ArcadiaLicenseBytes = LicenseEncoder.Convert(encodedLicenseString);
                // This uses the site's SerialNumber, not the serial passed to the constructor, so
                // the two values can differ.
                LicenseWithExpiration arcadiaLicense = new LicenseWithExpiration((m_Site.SerialNumber.Substring(2)) ?? "", ArcadiaLicenseBytes);
                LicenseWithExpiration nocLicense = new LicenseWithExpiration((m_Site.SerialNumber.Substring(2)) ?? "", nocLicenseBytes);
                if (arcadiaLicense.IsValid(13000) && nocLicense.IsValid(14000))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        
        private void Subscribe()
        {
            // PatternMode.Pattern lets one subscription receive every channel that starts with
            // "<unitId>:Alarm:", including New, Cleared and Inactive.
            RedisChannel alarmChannelPattern = new RedisChannel(m_Site.Units[0].UnitId + ":Alarm:*", RedisChannel.PatternMode.Pattern); // pattern
            subscriptionList.Add(alarmChannelPattern);

            // The returned task is not awaited, so Subscribe goes on to StartPollingData without
            // waiting for the server to confirm this subscription.
            redis.GetSubscriber().SubscribeAsync(alarmChannelPattern, async (channel, message) =>
            {         // Handle message
                try
                {
                // The message body is taken as the Redis hash key of the alarm. For example,
                // channel "U1:Alarm:New" with message "U1:Alarm:17" reads hash "U1:Alarm:17".
                string aChannel = channel.ToString();
                // The three prefixes do not overlap, so each notification reaches at most one
                // handler. Channels matching none of them are ignored.
                if (aChannel.StartsWith(this.m_Site.Units[0].UnitId + ":Alarm:New"))
                {
                    this.AddNewAlarmFromRedisToLocalList((string)message);
                }
                if (aChannel.StartsWith(this.m_Site.Units[0].UnitId + ":Alarm:Cleared"))
                {
                    this.ClearAlarmFromRedisToLocalList((string)message);
                }
                if (aChannel.StartsWith(this.m_Site.Units[0].UnitId + ":Alarm:Inactive"))
                {
                    this.InactiveAlarmFromRedisToLocalList((string)message);
                }
                }
                catch (Exception ex)
                {
                    // A malformed alarm hash throws inside a handler, for example from
                    // DateTime.Parse on a missing field. It is logged here so that one bad
                    // notification does not escape the subscription callback.
                    ApplicationLog.WriteEntry(ex);
                }
            });

            StartPollingData();
        }

        private async Task GetRedisHashAsync(string key, string hashField, Pid pid)
        {
            try
            {
                var db = redis.GetDatabase();
                var b = (byte[])await db.HashGetAsync(key, hashField);
                ArcSoloResponse values = ConvertRedisKeyToPacket(key, hashField, b, pid);
                //send the values to the UpdateUnitData() method
                UpdateUnitData(new PacketEventArgs<ArcSoloResponse>(values, values.Parameters.Count, DateTime.Now));
            }
            catch
            { }
               
        }

        [SuppressMessage("Design", "CA1063:Implement IDisposable Correctly", Justification = "<Pending>")]
        public virtual void Disconnect()
        {
            // Only the site's state changes. Subscriptions, the failure handler and the
            // multiplexer stay in place until Dispose.
            this.m_Site.SiteConnectionState = SiteConnectionState.NotConnected;
        }

        /// <summary>
        /// Stops the timer, unsubscribes every recorded channel and detaches the failure handler.
        /// The list is cleared, so a second call unsubscribes nothing. Because redis is
        /// dereferenced, Connect must have run first.
        /// </summary>
        public void Dispose()
        {
            if (this.m_Timer != null)
            {
                this.m_Timer.Dispose();
                this.m_Timer = null;
            }
            foreach (string sl in this.subscriptionList)
            {
                redis.GetSubscriber().Unsubscribe(sl);
            }
            this.subscriptionList.Clear();
            this.redis.ConnectionFailed -= Redis_ConnectionFailed;
        }

        /// <summary>
        /// Raises Disconnected with cause Unspecified and the given message. The event is invoked
        /// without a null check, so at least one handler must be attached before this can be
        /// called.
        /// </summary>
        public void ForceLostConnection(string message)
        {
            this.OnDisconnected(new DisconnectedEventArgs(DisconnectCause.Unspecified, message));
        }

        private void OnDisconnected(DisconnectedEventArgs arg)
        {
            Disconnected(this, arg);
        }

        /// <summary>
        /// Starts asynchronous reads of the unit label, a licensed option and the unit count, then
        /// returns true at once without waiting for the replies.
        /// </summary>
        public bool Authenticate()
        {
            GetAuthPids();
            return true;
        }

        /// <summary>
        /// Starts reads of the info, location and disclaimer texts and returns true before they
        /// complete.
        /// </summary>
        public bool GetInfo()
        {
            GetInfoPids();
            return true;
        }

        public bool GetJetData()
        {
            return true;
        }

        public bool GetJetMessages()
        {
            return true;
        }

        public bool GetEmailConfig()
        {
            return true;
        }

        public bool GetPhoneConfig()
        {
            return true;
        }

        public bool GetTemplates()
        {
            return true;
        }


        /// <summary>
        /// Starts 48 asynchronous reads: the analog value, status toggle state and relay state for
        /// each channel from 0 to 15.
        /// </summary>
        public bool GetValues()
        {
            GetValuesPids();
            return true;
        }

        /// <summary>
        /// Queues the clear request on the "Commands" list and leaves the local alarm list
        /// unchanged. For example, UnitId 7 and AlarmId 42 push "ClearAlarm:7:42".
        /// </summary>
        public void ClearAlarm(uint AlarmId)
        {
            string sCommand = $"ClearAlarm:{m_Site.Units[0].UnitId}:{AlarmId}";
            redis.GetDatabase().ListLeftPush("Commands", sCommand);
        }

        /// <summary>
        /// Queues the command and, unlike ClearAlarm, marks every local alarm cleared immediately
        /// without waiting for a notification from Redis.
        /// </summary>
        public void ClearAllAlarms()
        {
            string sCommand = $"ClearAlarms:{m_Site.Units[0].UnitId}";
            redis.GetDatabase().ListLeftPush("Commands", sCommand);
            //mark all alarms as cleared locally
            m_Site.Units[0].AlarmList.MarkAllAsCleared();
        }
        #endregion

        #region ArcSoloRedisConnection internal methods
        private void GetAuthPids()
        {
            // These Pids use the two-argument constructor, so the channel part of their keys is
            // whatever Pid assigns by default.
            List<Pid> list = new List<Pid>() {
                new Pid(PidBlockID.Unit, PidParameter.UnitLabel),
                new Pid(PidBlockID.Options, PidParameter.OptionsLicensedPinpont)
                   , new Pid(PidBlockID.Unit, PidParameter.UnitCount)
            };
            GetPids(list);
        }

        private void GetInfoPids()
        {
            List<Pid> list = new List<Pid>() {
                new Pid(PidBlockID.Unit, PidParameter.InfoText),
                new Pid(PidBlockID.Unit, PidParameter.LocationText),
                new Pid(PidBlockID.Unit, PidParameter.DisclaimerText)
            };
            GetPids(list);
        }

        /// <summary>
        /// Builds the channel configuration request: 16 analog, 6 status, 5 command and 1 macro
        /// field for each of 16 channels, which is 28 × 16 = 448 reads.
        /// </summary>
        private void GetAutoPilotPids()
        {
            List<Pid> list = new List<Pid>();
            var analogList = new List<Pid>
            {
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.DecimalPlaces),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Label),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Units),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.ColorLow2),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.ColorLow1),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.ColorNormal),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.ColorHigh1),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.ColorHigh2),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Value2L),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Value1L),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Value2U),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Value1U),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Visible),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.Muted),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.MinimumValue),
                new Pid(PidBlockID.AnalogChannelConfig, PidParameter.MaximumValue)
            };
            var statusList = new List<Pid>
            {
                new Pid(PidBlockID.StatusChannelConfig, PidParameter.StatusVisible),
                new Pid(PidBlockID.StatusChannelConfig, PidParameter.StatusMuted),
                new Pid(PidBlockID.StatusChannelConfig, PidParameter.LabelOn),
                new Pid(PidBlockID.StatusChannelConfig, PidParameter.LabelOff),
                new Pid(PidBlockID.StatusChannelConfig, PidParameter.ColorOn),
                new Pid(PidBlockID.StatusChannelConfig, PidParameter.ColorOff)
            };
            var commandList = new List<Pid>
            {
                new Pid(PidBlockID.CommandChannelConfig, PidParameter.ChannelEnabled),
                new Pid(PidBlockID.CommandChannelConfig, PidParameter.RaiseLabel),
                new Pid(PidBlockID.CommandChannelConfig, PidParameter.LowerLabel),
                new Pid(PidBlockID.CommandChannelConfig, PidParameter.Paired),
                new Pid(PidBlockID.CommandChannelConfig, PidParameter.Mode)
            };
            var macroList = new List<Pid>
            {
                new Pid(PidBlockID.MacroConfig, PidParameter.Name)
            };
            // Each channel's fields are added together, so the requests go out channel by channel.
            for (var i = 0; i < 16; i++)
            {
                foreach (var p in analogList)
                {
                    list.Add(new Pid(p.Block, p.Parameter, i));
                }
                foreach (var p in statusList)
                {
                    list.Add(new Pid(p.Block, p.Parameter, i));
                }
                foreach (var p in commandList)
                {
                    list.Add(new Pid(p.Block, p.Parameter, i));
                }
                foreach (var p in macroList)
                {
                    list.Add(new Pid(p.Block, p.Parameter, i));
                }
            }
            // DecimalPlaces is read synchronously first because UpdateUnitData divides the limit,
            // minimum and maximum values by 10^DecimalPlaces. Reading it first means those values
            // are scaled correctly when their asynchronous replies arrive. GetPids then resets the
            // counters, so these 16 reads do not count toward the batch.
            for (var i = 0; i < 16; i++)
            {
                GetRedisHash(new Pid(PidBlockID.AnalogChannelConfig, PidParameter.DecimalPlaces, i));
            }
            GetPids(list);
        }

        /// <summary>
        /// Syncs the local alarm list with the Redis list "&lt;unitId&gt;:Alarms". For each listed
        /// id it reads the hash "&lt;unitId&gt;:Alarm:&lt;id&gt;", updates the matching local alarm
        /// or adds a new one, and then drops local alarms whose ids were not seen.
        /// </summary>
        private void GetAlarmsPids()
        {
            lock (pidCountLock)
            {
                var db = redis.GetDatabase();
                var id = m_Site.Units[0].UnitId;
                string key = string.Format("{0}:Alarms", id);
                var alarmIds = db.ListRange(key);
                var alarmIdsInRedis = new List<int>();
                foreach (string alarmId in alarmIds)
                {
                    try
                    {
                        var alarmList = m_Site.Units[0].AlarmList;
                        string alarmHashKey = string.Format("{0}:Alarm:{1}", id, alarmId);
                        // The id is recorded before the update or add. If a later step throws, the
                        // local alarm with that id is still kept when stale alarms are removed.
                        UInt16 redisAlarmId = GetAlarmIdFromRedis(alarmHashKey);
                        alarmIdsInRedis.Add(redisAlarmId);

                        var alarm = IsAlarmInLocalList(redisAlarmId);
                        if (alarm != null)
                        {
                            UpdateExistingAlarm(alarmHashKey, alarm);
                        }
                        else
                        {
                            AddNewAlarmFromRedisToLocalList(alarmHashKey);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one alarm is logged and the loop continues with the next
                        // id.
                        ApplicationLog.WriteEntry(ex);
                    }
                }
                //remove any alarms in the local collection which are no longer present in the redis DB
                RemoveAlarmsNotInRedis(alarmIdsInRedis);
            }
        }

        /// <summary>
        /// Parses the hash's "AlarmId" field as a UInt16. A missing field, text that is not a
        /// number, or a value above 65535 (for example "70000" throws OverflowException) writes "0"
        /// back into the hash and returns 0. After this call the alarm therefore always has a
        /// stored id.
        /// </summary>
        private UInt16 GetAlarmIdFromRedis(string alarmHashKey)
        {
            UInt16 AlarmId;
            var db = redis.GetDatabase();
            try
            {
                AlarmId = UInt16.Parse((string)db.HashGet(alarmHashKey, "AlarmId"));
            }
            catch (Exception ex)
            {
                AlarmId = 0;
                db.HashSet(alarmHashKey, "AlarmId", "0");
                ApplicationLog.WriteEntry(ex);
            }
            return AlarmId;
        }

        /// <summary>
        /// Removal happens in a second pass, so the alarm list is not modified while it is being
        /// enumerated. Each local alarm is compared linearly against every id seen in Redis.
        /// </summary>
        private void RemoveAlarmsNotInRedis(List<int> alarmIdsInRedis)
        {
            var list = m_Site.Units[0].AlarmList as AlarmList;
            List<Alarm> alarmsToRemove = new List<Alarm>();
            foreach (Alarm lAlarm in list)
            {
                bool isAlarmInRedis = false;
                foreach (int redisId in alarmIdsInRedis)
                {
                    if (lAlarm.AlarmId == redisId)
                    {
                        isAlarmInRedis = true;
                        break;
                    }
                }
                if (!isAlarmInRedis)
                {
                    alarmsToRemove.Add(lAlarm);
                }
            }
            foreach (Alarm aAlarm in alarmsToRemove)
            {
                list.Remove(aAlarm);
            }
        }

        /// <summary>
        /// Compares both times in UTC and calls MarkAsCleared or MarkAsInactive only when a time
        /// has changed, so repeated syncs do not mark an alarm again. A missing time field makes
        /// DateTime.Parse throw, and the caller logs it.
        /// </summary>
        private void UpdateExistingAlarm(string alarmHashKey, Alarm alarm)
        {
            var list = m_Site.Units[0].AlarmList as AlarmList;
            var db = redis.GetDatabase();
            string cleared = (string)db.HashGet(alarmHashKey, "ClearedTime");
            string inactive = (string)db.HashGet(alarmHashKey, "InactiveTime");
            DateTime clearedTime = DateTime.Parse(cleared).ToUniversalTime();
            if (alarm.ClearedTime.ToUniversalTime() != clearedTime)
            {
                alarm.ClearedTime = clearedTime;
                list.MarkAsCleared(alarm);
            }
            DateTime inactiveTime = DateTime.Parse(inactive).ToUniversalTime();
            if (alarm.InactiveTime != inactiveTime)
            {
                alarm.InactiveTime = inactiveTime;
                list.MarkAsInactive(alarm);
            }
        }

        /// <summary>
        /// Builds the alarm from its hash and adds it to the first unit's list. Parse failures
        /// propagate to the caller.
        /// </summary>
        private void AddNewAlarmFromRedisToLocalList(string alarmHashKey)
        {
            var list = m_Site.Units[0].AlarmList as AlarmList;
            var alarm = CreateAlarmFromRedis(alarmHashKey);
            list.Add(alarm, true);
        }

        /// <summary>
        /// The matching local alarm is found by channel, not by alarm id. Non-configuration types
        /// search for an active alarm. If nothing matches, the notification changes nothing.
        /// </summary>
        private void ClearAlarmFromRedisToLocalList(string alarmHashKey)
        {
            var list = m_Site.Units[0].AlarmList as AlarmList;
            var redisAlarm = CreateAlarmFromRedis(alarmHashKey);
            var alarmIsActive = redisAlarm.AlarmType != AlarmType.Configuration;
            var localAlarm = list.FindExistingActiveAlarm(redisAlarm.Channel, alarmIsActive);
            if (localAlarm != null)
            {
                localAlarm.ClearedTime = redisAlarm.ClearedTime;
                list.MarkAsCleared(localAlarm);
            }
        }

        /// <summary>
        /// Works like ClearAlarmFromRedisToLocalList but copies InactiveTime and calls
        /// MarkAsInactive.
        /// </summary>
        private void InactiveAlarmFromRedisToLocalList(string alarmHashKey)
        {
            var list = m_Site.Units[0].AlarmList as AlarmList;
            var redisAlarm = CreateAlarmFromRedis(alarmHashKey);
            var alarmIsActive = redisAlarm.AlarmType != AlarmType.Configuration;
            var localAlarm = list.FindExistingActiveAlarm(redisAlarm.Channel, alarmIsActive);
            if (localAlarm != null)
            {
                localAlarm.InactiveTime = redisAlarm.InactiveTime;
                list.MarkAsInactive(localAlarm);
            }
        }

        /// <summary>
        /// Reads eight hash fields, one round trip each, into a new Alarm. Missing or non-numeric
        /// time, channel, type or severity fields throw from Parse and propagate. Type and Severity
        /// are integer casts, so an unknown number still produces an enum value.
        /// </summary>
        private Alarm CreateAlarmFromRedis(string alarmHashKey)
        {
            var db = redis.GetDatabase();
            var alarm = new Alarm(m_Site.Units[0].AlarmList as AlarmList);
            alarm.AlarmId = GetAlarmIdFromRedis(alarmHashKey);
            string startTime = (string)db.HashGet(alarmHashKey, "StartTime");
            alarm.AlarmUtcTime = DateTime.Parse(startTime).ToUniversalTime();
            string inactiveTime = (string)db.HashGet(alarmHashKey, "InactiveTime");
            alarm.InactiveTime = DateTime.Parse(inactiveTime).ToUniversalTime();
            string clearedTime = (string)db.HashGet(alarmHashKey, "ClearedTime");
            alarm.ClearedTime = DateTime.Parse(clearedTime).ToUniversalTime();
            string channelString = (string)db.HashGet(alarmHashKey, "Channel");
            alarm.Channel = int.Parse(channelString);
            string typeString = (string)db.HashGet(alarmHashKey, "Type");
            alarm.AlarmType = (AlarmType)int.Parse(typeString);
            string severityString = (string)db.HashGet(alarmHashKey, "Severity");
            alarm.Severity = (AlarmSeverity)int.Parse(severityString);
            string messageString = (string)db.HashGet(alarmHashKey, "Message");
            alarm.Message = messageString;
            // Configuration, Data and Other alarms need Required disposition once they have an
            // inactive time, and Reset otherwise. Every other type gets Client.
            switch (alarm.AlarmType)
            {
                case AlarmType.Configuration:
                case AlarmType.Data:
                case AlarmType.Other:
                    // Only years 2001 to 2099 count as a real time. A parsed year of 1, for
                    // example, counts as not set.
                    if ((alarm.InactiveTime.Year > 2000) && (alarm.InactiveTime.Year < 2100))
                    {
                        alarm.Disposition = AlarmDisposition.Required;
                    }
                    else
                    {
                        alarm.Disposition = AlarmDisposition.Reset;
                    }
                    break;
                default:
                    alarm.Disposition = AlarmDisposition.Client;
                    break;
            }
            // Cleared uses the same 2001 to 2099 year window on ClearedTime.
            if ((alarm.ClearedTime.Year > 2000) && (alarm.ClearedTime.Year < 2100))
            {
                alarm.Cleared = true;
            }
            else
            {
                alarm.Cleared = false;
            }
            return alarm;
        }

        /// <summary>
        /// Returns the first local alarm with this id, or null when there is none.
        /// </summary>
        private Alarm IsAlarmInLocalList(int alarmId)
        {
            var list = m_Site.Units[0].AlarmList as AlarmList;
            foreach (Alarm lAlarm in list)
            {
                if (lAlarm.AlarmId == alarmId)
                {
                    return lAlarm;
                }
            }
            return null;
        }

        private void GetNewestAlarm(int id)
        {
            GetAlarmPids(new Pid(PidBlockID.Alarms, PidParameter.AlarmNewest, id));
        }
        private void GetClearedAlarm(int id)
        {
            GetAlarmPids(new Pid(PidBlockID.Alarms, PidParameter.AlarmCleared, id));
        }
        private void GetInactiveAlarm(int id)
        {
            GetAlarmPids(new Pid(PidBlockID.Alarms, PidParameter.AlarmInactive, id));
        }
        private void GetExpungedAlarm(int id)
        {
            GetAlarmPids(new Pid(PidBlockID.Alarms, PidParameter.AlarmExpunge, id));
        }

        /// <summary>
        /// Puts the head Pid's parameter first, ahead of six alarm fields. It then issues one
        /// multi-field read for each alarm channel from 0 to 255. The head Pid's own channel is not
        /// used, because GetRedisHashArrayAsync rebuilds every Pid with the loop channel.
        /// </summary>
        private void GetAlarmPids(Pid headPid)
        {
            List<Pid> list = new List<Pid>()
            {
                new Pid(PidBlockID.Alarms, PidParameter.AlarmId),
                new Pid(PidBlockID.Alarms, PidParameter.Channal),
                new Pid(PidBlockID.Alarms, PidParameter.Type),
                new Pid(PidBlockID.Alarms, PidParameter.Message),
                new Pid(PidBlockID.Alarms, PidParameter.Severity),
                new Pid(PidBlockID.Alarms, PidParameter.StartTime)
            };
            list.Insert(0, headPid);
            for (int i=0; i<256; i++)
            {
                GetSimilarPids(PidBlockID.Alarms, i, list);
            }
        }

        private void GetValuesPids()
        {
            List<Pid> list = new List<Pid>();
            for (int i=0; i<16; i++)
            {
                list.Add(new Pid(PidBlockID.AnalogChannelData, PidParameter.Value, i));
                list.Add(new Pid(PidBlockID.StatusChannelData, PidParameter.ButtonToggleState, i));
                list.Add(new Pid(PidBlockID.CommandChannelData, PidParameter.RelayState, i));
            }
            GetPids(list);
        }

        [SuppressMessage("Minor Code Smell", "S1066:Collapsible \"if\" statements should be merged", Justification = "<Pending>")]
        [SuppressMessage("Style", "IDE0045:Convert to conditional expression", Justification = "<Pending>")]
        private void GetPids(List<Pid> list)
        {
            this.GetPids(list, true);
        }

        /// <summary>
        /// Starts a batch by resetting the counters and the start time. In async mode the reads are
        /// started without awaiting them, so this returns before any reply arrives and their
        /// exceptions are not observed here. In sync mode each read is applied before the next one
        /// starts.
        /// </summary>
        private void GetPids(List<Pid> list, bool isAsync)
        {
            PidsRequested = list.Count;
            PidsReceived = 0;
            PidRequestStart = DateTime.Now;
            foreach (Pid pid in list)
            {
                if (isAsync)
                {
                    GetRedisHashAsync(pid);
                }
                else
                {
                    GetRedisHash(pid);
                }
            }
        }

        /// <summary>
        /// Each call restarts the counters for a single multi-field read, so when it is called
        /// repeatedly only the last call's request count remains.
        /// </summary>
        private void GetSimilarPids(PidBlockID block, int channel, List<Pid> list)
        {
            PidsRequested = list.Count;
            PidsReceived = 0;
            PidRequestStart = DateTime.Now;

            GetRedisHashArrayAsync(block, channel, list);

        }

        /// <summary>
        /// Reads one field from one hash. For example, serial "AB1234" and Pid (AnalogChannelData,
        /// Value, 3) read field "Value" of hash "1234:AnalogChannelData:3". A missing field gives a
        /// null byte array, which UpdateUnitData skips.
        /// </summary>
        private async Task GetRedisHashAsync(Pid pid)
        {
            string key = $"{this.SerialNumber.Substring(2)}:{pid.Block.ToString()}:{pid.Channel}";
            string hashField = pid.Parameter.ToString() ?? "";
            var db = redis.GetDatabase();
            var b = (byte[])await db.HashGetAsync(key, hashField);
            var values = new ArcSoloResponse();
            values.Parameters.Add(new PidValue(pid, b));
            // The reply is counted before it is applied, so WaitingForResponse can turn false
            // slightly before the unit objects are updated.
            lock (pidCountLock)
            {
                PidsReceived++;
            }
            //send the values to the UpdateUnitData() method
            UpdateUnitData(new PacketEventArgs<ArcSoloResponse>(values, 0, DateTime.Now));

        }

        /// <summary>
        /// Fetches all fields of one block and channel in a single multi-field HashGet. Results
        /// come back in the same order as the fields, so element i pairs with list[i]. The whole
        /// call counts as a single reply.
        /// </summary>
        private async Task GetRedisHashArrayAsync(PidBlockID block, int channel, List<Pid> list)
        {
            string key = $"{this.SerialNumber.Substring(2)}:{block}:{channel}";

            List<RedisValue> hashFields = new List<RedisValue>();
            foreach (Pid pid in list)
            {
                hashFields.Add(pid.Parameter.ToString());
            }
            RedisValue[] fieldsArray = hashFields.ToArray();
            var db = redis.GetDatabase();
            var byteArray = await db.HashGetAsync(key, fieldsArray);
            var values = new ArcSoloResponse();
            for (int i = 0; i < list.Count; i++)
            {
                values.Parameters.Add(new PidValue(new Pid(block, list[i].Parameter, channel), (byte[])byteArray[i]));
            }
            lock (pidCountLock)
            {
                PidsReceived++;
            }
            //send the values to the UpdateUnitData() method
            UpdateUnitData(new PacketEventArgs<ArcSoloResponse>(values, 0, DateTime.Now));
        }

        /// <summary>
        /// Blocks on the Redis read, then counts and applies the value the same way as the
        /// asynchronous version.
        /// </summary>
        private void GetRedisHash(Pid pid)
        {
            string key = $"{this.SerialNumber.Substring(2)}:{pid.Block.ToString()}:{pid.Channel}";
            string hashField = pid.Parameter.ToString() ?? "";
            var b = (byte[])redis.GetDatabase().HashGet(key, hashField);
            var values = new ArcSoloResponse();
            values.Parameters.Add(new PidValue(pid, b));
            lock (pidCountLock)
            {
                PidsReceived++;
            }
            //send the values to the UpdateUnitData() method
            UpdateUnitData(new PacketEventArgs<ArcSoloResponse>(values, 0, DateTime.Now));
        }

        /// <summary>
        /// Applies each non-null value to the first unit. The meter, status, command and macro
        /// objects at the Pid's channel are all looked up before the switch, so the channel must be
        /// a valid index into all four collections, even for parameters that touch only one of
        /// them.
        /// </summary>
        private void UpdateUnitData(PacketEventArgs<ArcSoloResponse> arg)
        {
            //loop through the results and update the live objects
            List<PidValue> results = arg.Packet.Parameters;
            var unit = m_Site.Units[0] as ArcSoloUnit;
            foreach (PidValue aResult in results)
            {
                if (aResult.Value != null)
                {
                    int i = aResult.Pid.Channel;
                    var channel = unit.MeterChannels[i] as ArcSoloMeterChannel;
                    var sChannel = unit.StatusChannels[i] as ArcSoloStatusChannel;
                    var cChannel = unit.CommandChannels[i] as ArcSoloCommandChannel;
                    var macro = unit.Macros[i] as ArcSoloMacro;
                    switch (aResult.Pid.Parameter)
                    {
                        case PidParameter.Label:
                            channel.Label = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        case PidParameter.Units:
                            channel.Units = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        case PidParameter.ColorLow2:
                            // The first byte indexes ColorPalette.Colors, so a byte past the
                            // palette's end throws.
                            channel.ColorLow2 = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.ColorLow1:
                            channel.ColorLow1 = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.ColorNormal:
                            channel.ColorNormal = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.ColorHigh1:
                            channel.ColorHigh1 = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.ColorHigh2:
                            channel.ColorHigh2 = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.Value2L:
                            // A two-byte signed integer in platform byte order is scaled by
                            // 10^DecimalPlaces. For example, a raw 1234 with DecimalPlaces 2 gives
                            // 12.34, so DecimalPlaces must already be set.
                            channel.Value2L = (float)(BitConverter.ToInt16(aResult.Value, 0) / Math.Pow(10, channel.DecimalPlaces));
                            break;
                        case PidParameter.Value1L:
                            channel.Value1L = (float)(BitConverter.ToInt16(aResult.Value, 0) / Math.Pow(10, channel.DecimalPlaces));
                            break;
                        case PidParameter.Value2U:
                            channel.Value2U = (float)(BitConverter.ToInt16(aResult.Value, 0) / Math.Pow(10, channel.DecimalPlaces));
                            break;
                        case PidParameter.Value1U:
                            channel.Value1U = (float)(BitConverter.ToInt16(aResult.Value, 0) / Math.Pow(10, channel.DecimalPlaces));
                            break;
                        case PidParameter.Visible:
                            channel.SetVisible(aResult.Value[0] != 0);
                            break;
                        case PidParameter.ChannelEnabled:
                            cChannel.SetVisible(aResult.Value[0] != 0);
                            break;
                        case PidParameter.Muted:
                            channel.IsMuted = aResult.Value[0] != 0;
                            break;
                        case PidParameter.DecimalPlaces:
                            // Later scaled values for this channel use this value, which is why
                            // GetAutoPilotPids reads it first.
                            channel.DecimalPlaces = aResult.Value[0];
                            break;
                        case PidParameter.MinimumValue:
                            channel.MinimumValue = (float)(BitConverter.ToInt16(aResult.Value, 0) / Math.Pow(10, channel.DecimalPlaces));
                            break;
                        case PidParameter.MaximumValue:
                            channel.MaximumValue = (float)(BitConverter.ToInt16(aResult.Value, 0) / Math.Pow(10, channel.DecimalPlaces));
                            break;
                        case PidParameter.Value:
                            // The live analog value is a four-byte float and is not scaled.
                            channel.UpdateValue(BitConverter.ToSingle(aResult.Value, 0));
                            break;
                        case PidParameter.ButtonToggleState:
                            // BitConverter.ToBoolean is true when the first byte is non-zero.
                            sChannel.UpdateStatus(BitConverter.ToBoolean(aResult.Value, 0));
                            break;
                        case PidParameter.RelayState:
                            // A first byte of 1 maps to On, 2 maps to Off, and any other value
                            // maps to Unknown.
                            cChannel.RelayState = aResult.Value[0] == 1 ? CommandRelayState.On : aResult.Value[0] == 2 ? CommandRelayState.Off : CommandRelayState.Unknown;
                            break;
                        case PidParameter.StatusVisible:
                            sChannel.SetVisible(aResult.Value[0] != 0);
                            break;
                        case PidParameter.StatusMuted:
                            sChannel.IsMuted = aResult.Value[0] != 0;
                            break;
                        case PidParameter.LabelOn:
                            sChannel.LabelOn = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        case PidParameter.LabelOff:
                            sChannel.LabelOff = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        case PidParameter.ColorOn:
                            sChannel.ColorOn = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.ColorOff:
                            sChannel.ColorOff = ColorPalette.Colors[(int)aResult.Value[0]];
                            break;
                        case PidParameter.RaiseLabel:
                            cChannel.RaiseLabel = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        case PidParameter.LowerLabel:
                            cChannel.LowerLabel = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        case PidParameter.Paired:
                            cChannel.SetPaired(aResult.Value[0] != 0);
                            break;
                        case PidParameter.Mode:
                            // A first byte of 0 means Latching; any other value means Momentary.
                            cChannel.Mode = aResult.Value[0] == 0 ? CommandMode.Latching : CommandMode.Momentary;
                            break;
                        case PidParameter.Name:
                            macro.Name = Encoding.ASCII.GetString(aResult.Value);
                            break;
                        default:
                            // Parameters without a case, such as those read by GetAuthPids and
                            // GetInfoPids, are only written to the console.
                            Console.Out.WriteLine("Missing: " + aResult);
                            break;
                    }
                }
            }
        }

        private Color ConvertHexToColor(string p)
        {
            var r = Int32.Parse(p.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            var g = Int32.Parse(p.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            var b = Int32.Parse(p.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);

            return System.Drawing.Color.FromArgb(0xFF, r, g, b);
        }

        public void PollAlarms()
        {
            throw new NotImplementedException();
        }

        public void PollAlarms(bool b)
        {
            //does nothing
        }

        public void PollChannelConfig()
        {
            GetAutoPilotPids();
        }

        #endregion
        /// <summary>
        /// Compares against the latest batch start only, whatever the counters say. Before any
        /// request PidRequestStart is DateTime.MinValue, so this returns true.
        /// </summary>
        public bool ReceiveTimeoutExpired()
        {
            return DateTime.Now > PidRequestStart.AddSeconds(ReceiveTimeoutSeconds);
        }

        public void SendCommand(PidParameter param, int Channel, string Value)
        {
            throw new NotImplementedException();
        }
        public void SendPacket(IWritable packet)
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE0045:Convert to conditional expression", Justification = "<Pending>")]
        public void StartPolling()
        {
            
        }

        /// <summary>
        /// Subscribes to 48 channels, three data fields for each of channels 0 to 15. Every message
        /// body is treated as the raw value bytes of its Pid and applied directly. Each Subscribe
        /// call blocks until the server confirms it, and the handlers have no try/catch.
        /// </summary>
        private void  StartPollingData()
        {
            List<Pid> list = new List<Pid>();
            var statusList = new List<Pid>
            {
                new Pid(PidBlockID.AnalogChannelData, PidParameter.Value),
                new Pid(PidBlockID.StatusChannelData, PidParameter.ButtonToggleState),
                new Pid(PidBlockID.CommandChannelData, PidParameter.RelayState)
            };
            for (var i = 0; i < 16; i++)
            {
                foreach (var p in statusList)
                {
                    list.Add(new Pid(p.Block, p.Parameter, i));
                }
            }
            foreach (var pid in list)
            {
                string subscriptionKey = GetSubscriptionKey(pid);
                subscriptionList.Add(subscriptionKey);
                redis.GetSubscriber().Subscribe(subscriptionKey, (channel, message) =>
                {     // Handle message
                    // The lambda captures the loop's own pid, so each channel's messages update
                    // the right field.
                    var values = ConvertRedisKeyToPacket(ConvertPidToRedisKeyAsync(pid), pid.Parameter.ToString(), (byte[])message , pid);
                    //send the values to the UpdateUnitData() method
                    UpdateUnitData(new PacketEventArgs<ArcSoloResponse>(values, values.Parameters.Count, DateTime.Now));
                });
            }
        }
        //Pass in Block, Channel, Parameter and get back subscription key;
        private string GetSubscriptionKey(Pid pid)
        {
            // For example, serial "AB1234" and Pid (AnalogChannelData, Value, 5) give
            // "RT:1234:AnalogChannelData:5:Value".
            return "RT:" + ConvertPidToRedisKeyAsync(pid) + ":" + pid.Parameter.ToString();
        }
        /// <summary>
        /// EventText and AlarmMessage Pids resolve through a list lookup, so they can cost Redis
        /// round trips. Every other Pid maps directly to
        /// "&lt;serial&gt;:&lt;block&gt;:&lt;channel&gt;".
        /// </summary>
        private string ConvertPidToRedisKeyAsync(Pid p)
        {
            //handle pids whose redis key is %serial#:Events:0 or %serial#:Alarms:0
            if(p.Parameter == PidParameter.EventText)
            {
                return GetListItemKey("Event", p);
            }
            if (p.Parameter == PidParameter.AlarmMessage)
            {
                return GetListItemKey("Alarm", p);
            }
            return this.SerialNumber.Substring(2) + ":" + p.Block + ":" + p.Channel;
        }

        private ArcSoloResponse ConvertRedisKeyToPacket(string key, string hashField, byte[] val, Pid pid)
        {
            var returnValue = new ArcSoloResponse()
            {
                Parameters =
                       {
                           new PidValue(pid, val)
                       }
            };
            return returnValue;
        }

        /// <summary>
        /// Channel counts back from the newest end of the list "&lt;serial&gt;:&lt;baseType&gt;s".
        /// With a list length of 10, channel 0 reads index 9 and channel 3 reads index 6. An index
        /// below zero or an empty item gives "0:&lt;baseType&gt;:0".
        /// </summary>
        private string GetListItemKey(string baseType, Pid p)
        {
            string key = this.SerialNumber.Substring(2) + ":" + baseType + "s";
            var listLength = redis.GetDatabase().ListLength(key);
            if (listLength - p.Channel - 1 < 0)
            {
                return "0:" + baseType + ":0";
            }
            string listItem = redis.GetDatabase().ListGetByIndex(key, listLength - p.Channel - 1);
            if(string.IsNullOrEmpty(listItem))
            {
                return "0:" + baseType + ":0";
            }
            return this.SerialNumber.Substring(2) + ":" + baseType + ":" + listItem;         
        }

        /// <summary>
        /// Queues "Command:&lt;serial&gt;:&lt;channel&gt;:true" on the shared "Commands" list. For
        /// example, serial "AB1234" and channel 2 push "Command:1234:2:true"; Lower pushes the same
        /// string ending in false.
        /// </summary>
        public void Raise(int channel)
        {
            string key = string.Format("Command:{0}:{1}:true", this.SerialNumber.Substring(2), channel);
            redis.GetDatabase().ListLeftPush("Commands", key);
        }

        public void Lower(int channel)
        {
            string key = string.Format("Command:{0}:{1}:false", this.SerialNumber.Substring(2), channel);
            redis.GetDatabase().ListLeftPush("Commands", key);
        }

        /// <summary>
        /// Queues "Macro:&lt;serial&gt;:&lt;channel&gt;:true", and StopMacro queues the same key
        /// ending in false.
        /// </summary>
        public void StartMacro(int channel)
        {
            string key = string.Format("Macro:{0}:{1}:true", this.SerialNumber.Substring(2), channel);
            redis.GetDatabase().ListLeftPush("Commands", key);
        }

        public void StopMacro(int channel)
        {
            string key = string.Format("Macro:{0}:{1}:false", this.SerialNumber.Substring(2), channel);
            redis.GetDatabase().ListLeftPush("Commands", key);
        }

        /// <summary>
        /// Both role checks are constant true.
        /// </summary>
        public bool IsAdmin => true;

        public bool IsOperator => true;

        public void ClearAlarm(uint AlarmId, string Username, string Password)
        {
            return;
        }

        public void ClearAllAlarms(string Username, string Password)
        {
            return;
        }

        public bool SetArcadiaAuthCode(string ArcadiaAuth)
        {
            return false;
        }

        public bool SetNocAuthCode(string NocAuth)
        {
            return false;
        }

        public void SaveJet(ArcSoloMacro jet)
        {
            return;
        }

        public bool SetRescueCode(string str)
        {
            return false;
        }

        public bool UseRescueCode(string str)
        {
            return false;
        }
    }
}
