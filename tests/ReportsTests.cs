using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Reports;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    public class ReportsTests
    {
        private static OrderedReportChannel Channel(int position, int siteId, int channelNumber)
        {
            return new OrderedReportChannel { Position = position, SiteId = siteId, ChannelNumber = channelNumber, NetworkName = "Net" };
        }

        [Fact]
        public void TelemetryColumnsFollowPositionThenSiteThenChannelWithUnplacedChannelsLast()
        {
            var unplaced = new OrderedReportChannel { SiteId = 1, ChannelNumber = 0, NetworkName = "Net" };
            var channels = new List<OrderedReportChannel>
            {
                unplaced, Channel(2, 1, 0), Channel(1, 2, 5), Channel(1, 2, 3), Channel(1, 1, 9)
            };

            channels.Sort();

            Assert.Equal(new[] { Channel(1, 1, 9), Channel(1, 2, 3), Channel(1, 2, 5), Channel(2, 1, 0), unplaced }, channels);
        }

        [Fact]
        public void ReportCellShowsTheValueToItsDecimalPlacesAndStaysBlankWithoutData()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var cell = new TelemetryValue(Channel(1, 1, 1)) { Value = 3.14159F, DecimalPlaces = 2, IsAssigned = true };
                Assert.Equal("3.14", cell.ToString());

                cell.DecimalPlaces = 0;
                Assert.Equal("3", cell.ToString());

                cell.Value = float.NaN;
                Assert.Equal("", cell.ToString());

                Assert.Equal("", new TelemetryValue(Channel(1, 1, 1)) { Value = 7F, IsAssigned = false }.ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WarningEventRowsTakeTheWarningColoursAndErrorRowsTheCriticalOnes()
        {
            if (SiteManager.Networks == null) SiteManager.Initialize();
            var events = new DataTable();
            events.Columns.Add("UTCDateTime", typeof(DateTime));
            events.Columns.Add("NetworkName", typeof(string));
            events.Columns.Add("UnitID", typeof(int));
            events.Columns.Add("EventCategoryID", typeof(int));
            events.Columns.Add("EventMessage", typeof(string));
            foreach (var category in new[] { EventCategory.Warning, EventCategory.Error })
            {
                var row = new EventRow(new Report(), events.Rows.Add(DateTime.UtcNow, "Net", 1, (int)category, "Door"));
                using (var bitmap = new Bitmap(400, 20))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var font = new Font("Arial", 8F))
                {
                    row.Draw(new ReportGraphics(graphics), font, 0, 0, 400, 20);
                    Color expected = category == EventCategory.Warning ? Report.WarningBackgroundColor : Report.CriticalBackgroundColor;
                    Assert.Equal(expected.ToArgb(), bitmap.GetPixel(399, 10).ToArgb());
                }
            }
        }
    }
}
