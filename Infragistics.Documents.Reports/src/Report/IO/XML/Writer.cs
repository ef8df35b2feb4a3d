/*
 * Serializes a Report object model to XML by acting as a Visitor. Write configures the
 * XmlTextWriter and emits one Report element, and SaveReport fills it in a fixed order. First,
 * collector visitors walk the report to gather resources, pens, brushes, fonts, styles and
 * patterns. Each collected object gets an id and is written once into a shared table, and later
 * elements refer back to it by names such as "#Pen3" or "Style2". The section tree is then written
 * by handing this object to the report's Process: each Process override opens an element and
 * writes its attributes, and the matching Exit override closes it. Most values are written only
 * when they differ from a default or from the element's pattern. Helpers ending in AsAttribute
 * return false when a value needs a child element instead, and callers write those children last
 * because attributes must come before children.
 */
using System;
using System.Collections.Generic;
using IO = System.IO;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Attachments;
using Infragistics.Documents.Reports.Report.Bookmarks;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Utils;
using Report = Infragistics.Documents.Reports.Report.Report;
using Atoms = Infragistics.Documents.Reports.Report.Text.Atoms;
using PDF = Infragistics.Documents.Reports.Report.Preferences.PDF;
using XPS = Infragistics.Documents.Reports.Report.Preferences.XPS;
using Printing = Infragistics.Documents.Reports.Report.Preferences.Printing;
using Segment = Infragistics.Documents.Reports.Report.Segment;
using Shapes = Infragistics.Documents.Reports.Report.Shapes;
using Table = Infragistics.Documents.Reports.Report.Table;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	/// <summary>
	/// Keeps all per-write state in fields: the target writer, the six collectors and the current
	/// section. A Write call therefore overwrites whatever an earlier call left behind, and the
	/// Save and Process methods only work after Write has set _writer.
	/// </summary>
	internal class Writer : Visitor
	{
		#region Private Fields 

		/// <summary>
		/// The report passed to the constructor. Every collector walk and the final section walk
		/// start from it.
		/// </summary>
		private Report _report;
		/// <summary>
		/// The section currently being written. Process(Section) sets it, and Process(SectionPage)
		/// reads it to compare each page's size, borders, margins, paddings and background with the
		/// section's values.
		/// </summary>
		private Section.Section _section;

		/// <summary>
		/// Assigned in Write and used by every Save, Process and Exit method. Its Formatting
		/// property is switched between None and Indented while text bodies are written.
		/// </summary>
		private XmlTextWriter _writer;

		/// <summary>
		/// Filled in SaveResources. It maps embedded fonts, images and metafiles to Resource
		/// entries, and their ids form the "#Font", "#Image" and "#Metafile" Source values.
		/// </summary>
		private Collectors.ResourceCollector _rc;
		/// <summary>
		/// Pen-to-id table filled in SavePens. When references are enabled, SavePen and
		/// SavePenAsAttribute write "#Pen&lt;id&gt;" for any pen found here instead of the pen's
		/// fields.
		/// </summary>
		private Collectors.PenCollector _pc;
		/// <summary>
		/// Brush-to-id table filled in SaveBrushes. The brush helpers consult it when
		/// checkReference is set and write "#Brush&lt;id&gt;" for a shared brush.
		/// </summary>
		private Collectors.BrushCollector _bc;
		/// <summary>
		/// Font-to-id table filled in SaveFonts. Font helpers called with checkReference write
		/// "#Font&lt;id&gt;" for a font found here.
		/// </summary>
		private Collectors.FontCollector _fc;
		/// <summary>
		/// Style table filled in SaveStyles. GetId returns -1 for a style the collector did not
		/// see, and in that case no Style attribute is written.
		/// </summary>
		private Collectors.StyleCollector _sc;
		/// <summary>
		/// Pattern table filled in SavePatterns. All six pattern kinds share it through overloaded
		/// GetId calls.
		/// </summary>
		private Collectors.PatternCollector _lc;
		/// <summary>
		/// Deflates attachment content and non-image resource streams before they are base64
		/// encoded.
		/// </summary>
		private Utils.FlateCompressor _compressor;

		#endregion Private Fields  
	
		#region Constructor 

		/// <summary>
		/// Only stores the report and creates the compressor. The writer and all collectors are set
		/// later, during Write.
		/// </summary>
		public Writer( Report report )
		{
			_report = report;
			_compressor = new Utils.FlateCompressor();
		}

		#endregion Constructor  

		#region Private Methods 

		/// <summary>
		/// Indents one tab per level and uses double quotes around attribute values. Everything
		/// between the Report start and end tags comes from SaveReport, and the final Flush pushes
		/// buffered output to the underlying stream. Text bodies switch Formatting to None for a
		/// while; Indented, as set here, is the state that gets restored afterwards.
		/// </summary>
		public void Write( XmlTextWriter writer )
		{
			_writer = writer;

			_writer.Formatting = Formatting.Indented;
			_writer.IndentChar = '\t';
			_writer.Indentation = 1;
			_writer.QuoteChar = '"';

			_writer.WriteStartDocument();

			_writer.WriteStartElement( "Report" );
				SaveReport();
			_writer.WriteEndElement();

			_writer.WriteEndDocument();
			_writer.Flush();
		}

		#region CheckDefault 

		/// <summary>
		/// Each CheckDefault overload reports whether a value matches the state this writer treats
		/// as default, so the matching Save helper can skip it. For text alignment the default is
		/// Left horizontally and Top vertically.
		/// </summary>
		private static bool CheckDefault( TextAlignment alignment )
		{
			if( alignment.Horizontal == Alignment.Left && alignment.Vertical == Alignment.Top ) return true;
			return false;
		}

		/// <summary>
		/// Text indents count as default only when First, Left and Right are all zero.
		/// </summary>
		private static bool CheckDefault( Text.Indents indents )
		{
			if( indents.First == 0 && indents.Left == 0 && indents.Right == 0 ) return true;
			return false;
		}

		/// <summary>
		/// Tabs count as default when there are no explicit stops and the default stop has offset
		/// 35 with a Spaces leader. SaveTextTab and SaveTextTabs use the same 35 and Spaces to
		/// decide which attributes to omit.
		/// </summary>
		private static bool CheckDefault(Tabs tabs)
		{
			if (tabs.Content.Count == 0 && tabs.Default.Offset == 35 && tabs.Default.Leader == LeaderFormat.Spaces) return true;
			return false;
		}

		/// <summary>
		/// Bullets count as default only when every property matches: type None, the text default
		/// style, template "{0})", glyph 0, indent 15 and both offsets zero. Any list with a real
		/// bullet type fails this test because its type is not None.
		/// </summary>
		private static bool CheckDefault(Bullets bullets)
		{
            if (bullets.Type == BulletType.None && bullets.Style == Text.Text.DefaultStyle && bullets.Template == "{0})" && bullets.Glyph == 0 && bullets.Indent == 15 && bullets.OffsetX == 0 && bullets.OffsetY == 0) return true;
			return false;
		}

		/// <summary>
		/// Tree lines count as default when they have no pen, and SaveTreeLinesAsAttribute then
		/// writes nothing.
		/// </summary>
		private static bool CheckDefault(Lines lines)
		{
			if (lines.Pen == null) return true;
			return false;
		}

		/// <summary>
		/// Content alignment uses the same Left/Top default as text alignment.
		/// </summary>
		private static bool CheckDefault( ContentAlignment alignment )
		{
			if( alignment.Horizontal == Alignment.Left && alignment.Vertical == Alignment.Top ) return true;
			return false;
		}

		/// <summary>
		/// Borders count as default when the corners are default and every side is either absent or
		/// has no pen. A side that exists but has a null pen therefore counts as empty.
		/// </summary>
		private static bool CheckDefault(Borders borders)
		{
			if (CheckDefault(borders.Corners) && (!borders.HasLeft || borders.Left.Pen == null) && (!borders.HasRight || borders.Right.Pen == null) && (!borders.HasTop || borders.Top.Pen == null) && (!borders.HasBottom || borders.Bottom.Pen == null)) return true;
			return false;
		}

        /// <summary>
        /// Only the pens are tested here: the corners count as default when each corner is either
        /// absent or has no pen.
        /// </summary>
        private static bool CheckDefault(Corners corners)
		{
			if ((!corners.HasTopLeft || corners.TopLeft.Pen == null) && (!corners.HasTopRight || corners.TopRight.Pen == null) && (!corners.HasBottomLeft || corners.BottomLeft.Pen == null) && (!corners.HasBottomRight || corners.BottomRight.Pen == null)) return true;
			return false;
		}


		/// <summary>
		/// All four margins at zero is the default that SaveMarginsAsAttribute omits.
		/// </summary>
		private static bool CheckDefault(Margins margins)
		{
			if (margins.Left == 0 && margins.Right == 0 && margins.Top == 0 && margins.Bottom == 0) return true;
			return false;
		}


		/// <summary>
		/// Left and right both zero is the default for horizontal margins.
		/// </summary>
		private static bool CheckDefault(HorizontalMargins margins)
		{
			if (margins.Left == 0 && margins.Right == 0) return true;
			return false;
		}

		/// <summary>
		/// Top and bottom both zero is the default for vertical margins.
		/// </summary>
		private static bool CheckDefault(VerticalMargins margins)
		{
			if (margins.Top == 0 && margins.Bottom == 0) return true;
			return false;
		}

		/// <summary>
		/// All four paddings at zero is the default that SavePaddingsAsAttribute omits.
		/// </summary>
		private static bool CheckDefault(Paddings paddings)
		{
			if (paddings.Left == 0 && paddings.Right == 0 && paddings.Top == 0 && paddings.Bottom == 0) return true;
			return false;
		}

		/// <summary>
		/// This overload takes the four-sided Indents used by images, index and TOC levels, not the
		/// text Indents overload above.
		/// </summary>
		private static bool CheckDefault( Indents indents )
		{
			if (indents.Left == 0 && indents.Right == 0 && indents.Top == 0 && indents.Bottom == 0) return true;
			return false;
		}

		/// <summary>
		/// A background counts as default when it has no brush.
		/// </summary>
		private static bool CheckDefault(Background background)
		{
			if (background.Brush == null) return true;
			return false;
		}

		#endregion CheckDefault
		#region Format 

		/// <summary>
		/// Uses the color's name when it has one and falls back to its hex form. A null color gives
		/// null, which SetAttribute(string, string) skips, so the attribute is left out rather than
		/// written empty.
		/// </summary>
		private static string FormatColor(Color color)
		{
			if (color == null) return null;
			if (color.Name != null) return color.Name;
			return color.ToHex();
		}

		/// <summary>
		/// Builds the compact pen text used inside Borders, Corners and Lines attributes. With
		/// optimize set, trailing defaults are dropped: a solid pen of width 1 gives just the
		/// color, and a solid pen of width 2 gives the color followed by ", 2". A dashed pen keeps
		/// both width and style so the style stays in third position. Without optimize, color,
		/// width and style are all written, which callers need when another positional value
		/// follows.
		/// </summary>
		private static string FormatPen(Pen pen, bool optimize)
		{
			if (pen == null) return null;
			string value;

			if( optimize )
			{
				value = FormatColor(pen.Color);

				if (pen.Style != DashStyle.Solid)
				{
					value += ", " + pen.Width.ToString(Converter.NumberFormatInfo);
					value += ", " + pen.Style.ToString();
				}
				else if (pen.Width != 1F)
				{
					value += ", " + pen.Width.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = FormatColor(pen.Color) + ", " + pen.Width.ToString(Converter.NumberFormatInfo) + ", " + pen.Style.ToString();
			}

			return value;
		}

		/// <summary>
		/// Returns the "Style&lt;id&gt;" name that SaveStyles assigned, or null for a style the
		/// collector did not see.
		/// </summary>
		private string FormatStyle(Text.Style style)
		{
			int id = _sc.GetId(style);
			if (id != -1) return "Style" + id;
			return null;
		}

		#endregion Format

		#region SaveAttribute 

		/// <summary>
		/// Left/Top is skipped. Otherwise the shortest form is written: only the horizontal name
		/// when the vertical is Top, only the vertical name when the horizontal is Left, and "H, V"
		/// when neither is at its default. For example, Right with Top gives "Right", Left with
		/// Bottom gives "Bottom", and Right with Bottom gives "Right, Bottom".
		/// </summary>
		private void SaveAlignmentAsAttribute(string name, ContentAlignment alignment)
		{
			if (CheckDefault(alignment)) return;

			string value;

			if (alignment.Vertical == Alignment.Top)
			{
				value = alignment.Horizontal.ToString();
			}
			else if (alignment.Horizontal == Alignment.Left)
			{
				value = alignment.Vertical.ToString();
			}
			else
			{
				value = alignment.Horizontal.ToString() + ", " + alignment.Vertical.ToString();
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Position and rotation are stored on the element's panel, not on the element. They are
		/// read from the panel's attached-property collection, with 0 as the fallback, and written
		/// only when non-zero. An element without a panel writes none of them.
		/// </summary>
		private void SaveAttachedProperties(Element element)
		{
			if (element.Panel == null) return;

			PropertyCollection properties = element.Panel.AttachedProperties[element];

			float left = properties.GetValue("Left", 0f);
			float top = properties.GetValue("Top", 0f);
			float angle = properties.GetValue("Angle", 0f);

			if (left != 0) SetAttribute("Left", left);
			if (top != 0) SetAttribute("Top", top);
			if (angle != 0) SetAttribute("Angle", angle);
		}

		private void SaveAttachment( Attachment attachment )
		{
			// Name, MimeType and Description are skipped when null or empty, so an attachment may
			// carry only its content.
			_writer.WriteStartElement( "Attachment" );

				SetAttribute( "Name", attachment.Name );
				SetAttribute( "MimeType", attachment.MimeType );
				SetAttribute( "Description", attachment.Description );

				// Rewinds the content stream so the whole attachment is compressed even if the
				// stream was read earlier.
				attachment.Content.Position = 0;
				// Attachment bytes are always deflated, unlike image resources. The compressed
				// bytes are then written as base64 text inside the element.
				System.IO.MemoryStream ms = _compressor.Deflate( attachment.Content );
				byte[] bytes = ms.ToArray();
				_writer.WriteBase64( bytes, 0, bytes.Length );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing, not even an empty Attachments element, when the report has no
		/// attachments. Pens, brushes, fonts, styles, patterns, bookmarks and sections follow the
		/// same skip-when-empty rule.
		/// </summary>
		private void SaveAttachments()
		{
			if( _report.Attachments.Count == 0 ) return;

			_writer.WriteStartElement( "Attachments" );

			foreach( Attachment attachment in _report.Attachments )
				SaveAttachment( attachment );

			_writer.WriteEndElement();
		}

        /// <summary>
        /// Writes the background brush as a child element named by tag. A shared brush becomes a
        /// Reference attribute on that element, and a null brush writes nothing.
        /// </summary>
        private void SaveBackground(string tag, Background background)
		{
			SaveBrush( tag, background.Brush, true );
		}
		/// <summary>
		/// Returns true when nothing more is needed, either because there is no brush or because
		/// the brush fit into one attribute. False tells the caller to write a Background element
		/// after all remaining attributes.
		/// </summary>
		private bool SaveBackgroundAsAttribute(string name, Background background)
		{
			if( CheckDefault( background ) ) return true;

			return SaveBrushAsAttribute( name, background.Brush, true );
		}

		/// <summary>
		/// Writes each color stop as an Entry element with Color and Offset. It is used for
		/// gradients whose blend is not a plain two-stop pair, and for the direct gradient brushes.
		/// </summary>
		private void SaveBlend(ColorBlend blend)
		{
			_writer.WriteStartElement( "Blend" );

			foreach( ColorBlendEntry entry in blend )
				SaveBlendEntry( entry );

			_writer.WriteEndElement();
		}

		private void SaveBlendEntry(ColorBlendEntry entry)
		{
			_writer.WriteStartElement( "Entry" );

			SetAttribute( "Color", FormatColor( entry.Color ) );
			SetAttribute( "Offset", entry.Position );

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Casts the public bookmarks interface to the concrete Bookmarks type to reach its levels.
		/// Each level records only its Opened flag, in collection order.
		/// </summary>
		private void SaveBookmarks()
		{
			Bookmarks.Bookmarks bookmarks = ( Bookmarks.Bookmarks )_report.Bookmarks;
			BookmarkLevelCollection levels = bookmarks.Levels;

			if( levels.Count == 0 ) return;

			_writer.WriteStartElement( "Bookmarks" );

			foreach (BookmarkLevel level in levels)
				SaveLevel( level );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Skips a side that has no pen, so a Borders element can hold fewer than four sides.
		/// Otherwise the pen's attributes, or a Reference for a shared pen, go directly on the side
		/// element.
		/// </summary>
		private void SaveBorder(string tag, Border border)
		{
			if (border.Pen == null) return;

			_writer.WriteStartElement( tag );

			SavePen(border.Pen, true);

			_writer.WriteEndElement();
		}

		private void SaveBorders(string tag, Borders borders)
		{
			_writer.WriteStartElement( tag );

            // The Corners attribute must be tried before any side element starts, because
            // XmlTextWriter cannot add attributes to Borders once a child element has been
            // written. If the attempt fails, a Corners element is written after the sides instead.
            bool corners = SaveCornersAsAttribute("Corners", borders.Corners);

			if (borders.HasLeft) SaveBorder("Left", borders.Left);
			if (borders.HasRight) SaveBorder("Right", borders.Right);
			if (borders.HasTop) SaveBorder("Top", borders.Top);
			if (borders.HasBottom) SaveBorder("Bottom", borders.Bottom);

			if (!corners) SaveCorners("Corners", borders.Corners);

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Fits the borders into one attribute only when all four sides exist and share an equal,
		/// non-null pen. With default corners the value is the optimized pen text. If all four
		/// corners also use that pen and share one radius, a zero radius again gives the optimized
		/// pen. A non-zero radius gives the full pen plus the radius, so a width-1 solid pen with
		/// radius 4 gives "&lt;color&gt;, 1, Solid, 4". Any other mix returns false, and the caller
		/// writes a Borders element.
		/// </summary>
		private bool SaveBordersAsAttribute(string name, Borders borders)
		{
			if (CheckDefault(borders)) return true;

			string value = null;

			// Pens are compared with Equals rather than by reference, so equal pens created
			// separately still collapse into one value.
			if (borders.HasAll && borders.Left.Pen != null && borders.Left.Pen.Equals(borders.Right.Pen) && borders.Left.Pen.Equals(borders.Top.Pen) && borders.Left.Pen.Equals(borders.Bottom.Pen))
			{
				Corners corners = borders.Corners;
				if (CheckDefault(corners))
				{
					value = FormatPen(borders.Left.Pen, true);
				}
				else if (corners.HasAll && corners.TopLeft.Radius == corners.TopRight.Radius && corners.TopLeft.Radius == corners.BottomLeft.Radius && corners.TopLeft.Radius == corners.BottomRight.Radius && borders.Left.Pen.Equals(corners.TopLeft.Pen) && borders.Left.Pen.Equals(corners.TopRight.Pen) && borders.Left.Pen.Equals(corners.BottomLeft.Pen) && borders.Left.Pen.Equals(corners.BottomRight.Pen))
				{
					if( corners.TopLeft.Radius == 0 )
					{
						value = FormatPen(borders.Left.Pen, true);
					}
					else
					{
						value = FormatPen(borders.Left.Pen, false) + ", " + corners.TopLeft.Radius.ToString(Converter.NumberFormatInfo);
					}
				}
			}

			if (value != null)
			{
				SetAttribute(name, value);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Writes one entry of the shared Brushes table. checkReference is false so the entry holds
		/// the full definition instead of a reference to itself.
		/// </summary>
		private void SaveBrush(Graphics.Brush brush, int id)
		{
			_writer.WriteStartElement( "Brush" );

				SetAttribute( "Id", "Brush" + id );
				SaveBrush( brush, false );

			_writer.WriteEndElement();
		}

        /// <summary>
        /// Wraps a brush in an element named by tag, such as Background, Brush or Highlight. A null
        /// brush produces no element.
        /// </summary>
        private void SaveBrush(string tag, Graphics.Brush brush, bool checkReference)
		{
			if( brush == null ) return;

			_writer.WriteStartElement( tag );

			SaveBrush( brush, checkReference);

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes brush attributes onto the element already open. When checkReference is set, a
		/// brush from the shared table becomes only a Reference attribute "#Brush&lt;id&gt;".
		/// Otherwise Type and Sealed are written, then the fields of that brush type, leaving out
		/// defaults such as angle 0, scale 1, offset 0 and centre 0.5, 0.5.
		/// </summary>
		private void SaveBrush(Graphics.Brush brush, bool checkReference )
		{
			if( brush == null ) return;

			if( checkReference && _bc.Brushes.ContainsKey( brush ) )
			{
				SetAttribute( "Reference", "#Brush" + _bc.Brushes[brush] );
				return;
			}

			SetAttribute( "Type", brush.Type.ToString() );
			SetAttribute( "Sealed", brush.IsSealed );

			switch( brush.Type )
			{
				case BrushType.SolidColor :
				{
					SolidColorBrush solidColorBrush = ( SolidColorBrush )brush;

					SetAttribute( "Color", FormatColor( solidColorBrush.Color ) );
				}
				break;

				case BrushType.Hatch :
				{
					HatchBrush hatchBrush = ( HatchBrush )brush;

					SetAttribute( "Style", hatchBrush.Style.ToString() );
					SetAttribute( "ForeColor", FormatColor( hatchBrush.ForeColor ) );
					SetAttribute( "BackColor", FormatColor( hatchBrush.BackColor ) );
				}
				break;

				case BrushType.LinearGradient :
				{
					LinearGradientBrush linearGradientBrush = ( LinearGradientBrush )brush;

					// Angle must be written before the possible Blend child below, because no
					// attribute can follow a child element.
					if (linearGradientBrush.Angle != 0) SetAttribute("Angle", linearGradientBrush.Angle.ToString(Converter.NumberFormatInfo));

				// A two-stop linear gradient is written as StartColor and EndColor attributes; any
				// other number of stops goes into a Blend child element.
				if( linearGradientBrush.Blend.Count == 2 )
				{
					SetAttribute( "StartColor", FormatColor( linearGradientBrush.Blend[0].Color ) );
					SetAttribute( "EndColor", FormatColor( linearGradientBrush.Blend[1].Color ) );
				}
				else
				{
					SaveBlend( linearGradientBrush.Blend );
				}
				}
				break;

				case BrushType.LinearGradientDirect :
				{
					LinearGradientDirectBrush linearGradientDirectBrush = ( LinearGradientDirectBrush )brush;

					// Direct linear brushes always write a Blend element, even with two stops. An
					// empty Rectangle and an identity Transform are omitted.
					SaveRectangleAsAttribute( "Rectangle", linearGradientDirectBrush.Rectangle );
					SaveMatrixAsAttribute( "Transform", linearGradientDirectBrush.Transform );
					SaveBlend( linearGradientDirectBrush.Blend );
				}
				break;
				
				case BrushType.RadialGradient :
				{
					RadialGradientBrush radialGradientBrush = ( RadialGradientBrush )brush;

					SetAttribute( "Circular", radialGradientBrush.Circular );

					if (radialGradientBrush.Angle != 0) SetAttribute("Angle", radialGradientBrush.Angle.ToString(Converter.NumberFormatInfo));
					// Center and Focus are omitted at 0.5, 0.5, and RadiusX and RadiusY are
					// omitted at 0.5. All of these are attributes written before the optional
					// Blend child.
					SavePointAsAttribute( "Center", radialGradientBrush.Center, 0.5F, 0.5F );

					if( radialGradientBrush.RadiusX != 0.5F ) SetAttribute( "RadiusX", radialGradientBrush.RadiusX );
					if( radialGradientBrush.RadiusY != 0.5F ) SetAttribute( "RadiusY", radialGradientBrush.RadiusY );

					SavePointAsAttribute( "Focus", radialGradientBrush.Focus, 0.5F, 0.5F );

				if( radialGradientBrush.Blend.Count == 2 )
				{
					SetAttribute( "StartColor", FormatColor( radialGradientBrush.Blend[0].Color ) );
					SetAttribute( "EndColor", FormatColor( radialGradientBrush.Blend[1].Color ) );
				}
				else
				{
					SaveBlend( radialGradientBrush.Blend );
				}
				}
				break;

				case BrushType.RadialGradientDirect :
				{
					RadialGradientDirectBrush radialGradientDirectBrush = ( RadialGradientDirectBrush )brush;

					// Circular is always written for radial direct brushes, but there is no Angle.
					// The Transform attribute precedes the Blend element, which is always written.
					SetAttribute( "Circular", radialGradientDirectBrush.Circular );

					SavePointAsAttribute( "Center", radialGradientDirectBrush.Center, 0.5F, 0.5F );

					if( radialGradientDirectBrush.RadiusX != 0.5F ) SetAttribute( "RadiusX", radialGradientDirectBrush.RadiusX );
					if( radialGradientDirectBrush.RadiusY != 0.5F ) SetAttribute( "RadiusY", radialGradientDirectBrush.RadiusY );

					SavePointAsAttribute( "Focus", radialGradientDirectBrush.Focus, 0.5F, 0.5F );

					SaveMatrixAsAttribute( "Transform", radialGradientDirectBrush.Transform );
					SaveBlend( radialGradientDirectBrush.Blend );
				}
				break;

				case BrushType.Texture :
				{
					TextureBrush textureBrush = ( TextureBrush )brush;

					// SaveImage writes the image's Source, Converter and Compressor attributes on
					// this same brush element. The texture's angle, scales and offsets then follow
					// as attributes, each only when it differs from 0, 1 or 0.
					SaveImage( textureBrush.Image );

					if (textureBrush.Angle != 0) SetAttribute("Angle", textureBrush.Angle.ToString(Converter.NumberFormatInfo));
					if (textureBrush.ScaleX != 1F) SetAttribute("ScaleX", textureBrush.ScaleX.ToString(Converter.NumberFormatInfo));
					if (textureBrush.ScaleY != 1F) SetAttribute("ScaleY", textureBrush.ScaleY.ToString(Converter.NumberFormatInfo));
					if( textureBrush.OffsetX != 0F ) SetAttribute( "OffsetX", textureBrush.OffsetX.ToString( Converter.NumberFormatInfo ) );
					if( textureBrush.OffsetY != 0F ) SetAttribute( "OffsetY", textureBrush.OffsetY.ToString( Converter.NumberFormatInfo ) );
				}
				break;
				
				case BrushType.TextureDirect :
				{
					TextureDirectBrush textureDirectBrush = ( TextureDirectBrush )brush;

					SaveImage( textureDirectBrush.Image );
					// Texture direct brushes carry only the image attributes and a non-identity
					// Transform.
					SaveMatrixAsAttribute( "Transform", textureDirectBrush.Transform );
				}
				break;
			}
		}

		/// <summary>
		/// Returns true with nothing written for a null brush, and writes "#Brush&lt;id&gt;" for a
		/// shared brush. Otherwise only three brush kinds fit in one value: solid as
		/// "color,sealed", hatch as "style,fore,back,sealed", and a two-stop linear gradient as
		/// "start, end[, angle],sealed". Every other kind, including linear gradients with more
		/// stops, returns false so the caller writes a full element.
		/// </summary>
		private bool SaveBrushAsAttribute(string name, Graphics.Brush brush, bool checkReference)
		{
			if( brush == null ) return true;

			if( checkReference && _bc.Brushes.ContainsKey( brush ) )
			{
				SetAttribute( name, "#Brush" + _bc.Brushes[brush] );
				return true;
			}

			string value = null;

			switch( brush.Type )
			{
				case BrushType.SolidColor :
				{
					SolidColorBrush solidColorBrush = ( SolidColorBrush )brush;

					value = string.Format( "{0},{1}", FormatColor( solidColorBrush.Color ), solidColorBrush.IsSealed );
				}
				break;

				case BrushType.Hatch :
				{
					HatchBrush hatchBrush = ( HatchBrush )brush;

					value = string.Format( "{0},{1},{2},{3}", hatchBrush.Style.ToString(), FormatColor( hatchBrush.ForeColor ), FormatColor( hatchBrush.BackColor ), hatchBrush.IsSealed );
				}
				break;

				case BrushType.LinearGradient :
				{
					LinearGradientBrush linearGradientBrush = ( LinearGradientBrush )brush;

					if( linearGradientBrush.Blend.Count == 2 )
					{
						value = FormatColor( linearGradientBrush.Blend[0].Color ) + ", " + FormatColor( linearGradientBrush.Blend[1].Color );

						if (linearGradientBrush.Angle != 0) value += ", " + linearGradientBrush.Angle.ToString(Converter.NumberFormatInfo);

						value += "," + linearGradientBrush.IsSealed.ToString();
					}
				}
				break;
			}

			if (value == null) return false;

			SetAttribute(name, value);
			return true;
		}

		/// <summary>
		/// Collects every brush in the report and writes each as a Brushes entry with its id. This
		/// must run before SaveStyles and the section walk, which look brushes up in _bc.
		/// </summary>
		private void SaveBrushes()
		{
			_bc = new Collectors.BrushCollector();
			_report.Process( _bc );

			if( _bc.Brushes.Count == 0) return;

			_writer.WriteStartElement( "Brushes" );

			foreach( KeyValuePair<Graphics.Brush, int> brush in _bc.Brushes )
				SaveBrush( brush.Key, brush.Value );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// A corner is skipped only when it has neither a pen nor a radius. SavePen writes nothing
		/// for a null pen, so a corner with only a radius keeps just its Radius attribute.
		/// </summary>
		private void SaveCorner(string tag, Corner corner)
		{
			if (corner.Pen == null && corner.Radius == 0) return;

			_writer.WriteStartElement( tag );

			SavePen(corner.Pen, true);
			if (corner.Radius != 0) SetAttribute("Radius", corner.Radius);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Absent corners are left out, so the Corners element lists only the corners that exist.
		/// </summary>
		private void SaveCorners(string tag, Corners corners)
		{
			_writer.WriteStartElement( tag );

			if (corners.HasTopLeft) SaveCorner("TopLeft", corners.TopLeft);
			if (corners.HasTopRight) SaveCorner("TopRight", corners.TopRight);
			if (corners.HasBottomLeft) SaveCorner("BottomLeft", corners.BottomLeft);
			if (corners.HasBottomRight) SaveCorner("BottomRight", corners.BottomRight);

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Succeeds when all four corners exist with one equal pen and one shared radius. Radius 0
		/// gives the optimized pen text; any other radius gives the full pen plus the radius, so a
		/// width-2 solid pen with radius 3 gives "&lt;color&gt;, 2, Solid, 3". Default corners
		/// return true with nothing written.
		/// </summary>
		private bool SaveCornersAsAttribute(string name, Corners corners)
		{
			if (CheckDefault(corners)) return true;

			string value = null;

			if (corners.HasAll && corners.TopLeft.Pen != null && corners.TopLeft.Radius == corners.TopRight.Radius && corners.TopLeft.Radius == corners.BottomLeft.Radius && corners.TopLeft.Radius == corners.BottomRight.Radius && corners.TopLeft.Pen.Equals(corners.TopRight.Pen) && corners.TopLeft.Pen.Equals(corners.BottomLeft.Pen) && corners.TopLeft.Pen.Equals(corners.BottomRight.Pen))
			{
					if( corners.TopLeft.Radius == 0 )
					{
						value = FormatPen(corners.TopLeft.Pen, true);
					}
					else
					{
						value = FormatPen(corners.TopLeft.Pen, false) + ", " + corners.TopLeft.Radius.ToString(Converter.NumberFormatInfo);
					}
			}

			if (value != null)
			{
				SetAttribute(name, value);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Leaves out the Encryptor element when there is neither an owner nor a user password and
		/// the permissions are not restricted. The cast to the concrete Permissions type is needed
		/// to call Restricted.
		/// </summary>
		private void SaveEncryptor(Preferences.PDF.IEncryptor encryptor)
		{
			if (encryptor.Password.Owner == null && encryptor.Password.User == null && !((Preferences.PDF.Permissions)encryptor.Permissions).Restricted()) return;

			_writer.WriteStartElement("Encryptor");

				SetAttribute("Cipher", encryptor.Cipher.ToString());
				SavePassword(encryptor.Password);
				SavePermissions(encryptor.Permissions);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes every attribute-form value first and only then the Borders and Background
		/// children that could not be flattened. The pattern and Process methods below repeat this
		/// order because attributes cannot follow a child element.
		/// </summary>
		private void SaveFlowColumnPattern(ColumnPattern column)
		{
			_writer.WriteStartElement( "Column" );

			SaveAlignmentAsAttribute( "Alignment", column.Alignment );

			bool borders = SaveBordersAsAttribute( "Borders", column.Borders );
			
			SaveMarginsAsAttribute( "Margins", column.Margins );
			SavePaddingsAsAttribute( "Paddings", column.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", column.Background );

			if( !borders )
				SaveBorders( "Borders", column.Borders );

			if( !background )
				SaveBackground( "Background", column.Background );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Font table entries are written with FontVariant.Normal. Each style passes its own
		/// variant when it writes its font.
		/// </summary>
		private void SaveFont(Font font, int id)
		{
			_writer.WriteStartElement( "Font" );

				SetAttribute( "Id", "Font" + id );
				SaveFont( font, FontVariant.Normal, false );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps a font in an element named by tag; a null font produces no element.
		/// </summary>
		private void SaveFont(string tag, Font font, FontVariant fontVariant, bool checkReference)
		{
			if( font == null ) return;

			_writer.WriteStartElement( tag );
			SaveFont( font, fontVariant, checkReference);
			_writer.WriteEndElement();
		}

        /// <summary>
        /// Writes either a font reference or the full font attributes onto the element already
        /// open. The variant flags come from the caller, so one font object can appear as Subscript
        /// in one style and Normal in another. Bold and the other style flags are written only when
        /// set.
        /// </summary>
        private void SaveFont(Font font, FontVariant fontVariant, bool checkReference)
		{
			if( font == null ) return;

			if( checkReference && _fc.Fonts.ContainsKey( font ) )
			{
				SetAttribute( "Reference", "#Font" + _fc.Fonts[font] );
				return;
			}

			SaveFont( font );

			SetAttribute( "Name", font.Name );
			SetAttribute( "Size", font.Size );

			if( font.Bold ) SetAttribute( "Bold", true );
			if( font.Italic ) SetAttribute( "Italic", true );
			if( font.Strikeout ) SetAttribute( "Strikeout", true );
			if( font.DoubleStrikeout ) SetAttribute( "DoubleStrikeout", true );
			if( font.Underline ) SetAttribute( "Underline", true );
			if( font.DoubleUnderline ) SetAttribute( "DoubleUnderline", true );
			if( fontVariant == FontVariant.Subscript ) SetAttribute( "Subscript", true );
			if( fontVariant == FontVariant.Superscript ) SetAttribute( "Superscript", true );
			if( fontVariant == FontVariant.AllCaps ) SetAttribute( "AllCaps", true );
			if( fontVariant == FontVariant.SmallCaps ) SetAttribute( "SmallCaps", true );

			if (font.Preferences.Subset) SetAttribute("Subset", true);
		}
		
		/// <summary>
		/// Source is "#Font&lt;id&gt;" for an embedded font found among the collected resources, or
		/// the font's location otherwise. A null location is skipped by SetAttribute. Sealed is
		/// always written.
		/// </summary>
		private void SaveFont(Font font)
		{
			if( font == null ) return;

			if( font.Preferences.Embed )
			{
				Resource resource = _rc.GetResource( font );
				if( resource != null ) SetAttribute( "Source", "#Font" + resource.Id );
			}
			else
			{
				SetAttribute( "Source", font.Preferences.Location );
			}
			
			SetAttribute( "Sealed", font.IsSealed );
		}
		
		/// <summary>
		/// Returns false for embedded fonts and fonts with a location, because the compact form has
		/// no place for a Source. Otherwise the value is the name, the size and any set flags, so a
		/// 10-point bold italic font gives "&lt;name&gt;, 10, Bold, Italic", with ", Sealed" added
		/// last for a sealed font.
		/// </summary>
		private bool SaveFontAsAttribute(string name, Font font, FontVariant fontVariant, bool checkReference)
		{
			if( font == null ) return true;

			if( checkReference && _fc.Fonts.ContainsKey( font ) )
			{
				SetAttribute( name, "#Font" + _fc.Fonts[font] );
				return true;
			}

			if(font.Preferences.Embed || font.Preferences.Location != null ) return false;

			string value = font.Name + ", ";
			value += font.Size.ToString( Converter.NumberFormatInfo );

			if( font.Bold ) value += ", Bold";
			if( font.Italic ) value += ", Italic";
			if( font.Strikeout ) value += ", Strikeout";
			if( font.DoubleStrikeout ) value += ", DoubleStrikeout";
			if( font.Underline ) value += ", Underline";
			if( font.DoubleUnderline ) value += ", DoubleUnderline";
			if( fontVariant == FontVariant.Subscript ) value += ", Subscript";
			if( fontVariant == FontVariant.Superscript ) value += ", Superscript";
			if( fontVariant == FontVariant.AllCaps ) value += ", AllCaps";
			if( fontVariant == FontVariant.SmallCaps ) value += ", SmallCaps";
			if (font.IsSealed) value += ", Sealed";

			SetAttribute(name, value);
			return true;
		}

		/// <summary>
		/// Must follow SaveResources, because writing a font's Source reads _rc. The table is
		/// written in the collector's dictionary order, each font with its assigned id.
		/// </summary>
		private void SaveFonts()
		{
			_fc = new Collectors.FontCollector();
			_report.Process( _fc );

			if( _fc.Fonts.Count == 0 ) return;

			_writer.WriteStartElement( "Fonts" );

			foreach( KeyValuePair<Font, int> font in _fc.Fonts )
				SaveFont( font.Key, font.Value );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Grid cell patterns have alignment, borders, paddings and background, but no margins,
		/// unlike table cell patterns.
		/// </summary>
		private void SaveGridCellPattern(GridCellPattern cell)
		{
			_writer.WriteStartElement( "Cell" );

			SaveAlignmentAsAttribute( "Alignment", cell.Alignment );

			bool borders = SaveBordersAsAttribute( "Borders", cell.Borders );
			
			SavePaddingsAsAttribute( "Paddings", cell.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", cell.Background );

			if( !borders )
				SaveBorders( "Borders", cell.Borders );

			if( !background )
				SaveBackground( "Background", cell.Background );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Grid column patterns carry only left and right margins.
		/// </summary>
		private void SaveGridColumnPattern(GridColumnPattern column)
		{
			_writer.WriteStartElement("Column");

			SaveHorizontalMarginsAsAttribute("Margins", column.Margins);
            
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Inner is written only when true, followed by vertical margins and the nested cell
		/// pattern.
		/// </summary>
		private void SaveGridDividerPattern(GridDividerPattern divider)
		{
			_writer.WriteStartElement("Divider");

			if (divider.Inner) SetAttribute("Inner", true);

			SaveVerticalMarginsAsAttribute("Margins", divider.Margins);

			SaveGridCellPattern(divider.Cell);
            
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Repeat is written only when true. The nested Cell element comes after the Margins
		/// attribute.
		/// </summary>
		private void SaveGridFooterPattern(GridFooterPattern footer)
		{
			_writer.WriteStartElement("Footer");

			if (footer.Repeat) SetAttribute("Repeat", true);

			SaveVerticalMarginsAsAttribute("Margins", footer.Margins);

			SaveGridCellPattern(footer.Cell);
            
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Same layout as the footer pattern: Repeat only when true, vertical margins, then the
		/// cell pattern.
		/// </summary>
		private void SaveGridHeaderPattern(GridHeaderPattern header)
		{
			_writer.WriteStartElement("Header");

			if (header.Repeat) SetAttribute("Repeat", true);

			SaveVerticalMarginsAsAttribute("Margins", header.Margins);

			SaveGridCellPattern(header.Cell);
            
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Row patterns have only vertical margins and a cell pattern.
		/// </summary>
		private void SaveGridRowPattern(GridRowPattern row)
		{
			_writer.WriteStartElement("Row");

			SaveVerticalMarginsAsAttribute("Margins", row.Margins);

			SaveGridCellPattern(row.Cell);
            
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Fixed writes the number. Relative writes a percentage with optional bounds in brackets,
		/// so value 50 with a constraint from 10 to 200 gives "50% [10, 200]". Max and Auto write
		/// their names, though most callers skip Auto before calling.
		/// </summary>
		private void SaveHeight(Height height)
		{
			switch( height.Type )
			{
				case HeightType.Fixed :
				SetAttribute( "Height", ( ( FixedHeight )height ).Value );
				break;

				case HeightType.Relative :
				{
					RelativeHeight relativeHeight = ( RelativeHeight )height;
					if( relativeHeight.Constraint != null )
					{
						SetAttribute("Height", relativeHeight.Value.ToString(Converter.NumberFormatInfo) + "% [" + relativeHeight.Constraint.Min.ToString(Converter.NumberFormatInfo) + ", " + relativeHeight.Constraint.Max.ToString(Converter.NumberFormatInfo) + "]");
					}
					else
					{
						SetAttribute("Height", relativeHeight.Value.ToString(Converter.NumberFormatInfo) + "%");
					}
				}
				break;

				case HeightType.Max :
				SetAttribute( "Height", "Max" );
				break;

				case HeightType.Auto :
				SetAttribute( "Height", "Auto" );
				break;
			}
		}

		/// <summary>
		/// Equal sides collapse to one number: 5 and 5 give "5", while 5 and 8 give "5, 8".
		/// </summary>
		private void SaveHorizontalMarginsAsAttribute(string name, HorizontalMargins margins)
		{
			if (CheckDefault(margins)) return;

			string value;

			if (margins.Left == margins.Right)
			{
				value = margins.Left.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = margins.Left.ToString(Converter.NumberFormatInfo) + ", " + margins.Right.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Writes Source, then any non-default Converter and Compressor. Grey is a bare name, and
		/// BW adds its level and its invert flag. JPEG is written only when quality is not 75, as
		/// "JPEG, &lt;quality&gt;", while Flate is always written. Other converter and compressor
		/// types add nothing.
		/// </summary>
		private void SaveImage(Graphics.Image image)
		{
			if( image == null ) return;

			if( image.Preferences.Embed )
			{
				Resource resource = _rc.GetResource( image );
				if( resource != null ) SetAttribute( "Source", "#Image" + resource.Id );
			}
			else
			{
				SetAttribute( "Source", image.Preferences.Location );
			}

			switch( image.Preferences.Converter.Type )
			{
				case ConverterType.Grey:
				SetAttribute( "Converter", "Grey" );
				break;

				case ConverterType.BW:
				{
					BWImageConverter converter = ( BWImageConverter )image.Preferences.Converter;
					string value = "BW, " + converter.Level.ToString() + ", " + converter.Invert.ToString();
					SetAttribute( "Converter", value );
				}
				break;
			}

			switch( image.Preferences.Compressor.Type )
			{
				case CompressorType.JPEG:
				{
					JPEGCompressor compressor = ( JPEGCompressor )image.Preferences.Compressor;
					if( compressor.Quality != 75 )
					{
						string value = "JPEG, " + compressor.Quality.ToString();
						SetAttribute( "Compressor", value );
					}
				}
				break;

				case CompressorType.Flate:
				SetAttribute( "Compressor", "Flate" );
				break;
			}
		}

		/// <summary>
		/// Collapses like margins: one value when all four sides match, "Left, Top" when left
		/// equals right and top equals bottom, and "Left, Right, Top, Bottom" otherwise. Indents of
		/// 4, 4, 2, 2 give "4, 2".
		/// </summary>
		private void SaveIndentsAsAttribute(string name, Indents indents)
		{
			if (CheckDefault(indents)) return;

			string value;

			if (indents.Left == indents.Right && indents.Top == indents.Bottom)
			{
				if (indents.Left == indents.Top)
				{
					value = indents.Left.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Top.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Right.ToString(Converter.NumberFormatInfo) + ", " + indents.Top.ToString(Converter.NumberFormatInfo) + ", " + indents.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Center is the alphabet alignment left out as default; the style and any non-zero indents
		/// are always considered.
		/// </summary>
		private void SaveIndexAlphabet(Index.IAlphabet alphabet)
		{
			_writer.WriteStartElement( "Alphabet" );

				SetAttribute( "Style", alphabet.Style );
				if( alphabet.Alignment != AlphabetAlignment.Center ) SetAttribute( "Alignment", alphabet.Alignment.ToString() );
				SaveIndentsAsAttribute( "Indents", alphabet.Indents );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Each index level records only its style and indents.
		/// </summary>
		private void SaveIndexLevel(IndexLevel level)
		{
			_writer.WriteStartElement( "Level" );

				SetAttribute( "Style", level.Style );
				SaveIndentsAsAttribute( "Indents", level.Indents );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes document metadata as attributes, then one Property child per custom property.
		/// Null or empty metadata values are skipped by SetAttribute, and Modified is written only
		/// when it differs from Created.
		/// </summary>
		private void SaveInfo()
		{
			IInfo info = _report.Info;

			_writer.WriteStartElement( "Info" );

				SetAttribute( "Title", info.Title );
				SetAttribute( "Subject", info.Subject );
				SetAttribute( "Author", info.Author );
				SetAttribute( "Manager", info.Manager );
				SetAttribute( "Company", info.Company );
				SetAttribute( "Creator", info.Creator );
				SetAttribute( "Copyright", info.Copyright );
				SetAttribute( "Category", info.Category );
				SetAttribute( "Keywords", info.Keywords );
				SetAttribute( "Comments", info.Comments );
				SetAttribute( "Created", info.Created );
				if( !info.Modified.Equals( info.Created )) SetAttribute( "Modified", info.Modified );

			// Custom properties are reached through the concrete Info type, not through the IInfo
			// interface.
			Info reportInfo = ( Info )info;

			foreach( KeyValuePair<string, string> property in reportInfo.Properties )
				SaveInfoProperty( property );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// PDF info always records the author type name and the ShowCreator flag.
		/// </summary>
		private void SaveInfo(Preferences.PDF.IPdfInfo info)
		{
			_writer.WriteStartElement("Info");

				SetAttribute( "AuthorType", info.AuthorType.ToString() );
				SetAttribute( "ShowCreator", info.ShowCreator );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// XPS info records only the creator type name.
		/// </summary>
		private void SaveInfo(Preferences.XPS.IXpsInfo info)
		{
			_writer.WriteStartElement("Info");

				SetAttribute("CreatorType", info.CreatorType.ToString());

			_writer.WriteEndElement();
		}
				
		/// <summary>
		/// Each custom property becomes a Property element; a null or empty value leaves out the
		/// Value attribute.
		/// </summary>
		private void SaveInfoProperty(KeyValuePair<string, string> property)
		{
			_writer.WriteStartElement( "Property" );

				SetAttribute( "Name", property.Key );
				SetAttribute( "Value", property.Value );

			_writer.WriteEndElement();
		}

		private void SaveLevel(BookmarkLevel level)
		{
			_writer.WriteStartElement( "Level" );

				SetAttribute( "Opened", level.Opened );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// First defaults to 1 and both offsets to 0; Style and Continue are always written.
		/// </summary>
		private void SaveLineNumbering(SectionLineNumbering ln)
		{
			_writer.WriteStartElement( "LineNumbering" );

				SetAttribute( "Style", ln.Style );
				if( ln.First != 1 ) SetAttribute( "First", ln.First );
				SetAttribute( "Continue", ln.Continue );
				if( ln.OffsetX != 0.0F ) SetAttribute( "OffsetX", ln.OffsetX );
				if( ln.OffsetY != 0.0F ) SetAttribute( "OffsetY", ln.OffsetY );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Element form, used when the compact attribute fails. The Template default depends on the
		/// type: "{0}." for Decimal bullets and "{0})" for every other type, so only a template
		/// that differs from its own type's default is written. Indent 15 and zero offsets are also
		/// omitted.
		/// </summary>
		private void SaveListBullets(string tag, Bullets bullets)
		{
			_writer.WriteStartElement( tag );
			if (bullets.Type != BulletType.None) SetAttribute("Type", bullets.Type.ToString());
			SetAttribute( "Style", bullets.Style );
			if( bullets.Type == BulletType.Decimal )
			{
				if( bullets.Template != "{0}." ) SetAttribute( "Template", bullets.Template );
			}
			else
			{
				if( bullets.Template != "{0})" ) SetAttribute( "Template", bullets.Template );
			}
			if( bullets.Glyph != 0 ) SetAttribute( "Glyph", bullets.Glyph );
			if( bullets.Indent != 15F ) SetAttribute( "Indent", bullets.Indent );
			if( bullets.OffsetX != 0.0F ) SetAttribute( "OffsetX", bullets.OffsetX );
			if( bullets.OffsetY != 0.0F ) SetAttribute( "OffsetY", bullets.OffsetY );
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Falls back to the element form when the template is not the default for its type, or
		/// when the glyph or either offset is set. Otherwise the value is the type and the style
		/// id, with the indent added only when it is not 15; for example Decimal bullets with
		/// indent 20 give "Decimal, Style2, 20".
		/// </summary>
		private bool SaveListBulletsAsAttribute(string name, Bullets bullets)
		{
			if (CheckDefault(bullets)) return true;

			if( bullets.Type == BulletType.Decimal )
			{
				if( bullets.Template != "{0}." ) return false;
			}
			else
			{
				if( bullets.Template != "{0})" ) return false;
			}
			
			string value = null;

			if( bullets.Glyph == 0 && bullets.OffsetX == 0F && bullets.OffsetY == 0F )
			{
				if (bullets.Indent != 15F)
				{
					value = bullets.Type.ToString() + ", " + FormatStyle(bullets.Style) + ", " + bullets.Indent.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = bullets.Type.ToString() + ", " + FormatStyle(bullets.Style);
				}
			}
			if (value != null)
			{
				SetAttribute(name, value);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Identity transforms are omitted. Otherwise all six elements are written in the order
		/// M11, M12, M21, M22, OffsetX, OffsetY.
		/// </summary>
		private void SaveMatrixAsAttribute(string name, Matrix matrix)
		{
			if(!matrix.IsIdentity )
			{
				string value;

				value = matrix.M11.ToString( Converter.NumberFormatInfo ) + ", ";
				value += matrix.M12.ToString( Converter.NumberFormatInfo ) + ", ";
				value += matrix.M21.ToString( Converter.NumberFormatInfo ) + ", ";
				value += matrix.M22.ToString( Converter.NumberFormatInfo ) + ", ";
				value += matrix.OffsetX.ToString( Converter.NumberFormatInfo ) + ", ";
				value += matrix.OffsetY.ToString( Converter.NumberFormatInfo );

				SetAttribute( name, value );
			}
		}

		/// <summary>
		/// Uses the same Source rule as images, but metafiles carry no converter or compressor
		/// settings.
		/// </summary>
		private void SaveMetafile(Graphics.Metafile metafile)
		{
			if( metafile == null ) return;

			if( metafile.Preferences.Embed)
			{
				Resource resource = _rc.GetResource( metafile );
				if( resource != null )
				{
					SetAttribute( "Source", "#Metafile" + resource.Id );
					return;
				}
			}
			else
			{
				SetAttribute( "Source", metafile.Preferences.Location );
			}
		}

		/// <summary>
		/// Collapses like margins: paddings of 3, 3, 3, 3 give "3", and 3, 3, 6, 6 give "3, 6".
		/// </summary>
		private void SavePaddingsAsAttribute(string name, Paddings paddings)
		{
			if (CheckDefault(paddings)) return;

			string value;

			if (paddings.Left == paddings.Right && paddings.Top == paddings.Bottom)
			{
				if (paddings.Left == paddings.Top)
				{
					value = paddings.Left.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = paddings.Left.ToString(Converter.NumberFormatInfo) + ", " + paddings.Top.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = paddings.Left.ToString(Converter.NumberFormatInfo) + ", " + paddings.Right.ToString(Converter.NumberFormatInfo) + ", " + paddings.Top.ToString(Converter.NumberFormatInfo) + ", " + paddings.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Style and the Continue and SkipFirst flags are always written. Template, a non-Normal
		/// Format, a non-default alignment, a First other than 1 and non-zero offsets are written
		/// only when set.
		/// </summary>
		private void SavePageNumbering(PageNumbering pn)
		{
			_writer.WriteStartElement( "PageNumbering" );

				SetAttribute( "Style", pn.Style );
				if( pn.Template != null ) SetAttribute( "Template", pn.Template );
				if( pn.Format != PageNumberFormat.Normal ) SetAttribute( "Format", pn.Format.ToString() );
				SavePageNumberAlignmentAsAttribute( "Alignment", pn.Alignment );
				if( pn.First != 1 ) SetAttribute( "First", pn.First );
				SetAttribute( "Continue", pn.Continue );
				SetAttribute( "SkipFirst", pn.SkipFirst );
				if( pn.OffsetX != 0.0F ) SetAttribute( "OffsetX", pn.OffsetX );
				if( pn.OffsetY != 0.0F ) SetAttribute( "OffsetY", pn.OffsetY );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Right/Bottom is the default here and is skipped. When the vertical is Bottom only the
		/// horizontal name is written, so Left at Bottom gives "Left"; any other vertical gives "H,
		/// V".
		/// </summary>
		private void SavePageNumberAlignmentAsAttribute(string name, PageNumberAlignment alignment)
		{
			if( alignment.Horizontal == Alignment.Right && alignment.Vertical == Alignment.Bottom) return;

			string value;

			if( alignment.Vertical == Alignment.Bottom )
			{
				value = alignment.Horizontal.ToString();
			}
			else
			{
				value = alignment.Horizontal.ToString() + ", " + alignment.Vertical.ToString();
			}

			SetAttribute( name, value );
		}

		/// <summary>
		/// Named page sizes are written by name; unnamed ones use the page size's own ToString
		/// text.
		/// </summary>
		private void SavePageSizeAsAttribute(string name, PageSize pageSize)
		{
			string value = pageSize.Name;
			if (value != null)
			{
				SetAttribute(name, value);
			}
			else
			{
				SetAttribute(name, pageSize.ToString());
			}
		}

		/// <summary>
		/// Null or empty passwords leave out their attribute, so a Password element may be empty.
		/// </summary>
		private void SavePassword(Preferences.PDF.IPassword password)
		{
			_writer.WriteStartElement( "Password" );

				SetAttribute( "Owner", password.Owner );
				SetAttribute( "User", password.User );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one shared text pattern with the id "Text&lt;id&gt;". Tabs, borders and
		/// background are tried as attributes first, and any that fail become child elements after
		/// all attributes, in the order tabs, borders, background.
		/// </summary>
		private void SavePattern(TextPattern pattern, int id)
		{
			_writer.WriteStartElement( "Text" );

				SetAttribute( "Id", "Text" + id );
				SetAttribute( "Style", pattern.Style );
				if( pattern.Heading != TextHeading.Normal ) SetAttribute( "Heading", pattern.Heading.ToString() );
				if (pattern.Interval != 0) SetAttribute("Interval", pattern.Interval);

			SaveTextAlignmentAsAttribute( "Alignment", pattern.Alignment );
			SaveTextIndentsAsAttribute( "Indents", pattern.Indents );
			bool tabs = SaveTextTabsAsAttribute( "Tabs", pattern.Tabs );

			bool borders = SaveBordersAsAttribute( "Borders", pattern.Borders );

			SaveMarginsAsAttribute( "Margins", pattern.Margins );
			SavePaddingsAsAttribute( "Paddings", pattern.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", pattern.Background );

			if (!tabs)
				SaveTextTabs("Tabs", pattern.Tabs);

			if( !borders )
				SaveBorders( "Borders", pattern.Borders );

			if( !background )
				SaveBackground( "Background", pattern.Background );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The header, footer, divider and row patterns follow as children after the table's own
		/// Borders and Background elements.
		/// </summary>
		private void SavePattern(Table.TablePattern pattern, int id)
		{
			_writer.WriteStartElement( "Table" );

				SetAttribute( "Id", "Table" + id );

			bool borders = SaveBordersAsAttribute( "Borders", pattern.Borders );
			
			SaveMarginsAsAttribute( "Margins", pattern.Margins );
			SavePaddingsAsAttribute( "Paddings", pattern.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", pattern.Background );

			if( !borders )
				SaveBorders( "Borders", pattern.Borders );

			if( !background )
				SaveBackground( "Background", pattern.Background );

			SaveTableHeaderPattern( pattern.Header );
			SaveTableFooterPattern( pattern.Footer );
			SaveTableDividerPattern( pattern.Divider );
			SaveTableRowPattern( pattern.Row );

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Like the table pattern, plus a Column pattern child that comes first among the part
		/// patterns.
		/// </summary>
		private void SavePattern(GridPattern pattern, int id)
		{
			_writer.WriteStartElement("Grid");

				SetAttribute( "Id", "Grid" + id );

			bool borders = SaveBordersAsAttribute( "Borders", pattern.Borders );
			
			SaveMarginsAsAttribute( "Margins", pattern.Margins );
			SavePaddingsAsAttribute( "Paddings", pattern.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", pattern.Background );

			if( !borders )
				SaveBorders( "Borders", pattern.Borders );

			if( !background )
				SaveBackground( "Background", pattern.Background );

			SaveGridColumnPattern(pattern.Column);
			SaveGridHeaderPattern(pattern.Header);
			SaveGridFooterPattern(pattern.Footer);
			SaveGridDividerPattern(pattern.Divider);
			SaveGridRowPattern(pattern.Row);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// A flow pattern adds alignment and one Column pattern child.
		/// </summary>
		private void SavePattern(FlowPattern pattern, int id)
		{
			_writer.WriteStartElement("Flow");

				SetAttribute( "Id", "Flow" + id );
				SaveAlignmentAsAttribute("Alignment", pattern.Alignment);

			bool borders = SaveBordersAsAttribute( "Borders", pattern.Borders );
			
			SaveMarginsAsAttribute( "Margins", pattern.Margins );
			SavePaddingsAsAttribute( "Paddings", pattern.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", pattern.Background );

			if( !borders )
				SaveBorders( "Borders", pattern.Borders );

			if( !background )
				SaveBackground( "Background", pattern.Background );

			SaveFlowColumnPattern(pattern.Column);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// StartNumber 1 and Interval 5 are the omitted defaults, the same values Process(List)
		/// compares against when a list has no pattern.
		/// </summary>
		private void SavePattern(ListPattern pattern, int id)
		{
			_writer.WriteStartElement("List");

			SetAttribute("Id", "List" + id);
            
			if (pattern.StartNumber != 1) SetAttribute("StartNumber", pattern.StartNumber);
            
			if (pattern.Interval != 5) SetAttribute("Interval", pattern.Interval);

			bool bullets = SaveListBulletsAsAttribute("Bullets", pattern.Bullets);

			bool borders = SaveBordersAsAttribute("Borders", pattern.Borders);
			
			SaveMarginsAsAttribute("Margins", pattern.Margins);
            
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);

			bool background = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!bullets) SaveListBullets("Bullets", pattern.Bullets);

			if (!borders) SaveBorders("Borders", pattern.Borders);

			if (!background) SaveBackground("Background", pattern.Background);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The tree pattern's only part is the Node pattern, which nests the Caption pattern.
		/// </summary>
		private void SavePattern(TreePattern pattern, int id)
		{
			_writer.WriteStartElement( "Tree" );

				SetAttribute( "Id", "Tree" + id );

			bool borders = SaveBordersAsAttribute( "Borders", pattern.Borders );
			
			SaveMarginsAsAttribute( "Margins", pattern.Margins );
			SavePaddingsAsAttribute( "Paddings", pattern.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", pattern.Background );

			if( !borders )
				SaveBorders( "Borders", pattern.Borders );

			if( !background )
				SaveBackground( "Background", pattern.Background );

			SaveTreeNodePattern( pattern.Node );

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Skips the whole Patterns element when all six collections are empty. Otherwise it writes
		/// the kinds in a fixed order, each with the id the collector assigned. Must run after
		/// SaveStyles because pattern styles are written as style ids.
		/// </summary>
		private void SavePatterns()
		{
			_lc = new Collectors.PatternCollector();
			_report.Process( _lc );

			if( _lc.TextPatterns.Count == 0 && _lc.TablePatterns.Count == 0 && _lc.GridPatterns.Count == 0 && _lc.FlowPatterns.Count == 0 && _lc.ListPatterns.Count == 0 && _lc.TreePatterns.Count == 0 ) return;

			_writer.WriteStartElement( "Patterns" );

			foreach( TextPattern pattern in _lc.TextPatterns )
				SavePattern( pattern, _lc.GetId( pattern ) );

			foreach( Table.TablePattern pattern in _lc.TablePatterns )
				SavePattern( pattern, _lc.GetId( pattern ) );

			foreach( GridPattern pattern in _lc.GridPatterns )
				SavePattern( pattern, _lc.GetId( pattern ) );

			foreach( FlowPattern pattern in _lc.FlowPatterns )
				SavePattern( pattern, _lc.GetId( pattern ) );

			foreach (ListPattern pattern in _lc.ListPatterns)
				SavePattern( pattern, _lc.GetId( pattern ) );

			foreach( TreePattern pattern in _lc.TreePatterns )
				SavePattern( pattern, _lc.GetId( pattern ) );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one shared Pens entry; checkReference is false so the full pen is written instead
		/// of a reference to itself.
		/// </summary>
		private void SavePen(Pen pen, int id)
		{
			_writer.WriteStartElement( "Pen" );

				SetAttribute( "Id", "Pen" + id );
				SavePen( pen, false );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps a pen in an element named by tag; a null pen produces no element.
		/// </summary>
		private void SavePen(string tag, Pen pen, bool checkReference)
		{
			if( pen == null ) return;

			_writer.WriteStartElement( tag );
				SavePen( pen, checkReference );
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a reference for a shared pen. Otherwise it writes Color, then whichever of Width
		/// (default 1), Style (Solid), Cap (Flat), Join (Miter) and MiterLimit (10) differ from
		/// those defaults, then Sealed.
		/// </summary>
		private void SavePen(Pen pen, bool checkReference)
		{
			if( pen == null ) return;

			if( checkReference && _pc.Pens.ContainsKey( pen ) )
			{
				SetAttribute( "Reference", "#Pen" + _pc.Pens[pen] );
				return;
			}

			SetAttribute( "Color", FormatColor( pen.Color ) );
			if( pen.Width != 1.0F ) SetAttribute( "Width", pen.Width.ToString( Converter.NumberFormatInfo ) );
			if( pen.Style != DashStyle.Solid ) SetAttribute( "Style", pen.Style.ToString() );
			if( pen.Cap != LineCap.Flat ) SetAttribute( "Cap", pen.Cap.ToString() );
			if( pen.Join != LineJoin.Miter ) SetAttribute( "Join", pen.Join.ToString() );
			if( pen.MiterLimit != 10F ) SetAttribute( "MiterLimit", pen.MiterLimit.ToString( Converter.NumberFormatInfo ) );
			SetAttribute( "Sealed", pen.IsSealed );
		}
		
		/// <summary>
		/// Packs the pen positionally, so the last non-default field decides how many fields
		/// appear, and earlier default fields are still written to keep positions. A pen that
		/// differs only in its join gives count 5: "&lt;color&gt;, 1, Solid, Flat, &lt;join&gt;". A
		/// null pen writes nothing.
		/// </summary>
		private void SavePenAsAttribute(string name, Pen pen, bool checkReference)
		{
			if( pen == null ) return;

			if( checkReference && _pc.Pens.ContainsKey( pen ) )
			{
				SetAttribute( name, "#Pen" + _pc.Pens[pen] );
				return;
			}

			string value = FormatColor( pen.Color );

			int count = 1;
			if( pen.Width != 1.0F ) count = 2;
			if( pen.Style != DashStyle.Solid ) count = 3;
			if( pen.Cap != LineCap.Flat ) count = 4;
			if( pen.Join != LineJoin.Miter ) count = 5;
			if( pen.MiterLimit != 10F ) count = 6;

			if( count > 1 ) value += ", " + pen.Width.ToString( Converter.NumberFormatInfo );
			if( count > 2 ) value += ", " + pen.Style.ToString();
			if( count > 3 ) value += ", " + pen.Cap.ToString();
			if( count > 4 ) value += ", " + pen.Join.ToString();
			if( count > 5 ) value += ", " + pen.MiterLimit.ToString( Converter.NumberFormatInfo );

			SetAttribute( name, value );
		}

		/// <summary>
		/// Runs before SavePatterns and the section walk, whose border elements call SavePen with
		/// references enabled and so read _pc.
		/// </summary>
		private void SavePens()
		{
			_pc = new Collectors.PenCollector();
			_report.Process( _pc );

			if( _pc.Pens.Count == 0 ) return;

			_writer.WriteStartElement( "Pens" );

			foreach( KeyValuePair<Pen, int> pen in _pc.Pens )
				SavePen( pen.Key, pen.Value );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// All four permission flags are always written, even when none is restricted.
		/// </summary>
		private void SavePermissions(Preferences.PDF.IPermissions permissions)
		{
			_writer.WriteStartElement("Permissions");

				SetAttribute("Add", permissions.Add);
				SetAttribute("Copy", permissions.Copy);
				SetAttribute("Modify", permissions.Modify);
				SetAttribute("Print", permissions.Print);
				
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes "X, Y" only when either coordinate differs from the given default. A center of
		/// 0.25, 0.5 against 0.5, 0.5 gives "0.25, 0.5".
		/// </summary>
		private void SavePointAsAttribute(string name, Graphics.Point point, float defaultX, float defaultY)
		{
			if( point.X != defaultX || point.Y != defaultY )
			{
				string value;

				value = point.X.ToString( Converter.NumberFormatInfo ) + ", ";
				value += point.Y.ToString( Converter.NumberFormatInfo );

				SetAttribute( name, value );
			}
		}

		/// <summary>
		/// PDF, XPS and Printing preferences are always written, in that order, even when they hold
		/// only defaults.
		/// </summary>
		private void SavePreferences()
		{
			_writer.WriteStartElement("Preferences");

				SavePreferences(_report.Preferences.PDF);
				SavePreferences(_report.Preferences.XPS);
				SavePreferences(_report.Preferences.Printing);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Encryptor may be omitted by SaveEncryptor, but Info and Viewer are always written.
		/// </summary>
		private void SavePreferences(Preferences.PDF.IPdfPreferences preferences)
		{
			_writer.WriteStartElement("PDF");

				SaveInfo(preferences.Info);
				SaveViewer(preferences.Viewer);
				SaveEncryptor(preferences.Encryptor);

			_writer.WriteEndElement();
		}

		private void SavePreferences(Preferences.XPS.IXpsPreferences preferences)
		{
			_writer.WriteStartElement("XPS");

				SaveInfo(preferences.Info);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Paper size and orientation are written as their ToString text, and FitToMargins as a
		/// Boolean.
		/// </summary>
		private void SavePreferences(Printing.IPrintPreferences preferences)
		{
			_writer.WriteStartElement("Printing");

				SetAttribute("PaperSize", preferences.PaperSize.ToString());
				SetAttribute("PaperOrientation", preferences.PaperOrientation.ToString());
				SetAttribute("FitToMargins", preferences.FitToMargins);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Start 1 and End -1 are left out as defaults, so a range covering the default span is an
		/// empty Range element.
		/// </summary>
		private void SaveRange(Section.Range range)
		{
			_writer.WriteStartElement( "Range" );

				if( range.Start != 1 ) SetAttribute( "Start", range.Start );
				if( range.End != -1 ) SetAttribute( "End", range.End );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// An empty rectangle is omitted; otherwise it is written as "X, Y, Width, Height".
		/// </summary>
		private void SaveRectangleAsAttribute(string name, Graphics.Rectangle rectangle)
		{
			if( !rectangle.IsEmpty )
			{
				string value;

				value = rectangle.X.ToString( Converter.NumberFormatInfo ) + ", ";
				value += rectangle.Y.ToString( Converter.NumberFormatInfo ) + ", ";
				value += rectangle.Width.ToString( Converter.NumberFormatInfo ) + ", ";
				value += rectangle.Height.ToString( Converter.NumberFormatInfo );

				SetAttribute( name, value );
			}
		}

		/// <summary>
		/// The order matters. Resources come before fonts because font Source values read _rc, and
		/// pens and brushes come before styles and patterns that refer to them. Styles come before
		/// patterns that name styles, and sections come last because they read every collector.
		/// </summary>
		private void SaveReport()
		{
			SaveInfo();
			SavePreferences();
			SaveAttachments();
			SaveResources();
			SavePens();
			SaveBrushes();
			SaveFonts();
			SaveStyles();
			SavePatterns();
			SaveBookmarks();
			SaveSections();
		}

		/// <summary>
		/// The element is named after the resource type, and its Id joins that name with the
		/// numeric id, matching the "#Font&lt;id&gt;"-style references written elsewhere. Image
		/// streams are written unchanged, while fonts and metafiles are rewound and deflated first.
		/// The bytes become base64 text.
		/// </summary>
		private void SaveResource(Resource resource)
		{
			_writer.WriteStartElement( resource.Type.ToString() );

				SetAttribute( "Id", resource.Type.ToString() + resource.Id );

				System.IO.MemoryStream ms = resource.Stream;

				if( resource.Type != ResourceType.Image )
				{
					ms.Position = 0;
					ms = _compressor.Deflate( ms );
				}

				byte[] bytes = ms.ToArray();
				_writer.WriteBase64( bytes, 0, bytes.Length );

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes resources grouped by type: fonts first, then images, then metafiles, by scanning
		/// the list three times. Other resource types are not written.
		/// </summary>
		private void SaveResources()
		{
			_rc = new Collectors.ResourceCollector();
			_report.Process( _rc );

			if( _rc.Resources.Count == 0 ) return;

			_writer.WriteStartElement( "Resources" );

			foreach( Resource resource in _rc.Resources )
			{
				if( resource.Type == ResourceType.Font ) SaveResource( resource );
			}

			foreach( Resource resource in _rc.Resources )
			{
				if( resource.Type == ResourceType.Image ) SaveResource( resource );
			}

			foreach( Resource resource in _rc.Resources )
			{
				if( resource.Type == ResourceType.Metafile ) SaveResource( resource );
			}

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Passing this writer to the report's Process starts the visitor walk, which calls the
		/// Process and Exit overrides below for the sections and their content.
		/// </summary>
		private void SaveSections()
		{
			if( _report.Sections.Count == 0 ) return;

			_writer.WriteStartElement( "Sections" );
				_report.Process( this );
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Margins of 10, 10, 20, 20 give "10, 20", and 10, 12, 20, 20 give "10, 12, 20, 20". The
		/// two-value form is left then top, and the four-value order is left, right, top, bottom.
		/// </summary>
		private void SaveMarginsAsAttribute(string name, Margins margins)
		{
			if (CheckDefault(margins)) return;

			string value;

			if (margins.Left == margins.Right && margins.Top == margins.Bottom)
			{
				if (margins.Left == margins.Top)
				{
					value = margins.Left.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = margins.Left.ToString(Converter.NumberFormatInfo) + ", " + margins.Top.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = margins.Left.ToString(Converter.NumberFormatInfo) + ", " + margins.Right.ToString(Converter.NumberFormatInfo) + ", " + margins.Top.ToString(Converter.NumberFormatInfo) + ", " + margins.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Spacing values are written when non-zero. The font uses the compact form when possible
		/// and never a font reference, while the brush and highlight may point at the shared brush
		/// table. Anything that cannot be flattened becomes a child element after the attributes.
		/// </summary>
		private void SaveStyle(Text.Style style, int id)
		{
			_writer.WriteStartElement( "Style" );

				SetAttribute( "Id", "Style" + id );
				if( style.CharSpacing != 0 ) SetAttribute( "CharSpacing", style.CharSpacing );
				if (style.WordSpacing != 0) SetAttribute( "WordSpacing", style.WordSpacing);

			bool font = SaveFontAsAttribute( "Font", style.Font, style.FontVariant, false );
			bool brush = SaveBrushAsAttribute( "Brush", style.Brush, true );
			bool highlight = SaveBrushAsAttribute( "Highlight", style.Highlight, true );

			if( !font )
				SaveFont( "Font", style.Font, style.FontVariant, false );

			if( !brush )
				SaveBrush( "Brush", style.Brush, true );

			if( !highlight )
				SaveBrush( "Highlight", style.Highlight, true );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Needs _bc filled, because styles refer to shared brushes. The ids assigned here are the
		/// ones FormatStyle and SetAttribute(Style) look up later.
		/// </summary>
		private void SaveStyles()
		{
			_sc = new Collectors.StyleCollector();
			_report.Process( _sc );

			if( _sc.Styles.Count == 0 ) return;

			_writer.WriteStartElement( "Styles" );

			foreach( Text.Style style in _sc.Styles )
				SaveStyle( style, _sc.GetId( style ) );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Table cell patterns allow only horizontal margins; row-level patterns hold the vertical
		/// ones.
		/// </summary>
		private void SaveTableCellPattern(Table.TableCellPattern cell)
		{
			_writer.WriteStartElement( "Cell" );

			SaveAlignmentAsAttribute( "Alignment", cell.Alignment );

			bool borders = SaveBordersAsAttribute( "Borders", cell.Borders );
			
			SaveHorizontalMarginsAsAttribute( "Margins", cell.Margins );
			
			SavePaddingsAsAttribute( "Paddings", cell.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", cell.Background );

			if( !borders )
				SaveBorders( "Borders", cell.Borders );

			if( !background )
				SaveBackground( "Background", cell.Background );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Inner is written only when true, then vertical margins and the nested cell pattern.
		/// </summary>
		private void SaveTableDividerPattern(Table.TableDividerPattern divider)
		{
			_writer.WriteStartElement( "Divider" );

			if( divider.Inner ) SetAttribute( "Inner", true );
			SaveVerticalMarginsAsAttribute( "Margins", divider.Margins );
			SaveTableCellPattern( divider.Cell );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Repeat is written only when true, before the nested cell pattern element.
		/// </summary>
		private void SaveTableFooterPattern(Table.TableFooterPattern footer)
		{
			_writer.WriteStartElement( "Footer" );

			if( footer.Repeat ) SetAttribute( "Repeat", true );
			SaveVerticalMarginsAsAttribute( "Margins", footer.Margins );
			SaveTableCellPattern( footer.Cell );

			_writer.WriteEndElement();
		}
		
		/// <summary>
		/// Same layout as the footer pattern, for the header part.
		/// </summary>
		private void SaveTableHeaderPattern(Table.TableHeaderPattern header)
		{
			_writer.WriteStartElement( "Header" );

			if( header.Repeat ) SetAttribute( "Repeat", true );
			SaveVerticalMarginsAsAttribute( "Margins", header.Margins );
			SaveTableCellPattern( header.Cell );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The row pattern has only vertical margins and its cell pattern.
		/// </summary>
		private void SaveTableRowPattern(Table.TableRowPattern row)
		{
			_writer.WriteStartElement( "Row" );

			SaveVerticalMarginsAsAttribute( "Margins", row.Margins );
			SaveTableCellPattern( row.Cell );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Unlike content alignment, only a Top vertical is dropped, so Left at Bottom gives "Left,
		/// Bottom" here rather than "Bottom".
		/// </summary>
		private void SaveTextAlignmentAsAttribute(string name, TextAlignment alignment)
		{
			if (CheckDefault(alignment)) return;

			string value;

			if (alignment.Vertical == Alignment.Top)
			{
				value = alignment.Horizontal.ToString();
			}
			else
			{
				value = alignment.Horizontal.ToString() + ", " + alignment.Vertical.ToString();
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Writes the text's atoms as mixed content. Consecutive characters are buffered and
		/// written as one string, and the buffer is flushed before any other atom, on a hyperlink
		/// change and on a style change. A hyperlink opens a Link element. A style that differs
		/// from the text's resolved style opens a Block element for characters, or becomes a Style
		/// attribute on other atoms.
		/// </summary>
		private void SaveTextBody(Text.Text text)
		{
			// These flags record whether a Block or Link element is open, so they can be closed in
			// the right order: a Block always closes before the Link around it.
			bool block = false;
			bool link = false;

			// Tracks the style in effect at the current output position. It starts at the text's
			// own style so atoms using that style need no Block.
			Style style = text.StyleResolved;
			Hyperlink hyperlink = null;

			CharBuffer buffer = new CharBuffer();
			// Indentation is switched off so the writer adds no whitespace inside text content.
			// Process(Text) and Exit(Text) switch it back on afterwards.
			_writer.Formatting = Formatting.None;
            bool check; bool create;

			foreach( Atoms.Atom atom in text.Atoms )
			{
				// check forces the style to be re-evaluated for this atom. It is set after a Block
				// or Link was closed because of a hyperlink change, even though the style object
				// is unchanged.
				check = false;

				// Any non-character atom ends the current run of characters.
				if( atom.Type != Atoms.AtomType.Char && buffer.Count > 0 )
				{
					_writer.WriteString( buffer.ToString() );
					buffer.Clear();
				}
				
				// Hyperlinks are compared by reference, so two equal but separate hyperlink
				// objects still start a new Link.
				if(! object.ReferenceEquals( hyperlink, atom.Hyperlink ))
				{
					if( buffer.Count > 0 )
					{
						_writer.WriteString( buffer.ToString() );
						buffer.Clear();
					}

					hyperlink = atom.Hyperlink;

					// Closing the previous link first closes any Block inside it, since elements
					// must nest.
					if( link )
					{
						if( block )
						{
							_writer.WriteEndElement();
							block = false;
						}

						_writer.WriteEndElement();
						check = true;
						link = false;
					}

					// A Block open outside any link is closed before the Link starts, so the Link
					// does not end up inside it. check then lets the following characters reopen a
					// Block if needed.
					if( hyperlink != null )
					{
						if( block )
						{
							_writer.WriteEndElement();
							block = false;
							check = true;
						}

						_writer.WriteStartElement( "Link" );

						SetAttribute("Reference", hyperlink.Reference);

						// If the link's first atom has a new style, the style goes on the Link
						// element itself and check is cleared, so the same characters do not also
						// get a Block.
						if(! object.ReferenceEquals( style, atom.Style ))
						{
							style = atom.Style;

							if(! object.ReferenceEquals( style, text.StyleResolved ))
							{
								SetAttribute( "Style", style );
							}

							check = false;
						}

						link = true;
					}
				}

				create = false;

				// Images and targets carry no style here, so they neither change the tracked style
				// nor close an open Block.
				if( atom.Type != Atoms.AtomType.Image && atom.Type != Atoms.AtomType.Target )
				{
					if( check || !object.ReferenceEquals( style, atom.Style ))
					{
						if( buffer.Count > 0 )
						{
							_writer.WriteString( buffer.ToString() );
							buffer.Clear();
						}

						style = atom.Style;

						if( block )
						{
							_writer.WriteEndElement();
							block = false;
						}

						// Returning to the text's own style only closes the Block; no new Block or
						// Style attribute is needed.
						if(! object.ReferenceEquals( style, text.StyleResolved ))
						{
							create = true;
						}
					}
				}

				switch( atom.Type )
				{
					case Atoms.AtomType.Char :
					{
						// The Block is opened only when a character follows the style change.
						// Other atom types write the style as their own attribute instead.
						if( create )
						{
							_writer.WriteStartElement( "Block" );
							SetAttribute( "Style", style );
							block = true;
						}

						Atoms.Char c = ( Atoms.Char )atom;
						buffer.Add( c.Value );
					}
					break;

					case Atoms.AtomType.MergeCode :
					{
						Atoms.MergeCode mergeCode = ( Atoms.MergeCode )atom;
						_writer.WriteStartElement( "MergeCode" );
						SetAttribute( "Name", mergeCode.Name );
						if( create )
						{
							SetAttribute( "Style", style );
						}
						_writer.WriteEndElement();
					}
					break;

                    case Atoms.AtomType.DateTime:
					{
						Atoms.DateTime dateTime = ( Atoms.DateTime )atom;
						_writer.WriteStartElement( "DateTime" );
						SetAttribute( "Format", dateTime.Format );
						if( create )
						{
							SetAttribute( "Style", style );
						}
						_writer.WriteEndElement();
					}
					break;

					case Atoms.AtomType.PageNumber :
					{
						Atoms.PageNumber pageNumber = ( Atoms.PageNumber )atom;
						_writer.WriteStartElement( "PageNumber" );
						if( pageNumber.Format != PageNumberFormat.Normal ) SetAttribute( "Format", pageNumber.Format.ToString() );
						if( create )
						{
							SetAttribute( "Style", style );
						}
						_writer.WriteEndElement();
					}
					break;

					case Atoms.AtomType.Leader :
					{
						Atoms.Leader leader = ( Atoms.Leader )atom;
						_writer.WriteStartElement( "Leader" );
						if( leader.Format != LeaderFormat.Spaces ) SetAttribute( "Format", leader.Format.ToString() );
						if( create )
						{
							SetAttribute( "Style", style );
						}
						_writer.WriteEndElement();
					}
					break;

					case Atoms.AtomType.Target :
					{
						Atoms.Target target = ( Atoms.Target )atom;
						_writer.WriteStartElement( "Target" );
						// Name and Caption come from the target's value; null or empty ones are
						// left out.
						SetAttribute( "Name", target.Value.Name );
						SetAttribute( "Caption", target.Value.Caption );
						_writer.WriteEndElement();
					}
					break;

					case Atoms.AtomType.Image:
					{
						Atoms.Image image = ( Atoms.Image )atom;

						_writer.WriteStartElement( "Image" );

						SaveImage( image.Value );

						// The image's natural size is converted from pixels to points, and Width
						// and Height are written only when the atom's size differs from it.
						float width = Converter.PixelsToPoints( image.Value.Width );
						float height = Converter.PixelsToPoints( image.Value.Height );

						if( width != image.Size.Width ) SetAttribute( "Width", image.Size.Width );
						if( height != image.Size.Height ) SetAttribute( "Height", image.Size.Height );

						SaveIndentsAsAttribute( "Indents", image.Indents );
						// Bottom is the inline image alignment left out as default.
						if( image.Alignment != ImageAlignment.Bottom ) SetAttribute( "Alignment", image.Alignment.ToString() );

						_writer.WriteEndElement();
					}
					break;
				}
			}

			// The final flush and closes, Block before Link, balance the elements opened in the
			// loop.
			if( buffer.Count > 0 )
				_writer.WriteString( buffer.ToString() );

			if( block )
				_writer.WriteEndElement();

			if( link )
				_writer.WriteEndElement();
		}

		/// <summary>
		/// The first-letter setting records its style and any non-default indents.
		/// </summary>
		private void SaveTextFirstLetter(FirstLetter fl)
		{
			_writer.WriteStartElement( "FirstLetter" );

				SetAttribute( "Style", fl.Style );
				SaveIndentsAsAttribute( "Indents", fl.Indents );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one value when First, Left and Right are equal, "Left, Right" when First is zero,
		/// and "First, Left, Right" otherwise. First 0, Left 10, Right 5 gives "10, 5", and First
		/// 20, Left 10, Right 0 gives "20, 10, 0".
		/// </summary>
		private void SaveTextIndentsAsAttribute(string name, Text.Indents indents)
		{
			if (CheckDefault(indents)) return;

			string value;

			if (indents.First == indents.Left && indents.First == indents.Right)
			{
				value = indents.First.ToString(Converter.NumberFormatInfo);
			}
			else if (indents.First == 0)
			{
				value = indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Right.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = indents.First.ToString(Converter.NumberFormatInfo) + ", " + indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Right.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Text line numbering has no Continue flag, unlike section line numbering.
		/// </summary>
		private void SaveTextLineNumbering(TextLineNumbering ln)
		{
			_writer.WriteStartElement( "LineNumbering" );

				SetAttribute( "Style", ln.Style );
				if( ln.First != 1 ) SetAttribute( "First", ln.First );
				if( ln.OffsetX != 0.0F ) SetAttribute( "OffsetX", ln.OffsetX );
				if( ln.OffsetY != 0.0F ) SetAttribute( "OffsetY", ln.OffsetY );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Offset 35 and a Spaces leader are left out, the same defaults CheckDefault(Tabs) uses.
		/// </summary>
		private void SaveTextTab(Tab tab)
		{
			_writer.WriteStartElement("Tab");

			if (tab.Offset != 35F) SetAttribute("Offset", tab.Offset);
			if (tab.Leader != LeaderFormat.Spaces) SetAttribute("Leader", tab.Leader.ToString());

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The default stop's settings go on the Tabs element itself, and each explicit stop
		/// becomes a Tab child in collection order.
		/// </summary>
		private void SaveTextTabs(string tag, Tabs tabs)
		{
			_writer.WriteStartElement(tag);

			if (tabs.Default.Offset != 35F) SetAttribute("Offset", tabs.Default.Offset);
			if (tabs.Default.Leader != LeaderFormat.Spaces) SetAttribute("Leader", tabs.Default.Leader.ToString());

			foreach (Tab tab in tabs.Content)
				SaveTextTab(tab);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Only tabs without explicit stops fit in an attribute: "20" for a default stop at offset
		/// 20 with spaces, or "20, &lt;leader&gt;" otherwise. Explicit stops return false so the
		/// caller writes the Tabs element.
		/// </summary>
		private bool SaveTextTabsAsAttribute(string name, Tabs tabs)
		{
			if (CheckDefault(tabs)) return true;

			if (tabs.Content.Count > 0) return false;

			string value;

			if (tabs.Default.Leader == LeaderFormat.Spaces)
			{
				value = tabs.Default.Offset.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = tabs.Default.Offset.ToString(Converter.NumberFormatInfo) + ", " + tabs.Default.Leader.ToString();
			}

			SetAttribute(name, value);
			return true;
		}

		/// <summary>
		/// Dots is the TOC leader left out as default.
		/// </summary>
		private void SaveTOCLevel(Level level)
		{
			_writer.WriteStartElement( "Level" );

				SetAttribute( "Style", level.Style );
				SaveIndentsAsAttribute( "Indents", level.Indents );
				if( level.Leader != LeaderFormat.Dots ) SetAttribute( "Leader", level.Leader.ToString() );

			_writer.WriteEndElement();
		}
	
		/// <summary>
		/// Vertical is the caption layout left out as default.
		/// </summary>
		private void SaveTreeCaptionPattern(TreeCaptionPattern caption)
		{
			_writer.WriteStartElement( "Caption" );

			if( caption.Layout != Layout.Vertical ) SetAttribute( "Layout", caption.Layout.ToString() );

			SaveAlignmentAsAttribute( "Alignment", caption.Alignment );

			bool borders = SaveBordersAsAttribute( "Borders", caption.Borders );
			
			SaveMarginsAsAttribute( "Margins", caption.Margins );
			SavePaddingsAsAttribute( "Paddings", caption.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", caption.Background );

			if( !borders )
				SaveBorders( "Borders", caption.Borders );

			if( !background )
				SaveBackground( "Background", caption.Background );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Tree lines use the optimized pen text, so a solid width-1 pen is written as its color
		/// alone.
		/// </summary>
		private void SaveTreeLinesAsAttribute(string name, Lines lines)
		{
			if (CheckDefault(lines)) return;
            
			SetAttribute(name, FormatPen(lines.Pen, true));
		}

		/// <summary>
		/// Indent 10 and Interval 5 are the node defaults, the same values Process(Node) uses when
		/// a tree has no pattern.
		/// </summary>
		private void SaveTreeNodePattern(TreeNodePattern node)
		{
			_writer.WriteStartElement( "Node" );

			if( node.Indent != 10F ) SetAttribute( "Indent", node.Indent );
			if( node.Interval != 5F ) SetAttribute( "Interval", node.Interval );

			SaveTreeLinesAsAttribute( "Lines", node.Lines );

			SaveTreeCaptionPattern( node.Caption );

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Equal top and bottom collapse to one number; 4 and 6 give "4, 6".
		/// </summary>
		private void SaveVerticalMarginsAsAttribute(string name, VerticalMargins margins)
		{
			if (CheckDefault(margins)) return;

			string value;

			if (margins.Top == margins.Bottom)
			{
				value = margins.Top.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = margins.Top.ToString(Converter.NumberFormatInfo) + ", " + margins.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// All five viewer flags are always written.
		/// </summary>
		private void SaveViewer(Preferences.PDF.IViewer viewer)
		{
			_writer.WriteStartElement("Viewer");

				SetAttribute("HideToolbar", viewer.HideToolbar);
				SetAttribute("HideMenubar", viewer.HideMenubar);
				SetAttribute("HideWindowUI", viewer.HideWindowUI);
				SetAttribute("FitWindow", viewer.FitWindow);
				SetAttribute("CenterWindow", viewer.CenterWindow);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Mirrors SaveHeight: relative value 25 without a constraint gives "25%", and with bounds
		/// 10 and 300 gives "25% [10, 300]".
		/// </summary>
		private void SaveWidth(Width width)
		{
			switch( width.Type )
			{
				case WidthType.Fixed :
				SetAttribute( "Width", ( ( FixedWidth )width ).Value );
				break;

				case WidthType.Relative :
				{
					RelativeWidth relativeWidth = ( RelativeWidth )width;
					if( relativeWidth.Constraint != null )
					{
						SetAttribute("Width", relativeWidth.Value.ToString(Converter.NumberFormatInfo) + "% [" + relativeWidth.Constraint.Min.ToString(Converter.NumberFormatInfo) + ", " + relativeWidth.Constraint.Max.ToString(Converter.NumberFormatInfo) + "]");
					}
					else
					{
						SetAttribute("Width", relativeWidth.Value.ToString(Converter.NumberFormatInfo) + "%");
					}
				}
				break;

				case WidthType.Max :
				SetAttribute( "Width", "Max" );
				break;

				case WidthType.Auto :
				SetAttribute( "Width", "Auto" );
				break;
			}
		}

		#endregion SaveAttribute 
		#region SetAttribute 

		/// <summary>
		/// The only overload that skips null and empty strings. Many callers pass optional values,
		/// such as locations, templates and formatted colors, without checking them first.
		/// </summary>
		private void SetAttribute(string name, string value)
		{
			if( string.IsNullOrEmpty( value )) return;

			_writer.WriteAttributeString( name, value );
		}
		
		/// <summary>
		/// Always writes, zero included; callers skip their own defaults before calling.
		/// </summary>
		private void SetAttribute(string name, int value)
		{
			_writer.WriteAttributeString( name, value.ToString() );
		}

		/// <summary>
		/// Floats are formatted with Converter.NumberFormatInfo instead of the current culture's
		/// settings.
		/// </summary>
		private void SetAttribute(string name, float value)
		{
			_writer.WriteAttributeString( name, value.ToString( Converter.NumberFormatInfo ) );
		}

		/// <summary>
		/// Writes "True" or "False", the Boolean.ToString forms.
		/// </summary>
		private void SetAttribute(string name, bool value)
		{
			_writer.WriteAttributeString( name, value.ToString() );
		}

		/// <summary>
		/// Dates use Converter.DateTimeFormatInfo for a fixed format.
		/// </summary>
		private void SetAttribute(string name, DateTime value)
		{
			_writer.WriteAttributeString( name, Convert.ToString( value, Converter.DateTimeFormatInfo ) );
		}

		/// <summary>
		/// A null color writes nothing; otherwise the color's name or hex form is written.
		/// </summary>
		private void SetAttribute(string name, Color value)
		{
			if( value == null ) return;

			_writer.WriteAttributeString( name, FormatColor( value ));
		}

		/// <summary>
		/// Writes "Style&lt;id&gt;" when the style is in the collected table; an uncollected style,
		/// with id -1, writes nothing.
		/// </summary>
		private void SetAttribute(string name, Text.Style value)
		{
			int id = _sc.GetId( value );
			if( id != -1 ) _writer.WriteAttributeString( name, "Style" + id );
		}

		/// <summary>
		/// Each pattern overload prefixes the collector id with its kind's name, matching the Id
		/// attributes written in SavePatterns, for example "Text4" or "Table2".
		/// </summary>
		private void SetAttribute(string name, TextPattern value)
		{
			int id = _lc.GetId( value );
			if( id != -1 ) _writer.WriteAttributeString( name, "Text" + id );
		}
		
		private void SetAttribute(string name, Table.TablePattern value)
		{
			int id = _lc.GetId( value );
			if( id != -1 ) _writer.WriteAttributeString( name, "Table" + id );
		}

		private void SetAttribute(string name, GridPattern value)
		{
			int id = _lc.GetId(value);
			if (id != -1) _writer.WriteAttributeString(name, "Grid" + id);
		}
		
		private void SetAttribute(string name, FlowPattern value)
		{
			int id = _lc.GetId( value );
			if( id != -1 ) _writer.WriteAttributeString( name, "Flow" + id );
		}
		
		private void SetAttribute(string name, ListPattern value)
		{
			int id = _lc.GetId( value );
			if( id != -1 ) _writer.WriteAttributeString( name, "List" + id );
		}

		private void SetAttribute(string name, TreePattern value)
		{
			int id = _lc.GetId( value );
			if( id != -1 ) _writer.WriteAttributeString( name, "Tree" + id );
		}

		#endregion SetAttribute 

		#endregion Private Methods  

		#region Exit Methods 
		#region Segment 

		/// <summary>
		/// Each Exit closes the element its Process opened. The visitor calls it after the
		/// element's children, so the start and end tags surround them.
		/// </summary>
		public override void Exit(Section.Decoration decoration)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Closes the Page element opened in Process(SectionPage).
		/// </summary>
		public override void Exit(SectionPage page)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Closes the Segment element; Header and Footer segments have their own Exit overloads.
		/// </summary>
		public override void Exit( Segment.Segment segment )
		{
			_writer.WriteEndElement();
		}

		public override void Exit( Segment.SegmentHeader header )
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit( Segment.SegmentFooter footer )
		{
			_writer.WriteEndElement();
		}

		#endregion Segment
		#region QuickText 

		public override void Exit(QuickText.QuickText text)
		{
			_writer.WriteEndElement();
		}

		#endregion QuickText 
		#region QuickImage 

		public override void Exit(QuickImage image)
		{
			_writer.WriteEndElement();
		}

		#endregion QuickImage 
		#region QuickList 

		public override void Exit(QuickList.QuickList list)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(QuickList.QuickListItem item)
		{
			_writer.WriteEndElement();
		}

		#endregion QuickList 
		#region QuickTable 

		public override void Exit(QuickTable.QuickTable table)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Header, footer and divider Exits close an element only when the row has cells. This
		/// mirrors the early return in the matching Process, which opens nothing for an empty row,
		/// so the tags stay balanced.
		/// </summary>
		public override void Exit(QuickTableHeader header)
		{
			if( header.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(QuickTableFooter footer)
		{
			if( footer.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(QuickTableDivider divider)
		{
			if( divider.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(QuickTableRow row)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(TextCell cell)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(ImageCell cell)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(ContainerCell cell)
		{
			_writer.WriteEndElement();
		}

		#endregion QuickTable
		#region Text 

		/// <summary>
		/// Closes the Text element and turns indentation back on, since SaveTextBody switched it
		/// off.
		/// </summary>
		public override void Exit( Text.Text text )
		{
			_writer.WriteEndElement();

			_writer.Formatting = Formatting.Indented;
		}

		#endregion Text 
		#region Image 

		public override void Exit( Image image )
		{
			_writer.WriteEndElement();
		}

		#endregion Image 
		#region Metafile 

		public override void Exit( Metafile metafile )
		{
			_writer.WriteEndElement();
		}

		#endregion Metafile
		#region Rule 

		public override void Exit(Rule rule)
		{
			_writer.WriteEndElement();
		}

		#endregion Rule 
		#region Gap 

		public override void Exit(Gap gap)
		{
			_writer.WriteEndElement();
		}

		#endregion Gap 
		#region Group 

		public override void Exit(Group group)
		{
			_writer.WriteEndElement();
		}

		#endregion Group 
		#region Chain 

		public override void Exit(Chain chain)
		{
			_writer.WriteEndElement();
		}

		#endregion Chain
		#region Band 

		/// <summary>
		/// Band parts use Content rather than Cells for the same empty test as Process(BandHeader).
		/// </summary>
		public override void Exit(BandHeader header)
		{
			if( header.Content.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(Band.Band band)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Band footers follow the same rule as band headers: no content means no element to close.
		/// </summary>
		public override void Exit(BandFooter footer)
		{
			if( footer.Content.Count > 0 ) _writer.WriteEndElement();
		}
		
		public override void Exit(BandDivider divider)
		{
			if( divider.Content.Count > 0 ) _writer.WriteEndElement();
		}

		#endregion Band
		#region Table 

		public override void Exit(Table.Table table)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Table headers, footers and dividers close only when they have cells, matching their
		/// Process methods.
		/// </summary>
		public override void Exit(Table.TableHeader header)
		{
			if( header.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(Table.TableFooter footer)
		{
			if( footer.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(Table.TableDivider divider)
		{
			if( divider.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(Table.TableRow row)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(Table.TableCell cell)
		{
			_writer.WriteEndElement();
		}
		
		#endregion Table
		#region Grid 

		public override void Exit(GridColumn column)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Grid headers, footers and dividers follow the same cell-count rule as table ones.
		/// </summary>
		public override void Exit(GridHeader header)
		{
			if( header.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(GridFooter footer)
		{
			if( footer.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit(GridDivider divider)
		{
			if( divider.Cells.Count > 0 ) _writer.WriteEndElement();
		}

		public override void Exit( GridRow row )
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit( GridCell cell )
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(Grid.Grid grid)
		{
			_writer.WriteEndElement();
		}

		#endregion Grid
		#region Flow 

		public override void Exit(FlowColumn column)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(FlowColumnBreak columnBreak)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(RowBreak rowBreak)
		{
			_writer.WriteEndElement();
		}

		#endregion Flow
		#region List 
		
		public override void Exit(List.List list)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(ListItem item)
		{
			_writer.WriteEndElement();
		}

		#endregion List 
		#region Flow 
		
		public override void Exit(Flow.Flow flow)
		{
			_writer.WriteEndElement();
		}

		#endregion Flow
		#region Tree 

		public override void Exit(Tree.Tree tree)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Node node)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Tree.Caption caption)
		{
			_writer.WriteEndElement();
		}

		#endregion Tree
		#region Site 

		public override void Exit(Site site)
		{
			_writer.WriteEndElement();
		}

		#endregion Site
		#region Shapes 

		public override void Exit(Shapes.Label label)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Line line)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Polyline polyline)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Polygon polygon)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Rectangle rectangle)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Ellipse ellipse)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Arc arc)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Pie pie)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Path path )
		{
			_writer.WriteEndElement();
		}

		#endregion Shapes
		#region Canvas 
		
		public override void Exit( Canvas canvas )
		{
			_writer.WriteEndElement();
		}

		#endregion Canvas
		#region Layout 

		public override void Exit(Rotator rotator)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(Container container)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(Condition condition)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Stretcher stretcher)
		{
			_writer.WriteEndElement();
		}

		#endregion Layout
		#region Layout2 

		public override void Exit( Dummy dummy )
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit( PageBreak pageBreak )
		{
			_writer.WriteEndElement();
		}

		#endregion Layout2
		#region TOC 

		public override void Exit(TOC.TOC toc)
		{
			_writer.WriteEndElement();
		}

		#endregion TOC
		#region Index 
		
		public override void Exit(Index.Index index)
		{
			_writer.WriteEndElement();
		}
		
		#endregion Index
		#region Section 
		
		public override void Exit(Section.Section section)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(SectionHeader header)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(SectionFooter footer)
		{
			_writer.WriteEndElement();
		}
		
		public override void Exit(Stationery stationery)
		{
			_writer.WriteEndElement();
		}
		
		#endregion Section
		#endregion Exit Methods  

		#region Process Methods 
		#region Section 

		/// <summary>
		/// Page settings are written relative to the current section in _section. Width and Height
		/// are written only when they differ from the section's page size. Each box property is
		/// written only when the page holds a different object from the section's, and a different
		/// object that is empty is written as "Default" so the difference is still recorded.
		/// </summary>
		public override void Process(SectionPage page)
		{
			_writer.WriteStartElement("Page");

			if (page.Blank) SetAttribute("Blank", true);
			if (page.Width != _section.PageSize.Width) SetAttribute("Width", page.Width);
			if (page.Height != _section.PageSize.Height) SetAttribute("Height", page.Height);

            // Both flags start true, so child elements are written only when an attribute attempt
            // was made and failed.
            bool borders = true; bool background = true;

			if (!object.ReferenceEquals(page.Borders, _section.PageBordersResolved))
			{
				if (CheckDefault(page.Borders))
				{
					SetAttribute("Borders", "Default");
				}
				else
				{
					borders = SaveBordersAsAttribute("Borders", page.Borders);
				}
			}

			if (!object.ReferenceEquals(page.Margins, _section.PageMarginsResolved))
			{
				if (CheckDefault(page.Margins))
				{
					SetAttribute("Margins", "Default");
				}
				else
				{
					SaveMarginsAsAttribute("Margins", page.Margins);
				}
			}

			if (!object.ReferenceEquals(page.Paddings, _section.PagePaddings))
			{
				if (CheckDefault(page.Paddings))
				{
					SetAttribute("Paddings", "Default");
				}
				else
				{
					SavePaddingsAsAttribute("Paddings", page.Paddings);
				}
			}

			if (!object.ReferenceEquals(page.Background, _section.PageBackground))
			{
				if (CheckDefault(page.Background))
				{
					SetAttribute("Background", "Default");
				}
				else
				{
					background = SaveBackgroundAsAttribute("Background", page.Background);
				}
			}

			if (!borders) SaveBorders("Borders", page.Borders);
			if( !background )
				SaveBackground( "Background", page.Background );
		}
		
		/// <summary>
		/// Alignment and margins use the resolved values, while borders, paddings and background
		/// use the segment's own.
		/// </summary>
		public override void Process(Segment.Segment segment)
		{
			_writer.WriteStartElement( "Segment" );

			if( segment.Stretch ) SetAttribute( "Stretch", true );

			SaveAlignmentAsAttribute( "Alignment", segment.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", segment.Borders );
			
			SaveMarginsAsAttribute( "Margins", segment.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", segment.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", segment.Background );

			if( !borders )
				SaveBorders( "Borders", segment.Borders );

			if( !background )
				SaveBackground( "Background", segment.Background );
		}

		/// <summary>
		/// Height is written unless Auto, Layout unless Vertical, and Repeat always.
		/// </summary>
		public override void Process(Segment.SegmentHeader header)
		{
			_writer.WriteStartElement( "Header" );

			if( header.Height.Type != HeightType.Auto ) SaveHeight( header.Height );
			if( header.Layout != Layout.Vertical ) SetAttribute( "Layout", header.Layout.ToString() );

			SetAttribute( "Repeat", header.Repeat );
			SaveAlignmentAsAttribute( "Alignment", header.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", header.Borders );
			
			SaveMarginsAsAttribute( "Margins", header.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", header.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", header.Background );

			if( !borders )
				SaveBorders( "Borders", header.Borders );

			if( !background )
				SaveBackground( "Background", header.Background );
		}

		/// <summary>
		/// Same fields as the segment header, under a Footer element.
		/// </summary>
		public override void Process(Segment.SegmentFooter footer)
		{
			_writer.WriteStartElement( "Footer" );

			if( footer.Height.Type != HeightType.Auto ) SaveHeight( footer.Height );
			if( footer.Layout != Layout.Vertical ) SetAttribute( "Layout", footer.Layout.ToString() );

			SetAttribute( "Repeat", footer.Repeat );
			SaveAlignmentAsAttribute( "Alignment", footer.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", footer.Borders );
			
			SaveMarginsAsAttribute( "Margins", footer.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", footer.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", footer.Background );

			if( !borders )
				SaveBorders( "Borders", footer.Borders );

			if( !background )
				SaveBackground( "Background", footer.Background );
		}

		#endregion Section
		#region QuickText 

		/// <summary>
		/// Content is always written when non-empty, and Indent and Interval when non-zero. Font
		/// and brush may refer to the shared tables; a font or brush that cannot be flattened
		/// becomes a child element after all attributes.
		/// </summary>
		public override void Process(QuickText.QuickText text)
		{
			_writer.WriteStartElement( "QuickText" );

			SetAttribute( "Content", text.Content );
			if( text.Indent != 0 ) SetAttribute( "Indent", text.Indent );
            if (text.Interval != 0) SetAttribute("Interval", text.Interval);
			if( text.KeepSolid ) SetAttribute( "KeepSolid", true );

			bool font = SaveFontAsAttribute( "Font", text.Font, FontVariant.Normal, true );
			bool brush = SaveBrushAsAttribute( "Brush", text.Brush, true );

			SaveTextAlignmentAsAttribute( "Alignment", text.Alignment );
			SaveMarginsAsAttribute( "Margins", text.MarginsResolved );

			if( !font )
				SaveFont( "Font", text.Font, FontVariant.Normal, true );

			if( !brush )
				SaveBrush( "Brush", text.Brush, true );
		}

		#endregion QuickText 
		#region QuickImage 

		/// <summary>
		/// SaveImage puts Source and compression settings first. A null transparent color is
		/// skipped, and Alpha 1 is left out as default.
		/// </summary>
		public override void Process(QuickImage image)
		{
			_writer.WriteStartElement( "QuickImage" );

			SaveImage( image.Value );
			SetAttribute( "TransparentColor", image.TransparentColor );
			if( image.Alpha != 1.0F ) SetAttribute( "Alpha", image.Alpha );
			if( image.Stretch ) SetAttribute( "Stretch", true);

			SaveMarginsAsAttribute( "Margins", image.MarginsResolved );
		}

		#endregion QuickImage Region
		#region QuickList 

		/// <summary>
		/// Numbered and KeepSolid are written only when true, and Interval only when it is not 5.
		/// </summary>
		public override void Process(QuickList.QuickList list)
		{
			_writer.WriteStartElement( "QuickList" );

			if( list.Numbered ) SetAttribute( "Numbered", list.Numbered );
			if( list.Interval != 5F ) SetAttribute( "Interval", list.Interval );
			if( list.KeepSolid ) SetAttribute( "KeepSolid", true );

			bool font = SaveFontAsAttribute( "Font", list.Font, FontVariant.Normal, true );
			bool brush = SaveBrushAsAttribute( "Brush", list.Brush, true );

			SaveMarginsAsAttribute( "Margins", list.MarginsResolved );

			if( !font )
				SaveFont( "Font", list.Font, FontVariant.Normal, true );

			if( !brush )
				SaveBrush( "Brush", list.Brush, true );
		}
		
		/// <summary>
		/// Item content is an attribute, so an item needs no child elements of its own.
		/// </summary>
		public override void Process(QuickList.QuickListItem item)
		{
			_writer.WriteStartElement( "Item" );

			SetAttribute( "Content", item.Content );
			if( item.KeepSolid ) SetAttribute( "KeepSolid", true );
			if( item.KeepWithNext ) SetAttribute( "KeepWithNext", true );
		}

		#endregion QuickList 
		#region QuickTable 

		/// <summary>
		/// Each column width becomes a Column child, written after the Borders and Background
		/// children.
		/// </summary>
		public override void Process(QuickTable.QuickTable table)
		{
			_writer.WriteStartElement( "QuickTable" );

			if( table.KeepSolid ) SetAttribute( "KeepSolid", true );
			if( table.Stretch ) SetAttribute( "Stretch", true );

			bool borders = SaveBordersAsAttribute( "Borders", table.Borders );
			
			SaveMarginsAsAttribute( "Margins", table.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", table.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", table.Background );

			if( !borders )
				SaveBorders( "Borders", table.Borders );

			if( !background )
				SaveBackground( "Background", table.Background );

			foreach( float column in table.Columns )
			{
				_writer.WriteStartElement( "Column" );
				SetAttribute( "Width", column );
				_writer.WriteEndElement();
			}
		}
		
		/// <summary>
		/// An empty header opens no element. Exit(QuickTableHeader) applies the same Cells test so
		/// the start and end tags stay paired.
		/// </summary>
		public override void Process(QuickTableHeader header)
		{
			if( header.Cells.Count == 0 ) return;

			_writer.WriteStartElement( "Header" );

			if( header.Height.Type != HeightType.Auto ) SaveHeight( header.Height );
			if( header.Repeat ) SetAttribute( "Repeat", true );
		}

		public override void Process(QuickTableFooter footer)
		{
			if( footer.Cells.Count == 0 ) return;

			_writer.WriteStartElement( "Footer" );

			if( footer.Height.Type != HeightType.Auto ) SaveHeight( footer.Height );
			if( footer.Repeat ) SetAttribute( "Repeat", true );
		}

		public override void Process(QuickTableDivider divider)
		{
			if( divider.Cells.Count == 0 ) return;

			_writer.WriteStartElement( "Divider" );

			if( divider.Height.Type != HeightType.Auto ) SaveHeight( divider.Height );
			if( divider.Inner ) SetAttribute( "Inner", true );
		}

		/// <summary>
		/// KeepSolid is written only while the row height is Auto; KeepWithNext is written whenever
		/// it is set.
		/// </summary>
		public override void Process(QuickTableRow row)
		{
			_writer.WriteStartElement( "Row" );

			if( row.Height.Type != HeightType.Auto ) SaveHeight( row.Height );
			if( row.KeepSolid && row.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );
			if( row.KeepWithNext ) SetAttribute( "KeepWithNext", true );
		}

		/// <summary>
		/// ColSpan 1, Indent 0 and Interval 0 are left out. Borders are taken from the resolved
		/// value, which may come from the table rather than the cell.
		/// </summary>
		public override void Process(TextCell cell)
		{
			_writer.WriteStartElement( "TextCell" );

			SetAttribute( "Content", cell.Content );
			if( cell.ColSpan != 1 ) SetAttribute( "ColSpan", cell.ColSpan );
			if( cell.Indent != 0 ) SetAttribute( "Indent", cell.Indent );
            if (cell.Interval != 0) SetAttribute("Interval", cell.Interval);
			
			bool font = SaveFontAsAttribute( "Font", cell.Font, FontVariant.Normal, true );
			bool brush = SaveBrushAsAttribute( "Brush", cell.Brush, true );

			SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
			
			SaveMarginsAsAttribute( "Margins", cell.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", cell.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", cell.Background );

			if( !font )
				SaveFont( "Font", cell.Font, FontVariant.Normal, true );

			if( !brush )
				SaveBrush( "Brush", cell.Brush, true );

			if( !borders )
				SaveBorders( "Borders", cell.BordersResolved );

			if( !background )
				SaveBackground( "Background", cell.Background );
		}
		
		/// <summary>
		/// Images in cells share the Source and compression attributes with other image elements
		/// through SaveImage.
		/// </summary>
		public override void Process(ImageCell cell)
		{
			_writer.WriteStartElement( "ImageCell" );

			SaveImage( cell.Image );
			if( cell.ColSpan != 1 ) SetAttribute( "ColSpan", cell.ColSpan );
			SetAttribute( "TransparentColor", cell.TransparentColor );
			if( cell.Alpha != 1F ) SetAttribute( "Alpha", cell.Alpha );

			SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
			
			SaveMarginsAsAttribute( "Margins", cell.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", cell.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", cell.Background );

			if( !borders )
				SaveBorders( "Borders", cell.BordersResolved );

			if( !background )
				SaveBackground( "Background", cell.Background );
		}
		
		/// <summary>
		/// Container cells hold only box properties; their content is written by the visitor as
		/// nested elements.
		/// </summary>
		public override void Process(ContainerCell cell)
		{
			_writer.WriteStartElement( "ContainerCell" );

			if( cell.ColSpan != 1 ) SetAttribute( "ColSpan", cell.ColSpan );

			SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
			
			SaveMarginsAsAttribute( "Margins", cell.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", cell.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", cell.Background );

			if( !borders )
				SaveBorders( "Borders", cell.BordersResolved );

			if( !background )
				SaveBackground( "Background", cell.Background );
		}

		#endregion QuickTable 
		#region Text 

        /// <summary>
        /// With a pattern, the Pattern id is written and each property is compared by reference
        /// with the pattern's object. A shared object writes nothing, a different empty one writes
        /// "Default", and a different non-empty one is written in full. Without a pattern, every
        /// non-default property is written. Settings that need elements follow all attributes, and
        /// if any were written the text content is wrapped in a Body element.
        /// </summary>
        public override void Process(Text.Text text)
        {
            _writer.WriteStartElement("Text");

            // These flags stay true unless an attribute attempt fails, so only failed settings are
            // written again as elements.
            bool borders = true;
            bool background = true;
            bool tabs = true;

            SaveAttachedProperties(text);

            // Max width and Auto height are the omitted defaults for text.
            if (text.Width.Type != WidthType.Max) SaveWidth(text.Width);
            if (text.Height.Type != HeightType.Auto) SaveHeight(text.Height);

            Text.TextPattern pattern = text.Pattern;
            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                // Style is compared by reference, so a separate but equal style object is still
                // written.
                if (!object.ReferenceEquals(text.StyleResolved, pattern.Style)) SetAttribute("Style", text.StyleResolved);

                // Heading and Interval are value types and are compared with the pattern's values
                // rather than by reference.
                if (text.Heading != pattern.Heading) SetAttribute("Heading", text.Heading.ToString());

                if (text.Interval != pattern.Interval) SetAttribute("Interval", text.Interval);

                if (!object.ReferenceEquals(text.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(text.AlignmentResolved))
                    {
                        SetAttribute("Alignment", "Default");
                    }
                    else
                    {
                        SaveTextAlignmentAsAttribute("Alignment", text.AlignmentResolved);
                    }
                }

                if (!object.ReferenceEquals(text.IndentsResolved, pattern.Indents))
                {
                    if (CheckDefault(text.IndentsResolved))
                    {
                        SetAttribute("Indents", "Default");
                    }
                    else
                    {
                        SaveTextIndentsAsAttribute("Indents", text.IndentsResolved);
                    }
                }

                if (!object.ReferenceEquals(text.TabsResolved, pattern.Tabs))
                {
                    if (CheckDefault(text.TabsResolved))
                    {
                        SetAttribute("Tabs", "Default");
                    }
                    else
                    {
                        tabs = SaveTextTabsAsAttribute("Tabs", text.TabsResolved);
                    }
                }

                if (!object.ReferenceEquals(text.Borders, pattern.Borders))
                {
                    if (CheckDefault(text.Borders))
                    {
                        SetAttribute("Borders", "Default");
                    }
                    else
                    {
                        borders = SaveBordersAsAttribute("Borders", text.Borders);
                    }
                }

                if (!object.ReferenceEquals(text.MarginsResolved, pattern.Margins))
                {
                    if (CheckDefault(text.MarginsResolved))
                    {
                        SetAttribute("Margins", "Default");
                    }
                    else
                    {
                        SaveMarginsAsAttribute("Margins", text.MarginsResolved);
                    }
                }

                if (!object.ReferenceEquals(text.Paddings, pattern.Paddings))
                {
                    if (CheckDefault(text.Paddings))
                    {
                        SetAttribute("Paddings", "Default");
                    }
                    else
                    {
                        SavePaddingsAsAttribute("Paddings", text.Paddings);
                    }
                }

                if (!object.ReferenceEquals(text.Background, pattern.Background))
                {
                    if (CheckDefault(text.Background))
                    {
                        SetAttribute("Background", "Default");
                    }
                    else
                    {
                        background = SaveBackgroundAsAttribute("Background", text.Background);
                    }
                }
            }
            else
            {
                SetAttribute("Style", text.StyleResolved);
                if (text.Heading != TextHeading.Normal) SetAttribute("Heading", text.Heading.ToString());
                if (text.Interval != 0) SetAttribute("Interval", text.Interval);

                SaveTextAlignmentAsAttribute("Alignment", text.AlignmentResolved);
                SaveTextIndentsAsAttribute("Indents", text.IndentsResolved);

                tabs = SaveTextTabsAsAttribute("Tabs", text.TabsResolved);

                borders = SaveBordersAsAttribute("Borders", text.Borders);

                SaveMarginsAsAttribute("Margins", text.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", text.Paddings);

                background = SaveBackgroundAsAttribute("Background", text.Background);
            }

            // A Caption pattern reference is written only when the text has one.
            if (text.Caption != null) SetAttribute("Caption", text.Caption);
            // KeepSolid is written only while the height is Auto.
            if (text.KeepSolid && text.Height.Type == HeightType.Auto) SetAttribute("KeepSolid", true);

            // Records whether any child element comes before the text, which decides whether a
            // Body wrapper is needed.
            bool container = false;

            if (!tabs)
            {
                SaveTextTabs("Tabs", text.TabsResolved);
                container = true;
            }

            if (!borders)
            {
                SaveBorders("Borders", text.Borders);
                container = true;
            }

            if (!background)
            {
                SaveBackground("Background", text.Background);
                container = true;
            }

            if (text.LineNumbering != null)
            {
                SaveTextLineNumbering(text.LineNumbering);
                container = true;
            }

            if (text.FirstLetter != null)
            {
                SaveTextFirstLetter(text.FirstLetter);
                container = true;
            }

            // The Body element keeps the character content separate from the Tabs, Borders,
            // Background, LineNumbering and FirstLetter children.
            if (container) _writer.WriteStartElement("Body");
            SaveTextBody(text);
            // After Body closes, indentation is restored for the rest of the element; without a
            // Body, Exit(Text) restores it.
            if (container)
            {
                _writer.WriteEndElement();
                _writer.Formatting = Formatting.Indented;
            }
        }

		#endregion Text 
		#region Image 

		/// <summary>
		/// SaveImage runs first so Source and compression settings lead the attribute list. Auto
		/// width and Auto height are left out, and KeepRatio is written only while the height is
		/// Auto.
		/// </summary>
		public override void Process(Image image)
		{
			_writer.WriteStartElement( "Image" );

			SaveImage( image.Value );

			SaveAttachedProperties( image );

			if( image.Width.Type != WidthType.Auto ) SaveWidth( image.Width );
			if( image.Height.Type != HeightType.Auto ) SaveHeight( image.Height );

			if( image.Height.Type == HeightType.Auto ) SetAttribute( "KeepRatio", image.KeepRatio );

			SetAttribute( "TransparentColor", image.TransparentColor );
			if( image.Alpha != 1.0F ) SetAttribute( "Alpha", image.Alpha );
            
			bool borders = SaveBordersAsAttribute( "Borders", image.Borders );
			
			SaveMarginsAsAttribute( "Margins", image.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", image.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", image.Background );

			if( !borders )
				SaveBorders( "Borders", image.Borders );

			if( !background )
				SaveBackground( "Background", image.Background );
		}

		#endregion Image 
		#region Metafile 

		/// <summary>
		/// Metafiles write only a width setting; unlike images, there is no height, transparency or
		/// alpha.
		/// </summary>
		public override void Process(Metafile metafile)
		{
			_writer.WriteStartElement( "Metafile" );

			SaveMetafile( metafile.Value );

			SaveAttachedProperties( metafile );

			if( metafile.Width.Type != WidthType.Auto ) SaveWidth( metafile.Width );

			bool borders = SaveBordersAsAttribute( "Borders", metafile.Borders );
			
			SaveMarginsAsAttribute( "Margins", metafile.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", metafile.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", metafile.Background );

			if( !borders )
				SaveBorders( "Borders", metafile.Borders );

			if( !background )
				SaveBackground( "Background", metafile.Background );
		}

		#endregion Metafile 
		#region Rule 

		/// <summary>
		/// The pen's attributes go directly on the Rule element, or a Reference attribute is
		/// written for a shared pen. Only vertical margins apply.
		/// </summary>
		public override void Process(Rule rule)
		{
			_writer.WriteStartElement("Rule");

			SaveAttachedProperties(rule);
			SavePen(rule.Pen, true);
			SaveVerticalMarginsAsAttribute("Margins", rule.Margins);
		}

		#endregion Rule 
		#region Gap 

		/// <summary>
		/// A gap carries only a non-Auto height.
		/// </summary>
		public override void Process(Gap gap)
		{
			_writer.WriteStartElement("Gap");

			if( gap.Height.Type != HeightType.Auto ) SaveHeight( gap.Height );
		}

		#endregion Gap 
		#region Group 

		/// <summary>
		/// Layout Vertical is the omitted default, and KeepSolid is written only with Auto height.
		/// </summary>
		public override void Process(Group group)
		{
			_writer.WriteStartElement( "Group" );

			SaveAttachedProperties( group );

			if( group.Width.Type != WidthType.Max ) SaveWidth( group.Width );
			if( group.Height.Type != HeightType.Auto ) SaveHeight( group.Height );

			if( group.Layout != Layout.Vertical ) SetAttribute( "Layout", group.Layout.ToString() );
			if( group.KeepSolid && group.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );

			SaveAlignmentAsAttribute( "Alignment", group.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", group.Borders );
			
			SaveMarginsAsAttribute( "Margins", group.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", group.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", group.Background );

			if( !borders )
				SaveBorders( "Borders", group.Borders );

			if( !background )
				SaveBackground( "Background", group.Background );
		}

		#endregion Group 
		#region Chain 

		/// <summary>
		/// A chain has no attributes; its children are written by the visitor.
		/// </summary>
		public override void Process(Chain chain)
		{
			_writer.WriteStartElement( "Chain" );
		}

		#endregion Chain 
		#region Band 

		/// <summary>
		/// Band width is left out at Max and height at Auto; Stretch is written only when true.
		/// </summary>
		public override void Process(Band.Band band)
		{
			_writer.WriteStartElement( "Band" );

			SaveAttachedProperties( band );

			if( band.Width.Type != WidthType.Max ) SaveWidth( band.Width );
			if( band.Height.Type != HeightType.Auto ) SaveHeight( band.Height );

			if( band.KeepSolid && band.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );
			if( band.Stretch ) SetAttribute( "Stretch", true );

			SaveAlignmentAsAttribute( "Alignment", band.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", band.Borders );
			
			SaveMarginsAsAttribute( "Margins", band.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", band.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", band.Background );

			if( !borders )
				SaveBorders( "Borders", band.Borders );

			if( !background )
				SaveBackground( "Background", band.Background );
		}
		
		/// <summary>
		/// An empty band header opens nothing, and Exit(BandHeader) skips the close for the same
		/// reason.
		/// </summary>
		public override void Process(BandHeader header)
		{
			if( header.Content.Count == 0 ) return;

			_writer.WriteStartElement( "Header" );

			if( header.Height.Type != HeightType.Auto ) SaveHeight( header.Height );
			if( header.Layout != Layout.Vertical ) SetAttribute( "Layout", header.Layout.ToString() );

			if( header.Repeat ) SetAttribute( "Repeat", true );

			SaveAlignmentAsAttribute( "Alignment", header.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", header.Borders );
			
			SaveMarginsAsAttribute( "Margins", header.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", header.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", header.Background );

			if( !borders )
				SaveBorders( "Borders", header.Borders );

			if( !background )
				SaveBackground( "Background", header.Background );
		}
		
		/// <summary>
		/// Band footers follow the band header rules, with Repeat written only when true.
		/// </summary>
		public override void Process(BandFooter footer)
		{
			if( footer.Content.Count == 0 ) return;

			_writer.WriteStartElement( "Footer" );

			if( footer.Height.Type != HeightType.Auto ) SaveHeight( footer.Height );
			if( footer.Layout != Layout.Vertical ) SetAttribute( "Layout", footer.Layout.ToString() );

			if( footer.Repeat ) SetAttribute( "Repeat", true );

			SaveAlignmentAsAttribute( "Alignment", footer.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", footer.Borders );
			
			SaveMarginsAsAttribute( "Margins", footer.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", footer.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", footer.Background );

			if( !borders )
				SaveBorders( "Borders", footer.Borders );

			if( !background )
				SaveBackground( "Background", footer.Background );
		}

		/// <summary>
		/// Band dividers write Inner only when true and otherwise match band headers.
		/// </summary>
		public override void Process(BandDivider divider)
		{
			if( divider.Content.Count == 0 ) return;

			_writer.WriteStartElement( "Divider" );

			if( divider.Height.Type != HeightType.Auto ) SaveHeight( divider.Height );
			if( divider.Layout != Layout.Vertical ) SetAttribute( "Layout", divider.Layout.ToString() );

			if( divider.Inner ) SetAttribute( "Inner", true );

			SaveAlignmentAsAttribute( "Alignment", divider.AlignmentResolved );

			bool borders = SaveBordersAsAttribute( "Borders", divider.Borders );
			
			SaveMarginsAsAttribute( "Margins", divider.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", divider.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", divider.Background );

			if( !borders )
				SaveBorders( "Borders", divider.Borders );

			if( !background )
				SaveBackground( "Background", divider.Background );
		}

		#endregion Band 
		#region Table 

		/// <summary>
		/// Properties are compared against the pattern as in Process(Text). KeepSolid and Stretch
		/// are written after the pattern block but still before the Borders and Background
		/// children.
		/// </summary>
		public override void Process(Table.Table table)
		{
			_writer.WriteStartElement( "Table" );

            bool borders = true;
            bool background = true;

			SaveAttachedProperties( table );

			if( table.Width.Type != WidthType.Max ) SaveWidth( table.Width );
			if( table.Height.Type != HeightType.Auto ) SaveHeight( table.Height );

			Table.TablePattern pattern = table.Pattern;
			if( pattern != null )
			{
				SetAttribute( "Pattern", pattern );

				if(!object.ReferenceEquals( table.Borders, pattern.Borders ))
				{
					if( CheckDefault( table.Borders ))
					{
						SetAttribute( "Borders", "Default" );
					}
					else
					{
						borders = SaveBordersAsAttribute( "Borders", table.Borders );
					}
				}

				if(!object.ReferenceEquals( table.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( table.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveMarginsAsAttribute( "Margins", table.MarginsResolved );
					}
				}

				if(!object.ReferenceEquals( table.Paddings, pattern.Paddings ))
				{
					if( CheckDefault( table.Paddings ))
					{
						SetAttribute( "Paddings", "Default" );
					}
					else
					{
						SavePaddingsAsAttribute( "Paddings", table.Paddings );
					}
				}

				if(!object.ReferenceEquals( table.Background, pattern.Background ))
				{
					if( CheckDefault( table.Background ))
					{
						SetAttribute( "Background", "Default" );
					}
					else
					{
						background = SaveBackgroundAsAttribute( "Background", table.Background );
					}
				}
			}
			else
			{
				borders = SaveBordersAsAttribute( "Borders", table.Borders );
				
				SaveMarginsAsAttribute( "Margins", table.MarginsResolved );
				SavePaddingsAsAttribute( "Paddings", table.Paddings );

				background = SaveBackgroundAsAttribute( "Background", table.Background );
			}

			if( table.KeepSolid && table.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );
			if( table.Stretch ) SetAttribute( "Stretch", true );

			if( !borders )
				SaveBorders( "Borders", table.Borders );

			if( !background )
				SaveBackground( "Background", table.Background );
		}

		/// <summary>
		/// With a pattern, Repeat is written as True or False only when it differs from the
		/// pattern's; without one, only a true Repeat is written. Table header margins are vertical
		/// only.
		/// </summary>
		public override void Process( Table.TableHeader header )
		{
			if( header.Cells.Count == 0 ) return;

			_writer.WriteStartElement( "Header" );

			if( header.Height.Type != HeightType.Auto ) SaveHeight( header.Height );

			if( header.Table.Pattern != null )
			{
				Table.TableHeaderPattern pattern = header.Table.Pattern.Header;

				if( header.Repeat != pattern.Repeat ) SetAttribute( "Repeat", header.Repeat );

				if(!object.ReferenceEquals( header.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( header.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveVerticalMarginsAsAttribute( "Margins", header.MarginsResolved );
					}
				}
			
			}
			else
			{
				if( header.Repeat ) SetAttribute( "Repeat", true );

				SaveVerticalMarginsAsAttribute( "Margins", header.MarginsResolved );
			}
		}
		
		/// <summary>
		/// Same rules as the table header, compared against the footer pattern.
		/// </summary>
		public override void Process( Table.TableFooter footer )
		{
			if( footer.Cells.Count == 0 ) return;

			_writer.WriteStartElement( "Footer" );

			if( footer.Height.Type != HeightType.Auto ) SaveHeight( footer.Height );

			if( footer.Table.Pattern != null )
			{
				Table.TableFooterPattern pattern = footer.Table.Pattern.Footer;

				if( footer.Repeat != pattern.Repeat ) SetAttribute( "Repeat", footer.Repeat );

				if(!object.ReferenceEquals( footer.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( footer.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveVerticalMarginsAsAttribute( "Margins", footer.MarginsResolved );
					}
				}
			}
			else
			{
				if( footer.Repeat ) SetAttribute( "Repeat", true );

				SaveVerticalMarginsAsAttribute( "Margins", footer.MarginsResolved );
			}
		}
		
		/// <summary>
		/// Inner follows the same rule as Repeat: compared with the pattern when there is one,
		/// otherwise written only when true.
		/// </summary>
		public override void Process( Table.TableDivider divider )
		{
			if( divider.Cells.Count == 0 ) return;

			_writer.WriteStartElement( "Divider" );

			if( divider.Height.Type != HeightType.Auto ) SaveHeight( divider.Height );

			if( divider.Table.Pattern != null )
			{
				Table.TableDividerPattern pattern = divider.Table.Pattern.Divider;

				if( divider.Inner != pattern.Inner ) SetAttribute( "Inner", divider.Inner );

				if(!object.ReferenceEquals( divider.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( divider.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveVerticalMarginsAsAttribute( "Margins", divider.MarginsResolved );
					}
				}
			}
			else
			{
				if( divider.Inner ) SetAttribute( "Inner", true );

				SaveVerticalMarginsAsAttribute( "Margins", divider.MarginsResolved );
			}
		}
		
		/// <summary>
		/// Row margins are compared with the row pattern by reference; without a pattern they are
		/// written whenever non-zero.
		/// </summary>
		public override void Process( Table.TableRow row )
		{
			_writer.WriteStartElement( "Row" );

			if( row.Height.Type != HeightType.Auto ) SaveHeight( row.Height );
			if( row.KeepSolid && row.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );
			if( row.KeepWithNext ) SetAttribute( "KeepWithNext", true );

			if( row.Table.Pattern != null )
			{
				Table.TableRowPattern pattern = row.Table.Pattern.Row;

				if(!object.ReferenceEquals( row.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( row.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveVerticalMarginsAsAttribute( "Margins", row.MarginsResolved );
					}
				}
			}
			else
			{
				SaveVerticalMarginsAsAttribute( "Margins", row.MarginsResolved );
			}
		}

		/// <summary>
		/// Chooses the cell pattern that matches the row type (header, footer, divider or plain
		/// row) and compares the cell's resolved properties against it. Table cell margins are
		/// horizontal only.
		/// </summary>
		public override void Process( Table.TableCell cell )
		{
			_writer.WriteStartElement( "Cell" );

			bool borders = true;
			bool background = true;

			if( cell.Width.Type != WidthType.Max ) SaveWidth( cell.Width );
			if( cell.Height.Type != HeightType.Auto ) SaveHeight( cell.Height );

			if( cell.Row.Table.Pattern != null )
			{
				Table.TableCellPattern pattern = null;

				switch( cell.Row.Type )
				{
					case ElementType.TableHeader :
					pattern = cell.Row.Table.Pattern.Header.Cell;
					break;
					
					case ElementType.TableFooter :
					pattern = cell.Row.Table.Pattern.Footer.Cell;
					break;
					
					case ElementType.TableDivider :
					pattern = cell.Row.Table.Pattern.Divider.Cell;
					break;
					
					case ElementType.TableRow :
					pattern = cell.Row.Table.Pattern.Row.Cell;
					break;
				}

				if(!object.ReferenceEquals( cell.AlignmentResolved, pattern.Alignment ))
				{
					if( CheckDefault( cell.AlignmentResolved ))
					{
						SetAttribute( "Alignment", "Default" );
					}
					else
					{
						SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );
					}
				}

				if(!object.ReferenceEquals( cell.BordersResolved, pattern.Borders ))
				{
					if( CheckDefault( cell.BordersResolved ))
					{
						SetAttribute( "Borders", "Default" );
					}
					else
					{
						borders  = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
					}
				}

				if(!object.ReferenceEquals( cell.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( cell.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveHorizontalMarginsAsAttribute( "Margins", cell.MarginsResolved );
					}
				}

				if(!object.ReferenceEquals( cell.Paddings, pattern.Paddings ))
				{
					if( CheckDefault( cell.Paddings ))
					{
						SetAttribute( "Paddings", "Default" );
					}
					else
					{
						SavePaddingsAsAttribute( "Paddings", cell.Paddings );
					}
				}

				if(!object.ReferenceEquals( cell.Background, pattern.Background ))
				{
					if( CheckDefault( cell.Background ))
					{
						SetAttribute( "Background", "Default" );
					}
					else
					{
						background = SaveBackgroundAsAttribute( "Background", cell.Background );
					}
				}
			}
			else
			{
				SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );
				borders  = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
				SaveHorizontalMarginsAsAttribute( "Margins", cell.MarginsResolved );
				SavePaddingsAsAttribute( "Paddings", cell.Paddings );
				background = SaveBackgroundAsAttribute( "Background", cell.Background );
			}

			if( !borders )
				SaveBorders( "Borders", cell.BordersResolved );

			if( !background )
				SaveBackground( "Background", cell.Background );
		}

		#endregion Table 
		#region Grid 

		/// <summary>
		/// Mirrors Process(Table.Table) for grids, comparing against the grid pattern.
		/// </summary>
		public override void Process(Grid.Grid grid)
		{
			_writer.WriteStartElement("Grid");

            bool borders = true;
            bool background = true;

			SaveAttachedProperties(grid);

			if (grid.Width.Type != WidthType.Max) SaveWidth(grid.Width);
			if (grid.Height.Type != HeightType.Auto) SaveHeight(grid.Height);

			GridPattern pattern = grid.Pattern;
			if (pattern != null)
			{
				SetAttribute("Pattern", pattern);

				if (!object.ReferenceEquals(grid.Borders, pattern.Borders))
				{
					if (CheckDefault(grid.Borders))
					{
						SetAttribute("Borders", "Default");
					}
					else
					{
						borders = SaveBordersAsAttribute("Borders", grid.Borders);
					}
				}

				if (!object.ReferenceEquals(grid.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(grid.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveMarginsAsAttribute("Margins", grid.MarginsResolved);
					}
				}

				if (!object.ReferenceEquals(grid.Paddings, pattern.Paddings))
				{
					if (CheckDefault(grid.Paddings))
					{
						SetAttribute("Paddings", "Default");
					}
					else
					{
						SavePaddingsAsAttribute("Paddings", grid.Paddings);
					}
				}

				if (!object.ReferenceEquals(grid.Background, pattern.Background))
				{
					if (CheckDefault(grid.Background))
					{
						SetAttribute("Background", "Default");
					}
					else
					{
						background = SaveBackgroundAsAttribute("Background", grid.Background);
					}
				}
			}
			else
			{
				borders = SaveBordersAsAttribute("Borders", grid.Borders);

				SaveMarginsAsAttribute("Margins", grid.MarginsResolved);
				SavePaddingsAsAttribute("Paddings", grid.Paddings);

				background = SaveBackgroundAsAttribute("Background", grid.Background);
			}

			if (grid.KeepSolid && grid.Height.Type == HeightType.Auto) SetAttribute("KeepSolid", true);
			if (grid.Stretch) SetAttribute("Stretch", true);

			if (!borders) SaveBorders("Borders", grid.Borders);

			if (!background) SaveBackground("Background", grid.Background);
		}

		/// <summary>
		/// Column margins are horizontal only and are compared with the grid's column pattern when
		/// there is one.
		/// </summary>
		public override void Process(GridColumn column)
		{
			_writer.WriteStartElement("Column");

			if( column.Width.Type != WidthType.Max) SaveWidth( column.Width );

			if (column.Grid.Pattern != null)
			{
				GridColumnPattern pattern = column.Grid.Pattern.Column;

				if (!object.ReferenceEquals(column.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(column.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveHorizontalMarginsAsAttribute("Margins", column.MarginsResolved);
					}
				}
			}
			else
			{
				SaveHorizontalMarginsAsAttribute("Margins", column.MarginsResolved);
			}
		}

		/// <summary>
		/// Empty grid headers open nothing. Repeat and vertical margins are compared with the
		/// header pattern when there is one.
		/// </summary>
		public override void Process(GridHeader header)
		{
			if (header.Cells.Count == 0) return;

			_writer.WriteStartElement("Header");

			if (header.Height.Type != HeightType.Auto) SaveHeight(header.Height);

			if (header.Grid.Pattern != null)
			{
				GridHeaderPattern pattern = header.Grid.Pattern.Header;

				if (header.Repeat != pattern.Repeat) SetAttribute("Repeat", header.Repeat);

				if (!object.ReferenceEquals(header.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(header.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveVerticalMarginsAsAttribute("Margins", header.MarginsResolved);
					}
				}
			}
			else
			{
				if (header.Repeat) SetAttribute("Repeat", true);

				SaveVerticalMarginsAsAttribute("Margins", header.Margins);
			}
		}

		/// <summary>
		/// Same rules as the grid header, against the footer pattern.
		/// </summary>
		public override void Process(GridFooter footer)
		{
			if (footer.Cells.Count == 0) return;

			_writer.WriteStartElement("Footer");

			if (footer.Height.Type != HeightType.Auto) SaveHeight(footer.Height);

			if (footer.Grid.Pattern != null)
			{
				GridFooterPattern pattern = footer.Grid.Pattern.Footer;

				if (footer.Repeat != pattern.Repeat) SetAttribute("Repeat", footer.Repeat);

				if (!object.ReferenceEquals(footer.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(footer.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveVerticalMarginsAsAttribute("Margins", footer.MarginsResolved);
					}
				}
			}
			else
			{
				if (footer.Repeat) SetAttribute("Repeat", true);

				SaveVerticalMarginsAsAttribute("Margins", footer.MarginsResolved);
			}
		}

		/// <summary>
		/// Inner is compared with the divider pattern, or written only when true without a pattern.
		/// </summary>
		public override void Process(GridDivider divider)
		{
			if (divider.Cells.Count == 0) return;

			_writer.WriteStartElement("Divider");

			if (divider.Height.Type != HeightType.Auto) SaveHeight(divider.Height);

			if (divider.Grid.Pattern != null)
			{
				GridDividerPattern pattern = divider.Grid.Pattern.Divider;

				if (divider.Inner != pattern.Inner) SetAttribute("Inner", divider.Inner);

				if (!object.ReferenceEquals(divider.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(divider.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveVerticalMarginsAsAttribute("Margins", divider.MarginsResolved);
					}
				}
			}
			else
			{
				if (divider.Inner) SetAttribute("Inner", true);

				SaveVerticalMarginsAsAttribute("Margins", divider.MarginsResolved);
			}
		}

		/// <summary>
		/// KeepSolid is written only with Auto height, and margins are compared with the row
		/// pattern.
		/// </summary>
		public override void Process( GridRow row )
		{
			_writer.WriteStartElement( "Row" );

			if( row.Height.Type != HeightType.Auto ) SaveHeight( row.Height );
			if( row.KeepSolid && row.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );
			if( row.KeepWithNext ) SetAttribute( "KeepWithNext", true );

			if (row.Grid.Pattern != null)
			{
				GridRowPattern pattern = row.Grid.Pattern.Row;

				if (!object.ReferenceEquals(row.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(row.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveVerticalMarginsAsAttribute("Margins", row.MarginsResolved);
					}
				}
			}
			else
			{
				SaveVerticalMarginsAsAttribute("Margins", row.MarginsResolved);
			}
		}

		/// <summary>
		/// ColSpan 1 and RowSpan 1 are the omitted defaults. Grid cells have no margins, and the
		/// cell pattern is chosen by row type as for table cells.
		/// </summary>
		public override void Process( GridCell cell )
		{
			_writer.WriteStartElement( "Cell" );

			bool borders = true;
			bool background = true;

			if( cell.Height.Type != HeightType.Auto ) SaveHeight( cell.Height );

			if( cell.ColSpan != 1 ) SetAttribute( "ColSpan", cell.ColSpan );
			if( cell.RowSpan != 1 ) SetAttribute( "RowSpan", cell.RowSpan );

			if( cell.Row.Grid.Pattern != null )
			{
				GridCellPattern pattern = null;

				switch( cell.Row.Type )
				{
					case ElementType.GridHeader :
					pattern = cell.Row.Grid.Pattern.Header.Cell;
					break;
					
					case ElementType.GridFooter :
					pattern = cell.Row.Grid.Pattern.Footer.Cell;
					break;
					
					case ElementType.GridDivider :
					pattern = cell.Row.Grid.Pattern.Divider.Cell;
					break;
					
					case ElementType.GridRow :
					pattern = cell.Row.Grid.Pattern.Row.Cell;
					break;
				}

				if(!object.ReferenceEquals( cell.AlignmentResolved, pattern.Alignment ))
				{
					if( CheckDefault( cell.AlignmentResolved ))
					{
						SetAttribute( "Alignment", "Default" );
					}
					else
					{
						SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );
					}
				}

				if(!object.ReferenceEquals( cell.BordersResolved, pattern.Borders ))
				{
					if( CheckDefault( cell.BordersResolved ))
					{
						SetAttribute( "Borders", "Default" );
					}
					else
					{
						borders  = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
					}
				}

				if(!object.ReferenceEquals( cell.Paddings, pattern.Paddings ))
				{
					if( CheckDefault( cell.Paddings ))
					{
						SetAttribute( "Paddings", "Default" );
					}
					else
					{
						SavePaddingsAsAttribute( "Paddings", cell.Paddings );
					}
				}

				if(!object.ReferenceEquals( cell.Background, pattern.Background ))
				{
					if( CheckDefault( cell.Background ))
					{
						SetAttribute( "Background", "Default" );
					}
					else
					{
						background = SaveBackgroundAsAttribute( "Background", cell.Background );
					}
				}
			}
			else
			{
				SaveAlignmentAsAttribute( "Alignment", cell.AlignmentResolved );
				borders  = SaveBordersAsAttribute( "Borders", cell.BordersResolved );
				SavePaddingsAsAttribute( "Paddings", cell.Paddings );
				background = SaveBackgroundAsAttribute( "Background", cell.Background );
			}

			if( !borders )
				SaveBorders( "Borders", cell.BordersResolved );

			if( !background )
				SaveBackground( "Background", cell.Background );
		}

		#endregion Grid 
		#region Flow 

		
		/// <summary>
		/// Like the other patterned elements, plus alignment compared with the flow pattern.
		/// </summary>
		public override void Process(Flow.Flow flow)
		{
			_writer.WriteStartElement("Flow");

            bool borders = true;
            bool background = true;

			SaveAttachedProperties(flow);

			if (flow.Width.Type != WidthType.Max) SaveWidth(flow.Width);
			if (flow.Height.Type != HeightType.Auto) SaveHeight(flow.Height);

			FlowPattern pattern = flow.Pattern;
			if (pattern != null)
			{
				SetAttribute("Pattern", pattern);

				if (!object.ReferenceEquals(flow.AlignmentResolved, pattern.Alignment))
				{
					if (CheckDefault(flow.AlignmentResolved))
					{
						SetAttribute("Alignment", "Default");
					}
					else
					{
						SaveAlignmentAsAttribute("Alignment", flow.AlignmentResolved);
					}
				}

				if (!object.ReferenceEquals(flow.Borders, pattern.Borders))
				{
					if (CheckDefault(flow.Borders))
					{
						SetAttribute("Borders", "Default");
					}
					else
					{
						borders = SaveBordersAsAttribute("Borders", flow.Borders);
					}
				}

				if (!object.ReferenceEquals(flow.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(flow.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveMarginsAsAttribute("Margins", flow.MarginsResolved);
					}
				}

				if (!object.ReferenceEquals(flow.Paddings, pattern.Paddings))
				{
					if (CheckDefault(flow.Paddings))
					{
						SetAttribute("Paddings", "Default");
					}
					else
					{
						SavePaddingsAsAttribute("Paddings", flow.Paddings);
					}
				}

				if (!object.ReferenceEquals(flow.Background, pattern.Background))
				{
					if (CheckDefault(flow.Background))
					{
						SetAttribute("Background", "Default");
					}
					else
					{
						background = SaveBackgroundAsAttribute("Background", flow.Background);
					}
				}
			}
			else
			{
				SaveAlignmentAsAttribute("Alignment", flow.AlignmentResolved);

				borders = SaveBordersAsAttribute("Borders", flow.Borders);

				SaveMarginsAsAttribute("Margins", flow.MarginsResolved);
				SavePaddingsAsAttribute("Paddings", flow.Paddings);

				background = SaveBackgroundAsAttribute("Background", flow.Background);
			}

			if (flow.KeepSolid && flow.Height.Type == HeightType.Auto) SetAttribute("KeepSolid", true);

			if (!borders) SaveBorders("Borders", flow.Borders);

			if (!background) SaveBackground("Background", flow.Background);
		}

		/// <summary>
		/// Column properties are compared with the flow's column pattern when the flow has one.
		/// </summary>
		public override void Process(FlowColumn column)
		{
			_writer.WriteStartElement("Column");

            bool borders = true;
            bool background = true;

			if( column.Width.Type != WidthType.Max ) SaveWidth( column.Width );

			if (column.Flow.Pattern != null)
			{
				ColumnPattern pattern = column.Flow.Pattern.Column;

				if (!object.ReferenceEquals(column.AlignmentResolved, pattern.Alignment))
				{
					if (CheckDefault(column.AlignmentResolved))
					{
						SetAttribute("Alignment", "Default");
					}
					else
					{
						SaveAlignmentAsAttribute("Alignment", column.AlignmentResolved);
					}
				}

				if (!object.ReferenceEquals(column.BordersResolved, pattern.Borders))
				{
					if (CheckDefault(column.BordersResolved))
					{
						SetAttribute("Borders", "Default");
					}
					else
					{
						borders = SaveBordersAsAttribute("Borders", column.BordersResolved);
					}
				}

				if (!object.ReferenceEquals(column.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(column.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveMarginsAsAttribute("Margins", column.MarginsResolved);
					}
				}

				if (!object.ReferenceEquals(column.Paddings, pattern.Paddings))
				{
					if (CheckDefault(column.Paddings))
					{
						SetAttribute("Paddings", "Default");
					}
					else
					{
						SavePaddingsAsAttribute("Paddings", column.Paddings);
					}
				}

				if (!object.ReferenceEquals(column.Background, pattern.Background))
				{
					if (CheckDefault(column.Background))
					{
						SetAttribute("Background", "Default");
					}
					else
					{
						background = SaveBackgroundAsAttribute("Background", column.Background);
					}
				}
			}
			else
			{
				SaveAlignmentAsAttribute("Alignment", column.AlignmentResolved);

				borders = SaveBordersAsAttribute("Borders", column.BordersResolved);

				SaveMarginsAsAttribute("Margins", column.MarginsResolved);
				SavePaddingsAsAttribute("Paddings", column.Paddings);

				background = SaveBackgroundAsAttribute("Background", column.Background);
			}

			if (!borders) SaveBorders("Borders", column.BordersResolved);

			if (!background) SaveBackground("Background", column.Background);
		}
		
		/// <summary>
		/// Column and row breaks carry no attributes.
		/// </summary>
		public override void Process(FlowColumnBreak columnBreak)
		{
			_writer.WriteStartElement( "ColumnBreak" );
		}
		
		public override void Process(RowBreak rowBreak)
		{
			_writer.WriteStartElement( "RowBreak" );
		}

		#endregion Flow 
		#region List 

		/// <summary>
		/// Bullets join the pattern comparison. StartNumber and Interval are compared by value with
		/// the pattern, or with 1 and 5 when there is no pattern.
		/// </summary>
		public override void Process(List.List list)
		{
			_writer.WriteStartElement( "List" );

            bool bullets = true;
            bool borders = true;
            bool background = true;

			SaveAttachedProperties( list );

			if( list.Width.Type != WidthType.Max ) SaveWidth( list.Width );
			if( list.Height.Type != HeightType.Auto ) SaveHeight( list.Height );

			ListPattern pattern = list.Pattern;
			if( pattern != null )
			{
				SetAttribute( "Pattern", pattern );

				if(!object.ReferenceEquals( list.Bullets, pattern.Bullets ))
				{
					if( CheckDefault( list.Bullets ))
					{
						SetAttribute( "Bullets", "Default" );
					}
					else
					{
						bullets = SaveListBulletsAsAttribute( "Bullets", list.Bullets );
					}
				}

				if(!object.ReferenceEquals( list.Borders, pattern.Borders ))
				{
					if( CheckDefault( list.Borders ))
					{
						SetAttribute( "Borders", "Default" );
					}
					else
					{
						borders = SaveBordersAsAttribute( "Borders", list.Borders );
					}
				}

				if(!object.ReferenceEquals( list.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( list.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveMarginsAsAttribute( "Margins", list.MarginsResolved );
					}
				}

				if(!object.ReferenceEquals( list.Paddings, pattern.Paddings ))
				{
					if( CheckDefault( list.Paddings ))
					{
						SetAttribute( "Paddings", "Default" );
					}
					else
					{
						SavePaddingsAsAttribute( "Paddings", list.Paddings );
					}
				}

				if(!object.ReferenceEquals( list.Background, pattern.Background ))
				{
					if( CheckDefault( list.Background ))
					{
						SetAttribute( "Background", "Default" );
					}
					else
					{
						background = SaveBackgroundAsAttribute( "Background", list.Background );
					}
				}

				if( list.StartNumber != pattern.StartNumber ) SetAttribute( "StartNumber", list.StartNumber );
				if( list.Interval != pattern.Interval ) SetAttribute( "Interval", list.Interval );
			}
			else
			{
				bullets = SaveListBulletsAsAttribute( "Bullets", list.Bullets );
				borders = SaveBordersAsAttribute( "Borders", list.Borders );

				SaveMarginsAsAttribute( "Margins", list.MarginsResolved );
				SavePaddingsAsAttribute( "Paddings", list.Paddings );

				background = SaveBackgroundAsAttribute( "Background", list.Background );

				if( list.StartNumber != 1 ) SetAttribute( "StartNumber", list.StartNumber );
				if( list.Interval != 5F ) SetAttribute( "Interval", list.Interval );
			}

			if( list.KeepSolid && list.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );

			if( !bullets )
				SaveListBullets( "Bullets", list.Bullets );

			if( !borders )
				SaveBorders( "Borders", list.Borders );

			if( !background )
				SaveBackground( "Background", list.Background );
		}

		/// <summary>
		/// KeepSolid and KeepWithNext are written only when true.
		/// </summary>
		public override void Process(ListItem item)
		{
			_writer.WriteStartElement("Item");

			if (item.KeepSolid) SetAttribute("KeepSolid", true);
			if (item.KeepWithNext) SetAttribute("KeepWithNext", true);
		}

		#endregion List 
		#region Tree 

		/// <summary>
		/// Mirrors the table and grid handling, comparing against the tree pattern.
		/// </summary>
		public override void Process(Tree.Tree tree)
		{
			_writer.WriteStartElement("Tree");

            bool borders = true;
            bool background = true;

			SaveAttachedProperties(tree);

			if (tree.Width.Type != WidthType.Max) SaveWidth(tree.Width);
			if (tree.Height.Type != HeightType.Auto) SaveHeight(tree.Height);

			TreePattern pattern = tree.Pattern;
			if (pattern != null)
			{
				SetAttribute("Pattern", pattern);

				if (!object.ReferenceEquals(tree.Borders, pattern.Borders))
				{
					if (CheckDefault(tree.Borders))
					{
						SetAttribute("Borders", "Default");
					}
					else
					{
						borders = SaveBordersAsAttribute("Borders", tree.Borders);
					}
				}

				if (!object.ReferenceEquals(tree.MarginsResolved, pattern.Margins))
				{
					if (CheckDefault(tree.MarginsResolved))
					{
						SetAttribute("Margins", "Default");
					}
					else
					{
						SaveMarginsAsAttribute("Margins", tree.MarginsResolved);
					}
				}

				if (!object.ReferenceEquals(tree.Paddings, pattern.Paddings))
				{
					if (CheckDefault(tree.Paddings))
					{
						SetAttribute("Paddings", "Default");
					}
					else
					{
						SavePaddingsAsAttribute("Paddings", tree.Paddings);
					}
				}

				if (!object.ReferenceEquals(tree.Background, pattern.Background))
				{
					if (CheckDefault(tree.Background))
					{
						SetAttribute("Background", "Default");
					}
					else
					{
						background = SaveBackgroundAsAttribute("Background", tree.Background);
					}
				}
			}
			else
			{
				borders = SaveBordersAsAttribute("Borders", tree.Borders);

				SaveMarginsAsAttribute("Margins", tree.MarginsResolved);
				SavePaddingsAsAttribute("Paddings", tree.Paddings);

				background = SaveBackgroundAsAttribute("Background", tree.Background);
			}

			if (tree.KeepSolid && tree.Height.Type == HeightType.Auto) SetAttribute("KeepSolid", true);

			if (!borders) SaveBorders("Borders", tree.Borders);

			if (!background) SaveBackground("Background", tree.Background);
		}

		/// <summary>
		/// Lines are compared by reference with the pattern's lines. Indent and Interval are
		/// compared by value with the pattern, or with 10 and 5 when there is no pattern.
		/// </summary>
		public override void Process(Tree.Node node)
		{
			_writer.WriteStartElement( "Node" );

			if( node.Tree.Pattern != null )
			{
				TreeNodePattern pattern = node.Tree.Pattern.Node;

				if( !object.ReferenceEquals( node.Lines, pattern.Lines ) )
				{
					if( CheckDefault( node.Lines ) )
					{
						SetAttribute( "Lines", "Default" );
					}
					else
					{
						SaveTreeLinesAsAttribute( "Lines", node.Lines );
					}
				}
				
				if( node.Indent != pattern.Indent ) SetAttribute( "Indent", node.Indent );
				if( node.Interval != pattern.Interval ) SetAttribute( "Interval", node.Interval );
			}
			else
			{
				SaveTreeLinesAsAttribute( "Lines", node.Lines );
				
				if( node.Indent != 10F ) SetAttribute( "Indent", node.Indent );
				if( node.Interval != 5F ) SetAttribute( "Interval", node.Interval );
			}

			if( node.KeepSolid ) SetAttribute( "KeepSolid", true );
		}

		/// <summary>
		/// Caption properties, including Layout, are compared with the node pattern's caption when
		/// the tree has a pattern.
		/// </summary>
		public override void Process(Tree.Caption caption)
		{
			_writer.WriteStartElement( "Caption" );

			bool borders = true;
			bool background = true;

			if( caption.Width.Type != WidthType.Max ) SaveWidth( caption.Width );
			if( caption.Height.Type != HeightType.Auto ) SaveHeight( caption.Height );

			if( caption.Node.Tree.Pattern != null )
			{
				TreeCaptionPattern pattern = caption.Node.Tree.Pattern.Node.Caption;

				if(!object.ReferenceEquals( caption.AlignmentResolved, pattern.Alignment ))
				{
					if( CheckDefault( caption.AlignmentResolved ))
					{
						SetAttribute( "Alignment", "Default" );
					}
					else
					{
						SaveAlignmentAsAttribute( "Alignment", caption.AlignmentResolved );
					}
				}

				if(!object.ReferenceEquals( caption.Borders, pattern.Borders ))
				{
					if( CheckDefault( caption.Borders ))
					{
						SetAttribute( "Borders", "Default" );
					}
					else
					{
						borders = SaveBordersAsAttribute( "Borders", caption.Borders );
					}
				}

				if(!object.ReferenceEquals( caption.MarginsResolved, pattern.Margins ))
				{
					if( CheckDefault( caption.MarginsResolved ))
					{
						SetAttribute( "Margins", "Default" );
					}
					else
					{
						SaveMarginsAsAttribute( "Margins", caption.MarginsResolved );
					}
				}

				if(!object.ReferenceEquals( caption.Paddings, pattern.Paddings ))
				{
					if( CheckDefault( caption.Paddings ))
					{
						SetAttribute( "Paddings", "Default" );
					}
					else
					{
						SavePaddingsAsAttribute( "Paddings", caption.Paddings );
					}
				}

				if(!object.ReferenceEquals( caption.Background, pattern.Background ))
				{
					if( CheckDefault( caption.Background ))
					{
						SetAttribute( "Background", "Default" );
					}
					else
					{
						background = SaveBackgroundAsAttribute( "Background", caption.Background );
					}
				}

				if( caption.Layout != pattern.Layout ) SetAttribute( "Layout", caption.Layout.ToString() );
			}
			else
			{
				SaveAlignmentAsAttribute( "Alignment", caption.AlignmentResolved );
				borders = SaveBordersAsAttribute( "Borders", caption.Borders );
				SaveMarginsAsAttribute( "Margins", caption.MarginsResolved );
				SavePaddingsAsAttribute( "Paddings", caption.Paddings );
				background = SaveBackgroundAsAttribute( "Background", caption.Background );

				if( caption.Layout != Layout.Vertical ) SetAttribute( "Layout", caption.Layout.ToString() );
			}

			if( caption.KeepSolid && caption.Height.Type == HeightType.Auto ) SetAttribute( "KeepSolid", true );

			if( !borders )
				SaveBorders( "Borders", caption.Borders );

			if( !background )
				SaveBackground( "Background", caption.Background );
		}

		#endregion Tree 
		#region Site 
		
		/// <summary>
		/// Sites use the resolved borders for both the attribute and any fallback element.
		/// </summary>
		public override void Process(Site site)
		{
			_writer.WriteStartElement( "Site" );

			SaveAttachedProperties( site );

			if( site.Width.Type != WidthType.Max ) SaveWidth( site.Width );
			if( site.Height.Type != HeightType.Auto ) SaveHeight( site.Height );

			bool borders = SaveBordersAsAttribute( "Borders", site.BordersResolved );
			
			SaveMarginsAsAttribute( "Margins", site.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", site.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", site.Background );

			if( !borders )
				SaveBorders( "Borders", site.BordersResolved );

			if( !background )
				SaveBackground( "Background", site.Background );
		}

		#endregion Site 
		#region Shape 

		/// <summary>
		/// Position and text are always written. A shared font or brush becomes a reference;
		/// otherwise the font and brush use their compact forms or, failing that, child elements.
		/// </summary>
		public override void Process(Shapes.Label label)
		{
			_writer.WriteStartElement("Label");

				SetAttribute("X", label.X);
				SetAttribute("Y", label.Y);
				SetAttribute("Text", label.Text);
				if (label.Angle != 0) SetAttribute("Angle", label.Angle);

				bool font = SaveFontAsAttribute("Font", label.Font, FontVariant.Normal, true);
				bool brush = SaveBrushAsAttribute("Brush", label.Brush, true);

				if (!font)
					SaveFont("Font", label.Font, FontVariant.Normal, true);

				if (!brush)
					SaveBrush("Brush", label.Brush, true);
		}

		/// <summary>
		/// The pen is always an attribute here, either a reference or the positional form from
		/// SavePenAsAttribute.
		/// </summary>
		public override void Process(Shapes.Line line)
		{
			_writer.WriteStartElement("Line");

				SetAttribute("X1", line.X1);
				SetAttribute("Y1", line.Y1);
				SetAttribute("X2", line.X2);
				SetAttribute("Y2", line.Y2);
				SavePenAsAttribute("Pen", line.Pen, true);
		}

		/// <summary>
		/// Points are joined into one attribute by Converter.ToString.
		/// </summary>
		public override void Process(Shapes.Polyline polyline)
		{
			_writer.WriteStartElement("Polyline");

				SetAttribute("Points", Converter.ToString(polyline.Points));
				SavePenAsAttribute("Pen", polyline.Pen, true);
		}

		public override void Process(Shapes.Polygon polygon)
		{
			_writer.WriteStartElement("Polygon");

				SetAttribute("Points", Converter.ToString(polygon.Points));
				SavePenAsAttribute("Pen", polygon.Pen, true);

				bool brush = SaveBrushAsAttribute("Brush", polygon.Brush, true);

				if (!brush)
					SaveBrush("Brush", polygon.Brush, true);
		}

		/// <summary>
		/// Radius is always written, even when zero, while Angle is written only when non-zero.
		/// </summary>
		public override void Process(Shapes.Rectangle rectangle)
		{
			_writer.WriteStartElement("Rectangle");

				SetAttribute("X", rectangle.X);
				SetAttribute("Y", rectangle.Y);
				SetAttribute("Width", rectangle.Width);
				SetAttribute("Height", rectangle.Height);
				SetAttribute("Radius", rectangle.Radius);
				if (rectangle.Angle != 0) SetAttribute("Angle", rectangle.Angle);
				SavePenAsAttribute("Pen", rectangle.Pen, true);

				bool brush = SaveBrushAsAttribute("Brush", rectangle.Brush, true);

				if (!brush)
					SaveBrush("Brush", rectangle.Brush, true);
		}

		public override void Process(Shapes.Ellipse ellipse)
		{
			_writer.WriteStartElement("Ellipse");

				SetAttribute("X", ellipse.X);
				SetAttribute("Y", ellipse.Y);
				SetAttribute("Width", ellipse.Width);
				SetAttribute("Height", ellipse.Height);
				if (ellipse.Angle != 0) SetAttribute("Angle", ellipse.Angle);
				SavePenAsAttribute("Pen", ellipse.Pen, true);

				bool brush = SaveBrushAsAttribute("Brush", ellipse.Brush, true);

				if (!brush)
					SaveBrush("Brush", ellipse.Brush, true);
		}

		public override void Process(Shapes.Arc arc)
		{
			_writer.WriteStartElement("Arc");

				SetAttribute("X", arc.X);
				SetAttribute("Y", arc.Y);
				SetAttribute("Width", arc.Width);
				SetAttribute("Height", arc.Height);
				SetAttribute("StartAngle", arc.StartAngle);
				SetAttribute("EndAngle", arc.EndAngle);
				if (arc.Angle != 0) SetAttribute("Angle", arc.Angle);
				SavePenAsAttribute("Pen", arc.Pen, true);
		}

		public override void Process(Shapes.Pie pie)
		{
			_writer.WriteStartElement("Pie");

				SetAttribute("X", pie.X);
				SetAttribute("Y", pie.Y);
				SetAttribute("Width", pie.Width);
				SetAttribute("Height", pie.Height);
				SetAttribute("StartAngle", pie.StartAngle);
				SetAttribute("EndAngle", pie.EndAngle);
				if (pie.Angle != 0) SetAttribute("Angle", pie.Angle);
				SavePenAsAttribute("Pen", pie.Pen, true);

				bool brush = SaveBrushAsAttribute("Brush", pie.Brush, true);

				if (!brush)
					SaveBrush("Brush", pie.Brush, true);
		}

		/// <summary>
		/// Pen and Brush are child elements here, followed by one element per path command in
		/// order: MoveTo and LineTo with one point, CurveTo with three, and ClosePath empty.
		/// </summary>
		public override void Process(Shapes.Path path)
		{
			_writer.WriteStartElement( "Path" );

				SavePen( "Pen", path.Pen, true );
				SaveBrush( "Brush", path.Brush, true );

			foreach( Graphics.IPathCommand command in path.Data.Commands )
			{
				switch( command.Type )
				{
					case Graphics.CommandType.MoveTo :
					{
						Graphics.MoveToCommand moveTo = ( Graphics.MoveToCommand )command;
						
						_writer.WriteStartElement( "MoveTo" );
						SetAttribute( "X", moveTo.X );
						SetAttribute( "Y", moveTo.Y );
						_writer.WriteEndElement();
					}
					break;
					
					case Graphics.CommandType.LineTo :
					{
						Graphics.LineToCommand lineTo = ( Graphics.LineToCommand )command;
						
						_writer.WriteStartElement( "LineTo" );
						SetAttribute( "X", lineTo.X );
						SetAttribute( "Y", lineTo.Y );
						_writer.WriteEndElement();
					}
					break;
					
					case Graphics.CommandType.CurveTo :
					{
						Graphics.CurveToCommand curveTo = ( Graphics.CurveToCommand )command;
						
						_writer.WriteStartElement( "CurveTo" );
						SetAttribute( "X1", curveTo.X1 );
						SetAttribute( "Y1", curveTo.Y1 );
						SetAttribute( "X2", curveTo.X2 );
						SetAttribute( "Y2", curveTo.Y2 );
						SetAttribute( "X3", curveTo.X3 );
						SetAttribute( "Y3", curveTo.Y3 );
						_writer.WriteEndElement();
					}
					break;
					
					case Graphics.CommandType.ClosePath :
					{
						_writer.WriteStartElement( "ClosePath" );
						_writer.WriteEndElement();
					}
					break;
				}
			}
		}

		#endregion Shape 
		#region Canvas 

		/// <summary>
		/// After the usual box properties, replays the canvas's recorded command stream and writes
		/// one child element per command. Each command is one opcode byte followed by operands
		/// whose number and types depend on the opcode. Every case must therefore read exactly the
		/// operands the recording wrote, in the same order. Reading stops when ReadByte returns -1
		/// at the end of the stream.
		/// </summary>
		public override void Process(Canvas canvas)
		{
			_writer.WriteStartElement( "Canvas" );

			SaveAttachedProperties( canvas );

            if (canvas.Width.Type != WidthType.Max) SaveWidth(canvas.Width);
            if (canvas.Height.Type != HeightType.Auto) SaveHeight(canvas.Height);

			bool borders = SaveBordersAsAttribute( "Borders", canvas.Borders );
			
			SaveMarginsAsAttribute( "Margins", canvas.MarginsResolved );
			SavePaddingsAsAttribute( "Paddings", canvas.Paddings );

			bool background = SaveBackgroundAsAttribute( "Background", canvas.Background );

			if( !borders )
				SaveBorders( "Borders", canvas.Borders );

			if( !background )
				SaveBackground( "Background", canvas.Background );

			// Rewinds the stream so the whole recording is replayed regardless of earlier reads.
			Canvas.Reader reader = new Canvas.Reader( canvas.Stream );
			reader.Stream.Position = 0;

			while( true )
			{
				int opcode = reader.ReadByte();
				if( opcode == -1 ) break;

				switch( opcode )
				{
					// Font, brush and pen commands store an index into the report's Fonts, Brushes
					// or Pens list. The object is then written as a child element, which is just a
					// reference when it is in the shared table.
					case 1 :
					{
						Font font = _report.Fonts[reader.ReadInt()];

						SaveFont( "Font", font, FontVariant.Normal, true );
					}
					break;

					case 2 :
					// Reset commands have no operands and become empty elements.
					_writer.WriteStartElement( "ResetFont" );
					_writer.WriteEndElement();
					break;

					case 3 :
					{
						Graphics.Brush brush = _report.Brushes[reader.ReadInt()];

						SaveBrush( "Brush", brush, true );
					}
					break;

					case 4 :
					_writer.WriteStartElement( "ResetBrush" );
					_writer.WriteEndElement();
					break;

					case 5 :
					{
						Pen pen = _report.Pens[reader.ReadInt()];

						SavePen( "Pen", pen, true );
					}
					break;

					case 6 :
					_writer.WriteStartElement( "ResetPen" );
					_writer.WriteEndElement();
					break;

					// Text position reads two floats, X then Y.
					case 7 :
					_writer.WriteStartElement( "TextPosition" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 8 :
					_writer.WriteStartElement( "CharSpacing" );
					SetAttribute( "Value", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 9 :
					_writer.WriteStartElement( "AlternateFill" );
					SetAttribute( "Value", reader.ReadBoolean() );
					_writer.WriteEndElement();
					break;

					// A clip save carries a rectangle, read as X, Y, Width, Height.
					case 10 :
					_writer.WriteStartElement( "SaveClip" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 11 :
					_writer.WriteStartElement( "RestoreClip" );
					_writer.WriteEndElement();
					break;

					case 12 :
					_writer.WriteStartElement( "SaveState" );
					_writer.WriteEndElement();
					break;

					case 13 :
					_writer.WriteStartElement( "RestoreState" );
					_writer.WriteEndElement();
					break;

					// Transform commands read the six matrix values in the same order
					// SaveMatrixAsAttribute writes them.
					case 14 :
					_writer.WriteStartElement( "Transform" );
					SetAttribute( "M11", reader.ReadFloat());
					SetAttribute( "M12", reader.ReadFloat());
					SetAttribute( "M21", reader.ReadFloat());
					SetAttribute( "M22", reader.ReadFloat());
					SetAttribute( "OffsetX", reader.ReadFloat());
					SetAttribute( "OffsetY", reader.ReadFloat());
					_writer.WriteEndElement();
					break;
					
					// Two opcodes both produce StartHyperlink: this one carries a Reference
					// string, and the next carries a PageIndex with an X and Y.
					case 15 :
					_writer.WriteStartElement( "StartHyperlink" );
					SetAttribute( "Reference", reader.ReadString());
					_writer.WriteEndElement();
					break;
					
					case 16 :
					_writer.WriteStartElement( "StartHyperlink" );
					SetAttribute( "PageIndex", reader.ReadInt() );
					SetAttribute( "X", reader.ReadFloat());
					SetAttribute( "Y", reader.ReadFloat());
					_writer.WriteEndElement();
					break;
					
					case 17 :
					_writer.WriteStartElement( "PauseHyperlink" );
					_writer.WriteEndElement();
					break;
					
					case 18 :
					_writer.WriteStartElement( "ResumeHyperlink" );
					_writer.WriteEndElement();
					break;
					
					case 19 :
					_writer.WriteStartElement( "EndHyperlink" );
					_writer.WriteEndElement();
					break;

					case 20 :
					_writer.WriteStartElement( "HyperlinkArea" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 21 :
					_writer.WriteStartElement( "String" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Text", reader.ReadString() );
					_writer.WriteEndElement();
					break;

					case 22 :
					_writer.WriteStartElement( "Spacing" );
					SetAttribute( "Value", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 23 :
					_writer.WriteStartElement( "Rectangle" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					// The paint mode is stored as one byte and written as the PaintMode enum name.
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 24 :
					_writer.WriteStartElement( "RoundRect" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					SetAttribute( "EW", reader.ReadFloat() );
					SetAttribute( "EH", reader.ReadFloat() );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 25 :
					_writer.WriteStartElement( "Line" );
					SetAttribute( "X1", reader.ReadFloat() );
					SetAttribute( "Y1", reader.ReadFloat() );
					SetAttribute( "X2", reader.ReadFloat() );
					SetAttribute( "Y2", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					// Point lists are read in one call and joined into a single Points attribute.
					case 26 :
					_writer.WriteStartElement( "Lines" );
					SetAttribute( "Points", Converter.ToString( reader.ReadPoints() ) );
					_writer.WriteEndElement();
					break;

					case 27 :
					_writer.WriteStartElement( "Polygon" );
					SetAttribute( "Points", Converter.ToString( reader.ReadPoints() ) );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 28 :
					_writer.WriteStartElement( "Ellipse" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 29 :
					_writer.WriteStartElement( "Arc" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					SetAttribute( "StartAngle", reader.ReadFloat() );
					SetAttribute( "EndAngle", reader.ReadFloat() );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 30 :
					_writer.WriteStartElement( "Pie" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					SetAttribute( "StartAngle", reader.ReadFloat() );
					SetAttribute( "EndAngle", reader.ReadFloat() );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 31 :
					_writer.WriteStartElement( "Chord" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					SetAttribute( "Width", reader.ReadFloat() );
					SetAttribute( "Height", reader.ReadFloat() );
					SetAttribute( "StartAngle", reader.ReadFloat() );
					SetAttribute( "EndAngle", reader.ReadFloat() );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					// Open curves carry a tension but no paint mode, while closed curves carry
					// both.
					case 32 :
					_writer.WriteStartElement( "Curve" );
					SetAttribute( "Points", Converter.ToString( reader.ReadPoints() ) );
					SetAttribute( "Tension", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 33 :
					_writer.WriteStartElement( "ClosedCurve" );
					SetAttribute( "Points", Converter.ToString( reader.ReadPoints() ) );
					SetAttribute( "Tension", reader.ReadFloat() );
					SetAttribute( "Mode", (( Graphics.PaintMode )reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 34 :
					_writer.WriteStartElement( "Bezier" );
					SetAttribute( "X1", reader.ReadFloat() );
					SetAttribute( "Y1", reader.ReadFloat() );
					SetAttribute( "X2", reader.ReadFloat() );
					SetAttribute( "Y2", reader.ReadFloat() );
					SetAttribute( "X3", reader.ReadFloat() );
					SetAttribute( "Y3", reader.ReadFloat() );
					SetAttribute( "X4", reader.ReadFloat() );
					SetAttribute( "Y4", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 35 :
					_writer.WriteStartElement( "Beziers" );
					SetAttribute( "Points", Converter.ToString( reader.ReadPoints() ) );
					SetAttribute( "Mode", ((Graphics.PaintMode) reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 36 :
					_writer.WriteStartElement( "StartShape" );
					SetAttribute( "Mode", ((Graphics.PaintMode) reader.ReadByte() ).ToString());
					_writer.WriteEndElement();
					break;

					case 37 :
					_writer.WriteStartElement( "MoveTo" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 38 :
					_writer.WriteStartElement( "LineTo" );
					SetAttribute( "X", reader.ReadFloat() );
					SetAttribute( "Y", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 39 :
					_writer.WriteStartElement( "CurveTo" );
					SetAttribute( "X1", reader.ReadFloat() );
					SetAttribute( "Y1", reader.ReadFloat() );
					SetAttribute( "X2", reader.ReadFloat() );
					SetAttribute( "Y2", reader.ReadFloat() );
					SetAttribute( "X3", reader.ReadFloat() );
					SetAttribute( "Y3", reader.ReadFloat() );
					_writer.WriteEndElement();
					break;

					case 40 :
					_writer.WriteStartElement( "ClosePath" );
					_writer.WriteEndElement();
					break;

					case 41 :
					_writer.WriteStartElement( "EndShape" );
					_writer.WriteEndElement();
					break;

					case 42 :
					{
						// Image commands read the image index first, then the box, then a boolean
						// that says whether a transparent color follows, then an alpha value.
						Graphics.Image image = _report.Images[reader.ReadInt()];

						_writer.WriteStartElement( "Image" );

						SaveImage( image );

						SetAttribute( "X", reader.ReadFloat() );
						SetAttribute( "Y", reader.ReadFloat() );
						SetAttribute( "Width", reader.ReadFloat() );
						SetAttribute( "Height", reader.ReadFloat() );

						if( reader.ReadBoolean() )
						{
							SetAttribute("TransparentColor", reader.ReadColor());
						}

						SetAttribute( "Alpha", reader.ReadFloat());

						_writer.WriteEndElement();
					}
					break;
				}
			}
		}

		#endregion Canvas 
		#region Layout 
		
		/// <summary>
		/// Backward is written only when true; the other values follow the usual box rules.
		/// </summary>
		public override void Process(Rotator rotator)
		{
			_writer.WriteStartElement("Rotator");

			if (rotator.Width.Type != WidthType.Max) SaveWidth(rotator.Width);
			if (rotator.Height.Type != HeightType.Auto) SaveHeight(rotator.Height);

			if (rotator.Backward) SetAttribute("Backward", true);

			SaveAlignmentAsAttribute("Alignment", rotator.AlignmentResolved);

			bool borders = SaveBordersAsAttribute("Borders", rotator.Borders);

			SaveMarginsAsAttribute("Margins", rotator.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", rotator.Paddings);

			bool background = SaveBackgroundAsAttribute("Background", rotator.Background);

			if (!borders) SaveBorders("Borders", rotator.Borders);

			if (!background) SaveBackground("Background", rotator.Background);
		}

		/// <summary>
		/// Name is written so Condition elements can refer to this container.
		/// </summary>
		public override void Process(Container container)
		{
			_writer.WriteStartElement( "Container" );

			SetAttribute("Name", container.Name);

			if (container.Width.Type != WidthType.Max) SaveWidth(container.Width);
			if (container.Height.Type != HeightType.Auto) SaveHeight(container.Height);

			SaveAlignmentAsAttribute("Alignment", container.AlignmentResolved);

			bool borders = SaveBordersAsAttribute("Borders", container.Borders);

			SaveMarginsAsAttribute("Margins", container.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", container.Paddings);

			bool background = SaveBackgroundAsAttribute("Background", container.Background);

			if (!borders) SaveBorders("Borders", container.Borders);

			if (!background) SaveBackground("Background", container.Background);
		}

		/// <summary>
		/// Refers to its container by name, so the Container element with the same Name carries the
		/// link. Fit is always written.
		/// </summary>
		public override void Process(Condition condition)
		{
			_writer.WriteStartElement("Condition");

			SetAttribute("Container", condition.Container.Name);
			SetAttribute("Fit", condition.Fit);
		}

		/// <summary>
		/// A zero Clearance is left out.
		/// </summary>
		public override void Process(Stretcher stretcher)
		{
			_writer.WriteStartElement("Stretcher");

			if (stretcher.Clearance != 0) SetAttribute("Clearance", stretcher.Clearance);
		}

		/// <summary>
		/// Dummy and PageBreak elements have no attributes.
		/// </summary>
		public override void Process( Dummy dummy )
		{
			_writer.WriteStartElement( "Dummy" );
		}

		public override void Process( PageBreak pageBreak )
		{
			_writer.WriteStartElement( "PageBreak" );
		}

		#endregion Layout 
		#region TOC 

		/// <summary>
		/// Levels are written as children immediately, so the TOC element gets no attributes.
		/// </summary>
		public override void Process(TOC.TOC toc)
		{
			_writer.WriteStartElement( "TOC" );

				foreach( Level level in toc.Levels )
					SaveTOCLevel( level );
		}
		
		#endregion TOC
		#region Index 
		
		/// <summary>
		/// The Alphabet child always comes before the Level children.
		/// </summary>
		public override void Process(Index.Index index)
		{
			_writer.WriteStartElement( "Index" );

			SaveIndexAlphabet( index.Alphabet );

			foreach( IndexLevel level in index.Levels )
				SaveIndexLevel( level );
		}

		#endregion Index
		#region Section 
		
		/// <summary>
		/// Sets _section before this section's pages are processed, since Process(SectionPage)
		/// compares against it. Page-level settings use Page-prefixed names, and section page
		/// margins are written as PageSpacings.
		/// </summary>
		public override void Process(Section.Section section)
		{
			_writer.WriteStartElement( "Section" );

			_section = section;

			if( section.Flip ) SetAttribute( "Flip", true );
			if( section.PageOrientation != PageOrientation.Portrait ) SetAttribute( "PageOrientation", section.PageOrientation.ToString() );

			SavePageSizeAsAttribute( "PageSize", section.PageSize );

			SaveAlignmentAsAttribute( "PageAlignment", section.PageAlignmentResolved );
			
			bool borders = SaveBordersAsAttribute( "PageBorders", section.PageBordersResolved );
			
			SaveMarginsAsAttribute( "PageSpacings", section.PageMarginsResolved );
			SavePaddingsAsAttribute( "PagePaddings", section.PagePaddings );

			bool background = SaveBackgroundAsAttribute( "PageBackground", section.PageBackground );

			if( !borders )
				SaveBorders( "PageBorders", section.PageBordersResolved );

			if( !background )
				SaveBackground( "PageBackground", section.PageBackground );

			// Numbering elements follow the PageBorders and PageBackground children, because all
			// attributes must already be written.
			if( section.PageNumbering != null ) SavePageNumbering( section.PageNumbering );
			if( section.LineNumbering != null ) SaveLineNumbering( section.LineNumbering );
		}

		/// <summary>
		/// Height 0 is left out and Repeat is always written.
		/// </summary>
		public override void Process(SectionHeader header)
		{
			_writer.WriteStartElement( "Header" );

			if( header.Height != 0.0F ) SetAttribute( "Height", header.Height );

			SetAttribute( "Repeat", header.Repeat );
		}
		
		/// <summary>
		/// Same fields as the section header.
		/// </summary>
		public override void Process(SectionFooter footer)
		{
			_writer.WriteStartElement( "Footer" );

			if( footer.Height != 0.0F ) SetAttribute( "Height", footer.Height );

			SetAttribute( "Repeat", footer.Repeat );
		}

		/// <summary>
		/// Repeat is always written for stationery.
		/// </summary>
		public override void Process(Stationery stationery)
		{
			_writer.WriteStartElement("Stationery");

			SetAttribute("Repeat", stationery.Repeat);
		}

		/// <summary>
		/// Rear is written only when true and MasterRange only when it is not All. Each range
		/// becomes a Range child.
		/// </summary>
		public override void Process(Section.Decoration decoration)
		{
			_writer.WriteStartElement("Decoration");

				if (decoration.Rear) SetAttribute("Rear", true);
				if (decoration.MasterRange != MasterRange.All) SetAttribute("MasterRange", decoration.MasterRange.ToString());

				foreach( Section.Range range in decoration.Ranges )
					SaveRange( range );
		}

		#endregion Section 
		#endregion Process Methods 
	}
}
