/*
 * Reads a font's naming table into seven strings, one per name ID from 0 to 6. Load first picks
 * one record per ID from the record list, then seeks into the string area to decode each chosen
 * string through CharBuffer. The Reader must start at the table's first byte, and Load leaves the
 * stream position inside the string area.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.TTF
{
#region Name

internal class Name
{
	#region Fields

	private ushort _numNameRecords;
	private ushort _offsetStrings;
	private string[] _names;

	#endregion // Fields

	#region Constructor

	public Name()
	{
		// Always seven slots; after Load each holds a string, empty where no record was chosen.
		_names = new string[7];
	}

	#endregion // Constructor

	#region Properties

	public string[] Names
	{
		get { return _names; }
	}

	#endregion // Properties

	#region Methods

	public void Load(Reader reader)
	{
		// Kept because string offsets are counted from the table start, not from the current
		// position.
		long tableStart = reader.Stream.Position;

		// A slot whose Length is 0 counts as not yet chosen.
		NameReference[] nameProps = new NameReference[7];
		for (int i = 0; i < 7; i++)
			nameProps[i] = new NameReference();

		ushort format = reader.ReadUShort();

		_numNameRecords = reader.ReadUShort();
		_offsetStrings = reader.ReadUShort();
		for (int i = 0; i < _numNameRecords; i++)
		{
			ushort platformId = reader.ReadUShort();
			ushort encodingId = reader.ReadUShort();
			ushort languageId = reader.ReadUShort();
			ushort nameId = reader.ReadUShort();
			ushort length = reader.ReadUShort();
			ushort offset = reader.ReadUShort();

			// IDs 7 and above are read past but ignored.
			if (nameId >=7)
				continue;

			// The first accepted record with nonzero length wins, while a zero-length record
			// leaves the slot open for a later one.
			if (nameProps[nameId].Length > 0)
				continue;

			// Platform 3 records are accepted only with language 1033, platform 1 records with any
			// language, and other platforms not at all.
			switch (platformId)
			{
				case 3:
					if (languageId != 1033)
						continue;
					nameProps[nameId].Platform = platformId;
					nameProps[nameId].Length = length;
					nameProps[nameId].Offset = offset;
					break;

				case 1:
					nameProps[nameId].Platform = platformId;
					nameProps[nameId].Length = length;
					nameProps[nameId].Offset = offset;
					break;
			}
		}

		long strTable = tableStart + _offsetStrings;
		for (int i =  0; i< 7; i++)
		{
			if (nameProps[i].Length <= 0)
				_names[i] = "";
			else
			{
				reader.Stream.Position = strTable + nameProps[i].Offset;
				byte[] buffer = reader.ReadBlock(nameProps[i].Length);
				// Platform 3 strings use two bytes per character, high byte first, and only the
				// low byte is kept, so 00 41 00 42 becomes 41 42; an odd trailing byte is dropped.
				if (nameProps[i].Platform == 3)
				{
					int len = nameProps[i].Length / 2;
					byte[] nbuffer = new byte [len];
					for (int j = 0; j < len; j++)
						nbuffer[j] = buffer[2*j + 1];
					buffer = nbuffer;
				}

				CharBuffer cb = new CharBuffer(buffer);
				_names[i] = cb.ToString ();
			}
		}
	}
	#endregion // Methods
}

#endregion // Name

internal class NameReference
{
	#region Members

	private ushort _platform;
	private ushort _length;
	private ushort _offset;

	#endregion // Members

	#region Properties

	public ushort Length
	{
		get { return _length; }
		set { _length = value; }
	}

	public ushort Offset
	{
		get { return _offset; }
		set { _offset = value; }
	}

	public ushort Platform
	{
		get { return _platform; }
		set { _platform = value; }
	}

	#endregion // Properties
}
}
