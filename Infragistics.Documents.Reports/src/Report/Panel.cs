/*
 * Holds a container's child elements and creates them through one factory method per element kind.
 * Positioned elements (bands, canvases, flows, grids, groups, images, lists, metafiles, rules,
 * sites, tables, texts, trees) go through AddElement, which registers a Left/Top or Left/Top/Angle
 * property set for them in the attached-property map. Shapes and labels only get their Panel link
 * and a place in the content list. Measure hands every child, in insertion order, the same
 * composition with MasterFlush, and Reset clears each child and the panel's own state so the panel
 * can be measured again.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Path = Infragistics.Documents.Reports.Report.Shapes.Path;
using Rectangle = Infragistics.Documents.Reports.Report.Shapes.Rectangle;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Base for free-layout containers. Each child records its position in _properties (Left, Top
	/// and optionally Angle) and is kept in _content in the order added.
	/// </summary>
	internal abstract class Panel : Element, IPanel, IShapes
	{
		/// <summary>
		/// Keyed by child element. Only children added through AddElement get an entry, so shapes
		/// and labels have no position set here.
		/// </summary>
		protected AttachedProperties _properties;
		/// <summary>
		/// Insertion order here is the order in which Measure and Reset visit the children.
		/// </summary>
		protected ElementCollection _content;
        
		/// <summary>
		/// Both collections are created up front, so the add methods and Measure never meet a null
		/// collection.
		/// </summary>
		public Panel(Report report) : base(report)
		{
			_properties = new AttachedProperties();
			_content = new ElementCollection();
		}

		/// <summary>
		/// Returns the panel's own map rather than a copy, so a change made through it moves
		/// children of this panel.
		/// </summary>
		public AttachedProperties AttachedProperties 
		{
			get 
			{
				return _properties;
			}
		}

		/// <summary>
		/// The live list is returned. An element added to it directly skips AddElement, so its
		/// Panel link is not set and it gets no position entry.
		/// </summary>
		public ElementCollection Content 
		{
			get 
			{
				return _content;
			}
		}

		/// <summary>
		/// The panel implements IShapes itself, so the shape factories (AddArc, AddEllipse and so
		/// on) are reached through this same object.
		/// </summary>
		public IShapes Shapes 
		{
			get 
			{
				return this;
			}
		}

		public IArc AddArc() 
		{
			Arc arc = new Arc(_report);
			// Shapes and labels get no position entry; their geometry is set on the element
			// itself.
			arc.Panel = this;
			_content.Add(arc);
			return arc;
		}

		public IBand AddBand(float left, float top) 
		{
			Band.Band band = new Band.Band(_report);
			// Adds the element and its position first; InitializeParent runs after the element is
			// already attached to this panel.
			AddElement(band, left, top);
			band.InitializeParent(this);
			return band;
		}

		/// <summary>
		/// Same as the two-coordinate overload, but the stored property set also carries Angle.
		/// </summary>
		public IBand AddBand(float left, float top, float angle) 
		{
			Band.Band band = new Band.Band(_report);
			AddElement(band, left, top, angle);
			band.InitializeParent(this);
			return band;
		}

		public ICanvas AddCanvas(float left, float top) 
		{
			Canvas canvas = new Canvas(_report);
			AddElement(canvas, left, top);
			canvas.InitializeParent(this);
			return canvas;
		}

		public ICanvas AddCanvas(float left, float top, float angle) 
		{
			Canvas canvas = new Canvas(_report);
			AddElement(canvas, left, top, angle);
			canvas.InitializeParent(this);
			return canvas;
		}

		public IEllipse AddEllipse() 
		{
			Ellipse ellipse = new Ellipse(_report);
			ellipse.Panel = this;
			_content.Add(ellipse);
			return ellipse;
		}

		public IFlow AddFlow(float left, float top) 
		{
			Flow.Flow flow = new Flow.Flow(_report);
			AddElement(flow, left, top);
			flow.InitializeParent(this);
			return flow;
		}

		public IFlow AddFlow(float left, float top, float angle) 
		{
			Flow.Flow flow = new Flow.Flow(_report);
			AddElement(flow, left, top, angle);
			flow.InitializeParent(this);
			return flow;
		}

		public IGrid AddGrid(float left, float top) 
		{
			Grid.Grid grid = new Grid.Grid(_report);
			AddElement(grid, left, top);
			grid.InitializeParent(this);
			return grid;
		}

		public IGrid AddGrid(float left, float top, float angle) 
		{
			Grid.Grid grid = new Grid.Grid(_report);
			AddElement(grid, left, top, angle);
			grid.InitializeParent(this);
			return grid;
		}

		public IGroup AddGroup(float left, float top)
		{
			Group group = new Group(_report);
			AddElement(group, left, top);
			group.InitializeParent(this);
			return group;
		}

		public IGroup AddGroup(float left, float top, float angle)
		{
			Group group = new Group(_report);
			AddElement(group, left, top, angle);
			group.InitializeParent(this);
			return group;
		}

		public IImage AddImage(Graphics.Image image, float left, float top) 
		{
			Image txtImage = new Image(_report, image);
			AddElement(txtImage, left, top);
			txtImage.InitializeParent(this);
			return txtImage;
		}

		/// <summary>
		/// This overload rejects a null image before anything is created, so nothing is added to
		/// the panel when it throws.
		/// </summary>
		public IImage AddImage(Graphics.Image image, float left, float top, float angle) 
		{
			if(image==null)
				throw new ArgumentNullException("image");
			Image txtImage = new Image(_report, image);
			AddElement(txtImage, left, top, angle);
			txtImage.InitializeParent(this);
			return txtImage;
		}

		public ILabel AddLabel() 
		{
			Label label = new Label(_report);
			label.Panel = this;
			_content.Add(label);
			return label;
		}

		public ILine AddLine() 
		{
			Line line = new Line(_report);
			line.Panel = this;
			_content.Add(line);
			return line;
		}

		public IList AddList(float left, float top) 
		{
			List.List list = new List.List(_report);
			AddElement(list, left, top);
			list.InitializeParent(this);
			return list;
		}

		public IList AddList(float left, float top, float angle) 
		{
			List.List list = new List.List(_report);
			AddElement(list, left, top, angle);
			list.InitializeParent(this);
			return list;
		}

		public IMetafile AddMetafile(Graphics.Metafile metafile, float left, float top) 
		{
			if(metafile==null)
				throw new ArgumentNullException("metafile");
			// Metafiles and rules are positioned but never have InitializeParent called, unlike
			// the other positioned elements.
			Metafile metafileImage = new Metafile(_report, metafile);
			AddElement(metafileImage, left, top);
			return metafileImage;
		}

		public IMetafile AddMetafile(Graphics.Metafile metafile, float left, float top, float angle) 
		{
			if(metafile==null)
				throw new ArgumentNullException("metafile");
			Metafile metafileImage = new Metafile(_report, metafile);
			AddElement(metafileImage, left, top, angle);
			return metafileImage;
		}

		public IPath AddPath() 
		{
			Path filled = new Path(_report);
			filled.Panel = this;
			_content.Add(filled);
			return filled;
		}

		public IPie AddPie() 
		{
			Pie pie = new Pie(_report);
			pie.Panel = this;
			_content.Add(pie);
			return pie;
		}

		public IPolyline AddPolyline() 
		{
			Polyline polyline = new Polyline(_report);
			polyline.Panel = this;
			_content.Add(polyline);
			return polyline;
		}

		public IPolygon AddPolygon() 
		{
			Polygon polygon = new Polygon(_report);
			polygon.Panel = this;
			_content.Add(polygon);
			return polygon;
		}

		public IRectangle AddRectangle() 
		{
			Rectangle rectangle = new Rectangle(_report);
			rectangle.Panel = this;
			_content.Add(rectangle);
			return rectangle;
		}

		/// <summary>
		/// Rules get a position entry like the other positioned elements, and are then returned
		/// straight away.
		/// </summary>
		public IRule AddRule(float left, float top) 
		{
			Rule rule = new Rule(_report);
			AddElement(rule, left,top);
			return rule;
		}

		public IRule AddRule(float left, float top, float angle) 
		{
			Rule rule = new Rule(_report);
			AddElement(rule, left,top,angle);
			return rule;
		}

		public ISite AddSite(float left, float top)
		{
			Site site = new Site(_report);
			AddElement(site, left, top);
			site.InitializeParent(this);
			return site;
		}

		public ISite AddSite(float left, float top, float angle)
		{
			Site site = new Site(_report);
			AddElement(site, left, top, angle);
			site.InitializeParent(this);
			return site;
		}

		public ITable AddTable(float left, float top) 
		{
			Table.Table table = new Table.Table(_report);
			AddElement(table, left, top);
			table.InitializeParent(this);
			return table;
		}

		public ITable AddTable(float left, float top, float angle) 
		{
			Table.Table table = new Table.Table(_report);
			AddElement(table, left, top, angle);
			table.InitializeParent(this);
			return table;
		}

		public IText AddText(float left, float top) 
		{
			Text.Text text = new Text.Text(_report);
			AddElement(text, left, top);
			text.InitializeParent(this);
			return text;
		}

		public IText AddText(float left, float top, float angle) 
		{
			Text.Text text = new Text.Text(_report);
			AddElement(text, left, top, angle);
			text.InitializeParent(this);
			return text;
		}

		public ITree AddTree(float left, float top)
		{
			Tree.Tree tree = new Tree.Tree(_report);
			AddElement(tree, left, top);
			tree.InitializeParent(this);
			return tree;
		}

		public ITree AddTree(float left, float top, float angle)
		{
			Tree.Tree tree = new Tree.Tree(_report);
			AddElement(tree, left, top, angle);
			tree.InitializeParent(this);
			return tree;
		}

		/// <summary>
		/// Panel is set first, then the position is registered, then the element joins the content
		/// list. A child whose Panel is set is always in the map by the time this returns.
		/// </summary>
		private void AddElement(Element element, float left, float top) 
		{
			element.Panel = this;
            // A new property set for each element, so changing one child's position never affects
            // another.
            PropertyCollection properties = new PropertyCollection();
			// Keys are plain strings, so any code reading these values must use exactly "Left",
			// "Top" and "Angle".
			properties.SetValue("Left", left);
			properties.SetValue("Top", top);
			_properties.Add(element, properties);
			_content.Add(element);
		}

		/// <summary>
		/// Elements added through the two-coordinate overload have no Angle entry at all, rather
		/// than an angle of zero; only this overload stores one.
		/// </summary>
		private void AddElement(Element element, float left, float top, float angle) 
		{
			element.Panel = this;
            PropertyCollection properties = new PropertyCollection();
			properties.SetValue("Left", left);
			properties.SetValue("Top", top);
			properties.SetValue("Angle", angle);
			_properties.Add(element, properties);
			_content.Add(element);
		}

		/// <summary>
		/// Children are positioned freely, so each is measured with MasterFlush and never
		/// paginated. The panel always reports Ok and ignores the mode it was given.
		/// </summary>
		public override MeasureResult Measure( Projection.Composition composition, IGraphics graphics, MeasureMode mode )
		{
            // Every child is measured into the same composition the panel was given, not into a
            // composition of its own.
            foreach( Element element in _content )
            {
				// The child's MeasureResult is discarded, so a child that reports a break is not
				// retried or carried to another page by the panel.
				element.Measure( composition, graphics, MeasureMode.MasterFlush );
			}
			// The state is set straight to End, without the Start/CheckOffset steps that
			// paginating elements run through.
			_state = MeasureState.End;
			return MeasureResult.Ok;
		}

		/// <summary>
		/// Clears the children's layout state too, so the panel can be measured again from the
		/// start.
		/// </summary>
		public override void	Reset()
		{
			foreach( Element element in _content )
				element.Reset();
			// Start is the value a fresh element begins with, replacing the End that Measure left
			// behind.
			_state = MeasureState.Start;
		}
	}
}
