/*
 * Lays an IReport out on the pages of a PrintDocument and, when PdfPath is set, copies every page
 * into a PDF that is published when the job ends. The constructor fixes paper and margins, finds
 * the date range of the rows and subscribes to the document's events. Print starts the job and
 * BeginPrint resets the cursor. Each PrintPage call draws the report header on the first page
 * only, then the page header with column headers, the page footer and as many rows as fit.
 * EndPrint publishes the PDF and, by default, disposes the printer.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Infragistics.Documents.Reports.Report;

namespace ValreVex.AutoPilot.Reports
{
    internal sealed class ReportPrinter : IDisposable
    {
        private PrintDocument m_document;
        private IReport m_myReport;
        /// <summary>
        /// The cursor into m_sections and its rows. PrintPage resumes from it, and BeginPrint
        /// resets it for each job.
        /// </summary>
        private int m_sectionIndex;
        private int m_rowIndex;
        private System.Collections.Generic.IList<ISection> m_sections;
        private int m_currentPage = 1;
        /// <summary>
        /// These stay at MaxValue and MinValue when the date range is off or no section has rows,
        /// and GetHeaderLines then leaves the date range line out.
        /// </summary>
        private DateTime m_startDate = DateTime.MaxValue;
        private DateTime m_endDate = DateTime.MinValue;
        /// <summary>
        /// The date of the last day heading drawn. It survives page and section changes, so a
        /// heading is drawn only when the date changes.
        /// </summary>
        private DateTime m_lastDate = DateTime.MinValue.Date;
        private Infragistics.Documents.Reports.Report.Report m_pdfReport;
        private Infragistics.Documents.Reports.Report.Section.ISection m_pdfSection;
        private ReportPrinterFonts m_fonts;

        private volatile bool m_isPrinting;

        public bool IsPrinting
        {
            get { 
                return m_isPrinting;
            }
        }

        /// <summary>
        /// Set to true in the constructor. While true, EndPrint disposes the printer, which
        /// detaches its handlers from the document.
        /// </summary>
        public bool SelfDestruct { get; set; }
        public string PdfPath { get; set; }

        public ReportPrinter(IReport myReport, PrintDocument document) : this(myReport, document, "")
        { }

        public ReportPrinter(IReport myReport, PrintDocument document, string pdfPath)
        {
            if (myReport == null)
                throw new ArgumentNullException("myReport");
            if (document == null)
                throw new ArgumentNullException("document");

            SelfDestruct = true;
            m_myReport = myReport;
            m_document = document;
            PdfPath = pdfPath;

            // Mono sizes the preview's pages by the paper alone and has CUPS turn pages it already
            // drew landscape, so a landscape report is laid out on its paper turned sideways.
            PaperSize paper = document.DefaultPageSettings.PaperSize;
            // Example: Letter paper stored as 850 by 1100 with a landscape report compares true ==
            // true, so the paper becomes 1100 by 850. A portrait report on the same paper compares
            // false == true and keeps the paper as it is.
            if ((myReport.Orientation == ReportOrientation.Landscape) == (paper.Height > paper.Width))
                document.DefaultPageSettings.PaperSize = new PaperSize(paper.PaperName, paper.Height, paper.Width);
            // The turn is already in the paper size, so the Landscape flag is cleared.
            document.DefaultPageSettings.Landscape = false;
            document.DefaultPageSettings.Margins = myReport.Margins;

            m_sections = m_myReport.GetSections();

            // Finds the earliest and latest timestamps over every row of every section; the scan
            // is skipped when the date range is not shown.
            if (m_myReport.ShowDateRange.Enabled)
            {
                foreach (ISection section in m_sections)
                {
                    foreach (IReportRow row in section.Rows)
                    {
                        if (row.Timestamp < m_startDate)
                            m_startDate = row.Timestamp;
                        if (row.Timestamp > m_endDate)
                            m_endDate = row.Timestamp;
                    }
                }
            }            
            m_fonts = new ReportPrinterFonts(m_myReport);

            document.PrintPage += new PrintPageEventHandler(document_PrintPage);
            document.BeginPrint += new PrintEventHandler(document_BeginPrint);
            document.EndPrint += new PrintEventHandler(document_EndPrint);
        }

        public void Print()
        {
            m_isPrinting = true;
            m_document.Print();
        }

        public static float GetColumnMargin(ReportGraphics g, Font f, IReport report)
        {
            // A width of zero or less on the report means it has not been measured yet. The
            // measured width of three spaces is stored back so later calls, including calls from
            // rows, reuse it. The time, duration and site-name widths below are cached the same
            // way.
            if (report.ColumnMargin <= 0)
                report.ColumnMargin = g.MeasureString("   ", f).Width;
            return report.ColumnMargin;
        }

        public static float GetTimeColumnWidth(ReportGraphics g, Font f, IReport report)
        {
            if (report.TimeColumnWidth <= 0)
                report.TimeColumnWidth = g.MeasureString(report.FormatTimestamp(DateTime.Now.Date.AddSeconds(-1)), f).Width;
            return report.TimeColumnWidth;
        }

        public static float GetDurationColumnWidth(ReportGraphics g, Font f, IReport report)
        {
            if (report.DurationColumnWidth <= 0)
                report.DurationColumnWidth = g.MeasureString(TimeSpan.FromDays(1000).ToString(), f).Width;
            return report.DurationColumnWidth;
        }

        public static float GetSiteNameColumnWidth(ReportGraphics g, Font f, IReport report)
        {
            // Takes the widest name in report.Sites. With no sites the width stays at zero or
            // below, so the next call scans again.
            float retval = report.SiteNameColumnWidth;
            if (retval <= 0)
            {
                foreach (ReportSite site in report.Sites)
                {
                    string siteName = report.GetSiteName(site.NetworkName, site.SiteId);
                    float width = GetSiteNameColumnWidth(g, f, siteName);
                    retval = Math.Max(retval, width);
                }
                report.SiteNameColumnWidth = retval;
            }
            return retval;
        }

        private static float GetSiteNameColumnWidth(ReportGraphics g, Font f, string siteName)
        {
            return g.MeasureString(siteName, f).Width;
        }

        private string[,] GetHeaderLines(ReportHeaderItemLocation location, ref int count, string extraText)
        {
            // A grid of four lines by three columns, with the column index taken from the
            // alignment's integer value. Four lines are enough because at most four items are
            // placed. Cells start as empty strings so SetHeaderLine can test their Length.
            string[,] retval = new string[4,3];
            for (int i = 0; i < retval.GetLength(0); i++)
                for (int j = 0; j < retval.GetLength(1); j++)
                    retval[i,j] = "";
            // count ends as one past the highest line index used, which is how many lines the
            // caller draws.
            count = 0;

            if (m_myReport.ShowDateRange.Enabled && m_myReport.ShowDateRange.Location == location &&
                    this.m_startDate != DateTime.MaxValue && m_endDate != DateTime.MinValue)
            {
                string text = m_startDate.Date.ToShortDateString() + " to " + m_endDate.Date.ToShortDateString();
                int index = SetHeaderLine(m_myReport.ShowDateRange.Alignment, text, retval, false) + 1;
                if (index > count)
                    count = index;
            }

            if (m_myReport.ShowPageNumber.Enabled && m_myReport.ShowPageNumber.Location == location)
            {
                string text = "Page " + m_currentPage.ToString();
                int index = SetHeaderLine(m_myReport.ShowPageNumber.Alignment, text, retval, false) + 1;
                if (index > count)
                    count = index;
            }

            if (m_myReport.ShowTodaysDate.Enabled && m_myReport.ShowTodaysDate.Location == location)
            {
                string text = DateTime.Today.ToLongDateString();
                int index = SetHeaderLine(m_myReport.ShowTodaysDate.Alignment, text, retval, false) + 1;
                if (index > count)
                    count = index;
            }

            if (extraText != null && extraText.Length > 0)
            {
                string text = extraText;
                int index = SetHeaderLine(ReportHeaderItemAlignment.Left, text, retval, true) + 1;
                if (index > count)
                    count = index;
            }
            return retval;
        }

        private static int SetHeaderLine(ReportHeaderItemAlignment alignment, string text, string[,] lines, bool forceNewLine)
        {
            int index = 0;
            if (forceNewLine)
            {
                for (int i = 0; i < lines.GetLength(0); i++)
                {
                    bool empty = true;
                    for (int j = 0; j < lines.GetLength(1); j++)
                    {
                        if (lines[i, j].Length > 0)
                        {
                            empty = false;
                            break;
                        }
                    }
                    if (empty)
                    {
                        index = i;
                        break;
                    }
                }
            }
            while (lines[index, (int)alignment].Length > 0)
            {
                index++;
            }
            lines[index, (int)alignment] = text;
            return index;
        }

        private double DrawReportHeaderLines(ReportGraphics g, Font f, double x, double y, double maxWidth, ReportHeaderItemLocation location, string extraText)
        {
            int count = 0;
            string[,] lines = this.GetHeaderLines(location, ref count, extraText);
            // Each line draws up to three strings at the same y, one for each alignment column.
            for (int i = 0; i < count; i++)
            {
                string text = lines[i, (int)ReportHeaderItemAlignment.Left];
                if (text.Length > 0)
                {
                    g.DrawString(text, f, Brushes.Black, (float)x, (float)y);
                }
                text = lines[i, (int)ReportHeaderItemAlignment.Center];
                if (text.Length > 0)
                {
                    float width = g.MeasureString(text, f).Width;
                    // Centred text is offset by half the unused width; for example, maxWidth 700
                    // and a text width of 100 put it at x + 300.
                    g.DrawString(text, f, Brushes.Black, (float)(x + ((maxWidth - width) / 2.0)), (float)y);
                }
                text = lines[i, (int)ReportHeaderItemAlignment.Right];
                if (text.Length > 0)
                {
                    float width = g.MeasureString(text, f).Width;
                    g.DrawString(text, f, Brushes.Black, (float)((x + maxWidth) - width), (float)y);
                }
                y += f.Height;
            }
            return count * f.Height;
        }

        private double DrawReportHeader(ReportGraphics g, double x, double y, double maxWidth)
        {
            double top = y;
            if (m_myReport.Title.Length > 0)
            {
                // The title is confined to a rectangle one title-font line high; the PDF copy
                // receives only the rectangle's top-left corner.
                g.DrawString(m_myReport.Title, m_fonts.Title, Brushes.Black, new RectangleF((float)x, (float)y, (float)maxWidth, (float)m_fonts.Title.Height));
                y += m_fonts.Title.Height;
            }
            y += this.DrawReportHeaderLines(g, m_fonts.Header, x, y, maxWidth, ReportHeaderItemLocation.ReportHeader, m_myReport.ReportHeaderText);
            // A blank header line follows the report header only when a title or a header line was
            // drawn.
            if (y != top)
                y += m_fonts.Header.Height;
            return y - top;
        }

        private double DrawReportFooter(ReportGraphics g, double x, double y, double maxWidth)
        {
            double height = 0.0;
            int count = 0;
            GetHeaderLines(ReportHeaderItemLocation.ReportFooter, ref count, m_myReport.ReportFooterText);
            if (count > 0)
            {
                // A blank footer line separates the report footer from the last row and is counted
                // in the returned height.
                height += m_fonts.Footer.Height;
                y += m_fonts.Footer.Height;
                height += this.DrawReportHeaderLines(g, m_fonts.Footer, x, y, maxWidth, ReportHeaderItemLocation.ReportFooter, m_myReport.ReportFooterText);
            }
            return height;
        }

        private double DrawPageHeader(ReportGraphics g, double x, double y, double maxWidth)
        {
            double top = y;
            y += this.DrawReportHeaderLines(g, m_fonts.Header, x, y, maxWidth, ReportHeaderItemLocation.PageHeader, m_myReport.PageHeaderText);

            float timeColumnWidth = GetTimeColumnWidth(g, m_fonts.Row, m_myReport);

            if (m_sectionIndex < m_sections.Count)
            {
                int colCount = m_sections[m_sectionIndex].MeterChannelHeaders.Count;
                if (colCount > 0)
                {
                    if (top != y)
                        y += m_fonts.ColumnHeader.Height;

                    // Columns share the width left after the time column and the gaps between
                    // columns. Example: maxWidth 750, a time column of 100, a margin of 20 and
                    // three columns give (750 - 100 - 40) / 3 = 203.33 each, with the first
                    // starting at x + 100.
                    double colWidth = (maxWidth - timeColumnWidth - ((colCount - 1) * GetColumnMargin(g, m_fonts.Row, m_myReport))) / colCount;
                    double curX = x + timeColumnWidth;
                    double curY1 = y;
                    // The header block has up to three rows: site name (optional), channel name,
                    // then units label. Without site names the channel name moves up to the first
                    // row.
                    double curY2 = y + (m_myReport.PrintSiteNameInColumnHeader ? m_fonts.ColumnHeader.Height : 0);
                    double curY3 = curY2 + m_fonts.ColumnHeader.Height;
                    foreach (IMeterChannelHeader col in m_sections[m_sectionIndex].MeterChannelHeaders)
                    {
                        if (m_myReport.PrintSiteNameInColumnHeader)
                            g.DrawRightAlignedString(col.SiteName, m_fonts.ColumnHeader, Brushes.Black,
                                    new RectangleF((float)curX, (float)curY1, (float)colWidth, (float)m_fonts.Header.Height));
                        g.DrawRightAlignedString(col.ChannelName, m_fonts.ColumnHeader, Brushes.Black,
                                    new RectangleF((float)curX, (float)curY2, (float)colWidth, (float)m_fonts.Header.Height));
                        if (!string.IsNullOrEmpty(col.UnitsLabel))
                            g.DrawRightAlignedString(string.Format("({0})", col.UnitsLabel), m_fonts.ColumnHeader, Brushes.Black,
                                    new RectangleF((float)curX, (float)curY3, (float)colWidth, (float)m_fonts.Header.Height));
                        curX += colWidth + GetColumnMargin(g, m_fonts.Row, m_myReport);
                    }
                    y += m_fonts.ColumnHeader.Height * (m_myReport.PrintSiteNameInColumnHeader ? 3 : 2);
                }
            }
            // The rule is drawn half a line below the headers, and one line is consumed, only when
            // something was drawn above it.
            if (y != top)
            {
                g.DrawLine(Pens.Black, (float) x, (float) (y + m_fonts.ColumnHeader.Height/2),
                    (float) (x + maxWidth), (float) (y + m_fonts.ColumnHeader.Height/2));
                y += m_fonts.ColumnHeader.Height;
            }
            return y - top;
        }

        private double DrawPageFooter(ReportGraphics g, double x, double bottom, double maxWidth)
        {
            int count = 0;
            GetHeaderLines(ReportHeaderItemLocation.PageFooter, ref count, m_myReport.PageFooterText);
            // The footer block is placed upward from the bottom margin by its line count, and the
            // rule runs through the middle of its first line.
            double y = bottom - (count * m_fonts.Footer.Height);
            double height = 0.0;
            if (count > 0)
            {
                g.DrawLine(Pens.Black, (float)x, (float)(y + m_fonts.Footer.Height / 2), (float)(x + maxWidth), (float)(y + m_fonts.Footer.Height / 2));
                y += m_fonts.Footer.Height;
                height += m_fonts.Footer.Height;
                height = this.DrawReportHeaderLines(g, m_fonts.Footer, x, y, maxWidth, ReportHeaderItemLocation.PageFooter, m_myReport.PageFooterText);
            }
            return height;
        }

        private void document_EndPrint(object sender, PrintEventArgs e)
        {
            if (m_pdfReport != null)
            {
                m_pdfReport.Publish(PdfPath, FileFormat.PDF);
            }

            // Disposal comes before m_isPrinting is cleared, so IsPrinting stays true until the
            // handlers are removed and the fonts are disposed.
            if (SelfDestruct)
                this.Dispose();

            m_isPrinting = false;
        }

        private void document_BeginPrint(object sender, PrintEventArgs e)
        {
            m_isPrinting = true;
            // Resetting the cursor, page number and last date lets a printer whose SelfDestruct is
            // false run another job on the same document.
            m_sectionIndex = 0;
            m_rowIndex = 0;
            m_currentPage = 1;
            m_lastDate = DateTime.MinValue.Date;
            if (!string.IsNullOrEmpty(PdfPath))
            {
                m_pdfReport = new Infragistics.Documents.Reports.Report.Report();
                m_pdfSection = m_pdfReport.AddSection();
            }
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Mono prints through CUPS on one PostScript Graphics for all pages, with empty bounds, that places
            // text in points whatever its page unit; the page bounds are in hundredths of an inch.
            if (e.Graphics.VisibleClipBounds.IsEmpty)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.ResetTransform();
                // Multiplying by 0.72 turns hundredths of an inch into points, so a page height of
                // 1100 becomes 792.
                e.Graphics.ScaleTransform(ReportGraphics.DpiFactor, ReportGraphics.DpiFactor);
            }
            ReportGraphics g = new ReportGraphics(e.Graphics);
            if (m_pdfReport != null)
            {
                // The PDF page uses the same scale, so a Letter page of 850 by 1100 becomes 612 by
                // 792 points.
                g.PdfPage = m_pdfSection.AddPage(e.PageBounds.Width * ReportGraphics.DpiFactor, e.PageBounds.Height * ReportGraphics.DpiFactor);
            }

            double y = e.MarginBounds.Top;
            // The report header appears on the first page only; m_currentPage is reset at the start
            // of each job.
            if (m_currentPage == 1)
            {
                y += this.DrawReportHeader(g, e.MarginBounds.Left, y, e.MarginBounds.Width);
            }
            y += DrawPageHeader(g, e.MarginBounds.Left, y, e.MarginBounds.Width);
            // The page footer is drawn before any rows because its height sets clipBottom, the
            // lowest y a row may reach.
            double footerHeight = DrawPageFooter(g, e.MarginBounds.Left, e.MarginBounds.Bottom, e.MarginBounds.Width);
            double clipBottom = e.MarginBounds.Bottom - footerHeight;

            int rowCount = 0;
            if (this.m_sectionIndex < this.m_sections.Count)
            {
                // A row is started only if one full row-font line still fits above clipBottom.
                while (((y + m_fonts.Row.Height) <= clipBottom)) {
                    if (this.m_rowIndex < this.m_sections[m_sectionIndex].Rows.Count)
                    {
                        if (m_sections[m_sectionIndex].Rows[m_rowIndex].Timestamp.Date != m_lastDate.Date)
                        {
                            // A new day on a page that already has rows ends the page in two
                            // cases: the report breaks pages per day, or less than three
                            // section-header lines of space remain. The second case keeps a
                            // heading from being left without rows under it.
                            if ((rowCount > 0) && (m_myReport.PageBreakForNewDay || 
                                        ((y + (m_fonts.SectionHeader.Height * 3)) > clipBottom)))
                            {
                                break;
                            }
                            else
                            {
                                // Between days on the same page, a blank line comes before the
                                // heading, and the heading takes two lines.
                                if (rowCount > 0)
                                    y += m_fonts.SectionHeader.Height;
                                g.DrawString(m_sections[m_sectionIndex].Rows[m_rowIndex].Timestamp.Date.ToLongDateString(),
                                             m_fonts.SectionHeader, Brushes.Black, e.MarginBounds.Left, (float) y);
                                y += m_fonts.SectionHeader.Height * 2;
                                m_lastDate = m_sections[m_sectionIndex].Rows[m_rowIndex].Timestamp.Date;
                            }
                        }
                        else if (rowCount == 0)
                        {
                            // The first row of a page that continues the previous page's day gets
                            // a continued heading, spaced like a normal heading.
                            g.DrawString(string.Format("({0} continued...)",
                                        m_sections[m_sectionIndex].Rows[m_rowIndex].Timestamp.Date.ToLongDateString()),
                                        m_fonts.ContinuedSectionHeader, Brushes.Black, e.MarginBounds.Left, (float)y);
                            y += m_fonts.SectionHeader.Height * 2;
                        }

                        // m_rowIndex advances only after a row is drawn, so a row that did not fit
                        // becomes the first row of the next page.
                        y += m_sections[m_sectionIndex].Rows[m_rowIndex++].Draw(g, m_fonts.Row, e.MarginBounds.Left, y, e.MarginBounds.Width, m_fonts.Row.Height);
                        rowCount++;
                    }
                    // When a section's rows run out, including a section with no rows, the cursor
                    // moves to the next section and the page ends. Each section therefore starts
                    // on a new page under its own column headers.
                    if (m_rowIndex == this.m_sections[m_sectionIndex].Rows.Count)
                    {
                        m_sectionIndex++;
                        m_rowIndex = 0;
                        break;
                    }
                }
            }

            bool morePages = true;
            // After the last section, the report footer is drawn if its lines fit below the last
            // row. Otherwise another page follows with only the page header, the page footer and
            // the report footer.
            if (m_sectionIndex == m_sections.Count)
            {
                int Count = 0;
                GetHeaderLines(ReportHeaderItemLocation.ReportFooter, ref Count, m_myReport.ReportFooterText);
                double footerY = Count * m_fonts.Footer.Height;
                if ((y + footerY) <= clipBottom)
                {
                    DrawReportFooter(g, e.MarginBounds.Left, y, e.MarginBounds.Width);
                    morePages = false;
                }
            }
            m_currentPage++;

            e.HasMorePages = morePages;
        }

        public void Dispose()
        {
            // Removing the handlers stops the document from calling this printer. The fonts are
            // disposed here, so the printer must not draw after this.
            m_document.PrintPage -= document_PrintPage;
            m_document.BeginPrint -= document_BeginPrint;
            m_document.EndPrint -= document_EndPrint;
            m_fonts.Dispose();
        }
    }

}
