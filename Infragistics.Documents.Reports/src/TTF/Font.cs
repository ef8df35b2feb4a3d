/*
 * Reads a TrueType font from a stream into per-character glyph ids and advance widths, font
 * metrics and a descriptor of flags and bounds, and can rewrite the font as a smaller one holding
 * only the glyphs that callers mark as used. The Font constructor reads the table directory into a
 * DirectoryCollection, then loads each table class (Head, Loca, HHea, MaxP, HMtx and others) by
 * seeking to its directory offset, and marks the font corrupted when a required table is absent.
 * Widths and descriptor metrics are expressed in thousandths of an em through EmToMP, which
 * depends on head having been loaded. Subset later reuses the same stream, directories and loca
 * offsets to write a new font stream, and the static GetData methods supply the font bytes for a
 * System.Drawing.Font from the Windows font API, an embedded resource or fontconfig.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.TTF
{
	/// <summary>
	/// Holds font-wide metrics in thousandths of an em together with a flag word and bounding box;
	/// the constructor's values stay in place for any field the Font constructor does not
	/// overwrite, such as all of them when the font is corrupted, or cap height when OS/2 gives
	/// none above zero.
	/// </summary>
	class Descriptor
	{
		public Descriptor()
		{
			this._fontAscent = 800;
			this._fontDescent = -200;
			this._fontCapHeight = 700;
			this._fontFlags = 40ul;
			this._fontBBox = new Graphics.Rectangle(-50f, -200f, 1050f, 1200f);
		}

		#region Member Variables...

		private string _fontName;
		private int _fontAscent;
		private int _fontDescent;
		private int _fontCapHeight;
		private ulong _fontFlags;
		private Graphics.Rectangle _fontBBox;
		private float _fontItalicAngle;
		private int _fontStemVertical;
		private int _fontStemHorizontal;

		#endregion Member Variables...

		#region Properties...

		public int FontAscent
		{
			get { return this._fontAscent; }
			set { this._fontAscent = value; }
		}

		public Graphics.Rectangle FontBBox
		{
			get { return this._fontBBox; }
			set { this._fontBBox = value; }
		}

		public int FontCapHeight
		{
			get { return this._fontCapHeight; }
			set { this._fontCapHeight = value; }
		}

		public int FontDescent
		{
			get { return this._fontDescent; }
			set { this._fontDescent = value; }
		}

		public ulong FontFlags
		{
			get { return this._fontFlags; }
			set { this._fontFlags = value; }
		}

		public float FontItalicAngle
		{
			get { return this._fontItalicAngle; }
			set { this._fontItalicAngle = value; }
		}

		public string FontName
		{
			get { return this._fontName; }
			set { this._fontName = value; }
		}

		public int FontStemHorizontal
		{
			get { return this._fontStemHorizontal; }
			set { this._fontStemHorizontal = value; }
		}

		public int FontStemVertical
		{
			get { return this._fontStemVertical; }
			set { this._fontStemVertical = value; }
		}

		#endregion Properties...
	}

	/// <summary>
	/// One 16-byte table directory record: tag, checksum, the offset Font seeks to when loading the
	/// table, and its length in bytes.
	/// </summary>
	class Directory
	{
		#region Member Variables...

		private uint _tag;
		private uint _checksum;
		private uint _offset;
		private uint _length;

		#endregion Member Variables...

		#region Properties...

		public uint Checksum
		{
			get { return this._checksum; }
		}

		public uint Length
		{
			get { return this._length; }
		}

		public uint Offset
		{
			get { return this._offset; }
		}

		public uint Tag
		{
			get { return this._tag; }
		}

		#endregion Properties...

		#region Methods...

		/// <summary>
		/// The caller must position the reader on the record; the four fields are read in record
		/// order, leaving the reader on the next record.
		/// </summary>
		public void Load(Reader reader)
		{
			this._tag = reader.ReadUInt();
			this._checksum = reader.ReadUInt();
			this._offset = reader.ReadUInt();
			this._length = reader.ReadUInt();
		}

		#endregion Methods...
	}

	/// <summary>
	/// Maps each table tag to its directory record; callers add only the first record for a tag, so
	/// a duplicate tag keeps the earlier entry.
	/// </summary>
	class DirectoryCollection : Dictionary<uint, Directory>
	{
		public DirectoryCollection() { }
	}

	/// <summary>
	/// The FontHashKey class represents objects that can be added and removed from the collection
	/// class of Fonts in the TTF Manager.
	/// </summary>
	class FontHashKey
	{
		private string _name;
		private Graphics.FontStyle _style;

		// constructor(s)

		/// <summary>
		/// Constructs a new FontHashKey object.
		/// </summary>
		/// <param name="name">The name of the font.</param>
		public FontHashKey(string name, Graphics.FontStyle style)
		{
			// A null name is rejected here so that GetHashCode can call the name's GetHashCode
			// without a check.
			if (name == null)
				throw new ArgumentNullException("name");

			this._name = name;
			this._style = style;
		}

		// properties

		/// <summary>
		/// Gets the name of the font the key refers to.
		/// </summary>
		public string Name { get { return this._name; } }

		/// <summary>
		/// Gets the font style the key refers to
		/// </summary>
		public Graphics.FontStyle Style { get { return this._style; } }

		// methods

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="key">The object to compare with the current object.</param>
		/// <returns>True if the specified object is equal to the current object, otherwise false</returns>
		///<remarks>
		/// <para class="body">If the <paramref name="key"/> object is <b>null</b> <b>false</b> is returned.</para>
		/// <para class="body">If the <paramref name="key"/> object and the current object refer to the same 
		/// <see cref="FontHashKey"/> instance <b>true</b> is returned.</para>
		/// <para class="body">If the <paramref name="key"/> is a <see cref="FontHashKey"/> instance and 
		///	the <see cref="Name"/>, <see cref="Style"/> properties of the <paramref name="key"/> are the same as the corrsponding current object properties
		/// <b>true</b> is returned.</para>
		/// <para class="body">In all other cases <b>false</b> is returned.</para>
		/// </remarks>
		public override bool Equals(object key)
		{
			if (key == null)
				return false;
			if (key == this)
				return true;
			if (key is FontHashKey)
			{
				FontHashKey k = (FontHashKey)key;
				if (this._name == k.Name && this._style == k.Style)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Calculates the hashcode for the current object.
		/// </summary>
		/// <returns>The hash code for the current object.</returns>
		/// <remarks>
		/// <para class="body">The hash code combines the hash codes of the name and the style.</para>
		/// </remarks>
		public override int GetHashCode()
		{
			return this._name.GetHashCode() ^ this._style.GetHashCode();
		}
	}

	/// <summary>
	/// Parsed view of one TrueType font; after construction, Corrupted tells whether the tables
	/// needed for metrics, mappings and Subset were found.
	/// </summary>
	class Font
	{
		#region Member Variables...

		/// <summary>
		/// Font data; Subset replaces it with the subset font.
		/// </summary>
		protected Stream _stream;
		protected DirectoryCollection _directories;

		private CMap _tableCMap;
		private Head _tableHead;
		private Loca _tableLoca;
		private HHea _tableHHea;
		private MaxP _tableMaxP;
		private HMtx _tableHMtx;
		private Name _tableName;
		private OS2 _tableOS2;
		private Post _tablePost;

		protected string _name;
		protected float _ascent;
		protected float _descent;
		protected float _height;
		protected Graphics.FontStyle _style;
		/// <summary>
		/// Advance width of each mapped character in thousandths of an em, and the glyph id it maps
		/// to; the first mapping found for a character is kept.
		/// </summary>
		protected Dictionary<char, int> _glyphWidths;
		protected Dictionary<char, ushort> _glyphIds;
		/// <summary>
		/// Glyph ids that Subset keeps; Subset adds glyph 0 itself.
		/// </summary>
		protected HashSet<ushort> _activeGlyphs;
		protected Descriptor _descriptor;

		private bool _symbolic;

		/// <summary>
		/// Set when any of the cmap, head, loca, hhea, maxp, hmtx, name, OS/2, post or glyf tables
		/// is absent; metrics, mappings and Subset are then skipped.
		/// </summary>
		private bool _corrupted;

		#endregion Member Variables...

		#region Constructor...
		/// <summary>
		/// Lets derived classes build a Font without parsing a stream; nothing is initialised here.
		/// </summary>
		protected Font() { }

		public Font(Stream stream)
		{
			this._stream = stream;
			this._style = Graphics.FontStyle.Regular;
			this._glyphWidths = new Dictionary<char, int>(256);
			this._glyphIds = new Dictionary<char, ushort>(256);
			this._activeGlyphs = new HashSet<ushort>(256);
			this._descriptor = new Descriptor();

			// The reader is created even for a null stream, but it is used only inside the null
			// check below.
			Reader reader = new Reader(this._stream);

			if (this._stream != null)
			{
				// Position 4 skips the sfnt version; after numTables the search range, entry
				// selector and range shift (three ushorts) are skipped to reach the first record.
				this._stream.Position = 4;
				this._directories = new DirectoryCollection();
				ushort numTables = reader.ReadUShort();
				this._stream.Position += 2 * 3;
				for (int i = 0; i < numTables; i++)
				{
					Directory d = new Directory();
					d.Load(reader);
					// Records whose data would run past the end of the stream are dropped, so
					// later lookups treat that table as absent; the long cast keeps offset plus
					// length from wrapping in uint.
					if ((long)d.Offset + d.Length > this._stream.Length)
						continue;
					if (!this._directories.ContainsKey(d.Tag))
						this._directories.Add(d.Tag, d);
				}

				// read cmap table
				if (this._directories.ContainsKey(Defs.TagCMap))
				{
					this._stream.Position = this._directories[Defs.TagCMap].Offset;
					this._tableCMap = new CMap();
					this._tableCMap.Load(reader);
				}
				else
					this._corrupted = true;

				// read head table
				if (this._directories.ContainsKey(Defs.TagHead))
				{
					this._stream.Position = this._directories[Defs.TagHead].Offset;
					this._tableHead = new Head();
					this._tableHead.Load(reader);
				}
				else
					this._corrupted = true;

				// read loca table
				if (this._directories.ContainsKey(Defs.TagLoca))
				{
					// loca is read after head because its entry size depends on IndexToLocFormat:
					// format 0 uses 2-byte entries, so a 1002-byte table gives 501 offsets,
					// otherwise 4-byte entries.
					Directory d = this._directories[Defs.TagLoca];
					this._stream.Position = d.Offset;
					this._tableLoca = new Loca();
					if (this._tableHead.IndexToLocFormat == 0)
					{
						this._tableLoca.Short = true;
						this._tableLoca.Length = (ushort)(d.Length / 2);
					}
					else
					{
						this._tableLoca.Short = false;
						this._tableLoca.Length = (ushort)(d.Length / 4);
					}
					this._tableLoca.Load(reader);
				}
				else
					this._corrupted = true;

				// read hhea table
				if (this._directories.ContainsKey(Defs.TagHHea))
				{
					this._stream.Position = this._directories[Defs.TagHHea].Offset;
					this._tableHHea = new HHea();
					this._tableHHea.Load(reader);
				}
				else
					this._corrupted = true;

				// read maxp table
				if (this._directories.ContainsKey(Defs.TagMaxP))
				{
					this._stream.Position = this._directories[Defs.TagMaxP].Offset;
					this._tableMaxP = new MaxP();
					this._tableMaxP.Load(reader);
				}
				else
					this._corrupted = true;

				// read hmtx table
				if (this._directories.ContainsKey(Defs.TagHMtx))
				{
					this._stream.Position = this._directories[Defs.TagHMtx].Offset;
					this._tableHMtx = new HMtx();
					// hmtx has no count of its own; HMtx.Load takes the number of full metrics
					// from hhea and the glyph count from maxp, which is why those two are loaded
					// first.
					this._tableHMtx.HHea = this._tableHHea;
					this._tableHMtx.MaxP = this._tableMaxP;
					this._tableHMtx.Load(reader);
				}
				else
					this._corrupted = true;

				// read name table
				if (this._directories.ContainsKey(Defs.TagName))
				{
					this._stream.Position = this._directories[Defs.TagName].Offset;
					this._tableName = new Name();
					this._tableName.Load(reader);
				}
				else
					this._corrupted = true;

				// read OS/2 table
				if (this._directories.ContainsKey(Defs.TagOS2))
				{
					this._stream.Position = this._directories[Defs.TagOS2].Offset;
					this._tableOS2 = new OS2();
					this._tableOS2.Load(reader);
				}
				else
					this._corrupted = true;

				// read post table
				if (this._directories.ContainsKey(Defs.TagPost))
				{
					this._stream.Position = this._directories[Defs.TagPost].Offset;
					this._tablePost = new Post();
					this._tablePost.Load(reader);
				}
				else
					this._corrupted = true;

				// check required glyf table
				if (!this._directories.ContainsKey(Defs.TagGlyf))
					this._corrupted = true;

				if (!this._corrupted)
				{
					// get Font Family Name
					if (this._tableName.Names[6].Length > 0)
					{
						// Names[6] sets the name only when non-empty; otherwise _name and the
						// descriptor name stay null.
						this._name = this._tableName.Names[6];
						this._descriptor.FontName = this._name;
					}

					// get Font Metrics

					if (this._tableHead.UnitsPerEm != 0)
					{
						// Ascent, descent and height are fractions of an em: with USWinAscent 1854
						// and UnitsPerEm 2048, ascent is about 0.905.
						this._ascent = (float)this._tableOS2.USWinAscent / (float)this._tableHead.UnitsPerEm;
						this._descent = (float)this._tableOS2.USWinDescent / (float)this._tableHead.UnitsPerEm;
						this._height = (float)(this._tableOS2.USWinAscent + this._tableOS2.USWinDescent) / (float)this._tableHead.UnitsPerEm;
					}

					// get Font Descriptor

					this._descriptor.FontAscent = EmToMP(this._tableOS2.STypeAscender, true);
					this._descriptor.FontDescent = EmToMP(this._tableOS2.STypeDescender, true);

					// Cap height is taken in raw font units, not converted by EmToMP; a zero or
					// negative value keeps the default of 700.
					if (this._tableOS2.SCapHeight > 0)
						this._descriptor.FontCapHeight = this._tableOS2.SCapHeight;

					// Vertical stem width is 50 plus the square of the weight class divided by 65,
					// rounded by adding 0.5 before truncating.
					float s = this._tableOS2.USWeightClass / 65;
					this._descriptor.FontStemVertical = (int)(50f + s * s + 0.5f); // ROUND

					// Bounding box from head, converted to thousandths of an em; width and height
					// are taken after conversion, so the rounding of each corner carries into
					// them.
					int x = EmToMP(this._tableHead.XMin, true);
					int y = EmToMP(this._tableHead.YMin, true);
					int width = EmToMP(this._tableHead.XMax, true) - x;
					int height = EmToMP(this._tableHead.YMax, true) - y;
					this._descriptor.FontBBox = new Graphics.Rectangle(x, y, width, height);

					// post stores the italic angle as 16.16 fixed point, so dividing by 65536
					// gives degrees: a stored -786432 becomes -12.
					this._descriptor.FontItalicAngle = this._tablePost.ItalicAngle / 65536f;

					bool isFixedPitch = (this._tablePost.IsFixedPitch == 0 ? false : true);

					// Flag bits follow the labels in the comments below; a Windows cmap subtable
					// with encoding id 0 swaps the nonsymbolic bit for the symbolic one and marks
					// the font Symbolic.
					uint flags = 32u; // nonsymbolic
					if (this._tableCMap.Win != null)
						if (this._tableCMap.Win.EncodingId == 0)
						{
							flags |= 4u; // symbolic
							flags &= ~32u;
							this.Symbolic = true;
						}

					if (isFixedPitch)
						flags |= 1u;

					if ((this._tableOS2.FSSelection & 1) == 1)
						flags |= 64u; // italic

					if ((this._tableOS2.FSSelection & 32) == 32)
						flags |= 262144u; // force bold

					this._descriptor.FontFlags = flags;

					// set up glyph widths and ids collections

					ushort numberOfHMetrics = this._tableHHea.NumberOfHMetrics;

					if (this._tableCMap.Win != null)
					{
						int iIdRange = 0;

						// segCount comes from the doubled count stored in the subtable; count is
						// the number of glyph id array entries after a 16-byte header and four
						// arrays of segCount ushorts, so Length 56 with segCount 4 gives (56 - 48)
						// / 2 = 4.
						int segCount = this._tableCMap.Win.SegCountX2 / 2;
						int count = (this._tableCMap.Win.Length - (16 + segCount * 8)) / 2;
						bool useChar = false;
						// An OS/2 table of version 0, or a later one with bit 31 of the first code
						// page range set, turns on folding of characters 0xF000 to 0xF0FF down to
						// 0x00 to 0xFF.
						if (this._tableOS2.Version == 0)
							useChar = true;
						else
							if (this._tableOS2.Version > 0)
							if ((this._tableOS2.ULCodePageRange[0] & 0x80000000) == 0x80000000)
								useChar = true;
						while (iIdRange < segCount)
						{
							int start = this._tableCMap.Win.StartCount[iIdRange];
							int end = this._tableCMap.Win.EndCount[iIdRange];
							for (int i = start; i <= end; i++)
							{
								ushort code = 0;
								// With no range offset the glyph id is the code plus the delta,
								// wrapped to 16 bits by the ushort cast: code 65 with delta -29
								// gives glyph 36.
								if (this._tableCMap.Win.IdRangeOffs[iIdRange] == 0)
									code = (ushort)(i + this._tableCMap.Win.IdDelta[iIdRange]);
								else
								{
									// The stored range offset counts bytes from the segment's own
									// entry in the range offset array; halving it and subtracting
									// the segCount - iIdRange entries between that entry and the
									// glyph id array gives an index into GlyphIdArray. With
									// segCount 4, segment 1, offset 8 and the third code of the
									// segment, the index is 4 + 2 - 3 = 3.
									int index = this._tableCMap.Win.IdRangeOffs[iIdRange] / 2 + (i - start) - (segCount - iIdRange);
									// An index outside the array, or a zero entry, leaves the
									// glyph id at 0 without adding the delta.
									if (index >= 0 && index < count)
										if (this._tableCMap.Win.GlyphIdArray[index] != 0)
											code = (ushort)(this._tableCMap.Win.GlyphIdArray[index] + this._tableCMap.Win.IdDelta[iIdRange]);
								}
								char ch = (char)i;
								// With folding on, 0xF041 is stored under character 0x41; a
								// character already stored by an earlier segment is not replaced.
								if (useChar)
									if (i >= 0xf000 && i <= 0xf0ff)
										ch = (char)(i - 0xf000);
								if (!this._glyphWidths.ContainsKey(ch))
								{
									// Glyph ids at or past numberOfHMetrics share the last full
									// metric's advance width; with no metrics at all the width
									// falls back to 1000, a full em.
									if (code < numberOfHMetrics)
										this._glyphWidths.Add(ch, EmToMP(this._tableHMtx.Metrics[code].AdvanceWidth, false));
									else if (numberOfHMetrics > 0)
										this._glyphWidths.Add(ch, EmToMP(this._tableHMtx.Metrics[numberOfHMetrics - 1].AdvanceWidth, false));
									else
										this._glyphWidths.Add(ch, 1000);
								}
								if (!this._glyphIds.ContainsKey(ch))
									this._glyphIds.Add(ch, code);
							}
							iIdRange++;
						}
					}

					// The Mac subtable covers only the first 256 characters, indexed directly by
					// code, and fills only those the Windows subtable left unmapped.
					if (this._tableCMap.Mac != null)
					{
						for (int i = 0; i < 256; i++)
						{
							char ch = (char)i;
							ushort code = this._tableCMap.Mac.GlyphIdArray[i];
							if (!this._glyphWidths.ContainsKey(ch))
							{
								if (code < numberOfHMetrics)
									this._glyphWidths.Add(ch, EmToMP(this._tableHMtx.Metrics[code].AdvanceWidth, false));
								else if (numberOfHMetrics > 0)
									this._glyphWidths.Add(ch, EmToMP(this._tableHMtx.Metrics[numberOfHMetrics - 1].AdvanceWidth, false));
								else
									this._glyphWidths.Add(ch, 1000);
							}
							if (!this._glyphIds.ContainsKey(ch))
								this._glyphIds.Add(ch, code);
						}
					}

					// set style flags
					if ((flags & 262144u) == 262144u)
						this._style |= Graphics.FontStyle.Bold;
					if ((flags & 64u) == 64u)
						this._style |= Graphics.FontStyle.Italic;
				}
			}
		}
		#endregion Constructor...

		#region Properties...

		public HashSet<ushort> ActiveGlyphs { get { return this._activeGlyphs; } }

		public float Ascent { get { return this._ascent; } }

		public bool Corrupted { get { return this._corrupted; } }

		public float Descent { get { return this._descent; } }

		public Descriptor Descriptor { get { return this._descriptor; } }

		public float Height { get { return this._height; } }

		public virtual string Name { get { return this._name; } }

		public Graphics.FontStyle Style { get { return this._style; } }

		public virtual Stream Stream { get { return this._stream; } }

		public bool Symbolic
		{
			get { return this._symbolic; }
			protected set { this._symbolic = value; }
		}
		#endregion Properties...

		#region Methods...

		/// <summary>
		/// Returns the entry in Defs.AGLNames when present; otherwise a character above 0xFF with a
		/// glyph id gives g and the decimal id (glyph 37 gives g37), and anything else gives u and
		/// the unpadded upper-case hex code, so 0x1F with no table entry gives u1F.
		/// </summary>
		public string AGLName(char ch)
		{
			if (Defs.AGLNames.ContainsKey(ch))
				return Defs.AGLNames[ch];

			if (ch > 0xff && this._glyphIds.ContainsKey(ch))
			{
				int id = this._glyphIds[ch];
				return "g" + id.ToString();
			}

			return "u" + ((int)ch).ToString("X");
		}

		/// <summary>
		/// Scales font units to thousandths of an em, rounding half away from zero when asked. For
		/// UnitsPerEm 2048, 1854 gives 905.27 then 905, and -434 gives -211.9, then -212.4,
		/// truncated to -212. A zero UnitsPerEm yields 0; head must already be loaded, since it is
		/// read unconditionally.
		/// </summary>
		public int EmToMP(int value, bool round)
		{
			int gEm = 0;
			if (this._tableHead.UnitsPerEm != 0)
			{
				float f = (float)(value * 1000) / (float)this._tableHead.UnitsPerEm;
				if (round)
				{
					if (f < 0)
						f -= 0.5f;
					else
						f += 0.5f;
				}
				gEm = (int)f;
			}
			return gEm;
		}

		/// <summary>
		/// Unmapped characters get 1000, a full em in these units.
		/// </summary>
		public virtual int GlyphWidth(char ch)
		{
			if (this._glyphWidths.ContainsKey(ch))
				return this._glyphWidths[ch];
			else
				return 1000;
		}

		/// <summary>
		/// Unmapped characters map to glyph 0.
		/// </summary>
		public ushort GlyphId(char ch)
		{
			if (this._glyphIds.ContainsKey(ch))
				return this._glyphIds[ch];
			else
				return 0;
		}

		/// <summary>
		/// Rewrites _stream as a font holding only the glyphs in ActiveGlyphs, glyph 0 and the
		/// components they reference, keeping every glyph id unchanged; regular also keeps the name
		/// table. A corrupted font is left as is, and the stream is not replaced when the kept
		/// glyphs would need more bytes than the original glyf table.
		/// </summary>
		public virtual void Subset(bool regular)
		{
			if (this._corrupted)
				return;

			// get old 'glyf' values
			uint oldGlyfOffset = this._directories[Defs.TagGlyf].Offset;
			uint glyfLength = this._directories[Defs.TagGlyf].Length;

			// get a list of active glyphs in ascending order
			List<ushort> glyphs = this._activeGlyphs.Items;
			ushort glyph = 0;
			// Glyph 0 is added to both the set and the working list when not already active.
			if (!this._activeGlyphs.Contains(glyph))
			{
				this._activeGlyphs.Add(glyph);
				glyphs.Add(glyph);
			}

			// read all glyphs that are not composed
			uint newGlyfLength = 0;
			uint offset;
			int j = 0;
			Reader reader = new Reader(this._stream);
			this._stream.Position = oldGlyfOffset;
			// glyphs.Count is read on every pass, so component glyphs appended inside the loop are
			// visited too, which pulls in components of nested composites; the set check keeps an
			// id from being appended twice.
			for (int i = 0; i < glyphs.Count; i++)
			{
				glyph = glyphs[i];
				if (!this.IsGlyphInRange(glyph, glyfLength))
					continue;
				offset = this._tableLoca.Offsets[glyph];
				// Equal consecutive loca offsets mean the glyph has no outline data to inspect.
				if (offset == this._tableLoca.Offsets[glyph + 1]) // empty glyph
					continue;
				this._stream.Position = oldGlyfOffset + offset;
				int numberOfContours = reader.ReadShort();
				// A negative contour count marks a composite glyph; the eight bytes skipped are
				// its bounding box, after which the component records follow.
				if (numberOfContours < 0) // composed glyph, find an added subglyphs
				{
					this._stream.Position += 2 * 4;
					bool moreComponents = true;
					while (moreComponents)
					{
						ushort flags = reader.ReadUShort();
						ushort index = reader.ReadUShort();
						if (!this._activeGlyphs.Contains(index))
						{
							this._activeGlyphs.Add(index);
							glyphs.Add(index);
						}

						// Bit 0 selects two 2-byte arguments instead of two 1-byte ones; bits 3, 6
						// and 7 select one, two or four 2-byte scale values; bit 5 says another
						// component follows.
						if ((flags & (1 << 0)) != 0)
							this._stream.Position += 2 * 2;
						else
							this._stream.Position += 2 * 1;
						if ((flags & (1 << 3)) != 0)
							this._stream.Position += 2 * 1;
						else if ((flags & (1 << 6)) != 0)
							this._stream.Position += 2 * 2;
						else if ((flags & (1 << 7)) != 0)
							this._stream.Position += 2 * 4;

						if ((flags & (1 << 5)) == 0)
							moreComponents = false;
					}
				}
			}

			// sort all active glyphs
			glyphs.Sort();

			// get new 'glyf', 'loca' directories
			newGlyfLength = 0;
			// Totals the lengths of the kept glyphs; a glyph longer than what remains of the
			// original glyf length ends Subset without replacing the stream.
			for (int i = 0, count = glyphs.Count; i < count; i++)
			{
				glyph = glyphs[i];
				if (!this.IsGlyphInRange(glyph, glyfLength))
					continue;
				uint glyphLength = this._tableLoca.Offsets[glyph + 1] - this._tableLoca.Offsets[glyph];
				if (glyphLength > glyfLength - newGlyfLength)
					return;
				newGlyfLength += glyphLength;
			}
			uint oldGlyfLength = newGlyfLength; // to use for checksum
			// Since + binds tighter than &, this rounds up to a multiple of 4, so 1021 becomes
			// 1024; the unpadded total is kept for the directory length.
			newGlyfLength = newGlyfLength + 3 & ~3U;
			byte[] newGlyfBuffer = new byte[newGlyfLength];

			// One new offset per loca entry: each entry gets the running offset before its glyph,
			// and only kept glyphs advance it, so a dropped glyph takes zero bytes. With kept
			// glyphs 0 (20 bytes) and 3 (40 bytes), entries 0 to 4 become 0, 20, 20, 20, 60 and
			// the rest stay at 60.
			uint[] locaArray = new uint[this._tableLoca.Length];
			offset = 0;
			j = 0;
			for (int i = 0, count = locaArray.Length; i < count; i++)
			{
				locaArray[i] = offset;
				// j walks the sorted glyph list in step with i, which needs the list sorted and
				// free of duplicates.
				if (j < glyphs.Count)
				{
					if (glyphs[j] == i)
					{
						j++;
						if (this.IsGlyphInRange((ushort)i, glyfLength))
						{
							uint startOffset = this._tableLoca.Offsets[i];
							uint endOffset = this._tableLoca.Offsets[i + 1];
							if (endOffset > startOffset)
							{
								uint fragLength = endOffset - startOffset;

								this._stream.Position = oldGlyfOffset + startOffset;
								reader.ReadBlock(newGlyfBuffer, (int)offset, (int)fragLength);
								offset += fragLength;
							}
						}
					}
				}
			}

			// fill new 'loca' buffer
			newGlyfLength = 0;
			// The new loca keeps the original entry size; short entries store half the offset,
			// matching the doubling in Loca.Load.
			if (this._tableLoca.Short)
				newGlyfLength = (uint)locaArray.Length * sizeof(ushort);
			else
				newGlyfLength = (uint)locaArray.Length * sizeof(uint);
			uint oldLocaLength = newGlyfLength; // to use for checksum
			newGlyfLength = newGlyfLength + 3 & ~3U;
			byte[] newLocaBuffer = new byte[newGlyfLength];
			using (MemoryStream stream = new MemoryStream(newLocaBuffer))
			{
				Writer writer = new Writer(stream);
				for (int i = 0, count = locaArray.Length; i < count; i++)
				{
					if (this._tableLoca.Short)
						writer.WriteUShort((ushort)(locaArray[i] / 2));
					else
						writer.WriteUInt(locaArray[i]);
				}
			}

			// calculate required tables count
			List<uint> blocks = new List<uint>(25);
			if (regular)
				blocks.Add(Defs.TagName);
			blocks.Add(Defs.TagCMap);
			blocks.Add(Defs.TagCVT);
			blocks.Add(Defs.TagFPGM);
			blocks.Add(Defs.TagGlyf);
			blocks.Add(Defs.TagHead);
			blocks.Add(Defs.TagHHea);
			blocks.Add(Defs.TagHMtx);
			blocks.Add(Defs.TagLoca);
			blocks.Add(Defs.TagMaxP);
			blocks.Add(Defs.TagOS2);
			blocks.Add(Defs.TagPrep);
			ushort tablesCount = 0;
			for (int i = 0, count = blocks.Count; i < count; i++)
				if (this._directories.ContainsKey(blocks[i]))
					tablesCount++;

			// write header
			MemoryStream newStream = new MemoryStream();
			Writer newWriter = new Writer(newStream);
			// searchRange is 16 times two to the entry selector, and rangeShift is 16 times the
			// surplus of tables over that power: a selector of 3 with 11 tables gives 128 and 48.
			newWriter.WriteUInt(0x00010000); // sfnt version
			newWriter.WriteUShort(tablesCount); // num. of tables
			int sEntry = Defs.EntrySelector[tablesCount];
			newWriter.WriteUShort((ushort)((1 << sEntry) * 16)); // search range
			newWriter.WriteUShort((ushort)sEntry);               // entry selector
			newWriter.WriteUShort((ushort)((tablesCount - (1 << sEntry)) * 16)); // rangeShift

			// write tables directory
			uint newLocaLength;
			// Table data starts after the 12-byte header and a 16-byte record per table; each
			// table's start advances by its length rounded up to 4.
			uint fragOffset = (16U * tablesCount) + 12;
			for (int i = 0, count = blocks.Count; i < count; i++)
			{
				uint tag = blocks[i];
				if (this._directories.ContainsKey(tag))
				{
					Directory d = this._directories[tag];
					if (d != null)
					{
						newWriter.WriteUInt(tag);
						// glyf and loca get checksums of the new buffers and their unpadded
						// lengths; every other table keeps its original checksum and length.
						// newLocaLength here holds whichever length is being recorded.
						if (tag == Defs.TagGlyf)
						{
							newWriter.WriteUInt(Infragistics.Documents.Reports.TTF.Font.Checksum(newGlyfBuffer));
							newLocaLength = oldGlyfLength;
						}
						else if (tag == Defs.TagLoca)
						{
							newWriter.WriteUInt(Infragistics.Documents.Reports.TTF.Font.Checksum(newLocaBuffer));
							newLocaLength = oldLocaLength;
						}
						else
						{
							newWriter.WriteUInt(d.Checksum);
							newLocaLength = d.Length;
						}
						newWriter.WriteUInt(fragOffset);
						newWriter.WriteUInt(newLocaLength);
						newLocaLength = (newLocaLength + 3 & ~3U);
						fragOffset += newLocaLength;
					}
				}
			}

			// write tables data
			for (int i = 0, count = blocks.Count; i < count; i++)
			{
				uint tag = blocks[i];
				if (this._directories.ContainsKey(tag))
				{
					Directory d = this._directories[tag];
					if (d != null)
					{
						if (tag == Defs.TagGlyf)
						{
							newWriter.WriteBlock(newGlyfBuffer);
							newGlyfBuffer = null;
						}
						else if (tag == Defs.TagLoca)
						{
							newWriter.WriteBlock(newLocaBuffer);
							newLocaBuffer = null;
						}
						else
						{
							// Other tables are copied from their original offset into a
							// zero-filled buffer padded to 4 bytes, so the padding written is
							// zeros.
							newLocaLength = d.Length;
							newLocaLength = (newLocaLength + 3 & ~3U);
							byte[] buffer = new byte[newLocaLength];
							this._stream.Position = d.Offset;
							reader.ReadBlock(buffer, (int)d.Length);
							newWriter.WriteBlock(buffer);
						}
					}
				}
			}

			// The new stream is left positioned after its last byte, while the directory map and
			// parsed tables still describe the source data.
			this._stream = newStream;
		}

		/// <summary>
		/// True when loca has an entry after the glyph, the glyph's offsets do not decrease and its
		/// end lies within the glyf length: with glyfLength 1000, offsets 900 and 1100 fail.
		/// </summary>
		private bool IsGlyphInRange(ushort glyph, uint glyfLength)
		{
			uint[] offsets = this._tableLoca.Offsets;
			return offsets != null && glyph + 1 < offsets.Length
				&& offsets[glyph] <= offsets[glyph + 1] && offsets[glyph + 1] <= glyfLength;
		}

		/// <summary>
		/// Calculates 32-bit checksum.
		/// </summary>
		/// <param name="buffer">Data to calculate checksum.</param>
		/// <returns>A checksum of the <paramref name="buffer"/> data.</returns>
		/// <remarks>
		/// <para class="body">If the <paramref name="buffer"/> object is <b>null</b> <see cref="ArgumentNullException"/> is thrown.</para>
		/// </remarks>
		public static uint Checksum(byte[] buffer)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");

			// Bytes are summed by their position within each 4-byte group and then shifted into
			// place, which equals adding the data as big-endian 32-bit words modulo 2^32; bytes 00
			// 00 01 02 give 0x102. Trailing bytes past a multiple of 4 are not counted, so callers
			// pass padded buffers.
			uint a = 0, b = 0, c = 0, d = 0;
			uint offset = 0;

			for (int i = 0, count = buffer.Length / 4; i < count; i++)
			{
				d += (uint)buffer[offset++] & 255;
				c += (uint)buffer[offset++] & 255;
				b += (uint)buffer[offset++] & 255;
				a += (uint)buffer[offset++] & 255;
			}

			return a + (b << 8) + (c << 16) + (d << 24);
		}

		/// <summary>
		/// Tries the Windows font API under an asserted unmanaged-code permission; a security
		/// failure falls back to an embedded font resource, and a native library or entry point
		/// that cannot be found falls back to the file chosen by fontconfig.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public static MemoryStream GetData(System.Drawing.Font font)
		{
			try
			{
				System.Security.Permissions.SecurityPermission sp = new System.Security.Permissions.SecurityPermission(
					System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();

				return GetDataUnsafe(font);
			}
			catch (System.Security.SecurityException)
			{

				return GetDataSafe(font);
			}
			catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
			{
				return GetDataFromFontFile(font);
			}
		}

		/// <summary>
		/// Where the Windows font calls are missing (Mono on Linux), fontconfig names the TrueType file of the
		/// font's family and style, or of the family it substitutes when that one is not installed.
		/// </summary>
		private static MemoryStream GetDataFromFontFile(System.Drawing.Font font)
		{
			// Backslash-escapes hyphens, colons and commas in the family name, which fontconfig
			// patterns treat as separators, then appends style and a TrueType format filter:
			// family My-Font in bold italic gives My\-Font:bold:italic:fontformat=TrueType.
			string pattern = System.Text.RegularExpressions.Regex.Replace(font.FontFamily.Name, @"[-:,]", @"\$0")
				+ (font.Bold ? ":bold" : "") + (font.Italic ? ":italic" : "") + ":fontformat=TrueType";
			// fc-match prints only the path of the best match through the %{file} format; output
			// is read to the end before waiting, so the process cannot stall on a full pipe, and
			// the whole file is returned in a stream positioned at 0.
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("fc-match", "-f \"%{file}\" \"" + pattern + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
			{
				string file = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return new MemoryStream(File.ReadAllBytes(file));
			}
		}

		private static MemoryStream GetDataSafe(System.Drawing.Font font)
		{
			// Chooses the bold or regular resource by font.Bold alone, ignoring italic and family;
			// the resource name is resolved against the namespace of this Font type.
			string manifestResource = font.Bold ? "Verdana_Bold.bin" : "Verdana.bin";
			System.Type assemblyType = typeof(Infragistics.Documents.Reports.TTF.Font);
			System.IO.Stream manifestResourceStream = assemblyType.Module.Assembly.GetManifestResourceStream(assemblyType, manifestResource);
			if (manifestResourceStream != null)
			{
				MemoryStream ms = new MemoryStream();
				int bitVal;
				// Bytes are copied one at a time, and the returned stream is left positioned at
				// its end.
				while ((bitVal = manifestResourceStream.ReadByte()) >= 0)
					ms.WriteByte((byte)bitVal);
				return ms;
			}

			// With no resource found, a debug failure is raised and null is returned.
			DebugProxy.Fail("Could not retrieve safe font fallback");

			return null;
		}

		[System.Security.SecurityCritical]
		private static MemoryStream GetDataUnsafe(System.Drawing.Font font)
		{
			MemoryStream ret = null;

			IntPtr hdc = IntPtr.Zero;
			// Selects the font into a device context so GetFontData can read its data; the
			// previous font is selected back and the handles released at the end.
			IntPtr dc = NativeWindowMethods.GetDCApi(hdc);
			IntPtr hfont = font.ToHfont();
			IntPtr oldhfont = NativeWindowMethods.SelectObjectApi(dc, hfont);
			// Asking for the table tagged Defs.TagTTC with a null buffer returns the size of a
			// whole font collection; a positive size means the font has to be extracted from that
			// collection.
			int n = (int)NativeWindowMethods.GetFontDataApi(dc, Defs.TagTTC, 0, null, 0);
			if (n > 0)
			{
				byte[] buffer = new byte[n];

				NativeWindowMethods.GetFontDataApi(dc, Defs.TagTTC, 0, buffer, (uint)n);
				Reader reader = new Reader(new MemoryStream(buffer));

				// The collection's font count sits at byte 8 and is followed by one 4-byte offset
				// per font, read in turn.
				reader.Stream.Position = 8;
				uint count = reader.ReadUInt();

				for (long fontIndex = 0; fontIndex < count; fontIndex++)
				{
					uint offset = reader.ReadUInt();
					long position = reader.Stream.Position;
					reader.Stream.Position = offset;
					// Each font's offset table starts with a 4-byte version that is skipped, then
					// numTables and three ushorts skipped as in the constructor.
					reader.Stream.Position += 4;

					ushort numTables = reader.ReadUShort();
					DirectoryCollection directories = new DirectoryCollection();
					reader.Stream.Position += 2 * 3;
					for (int i = 0; i < numTables; i++)
					{
						Directory directory = new Directory();
						directory.Load(reader);
						if (!directories.ContainsKey(directory.Tag))
							directories.Add(directory.Tag, directory);
					}
					if (directories.ContainsKey(Defs.TagName))
					{
						reader.Stream.Position = directories[Defs.TagName].Offset;
						Name name = new Name();
						name.Load(reader);
						// A font matches when Names[6] equals font.Name or, failing that, when a
						// FontFamily built from Names[1] has the requested family's name; a
						// FontFamily that cannot be built counts as no match.
						bool found = name.Names[6].Length > 0 && name.Names[6] == font.Name;
						if (!found)
						{
							try
							{
								FontFamily family = new FontFamily(name.Names[1]);
								found = family.GetName(0) == font.FontFamily.GetName(0);
							}
							catch
							{
							}
						}
						if (found)
						{
							// The matched font is rebuilt as a standalone sfnt, because its
							// directory offsets point into the collection; header fields follow
							// the same search range rules as Subset.
							ret = new MemoryStream();
							Writer writer = new Writer(ret);
							writer.WriteUInt(0x00010000); // sfnt version
							writer.WriteUShort(numTables); // num. of tables
							int sEntry = Defs.EntrySelector[numTables];
							writer.WriteUShort((ushort)((1 << sEntry) * 16)); // search range
							writer.WriteUShort((ushort)sEntry);               // entry selector
							writer.WriteUShort((ushort)((numTables - (1 << sEntry)) * 16)); // rangeShift

							// write tables directory
							uint fragOffset = 16U * numTables + 12;
							// Both loops enumerate the same unchanged dictionary, so table data is
							// written in the order its directory offsets assumed, each table
							// padded to 4 bytes.
							foreach (Directory entry in directories.Values)
							{
								writer.WriteUInt(entry.Tag);
								writer.WriteUInt(entry.Checksum);
								uint length = entry.Length;
								writer.WriteUInt(fragOffset);
								writer.WriteUInt(length);
								length = (length + 3 & ~3U);
								fragOffset += length;
							}

							// write tables data
							foreach (Directory entry in directories.Values)
							{
								uint length = entry.Length;
								length = (length + 3 & ~3U);
								byte[] block = new byte[length];
								reader.Stream.Position = entry.Offset;
								reader.ReadBlock(block, (int)entry.Length);
								writer.WriteBlock(block);
							}
							// The first match ends the search; otherwise the reader returns to the
							// next offset in the collection header, and with no match ret stays
							// null.
							break;
						}
					}
					reader.Stream.Position = position;
				}
			}
			else
			{
				// Outside a collection, table tag 0 asks for the whole font file, which is read
				// straight into the returned stream.
				n = (int)NativeWindowMethods.GetFontDataApi(dc, 0, 0, null, 0);
				if (n > 0)
				{
					byte[] buffer = new byte[n];
					NativeWindowMethods.GetFontDataApi(dc, 0, 0, buffer, (uint)n);
					ret = new MemoryStream(buffer);
				}
			}
			NativeWindowMethods.SelectObjectApi(dc, oldhfont);
			NativeWindowMethods.DeleteObjectApi(hfont);
			NativeWindowMethods.ReleaseDCApi(hdc, dc);
			return ret;
		}
		#endregion Methods...
	}

	/// <summary>
	/// Keeps units per em, the bounding box and the loca format from head; the other fields are
	/// read only to advance the reader.
	/// </summary>
	class Head
	{
		#region Member Variables...

		private ushort _unitsPerEm;
		private uint[] _created;
		private uint[] _modified;
		private short _xMin;
		private short _yMin;
		private short _xMax;
		private short _yMax;
		private short _indexToLocFormat;

		#endregion Member Variables...

		#region Constructor...
		public Head()
		{
			this._created = new uint[2];
			this._modified = new uint[2];
		}
		#endregion Constructor...

		#region Properties...

		public short IndexToLocFormat { get { return this._indexToLocFormat; } }

		public ushort UnitsPerEm { get { return this._unitsPerEm; } }

		public short XMax { get { return this._xMax; } }

		public short XMin { get { return this._xMin; } }

		public short YMax { get { return this._yMax; } }

		public short YMin { get { return this._yMin; } }

		#endregion Properties...

		#region Methods...

		public void Load(Reader reader)
		{
			reader.ReadInt(); // version
			reader.ReadInt(); // revision
			reader.ReadUInt(); // checkSum
			reader.ReadUInt(); // magic number
			reader.ReadUShort(); // flags

			this._unitsPerEm = reader.ReadUShort(); // units per em

			// Each 64-bit date is read high half first, stored at index 1, with the low half at
			// index 0.
			this._created[1] = reader.ReadUInt(); // created
			this._created[0] = reader.ReadUInt();
			this._modified[1] = reader.ReadUInt(); // modified
			this._modified[0] = reader.ReadUInt();

			this._xMin = reader.ReadShort(); // bounding rectangle
			this._yMin = reader.ReadShort();
			this._xMax = reader.ReadShort();
			this._yMax = reader.ReadShort();

			reader.ReadUShort(); // mac style
			reader.ReadUShort(); // lowest rec ppem
			reader.ReadShort(); // font direction hint

			this._indexToLocFormat = reader.ReadShort(); // IndexToLocFormat

			reader.ReadShort(); // glyph data format                         
		}
		#endregion Methods...
	}

	/// <summary>
	/// Keeps only the count of full horizontal metrics from hhea.
	/// </summary>
	class HHea
	{
		#region Member Variables...

		private ushort _numberOfHMetrics;

		#endregion Member Variables...

		#region Properties...

		public ushort NumberOfHMetrics { get { return this._numberOfHMetrics; } }

		#endregion Properties...

		#region Methods...
		public void Load(Reader reader)
		{
			reader.ReadInt(); // version number
			reader.ReadShort(); // font ascent
			reader.ReadShort(); // font descent
			reader.ReadShort(); // Line gap
			reader.ReadUShort(); // max advanced width

			// The eleven skipped shorts cover the remaining hhea fields that precede
			// numberOfHMetrics.
			for (int i = 0; i < 11; i++)
				reader.ReadShort();

			this._numberOfHMetrics = reader.ReadUShort();
		}
		#endregion Methods...
	}

	/// <summary>
	/// Holds the advance width and left side bearing of each full metric record; HHea and MaxP must
	/// be assigned before Load, which otherwise leaves Metrics null.
	/// </summary>
	class HMtx
	{
		#region Member Variables...

		private HHea _hHea;
		private MaxP _maxP;
		private MetricCollection _metrics;
		private short[] _lsbs;

		#endregion Member Variables...

		#region Properties...

		public HHea HHea
		{
			get { return this._hHea; }
			set { this._hHea = value; }
		}

		public MaxP MaxP
		{
			get { return this._maxP; }
			set { this._maxP = value; }
		}

		public MetricCollection Metrics { get { return this._metrics; } }

		#endregion Properties...

		#region Methods...

		public void Load(Reader reader)
		{
			if (this._hHea == null || this._maxP == null)
				return;

			// variable definition block 
			int numberOfHMetrics = this._hHea.NumberOfHMetrics;
			// Glyphs past the full metrics have only a left side bearing: 300 glyphs with 250
			// metrics leave 50 to read.
			int lsbLen = this._maxP.NumGlyphs - numberOfHMetrics;

			// With no full metrics Metrics stays null, and the Font constructor then gives every
			// character width 1000.
			if (numberOfHMetrics == 0)
				return;

			this._metrics = new MetricCollection();
			for (int i = 0; i < numberOfHMetrics; i++)
			{
				Metric m = new Metric();
				m.AdvanceWidth = reader.ReadUShort();
				m.Lsb = reader.ReadShort();
				this._metrics.Add(m);
			}

			if (lsbLen > 0)
			{
				this._lsbs = new short[lsbLen];
				for (int i = 0; i < lsbLen; i++)
					this._lsbs[i] = reader.ReadShort();
			}
		}
		#endregion Methods...
	}

	/// <summary>
	/// Glyph offsets into glyf, always held in bytes; Length and Short must be set before Load.
	/// </summary>
	class Loca
	{
		#region Member Variables...

		private bool _short; // Short (ushort) offsets are used.
		private ushort _length; // Number of offsets.
		private uint[] _offsets;

		#endregion Member Variables...

		#region Properties...

		public ushort Length
		{
			get { return this._length; }
			set { this._length = value; }
		}

		public uint[] Offsets { get { return this._offsets; } }

		public bool Short
		{
			get { return this._short; }
			set { this._short = value; }
		}

		#endregion Properties...

		#region Methods...

		/// <summary>
		/// With Length 0, Offsets stays null and nothing is read. Short entries hold half the byte
		/// offset, so a stored 10 becomes 20.
		/// </summary>
		public void Load(Reader reader)
		{
			if (this._length > 0)
				this._offsets = new uint[this._length];

			if (this._short)
			{
				for (int i = 0; i < this._length; i++)
					this._offsets[i] = (uint)(reader.ReadUShort() * 2);
			}
			else
			{
				for (int i = 0; i < this._length; i++)
					this._offsets[i] = reader.ReadUInt();
			}
		}
		#endregion Methods...
	}

	/// <summary>
	/// Reads only the glyph count, which HMtx uses to size its trailing side bearing array.
	/// </summary>
	class MaxP
	{
		#region Member Variables...

		private ushort _numGlyphs;

		#endregion Member Variables...

		#region Properties...

		public ushort NumGlyphs { get { return this._numGlyphs; } }

		#endregion Properties...

		#region Methods...

		public void Load(Reader reader)
		{
			reader.ReadInt(); // fixed version number
			this._numGlyphs = reader.ReadUShort();
		}
		#endregion Methods...
	}

	/// <summary>
	/// One hmtx record: advance width in font units and left side bearing.
	/// </summary>
	class Metric
	{
		#region Member Variables...

		private ushort _advanceWidth;
		private short _lsb;

		#endregion Member Variables...

		#region Properties...

		public ushort AdvanceWidth
		{
			get { return this._advanceWidth; }
			set { this._advanceWidth = value; }
		}

		public short Lsb
		{
			get { return this._lsb; }
			set { this._lsb = value; }
		}

		#endregion Properties...
	}

	class MetricCollection : List<Metric>
	{
		public MetricCollection() { }
	}
}
