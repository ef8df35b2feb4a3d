/*
 * Reads the report body and the brush definitions from the XML stream held in _reader, turning
 * elements and attributes into report objects and into keyed entries of a PropertyCollection. Each
 * element loop looks names up in its own symbol table, where code 1 marks the enclosing element's
 * end tag and higher codes mark child elements, and any other name is skipped. Body children are
 * added to _container and then handed to their own loaders, and inline text is styled as it is
 * read. Brush settings come in three layers: a compact split value list, dotted-path attributes
 * and child elements. Brushes declared under Brushes are kept in _linkedBrushes by Id so that
 * later brushes can refer to them.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Utils;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		// ---------------------------------------------------------------------
		// Methods
		// ---------------------------------------------------------------------

		#region Private methods

		#region LoadBlend

		private ColorBlend LoadBlend()
		{
			// An empty Blend element yields null rather than an empty ColorBlend, so the caller
			// stores null under its Blend key.
			if ( _reader.IsEmptyElement )
				return null;

			ColorBlend blend = new ColorBlend();

			// Reads until the Blend end tag (symbol 1); each entry element (symbol 2) adds one
			// color stop, and names missing from _blendSymbols are skipped.
			while ( Next() )
			{
				if ( !_blendSymbols.ContainsKey( _reader.Name ) )
					continue;

				short symbol = _blendSymbols[ _reader.Name ];

				switch ( _reader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( symbol == 2 )
						{
							LoadBlendEntry( blend );
							continue;
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						if ( symbol == 1 )
							goto Exit;

						break;
					}
				}
			}

			Exit :
			return blend;
		}

		private void LoadBlendEntry( ColorBlend blend )
		{
			// A missing Color gives black and a missing Offset gives 0, so an entry with no
			// attributes adds a black stop at offset 0.
			Color c = GetAttribute( "Color", Colors.Black );
			float o = GetAttribute( "Offset", 0F );

			blend.Add( c, o );
		}

		#endregion // LoadBlend

		#region LoadBody

		private void LoadBody()
		{
			// Without a target container there is nowhere to add items, so the body is not read at
			// all.
			if ( _container == null )
				return;

			if ( _reader.IsEmptyElement )
				return;

			while ( Next() )
			{
				if ( !_bodySymbols.ContainsKey( _reader.Name ) )
					continue;

				short symbol = _bodySymbols[ _reader.Name ];

				switch ( _reader.NodeType )
				{
					case XmlNodeType.Element:
					{
						// Every recognized child follows the same pattern: the container creates
						// the item first, then the matching loader fills it from the current
						// element, so the item is already in the container while its content is
						// read.
						switch ( symbol )
						{
							#region Text

							case 2:
							{
								LoadText( _container.AddText() );
								continue;
							}

							#endregion // Text

							#region Image

							case 3:
							{
								string source = GetAttribute( "Source", null );

								// Converter and Compressor attributes are split into value lists
								// that are passed with Source to GetImage, which builds the image
								// added to the container.
								ImageConverter converter = LoadImageConverter( Converter.Split( GetAttribute( "Converter", null ) ) );
								ImageCompressor compressor = LoadImageCompressor( Converter.Split( GetAttribute( "Compressor", null ) ) );

								Infragistics.Documents.Reports.Graphics.Image image = GetImage( source, converter, compressor );

								LoadImage( _container.AddImage( image ) );

								continue;
							}

							#endregion // Image

							#region Metafile

							case 4:
							{
								string source = GetAttribute( "Source", null );

								// Metafiles take only a Source attribute; no converter or
								// compressor is read for them.
								Metafile meta = GetMetafile( source );

								LoadMetafile( _container.AddMetafile( meta ) );

								continue;
							}

							#endregion Metafile

							#region Rule

							case 5:
							{
								LoadRule( _container.AddRule() );
								continue;
							}

							#endregion // Rule

							#region Gap

							case 6:
							{
								LoadGap( _container.AddGap() );
								continue;
							}

							#endregion // Gap

							#region Group

							case 7:
							{
								LoadGroup( _container.AddGroup() );
								continue;
							}

							#endregion // Group

							#region Chain

							case 8:
							{
								LoadChain( _container.AddChain() );
								continue;
							}

							#endregion // Chain

							#region Band

							case 9:
							{
								LoadBand( _container.AddBand() );
								continue;
							}

							#endregion // Band

							#region Table

							case 10:
							{
								LoadTable( _container.AddTable() );
								continue;
							}

							#endregion // Table

							#region Grid

							case 11:
							{
								LoadGrid( _container.AddGrid() );
								continue;
							}

							#endregion // Grid

							#region Flow

							case 12:
							{
								LoadFlow( _container.AddFlow() );
								continue;
							}

							#endregion // Flow

							#region List

							case 13:
							{
								LoadList( _container.AddList() );
								continue;
							}

							#endregion // List

							#region Tree

							case 14:
							{
								LoadTree( _container.AddTree() );
								continue;
							}

							#endregion // Tree

							#region Site

							case 15:
							{
								LoadSite( _container.AddSite() );
								continue;
							}

							#endregion // Site

							#region Canvas

							case 16:
							{
								LoadCanvas( _container.AddCanvas() );
								continue;
							}

							#endregion // Canvas

							#region Rotator

							case 17:
							{
								LoadRotator( _container.AddRotator() );
								continue;
							}

							#endregion // Rotator

							#region Container

							case 18:
							{
								// A nested container is created with the Name attribute, or null
								// when it is absent.
								LoadContainer( _container.AddContainer( GetAttribute( "Name", null ) ) );
								continue;
							}

							#endregion // Container

							#region Condition

							case 19:
							{
								// The Container attribute names an entry looked up in _containers,
								// and Fit, which defaults to false, is passed along with it.
								LoadCondition( _container.AddCondition( _containers[ GetAttribute( "Container" , null ) ], GetAttribute( "Fit", false ) ) );
								continue;
							}

							#endregion // Condition

							#region Stretcher

							case 20:
							{
								LoadStretcher( _container.AddStretcher() );
								continue;
							}

							#endregion // Stretcher

							#region PageBreak

							case 21:
							{
								// A page break has no content, so nothing is loaded after adding
								// it.
								_container.AddPageBreak();
								continue;
							}

							#endregion // PageBreak

							#region TOC

							case 22:
							{
								LoadTOC( _container.AddTOC() );
								continue;
							}

							#endregion // TOC

							#region Index

							case 23:
							{
								LoadIndex( _container.AddIndex() );
								continue;
							}

							#endregion // Index
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						// Only the body's own end tag ends the loop; end tags of child elements
						// whose names are in _bodySymbols fall through and reading goes on.
						if ( symbol == 1 )
							goto Exit;
					
						break;
					}
				}
			}

			Exit :;
		}

		#endregion // LoadBody

		#region LoadBoldText

		private void LoadBoldText( IText text, Infragistics.Documents.Reports.Report.Text.Style style, Hyperlink hyperlink )
		{
			#region Preparations

			// The bold style keeps the font name, size, existing style flags and brush of the
			// incoming style and only adds the Bold flag, so an italic 10-point font becomes a
			// bold italic 10-point font.
			Font font = style.Font;

			Infragistics.Documents.Reports.Graphics.Brush brush = style.Brush;

			style = GetStyle( GetFont(
				font.Name,
				font.Size,
				font.Style | FontStyle.Bold,
				null
			), brush );

			#endregion // Preparations

			if ( _reader.IsEmptyElement )
				return;

			// Reads node by node with _reader.Read instead of Next so that text and whitespace
			// nodes reach the Text case; the loop also stops at the end of the stream.
			while ( !_reader.EOF )
			{
				_reader.Read();

				switch ( _reader.NodeType )
				{
					case XmlNodeType.Element:
					{
						// Unknown element names inside bold text are skipped, but the text they
						// contain still arrives as Text nodes and is added in bold.
						if ( !_boldTextSymbols.ContainsKey( _reader.Name ) )
							continue;
							
						short symbol = _boldTextSymbols[ _reader.Name ];

						switch ( symbol )
						{
							#region Italic

							// Nested formatting elements receive the bold style, so their effects
							// stack on top of bold and the hyperlink carries through.
							case 2:
							{
								LoadItalicText( text, style, hyperlink );
								continue;
							}

							#endregion // Italic

							#region Underlined

							case 3:
							{
								LoadUnderlinedText( text, style, hyperlink );
								continue;
							}

							#endregion // Underlined

							#region AllCaps

							case 4:
							{
								LoadAllCapsText( text, style, hyperlink );
								continue;
							}

							#endregion // AllCaps

							#region SmallCaps

							case 5:
							{
								LoadSmallCapsText( text, style, hyperlink );
								continue;
							}

							#endregion // SmallCaps

							#region TextInjector

							case 6:
							{
								LoadTextInjector( text, style, hyperlink );
								continue;
							}

							#endregion // TextInjector
						}

						break;
					}
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
					{
						// Each text or whitespace node becomes one run with the bold style and the
						// current hyperlink.
						text.AddContent( _reader.Value, style, hyperlink );
						continue;
					}
					case XmlNodeType.Attribute:
					case XmlNodeType.SignificantWhitespace:
					{
						continue;
					}
					case XmlNodeType.EndElement:
					{
						// The name is checked before indexing because end tags of any inline
						// element can appear here.
						if ( _boldTextSymbols.ContainsKey( _reader.Name ) && _boldTextSymbols[ _reader.Name ] == 1 )
							goto Exit;

						break;
					}
				}
			}

			Exit :;
		}

		#endregion // LoadBoldText

		#region LoadBookmarks

		private void LoadBookmarks()
		{
			if ( _reader.IsEmptyElement )
				return;

			while ( Next() )
			{
				if ( !_bookmarksSymbols.ContainsKey( _reader.Name ) )
					continue;

				short symbol = _bookmarksSymbols[ _reader.Name ];

				switch ( _reader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( symbol == 2 )
						{
							// Each level element adds one bookmark level; Opened defaults to false
							// when the attribute is absent.
							_report.Bookmarks.AddLevel( GetAttribute( "Opened", false ) );
							continue;
						}

						break;
					}

					case XmlNodeType.EndElement:
					{
						if ( symbol == 1 )
							goto Exit;

						break;
					}
				}
			}

			Exit :;
		}

		#endregion // LoadBookmarks

		#region LoadBorder

		/// <summary>
		/// A single border is read exactly like a pen, from a compact value list.
		/// </summary>
		private void LoadBorder( string category, PropertyCollection properties, string[] values )
		{
			LoadPen( category, properties, values );
		}

		/// <summary>
		/// A single border is read exactly like a pen, from dotted-path attributes.
		/// </summary>
		private void LoadBorder( string category, string path, PropertyCollection properties )
		{
			LoadPen( category, path, properties );
		}

		#endregion // LoadBorder

		#region LoadBorders

		private void LoadBorders( string category, PropertyCollection properties, string[] values )
		{
			// A null or empty list sets nothing; otherwise the same list is applied to all four
			// sides.
			if ( values == null || values.Length == 0 )
				return;

			category += ".";

			LoadBorder( category + "Left", properties, values );
			LoadBorder( category + "Right", properties, values );
			LoadBorder( category + "Top", properties, values );
			LoadBorder( category + "Bottom", properties, values );


			// Corners are taken from the same list only when it has exactly four values.
			if ( values.Length == 4 )
				LoadCorners( category + "Corners", properties, values );
		}

		/// <summary>
		/// Sides are loaded first from path as a whole, then the Horizontal and Vertical groups,
		/// then each side again, then the corners, each from a compact attribute and then from
		/// dotted-path attributes, so side-specific attributes are applied after the group ones.
		/// </summary>
		private void LoadBorders( string category, string path, PropertyCollection properties )
		{
			category += ".";

			LoadBorder( category + "Left", path, properties );
			LoadBorder( category + "Right", path, properties );
			LoadBorder( category + "Top", path, properties );
			LoadBorder( category + "Bottom", path, properties );

			// A non-empty path gains a dot so names can be appended; with path "Cell" and category
			// "Borders", the Left side is read from attribute "Cell.Left" for category
			// "Borders.Left".
			if ( path.Length > 0 )
				path += ".";

			LoadHorizontalBorders( category, properties, Converter.Split( GetAttribute( path + "Horizontal", null ) ) );
			LoadHorizontalBorders( category, path + "Horizontal", properties );

			LoadVerticalBorders( category, properties, Converter.Split( GetAttribute( path + "Vertical", null ) ) );
			LoadVerticalBorders( category, path + "Vertical", properties );

			LoadBorder( category + "Left", properties, Converter.Split( GetAttribute( path + "Left", null ) ) );
			LoadBorder( category + "Left", path + "Left", properties );

			LoadBorder( category + "Right", properties, Converter.Split( GetAttribute( path + "Right", null ) ) );
			LoadBorder( category + "Right", path + "Right", properties );

			LoadBorder( category + "Top", properties, Converter.Split( GetAttribute( path + "Top", null ) ) );
			LoadBorder( category + "Top", path + "Top", properties );

			LoadBorder( category + "Bottom", properties, Converter.Split( GetAttribute( path + "Bottom", null ) ) );
			LoadBorder( category + "Bottom", path + "Bottom", properties );

			LoadCorners( category + "Corners", properties, Converter.Split( GetAttribute( path + "Corners", null ) ) );
			LoadCorners( category + "Corners", path + "Corners", properties );

			// Child elements are read only for the current element itself (empty path) when it has
			// content; with a non-empty path the attributes of an enclosing element are being read
			// and there are no children to consume here.
			if ( !_reader.IsEmptyElement && path.Length == 0 )
			{
				while ( Next() )
				{
					if ( !_bordersSymbols.ContainsKey( _reader.Name ) )
						continue;

					short symbol = _bordersSymbols[ _reader.Name ];

					switch ( _reader.NodeType )
					{
						case XmlNodeType.Element:
						{
							switch ( symbol )
							{
								#region Horizontal

								case 2:
								{
									// Child elements pass the empty path so each reads its own
									// attributes.
									LoadHorizontalBorders( category, path, properties );
									continue;
								}

								#endregion // Horizontal

								#region Vertical

								case 3:
								{
									LoadVerticalBorders( category, path, properties );
									continue;
								}

								#endregion // Vertical

								#region Left

								case 4:
								{
									LoadBorder( category + "Left", path, properties );
									continue;
								}

								#endregion // Left

								#region Right

								case 5:
								{
									LoadBorder( category + "Right", path, properties );
									continue;
								}

								#endregion // Right

								#region Top

								case 6:
								{
									LoadBorder( category + "Top", path, properties );
									continue;
								}

								#endregion // Top

								#region Bottom

								case 7:
								{
									LoadBorder( category + "Bottom", path, properties );
									continue;
								}

								#endregion // Bottom

								#region Corners

								case 8:
								{
									LoadCorners( category + "Corners", path, properties );
									continue;
								}

								#endregion // Corners
							}

							break;
						}

						case XmlNodeType.EndElement:
						{
							if ( symbol == 1 )
								goto Exit;

							break;
						}
					}
				}
			}

			Exit :;
		}

		#endregion // LoadBorders

		#region LoadBrush

		private void LoadBrush()
		{
			// A declared brush needs a non-empty Id that is not yet registered; otherwise
			// ArgumentException is thrown before anything is read.
			string id = GetAttribute( "Id", null );

			if ( string.IsNullOrEmpty( id ) || _linkedBrushes.ContainsKey( id ) )
				throw new ArgumentException( "Id" );

			PropertyCollection properties = new PropertyCollection();

			// A fresh collection under the fixed category Brush is filled from the element's own
			// attributes and children, then GetBrush turns it into a brush object.
			LoadBrush( "Brush", "", properties );

			Infragistics.Documents.Reports.Graphics.Brush linked = GetBrush( "Brush", properties );

			// Only a brush that GetBrush returned is registered, and from then on references by
			// this Id resolve to it.
			if ( linked != null )
				_linkedBrushes.Add( id, linked );
		}

		/// <summary>
		/// The number of split values picks the brush kind; a null list is ignored and counts other
		/// than 1 to 4 set nothing.
		/// </summary>
		private void LoadBrush( string category, PropertyCollection properties, string[] values )
		{
			if ( values == null )
				return;

			category += ".";

			switch ( values.Length )
			{
				#region SolidColor

				case 1:
				case 2:
				{
					string color = values[ 0 ];

					// A leading '#' that names a registered brush stores only its Id; when the
					// name is not registered, the whole value, '#' included, is parsed as a color
					// instead.
					if ( color[ 0 ] == '#' )
					{
						string id = color.Substring( 1 );

						if ( _linkedBrushes.ContainsKey( id ) )
						{
							properties.SetValue( category + "Id", id );
							break;
						}
					}

					properties.SetValue( category + "Type", "SolidColor" );
						properties.SetValue( category + "Color", Color.Parse( color ) );
					
					// The optional second value is stored as the Sealed text.
					if ( values.Length > 1 )
						properties.SetValue( category + "Sealed", values[ 1 ] );

					break;
				}

				#endregion // SolidColor

				#region LinearGradient

				// Three values give start color, end color and Sealed, with no angle.
				case 3:
				{
					properties.SetValue( category + "Type", "LinearGradient" );
					properties.SetValue( category + "StartColor", Color.Parse( values[ 0 ] ) );
					properties.SetValue( category + "EndColor", Color.Parse( values[ 1 ] ) );
					properties.SetValue( category + "Sealed", values[ 2 ] );

					break;
				}

				#endregion // LinearGradient

				#region Direct Brush

				case 4:
				{
					// With four values, a first value that is a HatchStyle member name selects a
					// hatch brush; otherwise it is a gradient with an angle, so four values whose
					// third is "45" and whose first is no HatchStyle name give Angle 45, parsed
					// with Converter.NumberFormatInfo.
					if ( Enum.IsDefined( typeof( HatchStyle ), values[ 0 ] ) )
					{
						properties.SetValue( category + "Type", "Hatch" );
						properties.SetValue( category + "Style", values[ 0 ] );
						properties.SetValue( category + "ForeColor", Color.Parse( values[ 1 ] ) );
						properties.SetValue( category + "BackColor", Color.Parse( values[ 2 ] ) );
						properties.SetValue( category + "Sealed", values[ 3 ] );
					}
					else
					{
						properties.SetValue( category + "Type", "LinearGradient" );
						properties.SetValue( category + "StartColor", Color.Parse( values[ 0 ] ) );
						properties.SetValue( category + "EndColor", Color.Parse( values[ 1 ] ) );
						properties.SetValue( category + "Angle", Convert.ToSingle( values[ 2 ], Converter.NumberFormatInfo ) );
						properties.SetValue( category + "Sealed", values[ 3 ] );
					}

					break;
				}

				#endregion // Direct Brush
			}
		}

		/// <summary>
		/// Each GetAttribute call falls back to the value already in properties and only then to a
		/// fixed default, so attributes are layered over what the compact form stored earlier.
		/// </summary>
		private void LoadBrush( string category, string path, PropertyCollection properties )
		{
			category += ".";

			if ( path.Length > 0 )
				path += ".";

			// Once a linked brush Id is set, attributes are ignored and only child elements are
			// read.
			if ( properties.ContainsKey( category + "Id" ) )
				goto Exit;

			#region Preparations

			// Reference

			string reference = GetAttribute( path + "Reference", null );

			// The first character of Reference is stripped, so "#Fill" gives Id "Fill"; an
			// unregistered Id is ignored, and no other attribute is read in either case.
			if ( reference != null )
			{
				string id = reference.Substring( 1 );

				if ( _linkedBrushes.ContainsKey( id ) )
					properties.SetValue( category + "Id", id );

				goto Exit;
			}

			// Type

			string type = GetAttribute( path + "Type", properties.GetValue( category + "Type", "SolidColor" ) );

			// A solid brush without a Color attribute leaves properties as they are and returns
			// before any child elements are read.
			if ( type == "SolidColor" && !ContainsAttribute( path + "Color" ) )
				return;

			properties.SetValue( category + "Type", type );

			// Enum.Parse is case-sensitive here and throws ArgumentException for a Type that is
			// not a BrushType name.
			switch ( (BrushType)Enum.Parse( typeof( BrushType ), type ) )
			{

			#endregion // Preparations

				#region SolidColor

				case BrushType.SolidColor:
				{
					properties.SetValue( category + "Color", GetAttribute( path + "Color", properties.GetValue( category + "Color", Colors.Black ) ) );
					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					break;
				}

				#endregion // SolidColor

				#region Hatch

				case BrushType.Hatch:
				{
					properties.SetValue( category + "Style", GetAttribute( path + "Style", properties.GetValue( category + "Style", "Cross" ) ) );
					properties.SetValue( category + "ForeColor", GetAttribute( path + "ForeColor", properties.GetValue( category + "ForeColor", Colors.Black ) ) );
					properties.SetValue( category + "BackColor", GetAttribute( path + "BackColor", properties.GetValue( category + "BackColor", Colors.Black ) ) );
					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					break;
				}

				#endregion // Hatch

				#region LinearGradient

				case BrushType.LinearGradient:
				{
					properties.SetValue( category + "StartColor", GetAttribute( path + "StartColor", properties.GetValue( category + "StartColor", Colors.Black ) ) );
					properties.SetValue( category + "EndColor", GetAttribute( path + "EndColor", properties.GetValue( category + "EndColor", Colors.Black ) ) );
					properties.SetValue( category + "Angle", GetAttribute( path + "Angle", (float)properties.GetValue( category + "Angle", 0F ) ) );
					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					break;
				}

				#endregion // LinearGradient

				#region LinearGradientDirect

				case BrushType.LinearGradientDirect:
				{
					// Rectangle and Transform are each read first from a compact attribute, then
					// from dotted-path attributes.
					LoadRectangle( category + "Rectangle", properties, Converter.Split( GetAttribute( path + "Rectangle", null ) ) );
					LoadRectangle( category + "Rectangle", path + "Rectangle", properties );

					LoadMatrix( category + "Transform", properties, Converter.Split( GetAttribute( path + "Transform", null ) ) );
					LoadMatrix( category + "Transform", path + "Transform", properties );

					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					break;
				}

				#endregion // LinearGradientDirect

				#region RadialGradient

				case BrushType.RadialGradient:
				{
					properties.SetValue( category + "StartColor", GetAttribute( path + "StartColor", properties.GetValue( category + "StartColor", Colors.Black ) ) );
					properties.SetValue( category + "EndColor", GetAttribute( path + "EndColor", properties.GetValue( category + "EndColor", Colors.Black ) ) );
					properties.SetValue( category + "Angle", GetAttribute( path + "Angle", (float)properties.GetValue( category + "Angle", 0F ) ) );

					// Center and Focus are set to 0.5, 0.5 before being read, and the radii
					// default to 0.5, so a radial brush that gives none of them gets both points
					// at 0.5, 0.5 and radii of 0.5.
					SetPoint( category + "Center", properties, 0.5F, 0.5F );

					LoadPoint( category + "Center", properties, Converter.Split( GetAttribute( path + "Center", null ) ) );
					LoadPoint( category + "Center", path + "Center", properties );

					properties.SetValue( category + "RadiusX", GetAttribute( path + "RadiusX", (float)properties.GetValue( category + "RadiusX", 0.5F ) ) );
					properties.SetValue( category + "RadiusY", GetAttribute( path + "RadiusY", (float)properties.GetValue( category + "RadiusY", 0.5F ) ) );

					SetPoint( category + "Focus", properties, 0.5F, 0.5F );

					LoadPoint( category + "Focus", properties, Converter.Split( GetAttribute( path + "Focus", null ) ) );
					LoadPoint( category + "Focus", path + "Focus", properties );

					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					properties.SetValue( category + "Circular", GetAttribute( path + "Circular", properties.GetValue( category + "Circular", false ) ) );
					break;
				}

				#endregion // RadialGradient

				#region RadialGradientDirect

				case BrushType.RadialGradientDirect:
				{
					SetPoint( category + "Center", properties, 0.5F, 0.5F );

					LoadPoint( category + "Center", properties, Converter.Split( GetAttribute( path + "Center", null ) ) );
					LoadPoint( category + "Center", path + "Center", properties );

					properties.SetValue( category + "RadiusX", GetAttribute( path + "RadiusX", (float)properties.GetValue( category + "RadiusX", 0.5F ) ) );
					properties.SetValue( category + "RadiusY", GetAttribute( path + "RadiusY", (float)properties.GetValue( category + "RadiusY", 0.5F ) ) );

					SetPoint( category + "Focus", properties, 0.5F, 0.5F );

					LoadPoint( category + "Focus", properties, Converter.Split( GetAttribute( path + "Focus", null ) ) );
					LoadPoint( category + "Focus", path + "Focus", properties );

					LoadMatrix( category + "Transform", properties, Converter.Split( GetAttribute( path + "Transform", null ) ) );
					LoadMatrix( category + "Transform", path + "Transform", properties );

					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					properties.SetValue( category + "Circular", GetAttribute( path + "Circular", properties.GetValue( category + "Circular", false ) ) );
					break;
				}

				#endregion // RadalGradientDirect

				#region Texture

				case BrushType.Texture:
				{
					// Source, Converter and Compressor are kept as strings here; ScaleX and ScaleY
					// default to 1, while the angle and offsets default to 0.
					properties.SetValue( category + "Source", GetAttribute( path + "Source", properties.GetValue( category + "Source", (string)null ) ) );
					properties.SetValue( category + "Converter", GetAttribute( path + "Converter", properties.GetValue( category + "Converter", (string)null ) ) );
					properties.SetValue( category + "Compressor", GetAttribute( path + "Compressor", properties.GetValue( category + "Compressor", (string)null ) ) );
					properties.SetValue( category + "Angle", GetAttribute( path + "Angle", (float)properties.GetValue( category + "Angle", 0F ) ) );
					properties.SetValue( category + "ScaleX", GetAttribute( path + "ScaleX", (float)properties.GetValue( category + "ScaleX", 1F ) ) );
					properties.SetValue( category + "ScaleY", GetAttribute( path + "ScaleY", (float)properties.GetValue( category + "ScaleY", 1F ) ) );
					properties.SetValue( category + "OffsetX", GetAttribute( path + "OffsetX", (float)properties.GetValue( category + "OffsetX", 0F ) ) );
					properties.SetValue( category + "OffsetY", GetAttribute( path + "OffsetY", (float)properties.GetValue( category + "OffsetY", 0F ) ) );
					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					break;
				}

				#endregion // Texture

				#region TextureDirect

				case BrushType.TextureDirect:
				{
					properties.SetValue( category + "Source", GetAttribute( path + "Source", properties.GetValue( category + "Source", (string)null ) ) );
					properties.SetValue( category + "Converter", GetAttribute( path + "Converter", properties.GetValue( category + "Converter", (string)null ) ) );
					properties.SetValue( category + "Compressor", GetAttribute( path + "Compressor", properties.GetValue( category + "Compressor", (string)null ) ) );

					LoadMatrix( category + "Transform", properties, Converter.Split( GetAttribute( path + "Transform", null ) ) );
					LoadMatrix( category + "Transform", path + "Transform", properties );

					properties.SetValue( category + "Sealed", GetAttribute( path + "Sealed", properties.GetValue( category + "Sealed", false ) ) );
					break;
				}

				#endregion // TextureDirect
			}

			#region Advanced Settings

			// Both the linked-Id and the Reference paths jump here, so child elements such as
			// Blend are still read for those brushes.
			Exit :

			if ( _reader.IsEmptyElement || path.Length > 0 )
				return;

			// As with borders, children belong only to the current element itself, so a non-empty
			// path or an empty element ends here.
			while ( Next() )
			{
				if ( !_brushSymbols.ContainsKey( _reader.Name ) )
					continue;

				short symbol = _brushSymbols[ _reader.Name ];

				switch ( _reader.NodeType )
				{
					case XmlNodeType.Element:
					{
						switch ( symbol )
						{
							#region Blend

							case 2:
							{
								// A Blend child replaces any earlier blend, and an empty Blend
								// element stores null.
								properties.SetValue( category + "Blend", LoadBlend() );
								continue;
							}

							#endregion // Blend

							#region Center

							case 3:
							{
								// Point, rectangle and matrix children are read with an empty path
								// from their own attributes, after the attribute values set above.
								LoadPoint( category + "Center", "", properties );
								continue;
							}

							#endregion // Center

							#region Focus

							case 4:
							{
								LoadPoint( category + "Focus", "", properties );
								continue;
							}

							#endregion // Focus

							#region Rectangle

							case 5:
							{
								LoadRectangle( category + "Rectangle", "", properties );
								continue;
							}

							#endregion // Rectangle

							#region Transform

							case 6:
							{
								LoadMatrix( category + "Transform", "", properties );
								continue;
							}

							#endregion // Transform
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						// Only the brush's own end tag stops the loop; other end tags named in
						// _brushSymbols fall through.
						if ( symbol == 1 )
							goto Done;

						break;
					}
				}
			}

			Done :;

			#endregion // Advanced Settings
		}

		#endregion // LoadBrush

		#region LoadBrushes

		/// <summary>
		/// Each Brush child registers a linked brush, so Brushes has to be read before any brush
		/// that refers to one; a '#' reference to an Id not yet registered is dropped by Reference
		/// or parsed as a color by the compact form.
		/// </summary>
		private void LoadBrushes()
		{
			if ( _reader.IsEmptyElement )
				return;

			while ( Next() )
			{
				if ( !_brushesSymbols.ContainsKey( _reader.Name ) )
					continue;

				short symbol = _brushesSymbols[ _reader.Name ];

				switch ( _reader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( symbol == 2 )
						{
							// LoadBrush reads the Id from this element and throws on a missing or
							// repeated one, which stops the whole Brushes loop.
							LoadBrush();
							continue;
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						if ( symbol == 1 )
							goto Exit;

						break;
					}
				}
			}

			Exit :;
		}

		#endregion // LoadBrushes

		#endregion // Private methods
	}
}
