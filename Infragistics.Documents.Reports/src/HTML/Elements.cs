using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Infragistics.Documents.Reports.HTML
{
	/// <summary>
	/// Kinds of piece the HTML reader yields.
	/// </summary>
	internal enum ElementType
	{
		Content,
		WhiteSpace,
		StartTag,
		EndTag
	}

	/// <summary>
	/// One piece of HTML text: a run of text, a run of white space or a tag.
	/// </summary>
	internal abstract class Element
	{
		public abstract ElementType Type { get; }
	}

	/// <summary>
	/// A run of text with its character references already replaced.
	/// </summary>
	internal class Content : Element
	{
		private string _text;

		public Content(string text)
		{
			_text = text;
		}

		public string Text
		{
			get { return _text; }
		}

		public override ElementType Type
		{
			get { return ElementType.Content; }
		}
	}

	/// <summary>
	/// A run of spaces, tabs and line ends.
	/// </summary>
	internal class WhiteSpace : Element
	{
		public override ElementType Type
		{
			get { return ElementType.WhiteSpace; }
		}
	}

	/// <summary>
	/// An opening tag with its attributes; names are compared without case.
	/// </summary>
	internal class StartTag : Element
	{
		private string _name;
		private Dictionary<string, string> _attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public StartTag(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		internal Dictionary<string, string> Attributes
		{
			get { return _attributes; }
		}

		public string GetAttribute(string name, string defaultValue)
		{
			string value;
			return _attributes.TryGetValue(name, out value) ? value : defaultValue;
		}

		/// <summary>
		/// A whole number, such as a pixel size; a missing or unreadable value gives the default.
		/// </summary>
		public int GetAttribute(string name, int defaultValue)
		{
			string value;
			int result;
			if (_attributes.TryGetValue(name, out value) &&
			    int.TryParse(value.Trim().TrimEnd('x', 'p'), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return result;
			return defaultValue;
		}

		public override ElementType Type
		{
			get { return ElementType.StartTag; }
		}
	}

	internal static class StartTagExtensions
	{
		/// <summary>
		/// A colour given as #rrggbb, as rgb(...) or by name; an unreadable value gives the default. An extension, so a
		/// null default still picks the text overload.
		/// </summary>
		public static Graphics.Color GetAttribute(this StartTag tag, string name, Graphics.Color defaultValue)
		{
			string value;
			if (!tag.Attributes.TryGetValue(name, out value))
				return defaultValue;
			try
			{
				return Graphics.Color.Parse(value.Trim());
			}
			catch (FormatException)
			{
				return defaultValue;
			}
		}

	}

	/// <summary>
	/// A closing tag.
	/// </summary>
	internal class EndTag : Element
	{
		private string _name;

		public EndTag(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public override ElementType Type
		{
			get { return ElementType.EndTag; }
		}
	}

	/// <summary>
	/// Splits HTML text into pieces: text, white space, start and end tags. Comments and
	/// declarations are skipped; "/>" tags give a start tag only.
	/// </summary>
	internal class Reader
	{
		private string _text;
		private int _position;

		public Reader(TextReader reader)
		{
			_text = reader.ReadToEnd();
		}

		/// <summary>
		/// The next piece, or null at the end of the text.
		/// </summary>
		public Element Next()
		{
			while (_position < _text.Length)
			{
				char ch = _text[_position];
				if (ch == '<')
				{
					Element tag = ReadTag();
					if (tag != null)
						return tag;
					continue;
				}
				if (char.IsWhiteSpace(ch))
				{
					while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
						_position++;
					return new WhiteSpace();
				}
				int start = _position;
				while (_position < _text.Length && _text[_position] != '<' && !char.IsWhiteSpace(_text[_position]))
					_position++;
				return new Content(Decode(_text.Substring(start, _position - start)));
			}
			return null;
		}

		private Element ReadTag()
		{
			int start = _position;
			_position++;
			if (_position < _text.Length && (_text[_position] == '!' || _text[_position] == '?'))
			{
				string end = _text.Substring(_position).StartsWith("!--") ? "-->" : ">";
				int close = _text.IndexOf(end, _position, StringComparison.Ordinal);
				_position = close < 0 ? _text.Length : close + end.Length;
				return null;
			}

			bool closing = _position < _text.Length && _text[_position] == '/';
			if (closing)
				_position++;
			string name = ReadName();
			if (name.Length == 0)
			{
				// A lone '<' is text.
				_position = start + 1;
				return new Content("<");
			}

			if (closing)
			{
				int close = _text.IndexOf('>', _position);
				_position = close < 0 ? _text.Length : close + 1;
				return new EndTag(name);
			}

			StartTag tag = new StartTag(name);
			while (_position < _text.Length)
			{
				SkipSpace();
				if (_position >= _text.Length)
					break;
				char ch = _text[_position];
				if (ch == '>')
				{
					_position++;
					break;
				}
				if (ch == '/')
				{
					_position++;
					continue;
				}
				string attribute = ReadName();
				if (attribute.Length == 0)
				{
					_position++;
					continue;
				}
				SkipSpace();
				string value = string.Empty;
				if (_position < _text.Length && _text[_position] == '=')
				{
					_position++;
					SkipSpace();
					value = ReadValue();
				}
				tag.Attributes[attribute] = Decode(value);
			}
			return tag;
		}

		private string ReadName()
		{
			int start = _position;
			while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '-' || _text[_position] == '_' || _text[_position] == ':'))
				_position++;
			return _text.Substring(start, _position - start);
		}

		private string ReadValue()
		{
			if (_position >= _text.Length)
				return string.Empty;
			char quote = _text[_position];
			if (quote == '"' || quote == '\'')
			{
				int close = _text.IndexOf(quote, _position + 1);
				if (close < 0)
					close = _text.Length;
				string value = _text.Substring(_position + 1, close - _position - 1);
				_position = Math.Min(close + 1, _text.Length);
				return value;
			}
			int start = _position;
			while (_position < _text.Length && !char.IsWhiteSpace(_text[_position]) && _text[_position] != '>')
				_position++;
			return _text.Substring(start, _position - start);
		}

		private void SkipSpace()
		{
			while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
				_position++;
		}

		/// <summary>
		/// Replaces the character references: the common named ones and &amp;#NN; / &amp;#xNN;.
		/// </summary>
		private static string Decode(string text)
		{
			if (text.IndexOf('&') < 0)
				return text;
			StringBuilder result = new StringBuilder(text.Length);
			int i = 0;
			while (i < text.Length)
			{
				int semicolon = text[i] == '&' ? text.IndexOf(';', i) : -1;
				if (semicolon > i + 1 && semicolon - i <= 10)
				{
					string entity = text.Substring(i + 1, semicolon - i - 1);
					string replacement = null;
					switch (entity)
					{
						case "amp": replacement = "&"; break;
						case "lt": replacement = "<"; break;
						case "gt": replacement = ">"; break;
						case "quot": replacement = "\""; break;
						case "apos": replacement = "'"; break;
						case "nbsp": replacement = "\u00A0"; break;
						default:
							int code;
							if (entity.StartsWith("#x", StringComparison.OrdinalIgnoreCase) &&
							    int.TryParse(entity.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
								replacement = char.ConvertFromUtf32(code);
							else if (entity.StartsWith("#") &&
							         int.TryParse(entity.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
								replacement = char.ConvertFromUtf32(code);
							break;
					}
					if (replacement != null)
					{
						result.Append(replacement);
						i = semicolon + 1;
						continue;
					}
				}
				result.Append(text[i]);
				i++;
			}
			return result.ToString();
		}
	}
}
