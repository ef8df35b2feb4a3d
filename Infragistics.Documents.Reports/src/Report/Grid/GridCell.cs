using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;




namespace Infragistics.Documents.Reports.Report.Grid
{
	/// <summary>
	/// A grid cell: holds the elements added to it and lays them out in one composition per page,
	/// resuming at _marker after each break. It may span several columns and rows; its width is
	/// the ActiveWidth the row gives it.
	/// </summary>
	internal class GridCell : Element, IGridCell
	{


		#region Members

		#region Private

		/// <summary>
		/// Shared defaults returned by the Resolved getters, so reading a cell never allocates an
		/// object it does not own.
		/// </summary>
		private static readonly HorizontalMargins DefaultMargins = new HorizontalMargins();
		private static readonly Borders DefaultBorders = new Borders();
		private static readonly ContentAlignment DefaultAlignment = new ContentAlignment();

		private GridRow _row;
		private ContentAlignment _alignment;
		private Width _width;
		private Height _height;
		private Borders _borders;
		private HorizontalMargins _margins;
		private Paddings _paddings;
		private Background _background;
		private ElementCollection _content;
		private float _activeWidth;
		/// <summary>
		/// Index of the first content element not yet fully placed; it survives between Measure
		/// calls so a cell split across pages continues where it stopped.
		/// </summary>
		private int _marker;
		private int _colSpan = 1;
		private int _rowSpan = 1;
		private IGridRow parent;

		#endregion Private

		#endregion Members


		#region Constructors

		public GridCell( Report report, GridRow row )
			: base( report )
		{
			_row = row;
			_content = new ElementCollection();
			_width = MaxWidth.Instance;
			_height = AutoHeight.Instance;
		}

		#endregion Constructors


		#region Properties

		#region Public

		/// <summary>
		/// The number of columns the cell covers, at least one.
		/// </summary>
		public int ColSpan
		{
			get { return _colSpan; }
			set
			{
				if( value < 1 )
					throw new ArgumentOutOfRangeException( "value", "[1, ...]" );
				_colSpan = value;
			}
		}

		/// <summary>
		/// The number of rows the cell covers, at least one.
		/// </summary>
		public int RowSpan
		{
			get { return _rowSpan; }
			set
			{
				if( value < 1 )
					throw new ArgumentOutOfRangeException( "value", "[1, ...]" );
				_rowSpan = value;
			}
		}

		public float ActiveWidth
		{
			get
			{
				return _activeWidth;
			}
			set
			{
				_activeWidth = value;
			}
		}


