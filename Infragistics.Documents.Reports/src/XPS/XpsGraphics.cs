using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using Infragistics.Documents.Reports.Graphics;

using GFont = Infragistics.Documents.Reports.Graphics.Font;
using GImage = Infragistics.Documents.Reports.Graphics.Image;
using GPath = Infragistics.Documents.Reports.Graphics.Path;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// Draws on an XPS page by writing fixed-page markup: Glyphs for text, Path for shapes and
	/// images, Canvas for saved states, transforms and clips. Coordinates are points from the
	/// top-left corner; the page scales them to the 1/96 inch units of XPS. Text is measured the
	/// same way as during layout (VirtualGraphics).
	/// </summary>
	internal class XpsGraphics : IXpsGraphics
	{
		/// <summary>
		/// XPS units per point.
		/// </summary>
		public const float Scale = 96f / 72f;

		private const float Kappa = 0.5522848f;

		private XpsPage _page;
		private VirtualGraphics _metrics;
		private GFont _font;
		private Brush _brush;
		private Pen _pen;
		private float _charSpacing;
		private bool _alternateFill;
		private float _posX;
		private float _posY;
		private GPath _shape;
		private PaintMode _shapeMode;
		private string _link;
		private bool _hyperlinkStarted;
		private bool _hyperlinkPaused;
		private int _openCanvases;
		private Stack<State> _states = new Stack<State>();

		public XpsGraphics(XpsPage page)
		{
			_page = page;
			_metrics = new VirtualGraphics();
		}

		private StringBuilder Out
		{
			get { return _page.Content; }
		}

		#region State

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
			_states.Push(new State(this));
		}

		public void RestoreState()
		{
			if (_states.Count == 0)
				return;
			State state = _states.Pop();
			while (_openCanvases > state.OpenCanvases)
			{
				Out.Append("</Canvas>");
				_openCanvases--;
			}
			state.Apply(this);
		}

		public void SaveClip(float x, float y, float width, float height)
		{
			SaveState();
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			Out.Append("<Canvas Clip=\"").Append(PathData(path, false)).Append("\">");
			_openCanvases++;
		}

		public void RestoreClip()
		{
			RestoreState();
		}

		public void Transform(Matrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			Out.Append("<Canvas RenderTransform=\"")
			   .Append(Number(matrix.M11)).Append(',').Append(Number(matrix.M12)).Append(',')
			   .Append(Number(matrix.M21)).Append(',').Append(Number(matrix.M22)).Append(',')
			   .Append(Number(matrix.OffsetX)).Append(',').Append(Number(matrix.OffsetY)).Append("\">");
			_openCanvases++;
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

		/// <summary>
		/// Closes the canvases still open.
		/// </summary>
		public void Flush()
		{
			while (_openCanvases > 0)
			{
				Out.Append("</Canvas>");
				_openCanvases--;
			}
			_states.Clear();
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

			string fill = Fill(_brush);
			if (fill == null || text.Length == 0)
				return;

			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] < ' ')
					chars[i] = ' ';
			}
			string unicode = new string(chars);
			if (unicode.Trim().Length == 0)
				return;

			Font font = _page.GetFont(_font);
			StringBuilder glyphs = Out;
			glyphs.Append("<Glyphs Fill=\"").Append(fill).Append("\" FontUri=\"").Append(font.ResourceName(true));
			glyphs.Append("\" FontRenderingEmSize=\"").Append(Number(_font.Size));
			glyphs.Append("\" OriginX=\"").Append(Number(x)).Append("\" OriginY=\"").Append(Number(y + metrics.Ascent)).Append('"');

			// Bold or italic asked for but missing from the face is simulated.
			FontStyle faceStyle = font.TrueType.Style;
			bool bold = _font.Bold && (faceStyle & FontStyle.Bold) == 0;
			bool italic = _font.Italic && (faceStyle & FontStyle.Italic) == 0;
			if (bold || italic)
				glyphs.Append(" StyleSimulations=\"").Append(bold && italic ? "BoldItalicSimulation" : bold ? "BoldSimulation" : "ItalicSimulation").Append('"');

			if (_charSpacing != 0)
			{
				// Each advance is the measured width of the character, in hundredths of the em.
				StringBuilder indices = new StringBuilder();
				for (int i = 0; i < chars.Length; i++)
				{
					if (i > 0)
						indices.Append(';');
					indices.Append(',').Append(Number(GetCharWidth(chars[i]) * 100f / _font.Size));
				}
				glyphs.Append(" Indices=\"").Append(indices.ToString()).Append('"');
			}

			if (_link != null && _hyperlinkStarted && !_hyperlinkPaused)
				glyphs.Append(" FixedPage.NavigateUri=\"").Append(Escape(_link)).Append('"');

			// A leading brace would be read as markup escape, so it is escaped itself.
			if (unicode[0] == '{')
				unicode = "{}" + unicode;
			glyphs.Append(" UnicodeString=\"").Append(Escape(unicode)).Append("\" />");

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
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			Pen pen = _pen;
			_pen = null;
			OutShape(path, PaintMode.Fill);
			_pen = pen;
		}

		#endregion Text

		#region Hyperlinks

		public void StartHyperlink(string reference)
		{
			_link = reference;
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public void StartHyperlink(int pageIndex, float x, float y)
		{
			_link = null;
			if (pageIndex >= 0 && pageIndex < _page.Document.Pages.Count)
			{
				Target target = _page.Document.Pages[pageIndex].GetTarget(x, y);
				_link = "../FixedDocument.fdoc#" + target.ResourceName();
			}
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
		/// An invisible rectangle over the area that leads to the current link.
		/// </summary>
		public void AddHyperlinkArea(float x, float y, float width, float height)
		{
			if (!_hyperlinkStarted || _link == null)
				return;
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			Out.Append("<Path Fill=\"#00FFFFFF\" FixedPage.NavigateUri=\"").Append(Escape(_link))
			   .Append("\" Data=\"").Append(PathData(path, false)).Append("\" />");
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
			OutShape(shape, _shapeMode);
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			GPath path = new GPath();
			path.MoveTo(x1, y1);
			path.LineTo(x2, y2);
			OutShape(path, PaintMode.Stroke);
		}

		public void DrawLines(Point[] points)
		{
			if (points == null || points.Length < 2)
				return;
			GPath path = new GPath();
			path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i < points.Length; i++)
				path.LineTo(points[i].X, points[i].Y);
			OutShape(path, PaintMode.Stroke);
		}

		public void DrawRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Stroke);
		}

		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			OutShape(path, mode);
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
			OutShape(path, mode);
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
			OutShape(path, mode);
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			GPath path = new GPath();
			ArcPath(path, x, y, width, height, startAngle, endAngle - startAngle, true);
			OutShape(path, mode);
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
			OutShape(path, mode);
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
			OutShape(path, mode);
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
			OutShape(path, mode);
		}

		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			GPath path = new GPath();
			path.MoveTo(x1, y1);
			path.CurveTo(x2, y2, x3, y3, x4, y4);
			OutShape(path, PaintMode.Stroke);
		}

		public void DrawBeziers(Point[] points)
		{
			DrawBeziers(points, PaintMode.Stroke);
		}

		public void DrawBeziers(Point[] points, PaintMode mode)
		{
			if (points == null || points.Length < 4)
				return;
			GPath path = new GPath();
			path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i + 2 < points.Length; i += 3)
				path.CurveTo(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
			OutShape(path, mode);
		}

		public void DrawCurve(Point[] points, float tension)
		{
			if (points == null || points.Length < 2)
				return;
			GPath path = new GPath();
			CardinalPath(path, points, tension, false);
			OutShape(path, PaintMode.Stroke);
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
			OutShape(path, mode);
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
		/// The image fills the rectangle through an image brush; alpha below 1 makes it
		/// see-through.
		/// </summary>
		public void DrawImage(GImage image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			Image part = _page.GetImage(image, transparentColor);
			GPath path = new GPath();
			RectanglePath(path, x, y, width, height);
			StringBuilder o = Out;
			o.Append("<Path Data=\"").Append(PathData(path, false)).Append('"');
			if (alpha < 1.0f)
				o.Append(" Opacity=\"").Append(Number(Math.Max(0f, alpha))).Append('"');
			o.Append("><Path.Fill><ImageBrush ImageSource=\"").Append(part.ResourceName(true))
			 .Append("\" Viewbox=\"0,0,").Append(part.Width).Append(',').Append(part.Height)
			 .Append("\" ViewboxUnits=\"Absolute\" Viewport=\"").Append(Number(x)).Append(',').Append(Number(y)).Append(',')
			 .Append(Number(width)).Append(',').Append(Number(height)).Append("\" ViewportUnits=\"Absolute\" />")
			 .Append("</Path.Fill></Path>");
		}

		#endregion Images

		#region Helpers

		private void OutShape(GPath shape, PaintMode mode)
		{
			bool clip = mode == PaintMode.Clip;
			if (clip)
			{
				// A clip applies to what follows until the state it was set in is restored.
				Out.Append("<Canvas Clip=\"").Append(PathData(shape, _alternateFill)).Append("\">");
				_openCanvases++;
				return;
			}

			string fill = (mode == PaintMode.Fill || mode == PaintMode.FillStroke) ? Fill(_brush) : null;
			bool stroke = (mode == PaintMode.Stroke || mode == PaintMode.FillStroke) && _pen != null;
			if (fill == null && !stroke)
				return;

			StringBuilder o = Out;
			o.Append("<Path Data=\"").Append(PathData(shape, _alternateFill)).Append('"');
			if (fill != null)
				o.Append(" Fill=\"").Append(fill).Append('"');
			if (stroke)
			{
				o.Append(" Stroke=\"").Append(ColorText(_pen.Color)).Append("\" StrokeThickness=\"").Append(Number(_pen.Width)).Append('"');
				switch (_pen.Style)
				{
					case DashStyle.Dash: o.Append(" StrokeDashArray=\"4 1.6\""); break;
					case DashStyle.Dot: o.Append(" StrokeDashArray=\"1 2\""); break;
					case DashStyle.DashDot: o.Append(" StrokeDashArray=\"4 1.6 1 1.6\""); break;
					case DashStyle.DashDotDot: o.Append(" StrokeDashArray=\"4 1.6 1 0.8 1 1.6\""); break;
				}
				switch (_pen.Cap)
				{
					case LineCap.Round: o.Append(" StrokeStartLineCap=\"Round\" StrokeEndLineCap=\"Round\""); break;
					case LineCap.Square: o.Append(" StrokeStartLineCap=\"Square\" StrokeEndLineCap=\"Square\""); break;
				}
				switch (_pen.Join)
				{
					case LineJoin.Round: o.Append(" StrokeLineJoin=\"Round\""); break;
					case LineJoin.Bevel: o.Append(" StrokeLineJoin=\"Bevel\""); break;
				}
			}
			o.Append(" />");
		}

		/// <summary>
		/// The fill of a brush as markup: a colour for solid and hatch brushes (a hatch in its
		/// fore colour), the blend's colours along the brush for gradients.
		/// </summary>
		private static string Fill(Brush brush)
		{
			if (brush == null)
				return null;
			SolidColorBrush solid = brush as SolidColorBrush;
			if (solid != null)
				return ColorText(solid.Color);
			HatchBrush hatch = brush as HatchBrush;
			if (hatch != null)
				return ColorText(hatch.ForeColor);
			ColorBlend blend = null;
			if (brush is LinearGradientDirectBrush)
				blend = ((LinearGradientDirectBrush)brush).Blend;
			else if (brush is RadialGradientDirectBrush)
				blend = ((RadialGradientDirectBrush)brush).Blend;
			if (blend != null && blend.Count > 0)
			{
				// Markup attributes hold one colour; the middle of the blend stands for it.
				return ColorText(blend[blend.Count / 2].Color);
			}
			return null;
		}

		private static string ColorText(Color color)
		{
			return "#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
		}

		internal static string Number(float value)
		{
			return Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);
		}

		private static string Escape(string text)
		{
			return SecurityElement.Escape(text);
		}

		private static string PathData(GPath path, bool alternate)
		{
			StringBuilder data = new StringBuilder(alternate ? "F0" : "F1");
			foreach (IPathCommand command in path.Commands)
			{
				switch (command.Type)
				{
					case CommandType.MoveTo:
						MoveToCommand move = (MoveToCommand)command;
						data.Append(" M ").Append(Number(move.X)).Append(',').Append(Number(move.Y));
						break;
					case CommandType.LineTo:
						LineToCommand line = (LineToCommand)command;
						data.Append(" L ").Append(Number(line.X)).Append(',').Append(Number(line.Y));
						break;
					case CommandType.CurveTo:
						CurveToCommand curve = (CurveToCommand)command;
						data.Append(" C ").Append(Number(curve.X1)).Append(',').Append(Number(curve.Y1)).Append(' ')
						    .Append(Number(curve.X2)).Append(',').Append(Number(curve.Y2)).Append(' ')
						    .Append(Number(curve.X3)).Append(',').Append(Number(curve.Y3));
						break;
					case CommandType.ClosePath:
						data.Append(" Z");
						break;
				}
			}
			return data.ToString();
		}

		private static void RectanglePath(GPath path, float x, float y, float width, float height)
		{
			path.MoveTo(x, y);
			path.LineTo(x + width, y);
			path.LineTo(x + width, y + height);
			path.LineTo(x, y + height);
			path.ClosePath();
		}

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
				path.CurveTo((float)(cx + rx * (Math.Cos(angle) - k * Math.Sin(angle))), (float)(cy + ry * (Math.Sin(angle) + k * Math.Cos(angle))),
				             (float)(cx + rx * (Math.Cos(a1) + k * Math.Sin(a1))), (float)(cy + ry * (Math.Sin(a1) - k * Math.Cos(a1))),
				             (float)(cx + rx * Math.Cos(a1)), (float)(cy + ry * Math.Sin(a1)));
				angle = a1;
			}
		}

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

		private class State
		{
			public int OpenCanvases;
			private GFont _font;
			private Brush _brush;
			private Pen _pen;
			private float _charSpacing;
			private bool _alternateFill;

			public State(XpsGraphics graphics)
			{
				OpenCanvases = graphics._openCanvases;
				_font = graphics._font;
				_brush = graphics._brush;
				_pen = graphics._pen;
				_charSpacing = graphics._charSpacing;
				_alternateFill = graphics._alternateFill;
			}

			public void Apply(XpsGraphics graphics)
			{
				graphics.Font = _font;
				graphics._brush = _brush;
				graphics._pen = _pen;
				graphics.CharSpacing = _charSpacing;
				graphics._alternateFill = _alternateFill;
			}
		}
	}
}
