using System.Diagnostics;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using Xunit;

namespace ValreVex.Tests
{
    public class ReportFontsTests
    {
        [Fact]
        public void TextInASystemDrawingFontIsPublishedToPdf()
        {
            Report report = new Report();
            ISection section = report.AddSection();
            // Neither family is installed here: the TrueType data comes from the fonts the system substitutes.
            IText title = section.AddText();
            title.Style = new Style(new Font(new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold)), new SolidColorBrush(Colors.Black));
            title.AddContent("Daily alarm summary");
            IText line = section.AddText();
            line.Style = new Style(new Font(new System.Drawing.Font("Arial", 10)), new SolidColorBrush(Colors.Black));
            line.AddContent("North pump: 3 alarms");

            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-system-font.pdf");
            report.Publish(path, FileFormat.PDF);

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
