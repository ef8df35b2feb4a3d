/*
 * Compresses and decompresses data framed like a zlib stream: Deflate writes a two-byte header,
 * the raw output of System.IO.Compression.DeflateStream, and a four-byte checksum of the
 * uncompressed bytes, each multi-byte value high byte first. Inflate skips the first two bytes of
 * its input and decompresses the rest. Deflate resets the shared Checksum before each use, so one
 * compressor instance can serve several calls in turn.
 */
using System;
using System.IO;
using System.IO.Compression;
namespace Infragistics.Documents.Reports.Utils
{
    class FlateCompressor
    {
        private Checksum _checksum;

        public FlateCompressor()
        {
            _checksum = new Checksum();
        } // constructor

        public MemoryStream Deflate(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            MemoryStream temp = new MemoryStream();
            Deflate(stream, temp);
            return temp;
        } // Deflate

        public void Deflate(Stream input, Stream output)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (output == null)
                throw new ArgumentNullException("output");

            MemoryStream buffer = new MemoryStream();
            // The input, from its current position, is read into one buffer sized by its total
            // Length.
            byte[] bytes = new byte[(int)input.Length];
            // Disposing the DeflateStream at the end of the using block flushes the last
            // compressed bytes into buffer, so buffer is read only after the block.
            using (DeflateStream sinput = new DeflateStream(buffer, CompressionMode.Compress))
            {
                input.Read(bytes, 0, bytes.Length);
                sinput.Write(bytes, 0, bytes.Length);
            }
            // Keeps the uncompressed bytes, because the checksum is computed over the input rather
            // than the compressed output.
            byte[] data = bytes;
            bytes = buffer.ToArray();

            WriteShort(output, 18569);
            output.Write(bytes, 0, bytes.Length);
            _checksum.Reset();
            _checksum.Update(data, 0, data.Length);
            // The 32-bit checksum is split into its upper and lower 16 bits, upper half written
            // first.
            WriteShort(output, (short)(_checksum.Value >> 16));
            WriteShort(output, (short)(_checksum.Value & 65535));
        } // Deflate

        public static MemoryStream Inflate(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            MemoryStream temp = new MemoryStream();
            Inflate(stream, temp);
            return temp;
        } // Inflate

        public static void Inflate(Stream input, Stream output)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (output == null)
                throw new ArgumentNullException("output");

            // Skips the two header bytes Deflate writes; the data is then read in chunks of 1000
            // bytes until DeflateStream returns none.
            input.Position = 2;
            byte[] bytes = new byte[1000];
            using (DeflateStream sinput = new DeflateStream(input, CompressionMode.Decompress))
            {
                while (true)
                {
                    int size = sinput.Read(bytes, 0, bytes.Length);
                    if (size == 0)
                        break;
                    output.Write(bytes, 0, size);
                }
            }
        } // Inflate

        /// <summary>
        /// Writes the passed-in value in byte order as expected by zlib.
        /// </summary>
        /// <param name="stream">stream to write to</param>
        /// <param name="value">value to write</param>
        private static void WriteShort(Stream stream, short value)
        {
            // High byte first; for example 0x1234 is written as 0x12 then 0x34.
            byte hi = (byte)(value >> 8);
            byte lo = (byte)value;
            stream.WriteByte(hi);
            stream.WriteByte(lo);
        }

        class Checksum
        {
            private static uint Base = 65521;

            private uint _value;

            public Checksum()
            {
                _value = 1;
            } // constructor

            public void Reset()
            {
                _value = 1;
            } // Reset

            public uint Value
            {
                get
                {
                    return _value;
                }
            }

            /// <summary>
            /// s1 is one plus the sum of the bytes and s2 the sum of the successive s1 values, both
            /// modulo 65521, packed with s2 in the high half and s1 in the low half. For the single
            /// byte 97 after Reset, s1 and s2 both become 98, so the value is 98 * 65536 + 98.
            /// </summary>
            public void Update(byte[] buffer, int offset, int size)
            {
                uint s1 = _value & 0xffff;
                uint s2 = _value >> 16;

                while (size > 0)
                {
                    // Reducing modulo Base every 3800 bytes keeps s1 and s2 within the uint range
                    // between reductions.
                    int n = 3800;
                    if (n > size)
                        n = size;
                    size -= n;
                    while (n-- > 0)
                    {
                        s1 = s1 + (uint)(buffer[offset++] & 0xff);
                        s2 = s2 + s1;
                    }
                    s1 %= Base;
                    s2 %= Base;
                }

                _value = (s2 << 16) | s1;
            } // Update

        } // class Checksum

    } // class FlateCompressor
} // namespace
