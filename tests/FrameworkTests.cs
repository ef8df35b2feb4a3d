using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Archer;
using ValreVex.AutoPilot.Framework.Polling;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    // SiteManager is static: the navigator jobs' tests add networks to it too.
    [Collection("ApplicationLog")]
    public class FrameworkTests
    {
        [Fact]
        public void UserFoldersAreCreatedAndEachFileHasOnePath()
        {
            Assert.True(Directory.Exists(APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels]));
            Assert.True(Directory.Exists(APPaths.UserFolders[AutoPilotUserFolder.TextLogArchive]));
            Assert.StartsWith(APPaths.GetUserFileFolder(), APPaths.UserFiles[AutoPilotUserFile.EmailAlarmSettings]);
            // The alarm relationship editor saves the file that a network rename rewrites.
            Assert.Equal(APPaths.UserFiles[AutoPilotUserFile.SubordinateAlarms], APPaths.UserFiles[AutoPilotUserFile.AlarmSuppressions]);
            Assert.True(APPaths.TestUserFileReadWrite());
        }

        [Fact]
        public void ChosenFoldersAndLogDatabaseApplyOnlyWhenUsable()
        {
            string defaultViews = Path.Combine(APPaths.GetUserFileFolder(), "Custom Views");
            string defaultLog = APPaths.UserFiles[AutoPilotUserFile.DefaultLogDatabase];
            string chosen = Path.Combine(Path.GetTempPath(), "apviews-" + Guid.NewGuid().ToString("N"));
            try
            {
                APPaths.InitializeCustomViewFolder(false, chosen);
                Assert.Equal(defaultViews, APPaths.UserFolders[AutoPilotUserFolder.CustomViews]);
                Directory.CreateDirectory(chosen);
                APPaths.InitializeCustomViewFolder(false, chosen);
                Assert.Equal(chosen, APPaths.UserFolders[AutoPilotUserFolder.CustomViews]);

                APPaths.InitializeLogDatabase(false, Path.Combine(chosen, "log.db"));
                Assert.Equal(Path.Combine(chosen, "log.db"), APPaths.UserFiles[AutoPilotUserFile.LogFile]);
                // The options dialog shows this path when the default location is ticked.
                Assert.Equal(defaultLog, APPaths.UserFiles[AutoPilotUserFile.LogDb]);
                APPaths.InitializeLogDatabase(true, Path.Combine(chosen, "log.db"));
                Assert.Equal(defaultLog, APPaths.UserFiles[AutoPilotUserFile.LogFile]);
            }
            finally
            {
                APPaths.InitializeCustomViewFolder(true, null);
                APPaths.InitializeLogDatabase(true, null);
                if (Directory.Exists(chosen))
                {
                    Directory.Delete(chosen, true);
                }
            }
        }

        // Networks as SiteManager reads them: a type named by NetworkTypeName with an (XmlNode) constructor.
        [NetworkTypeName("FrameworkTestNetwork")]
        public sealed class SavedNetwork : NetworkBase
        {
            public SavedNetwork(string name) : base(name) { }
            public SavedNetwork(XmlNode xml) : base(xml) { }
        }

        /// <summary>Keeps its own file, as the SNMP devices do.</summary>
        [NetworkTypeName("FrameworkTestDevices", IncludeInNetworkFile = false)]
        public sealed class OwnFileNetwork : NetworkBase
        {
            public OwnFileNetwork(string name) : base(name) { }
            public OwnFileNetwork(XmlNode xml) : base(xml) { }
        }

        private sealed class TestSite : RemoteControlSiteBase { }

        private sealed class TestUnit : Unit<IRemoteControlSite>
        {
            private readonly string m_network;
            public TestUnit(IRemoteControlSite site, string network, int id) : base(site) { m_network = network; UnitId = id; UnitName = "Tower " + id; }
            public override string NetworkName { get { return m_network; } }
            public override void GetCurrentChannelValues() { }
        }

        private sealed class TestMeter : MeterChannel<TestUnit>
        {
            public TestMeter(TestUnit unit, int number) : base(unit) { ChannelNumber = number; }
            public override bool Online { get; set; }
        }

        private static string[] NamesStartingWith(string prefix)
        {
            return SiteManager.Networks.Select(n => n.NetworkName).Where(n => n.StartsWith(prefix)).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void NetworksAreSavedToTheFilesLoadReadsAndRemovedOnesStayRemoved()
        {
            string folder = APPaths.UserFolders[AutoPilotUserFolder.Networks];
            string prefix = "FwTest" + Guid.NewGuid().ToString("N").Substring(0, 8) + " ";
            SiteManager.Initialize(new[] { typeof(SavedNetwork) });
            try
            {
                SiteManager.Networks.Add(new SavedNetwork(prefix + "North"));
                SiteManager.Networks.Add(new SavedNetwork(prefix + "South"));
                SiteManager.Networks.Add(new OwnFileNetwork(prefix + "Devices"));
                SiteManager.Save();
                Assert.False(File.Exists(Path.Combine(folder, prefix + "Devices.xml")));
                Assert.True(File.Exists(Path.Combine(folder, prefix + "North.xml")));

                SiteManager.Load();
                Assert.Equal(new[] { prefix + "North", prefix + "South" }, NamesStartingWith(prefix));
                Assert.IsType<SavedNetwork>(SiteManager.Networks[prefix + "North"]);

                // Delete and rename, as the navigator does before it saves.
                SiteManager.Networks.Remove(prefix + "South");
                SiteManager.Networks.RenameNetwork(prefix + "North", prefix + "East");
                SiteManager.Save();
                SiteManager.Load();
                Assert.Equal(new[] { prefix + "East" }, NamesStartingWith(prefix));
            }
            finally
            {
                foreach (string file in Directory.GetFiles(folder, prefix + "*"))
                {
                    File.Delete(file);
                }
                SiteManager.Initialize();
            }
        }

        /// <summary>
        /// An old networks file that neither it nor its backup can be read from is set aside, and
        /// the networks of their own files are loaded.
        /// </summary>
        [Fact]
        public void UnreadableOldNetworksFileLeavesTheNetworkFilesToLoad()
        {
            string folder = APPaths.UserFolders[AutoPilotUserFolder.Networks];
            string prefix = "FwTest" + Guid.NewGuid().ToString("N").Substring(0, 8) + " ";
            SiteManager.Initialize(new[] { typeof(SavedNetwork) });
            try
            {
                SiteManager.Networks.Add(new SavedNetwork(prefix + "West"));
                SiteManager.Save();
                File.WriteAllText(SiteManager.Path, "<Networks>");
                File.WriteAllText(SiteManager.Path + ".backup", "<Networks>");

                SiteManager.Load();
                Assert.Equal(new[] { prefix + "West" }, NamesStartingWith(prefix));
                Assert.False(File.Exists(SiteManager.Path));
            }
            finally
            {
                foreach (string file in Directory.GetFiles(folder, prefix + "*").Concat(Directory.GetFiles(folder, "Networks.xml*")))
                {
                    File.Delete(file);
                }
                SiteManager.Initialize();
            }
        }

        [Fact]
        public void VirtualChannelFormulaReadsALiveMeterAndFailsWhenTheSiteIsDown()
        {
            string network = "FwVc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteManager.Initialize();
            var site = new TestSite { SiteConnectionState = SiteConnectionState.PollConnected };
            var unit = new TestUnit(site, network, 7);
            unit.MeterChannels.Add(new TestMeter(unit, 0) { Value = 42, Online = true });
            site.Units.Add(unit);
            var net = new SavedNetwork(network);
            net.Sites.Add(site);
            SiteManager.Networks.Add(net);

            string file = Path.Combine(Path.GetTempPath(), network + ".vc");
            try
            {
                var channel = new VirtualChannel(file) { RawDefinition = "Iff(Meter('" + network + "', 7, 1) > 40, Round(Meter('" + network + "', 7, 1) / 4), 0)" };
                channel.Save();
                channel = VirtualChannel.Load(file);
                Assert.True(channel.Evaluate());
                Assert.Equal(VirtualChannelState.OK, channel.State);
                // 42 / 4 = 10.5, and a midpoint rounds away from zero.
                Assert.Equal(11.0, channel.ToDouble());

                site.SiteConnectionState = SiteConnectionState.NotConnected;
                channel.Evaluate();
                Assert.Equal(VirtualChannelState.Error, channel.State);
                Assert.Contains("not connected", channel.LastError);
            }
            finally
            {
                File.Delete(file);
                SiteManager.Initialize();
            }
        }

        [Fact]
        public void LogDatabaseKeepsStatusChangesByUnitAndFollowsANetworkRename()
        {
            string folder = Path.Combine(Path.GetTempPath(), "logdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var database = new SqliteDatabase(Path.Combine(folder, "Log.db"));
            var databases = new LoggingDatabaseCollection();
            databases.Add(database);
            LogItemCollection taken = null;
            databases.LogTaken += (sender, e) => taken = e.LogItems;

            using (IDatabaseConnectionManager connection = database.CreateConnection())
            {
                var tables = connection.Connection.GetSchema("Tables").Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]).ToList();
                Assert.Subset(new HashSet<string>(tables), new HashSet<string> { "Alarms", "Events", "StatusChanges", "Telemetry", "VirtualStatusChanges", "VirtualTelemetry", "AlarmTypes", "EventTypes" });
            }

            var site = new TestSite();
            var unit = new TestUnit(site, "North", 7);
            DateTime time = new DateTime(2026, 3, 5, 10, 0, 0);
            var item = new StatusLog { Unit = unit, Timestamp = time, ChannelNumber = 2, StatusValue = true, StatusMessage = "Open" };
            databases.Log(item);
            Assert.Same(item, Assert.Single(taken));

            // The database writes what it was given on its own timer.
            DateTime latest = DateTime.MinValue;
            for (int i = 0; i < 50 && latest == DateTime.MinValue; i++)
            {
                Thread.Sleep(100);
                latest = database.FindMostRecentEntryDate("StatusChanges", unit);
            }
            Assert.Equal(time.Ticks, latest.Ticks);
            Assert.Equal(DateTime.MinValue, database.FindMostRecentEntryDate("StatusChanges", new TestUnit(site, "North", 8)));

            databases.RenameNetwork("North", "South");
            Assert.Equal(DateTime.MinValue, database.FindMostRecentEntryDate("StatusChanges", unit));
            Assert.Equal(time.Ticks, database.FindMostRecentEntryDate("StatusChanges", new TestUnit(site, "South", 7)).Ticks);
        }

        [Fact]
        public void ArcherUnitIsSubscribedAndItsPacketsUpdateTheUnitAndRaisePtt()
        {
            // The unit: answers on its web port (so the site's connection knows its address) and
            // sends its data from UDP port 44444.
            var web = new TcpListener(IPAddress.Loopback, 0);
            web.Start();
            SiteManager.Initialize();
            var network = new ArcherNetwork { NetworkName = "FwArcher" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            var site = new ArcherSite(network);
            var unit = new ArcherUnit(site);
            unit.BaseStationChannels[0].Config.PttFwdPowerChannel = 2;
            unit.BaseStationChannels[0].Config.PttRefPowerChannel = 3;
            unit.BaseStationChannels[0].Config.PttStatusChannel = 1;
            site.Units.Add(unit);
            network.Sites.Add(site);
            site.Connection = new ArcherJsonConnection("127.0.0.1", ((IPEndPoint)web.LocalEndpoint).Port, site);
            Assert.Equal(ConnectionResult.Connected, site.Connection.Connect());
            site.SiteConnectionState = SiteConnectionState.PollConnected;
            SiteManager.Networks.Add(network);

            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 44444)))
            {
                device.Client.ReceiveTimeout = 15000;
                var ptt = new List<NewPttDataEventArgs>();
                var server = new ArcherUdpServer(new UdpClientAdapter(0));
                server.NewPttData += (sender, e) => { lock (ptt) ptt.Add(e); };
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    Assert.Equal(new byte[] { 0x55 }, device.Receive(ref from));

                    // Version, packet number, 4 meters, 2 status inputs, no relays, 1 PTT flag.
                    var packet = new List<byte> { 0x55 };
                    packet.AddRange(BitConverter.GetBytes(7u));
                    packet.Add(4);
                    foreach (float meter in new[] { 13.8f, 12.1f, 45f, 2.5f })
                    {
                        packet.AddRange(BitConverter.GetBytes(meter));
                    }
                    packet.AddRange(new byte[] { 2, 0, 1, 0, 1, 1 });
                    device.Send(packet.ToArray(), packet.Count, from);

                    for (int i = 0; i < 100 && ptt.Count == 0; i++)
                    {
                        Thread.Sleep(50);
                    }
                    NewPttDataEventArgs keyed = Assert.Single(ptt);
                    Assert.Same(unit, keyed.Unit);
                    Assert.Equal(0, keyed.BaseStationChannelNumber);
                    Assert.Equal(45f, keyed.FwdPowerValue);
                    Assert.Equal(2.5f, keyed.RefPowerValue);
                    Assert.True(keyed.PttStatusValue);
                    Assert.Equal(13.8f, unit.MeterChannels[0].Value);
                }
                finally
                {
                    web.Stop();
                    SiteManager.Initialize();
                }
            }
        }
    }
}
