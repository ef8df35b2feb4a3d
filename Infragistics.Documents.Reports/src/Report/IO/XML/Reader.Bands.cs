/*
 * Reads band-related elements from an XML report into report objects: bands, band headers, footers
 * and dividers, arcs and file attachments, plus helpers that turn flat property keys into text
 * alignment, indents, tabs, tree lines and vertical margins. Each element loader first gathers
 * style values into a PropertyCollection keyed as "Category.Part": shorthand attributes are split
 * into tokens, then dotted attributes are read, then child elements. It then walks child nodes
 * with Next(), dispatching on a short symbol looked up by element name in a per-element table; an
 * end tag that maps to symbol 1 stops the walk. Style objects are built from the collected keys
 * only after all children are read, and only non-null results replace the target's existing
 * values.
 */
using System;
using System.IO;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Report.Shapes;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// Caches one Style per font and brush pair in _inlineStyles. The first request creates and
		/// stores the Style, and later requests whose key matches get that same instance back.
		/// </summary>
		private Style GetStyle(Font font, Brush brush)
		{
			ShortStyleHashKey key = new ShortStyleHashKey(font, brush);
			if (_inlineStyles.ContainsKey(key)) return _inlineStyles[key];
			Style result = new Style(font, brush);
			_inlineStyles.Add(key, result);
			return result;
		}

        /// <summary>
        /// Returns null when neither "Category.Horizontal" nor "Category.Vertical" is present, so
        /// callers can keep an existing alignment. If only one key is present, the other falls back
        /// to "Left" or "Top". For example, with only "Text.Horizontal" = "Center" the result is
        /// TextAlignment(Center, Top).
        /// </summary>
        private static TextAlignment GetTextAlignment(string category, PropertyCollection properties)
		{
			// The dot is appended once here, so every key built below has the form
			// "Category.Part".
			category += ".";
			if (properties.ContainsKey(category+"Horizontal") || properties.ContainsKey(category+"Vertical"))
			{
				// Enum.Parse is called with ignoreCase false, so a stored value must match an
				// Alignment member name exactly, including case, or parsing throws.
				Alignment horizontal = (Alignment) Enum.Parse(typeof(Alignment), properties.GetValue(category+"Horizontal", "Left"), false);
				Alignment vertical = (Alignment) Enum.Parse(typeof(Alignment), properties.GetValue(category+"Vertical", "Top"), false);
				return new TextAlignment(horizontal, vertical);
			}
			return null;
		}

        /// <summary>
        /// Any one of the three keys is enough to create an Indents object, and the missing parts
        /// default to 0. For example, only "Indents.First" = 12 yields Indents(12, 0, 0). With none
        /// of the keys present it returns null.
        /// </summary>
        private static Infragistics.Documents.Reports.Report.Text.Indents GetTextIndents(string category, PropertyCollection properties)
		{
			category += ".";
			if (properties.ContainsKey(category+"First") || properties.ContainsKey(category+"Left") || properties.ContainsKey(category+"Right"))
			{
				float first = properties.GetValue(category+"First", 0f);
				float left = properties.GetValue(category+"Left", 0f);
				float right = properties.GetValue(category+"Right", 0f);
				return new Infragistics.Documents.Reports.Report.Text.Indents(first, left, right);
			}
			return null;
		}

        /// <summary>
        /// Unlike the other getters, this reads a single object stored under the bare category key
        /// with no dot suffix. An absent key gives null through the default, and a stored value of
        /// another type would fail the cast.
        /// </summary>
        private static Tabs GetTextTabs(string category, PropertyCollection properties)
		{
            return (Tabs) properties.GetValue(category, (object) null);
		}

		/// <summary>
		/// Wraps the pen found under the category in a Lines object, or returns null when GetPen
		/// yields no pen.
		/// </summary>
		private Lines GetTreeLines(string category, PropertyCollection properties)
		{
			Pen pen = GetPen(category, properties);
			return pen != null ? new Lines(pen) : null;
		}

		/// <summary>
		/// Builds VerticalMargins only when a top or bottom key exists, defaulting the missing side
		/// to 0. For example, "Margins.Top" = 5 alone gives VerticalMargins(5, 0).
		/// </summary>
		private VerticalMargins GetVerticalMargins(string category, PropertyCollection properties)
		{
			category += ".";
			if (properties.ContainsKey(category+"Top") || properties.ContainsKey(category+"Bottom"))
			{
				float top = properties.GetValue(category+"Top", 0f);
				float bottom = properties.GetValue(category+"Bottom", 0f);
				return new VerticalMargins(top, bottom);
			}
            return null;
		}

		/// <summary>
		/// Interprets a split shorthand value such as "Center Bottom". The first token is treated
		/// as vertical only if it is Top, Middle or Bottom, and as horizontal otherwise. A second
		/// token is always written as the vertical part. So "Center Bottom" sets Horizontal=Center
		/// and Vertical=Bottom, while "Bottom" alone sets only Vertical. A null or empty token
		/// array leaves the collection untouched.
		/// </summary>
		private void LoadAlignment(string category, PropertyCollection properties, string[] values)
		{
			if (values == null) return;
			int count = values.Length;
			if (count == 0) return;
			category += ".";
			string value = values[0];
			if (value == "Top" || value == "Middle" || value == "Bottom")
			{
				properties.SetValue(category+"Vertical", value);
			}
			else
			{
				properties.SetValue(category+"Horizontal", value);
			}
			if (count == 1) return;
			properties.SetValue(category+"Vertical", values[1]);
		}

		/// <summary>
		/// Reads the dotted form of the alignment. With path "Alignment" it reads attributes such
		/// as "Alignment.Horizontal" on the current element. With an empty path it reads plain
		/// "Horizontal" and "Vertical" attributes, which is how a child &lt;Alignment&gt; element
		/// is handled. Only attributes that are present overwrite earlier values, so explicit parts
		/// win over the shorthand read before them.
		/// </summary>
		private void LoadAlignment(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0) path += ".";
			if (ContainsAttribute(path+"Horizontal")) properties.SetValue(category+"Horizontal", GetAttribute(path+"Horizontal", "Left"));
			if (ContainsAttribute(path + "Vertical")) properties.SetValue(category + "Vertical", GetAttribute(path + "Vertical", "Top"));
		}

		/// <summary>
		/// Adds every text and whitespace node up to the closing AllCaps tag, upper-cased, with the
		/// given style and hyperlink. It uses _reader.Read directly, so whitespace nodes are kept
		/// as content. End tags of other nested elements do not stop the loop, and their text is
		/// still upper-cased and added.
		/// </summary>
		private void LoadAllCapsText(IText text, Style style, Hyperlink hyperlink)
		{
			// A self-closing AllCaps element has no content or end tag, so reading on would
			// consume sibling nodes.
			if (_reader.IsEmptyElement) return;
			while (!_reader.EOF)
			{
				_reader.Read();
				switch (_reader.NodeType)
                {
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
						// ToUpper without arguments uses the current culture's casing rules.
						text.AddContent(_reader.Value.ToUpper(), style, hyperlink);
						break;
					case XmlNodeType.EndElement:
						if (_reader.Name == "AllCaps") return;
						break;
				}
			}
		}

		/// <summary>
		/// Attributes are read before any content because ReadBase64 moves the reader off the start
		/// tag. A self-closing Attachment adds nothing to the report.
		/// </summary>
		private void LoadAttachment()
		{
			if (_reader.IsEmptyElement) return;
			string name = GetAttribute("Name", null);
			string mimeType = GetAttribute("MimeType", null);
			string description = GetAttribute("Description", null);
			MemoryStream stream = new MemoryStream();
			// One buffer is reused for each base64 chunk, and only the bytes actually decoded are
			// copied into the stream.
			byte[] buffer = new byte[100000];
			// Decoding continues while the reader is still on an Attachment node and the input has
			// not ended.
			while (!_reader.EOF && _reader.Name == "Attachment")
			{
				int read = _reader.ReadBase64(buffer, 0, buffer.Length);
				if (read > 0) stream.Write(buffer, 0, read);
			}
			// The stream is rewound so the inflater reads the collected data from its first byte.
			// The inflated stream, not the raw one, is what gets attached.
			stream.Position = 0;
			stream = Utils.FlateCompressor.Inflate(stream);
			_report.AttachFile(stream, name, mimeType, description);
		}

		/// <summary>
		/// Walks the children of an attachments element and loads each element whose name maps to
		/// symbol 2. It returns on the end tag mapped to symbol 1. Names missing from
		/// _attachmentsSymbols are skipped, and a self-closing container returns at once without
		/// reading.
		/// </summary>
		private void LoadAttachments()
		{
			if (_reader.IsEmptyElement) return;
			while (Next())
			{
				if (!_attachmentsSymbols.ContainsKey(_reader.Name)) continue;
				short symbol = _attachmentsSymbols[_reader.Name];
				switch (_reader.NodeType)
                {
					case XmlNodeType.Element:
						if (symbol == 2) LoadAttachment();
						break;
					case XmlNodeType.EndElement:
						if (symbol == 1) return;
						break;
				}
			}
		}

        /// <summary>
        /// Geometry attributes default to 0 when absent. Pen settings are then layered in three
        /// steps: the split "Pen" shorthand, then dotted "Pen.*" attributes, then any child element
        /// mapped to symbol 2, whose own attributes are read with an empty path. Each later step
        /// overwrites keys set by an earlier one.
        /// </summary>
        private void LoadArc(IArc arc)
		{
			arc.X = GetAttribute("X", 0F);
			arc.Y = GetAttribute("Y", 0F);
			arc.Width = GetAttribute("Width", 0F);
			arc.Height = GetAttribute("Height", 0F);
			arc.StartAngle = GetAttribute("StartAngle", 0F);
			arc.EndAngle = GetAttribute("EndAngle", 0F);
			arc.Angle = GetAttribute("Angle", 0F);
			PropertyCollection properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					// If the input ends before the arc's end tag, the method returns here and
					// arc.Pen is never assigned.
					if (!Next()) return;
					if (_arcSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _arcSymbols[_reader.Name];
						switch (_reader.NodeType)
                        {
							case XmlNodeType.Element:
								if (symbol == 2) LoadPen("Pen", "", properties);
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1) read = false;
								break;
						}
					}
				}
			}
			// Unlike the band loaders, this assignment is not guarded by a null check.
			arc.Pen = GetPen("Pen", properties);
		}

		/// <summary>
		/// Backgrounds use the same key layout as brushes, so both overloads simply forward to the
		/// brush loaders under the given category.
		/// </summary>
		private void LoadBackground(string category, PropertyCollection properties, string[] values)
		{
			LoadBrush(category, properties, values);
		}

		private void LoadBackground(string category, string path, PropertyCollection properties)
		{
			LoadBrush(category, path, properties);
		}

        /// <summary>
        /// Width, height, KeepSolid and Stretch are each read with the band's current value as the
        /// fallback, so absent attributes leave them unchanged. The five style groups are then
        /// collected as shorthand first and dotted attributes second; child elements later
        /// overwrite either.
        /// </summary>
        private void LoadBand(IBand band)
		{
			band.Width = LoadWidth(band.Width);
			band.Height = LoadHeight(band.Height);
			band.KeepSolid = GetAttribute("KeepSolid", band.KeepSolid);
			band.Stretch = GetAttribute("Stretch", band.Stretch);
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);
            // A self-closing band has no children and no end tag, so the child walk is skipped and
            // only the attribute-derived styles are applied.
            if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					// When Next() reports the end of input, the method returns without applying
					// any of the collected alignment, borders, margins, paddings or background.
					if (!Next()) return;
					if (_bandSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _bandSymbols[_reader.Name];
						switch (_reader.NodeType)
                        {
							case XmlNodeType.Element:
								switch (symbol)
                                {
									// Symbol 1 as a start tag is a nested band. The recursive call
									// reads up to and including that band's own end tag, so the
									// end tag seen by this loop with symbol 1 is this band's own.
									case  1: LoadBand(band.AddBand()); break;
									case  2: LoadBandHeader(band.Header); break;
									case  3: LoadBandFooter(band.Footer); break;
									case  4: LoadBandDivider(band.Divider); break;
									// Child style elements pass an empty path, so their values
									// come from the child's own Horizontal, Vertical and similar
									// attributes and override the parent's attributes.
									case  5: LoadAlignment("Alignment", "", properties); break;
									case  6: LoadBorders("Borders", "", properties); break;
									case  7: LoadMargins("Margins", "", properties); break;
									case  8: LoadPaddings("Paddings", "", properties); break;
									case  9: LoadBackground("Background", "", properties); break;
									case 10: LoadQuickText(band.AddQuickText(GetAttribute("Content", null))); break;
									// Quick images and full images (symbol 15) resolve the same
									// way: Source, plus an optional converter and compressor
									// parsed from split attribute lists, are passed to GetImage,
									// and only the target call differs.
									case 11:
										string source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image qiImage = GetImage(source, converter, compressor);
										LoadQuickImage(band.AddQuickImage(qiImage));
										break;
									case 12: LoadQuickList(band.AddQuickList()); break;
									case 13: LoadQuickTable(band.AddQuickTable()); break;
									case 14: LoadText(band.AddText()); break;
									case 15:
										source = GetAttribute("Source", null);
										converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image iImage = GetImage(source, converter, compressor);
										LoadImage(band.AddImage(iImage));
										break;
									// The metafile is resolved from the Source attribute alone,
									// with no converter or compressor.
									case 16: LoadMetafile(band.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
									case 17: LoadRule(band.AddRule()); break;
									case 18: LoadGap(band.AddGap()); break;
									case 19: LoadGroup(band.AddGroup()); break;
									case 20: LoadChain(band.AddChain()); break;
									case 21: LoadTable(band.AddTable()); break;
									case 22: LoadGrid(band.AddGrid()); break;
									case 23: LoadFlow(band.AddFlow()); break;
									case 24: LoadList(band.AddList()); break;
									case 25: LoadTree(band.AddTree()); break;
									case 26: LoadSite(band.AddSite()); break;
									case 27: LoadCanvas(band.AddCanvas()); break;
									case 28: LoadRotator(band.AddRotator()); break;
									case 29: LoadContainer(band.AddContainer(GetAttribute("Name", null))); break;
									// The condition's container is looked up in _containers by the
									// Container attribute, so a container with that name must
									// already be registered when this element is read. Fit
									// defaults to false.
									case 30: LoadCondition(band.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false))); break;
									case 31: LoadStretcher(band.AddStretcher()); break;
									// Dummy and page-break elements only add an item; no
									// attributes or children of theirs are read.
									case 32: band.AddDummy(); break;
									case 33: band.AddPageBreak(); break;
									case 34: LoadTOC(band.AddTOC()); break;
									case 35: LoadIndex(band.AddIndex()); break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1) read = false;
								break;
						}
					}
				}
			}
			// Styles are built only after the walk because child elements may have added or
			// replaced keys. A null result from a getter leaves the band's existing value in
			// place.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null) band.Alignment = alignment;
			if (borders != null) band.Borders = borders;
			if (margins != null) band.Margins = margins;
			if (paddings != null) band.Paddings = paddings;
			if (background != null) band.Background = background;
		}

		/// <summary>
		/// Layout falls back to the string "Vertical" rather than to the divider's current value,
		/// so a missing Layout attribute sets Vertical. Inner and Height keep their current values
		/// when absent. This symbol table numbers its entries differently from the band table: only
		/// styles and content are handled (2–26), and symbol 1 is used only for the end tag.
		/// </summary>
		private void LoadBandDivider(IBandDivider divider)
		{
			divider.Layout = (Layout) Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
			divider.Inner = GetAttribute("Inner", divider.Inner);
			divider.Height = LoadHeight(divider.Height);
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);
            // As with bands, a self-closing divider gets only its attribute-derived styles.
            if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					// Ending input here skips the style assignments at the bottom.
					if (!Next()) return;
					if (_bandDividerSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _bandDividerSymbols[_reader.Name];
						switch (_reader.NodeType)
                        {
							case XmlNodeType.Element:
								switch (symbol)
                                {
									case  2: LoadAlignment("Alignment", "", properties); break;
									case  3: LoadBorders("Borders", "", properties); break;
									case  4: LoadMargins("Margins", "", properties); break;
									case  5: LoadPaddings("Paddings", "", properties); break;
									case  6: LoadBackground("Background", "", properties); break;
									case  7: LoadQuickText(divider.AddQuickText(GetAttribute("Content", null))); break;
									case  8:
										string source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image qiImage = GetImage(source, converter, compressor);
										LoadQuickImage(divider.AddQuickImage(qiImage));
										break;
									case  9: LoadQuickList(divider.AddQuickList()); break;
									case 10: LoadQuickTable(divider.AddQuickTable()); break;
									case 11: LoadText(divider.AddText()); break;
									case 12:
										source = GetAttribute("Source", null);
										converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image iImage = GetImage(source, converter, compressor);
										LoadImage(divider.AddImage(iImage));
										break;
									case 13: LoadMetafile(divider.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
									case 14: LoadRule(divider.AddRule()); break;
									case 15: LoadGap(divider.AddGap()); break;
									case 16: LoadGroup(divider.AddGroup()); break;
									// A band nested in a divider is loaded by LoadBand, which
									// consumes that band's end tag itself.
									case 17: LoadBand(divider.AddBand()); break;
									case 18: LoadTable(divider.AddTable()); break;
									case 19: LoadGrid(divider.AddGrid()); break;
									case 20: LoadFlow(divider.AddFlow()); break;
									case 21: LoadList(divider.AddList()); break;
									case 22: LoadTree(divider.AddTree()); break;
									case 23: LoadSite(divider.AddSite()); break;
									case 24: LoadCanvas(divider.AddCanvas()); break;
									case 25: LoadRotator(divider.AddRotator()); break;
									// Unlike the band table, the divider table has no entries for
									// conditions, stretchers, dummies, page breaks, TOCs or
									// indexes, so those elements are ignored inside a divider.
									case 26: LoadContainer(divider.AddContainer(GetAttribute("Name", null))); break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1) read = false;
								break;
						}
					}
				}
			}
			// Only non-null style objects replace the divider's existing values.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null) divider.Alignment = alignment;
			if (borders != null) divider.Borders = borders;
			if (margins != null) divider.Margins = margins;
			if (paddings != null) divider.Paddings = paddings;
			if (background != null) divider.Background = background;
		}

        /// <summary>
        /// Same flow and child symbol numbering as the divider loader, except that Repeat is read
        /// in place of Inner. Repeat and Height fall back to the footer's current values, while
        /// Layout falls back to "Vertical".
        /// </summary>
        private void LoadBandFooter(IBandFooter footer)
		{
			// Parsing is case-sensitive, so a Layout value must match a member name exactly.
			footer.Layout = (Layout) Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
			footer.Repeat = GetAttribute("Repeat", footer.Repeat);
			footer.Height = LoadHeight(footer.Height);
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);
            if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					// Returning on end of input leaves the footer's style properties unassigned.
					if (!Next()) return;
					if (_bandFooterSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _bandFooterSymbols[_reader.Name];
						switch (_reader.NodeType)
                        {
							case XmlNodeType.Element:
								switch (symbol)
                                {
									case  2: LoadAlignment("Alignment", "", properties); break;
									case  3: LoadBorders("Borders", "", properties); break;
									case  4: LoadMargins("Margins", "", properties); break;
									case  5: LoadPaddings("Paddings", "", properties); break;
									case  6: LoadBackground("Background", "", properties); break;
									case  7: LoadQuickText(footer.AddQuickText(GetAttribute("Content", null))); break;
									case  8:
										string source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image qiImage = GetImage(source, converter, compressor);
										LoadQuickImage(footer.AddQuickImage(qiImage));
										break;
									case  9: LoadQuickList(footer.AddQuickList()); break;
									case 10: LoadQuickTable(footer.AddQuickTable()); break;
									case 11: LoadText(footer.AddText()); break;
									case 12:
										source = GetAttribute("Source", null);
										converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image iImage = GetImage(source, converter, compressor);
										LoadImage(footer.AddImage(iImage));
										break;
									case 13: LoadMetafile(footer.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
									case 14: LoadRule(footer.AddRule()); break;
									case 15: LoadGap(footer.AddGap()); break;
									case 16: LoadGroup(footer.AddGroup()); break;
									case 17: LoadBand(footer.AddBand()); break;
									case 18: LoadTable(footer.AddTable()); break;
									case 19: LoadGrid(footer.AddGrid()); break;
									case 20: LoadFlow(footer.AddFlow()); break;
									case 21: LoadList(footer.AddList()); break;
									case 22: LoadTree(footer.AddTree()); break;
									case 23: LoadSite(footer.AddSite()); break;
									case 24: LoadCanvas(footer.AddCanvas()); break;
									case 25: LoadRotator(footer.AddRotator()); break;
									case 26: LoadContainer(footer.AddContainer(GetAttribute("Name", null))); break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1) read = false;
								break;
						}
					}
				}
			}
			// Styles are assembled after all children are read; null results keep the footer's
			// current settings.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null) footer.Alignment = alignment;
			if (borders != null) footer.Borders = borders;
			if (margins != null) footer.Margins = margins;
			if (paddings != null) footer.Paddings = paddings;
			if (background != null) footer.Background = background;
		}

		/// <summary>
		/// Mirrors the footer loader: the same style collection, the same child numbering (2–26,
		/// with symbol 1 ending the walk) and the same Repeat and Height fallbacks. Layout again
		/// defaults to "Vertical" when absent.
		/// </summary>
		private void LoadBandHeader(IBandHeader header)
		{
			header.Layout = (Layout) Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
			header.Repeat = GetAttribute("Repeat", header.Repeat);
			header.Height = LoadHeight(header.Height);
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);
            // A self-closing header skips the child walk and keeps only attribute-derived styles.
            if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next()) return;
					if (_bandHeaderSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _bandHeaderSymbols[_reader.Name];
						switch (_reader.NodeType)
                        {
							case XmlNodeType.Element:
								switch (symbol)
                                {
									case  2: LoadAlignment("Alignment", "", properties); break;
									case  3: LoadBorders("Borders", "", properties); break;
									case  4: LoadMargins("Margins", "", properties); break;
									case  5: LoadPaddings("Paddings", "", properties); break;
									case  6: LoadBackground("Background", "", properties); break;
									case  7: LoadQuickText(header.AddQuickText(GetAttribute("Content", null))); break;
									case  8:
										string source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image qiImage = GetImage(source, converter, compressor);
										LoadQuickImage(header.AddQuickImage(qiImage));
										break;
									case  9: LoadQuickList(header.AddQuickList()); break;
									case 10: LoadQuickTable(header.AddQuickTable()); break;
									case 11: LoadText(header.AddText()); break;
									case 12:
										source = GetAttribute("Source", null);
										converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image iImage = GetImage(source, converter, compressor);
										LoadImage(header.AddImage(iImage));
										break;
									case 13: LoadMetafile(header.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
									case 14: LoadRule(header.AddRule()); break;
									case 15: LoadGap(header.AddGap()); break;
									case 16: LoadGroup(header.AddGroup()); break;
									// A nested band consumes its own end tag through LoadBand, so
									// the header's end tag is the next one mapped to symbol 1 in
									// this table.
									case 17: LoadBand(header.AddBand()); break;
									case 18: LoadTable(header.AddTable()); break;
									case 19: LoadGrid(header.AddGrid()); break;
									case 20: LoadFlow(header.AddFlow()); break;
									case 21: LoadList(header.AddList()); break;
									case 22: LoadTree(header.AddTree()); break;
									case 23: LoadSite(header.AddSite()); break;
									case 24: LoadCanvas(header.AddCanvas()); break;
									case 25: LoadRotator(header.AddRotator()); break;
									case 26: LoadContainer(header.AddContainer(GetAttribute("Name", null))); break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1) read = false;
								break;
						}
					}
				}
			}
			// Assignment happens only after the walk completes normally. An early return on end of
			// input skips it.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null) header.Alignment = alignment;
			if (borders != null) header.Borders = borders;
			if (margins != null) header.Margins = margins;
			if (paddings != null) header.Paddings = paddings;
			if (background != null) header.Background = background;
		}
	}
}
