/*
 * Groups a section's column headers with its rows; rows are added in batches and put in order by
 * SortRows.
 */
using System.Collections;
using System.Collections.Generic;

namespace ValreVex.AutoPilot.Reports
{
    public interface ISection
    {
        IList<IMeterChannelHeader> MeterChannelHeaders { get; }

        IList<IReportRow> Rows { get; }
        
        void AddRows(IEnumerable<IReportRow> collection);
        void SortRows();
	}
}
