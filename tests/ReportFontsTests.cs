using System.Diagnostics;
using System.Drawing;
using Infragistics.Documents.Reports.Report;
using ValreVex.AutoPilot.Reports;
using Xunit;

namespace ValreVex.Tests
{
    public class ReportFontsTests
    {
        [Fact]
        public void ReportTextInTheReportFontsIsPublishedToPdf()
        {
            // What ReportPrinter does for a PDF copy: a page per printed page, each string drawn through
            // ReportGraphics in the report's System.Drawing fonts (Arial, not installed here: the system
            // substitutes a family for it), then the report published on EndPrint.
            Infragistics.Documents.Reports.Report.Report pdfReport = new Infragistics.Documents.Reports.Report.Report();
            using (Bitmap bitmap = new Bitmap(850, 1100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font title = new FontSettings("Arial", 24F, FontStyle.Bold).CreateFont())
            using (Font row = new FontSettings("Arial", 10F).CreateFont())
            {
                ReportGraphics g = new ReportGraphics(graphics);
                g.PdfPage = pdfReport.AddSection().AddPage(850 * ReportGraphics.DpiFactor, 1100 * ReportGraphics.DpiFactor);
                g.DrawString("Daily alarm summary", title, Brushes.Black, 100, 100);
                g.DrawString("North pump: 3 alarms", row, Brushes.Black, 100, 100 + title.Height);
            }
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-fonts.pdf");
            pdfReport.Publish(path, FileFormat.PDF);

            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "\"" + path + "\" -");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string extracted = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Contains("Daily alarm summary", extracted);
                Assert.Contains("North pump: 3 alarms", extracted);
            }
        }
    }
}
