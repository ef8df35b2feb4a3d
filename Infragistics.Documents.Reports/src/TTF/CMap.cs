using System.Collections.Generic;

namespace Infragistics.Documents.Reports.TTF
{
	/// <summary>
	/// The 'cmap' table: the Windows Unicode or symbol subtable (platform 3, format 4) and the
	/// Macintosh Roman subtable (platform 1, encoding 0, format 0). Either may be missing.
	/// </summary>
	internal class CMap
	{
		private CMapWin _win;
		private CMapMac _mac;

		public CMapWin Win
		{
			get { return _win; }
		}

		public CMapMac Mac
		{
			get { return _mac; }
		}

		/// <summary>
		/// Reads the table from the reader's current position, the start of the table.
		/// </summary>
		public void Load(Reader reader)
		{
			long start = reader.Stream.Position;
			reader.ReadUShort(); // version
			ushort count = reader.ReadUShort();

			List<ushort> platforms = new List<ushort>();
			List<ushort> encodings = new List<ushort>();
			List<uint> offsets = new List<uint>();
			for (int i = 0; i < count; i++)
			{
				platforms.Add(reader.ReadUShort());
				encodings.Add(reader.ReadUShort());
				offsets.Add(reader.ReadUInt());
			}

			for (int i = 0; i < count; i++)
			{
				long position = start + offsets[i];
				if (position >= reader.Stream.Length)
					continue;
				reader.Stream.Position = position;
				ushort format = reader.ReadUShort();

				// A Unicode subtable (encoding 1) is preferred over a symbol one (encoding 0).
				if (platforms[i] == 3 && format == 4 && (encodings[i] == 1 || encodings[i] == 0))
				{
					if (_win == null || (_win.EncodingId == 0 && encodings[i] == 1))
					{
						CMapWin win = new CMapWin(encodings[i]);
						win.Load(reader);
						_win = win;
					}
				}
				else if (platforms[i] == 1 && encodings[i] == 0 && format == 0 && _mac == null)
				{
					_mac = new CMapMac();
					_mac.Load(reader);
				}
			}
		}
	}

	/// <summary>
	/// A format 4 subtable: segments of character codes mapped by a delta or through the glyph
	/// id array. Load starts after the format word.
	/// </summary>
	internal class CMapWin
	{
		private ushort _encodingId;
		private ushort _length;
		private ushort _segCountX2;
		private ushort[] _endCount;
		private ushort[] _startCount;
		private short[] _idDelta;
		private ushort[] _idRangeOffs;
		private ushort[] _glyphIdArray;

		public CMapWin(ushort encodingId)
		{
			_encodingId = encodingId;
		}

		public ushort EncodingId { get { return _encodingId; } }

		public ushort Length { get { return _length; } }

		public ushort SegCountX2 { get { return _segCountX2; } }

		public ushort[] EndCount { get { return _endCount; } }

		public ushort[] StartCount { get { return _startCount; } }

		public short[] IdDelta { get { return _idDelta; } }

		public ushort[] IdRangeOffs { get { return _idRangeOffs; } }

		public ushort[] GlyphIdArray { get { return _glyphIdArray; } }

		public void Load(Reader reader)
		{
			_length = reader.ReadUShort();
			reader.ReadUShort(); // language
			_segCountX2 = reader.ReadUShort();
			reader.ReadUShort(); // searchRange
			reader.ReadUShort(); // entrySelector
			reader.ReadUShort(); // rangeShift

			int segCount = _segCountX2 / 2;
			_endCount = new ushort[segCount];
			for (int i = 0; i < segCount; i++)
				_endCount[i] = reader.ReadUShort();
			reader.ReadUShort(); // reservedPad
			_startCount = new ushort[segCount];
			for (int i = 0; i < segCount; i++)
				_startCount[i] = reader.ReadUShort();
			_idDelta = new short[segCount];
			for (int i = 0; i < segCount; i++)
				_idDelta[i] = reader.ReadShort();
			_idRangeOffs = new ushort[segCount];
			for (int i = 0; i < segCount; i++)
				_idRangeOffs[i] = reader.ReadUShort();

			int count = (_length - (16 + segCount * 8)) / 2;
			if (count < 0)
				count = 0;
			_glyphIdArray = new ushort[count];
			for (int i = 0; i < count; i++)
				_glyphIdArray[i] = reader.ReadUShort();
		}
	}

	/// <summary>
	/// A format 0 subtable: one glyph id byte for each of the 256 character codes. Load starts
	/// after the format word.
	/// </summary>
	internal class CMapMac
	{
		private ushort[] _glyphIdArray = new ushort[256];

		public ushort[] GlyphIdArray { get { return _glyphIdArray; } }

		public void Load(Reader reader)
		{
			reader.ReadUShort(); // length
			reader.ReadUShort(); // language
			for (int i = 0; i < 256; i++)
				_glyphIdArray[i] = (ushort)reader.Stream.ReadByte();
		}
	}
}