		public ContentAlignment Alignment
		{
			get
			{
				// The public getters create the value on first read so callers can set members on
				// it; layout reads the Resolved form instead, leaving an untouched cell with a
				// null field.
				if( _alignment == null )
					_alignment = new ContentAlignment();

				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}
		#endregion Public

		#region Internal

		internal ContentAlignment AlignmentResolved
		{
			get
			{
				if( _alignment == null )
					return DefaultAlignment;

				return _alignment;
			}
		}

		#endregion Internal

		#region Public


		public Background Background
		{
			get
			{
				if( _background == null )
					_background = new Background();

				return _background;
			}
			set
			{
				_background = value;
			}
		}


		public Borders Borders
		{
			get
			{
				if( _borders == null )
					_borders = new Borders();

				return _borders;
			}
			set
			{
				if( value == null )
					throw new ArgumentNullException();

				_borders = value;
			}
		}
		#endregion Public

		#region Internal

		internal Borders BordersResolved
		{
			get
			{
				if( _borders == null )
					return DefaultBorders;

				return _borders;
			}
		}

		#endregion Internal

		#region Public


		public Height Height
		{
			get
			{
				return _height;
			}
			set
			{
				if( value == null )
					throw new ArgumentNullException();

				_height = value;
			}
		}


		public Paddings Paddings
		{
			get
			{
				if( _paddings == null )
					_paddings = new Paddings();

				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}


		public IGridRow Parent
		{
			get
			{
				return parent;
			}
		}


		public GridRow Row
		{
			get
			{
				return _row;
			}
		}


		public HorizontalMargins Margins
		{
			get
			{
				if( _margins == null )
					_margins = new HorizontalMargins();

				return _margins;
			}
			set
			{
				_margins = value;
			}
		}
		#endregion Public

		#region Internal

		internal HorizontalMargins MarginsResolved
		{
			get
			{
				if( _margins == null )
					return DefaultMargins;

				return _margins;
			}
		}

		#endregion Internal

		#region Public


		public Width Width
		{
			get
			{
				return _width;
			}
			set
			{
				if( value == null )
					throw new ArgumentNullException();

				_width = value;
			}
		}

		#endregion Public

		#endregion Properties


		#region Methods

		#region Public

		public Infragistics.Documents.Reports.Report.Band.IBand AddBand()
		{
			Infragistics.Documents.Reports.Report.Band.Band band = new Infragistics.Documents.Reports.Report.Band.Band( _report );
			_content.Add( band );
			band.InitializeParent( this );
			return band;
		}

        /// <summary>
        /// Inserts an empty canvas in the content of the currently initialized table cell. 
        /// </summary>
        public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas( _report );
			_content.Add( canvas );
			canvas.InitializeParent( this );
			return canvas;
		}

		public IChain AddChain()
		{
			Chain chain = new Chain( _report );
			_content.Add( chain );
			chain.InitializeParent( this );
			return chain;
		}


		public ICondition AddCondition( IContainer container, bool fit )
		{
			if( container == null )
				throw new ArgumentNullException( "container" );

			Container castedContainer = (Container)container;
			Condition condition = new Condition( _report, castedContainer, fit );
			castedContainer.Conditions.Add( condition );
			_content.Add( condition );
			return condition;
		}


		public IContainer AddContainer( string name )
		{
			if( name == null )
				throw new ArgumentNullException( "name" );

			Container container = new Container( _report, name );
			_content.Add( container );
			container.InitializeParent( this );
			return container;
		}


		public void AddDummy()
		{
			_content.Add( new Dummy( _report ) );
		}


		public Infragistics.Documents.Reports.Report.Flow.IFlow AddFlow()
		{
			Infragistics.Documents.Reports.Report.Flow.Flow flow = new Infragistics.Documents.Reports.Report.Flow.Flow( _report );
			_content.Add( flow );
			flow.InitializeParent( this );
			return flow;
		}


		public IGap AddGap()
		{
			Gap gap = new Gap( _report );
			_content.Add( gap );
			return gap;
		}


		public IGrid AddGrid()
		{
			Infragistics.Documents.Reports.Report.Grid.Grid grid = new Infragistics.Documents.Reports.Report.Grid.Grid( _report );
			_content.Add( grid );
			grid.InitializeParent( this );
			return grid;
		}


		public IGroup AddGroup()
		{
			Group group = new Group( _report );
			_content.Add( group );
			group.InitializeParent( this );
			return group;
		}


		public IImage AddImage( Infragistics.Documents.Reports.Graphics.Image image )
		{
			if( image == null )
				throw new ArgumentNullException( "image" );

			Image img = new Image( _report, image );
			_content.Add( img );
			img.InitializeParent( this );
			return img;
		}


		public Infragistics.Documents.Reports.Report.Index.IIndex AddIndex()
		{
			Infragistics.Documents.Reports.Report.Index.Index index = new Infragistics.Documents.Reports.Report.Index.Index( _report );
			// Only the first index in the report is added to content and registered; later calls
			// return a new index that is never placed.
			if( _report.Index == null )
			{
				_content.Add( index );
				_report.Index = index;
			}
			return index;
		}


		public Infragistics.Documents.Reports.Report.List.IList AddList()
		{
			Infragistics.Documents.Reports.Report.List.List list = new Infragistics.Documents.Reports.Report.List.List( _report );
			_content.Add( list );
			list.InitializeParent( this );
			return list;
		}


		public IMetafile AddMetafile( Infragistics.Documents.Reports.Graphics.Metafile metafile )
		{
			if( metafile == null )
				throw new ArgumentNullException( "metafile" );

			Metafile mf = new Metafile( _report, metafile );
			_content.Add( mf );
			return mf;
		}


		public void AddPageBreak()
		{
			_content.Add( new PageBreak( _report ) );
		}


		public IQuickImage AddQuickImage( Infragistics.Documents.Reports.Graphics.Image image )
		{
			if( image == null )
				throw new ArgumentNullException( "image" );

			QuickImage qi = new QuickImage( _report, image );
			_content.Add( qi );
			qi.InitializeParent( this );
			return qi;
		}


		public Infragistics.Documents.Reports.Report.QuickList.IQuickList AddQuickList()
		{
			Infragistics.Documents.Reports.Report.QuickList.QuickList ql = new Infragistics.Documents.Reports.Report.QuickList.QuickList( _report );
			_content.Add( ql );
			ql.InitializeParent( this );
			return ql;
		}


		public Infragistics.Documents.Reports.Report.QuickTable.IQuickTable AddQuickTable()
		{
			Infragistics.Documents.Reports.Report.QuickTable.QuickTable qt = new Infragistics.Documents.Reports.Report.QuickTable.QuickTable( _report );
			_content.Add( qt );
			qt.InitializeParent( this );
			return qt;
		}


		public Infragistics.Documents.Reports.Report.QuickText.IQuickText AddQuickText( string text )
		{
			if( text == null )
				throw new ArgumentNullException( "text" );

			Infragistics.Documents.Reports.Report.QuickText.QuickText quickText = new Infragistics.Documents.Reports.Report.QuickText.QuickText( _report, text );
			_content.Add( quickText );
			quickText.InitializeParent( this );
			return quickText;
		}


		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator( _report );
			_content.Add( rotator );
			rotator.InitializeParent( this );
			return rotator;
		}


