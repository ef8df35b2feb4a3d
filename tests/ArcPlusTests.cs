using System;
using System.Collections.Generic;
using System.Linq;
using ValreVex.Core;
using System.ComponentModel;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// ARC Plus protocol rules that can be reached without a licensed packet or message:
    /// PID encoding, PID values, event records and the serial packet CRC.
    /// </summary>
    public class ArcPlusTests
    {
        [Fact]
        public void RealTimePidPacksIntoTwoBytesAndBack()
        {
            Pid pid = new Pid((PidParameter)0x0305, 7);
            Assert.True(pid.IsRealTime);
            Assert.Equal((ushort)0x3507, pid.ShortValue);
            Assert.Equal(0x03050007u, pid.Value);
            Assert.Equal(PidBlockID.Analog, pid.BlockId);

            byte[] shortForm = pid.GetBytes(PidLength.RealTime);
            Assert.Equal(2, shortForm.Length);
            Pid parsed;
            Assert.True(Pid.TryParse(shortForm, 0, PidLength.RealTime, out parsed));
            Assert.Equal(pid, parsed);

            byte[] longForm = new Pid(PidParameter.SiteName, 300).GetBytes(PidLength.Normal);
            Assert.True(Pid.TryParse(longForm, 0, PidLength.Normal, out parsed));
            Assert.Equal(PidParameter.SiteName, parsed.Parameter);
            Assert.Equal((ushort)300, parsed.Channel);
            Assert.False(Pid.TryParse(longForm, 1, PidLength.Normal, out parsed));
        }

        [Fact]
        public void StatusHiddenPidIsReadInTheStatusClass()
        {
            // Status channel 3's hidden parameter as a unit sends it: class 0x04, member 0x80.
            Pid parsed;
            Assert.True(Pid.TryParse(BitConverter.GetBytes(0x04800003u), 0, PidLength.Normal, out parsed));
            Assert.Equal(PidParameter.StatusHidden, parsed.Parameter);
            Assert.Equal(PidBlockID.Status, parsed.BlockId);
        }

        [Fact]
        public void PidValueIsReadFromItsLengthPrefixedLayout()
        {
            Pid pid = new Pid(PidParameter.SiteName, 2);
            byte[] buffer = new byte[] { 0xAA, 0, 0, 0, 0, 3, 1, 2, 3 };
            BitConverter.GetBytes(pid.Value).CopyTo(buffer, 1);

            PidValue value = new PidValue(buffer, 1);

            Assert.Equal(pid, value.Pid);
            Assert.Equal(new byte[] { 1, 2, 3 }, value.Data);
            byte[] truncated = new byte[buffer.Length - 1];
            Array.Copy(buffer, truncated, truncated.Length);
            Assert.Throws<DataMisalignedException>(() => new PidValue(truncated, 1));
        }

        [Fact]
        public void PidValueCarriesMacAddressesOfSixBytesOnly()
        {
            MacAddress mac;
            Assert.True(MacAddress.TryParse("00-1A-2B-3C-4D-5E", out mac));
            PidValue value = new PidValue(new Pid(PidParameter.SiteRemoteMacAddress), mac);
            Assert.Equal(mac, value.ToMacAddress());
            Assert.Equal("00-1A-2B-3C-4D-5E", value.ToMacAddress().ToString());

            value = new PidValue(new Pid(PidParameter.SiteRemoteMacAddress), new byte[] { 1, 2, 3 });
            Assert.Equal(MacAddress.Invalid, value.ToMacAddress());
        }

        [Fact]
        public void EventRecordRoundTripsAndTruncatesText()
        {
            EventData original = new EventData
            {
                EventTimeUtc = new DateTime(2021, 6, 1, 12, 30, 15, DateTimeKind.Utc),
                EventCode = (ArcEventCode)0x6000,
                Text = new string('x', 95)
            };
            byte[] record = original.GetBytes();
            Assert.Equal(98, record.Length);

            EventData parsed = new EventData(record);

            Assert.Equal(original.EventTimeUtc, parsed.EventTimeUtc);
            Assert.Equal(original.EventCode, parsed.EventCode);
            Assert.Equal(new string('x', 90), parsed.Text);
            Assert.Equal(EventCategory.Warning, EventData.GetCategory(parsed.EventCode));
        }

        [Fact]
        public void EventCategoryFollowsTheCodeRange()
        {
            Assert.Equal(EventCategory.Unknown, EventData.GetCategory((ArcEventCode)0));
            Assert.Equal(EventCategory.General, EventData.GetCategory((ArcEventCode)0x5554));
            Assert.Equal(EventCategory.Warning, EventData.GetCategory((ArcEventCode)0x5555));
            Assert.Equal(EventCategory.Error, EventData.GetCategory((ArcEventCode)0xAAAA));
        }

        [Fact]
        public void SerialPacketCrcCoversTheMessageBytes()
        {
            byte[] messages = new byte[] { 0x00, 0x04, 0x01, 0x02, 0x10, 0x20, 0x30, 0x40 };
            byte[] packet = new byte[13 + messages.Length];
            packet[0] = PacketSerial.SerialHeaderId;
            messages.CopyTo(packet, 13);
            BitConverter.GetBytes(Crc32.CalculateCrc(messages)).CopyTo(packet, 9);
            Assert.True(PacketSerial.CheckCrc(packet));

            packet[5] ^= 0xFF;
            Assert.True(PacketSerial.CheckCrc(packet));

            packet[14] ^= 0x01;
            Assert.False(PacketSerial.CheckCrc(packet));
        }

        [Fact]
        public void CrcOfDataFollowedByItsComplementIsAllOnes()
        {
            byte[] data = System.Text.Encoding.ASCII.GetBytes("123456789");
            uint crc = Crc32.CalculateCrc(data);
            Assert.Equal(0xCBF43926u, crc);

            byte[] withCrc = new byte[data.Length + 4];
            data.CopyTo(withCrc, 0);
            BitConverter.GetBytes(~crc).CopyTo(withCrc, data.Length);
            Assert.Equal(uint.MaxValue, Crc32.CalculateCrc(withCrc));
        }

        private static byte[] SerialFrame(byte[] messages)
        {
            ushort length = (ushort)(13 + messages.Length);
            byte[] frame = new byte[length];
            frame[0] = PacketSerial.SerialHeaderId;
            BitConverter.GetBytes(length).CopyTo(frame, 1);
            BitConverter.GetBytes((ushort)~length).CopyTo(frame, 3);
            BitConverter.GetBytes(Crc32.CalculateCrc(messages)).CopyTo(frame, 9);
            messages.CopyTo(frame, 13);
            return frame;
        }

        [Fact]
        public void SerialAssemblerFindsFramesInNoiseAndDropsABadCrc()
        {
            SerialPacketAssembler assembler = new SerialPacketAssembler();
            List<byte[]> assembled = new List<byte[]>();
            assembler.PacketAssembled += (s, e) => assembled.Add(e.GetBuffer());
            byte[] frame = SerialFrame(new byte[] { 0x00, 0x04, 0x01, 0x02, 0x10, 0x20, 0x30, 0x40 });

            assembler.ReadData(new byte[] { 0x13, 0x37 });
            assembler.ReadData(frame.Take(7).ToArray());
            assembler.ReadData(frame.Skip(7).ToArray());

            Assert.Single(assembled);
            Assert.Equal(frame, assembled[0]);
            Assert.Equal(2, assembler.GarbageBytes);

            byte[] corrupt = (byte[])frame.Clone();
            corrupt[corrupt.Length - 1] ^= 0xFF;
            assembler.ReadData(corrupt);
            Assert.Single(assembled);
        }

        [Fact]
        public void TcpAssemblerSkipsABadHeaderAndAssemblesTheNextPacket()
        {
            TcpPacketAssembler assembler = new TcpPacketAssembler();
            List<byte[]> assembled = new List<byte[]>();
            int bad = 0;
            assembler.PacketAssembled += (s, e) => assembled.Add(e.GetBuffer());
            assembler.BadPacketReceived += (s, e) => bad++;
            byte[] packet = new byte[] { 10, 0, 1, 0, 0, 0, 0xA, 0xB, 0xC, 0xD };

            assembler.ReadData(new byte[] { 0xFF, 0x0F, 0, 0, 0, 0 });
            assembler.ReadData(packet);

            Assert.Equal(1, bad);
            Assert.Single(assembled);
            Assert.Equal(packet, assembled[0]);
        }

        [Fact]
        public void TcpAssemblerEmitsAHeaderOnlyPacket()
        {
            TcpPacketAssembler assembler = new TcpPacketAssembler();
            List<byte[]> assembled = new List<byte[]>();
            assembler.PacketAssembled += (s, e) => assembled.Add(e.GetBuffer());
            byte[] packet = new byte[] { 10, 0, 1, 0, 0, 0, 0xA, 0xB, 0xC, 0xD };

            assembler.ReadData(new byte[] { 6, 0, 1, 0, 0, 0 }.Concat(packet).ToArray());

            Assert.Equal(2, assembled.Count);
            Assert.Equal(new byte[] { 6, 0, 1, 0, 0, 0 }, assembled[0]);
            Assert.Equal(packet, assembled[1]);
        }

        [Fact]
        public void UdpAssemblerEmitsEachDatagramHeaderOnlyOnesToo()
        {
            UdpPacketAssembler assembler = new UdpPacketAssembler();
            List<byte[]> assembled = new List<byte[]>();
            assembler.PacketAssembled += (s, e) => assembled.Add(e.GetBuffer());
            byte[] packet = new byte[] { 0, 0, 0, 1, 0, 0, 0, 0xA, 0xB, 0xC };

            assembler.ReadData(new byte[] { 0, 0, 0, 1, 0, 0, 0 });
            assembler.ReadData(packet);

            Assert.Equal(2, assembled.Count);
            Assert.Equal(packet, assembled[1]);
        }

        [Fact]
        public void ReceivedMessagesAreFramedBeforeTheLicenceRefusesThem()
        {
            // A PID value answering a subscription (DataResponse, the Update message): 4-byte
            // header, then the PID, its length and its value.
            Pid pid = new Pid(PidParameter.SiteName, 1);
            byte[] message = new byte[] { 7, 1, 0, (byte)ArcMessageType.DataResponse, 0, 0, 0, 0, 2, 0x41, 0 };
            BitConverter.GetBytes(pid.Value).CopyTo(message, 4);
            Assert.Equal(ArcMessageType.Update, (ArcMessageType)message[3]);

            Assert.Throws<UnreadablePacketException>(() => new MessageCollection(message.Take(3).ToArray(), 0));
            Exception refused = Record.Exception(() => new MessageCollection(message, 0));
            while (refused != null && !(refused is LicenseException))
            {
                refused = refused.InnerException;
            }
            Assert.IsType<LicenseException>(refused);
            Assert.Throws<LicenseException>(() => new RedisArcConnection("127.0.0.1", LocalRedis.Port, 1));
        }

        [Fact]
        public void AckByteSplitsIntoTheStateAndCodeTheFirmwareLoaderReads()
        {
            // The unit refuses to verify an image: state bits 2 (rejected), code 0x20.
            AckResponse refused = new AckResponse(0x22);
            Assert.Equal(AckState.ErrorCommand, refused.State);
            Assert.Equal(AckCode.FwUploadSigError, refused.Code);
            Assert.Equal(0x22, refused.ResultValue);

            AckResponse accepted = new AckResponse(0x01);
            Assert.Equal(AckState.Ok, accepted.State);
            Assert.Equal(AckCode.NoError, accepted.Code);
            Assert.Equal(AckState.NoneReceived, new AckResponse(0x34).State);
        }

        [Fact]
        public void PollRequestsAskForTheSystemChannelsThePollReplyIsReadBy()
        {
            // The poller asks for the configuration time; the unit reads the reply as ConfigUpdated.
            byte[] request = new PollChannel(SystemChannels.ArcPlusSystemConfig).GetBytes();
            Assert.Equal(new byte[] { (byte)PollChannelType.System, 7 }, request);
            byte[] reply = new byte[] { request[0], request[1], 0x10, 0x27, 0, 0 };
            PollChannelValue config = new PollChannelValue(reply, 0);
            Assert.Equal(SystemChannels.ConfigUpdated, config.GetSystemChannel());
            Assert.Equal(10000, config.GetCount());

            // Each alarm count the poller asks for is one the unit reads.
            SystemChannels[] asked = { SystemChannels.AlarmStatus, SystemChannels.ArcPlusSysStatus, SystemChannels.ActionMessages };
            SystemChannels[] read = { SystemChannels.ActiveAlarmChanged, SystemChannels.CriticalAlarmChanged, SystemChannels.WarningAlarmChanged };
            Assert.Equal(read, asked.Select(c => new PollChannelValue(new PollChannel(c).GetBytes().Concat(new byte[4]).ToArray(), 0).GetSystemChannel()).ToArray());

            Assert.Equal(new byte[] { (byte)PollChannelType.Meter, 200 }, new PollChannel(PollChannelType.MeterChannel, 200).GetBytes());
        }

        [Fact]
        public void MeterPollRegionsGiveTheAlarmRegionsTheUnitRaisesAlarmsFor()
        {
            // Region bits 4-6 of the first data byte; 2 high critical, 1 high warning, 7 low
            // warning, 6 low critical.
            Func<int, MeterAlarmRegion> region = bits =>
                new PollChannelValue(new byte[] { (byte)PollChannelType.Meter, 3, (byte)(bits << 4), 1, 0, 0 }, 0).GetMeterAlarmRegion();
            Assert.Equal(MeterAlarmRegion.Limit3, region(2));
            Assert.Equal(MeterAlarmRegion.Limit1, region(1));
            Assert.Equal(MeterAlarmRegion.Limit2, region(7));
            Assert.Equal(MeterAlarmRegion.Linkloss, region(6));
            Assert.Equal(MeterAlarmRegion.Normal, region(0));
            Assert.Equal(MeterAlarmRegion.Unknown, region(4));
        }

        [Fact]
        public void PermissionsOfAnotherVersionReadTheBitsOfTheSameRight()
        {
            // Byte 0: bit 3 runs macros, bit 4 clears local alarms.
            ArcPermissions permissions = new ArcPermissions(new byte[8]);
            Assert.False(permissions.GetPermission(UserPermissions.MacroRun));
            permissions.SetPermission(UserPermissions.RunMacros, true);
            Assert.True(permissions.GetPermission(UserPermissions.MacroRun));
            Assert.False(permissions.GetPermission(UserPermissions.AlarmHandle));
            Assert.Equal(0x08, permissions.ByteValue[0]);

            permissions.SetPermission(UserPermissions.ClearLocalAlarms, true);
            Assert.True(permissions.GetPermission(UserPermissions.AlarmHandle));
            Assert.True(permissions.GetPermission(UserPermissions.AlarmMute));
        }

        [Fact]
        public void ArcPlusUnitIsTheSiteListsUnletteredHostAndLetteredSitesFindIt()
        {
            ArcSite site = new ArcSite();
            ArcPlusUnit plus = new ArcPlusUnit(site);
            site.Units.Add(plus);
            plus.CreateDefaultUnit("Plant", 12, "");

            // The site wizard tells ARC Plus units from ARC-16s by this letter.
            Assert.Equal(ArcUnitNumber.Unknown, plus.SiteLetter);
            Assert.Same(plus, site.ArcPlus);
            Assert.Equal(256, plus.MeterChannels.Count);

            // An ARC-16 entry at the same address belongs to the host entry's site.
            SiteListItem arc16 = plus.SiteList.Cast<SiteListItem>().Single(item => item.SiteListIndex == 3);
            arc16.Alias = 40;
            arc16.SiteLetter = ArcUnitNumber.A;
            Assert.Equal((ushort)12, arc16.FindHostSiteAlias());
            Assert.Equal((ushort)12, plus.SiteList[(ushort)12].FindHostSiteAlias());
        }

        [Fact]
        public void ReloadingANetworkKeepsOneUnitPerSiteLetter()
        {
            string text = "<Network NetworkName='N'><SiteList /><Sites>"
                + "<Site Alias='12'><SiteLetter>0</SiteLetter><IPAddress>10.0.0.5</IPAddress></Site>"
                + "<Site Alias='40'><SiteLetter>1</SiteLetter><IPAddress>10.0.0.5</IPAddress></Site>"
                + "</Sites></Network>";
            var xml = new System.Xml.XPath.XPathDocument(new System.IO.StringReader(text)).CreateNavigator().SelectSingleNode("Network");
            ArcPlusNetwork network = new ArcPlusNetwork(xml);
            network.LoadXml(xml);

            ArcSite site = (ArcSite)network.Sites.Cast<IRemoteControlSite>().Single();
            Assert.Equal(2, site.Units.Count);
            Assert.NotNull(site.Arc16A);
        }

        [Fact]
        public void ChannelUpdatesStayOnWhileAnyListenerWantsThem()
        {
            ArcSite site = new ArcSite();
            ArcPlusUnit plus = new ArcPlusUnit(site);
            site.Units.Add(plus);
            plus.CreateDefaultUnit("Plant", 12, "");
            ArcPlusMeterChannel meter = (ArcPlusMeterChannel)plus.MeterChannels[5];
            ArcPlusStatusChannel status = (ArcPlusStatusChannel)plus.StatusChannels[5];

            // The site renews a channel's subscription only while this is true.
            meter.UpdatesEnabled = true;
            meter.UpdatesEnabled = true;
            meter.UpdatesEnabled = false;
            Assert.True(meter.UpdatesEnabled);
            meter.UpdatesEnabled = false;
            meter.UpdatesEnabled = false;
            Assert.False(meter.UpdatesEnabled);
            meter.UpdatesEnabled = true;
            Assert.True(meter.UpdatesEnabled);
            Assert.False(status.UpdatesEnabled);
        }

        [Fact]
        public void AChangedParameterIsReportedByItsDictionary()
        {
            ArcSite site = new ArcSite();
            ArcPlusUnit unit = new ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Plant", 12, "");
            ArcParameter changed = null;
            unit.ArcData.PidChanged += (sender, e) => changed = e.ArcParameter;
            unit.Alias = 13;
            Assert.Same(unit.ArcData[PidParameter.SiteRemoteAlias], changed);
        }

        [Fact]
        public void EveryPidNameHasItsOwnCode()
        {
            // A received code is looked up by value; a name added on a code another name holds
            // would turn one parameter into the other.
            ushort[] codes = Enum.GetValues(typeof(PidParameter)).Cast<PidParameter>().Select(p => (ushort)p).ToArray();
            Assert.Equal(codes.Length, codes.Distinct().Count());
        }

        [Fact]
        public void ANewAlarmGoesToTheFrontOfTheAlarmList()
        {
            AlarmCollection alarms = new ArcPlusUnit(new ArcSite()).AlarmList;
            alarms.Insert(new ArcPlusAlarm(alarms, 0));
            // A real-time new alarm comes with ListIndex 0, before the list is renumbered.
            ArcPlusAlarm newAlarm = new ArcPlusAlarm(alarms, 0);
            alarms.Insert(newAlarm);
            Assert.Equal(2, alarms.Count);
            Assert.Same(newAlarm, alarms[0]);
        }
    }
}
