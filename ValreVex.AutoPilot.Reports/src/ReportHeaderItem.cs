/*
 * Stores one optional header or footer item: whether it is shown, the header or footer region it
 * goes in, and its alignment; ReportPrinter reads these to place text.
 */
using System;

namespace ValreVex.AutoPilot.Reports
{
    [Serializable]
    public class ReportHeaderItem : IReportHeaderItem
    {
        public bool Enabled { get; set; }
        public ReportHeaderItemLocation Location { get; set; }
        public ReportHeaderItemAlignment Alignment { get; set; }

        public ReportHeaderItem(bool enabled, ReportHeaderItemLocation location, ReportHeaderItemAlignment alignment)
        {
            Enabled = enabled;
            Location = location;
            Alignment = alignment;
        }

        public ReportHeaderItem()
        {
        }
    }
}