		public IRule AddRule()
		{
			Rule rule = new Rule( _report );
			_content.Add( rule );
			return rule;
		}


		public ISite AddSite()
		{
			Site site = new Site( _report );
			_content.Add( site );
			site.InitializeParent( this );
			return site;
		}


		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher( _report );
			_content.Add( stretcher );
			return stretcher;
		}


		public Infragistics.Documents.Reports.Report.Table.ITable AddTable()
		{
			Table.Table table = new Table.Table( _report );
			_content.Add( table );
			table.InitializeParent( this );
			return table;
		}


		public Infragistics.Documents.Reports.Report.Text.IText AddText()
		{
			Infragistics.Documents.Reports.Report.Text.Text text = new Infragistics.Documents.Reports.Report.Text.Text( _report );
			_content.Add( text );
			text.InitializeParent( this );
			return text;
		}


		public Infragistics.Documents.Reports.Report.TOC.ITOC AddTOC()
		{
			Infragistics.Documents.Reports.Report.TOC.TOC toc = new Infragistics.Documents.Reports.Report.TOC.TOC( _report );
			// As with the index, only the first table of contents is kept and placed.
			if( _report.TOC == null )
			{
				_content.Add( toc );
				_report.TOC = toc;
			}
			return toc;
		}


		public Infragistics.Documents.Reports.Report.Tree.ITree AddTree()
		{
			Infragistics.Documents.Reports.Report.Tree.Tree tree = new Infragistics.Documents.Reports.Report.Tree.Tree( _report );
			_content.Add( tree );
			tree.InitializeParent( this );
			return tree;
		}


		public void InitializeParent( IGridRow parent )
		{
			if( parent == null )
				throw new ArgumentNullException( "parent" );

			this.parent = parent;
		}

		#endregion Public

		#region Internal

		/// <summary>
		/// Width range of the cell including its horizontal margins. Only Auto width also adds
		/// paddings and half of each border pen, since the other modes give the space inside those.
		/// </summary>
		public override Bounds GetBounds( Projection.Composition composition, IGraphics graphics )
		{
			//
			// Horizontal
			//
			float min = 0f;
			float max = 0f;
			float hor = MarginsResolved.Left + MarginsResolved.Right;

			switch( _width.Type )
			{
				case WidthType.Fixed:
					min = ( (FixedWidth)_width ).Value;
					max = min;
					break;
				case WidthType.Relative:
					RelativeWidth rw = (RelativeWidth)_width;
					max = composition.Scene.Width - hor;
					// A relative width is a percentage of the scene after margins: 50 percent of a
					// 400 scene with 20 margin on each side gives a 180 maximum.
					max *= ( rw.Value / 100f );
					if( rw.Constraint != null )
					{
						// The minimum stays 0 unless the constraint lifts it.
						min = rw.Constraint.Apply( min );
						max = rw.Constraint.Apply( max );
					}
					break;
				case WidthType.Max:
					max = composition.Scene.Width - hor;
					break;
				case WidthType.Auto:
					// Auto width takes the widest minimum and the widest maximum over all content;
					// with no content the range is 0 to 0 before margins.
					foreach( Element el in _content )
					{
						Bounds bounds = el.GetBounds( composition, graphics );
						if( min < bounds.Min )
							min = bounds.Min;

						if( max < bounds.Max )
							max = bounds.Max;
					}
					if( _paddings != null )
						hor += _paddings.Left + _paddings.Right;

					if( BordersResolved.HasLeft && BordersResolved.Left.Pen != null )
						hor += BordersResolved.Left.Pen.Width / 2f;

					if( BordersResolved.HasRight && BordersResolved.Right.Pen != null )
						hor += BordersResolved.Right.Pen.Width / 2f;

					break;
			}
			return new Bounds( min + hor, max + hor );
		}


