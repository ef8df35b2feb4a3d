/*
 * Builds a ToUnicode CMap that maps the codes a font writes back to Unicode characters and stores
 * it as a Flate-compressed PDF stream. Callers fill the char-to-code table through Add, and Write
 * turns every entry into one bfchar line. The font's EnableCIDFontRendering flag selects between a
 * two-byte identity layout and a one-byte layout bounded by the font encoding.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF UnicodeMap.
	/// </summary>
	internal class UnicodeMap : Infragistics.Documents.Reports.PDF.Object
	{
		// Container of char codes and positions.
		private IDictionary<char, int> _unicodeItems;
		// Reference to font.
		private Infragistics.Documents.Reports.PDF.FontReference _fontReference;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="fontReference">Font reference</param>
		public UnicodeMap(Infragistics.Documents.Reports.PDF.FontReference fontReference)
			: base()
		{
			_unicodeItems = new Dictionary<char, int>(256);
			_fontReference = fontReference;
		}
		/// <summary>
		/// Adds char and code to container.
		/// </summary>
		/// <param name="ch">The char to add.</param>
		/// <param name="code">The char code.</param>
		public void Add(char ch, int code)
		{
			// Indexer assignment means a repeated char replaces its earlier code instead of
			// throwing.
			_unicodeItems[ch] = code;
		}
		/// <summary>
		/// Writes to PDF Writer.
		/// </summary>
		/// <param name="writer">The PDF writer</param>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			MemoryStream ms = new MemoryStream();
			Writer map = new Writer(ms);
			map.Write("/CIDInit /ProcSet findresource begin\n");
			map.Write("12 dict begin\n");
			map.Write("begincmap\n");
			bool cid = _fontReference.Font.EnableCIDFontRendering;
			// CID fonts use the Adobe UCS registry and the Adobe-Identity-UCS name; other fonts
			// get names built from the font's resource name.
			if (cid)
			{
				map.Write("/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n");
			}
			else
			{
				map.Write("/CIDSystemInfo <</Registry (" + _fontReference.Font.ResourceName() + "+0) /Supplement 0 >> def\n");
			}
			if (cid)
			{
				map.Write("/CMapName /Adobe-Identity-UCS def\n");
			}
			else
			{
				map.Write("/CMapName /" + _fontReference.Font.ResourceName() + "+0 def\n");
			}
			map.Write("/CMapType 2 def\n");
			Encoding fontEncoding = _fontReference.Encoding;
			if (cid)
			{
				// Two-byte codes for CID rendering; otherwise one-byte codes ranging from the
				// encoding's FirstIndex to LastIndex, or 0 to 255 when the font reference has no
				// encoding.
				map.Write("1 begincodespacerange <0000> <FFFF> endcodespacerange\n");
			}
			else
			{
				if (fontEncoding != null)
				{
					map.Write("1 begincodespacerange <" + Converter.ToHex(((byte)fontEncoding.FirstIndex)) + "><" + Converter.ToHex(((byte)fontEncoding.LastIndex)) + "> endcodespacerange\n");
				}
				else
				{
					map.Write("1 begincodespacerange <" + Converter.ToHex(((byte)0)) + "><" + Converter.ToHex(((byte)255)) + "> endcodespacerange\n");
				}
			}
			int count = _unicodeItems.Count;
			map.Write(count + " beginbfchar\n");
			IEnumerator<KeyValuePair<char, int>> enumerator = _unicodeItems.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<char, int> pair = enumerator.Current;
				// The destination is the char as two bytes, high then low: U+00E9 gives first 0x00
				// and last 0xE9. In CID mode the source code is left-padded with zeros to four
				// digits to match the two-byte codespace.
				byte first = ((byte)((pair.Key >> 8)));
				byte last = ((byte)pair.Key);
				if (cid)
				{
					map.Write("<" + Converter.ToHex(pair.Value).PadLeft(4, '0') + "><" + Converter.ToHex(first) + Converter.ToHex(last) + ">");
				}
				else
				{
					map.Write("<" + Converter.ToHex(pair.Value) + "><" + Converter.ToHex(first) + Converter.ToHex(last) + ">");
				}
				map.Write("\n");
			}
			map.Write("endbfchar\n");
			map.Write("endcmap\n");
			map.Write("CMapName currentdict /CMap defineresource pop\n");
			map.Write("end\n");
			map.Write("end");
			PDF.Atoms.Dictionary dict = new PDF.Atoms.Dictionary();
			dict.WrapBound = 1;
			// Rewind after writing the text so Deflate reads the CMap from its start; Length is
			// taken only after compression and any encryption.
			ms.Position = 0;
			ms = _document.Compressor.Deflate(ms);
			PDF.Encryptor e = writer.Encryptor;
			if (e != null)
			{
				ms.Position = 0;
				ms = PDF.Cipher.Encrypt(ms, e.Key, e.Document.Cipher);
			}
			dict.Add(new PDF.Atoms.Name("Length"), new PDF.Atoms.Long(ms.Length));
			dict.Add(new PDF.Atoms.Name("Filter"), new PDF.Atoms.Name("FlateDecode"));
			dict.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("stream");
			writer.Write((byte)'\r');
			writer.Write((byte)'\n');
			writer.WriteUnchecked(ms.ToArray());
			writer.Write((byte)'\r');
			writer.Write((byte)'\n');
			writer.Write("endstream");
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
