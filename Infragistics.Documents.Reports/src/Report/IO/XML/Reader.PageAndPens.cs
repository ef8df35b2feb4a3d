/*
 * Reads page, page-numbering, path, pattern, pen, preference, shape and image elements from the
 * XML reader into report objects. Most loaders share one pattern. A shorthand attribute is split
 * into values and stored in a PropertyCollection under keys such as "Pen.Color". Dotted attributes
 * such as "Pen.Width" are then layered on top, and child elements are walked until the end tag
 * mapped to symbol 1, each overwriting the same keys. Pens, brushes, margins and similar objects
 * are built from the collection only at the end. Named pens go into _linkedPens, so "#id"
 * shorthand and Reference attributes resolve only to pens already loaded.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Preferences;
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.Printing;
using Infragistics.Documents.Reports.Report.Preferences.XPS;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// Shorthand padding list, applied by value count. One value sets all four sides. Two
		/// values set Left/Right from the first and Top/Bottom from the second. Four values go in
		/// Left, Right, Top, Bottom order. Three values, or five or more, set nothing. Example: "5
		/// 10" gives Left=Right=ToPoints("5") and Top=Bottom=ToPoints("10").
		/// </summary>
		private void LoadPaddings(string category, PropertyCollection properties, string[] values)
		{
			if ((values == null) || (values.Length == 0))
				return;
			// The dot makes the keys read "Paddings.Left" and so on, matching what the
			// dotted-attribute overload and GetPaddings use.
			category += ".";
			switch (values.Length)
			{
				case 1:
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Top", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Bottom", Converter.ToPoints(values[0]));
                    return;
				case 2:
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Top", Converter.ToPoints(values[1]));
					properties.SetValue(category + "Bottom", Converter.ToPoints(values[1]));
                    return;
				case 4:
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
					properties.SetValue(category + "Top", Converter.ToPoints(values[2]));
					properties.SetValue(category + "Bottom", Converter.ToPoints(values[3]));
                    return;
				// Three values are ignored on purpose here, so keys set earlier stay untouched.
				case 3:
					return;
			}
		}

		/// <summary>
		/// Reads paddings from separate attributes prefixed by path. Horizontal and Vertical are
		/// applied first so that explicit sides override them. Example: Paddings.Horizontal="4"
		/// with Paddings.Left="1" yields Left=1 and Right=4. Only attributes that are present write
		/// a key.
		/// </summary>
		private void LoadPaddings(string category, string path, PropertyCollection properties)
		{
			category += ".";
			// An empty path means the attributes sit directly on the current element, which is the
			// case when a Paddings child element is being read.
			if (path.Length > 0)
				path += ".";
			if (ContainsAttribute(path + "Horizontal"))
			{
				var value = GetAttribute(path + "Horizontal", 0f);
				properties.SetValue(category + "Left", value);
				properties.SetValue(category + "Right", value);
			}
			if (ContainsAttribute(path + "Vertical"))
			{
				var value = GetAttribute(path + "Vertical", 0f);
				properties.SetValue(category + "Top", value);
				properties.SetValue(category + "Bottom", value);
			}
			if (ContainsAttribute(path + "Left"))
				properties.SetValue(category + "Left", GetAttribute(path + "Left", 0f));
			if (ContainsAttribute(path + "Right"))
				properties.SetValue(category + "Right", GetAttribute(path + "Right", 0f));
			if (ContainsAttribute(path + "Top"))
				properties.SetValue(category + "Top", GetAttribute(path + "Top", 0f));
			if (ContainsAttribute(path + "Bottom"))
				properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0f));
		}

		/// <summary>
		/// Fills a section page from the current element. Borders, margins, paddings and background
		/// are collected from shorthand, then dotted attributes, then child elements. They are
		/// applied only when their builders return non-null. Other child elements add content at
		/// their Left/Top/Angle, with each coordinate defaulting to 0.
		/// </summary>
		private void LoadPage(ISectionPage page)
		{
			page.Blank = GetAttribute("Blank", false);
			page.Width = GetAttribute("Width", page.Width);
			page.Height = GetAttribute("Height", page.Height);
			var properties = new PropertyCollection();
			// Borders="Default" replaces the page borders with a fresh Borders instance instead of
			// parsing values. The other three categories simply skip their shorthand when set to
			// "Default".
			if (ContainsAttribute("Borders", "Default"))
				page.Borders = new Borders();
			else
				LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			if (!ContainsAttribute("Margins", "Default"))
				LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			if (!ContainsAttribute("Paddings", "Default"))
				LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			if (!ContainsAttribute("Background", "Default"))
				LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			// Dotted attributes are read after the shorthand, so "Borders.Color"-style keys
			// override values split from the "Borders" attribute.
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);
			// An empty element has no end tag. Entering the loop would consume sibling nodes, so
			// the loop runs only for elements with content.
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return;
					// Node names not found in _pageSymbols are passed over, and the loop moves on
					// to the next node.
					if (_pageSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pageSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadBorders("Borders", "", properties);
										break;
									case 3:
										LoadMargins("Margins", "", properties);
										break;
									case 4:
										LoadPaddings("Paddings", "", properties);
										break;
									case 5:
										LoadBackground("Background", "", properties);
										break;
									case 6:
										// The text block is created at its position first.
										// LoadText then reads the block's own content from the
										// same element.
										LoadText(page.AddText(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 7:
										// The image is resolved from its Source together with an
										// optional converter and compressor before it is placed on
										// the page.
										var ps = GetAttribute("Source", null);
										var tc = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										var ic = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										var i = GetImage(ps, tc, ic);
										LoadImage(page.AddImage(i, GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 8:
										LoadMetafile(page.AddMetafile(GetMetafile(GetAttribute("Source", null)), GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 9:
										LoadRule(page.AddRule(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 10:
										LoadGroup(page.AddGroup(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 11:
										LoadBand(page.AddBand(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 12:
										LoadTable(page.AddTable(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 13:
										LoadGrid(page.AddGrid(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 14:
										LoadFlow(page.AddFlow(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 15:
										LoadList(page.AddList(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 16:
										LoadTree(page.AddTree(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 17:
										LoadSite(page.AddSite(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
									case 18:
										// Shapes are added without coordinates. Their own loaders
										// read geometry such as X, Y or Points from the element's
										// attributes.
										LoadLabel(page.Shapes.AddLabel());
										break;
									case 19:
										LoadLine(page.Shapes.AddLine());
										break;
									case 20:
										LoadPolyline(page.Shapes.AddPolyline());
										break;
									case 21:
										LoadPolygon(page.Shapes.AddPolygon());
										break;
									case 22:
										LoadRectangle(page.Shapes.AddRectangle());
										break;
									case 23:
										LoadEllipse(page.Shapes.AddEllipse());
										break;
									case 24:
										LoadArc(page.Shapes.AddArc());
										break;
									case 25:
										LoadPie(page.Shapes.AddPie());
										break;
									case 26:
										LoadPath(page.Shapes.AddPath());
										break;
									case 27:
										LoadCanvas(page.AddCanvas(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
										break;
								}
								break;
							// Only the end tag mapped to symbol 1 stops the loop. End tags of the
							// child elements above are skipped.
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			// Building happens after all children are read, so child
			// Borders/Margins/Paddings/Background elements win over attributes.
			var borders = GetBorders("Borders", properties);
			var margins = GetMargins("Margins", properties);
			var paddings = GetPaddings("Paddings", properties);
			var background = GetBackground("Background", properties);
			if (borders != null)
				page.Borders = borders;
			if (margins != null)
				page.Margins = margins;
			if (paddings != null)
				page.Paddings = paddings;
			if (background != null)
				page.Background = background;
		}

		/// <summary>
		/// Builds page numbering from the current element. Scalar settings use the new instance's
		/// values as defaults, while Format defaults to "Decimal".
		/// </summary>
		private PageNumbering LoadPageNumbering()
		{
			var numbering = new PageNumbering();
			numbering.Style = LoadStyle(numbering.Style);
			numbering.Template = GetAttribute("Template", numbering.Template);
			// Enum.Parse with ignoreCase false is case-sensitive and throws on a name
			// PageNumberFormat does not define.
			numbering.Format = (PageNumberFormat)Enum.Parse(typeof(PageNumberFormat), GetAttribute("Format", "Decimal"), false);
			numbering.First = GetAttribute("First", numbering.First);
			numbering.Continue = GetAttribute("Continue", numbering.Continue);
			numbering.SkipFirst = GetAttribute("SkipFirst", numbering.SkipFirst);
			numbering.OffsetX = GetAttribute("OffsetX", numbering.OffsetX);
			numbering.OffsetY = GetAttribute("OffsetY", numbering.OffsetY);
			var properties = new PropertyCollection();
			// Alignment is collected from shorthand, then dotted attributes, then Alignment child
			// elements. GetPageNumberAlignment resolves it at the end.
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return numbering;
					if (_pageNumberingSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pageNumberingSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								if (symbol == 2)
									LoadAlignment("Alignment", "", properties);
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			var alignment = GetPageNumberAlignment("Alignment", properties);
			if (alignment != null)
				numbering.Alignment = alignment;
			return numbering;
		}

		/// <summary>
		/// Page size from shorthand. One value is treated as a named size looked up by
		/// PageSizes.GetPageSize. An unknown name returns null and sets nothing. Two values are
		/// width and height converted with ToPoints. Other counts are ignored.
		/// </summary>
		private static void LoadPageSize(string category, PropertyCollection properties, string[] values)
		{
			if ((values == null) || (values.Length == 0))
				return;
			category += ".";
			switch (values.Length)
			{
				case 1:
					var size = PageSizes.GetPageSize(values[0]);
					if (size != null)
					{
						properties.SetValue(category + "Width", size.Width);
						properties.SetValue(category + "Height", size.Height);
					}
                    break;
				case 2:
					properties.SetValue(category + "Width", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Height", Converter.ToPoints(values[1]));
                    break;
			}
		}

		/// <summary>
		/// Page size from separate Width/Height attributes under path. Each key is written only
		/// when its attribute exists, with Letter dimensions passed as defaults.
		/// </summary>
		private void LoadPageSize(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
				path += ".";
			if (ContainsAttribute(path + "Width"))
				properties.SetValue(category + "Width", GetAttribute(path + "Width", PageSizes.Letter.Width));
			if (ContainsAttribute(path + "Height"))
				properties.SetValue(category + "Height", GetAttribute(path + "Height", PageSizes.Letter.Height));
		}

		/// <summary>
		/// Existing owner and user values serve as defaults, so absent attributes leave them as
		/// they are.
		/// </summary>
		private void LoadPassword(IPassword password)
		{
			password.Owner = GetAttribute("Owner", password.Owner);
			password.User = GetAttribute("User", password.User);
		}

		/// <summary>
		/// Builds a path shape. Pen and brush are collected like other shapes. Child elements
		/// append geometry in document order: MoveTo, LineTo, CurveTo and ClosePath. Reordering
		/// children changes the drawn outline.
		/// </summary>
		private void LoadPath(IPath path)
		{
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return;
					if (_pathSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pathSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
									case 3:
										LoadBrush("Brush", "", properties);
										break;
									case 4:
										// A missing X or Y attribute defaults to 0, so a bare
										// MoveTo element moves to the origin.
										var mtx = GetAttribute("X", 0f);
										var mty = GetAttribute("Y", 0f);
										path.MoveTo(mtx, mty);
										break;
									case 5:
										var ltx = GetAttribute("X", 0f);
										var lty = GetAttribute("Y", 0f);
										path.LineTo(ltx, lty);
										break;
									case 6:
										// CurveTo takes three points given as X1/Y1, X2/Y2 and
										// X3/Y3 attributes. Each missing coordinate becomes 0.
										var c1x = GetAttribute("X1", 0f);
										var c1y = GetAttribute("Y1", 0f);
										var c2x = GetAttribute("X2", 0f);
										var c2y = GetAttribute("Y2", 0f);
										var c3x = GetAttribute("X3", 0f);
										var c3y = GetAttribute("Y3", 0f);
										path.CurveTo(c1x, c1y, c2x, c2y, c3x, c3y);
										break;
									case 7:
										path.ClosePath();
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			// Pen and brush are assigned after all children are read, so Pen or Brush child
			// elements placed anywhere inside the path still apply.
			path.Pen = GetPen("Pen", properties);
			path.Brush = GetBrush("Brush", properties);
		}

		/// <summary>
		/// Dispatches each pattern child element to its loader. Reading stops at the end tag mapped
		/// to symbol 1 or when Next reports no more input.
		/// </summary>
		private void LoadPatterns()
		{
			// An empty element has no end tag. Without this return the loop would read on into the
			// following siblings.
			if (_reader.IsEmptyElement)
				return;
			while (true)
			{
				if (!Next()) break;
				if (_patternsSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _patternsSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadTextPattern();
									break;
								case 3:
									LoadTablePattern();
									break;
								case 4:
									LoadGridPattern();
									break;
								case 5:
									LoadFlowPattern();
									break;
								case 6:
									LoadListPattern();
									break;
								case 7:
									LoadTreePattern();
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Registers a named pen from the current element's plain attributes. Id must be non-empty
		/// and not yet in _linkedPens, otherwise ArgumentException is thrown. The pen is stored
		/// only if GetPen produces one.
		/// </summary>
		private void LoadPen()
		{
			var id = GetAttribute("Id", null);
			if (string.IsNullOrEmpty(id) || _linkedPens.ContainsKey(id))
				throw new ArgumentException("Id");
			var properties = new PropertyCollection();
			LoadPen("Pen", "", properties);
			var pen = GetPen("Pen", properties);
			if (pen != null)
				_linkedPens.Add(id, pen);
		}

		/// <summary>
		/// Positional pen shorthand in the order Color, Width, Style, Cap, Join, MiterLimit,
		/// Sealed. Parsing stops at the first missing value. Example: "Red 2 Dash" sets Color,
		/// Width=ToPoints("2") and Style only.
		/// </summary>
		private void LoadPen(string category, PropertyCollection properties, string[] values)
		{
			if (values == null)
				return;
			int count = values.Length;
			if (count == 0)
				return;
			category += ".";
			string value = values[0];
			// A leading '#' that names a registered pen stores only the reference, and the
			// remaining values are ignored. Example: "#thick" gives Pen.Id="thick".
			if (value[0] == '#')
			{
				string key = value.Substring(1);
				if (_linkedPens.ContainsKey(key))
				{
					properties.SetValue(category + "Id", key);
					return;
				}
			}
			// A '#' value that matches no registered pen falls through and is parsed as a color
			// instead.
			properties.SetValue(category + "Color", Color.Parse(value));
			if (count == 1)
				return;
			properties.SetValue(category + "Width", Converter.ToPoints(values[1]));
			if (count == 2)
				return;
			properties.SetValue(category + "Style", values[2]);
			// Cap must be a name defined in LineCap, matched case-sensitively. If it is not,
			// parsing stops there, so Join, MiterLimit and Sealed are not read even when supplied.
			if ((count == 3) || !Enum.IsDefined(typeof(LineCap), values[3]))
				return;
			properties.SetValue(category + "Cap", values[3]);
			if (count == 4)
				return;
			properties.SetValue(category + "Join", values[4]);
			if (count == 5)
				return;
			// MiterLimit is parsed as a plain number with Converter.NumberFormatInfo, with no
			// point conversion as Width gets.
			properties.SetValue(category + "MiterLimit", Convert.ToSingle(values[5], Converter.NumberFormatInfo));
			if (count == 6)
				return;
			properties.SetValue(category + "Sealed", values[6]);
		}

		/// <summary>
		/// Pen from dotted attributes or a Pen child element. A Reference attribute takes
		/// precedence over all other pen attributes, which are then not read. Without it, each
		/// attribute that is present sets its key.
		/// </summary>
		private void LoadPen(string category, string path, PropertyCollection properties)
		{
			category += ".";
			// Once a pen reference is recorded, here or by the shorthand, later attributes and Pen
			// children cannot change the pen.
			if (properties.ContainsKey(category + "Id"))
				return;
			if (path.Length > 0)
				path += ".";
			var reference = GetAttribute(path + "Reference", null);
			if (reference != null)
			{
				// The first character of the reference is dropped before lookup. An id missing
				// from _linkedPens is ignored, and no key is set.
				var id = reference.Substring(1);
				if (_linkedPens.ContainsKey(id))
					properties.SetValue(category + "Id", id);
			}
			else
			{
				if (ContainsAttribute(path + "Color"))
					properties.SetValue(category + "Color", GetAttribute(path + "Color", Colors.Black));
				if (ContainsAttribute(path + "Width"))
					properties.SetValue(category + "Width", GetAttribute(path + "Width", 1.0f));
				if (ContainsAttribute(path + "Style"))
					properties.SetValue(category + "Style", GetAttribute(path + "Style", "Solid"));
				if (ContainsAttribute(path + "Cap"))
					properties.SetValue(category + "Cap", GetAttribute(path + "Cap", "Flat"));
				if (ContainsAttribute(path + "Join"))
					properties.SetValue(category + "Join", GetAttribute(path + "Join", "Miter"));
				if (ContainsAttribute(path + "MiterLimit"))
					properties.SetValue(category + "MiterLimit", GetAttribute(path + "MiterLimit", 10.0f));
				if (ContainsAttribute(path + "Sealed"))
					properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", false));
			}
		}

		/// <summary>
		/// Reads the pens collection. Each child mapped to symbol 2 registers a named pen, and only
		/// pens registered earlier can be referenced later.
		/// </summary>
		private void LoadPens()
		{
			if (_reader.IsEmptyElement)
				return;
			while (true)
			{
				if (!Next()) break;
				if (_pensSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _pensSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							if (symbol == 2)
								LoadPen();
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Each permission keeps its current value when its attribute is absent.
		/// </summary>
		private void LoadPermissions(IPermissions permissions)
		{
			permissions.Add = GetAttribute("Add", permissions.Add);
			permissions.Copy = GetAttribute("Copy", permissions.Copy);
			permissions.Modify = GetAttribute("Modify", permissions.Modify);
			permissions.Print = GetAttribute("Print", permissions.Print);
		}

		/// <summary>
		/// Builds a pie. Geometry attributes default to 0 rather than to the pie's current values.
		/// Pen and brush follow the usual shorthand, dotted and child order.
		/// </summary>
		private void LoadPie(IPie pie)
		{
			pie.X = GetAttribute("X", 0f);
			pie.Y = GetAttribute("Y", 0f);
			pie.Width = GetAttribute("Width", 0f);
			pie.Height = GetAttribute("Height", 0f);
			pie.StartAngle = GetAttribute("StartAngle", 0f);
			pie.EndAngle = GetAttribute("EndAngle", 0f);
			pie.Angle = GetAttribute("Angle", 0f);
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return;
					if (_pieSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pieSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
									case 3:
										LoadBrush("Brush", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			pie.Pen = GetPen("Pen", properties);
			pie.Brush = GetBrush("Brush", properties);
		}

		/// <summary>
		/// Needs at least two values, X then Y, both converted with ToPoints. Any further values
		/// are ignored.
		/// </summary>
		private static void LoadPoint(string category, PropertyCollection properties, string[] values)
		{
			if ((values == null) || (values.Length < 2))
				return;
			category += ".";
			properties.SetValue(category + "X", Converter.ToPoints(values[0]));
			properties.SetValue(category + "Y", Converter.ToPoints(values[1]));
		}

		/// <summary>
		/// Always writes both X and Y. A missing attribute keeps the value already collected, or 0.
		/// Example: shorthand "3 4" followed by Point.Y="9" keeps X from "3" and sets Y to 9.
		/// </summary>
		private void LoadPoint(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
				path += ".";
			properties.SetValue(category + "X", GetAttribute(path + "X", (float)properties.GetValue(category + "X", 0.0f)));
			properties.SetValue(category + "Y", GetAttribute(path + "Y", (float)properties.GetValue(category + "Y", 0.0f)));
		}

		/// <summary>
		/// Points come from PointCollection.Parse. A null result leaves the polygon's existing
		/// points in place.
		/// </summary>
		private void LoadPolygon(IPolygon polygon)
		{
			var points = PointCollection.Parse(GetAttribute("Points", null));
			if (points != null)
				polygon.Points = points.ToArray();
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return;
					if (_polygonSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _polygonSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
									case 3:
										LoadBrush("Brush", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			polygon.Pen = GetPen("Pen", properties);
			polygon.Brush = GetBrush("Brush", properties);
		}

		/// <summary>
		/// Polylines take only a pen. The pen comes from the Pen shorthand attribute and Pen child
		/// elements, and dotted Pen.* attributes are not read here.
		/// </summary>
		private void LoadPolyline(IPolyline polyline)
		{
			var points = PointCollection.Parse(GetAttribute("Points", null));
			if (points != null)
				polyline.Points = points.ToArray();
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return;
					if (_polylineSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _polylineSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								if (symbol == 2)
									LoadPen("Pen", "", properties);
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			polyline.Pen = GetPen("Pen", properties);
		}

		/// <summary>
		/// Routes the PDF, XPS and Printing child elements to their overloads. Other recognized
		/// names are passed over until the end tag mapped to symbol 1.
		/// </summary>
		private void LoadPreferences(IPreferences preferences)
		{
			if (_reader.IsEmptyElement)
				return;
			while (true)
			{
				if (!Next()) break;
				if (_preferencesSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _preferencesSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadPreferences(preferences.PDF);
									break;
								case 3:
									LoadPreferences(preferences.XPS);
									break;
								case 4:
									LoadPreferences(preferences.Printing);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// PDF preferences read Info, Viewer and Encryptor child elements into the existing
		/// sub-objects.
		/// </summary>
		private void LoadPreferences(IPdfPreferences preferences)
		{
			if (_reader.IsEmptyElement)
				return;
			while (true)
			{
				if (!Next()) break;
				if (_pdfSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _pdfSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadInfo(preferences.Info);
									break;
								case 3:
									LoadViewer(preferences.Viewer);
									break;
								case 4:
									LoadEncryptor(preferences.Encryptor);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// XPS preferences read only an Info child element.
		/// </summary>
		private void LoadPreferences(IXpsPreferences preferences)
		{
			if (_reader.IsEmptyElement)
				return;
			while (true)
			{
				if (!Next()) break;
				if (_xpsSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _xpsSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							if (symbol == 2)
								LoadInfo(preferences.Info);
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Print preferences come from attributes alone, with no child elements read. An absent
		/// PaperSize or PaperOrientation resets to "Default" rather than keeping the current value.
		/// Unknown or wrongly cased names make Enum.Parse throw.
		/// </summary>
		private void LoadPreferences(IPrintPreferences preferences)
		{
			preferences.PaperSize = (PaperSize)Enum.Parse(typeof(PaperSize), GetAttribute("PaperSize", "Default"), false);
			preferences.PaperOrientation = (PaperOrientation)Enum.Parse(typeof(PaperOrientation), GetAttribute("PaperOrientation", "Default"), false);
			preferences.FitToMargins = GetAttribute("FitToMargins", preferences.FitToMargins);
		}

		/// <summary>
		/// Needs at least four values, read as X, Y, Width and Height, each converted with
		/// ToPoints. With fewer values nothing is written.
		/// </summary>
		private static void LoadRectangle(string category, PropertyCollection properties, string[] values)
		{
			if ((values == null) || (values.Length < 4))
				return;
			category += ".";
			properties.SetValue(category + "X", Converter.ToPoints(values[0]));
			properties.SetValue(category + "Y", Converter.ToPoints(values[1]));
			properties.SetValue(category + "Width", Converter.ToPoints(values[2]));
			properties.SetValue(category + "Height", Converter.ToPoints(values[3]));
		}

		/// <summary>
		/// Writes all four keys. Each missing attribute keeps the value collected so far, or 0.
		/// </summary>
		private void LoadRectangle(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
				path += ".";
			properties.SetValue(category + "X", GetAttribute(path + "X", (float)properties.GetValue(category + "X", 0.0f)));
			properties.SetValue(category + "Y", GetAttribute(path + "Y", (float)properties.GetValue(category + "Y", 0.0f)));
			properties.SetValue(category + "Width", GetAttribute(path + "Width", (float)properties.GetValue(category + "Width", 0.0f)));
			properties.SetValue(category + "Height", GetAttribute(path + "Height", (float)properties.GetValue(category + "Height", 0.0f)));
		}

		/// <summary>
		/// The transparent color is passed through as its attribute string and only when present.
		/// Alpha and Stretch keep the image's current values by default, and Margins are collected
		/// and applied last as elsewhere.
		/// </summary>
		private void LoadQuickImage(IQuickImage image)
		{
			var transparentColor = GetAttribute("TransparentColor", null);
			if (transparentColor != null)
				image.SetTransparentColor(transparentColor);
			image.Alpha = GetAttribute("Alpha", image.Alpha);
			image.Stretch = GetAttribute("Stretch", image.Stretch);
			var properties = new PropertyCollection();
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			if (!_reader.IsEmptyElement)
			{
				var loop = true;
				while (loop)
				{
					if (!Next()) return;
					if (_quickImageSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _quickImageSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								if (symbol == 2)
									LoadMargins("Margins", "", properties);
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									loop = false;
								break;
						}
					}
				}
			}
			var margins = GetMargins("Margins", properties);
			if (margins != null)
				image.Margins = margins;
		}
	}
}
