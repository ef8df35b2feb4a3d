using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using StackExchange.Redis;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Polling;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ArcSolo.Macros;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;
using static ValreVex.Tests.NavigatorJobsTests;

namespace ValreVex.Tests
{
    /// <summary>
    /// An ARC Solo network as the program loads it from its networks file: one site, one unit.
    /// </summary>
    internal static class ArcSoloNetworkFile
    {
        public static ArcSoloSite Load(int port, int connectionMethod, string serialNumber, int pollPort, string pollChannels = "")
        {
            var doc = new XmlDocument();
            doc.LoadXml(
                "<Network NetworkName=\"Solo test\"><Username>operator</Username><Password></Password><Sites><Site>" +
                "<SiteName>Pump house</SiteName><IPAddress>127.0.0.1</IPAddress><Port>" + port + "</Port>" +
                "<ConnectionMethod>" + connectionMethod + "</ConnectionMethod><SerialNumber>" + serialNumber + "</SerialNumber>" +
                "<DownloadAlarms>false</DownloadAlarms><PollPort>" + pollPort + "</PollPort><PollPasswordHash>305419896</PollPasswordHash>" +
                "<PollChannels>" + pollChannels + "</PollChannels>" +
                "</Site></Sites></Network>");
            var network = new ArcSoloNetwork(doc.DocumentElement);
            return (ArcSoloSite)network.Sites[0];
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > until) throw new TimeoutException("Timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>
    /// Polling an ARC Solo over UDP and the commands sent the same way while the site is
    /// only poll-connected; the test plays the unit on a UDP port of 127.0.0.1.
    /// </summary>
    public class ArcSoloUdpPollTests
    {
        [Fact]
        public void PollRequestAndResponseRecordsReachTheUnit()
        {
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int pollPort = ((IPEndPoint)device.Client.LocalEndPoint).Port;
                var site = ArcSoloNetworkFile.Load(80, 0, "AS1000001", pollPort,
                    "<MeterChannel>3</MeterChannel><StatusChannel>2</StatusChannel>");
                var unit = (ArcSoloUnit)site.Units[0];
                var finished = new ManualResetEventSlim();
                var poller = new ArcSoloPoller(unit, new UdpClientAdapter(), 10000);
                poller.Finished += (s, e) => finished.Set();

                poller.Start(0);
                var from = new IPEndPoint(IPAddress.Any, 0);
                device.Client.ReceiveTimeout = 5000;
                byte[] request = device.Receive(ref from);

                // Request, password hash 0x12345678, then (type, channel) pairs: the alarm counts,
                // the configuration stamp (never polled before), status 2, meter 3.
                Assert.Equal(new byte[] { 0x01, 0x78, 0x56, 0x34, 0x12, 0, 0, 0, 5, 0, 7, 1, 2, 2, 3 }, request);

                var response = new MemoryStream();
                response.WriteByte(0x02);
                response.Write(new byte[] { 2, 3, 0x80, 1 }, 0, 4);               // meter 3, muted, 1 decimal
                response.Write(BitConverter.GetBytes((short)-125), 0, 2);            // -12.5
                response.Write(new byte[] { 1, 2, 0x01, 1, 0, 0 }, 0, 6);           // status 2, hidden, on
                response.WriteByte(0);                                               // system:
                response.WriteByte(5);                                               // active critical alarms
                response.Write(BitConverter.GetBytes(4), 0, 4);
                response.WriteByte(0);
                response.WriteByte(7);                                               // configuration stamp
                response.Write(BitConverter.GetBytes(777), 0, 4);
                byte[] packet = response.ToArray();
                device.Send(packet, packet.Length, from);

                Assert.True(finished.Wait(5000), "the poll did not finish");
                var meter = (ArcSoloMeterChannel)unit.MeterChannels[3];
                var status = (ArcSoloStatusChannel)unit.StatusChannels[2];
                Assert.Equal(-12.5f, meter.Value);
                Assert.True(meter.IsMuted);
                Assert.Equal(1, meter.DecimalPlaces);
                Assert.True(status.Value);
                Assert.False(status.Visible);
                Assert.Equal(4, unit.AlarmList.ActiveCriticalAlarmCount);
                Assert.Equal(777, unit.ConfigDateTime);
                Assert.True(unit.LastPollSucceeded);
                Assert.Equal(SiteConnectionState.PollConnected, site.SiteConnectionState);
                poller.Dispose();
            }
        }

        [Fact]
        public void RecordForAChannelBeyondTheUnitEndsTheResponse()
        {
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int pollPort = ((IPEndPoint)device.Client.LocalEndPoint).Port;
                var site = ArcSoloNetworkFile.Load(80, 0, "AS1000002", pollPort);
                var unit = (ArcSoloUnit)site.Units[0];
                var finished = new ManualResetEventSlim();
                var poller = new ArcSoloPoller(unit, new UdpClientAdapter(), 10000);
                poller.Finished += (s, e) => finished.Set();
                poller.Start(0);
                var from = new IPEndPoint(IPAddress.Any, 0);
                device.Client.ReceiveTimeout = 5000;
                device.Receive(ref from);

                // Meter 16 does not exist on a 16-channel unit: the status record after it is not read.
                byte[] packet = { 0x02, 2, 16, 0, 0, 10, 0, 1, 2, 0, 1, 0, 0 };
                device.Send(packet, packet.Length, from);

                Assert.True(finished.Wait(5000), "the poll did not finish");
                Assert.False(((ArcSoloStatusChannel)unit.StatusChannels[2]).Value);
                poller.Dispose();
            }
        }

