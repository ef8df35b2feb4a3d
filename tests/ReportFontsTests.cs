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

        [Fact]
        public void MonospacedFontIsMarkedFixedPitchInPdf()
        {
            // The font descriptor's Flags take bit 1 from the 'post' table's isFixedPitch field.
            Infragistics.Documents.Reports.Report.Report report = new Infragistics.Documents.Reports.Report.Report();
            Infragistics.Documents.Reports.Report.Text.IText text = report.AddSection().AddText();
            text.AddContent("Site 12", new Infragistics.Documents.Reports.Report.Text.Style(new Infragistics.Documents.Reports.Graphics.Font("DejaVu Sans Mono", 11,
                "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf"), new Infragistics.Documents.Reports.Graphics.SolidColorBrush(Infragistics.Documents.Reports.Graphics.Colors.Black)));
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-fonts-mono.pdf");
            report.Publish(path, FileFormat.PDF);
            string pdf = System.Text.Encoding.GetEncoding(28591).GetString(System.IO.File.ReadAllBytes(path));
            Assert.Equal(1, int.Parse(System.Text.RegularExpressions.Regex.Match(pdf, @"/Flags (\d+)").Groups[1].Value) & 1);
        }
    }
}
