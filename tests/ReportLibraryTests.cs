using System.Diagnostics;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF;
using Xunit;

namespace ValreVex.Tests
{
    public class ReportLibraryTests
    {
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        /// <summary>
        /// The text a PDF reader extracts from the file, through poppler's pdftotext.
        /// </summary>
        private static string ExtractText(string pdf)
        {
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -");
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
        public void TextDrawnOnAPdfPageIsReadBackFromTheFile()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-library-page.pdf");
            PdfDocument document = new PdfDocument();
            IPdfPage page = document.AddPage(612, 792);
            page.Graphics.Font = new Font("DejaVu Sans", 12, FontFile);
            page.Graphics.Brush = new SolidColorBrush(Colors.Black);
            page.Graphics.Pen = new Pen(Colors.Black, 1);
            page.Graphics.DrawString(72, 72, "Alarm report 42");
            page.Graphics.DrawRectangle(70, 100, 200, 40);
            page.Graphics.DrawString(76, 110, "Site A");
            page.Graphics.Flush();
            document.Generate(path);

            string text = ExtractText(path);
            Assert.Contains("Alarm report 42", text);
            Assert.Contains("Site A", text);
        }
    }
}
