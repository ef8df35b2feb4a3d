using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// Content freely placed over the whole page (or under it when Rear is set) on the pages
    /// that MasterRange and the ranges select.
    /// </summary>
    internal class Decoration : Panel, IDecoration
    {
        private bool _rear;
        private MasterRange _masterRange;
        private List<Range> _ranges;

        public Decoration(Report report)
            : base(report)
        {
            _masterRange = MasterRange.All;
            _ranges = new List<Range>();
        }

        public bool Rear
        {
            get { return _rear; }
            set { _rear = value; }
        }

        public MasterRange MasterRange
        {
            get { return _masterRange; }
            set { _masterRange = value; }
        }

        public List<Range> Ranges
        {
            get { return _ranges; }
        }

        public IRange AddRange()
        {
            Range range = new Range();
            _ranges.Add(range);
            return range;
        }

        /// <summary>
        /// Whether the decoration shows on the page of the given index (0 for the first page of
        /// the section). Ranges count pages from 1; an End of -1 runs to the last page.
        /// </summary>
        public bool InRange(int pageIndex)
        {
            int number = pageIndex + 1;

            if (_masterRange == MasterRange.Odd && number % 2 == 0)
                return false;
            if (_masterRange == MasterRange.Even && number % 2 != 0)
                return false;

            if (_ranges.Count == 0)
                return true;

            foreach (Range range in _ranges)
            {
                if (number >= range.Start && (range.End == -1 || number <= range.End))
                    return true;
            }
            return false;
        }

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
            get { return ElementType.Decoration; }
        }
    }
}
