using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Reads and writes the big-endian values of Gsc packets at a running index, which each call
    /// moves past the value.
    /// </summary>
    public static class GscBigEndianConverter
    {
        public static ushort ToUInt16(byte[] buffer, int index)
        {
            return (ushort)((buffer[index] << 8) | buffer[index + 1]);
        }

        public static ushort ToUInt16(byte[] buffer, ref int index)
        {
            ushort value = ToUInt16(buffer, index);
            index += 2;
            return value;
        }

        public static uint ToUInt32(byte[] buffer, int index)
        {
            return ((uint)ToUInt16(buffer, index) << 16) | ToUInt16(buffer, index + 2);
        }

        public static uint ToUInt32(byte[] buffer, ref int index)
        {
            uint value = ToUInt32(buffer, index);
            index += 4;
            return value;
        }

        public static float ToSingle(byte[] buffer, ref int index)
        {
            float value = BigEndianConverter.ToSingle(buffer, index);
            index += 4;
            return value;
        }

        public static byte[] GetBytes(ushort value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        public static byte[] GetBytes(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        public static void CopyToArray(ushort value, byte[] buffer, ref int index)
        {
            CopyToArray(GetBytes(value), buffer, ref index);
        }

        public static void CopyToArray(uint value, byte[] buffer, ref int index)
        {
            CopyToArray(GetBytes(value), buffer, ref index);
        }

        public static void CopyToArray(float value, byte[] buffer, ref int index)
        {
            CopyToArray(BigEndianConverter.GetBytes(value), buffer, ref index);
        }

        private static void CopyToArray(byte[] bytes, byte[] buffer, ref int index)
        {
            bytes.CopyTo(buffer, index);
            index += bytes.Length;
        }
    }
}
