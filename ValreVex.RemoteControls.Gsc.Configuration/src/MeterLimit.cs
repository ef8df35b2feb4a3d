using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Provides API to get and modify a GSC03 CH Settings item.
    /// </summary>
    public class MeterLimit : SetFileSubitem, IAlarmable
    {
        /// <summary>
        /// Size of the MeterLimit entry in a GSC03.
        /// </summary>
        public const int Size = 4 + 2 + AlarmConfiguration.Size;

        /// <summary>
        /// Gets or sets the alarm set-point limit in engineering units.
        /// </summary>
        public float RealValue { get; protected set; }

        /// <summary>
        /// Gets or sets the alarm set-point limit in raw units.
        /// </summary>
        public ushort RawValue { get; protected set; }

        /// <summary>
        /// Gets or sets the alarm configuration to be used when the alarm is triggered.
        /// </summary>
        public AlarmConfiguration AlarmConfiguration { get; set; }

        /// <summary>
        /// Creates an instance of MeterLimit.
        /// </summary>
        /// <param name="realValue">Real value of the limit in engineering units.</param>
        /// <param name="rawValue">Scaled raw value of the limit.</param>
        /// <param name="alarm">Alarm settings for when this limit exceeds or drops below this threshold.</param>
        public MeterLimit(float realValue, ushort rawValue, AlarmConfiguration alarm)
        {
            RealValue = realValue;
            RawValue = rawValue;
            this.AlarmConfiguration = alarm;
        }

        /// <summary>
        /// Creates an instance of MeterLimit.
        /// </summary>
        /// <param name="buffer">Raw data of the limit. Position at the start of this limit settings.</param>
        /// <param name="index">Index in the buffer at which to start reading the set. On exit, updated to a valid 
        /// position after the end of this limit's settings.</param>
        public MeterLimit(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }

        /// <summary>
        /// Creates an instance of MeterLimit.
        /// </summary>
        /// <param name="buffer">Raw data of the limit. Position at the start of this limit settings.</param>
        /// <param name="index">Index in the buffer at which to start reading the set. On exit, updated to a valid 
        /// position after the end of this limit's settings.</param>
        public MeterLimit(byte[] buffer, ref int index)
        {
            // Both numbers are big-endian. The real value comes before the raw value.
            RealValue = GscBigEndianConverter.ToSingle(buffer, ref index);
            RawValue = GscBigEndianConverter.ToUInt16(buffer, ref index);
            this.AlarmConfiguration = new AlarmConfiguration(buffer, ref index);
        }

        public MeterLimit()
        {
            // Gives a new limit a non-null alarm configuration so GetBytes works.
            this.AlarmConfiguration = new AlarmConfiguration();
        }

        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[Size];
            int index = 0;

            GscBigEndianConverter.CopyToArray(RealValue, buffer, ref index);
            GscBigEndianConverter.CopyToArray(RawValue, buffer, ref index);
            AlarmConfiguration.CopyToArray(buffer, ref index);

            return buffer;
        }

        public void SetValue(float realValue, float calibrationConstant, MeterType channelType)
        {
            RealValue = realValue;
            // The raw value is the real value divided by the calibration constant, rounded. A
            // constant of zero gives an infinite or NaN result before the cast.
            Int32 rawVal = (Int32)Math.Round(realValue / calibrationConstant);
            if (channelType == MeterType.MinusFiveToPlusFive)
            {
                // Millivolt channels are offset by 2047. For example, 10.0 with a constant of 0.5
                // gives 20 + 2047 = 2067.
                rawVal += 2047;
            }
            // Clamped to 0–65535 so it fits the two-byte field.
            if (rawVal < 0)
            {
                rawVal = 0;
            }
            if (rawVal > UInt16.MaxValue)
            {
                rawVal = UInt16.MaxValue;
            }

            RawValue = (ushort)rawVal;
        }
    }
}
