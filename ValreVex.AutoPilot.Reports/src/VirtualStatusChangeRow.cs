/*
 * Reports a virtual status message. The row reads StatusMessage from the data row, prints its
 * timestamp and then the message at the time-column offset, and returns the fixed row height.
 * Among rows with equal times it sorts at order 5, then by message text.
 */
using System;
using System.Data;
using System.Drawing;

namespace ValreVex.AutoPilot.Reports
{
    [ReportRowSortOrder(5)]
    public class VirtualStatusChangeRow : ReportRowBase
    {
        public string StatusLabel { get; set; }

        public VirtualStatusChangeRow(IReport myReport, DataRow row) : base(myReport, row)
        {
            if (row == null)
                throw new ArgumentNullException("row");
            
            StatusLabel = (string)row["StatusMessage"];
        }

        public override double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth,
            double rowHeight)
        {
            if (g == null)
                throw new ArgumentNullException("g");

            // A SolidBrush is needed because ReportGraphics casts the brush for its PDF output;
            // the brush is disposed after both strings are drawn.
            using (SolidBrush blackBrush = new SolidBrush(Color.Black))
            {
                g.DrawString(TimestampString, font, blackBrush, (float) x, (float) y);
                x += ReportPrinter.GetTimeColumnWidth(g, font, MyReport);
                g.DrawString(StatusLabel, font, blackBrush, (float) x, (float) y);
            }
            return rowHeight;
        }

        public override int CompareTo(IReportRow other)
        {
            int result = base.CompareTo(other);
            if (result == 0)
            {
                VirtualStatusChangeRow otherRow = other as VirtualStatusChangeRow;
                if (otherRow != null)
                {
                    result = StatusLabel.CompareTo(otherRow.StatusLabel);
                }
            }
            return result;
        }
    }
}
