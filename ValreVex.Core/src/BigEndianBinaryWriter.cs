using System;
using System.IO;
using System.Text;

namespace ValreVex.Core
{
    /// <summary>
    /// Writes out data as big-endian.
    /// </summary>
    public class BigEndianBinaryWriter : BinaryWriter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BigEndianBinaryWriter"/> class.
        /// </summary>
        /// <param name="output"></param>
        public BigEndianBinaryWriter(Stream output)
            : base(output)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BigEndianBinaryWriter"/> class.
        /// </summary>
        /// <param name="output"></param>
        /// <param name="encoding"></param>
        public BigEndianBinaryWriter(Stream output, Encoding encoding)
            : base(output, encoding)
        {
        }

        /// <summary>
        /// Reverses a byte []'s contents and writes them to the output.
        /// </summary>
        /// <param name="array"></param>
        public void ReverseAndWrite(byte[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // The caller's array is cloned first so that reversing in place never alters the
            // buffer it passed in.
            array = FastArray.CloneBuffer(array);
            Array.Reverse(array);
            // Calls the byte[] overload of Write, which writes the bytes as they are, so there is
            // no recursion back into the overrides below.
            this.Write(array);
        }

        /// <summary>
        /// Reverse the order of a section of a buffer and write it to the output.
        /// </summary>
        /// <param name="buffer">The buffer to read data from.</param>
        /// <param name="index">The index within the buffer to start reading.</param>
        /// <param name="count">Number of bytes to read.</param>
        public void ReverseAndWrite(byte[] buffer, int index, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // An empty buffer always fails here, even with a count of zero.
            if (index < 0 || index >= buffer.Length)
            {
                throw new ArgumentException("Index is outisde of the bounds of the array.", "index");
            }
            // A negative count passes this check and then makes the array allocation below throw.
            if (index + count > buffer.Length)
            {
                throw new ArgumentException("Array is not long enough for requested number of bytes.", "count");
            }
            // The section is copied out here, and ReverseAndWrite then clones it again before
            // reversing.
            byte[] temp = new byte[count];
            Buffer.BlockCopy(buffer, index, temp, 0, count);
            this.ReverseAndWrite(temp);
        }
    
        /// <inheritdoc />
        public override void Write(double value)
        {
            // BitConverter gives little-endian bytes on Windows machines, so reversing them puts
            // the most significant byte first.
            ReverseAndWrite(BitConverter.GetBytes(value));
        }
    
        /// <inheritdoc />
        public override void Write(float value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }

        /// <inheritdoc />
        public override void Write(int value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }

        /// <inheritdoc />
        public override void Write(long value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }

        /// <inheritdoc />
        public override void Write(short value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public override void Write(uint value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public override void Write(ulong value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public override void Write(ushort value)
        {
            ReverseAndWrite(BitConverter.GetBytes(value));
        }
    }
}
