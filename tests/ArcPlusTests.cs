using System;
using System.Collections.Generic;
using System.Linq;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// ARC Plus protocol rules (017) that can be reached without a licensed packet or message:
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
        public void EveryPidNameHasItsOwnCode()
        {
            // A received code is looked up by value; a name added on a code another name holds
            // would turn one parameter into the other.
            ushort[] codes = Enum.GetValues(typeof(PidParameter)).Cast<PidParameter>().Select(p => (ushort)p).ToArray();
            Assert.Equal(codes.Length, codes.Distinct().Count());
        }
    }
}
