using System;
using System.IO;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF Writer.
	/// </summary>
	internal class Writer
	{
		// The underlying output stream
		private System.IO.Stream _stream;
		// The output counter
		private int _counter;
		// The format.
		private Infragistics.Documents.Reports.PDF.StreamFormat _format;
		// Indicates that the output should be unicoded.
		private bool _unicode;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="stream">The source stream.</param>
		public Writer(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			_stream = stream;
			_format = StreamFormat.Default;
		}
		/// <summary>
		/// Gets the current value of the counter.
		/// </summary>
		public int Counter
		{
			get
			{
				return _counter;
			}   
		}
		/// <summary>
		/// Gets or sets the encryptor. Encryption is not supported, so the value is always null.
		/// </summary>
		public Infragistics.Documents.Reports.PDF.Encryptor Encryptor
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		/// <summary>
		/// Gets or sets the format.
		/// </summary>
		public StreamFormat Format
		{
			get
			{
				return _format;
			}
			set
			{
				_format = value;
			}
		}
		/// <summary>
		/// Gets the source stream.
		/// </summary>
		public System.IO.Stream Stream
		{
			get
			{
				return _stream;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the output should be unicoded.
		/// </summary>
		public bool Unicode
		{
			get
			{
				return _unicode;
			}
			set
			{
				_unicode = value;
			}
		}
		/// <summary>
		/// Writes a byte to source stream.
		/// </summary>
		/// <param name="b">The byte value.</param>
		public void Write(byte b)
		{
			switch (_format)
			{
				case StreamFormat.Hex:
				{
					// Hex format writes two ASCII digits per byte and adds 2 to the counter, for
					// example 0x3C becomes "3C".
					byte high = ((byte)Defs.HexDigits[b >> 4]);
					byte low = ((byte)Defs.HexDigits[b & 15]);
					_stream.WriteByte(high);
					_counter++;
					_stream.WriteByte(low);
					_counter++;
					return;
				}
				case StreamFormat.Escape:
				{
					// Escape format puts a backslash before parentheses and backslashes, so they
					// do not end or break a literal string.
					if (b == '(' || b == ')' || b == '\\')
					{
						_stream.WriteByte(((byte)'\\'));
						_counter++;
					}
					_stream.WriteByte(b);
					_counter++;
					return;
				}
				default:
				{
					_stream.WriteByte(b);
					_counter++;
					return;
				}
			}
		}
		/// <summary>
		/// Writes a buffer content to source stream.
		/// </summary>
		/// <param name="buffer">The bytes buffer.</param>
		public void Write(byte[] buffer)
		{
			foreach (byte b in buffer)
			{
				Write(b);
			}
		}
		/// <summary>
		/// Writes the content of the input stream to output stream
		/// till the end is reached.
		/// </summary>
		/// <param name="stream">The input stream.</param>
		public void Write(System.IO.Stream stream)
		{
			while (true)
			{
				int b = stream.ReadByte();
				if (b == -1)
				{
					return;
				}
				Write((byte) b);
			}
		}
		/// <summary>
		/// Writes a char value to source stream.
		/// </summary>
		/// <param name="ch">The char value.</param>
		public void Write(char ch)
		{
			if (_unicode)
			{
				// Unicode output writes each char high byte first; otherwise only the low byte is
				// kept and any higher bits are lost.
				byte b1 = ((byte)(((int)ch) >> 8));
				byte b2 = ((byte)ch);
				Write(b1);
				Write(b2);
			}
			else
			{
				Write((byte)ch);
			}
		}
		/// <summary>
		/// Writes a string to source stream.
		/// </summary>
		/// <param name="text">The string value.</param>
		public void Write(string text)
		{
			if (_unicode)
			{
				foreach (char ch in text)
				{
					byte b1 = ((byte)(((int)ch) >> 8));
					byte b2 = ((byte)ch);
					Write(b1);
					Write(b2);
				}
			}
			else
			{
				foreach (char ch in text)
				{
					Write((byte)ch);
				}
			}
		}
		/// <summary>
		/// Writes an integer value to source stream.
		/// </summary>
		/// <param name="value">The integer value.</param>
		public void Write(int value)
		{
			// Numbers go through the string path, so the current format and unicode settings also
			// apply to them.
			Write(value.ToString());
		}
		/// <summary>
		/// Writes a long value to source stream.
		/// </summary>
		/// <param name="value">The long value.</param>
		public void Write(long value)
		{
			Write(value.ToString());
		}
		/// <summary>
		/// Writes an unsigned long value to source stream.
		/// </summary>
		/// <param name="value">The unsigned long value.</param>
		public void Write(ulong value)
		{
			Write(value.ToString());
		}
		/// <summary>
		/// Writes a float value to source stream.
		/// </summary>
		/// <param name="value">The float value.</param>
		public void Write(float value)
		{
			// Floats are written with three decimals through Converter.
			Write(Converter.ToString(value, 3));
		}
		/// <summary>
		/// Writes a bool value to source stream.
		/// </summary>
		/// <param name="value">The bool value.</param>
		public void Write(bool value)
		{
			if (value)
				Write("true");
			else
				Write("false");
		}
		/// <summary>
		/// Writes a buffer content to source stream without any changes.
		/// </summary>
		/// <param name="buffer">The bytes buffer.</param>
		public void WriteUnchecked(byte[] buffer)
		{
			// An empty buffer leaves the stream and counter untouched.
			int length = buffer.Length;
			if (length > 0)
			{
				_stream.Write(buffer, 0, length);
				// The counter follows the total bytes written, which the caller can use as object
				// offsets.
				_counter += length;
			}
		}
		/// <summary>
		/// Writes the content of the input stream to output stream
		/// without any changes till the end is reached.
		/// </summary>
		/// <param name="stream">The input stream.</param>
		public void WriteUnchecked(System.IO.Stream stream)
		{
			while (true)
			{
				int b = stream.ReadByte();
				if (b == -1)
				{
					return;
				}
				_stream.WriteByte((byte)b);
				_counter++;
			}
		}
	}
}
