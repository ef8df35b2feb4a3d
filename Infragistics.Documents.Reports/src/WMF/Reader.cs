/*
 * Reads little-endian integers and three-byte colours from a stream it shares with its callers.
 * Metafile and the object Load methods mix these reads with direct Position changes through
 * Stream, so each read continues where the last one stopped.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.WMF 
{
    class Reader 
    {
        #region Fields
        Stream _stream;
        #endregion

        #region Constructors
        public Reader(Stream stream) 
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            _stream = stream;
        }
        #endregion

        #region Properties
        public Stream Stream
        {
            get
            {
                return _stream;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads blue, green, red and one skipped byte, and passes them to Color in red, green,
        /// blue order.
        /// </summary>
        public Color ReadBGRColor() 
        {
            byte b = (byte)_stream.ReadByte();
            byte g = (byte)_stream.ReadByte();
            byte r = (byte)_stream.ReadByte();
            _stream.Position += 1;
            return new Color(r, g, b);
        }
        public int ReadByte() 
        {
            return _stream.ReadByte();
        }
        /// <summary>
        /// Same byte order as ReadShort, over four bytes.
        /// </summary>
        public int ReadInt() 
        {
            int a = _stream.ReadByte();
            int b = _stream.ReadByte();
            int c = _stream.ReadByte();
            int d = _stream.ReadByte();
            b <<= 8;
            c <<= 16;
            d <<= 24;
            return d | c | b | a;
        }
        /// <summary>
        /// Passes the three bytes to Color in the order read, then skips the fourth.
        /// </summary>
        public Color ReadRGBColor() 
        {
            byte a = (byte)_stream.ReadByte();
            byte b = (byte)_stream.ReadByte();
            byte c = (byte)_stream.ReadByte();
            _stream.Position += 1;
            return new Color(a, b, c);
        }
        /// <summary>
        /// Low byte first: bytes 0x34 then 0x12 give 0x1234, and values with the high bit set
        /// become negative.
        /// </summary>
        public short ReadShort() 
        {
            int low = _stream.ReadByte();
            int high = _stream.ReadByte();
            high <<= 8;
            return (short)(high | low);
        }
        public uint ReadUInt() 
        {
            uint a = (uint)_stream.ReadByte();
            uint b = (uint)_stream.ReadByte();
            uint c = (uint)_stream.ReadByte();
            uint d = (uint)_stream.ReadByte();
            b <<= 8;
            c <<= 16;
            d <<= 24;
            return d | c | b | a;
        }
        #endregion
    }
}
