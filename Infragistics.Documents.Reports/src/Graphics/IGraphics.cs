using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing;
using System;

namespace Infragistics.Documents.Reports.Graphics
{
    public interface IGraphics
    {
        void AddHyperlinkArea(float x, float y, float width, float height);
        bool AlternateFill { get; set; }
        Brush Brush { get; set; }
        float CharSpacing { get; set; }
        void ClosePath();
        void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
        void DrawArc(float x, float y, float width, float height, 
		                    float startAngle, float endAngle);
        void DrawArc(float x, float y, float width, float height, 
		                    float startAngle, float endAngle, PaintMode mode);
        void DrawBezier(float x1, float y1, float x2, float y2, float x3, 
		                       float y3, float x4, float y4);
        void DrawBeziers(Point[] points);
        void DrawBeziers(Point[] points, PaintMode mode);
        void DrawChord(float x, float y, float width, float height, 
		                      float startAngle, float endAngle);
        void DrawChord(float x, float y, float width, float height, 
		                      float startAngle, float endAngle, PaintMode mode);
        void DrawClosedCurve(Point[] points, float tension);
        void DrawClosedCurve(Point[] points, float tension, PaintMode mode);
        void DrawCurve(Point[] points, float tension);
        void DrawEllipse(float x, float y, float width, float height);
        void DrawEllipse(float x, float y, float width, float height, PaintMode mode);
        void DrawImage(Image image, float x, float y, float width, float height);
        void DrawImage(Image image, float x, float y, float width, float height, 
		                      Color transparentColor);
        void DrawImage(Image image, float x, float y, float width, float height, 
		                      float alpha);
        void DrawImage(Documents.Reports.Graphics.Image image, float x, float y, 
		                      float width, float height, Color transparentColor, 
		                      float alpha);
        void DrawLine(float x1, float y1, float x2, float y2);
        void DrawLines(Point[] points);
        void DrawPie(float x, float y, float width, float height, 
		                    float startAngle, float endAngle);
        void DrawPie(float x, float y, float width, float height, 
		                    float startAngle, float endAngle, PaintMode mode);
        void DrawPolygon(Point[] points);
        void DrawPolygon(Point[] points, PaintMode mode);
        void DrawRectangle(float x, float y, float width, float height);
        void DrawRectangle(float x, float y, float width, float height, PaintMode mode);
        void DrawRoundedRect(float x, float y, float width, float height, 
		                            float ew, float eh);
        void DrawRoundedRect(float x, float y, float width, float height,  
		                            float ew, float eh, PaintMode mode);
        void DrawSpacing(float width);
        void DrawString(string text);
        void DrawString(float x, float y, string text);
        void EndHyperlink();
        void EndShape();
        void FillRectangle(float x, float y, float width, float height);
        Font Font { get; set; }
        FontMetrics FontMetrics { get; }
        float GetCharWidth(char ch);
        float GetStringWidth(string text);
        bool HyperlinkStarted { get; }
        void LineTo(float x, float y);
        void MoveTo(float x, float y);
        void PauseHyperlink();
        Pen Pen { get; set; }
        void RestoreClip();
        void RestoreState();
        void ResumeHyperlink();
        void Rotate(float centerX, float centerY, float angle);
        void SaveClip(float x, float y, float width, float height);
        void SaveState();
        void StartHyperlink(string reference);
        void StartHyperlink(int pageIndex, float x, float y);
        void StartShape(PaintMode mode);
        void StartShape(PaintMode mode, bool clipToBounds);
        Point TextPosition { get; set; }
        void Transform(Matrix matrix);
        void Translate(float offsetX, float offsetY);
    }
}
