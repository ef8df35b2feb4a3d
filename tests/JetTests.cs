using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    public class JetTests
    {
        /// <summary>The parts of a flowchart that saving reads; a real ActiveFlowchart needs the component licence.</summary>
        private sealed class SavedFlowchart : IActiveFlowchart
        {
            public FlowchartObjectCollection Items { get; } = new FlowchartObjectCollection();
            public FlowchartSchedule Schedule { get; } = new FlowchartSchedule(null) { Schedule = ScheduleType.Interval, Interval = 60000 };
            public DateTime LastErrorTime { get; set; }
            public string LastError { get; set; } = "";
            public int ErrorRestartDelay { get; set; } = -1;
            public string ErrorNotificationList { get; set; } = "";
        }

        private static string SaveWaitFlowchart(out FlowchartStart start, out FlowchartAction wait)
        {
            var flowchart = new SavedFlowchart();
            start = new FlowchartStart();
            wait = new FlowchartAction { Settings = new WaitSettings(null) { Duration = 1500 } };
            var end = new FlowchartEnd();
            start.PrimaryGoto = wait.UniqueId;
            wait.PrimaryGoto = end.UniqueId;
            flowchart.Items.Add(start);
            flowchart.Items.Add(wait);
            flowchart.Items.Add(end);

            string fileName = Path.Combine(Path.GetTempPath(), "jet-" + Guid.NewGuid().ToString("N") + ".jet");
            NativeCompiler.Save(flowchart, new byte[] { 1, 2, 3 }, fileName);
            return fileName;
        }

        [Fact]
        public void SavedFlowchartKeepsItemsGotosAndSettings()
        {
            string fileName = SaveWaitFlowchart(out var start, out var wait);
            try
            {
                var doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList items = doc.SelectNodes("/ActiveFlowchart/Items/Item");
                Assert.Equal(3, items.Count);
                Assert.Equal(((int)FlowchartObjectType.Start).ToString(), items[0].Attributes["Type"].Value);
                Assert.Equal(wait.UniqueId.ToString(), items[0].SelectSingleNode("PrimaryGoto").InnerText);
                Assert.Equal(((int)ScheduleType.Interval).ToString(), doc.SelectSingleNode("/ActiveFlowchart/Schedule/Type").InnerText);

                XmlNode settings = items[1].SelectSingleNode("Settings");
                Assert.Equal(((int)FlowchartSettingsObjectType.Wait).ToString(), settings.Attributes["Type"].Value);
                using (var reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(settings.InnerText))))
                {
                    var read = FlowchartObjectSettingsBase.CreateSettings(FlowchartSettingsObjectType.Wait, reader, null);
                    Assert.Equal(1500, Assert.IsType<WaitSettings>(read).Duration);
                }
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void LoadingAFlowchartIsRefusedWithoutTheComponentLicence()
        {
            string fileName = SaveWaitFlowchart(out _, out _);
            try
            {
                var e = Assert.Throws<IOException>(() => NativeCompiler.Load(fileName));
                Assert.IsType<LicenseException>(e.InnerException.InnerException);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        // Take Log works on a pool thread; a unit that is gone ends the step with the error.
        [Fact]
        public void TakeLogOnAMissingSiteEndsTheStepWithAnError()
        {
            if (SiteManager.Networks == null) SiteManager.Initialize();
            var helper = new TakeLogHelper(new TakeLogSettings(null) { NetworkName = "Gone", SiteId = 3 });
            ActionExecutionResult result = helper.Run();
            for (int i = 0; i < 200 && result == ActionExecutionResult.Stay; i++)
            {
                System.Threading.Thread.Sleep(50);
                result = helper.Run();
            }

            Assert.Equal(ActionExecutionResult.Error, result);
            Assert.Equal("Site 3 on Gone not found.", helper.LastError);
        }

        // If Relay State follows its operator: Off is not the raised relay's state, so "=" goes
        // to the primary branch and "<>" to the alternate one.
        [Fact]
        public void IfRelayStateFollowsTheNotEqualOperator()
        {
            if (SiteManager.Networks == null) SiteManager.Initialize();
            var network = new ArcPlusNetwork("Relay " + Guid.NewGuid().ToString("N").Substring(0, 8));
            var site = new ArcSite();
            var unit = new ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Pump", 6, "");
            network.Sites.Add(site);
            SiteManager.Networks.Add(network);
            try
            {
                ICommandChannel relay = unit.CommandChannels[0];
                relay.RelayState = CommandRelayState.Raised;
                ((UnitValueProviderBase)relay).SetValueReceived();
                var settings = new IfRelayStateSettings(null) { NetworkName = network.NetworkName, SiteId = 6, ChannelNumber = 0, Value = RelayState.Off };
                Assert.Equal(ActionExecutionResult.GotoPrimary, new IfRelayStateHelper(settings).Run());

                settings.Operator = FlowchartEqualityOperator.NotEquals;
                Assert.Equal(ActionExecutionResult.GotoAlternate, new IfRelayStateHelper(settings).Run());
            }
            finally
            {
                SiteManager.Networks.Remove(network.NetworkName);
            }
        }
    }
}
