/*
 * A drawable, comparable report row; Draw renders the row at x, y and returns the height it used.
 */
using System;
using System.Drawing;

namespace ValreVex.AutoPilot.Reports
{
    public interface IReportRow : IComparable<IReportRow>
    {
        DateTime Timestamp { get; set; }

        double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth, double rowHeight);
    }
}
