using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Reports.Utils
{
	/// <summary>
	/// Represents the text encoding.
	/// </summary>
	public class TextEncoding
	{
		#region Members

		private Dictionary<byte, char> _hash;
		private Encoding _encoding;
		/// <summary>
		/// The lock is static, so one lock guards the caches of all instances.
		/// </summary>
		static object _syncObject = new object();
		private static Dictionary<byte, TextEncoding> _encodings;

		#endregion // Members

		#region Constructor

		static TextEncoding()
		{
			_encodings = new Dictionary<byte, TextEncoding>();
			// Charset 1 and every unknown charset use code page 0.
			_encodings.Add(1, new TextEncoding(0));
			_encodings.Add(161, new TextEncoding(1253));
			_encodings.Add(162, new TextEncoding(1254));
			_encodings.Add(177, new TextEncoding(862));
			_encodings.Add(178, new TextEncoding(710));
			_encodings.Add(186, new TextEncoding(1257));
			_encodings.Add(204, new TextEncoding(1251));
			_encodings.Add(238, new TextEncoding(1250));
			_encodings.Add(254, new TextEncoding(437));
		}

		/// <summary>
		/// Initializes a new instance of the <b>TextEncoding</b> class.
		/// </summary>
		/// <param name="codePage">ANSI code page identifier.</param>
		public TextEncoding(int codePage)
		{
			_hash = new Dictionary<byte, char>(100);
			try
			{
				// If the code page cannot be loaded, code page 0 is used instead.
				_encoding = EncodingProxy.GetEncoding(codePage);
			}
			catch
			{
				_encoding = EncodingProxy.GetEncoding(0);
			}
		}
		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Gets encoding object for the character set which is specified by the charset argument.
		/// </summary>
		/// <param name="charset">Character set identifier.</param>
		/// <returns>Returns <b>TextEncoding</b> which corresponds to the specifed charset.</returns>
		public static TextEncoding GetEncoding(byte charset)
		{
			// A charset not in the table falls back to the entry for charset 1.
			if (_encodings.ContainsKey(charset))
				return _encodings[charset];
			return _encodings[1];
		}
		#endregion //Methods

		#region Properties

		/// <summary>
		/// Gets the ANSI code page identifier for the current encoding object.
		/// </summary>
		public int CodePage
		{
			get { return EncodingProxy.CodePage(_encoding); }
		}
		#endregion // Properties

		#region Methods

		/// <summary>
		/// Encodes byte character represents one character.
		/// </summary>
		/// <param name="b">Encoded byte character.</param>
		/// <returns>Encoded character.</returns>
		public char Encode(byte b)
		{
			char ch;

			// The shared instances are used from several threads, so cache reads and writes are
			// locked.
			lock (_syncObject)
			{
				if (!_hash.ContainsKey(b))
				{
					// Each byte is decoded on its own, so multi-byte sequences are not combined.
					ch = _encoding.GetChars(new byte[] { b } )[0];
					_hash.Add(b, ch);
				}
				else
					ch = _hash[b];
			}

			return ch;
		}

		/// <summary>
		/// Encodes array of byte characters.
		/// </summary>
		/// <param name="buffer">Encoded byte array.</param>
		/// <returns>Encoded string.</returns>
		public string Encode(byte[] buffer)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");

			int count = buffer.Length;
			CharBuffer cb = new CharBuffer(count);

			for (int i = 0; i < count; i++)
				cb.Add(Encode(buffer[i]));

			return cb.ToString();
		}
		#endregion // Methods
	}
}
