/*
 * Reads the OS/2 table's weight class, selection flags, typographic and Windows ascent and
 * descent, code page ranges and cap height, and skips the other fields. Load reads in strict
 * sequence through the big-endian Reader, so the Reader must sit at the table start.
 */
using System;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.TTF
{
#region OS2

internal class OS2
{
	#region Members

	ushort _version;
	ushort _uSWeightClass;
	ushort _fSSelection;
	short _sTypeAscender;
	short _sTypeDescender;
	ushort _uSWinAscent;
	ushort _uSWinDescent;
	uint[] _uLCodePageRange;
	short _sCapHeight;

	#endregion // Members

	#region Constructor

	public OS2 ()
	{
		// Two 32-bit masks, left at zero when the table version is 0.
		_uLCodePageRange = new uint[2];
	}
	#endregion // Constructor

	#region Properties

	public ushort FSSelection
	{
		get { return _fSSelection; }
	}

	public short SCapHeight
	{
		get { return _sCapHeight; }
	}

	public short STypeAscender
	{
		get { return _sTypeAscender; }
	}

	public short STypeDescender
	{
		get { return _sTypeDescender; }
	}

	public uint[] ULCodePageRange
	{
		get { return _uLCodePageRange; }
	}

	public ushort USWeightClass
	{
		get { return _uSWeightClass; }
	}

	public ushort USWinAscent
	{
		get { return _uSWinAscent; }
	}

	public ushort USWinDescent
	{
		get { return _uSWinDescent; }
	}

	public ushort Version
	{
		get { return _version; }
	}

	#endregion // Properties

	#region Methods

	/// <summary>
	/// Every discarded read consumes exactly the bytes of a skipped field; removing or reordering
	/// one shifts every field read after it.
	/// </summary>
	public void Load(Reader reader)
	{
		_version = reader.ReadUShort ();
		reader.ReadShort();
		_uSWeightClass = reader.ReadUShort();
		reader.ReadUShort();
		reader.ReadUShort();
		for (int i = 0; i < 10; i++)
			reader.ReadShort();
		reader.ReadUShort();
		reader.ReadBlock(10);
		for (int i = 0; i < 4; i++)
			reader.ReadUInt();

		reader.ReadBlock(4);	// skip achVendID

		_fSSelection = reader.ReadUShort();
		reader.ReadUShort();
		reader.ReadUShort();
		_sTypeAscender = reader.ReadShort();
		_sTypeDescender = reader.ReadShort();
		reader.ReadShort();
		_uSWinAscent = reader.ReadUShort();
		_uSWinDescent = reader.ReadUShort();
		// Code page ranges are read only when the version is above 0; version 0 yields zero masks
		// without reading.
		if (_version > 0)
		{
			_uLCodePageRange[0] = reader.ReadUInt ();
			_uLCodePageRange[1] = reader.ReadUInt ();
		}
		else
		{
			_uLCodePageRange[0] = 0;
			_uLCodePageRange[1] = 0;
		}

		// Cap height is read only from version 2 on, after one skipped 16-bit field; otherwise it
		// stays 0.
		if (_version > 1)
		{
			reader.ReadUShort();
			_sCapHeight = reader.ReadShort ();
		}
	}
	#endregion // Methods
}
#endregion // OS2
}
