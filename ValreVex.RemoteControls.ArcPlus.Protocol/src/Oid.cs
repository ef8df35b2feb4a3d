using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    /// <summary>
    /// Contains an OID object construct that is used to uniquely identify every piece of information
    /// managed by the hardware.
    /// </summary>
    public struct Oid
    {
        /// <summary>
        /// A private member to hold the internal byte array.
        /// </summary>
        private byte[] m_value;

        /// <summary>
        /// Gets an Oid object with the value null '0x00' for use as a stream service terminator.
        /// </summary>
        public static Oid Empty
        {
            // Empty holds a zero-length value; a default(Oid) has a null array instead, and
            // ToArray and ToPaddedArray throw on it.
            get { return s_empty; }
        }

        /// <summary>
        /// Initializes a new instance of the Oid class by creating an object from the specified byte array.
        /// </summary>
        /// <param name="value">The byte array value used to create the Oid object.</param>
        public Oid(byte[] value)
        {
            if (value != null)
            {
                // Takes a copy so that later changes to the caller's array cannot alter this Oid.
                m_value = FastArray.CloneBuffer(value);
            }
            else
            {
                m_value = new byte[0];
            }
        }

        /// <summary>
        /// Returns a new Oid object with the specified byte array as its value.
        /// </summary>
        /// <param name="value">The byte array value of the object.</param>
        /// <returns>An Oid object with the specified value.</returns>
        public static Oid CreateFromPaddedArray(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // The first byte is a length prefix, so the array must hold at least that many bytes
            // after it; e.g. {3, a, b, c} yields the OID bytes a, b, c.
            if ((value.Length == 0) || (value.Length < (value[0] + 1)))
            {
                throw new System.DataMisalignedException();
            }
            byte[] oid = new byte[value[0]];
            Buffer.BlockCopy(value, 1, oid, 0, value[0]);
            return new Oid(oid);
        }

        /// <summary>
        /// Tries to create an object of type Oid from the specified string value.
        /// </summary>
        /// <param name="value">The string value to construct the Oid object.</param>
        /// <param name="result">The newly constructed Oid object.</param>
        /// <returns>A boolean value that specifies if the construct was successful or not.</returns>
        public static bool TryParse(string value, out Oid result)
        {
            if (value == null)
            {
                // Null and empty input both parse successfully to an empty Oid.
                value = "";
            }
            bool success = true;
            result = Empty;

            List<int> valueArray = new List<int>();
            // Empty parts are dropped, so "1..2" parses as "1.2". A negative number is accepted by
            // int.TryParse, but only its low 7 bits are encoded.
            foreach (string part in value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int tempInt;
                if (int.TryParse(part, out tempInt))
                {
                    valueArray.Add(tempInt);
                }
                else
                {
                    success = false;
                    break;
                }
            }

            if (success)
            {
                List<byte> Oid = new List<byte>();
                foreach (int item in valueArray)
                {
                    List<byte> bytes = new List<byte>();
                    int temp = item;
                    // Each value is split into 7-bit groups; every group carries the continuation
                    // bit 0x80 except the last one.
                    do
                    {
                        bytes.Add((byte)((temp & 0x7F) | 0x80));
                        temp >>= 7;
                    }
                    while (temp > 0);
                    bytes.Reverse();
                    // After the reverse, the most significant group comes first and the last byte
                    // ends the value; e.g. 300 encodes as 0x82 0x2C.
                    bytes[bytes.Count - 1] = (byte)(bytes[bytes.Count - 1] & 0x7F);
                    Oid.AddRange(bytes);
                }
                result = new Oid(Oid.ToArray());
            }
            return success;
        }

        /// <summary>
        /// Converts the Oid object into its correct byte array representation.
        /// </summary>
        /// <returns>A byte array of the Oid object.</returns>
        public byte[] ToArray()
        {
            return FastArray.CloneBuffer(m_value);
        }

        /// <summary>
        /// Converts the Oid object into its correct byte array representation.
        /// </summary>
        /// <param name="length">The specified length of the byte array to convert the Oid object value into.</param>
        /// <returns>A byte array of the Oid object with a length of the number of specified bytes.</returns>
        public byte[] ToPaddedArray(int length)
        {
            // One byte is reserved for the length prefix, so the data may be at most length - 1
            // bytes. This check runs before the length check, so an empty OID with length 1
            // reports the length error.
            if (m_value.Length > (length - 1))
            {
                throw new ArgumentException("OID data length is larger than the requested length", "length");
            }
            if (length <= 1)
            {
                throw new ArgumentException("Length must be greater than 1.", "length");
            }

            byte[] buffer = new byte[length];
            // The length prefix is a single byte, and the bytes after the data stay zero as
            // padding.
            buffer[0] = (byte)m_value.Length;
            Buffer.BlockCopy(m_value, 0, buffer, 1, m_value.Length);
            return buffer;
        }

        /// <summary>
        /// Converts the byte array value of the object into a int array with a length specified by the number of 
        /// integer values to convert from the byte array.
        /// </summary>
        /// <returns>A int array containing the integer values of the Oid object.</returns>
        public int[] ToValueArray()
        {
            List<int> Values = new List<int>();
            List<byte> tempBytes = new List<byte>();
            foreach (byte data in m_value)
            {
                tempBytes.Add(data);
                // A byte with the high bit clear ends a value; trailing bytes that have the high
                // bit set and no terminator are dropped.
                if ((data & 0x80) == 0)
                {
                    int tempValue = 0;
                    // Reversing puts the least significant group first, so group i is shifted by
                    // 7*i bits; the result exceeds int range after five groups.
                    tempBytes.Reverse();
                    for (int i = 0; i < tempBytes.Count; i++)
                    {
                        tempValue += (tempBytes[i] & 0x7F) << (i * 7);
                    }
                    Values.Add(tempValue);
                    tempBytes.Clear();
                }
            }
            return Values.ToArray();
        }

        /// <summary>
        /// Gets the integer values of the object separated by decimal characters.
        /// </summary>
        /// <returns>A string containing the integer values of the object separated by decimal characters.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            int[] values = ToValueArray();
            for (int i = 0; i < values.Length; i++)
            {
                sb.Append(values[i]);
                if (i < (values.Length - 1))
                {
                    sb.Append(".");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Determines if the of the given Oid objects are equal in a value comparison.
        /// </summary>
        /// <param name="oid1">First Oid object to compare.</param>
        /// <param name="oid2">Second Oid object to compare.</param>
        /// <returns>A boolean value that determines whether the objects are equal or not.</returns>
        public static bool operator ==(Oid oid1, Oid oid2)
        {
            // These comparisons box the struct, so they are never true and this branch never
            // returns.
            if ((oid1 == null) || (oid2 == null))
            {
                return false;
            }

            bool match = true;
            byte[] oid1Bytes = oid1.ToArray();
            byte[] oid2Bytes = oid2.ToArray();

            match = oid1Bytes.Length == oid2Bytes.Length;
            if (match)
            {
                for (int i = 0; i < oid1Bytes.Length; i++)
                {
                    if (oid1Bytes[i] != oid2Bytes[i])
                    {
                        match = false;
                        break;
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Determines if the of the given Oid objects are not equal in a value comparison.
        /// </summary>
        /// <param name="oid1">First Oid object to compare.</param>
        /// <param name="oid2">Second Oid object to compare.</param>
        /// <returns>A boolean value that determines whether the objects are not equal or not.</returns>
        public static bool operator !=(Oid oid1, Oid oid2)
        {
            return !(oid1 == oid2);
        }

        /// <summary>
        /// Determines if the specified object is of the type of the same object as this one and assesses whether 
        /// they are equal based on their values.
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns>A boolean value that identifies whether this object is the same type as the specified object 
        /// and whether the values of the objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // Null and objects that are not an Oid are never equal to this one.
            if (!(obj is Oid))
            {
                return false;
            }
            return (this == (Oid)obj);
        }

        /// <summary>
        /// Gets a value that identifies if this object is unique based on the its properties and values.
        /// </summary>
        /// <returns>An integer of the calculated hash.</returns>
        public override int GetHashCode()
        {
            int hash = 0;
            if (m_value != null)
            {
                foreach (byte data in m_value)
                {
                    // XOR-ing the bytes ignores their order, so permuted OIDs share a hash; this
                    // stays consistent with ==, which compares the bytes in order.
                    hash ^= data.GetHashCode();
                }
            }
            return hash;
        }

        /// <summary>
        /// A private member to hold an Oid structure with a null vaue.
        /// </summary>
        private static Oid s_empty = new Oid(new byte[0]);
    }
}
