using System;
using System.IO;

namespace ValreVex.Core
{
    /// <summary>
    /// Implements a <see cref="BinaryReader"/> that reads in as big-endian.
    /// </summary>
    public class BigEndianBinaryReader : BinaryReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BigEndianBinaryReader"/> class.
        /// </summary>
        /// <param name="input"></param>
        public BigEndianBinaryReader(System.IO.Stream input)
            : base(input)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BigEndianBinaryReader"/> class.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="encoding"></param>
        public BigEndianBinaryReader(System.IO.Stream input, System.Text.Encoding encoding)
            : base(input, encoding)
        {
        }

        /// <summary>
        /// Read n bytes from the stream and return them in reversed order.
        /// </summary>
        /// <param name="count">Number of bytes to read.</param>
        /// <returns>The byte[] from the stream, in reverse order.</returns>
        public byte[] ReadAndReverseBytes(int count)
        {
            // ReadBytes returns fewer bytes at end of stream instead of throwing, so a short read
            // yields a short array here.
            byte[] data = this.ReadBytes(count);
            // Reversing turns the big-endian bytes from the stream into the little-endian order
            // BitConverter expects on Windows machines.
            Array.Reverse(data);
            return data;
        }

        /// <inheritdoc />
        public override double ReadDouble()
        {
            // With fewer than 8 bytes left in the stream, BitConverter throws ArgumentException
            // rather than EndOfStreamException.
            return BitConverter.ToDouble(ReadAndReverseBytes(8), 0);
        }

        /// <inheritdoc />
        public override short ReadInt16()
        {
            return BitConverter.ToInt16(ReadAndReverseBytes(2), 0);
        }
        
        /// <inheritdoc />
        public override int ReadInt32()
        {
            return BitConverter.ToInt32(ReadAndReverseBytes(4), 0);
        }

        /// <inheritdoc />
        public override long ReadInt64()
        {
            return BitConverter.ToInt64(ReadAndReverseBytes(8), 0);
        }

        /// <inheritdoc />
        public override float ReadSingle()
        {
            return BitConverter.ToSingle(ReadAndReverseBytes(4), 0);
        }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public override ushort ReadUInt16()
        {
            return BitConverter.ToUInt16(ReadAndReverseBytes(2), 0);
        }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public override uint ReadUInt32()
        {
            return BitConverter.ToUInt32(ReadAndReverseBytes(4), 0);
        }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public override ulong ReadUInt64()
        {
            return BitConverter.ToUInt64(ReadAndReverseBytes(8), 0);
        }
    }
}
