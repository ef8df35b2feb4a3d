using ValreVex.AutoPilot.EmailAlerts;
using ValreVex.RemoteControls.Snmp;
using Xunit;
using AlarmType = ValreVex.RemoteControls.ObjectModel.AlarmType;

namespace ValreVex.Tests
{
    /// <summary>
    /// Selective alarm e-mail (job 35): a rule's alarm category as ChannelDefinition reads it
    /// from the object model's alarm types.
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
    }
}
