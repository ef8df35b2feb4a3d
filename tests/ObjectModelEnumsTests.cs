using System;
using ValreVex.AutoPilot.EmailAlerts;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;
using Xunit;
using AlarmType = ValreVex.RemoteControls.ObjectModel.AlarmType;

namespace ValreVex.Tests
{
    /// <summary>
    /// Rules that read the object model's kinds and states: selective alarm e-mail and
    /// an ARC Plus capture block taken into telemetry snapshots for the log.
    /// </summary>
    public class ObjectModelEnumsTests
    {
        [Fact]
        public void MeterRuleMatchesHighAndLowLimitAlarmsOnly()
        {
            SnmpUnit unit = new SnmpUnit(new SnmpSite());
            SnmpAlarm alarm = new SnmpAlarm(unit.AlarmList, "Level", "1.3.6.1.4.1.9") { Channel = 3 };
            ChannelDefinition rule = new ChannelDefinition
            {
                NetworkName = unit.MySite.NetworkName,
                UnitID = unit.UnitId,
                ChannelNumber = 3,
                EmailAlarmType = EmailAlarmType.Meter
            };

            alarm.AlarmType = AlarmType.HighLimit;
            Assert.True(rule.Matches(alarm));
            alarm.AlarmType = AlarmType.LowLimit;
            Assert.True(rule.Matches(alarm));
            alarm.AlarmType = AlarmType.Status;
            Assert.False(rule.Matches(alarm));

            rule.EmailAlarmType = EmailAlarmType.Status;
            Assert.True(rule.Matches(alarm));
        }

        [Fact]
        public void CaptureBlockGivesEachChannelItsValueStatusAndAlarmStates()
        {
            byte[] block =
            {
                100, 0, 0, 0,   // time: 100 s after the unit's zero date
                2,              // two channels
                0x02,           // sign bits: channel 1 negative
                0xF2, 0x52,     // channel 0: 21234 = 1234 with 2 decimal places
                0x15, 0x27,     // channel 1: 10005 = 5 with 1 decimal place
                0x01,           // meter alarm states: channel 0 set, channel 1 none
                0x01,           // status values: channel 0 on
                0x0C,           // status alarm states: channel 0 none, channel 1 invalid
            };

            TelemetrySnapshotCollection snapshots = new TelemetrySnapshotCollection(block, 16, false);

            Assert.Equal(2, snapshots.Count);
            Assert.Equal(new DateTime(1970, 1, 1, 0, 1, 40, DateTimeKind.Utc), snapshots[0].Timestamp);
            Assert.Equal(DateTimeKind.Utc, snapshots[0].Timestamp.Kind);
            Assert.Equal(16, snapshots[0].ChannelNumber);
            Assert.Equal(12.34f, snapshots[0].MeterValue, 3);
            Assert.Equal(AlarmState.Set, snapshots[0].MeterAlarmState);
            Assert.True(snapshots[0].StatusValue);
            Assert.Equal(AlarmState.Normal, snapshots[0].StatusAlarmState);
            Assert.Equal(17, snapshots[1].ChannelNumber);
            Assert.Equal(-0.5f, snapshots[1].MeterValue, 3);
            Assert.Equal(AlarmState.Normal, snapshots[1].MeterAlarmState);
            Assert.False(snapshots[1].StatusValue);
            Assert.Equal(AlarmState.Invalid, snapshots[1].StatusAlarmState);
        }
    }
}
