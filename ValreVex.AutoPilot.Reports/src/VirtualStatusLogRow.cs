/*
 * A status row that differs from its base only by sorting first (2 versus 5) when timestamps are
 * equal.
 */
using System.Data;

namespace ValreVex.AutoPilot.Reports
{
    [ReportRowSortOrder(2)]
    public class VirtualStatusLogRow : VirtualStatusChangeRow
    {
        public VirtualStatusLogRow(IReport myReport, DataRow row)
            : base(myReport, row)
        {
        }
    }
}
