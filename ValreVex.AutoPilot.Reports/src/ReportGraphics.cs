/*
 * Draws each string, line and filled rectangle twice: once on the wrapped GDI+ Graphics in that
 * Graphics' units, and once on PdfPage with coordinates scaled from hundredths of an inch to
 * points. The PDF copy is drawn only when PdfPage is set, which ReportPrinter does for each
 * printed page when it makes a PDF. Measuring uses GDI+ alone, so layout is the same with or
 * without a PDF.
 */
using System.Drawing;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;

namespace ValreVex.AutoPilot.Reports
{
    public class ReportGraphics
    {
        /// <summary>
        /// Converts 100 units to 72 points, so a coordinate of 500 becomes 360 in the PDF.
        /// </summary>
        public const float DpiFactor = 0.72f;

        private Graphics m_graphics;

        public ISectionPage PdfPage { get; set; }

        public ReportGraphics(Graphics graphics)
        {
            m_graphics = graphics;
        }

        public SizeF MeasureString(string text, Font font)
        {
            // GDI+ pads a measured string by about a sixth of an em at each end, which keeps the
            // report's columns apart; libgdiplus measures the glyphs alone, and in pixels of 96 dpi
            // whatever the page unit, where the report lays out in hundredths of an inch.
            SizeF size = m_graphics.MeasureString(text, font);
            // Example: a 96-pixel width with a font height of 15 gives 100 + 5 = 105; the height
            // is passed through unchanged.
            return new SizeF(size.Width * 100 / 96f + font.Height / 3f, size.Height);
        }

        public void DrawString(string value, Font font, Brush brush, RectangleF layoutRectangle)
        {
            m_graphics.DrawString(value, font, brush, layoutRectangle);
            // The PDF copy needs a SolidBrush, so any other brush throws on this cast. It receives
            // only the rectangle's top-left corner, so the PDF text is not wrapped or clipped to
            // the rectangle.
            DrawPdfString(value, font, (SolidBrush)brush, layoutRectangle.Left, layoutRectangle.Top);
        }

        public void DrawString(string value, Font font, Brush brush, float x, float y)
        {
            m_graphics.DrawString(value, font, brush, x, y);
            DrawPdfString(value, font, (SolidBrush)brush, x, y);
        }

        public void DrawRightAlignedString(string text, Font font, Brush brush, RectangleF rect)
        {
            float textWidth = MeasureString(text, font).Width;
            RectangleF newRect;

            // If the text fits, adjust it's x position
            if (textWidth < rect.Width)
                newRect = new RectangleF(rect.X + (rect.Width - textWidth), rect.Y, rect.Width, rect.Height);
            // If it doesn't fit, use the current position region
            else
                newRect = rect;

            DrawString(text, font, brush, newRect);
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            m_graphics.DrawLine(pen, x1, y1, x2, y2);
            if (PdfPage != null)
            {
                // Each line gets its own canvas on the PDF page, with the GDI+ pen converted to a
                // PDF pen.
                Infragistics.Documents.Reports.Report.ICanvas canvas = PdfPage.AddCanvas(0, 0);
                canvas.Pen = new Infragistics.Documents.Reports.Graphics.Pen(pen);
                canvas.DrawLine(x1 * DpiFactor, y1 * DpiFactor, x2 * DpiFactor, y2 * DpiFactor);
            }
        }

        public void FillRectangle(Brush brush, RectangleF rect)
        {
            m_graphics.FillRectangle(brush, rect);
            if (PdfPage != null)
            {
                Infragistics.Documents.Reports.Report.ICanvas canvas = PdfPage.AddCanvas(0, 0);
                canvas.Brush = new Infragistics.Documents.Reports.Graphics.SolidColorBrush((SolidBrush)brush);
                canvas.FillRectangle(rect.X * DpiFactor, rect.Y * DpiFactor, rect.Width * DpiFactor, rect.Height * DpiFactor);
            }
        }

        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            FillRectangle(brush, new RectangleF(x, y, width, height));
        }

        private void DrawPdfString(string s, Font font, SolidBrush brush, float x, float y)
        {
            // Scaling happens before the PdfPage test, so it has no effect when no PDF page is
            // set.
            x *= DpiFactor;
            y *= DpiFactor;

            if (PdfPage != null)
            {
                IText text = PdfPage.AddText(x,y);
                Style style = new Style(new Infragistics.Documents.Reports.Graphics.Font(font), new Infragistics.Documents.Reports.Graphics.SolidColorBrush(brush));
                text.AddContent(s, style);
            }
        }
    }
}
