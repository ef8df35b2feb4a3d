using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

using GFont = Infragistics.Documents.Reports.Graphics.Font;
using GImage = Infragistics.Documents.Reports.Graphics.Image;
using GPath = Infragistics.Documents.Reports.Graphics.Path;

namespace Infragistics.Documents.Reports.PDF.Operators
{
	/// <summary>
	/// Draws on a PDF page by writing its content stream through the text, path, state and image
	/// operators. Coordinates are points from the top-left corner with y growing downwards, as in
	/// the report model: the stream starts by flipping the page's own space. Text is measured the
	/// same way as during layout (VirtualGraphics), so lines fit where they were measured.
	/// </summary>
	internal class PdfGraphics : IPdfGraphics
	{
		/// <summary>
		/// Control points of a quarter circle drawn with one cubic Bezier curve.
		/// </summary>
		private const float Kappa = 0.5522848f;

		private PdfPage _page;
		private Semaphore _semaphore;
		private TextOperator _text;
		private PathOperator _path;
		private StateOperator _state;
		private ImageOperator _image;
		private VirtualGraphics _metrics;

		private Matrix _matrix;
		private GFont _font;
		private Brush _brush;
		private Pen _pen;
		private float _charSpacing;
		private bool _alternateFill;
		private float _posX;
		private float _posY;
		private PaintMode _shapeMode;
		private bool _shapeClip;
		private GPath _shape;

		private string _hyperlink;
		private int _hyperlinkPage = -1;
		private float _hyperlinkX;
		private float _hyperlinkY;
		private bool _hyperlinkStarted;
		private bool _hyperlinkPaused;

		private Stack<State> _states;
		private Dictionary<string, Action> _goTos = new Dictionary<string, Action>();
		private Dictionary<string, GImage> _transparentImages = new Dictionary<string, GImage>();

		public PdfGraphics(PdfPage page)
		{
			if (page == null)
				throw new ArgumentNullException("page");

			_page = page;
			_semaphore = new Semaphore(page.Stream);
			_text = new TextOperator();
			_path = new PathOperator();
			_state = new StateOperator();
			_image = new ImageOperator();
			_metrics = new VirtualGraphics();
			_states = new Stack<State>();

			// The page's own space has its origin at the bottom left; one flip puts it at the top
			// left with y downwards for everything that follows.
			_matrix = new Matrix(1, 0, 0, -1, 0, page.Height);
			_semaphore.Select(_state);
			_state.Transform(_matrix.Clone());
		}

		#region State

		public Matrix Transformation
		{
			get { return _matrix; }
		}

		public bool AlternateFill
		{
			get { return _alternateFill; }
			set { _alternateFill = value; }
		}

