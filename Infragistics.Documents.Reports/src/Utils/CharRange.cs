namespace Infragistics.Documents.Reports.Utils
{
/// <summary>
/// Represents a Unicode character range.
/// </summary>
public class CharRange
{
	#region Members

	/// <summary>
	/// Start and End carry no ordering rule; if Start is above End, Contains is always false.
	/// </summary>
	private char _start;
	private char _end;

	#endregion // Members

	#region Constructor

	/// <summary>
	/// Initializes a new instance of the <b>CharRange</b> class.
	/// </summary>
	public CharRange()
		: this('\0', '\0')
	{
	}

	/// <summary>
	/// Initializes a new instance of the <b>CharRange</b> class.
	/// </summary>
	/// <param name="start">Start of the character range.</param>
	/// <param name="end">End of the character range.</param>
	public CharRange(char start, char end)
	{
		_start = start;
		_end = end;
	}
	#endregion // Constructor

	#region Properties

	/// <summary>
	/// Gets or sets the last character of the range.
	/// </summary>
	public char End
	{
		get { return _end;  }
		set { _end = value; }
	}

	/// <summary>
	/// Gets or sets the first character of the range.
	/// </summary>
	public char Start
	{
		get { return _start;  }
		set { _start = value; }
	}
	#endregion // Properties

	#region Methods

	/// <summary>
	/// Returns the value indicating if the range contains the specified character.
	/// </summary>
	/// <param name="ch">Character to check.</param>
	/// <returns>Returns true if the range contains the specified character, otherwise false.</returns>
	public bool Contains(char ch)
	{
		return Contains(ch, true);
	}

	/// <summary>
	/// Returns the value indicating if the range contains the specified character.
	/// </summary>
	/// <param name="ch">Character to check.</param>
	/// <param name="strong">Specifides if the range includes its bounds.</param>
	/// <returns>Returns true if the range contains the specified character, otherwise false.</returns>
	public bool Contains(char ch, bool strong)
	{
		// The strong form includes both bounds; the weak form excludes them, so a range of one
		// character holds nothing.
		if (strong)
		{
			if (ch >= _start && ch <= _end)
				return true;
			return false;
		}
		else
		{
			// With a start of 'a' and an end of 'c', only 'b' passes here.
			if (ch > _start && ch < _end)
				return true;
			return false;
		}
	}
	#endregion // Methods
}
}
