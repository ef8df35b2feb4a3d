using System;
using System.Globalization;

namespace ValreVex.Core
{
    /// <summary>
    /// A six-byte hardware (MAC) address, written as six hex pairs joined by dashes
    /// (00-1A-2B-3C-4D-5E). <see cref="Invalid"/> (all zeros) stands for no address.
    /// </summary>
    public struct MacAddress : IEquatable<MacAddress>
    {
        /// <summary>Number of bytes in an address.</summary>
        public const int Size = 6;

        /// <summary>The address that stands for no address.</summary>
        public static readonly MacAddress Invalid = new MacAddress(new byte[Size]);

        private readonly byte[] m_bytes;

        public MacAddress(byte[] bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            if (bytes.Length != Size)
                throw new ArgumentException("A MAC address has " + Size + " bytes.", "bytes");
            m_bytes = (byte[])bytes.Clone();
        }

        /// <summary>Returns a copy of the six address bytes.</summary>
        public byte[] ToArray()
        {
            return m_bytes == null ? new byte[Size] : (byte[])m_bytes.Clone();
        }

        /// <summary>
        /// Reads an address written as six hex pairs, separated by dashes, colons or nothing.
        /// On failure the result is <see cref="Invalid"/>.
        /// </summary>
        public static bool TryParse(string text, out MacAddress address)
        {
            address = Invalid;
            if (text == null)
                return false;
            string digits = text.Trim().Replace("-", "").Replace(":", "");
            if (digits.Length != Size * 2)
                return false;
            byte[] bytes = new byte[Size];
            for (int i = 0; i < Size; i++)
            {
                if (!byte.TryParse(digits.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            address = new MacAddress(bytes);
            return true;
        }

        public bool Equals(MacAddress other)
        {
            byte[] mine = ToArray();
            byte[] theirs = other.ToArray();
            for (int i = 0; i < Size; i++)
            {
                if (mine[i] != theirs[i])
                    return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is MacAddress && Equals((MacAddress)obj);
        }

        public override int GetHashCode()
        {
            int hash = 0;
            foreach (byte b in ToArray())
                hash = hash * 31 + b;
            return hash;
        }

        public static bool operator ==(MacAddress left, MacAddress right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MacAddress left, MacAddress right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return BitConverter.ToString(ToArray());
        }
    }
}
