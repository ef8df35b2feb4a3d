using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;
using AlarmType = ValreVex.RemoteControls.Gsc.Protocol.AlarmType;
using MeterLimit = ValreVex.RemoteControls.Gsc.Protocol.MeterLimit;
using SiteConnectionState = ValreVex.RemoteControls.ObjectModel.SiteConnectionState;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// The GSC configuration files as a connected site keeps them (sync configuration and
    /// alarms): the on-disk cache of each unit's blocks and the alarm queue a unit sends.
    /// Neither needs a licensed object.
    /// </summary>
    // The program's start (MainProgramTests) points the static CacheManager at the user's cache
    // folder: the two must not run at once.
    [Collection("ApplicationLog")]
    public class GscConfigurationCacheTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "gsc-cache-" + Guid.NewGuid().ToString("N"));
        private readonly GscAlias m_alias = new GscAlias(UnitType.GX128, 0x123456);
        private static readonly DateTime Modified = new DateTime(2021, 3, 4, 5, 6, 7);

        public GscConfigurationCacheTests()
        {
            CacheManager.Initialize(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void CachedBlockIsUsedOnlyForTheModificationTimeTheUnitReports()
        {
            CacheManager.Update(m_alias, new SiteUnitName("Plant", "Pump house"), Modified);

            var cached = Assert.IsType<SiteUnitName>(CacheManager.Read(m_alias, SetFileName.UnitName, Modified));
            Assert.Equal("Plant", cached.SiteName);
            Assert.Equal("Pump house", cached.UnitName);
            // A newer block on the unit, or another unit, means a download.
            Assert.Null(CacheManager.Read(m_alias, SetFileName.UnitName, Modified.AddSeconds(1)));
            Assert.Null(CacheManager.Read(new GscAlias(UnitType.GX128, 0x123457), SetFileName.UnitName, Modified));
        }

        [Fact]
        public void DamagedCacheFileIsDownloadedAgainInsteadOfRead()
        {
            CacheManager.Update(m_alias, new SiteUnitName("Plant", "Pump house"), Modified);
            string file = Assert.Single(Directory.GetFiles(m_dir));
            // Cut the block short: timestamp and length stay, the names are gone.
            File.WriteAllBytes(file, File.ReadAllBytes(file).Take(TimeF.Size + 4 + 5).ToArray());

            Assert.Null(CacheManager.Read(m_alias, SetFileName.UnitName, Modified));
        }

        [Fact]
        public void SiteFileKeepsTheSiteItsUnitsAndTheirCachedConfiguration()
        {
            var text = new StringBuilder();
            using (var site = new GscSite())
            {
                site.NetworkName = "Plant";
                site.LoggingMethod = LoggingMethod.DownloadCaptures;
                site.PrimaryConnection = new ConnectionSettings("secret", "127.0.0.1", 4001);
                site.BackupConnection = new ConnectionSettings("secret", "Modem 1", "ATZ", "5551234");
                var unit = new GscUnit(site, 2, m_alias);
                unit.BlockDirectoryListing.Add(new BlockDirectoryItem("S01", Modified, 40));
                site.Units.Add(unit);
                using (var writer = XmlWriter.Create(text))
                {
                    site.Save(writer);
                }
            }
            // The unit's name block was cached when it was downloaded at the listed time.
            CacheManager.Update(m_alias, new SiteUnitName("Plant", "Pump house"), Modified);

            var xml = new XPathDocument(new StringReader(text.ToString())).CreateNavigator().SelectSingleNode("Site");
            using (var read = new GscSite(xml))
            {
                Assert.Equal("Plant", read.NetworkName);
                Assert.Equal(LoggingMethod.Captures, read.LoggingMethod);
                Assert.Equal(ConnectionMethod.Tcp, read.PrimaryConnection.Method);
                Assert.Equal("127.0.0.1", read.PrimaryConnection.HostName);
                Assert.Equal(4001, read.PrimaryConnection.Port);
                Assert.Equal(ConnectionMethod.Dialup, read.BackupConnection.Method);
                Assert.Equal("5551234", read.BackupConnection.PhoneNumber);
                var unit = Assert.IsType<GscUnit>(Assert.Single(read.Units));
                Assert.Equal(2, unit.UnitNumber);
                Assert.Equal(m_alias.Value, unit.Alias.Value);
                Assert.Equal("Pump house", unit.UnitName);
            }
        }
    }

    /// <summary>
    /// Connecting a GSC site builds the connection its settings name, where the component
    /// licence refuses it.
    /// </summary>
    public class GscConnectionTests
    {
        [Fact]
        public void TcpConnectionIsRefusedByTheComponentLicence()
        {
            using (var site = new GscSite())
            {
                Assert.Throws<System.ComponentModel.LicenseException>(() => site.Connect("secret", "127.0.0.1", 4001));

                Assert.NotEqual(SiteConnectionState.Connecting, site.SiteConnectionState);
                Assert.Null(site.Connection);
            }
        }
    }

    public class GscAlarmQueueTests
    {
        private static byte[] Record(DateTime time, AlarmType type, int channel, int condition, string message)
        {
            var record = new byte[ValreVex.RemoteControls.Gsc.Protocol.Alarm.Size];
            new TimeF(time).GetBytes().CopyTo(record, 0);
            record[TimeF.Size] = (byte)type;
            record[TimeF.Size + 1] = (byte)channel;
            record[TimeF.Size + 2] = (byte)condition;
            Encoding.ASCII.GetBytes(message).CopyTo(record, TimeF.Size + 3);
            return record;
        }

        private static byte[] Join(params byte[][] records)
        {
            var all = new byte[records.Length * ValreVex.RemoteControls.Gsc.Protocol.Alarm.Size];
            for (int i = 0; i < records.Length; i++)
            {
                records[i].CopyTo(all, i * records[i].Length);
            }
            return all;
        }

        [Fact]
        public void AlarmQueueGivesEachRecordItsKindChannelAndMessage()
        {
            var time = new DateTime(2022, 11, 30, 23, 59, 58);
            byte[] queue = Join(
                Record(time, AlarmType.Meter, 3, (int)MeterLimit.SecondUpperLimit, "Tank high"),
                Record(time.AddMinutes(1), AlarmType.Status, 7, (int)StatusChannelValue.Low, "Door open"),
                Record(time.AddMinutes(2), AlarmType.System, 0, 0, "Power fail"));

            var file = Assert.IsType<AlarmQueue>(SetFile.CreateSetFile(SetFileName.AlarmQueue, queue));

            Assert.Equal(3, file.Alarms.Length);
            var meter = Assert.IsType<MeterAlarm>(file.Alarms[0]);
            Assert.Equal(MeterLimit.SecondUpperLimit, meter.Limit);
            Assert.Equal(3, meter.ChannelNumber);
            Assert.Equal("Tank high", meter.Message);
            Assert.Equal(time, meter.Timestamp);
            var status = Assert.IsType<StatusAlarm>(file.Alarms[1]);
            Assert.Equal(StatusChannelValue.Low, status.StatusValue);
            Assert.Equal(7, status.ChannelNumber);
            // The message-only alarm that GscAlarm files as a user alarm.
            Assert.Equal(AlarmType.UserAlarm, file.Alarms[2].AlarmType);
            Assert.Equal("Power fail", file.Alarms[2].Message);
        }

        [Fact]
        public void DamagedAlarmQueueIsRefusedAsACorruptSetFile()
        {
            byte[] good = Record(DateTime.Now.Date, AlarmType.Meter, 1, 1, "x");
            byte[] unknownKind = Record(DateTime.Now.Date, (AlarmType)9, 1, 1, "x");

            Assert.Empty(((AlarmQueue)SetFile.CreateSetFile(SetFileName.AlarmQueue, new byte[0])).Alarms);
            Assert.IsType<DataMisalignedException>(Assert.Throws<CorruptSetFileException>(
                () => SetFile.CreateSetFile(SetFileName.AlarmQueue, good.Take(good.Length - 1).ToArray())).InnerException);
            Assert.IsType<ValreVex.Core.PacketException>(Assert.Throws<CorruptSetFileException>(
                () => SetFile.CreateSetFile(SetFileName.AlarmQueue, Join(good, unknownKind))).InnerException);
        }
    }
}
