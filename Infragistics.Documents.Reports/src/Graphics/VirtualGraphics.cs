/*
 * Implements IGraphics as a measuring surface that produces no output: drawing, filling, clipping
 * and path calls are empty, while the text cursor, current font and its metrics, pen, brush,
 * character spacing, fill mode, hyperlink flags and a transformation matrix are tracked. Setting
 * Font resolves a TrueType font through a font cache, either private or shared with the caller,
 * and derives ascent, descent, height and a bold widening factor from it. GetCharWidth and
 * GetStringWidth use those values, and DrawString advances the cursor by the measured width.
 * SaveState and SaveClip push a snapshot onto one stack that RestoreState and RestoreClip pop, so
 * the two pairs must nest in last-in, first-out order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Reports.TTF;
namespace Infragistics.Documents.Reports.Graphics
{
	class VirtualGraphics : IGraphics
	{
		private Matrix _matrix;
		private Stack<State> _states;
		/// <summary>
		/// Cache of loaded TrueType fonts keyed by name and style; the Font setter adds to it, so a
		/// dictionary passed to the constructor is filled for every instance that shares it.
		/// </summary>
		private Dictionary<TTF.FontHashKey, TTF.Font> _fontHash;
		private TTF.Font _ttFont;
		private Font _font;
		private Brush _brush;
		private Pen _pen;
		private float _fontSize;
        private float _fontAscent;
        private float _fontDescent;
        private float _fontHeight;
		/// <summary>
		/// Multiplier applied to glyph widths: Utils.Defs.BoldFactor when bold is requested but the
		/// loaded font is not bold, otherwise 1.
		/// </summary>
		private float _boldFactor;
		private bool _hyperlinkStarted = false;
		private bool _hyperlinkPaused = false;
		/// <summary>
		/// Text cursor; DrawString and DrawSpacing advance _posX, and SetTextPosition moves it only
		/// for changes above one hundredth.
		/// </summary>
		private float _posX;
		private float _posY;
		private float _charSpacing;
		private bool _alternateFill;
		/// <summary>
		/// Creates an instance with its own font cache, sized for 100 entries up front.
		/// </summary>
		public VirtualGraphics()
			: this(new Dictionary<TTF.FontHashKey, TTF.Font>(100))
		{

		}

		/// <summary>
		/// The given dictionary is kept by reference, so fonts loaded through this instance become
		/// visible to other users of it. The transformation starts as a new Matrix and alternate
		/// fill starts on.
		/// </summary>
		public VirtualGraphics(Dictionary<TTF.FontHashKey, TTF.Font> activeFonts)
		{
			_matrix = new Matrix();
			_states = new Stack<State>();
			_fontHash = activeFonts;
			_alternateFill = true;
		}

		public bool AlternateFill
		{
			get { return _alternateFill; }
			set
			{
				_alternateFill = value;
			}
		}

		public Brush Brush
		{
			get
			{
				return _brush;
			}
			set
			{
				_brush = value;
			}
		}

		public float CharSpacing
		{
			get
			{
				return _charSpacing;
			}
			set
			{
				_charSpacing = value;
			}
		}

		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				// Assigning the font already set leaves everything as it is, skipping the cache
				// lookup and the metric recalculation.
				if (_font != value)
				{
					_font = value;
					if (_font != null)
					{
						// Fonts are cached by name and style only, so every size of the same face
						// shares one TTF.Font; the size is applied below by scaling.
						TTF.FontHashKey key = new TTF.FontHashKey(_font.Name, _font.Style);
						if (_fontHash.ContainsKey(key))
						{
							_ttFont = _fontHash[key];
						}
						else
						{
							_ttFont = FontFactory.CreateFont(_font);
							_fontHash.Add(key, _ttFont);
						}

						_fontSize = _font.Size;
                        // The TrueType metrics are per unit of size and are scaled here; for
                        // example size 10 with an Ascent of 0.9 gives _fontAscent 9.
                        _fontAscent = _fontSize * _ttFont.Ascent;
                        _fontDescent = _fontSize * _ttFont.Descent;
                        _fontHeight = _fontSize * _ttFont.Height;
                        // When bold is requested but the face obtained from the cache or
                        // FontFactory lacks the Bold style, GetCharWidth widens every glyph by
                        // BoldFactor.
                        bool requiredBold = (_font.Style & FontStyle.Bold) == FontStyle.Bold;
						bool fontBold = (_ttFont.Style & FontStyle.Bold) == FontStyle.Bold;
						if (requiredBold && !fontBold)
						{
							_boldFactor = Utils.Defs.BoldFactor;
						}
						else
						{
							_boldFactor = 1.0f;
						}
					}
					else
					{
						_ttFont = null;
					}
				}
			}
		}

        public FontMetrics FontMetrics
        {
            // Builds a new FontMetrics on each read from the values derived in the Font setter.
            get
            {
                return new FontMetrics(
                    _fontAscent,
                    _fontDescent,
                    _fontHeight);
            }
        }

		public bool HyperlinkPaused
		{
			get { return _hyperlinkPaused; }
		}

		public bool HyperlinkStarted
		{
			get { return _hyperlinkStarted; }
		}

		public Pen Pen
		{
			get
			{
				return _pen;
			}
			set
			{
				_pen = value;
			}
		}

		public Point TextPosition
		{
			get
			{
				return new Point(_posX, _posY);
			}
			set
			{
				// Point is a reference type here, so a null value is rejected before its
				// coordinates are read.
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				// Goes through SetTextPosition, so a change of one hundredth or less on both axes
				// is ignored.
				SetTextPosition(value.X, value.Y);
			}
		}

		public Matrix Transformation
		{
			get
			{
				// Returns a copy, so a caller changing it does not alter this object's matrix.
				return _matrix.Clone();
			}
		}
		/// <summary>
		/// Restores the most recent snapshot; Font goes through its setter so the TrueType font,
		/// metrics and bold factor are recomputed. Text position and hyperlink flags are not part
		/// of a snapshot and stay as they are. Callers check the stack count first, since Pop on an
		/// empty stack throws.
		/// </summary>
		private void PopState()
		{
			State state = _states.Pop();
			Font = state.Font;
			Brush = state.Brush;
			Pen = state.Pen;
			_matrix = state.Matrix;
			_charSpacing = state.CharSpacing;
			_alternateFill = state.AlternateFill;
		}

		private void PushState()
		{
			State state = new State();
			state.Font = _font;
			state.Brush = _brush;
			state.Pen = _pen;
			// Cloned because Transform multiplies _matrix in place; without the copy the saved
			// state would change along with the current one.
			state.Matrix = _matrix.Clone();
			state.CharSpacing = _charSpacing;
			state.AlternateFill = _alternateFill;
			_states.Push(state);
		}

		/// <summary>
		/// Positions are compared after truncating to hundredths, and the cursor moves only if
		/// either axis differs by more than one. For example moving x from 10.004 to 10.012 gives
		/// 1000 and 1001, a difference of 1, so the old position is kept; a move to 10.03 gives
		/// 1003 and is applied.
		/// </summary>
		private void SetTextPosition(float x, float y)
		{
			int x1 = (int)(_posX * 100);
			int x2 = (int)(x * 100);
			int y1 = (int)(_posY * 100);
			int y2 = (int)(y * 100);
			if (Math.Abs(x1 - x2) > 1 || Math.Abs(y1 - y2) > 1)
			{
				_posX = x;
				_posY = y;
			}
		}

		public void AddHyperlinkArea(float x, float y, float width, float height)
		{
		}

		public void ClipArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void ClipBeziers(Point[] points)
		{
		}

		public void ClipChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void ClipClosedCurve(Point[] points, float tension)
		{
		}

		public void ClipEllipse(float x, float y, float width, float height)
		{
		}

		public void ClipPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void ClipPolygon(Point[] points)
		{
		}

		public void ClipRectangle(float x, float y, float width, float height)
		{
		}

		public void ClipRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
		}

		public void ClosePath()
		{
		}

		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
		}

		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
		}

		public void DrawBeziers(Point[] points)
		{
		}

		public void DrawBeziers(Point[] points, PaintMode mode)
		{
		}

		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
		}

		public void DrawClosedCurve(Point[] points, float tension)
		{
		}

		public void DrawClosedCurve(Point[] points, float tension, PaintMode mode)
		{
		}

		public void DrawCurve(Point[] points, float tension)
		{
		}

		public void DrawEllipse(float x, float y, float width, float height)
		{
		}

		public void DrawEllipse(float x, float y, float width, float height, PaintMode mode)
		{
		}

		public void DrawImage(Image image, float x, float y, float width, float height)
		{
		}

		public void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor)
		{
		}

		public void DrawImage(Image image, float x, float y, float width, float height, float alpha)
		{
		}

		public void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{

		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
		}

		public void DrawLines(Point[] points)
		{
		}

		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
		}

		public void DrawPolygon(Point[] points)
		{
		}

		public void DrawPolygon(Point[] points, PaintMode mode)
		{
		}

		public void DrawRectangle(float x, float y, float width, float height)
		{
		}

		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
		}

		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
		}

		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode)
		{
		}

		public void DrawSpacing(float width)
		{
			// Advances the cursor horizontally whether or not a font is set.
			_posX += width;
		}

		public void DrawString(string text)
		{
			DrawString(_posX, _posY, text);
		}

		/// <summary>
		/// Throws on null text before anything else. When no font is set, only the position is
		/// updated and the cursor is not advanced past the text.
		/// </summary>
		public void DrawString(float x, float y, string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			SetTextPosition(x, y);
			if (_ttFont == null)
			{
				return;
			}
			float width = GetStringWidth(text);
			// The advance is measured from the requested x, not from _posX, which SetTextPosition
			// may have left unchanged; for example x 50 and a width of 30 put the cursor at 80.
			_posX = x + width;
			_posY = y;
		}

		public void EndHyperlink()
		{
			_hyperlinkStarted = false;
		}

		public void EndShape()
		{
		}

		public void FillArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void FillBeziers(Point[] points)
		{
		}

		public void FillChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void FillClosedCurve(Point[] points, float tension)
		{
		}

		public void FillEllipse(float x, float y, float width, float height)
		{
		}

		public void FillPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
		}

		public void FillPolygon(Point[] points)
		{
		}

		public void FillRectangle(float x, float y, float width, float height)
		{
		}

		public void FillRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
		}

		public void Flush()
		{
			// Clearing the font also drops the TrueType font, so later width queries return 0
			// until a font is set again.
			Pen = null;
			Brush = null;
			Font = null;
		}

		public float GetCharWidth(char ch)
		{
			if (_ttFont != null)
			{
				// Glyph widths are in thousandths of the font size, scaled by the bold factor,
				// then the character spacing is added. For example size 12, glyph width 500, bold
				// factor 1 and spacing 0.5 give 12 * 500 / 1000 + 0.5 = 6.5.
				return _fontSize * _boldFactor * _ttFont.GlyphWidth(ch) / 1000 + _charSpacing;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Sums per-character widths, so character spacing is counted once per character including
		/// the last; an empty string gives 0. The text must not be null, as it is not checked here.
		/// </summary>
		public float GetStringWidth(string text)
		{
			float width = 0.0f;
			int length = text.Length;
			for (int i = 0; i < length; i++)
			{
				char ch = text[i];
				// Characters below the space character, such as tab or newline, are measured as a
				// space.
				if (ch < ' ')
				{
					ch = ' ';
				}

				width += GetCharWidth(ch);
			}

			return width;
		}

		public void LineTo(float x, float y)
		{
		}

		public void MoveTo(float x, float y)
		{
		}

		public void PauseHyperlink()
		{
			_hyperlinkPaused = true;
		}

		public void RestoreClip()
		{
			// Restoring with nothing saved is ignored instead of throwing.
			int count = _states.Count;
			if (count > 0)
			{
				PopState();
			}
		}

		public void RestoreState()
		{
			int count = _states.Count;
			if (count > 0)
			{
				PopState();
			}
		}

		public void ResumeHyperlink()
		{
			_hyperlinkPaused = false;
		}

		/// <summary>
		/// Builds a rotation about the given centre and appends it to the current transformation
		/// through Transform; Scale, Shear, Skew and Translate follow the same pattern.
		/// </summary>
		public void Rotate(float centerX, float centerY, float angle)
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt(angle, new Point(centerX, centerY), MatrixOrder.Append);
			Transform(matrix);
		}

		/// <summary>
		/// The clip rectangle is ignored; only a state snapshot is pushed, which either RestoreClip
		/// or RestoreState will pop.
		/// </summary>
		public void SaveClip(float x, float y, float width, float height)
		{
			PushState();
		}

		public void SaveState()
		{
			PushState();
		}

		public void Scale(float scaleX, float scaleY)
		{
			Matrix matrix = new Matrix();
			matrix.Scale(scaleX, scaleY, MatrixOrder.Append);
			Transform(matrix);
		}

		public void Shear(float shearX, float shearY)
		{
			Matrix matrix = new Matrix();
			matrix.Shear(shearX, shearY, MatrixOrder.Append);
			Transform(matrix);
		}

		public void Skew(float skewX, float skewY)
		{
			Matrix matrix = new Matrix();
			matrix.Skew(skewX, skewY, MatrixOrder.Append);
			Transform(matrix);
		}

		/// <summary>
		/// A null reference leaves the hyperlink state unchanged; EndHyperlink clears the started
		/// flag but not the paused one.
		/// </summary>
		public void StartHyperlink(string reference)
		{
			if (reference != null)
			{
				_hyperlinkStarted = true;
			}
		}

		public void StartHyperlink(int pageIndex, float x, float y)
		{
			_hyperlinkStarted = true;
		}

		public void StartShape(PaintMode mode)
		{
		}

		public void StartShape(PaintMode mode, bool isRect)
		{
		}

		public void Transform(Matrix matrix)
		{
			if (matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			// Appends the given matrix to the current one in place, which is why snapshots and the
			// Transformation getter hold clones.
			_matrix.Multiply(matrix, MatrixOrder.Append);
		}

		public void Translate(float offsetX, float offsetY)
		{
			Matrix matrix = new Matrix();
			matrix.Translate(offsetX, offsetY, MatrixOrder.Append);
			Transform(matrix);
		}

		/// <summary>
		/// Snapshot of what SaveState and SaveClip preserve: font, brush, pen, a matrix clone,
		/// character spacing and fill mode.
		/// </summary>
		class State
		{
			private Font _font;
			private Brush _brush;
			private Pen _pen;
			private Matrix _matrix;
			private float _charSpacing;
			private bool _alternateFill;
			public bool AlternateFill
			{
				get { return _alternateFill; }
				set
				{
					_alternateFill = value;
				}
			}

			public Brush Brush
			{
				get
				{
					return _brush;
				}
				set
				{
					_brush = value;
				}
			}

			public float CharSpacing
			{
				get
				{
					return _charSpacing;
				}
				set
				{
					_charSpacing = value;
				}
			}

			public Font Font
			{
				get
				{
					return _font;
				}
				set
				{
					_font = value;
				}
			}

			public Matrix Matrix
			{
				get
				{
					return _matrix;
				}
				set
				{
					_matrix = value;
				}
			}

			public Pen Pen
			{
				get
				{
					return _pen;
				}
				set
				{
					_pen = value;
				}
			}

		} // class State
	} // class VirtualGraphics
} // namespace