        [Fact]
        public void PollConnectedSiteSendsRaiseAndMacroStartOverUdp()
        {
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int pollPort = ((IPEndPoint)device.Client.LocalEndPoint).Port;
                var site = ArcSoloNetworkFile.Load(80, 0, "AS1000003", pollPort);
                var unit = (ArcSoloUnit)site.Units[0];
                device.Client.ReceiveTimeout = 5000;
                var from = new IPEndPoint(IPAddress.Any, 0);

                site.SiteConnectionState = SiteConnectionState.PollConnected;
                site.Raise(3);
                Assert.Equal(new byte[] { 0x03, 0x78, 0x56, 0x34, 0x12, 1, 3, 0 }, device.Receive(ref from));

                // With no connection object a macro starts over UDP too.
                unit.Macros[6].Run();
                Assert.Equal(new byte[] { 0x03, 0x78, 0x56, 0x34, 0x12, 3, 6, 0 }, device.Receive(ref from));
            }
        }
    }

    /// <summary>
    /// Debian's redis-server on 127.0.0.1:6379: the one CI starts, or one started here when none answers.
    /// </summary>
    public sealed class LocalRedis : IDisposable
    {
        public const int Port = 6379;
        private readonly Process m_started;

        public LocalRedis()
        {
            if (Answers()) return;
            Assert.True(File.Exists("/usr/bin/redis-server"), "redis-server is not installed (apt-get install redis-server)");
            m_started = Process.Start(new ProcessStartInfo("/usr/bin/redis-server",
                "--port " + Port + " --bind 127.0.0.1 --save \"\" --appendonly no") { UseShellExecute = false, RedirectStandardOutput = true });
            ArcSoloNetworkFile.WaitFor(Answers, "redis-server on 127.0.0.1:" + Port);
        }

        private static bool Answers()
        {
            try
            {
                using (var tcp = new TcpClient())
                {
                    tcp.Connect(IPAddress.Loopback, Port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (m_started != null && !m_started.HasExited)
            {
                m_started.Kill();
                m_started.WaitForExit(5000);
            }
        }
    }

    /// <summary>
    /// The stand-in ARC Solo unit of stubs/ArcSoloUnit on a free port of 127.0.0.1 (users admin,
    /// password admin, and operator with none); meter 1 raises its alarm and event 4 s after it
    /// starts. Disposing it disconnects the sites it connected and forgets the networks it made.
    /// </summary>
    public sealed class ArcSoloStandIn : IDisposable
    {
        public const string Location = "Pump Station 4";
        private readonly Process m_process;
        private readonly List<ArcSoloSite> m_connected = new List<ArcSoloSite>();
        private readonly List<string> m_made = new List<string>();

        public ArcSoloStandIn()
        {
            m_process = Process.Start(new ProcessStartInfo("python3", "arcsolo_unit.py --port 0 --alarm-after 4 --user admin:admin:2 --user operator::1 --location \"" + Location + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            Port = int.Parse(m_process.StandardOutput.ReadLine().Split(':').Last());
        }

        public int Port { get; }

        /// <summary>The network, site and unit that New ARC Solo Network's wizard makes for this unit (user admin).</summary>
        public ArcSoloSite Made(string networkName)
        {
            if (SiteManager.Networks == null) SiteManager.Initialize();
            m_made.Add(networkName);
            Type wizardType = typeof(ApplicationLog).Assembly.GetType("ValreVex.AutoPilot.Wizards.ArcSoloNetworkWizard`3", true)
                .MakeGenericType(typeof(ArcSoloNetwork), typeof(ArcSoloSite), typeof(ArcSoloUnit));
            OnSta(() =>
            {
                var wizard = (Form)Activator.CreateInstance(wizardType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { "ARC Solo", new System.Drawing.Bitmap(1, 1) }, null);
                List<string> shown = RunWizard(wizard, page =>
                {
                    if (page == "wpzNetName")
                    {
                        Field<TextBox>(wizard, "txtNetworkName").Text = networkName;
                        Field<TextBox>(wizard, "txtUserName").Text = "admin";
                        Field<TextBox>(wizard, "txtPassword").Text = "admin";
                    }
                    if (page == "wpgConnection")
                    {
                        Field<TextBox>(wizard, "txtHostName").Text = "127.0.0.1";
                        Field<NumericUpDown>(wizard, "updPort").Value = Port;
                    }
                });
                Assert.False(wizard.Visible, string.Join(" | ", shown));
            });
            return (ArcSoloSite)SiteManager.Networks[networkName].Sites[0];
        }

        public ArcSoloSite Connect(ArcSoloSite site)
        {
            m_connected.Add(site);
            site.Connect(site.PrimaryConnection);
            ArcSoloNetworkFile.WaitFor(() => site.SiteConnectionState == SiteConnectionState.Connected, "the connection");
            return site;
        }

        public void Dispose()
        {
            m_connected.ForEach(site => site.Disconnect());
            if (m_made.Count > 0) Forget(m_made.ToArray());
            m_process.Kill();
            m_process.WaitForExit(5000);
            m_process.Dispose();
        }
    }

    /// <summary>An ARC Solo over HTTP, against the stand-in unit.</summary>
    public class ArcSoloHttpTests
    {
        /// <summary>
        /// Connect As on the unit's node logs in with the user name and password typed at its
        /// prompt (an administrator's); the saved settings keep their own (an operator's).
        /// </summary>
        [Fact]
        public void ConnectAsLogsInWithTheTypedCredentials()
        {
            using (var unit = new ArcSoloStandIn())
            {
                var site = ArcSoloNetworkFile.Load(unit.Port, 0, "AS1000010", 4095);
                OnSta(() => Answering(form =>
                {
                    Field<TextBox>(form, "txtUserName").Text = "admin";
                    Field<TextBox>(form, "txtPassword").Text = "admin";
                    Close(form);
                }, () => Call(Create("ValreVex.AutoPilot.Navigator.ArcSoloNode", site.Units[0]), "ConnectAs")));
                ArcSoloNetworkFile.WaitFor(() => site.SiteConnectionState == SiteConnectionState.Connected, "the connection");
                Assert.True(site.Connection.IsAdmin);
                Assert.Equal("operator", site.PrimaryConnection.Username);
                site.Disconnect();
            }
        }
    }

    /// <summary>
    /// An ARC Solo reached over Redis: the connection stops at the unit's NocLicense /
    /// ArcadiaLicense check (nothing here passes it); behind that check it reads the unit's hashes,
    /// keyed "&lt;serial&gt;:&lt;block&gt;:&lt;channel&gt;" with one field per parameter.
    /// </summary>
    public class ArcSoloRedisTests : IClassFixture<LocalRedis>
    {
        private const string Serial = "AS7700123";
        private const string KeyPrefix = "7700123:";

        private static void WithUnitHashes(Action<IDatabase> test)
        {
            using (var redis = ConnectionMultiplexer.Connect("127.0.0.1:" + LocalRedis.Port))
            {
                var db = redis.GetDatabase();
                var server = redis.GetServer("127.0.0.1", LocalRedis.Port);
                try
                {
                    test(db);
                }
                finally
                {
                    foreach (var key in server.Keys(pattern: KeyPrefix + "*"))
                    {
                        db.KeyDelete(key);
                    }
                }
            }
        }

        [Fact]
        public void ConnectingOverRedisStopsAtTheUnitLicence()
        {
            var site = ArcSoloNetworkFile.Load(LocalRedis.Port, 1, Serial, 4095);
            var result = new ManualResetEventSlim();
            SiteConnectionResultEventArgs args = null;
            site.SiteConnectionResult += (s, e) => { args = e; result.Set(); };

            site.Connect(site.PrimaryConnection);

            Assert.True(result.Wait(15000), "no connection result");
            Assert.Equal(SiteConnectionResult.Failed, args.Result);
            Assert.Equal(SiteConnectionState.NotConnected, site.SiteConnectionState);
        }

        [Fact]
        public void ChannelConfigurationAndValuesAreReadFromTheUnitHashes()
        {
            WithUnitHashes(db =>
            {
                db.HashSet(KeyPrefix + "AnalogChannelConfig:3", new[] {
                    new HashEntry("Label", "Fwd Pwr"), new HashEntry("Units", "W"),
                    new HashEntry("Value2U", BitConverter.GetBytes((short)250)) });
                db.HashSet(KeyPrefix + "StatusChannelConfig:2", new[] {
                    new HashEntry("LabelOn", "Door open"), new HashEntry("LabelOff", "Door shut") });
                db.HashSet(KeyPrefix + "CommandChannelConfig:1", new[] {
                    new HashEntry("RaiseLabel", "Start"), new HashEntry("Mode", new byte[] { 1 }) });
                db.HashSet(KeyPrefix + "MacroConfig:4", "Name", "Gen test");
                db.HashSet(KeyPrefix + "AnalogChannelData:3", "Value", BitConverter.GetBytes(12.5f));
                db.HashSet(KeyPrefix + "StatusChannelData:2", "ButtonToggleState", new byte[] { 1 });

                var site = ArcSoloNetworkFile.Load(LocalRedis.Port, 1, Serial, 4095);
                var unit = (ArcSoloUnit)site.Units[0];
                var connection = new ArcSoloRedisConnection("127.0.0.1", LocalRedis.Port, site, Serial);
                Assert.Equal(ConnectionResult.Failure, connection.Connect());

                connection.PollChannelConfig();
                var meter = (ArcSoloMeterChannel)unit.MeterChannels[3];
                var status = (ArcSoloStatusChannel)unit.StatusChannels[2];
                var command = (ArcSoloCommandChannel)unit.CommandChannels[1];
                ArcSoloNetworkFile.WaitFor(() => !connection.WaitingForResponse && unit.Macros[4].Name == "Gen test"
                    && meter.Label == "Fwd Pwr" && meter.Value2U == 250f && status.LabelOff == "Door shut"
                    && command.RaiseLabel == "Start", "the channel configuration");
                Assert.Equal("W", meter.Units);
                Assert.Equal("Door open", status.LabelOn);
                Assert.Equal(CommandMode.Momentary, command.Mode);

                connection.GetValues();
                ArcSoloNetworkFile.WaitFor(() => meter.Value == 12.5f && status.Value, "the channel values");
            });
        }
    }

    /// <summary>
    /// ARC Solo macro lines (saving a flowchart to the unit): each command is compiled to
    /// the unit's 9-byte line and read back to the text the designer shows.
    /// </summary>
    public class ArcSoloMacroTests
    {
        /// <summary>The parts of a flowchart the compiler reads; a real ActiveFlowchart needs the component licence.</summary>
        private sealed class DesignedFlowchart : IActiveFlowchart
        {
            public FlowchartObjectCollection Items { get; } = new FlowchartObjectCollection();
            public FlowchartSchedule Schedule { get; } = new FlowchartSchedule(null);
            public DateTime LastErrorTime { get; set; }
            public string LastError { get; set; } = "";
            public int ErrorRestartDelay { get; set; } = -1;
            public string ErrorNotificationList { get; set; } = "";
        }

        [Fact]
        public void FlowchartCompilesToMacroLinesThatReadBack()
        {
            var site = ArcSoloNetworkFile.Load(80, 0, "AS4005", 4095);
            var unit = (ArcSoloUnit)site.Units[0];
            unit.MacroVariableNames[1] = "Runs";
            var macro = (ArcSoloMacro)unit.Macros[0];
            var flowchart = new DesignedFlowchart();
            var start = new FlowchartStart();
            var wait = new FlowchartAction { Settings = new WaitSettings(null) { Duration = 1500 } };
            var set = new FlowchartAction { Settings = new SetMemorySettings(null) { MemoryIndex = 2, Value = 7 } };
            var end = new FlowchartEnd();
            start.PrimaryGoto = wait.UniqueId;
            wait.PrimaryGoto = set.UniqueId;
            set.PrimaryGoto = end.UniqueId;
            flowchart.Items.Add(start);
            flowchart.Items.Add(end);
            flowchart.Items.Add(set);
            flowchart.Items.Add(wait);

            // The Jet designer's ARC Solo compiler, as its editor runs it when saving to the unit.
            Type compilerType = typeof(JetCompilerBase).Assembly.GetType("ValreVex.AutoPilot.Jet.Design.ArcSolo.Compiler", true);
            var compiler = (JetCompilerBase)Activator.CreateInstance(compilerType, true);
            compilerType.GetProperty("TargetMacro").SetValue(compiler, macro);
            byte[] code = compiler.Compile(flowchart);

            Assert.Equal(27, code.Length);
            var text = new string[3];
            for (int i = 0; i < 3; i++)
            {
                var line = new byte[9];
                Buffer.BlockCopy(code, i * 9, line, 0, 9);
                text[i] = CommandFactory.Create(macro, line, i).ToString();
            }
            Assert.Equal(new[] { "1  : Wait for 00:00:01.5000000", "2  : Set memory Runs to 7", "3  : End macro" }, text);
        }

        [Fact]
        public void RaiseCommandCompilesToANineByteLineAndReadsBack()
        {
            var site = ArcSoloNetworkFile.Load(80, 0, "AS4004", 4095);
            var unit = (ArcSoloUnit)site.Units[0];
            unit.CommandChannels[2].RaiseLabel = "Start pump";
            var macro = (ArcSoloMacro)unit.Macros[0];

            IMacroCommand command = CommandFactory.Create(macro, MacroCommandType.Raise, 4);
            ((IMacroParameterValue<ushort>)command.FindParameter(ParameterType.Site)).Value = 4004;     // the unit's id: its serial number
            ((IMacroParameterValue<byte>)command.FindParameter(ParameterType.CommandChannel)).Value = 2;
            ((IMacroParameterValue<TimeSpan>)command.FindParameter(ParameterType.CommandDuration)).Value = TimeSpan.FromSeconds(1.5);
            byte[] line = command.GetBytes();

            Assert.Equal(new byte[] { 0x0C, 0xA4, 0x0F, 2, 0xDC, 0x05, 0, 0, 0 }, line);
            Assert.Equal("5  : Raise \"Start pump\" on site \"4004\" for 00:00:01.5000000",
                CommandFactory.Create(macro, line, 4).ToString());
        }

        [Fact]
        public void ShortLineIsAnInvalidMacroCommand()
        {
            var site = ArcSoloNetworkFile.Load(80, 0, "AS1000005", 4095);
            var macro = (ArcSoloMacro)((ArcSoloUnit)site.Units[0]).Macros[0];

            Assert.Throws<InvalidMacroCommandException>(() => CommandFactory.Create(macro, new byte[] { 0x0C, 0 }, 0));
        }
    }
}
