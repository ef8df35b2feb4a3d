/*
 * Reads grid headers, footers and rows, their pattern counterparts, grid patterns, groups, section
 * headers, images and height values from the XML report stream in _reader, writing each onto the
 * report object passed in. Most element loaders read plain attributes first. They then gather
 * margin, border, padding and background values into a local PropertyCollection: from a shorthand
 * attribute, then from dotted attributes, then from child elements. Only after the closing tag do
 * they turn these into objects with the Get helpers. Child nodes are walked with Next() and
 * dispatched through a per-element symbol table, and a loop ends when symbol 1 closes.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// Reads a grid footer element, with the reader positioned on its start tag. Repeat and
		/// Height fall back to the footer's current values when their attributes are absent.
		/// </summary>
		private void LoadGridFooter(IGridFooter footer)
		{
			footer.Repeat = GetAttribute("Repeat", footer.Repeat);
			footer.Height = LoadHeight(footer.Height);

			PropertyCollection properties = new PropertyCollection();

			// With the Default marker the footer gets a fresh VerticalMargins and the shorthand is
			// not parsed. Dotted and child Margins values are still gathered below, and they
			// replace it if GetVerticalMargins returns an object.
			if (ContainsAttribute("Margins", "Default"))
			{
				footer.Margins = new VerticalMargins();
			}
			else
			{ 
				LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			}
			// Dotted Margins attributes are read after the shorthand, so they are written after it
			// into the same collection.
			this.LoadVerticalMargins("Margins", "Margins", properties);


			// An empty element has no children and no end tag, so entering the loop would read
			// past it into the following content.
			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					// If input runs out before the end tag, the method returns at once and the
					// margins gathered so far are never applied.
					if (!Next())
						return;

					// Nodes whose names are not in _gridFooterSymbols are skipped without effect.
					if (_gridFooterSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridFooterSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									// A child Margins element is read with an empty path, so its
									// own unprefixed attributes are used.
									case 2:
										this.LoadVerticalMargins("Margins", "", properties);
										break;
									case 3:
										// Each cell element appends a new cell, so cells end up in
										// document order.
										LoadGridCell(footer.AddCell());
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								// Symbol 1 ends the loop at this footer's end tag.
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins;

			// A null result leaves the margins set earlier, including the Default reset,
			// untouched.
			margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
				footer.Margins = margins;
		}

		/// <summary>
		/// Walks a footer pattern the same way as LoadGridFooter, with four differences: Repeat
		/// defaults to false instead of the current value, no height is read, the Default margin
		/// marker is not recognised, and cell children configure the single footer.Cell instead of
		/// adding cells.
		/// </summary>
		private void LoadGridFooterPattern(GridFooterPattern footer)
		{
			footer.Repeat = GetAttribute("Repeat", false);

			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadVerticalMargins("Margins", "Margins", properties);
			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_gridFooterPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridFooterPatternSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadVerticalMargins("Margins", "", properties);
										break;
									case 3:
										// Repeated cell elements all load into the same Cell
										// object.
										LoadGridCellPattern(footer.Cell);
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins;

			margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
				footer.Margins = margins;
		}

		/// <summary>
		/// Mirrors LoadGridFooter for a grid header: the same attribute defaults, the same Default
		/// margin handling, and one appended cell per cell child.
		/// </summary>
		private void LoadGridHeader(IGridHeader header)
		{
			header.Repeat = GetAttribute("Repeat", header.Repeat);
			header.Height = LoadHeight(header.Height);

			PropertyCollection properties = new PropertyCollection();

			if (ContainsAttribute("Margins", "Default"))
			{
				header.Margins = new VerticalMargins();
			}
			else
			{
				LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			}
			this.LoadVerticalMargins("Margins", "Margins", properties);


			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_gridHeaderSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridHeaderSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadVerticalMargins("Margins", "", properties);
										break;
									case 3:
										LoadGridCell(header.AddCell());
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins;

			margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
				header.Margins = margins;
		}

		/// <summary>
		/// Header counterpart of LoadGridFooterPattern: Repeat defaults to false and every cell
		/// child configures header.Cell.
		/// </summary>
		private void LoadGridHeaderPattern(GridHeaderPattern header)
		{
			header.Repeat = GetAttribute("Repeat", false);

			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadVerticalMargins("Margins", "Margins", properties);
			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_gridHeaderPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridHeaderPatternSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadVerticalMargins("Margins", "", properties);
										break;
									case 3:
										LoadGridCellPattern(header.Cell);
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins;

			margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
				header.Margins = margins;
		}

		/// <summary>
		/// Reads a grid pattern definition and registers it in _gridPatterns under its Id
		/// attribute, which is null when absent.
		/// </summary>
		private void LoadGridPattern()
		{
			string id = GetAttribute("Id", null);
			GridPattern pattern = new GridPattern();

			PropertyCollection properties = new PropertyCollection();

			// Each box property is layered the same way. The shorthand attribute is split into
			// values, the dotted attributes come next, and child elements in the loop add to the
			// same collection.
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);


			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					// Returning here also skips the registration at the end, so a pattern cut off
					// by end of input is never added to _gridPatterns.
					if (!Next())
						return;

					if (_gridPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridPatternSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									// Header, footer, divider, column and row children load into
									// pattern.Header, Footer, Divider, Column and Row rather than
									// adding new objects.
									case 2:
										LoadGridHeaderPattern(pattern.Header);
										break;
									case 3:
										LoadGridFooterPattern(pattern.Footer);
										break;
									case 4:
										LoadGridDividerPattern(pattern.Divider);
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
										LoadGridColumnPattern(pattern.Column);
										break;
									case 10:
										LoadGridRowPattern(pattern.Row);
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			Borders borders;
			Margins margins;
			Paddings paddings;
			Background background;

			borders = GetBorders("Borders", properties);
			margins = GetMargins("Margins", properties);
			paddings = GetPaddings("Paddings", properties);
			background = GetBackground("Background", properties);

			if (borders != null) pattern.Borders = borders;
			if (margins != null) pattern.Margins = margins;
			if (paddings != null) pattern.Paddings = paddings;
			if (background != null) pattern.Background = background;

			// Registration comes last, after borders, margins, paddings and background have been
			// applied to the pattern.
			_gridPatterns.Add(id, pattern);
		}

		/// <summary>
		/// Reads a grid row. Height, KeepSolid and KeepWithNext keep their current values when
		/// absent. Margins follow the same Default and layered rules as the grid header and footer,
		/// and each cell child appends a cell.
		/// </summary>
		private void LoadGridRow(IGridRow row)
		{
			row.Height = LoadHeight(row.Height);
			row.KeepSolid = GetAttribute("KeepSolid", row.KeepSolid);
			row.KeepWithNext = GetAttribute("KeepWithNext", row.KeepWithNext);

			PropertyCollection properties = new PropertyCollection();

			if (ContainsAttribute("Margins", "Default"))
			{
				row.Margins = new VerticalMargins();
			}
			else
			{
				LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			}
			this.LoadVerticalMargins("Margins", "Margins", properties);


			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_gridRowSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridRowSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadVerticalMargins("Margins", "", properties);
										break;
									case 3:
										LoadGridCell(row.AddCell());
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins;

			margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
				row.Margins = margins;
		}

		/// <summary>
		/// Row pattern counterpart: only margins are read from the element itself, and every cell
		/// child configures the shared row.Cell.
		/// </summary>
		private void LoadGridRowPattern(GridRowPattern row)
		{
			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadVerticalMargins("Margins", "Margins", properties);
			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_gridRowPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridRowPatternSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadVerticalMargins("Margins", "", properties);
										break;
									case 3:
										LoadGridCellPattern(row.Cell);
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins;

			margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
				row.Margins = margins;
		}

		/// <summary>
		/// Reads a group and all of its content, recursing for nested groups, with the reader on
		/// the group's start tag.
		/// </summary>
		private void LoadGroup(IGroup group)
		{
			// Layout is parsed case-sensitively and defaults to Vertical when absent. A name that
			// is not a Layout member makes Enum.Parse throw ArgumentException.
			group.Layout = (Layout)Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
			// Width and height keep the group's current values when their attributes are missing.
			group.Width = LoadWidth(group.Width);
			group.Height = LoadHeight(group.Height);
			group.KeepSolid = GetAttribute("KeepSolid", group.KeepSolid);

			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);


			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_groupSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _groupSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									// Symbol 1 is the group's own element name. As a start tag it
									// marks a nested group, which is loaded recursively and
									// consumes its own end tag, so the EndElement case below sees
									// only this group's closing tag.
									case 1:
										LoadGroup(group.AddGroup());
										break;
									case 2:
										this.LoadAlignment("Alignment", "", properties);
										break;
									case 3:
										LoadBorders("Borders", "", properties);
										break;
									case 4:
										this.LoadMargins("Margins", "", properties);
										break;
									case 5:
										this.LoadPaddings("Paddings", "", properties);
										break;
									case 6:
										LoadBackground("Background", "", properties);
										break;
									case 7:
										// The Content attribute is passed to AddQuickText as is,
										// null when absent.
										LoadQuickText(group.AddQuickText(GetAttribute("Content", null)));
										break;
									// Quick images and full images (case 12) are built the same
									// way from the Source, Converter and Compressor attributes. A
									// missing Converter or Compressor gives the RGB and JPEG
									// defaults.
									case 8:
										{
											string source = GetAttribute("Source", null);
											ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
											ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

											Image image = GetImage(source, converter, compressor);
											LoadQuickImage(group.AddQuickImage(image));
											break;
										}
									case 9:
										LoadQuickList(group.AddQuickList());
										break;
									case 10:
										LoadQuickTable(group.AddQuickTable());
										break;
									case 11:
										LoadText(group.AddText());
										break;
									case 12:
										{
											string source = GetAttribute("Source", null);
											ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
											ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

											Image image = GetImage(source, converter, compressor);
											LoadImage(group.AddImage(image));
											break;
										}
									case 13:
										LoadMetafile(group.AddMetafile(GetMetafile(GetAttribute("Source", null))));
										break;
									case 14:
										LoadRule(group.AddRule());
										break;
									case 15:
										LoadGap(group.AddGap());
										break;
									case 16:
										LoadChain(group.AddChain());
										break;
									case 17:
										LoadBand(group.AddBand());
										break;
									case 18:
										LoadTable(group.AddTable());
										break;
									case 19:
										LoadGrid(group.AddGrid());
										break;
									case 20:
										LoadFlow(group.AddFlow());
										break;
									case 21:
										LoadList(group.AddList());
										break;
									case 22:
										LoadTree(group.AddTree());
										break;
									case 23:
										LoadSite(group.AddSite());
										break;
									case 24:
										LoadCanvas(group.AddCanvas());
										break;
									case 25:
										LoadRotator(group.AddRotator());
										break;
									case 26:
										LoadContainer(group.AddContainer(GetAttribute("Name", null)));
										break;
									case 27:
										// The Container attribute must name a key already present
										// in _containers when the condition is read. Fit defaults
										// to false.
										LoadCondition(group.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false)));
										break;
									case 28:
										LoadStretcher(group.AddStretcher());
										break;
									case 29:
										// Dummy and page break elements add an item without
										// reading any attributes or children here.
										group.AddDummy();
										break;
									case 30:
										group.AddPageBreak();
										break;
									case 31:
										LoadTOC(group.AddTOC());
										break;
									case 32:
										LoadIndex(group.AddIndex());
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			ContentAlignment alignment;
			Borders borders;
			Margins margins;
			Paddings paddings;
			Background background;

			// Alignment, borders, margins, paddings and background replace the group's values only
			// when the collected properties produced an object.
			alignment = GetContentAlignment("Alignment", properties);
			borders = GetBorders("Borders", properties);
			margins = GetMargins("Margins", properties);
			paddings = GetPaddings("Paddings", properties);
			background = GetBackground("Background", properties);

			if (alignment != null) group.Alignment = alignment;
			if (borders != null) group.Borders = borders;
			if (margins != null) group.Margins = margins;
			if (paddings != null) group.Paddings = paddings;
			if (background != null) group.Background = background;
		}

		/// <summary>
		/// Reads a section header. Height defaults to 0 rather than the header's current value,
		/// while Repeat keeps its current value when absent.
		/// </summary>
		private void LoadHeader(Section.ISectionHeader header)
		{
			header.Height = GetAttribute("Height", 0.0f);
			header.Repeat = GetAttribute("Repeat", header.Repeat);

			if (!_reader.IsEmptyElement)
			{
				// This loop returns directly at the end tag instead of clearing a flag, because no
				// property assembly follows it.
				while (true)
				{
					if (!Next())
						return;

					if (_headerSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _headerSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									// Positioned items take Left, Top and Angle attributes, each 0
									// when absent.
									case 2:
										LoadText(header.AddText(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 3:
										{
											string source = GetAttribute("Source", null);
											ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
											ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

											Image image = GetImage(source, converter, compressor);
											LoadImage(header.AddImage(image, GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
											break;
										}
									case 4:
										LoadMetafile(header.AddMetafile(GetMetafile(GetAttribute("Source", null)), GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 5:
										LoadRule(header.AddRule(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 6:
										LoadGroup(header.AddGroup(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 7:
										LoadBand(header.AddBand(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 8:
										LoadTable(header.AddTable(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 9:
										LoadGrid(header.AddGrid(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 10:
										LoadFlow(header.AddFlow(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 11:
										LoadList(header.AddList(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 12:
										LoadTree(header.AddTree(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 13:
										LoadSite(header.AddSite(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									case 14:
										// Shapes go into header.Shapes, and no Left, Top or Angle
										// attributes are read for them here.
										LoadLabel(header.Shapes.AddLabel());
										break;
									case 15:
										LoadLine(header.Shapes.AddLine());
										break;
									case 16:
										LoadPolyline(header.Shapes.AddPolyline());
										break;
									case 17:
										LoadPolygon(header.Shapes.AddPolygon());
										break;
									case 18:
										LoadRectangle(header.Shapes.AddRectangle());
										break;
									case 19:
										LoadEllipse(header.Shapes.AddEllipse());
										break;
									case 20:
										LoadArc(header.Shapes.AddArc());
										break;
									case 21:
										LoadPie(header.Shapes.AddPie());
										break;
									case 22:
										LoadPath(header.Shapes.AddPath());
										break;
									case 23:
										LoadCanvas(header.AddCanvas(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									return;
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns the current element's Height attribute, read straight from _reader, into a height
		/// object. It returns defaultValue when the attribute is absent, so callers pass the
		/// current height to keep it. Max and Auto are matched case-sensitively.
		/// </summary>
		private Height LoadHeight(Height defaultValue)
		{
			string value = _reader.GetAttribute("Height");
			if (value != null)
			{
				if (value.Equals("Max"))
				{
					return MaxHeight.Instance;
				}
				else if (value.Equals("Auto"))
				{
					return AutoHeight.Instance;
				}
				else if (value.EndsWith("]"))
				{
					// Bracket form: a percentage before '%', then two point values between '[' and
					// the final ']'. For a 12-character value with '[' at index 4, Substring(5,
					// 12-4-2) takes the 6 characters between the brackets, and Converter.Split
					// must yield at least two parts. A value without '%' makes IndexOf return -1
					// and Substring throw ArgumentOutOfRangeException.
					int index = value.IndexOf('%');
					int eindex = value.IndexOf('[');

					string percentValue = value.Substring(0, index).Trim();
					string pointValue = value.Substring(eindex+1, value.Length - eindex - 2).Trim();

					string[] points = Converter.Split(pointValue);

					return new RelativeHeight(Convert.ToSingle(percentValue, Converter.NumberFormatInfo),
						                         Converter.ToPoints(points[0]), Converter.ToPoints(points[1]));
				}
				else if (value.EndsWith("%"))
				{
					// Plain percentage: '25 %' loses its last character, is trimmed to '25', and
					// is parsed with Converter.NumberFormatInfo to 25.
					value = value.Substring(0, value.Length - 1);
					value = value.Trim();
					return new RelativeHeight(Convert.ToSingle(value, Converter.NumberFormatInfo));
				}
				else
				{
					// Any other text is taken as a length and converted to points by
					// Converter.ToPoints.
					return new FixedHeight(Converter.ToPoints(value));
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Applies one shorthand value list to both the left and the right border, handing the same
		/// values to LoadBorder for each side. Keys are the category followed directly by Left or
		/// Right, with no dot. A null or empty list changes nothing.
		/// </summary>
		private void LoadHorizontalBorders(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0)
				return;

			LoadBorder(category + "Left", properties, values);
			LoadBorder(category + "Right", properties, values);
		}

		/// <summary>
		/// Attribute form of the same, passing path unchanged to LoadBorder for each side.
		/// </summary>
		private void LoadHorizontalBorders(string category, string path, PropertyCollection properties)
		{
			LoadBorder(category + "Left", path, properties);
			LoadBorder(category + "Right", path, properties);
		}

		/// <summary>
		/// Stores left and right margins from a shorthand list under 'category.Left' and
		/// 'category.Right'. One value sets both sides and two values set left then right, while
		/// any other count stores nothing. For example, category Margins with ['5', '8'] stores
		/// Margins.Left as ToPoints('5') and Margins.Right as ToPoints('8').
		/// </summary>
		private static void LoadHorizontalMargins(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0)
				return;

			category += ".";

			switch(values.Length)
			{
				case 1:
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
					break;
				case 2:
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
					break;
			}
		}

		/// <summary>
		/// Reads the sides from attributes. An empty path reads Left and Right on a child element,
		/// and a path of Margins reads Margins.Left and Margins.Right. Only attributes that exist
		/// are stored, so an earlier shorthand value survives for a missing side. Values go through
		/// the float overload of GetAttribute, not Converter.ToPoints.
		/// </summary>
		private void LoadHorizontalMargins(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
				path += ".";

			if (ContainsAttribute(path + "Left"))
				properties.SetValue(category + "Left", GetAttribute(path + "Left", 0.0f));
			if (ContainsAttribute(path + "Right"))
				properties.SetValue(category + "Right", GetAttribute(path + "Right", 0.0f));
		}

		/// <summary>
		/// Applies attributes and layered box properties to an image already created from its
		/// source. TransparentColor is set only when present. Alpha, KeepRatio, width and height
		/// keep their current values when absent.
		/// </summary>
		private void LoadImage(IImage image)
		{
			string transparent = GetAttribute("TransparentColor", null);

			if (transparent != null)
				image.SetTransparentColor(transparent);

			image.Alpha = GetAttribute("Alpha", image.Alpha);
			image.KeepRatio = GetAttribute("KeepRatio", image.KeepRatio);
			image.Width = LoadWidth(image.Width);
			image.Height = LoadHeight(image.Height);

			PropertyCollection properties = new PropertyCollection();

			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);


			// The image's child elements carry only borders, margins, paddings and background, all
			// gathered into the same collection.
			if (!_reader.IsEmptyElement)
			{
				bool read = true;
				while (read)
				{
					if (!Next())
						return;

					if (_imageSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _imageSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case System.Xml.XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadBorders("Borders", "", properties);
										break;
									case 3:
										this.LoadMargins("Margins", "", properties);
										break;
									case 4:
										this.LoadPaddings("Paddings", "", properties);
										break;
									case 5:
										LoadBackground("Background", "", properties);
										break;
								}
								break;
							case System.Xml.XmlNodeType.EndElement:
								if (symbol == 1)
									read = false;
								break;
						}
					}
				}
			}

			Borders borders;
			Margins margins;
			Paddings paddings;
			Background background;

			borders = GetBorders("Borders", properties);
			margins = GetMargins("Margins", properties);
			paddings = GetPaddings("Paddings", properties);
			background = GetBackground("Background", properties);

			if (borders != null) image.Borders = borders;
			if (margins != null) image.Margins = margins;
			if (paddings != null) image.Paddings = paddings;
			if (background != null) image.Background = background;
		}

		/// <summary>
		/// Builds a compressor from a split Compressor attribute, and a missing attribute gives the
		/// shared JPEG compressor. The type name is case-sensitive, and an unknown name makes
		/// Enum.Parse throw. A second JPEG value, as in ['JPEG', '80'], creates a JPEGCompressor
		/// with 80. Flate ignores extra values, and any other enum member falls back to JPEG.
		/// </summary>
		private ImageCompressor LoadImageCompressor(string[] values)
		{
			if (values == null || values.Length == 0)
				return ImageCompressors.JPEG;

			CompressorType type = (CompressorType)Enum.Parse(typeof(CompressorType), values[0], false);

			switch (type)
			{
				case CompressorType.JPEG:
					if (values.Length == 1)
						return ImageCompressors.JPEG;
					else
						return new JPEGCompressor(Convert.ToInt32(values[1]));
				case CompressorType.Flate:
					return ImageCompressors.Flate;
				default:
					return ImageCompressors.JPEG;
			}
		}

		/// <summary>
		/// Builds a colour converter from a split Converter attribute, defaulting to RGB when
		/// absent. For BW, ['BW', '128'] gives a BWImageConverter with 128, and a third value is
		/// parsed with Convert.ToBoolean, which accepts True or False in any case. Four or more
		/// values fall back to RGB, as does any enum member without a case.
		/// </summary>
		private ImageConverter LoadImageConverter(string[] values)
		{
			if (values == null || values.Length == 0)
				return ImageConverters.RGB;

			ConverterType type = (ConverterType)Enum.Parse(typeof(ConverterType), values[0], false);

			switch (type)
			{
				case ConverterType.RGB:
					return ImageConverters.RGB;
				case ConverterType.Grey:
					return ImageConverters.Grey;
				case ConverterType.BW:
					switch (values.Length)
					{
						case 1:
							return ImageConverters.BW;
						case 2:
							return new BWImageConverter(Convert.ToInt32(values[1]));
						case 3:
							return new BWImageConverter(Convert.ToInt32(values[1]), Convert.ToBoolean(values[2]));
						default:
							return ImageConverters.RGB;
					}
				default:
					return ImageConverters.RGB;
			}
		}
	}
}
