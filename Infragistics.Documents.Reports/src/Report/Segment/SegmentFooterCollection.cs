/*
 * A plain generic list of SegmentFooter objects that adds no members of its own.
 */
namespace Infragistics.Documents.Reports.Report.Segment
{
    using System.Collections.Generic;

    internal class SegmentFooterCollection : List<SegmentFooter>
    {
    }
}
