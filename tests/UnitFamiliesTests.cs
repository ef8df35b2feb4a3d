using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using nsoftware.IPWorksSNMP;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Snmp;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// GSC configuration files as the unit sends and takes them (sync configuration):
    /// the macros file keeps each macro's name and tokens and a compressed block of the sources.
    /// </summary>
    public class GscConfigurationFileTests
    {
        private static Macros TwoMacros(string secondSource)
        {
            var macros = new Macros();
            macros.MacroItems[0].MacroName = "Pump";
            macros.MacroItems[0].Tokens = new byte[] { 0x10, 0x20, 0x30 };
            macros.MacroItems[0].Source = "IF M1 > 20 THEN R1 ON";
            macros.MacroItems[5].MacroName = "Heat";
            macros.MacroItems[5].Tokens = new byte[] { 0x41 };
            macros.MacroItems[5].Source = secondSource;
            return macros;
        }

        [Fact]
        public void MacrosFileIsReadBackWithNamesTokensAndSources()
        {
            byte[] file = TwoMacros("IF M2 < 5 THEN R2 ON").GetBytes();

            var read = new Macros(file);

            Assert.Equal("Pump", read.MacroItems[0].MacroName);
            Assert.Equal(new byte[] { 0x10, 0x20, 0x30 }, read.MacroItems[0].Tokens);
            Assert.Equal("IF M1 > 20 THEN R1 ON", read.MacroItems[0].Source);
            Assert.Equal("Heat", read.MacroItems[5].MacroName);
            Assert.Equal("IF M2 < 5 THEN R2 ON", read.MacroItems[5].Source);
            Assert.Empty(read.MacroItems[1].Tokens);
            Assert.Equal("", read.MacroItems[1].Source);
        }

        [Fact]
        public void MacroSourceWithCharactersBeyondAsciiKeepsItsLength()
        {
            var read = new Macros(TwoMacros("Température > 30°C").GetBytes());

            Assert.Equal("Température > 30°C", read.MacroItems[5].Source);
        }

        [Fact]
        public void MacrosFileWithoutTokensHasNoSourceBlock()
        {
            byte[] file = new Macros().GetBytes();

            Assert.Equal(Macro.MacroCount * 2, file.Length);
            Assert.All(new Macros(file).MacroItems, m => Assert.Empty(m.Tokens));
        }

        [Fact]
        public void DialoutFileHoldsFivePhoneNumbersAndTheModemString()
        {
            // 2 flag bytes, 5 phone records of 55 bytes (48-byte number, mode, attempts, when,
            // start and end hour and minute), then the 40-byte modem initialization string.
            var file = new byte[2 + 5 * 55 + 40];
            file[0] = 1;
            Encoding.ASCII.GetBytes("5551234").CopyTo(file, 2 + 55);
            file[2 + 55 + 49] = 3;
            Encoding.ASCII.GetBytes("ATZ").CopyTo(file, 2 + 5 * 55);

            var dialout = new Dialout(file);

            Assert.True(dialout.LineIsDirect);
            Assert.False(dialout.ToneDialing);
            Assert.Equal(5, dialout.PhoneNumbers.Length);
            Assert.Equal("5551234", dialout.PhoneNumbers[1].PhoneNumber);
            Assert.Equal(3, dialout.PhoneNumbers[1].Attempts);
            Assert.Equal("ATZ", dialout.InitializationString);
            Assert.Equal(file, dialout.GetBytes());
        }

        [Fact]
        public void MacrosFileWithDamagedSourceBlockIsRefused()
        {
            byte[] file = TwoMacros("x").GetBytes();
            int tokenBytes = 0;
            foreach (Macro m in new Macros(file).MacroItems)
            {
                tokenBytes += m.GetSize();
            }
            // Overwrite the compressed block that follows the token records.
            for (int i = tokenBytes; i < file.Length; i++)
            {
                file[i] = 0x55;
            }

            Assert.Throws<FormatException>(() => new Macros(file));
        }
    }

    /// <summary>
    /// Network devices: the SNMP manager reads values from an agent, Debian's snmpd on
    /// 127.0.0.1:16161 with tests/snmpd.conf (.ci/test.sh starts it; the fixture starts it when
    /// nothing answers there).
    /// </summary>
    public class SnmpAgentFixture : IDisposable
    {
        public const int Port = 16161;
        private System.Diagnostics.Process m_started;
        private string m_dir;

        public SnmpAgentFixture()
        {
            NetworkManager.Instance.Initialize(new SnmpNetwork());
            if (Answers() || !System.IO.File.Exists("/usr/sbin/snmpd"))
            {
                return;
            }
            m_dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "valrevex-snmpd-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(m_dir);
            string conf = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snmpd.conf");
            var start = new System.Diagnostics.ProcessStartInfo("/usr/sbin/snmpd", "-f -C -c \"" + conf + "\" -Lf /dev/null")
            {
                UseShellExecute = false,
            };
            start.EnvironmentVariables["SNMP_PERSISTENT_DIR"] = m_dir;
            m_started = System.Diagnostics.Process.Start(start);
            for (int i = 0; i < 50 && !Answers(); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        private static bool Answers()
        {
            object value = NetworkManager.Instance.ReadOidValue(IPAddress.Loopback, Port,
                "1.3.6.1.2.1.1.6.0", "public", SnmpmgrSNMPVersions.snmpverV2c, "", "");
            return !(value is string);
        }

        public void Dispose()
        {
            NetworkManager.Instance.Stop();
            if (m_started != null && !m_started.HasExited)
            {
                m_started.Kill();
                m_started.WaitForExit();
            }
        }
    }

    public class SnmpDeviceTests : IClassFixture<SnmpAgentFixture>
    {
        private static object Read(string oid, string community, SnmpmgrSNMPVersions version, string user = "", string password = "")
        {
            return NetworkManager.Instance.ReadOidValue(IPAddress.Loopback, SnmpAgentFixture.Port, oid, community, version, user, password);
        }

        [Fact]
        public void ReadOidValueGivesTheAgentsValue()
        {
            var value = (SNMPObject)Read("1.3.6.1.2.1.1.6.0", "public", SnmpmgrSNMPVersions.snmpverV2c);

            Assert.Equal("1.3.6.1.2.1.1.6.0", value.Oid);
            Assert.Equal("Test rack 7", value.Value);
        }

        [Fact]
        public void ReadOidValueOverSnmpV3AuthenticatesTheUser()
        {
            var value = (SNMPObject)Read("1.3.6.1.2.1.1.4.0", "", SnmpmgrSNMPVersions.snmpverV3, "apuser", "appassword123");

            Assert.Equal("ops@localhost", value.Value);
        }

        [Fact]
        public void ReadOidValueGivesErrorWhenTheAgentDoesNotAnswer()
        {
            Assert.Equal("<Error>", Read("1.3.6.1.2.1.1.6.0", "not-the-community", SnmpmgrSNMPVersions.snmpverV2c));
        }

        [Fact]
        public void PollingPutsTheAgentsValuesInTheUnitsChannels()
        {
            var site = new SnmpSite();
            var unit = new SnmpUnit(site)
            {
                IPAddress = IPAddress.Loopback,
                Port = SnmpAgentFixture.Port,
                CommunityString = "public",
                SnmpVersion = SnmpmgrSNMPVersions.snmpverV2c,
                PingRate = 0,
            };
            var location = new SnmpStringChannel(unit) { ChannelNumber = 1, Oid = "1.3.6.1.2.1.1.6.0", PollingRate = TimeSpan.Zero };
            var upTime = new SnmpMeterChannel(unit) { ChannelNumber = 1, Oid = "1.3.6.1.2.1.1.3.0", PollingRate = TimeSpan.Zero, Multiplier = 0.01f };
            unit.StringChannels.Add(location);
            unit.MeterChannels.Add(upTime);
            site.Units.Add(unit);
            NetworkManager.Instance.MyNetwork.Sites.Add(site);
            try
            {
                for (int i = 0; i < 50 && !(location.Value == "Test rack 7" && upTime.Online); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }

                Assert.Equal("Test rack 7", location.Value);
                Assert.True(upTime.Online);
                Assert.True(upTime.Value > 0);
            }
            finally
            {
                NetworkManager.Instance.MyNetwork.Sites.Remove(site);
            }
        }

        [Fact]
        public void AMissedPingKeepsTheChannelsValues()
        {
            var unit = new SnmpUnit(new SnmpSite());
            var status = new SnmpStatusChannel(unit) { OnString = "1" };
            var meter = new SnmpMeterChannel(unit) { ChannelNumber = 1, Multiplier = 0.5f };
            unit.StatusChannels.Add(status);
            unit.MeterChannels.Add(meter);
            status.SetValue("1", true);
            meter.SetValue("300", true);

            unit.RegisterPingResponse(SnmpUnit.NoResponsePing);

            Assert.True(status.Value);
            Assert.False(status.Online);
            Assert.Equal(150f, meter.Value);
            Assert.False(meter.Online);
        }

        [Fact]
        public void OpaqueFloatChannelTakesTheBitsOfANegativeFloat()
        {
            var channel = new SnmpMeterChannel(new SnmpUnit(new SnmpSite())) { OpaqueFloat = true };
            // The manager hands on an INTEGER as its signed text; 0xBF800000 is -1.0.
            channel.SetValue("-1082130432", true);
            Assert.Equal(-1.0f, channel.Value);
        }
    }

    /// <summary>
    /// Framing of the bytes GSC and ARC-16 units send (connections and the traffic
    /// monitor): the assemblers cut packets out of the stream before any packet object (and its
    /// licence) is made.
    /// </summary>
    public class PacketFramingTests
    {
        private static List<byte[]> Collect(ValreVex.Core.IO.PacketAssemblerBase assembler, bool bad)
        {
            var seen = new List<byte[]>();
            if (bad)
            {
                assembler.BadPacketReceived += (s, e) => seen.Add(e.GetBuffer());
            }
            else
            {
                assembler.PacketAssembled += (s, e) => seen.Add(e.GetBuffer());
            }
            return seen;
        }

        [Fact]
        public void GscPacketIsCutAtTheLengthItsSizeByteGivesAcrossReads()
        {
            // Header 0x7E, address, type, sequence, size 2 at index 8; 2 payload and 2 checksum bytes.
            byte[] packet = { 0x7E, 0, 0x1F, 198, 85, 0x0C, 0, 1, 2, 0xAA, 0xBB, 0x03, 0x1C };
            var assembler = new ValreVex.RemoteControls.Gsc.IO.PacketAssembler();
            var packets = Collect(assembler, false);

            assembler.ReadData(new byte[] { 0x00 });
            assembler.ReadData(packet.Take(5).ToArray());
            assembler.ReadData(packet.Skip(5).Concat(new byte[] { 0x7E }).ToArray());

            Assert.Single(packets);
            Assert.Equal(packet, packets[0]);
            Assert.Equal(1, assembler.GarbageBytes);
        }

        [Fact]
        public void GscRealTimePacketTakesItsLengthFromTheChannelCount()
        {
            var assembler = new ValreVex.RemoteControls.Gsc.IO.PacketAssembler();
            var realTime = new List<byte[]>();
            assembler.RealTimePacketAssembled += (s, e) => realTime.Add(e.GetBuffer());
            var bad = Collect(assembler, true);

            // Low nibble 3: 3 * 2 + 6 = 12 bytes. Low nibble 6 would give 18, above the limit of 16.
            assembler.ReadData(new byte[] { 142, 0x03, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            assembler.ReadData(new byte[] { 142, 0x06 });

            Assert.Single(realTime);
            Assert.Equal(12, realTime[0].Length);
            Assert.Single(bad);
            Assert.Equal(new byte[] { 142, 0x06 }, bad[0]);
        }

        [Fact]
        public void Arc16PacketTakesTheSizeOfItsTypeAndJunkIsReported()
        {
            var assembler = new ValreVex.RemoteControls.Arc16.IO.PacketAssembler();
            var packets = Collect(assembler, false);
            var bad = Collect(assembler, true);

            // Format bits 111 and type bits 000 (value packet, 7 bytes); 0x12 is not a packet start.
            assembler.ReadData(new byte[] { 0x12, 0xE1, 1, 2, 3, 4, 5 });
            assembler.ReadData(new byte[] { 6 });

            Assert.Single(packets);
            Assert.Equal(new byte[] { 0xE1, 1, 2, 3, 4, 5, 6 }, packets[0]);
            Assert.Single(bad);
            Assert.Equal(new byte[] { 0x12 }, bad[0]);
        }
    }
}
