/*
 * Spools blocks of data to a file in compressed form and reads them back on demand. A caller takes
 * a Writer from GetWriter, fills its in-memory stream and calls Close, which deflates the bytes,
 * appends them to the file and returns a Marker with their offset and compressed size. GetReader
 * with that marker reads the range back, inflates it and wraps it in a Reader. Ints, shorts and
 * chars are stored most significant byte first, floats in BitConverter's byte order. One static
 * lock serializes file access across all FileBuffer instances.
 */
using System;
using System.Text;
using System.IO;

namespace Infragistics.Documents.Reports.Utils
{
	/// <summary>
	/// Handle to one compressed block: its byte offset in the file and its compressed length.
	/// </summary>
	class Marker : IMarker
	{
		private FileBuffer _fb;
		private long _position;
		private long _size;

		public Marker(FileBuffer fb, long position, long size)
		{
			_fb = fb;
			_position = position;
			_size = size;
		}

		public FileBuffer FileBuffer
		{
			get { return _fb; }
		}

		public long Position
		{
			get { return _position; }
		}

		public long Size
		{
			get { return _size; }
		}
	}

	class Reader : IReader
	{
		private MemoryStream _stream; 

		public Reader(MemoryStream stream)
		{
			_stream = stream;
		}

		/// <summary>
		/// Drops the stream reference, so any later read on this Reader fails.
		/// </summary>
		public void Close()
		{
			_stream = null;
		}

		public byte[] ReadBlock(int size)
		{
			byte[] buffer = new byte[size];
			_stream.Read(buffer, 0, size);
			return buffer;
		}

		public void ReadBlock(byte[] buffer)
		{
			ReadBlock(buffer, 0, buffer.Length);
		}

		public void ReadBlock(byte[] buffer, int size)
		{
			ReadBlock(buffer, 0, size);
		}

		public void ReadBlock(byte[] buffer, int offset, int size)
		{
			_stream.Read(buffer, offset, size);
		}

		/// <summary>
		/// Only a byte of 1 gives true; 0, any other value and -1 at end of stream give false.
		/// </summary>
		public bool ReadBoolean()
		{
			int b = _stream.ReadByte();
			if (b == 1)
				return true;
			return false;
		}

		public int ReadByte()
		{
			return _stream.ReadByte();
		}

		public char ReadChar()
		{
			int b2 = _stream.ReadByte();
			int b1 = _stream.ReadByte();

			b2 <<= 8;

			int n = b2 | b1;
			return (char)n;
		}

		/// <summary>
		/// Bytes reach BitConverter in stream order, the same order WriteFloat took from
		/// BitConverter.GetBytes, so a float round-trips between machines of the same byte order.
		/// </summary>
		public float ReadFloat()
		{
			byte[] bytes = new byte[4];
			bytes[0] = (byte)ReadByte();
			bytes[1] = (byte)ReadByte();
			bytes[2] = (byte)ReadByte();
			bytes[3] = (byte)ReadByte();
			return BitConverter.ToSingle(bytes, 0);
		}

		public int ReadInt()
		{
			int b4 = _stream.ReadByte();
			int b3 = _stream.ReadByte();
			int b2 = _stream.ReadByte();
			int b1 = _stream.ReadByte();

			b4 <<= 24;
			b3 <<= 16;
			b2 <<= 8;

			return b4 | b3 | b2 | b1;
		}

		public short ReadShort()
		{
			int b2 = _stream.ReadByte();
			int b1 = _stream.ReadByte();

			b2 <<= 8;

			int n = b2 | b1;
			return (short)n;
		}		
	}

	class Writer : IWriter
	{
		private FileBuffer _fb;
		private MemoryStream _stream;

		public Writer(FileBuffer fb)
		{
			_fb = fb;
			// Data collects in memory and reaches the file only when Close is called.
			_stream = new MemoryStream();
		}

		/// <summary>
		/// Hands the buffered bytes to FileBuffer.Write and then drops the stream, so each Writer
		/// yields one marker and accepts no writes afterwards.
		/// </summary>
		public IMarker Close()
		{
			IMarker marker = _fb.Write(_stream);
			_stream = null;
			return marker;
		}

		public void WriteBlock(byte[] buffer)
		{
			_stream.Write(buffer, 0, buffer.Length);
		}

