using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Canvas;
using Infragistics.Documents.Reports.Report.Projection;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface ICanvas
    {
        void AddHyperlinkArea(float x, float y, float width, float height);
        bool AlternateFill { get; set; }
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Brush Brush { get; set; }
        float CharSpacing { get; set; }
        void ClosePath();
        void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
        void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle);
        void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
        void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
        void DrawBeziers(Point[] points);
        void DrawBeziers(Point[] points, PaintMode mode);
        void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle);
        void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
        void DrawClosedCurve(Point[] points, float tension);
        void DrawClosedCurve(Point[] points, float tension, PaintMode mode);
        void DrawCurve(Point[] points, float tension);
        void DrawEllipse(float x, float y, float width, float height);
        void DrawEllipse(float x, float y, float width, float height, PaintMode mode);
        void DrawImage(Graphics.Image image, float x, float y, float width, float height);
        void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor);
        void DrawImage(Graphics.Image image, float x, float y, float width, float height, float alpha);
        void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor, float alpha);
        void DrawLine(float x1, float y1, float x2, float y2);
        void DrawLines(Point[] points);
        void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle);
        void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
        void DrawPolygon(Point[] points);
        void DrawPolygon(Point[] points, PaintMode mode);
        void DrawRectangle(float x, float y, float width, float height);
        void DrawRectangle(float x, float y, float width, float height, PaintMode mode);
        void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh);
        void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode);
        void DrawSpacing(float width);
        void DrawString(float x, float y, string text);
        void DrawString(string text);
        void EndHyperlink();
        void EndShape();
        void FillRectangle(float x, float y, float width, float height);
        Font Font { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        void LineTo(float x, float y);
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        void MoveTo(float x, float y);
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        void PauseHyperlink();
        Pen Pen { get; set; }
        void RestoreClip();
        void RestoreState();
        void ResumeHyperlink();
        void SaveClip(float x, float y, float width, float height);
        void SaveState();
        void StartHyperlink(string reference);
        void StartHyperlink(int pageIndex, float x, float y);
        void StartShape(PaintMode mode);
        Point TextPosition { get; set; }
        void Transform(Matrix matrix);
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