		public Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
		}

		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}

		public GFont Font
		{
			get { return _font; }
			set
			{
				_font = value;
				_metrics.Font = value;
			}
		}

		public FontMetrics FontMetrics
		{
			get { return _metrics.FontMetrics; }
		}

		public float CharSpacing
		{
			get { return _charSpacing; }
			set
			{
				_charSpacing = value;
				_metrics.CharSpacing = value;
			}
		}

		public Point TextPosition
		{
			get { return new Point(_posX, _posY); }
			set
			{
				_posX = value.X;
				_posY = value.Y;
			}
		}

		public bool HyperlinkStarted
		{
			get { return _hyperlinkStarted; }
		}

		public void SaveState()
		{
			_semaphore.Select(_state);
			_state.Save();
			_states.Push(new State(this));
		}

		public void RestoreState()
		{
			if (_states.Count == 0)
				return;
			_semaphore.Select(_state);
			_state.Restore();
			_states.Pop().Apply(this);
			// The restored graphics state has its own font; the text operator writes it again.
			_text.ForceApplyFont();
		}

		public void SaveClip(float x, float y, float width, float height)
		{
			SaveState();
			_shape = new GPath();
			RectanglePath(_shape, x, y, width, height);
			OutShape(_shape, PaintMode.Clip, false);
		}

		public void RestoreClip()
		{
			RestoreState();
		}

		public void Transform(Matrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			_semaphore.Select(_state);
			_state.Transform(matrix);
			_matrix.Multiply(matrix, MatrixOrder.Append);
		}

		public void Translate(float offsetX, float offsetY)
		{
			Transform(new Matrix(1, 0, 0, 1, offsetX, offsetY));
		}

		public void Rotate(float centerX, float centerY, float angle)
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt(angle, new Point(centerX, centerY));
			Transform(matrix);
		}

		public void Flush()
		{
			_semaphore.Select(null);
		}

		#endregion State

		#region Text

		public float GetCharWidth(char ch)
		{
			return _metrics.GetCharWidth(ch);
		}

		public float GetStringWidth(string text)
		{
			return _metrics.GetStringWidth(text);
		}

		public void DrawString(string text)
		{
			DrawString(_posX, _posY, text);
		}

		/// <summary>
		/// Draws the text with its top at y; the position then moves to the end of the text.
		/// </summary>
		public void DrawString(float x, float y, string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			float width = GetStringWidth(text);
			_posX = x + width;
			_posY = y;

			if (_font == null)
				return;

			FontMetrics metrics = _metrics.FontMetrics;
			if (_hyperlinkStarted && !_hyperlinkPaused)
				AddHyperlinkArea(x, y, width, metrics.Height);

			if (_brush == null)
				return;

			Font pdfFont = _page.GetFont(_font, _font.Preferences.Embed, _font.Preferences.Subset, _font.Preferences.EnableCIDFontRendering);
			pdfFont.Size = _font.Size;
			pdfFont.Style = _font.Style;

			_semaphore.Select(_text);
			ApplyFill(_text, new Rectangle(x, y, width, metrics.Height));
			_text.SetFont(pdfFont);
			_text.SetCharSpacing(_charSpacing);
			_text.SetPosition(x, y + metrics.Ascent);
			// A new text object starts from the identity text matrix, so the full matrix is
			// written for every string.
			_text.ForceApplyMatrix();

			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] < ' ')
					chars[i] = ' ';
			}
			_text.OutText(new string(chars));

			// Underline and strikeout are drawn as thin bars in the text's colour.
			float thickness = _font.Size / 18f;
			if (_font.Underline)
				FillBar(x, y + metrics.Ascent + thickness * 1.5f, width, thickness);
			if (_font.Strikeout)
				FillBar(x, y + metrics.Ascent * 0.65f, width, thickness);
		}

		public void DrawSpacing(float width)
		{
			if (_hyperlinkStarted && !_hyperlinkPaused)
				AddHyperlinkArea(_posX, _posY, width, _metrics.FontMetrics.Height);
			_posX += width;
		}

		private void FillBar(float x, float y, float width, float height)
		{
			Pen pen = _pen;
			_pen = null;
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			OutShape(path, PaintMode.Fill, false);
			_pen = pen;
		}

		#endregion Text

		#region Hyperlinks

		public void StartHyperlink(string reference)
		{
			_hyperlink = reference;
			_hyperlinkPage = -1;
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public void StartHyperlink(int pageIndex, float x, float y)
		{
			_hyperlink = null;
			_hyperlinkPage = pageIndex;
			_hyperlinkX = x;
			_hyperlinkY = y;
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public void PauseHyperlink()
		{
			_hyperlinkPaused = true;
		}

		public void ResumeHyperlink()
		{
			_hyperlinkPaused = false;
		}

		public void EndHyperlink()
		{
			_hyperlinkStarted = false;
			_hyperlinkPaused = false;
		}

		/// <summary>
		/// Makes the area (in drawing coordinates) a link to the current hyperlink's target.
		/// </summary>
		public void AddHyperlinkArea(float x, float y, float width, float height)
		{
			if (!_hyperlinkStarted)
				return;

			Action action;
			if (_hyperlink != null)
			{
				action = _page.Document.GetURI(_hyperlink);
			}
			else
			{
				IPdfPageCollection pages = _page.Document;
				if (_hyperlinkPage < 0 || _hyperlinkPage >= pages.Count)
					return;
				string key = _hyperlinkPage + ":" + _hyperlinkX + ":" + _hyperlinkY;
				if (!_goTos.TryGetValue(key, out action))
				{
					action = new GoToAction((PdfPage)pages[_hyperlinkPage], _hyperlinkX, _hyperlinkY);
					_page.Document.Add(action);
					_goTos.Add(key, action);
				}
			}
			if (action == null)
				return;

			// The link rectangle is given in the page's own space.
			Point[] corners = { new Point(x, y), new Point(x + width, y), new Point(x, y + height), new Point(x + width, y + height) };
			_matrix.TransformPoints(corners);
			float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
			foreach (Point corner in corners)
			{
				left = Math.Min(left, corner.X);
				right = Math.Max(right, corner.X);
				top = Math.Min(top, corner.Y);
				bottom = Math.Max(bottom, corner.Y);
			}
			_page.AddAnnot(new Rectangle(left, top, right - left, bottom - top), action);
		}

		#endregion Hyperlinks

		#region Shapes

		public void StartShape(PaintMode mode)
		{
			StartShape(mode, false);
		}

		public void StartShape(PaintMode mode, bool clipToBounds)
		{
			_shape = new GPath();
			_shapeMode = mode;
			_shapeClip = clipToBounds;
		}

		public void MoveTo(float x, float y)
		{
			if (_shape != null)
				_shape.MoveTo(x, y);
		}

		public void LineTo(float x, float y)
		{
			if (_shape != null)
				_shape.LineTo(x, y);
		}

		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			if (_shape != null)
				_shape.CurveTo(x1, y1, x2, y2, x3, y3);
		}

		public void ClosePath()
		{
			if (_shape != null)
				_shape.ClosePath();
		}

		public void EndShape()
		{
			if (_shape == null)
				return;
			GPath shape = _shape;
			_shape = null;
			OutShape(shape, _shapeMode, _shapeClip);
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			GPath path = new GPath();
			path.MoveTo(x1, y1);
			path.LineTo(x2, y2);
			OutShape(path, PaintMode.Stroke, false);
		}

		public void DrawLines(Point[] points)
		{
			if (points == null || points.Length < 2)
				return;
			GPath path = new GPath();
			path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i < points.Length; i++)
				path.LineTo(points[i].X, points[i].Y);
			OutShape(path, PaintMode.Stroke, false);
		}

		public void DrawRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Stroke);
		}

		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			OutShape(path, mode, false);
		}

		public void FillRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Fill);
		}

		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
			DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Stroke);
		}

		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode)
		{
			float rx = Math.Min(Math.Abs(ew) / 2, width / 2);
			float ry = Math.Min(Math.Abs(eh) / 2, height / 2);
			float kx = rx * Kappa, ky = ry * Kappa;
			GPath path = new GPath();
			path.MoveTo(x + rx, y);
			path.LineTo(x + width - rx, y);
			path.CurveTo(x + width - rx + kx, y, x + width, y + ry - ky, x + width, y + ry);
			path.LineTo(x + width, y + height - ry);
			path.CurveTo(x + width, y + height - ry + ky, x + width - rx + kx, y + height, x + width - rx, y + height);
			path.LineTo(x + rx, y + height);
			path.CurveTo(x + rx - kx, y + height, x, y + height - ry + ky, x, y + height - ry);
			path.LineTo(x, y + ry);
			path.CurveTo(x, y + ry - ky, x + rx - kx, y, x + rx, y);
			path.ClosePath();
			OutShape(path, mode, false);
		}

		public void DrawEllipse(float x, float y, float width, float height)
		{
			DrawEllipse(x, y, width, height, PaintMode.Stroke);
		}

		public void DrawEllipse(float x, float y, float width, float height, PaintMode mode)
		{
			GPath path = new GPath();
			ArcPath(path, x, y, width, height, 0, 360, true);
			path.ClosePath();
			OutShape(path, mode, false);
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			GPath path = new GPath();
			ArcPath(path, x, y, width, height, startAngle, endAngle - startAngle, true);
			OutShape(path, mode, false);
		}

		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			GPath path = new GPath();
			path.MoveTo(x + width / 2, y + height / 2);
			ArcPath(path, x, y, width, height, startAngle, endAngle - startAngle, false);
			path.ClosePath();
			OutShape(path, mode, false);
		}

		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			GPath path = new GPath();
			ArcPath(path, x, y, width, height, startAngle, endAngle - startAngle, true);
			path.ClosePath();
			OutShape(path, mode, false);
		}

		public void DrawPolygon(Point[] points)
		{
			DrawPolygon(points, PaintMode.Stroke);
		}

		public void DrawPolygon(Point[] points, PaintMode mode)
		{
			if (points == null || points.Length < 2)
				return;
			GPath path = new GPath();
			path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i < points.Length; i++)
				path.LineTo(points[i].X, points[i].Y);
			path.ClosePath();
			OutShape(path, mode, false);
		}

		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			GPath path = new GPath();
			path.MoveTo(x1, y1);
			path.CurveTo(x2, y2, x3, y3, x4, y4);
			OutShape(path, PaintMode.Stroke, false);
		}

		public void DrawBeziers(Point[] points)
		{
			DrawBeziers(points, PaintMode.Stroke);
		}

		/// <summary>
		/// The first point starts the figure; each following three points make one curve.
		/// </summary>
		public void DrawBeziers(Point[] points, PaintMode mode)
		{
			if (points == null || points.Length < 4)
				return;
			GPath path = new GPath();
			path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i + 2 < points.Length; i += 3)
				path.CurveTo(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
			OutShape(path, mode, false);
		}

		public void DrawCurve(Point[] points, float tension)
		{
			if (points == null || points.Length < 2)
				return;
			GPath path = new GPath();
			CardinalPath(path, points, tension, false);
			OutShape(path, PaintMode.Stroke, false);
		}

		public void DrawClosedCurve(Point[] points, float tension)
		{
			DrawClosedCurve(points, tension, PaintMode.Stroke);
		}

		public void DrawClosedCurve(Point[] points, float tension, PaintMode mode)
		{
			if (points == null || points.Length < 2)
				return;
			GPath path = new GPath();
			CardinalPath(path, points, tension, true);
			path.ClosePath();
			OutShape(path, mode, false);
		}

		#endregion Shapes

		#region Images

		public void DrawImage(GImage image, float x, float y, float width, float height)
		{
			DrawImage(image, x, y, width, height, null, 1.0f);
		}

		public void DrawImage(GImage image, float x, float y, float width, float height, Color transparentColor)
		{
			DrawImage(image, x, y, width, height, transparentColor, 1.0f);
		}

		public void DrawImage(GImage image, float x, float y, float width, float height, float alpha)
		{
			DrawImage(image, x, y, width, height, null, alpha);
		}

		/// <summary>
		/// Draws the image stretched over the rectangle. Pixels of the transparent colour are
		/// left out; alpha below 1 makes the whole image see-through.
		/// </summary>
		public void DrawImage(GImage image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			if (transparentColor != null)
			{
				// The pixels of that colour become fully transparent through an alpha channel.
				string key = image.GetHashCode() + ":" + transparentColor.ToHex();
				GImage transparent;
				if (!_transparentImages.TryGetValue(key, out transparent))
				{
					System.Drawing.Bitmap bitmap = image.ToBitmap();
					bitmap.MakeTransparent(System.Drawing.Color.FromArgb(transparentColor.R, transparentColor.G, transparentColor.B));
					transparent = new GImage(bitmap, true);
					_transparentImages.Add(key, transparent);
				}
				image = transparent;
			}

			Image pdfImage = _page.GetImage(image);

			_semaphore.Select(_state);
			_state.Save();
			if (alpha < 1.0f)
				_state.Apply(_page.GetExtGState(1.0f, Math.Max(0f, alpha)));

			_semaphore.Select(_image);
			_image.SetPosition(x, y);
			_image.SetSize(width, height);
			_image.OutImage(pdfImage);

			_semaphore.Select(_state);
			_state.Restore();
		}

		#endregion Images

		#region Helpers

		/// <summary>
		/// Writes the path with the current pen and brush; the mode says whether it is stroked,
		/// filled, both, or only clips what follows.
		/// </summary>
		private void OutShape(GPath shape, PaintMode mode, bool clipToBounds)
		{
			bool fill = (mode == PaintMode.Fill || mode == PaintMode.FillStroke) && _brush != null;
			bool stroke = (mode == PaintMode.Stroke || mode == PaintMode.FillStroke) && _pen != null;
			bool clip = mode == PaintMode.Clip || clipToBounds;
			if (!fill && !stroke && !clip)
				return;

			_semaphore.Select(_path);
			if (fill)
				ApplyFill(_path, shape.GetBounds());
			if (stroke)
				ApplyPen();

			foreach (IPathCommand command in shape.Commands)
				_path.Path.Commands.Add(command.Clone());
			_path.Fill = fill;
			_path.Stroke = stroke;
			_path.Clip = clip;
			_path.Alternate = _alternateFill;
			_path.OutPath();
		}

		private void ApplyPen()
		{
			Color color = _pen.Color;
			_path.SetStrokeColor(color.R / 255f, color.G / 255f, color.B / 255f);
			_path.SetLineWidth(_pen.Width);
			_path.SetLineCap((int)_pen.Cap);
			_path.SetLineJoin((int)_pen.Join);
			if (_pen.MiterLimit > 0)
				_path.SetLineMiterLimit(_pen.MiterLimit);
			_path.SetLinePattern(DashPattern(_pen));
		}

		private static float[] DashPattern(Pen pen)
		{
			float[] pattern;
			switch (pen.Style)
			{
				case DashStyle.Dash: pattern = DashStylePattern.Dash; break;
				case DashStyle.DashDot: pattern = DashStylePattern.DashDot; break;
				case DashStyle.DashDotDot: pattern = DashStylePattern.DashDotDot; break;
				case DashStyle.Dot: pattern = DashStylePattern.Dot; break;
				default: return DashStylePattern.Solid;
			}
			// The patterns are given for a one point pen and grow with it.
			float width = Math.Max(pen.Width, 1f);
			float[] scaled = new float[pattern.Length];
			for (int i = 0; i < pattern.Length; i++)
				scaled[i] = pattern[i] * width;
			return scaled;
		}

		/// <summary>
		/// Sets the fill of the text or path operator from the brush: a colour, or a pattern for
		/// gradients, hatches and textures. A brush bound to the shape is bound to these bounds.
		/// </summary>
		private void ApplyFill(Operator op, Rectangle bounds)
		{
			Brush brush = _brush;
			IndirectBrush indirect = brush as IndirectBrush;
			if (indirect != null)
				brush = indirect.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);

			SolidColorBrush solid = brush as SolidColorBrush;
			if (solid != null)
			{
				Color color = solid.Color;
				float r = color.R / 255f, g = color.G / 255f, b = color.B / 255f;
				if (op == _text)
					_text.SetFillColor(r, g, b);
				else
					_path.SetFillColor(r, g, b);
				return;
			}

			Pattern pattern = _page.GetPattern(brush);
			if (op == _text)
				_text.SetFillPattern(pattern);
			else
				_path.SetFillPattern(pattern);
		}

		private static void RectanglePath(GPath path, float x, float y, float width, float height)
		{
			path.MoveTo(x, y);
			path.LineTo(x + width, y);
			path.LineTo(x + width, y + height);
			path.LineTo(x, y + height);
			path.ClosePath();
		}

		/// <summary>
		/// Adds an elliptic arc in the box, from startAngle over sweepAngle degrees (clockwise on
		/// the page), as Bezier curves of at most a quarter turn each.
		/// </summary>
		private static void ArcPath(GPath path, float x, float y, float width, float height, float startAngle, float sweepAngle, bool move)
		{
			float rx = width / 2, ry = height / 2;
			float cx = x + rx, cy = y + ry;
			if (sweepAngle > 360) sweepAngle = 360;
			if (sweepAngle < -360) sweepAngle = -360;

			int segments = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweepAngle) / 90.0));
			double step = sweepAngle / segments * Math.PI / 180.0;
			double angle = startAngle * Math.PI / 180.0;
			double k = 4.0 / 3.0 * Math.Tan(step / 4);

			float sx = (float)(cx + rx * Math.Cos(angle));
			float sy = (float)(cy + ry * Math.Sin(angle));
			if (move)
				path.MoveTo(sx, sy);
			else
				path.LineTo(sx, sy);

			for (int i = 0; i < segments; i++)
			{
				double a1 = angle + step;
				float x1 = (float)(cx + rx * (Math.Cos(angle) - k * Math.Sin(angle)));
				float y1 = (float)(cy + ry * (Math.Sin(angle) + k * Math.Cos(angle)));
				float x2 = (float)(cx + rx * (Math.Cos(a1) + k * Math.Sin(a1)));
				float y2 = (float)(cy + ry * (Math.Sin(a1) - k * Math.Cos(a1)));
				float x3 = (float)(cx + rx * Math.Cos(a1));
				float y3 = (float)(cy + ry * Math.Sin(a1));
				path.CurveTo(x1, y1, x2, y2, x3, y3);
				angle = a1;
			}
		}

		/// <summary>
		/// A cardinal spline through the points, as Bezier curves.
		/// </summary>
		private static void CardinalPath(GPath path, Point[] points, float tension, bool closed)
		{
			int n = points.Length;
			float t = tension / 3f;
			path.MoveTo(points[0].X, points[0].Y);
			int count = closed ? n : n - 1;
			for (int i = 0; i < count; i++)
			{
				Point p0 = points[closed ? (i - 1 + n) % n : Math.Max(i - 1, 0)];
				Point p1 = points[i];
				Point p2 = points[(i + 1) % n];
				Point p3 = points[closed ? (i + 2) % n : Math.Min(i + 2, n - 1)];
				path.CurveTo(p1.X + (p2.X - p0.X) * t, p1.Y + (p2.Y - p0.Y) * t,
				             p2.X - (p3.X - p1.X) * t, p2.Y - (p3.Y - p1.Y) * t,
				             p2.X, p2.Y);
			}
		}

		#endregion Helpers

		/// <summary>
		/// What SaveState keeps and RestoreState brings back.
		/// </summary>
		private class State
		{
			private Matrix _matrix;
			private GFont _font;
			private Brush _brush;
			private Pen _pen;
			private float _charSpacing;
			private bool _alternateFill;

			public State(PdfGraphics graphics)
			{
				_matrix = graphics._matrix.Clone();
				_font = graphics._font;
				_brush = graphics._brush;
				_pen = graphics._pen;
				_charSpacing = graphics._charSpacing;
				_alternateFill = graphics._alternateFill;
			}

			public void Apply(PdfGraphics graphics)
			{
				graphics._matrix = _matrix;
				graphics.Font = _font;
				graphics._brush = _brush;
				graphics._pen = _pen;
				graphics.CharSpacing = _charSpacing;
				graphics._alternateFill = _alternateFill;
			}
		}
	}
}
