/*
 * Lays out a grid of rows and columns, with optional header, footer and divider bands, into a
 * report composition, and can spread the rows over several areas when they do not fit. Both
 * GetBounds and each width case of Measure pass the bands and rows through AdjustBounds into a
 * per-column BoundsManager. Its entries set the grid width and how free width is shared among the
 * columns. Measure is a resumable state machine kept in _state: each call returns BreakBefore,
 * places one chunk of rows and returns ContentBreak, or finishes with Ok. _marker, _bodyCounter
 * and _spanManager carry progress between those calls until Reset clears them.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Grid
{
    #region Grid
    
    /// <summary>
    /// Header, footer and divider stay null until their properties are first read, so HasHeader,
    /// HasFooter and HasDivider tell whether a band was ever requested. The layout code also
    /// requires a band to hold cells before it takes any space.
    /// </summary>
    internal class Grid : DecoratedBlock, IGrid
    {
        #region Inner Variables

        private GridHeader                  _header;
        private GridFooter                  _footer;
        private GridDivider                 _divider;
        private GridColumnCollection        _columns;
        private RowCollection               _rows;
        /// <summary>
        /// When true, the Layout state works without KeepWithNext groups. A row that does not fit
        /// outside a fresh break makes the whole chunk start over: every row placed since _marker
        /// is reset and BreakBefore is returned.
        /// </summary>
        private bool                        _keepSolid;
        /// <summary>
        /// When true, a placed body keeps its full height and the open cell areas are stretched to
        /// its bottom. When false, the body is trimmed to what its rows used.
        /// </summary>
        private bool                        _stretch;
        /// <summary>
        /// Holds the last pattern given to ApplyPattern. While it is not null, AddColumn and AddRow
        /// apply its Column and Row parts to each new item.
        /// </summary>
        private GridPattern                 _pattern;
        /// <summary>
        /// Created with one entry per column the first time the Create state runs. It is kept
        /// across chunks until Reset nulls it, so its per-column entries (cell, area, SkipCounter)
        /// survive between Measure calls; Layout and Flush rely on it existing.
        /// </summary>
        private SpanManager                 _spanManager;

        // stores how many bodies the grid uses
        // controls repeatable header rendering  
        private int                         _bodyCounter;

        /// <summary>
        /// Index of the first row not yet placed. Layout and Flush start from it and store the
        /// index they reach when they stop. On the BreakBefore rollbacks it is left unchanged, so
        /// the same rows are measured again on the next call; Reset sets it back to 0.
        /// </summary>
        private int                         _marker;
        
        #endregion

        #region Ctor

        /// <summary>
        /// Starts with empty column and row collections; header, footer, divider, pattern and span
        /// manager are created later on demand.
        /// </summary>
        public Grid(Report report) : base(report)
        {
            _columns = new GridColumnCollection();
            _rows = new RowCollection();
        }

        #endregion

        #region Columns

        public GridColumnCollection Columns
        {
            get { return _columns; }
        }

        #endregion

        #region Divider

        /// <summary>
        /// Reading this property creates the divider, so code that only needs to know whether one
        /// exists uses HasDivider, which does not create it; Footer and Header below behave the
        /// same way.
        /// </summary>
        public IGridDivider Divider
        {
            get
            {
                if (_divider == null)
                {
                    _divider = new GridDivider(_report, this);
                }

                return _divider;
            }
        }

        #endregion

        #region Footer

        public IGridFooter Footer
        {
            get
            {
                if (_footer == null)
                {
                    _footer = new GridFooter(_report, this);
                }

                return _footer;
            }
        }

        /// <summary>
        /// These checks read the fields directly and never create a band. An existing band still
        /// takes no space in layout unless its Cells collection is non-empty.
        /// </summary>
        internal bool HasDivider
        {
            get { return _divider != null; }
        }

        internal bool HasFooter
        {
            get { return _footer != null; }
        }

        internal bool HasHeader
        {
            get { return _header != null; }
        }

        #endregion

        #region Header

        public IGridHeader Header
        {
            get
            {
                if (_header == null)
                {
                    _header = new GridHeader(_report, this);
                }

                return _header;
            }
        }

        #endregion

        #region KeepSolid

        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        #endregion

        #region Parent

        /// <summary>
        /// Set only through InitializeParent and null until then.
        /// </summary>
        private object parent;

        public object Parent
        {
            get { return parent; }
        }

        #endregion

        #region Pattern

        public GridPattern Pattern
        {
            get { return _pattern; }
        }

        #endregion

        #region Rows

        public RowCollection Rows
        {
            get { return _rows; }
        }

        #endregion

        #region Stretch

        public bool Stretch
        {
            get { return _stretch; }
            set { _stretch = value; }
        }
        
        #endregion

        #region Methods

        #region AdjustBounds

        /// <summary>
        /// Collects width requirements for every column into boundsManager. Bands holding at least
        /// one cell go first, each followed by Reset; then each row follows, with Next after it.
        /// Callers create the manager with one entry per column and read those entries afterwards.
        /// </summary>
        private void AdjustBounds(Composition composition, IGraphics graphics, BoundsManager boundsManager)
        {
            // A band with no cells is skipped entirely, so it has no effect on column widths.
            if (HasHeader && _header.Cells.Count > 0)
            {
                _header.AdjustBounds(composition, graphics, boundsManager);

                boundsManager.Reset();
            }

            if (HasFooter && _footer.Cells.Count > 0)
            {
                _footer.AdjustBounds(composition, graphics, boundsManager);

                boundsManager.Reset();
            }

            if (HasDivider && _divider.Cells.Count > 0)
            {
                _divider.AdjustBounds(composition, graphics, boundsManager);

                boundsManager.Reset();
            }

            // Rows are fed in collection order. The entries the manager holds afterwards are what
            // GetBounds sums and what the Create state uses to share width.
            foreach (GridRow row in _rows)
            {
                row.AdjustBounds(composition, graphics, boundsManager);

                boundsManager.Next();
            }
        }

        #endregion

        #region AddColumn

        /// <summary>
        /// The current pattern is applied before the column is added and parented. With no pattern,
        /// the column is added as constructed.
        /// </summary>
        public IGridColumn AddColumn()
        {
            GridColumn column = new GridColumn(_report, this);

            if (_pattern != null)
            {
                _pattern.Column.Apply(column);
            }

            _columns.Add(column);

            column.InitializeParent(this);

            return column;
        }

        #endregion
        
        #region AddRow

        /// <summary>
        /// Follows the same order as AddColumn: the pattern's Row part is applied first, then the
        /// row is added and parented to this grid.
        /// </summary>
        public IGridRow AddRow()
        {
            GridRow row = new GridRow(_report, this);

            if (_pattern != null)
            {
                _pattern.Row.Apply(row);
            }
            
            _rows.Add(row);

            row.InitializeParent(this);

            return row;
        }

        #endregion

        #region ApplyPattern

        /// <summary>
        /// The pattern is stored even when it is null, which stops later AddColumn and AddRow calls
        /// from applying any pattern. A non-null pattern is also applied to the grid itself at
        /// once.
        /// </summary>
        public void ApplyPattern(GridPattern pattern)
        {
            _pattern = pattern;

            if (_pattern != null)
            {
                _pattern.Apply(this);
            }
        }

        #endregion

        #region InitializeParent

        /// <summary>
        /// Rejects null with ArgumentNullException; any non-null object is accepted and replaces
        /// the previous parent.
        /// </summary>
        public void InitializeParent(object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            this.parent = parent;
        }

        #endregion

        #region GetBounds

        /// <summary>
        /// Builds a new BoundsManager sized to the column count for each call, so nothing carries
        /// over from an earlier call.
        /// </summary>
        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
            return GetBounds(composition, graphics, new BoundsManager(_columns.Count));
        }

        /// <summary>
        /// Returns a min/max width pair that includes the horizontal margins held in background.
        /// Fixed gives the same value twice. Max leaves the minimum at 0 and uses the scene width
        /// less margins. Relative takes a percentage of that width. Auto sums the column entries
        /// and is the only case that adds paddings and borders.
        /// </summary>
        private Bounds GetBounds(Composition composition, IGraphics graphics, BoundsManager boundsManager)
        {
            float  w1 = 0.0f;
            float  w2 = 0.0f;

            float  background = _margins != null ? _margins.Left + _margins.Right : 0.0f;

            switch (_width.Type)
            {
                case WidthType.Fixed:
                {
                    w1 = ((FixedWidth)_width).Value;
                    w2 = w1;
                }
                break;
                case WidthType.Relative:
                {
                    // Example: scene width 600, margins 10 and 10 and Value 50 give w2 = (600 -
                    // 20) * 0.5 = 290. w1 is still 0 here and goes through the same constraint, so
                    // without a constraint the result is (20, 310).
                    RelativeWidth relativeWidth = (RelativeWidth)_width;

                    w2 = composition.Scene.Width - background;
                    w2 = w2 * (relativeWidth.Value / 100.0f);

                    if (relativeWidth.Constraint != null)
                    {
                        w1 = relativeWidth.Constraint.Apply(w1);
                        w2 = relativeWidth.Constraint.Apply(w2);
                    }
                }
                break;
                case WidthType.Max:
                {
                    w2 = composition.Scene.Width - background;
                }
                break;
                case WidthType.Auto:
                {
                    // Auto is the only case that fills the bounds manager here; each column adds
                    // its Min to w1 and its Max to w2. Example: entries (30, 80) and (20, 120),
                    // margins 10+10, paddings 5+5 and 2-unit left and right border pens give
                    // background 20 + 10 + 1 + 1 = 32. The bounds are then (82, 232).
                    AdjustBounds(composition, graphics, boundsManager);

                    for (int k = 0, l = _columns.Count; k < l; k++)
                    {
                        BoundsManager.Entry entry = boundsManager[k];

                        w1 += entry.Min;
                        w2 += entry.Max;
                    }

                    // margins.lr have been computed into background 
                    if (_paddings != null)
                    {
                        background += _paddings.Left + _paddings.Right;
                    }

                    if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
                    {
                        background += BordersResolved.Left.Pen.Width / 2.0f;
                    }

                    if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
                    {
                        background += BordersResolved.Right.Pen.Width / 2.0f;
                    }
                }
                break;
            }

            return new Bounds(w1 + background, w2 + background);
        }

        #endregion

        #region Measure

        /// <summary>
        /// Loops over _state until a result is returned. Start and FreshBreak pick the next step
        /// from the mode; CheckOffset may ask for a break before the grid; Create builds the
        /// compositions for one chunk; Layout or Flush then fill that chunk with rows. Width and
        /// height are recomputed on every call. Each of the four width cases runs AdjustBounds once
        /// (Auto through GetBounds), because Create reads boundsManager entries to share width
        /// among columns.
        /// </summary>
        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            // These are local to one call. Create is always followed by Layout or Flush in the
            // same loop, so a chunk is built and filled within a single call.
            Composition content = null;
            Composition body = null;
            Composition header = null;
            Composition footer = null;
            Composition divider = null;

            BoundsManager boundsManager = new BoundsManager(_columns.Count);

            // width

            float contentWidth = 0.0f;

            switch (_width.Type)
            {
                case WidthType.Fixed:
                {
                    // A Fixed width is used as given, without subtracting margins.
                    contentWidth = ((FixedWidth)_width).Value;

                    AdjustBounds(composition, graphics, boundsManager);
                }
                break;
                case WidthType.Relative:
                {
                    RelativeWidth relativeWidth = (RelativeWidth)_width;

                    contentWidth = composition.Scene.Width;

                    if (_margins != null)
                    {
                        contentWidth -= _margins.Left + _margins.Right;
                    }

                    // Example: scene width 800, margins 20 and 20 and Value 25 give (800 - 40) *
                    // 0.25 = 190 before any constraint is applied.
                    contentWidth = contentWidth * (relativeWidth.Value / 100.0f);

                    if (relativeWidth.Constraint != null)
                    {
                        contentWidth = relativeWidth.Constraint.Apply(contentWidth);
                    }

                    AdjustBounds(composition, graphics, boundsManager);
                }
                break;
                case WidthType.Max:
                {
                    contentWidth = composition.Scene.Width;

                    if (_margins != null)
                    {
                        contentWidth -= _margins.Left + _margins.Right;
                    }

                    AdjustBounds(composition, graphics, boundsManager);
                }
                break;
                case WidthType.Auto:
                {
                    // The width comes from Fit on the bounds pair and the scene width. The pair
                    // already includes the margins, so they are taken off again here.
                    contentWidth = GetBounds(composition, graphics, boundsManager).Fit(composition.Scene.Width);

                    if (_margins != null)
                    {
                        contentWidth -= _margins.Left + _margins.Right;
                    }
                }
                break;
            }

            // A negative width, for example when the margins are wider than the scene, is clamped
            // to 0.
            if (contentWidth < 0.0f)
            {
                contentWidth = 0.0f;
            }

            // height

            float contentHeight = Area.MaxHeight;

            // Every height type except Fixed starts from composition.ResidualHeight rather than
            // the scene size. Example: residual 500, margins 10 and 10 and Relative Value 50 give
            // (500 - 20) * 0.5 = 240 before any constraint. Auto in MasterFlush mode keeps the
            // Area.MaxHeight start value.
            switch (_height.Type)
            {
                case HeightType.Fixed:
                {
                    contentHeight = ((FixedHeight)_height).Value;
                }
                break;
                case HeightType.Relative:
                {
                    RelativeHeight relativeHeight = (RelativeHeight)_height;

                    contentHeight = composition.ResidualHeight;

                    if (_margins != null)
                    {
                        contentHeight -= _margins.Top + _margins.Bottom;
                    }

                    contentHeight = contentHeight * (relativeHeight.Value / 100.0f);

                    if (relativeHeight.Constraint != null)
                    {
                        contentHeight = relativeHeight.Constraint.Apply(contentHeight);
                    }
                }
                break;
                case HeightType.Max:
                {
                    contentHeight = composition.ResidualHeight;

                    if (_margins != null)
                    {
                        contentHeight -= _margins.Top + _margins.Bottom;
                    }
                }
                break;
                case HeightType.Auto:
                {
                    if (mode != MeasureMode.MasterFlush)
                    {
                        contentHeight = composition.ResidualHeight;

                        if (_margins != null)
                        {
                            contentHeight -= _margins.Top + _margins.Bottom;
                        }
                    }
                }
                break;
            }

            if (contentHeight < 0.0f)
            {
                contentHeight = 0.0f;
            }

            while (true)
            {
                // Each case returns, sets _state and continues, or (for Create) sets _state and
                // leaves the switch to loop again.
                switch (_state)
                {
                    case MeasureState.End:
                    {
                        return MeasureResult.Ok;
                    }
                    case MeasureState.Start:
                    {
                        // Start clears _freshBreak, while FreshBreak sets it; otherwise the two
                        // route the same way. Normal checks space first. Flush creates a chunk
                        // only while residual height remains and otherwise ends. MasterFlush
                        // creates one unconditionally.
                        _freshBreak = false;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                            {
                                _state = MeasureState.CheckOffset;
                                continue;
                            }
                            case MeasureMode.Flush:
                            {
                                if (composition.ResidualHeight > 0.0f)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                continue;
                            }
                            case MeasureMode.MasterFlush:
                            {
                                _state = MeasureState.Create;
                                continue;
                            }
                        }
                    }
                    break;
                    case MeasureState.FreshBreak:
                    {
                        // Layout reads this flag. With it set, the KeepSolid branch no longer
                        // withdraws the whole chunk. The other branch keeps a row that reports
                        // BreakBefore by measuring it again in Flush mode.
                        _freshBreak = true;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                            {
                                _state = MeasureState.CheckOffset;
                                continue;
                            }
                            case MeasureMode.Flush:
                            {
                                if (composition.ResidualHeight > 0.0f)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                continue;
                            }
                            case MeasureMode.MasterFlush:
                            {
                                _state = MeasureState.Create;
                                continue;
                            }
                        }
                    }
                    break;
                    case MeasureState.CheckOffset:
                    {
                        // The space needed is the vertical margins plus, unless height is Auto,
                        // the content height. Example: margins 5 and 5, Fixed height 200 and
                        // residual 150 give 150 < 210, so BreakBefore is returned and the next
                        // call starts at FreshBreak. With Auto height, only the 10 of margins must
                        // fit.
                        float spacing = _margins != null ? _margins.Top + _margins.Bottom : 0.0f;

                        if (_height.Type != HeightType.Auto)
                        {
                            spacing += contentHeight;
                        }

                        if (composition.ResidualHeight < spacing)
                        {
                            _state = MeasureState.FreshBreak;

                            return MeasureResult.BreakBefore;
                        }
                        else
                        {
                            _state = MeasureState.Create;
                            continue;
                        }
                    }
                    case MeasureState.Create:
                    {
                        // content

                        content = new Composition();

                        // content holds the whole chunk, with the bands and the body stacked
                        // inside it. It takes the resolved borders, margins, paddings and
                        // background of the grid.
                        content.Parent = composition;

                        content.Left = composition.Scene.Left;
                        content.Top = composition.Scene.Top;

                        content.Width = contentWidth;
                        content.Height = contentHeight;

                        content.Borders = BordersResolved;
                        content.Margins = _margins;
                        content.Paddings = _paddings;
                        content.Background = _background;

                        // Without a panel, the chunk is placed below the composition's
                        // ActiveHeight, offset by the left and top margins. With a panel, its
                        // offsets and rotation come from the panel's attached properties Left, Top
                        // and Angle, each defaulting to 0.
                        if (_panel == null)
                        {
                            if (_margins != null)
                            {
                                content.Left += _margins.Left;
                                content.Top += composition.ActiveHeight + _margins.Top;
                            }
                            else
                            {
                                content.Top += composition.ActiveHeight;
                            }
                        }
                        else
                        {
                            PropertyCollection attachedProperties = _panel.AttachedProperties[this];

                            content.Left += attachedProperties.GetValue("Left", 0.0f);
                            content.Top += attachedProperties.GetValue("Top", 0.0f);

                            content.RotationAngle = attachedProperties.GetValue("Angle", 0.0f);
                        }

                        // Called once position and size are set; the column split below reads
                        // content.Scene.Width afterwards.
                        content.ResetScene();

                        // columns

                        if (_spanManager == null)
                        {
                            // Created only if missing, so a chunk started after a break reuses the
                            // entries left by earlier chunks.
                            _spanManager = new SpanManager(_columns.Count);
                        }

                        // First pass: Fixed columns reserve their entry Max, and the other column
                        // kinds add their Max to negociableWidth. That total is the weight sum for
                        // sharing whatever width is left.
                        float fixedWidth = 0.0f;
                        float negociableWidth = 0.0f;

                        int kk = 0;

                        foreach (GridColumn column in _columns)
                        {
                            BoundsManager.Entry entry = boundsManager[kk];

                            switch (column.Width.Type)
                            {
                                case WidthType.Fixed:
                                {
                                    fixedWidth += entry.Max;
                                }
                                break;
                                case WidthType.Relative:
                                case WidthType.Max:
                                case WidthType.Auto:
                                {
                                    negociableWidth += entry.Max;
                                }
                                break;
                            }

                            kk++;
                        }

                        float unreservedWidth = content.Scene.Width - fixedWidth;

                        if (unreservedWidth < 0.0f)
                        {
                            unreservedWidth = 0.0f;
                        }

                        kk = 0;

                        // Second pass: Fixed columns take their own Width value, and the rest
                        // share unreservedWidth in proportion to their entry Max. Example: scene
                        // width 500, one Fixed column with Max 100 and two others with Max 50 and
                        // 150 give unreserved 400. The two columns get 50 * 400 / 200 = 100 and
                        // 150 * 400 / 200 = 300, less each column's left and right margins. When
                        // negociableWidth is 0, their ActiveWidth is not changed.
                        foreach (GridColumn column in _columns)
                        {
                            BoundsManager.Entry entry = boundsManager[kk];

                            switch (column.Width.Type)
                            {
                                case WidthType.Fixed:
                                {
                                    column.ActiveWidth = ((FixedWidth)column.Width).Value;
                                }
                                break;
                                case WidthType.Relative:
                                case WidthType.Max:
                                case WidthType.Auto:
                                {
                                    if (negociableWidth > 0.0f)
                                    {
                                        column.ActiveWidth = entry.Max * unreservedWidth / negociableWidth - column.MarginsResolved.Left - column.MarginsResolved.Right;
                                    }
                                }
                                break;
                            }

                            kk++;
                        }

                        // layout

                        body = new Composition();

                        // The body starts at the full content scene size. Header, footer and
                        // divider heights are then subtracted, so rows are measured against the
                        // space left over.
                        body.Parent = content;

                        body.Left = content.Scene.Left;
                        body.Top = content.Scene.Top;

                        body.Width = content.Scene.Width;
                        body.Height = content.Scene.Height;

                        // Only Normal mode with Auto height lays rows out with breaks. Any other
                        // height type or mode goes to Flush, which places all remaining rows in
                        // this one chunk. The footer and divider choices below depend on this
                        // state, so it is set first.
                        if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
                        {
                            _state = MeasureState.Layout;
                        }
                        else
                        {
                            _state = MeasureState.Flush;
                        }

                        // header

                        if (HasHeader && _header.Cells.Count > 0)
                        {
                            // A non-repeating header is built only while _bodyCounter is 0,
                            // meaning no chunk has been placed yet; a repeating one is built for
                            // every chunk. It is measured in MasterFlush mode in its own
                            // composition, and its height plus its vertical margins comes off the
                            // body.
                            if (_header.Repeat || _bodyCounter == 0)
                            {
                                header = new Composition();

                                header.Parent = content;
                                header.Fake = true;

                                header.Left = content.Scene.Left;
                                header.Top = content.Scene.Top;

                                header.Width = content.Scene.Width;
                                header.Height = content.Scene.Height;

                                header.ResetScene();

                                _header.Reset();
                                _header.Measure(header, graphics, MeasureMode.MasterFlush);

                                header.Height = _header.ActiveHeight + _header.MarginsResolved.Top + _header.MarginsResolved.Bottom;
                                body.Height -= header.Height;
                            }
                        }

                        // footer

                        if (HasFooter && _footer.Cells.Count > 0)
                        {
                            // The footer is built here when it repeats or when the grid is flushed
                            // into this chunk. In Layout, a non-repeating footer is instead built
                            // when the last row is reached.
                            if (_footer.Repeat || _state == MeasureState.Flush)
                            {
                                footer = new Composition();

                                footer.Parent = content;
                                footer.Fake = true;

                                footer.Left = content.Scene.Left;
                                footer.Top = content.Scene.Top;

                                footer.Width = content.Scene.Width;
                                footer.Height = content.Scene.Height;

                                footer.ResetScene();

                                _footer.Reset();
                                _footer.Measure(footer, graphics, MeasureMode.MasterFlush);

                                footer.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;
                                body.Height -= footer.Height;
                            }
                        }

                        // divider

                        if (HasDivider && _divider.Cells.Count > 0 && _state == MeasureState.Layout)
                        {
                            // The divider is measured only for layout with breaks. Its height is
                            // reserved from the body now, and it is placed later only if the chunk
                            // ends with a break.
                            divider = new Composition();

                            divider.Parent = content;
                            divider.Fake = true;

                            divider.Left = content.Scene.Left;
                            divider.Top = content.Scene.Top;

                            divider.Width = content.Scene.Width;
                            divider.Height = content.Scene.Height;

                            divider.ResetScene();

                            _divider.Reset();
                            _divider.Measure(divider, graphics, MeasureMode.MasterFlush);

                            divider.Height = _divider.ActiveHeight + _divider.MarginsResolved.Top + _divider.MarginsResolved.Bottom;
                            body.Height -= divider.Height;
                        }

                        body.ResetScene();
                    }
                    break;
                    case MeasureState.Layout:
                    {
                        bool breakAhead = false;
                        bool runAhead = false;

                        // i runs from _marker. breakAhead ends the row loop and means rows remain
                        // for another chunk. runAhead, once set, stays set for the rest of this
                        // chunk and makes cell areas, rather than a row's own height, decide the
                        // row bottom.
                        int i = _marker;
                        int length = _rows.Count;
                        int m = 0;
                        int n = _columns.Count;

                        // Marks the span state at the start of the chunk; the Rollback calls on
                        // the BreakBefore returns below pair with this mark. The non-KeepSolid
                        // branch may set a later mark when a KeepWithNext group starts.
                        _spanManager.Mark();

                        if (_keepSolid)
                        {
                            while (!breakAhead && i < length)
                            {
                                GridRow row = _rows[i];

                                // When the last row is reached and the footer does not repeat, the
                                // footer is measured now. Its height is taken from both the body
                                // height and the body scene height, each clamped at 0, so the last
                                // row is measured with the footer's space already reserved.
                                if (i == length - 1 && HasFooter && _footer.Cells.Count > 0 && !_footer.Repeat)
                                {
                                    footer = new Composition();

                                    footer.Parent = content;
                                    footer.Fake = true;

                                    footer.Left = content.Scene.Left;
                                    footer.Top = content.Scene.Top;

                                    footer.Width = content.Scene.Width;
                                    footer.Height = content.Scene.Height;

                                    footer.ResetScene();

                                    _footer.Reset();
                                    _footer.Measure(footer, graphics, MeasureMode.MasterFlush);

                                    footer.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;

                                    body.Height -= footer.Height;
                                    body.Scene.Height -= footer.Height;

                                    if (body.Height < 0.0f)
                                    {
                                        body.Height = 0.0f;
                                    }

                                    if (body.Scene.Height < 0.0f)
                                    {
                                        body.Scene.Height = 0.0f;
                                    }
                                }

                                // Rows measure into the body with the shared span manager. Its
                                // FreshBreak flag is set true only on this method's break paths
                                // and is cleared after each row, so only the first row measured
                                // after a break sees it.
                                MeasureResult mr1 = row.Measure(body, graphics, MeasureMode.Normal, _spanManager);

                                _spanManager.FreshBreak = false;

                                if (mr1 == MeasureResult.BreakBefore || mr1 == MeasureResult.ContentBreak)
                                {
                                    breakAhead = true;
                                    _spanManager.BreakAhead = false;

                                    // Outside a fresh break, a row that does not fit moves the
                                    // whole chunk. Rows from _marker to i are reset, the span
                                    // state is rolled back and BreakBefore is returned with _state
                                    // at FreshBreak, so the next call retries from the same
                                    // _marker.
                                    if (!_freshBreak)
                                    {
                                        for (int j = _marker; j <= i; j++)
                                        {
                                            row = _rows[j];
                                            row.Reset();
                                        }

                                        _spanManager.Rollback();
                                        _spanManager.FreshBreak = true;

                                        _state = MeasureState.FreshBreak;

                                        return MeasureResult.BreakBefore;
                                    }
                                    else
                                    {
                                        // Already after a break, if the chunk's first row still
                                        // reports BreakBefore, the span rollback is repeated
                                        // without resetting rows and BreakBefore is returned
                                        // again.
                                        if (_marker == i && mr1 == MeasureResult.BreakBefore)
                                        {
                                            _spanManager.Rollback();
                                            _spanManager.FreshBreak = true;

                                            _state = MeasureState.FreshBreak;

                                            return MeasureResult.BreakBefore;
                                        }
                                        else
                                        {
                                            // A row that broke inside its content is checked
                                            // against the spans. If no entry with SkipCounter 1
                                            // still has an unmeasured cell, the row counts as
                                            // done: i moves on and breakAhead is cleared, so the
                                            // loop goes to the next row after the span manager
                                            // gets BreakAhead and Next.
                                            if (mr1 == MeasureResult.ContentBreak)
                                            {
                                                m = 0;

                                                bool detectRunAhead = false;

                                                for (; !detectRunAhead && m < n; m++)
                                                {
                                                    SpanManager.Entry entry = _spanManager[m];

                                                    if (entry.SkipCounter == 1)
                                                    {
                                                        GridCell cell = entry.Cell;

                                                        if (cell != null && !cell.Measured)
                                                        {
                                                            detectRunAhead = true;
                                                        }
                                                    }
                                                }

                                                if (!detectRunAhead)
                                                {
                                                    i++;
                                                    breakAhead = false;

                                                    _spanManager.BreakAhead = true;
                                                    _spanManager.Next();
                                                }
                                            }

                                            // A row that has a Height object and broke sets
                                            // runAhead, so its bottom is taken from cell areas
                                            // rather than from its own height.
                                            if (row.Height != null)
                                            {
                                                runAhead = true;
                                            }
                                        }
                                    }
                                }
                                else if (mr1 == MeasureResult.Ok)
                                {
                                    // A row that fit: if any entry still spans further rows
                                    // (SkipCounter above 1) and has an unmeasured cell, BreakAhead
                                    // is set on the span manager before moving to the next row.
                                    m = 0;

                                    bool detectRunAhead = false;

                                    for (; !detectRunAhead && m < n; m++)
                                    {
                                        SpanManager.Entry entry = _spanManager[m];

                                        if (entry.SkipCounter > 1)
                                        {
                                            GridCell cell = entry.Cell;

                                            if (cell != null && !cell.Measured)
                                            {
                                                detectRunAhead = true;
                                            }
                                        }
                                    }

                                    if (detectRunAhead)
                                    {
                                        _spanManager.BreakAhead = true;
                                    }

                                    i++;

                                    _spanManager.Next();
                                }

                                // Example: body scene top 100, ActiveHeight 40, row top margin 2
                                // and row ActiveHeight 20 give 162. A cell area with top 142 and
                                // height 30 raises this to 172. Cell heights then become 172 -
                                // area.Top, and body.ActiveHeight becomes 172 - 100 + a bottom
                                // margin of 2 = 74.
                                float fakeBodyHeight = 0.0f;

                                if (!runAhead && row.Height != null)
                                {
                                    fakeBodyHeight = body.Scene.Top + body.ActiveHeight + row.MarginsResolved.Top + row.ActiveHeight;
                                }

                                bool rowHasAutoHeight = row.Height.Type == HeightType.Auto ? true : runAhead;

                                // The bottom is extended to the lowest qualifying cell area. An
                                // entry counts when the row is auto height (or runAhead) or its
                                // cell spans several rows, and also the chunk is breaking or the
                                // entry's SkipCounter is 0.
                                for (m = 0; m < n; m++)
                                {
                                    SpanManager.Entry entry = _spanManager[m];

                                    if (entry.Cell != null && entry.Area != null)
                                    {
                                        if (rowHasAutoHeight || (!rowHasAutoHeight && entry.Cell.RowSpan > 1))
                                        {
                                            if (breakAhead || entry.SkipCounter == 0)
                                            {
                                                Area area = entry.Area;
                                                float bottom = area.Top + area.Height;

                                                if (fakeBodyHeight < bottom)
                                                {
                                                    fakeBodyHeight = bottom;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Each qualifying area is given that common bottom and, if it is a
                                // Composition, is realigned using the cell's resolved alignment,
                                // so the row's cells end level.
                                for (m = 0; m < n; m++)
                                {
                                    SpanManager.Entry entry = _spanManager[m];

                                    if (entry.Cell != null && entry.Area != null)
                                    {
                                        if (breakAhead || entry.SkipCounter == 0)
                                        {
                                            GridCell cell = entry.Cell;
                                            Area area = entry.Area;

                                            area.Height = fakeBodyHeight - area.Top;

                                            if (area is Composition)
                                            {
                                                area.ResetScene();

                                                Composition container = (Composition)area;

                                                Composition.AlignHorizontal(container, cell.AlignmentResolved, Layout.Vertical);
                                                Composition.AlignVertical(container, cell.AlignmentResolved, Layout.Vertical);
                                            }
                                        }
                                    }
                                }

                                body.ActiveHeight = fakeBodyHeight - body.Scene.Top + row.MarginsResolved.Bottom;
                            }
                        }
                        else
                        {
                            // freshBreak is a local copy of _freshBreak that is cleared once a row
                            // has been placed. sharedIndex is the first row of an open
                            // KeepWithNext group, or -1 when there is none.
                            bool freshBreak = _freshBreak;
                            int sharedIndex = -1;

                            while (!breakAhead && i < length)
                            {
                                GridRow row = _rows[i];

                                // Same last-row footer reservation as in the KeepSolid branch.
                                if (i == length - 1 && HasFooter && _footer.Cells.Count > 0 && !_footer.Repeat)
                                {
                                    footer = new Composition();

                                    footer.Parent = content;
                                    footer.Fake = true;

                                    footer.Left = content.Scene.Left;
                                    footer.Top = content.Scene.Top;

                                    footer.Width = content.Scene.Width;
                                    footer.Height = content.Scene.Height;

                                    footer.ResetScene();

                                    _footer.Reset();
                                    _footer.Measure(footer, graphics, MeasureMode.MasterFlush);

                                    footer.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;

                                    body.Height -= footer.Height;
                                    body.Scene.Height -= footer.Height;

                                    if (body.Height < 0.0f)
                                    {
                                        body.Height = 0.0f;
                                    }

                                    if (body.Scene.Height < 0.0f)
                                    {
                                        body.Scene.Height = 0.0f;
                                    }
                                }

                                // A group starts at the first KeepWithNext row outside a fresh
                                // break. Body and span manager are marked here so the whole group
                                // can be withdrawn together.
                                if (!freshBreak && row.KeepWithNext && sharedIndex == -1)
                                {
                                    sharedIndex = i;

                                    body.Mark();
                                    _spanManager.Mark();
                                }

                                MeasureResult mr2 = row.Measure(body, graphics, MeasureMode.Normal, _spanManager);

                                _spanManager.FreshBreak = false;

                                if (mr2 != MeasureResult.Ok)
                                {
                                    // After a break, a row that still does not fit is measured in
                                    // Flush mode and kept anyway. breakAhead is set only if rows
                                    // remain, so the chunk ends after that row.
                                    if (freshBreak && mr2 == MeasureResult.BreakBefore)
                                    {
                                        row.Measure(body, graphics, MeasureMode.Flush, _spanManager);

                                        sharedIndex = -1;

                                        i++;

                                        if (i < length)
                                        {
                                            breakAhead = true;
                                        }
                                    }
                                    else
                                    {
                                        // Outside a fresh break, if the chunk's first row does not
                                        // fit, the span state is rolled back and the whole grid is
                                        // sent to the next area with BreakBefore.
                                        if (_marker == i && mr2 == MeasureResult.BreakBefore)
                                        {
                                            _spanManager.Rollback();
                                            _spanManager.FreshBreak = true;
                                            _spanManager.BreakAhead = false;

                                            _state = MeasureState.FreshBreak;

                                            return MeasureResult.BreakBefore;
                                        }
                                        else
                                        {
                                            bool shareMeasurement = false;

                                            if (mr2 == MeasureResult.BreakBefore || mr2 == MeasureResult.ContentBreak)
                                            {
                                                // If a group is open and the breaking row keeps with
                                                // next or did not fit at all, body and span manager
                                                // are rolled back to the group's mark. The group's
                                                // rows are reset and i returns to sharedIndex.
                                                // Example: rows 3 and 4 keep with next and row 5
                                                // does not fit, so rows 3 to 5 are reset and _marker
                                                // becomes 3.
                                                if (sharedIndex >= 0 && (row.KeepWithNext || mr2 == MeasureResult.BreakBefore))
                                                {
                                                    body.Rollback();
                                                    _spanManager.Rollback();

                                                    shareMeasurement = true;

                                                    for (int j = sharedIndex; j <= i; j++)
                                                    {
                                                        row = _rows[j];
                                                        row.Reset();
                                                    }

                                                    i = sharedIndex;
                                                    sharedIndex = -1;
                                                }
                                            }
                                            else
                                            {
                                                // Any other non-Ok result closes the group without a
                                                // rollback.
                                                sharedIndex = -1;
                                            }

                                            breakAhead = true;
                                            _spanManager.BreakAhead = false;

                                            // This applies only when no group was withdrawn. As in
                                            // the KeepSolid branch, a content break with no
                                            // pending SkipCounter 1 entry lets the loop continue,
                                            // and freshBreak is cleared as well.
                                            if (!shareMeasurement && mr2 == MeasureResult.ContentBreak)
                                            {
                                                m = 0;

                                                bool detectRunAhead = false;

                                                for (; !detectRunAhead && m < n; m++)
                                                {
                                                    SpanManager.Entry entry = _spanManager[m];

                                                    if (entry.SkipCounter == 1)
                                                    {
                                                        GridCell cell = entry.Cell;

                                                        if (cell != null && !cell.Measured)
                                                        {
                                                            detectRunAhead = true;
                                                        }
                                                    }
                                                }

                                                if (!detectRunAhead)
                                                {
                                                    i++;
                                                    freshBreak = false;
                                                    breakAhead = false;

                                                    _spanManager.BreakAhead = true;
                                                    _spanManager.Next();
                                                }
                                            }

                                            if (row.Height != null)
                                            {
                                                runAhead = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A row that fit: this uses the same SkipCounter above 1 check
                                    // as the KeepSolid branch, then advances and clears the local
                                    // freshBreak.
                                    m = 0;

                                    bool detectRunAhead = false;

                                    for (; !detectRunAhead && m < n; m++)
                                    {
                                        SpanManager.Entry entry = _spanManager[m];

                                        if (entry.SkipCounter > 1)
                                        {
                                            GridCell cell = entry.Cell;

                                            if (cell != null && !cell.Measured)
                                            {
                                                detectRunAhead = true;
                                            }
                                        }
                                    }

                                    if (detectRunAhead)
                                    {
                                        _spanManager.BreakAhead = true;
                                    }

                                    i++;
                                    freshBreak = false;

                                    _spanManager.Next();
                                }

                                // Unlike the KeepSolid branch, the bottom starts at the body's
                                // scene top, so a row without a Height still yields at least that
                                // value.
                                float fakeBodyHeight = body.Scene.Top;

                                if (!runAhead && row.Height != null)
                                {
                                    fakeBodyHeight += body.ActiveHeight + row.ActiveHeight + row.MarginsResolved.Top;
                                }

                                bool rowHasAutoHeight = row.Height.Type == HeightType.Auto ? true : runAhead;

                                for (m = 0; m < n; m++)
                                {
                                    SpanManager.Entry entry = _spanManager[m];

                                    if (entry.Cell != null && entry.Area != null)
                                    {
                                        if (rowHasAutoHeight || (!rowHasAutoHeight && entry.Cell.RowSpan > 1))
                                        {
                                            if (breakAhead || entry.SkipCounter == 0)
                                            {
                                                Area area = entry.Area;
                                                float bottom = area.Top + area.Height;

                                                if (fakeBodyHeight < bottom)
                                                {
                                                    fakeBodyHeight = bottom;
                                                }
                                            }
                                        }
                                    }
                                }

                                for (m = 0; m < n; m++)
                                {
                                    SpanManager.Entry entry = _spanManager[m];

                                    if (entry.Cell != null && entry.Area != null)
                                    {
                                        if (breakAhead || entry.SkipCounter == 0)
                                        {
                                            GridCell cell = entry.Cell;
                                            Area area = entry.Area;

                                            area.Height = fakeBodyHeight - area.Top;

                                            if (area is Composition)
                                            {
                                                area.ResetScene();

                                                Composition container = (Composition)area;

                                                Composition.AlignHorizontal(container, cell.AlignmentResolved, Layout.Vertical);
                                                Composition.AlignVertical(container, cell.AlignmentResolved, Layout.Vertical);
                                            }
                                        }
                                    }
                                }

                                body.ActiveHeight = fakeBodyHeight - body.Scene.Top + row.MarginsResolved.Bottom;

                                // A row that does not keep with next closes any open group, so a
                                // later KeepWithNext row starts a new mark.
                                if (!row.KeepWithNext)
                                {
                                    sharedIndex = -1;
                                }
                            }
                        }

                        // The chunk is added only if the body received content; otherwise nothing
                        // is placed, though _marker and the result are still set below.
                        // _bodyCounter counts the chunks placed, which decides whether a
                        // non-repeating header is built.
                        if (body.Content.Count != 0)
                        {
                            composition.Content.Add(content);

                            _bodyCounter++;

                            // Header, body, divider and footer are stacked: each part's Top is the
                            // content's scene top plus its ActiveHeight, and the part's height is
                            // then added to ActiveHeight.
                            if (header != null)
                            {
                                content.Content.Add(header);

                                header.Parent = content;
                                header.Top = content.Scene.Top + content.ActiveHeight;
                                content.ActiveHeight += header.Height;
                            }

                            content.Content.Add(body);

                            body.Parent = content;

                            if (!_stretch)
                            {
                                if (body.ResidualHeight > 0.0f)
                                {
                                    body.Height -= body.ResidualHeight;
                                }
                            }
                            else
                            {
                                // With Stretch, a divider that will not be placed, because no
                                // break follows, gives its reserved height back to the body. Every
                                // open cell area is then extended to the body's scene bottom and
                                // realigned.
                                if (divider != null && !breakAhead)
                                {
                                    body.Height += divider.Height;
                                    body.Scene.Height += divider.Height;
                                }

                                float fakeBodyHeight = body.Scene.Top + body.Scene.Height;

                                for (m = 0; m < n; m++)
                                {
                                    SpanManager.Entry entry = _spanManager[m];

                                    if (entry.Cell != null && entry.Area != null)
                                    {
                                        if (breakAhead || entry.SkipCounter == 0)
                                        {
                                            GridCell cell = entry.Cell;
                                            Area area = entry.Area;

                                            area.Height = fakeBodyHeight - area.Top;

                                            if (area is Composition)
                                            {
                                                area.ResetScene();

                                                Composition container = (Composition)area;

                                                Composition.AlignHorizontal(container, cell.AlignmentResolved, Layout.Vertical);
                                                Composition.AlignVertical(container, cell.AlignmentResolved, Layout.Vertical);
                                            }
                                        }
                                    }
                                }
                            }

                            body.Top = content.Scene.Top + content.ActiveHeight;
                            content.ActiveHeight += body.Height;

                            body.ResetScene();

                            // An inner divider goes between body and footer; any other divider
                            // goes after the footer. Either way, it is placed only when the chunk
                            // ends with a break.
                            if (HasDivider && _divider.Inner && divider != null)
                            {
                                if (breakAhead)
                                {
                                    content.Content.Add(divider);

                                    divider.Parent = content;
                                    divider.Top = content.Scene.Top + content.ActiveHeight;
                                    content.ActiveHeight += divider.Height;
                                }
                            }

                            if (footer != null)
                            {
                                // A non-repeating footer appears only when no break follows. A
                                // footer built for the last row is therefore left out if that row
                                // still broke.
                                if ((HasFooter && _footer.Repeat) || (!breakAhead))
                                {
                                    content.Content.Add(footer);

                                    footer.Parent = content;
                                    footer.Top = content.Scene.Top + content.ActiveHeight;
                                    content.ActiveHeight += footer.Height;
                                }
                            }

                            if (!HasDivider || !_divider.Inner)
                            {
                                if (divider != null)
                                {
                                    if (breakAhead)
                                    {
                                        content.Content.Add(divider);

                                        divider.Parent = content;
                                        divider.Top = content.Scene.Top + content.ActiveHeight;
                                        content.ActiveHeight += divider.Height;
                                    }
                                }
                            }

                            // The content shrinks to what it holds. Without a panel, the
                            // composition's ActiveHeight grows by the content height plus the
                            // vertical margins; a grid hosted in a panel leaves it unchanged.
                            if (content.ResidualHeight > 0.0f)
                            {
                                content.Height -= content.ResidualHeight;
                            }
                            
                            if (_panel == null)
                            {
                                composition.ActiveHeight += content.Height;

                                if (_margins != null)
                                {
                                    composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                }
                            }
                        }

                        // With breakAhead, the next call starts at FreshBreak and continues from
                        // _marker. Otherwise _state becomes End, which makes this same call return
                        // Ok on the next loop pass.
                        _marker = i;

                        if (breakAhead)
                        {
                            _spanManager.FreshBreak = true;
                            _spanManager.BreakAhead = false;

                            _state = MeasureState.FreshBreak;

                            return MeasureResult.ContentBreak;
                        }
                        else
                        {
                            _state = MeasureState.End;
                        }
                    }
                    break;
                    case MeasureState.Flush:
                    {
                        // Measures every remaining row in MasterFlush mode without checking the
                        // results, so all of them go into this one chunk, which is always added to
                        // the composition.
                        int i = _marker;
                        int length = _rows.Count;

                        while (i < length)
                        {
                            GridRow row = _rows[i];

                            row.Measure(body, graphics, MeasureMode.MasterFlush, _spanManager);

                            _spanManager.Next();

                            i++;
                        }

                        composition.Content.Add(content);

                        _bodyCounter++;

                        if (header != null)
                        {
                            content.Content.Add(header);

                            header.Parent = content;
                            header.Top = content.Scene.Top + content.ActiveHeight;
                            content.ActiveHeight += header.Height;
                        }

                        // Auto height trims the body to what its rows used. Other heights give the
                        // body content.ResidualHeight less the footer height; for example, a
                        // residual of 300 and a footer of 30 give 270.
                        if (_height.Type == HeightType.Auto)
                        {
                            if (body.ResidualHeight > 0.0f)
                            {
                                body.Height -= body.ResidualHeight;
                            }
                        }
                        else
                        {
                            if (footer != null)
                            {
                                body.Height = content.ResidualHeight - footer.Height;
                            }
                            else
                            {
                                body.Height = content.ResidualHeight;
                            }
                        }

                        // A body without positive height is not added, but a built footer still
                        // is.
                        if (body.Height > 0.0f)
                        {
                            content.Content.Add(body);

                            body.Parent = content;
                            body.Top = content.Scene.Top + content.ActiveHeight;
                            content.ActiveHeight += body.Height;

                            body.ResetScene();
                        }

                        if (footer != null)
                        {
                            content.Content.Add(footer);

                            footer.Parent = content;
                            footer.Top = content.Scene.Top + content.ActiveHeight;
                            content.ActiveHeight += footer.Height;
                        }

                        if (_height.Type == HeightType.Auto && content.ResidualHeight > 0.0f)
                        {
                            content.Height -= content.ResidualHeight;
                        }

                        if (_panel == null)
                        {
                            composition.ActiveHeight += content.Height;

                            if (_margins != null)
                            {
                                composition.ActiveHeight += _margins.Top + _margins.Bottom;
                            }
                        }

                        _marker = i;

                        _state = MeasureState.End;
                    }
                    break;
                }
            }
        }

        #endregion

        #region Process

        /// <summary>
        /// Visits the grid, then the columns, then the header, footer and divider only if they
        /// exist (the Has checks avoid creating them), then the rows, and finally calls Exit on the
        /// grid.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (GridColumn column in _columns)
            {
                column.Process(visitor);
            }

            if (HasHeader)
            {
                _header.Process(visitor);
            }

            if (HasFooter)
            {
                _footer.Process(visitor);
            }

            if (HasDivider)
            {
                _divider.Process(visitor);
            }

            foreach (GridRow row in _rows)
            {
                row.Process(visitor);
            }

            visitor.Exit(this);
        }

        #endregion

        #region Reset

        /// <summary>
        /// Resets every column and row and drops the span manager so the next Create builds a new
        /// one. It zeroes _bodyCounter and _marker, so layout restarts at row 0 and a non-repeating
        /// header is built again; base.Reset runs last.
        /// </summary>
        public override void Reset()
        {
            foreach (GridColumn column in _columns)
            {
                column.Reset();
            }

            foreach (GridRow row in _rows)
            {
                row.Reset();
            }

            _spanManager = null;

            _bodyCounter = 0;
            _marker = 0;

            base.Reset();
        }

        #endregion

        #endregion

        #region Type

        public override ElementType Type
        {
            get { return ElementType.Grid; }
        }

        #endregion
    }

    #endregion
}
