/*
 * Holds one 46-byte snapshot of 16 I/O channels: a TimeF timestamp, 16-bit status and relay
 * bitmasks, sixteen big-endian 16-bit meter readings, and then status-mute and meter-mute
 * bitmasks. Parsing reads the masks once and gives them to one IOUpdateValue per channel, together
 * with that channel's meter value and index. GetBytes rebuilds the masks by setting bit n for
 * channel n.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class Capture
    {
        /// <summary>
        /// 6 timestamp bytes + 2 + 2 mask bytes + 32 meter bytes + 2 + 2 mask bytes.
        /// </summary>
        public const int Size = 46;

        public DateTime Timestamp { get; set; }
        public IList<IOUpdateValue> Values { get; private set; }

        public Capture()
        {
            Values = new List<IOUpdateValue>();
        }

        /// <summary>
        /// The index is copied, so the caller's position does not move.
        /// </summary>
        public Capture(byte[] buffer, int index) : this(buffer, ref index)
        {
        }

        public Capture(byte[] buffer, ref int index)
            : this()
        {
            Timestamp = TimeF.GetDateValue(buffer, ref index);
            ushort statusBits = GscBigEndianConverter.ToUInt16(buffer, ref index);
            ushort relayBits = GscBigEndianConverter.ToUInt16(buffer, ref index);
            var meterValues = new ushort[16];
            for (int channel = 0; channel < 16; ++channel)
                meterValues[channel] = GscBigEndianConverter.ToUInt16(buffer, ref index);
            ushort statusMuteBits = GscBigEndianConverter.ToUInt16(buffer, ref index);
            ushort meterMuteBits = GscBigEndianConverter.ToUInt16(buffer, ref index);
            // Every channel gets the same four masks, and IOUpdateValue is given the channel
            // number along with them.
            for (int channel = 0; channel < 16; ++channel)
                Values.Add(new IOUpdateValue(channel, meterValues[channel], statusBits, relayBits, statusMuteBits, meterMuteBits));
        }

        public override string ToString()
        {
            return Timestamp.ToString();
        }

        public byte[] GetBytes()
        {
            var result = new byte[Size];
            int startIndex = 0;
            new TimeF(Timestamp).GetBytes().CopyTo(result, startIndex);
            int index = startIndex + 6;
            int statusBits = 0;
            int relayBits = 0;
            int statusMuteBits = 0;
            int meterMuteBits = 0;
            var meterBytes = new byte[32];
            int meterIndex = 0;
            // Only the first 16 values are written. If there are fewer, the remaining meter slots
            // stay zero and their mask bits stay clear.
            for (int channel = 0; channel < 16 && channel < Values.Count; ++channel)
            {
                GscBigEndianConverter.CopyToArray(Values[channel].RawMeterValue, meterBytes, ref meterIndex);
                // A set status bit means StatusChannelValue.Low (the zero level), and a set relay bit means RelayState.B.
                if (Values[channel].StatusValue == StatusChannelValue.Low)
                    statusBits += 1 << channel;
                if (Values[channel].RelayState == RelayState.B)
                    relayBits += 1 << channel;
                // For example, a muted channel 3 adds 1 << 3 = 0x0008 to the status-mute mask.
                if (Values[channel].StatusMuted)
                    statusMuteBits += 1 << channel;
                if (Values[channel].MeterMuted)
                    meterMuteBits += 1 << channel;
            }
            GscBigEndianConverter.CopyToArray((ushort)statusBits, result, ref index);
            GscBigEndianConverter.CopyToArray((ushort)relayBits, result, ref index);
            // The meter bytes are collected in a separate buffer because on the wire they come
            // after the two masks that the loop was still building.
            meterBytes.CopyTo(result, index);
            index += meterBytes.Length;
            GscBigEndianConverter.CopyToArray((ushort)statusMuteBits, result, ref index);
            GscBigEndianConverter.CopyToArray((ushort)meterMuteBits, result, ref index);
            return result;
        }
    }
}
