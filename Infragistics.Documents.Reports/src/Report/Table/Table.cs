/*
 * Lays out a table element on report pages. GetBounds reports the narrowest and widest width the
 * table can take. Measure is a resumable state machine: it places rows into the current area and
 * returns a break result when they do not all fit, so the caller can call it again for the next
 * area. Each piece is an outer clipboard composition that stacks an optional header, the body of
 * rows, and an optional divider and footer, whose heights are reserved before rows are measured.
 * _state, _freshBreak, _marker and _bodyCounter carry progress between calls, and Reset clears the
 * row marker and body count. Header, footer and divider are created on first read of their
 * properties.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Table
{
    internal class Table : DecoratedBlock, ITable
    {
        #region BaseTable

        #region Members

        /// <summary>
        /// Header, footer and divider stay null until their public properties are first read. The
        /// Has* properties test for that, and Measure and Process skip a part that was never
        /// created.
        /// </summary>
        TableHeader _header;
        TableFooter _footer;
        TableDivider _divider;

        /// <summary>
        /// Rows in display order. AddRow appends to this list, and Measure walks it from _marker
        /// onward.
        /// </summary>
        TableRowCollection _rows;

        /// <summary>
        /// When true, a break on any row, outside a call that follows a break, moves every row of
        /// the current piece to the next area rather than splitting at that row.
        /// </summary>
        bool _keepSolid;
        /// <summary>
        /// When true, the last row placed in a piece is stretched to fill the body's leftover
        /// height. When false, the body shrinks to the height its rows used.
        /// </summary>
        bool _stretch;
        /// <summary>
        /// Set only through ApplyPattern, and used by AddRow to style each new row.
        /// </summary>
        TablePattern _pattern;

        #endregion
        #region Constructors

        public Table(Report report)
            : base(report)
        {
            _rows = new TableRowCollection();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Reading this property creates the divider, so HasDivider becomes true even if no cells
        /// are ever added. Measure still ignores a divider with no cells.
        /// </summary>
        public ITableDivider Divider
        {
            get
            {
                if (_divider == null)
                {
                    _divider = new TableDivider(_report, this);
                }
                return _divider;
            }
        }

        /// <summary>
        /// Same lazy creation as Divider. A footer with no cells is skipped by Measure.
        /// </summary>
        public ITableFooter Footer
        {
            get
            {
                if (_footer == null)
                {
                    _footer = new TableFooter(_report, this);
                }
                return _footer;
            }
        }

        /// <summary>
        /// True only after Divider has been read at least once.
        /// </summary>
        internal bool HasDivider
        {
            get
            {
                return _divider != null;
            }
        }

        internal bool HasFooter
        {
            get
            {
                return _footer != null;
            }
        }

        internal bool HasHeader
        {
            get
            {
                return _header != null;
            }
        }

        /// <summary>
        /// Same lazy creation as Divider. A header with no cells is skipped by Measure.
        /// </summary>
        public ITableHeader Header
        {
            get
            {
                if (_header == null)
                {
                    _header = new TableHeader(_report, this);
                }
                return _header;
            }
        }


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

        /// <summary>
        /// Read-only here. The pattern is set only through ApplyPattern.
        /// </summary>
        public TablePattern Pattern
        {
            get
            {
                return _pattern;
            }
        }

        public TableRowCollection Rows
        {
            get
            {
                return _rows;
            }
        }

        public bool Stretch
        {
            get
            {
                return _stretch;
            }
            set
            {
                _stretch = value;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// The pattern's row settings are applied to the new row first. The row is then appended
        /// and linked back to this table as its parent.
        /// </summary>
        public ITableRow AddRow()
        {
            TableRow row = new TableRow(_report, this);

            // Apply pattern
            if (_pattern != null)
            {
                _pattern.Row.Apply(row);
            }

            _rows.Add(row);
            row.InitializeParent(this);
            return row;
        }

        /// <summary>
        /// Stores the pattern for later AddRow calls and applies it to the table at once. Passing
        /// null only clears the stored pattern.
        /// </summary>
        public void ApplyPattern(TablePattern pattern)
        {
            _pattern = pattern;
            if (_pattern != null)
            {
                _pattern.Apply(this);
            }
        }

        #endregion
        #endregion
        #region DecoratedTable

        #region Fields

        /// <summary>
        /// Set through InitializeParent, and stays null until then.
        /// </summary>
        object parent;

        #endregion

        #region Properties

        public object Parent
        {
            get
            {
                return parent;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rejects null. A later call replaces the earlier parent.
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

        #endregion
        #region Element

        #region Methods

        /// <summary>
        /// Fixed uses its value for both limits. Relative and Max use the scene width less margins
        /// as the upper limit and 0 as the lower one. Auto takes the largest minimum and the
        /// largest maximum among the header, footer, divider and every row. The result always
        /// includes the horizontal margins.
        /// </summary>
        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
            float minW = 0F;
            float maxW = 0F;
            // extraW starts as the horizontal margins and is added to both ends of the returned
            // bounds.
            float extraW = _margins != null ? _margins.Left + _margins.Right : 0F;
            switch (_width.Type)
            {
                case WidthType.Fixed:
                    minW = ((FixedWidth)_width).Value;
                    maxW = minW;
                    break;
                case WidthType.Relative:
                    RelativeWidth relative = (RelativeWidth)_width;
                    // Example: scene width 500, margins 10 and 10, value 50 gives maxW = 480 * 50
                    // / 100 = 240. The returned bounds are then 0 + 20 = 20 to 240 + 20 = 260,
                    // unless a constraint changes them.
                    maxW = composition.Scene.Width - extraW;
                    maxW *= relative.Value / 100;
                    if (relative.Constraint != null)
                    {
                        // The constraint is applied to the lower limit 0 as well, so it can raise
                        // the minimum above 0.
                        minW = relative.Constraint.Apply(minW);
                        maxW = relative.Constraint.Apply(maxW);
                    }
                    break;
                case WidthType.Max:
                    maxW = composition.Scene.Width - extraW;
                    break;
                case WidthType.Auto:
                    // Each part counts only if it exists and has cells, while every row always
                    // counts. The first part found sets both limits directly, since they start at
                    // 0.
                    Bounds b = null;
                    if (HasHeader && _header.Cells.Count > 0)
                    {
                        b = _header.GetBounds(composition, graphics);
                        minW = b.Min;
                        maxW = b.Max;
                    }
                    if (HasFooter && _footer.Cells.Count > 0)
                    {
                        b = _footer.GetBounds(composition, graphics);
                        if (minW < b.Min)
                        {
                            minW = b.Min;
                        }
                        if (maxW < b.Max)
                        {
                            maxW = b.Max;
                        }
                    }
                    if (HasDivider && _divider.Cells.Count > 0)
                    {
                        b = _divider.GetBounds(composition, graphics);
                        if (minW < b.Min)
                        {
                            minW = b.Min;
                        }
                        if (maxW < b.Max)
                        {
                            maxW = b.Max;
                        }
                    }
                    foreach (TableRow row in _rows)
                    {
                        b = row.GetBounds(composition, graphics);
                        if (minW < b.Min)
                        {
                            minW = b.Min;
                        }
                        if (maxW < b.Max)
                        {
                            maxW = b.Max;
                        }
                    }
                    // Paddings and half of each resolved side border's pen width widen the bounds
                    // only in the Auto case.
                    if (_paddings != null)
                    {
                        extraW += _paddings.Left + _paddings.Right;
                    }
                    if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
                    {
                        extraW += BordersResolved.Left.Pen.Width / 2F;
                    }
                    if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
                    {
                        extraW += BordersResolved.Right.Pen.Width / 2F;
                    }
                    break;
            }
            return new Bounds(minW + extraW, maxW + extraW);
        }

        /// <summary>
        /// Places the table, or its next piece, into composition and advances
        /// composition.ActiveHeight. Returns Ok when the table is done. Returns BreakBefore or
        /// ContentBreak with _state left at FreshBreak, so the caller can call again in a new area.
        /// Only Normal mode with Auto height splits rows across areas. Every other combination
        /// places all remaining rows in one piece.
        /// </summary>
        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            // The clipboard is the table's outer box, and current holds the body rows. The three
            // regions hold header, footer and divider, measured in fake compositions so their
            // heights can be reserved before rows are laid out.
            Composition projClipboard = null;
            Composition projCurrent = null;
            Composition projHeaderRegion = null;
            Composition projFooterRegion = null;
            Composition projDividerRegion = null;
            // Relative example: scene width 500, margins 10 and 10, value 50 gives width 480 * 50
            // / 100 = 240. Auto subtracts the margins from the fitted bounds because GetBounds
            // included them.
            float width = 0F;
            switch (_width.Type)
            {
                case WidthType.Fixed:
                    width = ((FixedWidth)_width).Value;
                    break;
                case WidthType.Relative:
                    RelativeWidth relativeWidth = (RelativeWidth)_width;
                    width = composition.Scene.Width;
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    width *= relativeWidth.Value / 100F;
                    if (relativeWidth.Constraint != null)
                    {
                        width = relativeWidth.Constraint.Apply(width);
                    }
                    break;
                case WidthType.Max:
                    width = composition.Scene.Width;
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    break;
                case WidthType.Auto:
                    width = GetBounds(composition, graphics).Fit(composition.Scene.Width);
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    break;
            }
            // A negative width, as when margins exceed the scene width, is clamped to 0.
            if (width < 0F)
            {
                width = 0F;
            }
            // Area.MaxHeight is kept only for Auto height in MasterFlush mode, where the table is
            // not limited by the residual height.
            float height = Area.MaxHeight;
            switch (_height.Type)
            {
                case HeightType.Fixed:
                    height = ((FixedHeight)_height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight relative = (RelativeHeight)_height;
                    // Example: residual height 300, margins 10 and 10, value 50 gives 280 * 50 /
                    // 100 = 140.
                    height = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }
                    height *= relative.Value / 100F;
                    if (relative.Constraint != null)
                    {
                        height = relative.Constraint.Apply(height);
                    }
                    break;
                case HeightType.Max:
                    height = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }
                    break;
                case HeightType.Auto:
                    if (mode != MeasureMode.MasterFlush)
                    {
                        height = composition.ResidualHeight;
                        if (_margins != null)
                        {
                            height -= _margins.Top + _margins.Bottom;
                        }
                    }
                    break;
            }
            if (height < 0F)
            {
                height = 0F;
            }
            // The loop runs until End. An early return leaves _state set, so the next call resumes
            // at that state.
            while (_state != MeasureState.End)
            {
                switch (_state)
                {
                    // Start and FreshBreak differ only in _freshBreak, which records whether this
                    // call follows a break returned by the previous call. In Flush mode with no
                    // residual height, the table ends without placing anything.
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0F)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                {
                                    _state = MeasureState.Create;
                                    break;
                                }
                        }
                        break;
                    case MeasureState.FreshBreak:
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0F)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                {
                                    _state = MeasureState.Create;
                                    break;
                                }
                        }
                        break;
                    case MeasureState.CheckOffset:
                        // Breaks before the table when the residual height cannot hold the
                        // vertical margins plus a non-Auto height. Example: residual 100, margins
                        // 10 and 10, fixed height 90 gives minH 110, so BreakBefore is returned.
                        // For Auto height only the margins are checked.
                        float minH = _margins != null ? _margins.Top + _margins.Bottom : 0F;
                        if (_height.Type != HeightType.Auto)
                        {
                            minH += height;
                        }
                        if (composition.ResidualHeight < minH)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        _state = MeasureState.Create;
                        break;
                    case MeasureState.Create:
                        // The clipboard starts at the scene origin. In normal flow it is shifted
                        // by the margins and placed below the current ActiveHeight. Inside a panel
                        // it uses the panel's attached Left and Top, and Angle as its rotation.
                        projClipboard = new Composition();
                        projClipboard.Parent = composition;
                        projClipboard.Left = composition.Scene.Left;
                        projClipboard.Top = composition.Scene.Top;
                        projClipboard.Width = width;
                        projClipboard.Height = height;
                        projClipboard.Borders = BordersResolved;
                        projClipboard.Margins = _margins;
                        projClipboard.Paddings = _paddings;
                        projClipboard.Background = _background;
                        if (_panel == null)
                        {
                            if (_margins != null)
                            {
                                projClipboard.Left += _margins.Left;
                                projClipboard.Top += composition.ActiveHeight + _margins.Top;
                            }
                            else
                            {
                                projClipboard.Top += composition.ActiveHeight;
                            }
                        }
                        else
                        {
                            PropertyCollection col = _panel.AttachedProperties[this];
                            projClipboard.Left += col.GetValue("Left", 0F);
                            projClipboard.Top += col.GetValue("Top", 0F);
                            projClipboard.RotationAngle = col.GetValue("Angle", 0F);
                        }
                        // The body and the regions are sized from the clipboard's scene, so that
                        // scene is reset only after the clipboard's geometry is set.
                        projClipboard.ResetScene();
                        projCurrent = new Composition();
                        projCurrent.Parent = projClipboard;
                        projCurrent.Left = projClipboard.Scene.Left;
                        projCurrent.Top = projClipboard.Scene.Top;
                        projCurrent.Width = projClipboard.Scene.Width;
                        projCurrent.Height = projClipboard.Scene.Height;

                        // Layout measures rows with breaking allowed. Flush places all remaining
                        // rows at once.
                        if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
                        {
                            _state = MeasureState.Layout;
                        }
                        else
                        {
                            _state = MeasureState.Flush;
                        }

                        // First: Measure header
                        if (HasHeader && _header.Cells.Count > 0)
                        {
                            // A non-repeating header is reserved only for the first body emitted
                            // since Reset, as tracked by _bodyCounter.
                            if (_header.Repeat || _bodyCounter == 0)
                            {
                                projHeaderRegion = new Composition();
                                projHeaderRegion.Parent = projClipboard;
                                projHeaderRegion.Fake = true;
                                projHeaderRegion.Left = projClipboard.Scene.Left;
                                projHeaderRegion.Top = projClipboard.Scene.Top;
                                projHeaderRegion.Width = projClipboard.Scene.Width;
                                projHeaderRegion.Height = projClipboard.Scene.Height;
                                projHeaderRegion.ResetScene();
                                // The header is reset and measured in MasterFlush mode into a fake
                                // region so its full height is known. That height plus its
                                // vertical margins is taken from the body.
                                _header.Reset();
                                _header.Measure(projHeaderRegion, graphics, MeasureMode.MasterFlush);
                                projHeaderRegion.Height = _header.ActiveHeight + _header.MarginsResolved.Top + _header.MarginsResolved.Bottom;
                                projCurrent.Height -= projHeaderRegion.Height;
                            }
                        }

                        // Second: Measure footer
                        if (HasFooter && _footer.Cells.Count > 0)
                        {
                            // A repeating footer is reserved in every piece. A non-repeating one
                            // is reserved here only in Flush, where all rows go into this piece;
                            // otherwise Layout reserves it when the last row is reached.
                            if (_footer.Repeat || _state == MeasureState.Flush)
                            {
                                projFooterRegion = new Composition();
                                projFooterRegion.Parent = projClipboard;
                                projFooterRegion.Fake = true;
                                projFooterRegion.Left = projClipboard.Scene.Left;
                                projFooterRegion.Top = projClipboard.Scene.Top;
                                projFooterRegion.Width = projClipboard.Scene.Width;
                                projFooterRegion.Height = projClipboard.Scene.Height;
                                projFooterRegion.ResetScene();
                                _footer.Reset();
                                _footer.Measure(projFooterRegion, graphics, MeasureMode.MasterFlush);
                                projFooterRegion.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;
                                projCurrent.Height -= projFooterRegion.Height;
                            }
                        }

                        // Third: Measure divider
                        if (HasDivider && _divider.Cells.Count > 0 && _state == MeasureState.Layout)
                        {
                            projDividerRegion = new Composition();
                            projDividerRegion.Parent = projClipboard;
                            projDividerRegion.Fake = true;
                            projDividerRegion.Left = projClipboard.Scene.Left;
                            projDividerRegion.Top = projClipboard.Scene.Top;
                            projDividerRegion.Width = projClipboard.Scene.Width;
                            projDividerRegion.Height = projClipboard.Scene.Height;
                            projDividerRegion.ResetScene();
                            _divider.Reset();
                            _divider.Measure(projDividerRegion, graphics, MeasureMode.MasterFlush);
                            projDividerRegion.Height = _divider.ActiveHeight + _divider.MarginsResolved.Top + _divider.MarginsResolved.Bottom;
                            projCurrent.Height -= projDividerRegion.Height;
                        }

                        // Resetting the body's scene applies the heights taken by the reserved
                        // regions.
                        projCurrent.ResetScene();
                        break;
                    case MeasureState.Layout:
                        // ok becoming true means the loop stopped with rows still to place in a
                        // later area. row ends as the last row that placed content in this piece.
                        bool ok = false;
                        TableRow row = null;
                        int r = _marker;
                        int count = _rows.Count;
                        // Outside a call that follows a break, any break resets every row measured
                        // so far and moves the whole piece to the next area. After a break, rows
                        // are placed until one does not fit.
                        if (_keepSolid)
                        {
                            while (!ok && r < count)
                            {
                                TableRow current = _rows[r];

                                // If this is the last row, we must verify if footer must be printed
                                if (r == count - 1)
                                {
                                    if (HasFooter && _footer.Cells.Count > 0 && !_footer.Repeat)
                                    {
                                        // The body's scene was already reset in Create, so the
                                        // footer height is subtracted from both the body and its
                                        // scene, each clamped at 0.
                                        projFooterRegion = new Composition();
                                        projFooterRegion.Parent = projClipboard;
                                        projFooterRegion.Fake = true;
                                        projFooterRegion.Left = projClipboard.Scene.Left;
                                        projFooterRegion.Top = projClipboard.Scene.Top;
                                        projFooterRegion.Width = projClipboard.Scene.Width;
                                        projFooterRegion.Height = projClipboard.Scene.Height;
                                        projFooterRegion.ResetScene();
                                        _footer.Reset();
                                        _footer.Measure(projFooterRegion, graphics, MeasureMode.MasterFlush);
                                        projFooterRegion.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;
                                        projCurrent.Height -= projFooterRegion.Height;
                                        projCurrent.Scene.Height -= projFooterRegion.Height;
                                        if (projCurrent.Height < 0F)
                                        {
                                            projCurrent.Height = 0F;
                                        }
                                        if (projCurrent.Scene.Height < 0F)
                                        {
                                            projCurrent.Scene.Height = 0F;
                                        }
                                    }
                                }

                                MeasureResult result = current.Measure(projCurrent, graphics, MeasureMode.Normal);
                                // A row that returns BreakBefore placed nothing, so it does not
                                // become the last placed row.
                                if (result != MeasureResult.BreakBefore)
                                {
                                    row = current;
                                }
                                switch (result)
                                {
                                    case MeasureResult.BreakBefore:
                                    case MeasureResult.ContentBreak:
                                        if (!_freshBreak)
                                        {
                                            // Reset measuring sequence
                                            for (int i = _marker; i <= r; i++)
                                            {
                                                current = _rows[i];
                                                current.Reset();
                                            }
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        else
                                        {
                                            // This is to avoid the infinite loop if no row is printed
                                            if (_marker == r && result == MeasureResult.BreakBefore)
                                            {
                                                _state = MeasureState.FreshBreak;
                                                return MeasureResult.BreakBefore;
                                            }
                                            else
                                            {
                                                // Rows before r, and any part of row r that fit,
                                                // stay in this piece. ok stops the loop with rows
                                                // still pending.
                                                ok = true;
                                            }
                                        }
                                        break;
                                    case MeasureResult.Ok:
                                        r++;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // originalFreshBreak is cleared once a row fits, so the handling for a
                            // piece that follows a break applies only to the first row measured.
                            bool originalFreshBreak = _freshBreak;
                            // Start index of the current run of KeepWithNext rows, or -1. Mark
                            // saves the body's state at that row so the run can be rolled back.
                            int firstIndexWithKeepWithNext = -1;
                            while (!ok && r < count)
                            {
                                TableRow current = _rows[r];

                                // If this is the last row, we must verify if footer must be printed
                                if (r == count - 1)
                                {
                                    if (HasFooter && _footer.Cells.Count > 0 && !_footer.Repeat)
                                    {
                                        projFooterRegion = new Composition();
                                        projFooterRegion.Parent = projClipboard;
                                        projFooterRegion.Fake = true;
                                        projFooterRegion.Left = projClipboard.Scene.Left;
                                        projFooterRegion.Top = projClipboard.Scene.Top;
                                        projFooterRegion.Width = projClipboard.Scene.Width;
                                        projFooterRegion.Height = projClipboard.Scene.Height;
                                        projFooterRegion.ResetScene();
                                        _footer.Reset();
                                        _footer.Measure(projFooterRegion, graphics, MeasureMode.MasterFlush);
                                        projFooterRegion.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;
                                        projCurrent.Height -= projFooterRegion.Height;
                                        projCurrent.Scene.Height -= projFooterRegion.Height;
                                        if (projCurrent.Height < 0F)
                                        {
                                            projCurrent.Height = 0F;
                                        }
                                        if (projCurrent.Scene.Height < 0F)
                                        {
                                            projCurrent.Scene.Height = 0F;
                                        }
                                    }
                                }
                                
                                // No run is started at the first row of a piece that follows a
                                // break, so such a run is split rather than moved again.
                                if (!originalFreshBreak && current.KeepWithNext && firstIndexWithKeepWithNext == -1)
                                {
                                    firstIndexWithKeepWithNext = r;
                                    projCurrent.Mark();
                                }

                                MeasureResult result = current.Measure(projCurrent, graphics, MeasureMode.Normal);
                                if (result != MeasureResult.BreakBefore)
                                {
                                    row = current;
                                }
                                if (result != MeasureResult.Ok)
                                {
                                    if (originalFreshBreak && result == MeasureResult.BreakBefore)
                                    {
                                        // A first row that cannot start even right after a break
                                        // is measured again in Flush mode and counted as placed.
                                        // If rows remain, ok makes the next call continue after
                                        // it.
                                        current.Measure(projCurrent, graphics, MeasureMode.Flush);
                                        firstIndexWithKeepWithNext = -1;
                                        r++;
                                        if (r < count)
                                        {
                                            ok = true;
                                        }
                                    }
                                    else
                                    {
                                        // This is to avoid the infinite loop if no row is printed
                                        if (_marker == r && result == MeasureResult.BreakBefore)
                                        {
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
                                        {
                                            // A run of KeepWithNext rows before the break moves to
                                            // the next piece when the breaking row also keeps with
                                            // next or placed nothing. The body is rolled back to
                                            // the Mark and the run's rows are reset. Example: rows
                                            // 3 and 4 keep with next and row 5 returns
                                            // BreakBefore; rows 3 to 5 are reset, r becomes 3, and
                                            // row becomes row 2.
                                            if (firstIndexWithKeepWithNext >= 0 && (current.KeepWithNext || result == MeasureResult.BreakBefore))
                                            {
                                                projCurrent.Rollback();
                                                for (int i = firstIndexWithKeepWithNext; i <= r; i++)
                                                {
                                                    current = _rows[i];
                                                    current.Reset();
                                                }
                                                r = firstIndexWithKeepWithNext;
                                                firstIndexWithKeepWithNext = -1;
                                                if (r > 0)
                                                {
                                                    row = _rows[r - 1];
                                                }
                                                else
                                                {
                                                    row = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other non-Ok result ends the run without a
                                            // rollback.
                                            firstIndexWithKeepWithNext = -1;
                                        }
                                        ok = true;
                                    }
                                }
                                else
                                {
                                    r++;
                                    // Once a row fits, later rows are no longer the first of a
                                    // piece that follows a break.
                                    originalFreshBreak = false;
                                }
                                // A row that does not keep with the next one ends any open run.
                                if (!current.KeepWithNext)
                                {
                                    firstIndexWithKeepWithNext = -1;
                                }
                            }
                        }
                        // When no row placed content, nothing is added to the composition, but
                        // _marker and the returned result are still updated below.
                        bool canPrint = projCurrent.Content.Count > 0;
                        if (canPrint)
                        {
                            // Print clipboard
                            composition.Content.Add(projClipboard);
                            // Counting emitted bodies lets a non-repeating header appear only in
                            // the first one.
                            _bodyCounter++;
                            
                            // Print header region
                            if (projHeaderRegion != null)
                            {
                                projClipboard.Content.Add(projHeaderRegion);
                                projHeaderRegion.Parent = projClipboard;
                                projHeaderRegion.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                                projClipboard.ActiveHeight += projHeaderRegion.Height;
                            }

                            // If fixed table, prepare current
                            projClipboard.Content.Add(projCurrent);
                            projCurrent.Parent = projClipboard;
                            // Without Stretch the body shrinks to the height its rows used. With
                            // Stretch, the last placed row is stretched into the remaining height.
                            if (!_stretch)
                            {
                                if (projCurrent.ResidualHeight > 0F)
                                {
                                    // assign closer style
                                    projCurrent.Height -= projCurrent.ResidualHeight;
                                }
                            }
                            else
                            {
                                // When the table ends in this piece, ok is false and the divider
                                // will not be printed. Its reserved height is therefore given back
                                // to the body before the last placed row is stretched.
                                if (row != null)
                                {
                                    // Stretch rows
                                    if (projDividerRegion != null && !ok)
                                    {
                                        // This will be true because there are room for the divider, but we also need to undo it
                                        projCurrent.Height += projDividerRegion.Height;
                                        projCurrent.Scene.Height += projDividerRegion.Height;
                                    }
                                    row.Stretch(projCurrent);
                                }
                            }
                            // Each part is placed at the clipboard's scene top plus its
                            // ActiveHeight, which then grows by that part's height. The order of
                            // these blocks sets the stacking order: header, body, divider and
                            // footer.
                            projCurrent.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                            projClipboard.ActiveHeight += projCurrent.Height;
                            // Fake scene is adjusted and used for overlead stretch
                            projCurrent.ResetScene();

                            // Print divider
                            if (HasDivider && _divider.Inner)
                            {
                                // An inner divider goes between the body and the footer; otherwise
                                // it is added after the footer below. In both places it is printed
                                // only when ok shows that rows continue in a later piece.
                                if (projDividerRegion != null)
                                {
                                    if (ok)
                                    {
                                        projClipboard.Content.Add(projDividerRegion);
                                        projDividerRegion.Parent = projClipboard;
                                        projDividerRegion.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                                        projClipboard.ActiveHeight += projDividerRegion.Height;
                                    }
                                }
                            }

                            // Print footer region
                            if (projFooterRegion != null)
                            {
                                // A repeating footer is printed in every piece. A non-repeating
                                // one is printed only in the piece where the table ends.
                                if ((HasFooter && _footer.Repeat) || !ok)
                                {
                                    projClipboard.Content.Add(projFooterRegion);
                                    projFooterRegion.Parent = projClipboard;
                                    projFooterRegion.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                                    projClipboard.ActiveHeight += projFooterRegion.Height;
                                }
                            }

                            if (!HasDivider || !_divider.Inner)
                            {
                                if (projDividerRegion != null)
                                {
                                    if (ok)
                                    {
                                        projClipboard.Content.Add(projDividerRegion);
                                        projDividerRegion.Parent = projClipboard;
                                        projDividerRegion.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                                        projClipboard.ActiveHeight += projDividerRegion.Height;
                                    }
                                }
                            }

                            // The clipboard shrinks to the stacked height of its parts.
                            if (projClipboard.ResidualHeight > 0F)
                            {
                                // assign closer style
                                projClipboard.Height -= projClipboard.ResidualHeight;
                            }

                            // According to current active height, reset cursor
                            if (_panel == null)
                            {
                                // In normal flow the cursor moves past the clipboard and both
                                // vertical margins. Inside a panel the cursor is left unchanged.
                                composition.ActiveHeight += projClipboard.Height;
                                if (_margins != null)
                                {
                                    composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                }
                            }
                        }
                        // _marker keeps the first row not yet placed, so the next call resumes
                        // there.
                        _marker = r;
                        if (ok)
                        {
                            _state = MeasureState.FreshBreak;
                            // ContentBreak with the FreshBreak state asks the caller for a new
                            // area in which to continue the table.
                            return MeasureResult.ContentBreak;
                        }          
                        _state = MeasureState.End;
                        break;
                    case MeasureState.Flush:
                        // All remaining rows are measured in MasterFlush mode into the body, so no
                        // row is split or left for a later call.
                        int index = _marker;
                        for (int rowCount = _rows.Count; index < rowCount; index++)
                        {
                            TableRow current = _rows[index];
                            current.Measure(projCurrent, graphics, MeasureMode.MasterFlush);
                        }

                        // Print clipboard
                        composition.Content.Add(projClipboard);
                        _bodyCounter++;

                        // Print header region
                        if (projHeaderRegion != null)
                        {
                            projClipboard.Content.Add(projHeaderRegion);
                            projHeaderRegion.Parent = projClipboard;
                            projHeaderRegion.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                            projClipboard.ActiveHeight += projHeaderRegion.Height;
                        }

                        // According to current active height, reset cursor in clipboard
                        if (_height.Type == HeightType.Auto)
                        {
                            // For Auto height the body shrinks to the height used by its rows.
                            if (projCurrent.ResidualHeight > 0F)
                            {
                                //assign closer style
                                projCurrent.Height -= projCurrent.ResidualHeight;
                            }
                        }
                        else
                        {
                            // For a non-Auto height, the body takes what is left of the clipboard
                            // after the header, minus the footer's reserved height.
                            if (projFooterRegion != null)
                            {
                                projCurrent.Height = projClipboard.ResidualHeight - projFooterRegion.Height;
                            }
                            else
                            {
                                projCurrent.Height = projClipboard.ResidualHeight;
                            }
                        }
                        
                        // A body with no height, as when header and footer take the whole fixed
                        // height, is left out.
                        if (projCurrent.Height > 0)
                        {
                            projClipboard.Content.Add(projCurrent);
                            projCurrent.Parent = projClipboard;
                            projCurrent.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                            projClipboard.ActiveHeight += projCurrent.Height;
                            projCurrent.ResetScene();
                        }

                        // Print footer region
                        if (projFooterRegion != null)
                        {
                            projClipboard.Content.Add(projFooterRegion);
                            projFooterRegion.Parent = projClipboard;
                            projFooterRegion.Top = projClipboard.Scene.Top + projClipboard.ActiveHeight;
                            projClipboard.ActiveHeight += projFooterRegion.Height;
                        }

                        // Last: According to current active height, reset cursor in clipboard
                        if (_height.Type == HeightType.Auto)
                        {
                            // Only an Auto-height clipboard shrinks. A fixed, relative or max
                            // height clipboard keeps its full height.
                            if (projClipboard.ResidualHeight > 0F)
                            {
                                // assign closer style
                                projClipboard.Height -= projClipboard.ResidualHeight;
                            }
                        }

                        // According to current active height, reset cursor
                        if (_panel == null)
                        {
                            composition.ActiveHeight += projClipboard.Height;
                            if (_margins != null)
                            {
                                composition.ActiveHeight += _margins.Top + _margins.Bottom;
                            }
                        }
                        // After the loop, index equals the row count, so every row counts as
                        // placed.
                        _marker = index;
                        _state = MeasureState.End;
                        break;
                }
            }
            return MeasureResult.Ok;
        }

        #endregion
        #endregion
        #region Visited

        #region Methods

        /// <summary>
        /// The visitor sees the table first, then the header, footer and divider if they were
        /// created, then each row in order, with Exit last.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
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
            foreach (TableRow row in _rows)
            {
                row.Process(visitor);
            }
            visitor.Exit(this);
        }

        /// <summary>
        /// Resets every row and clears the body count and row marker. The next Measure then starts
        /// at row 0 and treats its first body as the first, so a non-repeating header appears
        /// again.
        /// </summary>
        public override void Reset()
        {
            foreach (TableRow row in _rows)
            {
                row.Reset();
            }
            _bodyCounter = 0;
            _marker = 0;
            base.Reset();
        }

        #endregion
        #endregion

        public override ElementType Type
        {
            get
            {
                return ElementType.Table;
            }
        }

        /// <summary>
        /// Number of bodies emitted since Reset. Zero means the next body is the table's first.
        /// </summary>
        private int _bodyCounter;
        /// <summary>
        /// Index of the first row not yet placed by Measure.
        /// </summary>
        private int _marker;
    }
}
