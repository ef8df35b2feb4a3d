using System;
using System.Globalization;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel.Macros
{
    /// <summary>
    /// Provides access to raw and/or user friendly representations of typed values from Macro configuration.
    /// </summary>
    public class TypedValue
    {
        /// <summary>
        /// The number of bytes used for a TypedValue on the wire.
        /// </summary>
        public const int DataSize = 3;

        /// <summary>
        /// Always exactly 3 bytes. Value uses all three as a decimal shift plus a magnitude, while
        /// Alias and Channel reuse the same bytes, so the views overlap.
        /// </summary>
        private byte[] m_data;

        public MacroValueType ValueType { get; set; }
        
        /// <summary>
        /// The raw bytes for this value.
        /// </summary>
        public byte[] GetBytes()
        {
            // Returns a copy so callers cannot change the stored bytes.
            return FastArray.CloneBuffer(m_data);
        }

        /// <summary>
        /// Decimal point shift + Signed 16bit light whole number.
        /// </summary>
        public float Value
        {
            get { return ParseSingle(m_data); }
            // Replaces the whole buffer, so any Alias or Channel set earlier is overwritten.
            set { m_data = ToArray(value); }
        }

        /// <summary>
        /// Global alias for a dynamic channel or state channel.
        /// </summary>
        public ushort Alias
        {
            // Alias is stored in bytes 0 and 1 in the platform byte order used by BitConverter,
            // and Channel is stored in byte 2.
            get { return BitConverter.ToUInt16(m_data, 0); }
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, m_data, 0, 2); }
        }

        public byte Channel
        {
            get { return m_data[2]; }
            set { m_data[2] = value; }
        }
    
        /// <summary>
        /// Create a typed value from raw data.
        /// </summary>
        public TypedValue(MacroValueType valueType, byte[] data) : this(valueType)
        {
            // Exactly DataSize bytes are required. The buffer is copied so the caller's array
            // stays independent of this value.
            if (data == null || data.Length != DataSize)
            {
                throw new ArgumentException("data", "Invalid length");
            }

            m_data = FastArray.CloneBuffer(data);
        }

        /// <summary>
        /// Channel is written first by the chained constructor, and Alias then fills bytes 0 and 1.
        /// </summary>
        public TypedValue(MacroValueType valueType, ushort alias, byte channelNumber) : this(valueType, channelNumber)
        {
            Alias = alias;
        }

        public TypedValue(MacroValueType valueType, byte channelNumber) : this(valueType)
        {
            Channel = channelNumber;
        }

        /// <summary>
        /// Create a typed value from a float.
        /// </summary>
        public TypedValue(MacroValueType valueType, float value) : this(valueType)
        {
            Value = value;
        }

        public TypedValue() : this(MacroValueType.Invalid)
        {
        }

        /// <summary>
        /// Every constructor goes through here so the buffer is always allocated before any
        /// property writes to it.
        /// </summary>
        private TypedValue(MacroValueType valueType)
        {
            m_data = new byte[DataSize];
            ValueType = valueType;
        }

        /// <summary>
        /// Create a float value from raw data.
        /// </summary>
        public static float ParseSingle(byte[] data)
        {
            // Byte 0 is the decimal shift and bytes 1 and 2 hold a signed 16-bit magnitude. For
            // example, bytes {1, 125, 0} give 125 / 10^1 = 12.5.
            if(data == null || data.Length < DataSize)
            {
                throw new ArgumentException("data", "Invalid length");
            }

            //Get the decimal point shift amount
            var decimalShift = (int) data[0];
            //Get the magnitude value
            var magnitude = BitConverter.ToInt16(data, 1);
            //Compute and return the float
            return (float) (magnitude/Math.Pow(10, decimalShift));
        }

        /// <summary>
        /// Create raw data from a float value.
        /// </summary>
        public static byte[] ToArray(float value)
        {
            //Convert the float into a string
            string str = (value == 0.0) ? "0" : value.ToString("####.####", CultureInfo.InvariantCulture);

            //Find the decimal point
            var index = str.IndexOf(".");            
            // The shift is the number of digits after the point. For example, 12.5 gives "12.5",
            // so the shift is 1 and the digits are "125".
            index = index == -1 ? 0:str.Length - 1 - index;
            str = str.Replace(".", "");

            //Get the value as a signed short
            short num;
            // If the digits without the point do not fit in a short (-32768 to 32767), the
            // magnitude is stored as 0 and the shift is kept.
            if(!short.TryParse(str, out num))
            {
                num = 0;
            }

            //Create a byte array to hold the result
            var b = new byte[DataSize];

            //Set the decimal shift, and magnitude in the data
            b[0] = (byte)index;
            // Bytes 1 and 2 hold the magnitude, so 12.5 encodes as {1, 125, 0}.
            Buffer.BlockCopy(BitConverter.GetBytes(num), 0, b, 1, 2);

            //Return the result;
            return b;
        }
    }
}
