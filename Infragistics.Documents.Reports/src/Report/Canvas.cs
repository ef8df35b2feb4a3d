using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Canvas;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A block that records drawing commands into a stream; CanvasArea replays them when the page
	/// is drawn. Fonts, brushes, pens and images are stored as indexes into the report's tables.
	/// The command codes and operand order here must match CanvasArea.Playback.
	/// </summary>
	internal class Canvas : DecoratedBlock, ICanvas
	{
		private MemoryStream _stream;
		private Writer _writer;
		private object _parent;

		private Font _font;
		private Brush _brush;
		private Pen _pen;
		private float _charSpacing;
		private bool _alternateFill;
		private Point _textPosition;

		public Canvas(Report report) : base(report)
		{
			_stream = new MemoryStream();
			_writer = new Writer(_stream);
			_textPosition = new Point(0, 0);
		}

		public Stream Stream
		{
			get { return _stream; }
		}

		public void InitializeParent(object parent)
		{
			_parent = parent;
		}

		#region State

		public Font Font
		{
			get { return _font; }
			set
			{
				_font = value;
				if (value == null)
				{
					_writer.Command(2);
				}
				else
				{
					_writer.Command(1);
					_writer.Write(Index(_report.Fonts, _report.FontIndexes, value));
				}
			}
		}

		public Brush Brush
		{
			get { return _brush; }
			set
			{
				_brush = value;
				if (value == null)
				{
					_writer.Command(4);
				}
				else
				{
					_writer.Command(3);
					_writer.Write(Index(_report.Brushes, _report.BrushIndexes, value));
				}
			}
		}

		public Pen Pen
		{
			get { return _pen; }
			set
			{
				_pen = value;
				if (value == null)
				{
					_writer.Command(6);
				}
				else
				{
					_writer.Command(5);
					_writer.Write(Index(_report.Pens, _report.PenIndexes, value));
				}
			}
		}

		public Point TextPosition
		{
			get { return _textPosition; }
			set
			{
				_textPosition = value;
				_writer.Command(7);
				_writer.Write(value.X);
				_writer.Write(value.Y);
			}
		}

		public float CharSpacing
		{
			get { return _charSpacing; }
			set
			{
				_charSpacing = value;
				_writer.Command(8);
				_writer.Write(value);
			}
		}

		public bool AlternateFill
		{
			get { return _alternateFill; }
			set
			{
				_alternateFill = value;
				_writer.Command(9);
				_writer.Write(value);
			}
		}

		public void SaveClip(float x, float y, float width, float height)
		{
			_writer.Command(10);
			_writer.Write(x, y, width, height);
		}

		public void RestoreClip()
		{
			_writer.Command(11);
		}

		public void SaveState()
		{
			_writer.Command(12);
		}

		public void RestoreState()
		{
			_writer.Command(13);
		}

		public void Transform(Matrix matrix)
		{
			_writer.Command(14);
			_writer.Write(matrix.M11, matrix.M12, matrix.M21, matrix.M22);
			_writer.Write(matrix.OffsetX);
			_writer.Write(matrix.OffsetY);
		}

		#endregion State

		#region Hyperlinks

		/// <summary>
		/// An external link, or "#name" for a target of the report, or "#Page:n[,y]" / "#Page:n,x,y"
		/// for a place on page n.
		/// </summary>
		public void StartHyperlink(string reference)
		{
			if (string.IsNullOrEmpty(reference))
				throw new ArgumentNullException("reference");
			_writer.Command(15);
			_writer.Write(reference);
		}

		public void StartHyperlink(int pageIndex, float x, float y)
		{
			_writer.Command(16);
			_writer.Write(pageIndex);
			_writer.Write(x);
			_writer.Write(y);
		}

		public void PauseHyperlink()
		{
			_writer.Command(17);
		}

		public void ResumeHyperlink()
		{
			_writer.Command(18);
		}

		public void EndHyperlink()
		{
			_writer.Command(19);
		}

		public void AddHyperlinkArea(float x, float y, float width, float height)
		{
			_writer.Command(20);
			_writer.Write(x, y, width, height);
		}

		#endregion Hyperlinks

		#region Drawing

		public void DrawString(float x, float y, string text)
		{
			_writer.Command(21);
			_writer.Write(x);
			_writer.Write(y);
			_writer.Write(text ?? string.Empty);
		}

		public void DrawString(string text)
		{
			DrawString(_textPosition.X, _textPosition.Y, text);
		}

		public void DrawSpacing(float width)
		{
			_writer.Command(22);
			_writer.Write(width);
		}

		public void DrawRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Stroke);
		}

		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
			_writer.Command(23);
			_writer.Write(x, y, width, height);
			_writer.Write(mode);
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
			_writer.Command(24);
			_writer.Write(x, y, width, height);
			_writer.Write(ew);
			_writer.Write(eh);
			_writer.Write(mode);
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			_writer.Command(25);
			_writer.Write(x1, y1, x2, y2);
		}

		public void DrawLines(Point[] points)
		{
			_writer.Command(26);
			_writer.Write(points);
		}

		public void DrawPolygon(Point[] points)
		{
			DrawPolygon(points, PaintMode.Stroke);
		}

		public void DrawPolygon(Point[] points, PaintMode mode)
		{
			_writer.Command(27);
			_writer.Write(points);
			_writer.Write(mode);
		}

		public void DrawEllipse(float x, float y, float width, float height)
		{
			DrawEllipse(x, y, width, height, PaintMode.Stroke);
		}

		public void DrawEllipse(float x, float y, float width, float height, PaintMode mode)
		{
			_writer.Command(28);
			_writer.Write(x, y, width, height);
			_writer.Write(mode);
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			_writer.Command(29);
			_writer.Write(x, y, width, height);
			_writer.Write(startAngle);
			_writer.Write(endAngle);
			_writer.Write(mode);
		}

		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			_writer.Command(30);
			_writer.Write(x, y, width, height);
			_writer.Write(startAngle);
			_writer.Write(endAngle);
			_writer.Write(mode);
		}

		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			_writer.Command(31);
			_writer.Write(x, y, width, height);
			_writer.Write(startAngle);
			_writer.Write(endAngle);
			_writer.Write(mode);
		}

		public void DrawCurve(Point[] points, float tension)
		{
			_writer.Command(32);
			_writer.Write(points);
			_writer.Write(tension);
		}

		public void DrawClosedCurve(Point[] points, float tension)
		{
			DrawClosedCurve(points, tension, PaintMode.Stroke);
		}

		public void DrawClosedCurve(Point[] points, float tension, PaintMode mode)
		{
			_writer.Command(33);
			_writer.Write(points);
			_writer.Write(tension);
			_writer.Write(mode);
		}

		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			_writer.Command(34);
			_writer.Write(x1, y1, x2, y2);
			_writer.Write(x3, y3, x4, y4);
		}

		public void DrawBeziers(Point[] points)
		{
			DrawBeziers(points, PaintMode.Stroke);
		}

		public void DrawBeziers(Point[] points, PaintMode mode)
		{
			_writer.Command(35);
			_writer.Write(points);
			_writer.Write(mode);
		}

		public void StartShape(PaintMode mode)
		{
			_writer.Command(36);
			_writer.Write(mode);
		}

		public void MoveTo(float x, float y)
		{
			_writer.Command(37);
			_writer.Write(x);
			_writer.Write(y);
		}

		public void LineTo(float x, float y)
		{
			_writer.Command(38);
			_writer.Write(x);
			_writer.Write(y);
		}

		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			_writer.Command(39);
			_writer.Write(x1, y1, x2, y2);
			_writer.Write(x3);
			_writer.Write(y3);
		}

		public void ClosePath()
		{
			_writer.Command(40);
		}

		public void EndShape()
		{
			_writer.Command(41);
		}

		public void DrawImage(Graphics.Image image, float x, float y, float width, float height)
		{
			DrawImage(image, x, y, width, height, null, 1.0f);
		}

		public void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor)
		{
			DrawImage(image, x, y, width, height, transparentColor, 1.0f);
		}

		public void DrawImage(Graphics.Image image, float x, float y, float width, float height, float alpha)
		{
			DrawImage(image, x, y, width, height, null, alpha);
		}

		public void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			_writer.Command(42);
			_writer.Write(Index(_report.Images, _report.ImageIndexes, image));
			_writer.Write(x, y, width, height);
			_writer.Write(transparentColor != null);
			if (transparentColor != null)
				_writer.Write(transparentColor);
			_writer.Write(alpha);
		}

		#endregion Drawing

		/// <summary>
		/// The index of the item in the report's table, adding it when first used.
		/// </summary>
		private static int Index<T>(List<T> items, Dictionary<T, int> indexes, T item)
		{
			int index;
			if (!indexes.TryGetValue(item, out index))
			{
				index = items.Count;
				items.Add(item);
				indexes.Add(item, index);
			}
			return index;
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			float left = 0f, top = 0f, angle = 0f;
			if (_panel != null)
			{
				PropertyCollection properties = _panel.AttachedProperties[this];
				left = properties.GetValue("Left", 0f);
				top = properties.GetValue("Top", 0f);
				angle = properties.GetValue("Angle", 0f);
			}
			float hMargins = _margins != null ? _margins.Left + _margins.Right : 0f;
			float vMargins = _margins != null ? _margins.Top + _margins.Bottom : 0f;

			float width;
			switch (_width.Type)
			{
				case WidthType.Fixed:
					width = ((FixedWidth)_width).Value;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					width = (composition.Scene.Width - hMargins) * relativeWidth.Value / 100f;
					if (relativeWidth.Constraint != null)
						width = relativeWidth.Constraint.Apply(width);
					break;
				default:
					width = composition.Scene.Width - hMargins - left;
					break;
			}

			// Space left for a canvas whose height follows the page: what remains below the
			// content (flow) or below its position (panel).
			float room = _panel == null ? composition.ResidualHeight - vMargins : composition.Scene.Height - top;
			float height;
			switch (_height.Type)
			{
				case HeightType.Fixed:
					height = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)_height;
					height = room * relativeHeight.Value / 100f;
					if (relativeHeight.Constraint != null)
						height = relativeHeight.Constraint.Apply(height);
					break;
				default:
					height = room;
					break;
			}
			if (width < 0f) width = 0f;
			if (height < 0f) height = 0f;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
					case MeasureState.FreshBreak:
						_freshBreak = _state == MeasureState.FreshBreak;
						if (mode == MeasureMode.Normal)
							_state = MeasureState.CheckOffset;
						else if (mode == MeasureMode.Flush)
							_state = composition.ResidualHeight > 0 ? MeasureState.Create : MeasureState.End;
						else
							_state = MeasureState.Create;
						continue;

					case MeasureState.CheckOffset:
						if (_panel == null && composition.ResidualHeight < height + vMargins)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;

					case MeasureState.Create:
						{
							CanvasArea area = new CanvasArea(this);
							area.Parent = composition;
							area.Left = composition.Scene.Left + left;
							area.Top = composition.Scene.Top + top;
							area.Width = width;
							area.Height = height;
							area.Borders = BordersResolved;
							area.Margins = _margins;
							area.Paddings = _paddings;
							area.Background = _background;
							area.RotationAngle = angle;
							if (_panel == null)
							{
								area.Top += composition.ActiveHeight;
								if (_margins != null)
								{
									area.Left += _margins.Left;
									area.Top += _margins.Top;
								}
							}
							area.ResetScene();
							composition.Content.Add(area);
							if (_panel == null)
							{
								composition.ActiveHeight += height + vMargins;
							}
							_state = MeasureState.End;
							continue;
						}

					default:
						return MeasureResult.Ok;
				}
			}
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get { return ElementType.Canvas; }
		}

		/// <summary>
		/// Writes the command stream: little-endian numbers, strings as UTF-8 with a length prefix.
		/// </summary>
		internal class Writer
		{
			private BinaryWriter _writer;

			public Writer(Stream stream)
			{
				_writer = new BinaryWriter(stream, Encoding.UTF8);
			}

			public void Command(byte code)
			{
				_writer.Write(code);
			}

			public void Write(int value)
			{
				_writer.Write(value);
			}

			public void Write(float value)
			{
				_writer.Write(value);
			}

			public void Write(float a, float b, float c, float d)
			{
				_writer.Write(a);
				_writer.Write(b);
				_writer.Write(c);
				_writer.Write(d);
			}

			public void Write(bool value)
			{
				_writer.Write(value);
			}

			public void Write(PaintMode mode)
			{
				_writer.Write((byte)mode);
			}

			public void Write(string value)
			{
				_writer.Write(value);
			}

			public void Write(Color color)
			{
				_writer.Write(color.A);
				_writer.Write(color.R);
				_writer.Write(color.G);
				_writer.Write(color.B);
			}

			public void Write(Point[] points)
			{
				_writer.Write(points.Length);
				foreach (Point point in points)
				{
					_writer.Write(point.X);
					_writer.Write(point.Y);
				}
			}
		}

		/// <summary>
		/// Reads back what Writer wrote.
		/// </summary>
		internal class Reader
		{
			private Stream _stream;
			private BinaryReader _reader;

			public Reader(Stream stream)
			{
				_stream = stream;
				_reader = new BinaryReader(stream, Encoding.UTF8);
			}

			public Stream Stream
			{
				get { return _stream; }
			}

			public int ReadByte()
			{
				return _stream.ReadByte();
			}

			public int ReadInt()
			{
				return _reader.ReadInt32();
			}

			public float ReadFloat()
			{
				return _reader.ReadSingle();
			}

			public bool ReadBoolean()
			{
				return _reader.ReadBoolean();
			}

			public string ReadString()
			{
				return _reader.ReadString();
			}

			public Color ReadColor()
			{
				byte a = _reader.ReadByte();
				byte r = _reader.ReadByte();
				byte g = _reader.ReadByte();
				byte b = _reader.ReadByte();
				return new Color(a, r, g, b);
			}

			public Point[] ReadPoints()
			{
				int count = _reader.ReadInt32();
				Point[] points = new Point[count];
				for (int i = 0; i < count; i++)
				{
					float x = _reader.ReadSingle();
					float y = _reader.ReadSingle();
					points[i] = new Point(x, y);
				}
				return points;
			}
		}
	}
}
