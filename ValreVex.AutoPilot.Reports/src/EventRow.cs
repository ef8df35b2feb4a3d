using System;
using System.Data;
using System.Drawing;
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Contains data about a single record which is being printed to a report.
    /// </summary>
    /// 
    [ReportRowSortOrder(6)]
    public class EventRow : SiteRowBase
    {
        /// <summary>
        /// Gets or sets the category of this event.
        /// </summary>
        /// <value>The category.</value>
        /// 
        public EventCategory Category { get; set; }


        /// <summary>
        /// Gets or sets the message that describes the control event.
        /// </summary>
        /// <value>The message.</value>
        /// 
        public string Message { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="EventRow"/> class.
        /// </summary>
        /// 
        public EventRow(IReport myReport, DataRow row) : base(myReport, row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            this.Category = (EventCategory)(int)Convert.ChangeType(row["EventCategoryID"], typeof(int));
            this.Message = (string)row["EventMessage"];
        }


        /// <summary>
        /// Draws the report record on the specified graphical surface.
        /// </summary>
        /// <param name="g">The graphical surface.</param>
        /// <param name="font">The font to use for drawing the report row.</param>
        /// <param name="x">The x-coordinate to begin drawing the row.</param>
        /// <param name="y">The y-coordinate to begin drawing the row.</param>
        /// <param name="maxWidth">The maximum width of the row.</param>
        /// <param name="rowHeight">Height of the row.</param>
        /// <returns>The height of the row when it was drawn.</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="g">g</paramref> is null.</exception>
        /// 
        public override double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth, double rowHeight)
        {
            if (g == null) throw new ArgumentNullException("g");
            Color foreColor = Color.Black;
            EventCategory category = Category;
            if (MyReport.ColorEvents)
            {
                // Only the Warning and Error categories are coloured. Error uses the critical
                // colours and Warning uses the warning colours.
                if (category == EventCategory.Warning ||
                    category == EventCategory.Error)
                {
                    Color backColor;
                    if (category == EventCategory.Error)
                    {
                        backColor = Report.CriticalBackgroundColor;
                        foreColor = Report.CriticalForegroundColor;
                    }
                    else
                    {
                        backColor = Report.WarningBackgroundColor;
                        foreColor = Report.WarningForegroundColor;
                    }
                    using (SolidBrush brush = new SolidBrush(backColor))
                        g.FillRectangle(brush, (float)x, (float)y, (float)maxWidth, (float)rowHeight);
                }
            }
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                g.DrawString(TimestampString, font, brush, (float)x, (float)y);
                x += ReportPrinter.GetTimeColumnWidth(g, font, MyReport);

                g.DrawString(SiteName, font, brush, (float)x, (float)y);
                x += ReportPrinter.GetSiteNameColumnWidth(g, font, MyReport);

                g.DrawString(Message, font, brush, (float)x, (float)y);
            }
            // Each row takes one fixed-height line, and long messages are not wrapped.
            return rowHeight;
        }
    }
}
