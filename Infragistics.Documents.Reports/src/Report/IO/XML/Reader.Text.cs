/*
 * Reads the text-related elements of an XML report definition into report objects. These are
 * paragraphs (IText), inline runs, links, bodies, text patterns, tab stops, first letters, line
 * numbering and table of contents levels. Each loader reads the current element's attributes
 * first. If the element is not empty, it then advances the shared _reader through the child nodes,
 * mapping each element name through a symbol dictionary to a short code, and returns when it meets
 * an end tag whose name maps to 1. Box properties are gathered in a PropertyCollection from a
 * compact attribute, dotted attributes and child elements, in that order, and are turned into
 * objects and applied only at the end. Inline loaders pass the style and an optional hyperlink
 * down, so nested runs inherit them.
 */
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	#region Reader

	internal partial class Reader
	{
		/// <summary>
		/// Order matters here. The named pattern is applied first, so the style, scalar attributes
		/// and box properties read afterwards override whatever the pattern set. Content is parsed
		/// only after all attributes, because reading child nodes moves _reader off the element and
		/// its attributes are then no longer available.
		/// </summary>
		private void LoadText(IText text)
		{
			//pattern
			string pattern = GetAttribute("Pattern", null);
			// A Pattern id that was never registered by LoadTextPattern is ignored without error,
			// and the text keeps its own settings.
			if (pattern != null && _textPatterns.ContainsKey(pattern))
				text.ApplyPattern(_textPatterns[pattern]);

			//style
			Style style = LoadStyle(text.StyleResolved);
			// One collection serves first the Font/Brush parsing and then the box properties,
			// which is why it is cleared in between.
			PropertyCollection properties = new PropertyCollection();
			// Whichever of Font or Brush is missing keeps the resolved style's value. For example,
			// if only Font is given, the new style pairs the parsed font with the existing brush.
			if (ContainsAttribute("Font") || ContainsAttribute("Brush"))
			{
				Font f = style.Font;
				Brush b = style.Brush;

				if (ContainsAttribute("Font"))
				{
					LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
					f = GetFont("Font", properties);
				}
				if (ContainsAttribute("Brush"))
				{
					LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
					b = GetBrush("Brush", properties);
				}

				style = GetStyle(f, b);
			}
			// Clearing drops the Font and Brush keys, so only box-property keys remain when the
			// Get* calls run at the end.
			properties.Clear();

			//set properties
			text.Style = style;
			// The current heading's name is the fallback, so an absent attribute keeps it. A name
			// that is not a TextHeading member makes Enum.Parse throw ArgumentException.
			text.Heading = (TextHeading) System.Enum.Parse(
				typeof (TextHeading), GetAttribute("Heading", text.Heading.ToString()));
			text.Caption = GetAttribute("Caption", text.Caption);
			text.Interval = GetAttribute("Interval", text.Interval);
			text.Width = LoadWidth(text.Width);
			text.Height = LoadHeight(text.Height);
			text.KeepSolid = GetAttribute("KeepSolid", text.KeepSolid);

			// The literal value "Default" means "do not parse". Alignment, indents, tabs, margins,
			// paddings and background then keep their current values, but Borders is actually
			// reset to a new Borders object.
			if (!ContainsAttribute("Alignment", "Default"))
				LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));

			if (!ContainsAttribute("Indents", "Default"))
				LoadTextIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));

			if (!ContainsAttribute("Tabs", "Default"))
				LoadTextTabs("Tabs", properties, Converter.Split(GetAttribute("Tabs", null)));

			if (ContainsAttribute("Borders", "Default"))
				text.Borders = new Borders();
			else
				LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));

			if (!ContainsAttribute("Margins", "Default"))
				LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));

			if (!ContainsAttribute("Paddings", "Default"))
				LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));

			if (!ContainsAttribute("Background", "Default"))
				LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));

			//check in element
            LoadAlignment("Alignment", "Alignment", properties);
            LoadTextIndents("Indents", "Indents", properties);
            LoadTextTabs("Tabs", "Tabs", properties);
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", "Background", properties);

			//content
			if (!_reader.IsEmptyElement)
			{
				// All whitespace is kept so that spaces between inline child elements survive as
				// content. The mode is set back to None after the loop, including when the loop
				// stops on EOF.
				_reader.WhitespaceHandling = WhitespaceHandling.All;
				// body turns true once a body element has been read. From then on, direct text and
				// inline elements are ignored, and only property, line-numbering and first-letter
				// elements still take effect.
				bool body = false;
				bool go = true;

				while (go)
				{
					if (_reader.EOF)
						break;

					_reader.Read();
					switch (_reader.NodeType)
					{
						// Direct text is added with the paragraph's style and no hyperlink.
						case XmlNodeType.Text:
						case XmlNodeType.Whitespace:
							if (!body)
							    text.AddContent(_reader.Value, style, null);
							break;
						case XmlNodeType.Element:
							// An element name not in the table is not skipped as a whole. The loop
							// keeps reading into it, so its inner text nodes still become content.
							if (_textSymbols.ContainsKey(_reader.Name))
							{
								short symbol = _textSymbols[_reader.Name];
								switch (symbol)
								{
									// Codes 2 to 8 pass an empty path, so the attributes are read
									// from the child element itself (for example Left rather than
									// Indents.Left).
									case 2: LoadAlignment("Alignment", "", properties); break;
									case 3: LoadTextIndents("Indents", "", properties); break;
									case 4: LoadTextTabs("Tabs", "", properties); break;
									case 5: LoadBorders("Borders", "", properties); break;
									case 6: LoadMargins("Margins", "", properties); break;
									case 7: LoadPaddings("Paddings", "", properties); break;
									case 8: LoadBackground("Background", "", properties); break;
									// Each of these replaces the object held by the text, so a
									// second occurrence overwrites the first.
									case 9: text.LineNumbering = LoadTextLineNumbering(); break;
									case 10: text.FirstLetter = LoadTextFirstLetter(); break;
									case 11:
										if (!body)
										{
											// Clear discards any content added before the body, so
											// the body's content is all the text keeps.
											body = !body;
											text.Clear();
											LoadTextBody(text);
										}
										break;
									case 12:
										if (!body)
                                            LoadTextLink(text, style); 
                                        break;
									case 13: 
										if (!body) 
                                            LoadTextBlock(text, style, null);
										break;
									case 14: 
										if (!body) 
                                            LoadTextMergeCode(text, style, null); 
                                        break; 
									case 15: 
										if (!body)
                                            LoadTextDateTime(text, style, null); 
                                        break; 
									case 16: 
										if (!body) 
                                            LoadTextPageNumber(text, style, null); 
                                        break; 
									case 17: 
										if (!body) 
                                            LoadTextLeader(text, style, null); 
                                        break; 
									case 18: 
										if (!body) 
                                            LoadTextTarget(text); 
                                        break; 
									case 19: 
										if (!body) 
                                            LoadTextImage(text, null); 
                                        break; 
									case 20: 
										if (!body)
                                            LoadBoldText(text, style, null); 
                                        break; 
									case 21: 
										if (!body) 
                                            LoadItalicText(text, style, null); 
                                        break; 
									case 22: 
										if (!body) 
                                            LoadUnderlinedText(text, style, null); 
                                        break; 
									case 23: 
										if (!body) 
                                            LoadAllCapsText(text, style, null); 
                                        break; 
									case 24: 
										if (!body) 
                                            LoadSmallCapsText(text, style, null); 
                                        break; 
									case 25: 
										if (!body) 
                                            LoadTextInjector(text, style, null);
 										break;
								}
							}
							break;
						case XmlNodeType.EndElement:
							// Only the text element's own end tag ends the loop. End tags of
							// nested runs are consumed by the loaders that handle them.
							if (_textSymbols.ContainsKey(_reader.Name) && _textSymbols[_reader.Name] == 1)
								go = false;
							break;

						// These node types, like any other unlisted type, are passed over.
						case XmlNodeType.Attribute:
						case XmlNodeType.SignificantWhitespace:
							break;
					}
				}
				_reader.WhitespaceHandling = WhitespaceHandling.None;
			}

			//read properties and apply
			TextAlignment alignment = GetTextAlignment("Alignment", properties);
			Infragistics.Documents.Reports.Report.Text.Indents indents = GetTextIndents("Indents", properties);
			Tabs tabs = GetTextTabs("Tabs", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);

			if (alignment != null)
				text.Alignment = alignment;

			if (indents != null)
				text.Indents = indents;

			if (tabs != null)
				text.Tabs = tabs;

			if (borders != null)
                text.Borders = borders;

			if (margins != null)
				text.Margins = margins;

			if (paddings != null)
                text.Paddings = paddings;

			if (background != null)
				text.Background = background;
		}

		/// <summary>
		/// Reads one inline run. Its style is this element's style attributes layered on the
		/// incoming style. Text nodes get that style and the caller's hyperlink, and nested runs
		/// receive the same style and hyperlink so they inherit both. An empty element adds no
		/// content.
		/// </summary>
		private void LoadTextBlock(IText text, Style style, Hyperlink hyperlink)
		{
			style = LoadStyle(style);

			// Same Font/Brush layering as in LoadText, but with its own collection because no box
			// properties follow.
			if (ContainsAttribute("Font") || ContainsAttribute("Brush"))
			{
				Font f = style.Font;
				Brush b = style.Brush;

				PropertyCollection properties = new PropertyCollection();
				if (ContainsAttribute("Font"))
				{
					LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
					f = GetFont("Font", properties);
				}
				if (ContainsAttribute("Brush"))
				{
					LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
					b = GetBrush("Brush", properties);
				}

				style = GetStyle(f, b);
			}

			// A self-closing element has no child nodes, so reading on would consume the parent's
			// nodes.
			if (_reader.IsEmptyElement)
				return;

			while (true)
			{
				if (_reader.EOF)
					return;

				_reader.Read();
				switch (_reader.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
                        text.AddContent(_reader.Value, style, hyperlink);
						break;
					case XmlNodeType.Element:
						// Unlike LoadText, there is no body guard and no property elements here. A
						// nested link (code 8) gets the style but starts its own hyperlink instead
						// of using the current one.
						if (_textBlockSymbols.ContainsKey(_reader.Name))
						{
							short symbol = _textBlockSymbols[_reader.Name];
							switch (symbol)
							{
                                case 2:
                                    LoadTextMergeCode(text, style, hyperlink);
                                    break;
								case 3:
                                    LoadTextDateTime(text, style, hyperlink);
                                    break;
								case 4:
                                    LoadTextPageNumber(text, style, hyperlink);
                                    break;
								case 5:
                                    LoadTextLeader(text, style, hyperlink);
                                    break;
								case 6:
                                    LoadTextTarget(text);
                                    break;
								case 7:
                                    LoadTextImage(text, hyperlink);
                                    break;
								case 8:
                                    LoadTextLink(text, style);
                                    break;
								case 9:
                                    LoadBoldText(text, style, hyperlink);
                                    break;
								case 10:
                                    LoadItalicText(text, style, hyperlink);
                                    break;
								case 11:
                                    LoadUnderlinedText(text, style, hyperlink);
                                    break;
								case 12:
                                    LoadAllCapsText(text, style, hyperlink);
                                    break;
								case 13:
                                    LoadSmallCapsText(text, style, hyperlink);
                                    break;
								case 14:
                                    LoadTextInjector(text, style, hyperlink);
                                    break;
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (_textBlockSymbols.ContainsKey(_reader.Name) && _textBlockSymbols[_reader.Name] == 1)
							return;
						break;
				}
			}
		}

		/// <summary>
		/// Fills the text after LoadText has cleared it. The body element has no style attributes
		/// of its own, so every run starts from text.StyleResolved.
		/// </summary>
		private void LoadTextBody(IText text)
		{
			if (_reader.IsEmptyElement)
				return;

			while (true)
			{
				if (_reader.EOF)
					return;

				_reader.Read();
				switch (_reader.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
					    text.AddContent(_reader.Value, text.StyleResolved, null);
						break;
					case XmlNodeType.Element:
						if (_textBodySymbols.ContainsKey(_reader.Name))
						{
							short symbol = _textBodySymbols[_reader.Name];
							switch (symbol)
							{
								case 2: LoadTextLink(text, text.StyleResolved); break;
								case 3: LoadTextBlock(text, text.StyleResolved, null); break;
								case 4: LoadTextMergeCode(text, text.StyleResolved, null); break;
								case 5: LoadTextDateTime(text, text.StyleResolved, null); break;
								case 6: LoadTextPageNumber(text, text.StyleResolved, null); break;
								case 7: LoadTextLeader(text, text.StyleResolved, null); break;
								case 8: LoadTextTarget(text); break;
								case 9: LoadTextImage(text, null); break;
								case 10: LoadBoldText(text, text.StyleResolved, null); break;
								case 11: LoadItalicText(text, text.StyleResolved, null); break;
								case 12: LoadUnderlinedText(text, text.StyleResolved, null); break;
								case 13: LoadAllCapsText(text, text.StyleResolved, null); break;
								case 14: LoadSmallCapsText(text, text.StyleResolved, null); break;
								case 15: LoadTextInjector(text, text.StyleResolved, null); break;
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (_textBodySymbols.ContainsKey(_reader.Name) && _textBodySymbols[_reader.Name] == 1)
							return;
						break;
				}
			}
		}

		/// <summary>
		/// Format is passed as null when the attribute is absent. Only attributes are read here,
		/// because a date/time field has no content of its own.
		/// </summary>
		private void LoadTextDateTime(IText text, Style style, Hyperlink hyperlink)
		{
			string format = GetAttribute("Format", null);
			style = LoadStyle(style);

			text.AddDateTime(format, style, hyperlink);
		}

		/// <summary>
		/// Builds a new FirstLetter from its style attributes and from indents given compactly, as
		/// dotted attributes, or as an Indents child element (code 2). It uses the general indents
		/// loaders, not the text-indent ones.
		/// </summary>
		private FirstLetter LoadTextFirstLetter()
		{
            FirstLetter firstLetter = new FirstLetter();
			firstLetter.Style = LoadStyle(firstLetter.Style);

			PropertyCollection properties = new PropertyCollection();
			LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			LoadIndents("Indents", "Indents", properties);

			if (!_reader.IsEmptyElement)
			{
				bool go = true;
				while (go)
				{
					// A false result from Next returns the object at once, without the indents
					// collected so far.
					if (!Next())
						return firstLetter;

					if (_textFirstLetterSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _textFirstLetterSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								if (symbol == 2)
									LoadIndents("Indents", "", properties);
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									go = false;
								break;
						}
					}
				}
			}

			// Indents stay at the FirstLetter defaults when none were given anywhere.
			Indents indents = GetIndents("Indents", properties);
			if (indents != null)
				firstLetter.Indents = indents;

			return firstLetter;
		}

		/// <summary>
		/// Adds an inline image. Width and Height default to the image's pixel size converted to
		/// points, so an element without them shows the image at its natural size. Alignment
		/// defaults to Bottom, and unknown names make Enum.Parse throw. Indents may be null when
		/// none are given.
		/// </summary>
		private void LoadTextImage(IText text, Hyperlink hyperlink)
		{
			string source = GetAttribute("Source", null);
			ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
			ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

			Image image = GetImage(source, converter, compressor);

			float w = GetAttribute("Width", Converter.PixelsToPoints(image.Width));
			float h = GetAttribute("Height", Converter.PixelsToPoints(image.Height));

			PropertyCollection properties = new PropertyCollection();
			LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			LoadIndents("Indents", "Indents", properties);

			Indents indents = GetIndents("Indents", properties);
			ImageAlignment alignment = (ImageAlignment) System.Enum.Parse(
				typeof (ImageAlignment), GetAttribute("Alignment", "Bottom"));
			text.AddContent(image, new Size(w, h), indents, alignment, hyperlink);
		}

		/// <summary>
		/// Handles the compact form. One value sets First, Left and Right alike. Two values set
		/// Left and Right and leave First untouched. Three values set First, Left and Right in
		/// order. For example, "10 20" gives Left = ToPoints("10") and Right = ToPoints("20"). Four
		/// or more values are ignored.
		/// </summary>
		private static void LoadTextIndents(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0)
				return;

			category += ".";
			switch (values.Length)
			{
				case 1:
					properties.SetValue(category + "First", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
					break;
				case 2:
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
					break;
				case 3:
					properties.SetValue(category + "First", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Left", Converter.ToPoints(values[1]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[2]));
					break;
			}
		}

		/// <summary>
		/// With path "Indents", this reads Indents.First, Indents.Left and Indents.Right from the
		/// parent element. With an empty path, it reads First, Left and Right from an Indents child
		/// element. A missing attribute leaves its key unset, so earlier values survive.
		/// </summary>
		private void LoadTextIndents(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
				path += ".";

			if (ContainsAttribute(path + "First"))
				properties.SetValue(category + "First", GetAttribute(path + "First", 0f));
			if (ContainsAttribute(path + "Left"))
				properties.SetValue(category + "Left", GetAttribute(path + "Left", 0f));
			if (ContainsAttribute(path + "Right"))
				properties.SetValue(category + "Right", GetAttribute(path + "Right", 0f));
		}

		/// <summary>
		/// Content is delegated to the report's callback by name. With no callback registered, the
		/// element adds nothing.
		/// </summary>
		private void LoadTextInjector(IText text, Style style, Hyperlink hyperlink)
		{
			string name = GetAttribute("Name", null);
			
			if (_report.Callback != null)
				_report.Callback.OnInjector(name, text, style, hyperlink);
		}

		/// <summary>
		/// The leader format defaults to Dots, and unknown names make Enum.Parse throw.
		/// </summary>
		private void LoadTextLeader(IText text, Style style, Hyperlink hyperlink)
		{
			LeaderFormat format = (LeaderFormat) System.Enum.Parse(typeof(LeaderFormat), 
				GetAttribute("Format", "Dots")); 
			style = LoadStyle(style);

			text.AddLeader(format, style, hyperlink);
		}
	
		/// <summary>
		/// Starts from a new object's defaults and overrides only the attributes present. Child
		/// nodes are not read.
		/// </summary>
		private TextLineNumbering LoadTextLineNumbering()
		{
            TextLineNumbering textLineNumbering = new TextLineNumbering();
			textLineNumbering.Style = LoadStyle(textLineNumbering.Style);

			textLineNumbering.First = GetAttribute("First", textLineNumbering.First);
			textLineNumbering.OffsetX = GetAttribute("OffsetX", textLineNumbering.OffsetX);
			textLineNumbering.OffsetY = GetAttribute("OffsetY", textLineNumbering.OffsetY);

			return textLineNumbering;
		}

		/// <summary>
		/// Every run inside the link carries the Hyperlink built from Reference, including runs of
		/// nested blocks, images and fields. The link table has no code for a nested link.
		/// </summary>
		private void LoadTextLink(IText text, Style style)
		{
			Hyperlink link = new Hyperlink(GetAttribute("Reference", null));
			style = LoadStyle(style);

			// The hyperlink is created and the style loaded even for an empty element, but nothing
			// is added in that case.
			if (_reader.IsEmptyElement)
				return;

			while (true)
			{
				if (_reader.EOF)
					return;

				_reader.Read();
				switch (_reader.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
						text.AddContent(_reader.Value, style, link);
						break;
					case XmlNodeType.Element:
						if (_textLinkSymbols.ContainsKey(_reader.Name))
						{
							short symbol = _textLinkSymbols[_reader.Name];
							switch (symbol)
							{
								case 2: LoadTextBlock(text, style, link); break;
								case 3: LoadTextMergeCode(text, style, link); break;
								case 4: LoadTextDateTime(text, style, link); break;
								case 5: LoadTextPageNumber(text, style, link); break;
								case 6: LoadTextLeader(text, style, link); break;
								case 7: LoadTextTarget(text); break;
								case 8: LoadTextImage(text, link); break;
								case 9: LoadBoldText(text, style, link); break;
								case 10: LoadItalicText(text, style, link); break;
								case 11: LoadUnderlinedText(text, style, link); break;
								case 12: LoadAllCapsText(text, style, link); break;
								case 13: LoadSmallCapsText(text, style, link); break;
								case 14: LoadTextInjector(text, style, link); break;
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (_textLinkSymbols.ContainsKey(_reader.Name) && _textLinkSymbols[_reader.Name] == 1)
							return;
						break;
				}
			}
		}
	
		/// <summary>
		/// The merge code is added by Name, which is null when the attribute is absent.
		/// </summary>
		private void LoadTextMergeCode(IText text, Style style, Hyperlink hyperlink)
		{
			string name = GetAttribute("Name", null);
			style = LoadStyle(style);

			text.AddMergeCode(name, style, hyperlink);
		}

		/// <summary>
		/// The page number format defaults to Decimal, and unknown names make Enum.Parse throw.
		/// </summary>
		private void LoadTextPageNumber(IText text, Style style, Hyperlink hyperlink)
		{
			PageNumberFormat format = (PageNumberFormat) System.Enum.Parse(typeof(PageNumberFormat),
				GetAttribute("Format", "Decimal")); 
			style = LoadStyle(style);

			text.AddPageNumber(format, style, hyperlink);
		}
		
		/// <summary>
		/// Builds a reusable TextPattern with the same three-source property pipeline as LoadText,
		/// but without the "Default" shortcut and without content. Heading defaults to Normal and
		/// Interval to 0. The result is stored in _textPatterns under its Id so that LoadText can
		/// apply it later.
		/// </summary>
		private void LoadTextPattern()
		{
			string id = GetAttribute("Id", null);

            TextPattern textPattern = new TextPattern();
			textPattern.Style = LoadStyle(textPattern.Style);
			textPattern.Heading = (TextHeading) System.Enum.Parse(typeof (TextHeading), 
				GetAttribute("Heading", "Normal")); 
			textPattern.Interval = GetAttribute("Interval", (float) 0.0);

			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);

			LoadTextIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			LoadTextIndents("Indents", "Indents", properties);

			LoadTextTabs("Tabs", properties, Converter.Split(GetAttribute("Tabs", null)));
			LoadTextTabs("Tabs", "Tabs", properties);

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
				bool go = true;
				while (go)
				{
					// If Next returns false before the closing tag, the method returns and the
					// pattern is not registered.
					if (!Next())
						return;

					if (_textPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _textPatternSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2: LoadAlignment("Alignment", "", properties); break;
									case 3: LoadTextIndents("Indents", "", properties); break;
									case 4: LoadTextTabs("Tabs", "", properties); break;
									case 5: LoadBorders("Borders", "", properties); break;
									case 6: LoadMargins("Margins", "", properties); break;
									case 7: LoadPaddings("Paddings", "", properties); break;
									case 8: LoadBackground("Background", "", properties); break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									go = false;
								break;
						}
					}
				}
			}

			//read properties and apply
			TextAlignment alignment = GetTextAlignment("Alignment", properties);
			Infragistics.Documents.Reports.Report.Text.Indents indents = GetTextIndents("Indents", properties);
			Tabs tabs = GetTextTabs("Tabs", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);

			if (alignment != null)
				textPattern.Alignment = alignment;

			if (indents != null)
				textPattern.Indents = indents;

			if (tabs != null)
				textPattern.Tabs = tabs;

			if (borders != null)
				textPattern.Borders = borders;

			if (margins != null)
				textPattern.Margins = margins;

			if (paddings != null)
				textPattern.Paddings = paddings;

			if (background != null)
				textPattern.Background = background;

			// Registration happens last, so a pattern is never visible half-built.
			_textPatterns.Add(id, textPattern);
		}
	
		/// <summary>
		/// Appends one tab stop. Offset defaults to 35 and the leader to Spaces.
		/// </summary>
		private void LoadTextTab(Tabs tabs)
		{
			float offset = GetAttribute("Offset", 35f);
			LeaderFormat leader = (LeaderFormat) System.Enum.Parse(typeof (LeaderFormat),
			                                                       GetAttribute("Leader", "Spaces"));

			tabs.AddTab(offset, leader);
		}

		/// <summary>
		/// Handles the compact form: the first value is the default tab offset and the optional
		/// second is its leader name. For example, "20 Dots" sets Default.Offset = ToPoints("20")
		/// and Leader = Dots. An existing Tabs object in the collection is reused, so later sources
		/// modify the same object.
		/// </summary>
		private static void LoadTextTabs(string category, PropertyCollection properties, string[] values)
		{
			if (values == null)
				return;

			int len = values.Length;
			if (len == 0)
				return;

			Tabs tabs = (Tabs) properties.GetValue(category, (object)null);
			if (tabs == null)
				tabs = new Tabs();
			// The object is stored before being changed. Because it is a reference, the changes
			// below are still seen by GetTextTabs.
			properties.SetValue(category, tabs);

			tabs.Default.Offset = Converter.ToPoints(values[0]);

			if (len == 1)
				return;

			tabs.Default.Leader = (LeaderFormat) System.Enum.Parse(
				typeof (LeaderFormat), values[1]);
		}

		/// <summary>
		/// Handles the dotted and child-element forms. With a non-empty path (attributes on the
		/// parent), Tabs is stored only if Offset or Leader is present. With an empty path (a Tabs
		/// child element), it is always stored, and each child tab element (code 2) is appended
		/// through LoadTextTab.
		/// </summary>
		private void LoadTextTabs(string category, string path, PropertyCollection properties)
		{
			if (path.Length > 0)
				path += ".";

			Tabs tabs = (Tabs) properties.GetValue(category, (object)null);
			if (tabs == null)
				tabs = new Tabs();

			if (ContainsAttribute(path + "Offset"))
			{
				tabs.Default.Offset = GetAttribute(path + "Offset", tabs.Default.Offset);
				properties.SetValue(category, tabs);
			}
			if (ContainsAttribute(path + "Leader"))
			{
				tabs.Default.Leader = (LeaderFormat) System.Enum.Parse(
					typeof (LeaderFormat), GetAttribute(path + "Leader", tabs.Default.Leader.ToString()));
				properties.SetValue(category, tabs);
			}
			if (path.Length == 0)
			{
				properties.SetValue(category, tabs);
				if (!_reader.IsEmptyElement)
				{
					while (true)
					{
						if (!Next())
							return;

						if (_textTabsSymbols.ContainsKey(_reader.Name))
						{
							short symbol = _textTabsSymbols[_reader.Name];
							switch (_reader.NodeType)
							{
								case XmlNodeType.Element:
									if (symbol == 2)
										LoadTextTab(tabs);
									break;
								case XmlNodeType.EndElement:
									if (symbol == 1)
										return;
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Name and Caption are passed as null when absent.
		/// </summary>
		private void LoadTextTarget(IText text)
		{
			string name = GetAttribute("Name", null);
			string caption = GetAttribute("Caption", null);
			text.AddTarget(name, caption);
		}

		/// <summary>
		/// Each child element with code 2 adds a new level through AddLevel and fills it. Other
		/// elements are ignored, and the loop ends at the TOC's own end tag or when Next returns
		/// false.
		/// </summary>
		private void LoadTOC(ITOC toc)
		{
			if (_reader.IsEmptyElement)
				return;

			while (true)
			{
				if (!Next())
					return;

				if (_tocSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _tocSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							if (symbol == 2)
								LoadTOCLevel(toc.AddLevel());
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}
	}

	#endregion
}
