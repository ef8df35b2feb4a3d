/*
 * Prints one status-channel change as a report row. The constructor reads the channel number, the
 * on/off value, an optional label and the alarm state from a database row. Draw prints the
 * timestamp, the site name, and then either the label or the channel number followed by ON/OFF.
 * When the report colors status rows and the state is not Normal, the full row width is filled
 * with a critical or warning background first. When the base comparison ties, rows are ordered by
 * channel number.
 */
using System;
using System.Data;
using System.Drawing;

namespace ValreVex.AutoPilot.Reports
{
    [ReportRowSortOrder(4)]
	public class StatusChangeRow : SiteRowBase
    {
        /// <summary>
        /// Horizontal space reserved for the "Ch n" text before the ON/OFF text is drawn.
        /// </summary>
        public const double ChannelNumberMargin = 55;
        public const double ChannelValueMargin = 35;

        public int ChannelNumber { get; set; }
        public bool ChannelValue { get; set; }
        public string StatusLabel { get; set; }
        public LoggedChannelState State { get; set; }

        public StatusChangeRow(IReport myReport, DataRow row)
            : base(myReport, row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            // Convert.ChangeType accepts any numeric column type, such as short or long, where a
            // direct unboxing cast to int would throw.
            this.ChannelNumber = (int)Convert.ChangeType(row["ChannelNumber"], typeof(int));
            // StatusValue must hold a bool and StatusMessage a string, because these direct casts
            // accept no other type.
            this.ChannelValue = (bool)row["StatusValue"];
            this.StatusLabel = (string)row["StatusMessage"];
            // The id is cast straight to the enum, so -1, 0 and 1 give Normal, Warning and
            // Critical.
            this.State = (LoggedChannelState)(int)Convert.ChangeType(row["StatusStateID"], typeof(int));
        }

        public override double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth, double rowHeight)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            Color fgColor = Color.Black;

            // The background is painted before any text so the text stays on top; Normal rows, and
            // reports with ColorStatus off, keep black text on no fill.
            if (MyReport.ColorStatus && State != LoggedChannelState.Normal)
            {
                Color bgColor;

                if (State == LoggedChannelState.Critical)
                {
                    bgColor = Report.CriticalBackgroundColor;
                    fgColor = Report.CriticalForegroundColor;
                }
                else
                {
                    bgColor = Report.WarningBackgroundColor;
                    fgColor = Report.WarningForegroundColor;
                }

                using (SolidBrush brush = new SolidBrush(bgColor))
                {
                    g.FillRectangle(brush, (float)x, (float)y, (float)maxWidth, (float)rowHeight);
                }
            }

            using (SolidBrush brush = new SolidBrush(fgColor))
            {
                g.DrawString(this.TimestampString, font, brush, (float)x, (float)y);

                // Each column moves x by the width ReportPrinter computes for this font and
                // report, so the columns line up from row to row.
                x += ReportPrinter.GetTimeColumnWidth(g, font, MyReport);

                g.DrawString(this.SiteName, font, brush, (float)x, (float)y);

                x += ReportPrinter.GetSiteNameColumnWidth(g, font, MyReport);

                // Report displays channel number as 1 offset vs 0 offset of the channels themselves
                if (string.IsNullOrEmpty(StatusLabel))
                {
                    // Channel 0 prints as "Ch 1", and the ON/OFF text then starts
                    // ChannelNumberMargin further right.
                    g.DrawString("Ch " + (ChannelNumber + 1), font, brush, (float)x, (float)y);
                    x += StatusChangeRow.ChannelNumberMargin;

                    g.DrawString(this.ChannelValue ? "ON" : "OFF", font, brush, (float)x, (float)y);
                }
                else
                {
                    // A non-empty label replaces both the channel number and the ON/OFF text.
                    g.DrawString(StatusLabel, font, brush, (float)x, (float)y);
                }
            }

            // The row always takes exactly the height it was given.
            return rowHeight;
		}

        /// <summary>
        /// Rows that tie under the base comparison are ordered by channel number, so channel 2
        /// comes before channel 5. If the other row is not a StatusChangeRow, the base result
        /// stands even when it is zero.
        /// </summary>
        public override int CompareTo(IReportRow other)
        {
            int result = base.CompareTo(other);
            if (result == 0)
            {
                StatusChangeRow descRow = other as StatusChangeRow;
                if (descRow != null)
                {
                    result = this.ChannelNumber.CompareTo(descRow.ChannelNumber);
                }
            }

            return result;
        }
    }
}
