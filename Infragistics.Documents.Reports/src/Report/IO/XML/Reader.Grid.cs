/*
 * Reads report layout elements from an XML stream into the report object model: flow and grid
 * patterns, linked fonts, section footers, fragments, gaps, and grid columns, dividers and cells.
 * Most loaders are called while _reader sits on an element's start tag. They first read that tag's
 * attributes, then, unless the element is empty, call Next() repeatedly and dispatch child
 * elements through a per-element symbol table until the end tag with symbol 1 stops the loop. Box
 * styling is gathered into a PropertyCollection keyed as "Category.Field" and is converted and
 * assigned to the target only after the element has been read. Linked fonts and flow patterns are
 * kept in shared dictionaries so that later elements can refer to them by id.
 */
using System;
using System.Xml;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Section;
using Converter = Infragistics.Documents.Reports.Utils.Converter;
using Font = Infragistics.Documents.Reports.Graphics.Font;
using Image = Infragistics.Documents.Reports.Graphics.Image;
using ImageConverter = Infragistics.Documents.Reports.Graphics.ImageConverter;
using ImageCompressor = Infragistics.Documents.Reports.Graphics.ImageCompressor;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	#region Reader
	internal partial class Reader
	{
		#region Load

		#region Patterns

		#region FlowPattern

		/// <summary>
		/// Builds a FlowPattern from the current element and registers it in _flowPatterns under
		/// its Id attribute. Each styling category is read in three layers that all write into the
		/// same collection: the compact attribute split into tokens, then the path form called with
		/// the category as path, then child elements read with an empty path.
		/// </summary>
		private void LoadFlowPattern()
		{
			string id = GetAttribute("Id", null);
			FlowPattern pattern = new FlowPattern();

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

			// An empty element has no children and no end tag, so the loop is skipped. Otherwise
			// the loop runs until this element's closing tag.
			if (!_reader.IsEmptyElement)
			{
				bool looping = true;

				while (looping)
				{
					// If the input ends before the closing tag, the method returns here, so the
					// collected styling is not applied and the pattern is never added to
					// _flowPatterns.
					if (!Next())
					{
						return;
					}

					// Nodes whose names are not in the symbol table are ignored, whatever their
					// node type.
					if (_flowPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _flowPatternSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									// Child elements are read with an empty path, so their
									// unqualified attributes fill the same keys after the tag's
									// own attributes have been read.
									case 2: LoadAlignment("Alignment", "", properties); break;
									case 3: LoadBorders("Borders", "", properties); break;
									case 4: LoadMargins("Margins", "", properties); break;
									case 5: LoadPaddings("Paddings", "", properties); break;
									case 6: LoadBackground("Background", "", properties); break;
									// Column settings go straight to pattern.Column instead of
									// into the property collection.
									case 7: LoadFlowColumnPattern(pattern.Column); break;
								}
								break;
							case XmlNodeType.EndElement:
								// Only the end tag with symbol 1 ends the loop. End tags of other
								// known children are passed over.
								if (symbol == 1)
								{
									looping = false;
								}
								break;
						}
					}
				}
			}

			// The Get methods turn the collected keys into objects. A null result leaves the
			// pattern's existing value untouched.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null)
			{
				pattern.Alignment = alignment;
			}
			if (borders != null)
			{
				pattern.Borders = borders;
			}
			if (margins != null)
			{
				pattern.Margins = margins;
			}
			if (paddings != null)
			{
				pattern.Paddings = paddings;
			}
			if (background != null)
			{
				pattern.Background = background;
			}

			_flowPatterns.Add(id, pattern);
		}

		#endregion FlowPattern

		#endregion Patterns

		#region Font

		/// <summary>
		/// Reads one linked font definition and registers it in _linkedFonts, so that other font
		/// values can point to it as "#id". The Id must be non-empty and not yet registered;
		/// otherwise an ArgumentException is thrown before any font attributes are read.
		/// </summary>
		private void LoadFont()
		{
			string id = GetAttribute("Id", null);
			if (string.IsNullOrEmpty(id) || _linkedFonts.ContainsKey(id))
			{
				throw new ArgumentException("Id");
			}

			PropertyCollection properties = new PropertyCollection();
			// An empty path makes the path form read the element's own attributes (Name, Size,
			// Bold and so on) with no prefix.
			LoadFont("Font", "", properties);

			Font font = GetFont("Font", properties);
			// If GetFont yields null, the id is not registered, and later references to it fall
			// back to being treated as names or are not linked.
			if (font != null)
			{
				_linkedFonts.Add(id, font);
			}
		}

		/// <summary>
		/// Parses the compact form from an already split attribute value, for example the tokens
		/// Arial, 10, Bold, Italic. The first token becomes Font.Name, the second becomes Font.Size
		/// through Converter.ToPoints, and each further token becomes a true flag (here Font.Bold
		/// and Font.Italic). A first token such as "#Title" that names a registered linked font
		/// stores only Font.Id and ignores the rest. An unregistered one falls through and is
		/// stored as the name, "#" included.
		/// </summary>
		private void LoadFont(string category, PropertyCollection properties, string[] values)
		{
			if (values == null)
			{
				return;
			}

			int items = values.Length;
			if (items == 0)
			{
				return;
			}

			// The dot turns the category into a key prefix, so "Font" plus "Name" gives
			// "Font.Name".
			category += ".";

			string name = values[0];
			if (name[0] == '#')
			{
				string linkedFontId = name.Substring(1);
				if (_linkedFonts.ContainsKey(linkedFontId))
				{
					properties.SetValue(category + "Id", linkedFontId);
					return;
				}
			}

			properties.SetValue(category + "Name", name);

			// A lone name leaves the size and flags unset in the collection.
			if (items == 1)
			{
				return;
			}

			properties.SetValue(category + "Size", Converter.ToPoints(values[1]));

			for (int i = 2; i < items; i++)
			{
				properties.SetValue(category + values[i], true);
			}
		}

		/// <summary>
		/// Reads the path-qualified font attributes. Nothing is read when Category.Id is already
		/// set, for example by the compact form, so a link always wins over individual attributes.
		/// </summary>
		private void LoadFont(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (!properties.ContainsKey(category + "Id"))
			{
				// A non-empty path such as "Font" becomes the prefix "Font.", so attributes like
				// Font.Name are read. An empty path reads plain Name.
				if (path.Length > 0)
				{
					path += ".";
				}

				string reference = GetAttribute(path + "Reference", null);
				if (reference != null)
				{
					// The first character of Reference is dropped, mirroring the "#" in the
					// compact form. If the reference is present but its id is not registered, no
					// font attributes are read at all, because they are read only in the else
					// branch.
					string linkedFontId = reference.Substring(1);
					if (_linkedFonts.ContainsKey(linkedFontId))
					{
						properties.SetValue(category + "Id", linkedFontId);
						return;
					}
				}
				else
				{
					// Style tokens are written first. The Bold to SmallCaps attributes below use
					// the current values as their fallbacks, so a token survives unless the
					// matching attribute is given explicitly.
					LoadFontStyle(category, properties, Converter.Split(GetAttribute(path + "Style", null)));
					properties.SetValue(category + "Source", GetAttribute(path + "Source", properties.GetValue(category + "Source", (string)null)));
					// Each property keeps a value already in the collection (for example from the
					// compact form) unless this attribute is present. Without either, the
					// fallbacks are Arial, 12 and false.
					properties.SetValue(category + "Name",GetAttribute(path + "Name",properties.GetValue(category + "Name", "Arial")));
					properties.SetValue(category + "Size",GetAttribute(path + "Size",properties.GetValue(category + "Size", (float)12F)));
					properties.SetValue(category + "Bold",GetAttribute(path + "Bold",properties.GetValue(category + "Bold", false)));
					properties.SetValue(category + "Italic",GetAttribute(path + "Italic",properties.GetValue(category + "Italic", false)));
					properties.SetValue(category + "Strikeout",GetAttribute(path + "Strikeout",properties.GetValue(category + "Strikeout", false)));
					properties.SetValue(category + "DoubleStrikeout",GetAttribute(path + "DoubleStrikeout",properties.GetValue(category + "DoubleStrikeout", false)));
					properties.SetValue(category + "Underline",GetAttribute(path + "Underline",properties.GetValue(category + "Underline", false)));
					properties.SetValue(category + "DoubleUnderline",GetAttribute(path + "DoubleUnderline",properties.GetValue(category + "DoubleUnderline", false)));
					properties.SetValue(category + "Subscript",GetAttribute(path + "Subscript",properties.GetValue(category + "Subscript", false)));
					properties.SetValue(category + "Superscript",GetAttribute(path + "Superscript",properties.GetValue(category + "Superscript", false)));
					properties.SetValue(category + "AllCaps",GetAttribute(path + "AllCaps",properties.GetValue(category + "AllCaps", false)));
					properties.SetValue(category + "SmallCaps",GetAttribute(path + "SmallCaps",properties.GetValue(category + "SmallCaps", false)));
					properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
					// Embed and Subset are written only when their attributes exist. Without them,
					// a key set earlier stays as it is, and otherwise no key is added.
					if (ContainsAttribute(path + "Embed"))
					{
						properties.SetValue(category + "Embed",GetAttribute(path + "Embed",properties.GetValue(category + "Embed", false)));
					}
					if (ContainsAttribute(path + "Subset"))
					{
						properties.SetValue(category + "Subset",GetAttribute(path + "Subset",properties.GetValue(category + "Subset", false)));
					}
				}
			}
		}

		#region Fonts

		/// <summary>
		/// Reads the fonts section, loading each child with symbol 2 as a linked font in document
		/// order. A font can therefore refer by "#id" only to fonts defined before it, since the
		/// lookup in _linkedFonts happens while reading.
		/// </summary>
		private void LoadFonts()
		{
			if (_reader.IsEmptyElement)
			{
				return;
			}

			while (true)
			{
				if (!Next())
				{
					return;
				}

				if (_fontsSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _fontsSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							if (symbol == 2)
							{
								LoadFont();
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

		#endregion Fonts

		/// <summary>
		/// Sets category plus token to true for each token. Callers pass a category that already
		/// ends with a dot, so the token "Bold" becomes "Font.Bold". Null input sets nothing.
		/// </summary>
		private static void LoadFontStyle(string category, PropertyCollection properties, string[] values)
		{
			if (values == null)
			{
				return;
			}

			foreach (string value in values)
			{
				properties.SetValue(category + value, true);
			}
		}

		#endregion Font

		#region Footer

		/// <summary>
		/// Fills a section footer from the current element. Height falls back to 0 when absent,
		/// whereas Repeat keeps the footer's current value. Each child element creates one item on
		/// the footer. Positioned content is placed at its Left, Top and Angle attributes, each 0
		/// when missing, and then passed to its own loader. Shapes are added through footer.Shapes
		/// with no position arguments.
		/// </summary>
		private void LoadFooter(ISectionFooter footer)
		{
			footer.Height = GetAttribute("Height", (float)0);
			footer.Repeat = GetAttribute("Repeat", footer.Repeat);

			if (_reader.IsEmptyElement)
			{
				return;
			}

			while (true)
			{
				if (!Next())
				{
					return;
				}

				if (_footerSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _footerSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2: LoadText(footer.AddText(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 3:
									{
										// The image is built before it is added, from Source plus
										// an optional converter and compressor parsed from their
										// compact attributes.
										string source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image image = GetImage(source, converter, compressor);
										LoadImage(footer.AddImage(image, GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F)));
									}
									break;
								case 4: LoadMetafile(footer.AddMetafile(GetMetafile(GetAttribute("Source", null)), GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 5: LoadRule(footer.AddRule(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 6: LoadGroup(footer.AddGroup(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 7: LoadBand(footer.AddBand(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 8: LoadTable(footer.AddTable(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 9: LoadGrid(footer.AddGrid(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 10: LoadFlow(footer.AddFlow(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 11: LoadList(footer.AddList(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 12: LoadTree(footer.AddTree(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 13: LoadSite(footer.AddSite(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
								case 14: LoadLabel(footer.Shapes.AddLabel()); break;
								case 15: LoadLine(footer.Shapes.AddLine()); break;
								case 16: LoadPolyline(footer.Shapes.AddPolyline()); break;
								case 17: LoadPolygon(footer.Shapes.AddPolygon()); break;
								case 18: LoadRectangle(footer.Shapes.AddRectangle()); break;
								case 19: LoadEllipse(footer.Shapes.AddEllipse()); break;
								case 20: LoadArc(footer.Shapes.AddArc()); break;
								case 21: LoadPie(footer.Shapes.AddPie()); break;
								case 22: LoadPath(footer.Shapes.AddPath()); break;
								case 23: LoadCanvas(footer.AddCanvas(GetAttribute("Left", 0F), GetAttribute("Top", 0F), GetAttribute("Angle", 0F))); break;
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

		#endregion Footer

		#region Fragment

		/// <summary>
		/// Reads a fragment whose children are resource sections (resources, colors, pens, brushes,
		/// fonts, styles, patterns) and the body, each handled by its own loader in document order.
		/// Linked fonts, for example, must come before the elements that refer to them.
		/// </summary>
		private void LoadFragment()
		{
			if (_reader.IsEmptyElement)
			{
				return;
			}

			while (true)
			{
				if (!Next())
				{
					return;
				}

				if (_fragmentSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _fragmentSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadResources();
									break;
								case 3: 
									LoadColors(); 
									break;
								case 4: 
									LoadPens(); 
									break;
								case 5: 
									LoadBrushes(); 
									break;
								case 6: 
									LoadFonts(); 
									break;
								case 7: 
									LoadStyles(); 
									break;
								case 8: 
									LoadPatterns(); 
									break;
								case 9: 
									LoadBody(); 
									break;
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

		#endregion Fragment

		#region Gap

		/// <summary>
		/// Passes the gap's current height to LoadHeight and stores the result.
		/// </summary>
		private void LoadGap(IGap gap)
		{
			gap.Height = LoadHeight(gap.Height);
		}

		#endregion Gap

		#region Grid

		#region GridDividerPattern

		/// <summary>
		/// Fills a grid divider pattern. Inner falls back to false when absent, not to the current
		/// value as in LoadGridDivider. Vertical margins are gathered in the compact, path and
		/// child forms, and a Cell child loads the pattern's cell styling in place.
		/// </summary>
		private void LoadGridDividerPattern(GridDividerPattern divider)
		{
			divider.Inner = GetAttribute("Inner", false);

			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadVerticalMargins("Margins", "Margins", properties);

			if (!_reader.IsEmptyElement)
			{
				bool looping = true;

				while (looping)
				{
					// An early end of input returns before the margins are applied.
					if (!Next())
					{
						return;
					}

					if (_gridDividerPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridDividerPatternSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2: LoadVerticalMargins("Margins", "", properties); break;
									case 3: LoadGridCellPattern(divider.Cell); break;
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

			// Margins are assigned only if some form produced them, so the divider's existing
			// margins otherwise stay.
			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
			{
				divider.Margins = margins;
			}
		}

		#endregion GridDividerPattern

		#region GridCellPattern

		/// <summary>
		/// Uses the same layered reading as the flow pattern, but only for alignment, borders,
		/// paddings and background. Margins are not read here.
		/// </summary>
		private void LoadGridCellPattern(GridCellPattern cell)
		{
			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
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

					if (_gridCellPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridCellPatternSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2: LoadAlignment("Alignment", "", properties); break;
									case 3: LoadBorders("Borders", "", properties); break;
									case 4: LoadPaddings("Paddings", "", properties); break;
									case 5: LoadBackground("Background", "", properties); break;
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

			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null)
			{
				cell.Alignment = alignment;
			}
			if (borders != null)
			{
				cell.Borders = borders;
			}
			if (paddings != null)
			{
				cell.Paddings = paddings;
			}
			if (background != null)
			{
				cell.Background = background;
			}
		}

		#endregion GridCellPattern

		#region Divider

		/// <summary>
		/// Loads a concrete divider. Inner keeps its current value when the attribute is absent,
		/// and the height goes through LoadHeight with the current height passed in.
		/// </summary>
		private void LoadGridDivider(IGridDivider divider)
		{
			divider.Inner = GetAttribute("Inner", divider.Inner);
			divider.Height = LoadHeight(divider.Height);

			PropertyCollection properties = new PropertyCollection();

			// Margins="Default" resets the divider to a new VerticalMargins instead of parsing the
			// compact value. Path and child margins are still read, and because they are applied
			// at the end they can replace the reset.
			if (ContainsAttribute("Margins", "Default"))
			{
				divider.Margins = new VerticalMargins();
			}
			else
			{
				LoadVerticalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			}
			LoadVerticalMargins("Margins", "Margins", properties);

			if (!_reader.IsEmptyElement)
			{
				bool looping = true;

				while (looping)
				{
					if (!Next())
					{
						return;
					}

					if (_gridDividerSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridDividerSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2: LoadVerticalMargins("Margins", "", properties); break;
									// Each Cell child appends a new cell to the divider, which
									// LoadGridCell then fills.
									case 3: LoadGridCell(divider.AddCell()); break;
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

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if (margins != null)
			{
				divider.Margins = margins;
			}
		}

		#endregion Divider

		#region GridCell

		/// <summary>
		/// Loads one grid cell: its spans, height, styling and content. ColSpan and RowSpan keep
		/// the cell's current values when their attributes are absent.
		/// </summary>
		private void LoadGridCell(IGridCell cell)
		{
			cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);
			cell.RowSpan = GetAttribute("RowSpan", cell.RowSpan);
			cell.Height = LoadHeight(cell.Height);

			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			// Here "Default" only suppresses parsing the compact value, so the cell keeps what it
			// already had unless the path or child forms set that category. Unlike the grid's
			// Borders, no new object is assigned. Alignment has no Default check.
			if (!ContainsAttribute("Borders", "Default"))
			{
				LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			}
			if (!ContainsAttribute("Paddings", "Default"))
			{
				LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			}
			if (!ContainsAttribute("Background", "Default"))
			{
				LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			}
			// The path form is read for borders, paddings and background whether or not Default
			// was given.
			LoadBorders("Borders", "Borders", properties);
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

					if (_gridCellSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridCellSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2: LoadAlignment("Alignment", "", properties); break;
									case 3: LoadBorders("Borders", "", properties); break;
									case 4: LoadPaddings("Paddings", "", properties); break;
									case 5: LoadBackground("Background", "", properties); break;
									// Content children are appended to the cell in document order,
									// while the styling children above only update the collection.
									case 6: LoadQuickText(cell.AddQuickText(GetAttribute("Content", null))); break;
									case 7:
										{
											string source = GetAttribute("Source", null);
											ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
											ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
											Image image = GetImage(source, converter, compressor);
											LoadQuickImage(cell.AddQuickImage(image));
										}
										break;
									case 8: LoadQuickList(cell.AddQuickList()); break;
									case 9: LoadQuickTable(cell.AddQuickTable()); break;
									case 10: LoadText(cell.AddText()); break;
									case 11:
										{
											string source = GetAttribute("Source", null);
											ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
											ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
											Image image = GetImage(source, converter, compressor);
											LoadImage(cell.AddImage(image));
										}
										break;
									case 12: LoadMetafile(cell.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
									case 13: LoadRule(cell.AddRule()); break;
									case 14: LoadGap(cell.AddGap()); break;
									case 15: LoadGroup(cell.AddGroup()); break;
									case 16: LoadChain(cell.AddChain()); break;
									case 17: LoadBand(cell.AddBand()); break;
									case 18: LoadTable(cell.AddTable()); break;
									case 19: LoadGrid(cell.AddGrid()); break;
									case 20: LoadFlow(cell.AddFlow()); break;
									case 21: LoadList(cell.AddList()); break;
									case 22: LoadTree(cell.AddTree()); break;
									case 23: LoadSite(cell.AddSite()); break;
									case 24: LoadCanvas(cell.AddCanvas()); break;
									case 25: LoadRotator(cell.AddRotator()); break;
									case 26: LoadContainer(cell.AddContainer(GetAttribute("Name", null))); break;
									// The Container attribute's value must already be a key in
									// _containers when this element is read. The condition is
									// created for that container, with Fit falling back to false.
									case 27: LoadCondition(cell.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false))); break;
									case 28: LoadStretcher(cell.AddStretcher()); break;
									// Dummy and page break elements read no attributes and have no
									// loader.
									case 29: cell.AddDummy(); break;
									case 30: cell.AddPageBreak(); break;
									case 31: LoadTOC(cell.AddTOC()); break;
									case 32: LoadIndex(cell.AddIndex()); break;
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

			// Styling is applied after all content has been added, and only for categories that
			// produced an object.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (alignment != null)
			{
				cell.Alignment = alignment;
			}
			if (borders != null)
			{
				cell.Borders = borders;
			}
			if (paddings != null)
			{
				cell.Paddings = paddings;
			}
			if (background != null)
			{
				cell.Background = background;
			}
		}

		#endregion GridCell

		#region GridColumnPattern

		/// <summary>
		/// Reads only horizontal margins for a column pattern, in the compact, path and child
		/// forms.
		/// </summary>
		private void LoadGridColumnPattern(GridColumnPattern column)
		{
			PropertyCollection properties = new PropertyCollection();

			LoadHorizontalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadHorizontalMargins("Margins", "Margins", properties);

			if (!_reader.IsEmptyElement)
			{
				bool looping = true;

				while (looping)
				{
					if (!Next())
					{
						return;
					}

					if (_gridColumnPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridColumnPatternSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								// The break after the if belongs to the case, so other element
								// symbols are ignored instead of falling through to the end tag
								// handling.
								if (symbol == 2) LoadHorizontalMargins("Margins", "", properties); break;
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

			HorizontalMargins margins = GetHorizontalMargins("Margins", properties);
			if (margins != null)
			{
				column.Margins = margins;
			}
		}

		#endregion GridColumnPattern

		#region Column

		/// <summary>
		/// Loads a column's width (the current width is passed to LoadWidth) and its horizontal
		/// margins. Margins="Default" skips only the compact form and assigns nothing by itself.
		/// </summary>
		private void LoadGridColumn(IGridColumn column)
		{
			column.Width = LoadWidth(column.Width);

			PropertyCollection properties = new PropertyCollection();

			if (!ContainsAttribute("Margins", "Default"))
			{
				LoadHorizontalMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			}
			LoadHorizontalMargins("Margins", "Margins", properties);

			if (!_reader.IsEmptyElement)
			{
				bool looping = true;

				while (looping)
				{
					if (!Next())
					{
						return;
					}

					if (_gridColumnSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridColumnSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								if (symbol == 2) LoadHorizontalMargins("Margins", "", properties); break;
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

			HorizontalMargins margins = GetHorizontalMargins("Margins", properties);
			if (margins != null)
			{
				column.Margins = margins;
			}
		}

		#endregion Column

		#region Grid

		/// <summary>
		/// Loads a grid. A named Pattern is applied first, so every attribute and child read
		/// afterwards can override what the pattern set. A name that is not in _gridPatterns is
		/// silently ignored.
		/// </summary>
		private void LoadGrid(IGrid grid)
		{

			string patternName = GetAttribute("Pattern", null);
			if (patternName != null)
			{
				if (_gridPatterns.ContainsKey(patternName))
				{
					grid.ApplyPattern(_gridPatterns[patternName]);
				}
			}

			grid.Width = LoadWidth(grid.Width);
			grid.Height = LoadHeight(grid.Height);
			// KeepSolid and Stretch keep their current values, possibly set by the pattern, when
			// their attributes are absent.
			grid.KeepSolid = GetAttribute("KeepSolid", grid.KeepSolid);
			grid.Stretch = GetAttribute("Stretch", grid.Stretch);

			PropertyCollection properties = new PropertyCollection();

			// Borders="Default" replaces the borders at once with a new Borders, dropping any
			// borders from the pattern. For the other categories, Default only skips their compact
			// value.
			if (ContainsAttribute("Borders", "Default"))
			{
				grid.Borders = new Borders();
			}
			else
			{
				LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			}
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
						// If the input ends early, the collected grid styling is not applied.
						return;
					}

					if (_gridSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _gridSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									// Header, footer and divider already exist on the grid and are
									// filled in place by their loaders, while columns and rows are
									// appended in document order.
									case 2: LoadGridHeader(grid.Header); break;
									case 3: LoadGridFooter(grid.Footer); break;
									case 4: LoadGridDivider(grid.Divider); break;
									case 5: LoadBorders("Borders", "", properties); break;
									case 6: LoadMargins("Margins", "", properties); break;
									case 7: LoadPaddings("Paddings", "", properties); break;
									case 8: LoadBackground("Background", "", properties); break;
									case 9: LoadGridColumn(grid.AddColumn()); break;
									case 10: LoadGridRow(grid.AddRow()); break;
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

			// The collected styling is applied last, over any pattern values, and only for
			// categories that produced an object.
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (borders != null)
			{
				grid.Borders = borders;
			}
			if (margins != null)
			{
				grid.Margins = margins;
			}
			if (paddings != null)
			{
				grid.Paddings = paddings;
			}
			if (background != null)
			{
				grid.Background = background;
			}
		}

		#endregion Grid

		#endregion Grid
		#endregion Load
	}
	#endregion Reader
}