		public void WriteBlock(byte[] buffer, int size)
		{
			_stream.Write(buffer, 0, size);
		}

		public void WriteBlock(byte[] buffer, int offset, int size)
		{
			_stream.Write(buffer, offset, size);
		}

		public void WriteBoolean(bool value)
		{
			if (value)
				_stream.WriteByte((byte)1);
			else
				_stream.WriteByte((byte)0);
		}

		public void WriteByte(byte b)
		{
			_stream.WriteByte(b);
		}

		public void WriteChar(char value)
		{
			byte b2 = (byte)(value >> 8);
			byte b1 = (byte)(value);

			_stream.WriteByte(b2);
			_stream.WriteByte(b1);
		}

		public void WriteFloat(float value)
		{
			byte[] bytes = BitConverter.GetBytes(value);
			_stream.Write(bytes, 0, 4);
		}

		public void WriteInt(int value)
		{
			byte b4 = (byte)(value >> 24);
			byte b3 = (byte)(value >> 16);
			byte b2 = (byte)(value >> 8);
			byte b1 = (byte)(value);

			_stream.WriteByte(b4);
			_stream.WriteByte(b3);
			_stream.WriteByte(b2);
			_stream.WriteByte(b1);
		}

		public void WriteShort(short value)
		{
			byte b2 = (byte)(value >> 8);
			byte b1 = (byte)(value);

			_stream.WriteByte(b2);
			_stream.WriteByte(b1);
		}
	}

	public class FileBuffer
	{
		/// <summary>
		/// Static, so each seek-then-read or seek-then-write pair is serialized across every
		/// FileBuffer, keeping another thread from moving the file position in between.
		/// </summary>
		private static object _syncObject = new object();

		private string _fileName;
		private FileStream _stream;
		private FlateCompressor _compressor;

		public FileBuffer(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			
			_fileName = fileName;
			// FileMode.Create truncates an existing file of that name, and FileShare.None keeps
			// others from opening it meanwhile.
			_stream = new FileStream(_fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
			_compressor = new FlateCompressor();
		}

		/// <summary>
		/// No file name is kept, so Close closes this stream but does not delete its file.
		/// </summary>
		public FileBuffer(FileStream fs)
		{
			_stream = fs;
			_compressor = new FlateCompressor();
		}

		internal MemoryStream Read(IMarker marker)
		{
			// The cast requires a marker made by Write; any other IMarker implementation throws
			// InvalidCastException.
			Marker m = (Marker)marker;
			byte[] bytes = new byte[m.Size];

			lock (_syncObject)
			{
				_stream.Position = m.Position;
				_stream.Read(bytes, 0, bytes.Length);
			}

			// Inflation runs outside the lock because it touches only the copied bytes; Position
			// is reset so the Reader starts at the first byte.
			MemoryStream ms = new MemoryStream(bytes);
			ms = FlateCompressor.Inflate(ms);
			ms.Position = 0;
			return ms;
		}

		internal IMarker Write(MemoryStream stream)
		{
			Marker m = null;

			lock (_syncObject)
			{
				// Rewinds first because a Writer leaves its stream positioned at the end, and the
				// whole content must be deflated.
				stream.Position = 0;
				stream = _compressor.Deflate(stream);

				// Blocks are only appended: the file length before the write becomes the block's
				// offset, and the deflated length its size.
				_stream.Position = _stream.Length;
				m = new Marker(this, _stream.Position, stream.Length);
				_stream.Write(stream.ToArray(), 0, (int)stream.Length);
			}
			return m;
		}

		/// <summary>
		/// Closes the file and deletes it only when this buffer created it by name; markers issued
		/// earlier can no longer be read.
		/// </summary>
		public void Close()
		{
			if (_stream != null)
				_stream.Close();
			if (_fileName != null)
				File.Delete(_fileName);
			_stream = null;
			_compressor = null;
		}

		public IReader GetReader(IMarker marker)
		{
			if (marker == null)
				throw new ArgumentNullException("marker");

			// Each call inflates the block anew, so every Reader gets its own stream.
			return new Reader(Read(marker));
		}

		public IWriter GetWriter()
		{
			return new Writer(this);
		}
	}
}
