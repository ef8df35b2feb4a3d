namespace Infragistics.Documents.Reports.Report.Segment
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Report.Projection;

    /// <summary>
    /// A group with headers above and footers below its content. Where the content breaks onto a
    /// new page, repeating headers are placed again at the top of the next part and repeating
    /// footers close the part before the break.
    /// </summary>
    internal class Segment : Group, ISegment
    {
        private SegmentHeaderCollection _headers;
        private SegmentFooterCollection _footers;
        private bool _stretch;
        private bool _started;

        public Segment(Report report) : base(report)
        {
            _headers = new SegmentHeaderCollection();
            _footers = new SegmentFooterCollection();
        }

        public bool Stretch
        {
            get { return _stretch; }
            set { _stretch = value; }
        }

        public ISegmentHeader AddHeader()
        {
            SegmentHeader header = new SegmentHeader(_report);
            _headers.Add(header);
            header.InitializeParent(this);
            return header;
        }

        public ISegmentFooter AddFooter()
        {
            SegmentFooter footer = new SegmentFooter(_report);
            _footers.Add(footer);
            footer.InitializeParent(this);
            return footer;
        }

        public ISegment AddSegment()
        {
            Segment segment = new Segment(_report);
            _content.Add(segment);
            segment.InitializeParent(this);
            return segment;
        }

        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            // Headers open the segment, and open each later part when they repeat.
            foreach (SegmentHeader header in _headers)
            {
                if (_started && !header.Repeat)
                    continue;
                header.Reset();
                header.Measure(composition, graphics, MeasureMode.MasterFlush);
            }
            _started = true;

            MeasureResult result = base.Measure(composition, graphics, mode);

            foreach (SegmentFooter footer in _footers)
            {
                if (result != MeasureResult.Ok && !footer.Repeat)
                    continue;
                footer.Reset();
                footer.Measure(composition, graphics, MeasureMode.MasterFlush);
            }

            if (result == MeasureResult.Ok && _stretch)
            {
                // A stretched segment takes the rest of the page.
                composition.ActiveHeight += composition.ResidualHeight;
            }
            return result;
        }

        public override void Reset()
        {
            _started = false;
            base.Reset();
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (SegmentHeader header in _headers)
            {
                header.Process(visitor);
            }
            foreach (Element element in _content)
            {
                element.Process(visitor);
            }
            foreach (SegmentFooter footer in _footers)
            {
                footer.Process(visitor);
            }
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Segment; }
        }
    }
}
