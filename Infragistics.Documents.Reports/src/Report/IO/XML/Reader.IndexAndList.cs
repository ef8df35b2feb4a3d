/*
 * Reads parts of an XML report definition from the shared forward-only reader `_reader` and fills
 * index, document info, label, line, line numbering, list, list pattern and metafile objects. Most
 * loaders follow the same order. First they read the current element's attributes. Then a
 * space-separated shorthand attribute is split into values and stored in a `PropertyCollection`.
 * Then dotted attributes such as `Indents.Left` and any matching child elements write the same
 * keys, so later sources override earlier ones. Each loop calls `Next()` until the end tag whose
 * symbol is 1, ignoring names absent from the symbol table. Finally the collected properties are
 * turned into objects and assigned only when the builder returns one.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.XPS;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Utils;

#endregion

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    /// <summary>
    /// The purpose of this class is to read report definitions in XML format.
    /// </summary>
    internal partial class Reader
    {
        /// <summary>
        /// Expands a shorthand value list into the four sides under `category`. One value sets
        /// every side. Two values give Left/Right from the first and Top/Bottom from the second.
        /// Four values go in the order Left, Right, Top, Bottom. Any other count (3, 5 or more)
        /// writes nothing. For example, values {"10", "20"} store `ToPoints("10")` in Left and
        /// Right and `ToPoints("20")` in Top and Bottom.
        /// </summary>
        private void LoadIndents(string category, PropertyCollection properties, string[] values)
        {
            if (values == null || values.Length == 0) { return; }

            // The trailing dot makes keys such as `Indents.Left`, which `GetIndents` later reads
            // with the same category.
            category += ".";

            // There is no default branch, so a value count the switch does not name is dropped
            // silently.
            switch (values.Length)
            {
                case 1:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[0]));
                    break;
                case 2:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[1]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[1]));
                    break;
                case 4:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[2]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[3]));
                    break;
            }
        }

        /// <summary>
        /// Reads indents from separate attributes, either prefixed by `path` on the parent element
        /// or unprefixed when `path` is empty and the reader sits on a child element. Only
        /// attributes that are present write keys, so values from an earlier shorthand call survive
        /// unless overridden.
        /// </summary>
        private void LoadIndents(string category, string path, PropertyCollection properties)
        {
            category += ".";
            // An empty path stays empty, so a child element's own attributes are read without any
            // prefix.
            if (path.Length > 0) { path += "."; }

            // Horizontal and Vertical are applied before the single sides, so a specific side
            // wins. With Horizontal=5 and Left=8, the result is Left 8 and Right 5.
            if (ContainsAttribute(path + "Horizontal"))
            {
                float horizontalValue = GetAttribute(path + "Horizontal", 0f);
                properties.SetValue(category + "Left", horizontalValue);
                properties.SetValue(category + "Right", horizontalValue);
            }
            if (ContainsAttribute(path + "Vertical"))
            {
                float verticalValue = GetAttribute(path + "Vertical", 0f);
                properties.SetValue(category + "Top", verticalValue);
                properties.SetValue(category + "Bottom", verticalValue);
            }
            if (ContainsAttribute(path + "Left")) { properties.SetValue(category + "Left", GetAttribute(path + "Left", 0f)); }
            if (ContainsAttribute(path + "Right")) { properties.SetValue(category + "Right", GetAttribute(path + "Right", 0f)); }
            if (ContainsAttribute(path + "Top")) { properties.SetValue(category + "Top", GetAttribute(path + "Top", 0f)); }
            if (ContainsAttribute(path + "Bottom")) { properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0f)); }
        }

		/// <summary>
		/// Fills an index from its child elements. Symbol 2 loads the alphabet settings. Symbol 3
		/// appends a new level per element, in document order. The end tag with symbol 1 stops the
		/// loop.
		/// </summary>
		private void LoadIndex(IIndex index)
		{
			// An empty element has no children and no end tag, so looping here would consume the
			// siblings that follow it.
			if (_reader.IsEmptyElement) { return; }

			while (true)
			{
				// When `Next()` reports no more input, the method returns with whatever has been
				// loaded so far.
				if (!Next()) { return; }

				if (_indexSymbols.ContainsKey(_reader.Name))
				{
					switch (_reader.NodeType)
					{
						case (System.Xml.XmlNodeType.Element):
							switch (_indexSymbols[_reader.Name])
							{
								case (2): LoadIndexAlphabet(index.Alphabet); break;
								case (3): LoadIndexLevel(index.AddLevel()); break;
							}
							break;
						case (System.Xml.XmlNodeType.EndElement):
							switch (_indexSymbols[_reader.Name])
							{
								case (1): goto exit;
							}
							break;
					}
				}
			}

			exit:;
		}

        /// <summary>
        /// Loads alphabet style, alignment and indents. Alignment is parsed by `Enum.Parse` from
        /// the attribute, with the current alignment's name as the default, so an absent attribute
        /// keeps the value. `Enum.Parse` here is case-sensitive and throws on an unknown name.
        /// </summary>
        private void LoadIndexAlphabet(IAlphabet alphabet)
        {
            alphabet.Style = LoadStyle(alphabet.Style);
            alphabet.Alignment = (AlphabetAlignment) Enum.Parse(typeof (AlphabetAlignment), GetAttribute("Alignment", alphabet.Alignment.ToString()));

            PropertyCollection properties = new PropertyCollection();
            // Shorthand first, then dotted attributes, then a child `Indents` element. Each later
            // source overwrites keys set by an earlier one.
            LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
            LoadIndents("Indents", "Indents", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loop = true; while (loop)
                {
                    if (!Next()) { return; }

                    if (_indexAlphabetSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_indexAlphabetSymbols[_reader.Name])
                                {
                                    // A child indents element carries unprefixed attributes, hence
                                    // the empty path.
                                    case (2): LoadIndents("Indents", "", properties); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_indexAlphabetSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            // The indents are assigned only when `GetIndents` returns an object, so otherwise the
            // alphabet keeps its current indents.
            Indents indents = GetIndents("Indents", properties); if (indents != null) { alphabet.Indents = indents; }
        }

        /// <summary>
        /// Same flow as `LoadIndexAlphabet` but without alignment: style first, then indents merged
        /// from shorthand, dotted attributes and a child element, assigned only when built.
        /// </summary>
        private void LoadIndexLevel(IIndexLevel level)
        {
            level.Style = LoadStyle(level.Style);

            PropertyCollection properties = new PropertyCollection();
            LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
            LoadIndents("Indents", "Indents", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loop = true; while (loop)
                {
                    if (!Next()) { return; }

                    if (_indexLevelSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_indexLevelSymbols[_reader.Name])
                                {
                                    case (2): LoadIndents("Indents", "", properties); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_indexLevelSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            Indents indents = GetIndents("Indents", properties); if (indents != null) { level.Indents = indents; }
        }

        /// <summary>
        /// Copies the standard document properties from attributes. Each one uses the current value
        /// as its default, so absent attributes leave the info unchanged. Each child element with
        /// symbol 2 then adds one custom property.
        /// </summary>
        private void LoadInfo(IInfo info)
		{
			info.Title = GetAttribute("Title", info.Title);
			info.Subject = GetAttribute("Subject", info.Subject);
			info.Author = GetAttribute("Author", info.Author);
			info.Manager = GetAttribute("Manager", info.Manager);
			info.Company = GetAttribute("Company", info.Company);
			info.Creator = GetAttribute("Creator", info.Creator);
			info.Copyright = GetAttribute("Copyright", info.Copyright);
			info.Category = GetAttribute("Category", info.Category);
			info.Keywords = GetAttribute("Keywords", info.Keywords);
			info.Comments = GetAttribute("Comments", info.Comments);
			info.Created = GetAttribute("Created", info.Created);
			info.Modified = GetAttribute("Modified", info.Modified);

			// Attributes are read before this check because an empty element still carries
			// attributes; only the child loop is skipped.
			if (_reader.IsEmptyElement) { return; }

			while (true)
			{
				if (!Next()) { return; }
				if (_infoSymbols.ContainsKey(_reader.Name))
				{
					switch (_reader.NodeType)
					{
						case (System.Xml.XmlNodeType.Element):
							switch (_infoSymbols[_reader.Name])
							{
								case (2): LoadInfoProperty(info); break;
							}
							break;
						case (System.Xml.XmlNodeType.EndElement):
							switch (_infoSymbols[_reader.Name])
							{
								case (1): goto exit;
							}
							break;
					}
				}
			}

			exit:;
		}

        /// <summary>
        /// The default for `AuthorType` is the fixed name "Author", not the current value, so a
        /// missing attribute sets `AuthorType.Author`. `ShowCreator` keeps its current value when
        /// absent. The reader is not advanced.
        /// </summary>
        private void LoadInfo(IPdfInfo info)
        {
            info.AuthorType = (AuthorType) Enum.Parse(typeof (AuthorType), GetAttribute("AuthorType", "Author"));
            info.ShowCreator = GetAttribute("ShowCreator", info.ShowCreator);
        }

        /// <summary>
        /// As with the PDF overload, a missing attribute yields the fixed name "Creator". An
        /// unknown name makes `Enum.Parse` throw.
        /// </summary>
        private void LoadInfo(IXpsInfo info)
        {
            info.CreatorType = (CreatorType) Enum.Parse(typeof (CreatorType), GetAttribute("CreatorType", "Creator"));
        }

		/// <summary>
		/// A missing Name or Value attribute is passed as an empty string rather than null.
		/// </summary>
		private void LoadInfoProperty(IInfo info)
		{
			string name = GetAttribute("Name", string.Empty);
			string value = GetAttribute("Value", string.Empty);

			info.AddProperty(name, value);
		}

        /// <summary>
        /// Loads text nested in an italic element. The incoming font is kept with
        /// `FontStyle.Italic` OR-ed into its style, and the brush is kept. That derived style is
        /// passed to nested bold, underline, caps and injector elements, so formatting accumulates.
        /// For example, bold inside italic ends up both bold and italic.
        /// </summary>
        private void LoadItalicText(IText text, Style style, Hyperlink hyperlink)
        {
			Graphics.Font font = style.Font;
            Graphics.Brush brush = style.Brush;

            // OR-ing the flag leaves an already italic font unchanged. Reassigning `style` affects
            // only this call, not the caller's style.
            style = GetStyle(GetFont(font.Name, font.Size, font.Style | FontStyle.Italic, null), brush);

            // An empty italic element has no text, so nothing is added.
            if (_reader.IsEmptyElement) { return; }

            // Nodes are read with `_reader.Read()` so that text and whitespace nodes reach the
            // switch and become content.
            while (true)
            {
                // EOF is checked before reading, so a truncated document ends the loop instead of
                // reading past the end.
                if (_reader.EOF) { return; }
                
				_reader.Read();

				switch (_reader.NodeType)
                {
                    case (System.Xml.XmlNodeType.Element):
						if (_italicTextSymbols.ContainsKey(_reader.Name))
						{
							short symbol = _italicTextSymbols[_reader.Name];
							switch (symbol)
							{
								case (2): LoadBoldText(text, style, hyperlink); break;
								case (3): LoadUnderlinedText(text, style, hyperlink); break;
								case (4): LoadAllCapsText(text, style, hyperlink); break;
								case (5): LoadSmallCapsText(text, style, hyperlink); break;
								case (6): LoadTextInjector(text, style, hyperlink); break;
							}
						}
                        break;

                    // Whitespace is added like text, so spaces between nested formatting elements
                    // are kept in the output.
                    case (System.Xml.XmlNodeType.Whitespace):
                    case (System.Xml.XmlNodeType.Text):
						text.AddContent(_reader.Value, style, hyperlink);
                        break;

                    case (System.Xml.XmlNodeType.EndElement):
                        // Only the italic element's own end tag (symbol 1) exits; other end tags,
                        // including those of nested elements already consumed by their loaders,
                        // are ignored.
                        if (_italicTextSymbols.ContainsKey(_reader.Name) && _italicTextSymbols[_reader.Name] == 1) { goto exit; }
                        break;
                }
            }

            exit:;
        }

        /// <summary>
        /// Position and angle default to 0 and the text to null when absent. Font and brush are
        /// each gathered from a shorthand attribute, dotted attributes and child elements (symbols
        /// 2 and 3) before being built.
        /// </summary>
        private void LoadLabel(ILabel label)
        {
            label.X = GetAttribute("X", 0f);
            label.Y = GetAttribute("Y", 0f);
            label.Text = GetAttribute("Text", null);
            label.Angle = GetAttribute("Angle", 0f);

            PropertyCollection properties = new PropertyCollection();
            LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", properties);
            LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loop = true; while (loop)
                {
                    if (!Next()) { return; }

                    if (_labelSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_labelSymbols[_reader.Name])
                                {
                                    case (2): LoadFont("Font", "", properties); break;
                                    case (3): LoadBrush("Brush", "", properties); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_labelSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            // Font and brush are assigned unconditionally, so the label takes whatever `GetFont`
            // and `GetBrush` build from the collected keys.
            label.Font = GetFont("Font", properties);
            label.Brush = GetBrush("Brush", properties);
        }

        /// <summary>
        /// The endpoints default to 0. The pen is gathered from the shorthand attribute and from
        /// child pen elements (symbol 2), then assigned unconditionally.
        /// </summary>
        private void LoadLine(ILine line)
        {
            line.X1 = GetAttribute("X1", 0f);
            line.Y1 = GetAttribute("Y1", 0f);
            line.X2 = GetAttribute("X2", 0f);
            line.Y2 = GetAttribute("Y2", 0f);

            PropertyCollection properties = new PropertyCollection();
            // Only the shorthand form of the pen is read from this element's attributes; pen
            // settings in separate attributes come from child elements.
            LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));

            if (!_reader.IsEmptyElement)
            {
                bool loop = true; while (loop)
                {
                    if (!Next()) { return; }

                    if (_lineSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_lineSymbols[_reader.Name])
                                {
                                    case (2): LoadPen("Pen", "", properties); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_lineSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            line.Pen = GetPen("Pen", properties);
        }

        /// <summary>
        /// Builds a new line-numbering object from the current element's attributes only. Each
        /// value defaults to the fresh object's own value. The reader is not advanced, so the
        /// caller handles any child nodes.
        /// </summary>
        private SectionLineNumbering LoadLineNumbering()
        {
            SectionLineNumbering lineNumbering = new SectionLineNumbering();
            lineNumbering.Style = LoadStyle(lineNumbering.Style);
            lineNumbering.First = GetAttribute("First", lineNumbering.First);
            lineNumbering.Continue = GetAttribute("Continue", lineNumbering.Continue);
            lineNumbering.OffsetX = GetAttribute("OffsetX", lineNumbering.OffsetX);
            lineNumbering.OffsetY = GetAttribute("OffsetY", lineNumbering.OffsetY);
            return lineNumbering;
        }

        /// <summary>
        /// Loads a list in a fixed order. A named pattern is applied first, then plain attributes,
        /// then bullets, borders, margins, paddings and background merged from shorthand, dotted
        /// attributes and child elements. Item elements (symbol 7) each append a new item in
        /// document order. Because the pattern goes first, explicit settings on the list override
        /// it.
        /// </summary>
        private void LoadList(Infragistics.Documents.Reports.Report.List.IList list)
        {
            string pattern = GetAttribute("Pattern", null);
            // The pattern is applied only if a list pattern with that Id was already registered by
            // `LoadListPattern`; an unknown or missing name is ignored.
            if (pattern != null && _listPatterns.ContainsKey(pattern))
            {
                list.ApplyPattern(_listPatterns[pattern]);
            }

            // These read after `ApplyPattern`, so the defaults here are the pattern's values when
            // a pattern was applied.
            list.StartNumber = GetAttribute("StartNumber", list.StartNumber);
            list.Interval = GetAttribute("Interval", list.Interval);
            list.Width = LoadWidth(list.Width);
            list.Height = LoadHeight(list.Height);
            list.KeepSolid = GetAttribute("KeepSolid", list.KeepSolid);

            PropertyCollection properties = new PropertyCollection();
            // When `ContainsAttribute` reports Bullets as "Default", a new default bullets object
            // is assigned and the shorthand is skipped. Dotted attributes and child elements can
            // still replace it at the end.
            if (ContainsAttribute("Bullets", "Default"))
            {
                list.Bullets = new Infragistics.Documents.Reports.Report.List.Bullets();
            }
            else
            {
                LoadListBullets("Bullets", properties, Converter.Split(GetAttribute("Bullets", null)));
            }

            if (ContainsAttribute("Borders", "Default"))
            {
                list.Borders = new Borders();
            }
            else
            {
                LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
            }

            // For margins, paddings and background, "Default" only skips the shorthand; unlike
            // bullets and borders, nothing is reset here.
            if (!ContainsAttribute("Margins", "Default"))
            {
                LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            }

            if (!ContainsAttribute("Paddings", "Default"))
            {
                LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
            }

            if (!ContainsAttribute("Background", "Default"))
            {
                LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
            }

            // Dotted attributes come after the shorthand so that they override it key by key.
            LoadListBullets("Bullets", "Bullets", properties);
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", "Background", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loop = true; while (loop)
                {
                    if (!Next()) { return; }

                    if (_listSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_listSymbols[_reader.Name])
                                {
                                    case (2): LoadListBullets("Bullets", "", properties); break;
                                    case (3): LoadBorders("Borders", "", properties); break;
                                    case (4): LoadMargins("Margins", "", properties); break;
                                    case (5): LoadPaddings("Paddings", "", properties); break;
                                    case (6): LoadBackground("Background", "", properties); break;

                                    // `AddItem` creates the item before its element is read, so
                                    // items keep document order. The item's loader consumes its
                                    // subtree, including its end tag.
                                    case (7): LoadListItem(list.AddItem()); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_listSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            // Each part is built from the merged keys. A part is assigned only when built, so the
            // pattern's or list's existing value stays otherwise.
            Infragistics.Documents.Reports.Report.List.Bullets bullets = GetListBullets("Bullets", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);


            if (bullets != null) { list.Bullets = bullets; }
            if (borders != null) { list.Borders = borders; }
            if (margins != null) { list.Margins = margins; }
            if (paddings != null) { list.Paddings = paddings; }
            if (background != null) { list.Background = background; }
        }

        /// <summary>
        /// Expands a bullets shorthand. One value is the Type, two add the Style, and three add the
        /// Indent converted with `ToPoints`. Four or more values write nothing. For example, {"a",
        /// "b", "12"} stores Type "a", Style "b" and Indent `ToPoints("12")`. Type and Style stay
        /// strings for `GetListBullets` to interpret.
        /// </summary>
        private static void LoadListBullets(string category, PropertyCollection properties, string[] values)
        {
            if (values == null || values.Length == 0) { return; }

            category += ".";

            switch (values.Length)
            {
                case 1: properties.SetValue(category + "Type", values[0]); break;
                case 2:
                    properties.SetValue(category + "Type", values[0]);
                    properties.SetValue(category + "Style", values[1]);
                    break;
                case 3:
                    properties.SetValue(category + "Type", values[0]);
                    properties.SetValue(category + "Style", values[1]);
                    properties.SetValue(category + "Indent", Converter.ToPoints(values[2]));
                    break;
            }
        }

        /// <summary>
        /// Reads bullet settings from separate attributes and writes only those present, so
        /// shorthand values remain unless overridden. Because each read is guarded by
        /// `ContainsAttribute`, the defaults given to `GetAttribute` apply only if the attribute's
        /// value cannot supply one.
        /// </summary>
        private void LoadListBullets(string category, string path, PropertyCollection properties)
        {
            category += ".";
            if (path.Length > 0) { path += "."; }

            if (ContainsAttribute(path + "Type")) { properties.SetValue(category + "Type", GetAttribute(path + "Type", "BlackCircle")); }
            if (ContainsAttribute(path + "Style")) { properties.SetValue(category + "Style", GetAttribute(path + "Style", null)); }
            if (ContainsAttribute(path + "Template")) { properties.SetValue(category + "Template", GetAttribute(path + "Template", null)); }
            // The integer literal default selects the `int` overload, so Glyph is stored as a
            // number, unlike Type and Style.
            if (ContainsAttribute(path + "Glyph")) { properties.SetValue(category + "Glyph", GetAttribute(path + "Glyph", 0)); }
            if (ContainsAttribute(path + "Indent")) { properties.SetValue(category + "Indent", GetAttribute(path + "Indent", 15f)); }
            if (ContainsAttribute(path + "OffsetX")) { properties.SetValue(category + "OffsetX", GetAttribute(path + "OffsetX", 0f)); }
            if (ContainsAttribute(path + "OffsetY")) { properties.SetValue(category + "OffsetY", GetAttribute(path + "OffsetY", 0f)); }
        }

        /// <summary>
        /// Reads the keep flags, then appends one content object per child element in document
        /// order, dispatching on symbols 2 to 28 to the loader for that kind. Each loader consumes
        /// its own subtree. The item's end tag (symbol 1) stops the loop.
        /// </summary>
        private void LoadListItem(Infragistics.Documents.Reports.Report.List.IListItem item)
        {
            item.KeepSolid = GetAttribute("KeepSolid", item.KeepSolid);
            item.KeepWithNext = GetAttribute("KeepWithNext", item.KeepWithNext);

            if (_reader.IsEmptyElement) { return; }

            while (true)
            {
                if (!Next()) { return; }

                if (_listItemSymbols.ContainsKey(_reader.Name))
                {
                    switch (_reader.NodeType)
                    {
                        case (System.Xml.XmlNodeType.Element):
                            switch (_listItemSymbols[_reader.Name])
                            {
                                // Quick text takes its content directly from the Content
                                // attribute, which may be null when absent.
                                case (2): LoadQuickText(item.AddQuickText(GetAttribute("Content", null))); break;
                                // An image is built from its Source, a converter and a compressor,
                                // each parsed from a shorthand attribute, before being added.
                                case (3):
                                    string name = GetAttribute("Source", null);
                                    ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                    Image image = GetImage(name, converter, compressor);

                                    LoadQuickImage(item.AddQuickImage(image));
                                    break;
                                case (4): LoadQuickList(item.AddQuickList()); break;
                                case (5): LoadQuickTable(item.AddQuickTable()); break;

                                case (6): LoadText(item.AddText()); break;
                                // The locals declared under case 3 are in scope for the whole
                                // switch block, so this case assigns them instead of declaring new
                                // ones.
                                case (7):
                                    name = GetAttribute("Source", null);
                                    converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                    compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                    image = GetImage(name, converter, compressor);

                                    LoadImage(item.AddImage(image));
                                    break;
                                // The metafile is resolved from the Source attribute before being
                                // added, then its layout is read by `LoadMetafile`.
                                case (8): LoadMetafile(item.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;

                                case (9): LoadRule(item.AddRule()); break;
                                case (10): LoadGap(item.AddGap()); break;
                                case (11): LoadGroup(item.AddGroup()); break;
                                case (12): LoadChain(item.AddChain()); break;
                                case (13): LoadBand(item.AddBand()); break;
                                case (14): LoadTable(item.AddTable()); break;
                                case (15): LoadGrid(item.AddGrid()); break;
                                case (16): LoadFlow(item.AddFlow()); break;
                                case (17): LoadList(item.AddList()); break;
                                case (18): LoadTree(item.AddTree()); break;

                                case (19): LoadSite(item.AddSite()); break;

                                case (20): LoadCanvas(item.AddCanvas()); break;
                                case (21): LoadRotator(item.AddRotator()); break;

                                // The container is added under its Name; a condition can later
                                // refer to it through that name.
                                case (22): LoadContainer(item.AddContainer(GetAttribute("Name", null))); break;
                                // The condition's target is looked up in `_containers` by the
                                // Container attribute, so the referenced container must have been
                                // loaded earlier in the document.
                                case (23): LoadCondition(item.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false))); break;

                                case (24): LoadStretcher(item.AddStretcher()); break;

                                // Dummies and page breaks take no settings, so no loader runs for
                                // them.
                                case (25): item.AddDummy(); break;
                                case (26): item.AddPageBreak(); break;

								case (27): LoadTOC(item.AddTOC()); break;

								case (28): LoadIndex(item.AddIndex()); break;
                            }
                            break;

                        case (System.Xml.XmlNodeType.EndElement):
                            switch (_listItemSymbols[_reader.Name])
                            {
                                case (1): goto exit;
                            }
                            break;
                    }
                }
            }

            exit:;
        }

        /// <summary>
        /// Builds a reusable list pattern and registers it under its Id for later lists to apply.
        /// StartNumber defaults to 1 and Interval to 5. Unlike `LoadList`, there is no "Default"
        /// handling: shorthand and dotted attributes are read for every part, then child elements
        /// (symbols 2 to 6).
        /// </summary>
        private void LoadListPattern()
        {
            string id = GetAttribute("Id", null);

            Infragistics.Documents.Reports.Report.List.ListPattern pattern = new Infragistics.Documents.Reports.Report.List.ListPattern();
            pattern.StartNumber = GetAttribute("StartNumber", 1);
            pattern.Interval = GetAttribute("Interval", 5f);

            PropertyCollection properties = new PropertyCollection();
            LoadListBullets("Bullets", properties, Converter.Split(GetAttribute("Bullets", null)));
            LoadListBullets("Bullets", "Bullets", properties);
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
                bool loop = true; while (loop)
                {
                    // If input ends early, the method returns before registering, so the pattern
                    // is never stored.
                    if (!Next()) { return; }

                    if (_listPatternSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_listPatternSymbols[_reader.Name])
                                {
                                    case (2): LoadListBullets("Bullets", "", properties); break;
                                    case (3): LoadBorders("Borders", "", properties); break;
                                    case (4): LoadMargins("Margins", "", properties); break;
                                    case (5): LoadPaddings("Paddings", "", properties); break;
                                    case (6): LoadBackground("Background", "", properties); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_listPatternSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            Infragistics.Documents.Reports.Report.List.Bullets bullets = GetListBullets("Bullets", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (bullets != null) { pattern.Bullets = bullets; }
            if (borders != null) { pattern.Borders = borders; }
            if (margins != null) { pattern.Margins = margins; }
            if (paddings != null) { pattern.Paddings = paddings; }
            if (background != null) { pattern.Background = background; }

            // Registration happens only after the pattern's end tag, so only lists read after this
            // point can use it.
            _listPatterns.Add(id, pattern);
        }

        /// <summary>
        /// Expands a matrix shorthand of at least six values; fewer write nothing and extras are
        /// ignored. The first four are plain numbers parsed with `Converter.NumberFormatInfo`, and
        /// the last two are offsets converted with `ToPoints`. For example, "1 0 0 1 10 20" stores
        /// M11=1, M12=0, M21=0, M22=1, then `ToPoints("10")` and `ToPoints("20")` as offsets. A
        /// non-numeric value makes `Convert.ToSingle` throw.
        /// </summary>
        private static void LoadMatrix(string category, PropertyCollection properties, string[] values)
        {
            if (values == null || values.Length < 6) { return; }

            category += ".";

            properties.SetValue(category + "M11", Convert.ToSingle(values[0], Converter.NumberFormatInfo));
            properties.SetValue(category + "M12", Convert.ToSingle(values[1], Converter.NumberFormatInfo));
            properties.SetValue(category + "M21", Convert.ToSingle(values[2], Converter.NumberFormatInfo));
            properties.SetValue(category + "M22", Convert.ToSingle(values[3], Converter.NumberFormatInfo));
            properties.SetValue(category + "OffsetX", Converter.ToPoints(values[4]));
            properties.SetValue(category + "OffsetY", Converter.ToPoints(values[5]));
        }

        /// <summary>
        /// Unlike the other dotted-attribute readers, this writes all six keys on every call. Each
        /// key takes the attribute if present, else the value already stored, else the identity
        /// default (1, 0, 0, 1, 0, 0). With no shorthand and no attributes, the result is the
        /// identity matrix.
        /// </summary>
        private void LoadMatrix(string category, string path, PropertyCollection properties)
        {
            category += ".";
            if (path.Length > 0) { path += "."; }

            properties.SetValue(category + "M11", GetAttribute(path + "M11", properties.GetValue(category + "M11", 1.0f)));
            properties.SetValue(category + "M12", GetAttribute(path + "M12", properties.GetValue(category + "M12", 0.0f)));
            properties.SetValue(category + "M21", GetAttribute(path + "M21", properties.GetValue(category + "M21", 0.0f)));
            properties.SetValue(category + "M22", GetAttribute(path + "M22", properties.GetValue(category + "M22", 1.0f)));
            properties.SetValue(category + "OffsetX", GetAttribute(path + "OffsetX", properties.GetValue(category + "OffsetX", 0.0f)));
            properties.SetValue(category + "OffsetY", GetAttribute(path + "OffsetY", properties.GetValue(category + "OffsetY", 0.0f)));
        }

        /// <summary>
        /// Reads the width, then merges borders, margins, paddings and background from shorthand,
        /// dotted attributes and child elements (symbols 2 to 5). Each part is assigned only when
        /// built.
        /// </summary>
        private void LoadMetafile(IMetafile metafile)
        {
            metafile.Width = LoadWidth(metafile.Width);

            PropertyCollection properties = new PropertyCollection();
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
                bool loop = true; while (loop)
                {
                    if (!Next()) { return; }

                    if (_metafileSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case (System.Xml.XmlNodeType.Element):
                                switch (_metafileSymbols[_reader.Name])
                                {
                                    case (2): LoadBorders("Borders", "", properties); break;
                                    case (3): LoadMargins("Margins", "", properties); break;
                                    case (4): LoadPaddings("Paddings", "", properties); break;
                                    case (5): LoadBackground("Background", "", properties); break;
                                }
                                break;

                            case (System.Xml.XmlNodeType.EndElement):
                                switch (_metafileSymbols[_reader.Name])
                                {
                                    case (1): loop = false; break;
                                }
                                break;
                        }
                    }
                }
            }

            // Absent settings yield no object from these builders, so the metafile keeps its
            // current borders, margins, paddings and background.
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);


            if (borders != null) { metafile.Borders = borders; }
            if (margins != null) { metafile.Margins = margins; }
            if (paddings != null) { metafile.Paddings = paddings; }
            if (background != null) { metafile.Background = background; }
        }
    }
}
