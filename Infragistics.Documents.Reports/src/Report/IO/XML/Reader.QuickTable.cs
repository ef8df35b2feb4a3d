/*
 * Turns the XML elements for quick lists, quick tables, their headers, footers, dividers, rows and
 * cells, quick text, ranges, rectangles and the report root into calls on the matching report
 * objects, all driven by the shared _reader. Most loaders first read the current element's
 * attributes. Then, unless the element is empty, they advance with Next() through its children,
 * map each node name through a per-element symbol table to a short code, act on element starts and
 * stop at an end tag whose code is 1. Style groups such as font, brush, borders, margins,
 * paddings, background and alignment are gathered into a local PropertyCollection from attribute
 * and child-element forms, and are applied to the object only after the child loop. Loaders call
 * one another recursively, so a container cell can hold nested quick tables, lists and other
 * content, and a nested loader that walks children stops on its own end tag before control returns
 * to the caller's loop.
 */
using System;
using System.Drawing.Drawing2D;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	#region Reader

    internal partial class Reader
	{
		#region Methods

        /// <summary>
        /// Reads a quick list from the current element. Scalar flags come from attributes, items
        /// are added in document order from item child elements, and font, brush and margins are
        /// gathered in mp and applied after the last child has been read. The reader must sit on
        /// the list element itself when this is called, because the attribute reads and the
        /// IsEmptyElement test both refer to the current node.
        /// </summary>
        private void    LoadQuickList(IQuickList list)
        {
            // Scratch store shared by every style read for this list. The Load* calls write into
            // it under the keys "Font", "Brush" and "Margins", and the Get* calls at the end read
            // the same keys back, so the key strings must match on both sides.
            PropertyCollection mp = new PropertyCollection();

            // Each attribute read passes the property's current value as the fallback argument, so
            // an absent attribute leaves the list's existing setting as it was.
            list.Numbered   = GetAttribute("Numbered" , list.Numbered);
            list.Interval   = GetAttribute("Interval" , list.Interval);
            list.KeepSolid  = GetAttribute("KeepSolid", list.KeepSolid);

            // Font data can come from three places: the Font attribute split into its parts here,
            // the prefixed form read by the next line, and Font child elements handled in the loop
            // with an empty prefix. All three feed the same "Font" entry of mp before GetFont
            // builds the result.
            LoadFont("Font", mp, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", mp);

            // Brush follows the same attribute, prefixed and child-element pattern as the font,
            // collecting into the "Brush" entry of mp.
            LoadBrush("Brush", mp, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", mp);

            LoadMargins("Margins", mp, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", mp);

            // An empty element such as a self-closing QuickList produces no separate end-tag node
            // in XmlReader. Entering the loop for it would never see the closing code 1 and would
            // instead consume the following siblings' nodes as if they were children.
            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    // Running out of input ends the method here, which also skips the font, brush
                    // and margins assignments after the loop, so a truncated document leaves those
                    // list properties unchanged.
                    if (!Next())
                        return;

                    // Node names missing from _quickListSymbols are passed over without error, and
                    // the loop just advances to the next node.
                    if (_quickListSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickListSymbols[_reader.Name];

                        // Only element starts and end tags are handled; other node types with a
                        // known name fall through both cases and are ignored.
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    // Child style elements are read with an empty prefix, unlike
                                    // the prefixed call made before the loop, and they merge into
                                    // the same mp entries as the attribute form.
                                    case 2:
                                        LoadFont("Font", "", mp);
                                        break;

                                    case 3:
                                        LoadBrush("Brush", "", mp);
                                        break;

                                    case 4:
                                        LoadMargins("Margins", "", mp);
                                        break;

                                    // The Content attribute is read while the reader still sits on
                                    // the item element, and the item is created with that text.
                                    // LoadQuickListItem then reads the item's remaining attributes
                                    // from the same node.
                                    case 5:
                                        LoadQuickListItem
                                        (
                                            list.AddItem(GetAttribute("Content", null))
                                        );
                                        break;
                                }
                                break;

                                // An end tag whose name maps to 1 stops the loop; end tags of
                                // other known names are ignored, so children that close with their
                                // own tags do not end the list.
                                case XmlNodeType.EndElement:

                                    if (symbol == 1)
                                        next = false;

                                    break;
                        }
                    }
                }
            }

            // Styles are applied only after the child loop, so values from attributes and from
            // child elements have all been merged into mp before one object is built for each
            // group.
            Infragistics.Documents.Reports.Graphics.Font font = GetFont("Font", mp);

            // A null result leaves the list's existing font in place instead of clearing it; brush
            // and margins below use the same guard.
            if (font    != null)
                list.Font   = font;

            Infragistics.Documents.Reports.Graphics.Brush brush = GetBrush("Brush", mp);

            if (brush   != null)
                list.Brush  = brush;

            Margins margins = GetMargins("Margins", mp);

            if (margins != null)
                list.Margins = margins;
        }

        /// <summary>
        /// Reads only two attributes and does not walk children, so the reader stays on the item
        /// element. Any children of the item are seen next by the calling list loop, which skips
        /// names unknown to _quickListSymbols.
        /// </summary>
        private void    LoadQuickListItem(IQuickListItem item)
        {
            item.KeepSolid = GetAttribute("KeepSolid", item.KeepSolid);
            item.KeepWithNext = GetAttribute("KeepWithNext", item.KeepWithNext);
        }

        /// <summary>
        /// Reads a quick table. Flags come first, then borders, margins, paddings and background go
        /// into mp. Child elements then fill the header, footer and divider, add columns and rows,
        /// or supply more style data, and the collected styles are applied once the table's end tag
        /// is reached.
        /// </summary>
        private void    LoadQuickTable(IQuickTable table)
        {
            // KeepSolid and Stretch fall back to the table's current values when the attributes
            // are absent.
            table.KeepSolid = GetAttribute("KeepSolid", table.KeepSolid);
            table.Stretch = GetAttribute("Stretch", table.Stretch);

            PropertyCollection mp = new PropertyCollection();

            // Each of the four style groups is read here in attribute form and in prefixed form,
            // and child elements of the same kind add to the same mp entry inside the loop.
            LoadBorders("Borders", mp, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", mp);

            LoadMargins("Margins", mp, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", mp);

            LoadPaddings("Paddings", mp, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", mp);

            LoadBackground("Background", mp, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", mp);

            // Same empty-element check as in the list loader: a self-closing table has no end tag
            // to wait for.
            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    // Hitting the end of input returns at once, so the borders, margins, paddings
                    // and background gathered so far are never assigned to the table.
                    if (!Next())
                        return;

                    if (_quickTableSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    // Header, footer and divider are existing parts of the table
                                    // that are filled in place, not added, so repeating one of
                                    // these elements loads into the same object again.
                                    case 2:
                                        LoadQuickTableHeader(table.Header);
                                        break;

                                    case 3:
                                        LoadQuickTableFooter(table.Footer);
                                        break;

                                    case 4:
                                        LoadQuickTableDivider(table.Divider);
                                        break;

                                    case 5:
                                        // Style child elements may appear before or after rows and
                                        // columns, since all styles are applied only after the
                                        // loop ends.
                                        LoadBorders("Borders", "", mp);
                                        break;

                                    case 6:
                                        LoadMargins("Margins", "", mp);
                                        break;

                                    case 7:
                                        LoadPaddings("Paddings", "", mp);
                                        break;

                                    case 8:
                                        LoadBackground("Background", "", mp);
                                        break;

                                    // One column is appended per column element, in document
                                    // order; a missing Width attribute gives a width of 0.
                                    case 9:
                                        table.AddColumn(GetAttribute("Width", (float)0));
                                        break;

                                    // The row is appended first and then populated. A non-empty
                                    // row's loader stops on the row's own end tag, so the next
                                    // call to Next here moves past it.
                                    case 10:
                                        LoadQuickTableRow(table.AddRow());
                                        break;
                                }
                                break;

                                case XmlNodeType.EndElement:

                                    // Only the end tag mapped to 1 finishes the table. A nested
                                    // table inside a container cell stops on its own end tag in
                                    // its own call, so it never ends this loop early.
                                    if (symbol == 1)
                                        next = false;

                                    break;
                        }
                    }
                }
            }

            // Style groups are applied after all children, and each is guarded so that a null
            // result keeps the table's existing value.
            Borders borders = GetBorders("Borders", mp);

            if (borders != null)
                table.Borders = borders;

            Margins margins = GetMargins("Margins", mp);

            if (margins != null)
                table.Margins = margins;

            Paddings paddings = GetPaddings("Paddings", mp);

            if (paddings    != null)
                table.Paddings = paddings;

            Background background = GetBackground("Background", mp);

            if (background != null)
                table.Background = background;
        }

        /// <summary>
        /// Reads a container cell, which holds arbitrary content. The child loop gathers alignment,
        /// borders, margins, paddings and background into mp. It also adds content objects such as
        /// quick text, images, lists, nested quick tables, rules, gaps, groups, layout containers,
        /// conditions, page breaks, TOC and index, each handed to its own loader before the loop
        /// continues.
        /// </summary>
        private void    LoadQuickTableContainerCell(IContainerCell cell)
        {
            // ColSpan falls back to the cell's current span when absent.
            cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);

            PropertyCollection mp = new PropertyCollection();

            // Alignment joins the four box styles here; unlike the table, a cell collects five
            // groups into mp.
            LoadAlignment("Alignment", mp, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", mp);

            LoadBorders("Borders", mp, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", mp);

            LoadMargins("Margins", mp, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", mp);

            LoadPaddings("Paddings", mp, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", mp);

            LoadBackground("Background", mp, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", mp);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    // Returning on end of input skips the style assignments below, so a cut-off
                    // cell keeps its previous alignment, borders, margins, paddings and
                    // background.
                    if (!Next())
                        return;

                    if (_quickTableContainerCellSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableContainerCellSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                        case XmlNodeType.Element:

                            // Codes 2 to 6 are style elements merged into mp, and codes 7 to 33
                            // each add one piece of content to the cell, in document order.
                            switch (symbol)
                            {
                                case 2:
                                    LoadAlignment("Alignment", "", mp);
                                    break;

                                case 3:
                                    LoadBorders("Borders", "", mp);
                                    break;

                                case 4:
                                    LoadMargins("Margins", "", mp);
                                    break;

                                case 5:
                                    LoadPaddings("Paddings", "", mp);
                                    break;

                                case 6:
                                    LoadBackground("Background", "", mp);
                                    break;

                                // The quick text is created from the Content attribute of the
                                // current element. LoadQuickText then reads the rest of its
                                // attributes and children.
                                case 7:
                                    LoadQuickText
                                    (
                                        cell.AddQuickText(GetAttribute("Content", null))
                                    );
                                    break;

                                // The braces give Source, Converter, Compressor and image their
                                // own scope, so the image case under code 12 can declare locals
                                // with the same names.
                                case 8:
                                {
                                    string Source = GetAttribute("Source", null);
                                    // Inside this block the local named Converter hides the
                                    // Utils.Converter class, which is why the Split calls on this
                                    // line and the next spell out Utils.Converter in full.
                                    ImageConverter Converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
                                    ImageCompressor Compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
                                    // The image is built from the source, converter and compressor
                                    // read off this element. AddQuickImage receives the finished
                                    // image before LoadQuickImage reads its remaining settings.
                                    Image image = GetImage(Source, Converter, Compressor);
                                    LoadQuickImage
                                    (
                                        cell.AddQuickImage(image)
                                    );
                                }
                                break;

                                case 9:
                                    LoadQuickList
                                    (
                                        cell.AddQuickList()
                                    );
                                    break;

                                // A nested quick table recurses into LoadQuickTable, which reads
                                // up to its own end tag, so this cell's loop carries on with the
                                // next sibling afterwards.
                                case 10:
                                    LoadQuickTable
                                    (
                                        cell.AddQuickTable()
                                    );
                                    break;

                                case 11:
                                    LoadText
                                    (
                                        cell.AddText()
                                    );
                                    break;

                                // Same image reading as code 8, but the image is added as a plain
                                // image and loaded with LoadImage instead of as a quick image.
                                case 12:
                                {
                                    string Source = GetAttribute("Source", null);
                                    ImageConverter Converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
                                    ImageCompressor Compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
                                    Image image = GetImage(Source, Converter, Compressor);
                                    LoadImage
                                    (
                                        cell.AddImage(image)
                                    );
                                }
                                break;

                                // A metafile takes only the Source attribute; no converter or
                                // compressor is read for it.
                                case 13:
                                    LoadMetafile
                                    (
                                        cell.AddMetafile
                                        (
                                            GetMetafile(GetAttribute("Source", null))
                                        )
                                    );
                                    break;

                                case 14:
                                    LoadRule
                                    (
                                        cell.AddRule()
                                    );
                                    break;

                                case 15:
                                    LoadGap
                                    (
                                        cell.AddGap()
                                    );
                                    break;

                                case 16:
                                    LoadGroup
                                    (
                                        cell.AddGroup()
                                    );
                                    break;

                                case 17:
                                    LoadChain
                                    (
                                        cell.AddChain()
                                    );
                                    break;

                                case 18:
                                    LoadBand
                                    (
                                        cell.AddBand()
                                    );
                                    break;

                                case 19:
                                    LoadTable
                                    (
                                        cell.AddTable()
                                    );
                                    break;

                                case 20:
                                    LoadGrid
                                    (
                                        cell.AddGrid()
                                    );
                                    break;

                                case 21:
                                    LoadFlow
                                    (
                                        cell.AddFlow()
                                    );
                                    break;

                                case 22:
                                    LoadList
                                    (
                                        cell.AddList()
                                    );
                                    break;

                                case 23:
                                    LoadTree
                                    (
                                        cell.AddTree()
                                    );
                                    break;

                                case 24:
                                    LoadSite
                                    (
                                        cell.AddSite()
                                    );
                                    break;

                                case 25:
                                    LoadCanvas
                                    (
                                        cell.AddCanvas()
                                    );
                                    break;

                                case 26:
                                    LoadRotator
                                    (
                                        cell.AddRotator()
                                    );
                                    break;

                                // The Name attribute is passed to AddContainer when the container
                                // is created, before LoadContainer reads the rest of the element.
                                case 27:
                                    LoadContainer
                                    (
                                        cell.AddContainer(GetAttribute("Name", null))
                                    );
                                    break;

                                // The condition is tied to the entry found in _containers under
                                // the Container attribute's value, and its Fit flag falls back to
                                // false when the attribute is absent.
                                case 28:
                                    LoadCondition
                                    (
                                        cell.AddCondition
                                        (
                                            _containers[GetAttribute("Container", null)],
                                            GetAttribute("Fit", false)
                                        )                                        
                                    );
                                    break;

                                case 29:
                                    LoadStretcher
                                    (
                                        cell.AddStretcher()
                                    );
                                    break;

                                // Dummy and page-break entries call no loader, so the attributes
                                // of these elements are not read.
                                case 30:
                                    cell.AddDummy();
                                    break;

                                case 31:
                                    cell.AddPageBreak();
                                    break;

                                case 32:
                                    LoadTOC
                                    (
                                        cell.AddTOC()
                                    );
                                    break;

                                case 33:
                                    LoadIndex
                                    (
                                        cell.AddIndex()
                                    );
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:

                            if (symbol == 1)
                                next = false;

                            break;
                        }
                    }
                }
            }

            // ContentAlignment is built from the merged "Alignment" entry; quick text further down
            // reads the same key with GetTextAlignment instead.
            ContentAlignment alignment = GetContentAlignment("Alignment", mp);

            if (alignment != null)
                cell.Alignment = alignment;

            Borders borders = GetBorders("Borders", mp);

            if (borders != null)
                cell.Borders = borders;

            Margins margins = GetMargins("Margins", mp);

            if (margins != null)
                cell.Margins = margins;

            Paddings paddings = GetPaddings("Paddings", mp);

            if (paddings != null)
                cell.Paddings = paddings;

            Background background = GetBackground("Background", mp);

            if (background != null)
                cell.Background = background;
        }

        /// <summary>
        /// Reads a divider: its Inner flag and height, then text, image or container cells in
        /// document order. Unlike cells, the divider gathers no style groups of its own.
        /// </summary>
        private void    LoadQuickTableDivider(IQuickTableDivider divider)
        {
            divider.Inner   = GetAttribute("Inner", divider.Inner);
            // LoadHeight receives the current height and its result replaces it; divider, header,
            // footer and row heights all go through that one helper.
            divider.Height  = LoadHeight(divider.Height);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    if (!Next())
                        return;

                    if (_quickTableDividerSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableDividerSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    // AddCell is overloaded on its argument: a string creates a
                                    // text cell, an image creates an image cell, and no argument
                                    // creates a container cell. Here the text comes from the
                                    // Content attribute.
                                    case 2:
                                        LoadQuickTableTextCell
                                        (
                                            divider.AddCell(GetAttribute("Content", null))
                                        );
                                        break;

                                    // Image cells read source, converter and compressor here,
                                    // build the image and pass it to AddCell.
                                    // LoadQuickTableImageCell then reads the cell's own attributes
                                    // from the same element.
                                    case 3:
                                    {
                                        string Source = GetAttribute("Source", null);
                                        ImageConverter Converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor Compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
                                        Image image = GetImage(Source, Converter, Compressor);
                                        LoadQuickTableImageCell
                                        (
                                            divider.AddCell(image)
                                        );
                                    }
                                    break;

                                    // A container cell takes no constructor argument; all of its
                                    // content comes from its child elements.
                                    case 4:
                                        LoadQuickTableContainerCell
                                        (
                                            divider.AddCell()
                                        );
                                        break;
                                }
                                break;

                            case XmlNodeType.EndElement:

                                if (symbol == 1)
                                    next = false;

                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Footer loading matches the header: Repeat and height attributes, then cells added in
        /// document order until the end tag mapped to 1 in _quickTableFooterSymbols.
        /// </summary>
        private void    LoadQuickTableFooter(IQuickTableFooter footer)
        {
            // Repeat falls back to the footer's current value.
            footer.Repeat = GetAttribute("Repeat", footer.Repeat);
            footer.Height = LoadHeight(footer.Height);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    if (!Next())
                        return;

                    if (_quickTableFooterSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableFooterSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    case 2:
                                        LoadQuickTableTextCell
                                        (
                                            footer.AddCell(GetAttribute("Content", null))
                                        );
                                        break;

                                    case 3:
                                    {
                                        string Source = GetAttribute("Source", null);
                                        ImageConverter Converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor Compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
                                        Image image = GetImage(Source, Converter, Compressor);
                                        LoadQuickTableImageCell
                                        (
                                           footer.AddCell(image)
                                        );
                                    }
                                    break;

                                    case 4:
                                        LoadQuickTableContainerCell
                                        (
                                            footer.AddCell()
                                        );
                                        break;
                                }
                                break;

                            case XmlNodeType.EndElement:

                                if (symbol == 1)
                                    next = false;

                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the table header in place: its Repeat flag and height, then text, image and
        /// container cells in the order they appear. The header is a fixed part of the table,
        /// passed in by LoadQuickTable.
        /// </summary>
        private void    LoadQuickTableHeader(IQuickTableHeader header)
        {
            header.Repeat = GetAttribute("Repeat", header.Repeat);
            header.Height = LoadHeight(header.Height);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    if (!Next())
                        return;

                    if (_quickTableHeaderSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableHeaderSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    case 2:
                                        LoadQuickTableTextCell
                                        (
                                            header.AddCell(GetAttribute("Content", null))
                                        );
                                        break;

                                    case 3:
                                    {
                                        string Source = GetAttribute("Source", null);
                                        ImageConverter Converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor Compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
                                        Image image = GetImage(Source, Converter, Compressor);
                                        LoadQuickTableImageCell
                                        (
                                            header.AddCell(image)
                                        );
                                    }
                                    break;

                                    case 4:
                                        LoadQuickTableContainerCell
                                        (
                                            header.AddCell()
                                        );
                                        break;
                                }
                                break;

                                case XmlNodeType.EndElement:

                                    if (symbol == 1)
                                        next = false;

                                    break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads image-cell settings after the cell has been created with its image. It reads span,
        /// transparent color, alpha and the same five style groups as a container cell, but its
        /// child loop only accepts style elements.
        /// </summary>
        private void    LoadQuickTableImageCell(IImageCell cell)
        {
            cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);

            // The color is kept as the raw string and handed to SetTransparentColor only when the
            // attribute exists, so an absent attribute leaves any earlier transparency setting
            // unchanged.
            String TransparentColor = GetAttribute("TransparentColor", null);

            if(TransparentColor != null)
                cell.SetTransparentColor(TransparentColor);

            // Alpha falls back to the cell's current value.
            cell.Alpha = GetAttribute("Alpha", cell.Alpha);

            PropertyCollection mp = new PropertyCollection();

            LoadAlignment("Alignment", mp, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", mp);

            LoadBorders("Borders", mp, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", mp);

            LoadMargins("Margins", mp, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", mp);

            LoadPaddings("Paddings", mp, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", mp);

            LoadBackground("Background", mp, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", mp);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    if (!Next())
                        return;

                    // Unknown names are skipped; only codes 2 to 6 and the closing code 1 are
                    // acted on.
                    if (_quickTableImageCellSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableImageCellSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    case 2:
                                        LoadAlignment("Alignment", "", mp);
                                        break;

                                    case 3:
                                        LoadBorders("Borders", "", mp);
                                        break;

                                    case 4:
                                        LoadMargins("Margins", "", mp);
                                        break;

                                    case 5:
                                        LoadPaddings("Paddings", "", mp);
                                        break;

                                    case 6:
                                        LoadBackground("Background", "", mp);
                                        break;
                                }
                                break;

                            case XmlNodeType.EndElement:

                                if (symbol == 1)
                                    next = false;

                                break;
                        }
                    }
                }
            }

            // After the loop the merged groups are applied in the same order as for container
            // cells, and each is skipped when its Get* call returns null.
            ContentAlignment alignment = GetContentAlignment("Alignment", mp);

            if (alignment != null)
                cell.Alignment = alignment;

            Borders borders = GetBorders("Borders", mp);

            if (borders != null)
                cell.Borders = borders;

            Margins margins = GetMargins("Margins", mp);

            if (margins != null)
                cell.Margins = margins;

            Paddings paddings = GetPaddings("Paddings", mp);

            if (paddings != null)
                cell.Paddings = paddings;

            Background background = GetBackground("Background", mp);

            if (background != null)
                cell.Background = background;
        }

        /// <summary>
        /// Reads a row's height and keep flags, then adds text, image and container cells in
        /// document order. A non-empty cell's loader stops on that cell's end tag, so this loop
        /// ends only on the row's own end tag.
        /// </summary>
        private void    LoadQuickTableRow(IQuickTableRow row)
        {
            // Height goes through the shared LoadHeight helper; KeepSolid and KeepWithNext fall
            // back to the row's current values.
            row.Height		= LoadHeight(row.Height);
            row.KeepSolid	= GetAttribute("KeepSolid"		, row.KeepSolid);
            row.KeepWithNext= GetAttribute("KeepWithNext"	, row.KeepWithNext);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    if (!Next())
                        return;

                    if (_quickTableRowSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableRowSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                        case XmlNodeType.Element:

                            switch (symbol)
                            {
                            case 2:
                                LoadQuickTableTextCell
                                    (
                                    row.AddCell(GetAttribute("Content", null))
                                    );
                                break;

                            case 3:
                            {
                                string Source=GetAttribute("Source", null);
                                ImageConverter Converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
                                ImageCompressor Compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
                                Image image = GetImage(Source, Converter, Compressor);
                                LoadQuickTableImageCell
                                    (
                                    row.AddCell(image)
                                    );
                            }
                            break;

                            case 4:
                                LoadQuickTableContainerCell
                                    (
                                    row.AddCell()
                                    );
                                break;
                            }
                            break;

                        case XmlNodeType.EndElement:

                            if (symbol == 1)
                                next = false;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a text cell with the widest set of style groups in this file: font, brush,
        /// alignment, borders, margins, paddings and background. All of them are gathered in mp
        /// from attributes and child elements before being applied.
        /// </summary>
        private void    LoadQuickTableTextCell(ITextCell cell)
        {
            PropertyCollection mp = new PropertyCollection();

            // ColSpan, Indent and Interval each fall back to the cell's current value.
            cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);
            cell.Indent	 = GetAttribute("Indent"	, cell.Indent);
            cell.Interval= GetAttribute("Interval"	, cell.Interval);

            // Each group follows the attribute, prefixed and child-element pattern. The key passed
            // as the first argument is the one the matching Get* call reads after the loop.
            LoadFont("Font", mp, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", mp);

            LoadBrush("Brush", mp, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", mp);

            LoadAlignment("Alignment", mp, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", mp);

            LoadBorders("Borders", mp, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", mp);

            LoadMargins("Margins", mp, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", mp);

            LoadPaddings("Paddings", mp, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", mp);

            LoadBackground("Background", mp, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", mp);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    // End of input returns before any group is applied.
                    if (!Next())
                        return;

                    if (_quickTableTextCellSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTableTextCellSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                        case XmlNodeType.Element:

                            switch (symbol)
                            {
                            case 2:
                                LoadFont("Font", "", mp);
                                break;

                            case 3:
                                LoadBrush("Brush", "", mp);
                                break;

                            case 4:
                                LoadAlignment("Alignment", "", mp);
                                break;

                            case 5:
                                LoadBorders("Borders", "", mp);
                                break;

                            case 6:
                                LoadMargins("Margins", "", mp);
                                break;

                            case 7:
                                LoadPaddings("Paddings", "", mp);
                                break;

                            case 8:
                                LoadBackground("Background", "", mp);
                                break;
                            }
                            break;

                        case XmlNodeType.EndElement:

                            if (symbol == 1)
                                next = false;

                            break;
                        }
                    }
                }
            }

            // Groups are applied only after the end tag, in the order font, brush, alignment,
            // borders, margins, paddings, background, and each only when non-null.
            Infragistics.Documents.Reports.Graphics.Font font = GetFont("Font", mp);

            if (font != null)
                cell.Font = font;

            Infragistics.Documents.Reports.Graphics.Brush brush=GetBrush("Brush", mp);

            if (brush != null)
                cell.Brush = brush;

            ContentAlignment alignment = GetContentAlignment("Alignment", mp);

            if (alignment   != null)
                cell.Alignment  = alignment;

            Borders borders = GetBorders("Borders", mp);

            if (borders     != null)
                cell.Borders    = borders;

            Margins margins = GetMargins("Margins", mp);

            if (margins     != null)
                cell.Margins    = margins;

            Paddings paddings = GetPaddings("Paddings", mp);

            if (paddings    != null)
                cell.Paddings   = paddings;

            Background background = GetBackground("Background", mp);

            if (background  != null)
                cell.Background = background;
        }

        /// <summary>
        /// Reads a quick text's indent, interval and keep flag, then font, brush, alignment and
        /// margins from attributes and child elements. Borders, paddings and background are not
        /// read for it.
        /// </summary>
        private void    LoadQuickText(IQuickText text)
        {
            PropertyCollection mp = new PropertyCollection();

            // Indent, Interval and KeepSolid fall back to the text's current values.
            text.Indent		= GetAttribute("Indent"		, text.Indent);
            text.Interval	= GetAttribute("Interval"	, text.Interval);
            text.KeepSolid	= GetAttribute("KeepSolid"	, text.KeepSolid);

            LoadFont("Font", mp, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", mp);

            LoadBrush("Brush", mp, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", mp);

            // Alignment is collected under the same key as in cells, but at the end it is turned
            // into a TextAlignment rather than a ContentAlignment.
            LoadAlignment("Alignment", mp, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", mp);

            LoadMargins("Margins", mp, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", mp);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    // Returning here skips applying font, brush, alignment and margins.
                    if (!Next())
                        return;


                    if (_quickTextSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _quickTextSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    case 2:
                                        LoadFont("Font", "", mp);
                                        break;

                                    case 3:
                                        LoadBrush("Brush", "", mp);
                                        break;

                                    case 4:
                                        LoadAlignment("Alignment", "", mp);
                                        break;

                                    case 5:
                                        LoadMargins("Margins", "", mp);
                                        break;
                                }
                                break;

                                case XmlNodeType.EndElement:

                                    if (symbol == 1)
                                        next = false;

                                    break;
                        }
                    }
                }
            }

            Infragistics.Documents.Reports.Graphics.Font Font = GetFont("Font", mp);

            if (Font != null)
                text.Font = Font;

            Infragistics.Documents.Reports.Graphics.Brush Brush = GetBrush("Brush", mp);

            if (Brush != null)
                text.Brush = Brush;

            // GetTextAlignment reads the same "Alignment" entry that cells read with
            // GetContentAlignment.
            TextAlignment alignment = GetTextAlignment("Alignment", mp);

            if (alignment	!= null)
                text.Alignment	= alignment;

            Margins margins = GetMargins("Margins", mp);

            if (margins		!= null)
                text.Margins	= margins;		
        }

        /// <summary>
        /// Unlike most loaders here, the fallbacks are fixed values rather than the range's current
        /// ones. An absent Start gives 1 and an absent End gives -1, overwriting whatever the range
        /// held.
        /// </summary>
        private void	LoadRange(IRange range)
		{
            range.Start = GetAttribute("Start", 1);
            range.End = GetAttribute("End",-1);
		}

        /// <summary>
        /// Reads a rectangle's geometry and its pen and brush. Geometry attributes fall back to 0,
        /// so absent attributes reset X, Y, Width, Height, Radius and Angle rather than keeping
        /// earlier values.
        /// </summary>
        private void    LoadRectangle(IRectangle rectangle)
        {
            rectangle.X = GetAttribute("X", (float)0);
            rectangle.Y = GetAttribute("Y", (float)0);
            rectangle.Width = GetAttribute("Width", (float)0);
            rectangle.Height = GetAttribute("Height", (float)0);
            rectangle.Radius = GetAttribute("Radius", (float)0);
            rectangle.Angle = GetAttribute("Angle", (float)0);

            PropertyCollection mp = new PropertyCollection();

            // Pen data comes from the Pen attribute, the prefixed form and Pen child elements, all
            // merged into the "Pen" entry of mp.
            LoadPen("Pen", mp, Converter.Split(GetAttribute("Pen", null)));
            LoadPen("Pen", "Pen", mp);

            LoadBrush("Brush", mp, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", mp);

            if (!_reader.IsEmptyElement)
            {
                bool next = true;

                while (next)
                {
                    // End of input returns before the pen and brush are set.
                    if (!Next())
                        return;

                    if (_rectangleSymbols.ContainsKey(_reader.Name))
                    {
                        short symbol = _rectangleSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                switch (symbol)
                                {
                                    case 2:
                                        LoadPen("Pen", "", mp);
                                        break;

                                    case 3:
                                        LoadBrush("Brush", "", mp);
                                        break;
                                }
                                break;

                                case XmlNodeType.EndElement:

                                    if (symbol == 1)
                                        next = false;

                                    break;
                        }
                    }
                }
            }

            // Pen and brush are assigned without a null check, so whatever GetPen and GetBrush
            // return, null included, replaces the rectangle's current values.
            rectangle.Pen = GetPen("Pen", mp);
            rectangle.Brush = GetBrush("Brush", mp);
        }

        /// <summary>
        /// Reads the report root. Each recognized child element hands off to a loader for one
        /// report-wide part, in document order, and the method returns at the root's end tag or
        /// when input runs out. It reads no attributes of its own.
        /// </summary>
        private void    LoadReport()
        {
            // An empty root has no children and no end-tag node, so it returns immediately.
            if (_reader.IsEmptyElement)
                return;

            // Unlike the other loops, this one has no flag: the closing code returns directly, and
            // end of input simply leaves the while loop.
            while (Next())
            {
                if (_reportSymbols.ContainsKey(_reader.Name))
                {
                    short symbol = _reportSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:

                            switch (symbol)
                            {
                                // Info and Preferences are existing members of _report that are
                                // filled in place; the remaining codes call loaders that take no
                                // argument.
                                case 2:
                                    LoadInfo(_report.Info);
                                    break;

                                case 3:
                                    LoadPreferences(_report.Preferences);
                                    break;

                                case 4:
                                    LoadAttachments();
                                    break;

                                case 5:
                                    LoadResources();
                                    break;

                                case 6:
                                    LoadColors();
                                    break;

                                case 7:
                                    LoadPens();
                                    break;

                                case 8:
                                    LoadBrushes();
                                    break;

                                case 9:
                                    LoadFonts();
                                    break;

                                case 10:
                                    LoadStyles();
                                    break;

                                case 11:
                                    LoadPatterns();
                                    break;

                                case 12:
                                    LoadBookmarks();
                                    break;

                                // Sections are loaded at whatever position their element has among
                                // the other report children. Nothing here reorders the calls, so
                                // any use a section makes of colors, fonts, styles or patterns
                                // read by the other cases depends on document order.
                                case 13:
                                    LoadSections();
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:

                            // Only the end tag mapped to 1 ends the report; end tags of other
                            // known names are ignored.
                            if (symbol == 1)
                                return;

                            break;
                    }
                }
            }
        }

		#endregion //Methods
	}
	#endregion //Reader
}
