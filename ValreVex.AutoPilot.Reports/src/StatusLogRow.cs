/*
 * A status log entry, read and drawn exactly like a status change; only its ReportRowSortOrder
 * attribute differs, with 1 in place of 4.
 */
using System.Data;

namespace ValreVex.AutoPilot.Reports
{
    [ReportRowSortOrder(1)]
	public class StatusLogRow : StatusChangeRow
	{
        public StatusLogRow(IReport myReport, DataRow row)
            : base(myReport, row)
        {
        } // ctor
	}
}
