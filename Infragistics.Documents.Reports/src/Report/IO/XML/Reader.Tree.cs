/*
 * Reads the tree-related parts of a report XML stream into report objects: tree patterns, trees,
 * nodes, captions and TOC levels. It also reads underlined text runs, viewer flags, widths,
 * vertical borders and margins, and section page properties. Each element loader first reads
 * scalar attributes of the current element. It then gathers composite settings such as borders,
 * margins, paddings, background, alignment and lines into a local PropertyCollection. Next it
 * walks child elements through Next() and a per-element symbol table until its own end tag. Only
 * then does it build the composite values and assign the ones that came back non-null, so later
 * sources refine earlier ones before anything is applied.
 */
namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	using System;

	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	
	using Tree;

	using Graphics;

	using Text;

	partial class Reader
	{
		/// <summary>
		/// Must be called with the reader on a TOCLevel start element; consumes through its end tag
		/// and then applies the collected indents to the level.
		/// </summary>
		private void LoadTOCLevel(TOC.ILevel level)
		{
			level.Style = this.LoadStyle(level.Style);
			// The leader name is parsed case-sensitively and falls back to "Dots" when absent; a
			// name that is not a LeaderFormat member makes Enum.Parse throw.
			level.Leader = (LeaderFormat)Enum.Parse(typeof(LeaderFormat), this.GetAttribute("Leader", "Dots"), false);

			#region Indents

			// Indents are gathered from three places in order: the shorthand "Indents" attribute,
			// dotted "Indents.*" attributes, then any Indents child element, so later sources
			// overwrite earlier keys.
			PropertyCollection indentsProperties = new PropertyCollection();

			this.LoadIndents("Indents", indentsProperties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Indents", null)));

			this.LoadIndents("Indents", "Indents", indentsProperties);

			// An empty element has no children and no end tag, so reading on would run into the
			// parent's content.
			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					// Next() returns false only at end of stream; the method then leaves without
					// assigning indents.
					if (!this.Next())
					{
						return;
					}

					// Names outside the table, such as unrelated or nested foreign elements, are
					// skipped; codes 1 and 2 are the TOCLevel and Indents names.
					if (!_tocLevelSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _tocLevelSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								case 2: // Indents
									this.LoadIndents("Indents", "", indentsProperties);
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // TOCLevel
									loop = false;

									break;
							}

							break;
					}
				}
			}

			// A null result means no indent values were collected, and the level keeps whatever
			// indents it already had.
			Infragistics.Documents.Reports.Report.Indents indents = this.GetIndents("Indents", indentsProperties);

			if (indents != null)
			{
				level.Indents = indents;
			}

			#endregion Indents
			
		}
		
		/// <summary>
		/// Reads a Tree element and its nodes into the given tree. A named pattern is applied
		/// first, so every attribute and child read afterwards overrides the pattern's values.
		/// </summary>
		private void LoadTree(ITree tree)
		{
			string patternID = this.GetAttribute("Pattern", null);

			// The pattern must have been read earlier by LoadTreePattern; an unknown or missing id
			// is ignored without error.
			if (patternID != null && this._treePatterns.ContainsKey(patternID))
			{
				tree.ApplyPattern(this._treePatterns[patternID]);
			}

			// LoadWidth and LoadHeight return the passed value when the attribute is absent, so an
			// unset size keeps the pattern's or the tree's own value.
			tree.Width = this.LoadWidth(tree.Width);
			tree.Height = this.LoadHeight(tree.Height);
			tree.KeepSolid = this.GetAttribute("KeepSolid", tree.KeepSolid);

			#region LoadBorders Margins Paddings Background

			PropertyCollection properties = new PropertyCollection();

			// "Default" resets borders to a fresh Borders object and skips the shorthand list;
			// dotted and child border values read below can still replace it.
			if (this.ContainsAttribute("Borders", "Default"))
			{
				tree.Borders = new Borders();
			}
			else
			{
				this.LoadBorders("Borders", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Borders", null)));
			}

			// For margins, paddings and background, "Default" only suppresses the shorthand
			// attribute; nothing is reset, so the current value stays unless later sources supply
			// one.
			if (!this.ContainsAttribute("Margins", "Default"))
			{
				this.LoadMargins("Margins", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Margins", null)));
			}

			if (!this.ContainsAttribute("Paddings", "Default"))
			{
				this.LoadPaddings("Paddings", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Paddings", null)));
			}

			if (!this.ContainsAttribute("Background", "Default"))
			{
				LoadBackground("Background", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Background", null)));
			}

			// Dotted-attribute forms such as "Borders.*" are read after the shorthand so that a
			// specific side wins over the combined list.
			this.LoadBorders("Borders", "Borders", properties);
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);
			
			#endregion LoadBorders Margins Paddings Background

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					if (!this.Next())
					{
						return;
					}

					if (!_treeSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _treeSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								// The root node's content is read recursively; LoadTreeNode
								// consumes through the matching end tag, so this loop never sees
								// the nested node's closing element.
								case 2: // TreeNode
									this.LoadTreeNode(tree.Root);
									break;

								case 3: // TreeBorders
									this.LoadBorders("Borders", "", properties);
									break;

								case 4: // LoadMargins
									this.LoadMargins("Margins", "", properties);
									break;

								case 5: // LoadPaddings
									this.LoadPaddings("Paddings", "", properties);
									break;
								
								case 6: // LoadBackground
									this.LoadBackground("Background", "", properties);
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // Tree
									loop = false;

									break;
							}

							break;
					}
				}
			}

			#region SetBorders Margins Paddings Background

			// Each getter returns null when nothing was collected for its category, leaving the
			// tree's current value in place.
			Borders newBorders = this.GetBorders("Borders", properties);
			Margins newMargins = this.GetMargins("Margins", properties);
			Paddings newPaddings = this.GetPaddings("Paddings", properties);
			Background newBackground = this.GetBackground("Background", properties);

			if (newBorders != null)
			{
				tree.Borders = newBorders;
			}

			if (newMargins != null)
			{
				tree.Margins = newMargins;
			}

			if (newPaddings != null)
			{
				tree.Paddings = newPaddings;
			}

			if (newBackground != null)
			{
				tree.Background = newBackground;
			}

			#endregion SetBorders Margins Paddings Background
		
		}
		
		/// <summary>
		/// Reads a caption element: layout, size, box settings and any number of content children.
		/// Each child element is added to the caption through its Add method and then filled by the
		/// matching loader, so content order follows document order.
		/// </summary>
		private void LoadTreeCaption(ICaption caption)
		{
			// The current layout's name is the fallback, so a caption with no Layout attribute
			// keeps its layout; an unknown name throws.
			caption.Layout = (Layout)Enum.Parse(typeof(Layout), this.GetAttribute("Layout", caption.Layout.ToString()), false);
			caption.Width = this.LoadWidth(caption.Width);
			caption.Height = this.LoadHeight(caption.Height);
			caption.KeepSolid = this.GetAttribute("KeepSolid", caption.KeepSolid);

			#region LoadBorders Margins Paddings Background

			PropertyCollection properties = new PropertyCollection();

			// Alignment follows the same three-stage collection as the box settings: shorthand
			// attribute, dotted attributes, then a child element.
			this.LoadAlignment("Alignment", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Alignment", null)));
			
			this.LoadAlignment("Alignment", "Alignment", properties);
			
			// As in LoadTree, only "Default" borders reset to a new object; "Default" on the other
			// settings just skips their shorthand.
			if (this.ContainsAttribute("Borders", "Default"))
			{
				caption.Borders = new Borders();
			}
			else
			{
				this.LoadBorders("Borders", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Borders", null)));
			}

			if (!this.ContainsAttribute("Margins", "Default"))
			{
				this.LoadMargins("Margins", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Margins", null)));
			}

			if (!this.ContainsAttribute("Paddings", "Default"))
			{
				this.LoadPaddings("Paddings", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Paddings", null)));
			}

			if (!this.ContainsAttribute("Background", "Default"))
			{
				LoadBackground("Background", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Background", null)));
			}

			this.LoadBorders("Borders", "Borders", properties);
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);
			
			#endregion LoadBorders Margins Paddings Background

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					if (!this.Next())
					{
						return;
					}

					if (!_treeCaptionSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _treeCaptionSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								case 2: // TreeCaptionAlignments
									this.LoadAlignment("Alignment", "", properties);
									break;
								
								case 3: // TreeCaptionBorders
									this.LoadBorders("Borders", "", properties);
									break;

								case 4: // TreeCaptionMargins
									this.LoadMargins("Margins", "", properties);
									break;

								case 5: // TreeCaptionPaddings
									this.LoadPaddings("Paddings", "", properties);
									break;

								case 6: // TreeCaptionBackground
									LoadBackground("Background", "", properties);
									break;

								case 7: // QuickText
									// The Content attribute becomes the quick text's initial text
									// before the element's own attributes and children are read.
									LoadQuickText(caption.AddQuickText(this.GetAttribute("Content", null)));
									
									break;

								case 8: // QuickImage
									// Source names the image; Converter and Compressor are
									// optional lists split into parts before being turned into the
									// processing objects passed to GetImage.
									string quickImageFile = this.GetAttribute("Source", null);
								
									ImageConverter quickImageConverter = LoadImageConverter(Infragistics.Documents.Reports.Utils.Converter.Split(this.GetAttribute("Converter", null)));
									ImageCompressor quickImageCompressor = LoadImageCompressor(Infragistics.Documents.Reports.Utils.Converter.Split(this.GetAttribute("Compressor", null)));
								
									Image quickImageImage = this.GetImage(quickImageFile, quickImageConverter, quickImageCompressor);
								
									LoadQuickImage(caption.AddQuickImage(quickImageImage));
									
									break;

								case 9: // QuickList
									LoadQuickList(caption.AddQuickList());
									
									break;

								case 10: // QuickTable
									LoadQuickTable(caption.AddQuickTable());
									
									break;

								case 11: // Text
									LoadText(caption.AddText());
									
									break;

								case 12: // Image
									string imageFile = this.GetAttribute("Source", null);
							
									ImageConverter imageConverter = LoadImageConverter(Infragistics.Documents.Reports.Utils.Converter.Split(this.GetAttribute("Converter", null)));
									ImageCompressor imageCompressor = LoadImageCompressor(Infragistics.Documents.Reports.Utils.Converter.Split(this.GetAttribute("Compressor", null)));
							
									Image image = this.GetImage(imageFile, imageConverter, imageCompressor);
									
									LoadImage(caption.AddImage(image));
									
									break;

								case 13: // Metafile
									// The metafile is resolved from the Source attribute before
									// being added, so the caption holds the loaded metafile
									// object.
									LoadMetafile(caption.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null))));
									
									break;

								case 14: // Rule
									LoadRule(caption.AddRule());
									
									break;

								case 15: // Gap
									LoadGap(caption.AddGap());
									
									break;

								case 16: // Group
									LoadGroup(caption.AddGroup());
									
									break;

								case 17: // Chain
									LoadChain(caption.AddChain());
									
									break;

								case 18: // Band
									LoadBand(caption.AddBand());
									
									break;

								case 19: // Table
									LoadTable(caption.AddTable());
									
									break;

								case 20: // Grid
									LoadGrid(caption.AddGrid());
									
									break;

								case 21: // Flow
									LoadFlow(caption.AddFlow());
									
									break;

								case 22: // List
									LoadList(caption.AddList());
									
									break;

								case 23: // Tree
									// Trees may nest inside captions; the recursive call reads the
									// inner tree fully, including its own nodes and captions.
									this.LoadTree(caption.AddTree());
									
									break;

								case 24: // Site
									LoadSite(caption.AddSite());
									
									break;

								case 25: // Canvas
									LoadCanvas(caption.AddCanvas());
									
									break;

								case 26: // Rotator
									LoadRotator(caption.AddRotator());
									
									break;

								case 27: // Container
									// The Name attribute registers the container, and a later
									// Condition element refers to it by that name.
									LoadContainer(caption.AddContainer(this.GetAttribute("Name", null)));
									
									break;

								case 28: // Condition
									// The Container attribute is looked up in the containers read
									// earlier, so the referenced container must appear before the
									// condition in the document; Fit defaults to false.
									LoadCondition(caption.AddCondition(this._containers[this.GetAttribute("Container", null)]
										, this.GetAttribute("Fit", false)));
									
									break;

								case 29: // Stretcher
									LoadStretcher(caption.AddStretcher());
									
									break;

								case 30: // Dummy
									// Dummy and PageBreak carry no settings of their own, so
									// nothing further is read for them.
									caption.AddDummy();
									
									break;

								case 31: // PageBreak
									caption.AddPageBreak();
									
									break;

								case 32: // TOC
									this.LoadTOC(caption.AddTOC());

									break;

								case 33: // Index
									this.LoadIndex(caption.AddIndex());

									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // TreeCaption
									loop = false;

									break;
							}

							break;
					}
				}
			}

			#region SetAlignment Margins Paddings Background

			// A null alignment means no alignment values were gathered and the caption keeps its
			// current alignment.
			ContentAlignment newAlignment = this.GetContentAlignment("Alignment", properties);
			Borders newBorders = this.GetBorders("Borders", properties);
			Margins newMargins = this.GetMargins("Margins", properties);
			Paddings newPaddings = this.GetPaddings("Paddings", properties);
			Background newBackground = this.GetBackground("Background", properties);

			if (newAlignment != null)
			{
				caption.Alignment = newAlignment;
			}

			if (newBorders != null)
			{
				caption.Borders = newBorders;
			}

			if (newMargins != null)
			{
				caption.Margins = newMargins;
			}

			if (newPaddings != null)
			{
				caption.Paddings = newPaddings;
			}

			if (newBackground != null)
			{
				caption.Background = newBackground;
			}

			#endregion SetAlignment Margins Paddings Background
		
		}
		
		/// <summary>
		/// Reads the caption part of a node pattern. Unlike LoadTreeCaption it accepts only layout
		/// and box settings, with no content children, and defaults Layout to "Vertical" rather
		/// than to the caption's current value.
		/// </summary>
		private void LoadTreeCaptionPattern(TreeCaptionPattern caption)
		{
			caption.Layout = (Layout)Enum.Parse(typeof(Layout), this.GetAttribute("Layout", "Vertical"), false);

			#region LoadBorders Margins Paddings Background

			PropertyCollection properties = new PropertyCollection();

			this.LoadAlignment("Alignment", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Alignment", null)));
			
			this.LoadAlignment("Alignment", "Alignment", properties);
			
			// A pattern has no "Default" handling: shorthand and dotted attributes are always read
			// for each setting.
			this.LoadBorders("Borders", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Borders", null)));

			this.LoadBorders("Borders", "Borders", properties);

			this.LoadMargins("Margins", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Margins", null)));
			
			this.LoadMargins("Margins", "Margins", properties);

			this.LoadPaddings("Paddings", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Paddings", null)));
			
			this.LoadPaddings("Paddings", "Paddings", properties);

			LoadBackground("Background", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Background", null)));
			
			LoadBackground("Background", "Background", properties);
			
			#endregion LoadBorders Margins Paddings Background

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					if (!this.Next())
					{
						return;
					}

					// This table maps the same element codes as the caption table for codes 1 to
					// 6; other names are skipped.
					if (!_treeCaptionPatternSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _treeCaptionPatternSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								case 2: // TreeCaptionAlignments
									this.LoadAlignment("Alignment", "", properties);
									break;
								
								case 3: // TreeCaptionBorders
									this.LoadBorders("Borders", "", properties);
									break;

								case 4: // TreeCaptionMargins
									this.LoadMargins("Margins", "", properties);
									break;

								case 5: // TreeCaptionPaddings
									this.LoadPaddings("Paddings", "", properties);
									break;

								case 6: // TreeCaptionBackground
									LoadBackground("Background", "", properties);
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // TreeCaption
									loop = false;

									break;
							}

							break;
					}
				}
			}

			#region SetAlignment Margins Paddings Background

			ContentAlignment newAlignment = this.GetContentAlignment("Alignment", properties);
			Borders newBorders = this.GetBorders("Borders", properties);
			Margins newMargins = this.GetMargins("Margins", properties);
			Paddings newPaddings = this.GetPaddings("Paddings", properties);
			Background newBackground = this.GetBackground("Background", properties);

			if (newAlignment != null)
			{
				caption.Alignment = newAlignment;
			}

			if (newBorders != null)
			{
				caption.Borders = newBorders;
			}

			if (newMargins != null)
			{
				caption.Margins = newMargins;
			}

			if (newPaddings != null)
			{
				caption.Paddings = newPaddings;
			}

			if (newBackground != null)
			{
				caption.Background = newBackground;
			}

			#endregion SetAlignment Margins Paddings Background
		
		}

		/// <summary>
		/// Tree lines are stored as a pen, so both forms delegate to the pen loaders with the
		/// "Lines" category; GetTreeLines later turns the collected pen values into a Lines object.
		/// </summary>
		private void LoadTreeLines(string category, PropertyCollection properties, string[] values)
		{
			LoadPen(category, properties, values);
		}

		private void LoadTreeLines(string category, string path, PropertyCollection properties)
		{
			LoadPen(category, path, properties);
		}
		
		/// <summary>
		/// Reads one TreeNode element with its caption, line settings and child nodes. Indent,
		/// Interval and KeepSolid keep their current values when absent.
		/// </summary>
		private void LoadTreeNode(INode node)
		{
			node.Indent = this.GetAttribute("Indent", node.Indent);
			node.Interval = this.GetAttribute("Interval", node.Interval);
			node.KeepSolid = this.GetAttribute("KeepSolid", node.KeepSolid);

			#region LoadLines

			PropertyCollection properties = new PropertyCollection();

			// "Default" replaces the lines with a new Lines object instead of reading the
			// shorthand list; dotted and child line values can still override it.
			if (this.ContainsAttribute("Lines", "Default"))
			{
				node.Lines = new Lines();
			}
			else
			{
				this.LoadTreeLines("Lines", properties
					, Infragistics.Documents.Reports.Utils.Converter.Split(
					this.GetAttribute("Lines", null)));
			}

			this.LoadTreeLines("Lines", "Lines", properties);
			
			#endregion LoadLines

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					if (!this.Next())
					{
						return;
					}

					if (!_treeNodeSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _treeNodeSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								// Code 1 appears both as a start and an end tag. A start tag is a
								// child node and recurses; the recursion consumes the child's end
								// tag, so an end tag with code 1 seen here closes this node.
								case 1: // TreeNode
									this.LoadTreeNode(node.AddNode());
									break;

								case 2: // TreeCaption
									// The caption already exists on the node and is filled in
									// place rather than added.
									this.LoadTreeCaption(node.Caption);
									break;

								case 3: // TreeLines
									this.LoadTreeLines("Lines", "", properties);
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // TreeNode
									loop = false;

									break;
							}

							break;
					}
				}
			}

			#region SetLines

			// A null result keeps the node's current lines.
			Lines newLines = this.GetTreeLines("Lines", properties);

			if (newLines != null)
			{
				node.Lines = newLines;
			}

			#endregion SetLines
		}

		/// <summary>
		/// Reads the node part of a tree pattern. Indent and Interval fall back to fixed defaults
		/// of 10 and 5, not to the node's current values, and lines are always read from shorthand
		/// then dotted attributes.
		/// </summary>
		private void LoadTreeNodePattern(TreeNodePattern node)
		{
			node.Indent = this.GetAttribute("Indent", 10.0f);
			node.Interval = this.GetAttribute("Interval", 5.0f);

			#region LoadLines

			PropertyCollection properties = new PropertyCollection();

			this.LoadTreeLines("Lines", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Lines", null)));

			this.LoadTreeLines("Lines", "Lines", properties);

			#endregion LoadLines

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					if (!this.Next())
					{
						return;
					}

					if (!_treeNodePatternSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _treeNodePatternSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								case 2: // TreeCaption
									// The pattern caption is read with the pattern loader, which
									// ignores content children.
									LoadTreeCaptionPattern(node.Caption);
									break;

								case 3: // TreeLines
									this.LoadTreeLines("Lines", "", properties);
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // TreeNode
									loop = false;
									
									break;
							}

							break;
					}
				}
			}

			#region SetLines

			Lines newLines = this.GetTreeLines("Lines", properties);

			if (newLines != null)
			{
				node.Lines = newLines;
			}

			#endregion SetLines
		}

		/// <summary>
		/// Reads a TreePattern element into a new pattern and stores it under its Id attribute.
		/// Trees read later can then refer to that id through their Pattern attribute.
		/// </summary>
		private void LoadTreePattern()
		{
			string id = this.GetAttribute("Id", null);
			
			// The pattern starts from a fresh object, so any setting not given in the element
			// keeps TreePattern's own defaults.
			TreePattern pattern = new TreePattern();

			#region LoadBorders Margins Paddings Background

			PropertyCollection properties = new PropertyCollection();

			this.LoadBorders("Borders", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Borders", null)));

			this.LoadBorders("Borders", "Borders", properties);

			this.LoadMargins("Margins", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Margins", null)));
			
			this.LoadMargins("Margins", "Margins", properties);

			this.LoadPaddings("Paddings", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Paddings", null)));
			
			this.LoadPaddings("Paddings", "Paddings", properties);

			LoadBackground("Background", properties
				, Infragistics.Documents.Reports.Utils.Converter.Split(
				this.GetAttribute("Background", null)));
			
			LoadBackground("Background", "Background", properties);
			
			#endregion LoadBorders Margins Paddings Background

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;

				while (loop)
				{
					if (!this.Next())
					{
						return;
					}

					if (!_treePatternSymbols.ContainsKey(_reader.Name))
					{
						continue;
					}

					short element = _treePatternSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (element)
							{
								case 2: // TreeBorders
									this.LoadBorders("Borders", "", properties);
									break;

								case 3: // LoadMargins
									this.LoadMargins("Margins", "", properties);
									break;

								case 4: // LoadPaddings
									this.LoadPaddings("Paddings", "", properties);
									break;
								
								case 5: // LoadBackground
									this.LoadBackground("Background", "", properties);
									break;
								
								case 6: // TreeNode
									// The pattern holds one node template; a second TreeNode child
									// is read into the same object and overwrites it.
									LoadTreeNodePattern(pattern.Node);
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (element)
							{
								case 1: // TreePattern
									loop = false;
									
									break;
							}

							break;
					}
				}
			}

			#region SetBorders Margins Paddings Background

			Borders newBorders = this.GetBorders("Borders", properties);
			Margins newMargins = this.GetMargins("Margins", properties);
			Paddings newPaddings = this.GetPaddings("Paddings", properties);
			Background newBackground = this.GetBackground("Background", properties);

			if (newBorders != null)
			{
				pattern.Borders = newBorders;
			}

			if (newMargins != null)
			{
				pattern.Margins = newMargins;
			}

			if (newPaddings != null)
			{
				pattern.Paddings = newPaddings;
			}

			if (newBackground != null)
			{
				pattern.Background = newBackground;
			}

			#endregion SetBorders Margins Paddings Background
			
			// The pattern is registered only after its end tag is reached; a Tree that names it
			// before this point will not find it.
			this._treePatterns.Add(id, pattern);
		}
		
		/// <summary>
		/// Reads mixed text and markup inside an UnderlinedText element, appending each text run to
		/// the text object. The run style is rebuilt with the same font name, size and brush plus
		/// the Underline flag, and nested Bold, Italic, caps and injector elements receive this
		/// style, so their effects add to the underline.
		/// </summary>
		private void LoadUnderlinedText(IText text, Style style, Hyperlink hyperlink)
		{
			Font font = style.Font;
			Brush brush = style.Brush;
			
			style = GetStyle(GetFont(
				font.Name
				, font.Size
				, font.Style | FontStyle.Underline
				, null), brush);
			
			if (_reader.IsEmptyElement)
			{
				return;
			}
			
			// Unlike the Next()-based loops, this loop reads every node type, because text and
			// whitespace nodes carry the content.
			while (true)
			{
				if (_reader.EOF)
				{
					break;
				}

				_reader.Read();
				
				short element;
				
				switch (_reader.NodeType)
				{
					case XmlNodeType.Element:
						if (_underlinedTextSymbols.ContainsKey(_reader.Name))
						{
							element = _underlinedTextSymbols[_reader.Name];
						
							switch (element)
							{
								case 2: // Bold
									LoadBoldText(text, style, hyperlink);
						
									break;

								case 3: // Italic
									LoadItalicText(text, style, hyperlink);
									
									break;

								case 4: // AllCaps
									LoadAllCapsText(text, style, hyperlink);
									
									break;

								case 5: // SmallCaps
									LoadSmallCapsText(text, style, hyperlink);
									
									break;

								case 6: // Injector
									LoadTextInjector(text, style, hyperlink);
									
									break;
							}

							// After a known child has been read to its end, the loop continues
							// with the next node; unknown start elements are ignored, but any text
							// inside them is still added.
							continue;
						}

						break;

					case XmlNodeType.Attribute:
						break;

					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
						// Plain whitespace is added as content so spaces between nested runs
						// survive, while significant whitespace below is dropped.
						text.AddContent(_reader.Value, style, hyperlink);

						break;

					case XmlNodeType.SignificantWhitespace:
						break;
						
					case XmlNodeType.EndElement:
						if (_underlinedTextSymbols.ContainsKey(_reader.Name))
						{
							// Only the UnderlinedText end tag stops reading; end tags of other
							// elements, including unknown ones, are passed over.
							if (_underlinedTextSymbols[_reader.Name] == 1) // UnderlinedText
							{
								return;
							}
						}
						
						break;
				}
			}
		}

		/// <summary>
		/// Applies one shorthand border list to both the top and the bottom border. The key for
		/// each border is built by appending "Top" or "Bottom" directly to the category.
		/// </summary>
		private void LoadVerticalBorders(string category, PropertyCollection properties, string[] values)
		{
			// A missing or empty list leaves the properties untouched, so absent attributes do not
			// clear earlier values.
			if (values == null || values.Length == 0)
			{
				return;
			}
			
			this.LoadBorder(category + "Top", properties, values);
			this.LoadBorder(category + "Bottom", properties, values);
		}

		private void LoadVerticalBorders(string category, string path, PropertyCollection properties)
		{
			this.LoadBorder(category + "Top", path, properties);
			this.LoadBorder(category + "Bottom", path, properties);
		}

		/// <summary>
		/// Expands a margin list into Top and Bottom keys under "category.": one value sets both,
		/// two values set top then bottom. For example "5 10" stores ToPoints("5") as Top and
		/// ToPoints("10") as Bottom. Lists of three or more values match neither case and set
		/// nothing.
		/// </summary>
		private static void LoadVerticalMargins(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0)
			{
				return;
			}
			
			category += ".";

			switch (values.Length)
			{
				case 1:
					properties.SetValue(category + "Top", Infragistics.Documents.Reports.Utils.Converter.ToPoints(values[0]));
					properties.SetValue(category + "Bottom", Infragistics.Documents.Reports.Utils.Converter.ToPoints(values[0]));

					break;

				case 2:
					properties.SetValue(category + "Top", Infragistics.Documents.Reports.Utils.Converter.ToPoints(values[0]));
					properties.SetValue(category + "Bottom", Infragistics.Documents.Reports.Utils.Converter.ToPoints(values[1]));

					break;
			}
		}

		/// <summary>
		/// Reads separate Top and Bottom attributes. With path "Margins" the attributes are
		/// "Margins.Top" and "Margins.Bottom" on the current element; with an empty path they are
		/// "Top" and "Bottom", as on a child element. Only attributes that are present are stored,
		/// so the 0 fallback is never used for a missing one.
		/// </summary>
		private void LoadVerticalMargins(string category, string path, PropertyCollection properties)
		{
			category += ".";

			if (path.Length > 0)
			{
				path += ".";
			}

			if (this.ContainsAttribute(path + "Top"))
			{
				properties.SetValue(category + "Top", this.GetAttribute(path + "Top", 0.0f));
			}

			if (this.ContainsAttribute(path + "Bottom"))
			{
				properties.SetValue(category + "Bottom", this.GetAttribute(path + "Bottom", 0.0f));
			}
		}
		
		/// <summary>
		/// Copies each PDF viewer flag from its attribute, keeping the viewer's current value when
		/// the attribute is absent.
		/// </summary>
		private void LoadViewer(Infragistics.Documents.Reports.Report.Preferences.PDF.IViewer viewer)
		{
			viewer.HideToolbar = this.GetAttribute("HideToolbar", viewer.HideToolbar);
			viewer.HideMenubar = this.GetAttribute("HideMenubar", viewer.HideMenubar);
			viewer.HideWindowUI = this.GetAttribute("HideWindowUI", viewer.HideWindowUI);
			viewer.FitWindow = this.GetAttribute("FitWindow", viewer.FitWindow);
			viewer.CenterWindow = this.GetAttribute("CenterWindow", viewer.CenterWindow);
		}

		/// <summary>
		/// Parses the Width attribute into a width object, or returns the given default when the
		/// attribute is absent. Accepted forms are the exact words "Auto" and "Max"
		/// (case-sensitive), a percentage with an expander in brackets, a plain percentage, or a
		/// fixed length converted by ToPoints.
		/// </summary>
		private Width LoadWidth(Width defaultValue)
		{
			string value = this._reader.GetAttribute("Width");
			
			if (value != null)
			{
				if (value.Equals("Auto"))
				{
					return AutoWidth.Instance;
				}
				
				if (value.Equals("Max"))
				{
					return MaxWidth.Instance;
				}
				
				// This check precedes the "%" check because the bracketed form ends with "]", not
				// "%". For "50% [10 20]", relative is "50" and expander is "10 20", giving
				// RelativeWidth(50, ToPoints("10"), ToPoints("20")). The form needs a "%" before
				// the bracket and at least two values inside it; without them Substring or the
				// array index throws.
				if (value.EndsWith("]"))
				{
					int percent = value.IndexOf('%');
					int bracket = value.IndexOf('[');
					
					string relative = value.Substring(0, percent).Trim();

					// The length subtracts the opening bracket's position plus one and one more
					// for the closing bracket, leaving only the text between them.
					string expander = value.Substring(bracket + 1, value.Length - bracket - 1 - 1).Trim();
					string[] expanderSplit = Infragistics.Documents.Reports.Utils.Converter.Split(expander);
					
					return new RelativeWidth(Convert.ToSingle(relative, Infragistics.Documents.Reports.Utils.Converter.NumberFormatInfo), Infragistics.Documents.Reports.Utils.Converter.ToPoints(expanderSplit[0]), Infragistics.Documents.Reports.Utils.Converter.ToPoints(expanderSplit[1]));
				}
				
				if (value.EndsWith("%"))
				{
					// "75 %" is trimmed to "75" and parsed with the converter's number format, so
					// the decimal separator does not depend on the current culture.
					value = value.Substring(0, value.Length - 1);
					value = value.Trim();
					
					return new RelativeWidth(Convert.ToSingle(value, Infragistics.Documents.Reports.Utils.Converter.NumberFormatInfo));
				}
				
				return new FixedWidth(Infragistics.Documents.Reports.Utils.Converter.ToPoints(value));
			}
			
			return defaultValue;
		}
		
		/// <summary>
		/// Advances the reader to the next start or end tag, skipping text, comments and other node
		/// types. Returns false once the end of the stream is reached; every element loop above
		/// relies on it to stop.
		/// </summary>
		private bool Next()
		{
			while (!this._reader.EOF)
			{
				this._reader.Read();
				
				if (this._reader.NodeType == XmlNodeType.Element || this._reader.NodeType == XmlNodeType.EndElement)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Stores X and Y under "category." keys while keeping any value already present; x and y
		/// act only as fallbacks for missing keys. For example, if "Pos.X" is already 3, calling
		/// with x = 0 leaves it at 3.
		/// </summary>
		private static void SetPoint(string category, PropertyCollection properties, float x, float y)
		{
			category += ".";

			properties.SetValue(category + "X", properties.GetValue(category + "X", x));
			properties.SetValue(category + "Y", properties.GetValue(category + "Y", y));
		}

		/// <summary>
		/// Builds each page-level setting of a section from its category in the collected
		/// properties and assigns only those that came back non-null. The "PageSpacings" category
		/// supplies the section's page margins.
		/// </summary>
		private void UpdateProperties(Infragistics.Documents.Reports.Report.Section.ISection section, PropertyCollection properties)
		{
			PageSize newPageSize = this.GetPageSize("PageSize", properties);
			ContentAlignment newPageAlignment = this.GetContentAlignment("PageAlignment", properties);
			Borders newPageBorders = this.GetBorders("PageBorders", properties);
			Margins newPageMargins = this.GetMargins("PageSpacings", properties);
			Paddings newPagePaddings = this.GetPaddings("PagePaddings", properties);
			Background newPageBackground = this.GetBackground("PageBackground", properties);

			if (newPageSize != null)
			{
				section.PageSize = newPageSize;
			}

			if (newPageAlignment != null)
			{
				section.PageAlignment = newPageAlignment;
			}

			if (newPageBorders != null)
			{
				section.PageBorders = newPageBorders;
			}

			if (newPageMargins != null)
			{
				section.PageMargins = newPageMargins;
			}

			if (newPagePaddings != null)
			{
				section.PagePaddings = newPagePaddings;
			}

			if (newPageBackground != null)
			{
				section.PageBackground = newPageBackground;
			}
		}
	}
}
