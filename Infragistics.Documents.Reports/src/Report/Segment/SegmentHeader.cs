/*
 * Represents a group of report elements marked as a segment header, with a Repeat flag that starts
 * true. Process walks it for a visitor: the visitor sees the header first, then each element of
 * the inherited content in order, then an Exit call for the header.
 */
namespace Infragistics.Documents.Reports.Report.Segment
{
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Report.Segment;
    using System;

    internal class SegmentHeader : Group, ISegmentHeader
    {
        private bool _repeat;

        public SegmentHeader(Report report) : base(report)
        {
            this._repeat = true;
            return;
        }

        /// <summary>
        /// Because Exit comes only after all children are processed, a visitor can treat everything
        /// between its Process and Exit calls for this header as the header's content.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Element element in this._content)
            {
                element.Process(visitor);
            }
            visitor.Exit(this);
            return;
        }

        public bool Repeat
        {
            set
            {
                this._repeat = value;
                return;
            }
            get
            {
                return this._repeat;
            }
        }

        public override Infragistics.Documents.Reports.Report.ElementType Type
        {
            get
            {
                return Infragistics.Documents.Reports.Report.ElementType.SegmentHeader;
            }
        }
    }
}
