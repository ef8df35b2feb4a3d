/*
 * Holds one report section: the column headers printed above it and its rows, which ReportPrinter
 * starts on a new page. SortRows orders the rows with their CompareTo and installs the sorted copy
 * as a new list, so any reference to the previous Rows list stays unsorted.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.AutoPilot.Reports
{
    public sealed class Section : ISection
    {
        public IList<IMeterChannelHeader> MeterChannelHeaders { get; private set; }
        public IList<IReportRow> Rows { get; private set; }

        public Section()
        {
            Rows = new List<IReportRow>();
            MeterChannelHeaders = new List<IMeterChannelHeader>();
        }

        public void AddRows(IEnumerable<IReportRow> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            foreach (IReportRow item in collection)
            {
                Rows.Add(item);
            }
        }

        public void SortRows()
        {
            List<IReportRow> rows = new List<IReportRow>(Rows);
            rows.Sort();
            Rows = rows;
        }
    }
}
