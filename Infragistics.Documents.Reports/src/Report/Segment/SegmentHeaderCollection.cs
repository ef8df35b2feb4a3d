/*
 * A plain generic list of SegmentHeader objects that adds no members of its own.
 */
namespace Infragistics.Documents.Reports.Report.Segment
{
    using System.Collections.Generic;

    internal class SegmentHeaderCollection : List<SegmentHeader>
    {
    }
}
