using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// A TrueType font of a PDF document. Simple rendering spreads the characters over
	/// references of up to 224 codes each: the first uses WinAnsiEncoding, later ones name their
	/// glyphs in a Differences array. CID rendering writes one Type0 font whose codes are glyph
	/// ids. Every reference carries a ToUnicode map so text can be extracted.
	/// </summary>
	internal class Font
	{
		internal const int FirstCode = 32;
		internal const int LastCode = 255;

		private int _index;
		private TTF.Font _ttf;
		private PdfDocument _document;
		private bool _embed;
		private bool _subset;
		private bool _enableCID;
		private float _size;
		private Graphics.FontStyle _style;
		private int _referenceIndex;
		private List<FontReference> _references;
		private FontDescriptor _descriptor;
		private FontReference _cidReference;
		private DescendantFont _descendantFont;

		public Font(int index, System.IO.Stream data)
		{
			_index = index;
			_ttf = new TTF.Font(data);
			_references = new List<FontReference>();
		}

		public PdfDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		public string Name
		{
			get { return _ttf.Name; }
		}

		/// <summary>
		/// The size text is drawn at; set by the graphics before each use.
		/// </summary>
		public float Size
		{
			get { return _size; }
			set { _size = value; }
		}

		/// <summary>
		/// The style asked for; bold and italic missing from the face are simulated.
		/// </summary>
		public Graphics.FontStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}

		/// <summary>
		/// The style of the face itself.
		/// </summary>
		public Graphics.FontStyle InternalStyle
		{
			get { return _ttf.Style; }
		}

		/// <summary>
		/// The PostScript name written as BaseFont: the face name without spaces.
		/// </summary>
		public string InternalName
		{
			get
			{
				string name = _ttf.Descriptor.FontName ?? _ttf.Name ?? ("Font" + _index);
				return name.Replace(" ", string.Empty);
			}
		}

		public bool Embed
		{
			get { return _embed; }
			set { _embed = value; }
		}

		public bool Subset
		{
			get { return _subset; }
			set { _subset = value; }
		}

		public bool EnableCIDFontRendering
		{
			get { return _enableCID; }
			set { _enableCID = value; }
		}

		public bool Symbolic
		{
			get { return _ttf.Symbolic; }
		}

		public int ReferenceIndex
		{
			get { return _enableCID ? 0 : _referenceIndex; }
		}

		public List<FontReference> References
		{
			get
			{
				// References come into being while text is drawn; a font that showed nothing has
				// none to list.
				if (_enableCID)
				{
					List<FontReference> list = new List<FontReference>(1);
					if (_cidReference != null)
						list.Add(_cidReference);
					return list;
				}
				return _references;
			}
		}

		internal TTF.Font TrueType
		{
			get { return _ttf; }
		}

		internal FontDescriptor Descriptor
		{
			get
			{
				if (_descriptor == null)
				{
					_descriptor = new FontDescriptor(this);
					_document.Add(_descriptor);
				}
				return _descriptor;
			}
		}

		public string ResourceName()
		{
			return ResourceName(ReferenceIndex);
		}

		public string ResourceName(int index)
		{
			return "F" + _index.ToString() + "_" + index.ToString();
		}

		/// <summary>
		/// The single-byte code the character is shown with, in the reference it belongs to;
		/// ReferenceIndex then names that reference.
		/// </summary>
		public int CharCode(char ch)
		{
			if (_ttf.Symbolic)
			{
				// Symbol fonts map their glyphs at U+F000 to U+F0FF onto the single byte.
				_referenceIndex = 0;
				if (_references.Count == 0)
					NewReference();
				FontReference first = _references[0];
				int symbol = ch & 0xFF;
				first.Encoding.Add(ch, symbol);
				MarkGlyph(ch);
				return symbol;
			}

			for (int i = 0; i < _references.Count; i++)
			{
				int code = _references[i].Encoding.CodeOf(ch);
				if (code >= 0)
				{
					_referenceIndex = i;
					return code;
				}
			}

			if (_references.Count == 0)
				NewReference();

			int win = Encoding.WinAnsiCode(ch);
			if (win >= 0)
			{
				_referenceIndex = 0;
				_references[0].Encoding.Add(ch, win);
				MarkGlyph(ch);
				return win;
			}

			FontReference last = _references[_references.Count - 1];
			if (last.Encoding.WinAnsi || last.Encoding.Full)
				last = NewReference();
			_referenceIndex = _references.Count - 1;
			int next = last.Encoding.AddNext(ch);
			MarkGlyph(ch);
			return next;
		}

		public ushort GlyphId(char ch)
		{
			return _ttf.GlyphId(ch);
		}

		/// <summary>
		/// Records a character shown through CID rendering: its glyph's width and its Unicode
		/// value for the ToUnicode map.
		/// </summary>
		public void WriteOutCIDFontRenderingInformation(char ch)
		{
			CIDReference();
			ushort glyph = _ttf.GlyphId(ch);
			_descendantFont.CIDWidthArray.Add(glyph, _ttf.GlyphWidth(ch));
			_cidReference.UnicodeMap.Add(ch, glyph);
			_ttf.ActiveGlyphs.Add(glyph);
		}

		/// <summary>
		/// Adds the font program, subset to the glyphs used when Subset is set.
		/// </summary>
		public void EmbedData()
		{
			if (_ttf.Corrupted || _ttf.Stream == null)
				return;
			if (_subset)
				_ttf.Subset(true);

			Stream file = new Stream();
			System.IO.Stream data = _ttf.Stream;
			data.Position = 0;
			data.CopyTo(file.Content);
			file.Dictionary.Add(new Name("Length1"), new Long(file.Content.Length));
			_document.Add(file);
			Descriptor.FontFile = file;
		}

		private void MarkGlyph(char ch)
		{
			_ttf.ActiveGlyphs.Add(_ttf.GlyphId(ch));
		}

		private FontReference NewReference()
		{
			FontReference reference = new FontReference(this, new Encoding(_references.Count == 0 && !_ttf.Symbolic));
			_references.Add(reference);
			_document.Add(reference);
			// The descriptor is made now: objects cannot be added while the document is written.
			FontDescriptor descriptor = Descriptor;
			return reference;
		}

		private void CIDReference()
		{
			if (_cidReference != null)
				return;

			_descendantFont = new DescendantFont();
			_descendantFont.Font = this;
			_descendantFont.FontDescriptor = Descriptor;
			_descendantFont.CIDSystemInfo = new CIDSystemInfo();
			_descendantFont.CIDWidthArray = new CIDWidthArray();
			_document.Add(_descendantFont.CIDSystemInfo);
			_document.Add(_descendantFont.CIDWidthArray);
			_document.Add(_descendantFont);

			DescendantFonts descendants = new DescendantFonts();
			descendants.DescendantFont = _descendantFont;
			_document.Add(descendants);

			_cidReference = new FontReference(this, null);
			_cidReference.Descendants = descendants;
			_document.Add(_cidReference);
		}
	}

	/// <summary>
	/// The codes of one simple font reference: which character each code shows.
	/// </summary>
	internal class Encoding
	{
		private static readonly System.Text.Encoding WinAnsi1252 = System.Text.Encoding.GetEncoding(1252);

		private bool _winAnsi;
		private Dictionary<char, int> _codes = new Dictionary<char, int>();
		private SortedDictionary<int, char> _chars = new SortedDictionary<int, char>();
		private int _next = Font.FirstCode;

		public Encoding(bool winAnsi)
		{
			_winAnsi = winAnsi;
		}

		public bool WinAnsi
		{
			get { return _winAnsi; }
		}

		public bool Full
		{
			get { return _next > Font.LastCode; }
		}

		public int FirstIndex
		{
			get
			{
				foreach (int code in _chars.Keys)
					return code;
				return Font.FirstCode;
			}
		}

		public int LastIndex
		{
			get
			{
				int last = Font.FirstCode;
				foreach (int code in _chars.Keys)
					last = code;
				return last;
			}
		}

		public IDictionary<int, char> Chars
		{
			get { return _chars; }
		}

		public int CodeOf(char ch)
		{
			int code;
			return _codes.TryGetValue(ch, out code) ? code : -1;
		}

		public void Add(char ch, int code)
		{
			if (_codes.ContainsKey(ch))
				return;
			_codes[ch] = code;
			_chars[code] = ch;
		}

		public int AddNext(char ch)
		{
			int code = _next++;
			Add(ch, code);
			return code;
		}

		/// <summary>
		/// The byte of the character in WinAnsiEncoding (code page 1252), or -1 when it has none.
		/// </summary>
		public static int WinAnsiCode(char ch)
		{
			if (ch < 32)
				return -1;
			byte[] bytes = WinAnsi1252.GetBytes(new char[] { ch });
			if (bytes.Length != 1 || bytes[0] < 32)
				return -1;
			// Characters without a 1252 byte come back as '?'.
			if (bytes[0] == (byte)'?' && ch != '?')
				return -1;
			return bytes[0];
		}
	}

	/// <summary>
	/// One font dictionary of a PDF font: a simple TrueType font over an Encoding, or the Type0
	/// font of CID rendering.
	/// </summary>
	internal class FontReference : Object
	{
		private Font _font;
		private Encoding _encoding;
		private UnicodeMap _unicodeMap;
		private DescendantFonts _descendants;

		public FontReference(Font font, Encoding encoding)
		{
			_font = font;
			_encoding = encoding;
			_unicodeMap = new UnicodeMap(this);
		}

		public Font Font
		{
			get { return _font; }
		}

		public Encoding Encoding
		{
			get { return _encoding; }
		}

		public UnicodeMap UnicodeMap
		{
			get { return _unicodeMap; }
		}

		public DescendantFonts Descendants
		{
			get { return _descendants; }
			set { _descendants = value; }
		}

		public override void AddNotify()
		{
			_document.Add(_unicodeMap);
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');

			Dictionary d = new Dictionary();
			d.WrapBound = 1;
			d.Add(new Name("Type"), new Name("Font"));
			if (_descendants != null)
			{
				d.Add(new Name("Subtype"), new Name("Type0"));
				d.Add(new Name("BaseFont"), new Name(_font.InternalName));
				d.Add(new Name("Encoding"), new Name("Identity-H"));
				d.Add(new Name("DescendantFonts"), new Reference(_descendants));
			}
			else
			{
				int first = _encoding.FirstIndex;
				int last = _encoding.LastIndex;
				d.Add(new Name("Subtype"), new Name("TrueType"));
				d.Add(new Name("BaseFont"), new Name(_font.InternalName));
				d.Add(new Name("FirstChar"), new Integer(first));
				d.Add(new Name("LastChar"), new Integer(last));

				Atoms.Array widths = new Atoms.Array();
				widths.WrapBound = 16;
				for (int code = first; code <= last; code++)
				{
					char ch;
					int width = _encoding.Chars.TryGetValue(code, out ch) ? _font.TrueType.GlyphWidth(ch) : 0;
					widths.Add(new Integer(width));
				}
				d.Add(new Name("Widths"), widths);

				if (_encoding.WinAnsi)
				{
					d.Add(new Name("Encoding"), new Name("WinAnsiEncoding"));
				}
				else if (!_font.Symbolic)
				{
					// Codes of later references name their glyphs.
					Dictionary encoding = new Dictionary();
					encoding.Add(new Name("Type"), new Name("Encoding"));
					Atoms.Array differences = new Atoms.Array();
					int expected = -1;
					foreach (KeyValuePair<int, char> pair in _encoding.Chars)
					{
						if (pair.Key != expected)
							differences.Add(new Integer(pair.Key));
						differences.Add(new Name(_font.TrueType.AGLName(pair.Value)));
						expected = pair.Key + 1;
					}
					encoding.Add(new Name("Differences"), differences);
					d.Add(new Name("Encoding"), encoding);
				}
				d.Add(new Name("FontDescriptor"), new Reference(_font.Descriptor));

				foreach (KeyValuePair<int, char> pair in _encoding.Chars)
					_unicodeMap.Add(pair.Value, pair.Key);
			}
			d.Add(new Name("ToUnicode"), new Reference(_unicodeMap));
			d.Write(writer);

			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}

	/// <summary>
	/// The metrics and flags of a font, and its embedded program when there is one.
	/// </summary>
	internal class FontDescriptor : Object
	{
		private Font _font;
		private Stream _fontFile;

		public FontDescriptor(Font font)
		{
			_font = font;
		}

		public Stream FontFile
		{
			get { return _fontFile; }
			set { _fontFile = value; }
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');

			TTF.Descriptor descriptor = _font.TrueType.Descriptor;
			Dictionary d = new Dictionary();
			d.WrapBound = 1;
			d.Add(new Name("Type"), new Name("FontDescriptor"));
			d.Add(new Name("FontName"), new Name(_font.InternalName));
			d.Add(new Name("Flags"), new Long((long)descriptor.FontFlags));
			d.Add(new Name("FontBBox"), new Atoms.Rectangle(descriptor.FontBBox));
			d.Add(new Name("ItalicAngle"), new Real(descriptor.FontItalicAngle));
			d.Add(new Name("Ascent"), new Integer(descriptor.FontAscent));
			d.Add(new Name("Descent"), new Integer(descriptor.FontDescent));
			d.Add(new Name("CapHeight"), new Integer(descriptor.FontCapHeight));
			d.Add(new Name("StemV"), new Integer(descriptor.FontStemVertical));
			if (_fontFile != null)
				d.Add(new Name("FontFile2"), new Reference(_fontFile));
			d.Write(writer);

			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