		public override MeasureResult Measure( Projection.Composition composition, IGraphics graphics, MeasureMode mode )
		{
			Projection.Composition cell = null;

			//
			// Vertical
			//
			float height = 0f;

			switch( _height.Type )
			{
				case HeightType.Fixed:
					height = ( (FixedHeight)_height ).Value;
					break;
				case HeightType.Relative:
					RelativeHeight rh = (RelativeHeight)_height;
					// A relative height is a percentage of the space left: 25 percent of 600 is
					// 150.
					height = composition.Scene.Height * rh.Value / 100f;
					if( rh.Constraint != null )
						height = rh.Constraint.Apply( height );

					break;
				case HeightType.Max:
				case HeightType.Auto:
					// Max and Auto start from all the remaining space; an Auto cell is trimmed by
					// its residual height after layout.
					height = composition.Scene.Height;
					break;
			}

			// A constraint or scene can yield a negative height, so it is clamped to zero.
			if( height < 0f )
				height = 0f;

			// State machine: each pass either advances _state and loops or returns a result,
			// leaving _state set so the next call resumes here.
			while( true )
			{
				switch( _state )
				{
					case MeasureState.End:
						return MeasureResult.Ok;

					case MeasureState.Start:
						_freshBreak = false;

						switch( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

					// Set after a break so the first element that still does not fit on a fresh
					// page is forced through rather than breaking forever.
					case MeasureState.FreshBreak:
						_freshBreak = true;

						switch( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

					case MeasureState.CheckOffset:
						float offset = 0f;
						// Only a cell of known height can be tested against the space left; an
						// Auto cell is always laid out and breaks on its content.
						if( _height.Type != HeightType.Auto )
							offset += height;

						if( composition.Scene.Height < offset )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						break;

					case MeasureState.Create:
						cell = new Projection.Composition();
						cell.Parent = composition;
						cell.Left = composition.Scene.Left + MarginsResolved.Left;
						cell.Top = composition.Scene.Top;
						// The width comes from _activeWidth, set by the table, not from Width.
						cell.Width = _activeWidth;
						cell.Height = height;
						cell.Borders = BordersResolved;
						if( MarginsResolved.Left > 0f || MarginsResolved.Right > 0f )
							cell.Margins = new Margins( MarginsResolved.Left, MarginsResolved.Right, 0f, 0f );
						cell.Paddings = _paddings;
						cell.Background = _background;

						cell.ResetScene();

						// Flush modes and non-Auto heights place all remaining content in one
						// pass.
						if( mode == MeasureMode.Normal && _height.Type == HeightType.Auto )
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						break;

					case MeasureState.Layout:
						bool measured = false;
						int cur = _marker;
						int count = _content.Count;
						bool fb = _freshBreak;
						while( !measured && cur < count )
						{
							Element el = _content[cur];
							MeasureResult res = el.Measure( cell, graphics, MeasureMode.Normal );
							if( res == MeasureResult.Ok )
							{
								cur++;
								fb = false;
								continue;
							}

							// On a fresh page an element that still wants to break is flushed to
							// force progress; the loop stops after it if more content follows, so
							// the rest goes to the next page.
							if( fb && res == MeasureResult.BreakBefore )
							{
								el.Measure( cell, graphics, MeasureMode.Flush );
								cur++;
								if( cur < count )
									measured = true;
							}
							else
							{
								// If the very first element to place breaks before anything else
								// went onto this page, the whole cell moves to the next page
								// instead of leaving an empty part.
								if( _marker == cur && res == MeasureResult.BreakBefore )
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
								// A page break element is consumed so the next call starts after
								// it.
								if( res == MeasureResult.PageBreak )
									cur++;

								measured = true;
							}
						}

						composition.Content.Add( cell );

						// Unused height is cut off so the cell shrinks to its content.
						if( cell.ResidualHeight > 0f )
							cell.Height -= cell.ResidualHeight;

						if( cell.Content.Count == 0 )
							cell.Empty = true;

						_marker = cur;

						if( measured )
						{
							_state = MeasureState.FreshBreak;
							// Content remains; the next call starts a fresh part from _marker.
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;
						break;

					case MeasureState.Flush:

						int index = _marker;
						int c = _content.Count;
						for( ; index < c; index++ )
						{
							Element el = _content[index];
							el.Measure( cell, graphics, MeasureMode.MasterFlush );
						}

						composition.Content.Add( cell );

						// Only an Auto cell is shrunk here; a fixed height keeps its space.
						if( _height.Type == HeightType.Auto && cell.ResidualHeight > 0f )
							cell.Height -= cell.ResidualHeight;

						if( cell.Content.Count == 0 )
							cell.Empty = true;

						_marker = index;

						_state = MeasureState.End;
						break;
				}
			}
		}


		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			foreach( Element el in _content )
			{
				el.Process( visitor );
			}
			visitor.Exit( this );
		}


		/// <summary>
		/// Clears layout progress so the cell can be measured again from the first element;
		/// children are reset first.
		/// </summary>
		public override void Reset()
		{
			foreach( Element el in _content )
			{
				el.Reset();
			}
			_activeWidth = 0f;
			_marker = 0;

			base.Reset();
		}

		#endregion Internal

		#endregion Methods


		public override ElementType Type
		{
			get
			{
				return ElementType.GridCell;
			}
		}
	}
}
