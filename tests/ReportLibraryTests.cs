using System.Diagnostics;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Xunit;

namespace ValreVex.Tests
{
    public class ReportLibraryTests
    {
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        /// <summary>
        /// The text a PDF reader extracts from the file, through poppler's pdftotext.
        /// </summary>
        internal static string ExtractText(string pdf)
        {
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return text;
            }
        }

        [Fact]
        public void ReportWithTextAndTableIsPublishedToPdf()
        {
            Style style = new Style(new Font("DejaVu Sans", 11, FontFile), new SolidColorBrush(Colors.Black));

            Report report = new Report();
            ISection section = report.AddSection();
            IText title = section.AddText();
            title.Style = style;
            title.AddContent("Daily alarm summary");

            ITable table = section.AddTable();
            string[][] rows = { new[] { "Site", "Alarms" }, new[] { "North pump", "3" }, new[] { "South tank", "0" } };
            foreach (string[] row in rows)
            {
                ITableRow tableRow = table.AddRow();
                foreach (string value in row)
                {
                    IText text = tableRow.AddCell().AddText();
                    text.Style = style;
                    text.AddContent(value);
                }
            }

            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-library-table.pdf");
            report.Publish(path, FileFormat.PDF);

            string extracted = ExtractText(path);
            Assert.Contains("Daily alarm summary", extracted);
            // Cells of a row stand side by side on one line of the page.
            Assert.Matches(@"North pump\s+3", extracted);
            Assert.Matches(@"South tank\s+0", extracted);
        }
    }
}
