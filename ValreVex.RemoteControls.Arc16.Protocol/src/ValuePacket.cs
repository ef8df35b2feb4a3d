using System;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class ValuePacket : Packet
    {
        public bool MaintenanceMode { get; set; }
        public int Channel { get; set; }

        /// <summary>
        /// Gets the value of this channel in engineering units
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Gets whether the meter is pinned High
        /// </summary>
        public bool MeterHigh { get; set; }

        /// <summary>
        /// Gets whether the meter is pinned Low
        /// </summary>
        public bool MeterLow { get; set; }

        /// <summary>
        /// Gets the status of the channel. Normally used as inSession or on/off for switches
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets whether the current status will trigger a site alarm when active
        /// </summary>
        public bool StatusInAlarm { get; set; }
        
        /// <summary>
        /// Gets the number of decimal places in the value.
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Initializes a new instance of the ValuePacket class from a buffer of bytes
        /// </summary>
        /// <param name="buffer">The buffer to decode into a packet</param>
        /// <exception cref="InvalidPacketSizeException">Thrown when the buffer was the wrong length</exception>
        /// <exception cref="BadChecksumException">Thrown when the buffer's checksum doesn't validate</exception>
        public ValuePacket(byte[] buffer)
            : base(buffer)
        {
            Channel = buffer[2] & 0xf;
            MaintenanceMode = ((buffer[2] & 0x10) >> 4) == 1;

            // The value is 15 bits: byte 4 gives bits 0 to 6, bit 6 of byte 3 becomes bit 7, and
            // the low six bits of byte 3 fill the top bits.
            short value = (short)(buffer[4] + ((buffer[3] << 1) & 0x80));
            // When bits 4 and 5 of byte 3 are both set, the value is negative and only four
            // magnitude bits come from byte 3; with 0x31 and byte 4 = 5, the result is -261.
            if ((buffer[3] & 0x30) == 0x30)
            {
                value += (short)((buffer[3] & 0xf) << 8);
                value *= -1;
            }
            else
            {
                value += (short)((buffer[3] & 0x3f) << 8);
            }

            DecimalPlaces = buffer[5] & 0x3;
            // Scales the raw integer by the decimal places; 1234 with 2 places gives 12.34.
            Value = value / (float)Math.Pow(10, DecimalPlaces);
            MeterLow = ((buffer[5] & 4) == 4);
            MeterHigh = ((buffer[5] & 8) == 8);
            bool m = ((buffer[5] & 0x10) == 0x10);
            bool d = ((buffer[5] & 0x20) == 0x20);
            bool p = ((buffer[5] & 0x40) == 0x40);
            // Status is the XOR of the two flag bits, so either one can invert the other.
            Status = p ^ d;
            // An alarm is reported only when the alarm mask bit is set and the status is active.
            StatusInAlarm = m && Status;
        }

        public override string ToString()
        {
            string result = base.ToString();
            result = result + " Channel " + Channel + " = " + Value;
            
            if (MeterHigh)
                result += " (High)";
            else if (MeterLow)
                result += " (Low)";

            result = result + " Status = " + Status;

            if (StatusInAlarm)
                result += " (Alarm)";

            if (MaintenanceMode)
                result += " ***Maint Mode***";

            return result;
        }
    }
}
