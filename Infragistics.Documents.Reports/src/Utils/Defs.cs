namespace Infragistics.Documents.Reports.Utils
{
	/// <summary>
	/// Consts and definitions.
	/// </summary>
	public static class Defs
	{
		/// <summary>
		/// Represents the 0 character.
		/// </summary>
		public const byte Null = 0;

		/// <summary>
		/// Represents the tabulation character.
		/// </summary>
		public const byte Tabulation = 9;

		/// <summary>
		/// Represents the line feed character.
		/// </summary>
		public const byte LineFeed = 10;

		/// <summary>
		/// Represents the form feed character.
		/// </summary>
		public const byte FormFeed = 12;

		/// <summary>
		/// Represents the carrage return character.
		/// </summary>
		public const byte CarriageReturn = 13;

		/// <summary>
		/// The factor which is used to covnert angles in degrees to angles in radians.
		/// </summary>
		public const double RadianFactor = 0.017453292519943295;

		/// <summary>
		/// The factor which is used to improve the Bold properly of the applied font.
		/// </summary>
		public const float BoldFactor = 1.15f;

		/// <summary>
		/// The factor which is used to improve the Italic properly of the applied font.
		/// </summary>
		public const float ItalicFactor = 0.35f;

		/// <summary>
		/// Digits.
		/// </summary>
		public static char[] Digits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

		/// <summary>
		/// Octal digits.
		/// </summary>
		public static char[] OctalDigits = { '0', '1', '2', '3', '4', '5', '6', '7' };

		/// <summary>
		/// Hexadecimal digits.
		/// </summary>
		public static char[] HexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };

		/// <summary>
		/// Roman number units.
		/// </summary>
		public static string[] RomanUnits = { "", "i", "ii", "iii", "iv", "v", "vi", "vii", "viii", "ix" };

		/// <summary>
		/// Roman number tens.
		/// </summary>
		public static string[] RomanTens = { "", "x", "xx", "xxx", "xl", "l", "lx", "lxx", "lxxx", "xc" };

		/// <summary>
		/// Roman number hindreds.
		/// </summary>
		public static string[] RomanHundreds = { "", "c", "cc", "ccc", "cd", "d", "dc", "dcc", "dccc", "cm" };

		/// <summary>
		/// Roman number thousands.
		/// </summary>
		public static string[] RomanThousands = { "", "m", "mm", "mmm", "mmmm", "mmmmm" };
	}
}
