/*
 * Builds and lays out a report flow: a block whose Add methods create child elements (text,
 * tables, images, nested flows, breaks and more), append them in order to a content list and
 * mostly make this flow their parent. Measure is a resumable state machine driven by the inherited
 * _state field. It resolves the flow's width and height against the parent composition and creates
 * a body composition. It then either spreads content across the flow columns or packs it into rows
 * through ComposeRows. _marker records how far a previous pass got, so a flow split across areas
 * resumes at the first unplaced element; Reset rewinds it and every child.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Flow
{
	/// <summary>
	/// Inherited members such as _margins, _paddings, _background, _width, _height, _panel, _state,
	/// _freshBreak and BordersResolved are read and written throughout the measuring code below.
	/// </summary>
	internal class Flow : DecoratedBlock, IFlow
	{

		#region Fields

		/// <summary>
		/// Stays null until Alignment is read or set; AlignmentResolved treats null as a request
		/// for the shared default, so no instance is created while measuring.
		/// </summary>
		ContentAlignment	 _alignment;

		/// <summary>
		/// When empty, Measure lays content out in rows through ComposeRows; when it has columns,
		/// content is poured column by column instead.
		/// </summary>
		FlowColumnCollection _columns;

		/// <summary>
		/// Insertion order is layout order; _marker is an index into this list.
		/// </summary>
		ElementCollection	 _content;

		/// <summary>
		/// When true, a flow that cannot finish in the current area is reset and reported as
		/// BreakBefore so it moves whole, unless it already starts at a fresh break, where
		/// splitting is accepted.
		/// </summary>
		bool				 _keepSolid;

		/// <summary>
		/// Set only by ApplyPattern; AddColumn applies its column settings to each column created
		/// while it is set.
		/// </summary>
		FlowPattern			 _pattern;

		/// <summary>
		/// Index of the first content element not yet fully placed; each Layout or Flush pass
		/// starts here and stores where it stopped.
		/// </summary>
		int					 _marker;

		/// <summary>
		/// Stays null until InitializeParent is called.
		/// </summary>
		object				 parent;

		#endregion //Fields


		#region Construction

		/// <summary>
		/// Both collections are created here, so Columns and every Add method can use them at once;
		/// alignment and pattern stay null.
		/// </summary>
		public Flow( Report report )
			: base( report )
		{
			_columns = new FlowColumnCollection();
			_content = new ElementCollection();
		}

		#endregion //Construction


		#region Type

		public override ElementType Type
		{
			get
			{
				return ElementType.Flow;
			}
		}

		#endregion //Type


		#region Alignment

		/// <summary>
		/// The getter creates and stores an alignment on first read, so callers can change it in
		/// place; assigning null brings back that lazy creation.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
				if ( _alignment == null )
				{
					_alignment = new ContentAlignment();
				}
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}

		/// <summary>
		/// Returns the static DefaultAlignment when none was set; that instance is shared by every
		/// flow, so changing it would affect all of them.
		/// </summary>
		internal ContentAlignment AlignmentResolved
		{
			get
			{
				if ( _alignment == null )
				{
					return DefaultAlignment;
				}
				return _alignment;
			}
		}

		#endregion //Alignment


		#region Columns

		public FlowColumnCollection Columns
		{
			get
			{
				return _columns;
			}
		}

		#endregion //Columns


		#region KeepSolid

		public bool KeepSolid
		{
			get
			{
				return _keepSolid;
			}
			set
			{
				_keepSolid = value;
			}
		}

		#endregion //KeepSolid


		#region Parent

		/// <summary>
		/// Read-only here; only InitializeParent changes it.
		/// </summary>
		public object Parent
		{
			get
			{
				return parent;
			}
		}

		#endregion //Parent


		#region Pattern

		/// <summary>
		/// Changes only through ApplyPattern.
		/// </summary>
		public FlowPattern Pattern
		{
			get
			{
				return _pattern;
			}
		}

		#endregion //Pattern


		#region Abstract methods implementation

		#region AddBand

		/// <summary>
		/// Most Add methods follow this shape: the child is made for the same report, appended at
		/// the end of the content so it is laid out after everything already added, given this flow
		/// as parent, and returned for configuration.
		/// </summary>
		public IBand AddBand()
		{
			Band.Band band = new Band.Band( _report );
			_content.Add( band );
			band.InitializeParent( this );
			return band;
		}

		#endregion //AddBand


		#region AddCanvas

		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas( _report );
			_content.Add( canvas );
			canvas.InitializeParent( this );
			return canvas;
		}

		#endregion //AddCanvas


		#region AddChain

		public IChain AddChain()
		{
			Chain chain = new Chain( _report );
			_content.Add( chain );
			chain.InitializeParent( this );
			return chain;
		}

		#endregion //AddChain


		#region AddColumn

		/// <summary>
		/// Columns go into the column collection, not the content. The current pattern's column
		/// settings are applied before the column is added; with no pattern the column keeps its
		/// defaults.
		/// </summary>
		public IFlowColumn AddColumn()
		{
			FlowColumn column = new FlowColumn( _report, this );
			if ( _pattern != null )
			{
				_pattern.Column.Apply( column );
			}
			_columns.Add( column );
			return column;
		}

		#endregion //AddColumn


		#region AddColumnBreak

		/// <summary>
		/// The layout loops recognise this element by ElementType.FlowColumnBreak, end the current
		/// column and skip it. It gets no parent and nothing is returned.
		/// </summary>
		public void AddColumnBreak()
		{
			FlowColumnBreak columnBreak = new FlowColumnBreak( _report );
			_content.Add( columnBreak );
		}

		#endregion //AddColumnBreak


		#region AddCondition

		/// <summary>
		/// The container must be the concrete Container type, or the cast throws. The condition is
		/// registered both in the container's conditions and in this flow's content, and gets no
		/// parent.
		/// </summary>
		public ICondition AddCondition( IContainer container, bool fit )
		{
			if ( container == null )
			{
				throw new ArgumentNullException( "container" );
			}
			Container con = (Container)container;
			Condition condition = new Condition( _report, con, fit );
			con.Conditions.Add( condition );
			_content.Add( condition );
			return condition;
		}

		#endregion //AddCondition


		#region AddContainer

		/// <summary>
		/// A null name throws before anything is created or added.
		/// </summary>
		public IContainer AddContainer( string name )
		{
			if ( name == null )
			{
				throw new ArgumentNullException( "name" );
			}
			Container container = new Container( _report, name );
			_content.Add( container );
			container.InitializeParent( this );
			return container;
		}

		#endregion //AddContainer


		#region AddDummy

		/// <summary>
		/// Appended without a parent and without returning the element.
		/// </summary>
		public void AddDummy()
		{
			_content.Add( new Dummy( _report ) );
		}

		#endregion //AddDummy


		#region AddFlow

		public IFlow AddFlow()
		{
			Flow flow = new Flow( _report );
			_content.Add( flow );
			flow.InitializeParent( this );
			return flow;
		}

		#endregion //AddFlow


		#region AddGap

		/// <summary>
		/// Unlike most Add methods, the gap gets no parent.
		/// </summary>
		public IGap AddGap()
		{
			Gap gap = new Gap( _report );
			_content.Add( gap );
			return gap;
		}

		#endregion //AddGap


		#region AddGrid

		public IGrid AddGrid()
		{
			Grid.Grid grid = new Grid.Grid( _report );
			_content.Add( grid );
			grid.InitializeParent( this );
			return grid;
		}

		#endregion //AddGrid


		#region AddGroup

		public IGroup AddGroup()
		{
			Group group = new Group( _report );
			_content.Add( group );
			group.InitializeParent( this );
			return group;
		}

		#endregion //AddGroup


		#region AddImage

		/// <summary>
		/// Wraps the graphics image in a report Image element; a null image throws before the
		/// content changes.
		/// </summary>
		public IImage AddImage( Infragistics.Documents.Reports.Graphics.Image image )
		{
			if ( image == null )
			{
				throw new ArgumentNullException( "image" );
			}
			Image img = new Image( _report, image );
			_content.Add( img );
			img.InitializeParent( this );
			return img;
		}

		#endregion //AddImage


		#region AddIndex

		/// <summary>
		/// Only the first index of the whole report is added to this flow and recorded on the
		/// report.
		/// </summary>
		public IIndex AddIndex()
		{
			Index.Index index = new Index.Index( _report );
			// When the report already has an index, the new instance is returned without being
			// added to content or registered.
			if ( _report.Index == null )
			{
				_content.Add( index );
				_report.Index = index;
			}
			return index;
		}

		#endregion //AddIndex


		#region AddList

		public IList AddList()
		{
			List.List list = new List.List( _report );
			_content.Add( list );
			list.InitializeParent( this );
			return list;
		}

		#endregion //AddList


		#region AddMetafile

		/// <summary>
		/// A null metafile throws first; the element gets no parent.
		/// </summary>
		public IMetafile AddMetafile( Infragistics.Documents.Reports.Graphics.Metafile metafile )
		{
			if ( metafile == null )
			{
				throw new ArgumentNullException( "metafile" );
			}
			Metafile mf = new Metafile( _report, metafile );
			_content.Add( mf );
			return mf;
		}

		#endregion //AddMetafile


		#region AddPageBreak

		/// <summary>
		/// ComposeRows ends the current row at this element and, in Normal mode, stops with
		/// ContentBreak so the rest continues in the next area.
		/// </summary>
		public void AddPageBreak()
		{
			_content.Add( new PageBreak( _report ) );
		}

		#endregion //AddPageBreak


		#region AddRotator

		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator( _report );
			_content.Add( rotator );
			rotator.InitializeParent( this );
			return rotator;
		}

		#endregion


		#region AddRowBreak

		public void AddRowBreak()
		{
			RowBreak rowBreak = new RowBreak( _report );
			_content.Add( rowBreak );
		}

		#endregion //AddRowBreak


		#region AddQuickText

		/// <summary>
		/// A null string throws before anything is added.
		/// </summary>
		public IQuickText AddQuickText( string text )
		{
			if ( text == null )
			{
				throw new ArgumentNullException( "text" );
			}
			QuickText.QuickText qt = new QuickText.QuickText( _report, text );
			_content.Add( qt );
			qt.InitializeParent( this );
			return qt;
		}

		#endregion //AddQuickText


		#region AddQuickImage

		/// <summary>
		/// A null image throws before the content changes.
		/// </summary>
		public IQuickImage AddQuickImage( Infragistics.Documents.Reports.Graphics.Image image )
		{
			if ( image == null )
			{
				throw new ArgumentNullException( "image" );
			}
			QuickImage img = new QuickImage( _report, image );
			_content.Add( img );
			img.InitializeParent( this );
			return img;
		}

		#endregion //AddQuickImage


		#region AddQuickList

		public IQuickList AddQuickList()
		{
			QuickList.QuickList list = new QuickList.QuickList( _report );
			_content.Add( list );
			list.InitializeParent( this );
			return list;
		}

		#endregion //AddQuickList


		#region AddQuickTable

		public IQuickTable AddQuickTable()
		{
			QuickTable.QuickTable qt = new QuickTable.QuickTable( _report );
			_content.Add( qt );
			qt.InitializeParent( this );
			return qt;
		}

		#endregion //AddQuickTable


		#region AddRule

		/// <summary>
		/// The rule gets no parent.
		/// </summary>
		public IRule AddRule()
		{
			Rule rule = new Rule( _report );
			_content.Add( rule );
			return rule;
		}

		#endregion //AddRule


		#region AddSite

		public ISite AddSite()
		{
			Site site = new Site( _report );
			_content.Add( site );
			site.InitializeParent( this );
			return site;
		}

		#endregion //AddSite


		#region AddStretcher

		/// <summary>
		/// The stretcher gets no parent.
		/// </summary>
		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher( _report );
			_content.Add( stretcher );
			return stretcher;
		}

		#endregion //AddStretcher


		#region AddTable

		public ITable AddTable()
		{
			Table.Table table = new Table.Table( _report );
			_content.Add( table );
			table.InitializeParent( this );
			return table;
		}

		#endregion //AddTable


		#region AddText

		public IText AddText()
		{
			Text.Text t = new Text.Text( _report );
			_content.Add( t );
			t.InitializeParent( this );
			return t;
		}

		#endregion //AddText


		#region AddTOC

		/// <summary>
		/// As with AddIndex, only the first table of contents in the report is added and
		/// registered; later calls return a new instance that is neither added nor registered.
		/// </summary>
		public ITOC AddTOC()
		{
			TOC.TOC toc = new TOC.TOC( _report );
			if ( _report.TOC == null )
			{
				_content.Add( toc );
				_report.TOC = toc;
			}
			return toc;
		}

		#endregion //AddTOC


		#region AddTree

		public ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree( _report );
			_content.Add( tree );
			tree.InitializeParent( this );
			return tree;
		}

		#endregion //AddTree

		#endregion //Abstract methods implementation


		#region ApplyPattern

		/// <summary>
		/// The pattern is stored even when null, which stops later AddColumn calls from styling
		/// columns. A non-null pattern is applied to this flow at once.
		/// </summary>
		public void ApplyPattern(
			FlowPattern pattern )
		{
			_pattern = pattern;
			if ( _pattern != null )
			{
				_pattern.Apply( this );
			}
		}

		#endregion //ApplyPattern


		#region InitializeParent

		/// <summary>
		/// A null parent throws; a later call replaces the parent.
		/// </summary>
		public void InitializeParent( object parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException( "parent" );
			}
			this.parent = parent;
		}

		#endregion //InitializeParent


		#region GetBounds

		/// <summary>
		/// Returns the flow's minimum and maximum widths, horizontal margins included. Fixed gives
		/// equal ends. Relative gives a maximum that is a percentage of the scene width less
		/// margins, with the minimum left at zero unless the constraint raises it. Max gives zero
		/// to the full width. Auto takes the widest child minimum and maximum and adds paddings and
		/// half of each side border's pen width. Example: scene 500, margins 10 and 10, Relative
		/// 50%: max = (500 - 20) * 0.5 = 240, result Bounds(20, 260).
		/// </summary>
		public override Bounds GetBounds( Composition composition, IGraphics graphics )
		{
			float min = 0.0F;
			float max = 0.0F;

			// left/right
			float offset = _margins != null ?
				_margins.Left + _margins.Right : 0.0F;

			// A width type outside these cases leaves min and max at zero, so only margins are
			// returned.
			switch ( _width.Type )
			{
				case WidthType.Fixed:
					min = ((FixedWidth)_width).Value;
					max = min;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					max = composition.Scene.Width - offset;
					max *= relativeWidth.Value / 100.0F;
					if ( relativeWidth.Constraint != null )
					{
						min = relativeWidth.Constraint.Apply( min );
						max = relativeWidth.Constraint.Apply( max );
					}
					break;
				case WidthType.Max:
					max = composition.Scene.Width - offset;
					break;
				case WidthType.Auto:
					// Children are measured against the parent composition, so nested Auto blocks
					// measure their own content the same way.
					foreach ( Element element in _content )
					{
						Bounds b = element.GetBounds( composition, graphics );
						if ( min < b.Min )
						{
							min = b.Min;
						}
						if ( max < b.Max )
						{
							max = b.Max;
						}
					}
					// paddings and borders
					if ( _paddings != null )
					{
						// Paddings and borders are added only in the Auto case; Fixed, Relative
						// and Max widths already account for them.
						offset += _paddings.Left + _paddings.Right;
					}
					if ( BordersResolved.HasLeft &&
						BordersResolved.Left.Pen != null )
					{
						offset += BordersResolved.Left.Pen.Width / 2.0F;
					}
					if ( BordersResolved.HasRight &&
						BordersResolved.Right.Pen != null )
					{
						offset += BordersResolved.Right.Pen.Width / 2.0F;
					}
					break;
			}
			// The offset is added to both ends, so a Fixed width of 100 with margins 5 and 5 gives
			// Bounds(110, 110).
			return new Bounds( min + offset, max + offset );
		}

		#endregion //GetBounds


		#region Measure

		/// <summary>
		/// Places the flow into the composition as one body per call and reports Ok when finished,
		/// BreakBefore when it must start over in a new area, or ContentBreak when a continuation
		/// is needed. Width and height are resolved on every call. The loop then moves _state on:
		/// Start or FreshBreak pick a path by mode, CheckOffset tests the vertical space, Create
		/// builds the body and sizes columns, Layout places content and may stop early, and Flush
		/// places everything left.
		/// </summary>
		public override MeasureResult Measure(
			Composition composition,
			IGraphics graphics,
			MeasureMode mode )
		{
			Composition body = null;
			Bounds bounds = null;

			float width = 0.0F;

			// Example for Relative: scene 600, margins 20 and 20, 50% gives (600 - 40) * 0.5 =
			// 280, and the constraint may then clamp it.
			switch ( _width.Type )
			{
				case WidthType.Fixed:
					width = ( (FixedWidth)_width ).Value;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					width = composition.Scene.Width;
					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}
					width *= relativeWidth.Value / 100.0F;
					if ( relativeWidth.Constraint != null )
					{
						width = relativeWidth.Constraint.Apply( width );
					}
					break;
				case WidthType.Max:
					width = composition.Scene.Width;
					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
				case WidthType.Auto:
					// GetBounds includes margins, so after fitting its bounds into the scene width
					// the margins are removed to get the body width.
					bounds = GetBounds( composition, graphics );
					width = bounds.Fit( composition.Scene.Width );
					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
			}

			// Margins wider than the scene would make the width negative; it is clamped to zero.
			if ( width < 0.0F )
			{
				width = 0.0F;
			}

			// Starts at Area.MaxHeight, so an Auto height in MasterFlush mode is not limited by
			// the space left in the parent.
			float height = Area.MaxHeight;
			switch ( _height.Type )
			{
				case HeightType.Fixed:
					height = ( (FixedHeight)_height ).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)_height;
					// Relative height is a percentage of the parent's remaining height, not of its
					// full height.
					height = composition.ResidualHeight;
					if ( _margins != null )
					{
						height -= _margins.Top + _margins.Bottom;
					}
					height *= relativeHeight.Value / 100.0F;
					if ( relativeHeight.Constraint != null )
					{
						height = relativeHeight.Constraint.Apply( height );
					}
					break;
				case HeightType.Max:
					height = composition.ResidualHeight;
					if ( _margins != null )
					{
						height -= _margins.Top + _margins.Bottom;
					}
					break;
				case HeightType.Auto:
					// In MasterFlush mode an Auto height keeps MaxHeight, so all remaining content
					// is forced in regardless of space.
					if ( mode != MeasureMode.MasterFlush )
					{
						height = composition.ResidualHeight;
						if ( _margins != null )
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
			}

			// Margins larger than the remaining height would give a negative height; it is clamped
			// to zero.
			if ( height < 0.0F )
			{
				height = 0.0F;
			}

			// Each case either returns or sets the next state and breaks back into the loop, so
			// one call can pass through several states.
			while ( true )
			{
				switch ( _state )
				{
					// Once finished, further calls return Ok without adding anything until _state
					// is changed again.
					case MeasureState.End:
						return MeasureResult.Ok;
					case MeasureState.Start:
					{
						// This pass did not begin right after a break, so keep-solid and orphan
						// handling may still push content to the next area.
						_freshBreak = false;

						switch ( mode )
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}

							case MeasureMode.Flush:
							{
								// A Flush call with no remaining height ends at once without
								// adding a body.
								if ( composition.ResidualHeight > 0.0F )
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}

							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}

						break;
					}
					
					case MeasureState.FreshBreak:
					{
						// Set when this flow has just returned BreakBefore or ContentBreak, so the
						// next call knows it starts at the top of a fresh area. Content that still
						// does not fit is then forced in rather than broken again, which keeps the
						// flow from looping forever.
						_freshBreak = true;

						switch ( mode )
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}

							case MeasureMode.Flush:
							{
								if ( composition.ResidualHeight > 0.0F )
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}

							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}

						break;
					}
					
					// Needs the vertical margins plus, for a non-Auto height, the resolved height.
					// Example: residual 100, margins 5 and 5, fixed height 95 gives 105, more than
					// 100, so the flow asks to break before. With Auto height only the margins are
					// checked.
					case MeasureState.CheckOffset:
					{
						// top/bottom
						float offset = _margins != null ?
							_margins.Top + _margins.Bottom : 0.0F;

						if ( _height.Type != HeightType.Auto )
						{
							offset += height;
						}

						if ( composition.ResidualHeight < offset )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						else
						{
							_state = MeasureState.Create;
						}
						break;
					}
					
					case MeasureState.Create:
					{
						// The body starts at the parent scene's top-left and is then moved below
						// content already placed, or to the panel position.
						body = new Composition();
						body.Parent = composition;
						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top;
						body.Width = width;
						body.Height = height;

						// resolved properties
						body.Borders = BordersResolved;

						body.Margins = _margins;
						body.Paddings = _paddings;
						body.Background = _background;

						// Without a panel the body sits below what the parent has already filled
						// (ActiveHeight) and inside the margins. With a panel, the position and
						// rotation come from its attached Left, Top and Angle values, each
						// defaulting to zero, and ActiveHeight is not used.
						if ( _panel == null )
						{
							// position
							if ( _margins != null )
							{
								body.Left += _margins.Left;
								body.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								body.Top += composition.ActiveHeight;
							}
						}
						else
						{
							// attached
							PropertyCollection attrs = 
								_panel.AttachedProperties[this];

							body.Left += attrs.GetValue( "Left", 0.0F );
							body.Top += attrs.GetValue( "Top", 0.0F );
							body.RotationAngle = attrs.GetValue( "Angle", 0.0F );
						}

						// init body scene
						body.ResetScene();

						// Column widths are resolved in two passes. The first sums fixed columns
						// with their margins into width0 and the weights of flexible columns into
						// width1. The second shares the body width left after fixed columns
						// (scale) among flexible columns in proportion to their weights.
						if ( _columns.Count > 0 )
						{
							float width0 = 0.0F;
							float width1 = 0.0F;

							foreach ( FlowColumn column in _columns )
							{
								// column paddings and margins
								float offset0 = 
									column.MarginsResolved.Left + column.MarginsResolved.Right;

								switch ( column.Width.Type )
								{
									case WidthType.Fixed:
										width0 += ((FixedWidth)column.Width).Value + offset0;
										break;
									case WidthType.Relative:
										RelativeWidth relativeWidth = (RelativeWidth)column.Width;
										// Relative column weights use the parent scene width, not
										// the body's. Example: parent 400, margins 0, two 50%
										// columns give 200 each, so width1 = 400.
										float width2 = ( composition.Scene.Width - offset0 ) * relativeWidth.Value / 100.0F;
										if ( relativeWidth.Constraint != null )
										{
											width2 = relativeWidth.Constraint.Apply( width2 );
										}
										width1 += width2 + offset0;
										break;
									case WidthType.Max:
										// A Max column adds the whole parent scene width as its
										// weight, without its margins.
										width1 += composition.Scene.Width;
										break;
									case WidthType.Auto:
										if ( bounds == null )
										{
											bounds = GetBounds( composition, graphics );
										}
										// An Auto column weighs the maximum width of the flow's
										// own bounds, computed at most once per call.
										width1 += bounds.Max;
										break;
								}
							}

							// width size scale
							float scale = body.Scene.Width - width0;
							// When fixed columns are wider than the body, the flexible columns
							// share nothing.
							if ( scale < 0.0F )
							{
								scale = 0.0F;
							}

							// Example: body scene 400, one fixed 100 column and two 50% columns of
							// a 400 parent: scale = 300, width1 = 400, so each flexible column
							// gets 200 * 300 / 400 = 150.
							foreach ( FlowColumn column in _columns )
							{
								// column paddings and margins
								float offset0 =
									column.MarginsResolved.Left + column.MarginsResolved.Right;
								switch ( column.Width.Type )
								{
									case WidthType.Fixed:
										column.ActiveWidth = ( (FixedWidth)column.Width ).Value;
										break;
									case WidthType.Relative:
										// With zero total weight a flexible column keeps whatever
										// ActiveWidth it already had.
										if ( width1 > 0.0F )
										{
											RelativeWidth relativeWidth = (RelativeWidth)column.Width;
											float width2 = ( composition.Scene.Width - offset0 ) * relativeWidth.Value / 100.0F;
											if ( relativeWidth.Constraint != null )
											{
												width2 = relativeWidth.Constraint.Apply( width2 );
											}
											float width3 = width2 + offset0;
											column.ActiveWidth = width3 * scale / width1 - offset0;
										}
										break;
									case WidthType.Max:
										if ( width1 > 0.0F )
										{
											column.ActiveWidth = composition.Scene.Width * scale / width1 - offset0;
										}
										break;
									case WidthType.Auto:
										if ( width1 > 0.0F )
										{
											column.ActiveWidth = bounds.Max * scale / width1 - offset0;
										}
										break;
								}
							}
						}

						// Only Normal mode with Auto height goes to Layout, which may stop early
						// and break. A fixed, relative or max height, or a flush mode, goes to
						// Flush, which places all remaining content.
						if ( mode == MeasureMode.Normal &&
							_height.Type == HeightType.Auto )
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}
						break;
					}
					case MeasureState.Layout:
					{
						bool done = false;

						// Content is poured column by column from _marker. Each column gets its
						// own composition inside the body, and the body scene's left edge moves
						// right as columns fill.
						if ( _columns.Count > 0 )
						{
							bool columnBreak = false;

							int i = _marker;
							int v = _content.Count;
							int u = 0;
							int w = _columns.Count;
							FlowColumn column = _columns[u];

							Composition columnBody = CreateColumnBody( body, column );
							// Keep-solid pass: a column break, BreakBefore or ContentBreak ends
							// the current column. If that happens in the last column and the flow
							// did not start at a fresh break, every element from _marker to i is
							// reset and the whole flow breaks before.
							if ( _keepSolid )
							{
								while ( !done && i < v )
								{
									Element element = _content[i];

									if ( element.Type == ElementType.FlowColumnBreak )
									{
										columnBreak = true;
									}
									else
									{
										columnBreak = false;
									}

									MeasureResult result =
										element.Measure( columnBody, graphics, MeasureMode.Normal );

									if ( columnBreak ||
										result == MeasureResult.BreakBefore ||
										result == MeasureResult.ContentBreak )
									{
										if ( !_freshBreak &&
											u == w - 1 )
										{
											for ( int x = _marker; x <= i; x++ )
											{
												element = _content[x];
												element.Reset();
											}
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// The column break itself is consumed so it is not
										// measured again in the next column.
										if ( columnBreak )
										{
											// skip the break
											i++;
										}

										// Stays true only when no columns remain, which ends the
										// loop and makes the flow return ContentBreak. That
										// includes a keep-solid flow at a fresh break, which is
										// split instead of moved again.
										done = true;

										u++;
										if ( u < w )
										{
											// Shifts the next column right by this column's width
											// plus its horizontal margins.
											body.Scene.Left +=
												column.ActiveWidth +
												column.MarginsResolved.Left +
												column.MarginsResolved.Right;

											column = _columns[u];

											columnBody = CreateColumnBody( body, column );
											done = false;

											// An element that refused to start here is reset so it
											// is measured from scratch in the next column.
											if ( result == MeasureResult.BreakBefore )
											{
												// reset element
												element.Reset();
											}
										}
									}
									else if ( result == MeasureResult.Ok ||
										result == MeasureResult.PageBreak )
									{
										// A PageBreak result counts as placed here, and the same
										// column continues.
										i++;
									}
								}
							}
							else
							{
								// Local copy that stays true only until the first element fits, so
								// the forced placement below applies only while nothing has been
								// placed in this area.
								bool freshBreak = _freshBreak;

								while ( !done && i < v )
								{
									Element element = _content[i];

									if ( element.Type == ElementType.FlowColumnBreak )
									{
										columnBreak = true;
									}
									else
									{
										columnBreak = false;
									}

									MeasureResult result =
										element.Measure( columnBody, graphics, MeasureMode.Normal );

									if ( columnBreak ||
										result != MeasureResult.Ok )
									{
										// When the last column at a fresh start cannot take even
										// the next element, it is flushed in and skipped so a
										// too-tall element cannot break forever. Done is set only
										// if more content remains, which leads to ContentBreak.
										if ( freshBreak &&
											result == MeasureResult.BreakBefore &&
											u == w - 1 )
										{
											// unable to do anything. discard, and go next
											element.Measure( columnBody, graphics, MeasureMode.Flush );
											i++;
											if ( i < v )
											{
												done = true;
											}
										}
										else
										{
											// A PageBreak result consumes the element and ends
											// this body without moving to another column.
											if ( columnBreak ||
												result == MeasureResult.PageBreak )
											{
												// skip break
												i++;
											}
											// continue with next column
											done = true;
											if ( result != MeasureResult.PageBreak )
											{
												u++;
												if ( u < w )
												{
													body.Scene.Left +=
														column.ActiveWidth +
														column.MarginsResolved.Left +
														column.MarginsResolved.Right;

													column = _columns[u];

													columnBody = CreateColumnBody( body, column );
													done = false;

													if ( result == MeasureResult.BreakBefore )
													{
														// reset element
														element.Reset();
													}
												}
											}
										}
									}
									else
									{
										i++;
										// start consuming columns
										freshBreak = false;
									}
								}
							}

							// Columns that received nothing still get empty column compositions,
							// so body.Content holds one per column and the alignment loop below
							// can pair them with _columns in order.
							bool empty = true;
							u++;
							for ( ; u < w; u++ )
							{
								body.Scene.Left +=
										column.ActiveWidth +
										column.MarginsResolved.Left +
										column.MarginsResolved.Right;

								column = _columns[u];

								columnBody = CreateColumnBody( body, column );
							}

							// Each column is first shrunk to the height it used. Then the tallest
							// one, margins included, sets the body's height.
							float heightOffset = 0.0F;

							foreach ( Area area in body.Content )
							{
								if ( area is Composition )
								{
									area.Height -= ( (Composition)area ).ResidualHeight;
								}

								// The body counts as empty only if every column area is empty.
								if ( !area.Empty )
								{
									empty = false;
								}

								float d = area.Height + area.MarginsResolved.Top + area.MarginsResolved.Bottom;
								if ( heightOffset < d )
								{
									heightOffset = d;
								}
							}

							body.ActiveHeight += heightOffset;

							u = 0;
							// Every column is stretched to the common height and then aligned by
							// its own column alignment. u counts only compositions, matching the
							// order in which CreateColumnBody added them.
							foreach ( Area area in body.Content )
							{
								area.Height = heightOffset - area.MarginsResolved.Top - area.MarginsResolved.Bottom;

								// for compositions we have to set the vertical alignment
								if ( area is Composition )
								{
									area.ResetScene();
									column = _columns[u];

									Composition.AlignHorizontal(
										(Composition)area,
										column.AlignmentResolved,
										Layout.Vertical );

									Composition.AlignVertical(
										(Composition)area,
										column.AlignmentResolved,
										Layout.Vertical );
									u++;
								}
							}

							// skip the empty body
							if ( !empty )
							{
								composition.Content.Add( body );

								// Trims the unused height from the body.
								if ( body.ResidualHeight > 0.0F )
								{
									body.Height -= body.ResidualHeight;
								}

								// Only flows not placed by a panel use up vertical space in the
								// parent, equal to the body height plus the vertical margins.
								if ( _panel == null )
								{
									composition.ActiveHeight += body.Height;
									if ( _margins != null )
									{
										composition.ActiveHeight +=
											_margins.Top + _margins.Bottom;
									}
								}

								// reset body
								body.ResetScene();

								// adjust horizontal alignment
								Infragistics.Documents.Reports.Report.Projection.Composition.
									AlignHorizontal(
										body,
										AlignmentResolved,
										Layout.Horizontal );
							}

							// remember current marker
							_marker = i;
						}
						else
						{
							// Without columns, ComposeRows packs elements left to right into rows
							// inside the body, starting from _marker and updating i.
							int i = _marker;

							if ( _keepSolid )
							{
								MeasureResult result =
									ComposeRows(
										body,
										graphics,
										_content,
										ref i,
										MeasureMode.Normal );

								// ComposeRows has already reset the elements it touched, so the
								// flow can simply retry whole in the next area.
								if ( result == MeasureResult.BreakBefore )
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}

								if ( result == MeasureResult.ContentBreak )
								{
									// Not at a fresh break, so the partly placed elements are
									// reset and the whole flow moves. At a fresh break the split
									// is accepted.
									if ( !_freshBreak )
									{
										for ( int u = _marker; u <= i; u++ )
										{
											Element element = _content[u];
											element.Reset();
										}
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}

									done = true;
								}
							}
							else
							{
								MeasureResult result =
									ComposeRows(
										body,
										graphics,
										_content,
										ref i,
										MeasureMode.Normal );

								if ( result != MeasureResult.Ok )
								{
									// At a fresh break, a BreakBefore means the content would not
									// fit even in a new area. The rows are discarded and the
									// content is recomposed from i in Flush mode, and the flow
									// then finishes with Ok.
									if ( _freshBreak && result == MeasureResult.BreakBefore )
									{
										// reset content
										body.Content.Clear();
										// call flush instead, since nothing will fit
										ComposeRows( body, graphics, _content, ref i, MeasureMode.Flush );
									}
									else
									{
										if ( result == MeasureResult.BreakBefore )
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// A ContentBreak keeps what fit and continues from _marker
										// on the next call.
										done = true;
									}
								}
							}

							bool empty = body.Content.Count == 0;
							if ( !empty )
							{
								composition.Content.Add( body );

								if ( body.ResidualHeight > 0.0F )
								{
									body.Height -= body.ResidualHeight;
								}

								if ( _panel == null )
								{
									composition.ActiveHeight += body.Height;
									if ( _margins != null )
									{
										composition.ActiveHeight +=
											_margins.Top + _margins.Bottom;
									}
								}

								// reset body
								body.ResetScene();

								// Each row composition is aligned using the flow's own alignment,
								// both horizontally and vertically.
								foreach ( Area a in body.Content )
								{
									// for compositions we have to set the vertical alignment
									if ( a is Composition )
									{
										a.ResetScene();
										Infragistics.Documents.Reports.Report.Projection.Composition.
											AlignHorizontal(
												(Composition)a,
												AlignmentResolved,
												Layout.Horizontal );

										Infragistics.Documents.Reports.Report.Projection.Composition.
											AlignVertical(
												(Composition)a,
												AlignmentResolved,
												Layout.Horizontal );
									}
								}
							}

							// remember current marker
							_marker = i;
						}

						// A partial layout sets FreshBreak, so the next call knows it starts at
						// the top of a new area.
						if ( done )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;
						break;
					}
					// Places all remaining content and never returns a break; whatever does not
					// fit is handled by the modes used inside.
					case MeasureState.Flush:
					{
						if ( _columns.Count > 0 )
						{
							int i = _marker;
							int v = _content.Count;
							int u = 0;
							int w = _columns.Count;
							FlowColumn column = _columns[u];

							Composition columnBody = CreateColumnBody( body, column );

							bool columnBreak = false;

							// mode used while measuring
							MeasureMode localMode = MeasureMode.Normal;

							while ( i < v )
							{
								Element element = _content[i];

								if ( element.Type == ElementType.FlowColumnBreak )
								{
									columnBreak = true;
								}
								else
								{
									columnBreak = false;
								}

								MeasureResult result =
									element.Measure( columnBody, graphics, localMode );

								// With columns left, a break moves on to the next column. Once
								// columns run out, the remaining elements are measured with
								// MasterFlush in the last column so they are forced in.
								if ( columnBreak || result != MeasureResult.Ok )
								{
									if ( columnBreak ||
										result == MeasureResult.PageBreak )
									{
										// skip break
										i++;
									}
									// continue with next column
									if ( result != MeasureResult.PageBreak )
									{
										u++;
										if ( u < w )
										{
											body.Scene.Left +=
												column.ActiveWidth +
												column.MarginsResolved.Left +
												column.MarginsResolved.Right;

											column = _columns[u];
											columnBody = CreateColumnBody( body, column );
										}
										else
										{
											// no more columns available switch to masterflush mode
											localMode = MeasureMode.MasterFlush;
										}
									}
								}
								else
								{
									// Elements that fit simply advance; the loop ends only when
									// all content is consumed.
									i++;
								}
							}

							// Adds empty compositions for unused columns so every column has one,
							// as in Layout.
							u++;
							for ( ; u < w; u++ )
							{
								body.Scene.Left +=
										column.ActiveWidth +
										column.MarginsResolved.Left +
										column.MarginsResolved.Right;

								column = _columns[u];

								columnBody = CreateColumnBody( body, column );
							}

							// A non-Auto height makes columns fill the body's inner height: the
							// body height less vertical paddings and half of each top and bottom
							// border pen. Auto uses the tallest column, as in Layout.
							float max = 0.0F;
							if ( _height.Type != HeightType.Auto )
							{
								max = body.Height;
								// paddings
								if ( _paddings != null )
								{
									max -= _paddings.Top + _paddings.Bottom;
								}
								// borders
								if ( BordersResolved != null )
								{
									if ( BordersResolved.HasTop &&
										BordersResolved.Top.Pen != null )
									{
										max -= BordersResolved.Top.Pen.Width / 2.0F;
									}
									if ( BordersResolved.HasBottom &&
										BordersResolved.Bottom.Pen != null )
									{
										max -= BordersResolved.Bottom.Pen.Width / 2.0F;
									}
								}
							}
							else
							{
								foreach ( Area area in body.Content )
								{
									if ( area is Composition )
									{
										area.Height -= ( (Composition)area ).ResidualHeight;
									}

									float d = area.Height + area.MarginsResolved.Top + area.MarginsResolved.Bottom;
									if ( max < d )
									{
										max = d;
									}
								}
							}

							body.ActiveHeight += max;

							u = 0;
							foreach ( Area area in body.Content )
							{
								area.Height = max - area.MarginsResolved.Top - area.MarginsResolved.Bottom;

								// for compositions we have to set the vertical alignment
								if ( area is Composition )
								{
									area.ResetScene();
									column = _columns[u];

									Infragistics.Documents.Reports.Report.Projection.Composition.
										AlignHorizontal(
											(Composition)area,
											column.AlignmentResolved,
											Layout.Vertical );

									Infragistics.Documents.Reports.Report.Projection.Composition.
										AlignVertical(
											(Composition)area,
											column.AlignmentResolved,
											Layout.Vertical );

									u++;
								}
							}

							// Unlike Layout, the body is added even when empty.
							composition.Content.Add( body );

							// Only an Auto height is trimmed; Fixed, Relative and Max heights keep
							// their resolved size.
							if ( _height.Type == HeightType.Auto &&
								body.ResidualHeight > 0.0F )
							{
								body.Height -= body.ResidualHeight;
							}

							if ( _panel == null )
							{
								composition.ActiveHeight += body.Height;
								if ( _margins != null )
								{
									composition.ActiveHeight +=
										_margins.Top + _margins.Bottom;
								}
							}

							// reset it
							body.ResetScene();

							// adjust horizontal alignment
							Infragistics.Documents.Reports.Report.Projection.Composition.
								AlignHorizontal(
									body,
									AlignmentResolved,
									Layout.Horizontal );

							// remember current marker
							_marker = i;
						}
						else // non flow column version
						{
							int i = _marker;

							// MasterFlush forces every remaining element into rows; the result is
							// not needed because no break is reported from here.
							ComposeRows( body, graphics, _content, ref i, MeasureMode.MasterFlush );

							composition.Content.Add( body );

							if ( _height.Type == HeightType.Auto &&
								body.ResidualHeight > 0.0F )
							{
								body.Height -= body.ResidualHeight;
							}

							if ( _panel == null )
							{
								composition.ActiveHeight += body.Height;
								if ( _margins != null )
								{
									composition.ActiveHeight +=
										_margins.Top + _margins.Bottom;
								}
							}

							// reset body
							body.ResetScene();

							foreach ( Area area in body.Content )
							{
								if ( area is Composition )
								{
									area.ResetScene();
									Infragistics.Documents.Reports.Report.Projection.Composition.
										AlignHorizontal(
											(Composition)area,
											AlignmentResolved,
											Layout.Horizontal );

									Infragistics.Documents.Reports.Report.Projection.Composition.
										AlignVertical(
											(Composition)area,
											AlignmentResolved,
											Layout.Horizontal );
								}
							}

							// remember current marker
							_marker = i;
						}

						// Marks the flow finished, so the next loop pass returns Ok.
						_state = MeasureState.End;
						break;
					}
				}
			}
		}

		#endregion //Measure


		#region Others

		#region Process

		public override void Process( Visitor visitor )
		{
			// The visitor enters the flow, then sees every column and every content element in
			// order, nested flows recursively, and finally exits.
			visitor.Process( this );
			foreach ( FlowColumn column in _columns )
			{
				column.Process( visitor );
			}
			foreach ( Element element in _content )
			{
				element.Process( visitor );
			}
			visitor.Exit( this );
		}

		#endregion //Process

		#region Reset

		/// <summary>
		/// Resets the element
		/// </summary>
		public override void Reset()
		{
			// Rewinds all columns and every child, not only those after _marker, then sets the
			// marker to zero so the next Measure starts at the first element. base.Reset runs
			// last.
			foreach ( FlowColumn column in _columns )
			{
				column.Reset();
			}
			foreach ( Element element in _content )
			{
				element.Reset();
			}
			_marker = 0;
			base.Reset();
		}

		#endregion //Reset

		#region ComposeRows

		/// <summary>
		/// Packs content from marker into rows. Each row is a fake composition under the body with
		/// the body's full width. Elements go left to right while their fitted widths total no more
		/// than the width, but a row's first element is always placed. A row is as tall as its
		/// tallest element, and body.ActiveHeight grows by each finished row. Marker is updated at
		/// each completed row and at the end. Returns Ok when all content is placed, ContentBreak
		/// on a Normal page break or a partial fit, and BreakBefore when no row was completed.
		/// </summary>
		static MeasureResult ComposeRows(
			Composition body,
			IGraphics graphics,
			ElementCollection content,
			ref int marker,
			MeasureMode mode )
		{
			float width = body.Scene.Width;
			float total = 0.0F;
			float maxRowHeight = 0.0F;

			Composition row = CreateRowBody( body );

			int localCount = 0;

			int i = marker;
			int v = content.Count;
			while ( i < v )
			{
				Element element = content[i];

				// A row break or page break ends the row. An empty row is removed; it is the
				// body's last child because CreateRowBody appended it.
				if ( element.Type == ElementType.FlowRowBreak ||
					element.Type == ElementType.PageBreak )
				{
					// update bodies
					if ( row.Content.Count > 0 )
					{
						// set row height
						row.Height = maxRowHeight;

						body.ActiveHeight += maxRowHeight;
					}
					else
					{
						// remove any row
						body.Content.RemoveAt( body.Content.Count - 1 );
					}

					// this one is not an element of this row
					i++;
					// The break element is consumed, so marker points past it.
					marker = i;

					// re-initialize
					if ( mode == MeasureMode.Normal &&
						element.Type == ElementType.PageBreak )
					{
						// Only Normal mode stops at a page break; flush modes carry on with a new
						// row.
						return MeasureResult.ContentBreak;
					}

					localCount = 0;
					total = 0.0F;
					maxRowHeight = 0.0F;

					row = CreateRowBody( body );
					continue;
				}

				// A block's width comes from its bounds fitted to the body width, without its
				// margins; non-block elements add no width.
				float offset = 0.0F;
				IBlock block = null;
				if ( element is IBlock )
				{
					block = (IBlock)element;
				}
				if ( block != null )
				{
					offset = block.GetBounds( body, graphics ).Fit( width ) -
						block.MarginsResolved.Left -
						block.MarginsResolved.Right;
				}

				// Total is the row width used so far, margins included. Example: width 300, blocks
				// fitting to 140 and 170: after the second the total is 310, so it wraps to a new
				// row.
				total += offset;
				if ( block != null )
				{
					total += block.MarginsResolved.Left + block.MarginsResolved.Right;
				}

				// A row's first element is always measured, so one wider than the body still makes
				// progress.
				if ( total <= width || localCount == 0 )
				{
					// measure block
					MeasureResult result = element.Measure( row, graphics, mode );

					switch ( result )
					{
						case MeasureResult.Ok:
						{
							// The element's height is read from row.ActiveHeight, which is then
							// reset to zero so the next element in the row starts at its top.
							if ( maxRowHeight < row.ActiveHeight )
							{
								maxRowHeight = row.ActiveHeight;
							}

							// Moves the row's left edge past the element and its margins.
							row.Scene.Left += offset;
							if ( block != null )
							{
								row.Scene.Left +=
									block.MarginsResolved.Left +
									block.MarginsResolved.Right;
							}
							row.ActiveHeight = 0.0F;
							i++;
							localCount++;
							break;
						}
						// The unfinished row is removed. Marker still points at that row's first
						// element, so resetting from marker to i rewinds exactly the elements of
						// this row for a later retry.
						case MeasureResult.ContentBreak:
						case MeasureResult.BreakBefore:
						{
							// reset bodies
							body.Content.RemoveAt( body.Content.Count - 1 );

							//
							// reset elements, if any element was reset
							// wipe out all the parents
							for ( int u = marker; u <= i; u++ )
							{
								element = content[u];
								element.Reset();
							}
							// if nothing was composed, break before
							// for getting a fresh start on the next page. this
							// is to prevent unnecessary orphans
							if ( body.Content.Count == 0 )
							{
								return MeasureResult.BreakBefore;
							}
							return MeasureResult.ContentBreak;
						}
					}
				}
				else
				{
					// set row height
					row.Height = maxRowHeight;

					body.ActiveHeight += maxRowHeight;

					// remember current marker
					marker = i;

					// re-initialize
					localCount = 0;
					total = 0.0F;
					maxRowHeight = 0.0F;

					row = CreateRowBody( body );
				}
			}

			//
			// there might be no break after the last element,
			// so at the end check the body content and put the last
			// one onto the page as well

			// update bodies
			if ( row.Content.Count > 0 )
			{
				// set row height
				row.Height = maxRowHeight;

				body.ActiveHeight += maxRowHeight;
			}
			else
			{
				// remove any row
				body.Content.RemoveAt( body.Content.Count - 1 );
			}

			// On return, marker equals the content count because every element was placed.
			marker = i;
			return MeasureResult.Ok;
		}

		#endregion //ComposeRows


		#region CreateColumnBody

		/// <summary>
		/// Creates a column composition at the body's current scene left plus the column's left
		/// margin, below content already placed. It is the column's ActiveWidth wide and as tall as
		/// the remaining height less the column's vertical margins. It is appended to the body, so
		/// body.Content keeps column order.
		/// </summary>
		static Composition CreateColumnBody(
			Composition composition,
			FlowColumn column )
		{
			Composition body = new Composition();

			body.Left = composition.Scene.Left + column.MarginsResolved.Left;
			body.Top = composition.Scene.Top + composition.ActiveHeight + column.MarginsResolved.Top;
			body.Width = column.ActiveWidth;
			body.Height =
				composition.ResidualHeight -
				column.MarginsResolved.Top - column.MarginsResolved.Bottom;

			// resolved properties
			body.Borders = column.Borders;

			body.Margins = column.MarginsResolved;
			body.Paddings = column.Paddings;
			body.Background = column.Background;

			// init body scene
			body.ResetScene();

			composition.Content.Add( body );
			body.Parent = composition;

			return body;
		}

		#endregion // CreateColumnBody


		#region CreateRowBody

		/// <summary>
		/// Creates a row that is marked Fake, spans the full scene width below content already
		/// placed and may use all the remaining height. It is appended to the composition, so the
		/// row is always its last child while it is being filled.
		/// </summary>
		static Composition CreateRowBody(
			Composition composition )
		{
			Composition body = new Composition();
			body.Fake = true;

			body.Left = composition.Scene.Left;
			body.Top = composition.Scene.Top + composition.ActiveHeight;

			body.Width = composition.Scene.Width;

			body.Height = composition.ResidualHeight;

			// init body scene
			body.ResetScene();

			composition.Content.Add( body );
			body.Parent = composition;

			return body;
		}

		#endregion //CreateRowBody

		#endregion //Others


		#region DefaultAlignment

		/// <summary>
		/// Shared by every flow that has no alignment of its own.
		/// </summary>
		static ContentAlignment DefaultAlignment = new ContentAlignment();

		#endregion //DefaultAlignment
	}
}
