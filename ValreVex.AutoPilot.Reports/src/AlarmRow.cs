using System;
using System.Drawing;
using System.Data;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Logging;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Contains data about an alarm which is being printed.
    /// </summary>
    /// 
    [ReportRowSortOrder(3)]
    public class AlarmRow : SiteRowBase
    {
        /// <summary>
        /// Gets the type of the alarm.
        /// </summary>
        /// 
        public AlarmType AlarmType { get; set; }

        /// <summary>
        /// Gets the severity of the alarm.
        /// </summary>
        /// 
        public AlarmSeverity AlarmSeverity { get; set; }

        /// <summary>
        /// Gets the local name of the channel.
        /// </summary>
        /// 
        public string ChannelName { get; set; }

        /// <summary>
        /// Gets the alarm message.
        /// </summary>
        /// 
        public string Message { get; set; }

        /// <summary>
        /// Gets the number which identifies the alarm source.
        /// </summary>
        /// 
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Gets the priority of the alarm.
        /// </summary>
        /// 
        public int Priority { get; set; }

        /// <summary>
        /// Gets the time when the alarm became inactive.
        /// </summary>
        /// 
        public DateTime InactiveTime { get; set; }

        /// <summary>
        /// The type of the source that triggered the alarm.
        /// </summary>
        /// 
        public int AlarmClass { get; set; }

        /// <summary>
        /// The sequence number of the source object.
        /// </summary>
        /// 
        public int SourceIndex { get; set; }

        /// <summary>
        /// Whether the alarm is active, idle, or an incident.
        /// </summary>
        public AlarmDisposition Disposition { get; set; }


        /// <summary>
        /// Gets a string representation of the duration of the alarm.
        /// </summary>
        /// 
        public string DurationString
        {
            get
            {
                string durationString = "";
                switch (Disposition)
                {
                    case AlarmDisposition.ActiveIncident:
                        durationString = "(Active)";
                        break;
                    case AlarmDisposition.Incident:
                        durationString = "(Incident)";
                        break;
                    case AlarmDisposition.ActiveIdle:
                        // An inactive time before the start time, including the MinValue stored
                        // for a null database value, is shown as "(Unknown)" rather than as a
                        // negative duration.
                        if (InactiveTime >= Timestamp)
                        {
                            durationString = AlarmBase.GetDurationString(InactiveTime - Timestamp);
                        }
                        else
                        {
                            durationString = "(Unknown)";
                        }
                        break;
                    default:
                        break;
                }
                return durationString;
            }
        }


        /// <summary>
        /// The full alarm message.
        /// </summary>
        public string FullAlarmText
        {
            get
            {
                return AlarmLog.GetLogString(AlarmType, AlarmSeverity, ChannelName, ChannelNumber,
                    Message, Priority);
            }
        }

        public uint UniqueSourceIdentifier
        {
            get { return AlarmBase.GetUniqueSourceIdentifier(AlarmClass, SourceIndex); }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmRow"/> class.
        /// </summary>
        /// 
        public AlarmRow(IReport myReport, DataRow row) : base(myReport, row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            // Convert.ChangeType accepts any numeric column type (for example short or long)
            // before the cast to int. A DBNull value throws InvalidCastException.
            this.AlarmType = (AlarmType)(int)Convert.ChangeType(row["AlarmTypeID"], typeof(int));
            this.AlarmSeverity = (AlarmSeverity)(int)Convert.ChangeType(row["AlarmSeverityID"], typeof(int));
            this.ChannelName = (string)row["ChannelName"];
            this.Message = (string)row["AlarmMessage"];
            this.ChannelNumber = (int)Convert.ChangeType(row["ChannelNumber"], typeof(int));
            // This is a direct unbox, so the Priority column must hold a byte exactly; any other
            // type throws.
            this.Priority = (byte)row["Priority"];
            this.InactiveTime = row["UTCInactiveTime"] == DBNull.Value ?
                System.DateTime.MinValue : (DateTime)row["UTCInactiveTime"];
            // The value is marked Local first, yet it is then converted with ToLocalTime below.
            // For a Local-kind value, ToLocalTime returns it unchanged.
            InactiveTime = System.DateTime.SpecifyKind(InactiveTime, System.DateTimeKind.Local);
            AlarmClass = (int)Convert.ChangeType(row["AlarmClass"], typeof(int));
            SourceIndex = (int)Convert.ChangeType(row["SourceIndex"], typeof(int));
            Disposition = (AlarmDisposition)Convert.ChangeType(row["Disposition"], typeof(int));
            // MinValue stands for "never became inactive" and is left unconverted, so
            // DurationString can detect it.
            if (InactiveTime > DateTime.MinValue)
            {
                InactiveTime = InactiveTime.ToLocalTime();
            }
        }


        /// <summary>
        /// Prints this alarm message on the specified surface.
        /// </summary>
        /// 
        /// <param name="g">The surface on which the alarm will be printed.</param>
        /// <param name="font">The font to use while drawing alarm text.</param>
        /// <param name="x">The x location where the alarm message will be printed.</param>
        /// <param name="y">The y location where the alarm message will be printed.</param>
        /// <param name="maxWidth">The maximum width of the alarm message.</param>
        /// <param name="rowHeight">The height of each row of text.</param>
        /// 
        /// <returns>The height required to print the message.</returns>
        /// 
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="g">g</paramref> is null.</exception>
        /// 
        public override double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth, double rowHeight)
        {
            if (g == null) throw new ArgumentNullException("g");
            Color foreColor = Color.Black;
            // Critical alarms get the critical colours. Every other severity falls back to the
            // warning colours.
            if (MyReport.ColorAlarms)
            {
                Color backColor;
                if (AlarmSeverity == AlarmSeverity.Critical)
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
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                g.DrawString(TimestampString, font, brush, (float)x, (float)y);
                // Columns are laid out left to right by adding each column's width. The widths
                // come from ReportPrinter, so the same columns line up across all rows.
                x += ReportPrinter.GetTimeColumnWidth(g, font, MyReport);

                g.DrawString(SiteName, font, brush, (float)x, (float)y);
                x += ReportPrinter.GetSiteNameColumnWidth(g, font, MyReport);

                float durationWidth = ReportPrinter.GetDurationColumnWidth(g, font, MyReport);
                g.DrawRightAlignedString(DurationString, font, brush,
                    new RectangleF((float)x, (float)y, durationWidth, font.Height));
                x += durationWidth;

                g.DrawString(FullAlarmText, font, brush, (float)x, (float)y);
            }
            // Each row always takes one fixed-height line. Long text is not wrapped and may run
            // past maxWidth.
            return rowHeight;
        }
    }
}
