/*
 * Reads and writes big-endian integers on a stream supplied by the caller. Reader builds each
 * value from single bytes, most significant first, and Writer emits bytes in that same order, so a
 * value written with WriteUShort or WriteUInt reads back unchanged. Neither class opens or closes
 * the stream.
 */
using System.IO;

namespace Infragistics.Documents.Reports.TTF
{
#region Reader

internal class Reader
{
	#region Members

	private Stream _stream;

	#endregion // Members

	#region Constructor

	public Reader(Stream stream)
	{
		_stream = stream;
	}
	#endregion //Constructor

	#region Properties

	public Stream Stream
	{
		get { return _stream; }
	}
	#endregion // Properties

	#region Methods

	/// <summary>
	/// Allocates a new buffer of the requested size and fills it from the current stream position.
	/// </summary>
	public byte[] ReadBlock(int size)
	{
		byte[] buffer = new byte[size];
		_stream.Read(buffer, 0, size);
		return buffer;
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
	/// Bytes 00 00 01 02 give 258; a first byte of 0x80 or more lands in the sign bit and gives a
	/// negative result.
	/// </summary>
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

	/// <summary>
	/// The 16-bit value is truncated to short, so bytes FF FE give -2.
	/// </summary>
	public short ReadShort()
	{
		int b2 = _stream.ReadByte();
		int b1 = _stream.ReadByte();

		b2 <<= 8;

		int n = b2 | b1;
		return (short)n;
	}

	public uint ReadUInt()
	{
		int b4 = _stream.ReadByte();
		int b3 = _stream.ReadByte();
		int b2 = _stream.ReadByte();
		int b1 = _stream.ReadByte();

		b4 <<= 24;
		b3 <<= 16;
		b2 <<= 8;

		return (uint)(b4 | b3 | b2 | b1);
	}

	public ushort ReadUShort()
	{
		int b2 = _stream.ReadByte();
		int b1 = _stream.ReadByte();

		b2 <<= 8;

		int n = b2 | b1;
		return (ushort)n;
	}

	#endregion // Methods
}

#endregion // Reader

#region Writer

internal class Writer
{
	#region Members

	private Stream _stream;

	#endregion

	#region Constructor

	public Writer(Stream stream)
	{
		_stream = stream;
	}

	#endregion

	#region Methods

	public void WriteBlock(byte[] buffer)
	{
		_stream.Write(buffer, 0, buffer.Length);
	}

	/// <summary>
	/// Most significant byte first: 0x01020304 is written as 01 02 03 04.
	/// </summary>
	public void WriteUInt(uint value)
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

	public void WriteUShort(ushort value)
	{
		byte b2 = (byte)(value >> 8);
		byte b1 = (byte)(value);

		_stream.WriteByte(b2);
		_stream.WriteByte(b1);
	}
	#endregion // Methods
}
#endregion // Writer
}
