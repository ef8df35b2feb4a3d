/*
 * Lays out one grid row inside a report composition. AdjustBounds takes a BoundsManager with one
 * entry per column and raises each column's minimum and maximum width to fit the row's cells under
 * their column width rules. Measure is a resumable state machine: each call continues from the
 * stored state, places cells column by column into the composition's scene, and returns Ok,
 * BreakBefore or ContentBreak so the caller can start new space and call again. A SpanManager,
 * when given, carries cells with a row span from one row to the next; without one, the row
 * stretches its own cells to a common height.
 */
#region Using

using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

#endregion

namespace Infragistics.Documents.Reports.Report.Grid
{
    #region Class GridRow

    /// <summary>
    /// A row of grid cells that is itself a report element: it owns its cells, takes column widths
    /// and margins from its grid, and keeps the height it measured for its caller.
    /// </summary>
    internal class GridRow : Element, IGridRow
    {
        #region Members

        /// <summary>
        /// Owning grid; its Columns supply the widths and margins for every cell placed, and its
        /// Pattern styles newly added cells.
        /// </summary>
        protected Grid _grid;
        /// <summary>
        /// Shared fallback that MarginsResolved returns when no margins were set, so reading
        /// margins during layout never allocates.
        /// </summary>
        private static VerticalMargins DefaultMargins = new VerticalMargins();
        /// <summary>
        /// Height rule; it is never null, because Measure switches on its Type without a check.
        /// </summary>
        protected Height _height;
        /// <summary>
        /// Cells in left-to-right order; a cell with ColSpan n covers n consecutive columns, so
        /// this list can be shorter than the column count.
        /// </summary>
        protected GridCellCollection _cells;
        /// <summary>
        /// When set, a content break on space that was not freshly started makes Layout undo the
        /// row and ask to move it whole.
        /// </summary>
        protected bool _keepSolid;
        protected bool _keepWithNext;
        /// <summary>
        /// Height from the last Measure pass that reached the height step; Reset sets it back to 0.
        /// </summary>
        protected float _activeHeight;
        private IGrid _parent;
        /// <summary>
        /// Null until Margins is read or set; see MarginsResolved.
        /// </summary>
        private VerticalMargins _margins;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with automatic height, so Measure sizes the row from its cells unless Height is
        /// changed.
        /// </summary>
        public GridRow(Report report, Grid grid)
            : base(report)
        {
            _grid = grid;
            _height = AutoHeight.Instance;
            _cells = new GridCellCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Meaningful only after Measure; it is 0 after Reset.
        /// </summary>
        public float ActiveHeight
        {
            get { return _activeHeight; }
        }

        public GridCellCollection Cells
        {
            get { return _cells; }
        }

        public Grid Grid
        {
            get { return _grid; }
        }

        public Height Height
        {
            get { return _height; }
            set
            {
                // Null is refused because Measure reads Type from this value unchecked.
                if (value == null)
                    throw new ArgumentNullException();

                _height = value;
            }
        }

        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        public bool KeepWithNext
        {
            get { return _keepWithNext; }
            set { _keepWithNext = value; }
        }

        /// <summary>
        /// Set only through InitializeParent, which refuses null.
        /// </summary>
        public IGrid Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Creates the margins on first read, so callers can change their values in place and have
        /// them kept.
        /// </summary>
        public VerticalMargins Margins
        {
            get
            {
                if (_margins == null)
                    _margins = new VerticalMargins();

                return _margins;
            }
            set { _margins = value; }
        }

        /// <summary>
        /// Read-only view for layout: unlike Margins, it does not store a new object when none was
        /// set.
        /// </summary>
        internal VerticalMargins MarginsResolved
        {
            get
            {
                if (_margins == null)
                    return DefaultMargins;

                return _margins;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a cell bound to this row, styles it from the grid pattern before storing it,
        /// appends it and returns it; cells fill the columns in the order they are added.
        /// </summary>
        public IGridCell AddCell()
        {
            GridCell cell = new GridCell(_report, this);

            ApplyPattern(cell);

            _cells.Add(cell);
            cell.InitializeParent(this);

            return cell;
        }

        /// <summary>
        /// Raises the per-column width limits in boundsManager to fit this row. Columns are walked
        /// left to right, and each step consumes either this row's next cell or, when the entry
        /// still carries a cell spanning down from an earlier row, that cell. Entry Min and Max
        /// only ever grow, so calling this for every row leaves each column with the widest needs
        /// of all rows.
        /// </summary>
        public void AdjustBounds(Composition composition, IGraphics graphics, BoundsManager boundsManager)
        {
            GridColumnCollection columns = _grid.Columns;
            int cellsCounter = 0;
            int cellsCount = _cells.Count;
            int colCounter = 0;
            int colCount = columns.Count;
            while (colCounter < colCount)
            {
                GridCell cell = null;
                GridColumn column = columns[colCounter];
                BoundsManager.Entry boundsEntry = boundsManager[colCounter];
                float adjMin;
                float adjMax;
                float adjContentWidth;

                int colSpan = 1;
                int skipCounter = 1;
                // A SkipCounter above zero means a cell from an earlier row still covers this
                // column, so no own cell is consumed; running out of own cells also falls back to
                // the carried cell.
                if (boundsEntry.SkipCounter <= 0 && cellsCounter < cellsCount)
                {
                    cell = _cells[cellsCounter];
                    colSpan = cell.ColSpan;

                    // The new cell's RowSpan is stored in the entry below, so later rows see the
                    // column as covered.
                    skipCounter = cell.RowSpan;
                    cellsCounter++;
                }
                else
                {
                    cell = boundsEntry.Cell;

                    // No own cell and nothing carried, so the remaining columns get nothing from
                    // this row.
                    if (cell == null)
                        return;

                    colSpan = cell.ColSpan;
                    skipCounter = boundsEntry.SkipCounter;
                }

                if (colSpan == 1)
                {
                    adjMin = 0;
                    adjMax = 0;
                    float adjMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;

                    switch (column.Width.Type)
                    {
                        case WidthType.Fixed:
                            // A fixed width is both the minimum and the maximum.
                            adjMin = ((FixedWidth)column.Width).Value;
                            adjMax = adjMin;
                            break;
                        case WidthType.Relative:
                            RelativeWidth relativeWidth = (RelativeWidth)column.Width;
                            // A relative width takes its share of the scene width less the
                            // column's horizontal margins and is then clamped by the optional
                            // constraint.
                            adjMax = composition.Scene.Width - adjMargins;
                            adjMax *= relativeWidth.Value / 100;
                            if (relativeWidth.Constraint != null)
                            {
                                adjMin = relativeWidth.Constraint.Apply(adjMin);
                                adjMax = relativeWidth.Constraint.Apply(adjMax);
                            }
                            break;
                        case WidthType.Max:
                            // Max allows up to the whole scene width less the margins, with no
                            // minimum.
                            adjMax = composition.Scene.Width - adjMargins;
                            break;
                        case WidthType.Auto:
                            // Auto asks the cell itself for the bounds of its content.
                            Bounds bounds = cell.GetBounds(composition, graphics);
                            adjMin = bounds.Min;
                            adjMax = bounds.Max;
                            break;
                    }

                    // Margins are added back, so the entry limits are outer widths.
                    adjMin += adjMargins;
                    adjMax += adjMargins;

                    boundsEntry.SkipCounter = skipCounter;
                    boundsEntry.Cell = cell;

                    // Only raise, never lower, so the widest row wins.
                    if (boundsEntry.Min < adjMin)
                        boundsEntry.Min = adjMin;

                    if (boundsEntry.Max < adjMax)
                        boundsEntry.Max = adjMax;

                    ++colCounter;
                }
                else
                {
                    // Spanned case: a first pass sums what the non-auto columns under the span
                    // already provide (adjMin) and counts the auto columns; the rest of the cell's
                    // maximum width is then split evenly over the auto columns.
                    adjMin = 0;
                    adjMax = 0;
                    float totalMargins = 0;
                    adjContentWidth = 0;
                    int autoCount = 0;
                    for (int i = colCounter, counter = 0; counter < colSpan && i < colCount; i++, counter++)
                    {

                        column = columns[i];
                        float adjMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;

                        switch (column.Width.Type)
                        {
                            case WidthType.Fixed:
                                adjMin += ((FixedWidth)column.Width).Value + adjMargins;
                                break;
                            case WidthType.Relative:
                                RelativeWidth relativeWidth = (RelativeWidth)column.Width;
                                // Example: scene width 500, margins 10, value 20 gives (500 - 10)
                                // * 20 / 100 = 98, and adding the margins gives 108 toward adjMin.
                                adjContentWidth = (composition.Scene.Width - adjMargins) * relativeWidth.Value / 100;
                                if (relativeWidth.Constraint != null)
                                    adjContentWidth = relativeWidth.Constraint.Apply(adjContentWidth);
                                adjMin += adjContentWidth + adjMargins;
                                break;
                            case WidthType.Max:
                                adjMin += composition.Scene.Width;
                                break;
                            case WidthType.Auto:
                                autoCount++;
                                // Auto columns count only the span's outer margins: the left one
                                // when the auto column comes first and the right one when it comes
                                // last.
                                if (counter == 0)
                                    totalMargins += column.MarginsResolved.Left;
                                if (counter == colSpan - 1)
                                    totalMargins += column.MarginsResolved.Right;
                                break;
                        }
                    }

                    if (autoCount > 0)
                    {
                        // Example: cell maximum 200, totalMargins 10, fixed columns summing to 80
                        // and two auto columns give (200 + 10 - 80) / 2 = 65 for each auto column.
                        // This line runs only when autoCount is above zero.
                        adjMax = (cell.GetBounds(composition, graphics).Max + totalMargins - adjMin) / autoCount;
                    }

                    // If the non-auto columns already cover the cell, the share comes out negative
                    // and is clamped to 0.
                    if (adjMax < 0)
                        adjMax = 0;

                    // The second pass consumes the spanned columns and writes each column's own
                    // limits; colCounter advances here, which moves the outer loop past the whole
                    // span.
                    for (int counter = 0; counter < colSpan && colCounter < colCount; colCounter++, counter++)
                    {
                        column = columns[colCounter];
                        boundsEntry = boundsManager[colCounter];
                        float relMin = 0;
                        float relMax = 0;

                        float adjMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;

                        switch (column.Width.Type)
                        {
                            case WidthType.Fixed:
                                relMin = ((FixedWidth)column.Width).Value;
                                relMax = relMin;
                                break;
                            case WidthType.Relative:
                                RelativeWidth relativeWidth = (RelativeWidth)column.Width;
                                relMax = composition.Scene.Width - adjMargins;
                                relMax *= relativeWidth.Value / 100;
                                if (relativeWidth.Constraint != null)
                                {
                                    relMin = relativeWidth.Constraint.Apply(relMin);
                                    relMax = relativeWidth.Constraint.Apply(relMax);
                                }
                                break;
                            case WidthType.Max:
                                relMax = composition.Scene.Width - adjMargins;
                                break;
                            case WidthType.Auto:
                                // Auto columns get the share computed above; margins are
                                // subtracted here and added back below, so the entry receives
                                // exactly adjMax.
                                relMax = adjMax - adjMargins;
                                break;
                        }

                        relMin += adjMargins;
                        relMax += adjMargins;

                        // Each spanned column's entry records the same cell and row count.
                        boundsEntry.SkipCounter = skipCounter;
                        boundsEntry.Cell = cell;

                        if (boundsEntry.Min < relMin)
                            boundsEntry.Min = relMin;

                        if (boundsEntry.Max < relMax)
                            boundsEntry.Max = relMax;
                    }
                }
            }
        }

        /// <summary>
        /// Records the containing grid; null is refused.
        /// </summary>
        public void InitializeParent(IGrid parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            _parent = parent;
        }

        /// <summary>
        /// Measures and places the row into composition. State is kept between calls: a BreakBefore
        /// or ContentBreak return leaves the state at FreshBreak, so the next call, made once the
        /// caller has started new space, runs with the fresh-break flag set. spanManager holds one
        /// entry per column for cells spanning rows; when it is null, the row's own cells are
        /// stretched to a common height.
        /// </summary>
        public MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode, SpanManager spanManager)
        {
            // Height for non-auto rows, taken from the height rule; Auto leaves it at 0.
            float fixedHeight = 0;

            switch (_height.Type)
            {
                case HeightType.Fixed:
                    fixedHeight = ((FixedHeight)_height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight relativeHeight = (RelativeHeight)_height;
                    // Relative and Max heights are based on the height still free in the
                    // composition, less the row's vertical margins.
                    fixedHeight = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;
                    fixedHeight *= relativeHeight.Value / 100;
                    if (relativeHeight.Constraint != null)
                        fixedHeight = relativeHeight.Constraint.Apply(fixedHeight);
                    break;
                case HeightType.Max:
                    fixedHeight = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;
                    break;
            }

            // Clamped at 0 when the margins exceed the free height.
            if (fixedHeight < 0)
                fixedHeight = 0;

            while (true)
            {
                switch (_state)
                {
                    case MeasureState.End:
                        // Next call starts at Start, so the offset check and the break flag are
                        // redone when the row is measured again.
                        _state = MeasureState.Start;

                        return MeasureResult.Ok;

                    // The flag is cleared on a normal start; the Flush modes skip the space check
                    // and place the row unconditionally.
                    case MeasureState.Start:
                        _freshBreak = false;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }

                        continue;

                    // Reached on the call after a break; it takes the same route as Start but
                    // records that the row now begins on new space.
                    case MeasureState.FreshBreak:
                        _freshBreak = true;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }

                        continue;

                    case MeasureState.CheckOffset:
                    {
                        // Example: margins 5 and 5, a fixed height of 40 and ResidualHeight 45
                        // give 45 < 50, so the row asks to be moved before placing anything. Auto
                        // rows only need room for their margins.
                        float adj = MarginsResolved.Top + MarginsResolved.Bottom;

                        if (_height.Type != HeightType.Auto)
                            adj += fixedHeight;

                        if (composition.ResidualHeight < adj)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }

                        _state = MeasureState.Create;
                        continue;
                    }

                    case MeasureState.Create:
                        // The scene saved here is restored before each return from Layout and
                        // Flush, so the cells' changes to the scene do not reach the caller.
                        composition.SaveScene();

                        // Задать сцену
                        composition.Scene.Top += composition.ActiveHeight + MarginsResolved.Top;

                        // The scene height is everything still free, less the row's vertical
                        // margins.
                        composition.Scene.Height = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;

                        // Only auto rows in Normal mode are laid out with breaking; fixed,
                        // relative and max rows, and both Flush modes, go straight to Flush.
                        if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
                            _state = MeasureState.Layout;
                        else
                            _state = MeasureState.Flush;

                        continue;

                    case MeasureState.Layout:
                    {
                        // Content count before this row, so everything the row adds can be removed
                        // if the row must move.
                        int startContentCount = composition.Content.Count;
                        bool stop = false;
                        bool contentBreak = false;
                        bool empty = true;

                        int cellsCounter = 0;
                        int cellsCount = _cells.Count;

                        GridColumnCollection columns = _grid.Columns;
                        int colCounter = 0;
                        int colCount = columns.Count;

                        // New span entries, one slot per column; they are copied into spanManager
                        // only if the row is kept.
                        SpanManager.Entry[] newSpans = new SpanManager.Entry[colCount];

                        while (!stop && colCounter < colCount)
                        {
                            GridColumn column = null;
                            GridCell cell = null;
                            SpanManager.Entry spanEntry = null;
                            Area area = null;

                            // Возобновление одной строки ячеек
                            if (spanManager != null)
                            {
                                // Поиск элемента SpanManager, соответствующего текущей колонке
                                spanEntry = spanManager[colCounter];
                            }

                            int colSpan = 1;
                            int rowSpan = 1;
                            bool reference = false;
                            bool spanned = false;
                            // The column is covered by a cell from an earlier row, or this row's
                            // cells are used up and the entry still names a cell.
                            if (spanEntry != null && (spanEntry.SkipCounter > 0 || cellsCounter >= cellsCount))
                            {
                                // Элемент SpanManager указывает, что в данную ячейку нужно
                                // вставить ссылку, либо вставлять ничего не нужно

                                cell = spanEntry.Cell;
                                // Nothing to place in this column or beyond, so the column walk
                                // stops.
                                if (cell == null)
                                    break;

                                colSpan = cell.ColSpan;
                                rowSpan = spanEntry.SkipCounter;

                                // A spanning cell that is not measured yet and has SkipCounter 1
                                // flags a content break, unless the span manager reports a fresh
                                // break.
                                if (!cell.Measured && !spanManager.FreshBreak && spanEntry.SkipCounter == 1)
                                    contentBreak = true;

                                // Уже измеренная ячейка или процесс на разных страницах - ссылка на textarea
                                if ((cell.Measured && !spanManager.FreshBreak) || spanManager.BreakAhead)
                                {
                                    // An already measured spanning cell, or any spanning cell
                                    // while BreakAhead is set, is not measured again; the area
                                    // stored in its entry is reused.
                                    reference = true;
                                    area = spanEntry.Area;
                                }

                                spanned = true;
                            }

                            if (!spanned)
                            {
                                // Нормальное измерение для новых ячеек
                                // Если спан менеджера равен null, то spanEntry тоже равен null - синхронизированы

                                if (cellsCounter >= cellsCount)
                                    break;

                                // Own cell: its RowSpan becomes the span count of the new entries.
                                cell = _cells[cellsCounter];
                                colSpan = cell.ColSpan;
                                rowSpan = cell.RowSpan;

                                cellsCounter++; // Увеличить счетчик ячеек
                            }

                            // Cleared so that the loop below creates a fresh entry for the first
                            // spanned column, which is the one that later receives the area.
                            spanEntry = null;
                            float activeWidth = 0;

                            // Width adds the inner margins between spanned columns but not the
                            // outer ones. Example: columns of 100 and 80, a right margin of 5 on
                            // the first and a left margin of 5 on the second give 100 + 5 + 80 + 5
                            // = 190.
                            for (int innerCounter = 0; innerCounter < colSpan && colCounter < colCount; colCounter++, innerCounter++)
                            {
                                column = columns[colCounter];
                                if (spanEntry == null)
                                {
                                    // Первый измеренный элемент - создать новый и добавить в массив SpanManager

                                    spanEntry = new SpanManager.Entry(rowSpan, cell, null);
                                    newSpans[colCounter] = spanEntry;
                                }
                                else
                                {
                                    newSpans[colCounter] = new SpanManager.Entry(rowSpan, cell, null);
                                }

                                if (innerCounter == 0)
                                {
                                    // Левая граница сцены
                                    composition.Scene.Left += column.MarginsResolved.Left;
                                }

                                // The column's ActiveWidth is read here, so column widths must
                                // already be resolved before Measure runs.
                                activeWidth += column.ActiveWidth;

                                if (innerCounter < colSpan - 1)
                                {
                                    // Отступы по горизонтали
                                    activeWidth += column.MarginsResolved.Right;
                                }
                                if (innerCounter > 0)
                                {
                                    // Отступы по горизонтали
                                    activeWidth += column.MarginsResolved.Left;
                                }
                            }

                            if (!reference)
                            {
                                // Unmeasured cells are measured at the computed width; measured
                                // ones get a placeholder area with their borders, paddings and
                                // background, so the column still draws.
                                if (!cell.Measured)
                                {
                                    // Измерение еще не проводилось
                                    cell.ActiveWidth = activeWidth;

                                    switch (cell.Measure(composition, graphics, MeasureMode.Normal))
                                    {
                                        // The cell does not fit, so the walk stops and the row is
                                        // undone below.
                                        case MeasureResult.BreakBefore:
                                            // Абзац не вмещается, но данная область не пуста

                                            stop = true; // Выйти из цикла Layout
                                            break;

                                        case MeasureResult.ContentBreak:
                                            // Часть контента перенеслась

                                            contentBreak = true;
                                            break;
                                    }

                                    if (!stop)
                                    {
                                        // Проверка пустоты возвращенной области

                                        area = composition.Content[composition.Content.Count - 1];
                                        if (!area.Empty)
                                        {
                                            empty = false; // Ненулевая область - область не пуста
                                        }
                                    }
                                }
                                else
                                {
                                    // Уже проводилось измерение - создать заглушку
                                    area = new Area();

                                    // Задать параметры заглушки
                                    area.Left = composition.Scene.Left;
                                    area.Top = composition.Scene.Top;
                                    area.Width = cell.ActiveWidth;
                                    area.Borders = cell.BordersResolved;
                                    area.Paddings = cell.Paddings;
                                    area.Background = cell.Background;

                                    // Добавить в контент 
                                    composition.Content.Add(area);
                                    area.Parent = composition;
                                }
                            }

                            // Проброс textarea в entry
                            if (spanEntry != null)
                            {
                                // Only the first entry of a span receives the area, which is the
                                // entry the height pass reads later.
                                spanEntry.Area = area;
                            }
                            // Смещение по x
                            composition.Scene.Left += cell.ActiveWidth + column.MarginsResolved.Right;
                        }

                        // KeepSolid: a content break on space that was not freshly started moves
                        // the whole row.
                        if (!_freshBreak && _keepSolid)
                        {
                            if (contentBreak)
                                stop = true;
                        }

                        // Nothing visible was placed and content is still pending, so the row is
                        // moved as well.
                        if (empty)
                        {
                            if (contentBreak)
                                stop = true;
                        }

                        // Undo: the cells are reset, their content removed and the scene restored.
                        // Before a fresh break this asks the caller to move the row; after one,
                        // the scene is set up again and the row is forced through Flush.
                        if (stop)
                        {
                            Reset();

                            composition.Content.RemoveRange(startContentCount, composition.Content.Count - startContentCount);

                            composition.RestoreScene();

                            if (!_freshBreak)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                            else
                            {
                                composition.SaveScene();
                                composition.Scene.Top += composition.ActiveHeight + MarginsResolved.Top;
                                composition.Scene.Height = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;
                                _state = MeasureState.Flush;
                            }
                        }
                        else
                        {
                            // Если область пуста, то рассчитывать ее размеры не нужно
                            if (empty)
                            {
                                // An empty row keeps no content, and the spans are not updated.
                                composition.Content.RemoveRange(startContentCount, composition.Content.Count - startContentCount);
                            }
                            else
                            {
                                // With a span manager, only the spans are handed back, and only
                                // the non-null slots, so columns the walk never reached keep their
                                // entries; cell heights are not set in this branch.
                                if (spanManager != null)
                                {
                                    // Однострочное измерение - передать массив обратно
                                    colCounter = 0;
                                    foreach (SpanManager.Entry entry in newSpans)
                                    {
                                        if (entry != null)
                                        {
                                            spanManager[colCounter] = entry;
                                        }

                                        colCounter++;
                                    }
                                }
                                else
                                {
                                    // Многострочное измерение

                                    float max = composition.Scene.Top;

                                    // Example: scene top 100 and area bottoms of 140 and 160 give
                                    // a max of 160; every area is stretched to end at 160, and the
                                    // row height is 60.
                                    foreach (SpanManager.Entry entry in newSpans)
                                    {
                                        if (entry != null && entry.Cell != null && entry.Area != null)
                                        {
                                            Area area = entry.Area;
                                            float adjMax = area.Top + area.Height;

                                            if (max < adjMax)
                                                max = adjMax;
                                        }
                                    }

                                    // Задать высоту ячеек
                                    foreach (SpanManager.Entry entry in newSpans)
                                    {
                                        if (entry != null && entry.Cell != null && entry.Area != null)
                                        {
                                            GridCell hCell = entry.Cell;
                                            Area area = entry.Area;

                                            area.Height = max - area.Top;

                                            // Composed cell areas are realigned after their height
                                            // changes.
                                            if (area is Composition)
                                            {
                                                area.ResetScene();

                                                Composition comp = (Composition)area;

                                                Composition.AlignHorizontal(comp, hCell.AlignmentResolved, Layout.Vertical);
                                                Composition.AlignVertical(comp, hCell.AlignmentResolved, Layout.Vertical);
                                            }
                                        }
                                    }

                                    _activeHeight = max - composition.Scene.Top;
                                }
                            }

                            composition.RestoreScene();

                            // Content break: the row stays placed, and the next call continues it
                            // as a fresh break.
                            if (contentBreak)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.ContentBreak;
                            }
                            else
                            {
                                _state = MeasureState.End;
                            }
                        }

                        continue;
                    }

                    case MeasureState.Flush:
                    {
                        // Flush places every cell without moving the row; outside MasterFlush,
                        // only a row that placed nothing visible can still ask to move.
                        int composedPartIndex = composition.Content.Count;
                        bool fresh = true;

                        // Tallest non-empty area of a single-row cell; spanning cells do not count
                        // toward it.
                        float rowHeight = 0;

                        int flushCellsCounter = 0;
                        int flushCellscount = _cells.Count;

                        GridColumnCollection flushColums = _grid.Columns;
                        int flushColCounter = 0;
                        int flushColCount = flushColums.Count;

                        SpanManager.Entry[] copySpans = new SpanManager.Entry[flushColCount];

                        while (flushColCounter < flushColCount)
                        {
                            GridColumn flushColumn = null;
                            GridCell flushCell = null;
                            SpanManager.Entry flushSpanEntry = null;
                            Area flushArea = null;

                            if (spanManager != null)
                            {
                                flushSpanEntry = spanManager[flushColCounter];
                            }

                            int flushColSpan = 1;
                            int flushRowSpan = 1;
                            bool flushReference = false;
                            bool flushSpanned = false;
                            if (flushSpanEntry != null && (flushSpanEntry.SkipCounter > 0 || flushCellsCounter >= flushCellscount))
                            {
                                flushCell = flushSpanEntry.Cell;
                                if (flushCell == null)
                                    break;

                                flushColSpan = flushCell.ColSpan;
                                flushRowSpan = flushSpanEntry.SkipCounter;
                                // In MasterFlush, spanning cells from earlier rows are never
                                // measured again, and their stored area is used.
                                if (mode == MeasureMode.MasterFlush || (flushCell.Measured && !spanManager.FreshBreak) || spanManager.BreakAhead)
                                {
                                    flushReference = true;
                                    flushArea = flushSpanEntry.Area;
                                }

                                flushSpanned = true;
                            }

                            if (!flushSpanned)
                            {
                                if (flushCellsCounter >= flushCellscount)
                                    break;

                                flushCell = _cells[flushCellsCounter];
                                flushColSpan = flushCell.ColSpan;
                                flushRowSpan = flushCell.RowSpan;

                                flushCellsCounter++;
                            }

                            flushSpanEntry = null;

                            float flushActiveWidth = 0;
                            for (int innerCounter = 0; innerCounter < flushColSpan && flushColCounter < flushColCount; flushColCounter++, innerCounter++)
                            {
                                flushColumn = flushColums[flushColCounter];
                                if (flushSpanEntry == null)
                                {
                                    flushSpanEntry = new SpanManager.Entry(flushRowSpan, flushCell, null);
                                    copySpans[flushColCounter] = flushSpanEntry;
                                }
                                else
                                {
                                    copySpans[flushColCounter] = new SpanManager.Entry(flushRowSpan, flushCell, null);
                                }

                                if (innerCounter == 0)
                                {
                                    // Левая граница сцены
                                    composition.Scene.Left += flushColumn.MarginsResolved.Left;
                                }

                                flushActiveWidth += flushColumn.ActiveWidth;

                                if (innerCounter < flushColSpan - 1)
                                {
                                    flushActiveWidth += flushColumn.MarginsResolved.Right;
                                }
                                if (innerCounter > 0)
                                {
                                    flushActiveWidth += flushColumn.MarginsResolved.Left;
                                }
                            }

                            if (!flushReference)
                            {
                                bool empty = true;
                                if (!flushCell.Measured)
                                {
                                    // Измерение еще не проводилось
                                    flushCell.ActiveWidth = flushActiveWidth;

                                    int contentCount = composition.Content.Count;

                                    // Single-row cells, and every cell in MasterFlush, are
                                    // measured in MasterFlush mode; a spanning cell in plain Flush
                                    // is measured in Normal mode.
                                    if (mode == MeasureMode.MasterFlush || flushCell.RowSpan == 1)
                                    {
                                        flushCell.Measure(composition, graphics, MeasureMode.MasterFlush);
                                    }
                                    else
                                    {
                                        flushCell.Measure(composition, graphics, MeasureMode.Normal);
                                    }

                                    int contentCountAfter = composition.Content.Count;

                                    // Only a cell that added content supplies an area; otherwise a
                                    // placeholder is made below.
                                    if (contentCount < contentCountAfter)
                                    {
                                        // Проверка пустоты возвращенной области
                                        flushArea = composition.Content[composition.Content.Count - 1];
                                        if (!flushArea.Empty)
                                        {
                                            if (flushCell.RowSpan == 1)
                                            {
                                                float adjHeight = flushArea.Height;
                                                if (rowHeight < adjHeight)
                                                    rowHeight = adjHeight;
                                            }

                                            fresh = false;
                                        }

                                        // Не создавать заглушку

                                        empty = false;
                                    }
                                }

                                // Placeholder for cells already measured or cells that added
                                // nothing, carrying the cell's borders, paddings and background.
                                if (empty)
                                {
                                    // Уже проводилось измерение или область была пуста
                                    // - создать заглушку
                                    flushArea = new Area();

                                    // Задать параметры заглушки
                                    flushArea.Left = composition.Scene.Left;
                                    flushArea.Top = composition.Scene.Top;
                                    flushArea.Width = flushCell.ActiveWidth;
                                    flushArea.Borders = flushCell.BordersResolved;
                                    flushArea.Paddings = flushCell.Paddings;
                                    flushArea.Background = flushCell.Background;

                                    // Добавить в контент 
                                    composition.Content.Add(flushArea);
                                    flushArea.Parent = composition;
                                }

                            }

                            if (flushSpanEntry != null)
                            {
                                flushSpanEntry.Area = flushArea;
                            }

                            composition.Scene.Left += flushCell.ActiveWidth + flushColumn.MarginsResolved.Right;
                        }

                        // Outside MasterFlush, a row with no visible area is undone, and before a
                        // fresh break it asks to be moved.
                        if (mode != MeasureMode.MasterFlush && fresh)
                        {
                            Reset();

                            composition.Content.RemoveRange(composedPartIndex, composition.Content.Count - composedPartIndex);

                            composition.RestoreScene();

                            if (!_freshBreak)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                        }
                        else
                        {
                            if (spanManager != null)
                            {
                                flushColCounter = 0;
                                foreach (SpanManager.Entry entry in copySpans)
                                {
                                    if (entry != null)
                                    {
                                        spanManager[flushColCounter] = entry;
                                    }

                                    flushColCounter++;
                                }
                            }

                            // Non-auto rows ignore the cell heights and use the height from the
                            // height rule.
                            if (_height.Type != HeightType.Auto)
                                rowHeight = fixedHeight;

                            float max = composition.Scene.Top + rowHeight;

                            // MasterFlush lets the areas of entries with SkipCounter 1 push the
                            // row bottom down; with a non-auto height, only spanning cells may do
                            // so.
                            if (mode == MeasureMode.MasterFlush)
                            {
                                foreach (SpanManager.Entry entry in copySpans)
                                {
                                    if (entry != null && entry.Cell != null && entry.Area != null)
                                    {
                                        if (_height.Type == HeightType.Auto || _height.Type != HeightType.Auto && entry.Cell.RowSpan > 1)
                                        {
                                            if (entry.SkipCounter == 1)
                                            {
                                                Area area = entry.Area;
                                                float adjMax = area.Top + area.Height;

                                                if (max < adjMax)
                                                    max = adjMax;
                                            }
                                        }
                                    }
                                }

                                // Многострочное измерение - переопределить rowHeight
                                rowHeight = max - composition.Scene.Top;
                            }

                            // Задать высоту ячеек
                            foreach (SpanManager.Entry entry in copySpans)
                            {
                                if (entry != null && entry.Cell != null && entry.Area != null)
                                {
                                    // Heights are set for single-row cells and, in MasterFlush,
                                    // also for entries with SkipCounter 1.
                                    if ((mode == MeasureMode.MasterFlush && entry.SkipCounter == 1) || entry.Cell.RowSpan == 1)
                                    {
                                        GridCell hCell = entry.Cell;
                                        Area area = entry.Area;

                                        area.Height = max - area.Top;

                                        if (area is Composition)
                                        {
                                            area.ResetScene();

                                            Composition comp = (Composition)area;

                                            Composition.AlignHorizontal(comp, hCell.AlignmentResolved, Layout.Vertical);
                                            Composition.AlignVertical(comp, hCell.AlignmentResolved, Layout.Vertical);
                                        }
                                    }
                                }
                            }

                            // Only MasterFlush advances the composition's used height, by the row
                            // height plus its vertical margins.
                            if (mode == MeasureMode.MasterFlush)
                                composition.ActiveHeight += rowHeight + MarginsResolved.Top + MarginsResolved.Bottom;

                            _activeHeight = rowHeight;

                            composition.RestoreScene();
                        }

                        // End returns Ok on the next turn of the loop and rearms Start.
                        _state = MeasureState.End;

                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Measures without a span manager, so the row stretches its own cells to one height.
        /// </summary>
        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            return Measure(composition, graphics, mode, null);
        }

        /// <summary>
        /// Visits the row, then each cell in order, then signals exit, so visitors see the cells
        /// nested inside the row.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (GridCell cell in _cells)
                cell.Process(visitor);

            visitor.Exit(this);
        }

        /// <summary>
        /// Clears each cell's measurement and the row height before the base reset.
        /// </summary>
        public override void Reset()
        {
            foreach (GridCell cell in _cells)
                cell.Reset();

            _activeHeight = 0;

            base.Reset();
        }

		#endregion

		#region Properties

		public override ElementType Type
		{
			get { return ElementType.GridRow; }
		}

		#endregion

		#region Methods

        /// <summary>
        /// Styles a new cell from the grid pattern's row cell when the grid has a pattern;
        /// subclasses draw on other parts of the pattern.
        /// </summary>
        protected virtual void ApplyPattern(IGridCell cell)
        {
            if (_grid.Pattern != null)
                _grid.Pattern.Row.Cell.Apply(cell);
        }

        #endregion
    }

    #endregion
}
