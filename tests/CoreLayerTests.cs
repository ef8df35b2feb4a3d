using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Esi;
using ValreVex.RemoteControls.Gsc.Protocol;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// The core layer's rules that connections, packets and logging rest on (ValreVex.Core, Core.IO,
    /// ArcPlus.Esi and Gsc.Protocol), reached without a licensed object.
    /// </summary>
    // Shares the static ApplicationLog.LogPath with MainProgramTests: the two must not run at once.
    [Collection("ApplicationLog")]
    public class CoreLayerTests
    {
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        // A Gsc packet as a unit sends it: header ID, address, type, sequence, size, payload, and
        // the 16-bit byte sum of all that, high byte first.
        static byte[] GscPacketBytes(byte type, params byte[] payload)
        {
            var bytes = new List<byte> { 0x7E, 0, 0x1F, 198, 85, type, 0x00, 0x01, (byte)payload.Length };
            bytes.AddRange(payload);
            int sum = bytes.Sum(b => (int)b);
            bytes.Add((byte)(sum >> 8));
            bytes.Add((byte)sum);
            return bytes.ToArray();
        }

        [Fact]
        public void GscPacketChecksumIsCheckedBeforeTheLicenceRefusesThePacket()
        {
            byte[] good = GscPacketBytes((byte)PacketType.UnitStatus, 1, 2, 3);
            Assert.Equal((ushort)((good[good.Length - 2] << 8) | good[good.Length - 1]), Packet.GetChecksum(good, good.Length - 2));

            byte[] corrupt = (byte[])good.Clone();
            corrupt[10]++;
            var bad = Assert.Throws<PacketException>(() => Packet.CreatePacket(corrupt));
            Assert.Null(bad.InnerException);
            Assert.Throws<PacketException>(() => Packet.CreatePacket(new byte[] { 0x7E, 0, 0 }));

            // A sound packet gets as far as being built, where the component licence refuses it.
            var refused = Assert.Throws<PacketException>(() => Packet.CreatePacket(good));
            Assert.IsType<LicenseException>(refused.InnerException);
        }

        [Fact]
        public void Arc16PacketChecksumIsCheckedBeforeTheLicenceRefusesThePacket()
        {
            // A value packet (type 0) from site A: header 111 000 00, checksum, five data bytes.
            var packet = new byte[] { 0xE0, 0, 0x10, 0x20, 0x30, 0x01, 0x7F };
            int checksum = 0xE0 ^ 0xAA;
            for (int i = 2; i < packet.Length; i++) checksum ^= packet[i];
            packet[1] = (byte)(checksum & 0x7F);
            Assert.Equal(packet[1], ValreVex.RemoteControls.Arc16.Protocol.Packet.GetChecksum(packet));

            var corrupt = (byte[])packet.Clone();
            corrupt[3] ^= 0x01;
            Assert.Throws<ValreVex.RemoteControls.Arc16.Protocol.BadChecksumException>(() => ValreVex.RemoteControls.Arc16.Protocol.Packet.CreatePacket(corrupt));
            var wrongHeader = (byte[])packet.Clone();
            wrongHeader[0] = 0x20;
            Assert.Throws<ValreVex.RemoteControls.Arc16.Protocol.InvalidPacketSizeException>(() => ValreVex.RemoteControls.Arc16.Protocol.Packet.CreatePacket(wrongHeader));

            Assert.Throws<LicenseException>(() => ValreVex.RemoteControls.Arc16.Protocol.Packet.CreatePacket(packet));
        }

        [Fact]
        public void GscStreamIsCutIntoStandardAndRealTimePackets()
        {
            var assembler = new ValreVex.RemoteControls.Gsc.IO.PacketAssembler();
            var standard = new List<byte[]>();
            var realTime = new List<RealTimeUpdate>();
            var garbage = new List<byte[]>();
            assembler.PacketAssembled += (s, e) => standard.Add(e.GetBuffer());
            assembler.RealTimePacketAssembled += (s, e) => realTime.Add(new RealTimeUpdate(e.GetBuffer()));
            assembler.BadPacketReceived += (s, e) => garbage.Add(e.GetBuffer());

            byte[] packet = GscPacketBytes((byte)PacketType.Command, 9, 8);
            // Start byte, 3 ports of which 1 is a status port, unit 4, first meter channel 2,
            // meters 0x0102 and 0x0A0B, status bits 0x8001, checksum.
            var update = new List<byte> { 142, 0x13, 4, 2, 0x01, 0x02, 0x0A, 0x0B, 0x80, 0x01 };
            int sum = update.Sum(b => (int)b);
            update.Add((byte)(sum >> 8));
            update.Add((byte)sum);

            byte[] stream = new byte[] { 0x55 }.Concat(packet).Concat(update).ToArray();
            // Bytes arrive in pieces that split both packets.
            assembler.ReadData(stream.Take(5).ToArray());
            assembler.ReadData(stream.Skip(5).Take(12).ToArray());
            assembler.ReadData(stream.Skip(17).ToArray());

            Assert.Single(garbage);
            Assert.Equal(new byte[] { 0x55 }, garbage[0]);
            Assert.Single(standard);
            Assert.Equal(packet, standard[0]);
            Assert.Single(realTime);
            Assert.Equal(4, realTime[0].UnitNumber);
            Assert.Equal(new[] { 2, 3 }, realTime[0].MeterValues.Select(v => v.ChannelNumber));
            Assert.Equal(new ushort[] { 0x0102, 0x0A0B }, realTime[0].MeterValues.Select(v => v.RawMeterValue));
            Assert.Equal(StatusChannelValue.Low, realTime[0].StatusValues[0]);
            Assert.Equal(StatusChannelValue.High, realTime[0].StatusValues[1]);
            Assert.Equal(StatusChannelValue.Low, realTime[0].StatusValues[15]);

            update[6]++;
            Assert.Throws<PacketException>(() => new RealTimeUpdate(update.ToArray()));
        }

        [Fact]
        public void CaptureKeepsEachChannelThroughItsBigEndianLayout()
        {
            var source = new byte[Capture.Size];
            new TimeF(new DateTime(2020, 5, 6, 7, 8, 9)).GetBytes().CopyTo(source, 0);
            source[6] = 0x00; source[7] = 0x05;     // status bits: channels 0 and 2 low
            source[8] = 0x80; source[9] = 0x00;     // relay bits: channel 15 in state B
            source[10] = 0x12; source[11] = 0x34;   // meter of channel 0
            source[42] = 0x00; source[43] = 0x02;   // status muted: channel 1
            source[44] = 0x00; source[45] = 0x01;   // meter muted: channel 0

            var capture = new Capture(source, 0);

            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), capture.Timestamp);
            Assert.Equal(16, capture.Values.Count);
            Assert.Equal(0x1234, capture.Values[0].RawMeterValue);
            Assert.Equal(StatusChannelValue.Low, capture.Values[0].StatusValue);
            Assert.Equal(StatusChannelValue.High, capture.Values[1].StatusValue);
            Assert.Equal(StatusChannelValue.Low, capture.Values[2].StatusValue);
            Assert.Equal(RelayState.B, capture.Values[15].RelayState);
            Assert.Equal(RelayState.A, capture.Values[0].RelayState);
            Assert.True(capture.Values[1].StatusMuted);
            Assert.False(capture.Values[0].StatusMuted);
            Assert.True(capture.Values[0].MeterMuted);
            Assert.Equal(source, capture.GetBytes());
        }

        [Fact]
        public void BlockNamesAreCutAndPaddedToTheirField()
        {
            var item = new BlockDirectoryItem("ALARMS", new DateTime(2021, 1, 2, 3, 4, 5), 0x0102);
            byte[] bytes = item.GetBytes();

            Assert.Equal(new byte[] { (byte)'A', (byte)'L', (byte)'A' }, bytes.Take(3));
            Assert.Equal(new byte[] { 0x01, 0x02 }, bytes.Skip(9));

            var shortName = new BlockDirectoryItem("M", DateTime.MinValue, 7).GetBytes();
            Assert.Equal(new byte[] { (byte)'M', 0, 0 }, shortName.Take(3));

            var read = new BlockDirectoryItem(bytes, 0);
            Assert.Equal("ALA", read.BlockName);
            Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), read.ModifiedTime);
            Assert.Equal(0x0102, read.BlockSize);
            Assert.Equal("M", new BlockDirectoryItem(shortName, 0).BlockName);
        }

        [Fact]
        public void TcpProcessorMovesBytesBothWaysAndReportsTheLoss()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var processor = new TcpProcessor { HostName = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
                var received = new List<byte>();
                var gotData = new ManualResetEventSlim();
                var lost = new ManualResetEventSlim();
                processor.DataReceived += (s, e) => { lock (received) { received.AddRange(e.GetData()); if (received.Count >= 3) gotData.Set(); } };
                processor.ConnectionLost += (s, e) => lost.Set();

                Assert.Equal(ConnectionResult.Connected, processor.Connect());
                using (TcpClient remote = listener.AcceptTcpClient())
                {
                    NetworkStream stream = remote.GetStream();
                    processor.Write(new byte[] { 0, 1, 2, 3, 4 }, 1, 3);
                    var buffer = new byte[3];
                    int read = 0;
                    stream.ReadTimeout = 5000;
                    while (read < 3) read += stream.Read(buffer, read, 3 - read);
                    Assert.Equal(new byte[] { 1, 2, 3 }, buffer);

                    stream.Write(new byte[] { 7, 8, 9 }, 0, 3);
                    Assert.True(gotData.Wait(Wait));
                    Assert.Equal(new byte[] { 7, 8, 9 }, received);
                }
                Assert.True(lost.Wait(Wait));
                processor.Dispose();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void TcpProcessorReportsWhyItCouldNotConnect()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var lost = false;
            var processor = new TcpProcessor { HostName = "127.0.0.1", Port = closedPort };
            processor.ConnectionLost += (s, e) => lost = true;
            ConnectionResult refused = processor.Connect();
            Assert.Equal(ConnectionResult.Refused, refused);
            Assert.Equal("The connection was refused by the remote site", ConnectionResultMessage.GetStatusMessage(refused));
            Assert.False(lost);

            Assert.Equal(ConnectionResult.InvalidHostName, new TcpProcessor { HostName = "", Port = 80 }.Connect());
            Assert.Equal(ConnectionResult.InvalidPortNumber, new TcpProcessor { HostName = "127.0.0.1", Port = 0 }.Connect());
        }

        [Fact]
        public void UdpProcessorExchangesDatagramsWithItsHost()
        {
            using (var remote = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var processor = new UdpProcessor { HostName = "127.0.0.1", Port = ((IPEndPoint)remote.Client.LocalEndPoint).Port };
                byte[] received = null;
                var gotData = new ManualResetEventSlim();
                processor.DataReceived += (s, e) => { received = e.GetData(); gotData.Set(); };

                Assert.Equal(ConnectionResult.Connected, processor.Connect());
                processor.Write(new byte[] { 5, 6 });
                remote.Client.ReceiveTimeout = 5000;
                IPEndPoint from = null;
                Assert.Equal(new byte[] { 5, 6 }, remote.Receive(ref from));

                remote.Send(new byte[] { 1, 2, 3 }, 3, from);
                Assert.True(gotData.Wait(Wait));
                Assert.Equal(new byte[] { 1, 2, 3 }, received);
                processor.Dispose();
            }
        }

        [Fact]
        public void EveryConnectionResultHasItsText()
        {
            foreach (ConnectionResult result in Enum.GetValues(typeof(ConnectionResult)))
            {
                Assert.False(string.IsNullOrEmpty(ConnectionResultMessage.GetStatusMessage(result)));
            }
            // The names some connections use share the text of the result they stand for.
            Assert.Equal("Connected", ConnectionResultMessage.GetStatusMessage(ConnectionResult.Success));
            Assert.Equal("Network timeout", ConnectionResultMessage.GetStatusMessage(ConnectionResult.Timeout));
        }

        [Fact]
        public void ListeningOnAModemThatIsNotThereFails()
        {
            var ex = Assert.Throws<IOException>(() => new ModemListener("No such modem", 2, "ATZ"));
            Assert.Equal("Modem not found", ex.Message);
            Assert.DoesNotContain("No such modem", ModemProcessor.GetModemNames());
        }

        [Fact]
        public void ApplicationLogKeepsEachEntryAndAnnouncesIt()
        {
            string path = Path.Combine(Path.GetTempPath(), "CoreLayerTests-" + Guid.NewGuid() + ".xml");
            ApplicationLog.LogPath = path;
            var announced = new List<IApplicationEvent>();
            var done = new ManualResetEventSlim();
            string[] mine = { "Unable to poll.", "AutoPilot Started." };
            EventHandler<ApplicationEventEventArgs> handler = (s, e) =>
            {
                lock (announced)
                {
                    if (mine.Contains(e.ApplicationEvent.Message)) announced.Add(e.ApplicationEvent);
                    if (announced.Count == 2) done.Set();
                }
            };
            ApplicationLog.NewApplicationEvent += handler;
            try
            {
                ApplicationLog.WriteEntry(new InvalidOperationException("boom"), "Unable to poll.");
                ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "{0} Started.", "AutoPilot");
                Assert.True(done.Wait(Wait));

                IApplicationEvent error = announced.Single(a => a.EntryType == EventLogEntryType.Error);
                Assert.Equal("Unable to poll.", error.Message);
                Assert.Contains("boom", error.ReadExtendedDataAsString());

                IList<IApplicationEvent> stored = ApplicationLog.ReadEvents();
                Assert.Contains(stored, a => a.Message == "AutoPilot Started." && a.EntryType == EventLogEntryType.Information && !a.HasExtendedData);
                Assert.Contains(stored, a => a.Message == "Unable to poll." && a.EntryType == EventLogEntryType.Error && a.ReadExtendedDataAsString().Contains("boom"));
            }
            finally
            {
                ApplicationLog.NewApplicationEvent -= handler;
                File.Delete(path);
            }
        }

        [Fact]
        public void PidValidatorLogReadsBackTheEntriesItWrote()
        {
            string path = Path.Combine(Path.GetTempPath(), "CoreLayerTests-" + Guid.NewGuid() + ".txt");
            PidValidatorLog.LogPath = path;
            var written = new ManualResetEventSlim();
            EventHandler handler = (s, e) => written.Set();
            PidValidatorLog.NewPidCorruptionEvent += handler;
            try
            {
                PidValidatorLog.WriteEntry(EventLogEntryType.Warning, "Corrupt data from an ARC Plus cleaned Pid: 3:4:5 = 01-2C");
                Assert.True(written.Wait(Wait));
                IApplicationEvent read = Assert.Single(PidValidatorLog.ReadEvents());
                Assert.Equal("Corrupt data from an ARC Plus cleaned Pid: 3:4:5 = 01-2C", read.Message);
            }
            finally
            {
                PidValidatorLog.NewPidCorruptionEvent -= handler;
                PidValidatorLog.LogPath = null;
                File.Delete(path);
            }
        }

        [Fact]
        public void GenericBitConverterRefusesTypesItCannotConvert()
        {
            Assert.Equal(-12345, GenericBitConverter.GetValue<int>(GenericBitConverter.GetBytes(-12345)));
            Assert.Throws<UnsupportedTypeException>(() => GenericBitConverter.GetBytes(1.5m));
            Assert.Throws<UnsupportedTypeException>(() => GenericBitConverter.GetValue<decimal>(new byte[16]));
        }

        /// <summary>
        /// Settings and networks are saved where the temp folder is on another volume than the
        /// user's files (/dev/shm is a tmpfs here, apart from the temp folder's disk).
        /// </summary>
        [Fact]
        public void XmlFileIsSavedOnAnotherVolumeThanTheTempFolder()
        {
            string dir = Path.Combine("/dev/shm", "CoreLayerTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string path = Path.Combine(dir, "NetworkDevices.xml");
                using (var writer = new BufferedXmlWriter())
                {
                    writer.WriteElementString("Devices", "Router1");
                    writer.Save(path);
                }
                Assert.Contains("Router1", File.ReadAllText(path));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SpokenPhrasesBecomeVocabularyIndexes()
        {
            string path = Path.Combine(Path.GetTempPath(), "CoreLayerTests-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path,
                "<Words>" +
                "<Word><Index>3</Index><Type>WORD</Type><Text>MINUS</Text></Word>" +
                "<Word><Index>5</Index><Type>WORD</Type><Text>FIVE</Text></Word>" +
                "<Word><Index>6</Index><Type>WORD</Type><Text>HUNDRED</Text></Word>" +
                "<Word><Index>8</Index><Type>WORD</Type><Text>ALARM</Text></Word>" +
                "<Word><Index>9</Index><Type>HELP</Type><Text>HELP TEXT</Text></Word>" +
                "</Words>");
            try
            {
                EsiParser parser = EsiParser.Instance;
                parser.ReadVocabularyFile(path);

                EsiPhrase phrase = parser.Parse("alarm -500", 6);
                Assert.Equal(new[] { 8, 3, 5, 6, EsiPhrase.NoWord, EsiPhrase.NoWord }, phrase.ToInt32Array());
                Assert.Equal("ALARM MINUS FIVE HUNDRED", parser.GetPhrase(phrase));

                Assert.Throws<PhraseLengthException>(() => parser.Parse("alarm alarm alarm", 2));
                Assert.Throws<InvalidWordException>(() => parser.Parse("help text", 4));
            }
            finally
            {
                File.Delete(path);
            }
        }
            [Fact]
        public void VirtualChannelDefinitionsEncodeToTheUnitsTokensAndBack()
        {
            byte[] buffer;
            string error;
            Assert.True(ValreVex.RemoteControls.ArcPlus.VirtualChannels.Parser.Parse("(m5+2.5)*s3", out buffer, out error), error);
            Assert.Equal(ValreVex.RemoteControls.ArcPlus.VirtualChannels.Parser.VirtualChannelBufferLength, buffer.Length);

            string text = ValreVex.RemoteControls.ArcPlus.VirtualChannels.Parser.GetString(buffer);
            byte[] again;
            Assert.True(ValreVex.RemoteControls.ArcPlus.VirtualChannels.Parser.Parse(text, out again, out error), error);
            Assert.Equal(buffer, again);

            Assert.False(ValreVex.RemoteControls.ArcPlus.VirtualChannels.Parser.Parse("(M5 + 2", out again, out error));
            Assert.Null(again);
            Assert.False(string.IsNullOrEmpty(error));
            Assert.False(ValreVex.RemoteControls.ArcPlus.VirtualChannels.Parser.Parse("M5 + FOO", out again, out error));
            Assert.Contains("FOO", error);
        }

        [Fact]
        public void PlusXPacketsRunUpToTheLicence()
        {
            Assert.Null(ValreVex.RemoteControls.ArcPlus.PlusX.Packet.CreatePacket(new byte[] { (byte)'Z', 1, 2 }));
            var refused = Assert.Throws<PacketException>(() => ValreVex.RemoteControls.ArcPlus.PlusX.Packet.CreatePacket(new byte[] { (byte)'S', 0, 0, 0 }));
            Exception cause = refused.InnerException;
            while (cause is System.Reflection.TargetInvocationException) cause = cause.InnerException;
            Assert.IsType<LicenseException>(cause);
        }

        // The shared Redis connection is kept per host and port: a second port of the same host
        // gets a connection to that port, not the first port's.
        [Fact]
        public void RedisConnectionOfAnotherPortOfTheSameHostGoesToThatPort()
        {
            // Two ports where nothing listens.
            var listeners = new[] { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
            Array.ForEach(listeners, l => l.Start());
            int[] ports = listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
            Array.ForEach(listeners, l => l.Stop());

            Assert.Equal(ports[0], ((IPEndPoint)RedisDictionary.Get("127.0.0.1", ports[0]).GetEndPoints().Single()).Port);
            Assert.Equal(ports[1], ((IPEndPoint)RedisDictionary.Get("127.0.0.1", ports[1]).GetEndPoints().Single()).Port);
        }
    }
}
