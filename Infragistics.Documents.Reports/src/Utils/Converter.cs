using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Utils
{
	/// <summary>
	/// Provides methods for data conversion.
	/// </summary>
	public static class Converter
	{
		#region Members

		/// <summary>
		/// Invariant formats keep the decimal point a dot whatever the thread culture is.
		/// </summary>
		private static NumberFormatInfo _nfi = CultureInfo.InvariantCulture.NumberFormat;
		private static DateTimeFormatInfo _dtfi = CultureInfo.InvariantCulture.DateTimeFormat;

		#endregion // Members

		#region Properties

		/// <summary>
		/// Gets the DateTimeFormatInfo for the invariant culture.
		/// </summary>
		public static DateTimeFormatInfo DateTimeFormatInfo
		{
			get { return _dtfi; }
		}

		/// <summary>
		/// Gets the NumberFormatInfo for the invariant culture.
		/// </summary>
		public static NumberFormatInfo NumberFormatInfo
		{
			get { return _nfi; }
		}
		#endregion // Properties

		#region Methods

		/// <summary>
		/// Converts the value in millimeters to the value in printer points.
		/// </summary>
		/// <param name="mm">Value in millimeters to convert.</param>
		/// <returns>This method returns the value in printer points.</returns>
		public static float MillimetersToPoints(float mm)
		{
			// Uses 72 points per inch and 25.4 mm per inch; 25.4 mm gives 72 pt.
			return mm / 25.4f * 72.0f;
		}

		/// <summary>
		/// Converts the value in screen pixels to the value in printer points.
		/// </summary>
		/// <param name="pixels">Value in pixels to convert.</param>
		/// <returns>This method returns the value in printer points.</returns>
		public static float PixelsToPoints(float pixels)
		{
			// Assumes 96 pixels per inch; 96 px gives 72 pt.
			return pixels / 96.0f * 72.0f;
		}

		/// <summary>
		/// Converts the value in printer points to the value in millimeters.
		/// </summary>
		/// <param name="points">Value in printer points to convert.</param>
		/// <returns>This method returns the value in millimeters.</returns>
		public static float PointsToMillimeters(float points)
		{
			return points / 72.0f * 25.4f;
		}

		/// <summary>
		/// Converts the value in printer points to the value in screen pixels.
		/// </summary>
		/// <param name="points">Value in printer points to convert.</param>
		/// <returns>This method returns the value in screen pixels.</returns>
		public static float PointsToPixels(float points)
		{
			return points / 72.0f * 96.0f;
		}

		/// <summary>
		/// Converts the value in printer points to the value in twips.
		/// </summary>
		/// <param name="points">Value in printer points to convert.</param>
		/// <returns>This method returns the value in twips.</returns>
		public static float PointsToTwips(float points)
		{
			// One point is 20 twips.
			return points * 20.0f;
		}

		/// <summary>
		/// Splits the specified string into an array.
		/// </summary>
		/// <param name="data">String to split.</param>
		/// <returns>This method returns an array of strings.</returns>
		public static string[] Split(string data)
		{
			// A null string gives null, not an empty array.
			if (data == null)
				return null;

			List<string> result = new List<string>();
			CharBuffer cb = new CharBuffer();
			foreach (char ch in data)
			{
				// Each comma closes a field, so "a,,b" gives "a", "", "b".
				if (ch == ',')
				{
					result.Add(cb.ToString().Trim());
					cb.Clear();
				}
				else
					cb.Add(ch);
			}
			// A trailing comma adds no empty last field, and an empty string gives an empty array.
			if (cb.Count > 0)
				result.Add(cb.ToString().Trim());
			return result.ToArray();
		}

		/// <summary>
		/// Converts the binary representation of a number to its string representation.
		/// </summary>
		/// <param name="value">Number converted to string.</param>
		public static string ToBin(int value)
		 {
			// The loop writes nothing for zero, so zero is handled first.
			if (value == 0)
				return "0";

			// 32 slots fit every bit of a negative value cast to uint.
			int count = 32;
			char[] buffer = new char[count];
			int p = count - 1;
			uint n = (uint)value;
			int mask = 1;

			while (n != 0)
			{
				// Bits 0 and 1 index '0' and '1' in the hex digit table.
				int rem = (int)(n & mask);
				buffer[p--] = Defs.HexDigits[rem];
				n >>= 1;
			}
			p++;

			return new string(buffer, p, count - p);
		}

		/// <summary>
		/// Returns the numeric value of the specified character value.
		/// </summary>
		/// <param name="ch">The character digit.</param>
		/// <param name="radix">Numeric system base to calculate value.</param>
		public static int ToDigit(char ch, int radix)
		{
			int result = 0;

			// Radix 8 and 10 do no range check, so a non-digit gives a value outside 0 to 9.
			switch (radix)
			{
				case 8:
					result = ch - '0';
					break;
				case 10:
					result = ch - '0';
					break;
				// Any character that is not a hex digit gives 0.
				case 16:
					if (ch >= '0' && ch <= '9')
						result = ch - '0';
					else if (ch >= 'a' && ch <= 'f')
						result = ch - 'a' + 10;
					else if (ch >= 'A' && ch <= 'F')
						result = ch - 'A' + 10;
					break;
			}
			return result;
		}

		/// <summary>
		/// Converts the byte value to its hexadecimal string representation.
		/// </summary>
		/// <param name="b">Byte value to convert.</param>
		public static string ToHex(byte b)
		{
			char[] buffer = new char[2];
			// The high nibble comes first: 0x3C gives "3C".
			buffer[0] = Defs.HexDigits[b >> 4];
			buffer[1] = Defs.HexDigits[b & 0x0F];
			return new string(buffer, 0, 2);
		}

		/// <summary>
		/// Converts the binary representation of a number to its string representation.
		/// </summary>
		/// <param name="value">Number converted to string.</param>
		public static string ToHex(int value)
		{
			if (value == 0)
				return "0";

			// Eight hex digits cover any 32-bit value; a negative value prints as its
			// two's-complement form, so -1 gives "FFFFFFFF".
			int count = 8;
			char[] buffer = new char[count];
			int p = count - 1;
			uint n = (uint)value;
			int mask = 0x0F;

			while (n != 0)
			{
				int rem = (int)(n & mask);
				buffer[p--] = Defs.HexDigits[rem];
				n >>= 4;
			}
			p++;

			return new string(buffer, p, count - p);
		}

		/// <summary>
		/// Converts the specified number to the letter number.
		/// </summary>
		/// <param name="number">Number to convert.</param>
		/// <returns>This method returns letter number.</returns>
		public static string ToLetterNumber(int number)
		{
			// Gives list-style letters: 1 gives "a", 26 gives "z", 27 gives "aa", 53 gives "aaa".
			StringBuilder sb = new StringBuilder();

			// The letter is set once, and each further 26 repeats it.
			int k = (number - 1) % 26;
			char ch = (char)('a' + k);
			sb.Append(ch);
			while (number > 26)
			{
				number -= 26;
				sb.Append(ch);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Converts the specified string to its integer value.
		/// </summary>
		/// <param name="s">String to convert.</param>
		/// <returns>This method returns an integer value.</returns>
		public static int ToInt(string s)
		{
			// "-" alone gives -('-' - '0') because its length is 1.
			if (s == null)
				throw new ArgumentNullException("s");

			int count = s.Length;
			// An empty string gives 0.
			if (count == 0)
				return 0;
			if (count == 1)
				return ToDigit(s[0], 10);

			int result = 0;
			int radix = 10;

			int i = 0;
			bool sgn = false;
			if (s[i] == '-')
			{
				if (count == 2)
					return -ToDigit(s[1], 10);
				sgn = true;
				++i;
			}

			// A leading 0 selects octal and "0x" hex; a lone "-0" was handled above.
			if (s[i] == '0')
			{
				radix = 8;
				++i;
				// Only a lowercase 'x' selects hex.
				if (s[i] == 'x')
				{
					radix = 16;
					++i;
				}
			}

			while (i < count)
			{
				char ch = s[i];
				// No overflow check; a long string wraps silently.
				result *= radix;
				result += ToDigit(ch, radix);
				++i;
			}
			if (sgn)
				result = -result;
			return result;
		}

		/// <summary>
		/// Converts the binary representation of a number to its string representation.
		/// </summary>
		/// <param name="value">Number converted to string.</param>
		public static string ToOctal(int value)
		{
			if (value == 0)
				return "0";

			// Eleven octal digits hold 32 bits; twelve slots leave room.
			int count = 12;
			char[] buffer = new char[count];
			int p = count - 1;
			uint n = (uint)value;
			int mask = 0x07;

			while (n != 0)
			{
				int rem = (int)(n & mask);
				buffer[p--] = Defs.HexDigits[rem];
				n >>= 3;
			}
			p++;

			return new string(buffer, p, count - p);
		}

		/// <summary>
		/// Converts the specified string to its float value.
		/// </summary>
		/// <param name="s">String to convert.</param>
		/// <returns>This method returns a float value.</returns>
		public static float ToPoints(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");
			// Suffixes are case sensitive; a bare number is taken as points.
			if (s.EndsWith("pt"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return Convert.ToSingle(s, _nfi);
			}
			if (s.EndsWith("px"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return PixelsToPoints(Convert.ToSingle(s, _nfi));
			}
			if (s.EndsWith("tw"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return TwipsToPoints(Convert.ToSingle(s, _nfi));
			}
			if (s.EndsWith("mm"))
			{
				s = s.Substring(0, s.Length - 2);
			    s = s.Trim();
				return MillimetersToPoints(Convert.ToSingle(s, _nfi));
			}
			// Throws FormatException when the text is not a number in invariant format.
			return Convert.ToSingle(s, _nfi);
		}

		/// <summary>
		/// Converts the specified number to the roman number.
		/// </summary>
		/// <param name="number">Number to convert.</param>
		/// <returns>This method returns several roman digits.</returns>
		public static string ToRomanNumber(int number)
		{
			string result = "";

			// Input is clamped to 1..5999, the span the roman tables cover; 0 gives "i".
			if (number < 1)
				number = 1;
			if (number > 5999)
				number = 5999;

			// determine thousands section
			int t = 0;
			if (number >= 1000)
				t = (number - number % 1000) / 1000;
			number %= 1000;

			// determine hundreds section
			int h = 0;
			if (number >= 100)
				h = (number - number % 100) / 100;
			number %= 100;

			// determine tens section
			int r = 0;
			if (number >= 10)
				r = (number - number % 10) / 10;
			int i = number % 10;

			result += Defs.RomanThousands[t];
			result += Defs.RomanHundreds[h];
			result += Defs.RomanTens[r];
			result += Defs.RomanUnits[i];

			return result;
		}

		/// <summary>
		/// Converts the specified integer value to its string representation.
		/// </summary>
		/// <param name="value">Integer value to convert.</param>
		/// <returns>This method returns a string value.</returns>
		public static string ToString(int value)
		{
			// The two limits return fixed text; negating int.MinValue would overflow.
			if (value == int.MinValue)
				return "-2147483648";
			if (value == int.MaxValue)
				return "2147483647";
			if (value == 0)
				return "0";

			// Twelve slots fit ten digits and a sign.
			int count = 12;
			char[] buffer = new char[count];

			bool negative = false;
			if (value < 0)
			{
				negative = true;
				value = -value;
			}
			int index = count - 1;
			while (value != 0)
			{
				int rem = value % 10;
				buffer[index--] = Defs.Digits[rem];
				value /= 10;
			}
			// The sign goes in the slot just before the first digit.
			if (negative)
				buffer[index] = '-';
			else
				++index;
			return new string(buffer, index, count - index);
		}

		/// <summary>
		/// Converts the specified float value to its string representation.
		/// </summary>
		/// <param name="value">Float value to convert.</param>
		/// <param name="precision">Number of decimal places.</param>
		/// <returns>This method returns a string value.</returns>
		public static string ToString(float value, int precision)
		{
			// Builds "0.###" for precision 3, so trailing zeros drop: 1.5f gives "1.5" and 2f
			// gives "2".
			int count = precision + 2;
			char[] buffer = new char[count];
			buffer[0] = '0';
			buffer[1] = '.';
			for (int i = 2; i < count; i++)
				buffer[i] = '#';
			return value.ToString(new string(buffer), _nfi);
		}

		/// <summary>
		/// Converts the array of points into string.
		/// </summary>
		/// <param name="points">Points to convert.</param>
		/// <returns>This method returns a command string.</returns>
		public static string ToString(Point[] points)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			CharBuffer cb = new CharBuffer();
			int count = points.Length;
			// Points become "x, y" pairs split by single spaces.
			foreach (Point pt in points)
			{
				cb.Add(pt.X.ToString(NumberFormatInfo));
				cb.Add(", ");
				cb.Add(pt.Y.ToString(NumberFormatInfo));
				--count;
				if (count > 0)
					cb.Add(' ');
			}
			return cb.ToString();
		}

		/// <summary>
		/// Converts the matrix into string.
		/// </summary>
		/// <param name="matrix">Matrix to convert.</param>
		/// <returns>This method returns a command string.</returns>
		public static string ToString(Matrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			CharBuffer cb = new CharBuffer();

			// Order is M11, M12, M21, M22, OffsetX, OffsetY, each with up to three decimals.
			cb.Add(ToString(matrix.M11, 3));
			cb.Add(", ");
			cb.Add(ToString(matrix.M12, 3));
			cb.Add(", ");
			cb.Add(ToString(matrix.M21, 3));
			cb.Add(", ");
			cb.Add(ToString(matrix.M22, 3));
			cb.Add(", ");
			cb.Add(ToString(matrix.OffsetX, 3));
			cb.Add(", ");
			cb.Add(ToString(matrix.OffsetY, 3));

			return cb.ToString();
		}

		/// <summary>
		/// Converts the path into string.
		/// </summary>
		/// <param name="path">Path to convert.</param>
		/// <returns>This method returns a command string.</returns>
		internal static string ToString(Path path)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			CharBuffer cb = new CharBuffer();

			// The "F 1" prefix is written only for winding fill; the other mode adds nothing.
			if (path.Mode == FillMode.Winding)
				cb.Add("F 1 ");

			// Starts as MoveTo so the first line or curve always writes its letter.
			CommandType type = CommandType.MoveTo;
			int count = path.Commands.Count;

			foreach (IPathCommand cmd in path.Commands)
			{
				switch (cmd.Type)
				{
					case CommandType.MoveTo:
					    MoveToCommand mtc = (MoveToCommand)cmd;
						cb.Add("M ");
						cb.Add(ToString(mtc.X, 3));
						cb.Add(", ");
						cb.Add(ToString(mtc.Y, 3));
						break;
					case CommandType.LineTo:
						LineToCommand ltc = (LineToCommand)cmd;
						// A run of line commands writes "L" once: two in a row give "L 1, 2 3, 4".
						if (type != CommandType.LineTo)
							cb.Add("L ");
						cb.Add(ToString(ltc.X, 3));
						cb.Add(", ");
						cb.Add(ToString(ltc.Y, 3));
						break;
					case CommandType.CurveTo:
						CurveToCommand ctc = (CurveToCommand)cmd;
						// A run of curves likewise writes "C" once, with three points per curve.
						if (type != CommandType.CurveTo)
							cb.Add("C ");
						cb.Add(ToString(ctc.X1, 3));
						cb.Add(", ");
						cb.Add(ToString(ctc.Y1, 3));
						cb.Add(" ");
						cb.Add(ToString(ctc.X2, 3));
						cb.Add(", ");
						cb.Add(ToString(ctc.Y2, 3));
						cb.Add(" ");
						cb.Add(ToString(ctc.X3, 3));
						cb.Add(", ");
						cb.Add(ToString(ctc.Y3, 3));
						break;
					case CommandType.ClosePath:
						cb.Add("Z");
						break;
				}
				--count;
				if (count > 0)
					cb.Add(' ');
				// Updated after output so the next command compares with this one.
				type = cmd.Type;
			}
			return cb.ToString();
		}

		/// <summary>
		/// Converts the twips value to the value in printer points.
		/// </summary>
		/// <param name="twips">Value in twips to convert.</param>
		/// <returns>This method returns the value in printer points.</returns>
		public static float TwipsToPoints(float twips)
		{
			return twips / 20.0f;
		}

		#endregion // Methods
	}
}
