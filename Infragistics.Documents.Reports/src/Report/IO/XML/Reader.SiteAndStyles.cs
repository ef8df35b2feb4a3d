/*
 * Reads the XML elements for segment headers, sites, stationery, styles and tables into report
 * objects, plus the small-caps text runs inside text content. Each loader follows one pattern: it
 * reads the current element's attributes, then walks its children with Next and a per-element
 * symbol table, then stops at the closing tag whose symbol is 1. Child elements that create
 * content are added to the target and handed to their own Load method, which reads through that
 * child's end tag before control returns. Border, margin, padding and background values go into a
 * PropertyCollection and are applied only after the children are read. Styles are stored by id in
 * the shared _styles dictionary, and LoadStyle(Style) looks them up there, so a style must be
 * loaded before the elements that refer to it.
 */
namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    using System;
    using System.Security.Permissions;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Report.Grid;
    using Infragistics.Documents.Reports.Report.List;
    using Infragistics.Documents.Reports.Report.Flow;
    using Infragistics.Documents.Reports.Report.Tree;
    using Infragistics.Documents.Reports.Report.Text;
    using Infragistics.Documents.Reports.Report.Band;
    using Infragistics.Documents.Reports.Report.Table;
    using Infragistics.Documents.Reports.Report.Segment;
    using Infragistics.Documents.Reports.Report.Section;
    using Infragistics.Documents.Reports.Utils;
    using System.Xml;

    internal partial class Reader
	{
        /// <summary>
        /// Fills a segment header from the current element. Layout, Repeat and Height come first,
        /// then the box properties, then the child content in document order. Alignment, borders,
        /// margins, paddings and background are applied at the end, and only those that were
        /// actually given replace what the header already has.
        /// </summary>
        private void LoadSegmentHeader(ISegmentHeader header)
        {
            // The layout name is matched case-sensitively against the Layout enum, with "Vertical"
            // used when the attribute is absent. A name that is not an enum member makes
            // Enum.Parse throw an ArgumentException.
            header.Layout = (Layout)Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
            // The header's current Repeat value is passed as the fallback for the attribute.
            header.Repeat = GetAttribute("Repeat", header.Repeat);
            header.Height = LoadHeight(header.Height);

            // Collects box values under keys such as "Margins.Left". Every source below writes
            // into the same keys, so a later source replaces an earlier one for the same side.
            PropertyCollection properties = new PropertyCollection();

            // Each category is read twice, in this order. First comes the whitespace-separated
            // list attribute (for example Margins="10 20"), then the dotted attributes (for
            // example Margins.Left), so a dotted attribute overrides the matching side from the
            // list.
            LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment")));
            LoadAlignment("Alignment", "Alignment", properties);
            LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders")));
            LoadBorders("Borders", "Borders", properties);

            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins")));
            LoadMargins("Margins", "Margins", properties);

            LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings")));
            LoadPaddings("Paddings", "Paddings", properties);

            LoadBackground("Background", properties, Converter.Split(GetAttribute("Background")));
            LoadBackground("Background", "Background", properties);

            // A self-closing element has no children and no end tag, so the loop is skipped and
            // the collected attributes are applied straight away.
            if (!_reader.IsEmptyElement)
            {
                bool looping = true;
                while (looping)
                {
                    if (!Next())
                    {
                        return;
                    }
                    
                    // Nodes whose names are not in the header symbol table are passed over without
                    // being read further.
                    if (_segmentHeaderSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _segmentHeaderSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (symbol)
                                {
                                    // For a child element such as Margins, an empty path makes the
                                    // loader read plain attributes like Left or Horizontal from
                                    // that child. These child values are read after the parent's
                                    // attributes, so they take precedence over them.
                                    case 2: LoadAlignment("Alignment", "", properties); break;
                                    case 3: LoadBorders("Borders", "", properties); break;
                                    case 4: LoadMargins("Margins", "", properties); break;
                                    case 5: LoadPaddings("Paddings", "", properties); break;
                                    case 6: LoadBackground("Background", "", properties); break;
                                    // The Content attribute becomes the quick text when it is
                                    // added, and LoadQuickText then reads the rest of that
                                    // element.
                                    case 7: LoadQuickText(header.AddQuickText(GetAttribute("Content"))); break;
                                    case 8:
                                    {
                                        // The image is built from its Source, together with the
                                        // converter and compressor described by their list
                                        // attributes, before it is added. LoadImage then reads the
                                        // element's remaining settings.
                                        string source = GetAttribute("Source");
                                        ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                        ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));
                                        Image image = GetImage(source, converter, compressor);
                                        LoadQuickImage(header.AddQuickImage(image));
                                        break;
                                    }
                                    case 9: LoadQuickList(header.AddQuickList()); break;
                                    case 10: LoadQuickTable(header.AddQuickTable()); break;
                                    case 11: LoadText(header.AddText()); break;
                                    case 12:
                                    {
                                        string source = GetAttribute("Source");
                                        ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                        ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));
                                        Image image = GetImage(source, converter, compressor);
                                        LoadImage(header.AddImage(image));
                                        break;
                                    }
                                    // A metafile is built from Source alone; no converter or
                                    // compressor is read for it.
                                    case 13: LoadMetafile(header.AddMetafile(GetMetafile(GetAttribute("Source")))); break;
                                    case 14: LoadRule(header.AddRule()); break;
                                    case 15: LoadGap(header.AddGap()); break;
                                    case 16: LoadGroup(header.AddGroup()); break;
                                    case 17: LoadBand(header.AddBand()); break;
                                    case 18: LoadTable(header.AddTable()); break;
                                    case 19: LoadGrid(header.AddGrid()); break;
                                    case 20: LoadFlow(header.AddFlow()); break;
                                    case 21: LoadList(header.AddList()); break;
                                    case 22: LoadTree(header.AddTree()); break;
                                    case 23: LoadSite(header.AddSite()); break;
                                    case 24: LoadCanvas(header.AddCanvas()); break;
                                    case 25: LoadRotator(header.AddRotator()); break;
                                    // The Name attribute is passed into AddContainer when the
                                    // container is created.
                                    case 26: LoadContainer(header.AddContainer(GetAttribute("Name"))); break;
                                }
                                break;
                            // Symbol 1 is the header's own closing tag. Nested elements of other
                            // kinds consume their own end tags inside their loaders, so only this
                            // tag stops the loop.
                            case XmlNodeType.EndElement:
                                if (symbol == 1)
                                {
                                    looping = false;
                                }
                                break;
                        }
                    }
                }
            }

            // Each Get call returns null when nothing for its category was collected. The checks
            // below use that null to leave the header's existing value in place.
            ContentAlignment alignment = GetContentAlignment("Alignment", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (alignment != null)
            {
                header.Alignment = alignment;
            }

            if (borders != null)
            {
                header.Borders = borders;
            }

            if (margins != null)
            {
                header.Margins = margins;
            }

            if (paddings != null)
            {
                header.Paddings = paddings;
            }

            if (background != null)
            {
                header.Background = background;
            }
        }

        /// <summary>
        /// Fills a site from the current element and adds its positioned children. It follows the
        /// same steps as LoadSegmentHeader, but reads Width as well as Height and has no layout,
        /// repeat or alignment.
        /// </summary>
        private void LoadSite(ISite site)
        {
            site.Width = LoadWidth(site.Width);
            site.Height = LoadHeight(site.Height);

            PropertyCollection properties = new PropertyCollection();

            LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders")));
            LoadBorders("Borders", "Borders", properties);

            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins")));
            LoadMargins("Margins", "Margins", properties);

            LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings")));
            LoadPaddings("Paddings", "Paddings", properties);

            LoadBackground("Background", properties, Converter.Split(GetAttribute("Background")));
            LoadBackground("Background", "Background", properties);

            if (!_reader.IsEmptyElement)
            {
                bool looping = true;
                while (looping)
                {
                    if (!Next())
                    {
                        return;
                    }
                    
                    if (_siteSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _siteSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (symbol)
                                {
                                    // Symbol 1 serves both as a nested site's start tag and as
                                    // this site's closing tag. The recursive call reads through
                                    // the nested site's own end tag, so the EndElement case below
                                    // only ever sees the end tag of the current site.
                                    case 1: LoadSite(site.AddSite(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 2: LoadBorders("Borders", "", properties); break;
                                    case 3: LoadMargins("Margins", "", properties); break;
                                    case 4: LoadPaddings("Paddings", "", properties); break;
                                    case 5: LoadBackground("Background", "", properties); break;
                                    // Positioned children take Left, Top and Angle from their own
                                    // element, and each of the three falls back to 0 when absent.
                                    case 6: LoadText(site.AddText(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 7:
                                    {
                                        string source = GetAttribute("Source");
                                        ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                        ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));
                                        Image image = GetImage(source, converter, compressor);
                                        LoadImage(site.AddImage(image, GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                        break;
                                    }
                                    case 8: LoadMetafile(site.AddMetafile(GetMetafile(GetAttribute("Source")), GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 9: LoadRule(site.AddRule(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 10: LoadGroup(site.AddGroup(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 11: LoadBand(site.AddBand(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 12: LoadTable(site.AddTable(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 13: LoadGrid(site.AddGrid(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 14: LoadFlow(site.AddFlow(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 15: LoadList(site.AddList(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    case 16: LoadTree(site.AddTree(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                    // Shapes go into the site's Shapes collection with no position
                                    // arguments. Their loader reads any placement data from the
                                    // element itself.
                                    case 17: LoadLabel(site.Shapes.AddLabel()); break;
                                    case 18: LoadLine(site.Shapes.AddLine()); break;
                                    case 19: LoadPolyline(site.Shapes.AddPolyline()); break;
                                    case 20: LoadPolygon(site.Shapes.AddPolygon()); break;
                                    case 21: LoadRectangle(site.Shapes.AddRectangle()); break;
                                    case 22: LoadEllipse(site.Shapes.AddEllipse()); break;
                                    case 23: LoadArc(site.Shapes.AddArc()); break;
                                    case 24: LoadPie(site.Shapes.AddPie()); break;
                                    case 25: LoadPath(site.Shapes.AddPath()); break;
                                    case 26: LoadCanvas(site.AddCanvas(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (symbol == 1)
                                {
                                    looping = false;
                                }
                                break;
                        }
                    }
                }
            }

            // Collected box values are applied only after every child is read, so a Borders child
            // element that appears after the content still takes effect.
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (borders != null)
            {
                site.Borders = borders;
            }

            if (margins != null)
            {
                site.Margins = margins;
            }

            if (paddings != null)
            {
                site.Paddings = paddings;
            }

            if (background != null)
            {
                site.Background = background;
            }
        }

        /// <summary>
        /// Reads text nodes up to the closing SmallCaps tag and adds them one character at a time.
        /// Each lowercase character is upper-cased and drawn in a font at three quarters of the
        /// base size, with the base brush. Every other character keeps the given style. The
        /// hyperlink is attached to every character.
        /// </summary>
        private void LoadSmallCapsText(IText text, Style style, Hyperlink hyperlink)
        {
            Font baseFont = style.Font;
            Brush baseBrush = style.Brush;
            // The smaller font keeps the base name and font style. For example, a 12-point base
            // font gives a 9-point small font (12 × 0.75).
            Font smallFont = GetFont(baseFont.Name, baseFont.Size * 0.75F, baseFont.Style, null);
            Style smallStyle = GetStyle(smallFont, baseBrush);

            // An empty SmallCaps element adds no characters.
            if (_reader.IsEmptyElement)
            {
                return;
            }

            while (!_reader.EOF)
            {
                // Reads raw nodes rather than calling Next, so whitespace nodes reach the switch
                // and spaces inside the run are kept.
                _reader.Read();

                switch (_reader.NodeType)
                {
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.Text:
                        string fragment = _reader.Value;
                        for (int i = 0; i < fragment.Length; i++)
                        {
                            char symbol = fragment[i];
                            // For example, "Hello" adds 'H' in the base style and 'E', 'L', 'L',
                            // 'O' in the small style. Digits and punctuation are not lowercase, so
                            // they keep the base style.
                            if (char.IsLower(symbol))
                            {
                                text.AddContent(char.ToUpper(symbol), smallStyle, hyperlink);
                            }
                            else
                            {
                                text.AddContent(symbol, style, hyperlink);
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Only the SmallCaps end tag stops the loop; end tags with other names are
                        // passed over. If the reader reaches the end of the input first, the while
                        // condition ends the loop.
                        if (_reader.Name == "SmallCaps")
                        {
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Turns a split list attribute into per-side margin values under keys such as
        /// "Margins.Left". Each entry goes through Converter.ToPoints.
        /// </summary>
        private void LoadMargins(string category, PropertyCollection properties, string[] values)
        {
            // A missing attribute yields nothing to set, and the existing margins then stay unless
            // a later source supplies them.
            if (values == null || values.Length == 0)
            {
                return;
            }

            // The dot turns the category into a key prefix, so "Margins" gives "Margins.Left",
            // "Margins.Right", "Margins.Top" and "Margins.Bottom".
            category = category + ".";

            switch (values.Length)
            {

                // A single value sets all four sides; Margins="5" gives Left, Right, Top and
                // Bottom each equal to ToPoints("5").
                case 1:
                    {
                        properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                        properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                        properties.SetValue(category + "Top", Converter.ToPoints(values[0]));
                        properties.SetValue(category + "Bottom", Converter.ToPoints(values[0]));
                        break;
                    }
                // Two values are read as horizontal then vertical. Margins="10 20" gives Left =
                // Right = ToPoints("10") and Top = Bottom = ToPoints("20").
                case 2:
                    {
                        properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                        properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                        properties.SetValue(category + "Top", Converter.ToPoints(values[1]));
                        properties.SetValue(category + "Bottom", Converter.ToPoints(values[1]));
                        break;
                    }
                case 3:
                    break;
                // Four values are taken in the order Left, Right, Top, Bottom. So "1 2 3 4" gives
                // Left 1, Right 2, Top 3 and Bottom 4, each passed through ToPoints.
                case 4:
                    {
                        properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                        properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
                        properties.SetValue(category + "Top", Converter.ToPoints(values[2]));
                        properties.SetValue(category + "Bottom", Converter.ToPoints(values[3]));
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads per-side margin attributes named path plus side, such as "Margins.Left" on the
        /// parent element, or plain "Left" on a child element when the path is empty. It writes
        /// them into the same keys that the list overload fills.
        /// </summary>
        private void LoadMargins(string category, string path, PropertyCollection properties)
        {
            category = category + ".";
            // With an empty path no dot is added, so the names are read bare from the current
            // element.
            if (path.Length > 0)
            {
                path = path + ".";
            }

            // Horizontal and Vertical are applied before the single sides, so a specific side
            // wins. With Margins.Horizontal="4" and Margins.Left="8", Left ends as 8 and Right as
            // 4.
            if (ContainsAttribute(path + "Horizontal"))
            {
                float horizontal = GetAttribute(path + "Horizontal", 0F);
                properties.SetValue(category + "Left", horizontal);
                properties.SetValue(category + "Right", horizontal);
            }

            if (ContainsAttribute(path + "Vertical"))
            {
                float vertical = GetAttribute(path + "Vertical", 0F);
                properties.SetValue(category + "Top", vertical);
                properties.SetValue(category + "Bottom", vertical);
            }

            if (ContainsAttribute(path + "Left"))
            {
                properties.SetValue(category + "Left", GetAttribute(path + "Left", 0F));
            }

            if (ContainsAttribute(path + "Right"))
            {
                properties.SetValue(category + "Right", GetAttribute(path + "Right", 0F));
            }

            if (ContainsAttribute(path + "Top"))
            {
                properties.SetValue(category + "Top", GetAttribute(path + "Top", 0F));
            }

            if (ContainsAttribute(path + "Bottom"))
            {
                properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0F));
            }
        }

        /// <summary>
        /// Adds positioned content and shapes to stationery from the current element's children.
        /// Stationery has no box properties, so each child is passed straight to its loader as it
        /// is met.
        /// </summary>
        private void LoadStationery(IStationery stationery)
        {
            // The stationery's current Repeat value serves as the fallback for the attribute.
            stationery.Repeat = GetAttribute("Repeat", stationery.Repeat);

            if (_reader.IsEmptyElement)
            {
                return;
            }

            while (true)
            {
                if (!Next())
                {
                    break;
                }
                
                // Element names missing from the stationery symbol table are passed over.
                if (_stationerySymbols.ContainsKey(_reader.Name))
                {
                    short symbol = _stationerySymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (symbol)
                            {
                                // Positioned children read Left, Top and Angle from their own
                                // element, and each defaults to 0.
                                case 2:
                                    LoadText(stationery.AddText(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 3:
                                {
                                    string source = GetAttribute("Source");
                                    ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));
                                    Image image = GetImage(source, converter, compressor);
                                    LoadImage(stationery.AddImage(image, GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                }
                                case 4:
                                    LoadMetafile(stationery.AddMetafile(GetMetafile(GetAttribute("Source")), GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 5:
                                    LoadRule(stationery.AddRule(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 6:
                                    LoadGroup(stationery.AddGroup(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 7:
                                    LoadBand(stationery.AddBand(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 8:
                                    LoadTable(stationery.AddTable(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 9:
                                    LoadGrid(stationery.AddGrid(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 10:
                                    LoadFlow(stationery.AddFlow(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 11:
                                    LoadList(stationery.AddList(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 12:
                                    LoadTree(stationery.AddTree(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                case 13:
                                    LoadSite(stationery.AddSite(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                                // Shapes are added through the Shapes collection without position
                                // arguments.
                                case 14: LoadLabel(stationery.Shapes.AddLabel()); break;
                                case 15: LoadLine(stationery.Shapes.AddLine()); break;
                                case 16: LoadPolyline(stationery.Shapes.AddPolyline()); break;
                                case 17: LoadPolygon(stationery.Shapes.AddPolygon()); break;
                                case 18: LoadRectangle(stationery.Shapes.AddRectangle()); break;
                                case 19: LoadEllipse(stationery.Shapes.AddEllipse()); break;
                                case 20: LoadArc(stationery.Shapes.AddArc()); break;
                                case 21: LoadPie(stationery.Shapes.AddPie()); break;
                                case 22: LoadPath(stationery.Shapes.AddPath()); break;
                                case 23:
                                    LoadCanvas(stationery.AddCanvas(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // Symbol 1 is the stationery's own end tag, and reaching it ends the
                            // method at once.
                            if (symbol == 1)
                            {
                                return;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only Clearance is read, with the stretcher's current value as the fallback; child
        /// elements are not read here.
        /// </summary>
        private void LoadStretcher(IStretcher stretcher)
        {
            stretcher.Clearance = GetAttribute("Clearance", stretcher.Clearance);
        }

        /// <summary>
        /// Builds a named Style from the current element and registers it in _styles under its Id.
        /// Font, brush and highlight are collected from the list attribute, then the dotted
        /// attributes, then child elements, and the Style is created once every part is known.
        /// </summary>
        private void LoadStyle()
        {
            string id = GetAttribute("Id");
            // The id is required and must be new. A missing, empty or repeated Id throws an
            // ArgumentException before anything is read.
            if (string.IsNullOrEmpty(id) || _styles.ContainsKey(id))
            {
                throw new ArgumentException("Id");
            }

            PropertyCollection properties = new PropertyCollection();

            // Spacing attributes default to 0 and are stored with the other properties until the
            // style is built.
            properties.SetValue("CharSpacing", GetAttribute("CharSpacing", 0F));
            properties.SetValue("WordSpacing", GetAttribute("WordSpacing", 0F));

            // As with the box properties, the list attribute is read first and the dotted
            // attributes override it; child Font elements read later override both.
            LoadFont("Font", properties, Converter.Split(GetAttribute("Font")));
            LoadFont("Font", "Font", properties);
            LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush")));
            LoadBrush("Brush", "Brush", properties);
            // Highlight is read with the brush loaders but stored under its own category, so it
            // does not mix with the text brush.
            LoadBrush("Highlight", properties, Converter.Split(GetAttribute("Highlight")));
            LoadBrush("Highlight", "Highlight", properties);

            if (!_reader.IsEmptyElement)
            {
                bool looping = true;
                while (looping)
                {
                    if (!Next())
                    {
                        return;
                    }
                    
                    if (_styleSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _styleSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (symbol)
                                {
                                    // Font, Brush and Highlight child elements are read with an
                                    // empty path, so their plain attributes set the values.
                                    case 2: LoadFont("Font", "", properties); break;
                                    case 3: LoadBrush("Brush", "", properties); break;
                                    case 4: LoadBrush("Highlight", "", properties); break;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (symbol == 1)
                                {
                                    looping = false;
                                }
                                break;
                        }
                    }
                }
            }

            // The font is built from the collected "Font." keys once every source has been read.
            Font font = GetFont("Font", properties);
            Brush brush = GetBrush("Brush", properties);
            // A style with no brush given gets black.
            if (brush == null)
            {
                brush = Brushes.Black;
            }

            Style style = new Style(font, brush);

            // The variant flags are checked in a fixed order and each one overwrites the last. If
            // several are set, SmallCaps wins over AllCaps, AllCaps over Superscript, and
            // Superscript over Subscript.
            if (properties.GetValue("Font.Subscript", false))
            {
                style.FontVariant = FontVariant.Subscript;
            }

            if (properties.GetValue("Font.Superscript", false))
            {
                style.FontVariant = FontVariant.Superscript;
            }

            if (properties.GetValue("Font.AllCaps", false))
            {
                style.FontVariant = FontVariant.AllCaps;
            }

            if (properties.GetValue("Font.SmallCaps", false))
            {
                style.FontVariant = FontVariant.SmallCaps;
            }

            // Highlight stays null when no highlight was given; it gets no default colour.
            style.Highlight = GetBrush("Highlight", properties);
            style.CharSpacing = properties.GetValue("CharSpacing", 0F);
            style.WordSpacing = properties.GetValue("WordSpacing", 0F);

            // Registering the style makes it available to the LoadStyle(Style) lookups that come
            // after this point in the document.
            _styles.Add(id, style);
        }

        /// <summary>
        /// Resolves the element's Style attribute against the registered styles. A missing
        /// attribute or an unknown id returns the caller's default value, and no error is raised.
        /// </summary>
        private Style LoadStyle(Style defaultValue)
        {
            // Reads through the XmlReader directly, which returns null for a missing attribute;
            // that null check sends the call to the default value.
            string id = _reader.GetAttribute("Style");
            if (id != null && _styles.ContainsKey(id))
            {
                return _styles[id];
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads a styles container and registers each child style in document order. Because of
        /// that order, each style is available to every element read after the container.
        /// </summary>
        private void LoadStyles()
        {
            if (_reader.IsEmptyElement)
            {
                return;
            }

            while (true)
            {
                if (!Next())
                {
                    break;
                }
                
                if (_stylesSymbols.ContainsKey(_reader.Name))
                {
                    short symbol = _stylesSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Symbol 2 marks a single style element. The closing tag is symbol 1,
                            // and any other known symbol is passed over.
                            if (symbol == 2)
                            {
                                LoadStyle();
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (symbol == 1)
                            {
                                return;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills a table from the current element: first an optional named pattern, then size and
        /// flags, then box properties, header, footer, divider and rows. Box values collected along
        /// the way are applied after the children are read.
        /// </summary>
        private void LoadTable(ITable table)
        {
            // The pattern is applied first so that the attributes and children read afterwards
            // override what it sets. An id with no registered pattern is passed over.
            string id = GetAttribute("Pattern");
            if (id != null && _tablePatterns.ContainsKey(id))
            {
                table.ApplyPattern(_tablePatterns[id]);
            }

            // The table's current width, height, KeepSolid and Stretch values serve as fallbacks.
            table.Width = LoadWidth(table.Width);
            table.Height = LoadHeight(table.Height);
            table.KeepSolid = GetAttribute("KeepSolid", table.KeepSolid);
            table.Stretch = GetAttribute("Stretch", table.Stretch);

            PropertyCollection properties = new PropertyCollection();

            // When ContainsAttribute("Borders", "Default") holds, the table gets a fresh Borders
            // object and the Borders list attribute is not parsed. Dotted attributes and child
            // elements can still set sides on top of it.
            if (ContainsAttribute("Borders", "Default"))
            {
                table.Borders = new Borders();
            }
            else
            {
                LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders")));
            }

            // For margins, paddings and background the same Default test only skips parsing the
            // list. The current values then stay unless dotted attributes or child elements supply
            // new ones.
            if (!ContainsAttribute("Margins", "Default"))
            {
                LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins")));
            }

            if (!ContainsAttribute("Paddings", "Default"))
            {
                LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings")));
            }

            if (!ContainsAttribute("Background", "Default"))
            {
                LoadBackground("Background", properties, Converter.Split(GetAttribute("Background")));
            }

            // Dotted attributes are read after every list attribute, so they override any list
            // value for the same side.
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", "Background", properties);

            if (!_reader.IsEmptyElement)
            {
                bool looping = true;
                while (looping)
                {
                    if (!Next())
                    {
                        return;
                    }
                    
                    if (_tableSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _tableSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (symbol)
                                {
                                    // Header, footer and divider are existing members of the table
                                    // and are filled in place; rows, by contrast, are created per
                                    // Row element.
                                    case 2: LoadTableHeader(table.Header); break;
                                    case 3: LoadTableFooter(table.Footer); break;
                                    case 4: LoadTableDivider(table.Divider); break;
                                    case 5: LoadBorders("Borders", "", properties); break;
                                    case 6: LoadMargins("Margins", "", properties); break;
                                    case 7: LoadPaddings("Paddings", "", properties); break;
                                    case 8: LoadBackground("Background", "", properties); break;
                                    // Each row element adds one row, so rows keep their document
                                    // order.
                                    case 9: LoadTableRow(table.AddRow()); break;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (symbol == 1)
                                {
                                    looping = false;
                                }
                                break;
                        }
                    }
                }
            }

            // A category left without values yields null and keeps the table's value. That
            // includes borders reset by Default, or a value set by the pattern.
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (borders != null)
            {
                table.Borders = borders;
            }

            if (margins != null)
            {
                table.Margins = margins;
            }

            if (paddings != null)
            {
                table.Paddings = paddings;
            }

            if (background != null)
            {
                table.Background = background;
            }
        }
	}
}
