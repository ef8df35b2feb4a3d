/*
 * Reads the table-related XML elements into report objects: cells, rows, headers, footers and
 * dividers, plus the pattern versions of these that make up a table pattern. Each loader first
 * reads plain attributes. It then gathers alignment, borders, margins, paddings and background
 * into a fresh PropertyCollection from a shorthand attribute string, from further attributes and
 * from child elements, and turns that collection into objects only once the element is fully read.
 * The child loop advances the shared _reader with Next, looks each node name up in a symbol table
 * for that element, dispatches child elements by key and stops on an end tag with key 1. Row,
 * header, footer and divider loaders hand each cell to LoadTableCell, and LoadTablePattern hands
 * its parts to the pattern loaders before storing the result in _tablePatterns under its Id.
 */
#region Using Directives

using System;
using System.Xml;
using System.Security;

using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Graphics;

using Converter = Infragistics.Documents.Reports.Utils.Converter;

#endregion // Using Directives

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
        #region Private Instance Methods - Table - LoadTableCell(ITableCell)
        /// <summary>
        /// Loads XML into specified <see cref="ITableCell"/>.
        /// </summary>
        /// <param name="cell">An instance of <see cref="ITableCell"/> to load XML into.</param>
        private void LoadTableCell(ITableCell cell)
        {
            // LoadWidth and LoadHeight receive the cell's current size and their results replace
            // it. All attribute reads in this method happen before the loop calls Next, because
            // attributes belong to the node _reader is on. Once Next moves into the children, the
            // cell's own attributes are no longer current.
            cell.Width = this.LoadWidth(cell.Width);
            cell.Height = this.LoadHeight(cell.Height);

            // Collects styling values from attributes and child elements alike. Nothing is
            // assigned to the cell until the whole element has been read, so a child Borders
            // element and a Borders attribute both feed the same entry before any Borders object
            // is built.
            PropertyCollection properties = new PropertyCollection();

            // Alignment is read twice into the key Alignment. The first call parses the Alignment
            // attribute after Converter.Split breaks it into parts, and the second is the overload
            // that takes an attribute name as its second argument. Unlike the four groups below,
            // alignment has no Default check.
            LoadAlignment("Alignment", properties, Converter.Split(this.GetAttribute("Alignment")));
            this.LoadAlignment("Alignment", "Alignment", properties);

            // When ContainsAttribute reports the Default value for Borders, the shorthand string
            // is not parsed at all. Nothing is assigned for it either, so the cell keeps its
            // current borders unless a later call adds borders to the collection.
            if (!this.ContainsAttribute("Borders", "Default"))
                LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders")));

            // Cells take horizontal margins only. Rows, headers, footers and dividers use
            // LoadVerticalMargins instead.
            if (!this.ContainsAttribute("Margins", "Default"))
                LoadHorizontalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));

            if (!this.ContainsAttribute("Paddings", "Default"))
                LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings")));

            if (!this.ContainsAttribute("Background", "Default"))
                LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background")));

            // These four calls run whether or not Default was given, so the checks above skip only
            // the shorthand parse, not the detailed attributes.
            this.LoadBorders("Borders", "Borders", properties);
            this.LoadHorizontalMargins("Margins", "Margins", properties);
            this.LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", "Background", properties);

            // the content of the cell
            if (!_reader.IsEmptyElement)
            {
                // A self-closing cell has no children and no end tag, so the loop is skipped;
                // running it would read past the cell into its following siblings. For example, a
                // self-closing cell with only a Borders attribute skips the loop, and its borders
                // are still applied after it. Inside the loop, read turns false only on an end tag
                // with key 1.
                bool read = true;

                while (read)
                {
                    // If the input ends before the closing tag, the method returns at once. The
                    // gathered alignment, borders, margins, paddings and background are then never
                    // assigned to the cell.
                    if (this.Next() == false)
                        return;

                    // Nodes whose names are not in _tableCellSymbols are ignored, whatever their
                    // node type.
                    if (!_tableCellSymbols.ContainsKey(_reader.Name))
                        continue;

                    // Keys 2 to 6 are style children that feed the collection, and 7 to 33 add
                    // content items to the cell. A start tag with key 1 matches no inner case and
                    // falls through without effect.
                    short key = _tableCellSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch(key)
                            {
                                // Style child elements pass an empty string where the attribute
                                // calls above passed the group name. Their values go into the same
                                // collection under the same key, for example Alignment.
                                case 2:
                                    this.LoadAlignment("Alignment", "", properties);
                                    break;
                                case 3:
                                    this.LoadBorders("Borders", "", properties);
                                    break;
                                case 4:
                                    this.LoadHorizontalMargins("Margins", "", properties);
                                    break;
                                case 5:
                                    this.LoadPaddings("Paddings", "", properties);
                                    break;
                                case 6:
                                    LoadBackground("Background", "", properties);
                                    break;
                                case 7:
                                    // Each content case first adds a new item to the cell and then
                                    // hands it to that item's own loader, which reads the child's
                                    // attributes and content. Items are therefore added in the
                                    // order their elements appear. The nested loader's reading
                                    // decides where this loop resumes.
                                    LoadQuickText(cell.AddQuickText(this.GetAttribute("Content")));
                                    break;
                                case 8:
                                    // Quick images and full images both build the image from the
                                    // Source, Converter and Compressor attributes before the item
                                    // is added. AddQuickImage and AddImage take the finished image
                                    // rather than filling it in later.
                                    string quickImageSource = this.GetAttribute("Source");
                                    ImageConverter quickImageConverter = LoadImageConverter(Converter.Split(this.GetAttribute("Converter")));
                                    ImageCompressor quickImageCompressor = LoadImageCompressor(Converter.Split(this.GetAttribute("Compressor")));

                                    Image quickImage = this.GetImage(quickImageSource, quickImageConverter, quickImageCompressor);
                                    LoadQuickImage(cell.AddQuickImage(quickImage));
                                    break;
                                case 9:
                                    LoadQuickList(cell.AddQuickList());
                                    break; 
                                case 10:
                                    LoadQuickTable(cell.AddQuickTable());
                                    break;
                                case 11:
                                    LoadText(cell.AddText());
                                    break;
                                case 12:
                                    string imageSource = this.GetAttribute("Source");
                                    ImageConverter imageConverter = LoadImageConverter(Converter.Split(this.GetAttribute("Converter")));
                                    ImageCompressor imageCompressor = LoadImageCompressor(Converter.Split(this.GetAttribute("Compressor")));

                                    Image image = this.GetImage(imageSource, imageConverter, imageCompressor);
                                    LoadImage(cell.AddImage(image));
                                    break;
                                case 13:
                                    // Metafiles read only the Source attribute; no converter or
                                    // compressor is parsed for them.
                                    LoadMetafile(cell.AddMetafile(this.GetMetafile(this.GetAttribute("Source"))));
                                    break;
                                case 14:
                                    LoadRule(cell.AddRule());
                                    break;
                                case 15:
                                    LoadGap(cell.AddGap());
                                    break;
                                case 16:
                                    LoadGroup(cell.AddGroup());
                                    break;
                                case 17:
                                    LoadChain(cell.AddChain());
                                    break;
                                case 18:
                                    LoadBand(cell.AddBand());
                                    break;
                                case 19:
                                    LoadTable(cell.AddTable());
                                    break;
                                case 20:
                                    LoadGrid(cell.AddGrid());
                                    break;
                                case 21:
                                    LoadFlow(cell.AddFlow());
                                    break;
                                case 22:
                                    LoadList(cell.AddList());
                                    break;
                                case 23:
                                    LoadTree(cell.AddTree());
                                    break;
                                case 24:
                                    LoadSite(cell.AddSite());
                                    break;
                                case 25:
                                    LoadCanvas(cell.AddCanvas());
                                    break;
                                case 26:
                                    LoadRotator(cell.AddRotator());
                                    break;
                                case 27:
                                    LoadContainer(cell.AddContainer(this.GetAttribute("Name")));
                                    break;
                                case 28:
                                    // The Container attribute is used as the key into _containers,
                                    // and Fit is read with false as its default.
                                    LoadCondition(cell.AddCondition(_containers[this.GetAttribute("Container")], this.GetAttribute("Fit", false)));
                                    break;
                                case 29:
                                    LoadStretcher(cell.AddStretcher());
                                    break;
                                case 30:
                                    // Dummy and page-break elements are added without calling any
                                    // loader, so any attributes or children they carry are not
                                    // read here.
                                    cell.AddDummy();
                                    break;
                                case 31:
                                    cell.AddPageBreak();
                                    break;
                                case 32:
                                    LoadTOC(cell.AddTOC());
                                    break;
                                case 33:
                                    LoadIndex(cell.AddIndex());
                                    break;
                            }
                            break;


                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            // if anything was set that should set at the end, then set it now
            ContentAlignment alignment = GetContentAlignment("Alignment", properties);
            Borders borders = this.GetBorders("Borders", properties);
            HorizontalMargins margins = this.GetHorizontalMargins("Margins", properties);
            Paddings paddings = this.GetPaddings("Paddings", properties);
            Background background = this.GetBackground("Background", properties);

            // Each Get call above builds one object from the gathered entries. A null result
            // leaves the cell's current value in place, which is how a Default or absent group
            // keeps what the cell already had.
            if (alignment != null)
                cell.Alignment = alignment;

            if (borders != null)
                cell.Borders = borders;

            if (margins != null)
                cell.Margins = margins;

            if (paddings != null)
                cell.Paddings = paddings;

            if (background != null)
                cell.Background = background;
        }
        #endregion // LoadTableCell(ITableCell)

        #region Private Instance Methods - Table - LoadTableCellPattern(TableCellPattern)
        /// <summary>
        /// Loads XML into the specified <see cref="TableCellPattern"/>.
        /// </summary>
        /// <param name="cell">An instance of <see cref="TableCellPattern"/> to load XML into.</param>
        private void LoadTableCellPattern(TableCellPattern cell)
        {
            // Unlike LoadTableCell, the pattern version reads no width or height. It also parses
            // every shorthand attribute without a Default check, and it alternates shorthand and
            // detailed reads group by group. All of these still land in one collection.
            PropertyCollection properties = new PropertyCollection();

            LoadAlignment("Alignment", properties, Converter.Split(this.GetAttribute("Alignment")));
            this.LoadAlignment("Alignment", "Alignment", properties);
            LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders")));
            LoadBorders("Borders", "Borders", properties);
            LoadHorizontalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            this.LoadHorizontalMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings")));
            this.LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background")));
            LoadBackground("Background", "Background", properties);

            ContentAlignment contentAlignment;
            Borders borders;
            HorizontalMargins margins;
            Paddings paddings;
            Background background;

            // the content of the cell
            if (!_reader.IsEmptyElement)
            {
                // Same loop shape as in LoadTableCell, but only keys 2 to 6 are dispatched, so a
                // pattern cell can only hold style and never content items.
                bool read = true;

                while (read)
                {
                    // Running out of input here returns without applying anything gathered to the
                    // pattern cell.
                    if (!this.Next())
                        return;

                    if (!_tableCellPatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableCellPatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:
                            switch (key)
                            {
                                case 2:
                                    this.LoadAlignment("Alignment", "", properties);
                                    break;
                                case 3:
                                    this.LoadBorders("Borders", "", properties);
                                    break;
                                case 4:
                                    this.LoadHorizontalMargins("Margins", "", properties);
                                    break;
                                case 5:
                                    this.LoadPaddings("Paddings", "", properties);
                                    break;
                                case 6:
                                    LoadBackground("Background", "", properties);
                                    break;
                            }
                            break;


                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if (key == 1)
                                read = false;
                            break;
                    }
                }
			}

            // if anything was set that should set at the end, then set it now
            contentAlignment = GetContentAlignment("Alignment", properties);
            borders = this.GetBorders("Borders", properties);
            margins = this.GetHorizontalMargins("Margins", properties);
            paddings = this.GetPaddings("Paddings", properties);
            background = this.GetBackground("Background", properties);

            // Only non-null results replace the pattern cell's values. An empty pattern element
            // with no styling attributes changes nothing.
            if (contentAlignment != null)
                cell.Alignment = contentAlignment;

            if (borders != null)
                cell.Borders = borders;

            if (margins != null)
                cell.Margins = margins;

            if (paddings != null)
                cell.Paddings = paddings;

            if (background != null)
                cell.Background = background;
        }
        #endregion // LoadTableCellPattern(TableCellPattern)

        #region Private Instance Methods - Table - LoadTableDivider(ITableDivider)
        /// <summary>
        /// Loads XML into the specified <see cref="ITableDivider"/>.
        /// </summary>
        /// <param name="divider">An instance of <see cref="ITableDivider"/> to load XML into.</param>
        private void LoadTableDivider(ITableDivider divider)
        {
            // The divider's current Inner value is passed as the default, so it stays as it was
            // when the attribute is absent. Height goes through LoadHeight the same way as for
            // cells.
            divider.Inner = GetAttribute("Inner", divider.Inner);
            divider.Height = this.LoadHeight(divider.Height);

            PropertyCollection properties = new PropertyCollection();

            // Unlike cells, Default margins assign a new VerticalMargins right away instead of
            // only skipping the parse. Margins gathered later in the collection still replace that
            // instance after the loop.
            if (this.ContainsAttribute("Margins", "Default"))
                divider.Margins = new VerticalMargins();
            else
                LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));

            // This runs even after Default, so detailed margin attributes can still contribute
            // values that override the fresh instance at the end.
            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the divider
            if (!_reader.IsEmptyElement)
            {
                // Children are Margins elements (key 2), which add to the collection, and Cell
                // elements (key 3). Each Cell element is appended with AddCell and filled by
                // LoadTableCell, whose own loop stops on the cell's closing tag, so this loop then
                // continues with the next sibling.
                bool read = true;

                while (read)
                {
                    // An early end of input returns here and skips the final margins assignment,
                    // leaving any Default instance set above in place.
                    if (this.Next() == false)
                        return;  
                    
                    if (!_tableDividerSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableDividerSymbols[_reader.Name];


                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCell(divider.AddCell());
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            // if anything was added that should be added at the end, then add it now

            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            // Assigned last, so margins gathered from attributes or children win over the Default
            // instance set earlier. A null result keeps whatever divider.Margins already holds.
            if (margins != null)
                divider.Margins = margins;
        }
        #endregion // LoadTableDivider(ITableDivider)

        #region Private Instance Methods - Table - LoadTableDividerPattern(TableDividerPattern)
        /// <summary>
        /// Loads XML into the spedified <see cref="TableDividerPattern"/>.
        /// </summary>
        /// <param name="divider">An instance of <see cref="TableDividerPattern"/> to load XML into.</param>
        private void LoadTableDividerPattern(TableDividerPattern divider)
        {
            // Pattern dividers read Inner with false as the default rather than a current value.
            // Their margins shorthand is parsed without any Default check.
            divider.Inner = GetAttribute("Inner", false);

            PropertyCollection properties = new PropertyCollection();
            LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the divider
            if (!_reader.IsEmptyElement)
            {
                // Key 3 loads into the single divider.Cell pattern rather than adding a cell, so
                // every Cell child is read into that same pattern cell.
                bool read = true;

                while (read)
                {
                    // Leaving here skips the margins assignment below.
                    if (this.Next() == false)
                        return;

                    if (!_tableDividerPatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableDividerPatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCellPattern(divider.Cell);
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }
                }
			}

            // if anything was added that should be added at the end, then add it now
            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            // Non-null margins replace the pattern's; a null result keeps its current ones.
            if (margins != null)
                divider.Margins = margins;
        }
        #endregion // LoadTableDividerPattern(TableDividerPattern)

        #region Private Instance Methods - Table - LoadTableFooter(ITableFooter)
        /// <summary>
        /// Loads XML into the specified <see cref="ITableFooter"/>.
        /// </summary>
        /// <param name="footer">An instance of <see cref="ITableFooter"/> to load XML into.</param>
        private void LoadTableFooter(ITableFooter footer)
        {
            // Repeat keeps the footer's current value when the attribute is absent, and Height
            // goes through LoadHeight as for rows and cells.
            footer.Repeat = GetAttribute("Repeat", footer.Repeat);
            footer.Height = this.LoadHeight(footer.Height);

            PropertyCollection properties = new PropertyCollection();

            // As with dividers, Default margins put a new VerticalMargins on the footer before
            // anything is parsed. A gathered value can still replace it at the end.
            if (this.ContainsAttribute("Margins", "Default"))
                footer.Margins = new VerticalMargins();
            else
                LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            
            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the footer
            if (!_reader.IsEmptyElement)
            {

                // Footers take Margins children, which add to the collection, and Cell children,
                // each appended with AddCell and filled by LoadTableCell in document order.
                bool read = true;

                while (read)
                {
                    // Running out of input returns here, and the footer keeps whichever margins it
                    // had at that point.
                    if (this.Next() == false)
                        return;

                    if (!_tableFooterSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableFooterSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCell(footer.AddCell());
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }
                }
			}

            // Applying this last lets margins from attributes and children replace the Default
            // instance. A null result leaves footer.Margins unchanged.
            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            if (margins != null)
                footer.Margins = margins;
        }
        #endregion // LoadTableFooter(ITableFooter)

        #region Private Instance Methods - Table - LoadTableFooterPattern(TableFooterPattern)
        /// <summary>
        /// Loads XML into the specified <see cref="TableFooterPattern"/>.
        /// </summary>
        /// <param name="footer">An instance of <see cref="TableFooterPattern"/> to load XML into.</param>
        private void LoadTableFooterPattern(TableFooterPattern footer)
        {
            // Pattern footers read Repeat with false as the default rather than a current value.
            footer.Repeat = GetAttribute("Repeat", false);

            PropertyCollection properties = new PropertyCollection();
            LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));            
            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the footer
            if (!_reader.IsEmptyElement)
            {
                // Cell children are not appended here; key 3 reads each one into the single
                // footer.Cell pattern.
                bool read = true;

                while (read)
                {
                    // Leaving early skips the margins assignment after the loop.
                    if (this.Next() == false)
                        return;

                    if (!_tableFooterPatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableFooterPatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCellPattern(footer.Cell);
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            // Only a non-null result replaces the pattern footer's margins.
            if (margins != null)
                footer.Margins = margins;
        }
        #endregion // LoadTableFooterPattern(TableFooterPattern)

        #region Private Instance Methods - Table - LoadTableHeader(ITableHeader)
        /// <summary>
        /// Loads XML into the specified <see cref="ITableHeader"/>.
        /// </summary>
        /// <param name="header">An instance of <see cref="ITableHeader"/> to load XML into.</param>
        private void LoadTableHeader(ITableHeader header)
        {
            // Repeat and Height both start from the header's current values, so absent attributes
            // leave them unchanged.
            header.Repeat = GetAttribute("Repeat", header.Repeat);
            header.Height = this.LoadHeight(header.Height);

            PropertyCollection properties = new PropertyCollection();

            // A Default Margins attribute replaces the header's margins with a new VerticalMargins
            // at once, just as for footers and dividers.
            if (this.ContainsAttribute("Margins", "Default"))
                header.Margins = new VerticalMargins();
            else
                LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));

            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the header
            if (!_reader.IsEmptyElement)
            {
                // Margins children (key 2) add to the collection, and Cell children (key 3) each
                // append a cell with AddCell and read it fully through LoadTableCell.
                bool read = true;

                while (read)
                {
                    // The input ending before the header's end tag returns without the final
                    // margins assignment.
                    if (this.Next() == false)
                        return;

                    if (!_tableHeaderSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableHeaderSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCell(header.AddCell());
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            // Gathered margins override both the original margins and any Default instance; a null
            // result changes nothing.
            if (margins != null)
                header.Margins = margins;
        }
        #endregion // LoadTableHeader(ITableHeader)

        #region Private Instance Methods - Table - LoadTableHeaderPattern(TableHeaderPattern)
        /// <summary>
        /// Loads XML into the specified <see cref="TableHeaderPattern"/>.
        /// </summary>
        /// <param name="header">An instance of <see cref="TableHeaderPattern"/> to load XML into.</param>
        private void LoadTableHeaderPattern(TableHeaderPattern header)
        {
            // Pattern headers read Repeat with false as the default, and their margins shorthand
            // is always parsed.
            header.Repeat = GetAttribute("Repeat",  false);

            PropertyCollection properties = new PropertyCollection();

            LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the header
            if (!_reader.IsEmptyElement)
            {
                // Key 3 reads each Cell child into the single header.Cell pattern, so later Cell
                // children load into the same object rather than adding new cells.
                bool read = true;

                while (read)
                {
                    // Returning here skips the margins assignment below.
                    if (this.Next() == false)
                        return;

                    if (!_tableHeaderPatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableHeaderPatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCellPattern(header.Cell);
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            // Only non-null margins replace the pattern header's.
            if (margins != null)
                header.Margins = margins;
        }
        #endregion // LoadTableHeaderPattern(TableHeaderPattern)

        #region Private Instance Methods - Table - LoadTablePattern()
        /// <summary>
        /// Processes a \TablePattern element.
        /// </summary>
        private void LoadTablePattern()
        {
            // The Id is read while _reader is still on the pattern's start tag, before the loop
            // moves on. The finished pattern is stored under it at the end.
            string id = this.GetAttribute("Id");
            // The pattern is built here and reaches _tablePatterns only after the whole element is
            // read.
            TablePattern tablePattern = new TablePattern();

            // Table patterns use full Margins rather than horizontal or vertical ones, and they
            // have no alignment.
            PropertyCollection properties = new PropertyCollection();
            
            LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders")));
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            this.LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings")));
            this.LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background")));
            LoadBackground("Background",  "Background", properties);

            // the content of the pattern
            if (!_reader.IsEmptyElement)
            {
                // Header, footer, divider and row children (keys 2, 3, 4 and 9) are loaded into
                // the pattern's own part objects. Keys 5 to 8 gather borders, margins, paddings
                // and background into the collection.
                bool read = true;

                while (read)
                {
                    // If the input ends early, the method returns before the Add call, so the
                    // pattern is never stored in _tablePatterns.
                    if (this.Next() == false)
                        return;
                    
                    if (!_tablePatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tablePatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the pattern
                        case XmlNodeType.Element:

                            switch(key)
                            {
                                case 2:
                                    LoadTableHeaderPattern(tablePattern.Header);
                                    break;
                                case 3:
                                    LoadTableFooterPattern(tablePattern.Footer);
                                    break;
                                case 4:
                                    LoadTableDividerPattern(tablePattern.Divider);
                                    break;
                                case 5:
                                    LoadBorders("Borders", "", properties);
                                    break;
                                case 6:
                                    this.LoadMargins("Margins", "", properties);
                                    break;
                                case 7:
                                    this.LoadPaddings("Paddings", "", properties);
                                    break;
                                case 8:
                                    LoadBackground("Background", "", properties);
                                    break;
                                case 9:
                                    LoadTableRowPattern(tablePattern.Row);
                                    break;
                            }
                            break;

                        // we found an end tag in the pattern
                        case XmlNodeType.EndElement:

                            // Only an end tag with key 1 stops the loop; other known end tags fall
                            // through without effect.
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            // The pattern's style objects are built only now, after every part has been read.
            // Non-null results replace the pattern's values.
            Borders borders = this.GetBorders("Borders", properties);
            Margins margins = this.GetMargins("Margins", properties);
            Paddings paddings = this.GetPaddings("Paddings", properties);
            Background background = this.GetBackground("Background", properties);

            if (borders != null)
                tablePattern.Borders = borders;

            if (margins != null)
                tablePattern.Margins = margins;

            if (paddings != null)
                tablePattern.Paddings = paddings;

            if (background != null)
                tablePattern.Background = background;

            // Store the object.
            _tablePatterns.Add(id, tablePattern);
        }
        #endregion // LoadTablePattern()

        #region Private Instance Methods - Table - LoadTableRow(ITableRow)
        /// <summary>
        /// Loads XML into the specified <see cref="ITableRow"/>.
        /// </summary>
        /// <param name="row">An implementation of <see cref="ITableRow"/> to load XML into.</param>
        private void LoadTableRow(ITableRow row)
        {
            // Height, KeepSolid and KeepWithNext each start from the row's current values, so
            // absent attributes leave them unchanged.
            row.Height = this.LoadHeight(row.Height);
            row.KeepSolid = GetAttribute("KeepSolid", row.KeepSolid);
            row.KeepWithNext = GetAttribute("KeepWithNext", row.KeepWithNext);

            PropertyCollection properties = new PropertyCollection();

            // With Default margins nothing is parsed, and unlike headers, footers and dividers no
            // new VerticalMargins is assigned. The row keeps its margins unless later attributes
            // or children add some.
            if (!this.ContainsAttribute("Margins", "Default"))
                LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));

            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the row
            if (!_reader.IsEmptyElement)
            {
                // Margins children (key 2) add to the collection, and Cell children (key 3) are
                // appended with AddCell and filled by LoadTableCell in document order.
                bool read = true;

                while (read)
                {
                    // An early end of input returns without applying the gathered margins to the
                    // row.
                    if (this.Next() == false)
                        return;

                    if (!_tableRowSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableRowSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCell(row.AddCell());
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            // All margin sources, the shorthand, the detailed attributes and the child elements,
            // are combined here. A null result leaves row.Margins as it was.
            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            if (margins != null)
                row.Margins = margins;
        }
        #endregion // LoadTableRow(ITableRow)

        #region Private Instance Methods - Table - LoadTableRowPattern(TableRowPattern)
        /// <summary>
        /// Loads XML into the specified <see cref="TableRowPattern"/>.
        /// </summary>
        /// <param name="row">An instance of <see cref="TableRowPattern"/> to load XML into.</param>
        private void LoadTableRowPattern(TableRowPattern row)
        {
            // Row patterns read no height or keep settings; only margins and the single pattern
            // cell are loaded.
            PropertyCollection properties = new PropertyCollection();
            LoadVerticalMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            this.LoadVerticalMargins("Margins", "Margins", properties);

            // the content of the row
            if (!_reader.IsEmptyElement)
            {
                // Key 3 reads every Cell child into the same row.Cell pattern rather than adding
                // cells.
                bool read = true;

                while (read)
                {
                    // Returning here skips the margins assignment below.
                    if (this.Next() == false)
                        return;

                    if (!_tableRowPatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    short key = _tableRowPatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        // we found an element in the cell
                        case XmlNodeType.Element:

                            switch (key)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", properties);
                                    break;
                                case 3:
                                    LoadTableCellPattern(row.Cell);
                                    break;
                            }
                            break;

                        // we found an end tag in the cell
                        case XmlNodeType.EndElement:

                            // if it's the end tag of a cell, then stop
                            // the loop
                            if(key == 1)
                                read = false;
                            break;
                    }

                }
			}

            VerticalMargins margins = this.GetVerticalMargins("Margins", properties);

            // Only a non-null result replaces the row pattern's margins.
            if (margins != null)
                row.Margins = margins;
        }
        #endregion // LoadTableRowPattern(TableRowPattern)
    }
}
