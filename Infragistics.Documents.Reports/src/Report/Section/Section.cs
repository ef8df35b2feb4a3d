/*
 * Holds one report section: its page settings, the overlay lists (headers, footers, stationeries,
 * decorations) and an ordered list of content elements that the Add methods append to. Measure
 * walks that list and builds pages through the static AddPage helper. Whenever an element does not
 * finish, Measure opens a new page and measures the same element again there, keeping running page
 * and line numbers as it goes. AddPage nests the compositions for margins, header and footer bands
 * and paddings, and returns the innermost one, which receives the content. Process walks the same
 * lists for a visitor, and Reset forwards to each content element.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Section
{
    #region Section

    /// <summary>
    /// Every element created here is bound to the report given to the constructor, and AddPage is
    /// the only place pages are numbered and sized.
    /// </summary>
    internal class Section : ISection
    {
        /// <summary>
        /// Shared fallbacks returned by the Resolved properties when nothing was assigned or read.
        /// The same instances serve every section, so changing their properties would affect all
        /// sections that rely on them. A new Margins has all four sides at zero.
        /// </summary>
        private static Margins DefaultMargins = new Margins();
        private static Borders DefaultBorders = new Borders();
        private static ContentAlignment DefaultAlignment = new ContentAlignment();

        private Report _report;
        private bool _flip;
        private PageSize _pageSize;
        private PageOrientation _pageOrientation;
        private ContentAlignment _pageAlignment;
        /// <summary>
        /// These four settings stay null until they are set or first read through their public
        /// getters. AddPage(float, float) copies them as they are, null included, onto SectionPage
        /// elements.
        /// </summary>
        private Borders _pageBorders;
        private Margins _pageMargins;
        private Paddings _pagePaddings;
        private Background _pageBackground;
        private PageNumbering _pageNumbering;
        private SectionLineNumbering _lineNumbering;

        /// <summary>
        /// Overlay lists kept apart from _content. Measure copies the first three before use,
        /// because AddPage appends repeating entries to whatever lists it receives.
        /// </summary>
        private SectionHeaderCollection _headers;
        private SectionFooterCollection _footers;
        private StationeryCollection _stationeries;
        private DecorationCollection _decorations;

        /// <summary>
        /// Ordered elements measured in sequence. SectionPage entries sit in the same list and
        /// force page creation when Measure reaches them.
        /// </summary>
        private ElementCollection _content;

        /// <summary>
        /// _firstPageNumber and _firstLineNumber are caller-supplied starting points. Measure
        /// rewrites the _last pair on every run, so those are only meaningful after Measure.
        /// </summary>
        private int _firstPageNumber;
        private int _lastPageNumber;

        private int _firstLineNumber;
        private int _lastLineNumber;

        public Section(Report report)
        {
            // parent
            _report = report;

            // page
            _pageSize = PageSizes.Letter;
            // Orientation is applied in AddPage by swapping width and height, so sizes are stated
            // in portrait terms.
            _pageOrientation = PageOrientation.Portrait;

            // overlays
            _headers = new SectionHeaderCollection();
            _footers = new SectionFooterCollection();
            _stationeries = new StationeryCollection();
            _decorations = new DecorationCollection();
            _content = new ElementCollection();
        }

        public IEnumerable Content
        {
            get { return _content; }
        }

        public DecorationCollection Decorations
        {
            get { return _decorations; }
        }

        public int FirstLineNumber
        {
            get { return _firstLineNumber; }
            set { _firstLineNumber = value; }
        }

        public int FirstPageNumber
        {
            get { return _firstPageNumber; }
            set { _firstPageNumber = value; }
        }

        public bool Flip
        {
            get { return _flip; }
            set { _flip = value; }
        }

        /// <summary>
        /// Set only by Measure: the last line number handed to a text, or FirstLineNumber - 1 when
        /// nothing was numbered.
        /// </summary>
        public int LastLineNumber
        {
            get { return _lastLineNumber; }
        }

        /// <summary>
        /// Set only by Measure. AddPage reads it while building each page, so during measurement it
        /// holds the number of the page being created.
        /// </summary>
        public int LastPageNumber
        {
            get { return _lastPageNumber; }
        }

        /// <summary>
        /// When non-null, Measure gives each Text element a new TextLineNumbering that continues
        /// the count from the previous text.
        /// </summary>
        public SectionLineNumbering LineNumbering
        {
            get { return _lineNumbering; }
            set { _lineNumbering = value; }
        }

        /// <summary>
        /// Reading this getter creates and stores an alignment. PageAlignmentResolved instead falls
        /// back to the shared default without changing the section.
        /// </summary>
        public ContentAlignment PageAlignment
        {
            get
            {
                if (_pageAlignment == null)
                {
                    _pageAlignment = new ContentAlignment();
                }
                return _pageAlignment;
            }
            set
            {
                _pageAlignment = value;
            }
        }

        /// <summary>
        /// Used by Measure so that laying out pages never stores settings the caller did not set.
        /// </summary>
        internal ContentAlignment PageAlignmentResolved
        {
            get
            {
                if (_pageAlignment == null)
                {
                    return DefaultAlignment;
                }
                else
                {
                    return _pageAlignment;
                }
            }
        }

        public Background PageBackground
        {
            get
            {
                if (_pageBackground == null)
                {
                    _pageBackground = new Background();
                }
                return _pageBackground;
            }
            set
            {
                _pageBackground = value;
            }
        }

        /// <summary>
        /// Same lazy creation on read as PageAlignment.
        /// </summary>
        public Borders PageBorders
        {
            get
            {
                if (_pageBorders == null)
                {
                    _pageBorders = new Borders();
                }
                return _pageBorders;
            }
            set
            {
                _pageBorders = value;
            }
        }

        /// <summary>
        /// Falls back to the shared empty Borders for pages Measure creates itself.
        /// </summary>
        internal Borders PageBordersResolved
        {
            get
            {
                if (_pageBorders == null)
                {
                    return DefaultBorders;
                }
                else
                {
                    return _pageBorders;
                }
            }
        }

        /// <summary>
        /// Unlike the other page properties, no default is created here, so this stays null until
        /// assigned.
        /// </summary>
        public PageNumbering PageNumbering
        {
            get
            {
                return _pageNumbering;
            }
            set
            {
                _pageNumbering = value;
            }
        }

        public PageOrientation PageOrientation
        {
            get { return _pageOrientation; }
            set { _pageOrientation = value; }
        }

        /// <summary>
        /// Measure passes the raw field rather than a resolved value, so paddings apply only once
        /// this getter has been read or the setter called. The same holds for PageBackground.
        /// </summary>
        public Paddings PagePaddings
        {
            get
            {
                if (_pagePaddings == null)
                {
                    _pagePaddings = new Paddings();
                }
                return _pagePaddings;
            }
            set
            {
                _pagePaddings = value;
            }
        }

        /// <summary>
        /// Null is rejected because Measure and AddPage() read Width and Height without checking.
        /// </summary>
        public PageSize PageSize
        {
            get { return _pageSize; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _pageSize = value;
            }
        }

        /// <summary>
        /// Lazy like PageAlignment. Measure uses PageMarginsResolved, so an unset section gets zero
        /// margins.
        /// </summary>
        public Margins PageMargins
        {
            get
            {
                if (_pageMargins == null)
                {
                    _pageMargins = new Margins();
                }
                return _pageMargins;
            }
            set
            {
                _pageMargins = value;
            }
        }

        internal Margins PageMarginsResolved
        {
            get
            {
                if (_pageMargins == null)
                {
                    return DefaultMargins;
                }
                else
                {
                    return _pageMargins;
                }
            }
        }

        /// <summary>
        /// Alias of Report.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Report Parent
        {
            get { return this.Report; }
        }

        public Infragistics.Documents.Reports.Report.Report Report
        {
            get { return _report; }
        }

        /// <summary>
        /// Most Add methods follow this pattern: build the element against the report, append it to
        /// _content so it is measured in call order, then link it back to this section with
        /// InitializeParent.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Band.IBand AddBand()
        {
            Band.Band element = new Band.Band(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public ICanvas AddCanvas()
        {
            Canvas element = new Canvas(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IChain AddChain()
        {
            Chain element = new Chain(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// The cast requires the concrete Container type; any other IContainer implementation
        /// throws InvalidCastException. The condition is registered both with its container and as
        /// a content element of this section.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            Container ownerContainer = (Container)container;

            Condition element = new Condition(_report, ownerContainer, fit);
            ownerContainer.Conditions.Add(element);
            _content.Add(element);
            return element;
        }

        public IContainer AddContainer(string name)
        {
            Container element = new Container(_report, name);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// Decorations are not content. AddPage measures each one onto every page whose index it
        /// reports as in range.
        /// </summary>
        public IDecoration AddDecoration()
        {
            Decoration decoration = new Decoration(_report);
            _decorations.Add(decoration);
            return decoration;
        }

        public Infragistics.Documents.Reports.Report.Flow.IFlow AddFlow()
        {
            Infragistics.Documents.Reports.Report.Flow.Flow element = new Infragistics.Documents.Reports.Report.Flow.Flow(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// Footers are matched to pages by position, like headers; see AddPage.
        /// </summary>
        public ISectionFooter AddFooter()
        {
            SectionFooter footer = new SectionFooter(_report);
            _footers.Add(footer);
            return footer;
        }

        public IGap AddGap()
        {
            Gap element = new Gap(_report);
            _content.Add(element);
            return element;
        }

        public Infragistics.Documents.Reports.Report.Grid.IGrid AddGrid()
        {
            Infragistics.Documents.Reports.Report.Grid.Grid element = new Infragistics.Documents.Reports.Report.Grid.Grid(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IGroup AddGroup()
        {
            Group element = new Group(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// The n-th header added goes on the n-th page of the section. AddPage describes how Repeat
        /// extends this.
        /// </summary>
        public ISectionHeader AddHeader()
        {
            SectionHeader header = new SectionHeader(_report);
            _headers.Add(header);
            return header;
        }

        public IImage AddImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            Image element = new Image(_report, image);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// Only the first index in the report is placed. If the report already has one, the new
        /// element is still returned but is neither added to content nor registered, so this
        /// section never measures it.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Index.IIndex AddIndex()
        {
            Index.Index element = new Index.Index(_report);
            if (_report.Index == null)
            {
                _content.Add(element);
                _report.Index = element;
            }
            return element;
        }

        public Infragistics.Documents.Reports.Report.List.IList AddList()
        {
            Infragistics.Documents.Reports.Report.List.List element = new Infragistics.Documents.Reports.Report.List.List(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }

            Metafile element = new Metafile(_report, metafile);
            _content.Add(element);

            return element;
        }

        /// <summary>
        /// Uses the section's current size. Orientation is not applied here but later, when Measure
        /// builds the page.
        /// </summary>
        public ISectionPage AddPage()
        {
            return this.AddPage(_pageSize.Width, _pageSize.Height);
        }

        public ISectionPage AddPage(PageSize size)
        {
            if (size == null)
            {
                throw new ArgumentNullException("size");
            }

            return this.AddPage(size.Width, size.Height);
        }

        /// <summary>
        /// Zero sizes are accepted. The section's page settings are copied by reference at this
        /// moment: changing a property of the same Margins object later still affects this page,
        /// but assigning a new object to PageMargins does not. Unset settings are copied as null.
        /// </summary>
        public ISectionPage AddPage(float width, float height)
        {
            if (width < 0.0f)
            {
                throw new ArgumentOutOfRangeException("width", "[0.0, ...]");
            }

            if (height < 0.0f)
            {
                throw new ArgumentOutOfRangeException("height", "[0.0, ...]");
            }

            SectionPage element = new SectionPage(_report);
            element.Width = width;
            element.Height = height;
            element.Borders = _pageBorders;
            element.Margins = _pageMargins;
            element.Paddings = _pagePaddings;
            element.Background = _pageBackground;

            _content.Add(element);
            return element;
        }

        public void AddPageBreak()
        {
            _content.Add(new PageBreak(_report));
        }

        public IQuickImage AddQuickImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            QuickImage element = new QuickImage(_report, image);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public Infragistics.Documents.Reports.Report.QuickList.IQuickList AddQuickList()
        {
            Infragistics.Documents.Reports.Report.QuickList.QuickList element = new Infragistics.Documents.Reports.Report.QuickList.QuickList(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public Infragistics.Documents.Reports.Report.QuickTable.IQuickTable AddQuickTable()
        {
            Infragistics.Documents.Reports.Report.QuickTable.QuickTable element = new Infragistics.Documents.Reports.Report.QuickTable.QuickTable(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public Infragistics.Documents.Reports.Report.QuickText.IQuickText AddQuickText(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            Infragistics.Documents.Reports.Report.QuickText.QuickText element = new Infragistics.Documents.Reports.Report.QuickText.QuickText(_report, text);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IRotator AddRotator()
        {
            Rotator element = new Rotator(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IRule AddRule()
        {
            Rule element = new Rule(_report);
            _content.Add(element);
            return element;
        }

        public Infragistics.Documents.Reports.Report.Segment.ISegment AddSegment()
        {
            Infragistics.Documents.Reports.Report.Segment.Segment element = new Infragistics.Documents.Reports.Report.Segment.Segment(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public ISite AddSite()
        {
            Site element = new Site(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// Matched to pages by index like headers. A new Stationery repeats by default.
        /// </summary>
        public IStationery AddStationery()
        {
            Stationery stationery = new Stationery(_report);
            _stationeries.Add(stationery);
            return stationery;
        }

        public IStretcher AddStretcher()
        {
            Stretcher element = new Stretcher(_report);
            _content.Add(element);
            return element;
        }

        public Infragistics.Documents.Reports.Report.Table.ITable AddTable()
        {
            Infragistics.Documents.Reports.Report.Table.Table element = new Infragistics.Documents.Reports.Report.Table.Table(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public Infragistics.Documents.Reports.Report.Text.IText AddText()
        {
            Infragistics.Documents.Reports.Report.Text.Text element = new Infragistics.Documents.Reports.Report.Text.Text(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// As with AddIndex, only the first TOC in the report is added and registered. Later ones
        /// are returned unplaced.
        /// </summary>
        public Infragistics.Documents.Reports.Report.TOC.ITOC AddTOC()
        {
            Infragistics.Documents.Reports.Report.TOC.TOC element = new Infragistics.Documents.Reports.Report.TOC.TOC(_report);
            if (_report.TOC == null)
            {
                _content.Add(element);
                _report.TOC = element;
            }

            return element;
        }

        public Infragistics.Documents.Reports.Report.Tree.ITree AddTree()
        {
            Infragistics.Documents.Reports.Report.Tree.Tree element = new Infragistics.Documents.Reports.Report.Tree.Tree(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        /// <summary>
        /// Must run after Reset when it is repeated, since elements resume from their saved measure
        /// state. It rewrites LastPageNumber and LastLineNumber.
        /// </summary>
        public void Measure(Projection.Projection projection, Graphics.IGraphics graphics)
        {
            // copy headers
            SectionHeaderCollection headers = new SectionHeaderCollection();
            // Working copies: AddPage appends each repeating header, footer or stationery to these
            // lists. Passing the section's own lists would make them grow on every run.
            foreach (SectionHeader header in _headers)
            {
                headers.Add(header);
            }

            // copy footers
            SectionFooterCollection footers = new SectionFooterCollection();
            foreach (SectionFooter footer in _footers)
            {
                footers.Add(footer);
            }

            // copy stationeries
            StationeryCollection stationeries = new StationeryCollection();
            foreach (Stationery stationery in _stationeries)
            {
                stationeries.Add(stationery);
            }

            // page
            Projection.Composition page = null;
            // page is the inner composition that content is measured into. backdated marks a page
            // created by this method rather than by a SectionPage, which still needs alignment
            // before it is left behind. pageIndex counts pages within this section.
            bool backdated = false;
            int pageIndex = 0;

            // add initial page only if the first element of content is not a page
            bool addInitialPage = !(_content.Count > 0 && _content[0].Type == ElementType.Page);

            // Example when content begins with a SectionPage and FirstPageNumber is 1: the else
            // branch lowers the count to 0, and the page element raises it back to 1 before its
            // page is built, so that page is number 1.
            _lastPageNumber = _firstPageNumber;
            _lastLineNumber = _firstLineNumber;

            // AddPage reads LastPageNumber for the new page, so the counter must already hold this
            // page's number before each call.
            if (addInitialPage)
            {
                page = AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, 
                               _pageSize.Width, _pageSize.Height, PageBordersResolved, PageMarginsResolved, _pagePaddings, _pageBackground, false);
                backdated = true;
                pageIndex++;
            }
            else
            {
                // lastPageNumber must be decremented because the blank page is added automatically,
                // as a result of the page element
                _lastPageNumber--;
            }

            // mode
            MeasureMode mode = MeasureMode.Normal;

            // fresh means nothing has finished on the current page yet. contentFound means the
            // last element handled was a SectionPage, so the next ordinary element must start a
            // new page instead of joining that one.
            bool fresh = true;

            bool contentFound = false;

            // The next line number to hand out. It only advances after a Text element finishes.
            int i = _firstLineNumber;

            // j advances only when an element finishes, returns PageBreak or is a SectionPage.
            // Otherwise the same element is measured again on the next page, continuing from its
            // own saved state.
            for (int j = 0, count = _content.Count; j < count; )
            {
                Element element = _content[j];

                if (element.Type == ElementType.Page)
                {
                    // forced page break
                    SectionPage sectionPage = (SectionPage)element;

                    _lastPageNumber++;

                    // layout
                    if (backdated)
                    {
                        // Aligns the outgoing regular page before it is replaced. Pages built from
                        // SectionPage elements are never aligned here, because backdated is false
                        // for them.
                        Projection.Composition.AlignHorizontal(page, PageAlignmentResolved, Layout.Vertical);
                        Projection.Composition.AlignVertical(page, PageAlignmentResolved, Layout.Vertical);
                    }

                    // new page
                    page = AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, sectionPage.Width, sectionPage.Height,
                                   sectionPage.Borders, sectionPage.Margins, sectionPage.Paddings, sectionPage.Background, sectionPage.Blank);
                    // The SectionPage element fills its own page with MasterFlush. contentFound
                    // then pushes any following ordinary element onto a new regular page, while
                    // two SectionPage elements in a row each get their own page.
                    backdated = false;
                    pageIndex++;

                    // force flush
                    element.Measure(page, graphics, MeasureMode.MasterFlush);

                    // success
                    contentFound = true;

                    // next element
                    j++;

                    // next loop
                    continue;
                }

                // First ordinary element after a SectionPage: the count moves on and a regular
                // page is opened for it.
                if (contentFound)
                {
                    // there is new content
                    _lastPageNumber++;

                    if (backdated)
                    {
                        // layout
                        Projection.Composition.AlignHorizontal(page, PageAlignmentResolved, Layout.Vertical);
                        Projection.Composition.AlignVertical(page, PageAlignmentResolved, Layout.Vertical);
                    }

                    // add page
                    page = AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, _pageSize.Width, _pageSize.Height,
                                   PageBordersResolved, PageMarginsResolved, _pagePaddings, _pageBackground, false);
                    backdated = true;
                    pageIndex++;
                    contentFound = false;
                    fresh = true;
                }

                // A new TextLineNumbering is assigned every time the element is measured,
                // including continuations on later pages. First stays equal to i because i has not
                // moved yet.
                if (_lineNumbering != null && element.Type == ElementType.Text)
                {
                    // check for page line number initialization
                    Infragistics.Documents.Reports.Report.Text.Text text = (Infragistics.Documents.Reports.Report.Text.Text)element;
                    text.LineNumbering = new TextLineNumbering();
                    text.LineNumbering.First = i;
                    text.LineNumbering.OffsetX = _lineNumbering.OffsetX;
                    text.LineNumbering.OffsetY = _lineNumbering.OffsetY;
                    text.LineNumbering.Style = _lineNumbering.Style;
                }

                // process the element
                MeasureResult result = element.Measure(page, graphics, mode);

                // Ok: move to the next element, return to Normal mode and record that the current
                // page now holds content.
                if (result == MeasureResult.Ok)
                {
                    j++;

                    // reset the mode
                    mode = MeasureMode.Normal;

                    fresh = false;

                    if (_lineNumbering != null && element.Type == ElementType.Text)
                    {
                        Infragistics.Documents.Reports.Report.Text.Text txt = (Infragistics.Documents.Reports.Report.Text.Text)element;
                        i = txt.LastLineNumber + 1;
                    }

                    continue;
                }

                // PageBreak consumes the element but still falls through to open a new page.
                if (result == MeasureResult.PageBreak)
                {
                    j++;
                }

                mode = MeasureMode.Normal;

                // An element that refuses to start on a page holding nothing yet would otherwise
                // keep asking for new empty pages. Instead it is measured again on the same page
                // in Flush mode; a Stretcher, for one, then fills whatever height remains.
                if (fresh && result == MeasureResult.BreakBefore)
                {
                    mode = MeasureMode.Flush;
                    continue;
                }

                // Any other result, including BreakBefore on a page that already holds content,
                // closes the current page and opens a regular one.
                _lastPageNumber++;

                // layout
                if (backdated)
                {
                    // layout
                    Projection.Composition.AlignHorizontal(page, PageAlignmentResolved, Layout.Vertical);
                    Projection.Composition.AlignVertical(page, PageAlignmentResolved, Layout.Vertical);
                }

                // add page
                page = AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, _pageSize.Width, _pageSize.Height,
                               PageBordersResolved, PageMarginsResolved, _pagePaddings, _pageBackground, false);
                backdated = true;
                pageIndex++;
                fresh = true;
            }

            // layout
            if (backdated)
            {
                // The last page is aligned only if it is a regular one.
                Projection.Composition.AlignHorizontal(page, PageAlignmentResolved, Layout.Vertical);
                Projection.Composition.AlignVertical(page, PageAlignmentResolved, Layout.Vertical);
            }

            // Example: with FirstLineNumber 1 and no text numbered, this is 0.
            _lastLineNumber = i - 1;
        }

        /// <summary>
        /// Only content is reset. Headers, footers, stationeries and decorations are reset by
        /// AddPage right before each use.
        /// </summary>
        public void Reset()
        {
            // reset content
            foreach (Element element in _content)
            {
                element.Reset();
            }
        }

        /// <summary>
        /// Builds one projection page and returns the composition that content goes into. The
        /// nesting is: the full-size projection page; a composition inside the margins that holds
        /// stationery, header, footer, borders and background; and inside that the returned
        /// composition, moved past the header and inset by paddings. Decorations get their own
        /// full-page compositions. The header, footer and stationery lists are extended here, so
        /// callers pass working copies.
        /// </summary>
        private static Projection.Composition AddPage(Section section, Projection.Projection projection, Graphics.IGraphics graphics,
                                                      SectionHeaderCollection headers, SectionFooterCollection footers, StationeryCollection stationeries, int pageIndex,
                                                      float width, float height, Borders borders,
                                                      Margins spacings, Paddings paddings, Background background, bool blank)
        {
            // handle page orientation
            if (section.PageOrientation == PageOrientation.Landscape)
            {
                // Example: width 600 and height 800 become width 800 and height 600.
                float temp = width;
                width = height;
                height = temp;
            }

            // create projection page
            Projection.ProjectionPage projectionPage = projection.AddPage(width, height);
            projectionPage.Section = section;
            projectionPage.RelativeIndex = pageIndex;
            // Reads LastPageNumber, which Measure raises before each call.
            projectionPage.Number = section.LastPageNumber;

            // Once sized and placed below, this composition covers the area inside the margins.
            Projection.Composition page = projectionPage.AddComposition();

            // handle spacings
            if (spacings != null)
            {
                // Example: width 600 with left margin 50 and right margin 30 leaves 520.
                width -= (spacings.Left + spacings.Right);
                height -= (spacings.Top + spacings.Bottom);

                // With Flip, pages at odd indexes (the second, fourth and so on of the section)
                // take their left offset from the right margin, mirroring facing pages. Width is
                // reduced by both margins either way.
                if (section.Flip && ((pageIndex + 1) % 2 == 0))
                {
                    page.Left = spacings.Right;
                }
                else
                {
                    page.Left = spacings.Left;
                }

                page.Top = spacings.Top;
            }
            else
            {
                // Null margins only come from a SectionPage whose section had none set. The area
                // then starts at the page corner at full size.
                page.Left = 0.0f;
                page.Top = 0.0f;
            }

            page.Width = width;
            page.Height = height;
            page.ResetScene();

            // stationery
            Stationery stationery = null;
            // Repeat works by appending the entry used at pageIndex to the end of the list, so it
            // comes up again later. Example: headers [A, B] with only B repeating give A, B, B, B;
            // with both repeating they alternate A, B, A, B. On a blank page a repeating entry is
            // still appended but not measured, so the rotation keeps its place.
            if (blank && pageIndex < stationeries.Count && stationeries[pageIndex].Repeat)
            {
                stationeries.Add(stationeries[pageIndex]);
            }

            if (!blank && pageIndex < stationeries.Count)
            {
                // get the stationery
                stationery = stationeries[pageIndex];

                // auto repeat repeated
                if (stationery.Repeat)
                {
                    stationeries.Add(stationery);
                }

                // measure
                stationery.Reset();
                // Stationery is measured over the whole area inside the margins.
                stationery.Measure(page, graphics, MeasureMode.MasterFlush);
            }

            // header
            SectionHeader header = null;
            if (blank && pageIndex < headers.Count && headers[pageIndex].Repeat)
            {
                headers.Add(headers[pageIndex]);
            }

            // The header is measured in a band at the top of the scene, header.Height tall.
            if (!blank && pageIndex < headers.Count)
            {
                // get header
                header = headers[pageIndex];

                // auto repeat headerd
                if (header.Repeat)
                {
                    headers.Add(header);
                }

                // measure
                page.Scene.Height = header.Height;
                header.Reset();
                header.Measure(page, graphics, MeasureMode.MasterFlush);
            }

            // footer
            SectionFooter footer = null;
            if (blank && pageIndex < footers.Count && footers[pageIndex].Repeat)
            {
                footers.Add(footers[pageIndex]);
            }

            if (!blank && pageIndex < footers.Count)
            {
                // get footer
                footer = footers[pageIndex];

                // auto repeat footerd
                if (footer.Repeat)
                {
                    footers.Add(footer);
                }

                // measure
                page.ResetScene();
                // Example: a scene 700 high with a footer 30 high moves down 670 and becomes 30
                // high, the bottom band.
                page.Scene.Top += (page.Scene.Height - footer.Height);
                page.Scene.Height = footer.Height;
                footer.Reset();
                footer.Measure(page, graphics, MeasureMode.MasterFlush);
            }

            // handle borders and background
            page.Borders = borders;
            page.Background = background;
            // Borders and background are set after the overlays are measured, and the scene is
            // reset once more, which undoes the footer band.
            page.ResetScene();

            // composition
            Projection.Composition composition = new Infragistics.Documents.Reports.Report.Projection.Composition();
            // The inner composition starts at the full area size and is then shrunk. Example: area
            // height 700, header 50, footer 30, top and bottom paddings of 10 each: it moves down
            // 60 and ends 600 high.
            composition.Parent = page;
            composition.Width = width;
            composition.Height = height;

            // Space is reserved only for a header or footer that was actually measured on this
            // page.
            if (!blank && header != null)
            {
                composition.Top += header.Height;
                composition.Height -= header.Height;
            }

            if (!blank && footer != null)
            {
                composition.Height -= footer.Height;
            }

            // handle paddings
            if (paddings != null)
            {
                composition.Left += paddings.Left;
                composition.Top += paddings.Top;
                composition.Width -= (paddings.Left + paddings.Right);
                composition.Height -= (paddings.Top + paddings.Bottom);
            }

            composition.ResetScene();

            page.Content.Add(composition);

            // process decorations
            if (!blank)
            {
                // Blank pages get no decorations. Each decoration in range gets its own
                // composition the size of the whole projection page, ignoring margins.
                foreach (Decoration decoration in section.Decorations)
                {
                    if (decoration.InRange(pageIndex))
                    {
                        Projection.Composition dc = new Infragistics.Documents.Reports.Report.Projection.Composition();
                        dc.Page = projectionPage;
                        if (decoration.Rear)
                        {
                            // Rear decorations are inserted at the start of the page's composition
                            // list; the others are appended after it.
                            projectionPage.Compositions.Insert(0, dc);
                        }
                        else
                        {
                            projectionPage.Compositions.Add(dc);
                        }

                        dc.Width = projectionPage.Width;
                        dc.Height = projectionPage.Height;
                        dc.ResetScene();

                        decoration.Reset();

                        decoration.Measure(dc, graphics, MeasureMode.MasterFlush);
                    }
                }
            }

            // Measure lays content into this inner composition and later aligns it.
            return composition;
        }

        /// <summary>
        /// Visits the section, then headers, footers, stationeries, decorations and content in that
        /// order, and finally calls Exit. It walks the section's own lists, not the copies Measure
        /// extends.
        /// </summary>
        internal void Process(Visitor visitor)
        {
            visitor.Process(this);

            // headers
            foreach (SectionHeader header in _headers)
            {
                header.Process(visitor);
            }

            // footers
            foreach (SectionFooter footer in _footers)
            {
                footer.Process(visitor);
            }

            // stationeries
            foreach (Stationery stationery in _stationeries)
            {
                stationery.Process(visitor);
            }

            // decorations
            foreach (Decoration decoration in _decorations)
            {
                decoration.Process(visitor);
            }

            // content
            foreach (Element element in _content)
            {
                element.Process(visitor);
            }

            visitor.Exit(this);
        }
    }

    #endregion Section

    #region SectionCollection

    internal class SectionCollection : List<Section>
    {
        public SectionCollection()
        {
        }
    }


    #endregion SectionCollection

    #region Stationery

    /// <summary>
    /// A panel measured over the margin area of pages by AddPage. Because Repeat defaults to true,
    /// a single stationery appears on every page unless it is turned off.
    /// </summary>
    internal class Stationery : Panel, IStationery
    {
        private bool _repeat;

        public Stationery(Report report)
            : base(report)
        {
            _repeat = true;
        }

        public bool Repeat
        {
            get { return _repeat; }
            set { _repeat = value; }
        }

        /// <summary>
        /// Visits the panel and then each child in the _content it inherits from Panel.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (Element element in _content)
            {
                element.Process(visitor);
            }

            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Stationery; }
        }
    }

    #endregion Stationery

    #region StationeryCollection

    internal class StationeryCollection : List<Stationery>
    {
        public StationeryCollection()
        {
        }
    }

    #endregion StationeryCollection
}
