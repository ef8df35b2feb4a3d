/*
 * Lays out an ordered list of child report elements, framed by an optional header, footer and
 * divider, as a vertical stack that can be split across pages. The Add methods append children to
 * _content in display order. GetBounds reports the band's least and greatest width. Measure is a
 * resumable state machine that the caller invokes again after each break: a call either breaks
 * before placing anything or emits one band composition holding the next run of children,
 * returning ContentBreak while content remains and Ok once everything is placed. _marker,
 * _bodyCounter and the inherited _state carry progress between calls, and Reset clears the first
 * two and calls the base reset.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Band
{
    /// <summary>
    /// A container which collects other Site, Container, Table and other elements. Band contains header, footer, divider and body.
    /// </summary>
    internal class Band : DecoratedBlock, IBand
    {
        // this is where we store default alignment
        private static ContentAlignment DefaultAlignment = new ContentAlignment();

        // user property
        private ContentAlignment _alignment;

        // user properties
        private ElementCollection _content;

        // user properties
        private BandHeader _header;

        // user properties
        private BandFooter _footer;

        // user properties
        private BandDivider _divider;

        // user properties
        private bool _keepSolid;
        /// <summary>
        /// When true, the body keeps the full height reserved for it instead of being trimmed to
        /// its content. On the final chunk it also takes back the space that was reserved for a
        /// divider but not placed.
        /// </summary>
        private bool _stretch;

        // internal state
        private int _bodyCounter;

        // internal state
        private int _marker;

        // temporary property
        private object parent;

        /// <summary>
        /// Creates a new instance of the Band class.
        /// </summary>
        /// <param name="report"></param>
        public Band(Infragistics.Documents.Reports.Report.Report report)
            : base(report)
        {
            // Header, footer and divider always exist, even when empty, so GetBounds and Measure
            // can test their Content.Count directly. An empty part is simply skipped by those
            // tests and takes no space.
            this._content = new ElementCollection();
            this._header = new BandHeader(this._report);
            this._footer = new BandFooter(this._report);
            this._divider = new BandDivider(this._report);
        }

        /// <summary>
        /// Gets or sets alignment for this band.
        /// </summary>
        public ContentAlignment Alignment
        {
            get
            {
                // Created on first read so a caller can set members of the returned alignment
                // directly. After any read, _alignment is no longer null, and AlignmentResolved
                // then returns this instance.
                if (this._alignment == null)
                {
                    this._alignment = new ContentAlignment();
                }
                return this._alignment;
            }
            set
            {
                this._alignment = value;
            }
        }

        /// <summary>
        /// Layout reads this instead of Alignment, so an unset alignment falls back to the one
        /// static default that every band shares, and no per-band object is created just for
        /// measuring.
        /// </summary>
        internal ContentAlignment AlignmentResolved
        {
            get
            {
                if (this._alignment == null)
                {
                    return DefaultAlignment;
                }
                else
                {
                    return this._alignment;
                }
            }
        }

        /// <summary>
        /// Gets divider of this band.
        /// </summary>
        public IBandDivider Divider
        {
            get
            {
                return this._divider;
            }
        }

        /// <summary>
        /// Gets footer of this band.
        /// </summary>
        public IBandFooter Footer
        {
            get
            {
                return this._footer;
            }
        }

        /// <summary>
        /// Gets header of this band.
        /// </summary>
        public IBandHeader Header
        {
            get
            {
                return this._header;
            }
        }

        /// <summary>
        /// Gets or sets whether the content of this band should be split out in as few pages as possible.
        /// </summary>
        public bool KeepSolid
        {
            get
            {
                return this._keepSolid;
            }
            set
            {
                this._keepSolid = value;
            }
        }

        /// <summary>
        /// Gets object which contains this band.
        /// </summary>
        public object Parent
        {
            get
            {
                // Null until InitializeParent runs. AddBand sets it on the bands it creates, and
                // the other Add methods here do the same for most element kinds.
                return this.parent;
            }
        }

        /// <summary>
        /// Gets or sets whether or not this band should be vertically stretched when aligned inside other band.
        /// </summary>
        public bool Stretch
        {
            get
            {
                return this._stretch;
            }
            set
            {
                this._stretch = value;
            }
        }

        /// <summary>
        /// Adds a band to this band.
        /// </summary>
        /// <returns>Returns a new band.</returns>
        public IBand AddBand()
        {
            Band band = new Band(this._report);
            // Appending to _content fixes the vertical order. Layout and Flush measure children
            // strictly by index, and _marker is an index into this list, so every Add method here
            // only appends.
            this._content.Add(band);
            // The child is pointed back at this band after it is added. Gap, Rule, Stretcher,
            // Metafile, Dummy, PageBreak, Index, TOC and Condition elements added in this class do
            // not get this call.
            band.InitializeParent(this);
            return band;
        }

        /// <summary>
        /// Adds a canvas to this band.
        /// </summary>
        /// <returns>Returns a new canvas.</returns>
        public ICanvas AddCanvas()
        {
            Canvas canvas = new Canvas(this._report);
            this._content.Add(canvas);
            canvas.InitializeParent(this);
            return canvas;
        }

        /// <summary>
        /// Adds a chain to this band.
        /// </summary>
        /// <returns>Returns a new chain.</returns>
        public IChain AddChain()
        {
            Chain chain = new Chain(this._report);
            this._content.Add(chain);
            chain.InitializeParent(this);
            return chain;
        }

        /// <summary>
        /// Adds a condition to a container which belongs to this band.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="fit"></param>
        /// <returns></returns>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            // Null is rejected before the cast below, so a null container gives
            // ArgumentNullException rather than an invalid cast or a null reference.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The cast accepts only the concrete Container class. Any other IContainer
            // implementation makes it throw InvalidCastException before anything is added.
            Container containerNative = (Container)container;
            Condition condition = new Condition(this._report, containerNative, fit);
            // The condition is recorded twice: in the container's own Conditions list and in this
            // band's content. Being in the content, it is measured here in sequence with its
            // siblings.
            containerNative.Conditions.Add(condition);
            this._content.Add(condition);
            return condition;
        }

        /// <summary>
        /// Adds a container to this band.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IContainer AddContainer(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            Container container = new Container(this._report, name);
            this._content.Add(container);
            container.InitializeParent(this);
            return container;
        }

        /// <summary>
        /// Adds a dummy to this band.
        /// </summary>
        public void AddDummy()
        {
            this._content.Add(new Dummy(this._report));
        }

        /// <summary>
        /// Adds a flow to this band.
        /// </summary>
        /// <returns>Returns a new flow.</returns>
        public IFlow AddFlow()
        {
            Flow.Flow flow = new Flow.Flow(this._report);
            this._content.Add(flow);
            flow.InitializeParent(this);
            return flow;
        }

        /// <summary>
        /// Adds a gap to this band.
        /// </summary>
        /// <returns>Returns a new gap.</returns>
        public IGap AddGap()
        {
            Gap gap = new Gap(this._report);
            this._content.Add(gap);
            return gap;
        }

        /// <summary>
        /// Adds a grid to this band.
        /// </summary>
        /// <returns>Returns a new grid.</returns>
        public IGrid AddGrid()
        {
            Grid.Grid grid = new Grid.Grid(this._report);
            this._content.Add(grid);
            grid.InitializeParent(this);
            return grid;
        }

        /// <summary>
        /// Adds a group to this band.
        /// </summary>
        /// <returns>Returns a new group.</returns>
        public IGroup AddGroup()
        {
            Group group = new Group(this._report);
            this._content.Add(group);
            group.InitializeParent(this);
            return group;
        }

        /// <summary>
        /// Adds an image to this band.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public IImage AddImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            Image imageNative = new Image(this._report, image);
            this._content.Add(imageNative);
            imageNative.InitializeParent(this);
            return imageNative;
        }

        /// <summary>
        /// Adds an index to this band. The band must be in master report layout.
        /// </summary>
        /// <returns>Returns a new index.</returns>
        public Index.IIndex AddIndex()
        {
            Index.Index index = new Index.Index(this._report);
            // Only the first index of a report joins this band and becomes the report's index. On
            // later calls a new Index is still returned, but it is neither added to _content nor
            // registered, so this band never measures it.
            if (this._report.Index == null)
            {
                this._content.Add(index);
                this._report.Index = index;
            }
            return index;
        }

        /// <summary>
        /// Adds a list to this band.
        /// </summary>
        /// <returns>Returns a new list.</returns>
        public IList AddList()
        {
            List.List list = new List.List(this._report);
            this._content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        /// <summary>
        /// Adds a metafile to this band.
        /// </summary>
        /// <param name="metafile"></param>
        /// <returns></returns>
        public IMetafile AddMetafile(Graphics.Metafile metafile)
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }
            Metafile metafileNative = new Metafile(this._report, metafile);
            this._content.Add(metafileNative);
            return metafileNative;
        }

        /// <summary>
        /// Adds a quick image to this band.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public IQuickImage AddQuickImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            QuickImage quickImageNative = new QuickImage(this._report, image);
            this._content.Add(quickImageNative);
            quickImageNative.InitializeParent(this);
            return quickImageNative;
        }

        /// <summary>
        /// Adds a quick list to this band.
        /// </summary>
        /// <returns>Returns a new quick list.</returns>
        public IQuickList AddQuickList()
        {
            QuickList.QuickList quickList = new QuickList.QuickList(this._report);
            this._content.Add(quickList);
            quickList.InitializeParent(this);
            return quickList;
        }

        /// <summary>
        /// Adds a quick table to this band.
        /// </summary>
        /// <returns>Returns a new quick table.</returns>
        public IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable table = new QuickTable.QuickTable(this._report);
            this._content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        /// <summary>
        /// Adds a quick text to this band.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public IQuickText AddQuickText(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            QuickText.QuickText quickText = new QuickText.QuickText(this._report, text);
            this._content.Add(quickText);
            quickText.InitializeParent(this);
            return quickText;
        }

        /// <summary>
        /// Adds a page break to this band.
        /// </summary>
        public void AddPageBreak()
        {
            this._content.Add(new PageBreak(this._report));
        }

        /// <summary>
        /// Adds a rotator to this element.
        /// </summary>
        /// <returns>Returns a new rotator.</returns>
        public IRotator AddRotator()
        {
            Rotator rotator = new Rotator(this._report);
            this._content.Add(rotator);
            rotator.InitializeParent(this);
            return rotator;
        }

        /// <summary>
        /// Adds a rule to this band.
        /// </summary>
        /// <returns>Returns a new rule.</returns>
        public IRule AddRule()
        {
            Rule rule = new Rule(this._report);
            this._content.Add(rule);
            return rule;
        }

        /// <summary>
        /// Adds a site to this band.
        /// </summary>
        /// <returns>Returns a new site.</returns>
        public ISite AddSite()
        {
            Site site = new Site(this._report);
            this._content.Add(site);
            site.InitializeParent(this);
            return site;
        }

        /// <summary>
        /// Adds a stretcher to this band.
        /// </summary>
        /// <returns>Returns a new stretcher.</returns>
        public IStretcher AddStretcher()
        {
            Stretcher stretcher = new Stretcher(this._report);
            this._content.Add(stretcher);
            return stretcher;
        }

        /// <summary>
        /// Adds a table to this band.
        /// </summary>
        /// <returns>Returns a new table.</returns>
        public ITable AddTable()
        {
            Table.Table table = new Table.Table(this._report);
            this._content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        /// <summary>
        /// Adds a text to this band.
        /// </summary>
        /// <returns>Returns a new text.</returns>
        public IText AddText()
        {
            Text.Text text = new Text.Text(this._report);
            this._content.Add(text);
            text.InitializeParent(this);
            return text;
        }

        /// <summary>
        /// Adds a table of contents to this band.
        /// </summary>
        /// <returns>Returns a new table of contents.</returns>
        public ITOC AddTOC()
        {
            TOC.TOC toc = new TOC.TOC(this._report);
            // Same rule as AddIndex: only the first table of contents of the report is placed here
            // and registered. Later calls return a TOC that no band content holds.
            if (this._report.TOC == null)
            {
                this._content.Add(toc);
                this._report.TOC = toc;
            }
            return toc;
        }

        /// <summary>
        /// Adds a tree to this band.
        /// </summary>
        /// <returns>Returns a new tree.</returns>
        public ITree AddTree()
        {
            Tree.Tree tree = new Tree.Tree(this._report);
            this._content.Add(tree);
            tree.InitializeParent(this);
            return tree;
        }

        /// <summary>
        /// Provides band with object to identify.
        /// </summary>
        /// <param name="parent"></param>
        public void InitializeParent(object parent)
        {
            // A null parent is rejected, so once set, Parent stays non-null for the life of the
            // band.
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        /// <summary>
        /// Calculates minimal and maximal width of an array of children elements which belong to this element.
        /// </summary>
        /// <param name="composition"></param>
        /// <param name="graphics"></param>
        /// <returns></returns>
        public override Bounds GetBounds(Composition composition,
            Graphics.IGraphics graphics)
        {
            // min and max start at zero and collect the widths of the chosen case. maxMargins
            // starts as the left plus right margin and is added to both ends at return, so the
            // bounds cover the band's outer width.
            float min = 0;
            float max = 0;
            float maxMargins = (this._margins != null) ? this._margins.Left + this._margins.Right : 0;
            switch (this._width.Type)
            {
                case WidthType.Fixed:
                    // A fixed width is both the least and the greatest. With Value 200 and margins
                    // 10 and 10, the result is Bounds(220, 220).
                    min = ((FixedWidth)this._width).Value;
                    max = min;
                    break;
                case WidthType.Relative:
                    RelativeWidth relativeWidth =
                        (RelativeWidth)this._width;
                    // A relative width is a percent of the scene width after margins. With scene
                    // 500, margins 10 and 10 and Value 50, max is 480 times 0.5, which is 240.
                    // After the margins are added back the result is Bounds(20, 260), since min
                    // stays at zero unless the constraint moves it.
                    max = composition.Scene.Width
                        - maxMargins;
                    max *= relativeWidth.Value / 100;
                    if (relativeWidth.Constraint != null)
                    {
                        min = relativeWidth.Constraint.Apply(min);
                        max = relativeWidth.Constraint.Apply(max);
                    }
                    break;
                case WidthType.Max:
                    // Max width fills the scene after margins while min stays zero, so the result
                    // spans from the margins alone up to the full scene width.
                    max = composition.Scene.Width
                        - maxMargins;
                    break;
                case WidthType.Auto:
                    // header and footer
                    Bounds bounds = null;
                    Width widthOld;
                    Width widthAuto = AutoWidth.Instance;
                    // For auto width the band is as wide as its widest part. Each of header,
                    // footer and divider is measured with its Width swapped to AutoWidth, so its
                    // bounds come from its content rather than its own width setting. The old
                    // width is restored right after.
                    if (this._header.Content.Count > 0)
                    {
                        widthOld = this._header.Width;
                        this._header.Width = widthAuto;
                        bounds = this._header.GetBounds(composition, graphics);
                        if (min < bounds.Min)
                        {
                            min = bounds.Min;
                        }
                        if (max < bounds.Max)
                        {
                            max = bounds.Max;
                        }
                        this._header.Width = widthOld;
                    }
                    if (this._footer.Content.Count > 0)
                    {
                        widthOld = this._footer.Width;
                        this._footer.Width = widthAuto;
                        bounds = this._footer.GetBounds(composition, graphics);
                        if (min < bounds.Min)
                        {
                            min = bounds.Min;
                        }
                        if (max < bounds.Max)
                        {
                            max = bounds.Max;
                        }
                        this._footer.Width = widthOld;
                    }
                    // divider
                    if (this._divider.Content.Count > 0)
                    {
                        widthOld = this._divider.Width;
                        this._divider.Width = widthAuto;
                        bounds = this._divider.GetBounds(composition, graphics);
                        if (min < bounds.Min)
                        {
                            min = bounds.Min;
                        }
                        if (max < bounds.Max)
                        {
                            max = bounds.Max;
                        }
                        this._divider.Width = widthOld;
                    }
                    // elements
                    foreach (Element element in this._content)
                    {
                        // Children are measured with their own widths. The band keeps the largest
                        // min and the largest max among all parts. Each is compared independently,
                        // so the pair may come from two different parts.
                        bounds = element.GetBounds(composition, graphics);
                        if (min < bounds.Min)
                        {
                            min = bounds.Min;
                        }
                        if (max < bounds.Max)
                        {
                            max = bounds.Max;
                        }
                    }
                    // paddings
                    if (this._paddings != null)
                    {
                        // Paddings and borders are counted only in the auto case, and only half of
                        // each side's border pen width is added. With margins 10 and 10, paddings
                        // 5 and 5 and a 2-wide pen on both sides, 32 is added to both ends.
                        maxMargins += this._paddings.Left + this._paddings.Right;
                    }
                    // borders
                    if (BordersResolved.HasLeft &&
                        BordersResolved.Left.Pen != null)
                    {
                        maxMargins += BordersResolved.Left.Pen.Width / 2;
                    }
                    if (BordersResolved.HasRight &&
                        BordersResolved.Right.Pen != null)
                    {
                        maxMargins += BordersResolved.Right.Pen.Width / 2;
                    }
                    break;
            }
            return new Bounds(min + maxMargins, max + maxMargins);
        }

        /// <summary>
        /// Calculates size of band area and its elements according to the specific measure mode.
        /// </summary>
        /// <param name="composition"></param>
        /// <param name="graphics"></param>
        /// <param name="mode"></param>
        /// <returns>Returns measure result.</returns>
        public override MeasureResult Measure(Composition composition,
            Graphics.IGraphics graphics,
            MeasureMode mode)
        {
            // These compositions live only for one call. Start, FreshBreak and CheckOffset always
            // lead to Create before Layout or Flush within the same loop, so Layout and Flush
            // never see them null or left over from an earlier call.
            Composition compositionBand = null;
            Composition compositionBody = null;
            Composition compositionHeader = null;
            Composition compositionFooter = null;
            Composition compositionDivider = null;
            // width
            float width = 0;
            // This is the band's own width without margins, used for the band composition created
            // below.
            switch (this._width.Type)
            {
                case WidthType.Fixed:
                    width = ((FixedWidth)this._width).Value;
                    break;
                case WidthType.Relative:
                    RelativeWidth relativeWidth =
                        (RelativeWidth)this._width;
                    width = composition.Scene.Width;
                    if (this._margins != null)
                    {
                        width -= this._margins.Left + this._margins.Right;
                    }
                    width *= relativeWidth.Value / 100;
                    if (relativeWidth.Constraint != null)
                    {
                        width = relativeWidth.Constraint.Apply(width);
                    }
                    break;
                case WidthType.Max:
                    width = composition.Scene.Width;
                    if (this._margins != null)
                    {
                        width -= this._margins.Left + this._margins.Right;
                    }
                    break;
                case WidthType.Auto:
                    // GetBounds already includes the margins. After Bounds.Fit fits those bounds
                    // to the scene width, the margins are taken off again to get the inner width.
                    width = this.GetBounds(composition, graphics).Fit(composition.Scene.Width);
                    if (this._margins != null)
                    {
                        width -= this._margins.Left + this._margins.Right;
                    }
                    break;
            }
            // Margins wider than the scene would give a negative width, so the width is clamped to
            // zero.
            if (width < 0)
            {
                width = 0;
            }
            // height
            float height = Area.MaxHeight;
            switch (this._height.Type)
            {
                case HeightType.Fixed:
                    height = ((FixedHeight)this._height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight relativeHeight =
                        (RelativeHeight)this._height;
                    // Relative height is a percent of the parent's remaining height after the top
                    // and bottom margins. With residual 600, margins totalling 20 and Value 50,
                    // the height is 580 times 0.5, which is 290.
                    height = composition.ResidualHeight;
                    if (this._margins != null)
                    {
                        height -= this._margins.Top + this._margins.Bottom;
                    }
                    height *= relativeHeight.Value / 100;
                    if (relativeHeight.Constraint != null)
                    {
                        height = relativeHeight.Constraint.Apply(height);
                    }
                    break;
                case HeightType.Max:
                    height = composition.ResidualHeight;
                    if (this._margins != null)
                    {
                        height -= this._margins.Top + this._margins.Bottom;
                    }
                    break;
                case HeightType.Auto:
                    if (mode != MeasureMode.MasterFlush)
                    {
                        height = composition.ResidualHeight;
                        if (this._margins != null)
                        {
                            height -= this._margins.Top + this._margins.Bottom;
                        }
                    }
                    break;
            }
            // A residual height smaller than the margins gives a negative value, so the height is
            // clamped to zero.
            if (height < 0)
            {
                height = 0;
            }
            // measuring
            while (true)
            {
                // Each pass of the loop runs one state. A state that sets the next state and
                // breaks continues in the same call, and only End, BreakBefore or ContentBreak
                // leaves the method. For three children where the third returns a break: Start,
                // CheckOffset, Create and Layout place two and return ContentBreak. The next call
                // runs FreshBreak, CheckOffset, Create and Layout for the third, sets End and
                // returns Ok.
                switch (this._state)
                {
                    case MeasureState.End:
                        return MeasureResult.Ok;
                    case MeasureState.Start:
                        // _freshBreak records whether this measuring follows a break that the band
                        // itself returned. Layout uses it to force in an element that still cannot
                        // fit at the top of the new area.
                        this._freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                                // Flush places a band only when some height is left in the parent.
                                // With none left, it ends without emitting anything and the call
                                // returns Ok.
                                if (composition.ResidualHeight > 0)
                                {
                                    this._state = MeasureState.Create;
                                }
                                else
                                {
                                    this._state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                // we must create band in this case
                                this._state = MeasureState.Create;
                                break;
                        }
                        break;
                    case MeasureState.FreshBreak:
                        // Reached only on the call after this band returned BreakBefore or
                        // ContentBreak. Apart from setting _freshBreak, the routing is the same as
                        // in Start.
                        this._freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                {
                                    this._state = MeasureState.Create;
                                }
                                else
                                {
                                    this._state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                // we must create band in this case
                                this._state = MeasureState.Create;
                                break;
                        }
                        break;
                    case MeasureState.CheckOffset:
                        // The needed height is the vertical margins plus the band's computed
                        // height, unless height is auto. With margins 5 and 5, fixed height 100
                        // and 80 left, 110 exceeds 80, so the band asks for a break before itself
                        // without creating anything.
                        float offset = (this._margins != null) ? this._margins.Top + this._margins.Bottom : 0;
                        if (this._height.Type != HeightType.Auto)
                        {
                            offset += height;
                        }
                        if (composition.ResidualHeight < offset)
                        {
                            // create no area
                            this._state = MeasureState.FreshBreak;
                            // FreshBreak was set first, so the retry on the next call is marked as
                            // starting after this band's own break.
                            return MeasureResult.BreakBefore;
                        }
                        else
                        {
                            this._state = MeasureState.Create;
                        }
                        break;
                    case MeasureState.Create:
                        // create compositions
                        compositionBand = new Composition();
                        compositionBand.Parent = composition;
                        // The band starts at the parent scene's top-left corner. Without a panel
                        // it is pushed below what the parent already holds, which is its
                        // ActiveHeight, and inward by the left and top margins.
                        compositionBand.Left = composition.Scene.Left;
                        compositionBand.Top = composition.Scene.Top;
                        compositionBand.Width = width;
                        compositionBand.Height = height;
                        compositionBand.Borders = this.BordersResolved;
                        compositionBand.Margins = this._margins;
                        compositionBand.Paddings = this._paddings;
                        compositionBand.Background = this._background;
                        if (this._panel == null)
                        {
                            if (this._margins != null)
                            {
                                compositionBand.Left += this._margins.Left;
                                compositionBand.Top += composition.ActiveHeight
                                    + this._margins.Top;
                            }
                            else
                            {
                                compositionBand.Top += composition.ActiveHeight;
                            }
                        }
                        else
                        {
                            // Inside a panel, the position and rotation come from the panel's
                            // attached Left, Top and Angle values instead. ActiveHeight is not
                            // used, so panel children do not stack below each other.
                            PropertyCollection properties = this._panel
                                .AttachedProperties[this];
                            compositionBand.Left += properties
                                .GetValue("Left", 0f);
                            compositionBand.Top += properties
                                .GetValue("Top", 0f);
                            compositionBand.RotationAngle = properties
                                .GetValue("Angle", 0f);
                        }
                        // ResetScene recomputes the band's scene from the values set above. It
                        // must run after them and before any Scene is read below.
                        compositionBand.ResetScene();
                        // The next state is chosen here, before the footer test below that reads
                        // it. Only a Normal measure of an auto-height band may split content
                        // across calls (Layout). Every other case places all remaining content at
                        // once (Flush).
                        if (mode == MeasureMode.Normal &&
                            this._height.Type == HeightType.Auto)
                        {
                            this._state = MeasureState.Layout;
                        }
                        else
                        {
                            this._state = MeasureState.Flush;
                        }
                        // The body starts with the band's whole scene. It then loses the height of
                        // each header, footer or divider reserved below.
                        compositionBody = new Composition();
                        compositionBody.Parent = compositionBand;
                        compositionBody.Left = compositionBand.Scene.Left;
                        compositionBody.Top = compositionBand.Scene.Top;
                        compositionBody.Width = compositionBand.Scene.Width;
                        compositionBody.Height = compositionBand.Scene.Height;
                        if (this._header.Content.Count > 0)
                        {
                            // A non-repeating header appears only in the first emitted band
                            // composition, because _bodyCounter counts emitted compositions and
                            // Reset sets it back to zero.
                            if (this._header.Repeat || this._bodyCounter == 0)
                            {
                                compositionHeader = new Composition();
                                compositionHeader.Parent = compositionBand;
                                compositionHeader.Fake = true;
                                compositionHeader.Left = compositionBand.Scene.Left;
                                compositionHeader.Top = compositionBand.Scene.Top;
                                compositionHeader.Width = compositionBand.Scene.Width;
                                compositionHeader.Height = compositionBand.Scene.Height;
                                compositionHeader.ResetScene();
                                this._header.Reset();
                                // Each part is laid out whole with MasterFlush in its own
                                // composition marked Fake. It is attached to the band only later,
                                // once the chunk is known to be emitted.
                                this._header.Measure(compositionHeader, graphics,
                                    MeasureMode.MasterFlush);
                                // The part is trimmed to the height it used. With scene height 500
                                // and a header using 40, the residual is 460, so the header height
                                // becomes 40 and the body drops from 500 to 460.
                                if (compositionHeader.ResidualHeight > 0)
                                {
                                    compositionHeader.Height -= compositionHeader.ResidualHeight;
                                }
                                compositionBody.Height -= compositionHeader.Height;
                            }
                        }
                        if (this._footer.Content.Count > 0)
                        {
                            // At this point a repeating footer is always reserved, and any footer
                            // is reserved in Flush. In Layout, a non-repeating footer is reserved
                            // only once the last child is reached, inside the Layout loop.
                            if (this._footer.Repeat || this._state == MeasureState.Flush)
                            {
                                compositionFooter = new Composition();
                                compositionFooter.Parent = compositionBand;
                                compositionFooter.Fake = true;
                                compositionFooter.Left = compositionBand.Scene.Left;
                                compositionFooter.Top = compositionBand.Scene.Top;
                                compositionFooter.Width = compositionBand.Scene.Width;
                                compositionFooter.Height = compositionBand.Scene.Height;
                                compositionFooter.ResetScene();
                                this._footer.Reset();
                                this._footer.Measure(compositionFooter, graphics,
                                    MeasureMode.MasterFlush);
                                if (compositionFooter.ResidualHeight > 0)
                                {
                                    compositionFooter.Height -= compositionFooter.ResidualHeight;
                                }
                                compositionBody.Height -= compositionFooter.Height;
                            }
                        }
                        // A divider is reserved only for Layout. Its space is held before it is
                        // known whether more chunks follow, and Layout places it only when they
                        // do.
                        if (this._divider.Content.Count > 0 &&
                            this._state == MeasureState.Layout)
                        {
                            compositionDivider = new Composition();
                            compositionDivider.Parent = compositionBand;
                            compositionDivider.Fake = true;
                            compositionDivider.Left = compositionBand.Scene.Left;
                            compositionDivider.Top = compositionBand.Scene.Top;
                            compositionDivider.Width = compositionBand.Scene.Width;
                            compositionDivider.Height = compositionBand.Scene.Height;
                            compositionDivider.ResetScene();
                            this._divider.Reset();
                            this._divider.Measure(compositionDivider, graphics,
                                MeasureMode.MasterFlush);
                            if (compositionDivider.ResidualHeight > 0)
                            {
                                compositionDivider.Height -= compositionDivider.ResidualHeight;
                            }
                            compositionBody.Height -= compositionDivider.Height;
                        }
                        // The body's scene is rebuilt after all reservations, so its children are
                        // measured against the reduced height.
                        compositionBody.ResetScene();
                        break;
                    case MeasureState.Layout:
                        bool enough = false;
                        // Layout resumes at _marker, the first child not yet fully placed by
                        // earlier calls. enough becomes true when this chunk must stop with
                        // content still left. footerApplied tracks whether the final footer
                        // belongs to this chunk.
                        int indexRead = this._marker;
                        int count = this._content.Count;
                        bool footerApplied = false;
                        // KeepSolid keeps a run together. If a child breaks before the run fits,
                        // every child of the run is reset and the whole run moves to the next
                        // area, unless the band is already on a fresh one.
                        if (this._keepSolid)
                        {
                            while (!enough && indexRead < count)
                            {
                                Element element = this._content[indexRead];
                                // handle
                                if (indexRead == count - 1 &&
                                    this._footer.Content.Count > 0 &&
                                    !this._footer.Repeat)
                                {
                                    // Before the last child, a non-repeating footer is measured
                                    // and its height is taken from both the body and its scene,
                                    // each clamped at zero. The last child is then measured in the
                                    // space left above the footer.
                                    compositionFooter = new Composition();
                                    compositionFooter.Parent = compositionBand;
                                    compositionFooter.Fake = true;
                                    compositionFooter.Left = compositionBand.Scene.Left;
                                    compositionFooter.Top = compositionBand.Scene.Top;
                                    compositionFooter.Width = compositionBand.Scene.Width;
                                    compositionFooter.Height = compositionBand.Scene.Height;
                                    compositionFooter.ResetScene();
                                    this._footer.Reset();
                                    this._footer.Measure(compositionFooter, graphics,
                                        MeasureMode.MasterFlush);
                                    if (compositionFooter.ResidualHeight > 0)
                                    {
                                        compositionFooter.Height -= compositionFooter.ResidualHeight;
                                    }
                                    compositionBody.Height -= compositionFooter.Height;
                                    compositionBody.Scene.Height -= compositionFooter.Height;
                                    if (compositionBody.Height < 0)
                                    {
                                        compositionBody.Height = 0;
                                    }
                                    if (compositionBody.Scene.Height < 0)
                                    {
                                        compositionBody.Scene.Height = 0;
                                    }
                                }
                                MeasureResult result =
                                    element.Measure(compositionBody, graphics, MeasureMode.Normal);
                                if (result == MeasureResult.BreakBefore ||
                                    result == MeasureResult.ContentBreak)
                                {
                                    if (!this._freshBreak)
                                    {
                                        // Every child measured in this run, from _marker to the
                                        // one that broke, is reset. Nothing has been added to the
                                        // parent yet, so the next call measures the whole run
                                        // again from _marker.
                                        for (int indexReset = this._marker; indexReset <= indexRead; indexReset++)
                                        {
                                            element = this._content[indexReset];
                                            element.Reset();
                                        }
                                        this._state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                    else
                                    {
                                        // Already on a fresh page and the very first element still
                                        // breaks before itself: it is flushed here, as in the other
                                        // path, and the rest continues on the next page instead of
                                        // being flushed with it past the page end.
                                        if (this._marker == indexRead && result == MeasureResult.BreakBefore)
                                        {
                                            element.Measure(compositionBody, graphics, MeasureMode.Flush);
                                            indexRead++;
                                            if (indexRead < count)
                                            {
                                                enough = true;
                                            }
                                        }
                                        else
                                        {
                                            // A later child, or a content break of the first, ends
                                            // the chunk here. What fitted so far is emitted, and
                                            // because indexRead is not advanced, the breaking
                                            // child is measured again on the next call.
                                            enough = true;
                                        }
                                    }
                                }
                                else if (result == MeasureResult.Ok ||
                                    result == MeasureResult.PageBreak)
                                {
                                    // In this branch a PageBreak result advances like Ok and does
                                    // not end the chunk.
                                    indexRead++;
                                }
                            }
                        }
                        else
                        {
                            // breakFresh starts as _freshBreak and is cleared by the first child
                            // that fits. Only a child at the very top of an area reached after the
                            // band's own break is forced in with Flush.
                            bool breakFresh = this._freshBreak;
                            while (!enough && indexRead < count)
                            {
                                Element element = this._content[indexRead];
                                // Both body heights are saved before the footer reservation below,
                                // so it can be undone if the last child does not finish in this
                                // chunk.
                                float actualCompositionHeight = compositionBody.Height;
                                float actualCompositionBodyHeight = compositionBody.Scene.Height;
                                bool appliedFooterHere = false;
                                // handle
                                if (indexRead == count - 1 &&
                                    this._footer.Content.Count > 0 &&
                                    !this._footer.Repeat)
                                {
                                    // The footer reservation is the same as in the KeepSolid
                                    // branch. Here it is also flagged, so it can be taken back if
                                    // the last child does not finish.
                                    appliedFooterHere = true;
                                    footerApplied = true;
                                    compositionFooter = new Composition();
                                    compositionFooter.Parent = compositionBand;
                                    compositionFooter.Fake = true;
                                    compositionFooter.Left = compositionBand.Scene.Left;
                                    compositionFooter.Top = compositionBand.Scene.Top;
                                    compositionFooter.Width = compositionBand.Scene.Width;
                                    compositionFooter.Height = compositionBand.Scene.Height;
                                    compositionFooter.ResetScene();
                                    this._footer.Reset();
                                    this._footer.Measure(compositionFooter, graphics,
                                        MeasureMode.MasterFlush);
                                    if (compositionFooter.ResidualHeight > 0)
                                    {
                                        compositionFooter.Height -= compositionFooter.ResidualHeight;
                                    }
                                    compositionBody.Height -= compositionFooter.Height;
                                    compositionBody.Scene.Height -= compositionFooter.Height;
                                    if (compositionBody.Height < 0)
                                    {
                                        compositionBody.Height = 0;
                                    }
                                    if (compositionBody.Scene.Height < 0)
                                    {
                                        compositionBody.Scene.Height = 0;
                                    }
                                }
                                MeasureResult result =
                                    element.Measure(compositionBody, graphics, MeasureMode.Normal);
                                if (result != MeasureResult.Ok)
                                {
                                    if (breakFresh &&
                                        result == MeasureResult.BreakBefore)
                                    {
                                        // A child that will not fit even at the top of a fresh
                                        // area is flushed in anyway and counted as placed. If
                                        // others remain, the chunk ends so they go to the next
                                        // area.
                                        element.Measure(compositionBody, graphics, MeasureMode.Flush);
                                        indexRead++;
                                        if (indexRead < count)
                                        {
                                            enough = true;
                                        }
                                    }
                                    else
                                    {
                                        // If the first child of this chunk breaks before itself
                                        // and the area is not fresh, the band itself breaks
                                        // before. It emits nothing and retries from FreshBreak on
                                        // the next call.
                                        if (this._marker == indexRead && result == MeasureResult.BreakBefore)
                                        {
                                            this._state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        if (result == MeasureResult.PageBreak)
                                        {
                                            // A page break child is consumed here, so the next
                                            // chunk starts after it.
                                            indexRead++;
                                        }
                                        // do not apply footer here
                                        if (appliedFooterHere)
                                        {
                                            // The last child did not finish, so the footer space
                                            // is given back to the body and the child is measured
                                            // again without it. footerApplied is cleared so the
                                            // footer waits for the chunk that places the end of
                                            // that child.
                                            compositionBody.Height = actualCompositionHeight;
                                            compositionBody.Scene.Height = actualCompositionBodyHeight;
                                            element.Measure(compositionBody, graphics, MeasureMode.Normal);
                                            footerApplied = false;
                                        }
                                        enough = true;
                                    }
                                }
                                else
                                {
                                    // The next child gets no forced flush, because this chunk now
                                    // holds content.
                                    indexRead++;
                                    breakFresh = false;
                                }
                            }
                        }
                        // stupid is true when the body received nothing. Such a chunk is not
                        // emitted, so it takes no header and does not count in _bodyCounter,
                        // unless the final footer was reserved for it.
                        bool stupid = compositionBody.Content.Count == 0;
                        if (footerApplied)
                        {
                            stupid = false;
                        }
                        if (!stupid)
                        {
                            // From here the parts are stacked in the order header, body, inner
                            // divider, footer, outer divider. Each part goes at the band scene's
                            // top plus ActiveHeight, which then grows by the part's height.
                            composition.Content.Add(compositionBand);
                            this._bodyCounter++;
                        }
                        if (!stupid && compositionHeader != null)
                        {
                            compositionBand.Content.Add(compositionHeader);
                            compositionHeader.Parent = compositionBand;
                            compositionHeader.Top = compositionBand.Scene.Top + compositionBand.ActiveHeight;
                            compositionBand.ActiveHeight += compositionHeader.Height;
                        }
                        if (!stupid)
                        {
                            compositionBand.Content.Add(compositionBody);
                            compositionBody.Parent = compositionBand;
                            // Without Stretch the body shrinks to its content. With Stretch it
                            // keeps its reserved height, and on the final chunk, where enough is
                            // false, it also takes back the divider space that is not placed
                            // there.
                            if (!this._stretch)
                            {
                                if (compositionBody.ResidualHeight > 0)
                                {
                                    compositionBody.Height -= compositionBody.ResidualHeight;
                                }
                            }
                            else if (compositionDivider != null && !enough)
                            {
                                compositionBody.Height += compositionDivider.Height;
                            }
                            compositionBody.Top = compositionBand.Scene.Top + compositionBand.ActiveHeight;
                            compositionBand.ActiveHeight += compositionBody.Height;
                            compositionBody.ResetScene();
                            // Alignment applies to the body's contents only, and runs after the
                            // body has its final top and height.
                            Composition.AlignHorizontal(compositionBody,
                                    this.AlignmentResolved,
                                    Layout.Vertical);
                            Composition.AlignVertical(compositionBody,
                                    this.AlignmentResolved,
                                    Layout.Vertical);
                        }
                        // An inner divider sits above the footer and an outer one below it. Either
                        // is placed only when enough is true, which means more content follows in
                        // another chunk.
                        if (!stupid && this._divider.Inner &&
                            compositionDivider != null)
                        {
                            if (enough)
                            {
                                compositionBand.Content.Add(compositionDivider);
                                compositionDivider.Parent = compositionBand;
                                compositionDivider.Top = compositionBand.Scene.Top + compositionBand.ActiveHeight;
                                compositionBand.ActiveHeight += compositionDivider.Height;
                            }
                        }
                        if (!stupid && compositionFooter != null)
                        {
                            // A repeating footer goes in every chunk. A non-repeating one goes
                            // only in the final chunk, where enough is false.
                            if (this._footer.Repeat || !enough)
                            {
                                compositionBand.Content.Add(compositionFooter);
                                compositionFooter.Parent = compositionBand;
                                compositionFooter.Top = compositionBand.Scene.Top + compositionBand.ActiveHeight;
                                compositionBand.ActiveHeight += compositionFooter.Height;
                            }
                        }
                        if (!stupid && !this._divider.Inner &&
                            compositionDivider != null)
                        {
                            if (enough)
                            {
                                compositionBand.Content.Add(compositionDivider);
                                compositionDivider.Parent = compositionBand;
                                compositionDivider.Top = compositionBand.Scene.Top + compositionBand.ActiveHeight;
                                compositionBand.ActiveHeight += compositionDivider.Height;
                            }
                        }
                        // Unused height is cut from the band, so it ends just below its last part.
                        if (!stupid && compositionBand.ResidualHeight > 0)
                        {
                            compositionBand.Height -= compositionBand.ResidualHeight;
                        }
                        if (!stupid && this._panel == null)
                        {
                            // Without a panel, the parent advances past this band and its vertical
                            // margins, so the next sibling starts below it. With a panel, the
                            // parent's ActiveHeight is left unchanged.
                            composition.ActiveHeight += compositionBand.Height;
                            if (this._margins != null)
                            {
                                composition.ActiveHeight +=
                                    this._margins.Top + this._margins.Bottom;
                            }
                        }
                        // _marker is saved even for an empty chunk. A child flushed in or a page
                        // break consumed above is therefore not measured again.
                        this._marker = indexRead;
                        if (enough)
                        {
                            // More content remains, so the band reports a content break and
                            // resumes on the next call from FreshBreak at _marker.
                            this._state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        else
                        {
                            // Everything is placed. The loop's next pass returns Ok, as does every
                            // later call until Reset.
                            this._state = MeasureState.End;
                        }
                        break;
                    case MeasureState.Flush:
                        // Flush places every remaining child with MasterFlush in one pass, with no
                        // page checks. It always emits the band, even when the body stays empty.
                        int breakIndex = this._marker;
                        int contentCount = this._content.Count;
                        while (breakIndex < contentCount)
                        {
                            Element element = this._content[breakIndex];
                            element.Measure(compositionBody, graphics, MeasureMode.MasterFlush);
                            breakIndex++;
                        }
                        composition.Content.Add(compositionBand);
                        // The counter grows here as in Layout, so a non-repeating header is not
                        // shown again by any later measuring before Reset.
                        this._bodyCounter++;
                        if (compositionHeader != null)
                        {
                            compositionBand.Content.Add(compositionHeader);
                            compositionHeader.Parent = compositionBand;
                            compositionHeader.Top =
                                compositionBand.Scene.Top +
                                    compositionBand.ActiveHeight;
                            compositionBand.ActiveHeight += compositionHeader.Height;
                        }
                        // An auto-height band's body shrinks to its content. A band with a set
                        // height gives the body what is left after the header, minus the footer.
                        // If a 300-high band has 260 left after a 40 header, a 30 footer leaves a
                        // body of 230.
                        if (this._height.Type == HeightType.Auto)
                        {
                            if (compositionBody.ResidualHeight > 0)
                            {
                                compositionBody.Height -= compositionBody.ResidualHeight;
                            }
                        }
                        else
                        {
                            if (compositionFooter != null)
                            {
                                compositionBody.Height = compositionBand.ResidualHeight -
                                    compositionFooter.Height;
                            }
                            else
                            {
                                compositionBody.Height = compositionBand.ResidualHeight;
                            }
                        }
                        // A body with no positive height is left out, so a footer that fills the
                        // band sits right below the header.
                        if (compositionBody.Height > 0)
                        {
                            compositionBand.Content.Add(compositionBody);
                            compositionBody.Parent = compositionBand;
                            compositionBody.Top =
                                compositionBand.Scene.Top +
                                    compositionBand.ActiveHeight;
                            compositionBand.ActiveHeight += compositionBody.Height;
                            compositionBody.ResetScene();
                            Composition.AlignHorizontal(compositionBody,
                                this.AlignmentResolved,
                                Layout.Vertical);
                            Composition.AlignVertical(compositionBody,
                                    this.AlignmentResolved,
                                    Layout.Vertical);
                        }
                        if (compositionFooter != null)
                        {
                            // In Flush, any footer that was reserved is always placed, whether or
                            // not it repeats.
                            compositionBand.Content.Add(compositionFooter);
                            compositionFooter.Parent = compositionBand;
                            compositionFooter.Top =
                                compositionBand.Scene.Top +
                                    compositionBand.ActiveHeight;
                            compositionBand.ActiveHeight += compositionFooter.Height;
                        }
                        // Only an auto-height band is trimmed. A band with a set height keeps the
                        // height computed above.
                        if (this._height.Type == HeightType.Auto)
                        {
                            if (compositionBand.ResidualHeight > 0)
                            {
                                compositionBand.Height -= compositionBand.ResidualHeight;
                            }
                        }
                        if (this._panel == null)
                        {
                            composition.ActiveHeight += compositionBand.Height;
                            if (this._margins != null)
                            {
                                composition.ActiveHeight +=
                                    this._margins.Top + this._margins.Bottom;
                            }
                        }
                        // _marker reaches the content count, so nothing is left for a later call.
                        this._marker = breakIndex;
                        this._state = MeasureState.End;
                        break;
                }
            }
        }

        /// <summary>
        /// Processes various visitors through all elements in this band.
        /// </summary>
        /// <param name="visitor"></param>
        public override void Process(Visitor visitor)
        {
            // A visitor sees the band first, then its header, footer and divider, then the
            // children in content order, and finally Exit for the band. Everything it meets
            // between Process and Exit belongs to this band.
            visitor.Process(this);
            this._header.Process(visitor);
            this._footer.Process(visitor);
            this._divider.Process(visitor);
            foreach (Element element in this._content)
            {
                element.Process(visitor);
            }
            visitor.Exit(this);
        }

        /// <summary>
        /// Resets measure state of this band to it's initial value (Start) and recursively does that to all elements inside of it. Utilized when page storage is recycled.
        /// </summary>
        public override void Reset()
        {
            // Children are reset first, then the counters. A new measuring then shows a
            // non-repeating header again and starts at the first child, while base.Reset handles
            // the inherited state.
            foreach (Element element in this._content)
            {
                element.Reset();
            }
            this._bodyCounter = 0;
            this._marker = 0;
            base.Reset();
        }

        /// <summary>
        /// Gets element type.
        /// </summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.Band;
            }
        }
    }
}
