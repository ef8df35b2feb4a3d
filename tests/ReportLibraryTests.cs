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

        /// <summary>
        /// The first page of the PDF as pdftoppm draws it, dpi / 72 pixels to a point.
        /// </summary>
        internal static System.Drawing.Bitmap RenderPage(string pdf, int dpi)
        {
            using (Process process = Process.Start("pdftoppm", "-r " + dpi + " -png -singlefile \"" + pdf + "\" \"" + pdf + "\""))
                process.WaitForExit();
            return new System.Drawing.Bitmap(pdf + ".png");
        }

        private static string FillPage(Brush brush, float x, float y, float width, float height, string name)
        {
            Report report = new Report();
            ICanvas canvas = report.AddSection().AddPage(300, 300).AddCanvas(0, 0);
            canvas.Brush = brush;
            canvas.FillRectangle(x, y, width, height);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name + ".pdf");
            report.Publish(path, FileFormat.PDF);
            return path;
        }

        [Fact]
        public void HorizontalBrickHatchHasAMortarLineEveryFourPointsInPdf()
        {
            string path = FillPage(new HatchBrush(HatchStyle.HorizontalBrick, Colors.Black, Colors.White), 40, 40, 64, 64, "report-library-brick");
            using (System.Drawing.Bitmap page = RenderPage(path, 576))
            {
                int lines = 0;
                bool wasDark = false;
                for (int y = 42 * 8; y < 102 * 8; y++)
                {
                    bool dark = true;
                    for (int x = 42 * 8; x < 102 * 8; x += 4)
                        dark &= page.GetPixel(x, y).GetBrightness() < 0.5f;
                    if (dark && !wasDark)
                        lines++;
                    wasDark = dark;
                }
                // 60 points of wall hold 15 courses of bricks, each under a mortar line.
                Assert.Equal(15, lines);
            }
        }

        [Fact]
        public void GradientAtNinetyDegreesRunsFromTopToBottomOfItsAreaInPdf()
        {
            // The canvas stands away from the page's corner: the area is at 100,150 on the page.
            Report report = new Report();
            ICanvas canvas = report.AddSection().AddPage(300, 300).AddCanvas(50, 60);
            canvas.Brush = new LinearGradientBrush(new Color(255, 0, 0), new Color(0, 0, 255), 90);
            canvas.FillRectangle(50, 90, 160, 80);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-library-gradient.pdf");
            report.Publish(path, FileFormat.PDF);
            using (System.Drawing.Bitmap page = RenderPage(path, 72))
            {
                System.Drawing.Color top = page.GetPixel(180, 152), bottom = page.GetPixel(180, 227);
                Assert.True(top.R > 200 && top.B < 55, "top " + top);
                Assert.True(bottom.B > 200 && bottom.R < 55, "bottom " + bottom);
            }
        }

        [Fact]
        public void ChangingOneCellsSharedAlignmentLeavesTheOtherCellsAlone()
        {
            ITableRow row = new Report().AddSection().AddTable().AddRow();
            ITableCell first = row.AddCell(), second = row.AddCell();
            first.Alignment = ContentAlignment.Center;
            second.Alignment = ContentAlignment.Center;
            // The shared instance refuses the change; the cell takes a new ContentAlignment instead.
            Assert.NotNull(Record.Exception(() => first.Alignment.Vertical = Alignment.Middle));
            Assert.Equal(Alignment.Top, second.Alignment.Vertical);
        }

        [Fact]
        public void ChangingOnePatternedTextsAlignmentLeavesTheOtherTextsAlone()
        {
            ISection section = new Report().AddSection();
            IText first = section.AddText(), second = section.AddText();
            first.ApplyPattern(new TextPattern());
            second.ApplyPattern(new TextPattern());
            // Both hold the pattern's shared Left preset, which refuses the change.
            Assert.NotNull(Record.Exception(() => first.Alignment.Horizontal = Alignment.Center));
            Assert.Equal(Alignment.Left, second.Alignment.Horizontal);
        }

        [Fact]
        public void SelfClosingEncryptorKeepsItsCipher()
        {
            Report report = new Report();
            report.Load(new System.IO.StringReader("<Report><Preferences><PDF><Encryptor Cipher=\"AES\"/></PDF></Preferences></Report>"));
            Assert.Equal(Infragistics.Documents.Reports.PDF.CipherType.AES, report.Preferences.PDF.Encryptor.Cipher);
        }

        /// <summary>
        /// The bottom edge of each word's box on the first page, as pdftotext -bbox gives it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, float> WordBottoms(string pdf)
        {
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-bbox \"" + pdf + "\" -");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            var bottoms = new System.Collections.Generic.Dictionary<string, float>();
            using (Process process = Process.Start(start))
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(process.StandardOutput.ReadToEnd(), "yMax=\"([0-9.]+)\">([^<]*)</word>"))
                    bottoms[m.Groups[2].Value] = float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            return bottoms;
        }

        [Fact]
        public void QuickTextWindowsLineEndIsOneLineBreak()
        {
            Report report = new Report();
            report.AddSection().AddQuickText("First\r\nSecond\nThird").Font = new Font("DejaVu Sans", 11, FontFile);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-library-quicktext.pdf");
            report.Publish(path, FileFormat.PDF);
            var bottoms = WordBottoms(path);
            float lineHeight = bottoms["Third"] - bottoms["Second"];
            Assert.InRange(bottoms["Second"] - bottoms["First"], lineHeight - 1, lineHeight + 1);
        }

        [Fact]
        public void MetafileTextOnItsBaselineSitsBelowTextOnItsBottom()
        {
            // A placeable metafile, 1440 units to the inch: a 36-point font, then "Hg" aligned on its
            // baseline (TA_BASELINE, 24) and "Ok" on its bottom (TA_BOTTOM, 8), both at y = 720.
            var data = new System.IO.MemoryStream();
            var w = new System.IO.BinaryWriter(data);
            w.Write(0x9AC6CDD7); w.Write((short)0);
            foreach (short v in new short[] { 0, 0, 2880, 1440, 1440 }) w.Write(v);
            w.Write(0); w.Write((short)0); w.Write(new byte[18]);
            w.Write(13); w.Write((short)0x02FB); w.Write((short)-720); w.Write(new byte[18]);
            w.Write(4); w.Write((short)0x012D); w.Write((short)0);
            foreach (var text in new[] { new { Align = 24, Word = "Hg", X = 100 }, new { Align = 8, Word = "Ok", X = 1400 } })
            {
                w.Write(4); w.Write((short)0x012E); w.Write((short)text.Align);
                w.Write(7); w.Write((short)0x0521); w.Write((short)2); w.Write(System.Text.Encoding.ASCII.GetBytes(text.Word));
                w.Write((short)720); w.Write((short)text.X);
            }
            w.Write(3); w.Write((short)0);

            Report report = new Report();
            report.AddSection().AddMetafile(new Metafile(data));
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-library-metafile.pdf");
            report.Publish(path, FileFormat.PDF);
            var bottoms = WordBottoms(path);
            // Both stand on one line; the baseline-aligned word drops below it by the font's descent.
            Assert.True(bottoms["Hg"] > bottoms["Ok"] + 3, "Hg " + bottoms["Hg"] + ", Ok " + bottoms["Ok"]);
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
