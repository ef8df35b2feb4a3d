namespace Infragistics.Documents.Reports.TTF
{
#region Post

/// <summary>
/// Reads the start of the TrueType 'post' table: the italic angle and the fixed-pitch flag.
/// </summary>
internal class Post
{
	#region Members

	private int _italicAngle;
	private uint _isFixedPitch;

	#endregion // Members

	#region Properties

	public uint IsFixedPitch
	{
		get { return _isFixedPitch; }
	}

	public int ItalicAngle
	{
		get { return _italicAngle; }
	}
	#endregion // Properties

	#region Methods

	public void Load(Reader reader)
	{
		// Skips the leading 32-bit field.
		reader.ReadInt();
		_italicAngle = reader.ReadInt();
		// Skips the two 16-bit fields, underline position and thickness, before the fixed-pitch
		// flag.
		reader.ReadShort();
		reader.ReadShort ();
		_isFixedPitch = reader.ReadUInt();
	}
	#endregion // Methods
}

#endregion // Post

}
