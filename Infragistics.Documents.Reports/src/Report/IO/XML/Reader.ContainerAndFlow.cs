/*
 * Reads the XML elements for containers, flows, flow columns and column patterns, decorations,
 * ellipses, PDF encryptors and corners, building the matching report objects as it moves forward
 * through the document. Each Load method fills an object its parent has already created with an
 * Add call. It reads that object's attributes, then, unless the element is self-closing, loops
 * over the following nodes until the end tag whose symbol is 1 in its table, passing each
 * recognised child element to another Load method, often recursively. Box styling is gathered in a
 * local PropertyCollection from a shorthand attribute, dotted attributes and child elements, then
 * built into Alignment, Borders, Margins, Paddings and Background objects at the end and assigned
 * only when non-null. Containers are registered by name in the shared _containers map, which
 * Condition elements look up, and flows can start from a pattern in _flowPatterns.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Shapes;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	/// <summary>
	/// Provides a forward-only, read-only access to a stream of report data. 
	/// Contains methods that process an XML-document that defines a report.
	/// </summary>
	internal partial class Reader
	{
		/// <summary>
		/// Fills a container its parent has already created and named: registers it, notifies the
		/// report callback, reads size and box styling, loads child content recursively, then
		/// applies the gathered styling. The reader must be positioned on the Container element
		/// itself.
		/// </summary>
		private void LoadContainer(IContainer container)
		{
			// Registration comes before the children are loaded, so a Condition later in the
			// document, even one inside this container, can name it. With duplicate names the
			// first container loaded keeps the entry and later ones are not registered.
			if (!_containers.ContainsKey(container.Name))
			{
				_containers.Add(container.Name, container);
			}

			// The callback sees the container before any size, styling or children have been read
			// from the XML.
			if (_report.Callback != null)
			{
				_report.Callback.OnContainer(container);
			}

			// The current width and height are passed in, and whatever LoadWidth and LoadHeight
			// return replaces them.
			container.Width  = LoadWidth (container.Width );
			container.Height = LoadHeight(container.Height);

			// Styling is collected here first and touches the container only through the Get calls
			// after the loop, so its sources can be read in any mix before anything is assigned.
			PropertyCollection properties = new PropertyCollection();

			// Each category is read as its shorthand attribute, split into values, and then as
			// dotted attributes under the same name. Child elements come last, in the loop, so for
			// any key that more than one source writes, the last source read writes last.
			LoadAlignment("Alignment",              properties, Converter.Split(GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders  ("Borders",   properties, Converter.Split(GetAttribute("Borders",   null)));
			LoadBorders  ("Borders",   "Borders",   properties);
			LoadMargins  ("Margins",   properties, Converter.Split(GetAttribute("Margins",   null)));
			this.LoadMargins  ("Margins",   "Margins",   properties);
			LoadPaddings ("Paddings",  properties, Converter.Split(GetAttribute("Paddings",  null)));
			this.LoadPaddings ("Paddings",  "Paddings",  properties);
			LoadBackground("Background",properties, Converter.Split(GetAttribute("Background",null)));
			LoadBackground("Background","Background",properties);

            // A self-closing Container has no end tag, so the loop is skipped; running it would
            // carry on past this element looking for one.
            if (!_reader.IsEmptyElement)
            {
                bool loop = true;
                while (loop)
                {
                    // When Next returns false the method returns at once.
                    if (!Next()) return;

                    // Nodes whose names are not in _containerSymbols, start or end tags alike, are
                    // passed over without any action.
                    if (_containerSymbols.ContainsKey(_reader.Name))
                    {
                        short key = _containerSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (key)
                                {
                                    // A nested Container is loaded by a recursive call that reads
                                    // up to and including its own end tag. The Container end tag
                                    // this loop later sees is therefore this element's own, and
                                    // the same holds for a nested Flow.
                                    case ContainerSymbol.Container: LoadContainer(container.AddContainer(GetAttribute("Name", null))); break;
                                    // Styling children pass an empty path, so their attributes are
                                    // read straight from the child element into the same
                                    // properties collection as the attributes above.
                                    case ContainerSymbol.Alignment: LoadAlignment("Alignment", "", properties); break;
                                    case ContainerSymbol.Borders: LoadBorders("Borders", "", properties); break;
                                    case ContainerSymbol.Margins: this.LoadMargins("Margins", "", properties); break;
                                    case ContainerSymbol.Paddings: this.LoadPaddings("Paddings", "", properties); break;
                                    case ContainerSymbol.Background: LoadBackground("Background", "", properties); break;
                                    case ContainerSymbol.QuickText: LoadQuickText(container.AddQuickText(GetAttribute("Content", null))); break;
                                    case ContainerSymbol.QuickImage:
                                        // Image children read Source plus optional Converter and
                                        // Compressor attributes, each split into values, and build
                                        // the image before it is added. QuickImage and Image
                                        // differ only in which Add method receives it.
                                        string sourcei = GetAttribute("Source", null);
                                        ImageConverter converteri = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor compressori = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                        Infragistics.Documents.Reports.Graphics.Image imagei = GetImage(sourcei, converteri, compressori);
                                        LoadQuickImage(container.AddQuickImage(imagei));
                                        break;
                                    case ContainerSymbol.QuickList: LoadQuickList(container.AddQuickList()); break;
                                    case ContainerSymbol.QuickTable: LoadQuickTable(container.AddQuickTable()); break;
                                    case ContainerSymbol.Text: LoadText(container.AddText()); break;
                                    case ContainerSymbol.Image:
                                        string sourcej = GetAttribute("Source", null);
                                        ImageConverter converterj = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor compressorj = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                        Infragistics.Documents.Reports.Graphics.Image imagej = GetImage(sourcej, converterj, compressorj);
                                        LoadImage(container.AddImage(imagej));
                                        break;
                                    // Metafile children read only Source; no converter or
                                    // compressor is read for them.
                                    case ContainerSymbol.Metafile: LoadMetafile(container.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
                                    case ContainerSymbol.Rule: LoadRule(container.AddRule()); break;
                                    case ContainerSymbol.Gap: LoadGap(container.AddGap()); break;
                                    case ContainerSymbol.Group: LoadGroup(container.AddGroup()); break;
                                    case ContainerSymbol.Chain: LoadChain(container.AddChain()); break;
                                    case ContainerSymbol.Band: LoadBand(container.AddBand()); break;
                                    case ContainerSymbol.Table: LoadTable(container.AddTable()); break;
                                    case ContainerSymbol.Grid: LoadGrid(container.AddGrid()); break;
                                    case ContainerSymbol.Flow: LoadFlow(container.AddFlow()); break;
                                    case ContainerSymbol.List: LoadList(container.AddList()); break;
                                    case ContainerSymbol.Tree: LoadTree(container.AddTree()); break;
                                    case ContainerSymbol.Site: LoadSite(container.AddSite()); break;
                                    case ContainerSymbol.Canvas: LoadCanvas(container.AddCanvas()); break;
                                    case ContainerSymbol.Rotator: LoadRotator(container.AddRotator()); break;
                                    // The Container attribute must name a container already in
                                    // _containers, one loaded earlier in document order or an
                                    // enclosing one, since registration happens at the start of
                                    // LoadContainer. Fit is a boolean read with false given as its
                                    // default.
                                    case ContainerSymbol.Condition: LoadCondition(container.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false))); break;
                                    case ContainerSymbol.Stretcher: LoadStretcher(container.AddStretcher()); break;
                                    case ContainerSymbol.PageBreak: container.AddPageBreak(); break;
                                    case ContainerSymbol.TOC: LoadTOC(container.AddTOC()); break;
                                    case ContainerSymbol.Index: LoadIndex(container.AddIndex()); break;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                // Only this element's own end tag stops the loop; end tags of the
                                // other recognised names are skipped.
                                if (key == ContainerSymbol.Container) loop = false;
                                break;
                        }
                    }
                }
            }

			// Each Get builds an object from the collected properties; a null result leaves the
			// container's existing value as it was.
			ContentAlignment alignment    = GetContentAlignment("Alignment", properties);
			Borders          borders      = GetBorders         ("Borders",   properties);
			Margins          margins      = GetMargins         ("Margins",   properties);
			Paddings         paddings     = GetPaddings        ("Paddings",  properties);
			Background       background   = GetBackground      ("Background",properties);

			if (alignment  != null) container.Alignment  = alignment;
			if (borders    != null) container.Borders    = borders;
			if (margins    != null) container.Margins    = margins;
			if (paddings   != null) container.Paddings   = paddings;
			if (background != null) container.Background = background;
		}


		/// <summary>
		/// Reads one corner from a split shorthand list. All the values go to LoadPen for the
		/// corner's line, and a fourth value is also taken as the corner radius when it is not a
		/// LineCap member name.
		/// </summary>
		private void LoadCorner(string category, PropertyCollection properties, string[] values)
		{
            if (values == null) return;
            int count = values.Length;
            if (count == 0) return;

            LoadPen(category, properties, values);

            // Enum.IsDefined with a string compares it against member names, case-sensitively. So
            // with four values whose last is "5", Radius is set to Converter.ToPoints("5"), while
            // a last value equal to a LineCap name adds no radius. Lists with any other count
            // never set a radius here.
            if (count == 4 && !System.Enum.IsDefined(typeof(Infragistics.Documents.Reports.Graphics.LineCap), values[3]))
            {
                category += ".";
                properties.SetValue(category + "Radius", Converter.ToPoints(values[3]));
            }
		}

		/// <summary>
		/// Reads one corner from attributes under path: LoadPen reads the pen part, then an
		/// optional Radius attribute sets category.Radius. With category "Corners.TopLeft" and path
		/// "Corners.TopLeft" the attribute read is Corners.TopLeft.Radius; with an empty path it is
		/// plain Radius on the current element.
		/// </summary>
		private void LoadCorner(string category, string path, PropertyCollection properties)
		{
			LoadPen(category, path, properties);

			category += ".";
			// The dot is added only to a non-empty path, so an empty path reads plain attribute
			// names, while category keys always get their separator.
			if (path.Length > 0) path += ".";

			// With no Radius attribute nothing is written, so the collection does not receive a 0
			// radius.
			if (ContainsAttribute(path + "Radius")) properties.SetValue(category + "Radius", GetAttribute(path + "Radius", (float)0));
		}

		/// <summary>
		/// Applies one shorthand list to all four corners, so every corner gets the same pen values
		/// and radius. A null or empty list does nothing.
		/// </summary>
		private void LoadCorners(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0) return;

			category += ".";

			LoadCorner(category + "TopLeft", properties, values);
			LoadCorner(category + "TopRight", properties, values);
			LoadCorner(category + "BottomLeft", properties, values);
			LoadCorner(category + "BottomRight", properties, values);
		}

		/// <summary>
		/// Reads all four corners into keys category.TopLeft and so on: first the settings shared
		/// by every corner, then each corner's own attributes, then, when on a Corners element
		/// itself, its child elements.
		/// </summary>
		private void LoadCorners(string category, string path, PropertyCollection properties)
		{
			category += ".";

			// These calls run before path gets its dot, so each corner reads the shared pen and
			// Radius attributes under path itself. With path "Corners", for example,
			// Corners.Radius is written to all four corners.
			LoadCorner(category + "TopLeft",     path, properties);
			LoadCorner(category + "TopRight",    path, properties);
			LoadCorner(category + "BottomLeft",  path, properties);
			LoadCorner(category + "BottomRight", path, properties);

			if (path.Length > 0) path += ".";

			// Each corner's own shorthand attribute, such as path + "TopLeft", and its dotted
			// attributes, such as path + "TopLeft.Radius", are read after the shared ones.
			LoadCorner(category + "TopLeft", properties, Converter.Split(GetAttribute(path + "TopLeft", null)));
			LoadCorner(category + "TopLeft", path + "TopLeft", properties);

			LoadCorner(category + "TopRight", properties, Converter.Split(GetAttribute(path + "TopRight", null)));
			LoadCorner(category + "TopRight", path + "TopRight", properties);

			LoadCorner(category + "BottomLeft", properties, Converter.Split(GetAttribute(path + "BottomLeft", null)));
			LoadCorner(category + "BottomLeft", path + "BottomLeft", properties);

			LoadCorner(category + "BottomRight", properties, Converter.Split(GetAttribute(path + "BottomRight", null)));
			LoadCorner(category + "BottomRight", path + "BottomRight", properties);

			// Child elements are read only when path is empty, meaning the attributes above came
			// from the Corners element itself rather than from a dotted prefix on another element.
			if (!_reader.IsEmptyElement && path.Length == 0)
			{
				while (true)
				{
					if (!Next()) return;

					if (_cornersSymbols.ContainsKey(_reader.Name))
					{
						short key = _cornersSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (key)
								{
									// A corner child is read with an empty path, so its pen and
									// Radius attributes come straight from that child element.
									case CornersSymbol.TopLeft:     LoadCorner(category + "TopLeft",     path, properties); break;
									case CornersSymbol.TopRight:    LoadCorner(category + "TopRight",    path, properties); break;
									case CornersSymbol.BottomLeft:  LoadCorner(category + "BottomLeft",  path, properties); break;
									case CornersSymbol.BottomRight: LoadCorner(category + "BottomRight", path, properties); break;
								}
								break;

							case XmlNodeType.EndElement:
								// LoadCorner does not loop, so the corner children's end tags
								// reach this switch and are skipped; only the Corners end tag ends
								// the method.
								if (key == CornersSymbol.Corners) return;
								break;
						}
					}
				}
			}
		}


		/// <summary>
		/// Loads a decoration: its Rear flag and MasterRange first, then its content children until
		/// the Decoration end tag.
		/// </summary>
		private void LoadDecoration(Section.IDecoration decoration)
		{
			// Rear is a boolean attribute read with false given as its default.
			decoration.Rear        = GetAttribute("Rear", false);
			// Enum.Parse with ignoreCase false needs an exact MasterRange member name or a numeric
			// value, and "All" is given when the attribute is missing. A name that does not match
			// throws ArgumentException.
			decoration.MasterRange = (MasterRange)Enum.Parse(typeof(MasterRange), GetAttribute("MasterRange", "All"), false);

			// A self-closing Decoration keeps just the two attributes above.
			if (_reader.IsEmptyElement) return;

            while (true)
			{
				if (!Next()) return;

				if (_decorationSymbols.ContainsKey(_reader.Name))
				{
					short key = _decorationSymbols[_reader.Name];
				
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (key)
							{
								// Each Range element adds a new range through decoration.AddRange
								// and loads it.
								case DecorationSymbol.Range: LoadRange(decoration.AddRange()); break;
								// Positioned children read Left, Top and Angle from the child
								// element, each with 0 as its default, and pass them to the Add
								// call. For example, Left="10" with no Top or Angle passes 10, 0
								// and 0.
								case DecorationSymbol.Text: LoadText(decoration.AddText(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;

								case DecorationSymbol.Image:
									string sourcei = GetAttribute("Source", null);
									ImageConverter converteri = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
									ImageCompressor compressori = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
									Infragistics.Documents.Reports.Graphics.Image imagei = GetImage(sourcei, converteri, compressori);
                                    LoadImage(decoration.AddImage(imagei, GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0)));
									break;

								case DecorationSymbol.Metafile: LoadMetafile(decoration.AddMetafile(GetMetafile(GetAttribute("Source", null)), GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;

								case DecorationSymbol.Rule: LoadRule(decoration.AddRule(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Group: LoadGroup(decoration.AddGroup(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Band: LoadBand(decoration.AddBand(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Table: LoadTable(decoration.AddTable(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Grid: LoadGrid(decoration.AddGrid(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Flow: LoadFlow(decoration.AddFlow(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.List: LoadList(decoration.AddList(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Tree: LoadTree(decoration.AddTree(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
								case DecorationSymbol.Site: LoadSite(decoration.AddSite(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;

								// Shapes are added through decoration.Shapes without Left, Top or
								// Angle. LoadEllipse, for one, reads X, Y, Width, Height and Angle
								// itself.
								case DecorationSymbol.Label: LoadLabel(decoration.Shapes.AddLabel()); break;
								case DecorationSymbol.Line: LoadLine(decoration.Shapes.AddLine()); break;
								case DecorationSymbol.Polyline: LoadPolyline(decoration.Shapes.AddPolyline()); break;
								case DecorationSymbol.Polygon: LoadPolygon(decoration.Shapes.AddPolygon()); break;
								case DecorationSymbol.Rectangle: LoadRectangle(decoration.Shapes.AddRectangle()); break;
								case DecorationSymbol.Ellipse: LoadEllipse(decoration.Shapes.AddEllipse()); break;
								case DecorationSymbol.Arc: LoadArc(decoration.Shapes.AddArc()); break;
								case DecorationSymbol.Pie: LoadPie(decoration.Shapes.AddPie()); break;
								case DecorationSymbol.Path: LoadPath(decoration.Shapes.AddPath()); break;

                                case DecorationSymbol.Canvas: LoadCanvas(decoration.AddCanvas(GetAttribute("Left", (float)0), GetAttribute("Top", (float)0), GetAttribute("Angle", (float)0))); break;
							}
							break;

						case XmlNodeType.EndElement: 
							// Only the Decoration end tag stops the loop; other recognised end
							// tags are skipped.
							if (key == DecorationSymbol.Decoration) return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Reads an ellipse's geometry as floats, each with 0 given as its default, then its Pen
		/// and Brush, and assigns both after the loop.
		/// </summary>
		private void LoadEllipse(IEllipse ellipse)
		{
			ellipse.X      = GetAttribute("X", (float)0);
			ellipse.Y      = GetAttribute("Y", (float)0);
			ellipse.Width  = GetAttribute("Width", (float)0);
			ellipse.Height = GetAttribute("Height", (float)0);
			ellipse.Angle  = GetAttribute("Angle", (float)0);

			PropertyCollection properties = new PropertyCollection();

			// Pen and Brush follow the usual order: shorthand attribute split into values, then
			// dotted attributes, then child elements in the loop below.
			LoadPen   ("Pen",   properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen   ("Pen",   "Pen",   properties);
			LoadBrush ("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush ("Brush", "Brush", properties);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next()) return;
			
					if (_ellipseSymbols.ContainsKey(_reader.Name))
					{
						short key = _ellipseSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (key)
								{
									// Pen and Brush children are read with an empty path, so their
									// attributes come from the child element itself.
									case EllipseSymbol.Pen: LoadPen("Pen", "", properties); break;
									case EllipseSymbol.Brush: LoadBrush("Brush", "", properties); break;
								}
								break;

							case XmlNodeType.EndElement:
								if (key == EllipseSymbol.Ellipse) loop = false;
								break;
						}
					}
				}
			}

			// Pen and Brush are assigned straight from the Get results, with no null check like
			// the one used for box styling.
			ellipse.Pen   = GetPen  ("Pen",   properties);
			ellipse.Brush = GetBrush("Brush", properties);
		}

		/// <summary>
		/// Loads a PDF encryptor: Cipher from its attribute, then Password and Permissions child
		/// elements, until the Encryptor end tag.
		/// </summary>
		private void LoadEncryptor(Preferences.PDF.IEncryptor encryptor)
		{
			// Parsed case-sensitively; a name that is not a CipherType member throws
			// ArgumentException. Read before the empty-element return, so a self-closing
			// Encryptor element still sets its Cipher.
			encryptor.Cipher = (Infragistics.Documents.Reports.PDF.CipherType)Enum.Parse(typeof(Infragistics.Documents.Reports.PDF.CipherType), GetAttribute("Cipher", "Default"), false);

			if (_reader.IsEmptyElement) return;

			while (true)
			{
                if (!Next()) return;

				if (_encryptorSymbols.ContainsKey(_reader.Name))
				{
					short key = _encryptorSymbols[_reader.Name];
					
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (key)
							{
								// Password and Permissions are not created here. Their loaders
								// fill the objects that encryptor.Password and
								// encryptor.Permissions return, so a repeated element loads into
								// that same object again.
								case EncryptorSymbol.Password: LoadPassword(encryptor.Password); break;
								case EncryptorSymbol.Permissions: LoadPermissions(encryptor.Permissions); break;
							}
							break;

						case XmlNodeType.EndElement: 
							if (key == EncryptorSymbol.Encryptor) return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Loads a flow: applies a named pattern, then size, KeepSolid and styling, then child
		/// content and columns, and finally assigns the styling gathered in properties.
		/// </summary>
		private void LoadFlow(IFlow flow)
		{
			string name = GetAttribute("Pattern", null);
			// An unknown or missing Pattern name is ignored. The pattern is applied first, so the
			// assignments that follow can override what it set.
			if (name != null && _flowPatterns.ContainsKey(name))
			{
				flow.ApplyPattern(_flowPatterns[name]);
			}

			flow.Width  = LoadWidth (flow.Width );
			flow.Height = LoadHeight(flow.Height);
			// The current KeepSolid value, possibly just set by the pattern, is given as the
			// default, so the pattern's value stays when the attribute is absent.
			flow.KeepSolid = GetAttribute("KeepSolid", flow.KeepSolid);

			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);

			// Borders="Default" replaces any borders from the pattern with a new Borders object
			// instead of parsing the shorthand. Dotted Borders attributes or Borders child
			// elements read later can still yield borders that are assigned over it at the end.
			if (ContainsAttribute("Borders", "Default"))
			{
				flow.Borders = new Borders();
			}
			else
			{
				LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			}

			// For Margins, Paddings and Background the value Default only skips the shorthand
			// parse, so the word is not split into values. Nothing is reset, and the pattern's
			// values stay unless a later source replaces them.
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

			// Dotted attributes are read for all four categories whether or not the shorthand said
			// Default.
			LoadBorders("Borders", "Borders", properties);
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loop = true;

                while (loop)
                {
                    if (!Next()) return;

                    if (_flowSymbols.ContainsKey(_reader.Name))
                    {
                        short key = _flowSymbols[_reader.Name];

                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (key)
                                {
                                    // A nested Flow is loaded recursively and reads up to its own
                                    // Flow end tag, so the Flow end tag that stops this loop
                                    // belongs to this flow.
                                    case FlowSymbol.Flow: LoadFlow(flow.AddFlow()); break;
                                    case FlowSymbol.Alignment: LoadAlignment("Alignment", "", properties); break;
                                    case FlowSymbol.Borders: LoadBorders("Borders", "", properties); break;
                                    case FlowSymbol.Margins: this.LoadMargins("Margins", "", properties); break;
                                    case FlowSymbol.Paddings: this.LoadPaddings("Paddings", "", properties); break;
                                    case FlowSymbol.Background: LoadBackground("Background", "", properties); break;
                                    // Columns have their own loader. ColumnBreak, RowBreak, Dummy
                                    // and PageBreak read nothing further from their elements.
                                    case FlowSymbol.Column: LoadFlowColumn(flow.AddColumn()); break;
                                    case FlowSymbol.ColumnBreak: flow.AddColumnBreak(); break;
                                    case FlowSymbol.RowBreak: flow.AddRowBreak(); break;
                                    case FlowSymbol.QuickText: LoadQuickText(flow.AddQuickText(GetAttribute("Content", null))); break;
                                    case FlowSymbol.QuickImage:
                                        string sourcei = GetAttribute("Source", null);
                                        ImageConverter converteri = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor compressori = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                        Infragistics.Documents.Reports.Graphics.Image imagei = GetImage(sourcei, converteri, compressori);
                                        LoadQuickImage(flow.AddQuickImage(imagei));
                                        break;
                                    case FlowSymbol.QuickList: LoadQuickList(flow.AddQuickList()); break;
                                    case FlowSymbol.QuickTable: LoadQuickTable(flow.AddQuickTable()); break;
                                    case FlowSymbol.Text: LoadText(flow.AddText()); break;
                                    case FlowSymbol.Image:
                                        string sourcej = GetAttribute("Source", null);
                                        ImageConverter converterj = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                        ImageCompressor compressorj = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                        Infragistics.Documents.Reports.Graphics.Image imagej = GetImage(sourcej, converterj, compressorj);
                                        LoadImage(flow.AddImage(imagej));
                                        break;
                                    case FlowSymbol.Metafile: LoadMetafile(flow.AddMetafile(GetMetafile(GetAttribute("Source", null)))); break;
                                    case FlowSymbol.Rule: LoadRule(flow.AddRule()); break;
                                    case FlowSymbol.Gap: LoadGap(flow.AddGap()); break;
                                    case FlowSymbol.Group: LoadGroup(flow.AddGroup()); break;
                                    case FlowSymbol.Chain: LoadChain(flow.AddChain()); break;
                                    case FlowSymbol.Band: LoadBand(flow.AddBand()); break;
                                    case FlowSymbol.Table: LoadTable(flow.AddTable()); break;
                                    case FlowSymbol.Grid: LoadGrid(flow.AddGrid()); break;
                                    case FlowSymbol.List: LoadList(flow.AddList()); break;
                                    case FlowSymbol.Tree: LoadTree(flow.AddTree()); break;
                                    case FlowSymbol.Site: LoadSite(flow.AddSite()); break;
                                    case FlowSymbol.Canvas: LoadCanvas(flow.AddCanvas()); break;
                                    case FlowSymbol.Rotator: LoadRotator(flow.AddRotator()); break;
                                    // A Container inside a flow is registered in _containers by
                                    // LoadContainer, so a Condition after it can name it.
                                    case FlowSymbol.Container: LoadContainer(flow.AddContainer(GetAttribute("Name", null))); break;
                                    // The named container must already be registered, just as for
                                    // Condition in LoadContainer.
                                    case FlowSymbol.Condition: LoadCondition(flow.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false))); break;
                                    case FlowSymbol.Stretcher: LoadStretcher(flow.AddStretcher()); break;
                                    case FlowSymbol.Dummy: flow.AddDummy(); break;
                                    case FlowSymbol.PageBreak: flow.AddPageBreak(); break;
                                    case FlowSymbol.TOC: LoadTOC(flow.AddTOC()); break;
                                    case FlowSymbol.Index: LoadIndex(flow.AddIndex()); break;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                if (key == FlowSymbol.Flow) loop = false;
                                break;
                        }
                    }
                }
            }

			// A null result keeps the flow's current value, which may come from the pattern or,
			// for Borders, from the Default reset above.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders          borders   = GetBorders         ("Borders",   properties);
			Margins          margins   = GetMargins         ("Margins",   properties);
			Paddings         paddings  = GetPaddings        ("Paddings",  properties);
			Background       background= GetBackground      ("Background",properties);

			if (alignment  != null) flow.Alignment  = alignment;
			if (borders    != null) flow.Borders    = borders;
			if (margins    != null) flow.Margins    = margins;
			if (paddings   != null) flow.Paddings   = paddings;
			if (background != null) flow.Background = background;
		}

		/// <summary>
		/// Loads one flow column: its width, then styling from the same sources as a flow. Default
		/// is handled for all four categories, Borders included, by skipping the shorthand parse
		/// without resetting anything. Loading stops at the Column end tag.
		/// </summary>
		private void LoadFlowColumn(IFlowColumn column)
		{
			column.Width = LoadWidth(column.Width);

			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);

			if (!ContainsAttribute("Borders", "Default"))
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
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);

			// A self-closing Column skips the loop and goes straight to applying what its
			// attributes gave.
			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next()) return;

					// Nodes not in _flowColumnSymbols are passed over, and the first Column end
					// tag ends the loop.
					if (_flowColumnSymbols.ContainsKey(_reader.Name))
					{
						short key = _flowColumnSymbols[_reader.Name];
				
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (key)
								{
									case FlowColumnSymbol.Alignment: LoadAlignment("Alignment", "", properties); break;
									case FlowColumnSymbol.Borders: LoadBorders("Borders", "", properties); break;
									case FlowColumnSymbol.Margins: this.LoadMargins("Margins", "", properties); break;
									case FlowColumnSymbol.Paddings: this.LoadPaddings("Paddings", "", properties); break;
									case FlowColumnSymbol.Background: LoadBackground("Background", "", properties); break;
								}
								break;

							case XmlNodeType.EndElement:
								if (key == FlowColumnSymbol.Column) loop = false;
								break;
						}
					}
				}
			}

			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders          borders   = GetBorders         ("Borders",   properties);
			Margins          margins   = GetMargins         ("Margins",   properties);
			Paddings         paddings  = GetPaddings        ("Paddings",  properties);
			Background       background= GetBackground      ("Background",properties);

			if (alignment  != null) column.Alignment  = alignment;
			if (borders    != null) column.Borders    = borders;
			if (margins    != null) column.Margins    = margins;
			if (paddings   != null) column.Paddings   = paddings;
			if (background != null) column.Background = background;
		}

		/// <summary>
		/// Loads a column inside a flow pattern. The styling sources are the same as in
		/// LoadFlowColumn, but no width is read and Default gets no special handling, so every
		/// shorthand attribute is split and parsed. Loading stops at the first Column end tag.
		/// </summary>
		private void LoadFlowColumnPattern(ColumnPattern column)
		{
			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders  ("Borders",   properties, Converter.Split(GetAttribute("Borders",   null)));
			LoadBorders  ("Borders",   "Borders",   properties);
			LoadMargins  ("Margins",   properties, Converter.Split(GetAttribute("Margins",   null)));
			this.LoadMargins  ("Margins",   "Margins",   properties);
			LoadPaddings ("Paddings",  properties, Converter.Split(GetAttribute("Paddings",  null)));
			this.LoadPaddings ("Paddings",  "Paddings",  properties);
			LoadBackground("Background",properties, Converter.Split(GetAttribute("Background",null)));
			LoadBackground("Background","Background",properties);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next()) return;

					if (_flowColumnPatternSymbols.ContainsKey(_reader.Name))
					{
						short key = _flowColumnPatternSymbols[_reader.Name];
				
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (key)
								{
									case FlowColumnPatternSymbol.Alignment: LoadAlignment("Alignment", "", properties); break;
									case FlowColumnPatternSymbol.Borders: LoadBorders("Borders", "", properties); break;
									case FlowColumnPatternSymbol.Margins: this.LoadMargins("Margins", "", properties); break;
									case FlowColumnPatternSymbol.Paddings: this.LoadPaddings("Paddings", "", properties); break;
									case FlowColumnPatternSymbol.Background: LoadBackground("Background", "", properties); break;
								}
								break;

							case XmlNodeType.EndElement:
								if (key == FlowColumnPatternSymbol.Column) loop = false;
								break;
						}
					}
				}
			}

			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders          borders   = GetBorders         ("Borders",   properties);
			Margins          margins   = GetMargins         ("Margins",   properties);
			Paddings         paddings  = GetPaddings        ("Paddings",  properties);
			Background       background= GetBackground      ("Background",properties);

			if (alignment  != null) column.Alignment  = alignment;
			if (borders    != null) column.Borders    = borders;
			if (margins    != null) column.Margins    = margins;
			if (paddings   != null) column.Paddings   = paddings;
			if (background != null) column.Background = background;
		}

		/// <summary>
		/// Keys that _containerSymbols maps element names to. The switch in LoadContainer uses them
		/// as case labels, so each value must stay distinct within the class; a duplicate label
		/// does not compile. Container, value 1, is the end tag that stops the loop.
		/// </summary>
		private static class ContainerSymbol
		{
			public const short Container  = 1;
			public const short Alignment  = 2;
			public const short Borders    = 3;
			public const short Margins    = 4;
			public const short Paddings   = 5;
			public const short Background = 6;
			public const short QuickText  = 7;
			public const short QuickImage = 8;
			public const short QuickList  = 9;
			public const short QuickTable = 10;
			public const short Text       = 11;
			public const short Image      = 12;
			public const short Metafile   = 13;
			public const short Rule       = 14;
			public const short Gap        = 15;
			public const short Group      = 16;
			public const short Chain      = 17;
			public const short Band       = 18;
			public const short Table      = 19;
			public const short Grid       = 20;
			public const short Flow       = 21;
			public const short List       = 22;
			public const short Tree       = 23;
			public const short Site       = 24;
			public const short Canvas     = 25;
			public const short Rotator    = 26;
			public const short Condition  = 27;
			public const short Stretcher  = 28;
			public const short PageBreak  = 29;
			public const short TOC        = 30;
			public const short Index      = 31;
		}

		/// <summary>
		/// Keys for _cornersSymbols in LoadCorners: Corners ends the loop, and the four corner
		/// values pick which corner a child element fills.
		/// </summary>
		private static class CornersSymbol
		{
			public const short Corners     = 1;
			public const short TopLeft     = 2;
			public const short TopRight    = 3;
			public const short BottomLeft  = 4;
			public const short BottomRight = 5;
		}

		/// <summary>
		/// Keys for _decorationSymbols in LoadDecoration: Decoration ends its loop, and Range
		/// through Canvas select content children, positioned items and shapes.
		/// </summary>
		private static class DecorationSymbol
		{
			public const short Decoration = 1;
			public const short Range      = 2;
			public const short Text       = 3;
			public const short Image      = 4;
			public const short Metafile   = 5;
			public const short Rule       = 6;
			public const short Group      = 7;
			public const short Band       = 8;
			public const short Table      = 9;
			public const short Grid       = 10;
			public const short Flow       = 11;
			public const short List       = 12;
			public const short Tree       = 13;
			public const short Site       = 14;
			public const short Label      = 15;
			public const short Line       = 16;
			public const short Polyline   = 17;
			public const short Polygon    = 18;
			public const short Rectangle  = 19;
			public const short Ellipse    = 20;
			public const short Arc        = 21;
			public const short Pie        = 22;
			public const short Path       = 23;
			public const short Canvas     = 24;
		}

		/// <summary>
		/// Keys for _ellipseSymbols: Ellipse ends the loop in LoadEllipse, and Pen and Brush name
		/// its child elements.
		/// </summary>
		private static class EllipseSymbol
		{
			public const short Ellipse = 1;
			public const short Pen     = 2;
			public const short Brush   = 3;
		}

		/// <summary>
		/// Keys for _encryptorSymbols: Encryptor ends the loop in LoadEncryptor, and Password and
		/// Permissions name the children it loads.
		/// </summary>
		private static class EncryptorSymbol
		{
			public const short Encryptor   = 1;
			public const short Password    = 2;
			public const short Permissions = 3;
		}

		/// <summary>
		/// Keys for _flowSymbols in LoadFlow. The values differ from ContainerSymbol for the same
		/// names (Container is 29 here, Flow is 1), so each table must be read with its own class.
		/// </summary>
		private static class FlowSymbol
		{
			public const short Flow        = 1;
			public const short Alignment   = 2;
			public const short Borders     = 3;
			public const short Margins     = 4;
			public const short Paddings    = 5;
			public const short Background  = 6;
			public const short Column      = 7;
			public const short ColumnBreak = 8;
			public const short RowBreak    = 9;
			public const short QuickText   = 10;
			public const short QuickImage  = 11;
			public const short QuickList   = 12;
			public const short QuickTable  = 13;
			public const short Text        = 14;
			public const short Image       = 15;
			public const short Metafile    = 16;
			public const short Rule        = 17;
			public const short Gap         = 18;
			public const short Group       = 19;
			public const short Chain       = 20;
			public const short Band        = 21;
			public const short Table       = 22;
			public const short Grid        = 23;
			public const short List        = 24;
			public const short Tree        = 25;
			public const short Site        = 26;
			public const short Canvas      = 27;
			public const short Rotator     = 28;
			public const short Container   = 29;
			public const short Condition   = 30;
			public const short Stretcher   = 31;
			public const short Dummy       = 32;
			public const short PageBreak   = 33;
			public const short TOC         = 34;
			public const short Index       = 35;
		}

		/// <summary>
		/// Keys for _flowColumnSymbols: Column ends the loop in LoadFlowColumn, and the rest name
		/// styling children.
		/// </summary>
		private static class FlowColumnSymbol
		{
			public const short Column     = 1;
			public const short Alignment  = 2;
			public const short Borders    = 3;
			public const short Margins    = 4;
			public const short Paddings   = 5;
			public const short Background = 6;
		}

		/// <summary>
		/// Keys for _flowColumnPatternSymbols. The values match FlowColumnSymbol, but
		/// LoadFlowColumnPattern reads them through its own table.
		/// </summary>
		private static class FlowColumnPatternSymbol
		{
			public const short Column     = 1;
			public const short Alignment  = 2;
			public const short Borders    = 3;
			public const short Margins    = 4;
			public const short Paddings   = 5;
			public const short Background = 6;
		}
	}
}
