using System;
using System.Linq;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using System.Collections.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents a collection of TelemetrySnapshot objects
    /// </summary>
    public class TelemetrySnapshotCollection : Collection<TelemetrySnapshot>
    {
        /// <summary>
        /// The 4-byte time comes first, followed by 2 partial-time bytes when present, so the
        /// channel count is at byte 6 or byte 4.
        /// </summary>
        private const int NumChannelsOffsetWithPartialTimestamps = 6;    // starting offset to NumChannels item
        private const int NumChannelsOffsetWithoutPartialTimestamps = 4; // starting offset to NumChannels item

        private const int CHANNEL_NUM_SIZE = 1;
        private const int METER_VALUE_SIZE = 2;

        /// <summary>
        /// Four 2-bit alarm states fit in one byte; for example, channel 5 is in byte 1 at bit
        /// shift 2.
        /// </summary>
        private const int ALARM_STATE_BITS = 2; // two bits per alarm state
        private const int ALARM_STATES_PER_BYTE = 4; // four alarm states per byte
        private const int ALARM_STATE_MASK = 0x03; // two bits per alarm state
        /// <summary>
        /// A raw meter value splits as decimal places = raw / 10000 and digits = raw % 10000; raw
        /// 21234 gives 1234 with 2 places, which is 12.34.
        /// </summary>
        private const int DECIMAL_OFFSET = 10000;
        /// <summary>
        /// Raw values from 50000 upward mean the meter is offline.
        /// </summary>
        private const int OFFLINE_VALUE = 50000;

        /// <summary>
        /// Initializes a new instance of TelemetrySnapshotCollection containing the specified data
        /// </summary>
        /// <param name="Data">A block of data containing 1 or more TelemetrySnapshot objects</param>
        /// <param name="ChannelOffset">Offset to the channel parameter when added to the snapshot list</param>
        /// <param name="PartialTimestamps">Specifies if the timestamp includes a partial millisecond value</param>
        public TelemetrySnapshotCollection(byte[] Data, int ChannelOffset, bool PartialTimestamps)
        {
            // A short or malformed block is logged and not thrown, so the collection may end up
            // partly filled or empty.
            try
            {
                int NumChannelsOffset = (PartialTimestamps) ? NumChannelsOffsetWithPartialTimestamps : NumChannelsOffsetWithoutPartialTimestamps;

                //Bytes 0-3: Arc Time
                DateTime LoadedTime = ArcTime.GetDateTime(BitConverter.ToUInt32(Data, 0));

                //Bytes 4-5: Partial Time (resolution 10ms 0-999)
                if (PartialTimestamps)
                {
                    // Only byte 4 is read; each step is 10 ms, so a value of 50 adds 500 ms.
                    int partialMilliseconds = Data[4];
                    LoadedTime = LoadedTime.AddMilliseconds(partialMilliseconds * 10);
                }

                // Marks the time as UTC without shifting it.
                LoadedTime = DateTime.SpecifyKind(LoadedTime, DateTimeKind.Utc);

                //Varies: NumChannels for this time interval.
                int NumChannels = Data[NumChannelsOffset];
                // A channel count of zero gives an empty collection.
                for (int i = 0; i < NumChannels; i++)
                {
                    TelemetrySnapshot NextSnapshot = new TelemetrySnapshot();

                    NextSnapshot.Timestamp = LoadedTime;
                    // Channel numbers continue from ChannelOffset, so several blocks can be merged
                    // into one numbering.
                    NextSnapshot.ChannelNumber = ChannelOffset + i;
                    NextSnapshot.MeterValue = DecodeMeterValue(Data, i, NumChannelsOffset);
                    NextSnapshot.MeterAlarmState = DecodeMeterAlarmState(Data, i, NumChannelsOffset);
                    NextSnapshot.StatusValue = DecodeStatusValue(Data, i, NumChannelsOffset);
                    NextSnapshot.StatusAlarmState = DecodeStatusAlarmValue(Data, i, NumChannelsOffset);

                    Add(NextSnapshot);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        private AlarmState DecodeMeterAlarmState(byte[] Data, int i, int NumChannelsOffset)
        {
            // Meter validity is 1 bit per meter, rounded to byte
            // Status validity is 1 bit per meter, rounded to byte
            // Meter alarm states are 2 bits per meter, rounded to byte
            // Status alarm states are 2 bits per meter, rounded to byte
            // Meter values are 2 bytes per meter


            int ofsNumChannels = NumChannelsOffset;

            // Get the 'count' from the offset, point to the first element after.
            int numChannels = Data[ofsNumChannels];

            // Advance to the MeterAlarmState array.
            int ofsMeterAlarmState = ofsNumChannels + 1 + ((numChannels + 7) / 8) + (numChannels * 2);

            AlarmState[] enumMap = { AlarmState.None, AlarmState.Set, AlarmState.Reset, AlarmState.Invalid };

            // For channel i, the state is in byte i / 4 at bit shift (i % 4) * 2.
            int rawAlarmState = (Data[ofsMeterAlarmState + i / 4] >> ((i % 4) * 2)) & 0x03;

            // The 2-bit mask limits the value to 0 to 3, so the map always covers it.
            if (rawAlarmState >= enumMap.Length)
                return AlarmState.Invalid;

            return enumMap[rawAlarmState];
        }

        private AlarmState DecodeStatusAlarmValue(byte[] Data, int i, int NumChannelsOffset)
        {
            // Meter validity is 1 bit per meter, rounded to byte
            // Status validity is 1 bit per meter, rounded to byte
            // Meter alarm states are 2 bits per meter, rounded to byte
            // Status alarm states are 2 bits per meter, rounded to byte
            // Meter values are 2 bytes per meter

            int ofsNumChannels = NumChannelsOffset;

            // Get the 'count' from the offset, point to the first element after.
            int numChannels = Data[ofsNumChannels];

            // Advance to the StatusAlarmState array.
            int ofsStatusAlarmState = ofsNumChannels + 1 + ((numChannels + 7) / 8) + (numChannels * 2) + (((numChannels * 2) + 7) / 8) + ((numChannels + 7) / 8);

            AlarmState[] enumMap = { AlarmState.None, AlarmState.Set, AlarmState.Reset, AlarmState.Invalid };

            int rawAlarmState = (Data[ofsStatusAlarmState + i / 4] >> ((i % 4) * 2)) & 0x03;

            // The 2-bit mask limits the value to 0 to 3, which always indexes the map.
            if ( rawAlarmState > enumMap.Length )
                return AlarmState.Invalid;

            return enumMap[rawAlarmState];
        }

        private bool DecodeStatusValue(byte[] Data, int i, int NumChannelsOffset)
        {
            // Meter validity is 1 bit per meter, rounded to byte
            // Status validity is 1 bit per meter, rounded to byte
            // Meter alarm states are 2 bits per meter, rounded to byte
            // Status alarm states are 2 bits per meter, rounded to byte
            // Meter values are 2 bytes per meter

            int ofsNumChannels = NumChannelsOffset;

            // Get the 'count' from the offset, point to the first element after.
            int numChannels = Data[ofsNumChannels];

            // Advance to the StatusValue array.
            int ofsStatusValue = ofsNumChannels + 1 + ((numChannels + 7) / 8) + (numChannels * 2) + (((numChannels * 2) + 7) / 8);

            // Status values take one bit per channel, least significant bit first.
            return (Data[ofsStatusValue + i / 8] & (1 << (i % 8))) != 0;
        }

        private float DecodeMeterValue(byte[] Data, int i, int NumChannelsOffset)
        {
            // Meter validity is 1 bit per meter, rounded to byte
            // Status validity is 1 bit per meter, rounded to byte
            // Meter alarm states are 2 bits per meter, rounded to byte
            // Status alarm states are 2 bits per meter, rounded to byte
            // Meter values are 2 bytes per meter

            int ofsNumChannels = NumChannelsOffset;

            // Get the 'count' from the offset, point to the first element after.
            int numChannels = Data[ofsNumChannels];

            // Advance to the Meter Validity array.
            int ofsMeterValidity = ofsNumChannels + 1;

            // Advance to the MeterValue array.
            int ofsMeterValue = ofsMeterValidity + ((numChannels + 7) / 8);

            // Validity takes one bit per channel, least significant bit first.
            bool IsValid = (Data[ofsMeterValidity + i / 8] & (1 << (i % 8))) != 0;
            // Two bytes per channel, read in the machine byte order that BitConverter uses.
            ushort RawValue = BitConverter.ToUInt16(Data, ofsMeterValue + i * 2);

            if ( RawValue >= OFFLINE_VALUE )
            {  
                // OFFLINE_VALUE
                return float.NaN;
            }

            int DecimalPlaces = RawValue / DECIMAL_OFFSET;
            int IntegerValue = RawValue % DECIMAL_OFFSET;
            // When the flag bit is set, the value is made negative.
            if (IsValid) IntegerValue = -IntegerValue;

            // For example, raw 12345 with the flag set gives -2345 / 10, which is -234.5.
            return (float)(IntegerValue / Math.Pow(10, DecimalPlaces));
        }
    }
}
