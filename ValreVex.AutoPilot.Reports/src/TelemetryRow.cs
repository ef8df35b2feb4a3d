/*
 * Holds one timestamp's telemetry readings across a fixed set of channels and draws them as
 * right-aligned cells after the time column. The constructor creates one unassigned TelemetryValue
 * per channel and pairs each with its decimal places by index. AssignValue takes one database
 * reading at a time, finds the matching cell and fills it. Draw splits the width left over after
 * the time column evenly among the cells, and colors cells that are not Normal when the report
 * enables telemetry coloring.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace ValreVex.AutoPilot.Reports
{
    [ReportRowSortOrder(0)]
    public class TelemetryRow : ReportRowBase
    {
        /// <summary>
        /// Values and DecimalPlaces are parallel lists: index i in each belongs to the same
        /// channel, and both lookups rely on this.
        /// </summary>
        public IList<ITelemetryValue> Values { get; private set; }
        public IList<int> DecimalPlaces { get; private set; }

        public TelemetryRow(IReport myReport, DataRow row, IList<IReportChannel> channels, IList<int> decimalPlaces)
            : base(myReport, row)
        {
            if (channels == null)
            {
                throw new ArgumentNullException("channels");
            }
            if (decimalPlaces == null)
            {
                throw new ArgumentNullException("decimalPlaces");
            }
            // Channels and precisions are paired by index, so both lists must be the same length.
            if (channels.Count != decimalPlaces.Count)
            {
                throw new System.ArgumentException("Mismatched telemetry channel and decimal precision data.");
            }

            this.Values = new List<ITelemetryValue>();
            this.DecimalPlaces = new List<int>();

            for (int i = 0; i < channels.Count; i++)
            {
                this.Values.Add(new TelemetryValue(channels[i]));
                this.DecimalPlaces.Add(decimalPlaces[i]);
            }
        }

        public override double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth, double rowHeight)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            float timeColumnWidth = ReportPrinter.GetTimeColumnWidth(g, font, MyReport);
            int cellCount = this.Values.Count;
            // Example: with maxWidth 700, a time column of 100, a margin of 10 and 4 cells, each
            // cell is (700 - 100 - 3*10) / 4 = 142.5 wide. With no channels this divides by zero,
            // but the loop below then draws nothing.
            double columnWidth = (maxWidth - timeColumnWidth - (cellCount - 1) * ReportPrinter.GetColumnMargin(g, font, MyReport)) / cellCount;

            double cellX = x + timeColumnWidth;

            // The timestamp is always drawn in black; coloring applies only to the value cells.
            g.DrawString(this.TimestampString, font, Brushes.Black, (float)x, (float)y);

            foreach (ITelemetryValue value in this.Values)
            {
                RectangleF cellRect = new RectangleF((float)cellX, (float)y, (float)columnWidth, (float)rowHeight);

                Color textColor = Color.Black;

                // The fill covers the whole cell and is painted before the text, for Warning and
                // Critical states only.
                if (MyReport.ColorTelemetry && value.State != LoggedChannelState.Normal)
                {
                    Color cellColor;

                    if (value.State == LoggedChannelState.Critical)
                    {
                        cellColor = Report.CriticalBackgroundColor;
                        textColor = Report.CriticalForegroundColor;
                    }
                    else
                    {
                        cellColor = Report.WarningBackgroundColor;
                        textColor = Report.WarningForegroundColor;
                    }

                    using (SolidBrush brush = new SolidBrush(cellColor))
                    {
                        g.FillRectangle(brush, cellRect);
                    }
                }

                using (SolidBrush brush = new SolidBrush(textColor))
                {
                    // right align the string within the cell so headers align with values
                    string val = value.ToString();
                    double valueWidth = g.MeasureString(val, font).Width;
                    // The text rectangle is shifted so its right edge sits on the cell's right
                    // edge. For a cell at x 200, 142.5 wide, holding text 40 wide, the text starts
                    // at 302.5.
                    cellRect = new RectangleF((float)(cellRect.X + (cellRect.Width - valueWidth)), cellRect.Y, (float)valueWidth, cellRect.Height);

                    g.DrawString(value.ToString(), font, brush, cellRect);
                }

                // The next cell starts one column width plus one margin to the right, which
                // matches the margins subtracted when the width was computed.
                cellX += columnWidth + ReportPrinter.GetColumnMargin(g, font, MyReport);
            }

            return rowHeight;
        }

        /// <summary>
        /// Handles two row shapes. Rows with a NetworkName column are matched on network, unit id
        /// and channel number, and carry an analog state. Other rows are matched on channel name
        /// alone and leave the state Normal. A reading whose channel is not in this row is ignored.
        /// </summary>
        public void AssignValue(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            int decimalPlaces = 0;
            ITelemetryValue tValue = null;
            LoggedChannelState state = LoggedChannelState.Normal;

            if (row.Table.Columns.Contains("NetworkName"))
            {
                string networkName = (string)row["NetworkName"];
                // UnitID is compared against each channel's SiteId.
                int unitId = (int)Convert.ChangeType(row["UnitID"], typeof(int));
                int channel = (int)Convert.ChangeType(row["ChannelNumber"], typeof(int));

                tValue = this.GetTelemetryValue(networkName, unitId, channel, ref decimalPlaces);
                if (tValue != null)
                {
                    // In this shape MeterValue must be a double, while the name-matched shape
                    // below casts it directly to float; each cast throws if the column type
                    // differs.
                    tValue.Value = (float)(double)row["MeterValue"];
                }
                // The state id is rounded to the nearest whole number before the enum cast, so 0.6
                // becomes 1 (Critical).
                state = (LoggedChannelState)(int)Math.Round((double)Convert.ChangeType(row["AnalogStateID"], typeof(double)));
            }
            else
            {
                tValue = this.GetTelemetryValue((string)row["ChannelName"], ref decimalPlaces);
                if (tValue != null)
                {
                    tValue.Value = (float)row["MeterValue"];
                }
            }

            // Only the first reading for a channel sets its precision, state and assigned flag. A
            // later reading still overwrites Value above but keeps the earlier state.
            if (tValue != null && !tValue.IsAssigned)
            {
                tValue.DecimalPlaces = decimalPlaces;
                tValue.State = state;
                tValue.IsAssigned = true;
            }
        }

        /// <summary>
        /// Linear search for the first cell whose channel matches all three keys. On a match,
        /// decimalPlaces is taken from the parallel list; with no match, it keeps the caller's
        /// value and null is returned.
        /// </summary>
        protected ITelemetryValue GetTelemetryValue(string networkName, int siteId, int channelNumber, ref int decimalPlaces)
        {
            ITelemetryValue tValue = null;
            for (int i = 0; i < this.Values.Count; i++)
            {
                ITelemetryValue tValue2 = this.Values[i];
                if (tValue2.ChannelDefinition.NetworkName == networkName && tValue2.ChannelDefinition.SiteId == siteId && tValue2.ChannelDefinition.ChannelNumber == channelNumber)
                {
                    tValue = tValue2;
                    decimalPlaces = this.DecimalPlaces[i];
                    break;
                }
            }
            return tValue;
        }

        /// <summary>
        /// The name comparison ignores case under the current culture, so "Flow" matches "FLOW". If
        /// two channels share a name, the first one wins.
        /// </summary>
        protected ITelemetryValue GetTelemetryValue(string channelName, ref int decimalPlaces)
        {
            ITelemetryValue tValue = null;
            for (int i = 0; i < this.Values.Count; i++)
            {
                ITelemetryValue tValue2 = this.Values[i];
                if (tValue2.ChannelDefinition.ChannelName.Equals(channelName, StringComparison.CurrentCultureIgnoreCase))
                {
                    tValue = tValue2;
                    decimalPlaces = this.DecimalPlaces[i];
                    break;
                }
            }
            return tValue;
        }
    }
}
