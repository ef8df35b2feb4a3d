using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// The unit and channel model the navigator, logging, reports and Jet rest on, through
    /// minimal subclasses of its abstract unit and channel classes.
    /// </summary>
    public class ObjectModelTests
    {
        private sealed class TestUnit : Unit<IRemoteControlSite>
        {
            public TestUnit() : base(null) { }
            public override string NetworkName { get { return "Net"; } }
            public override void GetCurrentChannelValues() { }
        }

        private sealed class TestMeter : MeterChannel<TestUnit>
        {
            private bool m_online = true;
            public TestMeter(TestUnit unit, int number) : base(unit) { ChannelNumber = number; }
            public override bool Online { get { return m_online; } set { m_online = value; } }
        }

        private sealed class TestStatus : StatusChannel<TestUnit>
        {
            public bool Critical;
            public bool Warning;
            public TestStatus(TestUnit unit, int number) : base(unit) { ChannelNumber = number; }
            public override bool CriticalAlarmStatus { get { return Critical; } }
            public override bool WarningAlarmStatus { get { return Warning; } }
        }

        private sealed class TestString : StringChannel<TestUnit>
        {
            public TestString(TestUnit unit) : base(unit) { }
        }

        private static TestMeter Meter(TestUnit unit, float value)
        {
            return new TestMeter(unit, 0) { Value = value, Value2L = 0, Value1L = 10, Value1U = 90, Value2U = 100 };
        }

        [Fact]
        public void MeterAlarmStateUsesStrictLimits()
        {
            TestUnit unit = new TestUnit();
            Assert.Equal(MeterAlarmState.Normal, Meter(unit, 90).AlarmState);
            Assert.Equal(MeterAlarmState.HighWarning, Meter(unit, 95).AlarmState);
            Assert.Equal(MeterAlarmState.HighCritical, Meter(unit, 100.5f).AlarmState);
            Assert.Equal(MeterAlarmState.LowWarning, Meter(unit, 5).AlarmState);
            Assert.Equal(MeterAlarmState.LowCritical, Meter(unit, -1).AlarmState);
        }

        [Fact]
        public void TelemetrySnapshotShowsOfflineMeterAsNaNAndCriticalBeforeWarning()
        {
            TestUnit unit = new TestUnit();
            TestMeter meter = Meter(unit, 95);
            meter.Label = "Power";
            unit.MeterChannels.Add(meter);
            TestStatus status = new TestStatus(unit, 0) { LabelOn = "Open", LabelOff = "Closed", Value = true, Critical = true, Warning = true };
            unit.StatusChannels.Add(status);
            DateTime now = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);

            IList<TelemetrySnapshot> snapshots = unit.GetTelemetrySnapshots(now, new List<int> { 0, 7 });

            Assert.Equal(2, snapshots.Count);
            Assert.Equal(95f, snapshots[0].MeterValue);
            Assert.Equal(AlarmState.Warning, snapshots[0].MeterAlarmState);
            Assert.Equal("Open", snapshots[0].StatusMessage);
            Assert.Equal(AlarmState.Critical, snapshots[0].StatusAlarmState);
            Assert.Equal(7, snapshots[1].ChannelNumber);
            Assert.Equal(now, snapshots[1].Timestamp);

            meter.Online = false;
            Assert.True(float.IsNaN(unit.GetTelemetrySnapshots(now, new List<int> { 0 })[0].MeterValue));
            Assert.Throws<ArgumentNullException>(() => unit.GetTelemetrySnapshots(now, null));
        }

        [Fact]
        public void ResettingAUnitClearsItsChannelsAndAFirstUpdateForgetsTheirAge()
        {
            TestUnit unit = new TestUnit();
            TestMeter meter = Meter(unit, 1);
            unit.MeterChannels.Add(meter);
            DateTime before = DateTime.Now;
            meter.SetValueReceived();
            Assert.True(meter.ValueReceived);
            Assert.True(meter.LastUpdate >= before);

            unit.ResetValueReceived(false);
            Assert.False(meter.ValueReceived);
            Assert.True(meter.LastUpdate >= before);

            unit.ResetValueReceived(true);
            Assert.Equal(DateTime.MinValue, meter.LastUpdate);
        }

        [Fact]
        public void StringChannelReportsOnlyChangedValues()
        {
            TestString channel = new TestString(new TestUnit());
            List<string> received = new List<string>();
            channel.NewValue += (s, e) => received.Add(e.Value);

            channel.Value = "a";
            channel.Value = "a";
            channel.Value = null;
            channel.Value = "";

            Assert.Equal(new[] { "a", null, "" }, received);
        }

        [Fact]
        public void StatusChannelLabelsPutOffBeforeOn()
        {
            TestUnit unit = new TestUnit();
            Assert.Equal("Closed / Open", new TestStatus(unit, 0) { LabelOn = "Open", LabelOff = "Closed" }.ToString());
            Assert.Equal("Open", new TestStatus(unit, 1) { LabelOn = "Open" }.ToString());
            Assert.Equal(StatusAlarmState.Warning, new TestStatus(unit, 2) { Warning = true }.AlarmState);
        }

        [Fact]
        public void LocalEventIsStoredAndAnnounced()
        {
            EventList events = new EventList(new TestUnit());
            IEvent announced = null;
            events.NewEvent += (s, e) => announced = e.Event;

            events.AddNewEvent("Raise command issued.", EventSeverity.Normal, EventCategory.Command);

            Assert.Single(events);
            Assert.Same(events[0], announced);
            Assert.Equal("Raise command issued.", announced.Text);
            Assert.Equal(EventCategory.Command, announced.Category);
            Assert.Same(events, announced.MyEventList);
            Assert.Equal(DateTimeKind.Utc, announced.EventTimeUtc.Kind);
            Assert.Single(events.Copy());
        }

        [NetworkTypeName("TestNet")]
        private sealed class TestNetwork : NetworkBase
        {
            public TestNetwork(string name) : base(name) { }
        }

        [Fact]
        public void NetworkFileNamesTheNetworkAndItsType()
        {
            StringWriter text = new StringWriter();
            using (XmlWriter xml = XmlWriter.Create(text))
            {
                new TestNetwork("North").Save(xml);
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(text.ToString());

            Assert.Equal("Network", document.DocumentElement.Name);
            Assert.Equal("North", document.DocumentElement.GetAttribute("NetworkName"));
            Assert.Equal("TestNet", document.DocumentElement.GetAttribute("DeviceType"));
            Assert.NotNull(document.DocumentElement["Sites"]);
        }
    }
}
