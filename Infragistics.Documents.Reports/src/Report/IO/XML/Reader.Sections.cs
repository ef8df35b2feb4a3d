/*
 * Reads the resource and section parts of an XML report description into report objects through
 * the forward-only reader held in _reader. The section, segment, footer, rotator and rule loaders
 * are entered with the reader on their element's start tag. They read attributes first, then,
 * unless the element is empty, advance with Next, look up each node name in their own symbol
 * table, hand start tags to child loaders and stop on the end tag whose symbol is 1. Layout
 * properties are gathered into a PropertyCollection and assigned only when the element is done.
 * Decoded resources go into _resources by Id, and conditions find containers in _containers by
 * name, so a container must be read before any condition that names it.
 */
using System;
using System.IO;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.IO;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Segment;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// Decodes one base64 resource element into bytes and registers them in _resources under
		/// the element's Id attribute; must be entered with the reader on the resource's start tag.
		/// </summary>
		private void LoadResource(ResourceType type)
		{
			// An empty element has no content to decode, so it returns before the Id check: no
			// entry is registered and no exception is raised, even without an Id.
			if(_reader.IsEmptyElement)
			{
				return;
			}
			var id=GetAttribute("Id",null);
			// The Id must be non-empty and not yet used; a second resource with the same Id throws
			// ArgumentException with "Id" instead of replacing the first.
			if(string.IsNullOrEmpty(id)|| _resources.ContainsKey(id))
			{
				throw new ArgumentException("Id");
			}
			var m=new MemoryStream();
			// Content is decoded in chunks of up to 100000 bytes and appended to the memory
			// stream, e.g. 250000 decoded bytes arrive as 100000, 100000 and 50000.
			var b=new byte[100000];
			// The element name to match is the enum name, e.g. ResourceType.Font gives "Font".
			var t=type.ToString();
			// Decoding continues while the reader is still on the element named after the resource
			// type, so the loop ends once the reader has moved past that element's content or hit
			// the end of input.
			while(!_reader.EOF&&_reader.Name==t)
			{
				int c=_reader.ReadBase64(b,0,b.Length);
				// A zero count means no more bytes were decoded on this pass, so nothing is
				// appended.
				if(c>0)
				{
					m.Write(b,0,c);
				}
			}
			// Font and metafile data are stored flate-compressed and are inflated here; image
			// bytes are kept as decoded.
			if(type!=ResourceType.Image)
			{
				// Writing left the position at the end of the stream; it is rewound so Inflate
				// reads the data from the first byte.
				m.Position=0;
				m=Utils.FlateCompressor.Inflate(m);
			}
			// ToArray copies the whole stream content whatever its position, so the stored array
			// holds every decoded (or inflated) byte.
			_resources.Add(id,m.ToArray());
		}

		/// <summary>
		/// Walks the children of the resources element, handing font, image and metafile elements
		/// to LoadResource, until the end tag whose symbol is 1. An empty element has no end tag,
		/// so it returns at once rather than reading into sibling content.
		/// </summary>
		private void LoadResources()
		{
			if(_reader.IsEmptyElement)
			{
				return;
			}
			while(Next())
			{
				// Nodes whose names are not in _resourcesSymbols are passed over, as are known
				// names with symbols other than those handled below.
				if(_resourcesSymbols.ContainsKey(_reader.Name))
				{
					var s=_resourcesSymbols[_reader.Name];
					switch(_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch(s)
							{
								// Symbols 2, 3 and 4 select the resource type passed on, which
								// decides the element name LoadResource matches and whether the
								// data is inflated.
								case 2:
									LoadResource(ResourceType.Font);
									break;
								case 3:
									LoadResource(ResourceType.Image);
									break;
								case 4:
									LoadResource(ResourceType.Metafile);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if(s==1)
							{
								return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Reads a rotator's size, direction, layout properties and child content. Children are
		/// appended to the rotator in the order their start tags appear.
		/// </summary>
		private void LoadRotator(IRotator rotator)
		{
			PropertyCollection p=new PropertyCollection();
			// The current Width and Height are handed to the loaders and their results written
			// back, so the rotator's existing values are the starting point.
			rotator.Width=LoadWidth(rotator.Width);
			rotator.Height=LoadHeight(rotator.Height);
			// When the Backward attribute is absent the rotator's current value is kept.
			rotator.Backward=GetAttribute("Backward",rotator.Backward);
			// Each layout property is read twice from the element's own attributes: first from a
			// single attribute whose value Converter.Split breaks into parts, then with the
			// property name as second argument. Child elements read later feed the same collection
			// p.
			LoadAlignment("Alignment",p,Converter.Split(GetAttribute("Alignment",null)));
			LoadAlignment("Alignment","Alignment",p);
			LoadBorders("Borders",p,Converter.Split(GetAttribute("Borders",null)));
			LoadBorders("Borders","Borders",p);
			LoadMargins("Margins",p,Converter.Split(GetAttribute("Margins",null)));
			LoadMargins("Margins","Margins",p);
			LoadPaddings("Paddings",p,Converter.Split(GetAttribute("Paddings",null)));
			LoadPaddings("Paddings","Paddings",p);
			LoadBackground("Background",p,Converter.Split(GetAttribute("Background",null)));
			LoadBackground("Background","Background",p);
			// An empty element has no end tag; entering the loop would read past it into sibling
			// content.
			if(!_reader.IsEmptyElement)
			{
				bool cycle=true;
				while(cycle)
				{
					// At the end of input the method returns at once, so the properties collected
					// in p are not assigned to the rotator.
					if(!Next())
					{
						return;
					}
					// Only names found in _rotatorSymbols are handled; other nodes are passed over
					// and the loop moves on.
					if(_rotatorSymbols.ContainsKey(_reader.Name))
					{
						var symbol=_rotatorSymbols[_reader.Name];
						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										// Inside the loop the reader is on a child element, so the
										// property loaders are called with an empty second
										// argument instead of the property name.
										LoadAlignment("Alignment","",p);
										break;
									case 3:
										LoadBorders("Borders","",p);
										break;
									case 4:
										LoadMargins("Margins","",p);
										break;
									case 5:
										LoadPaddings("Paddings","",p);
										break;
									case 6:
										LoadBackground("Background","",p);
										break;
									case 7:
									{
										var q=rotator.AddQuickText(GetAttribute("Content",null));
										LoadQuickText(q);
										break;
									}
									case 8:
									{
										// Images are built from the Source attribute together with
										// an optional converter and compressor, each parsed from a
										// split attribute value; symbol 8 adds a quick image and
										// symbol 12 a full one.
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=rotator.AddQuickImage(i);
										LoadQuickImage(q);
										break;
									}
									case 9:
									{
										var q=rotator.AddQuickList();
										LoadQuickList(q);
										break;
									}
									case 10:
									{
										var q=rotator.AddQuickTable();
										LoadQuickTable(q);
										break;
									}
									case 11:
									{
										var q=rotator.AddText();
										LoadText(q);
										break;
									}
									case 12:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=rotator.AddImage(i);
										LoadImage(q);
										break;
									}
									case 13:
									{
										// Metafiles are resolved from the Source attribute alone,
										// with no converter or compressor.
										var m=GetMetafile(GetAttribute("Source",null));
										var q=rotator.AddMetafile(m);
										LoadMetafile(q);
										break;
									}
									case 14:
									{
										var q=rotator.AddRule();
										LoadRule(q);
										break;
									}
									case 15:
									{
										var q=rotator.AddGap();
										LoadGap(q);
										break;
									}
									case 16:
									{
										var q=rotator.AddBand();
										LoadBand(q);
										break;
									}
									case 17:
									{
										var q=rotator.AddTable();
										LoadTable(q);
										break;
									}
									case 18:
									{
										var q=rotator.AddGrid();
										LoadGrid(q);
										break;
									}
									case 19:
									{
										var q=rotator.AddFlow();
										LoadFlow(q);
										break;
									}
									case 20:
									{
										var q=rotator.AddList();
										LoadList(q);
										break;
									}
									case 21:
									{
										var q=rotator.AddTree();
										LoadTree(q);
										break;
									}
									case 22:
									{
										var q=rotator.AddSite();
										LoadSite(q);
										break;
									}
									case 23:
									{
										var q=rotator.AddCanvas();
										LoadCanvas(q);
										break;
									}
									case 24:
									{
										var n=GetAttribute("Name",null);
										var q=rotator.AddContainer(n);
										LoadContainer(q);
										break;
									}
									case 25:
									{
										var n=GetAttribute("Container",null);
										// The condition's container is looked up by the Container
										// attribute, so that container must already have been
										// loaded (via an element that calls AddContainer) earlier
										// in the document.
										var c=_containers[n];
										var f=GetAttribute("Fit",false);
										var q=rotator.AddCondition(c,f);
										LoadCondition(q);
										break;
									}
									case 26:
									{
										var q=rotator.AddStretcher();
										LoadStretcher(q);
										break;
									}
								}
								break;
							case XmlNodeType.EndElement:
								// Nested loaders consume their own end tags, so the end tag with
								// symbol 1 seen here belongs to this rotator element and ends the
								// loop.
								if(symbol==1)
								{
									cycle=false;
								}
								break;
						}
					}
				}
			}
			// The collected properties are turned into objects only now; a null result means the
			// property was not given, and the rotator keeps its existing value.
			var a=GetContentAlignment("Alignment",p);
			var b=GetBorders("Borders",p);
			var g=GetMargins("Margins",p);
			var e=GetPaddings("Paddings",p);
			var d=GetBackground("Background",p);
			if(a!=null)
			{
				rotator.Alignment=a;
			}
			if(b!=null)
			{
				rotator.Borders=b;
			}
			if(g!=null)
			{
				rotator.Margins=g;
			}
			if(e!=null)
			{
				rotator.Paddings=e;
			}
			if(d!=null)
			{
				rotator.Background=d;
			}
		}

		/// <summary>
		/// Reads a rule's pen and vertical margins. The pen is read once from the rule element
		/// itself, while margins may come from attributes and from child elements with symbol 2.
		/// </summary>
		private void LoadRule(IRule rule)
		{
			PropertyCollection p=new PropertyCollection();
			LoadPen("Pen","",p);
			LoadVerticalMargins("Margins",p,Converter.Split(GetAttribute("Margins",null)));
			LoadVerticalMargins("Margins","Margins",p);
			if(!_reader.IsEmptyElement)
			{
				bool cycle=true;
				while(cycle)
				{
					if(!Next())
					{
						return;
					}
					if(_ruleSymbols.ContainsKey(_reader.Name))
					{
						var s=_ruleSymbols[_reader.Name];
						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								if(s==2)
								{
									LoadVerticalMargins("Margins","",p);
								}
								break;
							case XmlNodeType.EndElement:
								if(s==1)
								{
									cycle=false;
								}
								break;
						}
					}
				}
			}
			// A null pen or margins means none was given, so the rule keeps its current setting.
			var pen=GetPen("Pen",p);
			var margins=GetVerticalMargins("Margins",p);
			if(pen!=null)
			{
				rule.Pen=pen;
			}
			if(margins!=null)
			{
				rule.Margins=margins;
			}
		}

		/// <summary>
		/// Appends a new section to _report and fills it from the section element: flip,
		/// orientation, page layout properties, numbering, headers, footers and body content in
		/// document order.
		/// </summary>
		private void LoadSection()
		{
			// The section is added before any attribute is read, so it is part of the report even
			// if reading later fails or returns early.
			var o=_report.AddSection();
			o.Flip=GetAttribute("Flip",false);
			// Orientation defaults to "Portrait" when the attribute is absent; parsing is
			// case-sensitive, and a value that is not a PageOrientation name makes Enum.Parse
			// throw.
			o.PageOrientation=(PageOrientation)Enum.Parse(typeof(PageOrientation),GetAttribute("PageOrientation","Portrait"),false);
			PropertyCollection p=new PropertyCollection();
			// The page properties use the same pattern as the other loaders: split attribute
			// value, then attributes with the property name as second argument, then child
			// elements, all into p.
			LoadPageSize("PageSize",p,Converter.Split(GetAttribute("PageSize",null)));
			LoadPageSize("PageSize","PageSize",p);
			LoadAlignment("PageAlignment",p,Converter.Split(GetAttribute("PageAlignment",null)));
			LoadAlignment("PageAlignment","PageAlignment",p);
			LoadBorders("PageBorders",p,Converter.Split(GetAttribute("PageBorders",null)));
			LoadBorders("PageBorders","PageBorders",p);
			LoadMargins("PageSpacings",p,Converter.Split(GetAttribute("PageSpacings",null)));
			LoadMargins("PageSpacings","PageSpacings",p);
			LoadPaddings("PagePaddings",p,Converter.Split(GetAttribute("PagePaddings",null)));
			LoadPaddings("PagePaddings","PagePaddings",p);
			LoadBackground("PageBackground",p,Converter.Split(GetAttribute("PageBackground",null)));
			LoadBackground("PageBackground","PageBackground",p);
			if(!_reader.IsEmptyElement)
			{
				bool cycle=true;
				while(cycle)
				{
					if(!Next())
					{
						return;
					}
					if(_sectionSymbols.ContainsKey(_reader.Name))
					{
						var symbol=_sectionSymbols[_reader.Name];
						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadPageSize("PageSize","",p);
										break;
									case 3:
										LoadAlignment("PageAlignment","",p);
										break;
									case 4:
										LoadBorders("PageBorders","",p);
										break;
									case 5:
										LoadMargins("PageSpacings","",p);
										break;
									case 6:
										LoadPaddings("PagePaddings","",p);
										break;
									case 7:
										LoadBackground("PageBackground","",p);
										break;
									case 8:
									{
										// Numbering is assigned from the loader's return value, so
										// a second numbering element replaces the first.
										o.PageNumbering=LoadPageNumbering();
										break;
									}
									case 9:
									{
										o.LineNumbering=LoadLineNumbering();
										break;
									}
									case 10:
									{
										var h=o.AddHeader();
										LoadHeader(h);
										break;
									}
									case 11:
									{
										var f=o.AddFooter();
										LoadFooter(f);
										break;
									}
									case 12:
									{
										var q=o.AddStationery();
										LoadStationery(q);
										break;
									}
									case 13:
									{
										var q=o.AddDecoration();
										LoadDecoration(q);
										break;
									}
									case 14:
									{
										// The page settings collected so far are applied to the
										// section before the page is added; settings read after
										// this point are applied by the final UpdateProperties
										// call.
										UpdateProperties(o,p);
										var q=o.AddPage();
										LoadPage(q);
										break;
									}
									case 15:
									{
										var q=o.AddSegment();
										LoadSegment(q);
										break;
									}
									case 16:
									{
										var q=o.AddQuickText(GetAttribute("Content",null));
										LoadQuickText(q);
										break;
									}
									case 17:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=o.AddQuickImage(i);
										LoadQuickImage(q);
										break;
									}
									case 18:
									{
										var q=o.AddQuickList();
										LoadQuickList(q);
										break;
									}
									case 19:
									{
										var q=o.AddQuickTable();
										LoadQuickTable(q);
										break;
									}
									case 20:
									{
										var q=o.AddText();
										LoadText(q);
										break;
									}
									case 21:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=o.AddImage(i);
										LoadImage(q);
										break;
									}
									case 22:
									{
										var m=GetMetafile(GetAttribute("Source",null));
										var q=o.AddMetafile(m);
										LoadMetafile(q);
										break;
									}
									case 23:
									{
										var q=o.AddRule();
										LoadRule(q);
										break;
									}
									case 24:
									{
										var q=o.AddGap();
										LoadGap(q);
										break;
									}
									case 25:
									{
										var q=o.AddGroup();
										LoadGroup(q);
										break;
									}
									case 26:
									{
										var q=o.AddChain();
										LoadChain(q);
										break;
									}
									case 27:
									{
										var q=o.AddBand();
										LoadBand(q);
										break;
									}
									case 28:
									{
										var q=o.AddTable();
										LoadTable(q);
										break;
									}
									case 29:
									{
										var q=o.AddGrid();
										LoadGrid(q);
										break;
									}
									case 30:
									{
										var q=o.AddFlow();
										LoadFlow(q);
										break;
									}
									case 31:
									{
										var q=o.AddList();
										LoadList(q);
										break;
									}
									case 32:
									{
										var q=o.AddTree();
										LoadTree(q);
										break;
									}
									case 33:
									{
										var q=o.AddSite();
										LoadSite(q);
										break;
									}
									case 34:
									{
										var q=o.AddCanvas();
										LoadCanvas(q);
										break;
									}
									case 35:
									{
										var q=o.AddRotator();
										LoadRotator(q);
										break;
									}
									case 36:
									{
										var n=GetAttribute("Name",null);
										var q=o.AddContainer(n);
										LoadContainer(q);
										break;
									}
									case 37:
									{
										var n=GetAttribute("Container",null);
										var c=_containers[n];
										var f=GetAttribute("Fit",false);
										var q=o.AddCondition(c,f);
										LoadCondition(q);
										break;
									}
									case 38:
									{
										var q=o.AddStretcher();
										LoadStretcher(q);
										break;
									}
									case 39:
									{
										// A page break has no attributes or children of its own to
										// read.
										o.AddPageBreak();
										break;
									}
									case 40:
									{
										var c=o.AddTOC();
										LoadTOC(c);
										break;
									}
									case 41:
									{
										var c=o.AddIndex();
										LoadIndex(c);
										break;
									}
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol==1)
								{
									cycle=false;
								}
								break;
						}
					}
				}
			}
			// Applies the collected page properties once the whole section has been read; it is
			// skipped when Next reports end of input inside the loop.
			UpdateProperties(o,p);
		}

		/// <summary>
		/// Reads each section element under the sections element in order; each one appends a new
		/// section to the report through LoadSection. Returns at the end tag with symbol 1, or at
		/// once for an empty element.
		/// </summary>
		private void LoadSections()
		{
			if(_reader.IsEmptyElement)
			{
				return;
			}
			while(Next())
			{
				if(_sectionsSymbols.ContainsKey(_reader.Name))
				{
					var s=_sectionsSymbols[_reader.Name];
					switch(_reader.NodeType)
					{
						case XmlNodeType.Element:
							if(s==2)
							{
								LoadSection();
							}
							break;
						case XmlNodeType.EndElement:
							if(s==1)
							{
								return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Reads a segment's Stretch flag, layout properties and children, including nested
		/// segments and segment headers and footers.
		/// </summary>
		private void LoadSegment(ISegment segment)
		{
			// When the Stretch attribute is absent the segment's current value is kept.
			segment.Stretch=GetAttribute("Stretch",segment.Stretch);
			PropertyCollection p=new PropertyCollection();
			LoadAlignment("Alignment",p,Converter.Split(GetAttribute("Alignment",null)));
			LoadAlignment("Alignment","Alignment",p);
			LoadBorders("Borders",p,Converter.Split(GetAttribute("Borders",null)));
			LoadBorders("Borders","Borders",p);
			LoadMargins("Margins",p,Converter.Split(GetAttribute("Margins",null)));
			LoadMargins("Margins","Margins",p);
			LoadPaddings("Paddings",p,Converter.Split(GetAttribute("Paddings",null)));
			LoadPaddings("Paddings","Paddings",p);
			LoadBackground("Background",p,Converter.Split(GetAttribute("Background",null)));
			LoadBackground("Background","Background",p);
			if(!_reader.IsEmptyElement)
			{
				bool cycle=true;
				while(cycle)
				{
					if(!Next())
					{
						return;
					}
					if(_segmentSymbols.ContainsKey(_reader.Name))
					{
						var symbol=_segmentSymbols[_reader.Name];
						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									// Symbol 1 on a start tag is a nested segment, read by a
									// recursive call; that call consumes the nested end tag, so
									// symbol 1 on an end tag here always closes this segment.
									case 1:
									{
										var s=segment.AddSegment();
										LoadSegment(s);
										break;
									}
									case 2:
									{
										var h=segment.AddHeader();
										LoadSegmentHeader(h);
										break;
									}
									case 3:
									{
										var f=segment.AddFooter();
										LoadSegmentFooter(f);
										break;
									}
									case 4:
										LoadAlignment("Alignment","",p);
										break;
									case 5:
										LoadBorders("Borders","",p);
										break;
									case 6:
										LoadMargins("Margins","",p);
										break;
									case 7:
										LoadPaddings("Paddings","",p);
										break;
									case 8:
										LoadBackground("Background","",p);
										break;
									case 9:
									{
										var q=segment.AddQuickText(GetAttribute("Content",null));
										LoadQuickText(q);
										break;
									}
									case 10:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=segment.AddQuickImage(i);
										LoadQuickImage(q);
										break;
									}
									case 11:
									{
										var q=segment.AddQuickList();
										LoadQuickList(q);
										break;
									}
									case 12:
									{
										var q=segment.AddQuickTable();
										LoadQuickTable(q);
										break;
									}
									case 13:
									{
										var q=segment.AddText();
										LoadText(q);
										break;
									}
									case 14:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=segment.AddImage(i);
										LoadImage(q);
										break;
									}
									case 15:
									{
										var m=GetMetafile(GetAttribute("Source",null));
										var q=segment.AddMetafile(m);
										LoadMetafile(q);
										break;
									}
									case 16:
									{
										var q=segment.AddRule();
										LoadRule(q);
										break;
									}
									case 17:
									{
										var q=segment.AddGap();
										LoadGap(q);
										break;
									}
									case 18:
									{
										var q=segment.AddGroup();
										LoadGroup(q);
										break;
									}
									case 19:
									{
										var q=segment.AddBand();
										LoadBand(q);
										break;
									}
									case 20:
									{
										var q=segment.AddChain();
										LoadChain(q);
										break;
									}
									case 21:
									{
										var q=segment.AddTable();
										LoadTable(q);
										break;
									}
									case 22:
									{
										var q=segment.AddGrid();
										LoadGrid(q);
										break;
									}
									case 23:
									{
										var q=segment.AddFlow();
										LoadFlow(q);
										break;
									}
									case 24:
									{
										var q=segment.AddList();
										LoadList(q);
										break;
									}
									case 25:
									{
										var q=segment.AddTree();
										LoadTree(q);
										break;
									}
									case 26:
									{
										var q=segment.AddSite();
										LoadSite(q);
										break;
									}
									case 27:
									{
										var q=segment.AddCanvas();
										LoadCanvas(q);
										break;
									}
									case 28:
									{
										var q=segment.AddRotator();
										LoadRotator(q);
										break;
									}
									case 29:
									{
										var n=GetAttribute("Name",null);
										var q=segment.AddContainer(n);
										LoadContainer(q);
										break;
									}
									case 30:
									{
										var n=GetAttribute("Container",null);
										var c=_containers[n];
										var f=GetAttribute("Fit",false);
										var q=segment.AddCondition(c,f);
										LoadCondition(q);
										break;
									}
									case 31:
									{
										var q=segment.AddStretcher();
										LoadStretcher(q);
										break;
									}
									case 32:
									{
										// The dummy has no attributes or children to read, so
										// nothing is loaded after adding it.
										segment.AddDummy();
										break;
									}
									case 33:
									{
										segment.AddPageBreak();
										break;
									}
									case 34:
									{
										var c=segment.AddTOC();
										LoadTOC(c);
										break;
									}
									case 35:
									{
										var c=segment.AddIndex();
										LoadIndex(c);
										break;
									}
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol==1)
								{
									cycle=false;
								}
								break;
						}
					}
				}
			}
			// Layout properties from attributes and child elements are applied only now; null
			// results leave the segment's current values untouched.
			var a=GetContentAlignment("Alignment",p);
			var b=GetBorders("Borders",p);
			var g=GetMargins("Margins",p);
			var e=GetPaddings("Paddings",p);
			var d=GetBackground("Background",p);
			if(a!=null)
			{
				segment.Alignment=a;
			}
			if(b!=null)
			{
				segment.Borders=b;
			}
			if(g!=null)
			{
				segment.Margins=g;
			}
			if(e!=null)
			{
				segment.Paddings=e;
			}
			if(d!=null)
			{
				segment.Background=d;
			}
		}

		/// <summary>
		/// Reads a segment footer's layout, repeat flag, height, layout properties and children,
		/// which are appended in document order.
		/// </summary>
		private void LoadSegmentFooter(ISegmentFooter footer)
		{
			// Layout defaults to "Vertical" when the attribute is absent; the parse is
			// case-sensitive and throws on a name that is not a Layout value.
			footer.Layout=(Layout)Enum.Parse(typeof(Layout),GetAttribute("Layout","Vertical"),false);
			// Repeat and Height keep the footer's current values as their starting point when not
			// given.
			footer.Repeat=GetAttribute("Repeat",footer.Repeat);
			footer.Height=LoadHeight(footer.Height);
			PropertyCollection p=new PropertyCollection();
			LoadAlignment("Alignment",p,Converter.Split(GetAttribute("Alignment",null)));
			LoadAlignment("Alignment","Alignment",p);
			LoadBorders("Borders",p,Converter.Split(GetAttribute("Borders",null)));
			LoadBorders("Borders","Borders",p);
			LoadMargins("Margins",p,Converter.Split(GetAttribute("Margins",null)));
			LoadMargins("Margins","Margins",p);
			LoadPaddings("Paddings",p,Converter.Split(GetAttribute("Paddings",null)));
			LoadPaddings("Paddings","Paddings",p);
			LoadBackground("Background",p,Converter.Split(GetAttribute("Background",null)));
			LoadBackground("Background","Background",p);
			if(!_reader.IsEmptyElement)
			{
				bool cycle=true;
				while(cycle)
				{
					if(!Next())
					{
						return;
					}
					if(_segmentFooterSymbols.ContainsKey(_reader.Name))
					{
						var symbol=_segmentFooterSymbols[_reader.Name];
						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadAlignment("Alignment","",p);
										break;
									case 3:
										LoadBorders("Borders","",p);
										break;
									case 4:
										LoadMargins("Margins","",p);
										break;
									case 5:
										LoadPaddings("Paddings","",p);
										break;
									case 6:
										LoadBackground("Background","",p);
										break;
									case 7:
									{
										var q=footer.AddQuickText(GetAttribute("Content",null));
										LoadQuickText(q);
										break;
									}
									case 8:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=footer.AddQuickImage(i);
										LoadQuickImage(q);
										break;
									}
									case 9:
									{
										var q=footer.AddQuickList();
										LoadQuickList(q);
										break;
									}
									case 10:
									{
										var q=footer.AddQuickTable();
										LoadQuickTable(q);
										break;
									}
									case 11:
									{
										var q=footer.AddText();
										LoadText(q);
										break;
									}
									case 12:
									{
										var s=GetAttribute("Source",null);
										var c=LoadImageConverter(Converter.Split(GetAttribute("Converter",null)));
										var m=LoadImageCompressor(Converter.Split(GetAttribute("Compressor",null)));
										var i=GetImage(s,c,m);
										var q=footer.AddImage(i);
										LoadImage(q);
										break;
									}
									case 13:
									{
										var m=GetMetafile(GetAttribute("Source",null));
										var q=footer.AddMetafile(m);
										LoadMetafile(q);
										break;
									}
									case 14:
									{
										var q=footer.AddRule();
										LoadRule(q);
										break;
									}
									case 15:
									{
										var q=footer.AddGap();
										LoadGap(q);
										break;
									}
									case 16:
									{
										var q=footer.AddGroup();
										LoadGroup(q);
										break;
									}
									case 17:
									{
										var q=footer.AddBand();
										LoadBand(q);
										break;
									}
									case 18:
									{
										var q=footer.AddTable();
										LoadTable(q);
										break;
									}
									case 19:
									{
										var q=footer.AddGrid();
										LoadGrid(q);
										break;
									}
									case 20:
									{
										var q=footer.AddFlow();
										LoadFlow(q);
										break;
									}
									case 21:
									{
										var q=footer.AddList();
										LoadList(q);
										break;
									}
									case 22:
									{
										var q=footer.AddTree();
										LoadTree(q);
										break;
									}
									case 23:
									{
										var q=footer.AddSite();
										LoadSite(q);
										break;
									}
									case 24:
									{
										var q=footer.AddCanvas();
										LoadCanvas(q);
										break;
									}
									case 25:
									{
										var q=footer.AddRotator();
										LoadRotator(q);
										break;
									}
									case 26:
									{
										var n=GetAttribute("Name",null);
										var q=footer.AddContainer(n);
										LoadContainer(q);
										break;
									}
								}
								break;
							case XmlNodeType.EndElement:
								// Child loaders consume their own end tags, so symbol 1 on an end
								// tag here closes this footer element.
								if(symbol==1)
								{
									cycle=false;
								}
								break;
						}
					}
				}
			}
			// The collected properties are applied only after the children are read; a null result
			// leaves the footer's current value in place.
			var a=GetContentAlignment("Alignment",p);
			var b=GetBorders("Borders",p);
			var g=GetMargins("Margins",p);
			var e=GetPaddings("Paddings",p);
			var d=GetBackground("Background",p);
			if(a!=null)
			{
				footer.Alignment=a;
			}
			if(b!=null)
			{
				footer.Borders=b;
			}
			if(g!=null)
			{
				footer.Margins=g;
			}
			if(e!=null)
			{
				footer.Paddings=e;
			}
			if(d!=null)
			{
				footer.Background=d;
			}
		}
	}
}
