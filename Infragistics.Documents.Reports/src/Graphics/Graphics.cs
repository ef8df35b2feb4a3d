using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Represents a standard Infragistics Graphics Engine.
	/// </summary>
	public class Graphics: IGraphics
	{
		#region Fields

		/// <summary>
		/// The factor that converts degrees to radians.
		/// </summary>
		private const double DegToRad = 0.017453292519943295;

		/// <summary>
		/// The native graphics.
		/// </summary>
		private System.Drawing.Graphics _nativeGraphics;

		/// <summary>
		/// The native graphics states.
		/// </summary>
		private Stack<GraphicsState> _nativeStates;

		/// <summary>
		/// The states.
		/// </summary>
		private Stack<State> _states;

		/// <summary>
		/// The char width dirctionary.
		/// </summary>
		private Dictionary<char, float> _cw;

		/// <summary>
		/// The char width dirctionary for font.
		/// </summary>
		private Dictionary<Font, Dictionary<char, float>> _fcw;

		/// <summary>
		/// The infragistics font.
		/// </summary>
		private Font _font;

		/// <summary>
		/// The infragistics brush.
		/// </summary>
		private Brush _brush;

		/// <summary>
		/// The infragistics indirect brush.
		/// </summary>
		private IndirectBrush _indirectBrush;

		/// <summary>
		/// The infragistics pen.
		/// </summary>
		private Pen _pen;

		/// <summary>
		/// The native font.
		/// </summary>
		private System.Drawing.Font _nativeFont;

		/// <summary>
		/// The native brush.
		/// </summary>
		private System.Drawing.Brush _nativeBrush;

		/// <summary>
		/// The native pen.
		/// </summary>
		private System.Drawing.Pen _nativePen;

		/// <summary>
		/// The current graphics path.
		/// </summary>
		private Path _path;

		/// <summary>
		/// The current paint mode.
		/// </summary>
		private PaintMode _paintMode;

		/// <summary>
		/// The font size.
		/// </summary>
		private float _fontSize;

		/// <summary>
		/// The font ascent.
		/// </summary>
		private float _fontAscent;

		/// <summary>
		/// The font descent.
		/// </summary>
		private float _fontDescent;

		/// <summary>
		/// The font height.
		/// </summary>
		private float _fontHeight;

		/// <summary>
		/// A value indicating whether the hyperlink was started.
		/// </summary>
		private bool _hyperlinkStarted;

		/// <summary>
		/// A value indicating whether the hyperlink was paused.
		/// </summary>
		private bool _hyperlinkPaused;

		/// <summary>
		/// A value indicating whether the underline was started.
		/// </summary>
		private bool _underlineStarted;

		/// <summary>
		/// A value indicating whether the strikeout was started.
		/// </summary>
		private bool _strikeoutStarted;

		/// <summary>
		/// The underline X position.
		/// </summary>
		private float _underlineX;

		/// <summary>
		/// The underline Y position.
		/// </summary>
		private float _underlineY;

		/// <summary>
		/// The strikeout X position.
		/// </summary>
		private float _strikeoutX;

		/// <summary>
		/// The strikeout Y position.
		/// </summary>
		private float _strikeoutY;

		/// <summary>
		/// The X text position.
		/// </summary>
		private float _posX;

		/// <summary>
		/// The Y text position.
		/// </summary>
		private float _posY;

		/// <summary>
		/// The amount of space between characters in text.
		/// </summary>
		private float _charSpacing;

		/// <summary>
		/// A value indicating whether to use alternate filling.
		/// </summary>
		private bool _alternateFill;

		/// <summary>
		/// The string format.
		/// </summary>
		private StringFormat _sf;

		/// <summary>
		/// A value indicating whether to clip graphics within a shape's bounds.
		/// </summary>
		private bool _clipToBounds;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Graphics"/> class.
		/// </summary>
		/// <param name="graphics">The native (platform-specific) graphics object.</param>
		public Graphics(System.Drawing.Graphics graphics)
			: this(graphics, Quality.Default)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Graphics"/> class.
		/// </summary>
		/// <param name="graphics">The native (platform-specific) graphics object.</param>
		/// <param name="quality">The rendering quality level.</param>
		public Graphics(System.Drawing.Graphics graphics, Quality quality)
		{
			if (graphics == null)
			{
				throw new ArgumentNullException("graphics");
			}

			this._nativeGraphics = graphics;
			// All coordinates and sizes in this class are in points, independent of the device
			// resolution.
			this._nativeGraphics.PageUnit = GraphicsUnit.Point;

			switch (quality)
			{
				case Quality.High:
					this._nativeGraphics.CompositingQuality = CompositingQuality.HighQuality;
					this._nativeGraphics.SmoothingMode = SmoothingMode.HighQuality;
					this._nativeGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
					break;
				case Quality.Medium:
					this._nativeGraphics.CompositingQuality = CompositingQuality.AssumeLinear;
					this._nativeGraphics.SmoothingMode = SmoothingMode.AntiAlias;
					this._nativeGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
					break;
				case Quality.Low:
					this._nativeGraphics.CompositingQuality = CompositingQuality.HighSpeed;
					this._nativeGraphics.SmoothingMode = SmoothingMode.HighSpeed;
					this._nativeGraphics.TextRenderingHint = TextRenderingHint.SystemDefault;
					break;
			}

			// The surface is cleared to white once, when the engine is created. Later drawing
			// never clears it.
			this._nativeGraphics.Clear(System.Drawing.Color.White);

			this._states = new Stack<State>();
			this._nativeStates = new Stack<GraphicsState>();
			this._fcw = new Dictionary<Font, Dictionary<char, float>>();
			// Shapes use the alternate (even-odd) fill rule unless AlternateFill is turned off.
			this._alternateFill = true;
			this._sf = StringFormat.GenericTypographic;
			// No wrapping and no clipping keep each string on one unbroken line, starting exactly
			// at the given point.
			this._sf.FormatFlags |= StringFormatFlags.NoWrap;
			this._sf.FormatFlags |= StringFormatFlags.NoClip;
			this._sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
		} 
		#endregion Constructors

		internal System.Drawing.Graphics NativeGraphics
		{
			get { return this._nativeGraphics; }
		}

		#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether to use alternate filling.
		/// </summary>
		public bool AlternateFill
		{
			get
			{
				return _alternateFill;
			}
			set
			{
				_alternateFill = value;
			}
		}

		/// <summary>
		/// Gets or sets the brush.
		/// </summary>
		public Brush Brush
		{
			get
			{
				return _brush;
			}
			set 
			{
				if (object.ReferenceEquals(this._brush, value) == false)
				{
					// The pending underline and strikeout segments are finished with the old brush
					// colour. New ones then start at the current position, so a colour change
					// inside a line splits it into differently coloured pieces.
					if (_underlineStarted)
					{
						EndUnderline();
						StartUnderline();
					}

					if (_strikeoutStarted)
					{
						EndStrikeout();
						StartStrikeout();
					}
					
					// Both native forms are dropped first. Afterwards at most one of _nativeBrush
					// and _indirectBrush is set, and _nativeBrush stays null for an indirect brush
					// until a shape or string bounds it.
					this._nativeBrush = null;
					this._indirectBrush = null;
					this._brush = value;

					if (this._brush != null)
					{
						if (this._brush is IndirectBrush)
						{
							this._indirectBrush = (IndirectBrush)this._brush;
						}
						else
						{
							this._nativeBrush = this._brush.ToNative();
						}
					} 
				} 
			}
		}

		/// <summary>
		/// Gets or sets the amount of space between characters in text.
		/// </summary>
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

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		/// <value>The font.</value>
		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				if (object.ReferenceEquals(this._font, value) == false)
				{
					// A font change ends the pending lines but does not restart them here. They
					// restart below only if the new font itself has the underline or strikeout
					// style.
					if (_underlineStarted)
					{
						EndUnderline();
					}

					if (_strikeoutStarted)
					{
						EndStrikeout();
					}

					// _font must be set before the metrics and Start calls below, because
					// StartUnderline and StartStrikeout read the new ascent and size.
					this._font = value;

					if (this._font != null)
					{
						this._nativeFont = this._font.ToNative();
						this._fontSize = this._nativeFont.SizeInPoints;
						int ascent = this._nativeFont.FontFamily.GetCellAscent(this._nativeFont.Style);
						int descent = this._nativeFont.FontFamily.GetCellDescent(this._nativeFont.Style);
						int lineSpace = ascent + descent;
						int emHeight = this._nativeFont.FontFamily.GetEmHeight(this._nativeFont.Style);
						// Font metrics are given in design units and are converted to points
						// through the em height. For example, 12 pt with ascent 1854 and em 2048
						// gives 12 · 1854 / 2048 ≈ 10.86 pt.
						this._fontAscent = (this._fontSize * ascent) / emHeight;
						this._fontDescent = (this._fontSize * descent) / emHeight;
						this._fontHeight = (this._fontSize * lineSpace) / emHeight;

						if ((this._font.Style & FontStyle.Underline) == FontStyle.Underline || 
							(this._font.Style & FontStyle.DoubleUnderline) == 
							FontStyle.DoubleUnderline)
						{
							StartUnderline();
						}

						if ((this._font.Style & FontStyle.Strikeout) == FontStyle.Strikeout || 
							(this._font.Style & FontStyle.DoubleStrikeout) == FontStyle.DoubleStrikeout)
						{
							StartStrikeout();
						}

						// Character widths are cached per font. Setting a font equal to one
						// already used reuses its table, so widths are measured once per character
						// and font until Flush.
						if (this._fcw.ContainsKey(value))
						{
							this._cw = this._fcw[value];
						}
						else
						{
							this._cw = new Dictionary<char, float>(256);
							this._fcw.Add(value, this._cw);
						} 
					} 
					else
					{
						// _cw is cleared together with _nativeFont. GetCharWidth checks only the
						// native font before using the cache.
						this._nativeFont = null;
						this._cw = null;
					} 
				} 
			}
		}

		/// <summary>
		/// Gets the font metrics.
		/// </summary>
		public FontMetrics FontMetrics
		{
			get 
			{
				return new FontMetrics(this._fontAscent, this._fontDescent, this._fontHeight);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the hyperlink was paused.
		/// </summary>
		public bool HyperlinkPaused
		{
			get
			{
				return _hyperlinkPaused;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the hyperlink was started.
		/// </summary>
		public bool HyperlinkStarted
		{
			get
			{
				return _hyperlinkStarted;
			}
		}

		/// <summary>
		/// Gets or sets the heavy pen.
		/// </summary>
		public Pen Pen
		{
			get
			{
				return _pen;
			}
			set 
			{
				if (object.ReferenceEquals(this._pen, value) == false)
				{
					this._pen = value;

					if (this._pen != null)
					{
						this._nativePen = this._pen.ToNative();
					} 
					else
					{
						this._nativePen = null;
					} 
				} 
			}
		}

		/// <summary>
		/// Gets or sets the text position.
		/// </summary>
		public Point TextPosition
		{
			get
			{
				return new Point(this._posX, this._posY);
			}
			set
			{
				// Point is a reference type here, so a null value is rejected instead of read.
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				SetTextPosition(value.X, value.Y);
			}
		}

		/// <summary>
		/// Gets the transformation matrix.
		/// </summary>
		public Matrix Transformation
		{
			get
			{
				// A copy is returned, so changing it does not alter the drawing transform. Use
				// Transform to apply changes.
				return new Matrix(this._nativeGraphics.Transform);
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Bounds the indirect brush.
		/// </summary>
		/// <param name="rectangle">The rectangle.</param>
		private void BoundIndirectBrush(Rectangle rectangle)
		{
			// Empty or inverted bounds leave the previously bound native brush in place, which may
			// be null.
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
			{
				return;
			}

			// Rebinding changes the brush colour source, so pending lines are finished first under
			// the previous binding and then restarted.
			if (_underlineStarted)
			{
				EndUnderline();
				StartUnderline();
			}

			if (_strikeoutStarted)
			{
				EndStrikeout();
				StartStrikeout();
			}

			this._nativeBrush = this._indirectBrush.SetBounds(
			    rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height).ToNative();
		}

		private void EndStrikeout()
		{
			if (_strikeoutStarted)
			{
				_strikeoutStarted = false;
				// Positions are compared in hundredths of a point, truncated to integers. A line
				// shorter than about 0.01 pt is not drawn at all.
				int sx = (int)(_strikeoutX * 100);
				int posX = (int)(_posX * 100);

				if (Math.Abs(sx - posX) > 1)
				{
					// The line is drawn through the Pen property, so the caller's pen is saved
					// here and put back afterwards. The caller never sees the temporary pen.
					Pen tempPen = this._pen;
					// Line thickness is a tenth of the font size, so a 12 pt font gives a 1.2 pt
					// line. In double style each line is half as thick, 0.6 pt.
					float unit = this._fontSize / 10;
					// The line takes the colour of a solid brush. For any other brush type, or no
					// brush, it is black.
					var resultColor = Colors.Black;

					if (_brush != null && _brush.Type == BrushType.SolidColor)
					{
						resultColor = ((SolidColorBrush) _brush).Color;
					}

					if ((this._font.Style & FontStyle.DoubleStrikeout) == FontStyle.DoubleStrikeout)
					{
						unit /= 2;
						Pen = new Pen(resultColor, unit);
						// The line ends at the text position minus one character spacing. This is
						// because each measured character width includes the trailing spacing, and
						// the line should stop at the last glyph, not at the gap after it.
						DrawLine(_strikeoutX, _strikeoutY - unit, _posX - _charSpacing, 
							_strikeoutY - unit);
						DrawLine(_strikeoutX, _strikeoutY + (unit * 1.5f), 
							_posX - _charSpacing, _strikeoutY + (unit * 1.5f));
					}
					else
					{
						Pen = new Pen(resultColor, unit);
						DrawLine(_strikeoutX, _strikeoutY, _posX - _charSpacing, 
							_strikeoutY);
					}

					Pen = tempPen;
				}

				// Resetting the start point together with the flag keeps a later StartStrikeout
				// from reusing a stale position.
				_strikeoutX = 0;
				_strikeoutY = 0;
			}

		}

		private void EndUnderline()
		{
			if (_underlineStarted)
			{
				_underlineStarted = false;
				int ux = (int)(_underlineX * 100);
				int posX = (int)(_posX * 100);

				if (Math.Abs(ux - posX) > 1)
				{
					Pen tempPen = this._pen;
					float unit = this._fontSize / 10;
					var resultColor = Colors.Black;

					if (_brush != null && _brush.Type == BrushType.SolidColor)
					{
						resultColor = ((SolidColorBrush) _brush).Color;
					}

					if ((this._font.Style & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
					{
						unit /= 2;
						Pen = new Pen(resultColor, unit);
						// Double underline: the upper line is two thin units above the single-line
						// position and the lower one half a unit below. At 12 pt (unit 0.6) they
						// sit 1.2 pt above and 0.3 pt below.
						DrawLine(_underlineX, _underlineY - (unit * 2), 
							_posX - _charSpacing, _underlineY - (unit * 2));
						DrawLine(_underlineX, _underlineY + (unit / 2), 
							_posX - _charSpacing, _underlineY + (unit / 2));
					}
					else
					{
						Pen = new Pen(resultColor, unit);
						DrawLine(_underlineX, _underlineY, _posX - _charSpacing,
						         _underlineY);
					}

					Pen = tempPen;
				}

				_underlineX = 0;
				_underlineY = 0;
			}
		}

		/// <summary>
		/// Restored values go through the Font, Brush and Pen setters, so underlines, cached widths
		/// and native objects follow the restored settings. CharSpacing and AlternateFill have no
		/// side effects and are assigned directly.
		/// </summary>
		private void PopState()
		{
			State state = this._states.Pop();
			this.Font = state.Font;
			this.Brush = state.Brush;
			this.Pen = state.Pen;
			this._nativeGraphics.Transform = state.Matrix.ToNative();
			this._charSpacing = state.CharSpacing;
			this._alternateFill = state.AlternateFill;
		}

		private void PushState()
		{
			State state = new State();
			state.Font = this._font;
			state.Brush = this._brush;
			state.Pen = this._pen;
			// A copy of the current transform is stored, so later transforms do not alter the
			// saved state.
			state.Matrix = new Matrix(this._nativeGraphics.Transform);
			state.CharSpacing = this._charSpacing;
			state.AlternateFill = this._alternateFill;
			this._states.Push(state);
		}

		private void SetTextPosition(float x, float y)
		{
			int px = (int)(_posX * 100);
			int x2 = (int)(x * 100);
			int py = (int)(_posY * 100);
			int y2 = (int)(y * 100);

			// Moves within a hundredth of a point are ignored, so text continued at the same place
			// keeps one underline run. A real jump ends the run at the old position and starts a
			// new one at the new position.
			if (Math.Abs(px - x2) > 1 || Math.Abs(py - y2) > 1)
			{
				bool underline = false;
				bool strikeout = false;

				if (_underlineStarted)
				{
					underline = true;
					EndUnderline();
				}

				if (_strikeoutStarted)
				{
					strikeout = true;
					EndStrikeout();
				}

				// The new position must be stored between End and Start. End measures up to the
				// old position, and Start begins at the new one.
				this._posX = x;
				this._posY = y;

				if (underline)
				{
					StartUnderline();
				}

				if (strikeout)
				{
					StartStrikeout();
				}
			}
		}

		private void StartStrikeout()
		{
			if (!_strikeoutStarted)
			{
				_strikeoutStarted = true;
				_strikeoutX = _posX;
				// Strikeout sits a third of the font size above the baseline, where the baseline
				// is the text top plus the ascent. At 12 pt with ascent 10.86 that is top + 6.86.
				_strikeoutY = _posY + _fontAscent - (_fontSize / 3);
			}
		}

		private void StartUnderline()
		{
			if (!_underlineStarted)
			{
				_underlineStarted = true;
				_underlineX = this._posX;
				// Underline sits a sixth of the font size below the baseline. At 12 pt with ascent
				// 10.86 that is top + 12.86.
				_underlineY = _posY + this._fontAscent + (this._fontSize / 6);
			}
		}
		#endregion Methods
		#region IGraphics Members

		/// <summary>
		/// Adds an area to the hyperlink's clickable region. <seealso cref="StartHyperlink(string)"/>
		/// </summary>
		/// <param name="x">The top-left X coordinate of the rectangle.</param>
		/// <param name="y">The top-left Y coordinate of the rectangle.</param>
		/// <param name="width">The rectangle width.</param>
		/// <param name="height">The rectangle height.</param>
		public void AddHyperlinkArea(float x, float y, float width, float height)
		{
		}

		/// <summary>
		/// Gets the width of the character.
		/// </summary>
		/// <param name="ch">The character.</param>
		/// <returns>The width of the character.</returns>
		public float GetCharWidth(char ch)
		{
			// With no font there is nothing to measure, so every character counts as zero width,
			// spacing included.
			if (this._nativeFont == null)
			{
				return 0F;
			}

			if (this._cw.ContainsKey(ch))
			{
				// Cached widths are stored without spacing, so a change to CharSpacing does not
				// invalidate the cache.
				return this._cw[ch] + this._charSpacing;
			}
			else
			{
				// Typographic format with MeasureTrailingSpaces gives a space its real advance.
				// Without it a lone space would measure as zero.
				float width = this._nativeGraphics.MeasureString(ch.ToString(), this._nativeFont, 0, this._sf).Width;
				this._cw.Add(ch, width);
				return width + this._charSpacing;
			}
		}

		/// <summary>
		/// Clips the arc.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		public void ClipArc(float x, float y, float width, float height, 
		                    float startAngle, float endAngle)
		{
			this.DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
		}

		/// <summary>
		///  Clips the sequence of Bezier curves.
		/// </summary>
		/// <param name="points">A set of (3 * n + 1) points. The first and last points are the curve anchor points. The others are their control points.</param>
		public void ClipBeziers(Point[] points)
		{
			this.DrawBeziers(points, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the chord.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		public void ClipChord(float x, float y, float width, float height, 
		                      float startAngle, float endAngle)
		{
			this.DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the closed, finite cardinal spline.
		/// </summary>
		/// <param name="points">The points that are used to define the cardinal spline.</param>
		/// <param name="tension">The value that controls the tightness of the curve.</param>
		public void ClipClosedCurve(Point[] points, float tension)
		{
			this.DrawClosedCurve(points, tension, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the ellipse.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		public void ClipEllipse(float x, float y, float width, float height)
		{
			this.DrawEllipse(x, y, width, height, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the pie.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		public void ClipPie(float x, float y, float width, float height, 
		                    float startAngle, float endAngle)
		{
			this.DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the polygon.
		/// </summary>
		/// <param name="points">A set of (x, y) coordinates for the polygon.</param>
		public void ClipPolygon(Point[] points)
		{
			this.DrawPolygon(points, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		public void ClipRectangle(float x, float y, float width, float height)
		{
			this.DrawRectangle(x, y, width, height, PaintMode.Clip);
		}

		/// <summary>
		/// Clips the rounded rectange.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width</param>
		/// <param name="height">The region width.</param>
		/// <param name="ew">The horizontal diameter of the ellipse used to draw the rounded corners.</param>
		/// <param name="eh">The vertical diameter of the ellipse used to draw the rounded corners.</param>
		public void ClipRoundedRect(float x, float y, float width, float height, 
		                            float ew, float eh)
		{
			this.DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Clip);
		}

		/// <summary>
		/// Closes the path.
		/// </summary>
		public void ClosePath()
		{
			if (this._path != null)
			{
				this._path.ClosePath();
			}
		}

		/// <summary>
		/// Adds a curve to the path.
		/// </summary>
		/// <param name="x1">The first control point X coordinate.</param>
		/// <param name="y1">The first control point Y coordinate.</param>
		/// <param name="x2">The second control point X coordinate.</param>
		/// <param name="y2">The second control point Y coordinate.</param>
		/// <param name="x3">The X coordinate of the last control point.</param>
		/// <param name="y3">The Y coordinate of the last control point.</param>
		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			if (this._path != null)
			{
				this._path.CurveTo(x1, y1, x2, y2, x3, y3);
			}
		}

		/// <summary>
		/// Draws an arc.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawArc(float x, float y, float width, float height, 
		                    float startAngle, float endAngle)
		{
			this.DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws an arc.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawArc(float x, float y, float width, float height, 
		                    float startAngle, float endAngle, PaintMode mode)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}

			// Brings the sweep into a forward direction by adding whole turns. For example, start
			// 300 and end 30 becomes end 390, which is a 90° sweep from 300. A sweep whose end
			// already exceeds the start is kept, even if it is wider than 360°.
			while (endAngle < startAngle)
			{
				endAngle += 360f;
			}

			// A zero sweep would produce no segments and an empty path, so nothing is drawn or
			// clipped.
			if (startAngle == endAngle)
			{
				return;
			}

			bool isShape = false;

			// When a shape was already started by StartShape, the arc is only appended, and
			// painting waits for EndShape. In that case the mode argument only shapes the
			// geometry; the paint mode of the open shape is kept.
			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}

			float rx   = width / 2.0f;
			float ry   = height / 2.0f;
			float x1   = x + rx;
			float y1   = y + ry;

			// For fill and clip modes the path starts at the ellipse centre, and the first arc
			// point is reached with a line. Closing then gives a wedge, so a filled arc covers the
			// same area as a pie. In stroke mode only the open curve is drawn.
			if (mode != PaintMode.Stroke)
			{
				this._path.MoveTo(x1, y1);
			}

			float xa, xb;
			bool firstTime = true;

			// The sweep is cut into pieces of at most 90°, because one cubic Bezier only
			// approximates an elliptical arc well over a quarter turn. A 200° sweep becomes pieces
			// of 90, 90 and 20.
			while (startAngle < endAngle)
			{
				if (endAngle - startAngle < 90f)
				{
					xa = startAngle;
					xb = endAngle;
				}
				else
				{
					xa = startAngle;
					xb = xa + 90f;
				}

				xa = (float)(xa * DegToRad);
				xb = (float)(xb * DegToRad);

				float sinxa = (float)Math.Sin(xa);
				float cosxa = (float)Math.Cos(xa);
				float sinxb = (float)Math.Sin(xb);
				float cosxb = (float)Math.Cos(xb);
				float apa   = 4.0f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) /
				              (float)Math.Sin((xb - xa) / 2.0) / 3.0f;
				float px0   = rx * cosxa + x1;
				float py0   = ry * sinxa + y1;
				float px1   = rx * (cosxa - apa * sinxa) + x1;
				float py1   = ry * (sinxa + apa * cosxa) + y1;
				float px2   = rx * (cosxb + apa * sinxb) + x1;
				float py2   = ry * (sinxb - apa * cosxb) + y1;
				float px3   = rx * cosxb + x1;
				float py3   = ry * sinxb + y1;

				if (firstTime)
				{
					firstTime = false;

					if (mode == PaintMode.Stroke)
					{
						this._path.MoveTo(px0, py0);
					}
					else
					{
						this._path.LineTo(px0, py0);
					}
				}

				this._path.CurveTo(px1, py1, px2, py2, px3, py3);
				startAngle += 90f;
			}

			// Only a shape this call opened is painted and then released. Appended geometry is
			// left in the shared path.
			if (isShape)
			{
				if (this._paintMode != PaintMode.Stroke)
				{
					this._path.ClosePath();
				}

				// The fill rule is taken when the shape is painted, not when it was started. A
				// change to AlternateFill in between therefore applies.
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						// An indirect brush has no native brush until it is sized to the path
						// bounds, so it must be bound before the fill below.
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						// Clipping always intersects with the current clip, so repeated clip calls
						// can only shrink it. Only RestoreState or RestoreClip widens it again,
						// and only back to a saved level.
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws a Bezier curve.
		/// </summary>
		/// <param name="x1">The first anchor point X coordinate.</param>
		/// <param name="y1">The first anchor point Y coordinate.</param>
		/// <param name="x2">The second anchor point X coordinate.</param>
		/// <param name="y2">The second anchor point Y coordinate.</param>
		/// <param name="x3">The first control point X coordinate.</param>
		/// <param name="y3">The first control point Y coordinate.</param>
		/// <param name="x4">The second control point X coordinate.</param>
		/// <param name="y4">The second control point Y coordinate.</param>
		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, 
		                       float y3, float x4, float y4)
		{
			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = PaintMode.Stroke;
				isShape = true;
			}


			// Each call starts a new figure, so a Bezier appended to an open shape is not joined
			// to the previous geometry.
			this._path.MoveTo(x1, y1);
			this._path.CurveTo(x2, y2, x3, y3, x4, y4);

			if (isShape)
			{
				if (this._nativePen != null)
				{
					this._nativeGraphics.DrawPath(this._nativePen, this._path.ToNative());
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws a sequence of Bezier curves.
		/// </summary>
		/// <param name="points">A set of (3 * n + 1) points. The first and last points are the curve anchor points. The others are their control points.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawBeziers(Point[] points)
		{
			this.DrawBeziers(points, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws a sequence of Bezier curves.
		/// </summary>
		/// <param name="points">A set of (3 * n + 1) points. The first and last points are the curve anchor points. The others are their control points.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawBeziers(Point[] points, PaintMode mode)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points");
			}

			int length = points.Length;

			// Valid counts are 3n + 1: 4, 7, 10, and so on. Each curve after the first shares its
			// start with the previous end.
			if (length < 4 || ((length - 1) % 3) != 0)
			{
				throw new ArgumentOutOfRangeException("points", "[4, ...] AND MOD 3");
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path			= new Path();
				this._paintMode	= mode;
				isShape				= true;
			}


			float x1 = points[0].X;
			float y1 = points[0].Y;

			this._path.MoveTo(x1, y1);
			// Reducing by 2 keeps i + 2 inside the array. With 7 points the loop runs for i = 1
			// and i = 4, giving two curves.
			length -= 2;
			for (int i = 1; i < length; i += 3)
			{
				float x2 = points[i].X;
				float y2 = points[i].Y;
				float x3 = points[i + 1].X;
				float y3 = points[i + 1].Y;
				float x4 = points[i + 2].X;
				float y4 = points[i + 2].Y;
				this._path.CurveTo(x2, y2, x3, y3, x4, y4);
			}

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the chord.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawChord(float x, float y, float width, float height, 
		                      float startAngle, float endAngle)
		{
			this.DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws the chord.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawChord(float x, float y, float width, float height, 
		                      float startAngle, float endAngle, PaintMode mode)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}

			while (endAngle < startAngle)
			{
				endAngle += 360f;
			}

			if (startAngle == endAngle)
			{
				return;
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}

			float rx = width / 2.0f;
			float ry = height / 2.0f;
			float x1 = x + rx;
			float y1 = y + ry;
			float xa, xb;
			bool firstTime = true;

			while (startAngle < endAngle)
			{
				if (endAngle - startAngle < 90f)
				{
					xa = startAngle;
					xb = endAngle;
				}
				else
				{
					xa = startAngle;
					xb = xa + 90;
				}

				xa = (float)(xa * DegToRad);
				xb = (float)(xb * DegToRad);

				float sinxa = (float)Math.Sin(xa);
				float cosxa = (float)Math.Cos(xa);
				float sinxb = (float)Math.Sin(xb);
				float cosxb = (float)Math.Cos(xb);
				float apa = 4f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) / 
				            (float)Math.Sin((xb - xa) / 2.0) / 3.0f;
				float px0 = rx * cosxa + x1;
				float py0 = ry * sinxa + y1;
				float px1 = rx * (cosxa - apa * sinxa) + x1;
				float py1 = ry * (sinxa + apa * cosxa) + y1;
				float px2 = rx * (cosxb + apa * sinxb) + x1;
				float py2 = ry * (sinxb - apa * cosxb) + y1;
				float px3 = rx * cosxb + x1;
				float py3 = ry * sinxb + y1;

				if (firstTime)
				{
					firstTime = false;
					this._path.MoveTo(px0, py0);
				}

				this._path.CurveTo(px1, py1, px2, py2, px3, py3);
				startAngle += 90f;
			}

			// Closing joins the arc end to its start with a straight line, which forms the chord.
			this._path.ClosePath();

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the closed, finite cardinal spline.
		/// </summary>
		/// <param name="points">The points that are used to define the cardinal spline.</param>
		/// <param name="tension">The value that controls the tightness of the curve.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawClosedCurve(Point[] points, float tension)
		{
			this.DrawClosedCurve(points, tension, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws the closed, finite cardinal spline.
		/// </summary>
		/// <param name="points">The points that are used to define the cardinal spline.</param>
		/// <param name="tension">The value that controls the tightness of the curve.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawClosedCurve(Point[] points, float tension, PaintMode mode)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points");
			}

			// At least four points are required, more than a closed spline strictly needs.
			if (points.Length < 4)
			{
				throw new ArgumentOutOfRangeException("points", "[4, ...]");
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}


			float x1, y1;
			float x2, y2;
			float x3, y3;
			float x4, y4;
			float u, v;
			float w, q;
			int length = points.Length;

			// Each point gets one segment, to its successor. Indices wrap around, so the last
			// segment runs from the last point back to the first and the spline is closed without
			// a ClosePath.
			for (int i = 0; i < length; i++)
			{
				if (i == 0)
				{
					x1 = points[length - 1].X;
					y1 = points[length - 1].Y;
				}
				else
				{
					x1 = points[i - 1].X;
					y1 = points[i - 1].Y;
				}

				x2 = points[i].X;
				y2 = points[i].Y;
				int tt = i + 1;
				int vv = i + 2;

				if (vv >= length)
				{
					vv = 0;
				}

				// At the last point the successor wraps to 0 and the point after it to 1. The
				// check on vv above covers the second-last point, whose point-after wraps to 0.
				if (tt >= length)
				{
					tt = 0;
					vv = 1;
				}

				x3 = points[tt].X;
				y3 = points[tt].Y;
				x4 = points[vv].X;
				y4 = points[vv].Y;
				// Cardinal spline handles: the tangent at a point is half the vector between its
				// neighbours, scaled by tension. A tension of 0 gives straight lines between the
				// points.
				u = x2 + tension * ((x3 - x1) / 2.0f);
				v = y2 + tension * ((y3 - y1) / 2.0f);
				w = x3 - tension * ((x4 - x2) / 2.0f);
				q = y3 - tension * ((y4 - y2) / 2.0f);

				if (i == 0)
				{
					this._path.MoveTo(x2, y2);
				}

				this._path.CurveTo(u, v, w, q, x3, y3);
			}

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the cardinal spline.
		/// </summary>
		/// <param name="points">The points that are used to define a cardinal spline.</param>
		/// <param name="tension">The value that controls the tightness of the curve.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawCurve(Point[] points, float tension)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points");
			}

			if (points.Length < 4)
			{
				throw new ArgumentOutOfRangeException("points", "[4, ...]");
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = PaintMode.Stroke;
				isShape = true;
			}

			// The open spline begins with one curve from the first to the second point, then uses
			// the loop for the middle points, and finishes with a last curve ending on the final
			// point.
			float px0 = points[0].X;
			float py0 = points[0].Y;
			float px1 = points[1].X;
			float py1 = points[1].Y;
			float py2 = points[2].X;
			float px2 = points[2].Y;
			float px3, py3;

			float h = px0 + tension * ((px1 - px0) / 2.0f);
			float j = py0 + tension * ((py1 - py0) / 2.0f);
			float k = px1 - tension * ((py2 - px0) / 2.0f);
			float l = py1 - tension * ((px2 - py0) / 2.0f);
			this._path.MoveTo(px0, py0);
			this._path.CurveTo(h, j, k, l, px1, py1);
			// The loop covers the segments between inner points, where both neighbours exist. With
			// 5 points it runs for i = 1 and i = 2.
			int length = points.Length - 2;

			for (int i = 1; i < length; i++)
			{
				px0 = points[i - 1].X;
				py0 = points[i - 1].Y;
				px1 = points[i].X;
				py1 = points[i].Y;
				py2 = points[i + 1].X;
				px2 = points[i + 1].Y;
				px3 = points[i + 2].X;
				py3 = points[i + 2].Y;
				h = px1 + tension * ((py2 - px0) / 2.0f);
				j = py1 + tension * ((px2 - py0) / 2.0f);
				k = py2 - tension * ((px3 - px1) / 2.0f);
				l = px2 - tension * ((py3 - py1) / 2.0f);
				this._path.CurveTo(h, j, k, l, py2, px2);
			}

			length += 2;
			px0 = points[length - 3].X;
			py0 = points[length - 3].Y;
			px1 = points[length - 2].X;
			py1 = points[length - 2].Y;
			py2 = points[length - 1].X;
			px2 = points[length - 1].Y;
			h = px1 + tension * ((py2 - px0) / 2.0f);
			j = py1 + tension * ((px2 - py0) / 2.0f);
			k = py2 - tension * ((py2 - px1) / 2.0f);
			l = px2 - tension * ((px2 - py1) / 2.0f);
			this._path.CurveTo(h, j, k, l, py2, px2);

			if (isShape)
			{
				if (this._nativePen != null)
				{
					this._nativeGraphics.DrawPath(this._nativePen, this._path.ToNative());
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws an ellipse.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawEllipse(float x, float y, float width, float height)
		{
			this.DrawEllipse(x, y, width, height, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws an ellipse.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawEllipse(float x, float y, float width, float height, PaintMode mode)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}

			// The ellipse is drawn as four 90° Bezier segments starting at angle 0, the rightmost
			// point. It is then closed.
			float rx   = width / 2.0f;
			float ry   = height / 2.0f;
			float x1   = x + rx;
			float y1   = y + ry;
			float xa   = 0f;
			float xb   = 360f;
			float ya, yb;
			bool firstTime = true;

			while (xa < xb)
			{
				if (xb - xa < 90)
				{
					ya = xa;
					yb = xb;
				}
				else
				{
					ya = xa;
					yb = ya + 90;
				}

				ya = (float)(ya * DegToRad);
				yb = (float)(yb * DegToRad);

				float sinya = (float)Math.Sin(ya);
				float cosya = (float)Math.Cos(ya);
				float sinyb = (float)Math.Sin(yb);
				float cosyb = (float)Math.Cos(yb);
				float apa   = 4f * (float)(1.0 - Math.Cos((yb - ya) / 2.0)) /
				              (float)Math.Sin((yb - ya) / 2.0) / 3f;
				float px0   = rx * cosya + x1;
				float py0   = ry * sinya + y1;
				float px1   = rx * (cosya - apa * sinya) + x1;
				float py1   = ry * (sinya + apa * cosya) + y1;
				float px2   = rx * (cosyb + apa * sinyb) + x1;
				float py2   = ry * (sinyb - apa * cosyb) + y1;
				float px3   = rx * cosyb + x1;
				float py3   = ry * sinyb + y1;

				if (firstTime)
				{
					firstTime = false;
					this._path.MoveTo(px0, py0);
				}

				this._path.CurveTo(px1, py1, px2, py2, px3, py3);
				xa += 90f;
			}

			this._path.ClosePath();

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="image">The image to draw.</param>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawImage(Image image, float x, float y, float width, float height)
		{
			this.DrawImage(image, x, y, width, height, null, 1f);
		}

		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="image">The image to draw.</param>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="transparentColor">The transparent color.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawImage(Image image, float x, float y, float width, float height, 
		                      Color transparentColor)
		{
			this.DrawImage(image, x, y, width, height, transparentColor, 1F);
		}

		/// <summary>
		/// Draws the image.
		/// </summary>
		/// <param name="image">The image to draw.</param>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="alpha">The alpha value (transparency) to use when drawing the image.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawImage(Image image, float x, float y, float width, float height, 
		                      float alpha)
		{
			this.DrawImage(image, x, y, width, height, null, alpha);
		}

		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="image">The image to draw.</param>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="transparentColor">The transparent color.</param>
		/// <param name="alpha">The alpha value (transparency) to use when drawing the image.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawImage(Documents.Reports.Graphics.Image image, float x, float y, 
		                      float width, float height, Color transparentColor, 
		                      float alpha)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			if (alpha < 0 || alpha > 1)
			{
				throw new ArgumentOutOfRangeException("alpha", "[0.0, 1.0]");
			}

			// A fully transparent image would leave no mark, so drawing is skipped.
			if (alpha == 0)
			{
				return;
			}

			Bitmap bitmap;
			System.Drawing.Image nativeImage = image.ToNative();
			bool dispose = false;

			try
			{
				// If the native image is not a bitmap, the cast throws and a bitmap copy is made
				// instead. Only that copy is disposed here; an image obtained from ToNative stays
				// with its owner.
				bitmap = (Bitmap)nativeImage;
			}
			catch
			{
				bitmap = new Bitmap(nativeImage);
				dispose = true;
			}

			// Sizes below half a point are raised to 0.5 pt, so a very thin image still covers
			// some area instead of vanishing.
			if (width < 0.5f)
			{
				width = 0.5f;
			}

			if (height < 0.5f)
			{
				height = 0.5f;
			}

			// MakeTransparent changes the bitmap itself. When the cast succeeded, that is the
			// image returned by ToNative.
			if (transparentColor != null)
			{
				bitmap.MakeTransparent(transparentColor.ToNative());
			}

			if (alpha < 1f)
			{
				// Identity colour matrix except the alpha row, which is scaled. For example, alpha
				// 0.5 halves every pixel's opacity and leaves colours unchanged.
				var cm = new ColorMatrix();
				cm.Matrix00 = 1;
				cm.Matrix11 = 1;
				cm.Matrix22 = 1;
				cm.Matrix33 = alpha;
				cm.Matrix44 = 1;

				var ia = new ImageAttributes();
				ia.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

				// GDI+ takes three destination points: top-left, top-right and bottom-left. The
				// fourth corner is implied, so the image fills the same box as the plain overload.
				System.Drawing.PointF p1 = new System.Drawing.PointF(x, y);
				System.Drawing.PointF p2 = new System.Drawing.PointF(x + width, y);
				System.Drawing.PointF p3 = new System.Drawing.PointF(x, y + height);
				var destPoints = new[] {p1, p2, p3};

				this._nativeGraphics.DrawImage(bitmap, destPoints, 
				                               new RectangleF(0, 0, bitmap.Width, bitmap.Height), 
				                               GraphicsUnit.Pixel, ia);
			}
			else
			{
				// At full opacity no colour matrix is needed, and the simpler overload is used.
				this._nativeGraphics.DrawImage(bitmap, x, y, width, height);
			}

			if (dispose)
			{
				bitmap.Dispose();
			}
		}

		/// <summary>
		/// Draws a line.
		/// </summary>
		/// <param name="x1">The start point X coordinate.</param>
		/// <param name="y1">The start point Y coordinate.</param>
		/// <param name="x2">The end point X coordinate.</param>
		/// <param name="y2">The end point Y coordinate.</param>
		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = PaintMode.Stroke;
				isShape = true;
			}


			// Each line is its own figure, so DrawLine inside an open shape adds a separate
			// segment instead of joining the previous point.
			this._path.MoveTo(x1, y1);
			this._path.LineTo(x2, y2);

			if (isShape)
			{
				if (this._nativePen != null)
				{
					this._nativeGraphics.DrawPath(this._nativePen, this._path.ToNative());
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the lines.
		/// </summary>
		/// <param name="points">A set of (x, y) coordinates for the lines.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawLines(Point[] points)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points");
			}

			if (points.Length < 2)
			{
				throw new ArgumentOutOfRangeException("points", "[2, ...]");
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = PaintMode.Stroke;
				isShape = true;
			}


			this._path.MoveTo(points[0].X, points[0].Y);
			int length = points.Length;

			for (int i = 1; i < length; i++)
			{
				this._path.LineTo(points[i].X, points[i].Y);
			}

			if (isShape)
			{
				if (this._nativePen != null)
				{
					this._nativeGraphics.DrawPath(this._nativePen, this._path.ToNative());
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws a pie.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawPie(float x, float y, float width, float height, 
		                    float startAngle, float endAngle)
		{
			this.DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws the pie.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawPie(float x, float y, float width, float height, 
		                    float startAngle, float endAngle, PaintMode mode)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}

			while (endAngle < startAngle)
			{
				endAngle += 360f;
			}

			if (startAngle == endAngle)
			{
				return;
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}

			float rx = width / 2.0f;
			float ry = height / 2.0f;
			float x1 = x + rx;
			float y1 = y + ry;

			// A pie starts at the centre, goes out to the arc start, follows the arc, and closes
			// back to the centre.
			this._path.MoveTo(x1, y1);
			float xa, xb;
			bool firstTime = true;

			while (startAngle < endAngle)
			{
				if (endAngle - startAngle < 90)
				{
					xa = startAngle;
					xb = endAngle;
				}
				else
				{
					xa = startAngle;
					xb = xa + 90;
				}

				xa = (float)(xa * DegToRad);
				xb = (float)(xb * DegToRad);

				float sinxa = (float)Math.Sin(xa);
				float cosxa = (float)Math.Cos(xa);
				float sinxb = (float)Math.Sin(xb);
				float cosxb = (float)Math.Cos(xb);
				float apa   = 4f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) / 
				              (float)Math.Sin((xb - xa) / 2.0) / 3.0f;
				float px0   = rx * cosxa + x1;
				float py0   = ry * sinxa + y1;
				float px1   = rx * (cosxa - apa * sinxa) + x1;
				float py1   = ry * (sinxa + apa * cosxa) + y1;
				float px2   = rx * (cosxb + apa * sinxb) + x1;
				float py2   = ry * (sinxb - apa * cosxb) + y1;
				float px3   = rx * cosxb + x1;
				float py3   = ry * sinxb + y1;

				if (firstTime)
				{
					firstTime = false;
					this._path.LineTo(px0, py0);
				}

				this._path.CurveTo(px1, py1, px2, py2, px3, py3);
				startAngle += 90F;
			}

			this._path.ClosePath();

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the polygon.
		/// </summary>
		/// <param name="points">A set of (x, y) coordinates for the polygon.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawPolygon(Point[] points)
		{
			this.DrawPolygon(points, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws the polygon.
		/// </summary>
		/// <param name="points">A set of (x, y) coordinates for the polygon.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawPolygon(Point[] points, PaintMode mode)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points");
			}

			if (points.Length < 3)
			{
				throw new ArgumentOutOfRangeException("points", "[3, ...]");
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}


			// In a polygon the closing edge back to the first point is added by ClosePath, so the
			// first point need not be repeated.
			this._path.MoveTo(points[0].X, points[0].Y);
			int length = points.Length;

			for (int i = 1; i < length; i++)
			{
				this._path.LineTo(points[i].X, points[i].Y);
			}

			this._path.ClosePath();

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawRectangle(float x, float y, float width, float height)
		{
			this.DrawRectangle(x, y, width, height, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws the rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}


			float x1 = x;
			float y1 = y;
			float x2 = x1 + width;
			float y2 = y1 + height;

			this._path.MoveTo(x1, y1);
			this._path.LineTo(x2, y1);
			this._path.LineTo(x2, y2);
			this._path.LineTo(x1, y2);
			this._path.ClosePath();

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the rounded rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="ew">The horizontal diameter of the ellipse used to draw the rounded corners.</param>
		/// <param name="eh">The vertical diameter of the ellipse used to draw the rounded corners.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawRoundedRect(float x, float y, float width, float height, 
		                            float ew, float eh)
		{
			this.DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Stroke);
		}

		/// <summary>
		/// Draws the rounded rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="ew">The horizontal diameter of the ellipse used to draw the rounded corners.</param>
		/// <param name="eh">The vertical diameter of the ellipse used to draw the rounded corners.</param>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/>is default).<see cref="PaintMode"/></param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void DrawRoundedRect(float x, float y, float width, float height,  
		                            float ew, float eh, PaintMode mode)
		{
			// Zero corner sizes are accepted; only negative ones are rejected. Corner sizes larger
			// than the rectangle are not limited here.
			if (width <= 0 || height <= 0 || ew < 0 || eh < 0)
			{
				return;
			}

			bool isShape = false;

			if (this._path == null)
			{
				this._path = new Path();
				this._paintMode = mode;
				isShape = true;
			}


			// rx and ry are the corner radii, which are half of ew and eh. Points x0..x7 are where
			// the straight edges meet the corners, going clockwise from the top-left end of the
			// top edge. With ew and eh set to 0, every corner point coincides and the shape is a
			// plain rectangle.
			float rx  = ew / 2.0f;
			float ry  = eh / 2.0f;
			float x0  = x + rx;
			float y0  = y;
			float x1  = x + width - rx;
			float y1  = y;
			float x2  = x + width;
			float y2  = y + ry;
			float x3  = x + width;
			float y3  = y + height - ry;
			float x4  = x + width - rx;
			float y4  = y + height;
			float x5  = x + rx;
			float y5  = y + height;
			float x6  = x;
			float y6  = y + height - ry;
			float x7  = x;
			float y7  = y + ry;
			float xa  = 0.0f;
			// Each rounded corner is one quarter ellipse, so the handle factor is the 90° value,
			// about 0.5523. The same factor is recomputed for every corner.
			float xb  = (float)(90.0 * DegToRad);
			float sinxa = (float)Math.Sin(xa);
			float cosxa = (float)Math.Cos(xa);
			float sinxb = (float)Math.Sin(xb);
			float cosxb = (float)Math.Cos(xb);
			float apa   = 4.0f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) / 
			              (float)Math.Sin((xb - xa) / 2.0) / 3.0f;
			float p1x   = rx * (cosxb + apa * sinxb);
			// Y is negated because the corner handles are built with an upward-positive angle
			// around the corner centre. The page Y axis points down.
			float p1y   = -ry * (sinxb - apa * cosxb);
			float p2x   = rx * (cosxa - apa * sinxa);
			float p2y   = -ry * (sinxa + apa * cosxa);

			p1x += x1;
			p1y += y2;
			p2x += x1;
			p2y += y2;

			xa = (float)(270.0 * DegToRad);
			xb = (float)(360.0 * DegToRad);
			sinxa = (float)Math.Sin(xa);
			cosxa = (float)Math.Cos(xa);
			sinxb = (float)Math.Sin(xb);
			cosxb = (float)Math.Cos(xb);
			apa = 4.0f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) / 
			      (float)Math.Sin((xb - xa) / 2.0) / 3.0f;

			float p3x = rx * (cosxb + apa * sinxb);
			float p3y = -ry * (sinxb - apa * cosxb);
			float p4x = rx * (cosxa - apa * sinxa);
			float p4y = -ry * (sinxa + apa * cosxa);
			p3x += x1;
			p3y += y3;
			p4x += x1;
			p4y += y3;
			xa = (float)(180.0 * DegToRad);
			xb = (float)(270.0 * DegToRad);
			sinxa = (float)Math.Sin(xa);
			cosxa = (float)Math.Cos(xa);
			sinxb = (float)Math.Sin(xb);
			cosxb = (float)Math.Cos(xb);
			apa = 4.0f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) / 
			      (float)Math.Sin((xb - xa) / 2.0) / 3.0f;

			float p5x = rx * (cosxb + apa * sinxb);
			float p5y = -ry * (sinxb - apa * cosxb);
			float p6x = rx * (cosxa - apa * sinxa);
			float p6y = -ry * (sinxa + apa * cosxa);
			p5x += x5;
			p5y += y6;
			p6x += x5;
			p6y += y6;
			xa = (float)(90.0 * DegToRad);
			xb = (float)(180.0 * DegToRad);
			sinxa = (float)Math.Sin(xa);
			cosxa = (float)Math.Cos(xa);
			sinxb = (float)Math.Sin(xb);
			cosxb = (float)Math.Cos(xb);
			apa = 4.0f * (float)(1.0 - Math.Cos((xb - xa) / 2.0)) / 
			      (float)Math.Sin((xb - xa) / 2.0) / 3.0f;

			float p7x = rx * (cosxb + apa * sinxb);
			float p7y = -ry * (sinxb - apa * cosxb);
			float p8x = rx * (cosxa - apa * sinxa);
			float p8y = -ry * (sinxa + apa * cosxa);
			p7x += x0;
			p7y += y7;
			p8x += x0;
			p8y += y7;

			// Order of the edges: top, right, bottom, left, each followed by its corner, ending
			// back at the start point.
			this._path.MoveTo(x0, y0);
			this._path.LineTo(x1, y1);
			this._path.CurveTo(p1x, p1y, p2x, p2y, x2, y2);
			this._path.LineTo(x3, y3);
			this._path.CurveTo(p3x, p3y, p4x, p4y, x4, y4);
			this._path.LineTo(x5, y5);
			this._path.CurveTo(p5x, p5y, p6x, p6y, x6, y6);
			this._path.LineTo(x7, y7);
			this._path.CurveTo(p7x, p7y, p8x, p8y, x0, y0);
			this._path.ClosePath();

			if (isShape)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						break;
				}

				this._path = null;
			}
		}

		/// <summary>
		/// Draws the spacing.
		/// </summary>
		/// <param name="width">The spacing width.</param>
		public void DrawSpacing(float width)
		{
			// Only the text position moves. Pending underline and strikeout stay open, so they
			// extend across the gap.
			this._posX += width;
		}

		/// <summary>
		/// Draws the string.
		/// </summary>
		/// <param name="text">The text.</param>
		public void DrawString(string text)
		{
			this.DrawString(this._posX, this._posY, text);
		}

		/// <summary>
		/// Draws the string.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the text.</param>
		/// <param name="y">The top-left Y coordinate of the text.</param>
		/// <param name="text">The text.</param>
		public void DrawString(float x, float y, string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			// Moving to x, y first ends any underline run at the old position when the text jumps.
			// Text drawn where the previous string ended keeps one run.
			this.SetTextPosition(x, y);

			if (this._nativeFont == null)
			{
				return;
			}

			// The text position is advanced before drawing, by the width measured with the same
			// per-character rules used below. The next DrawString therefore starts where this
			// one's glyphs plus spacing end.
			float fontWidth = this.GetStringWidth(text);
			this._posX = x + fontWidth;
			this._posY = y;

			if (this._hyperlinkStarted && !this._hyperlinkPaused)
			{
				// The measured width already includes one spacing per character. With negative
				// spacing that shortens the string, and subtracting the spacing once adds one
				// back, so the clickable area reaches the last glyph.
				if (this._charSpacing < 0)
				{
					fontWidth -= this._charSpacing;
				}

				AddHyperlinkArea(x, y, fontWidth, this._fontHeight);
			}

			if (this._indirectBrush != null)
			{
				if (this._nativeFont.Italic)
				{
					// big time padding is required to handle the italic slant
					BoundIndirectBrush(new Rectangle(x, y, fontWidth + 
					                                 (this._fontHeight * 0.15f), this._fontHeight));
				}
				else
				{
					BoundIndirectBrush(new Rectangle(x, y, fontWidth, this._fontHeight));
				}
			}

			// Without a usable brush the text still advances the position and hyperlink area, but
			// nothing is painted.
			if (this._nativeBrush == null)
			{
				return;
			}

			// With no extra spacing the whole run is drawn at once. Otherwise each character is
			// drawn separately and placed by its cached width plus spacing.
			if (this._charSpacing == 0)
			{
				char[] characters = text.ToCharArray();
				int length        = characters.Length;

				for (int i = 0; i < length; i++)
				{
					// Control characters are drawn as spaces, matching how GetStringWidth measures
					// them. This keeps the drawn width equal to the advance.
					if (characters[i] < ' ')
					{
						characters[i] = ' ';
					}
				}

				this._nativeGraphics.DrawString(new string(characters), this._nativeFont,
				                                this._nativeBrush, x, y, this._sf);
			}
			else
			{
				int length = text.Length;

				for (int i = 0; i < length; i++)
				{
					char character = text[i];

					if (character < ' ')
					{
						character = ' ';
					}

					this._nativeGraphics.DrawString(character.ToString(), this._nativeFont,
					                                this._nativeBrush, x, y, this._sf);
					x += this.GetCharWidth(character);
				}
			}
		}

		/// <summary>
		/// Ends the hyperlink.
		/// </summary>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void EndHyperlink()
		{
			this._hyperlinkStarted = false;
		}

		/// <summary>
		/// Explicitly draws the outline or fills the area of the current shape.
		/// </summary>
		public void EndShape()
		{
			if (this._path != null)
			{
				if (this._alternateFill)
				{
					this._path.Mode = FillMode.Alternate;
				}
				else
				{
					this._path.Mode = FillMode.Winding;
				}

				GraphicsPath graphicsPath = this._path.ToNative();

				switch (this._paintMode)
				{
					case PaintMode.Fill:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}
						break;
					case PaintMode.Stroke:
						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.FillStroke:
						if (this._indirectBrush != null)
						{
							BoundIndirectBrush(this._path.GetBounds());
						}

						if (this._nativeBrush != null)
						{
							this._nativeGraphics.FillPath(this._nativeBrush, graphicsPath);
						}

						if (this._nativePen != null)
						{
							this._nativeGraphics.DrawPath(this._nativePen, graphicsPath);
						}
						break;
					case PaintMode.Clip:
						// With clipToBounds, the clip becomes the path's bounding rectangle
						// instead of the path outline.
						if (this._clipToBounds)
						{
							this._nativeGraphics.IntersectClip(this._path.GetBounds().ToNative());
						}
						else
						{
							this._nativeGraphics.SetClip(graphicsPath, CombineMode.Intersect);
						}
						break;
				}

				// The path is released after painting, so the next drawing call starts a new
				// shape.
				this._path = null;
			}
		}

		/// <summary>
		/// Fills the arc.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillArc(float x, float y, float width, float height, 
		                    float startAngle, float endAngle)
		{
			this.DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the beziers.
		/// </summary>
		/// <param name="points">A set of (3 * n + 1) points. The first and last points are the curve anchor points. The others are their control points.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillBeziers(Point[] points)
		{
			this.DrawBeziers(points, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the chord.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillChord(float x, float y, float width, float height, 
		                      float startAngle, float endAngle)
		{
			this.DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the closed, finite cardinal spline.
		/// </summary>
		/// <param name="points">The points that are used to define the cardinal spline.</param>
		/// <param name="tension">The value that controls the tightness of the curve.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillClosedCurve(Point[] points, float tension)
		{
			this.DrawClosedCurve(points, tension, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the ellipse.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillEllipse(float x, float y, float width, float height)
		{
			this.DrawEllipse(x, y, width, height, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the pie.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="startAngle">The clockwise angle in degrees between the horizontal axis and the start point.</param>
		/// <param name="endAngle">The clockwise angle in degrees between the horizontal axis and the end point.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillPie(float x, float y, float width, float height, 
		                    float startAngle, float endAngle)
		{
			this.DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the polygon.
		/// </summary>
		/// <param name="points">A set of (x, y) coordinates for the polygon.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillPolygon(Point[] points)
		{
			this.DrawPolygon(points, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillRectangle(float x, float y, float width, float height)
		{
			this.DrawRectangle(x, y, width, height, PaintMode.Fill);
		}

		/// <summary>
		/// Fills the rounded rectangle.
		/// </summary>
		/// <param name="x">The top-left X coordinate of the region.</param>
		/// <param name="y">The top-left Y coordinate of the region.</param>
		/// <param name="width">The region width.</param>
		/// <param name="height">The region height.</param>
		/// <param name="ew">The horizontal diameter of the ellipse used to draw the rounded corners.</param>
		/// <param name="eh">The vertical diameter of the ellipse used to draw the rounded corners.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void FillRoundedRect(float x, float y, float width, float height, float ew, 
		                            float eh)
		{
			this.DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Fill);
		}

		/// <summary>
		/// Flushes the graphics data.
		/// </summary>
		public void Flush()
		{
			// Pending lines are drawn before the brush and font are cleared, because drawing them
			// needs the font size, style and brush colour.
			if (this._underlineStarted)
			{
				this.EndUnderline();
			}

			if (this._strikeoutStarted)
			{
				this.EndStrikeout();
			}

			// Clearing goes through the setters, so native objects and the current width table are
			// released too. The width cache is emptied only after Font is null, so no table is
			// still in use.
			this.Pen   = null;
			this.Brush = null;
			this.Font  = null;

			this._fcw.Clear();
			this._nativeGraphics.Flush();
		}

		/// <summary>
		/// Adds a line to the path.
		/// </summary>
		/// <param name="x">The X coordinate.</param>
		/// <param name="y">The Y coordinate.</param>
		public void LineTo(float x, float y)
		{
			if (this._path != null)
			{
				this._path.LineTo(x, y);
			}
		}

		/// <summary>
		/// Moves the path position to the specified point.
		/// </summary>
		/// <param name="x">The X coordinate.</param>
		/// <param name="y">The Y coordinate.</param>
		public void MoveTo(float x, float y)
		{
			if (this._path != null)
			{
				this._path.MoveTo(x, y);
			}
		}

		/// <summary>
		/// Pauses the hyperlink.
		/// </summary>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void PauseHyperlink()
		{
			this._hyperlinkPaused = true;
		}

		/// <summary>
		/// Restores the graphics clip from the stack.
		/// </summary>
		public void RestoreClip()
		{
			// Clip and state share the same two stacks, so each Restore undoes whichever Save came
			// last, clip or state. Empty stacks are ignored.
			if (this._states.Count > 0)
			{
				this.PopState();
			}

			if (this._nativeStates.Count > 0)
			{
				this._nativeGraphics.Restore(this._nativeStates.Pop());
			}
		}

		/// <summary>
		/// Restores the graphics settings from the stack.
		/// </summary>
		public void RestoreState()
		{
			if (this._states.Count > 0)
			{
				this.PopState();
			}

			if (this._nativeStates.Count > 0)
			{
				this._nativeGraphics.Restore(this._nativeStates.Pop());
			}
		}

		/// <summary>
		/// Resumes the hyperlink.
		/// </summary>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void ResumeHyperlink()
		{
			this._hyperlinkPaused = false;
		}

		/// <summary>
		/// Adds a rotate transformation to the graphics object.
		/// </summary>
		/// <param name="centerX">The center X coordinate.</param>
		/// <param name="centerY">The center Y coordinate.</param>
		/// <param name="angle">The rotation angle.</param>
		public void Rotate(float centerX, float centerY, float angle)
		{
			var matrix = new Matrix();
			// The rotation is built around the given centre, so that point stays fixed on the
			// page.
			matrix.RotateAt(angle, new Point(centerX, centerY), MatrixOrder.Append);
			this.Transform(matrix);
		}

		/// <summary>
		/// Saves the graphics clip on the stack.
		/// </summary>
		/// <param name="x">The left coordinate of the rectangle that specifies the new clipping region.</param>
		/// <param name="y">The top coordinate of the rectangle that specifies the new clipping region.</param>
		/// <param name="width">The width of the rectangle that specifies the new clipping region.</param>
		/// <param name="height">The height of the rectangle that specifies the new clipping region.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void SaveClip(float x, float y, float width, float height)
		{
			this.PushState();
			// The native save holds the clip. Pushing it right after the managed state keeps the
			// two stacks the same height.
			this._nativeStates.Push(this._nativeGraphics.Save());
			var rect = new System.Drawing.RectangleF(x, y, width, height);
			// The new clip rectangle intersects the current one, so nested clips only narrow.
			// Restoring pops back to the clip as it was before this call.
			_nativeGraphics.SetClip(rect, CombineMode.Intersect);
		}

		/// <summary>
		/// Saves the graphics state on the stack.
		/// </summary>
		public void SaveState()
		{
			this.PushState();
			this._nativeStates.Push(this._nativeGraphics.Save());
		}

		/// <summary>
		/// Adds a scale transformation to the graphics object.
		/// </summary>
		/// <param name="scaleX">The X scaling factor.</param>
		/// <param name="scaleY">The Y scaling factor.</param>
		public void Scale(float scaleX, float scaleY)
		{
			var matrix = new Matrix();
			matrix.Scale(scaleX, scaleY, MatrixOrder.Append);
			this.Transform(matrix);
		}

		/// <summary>
		/// Adds a shear transformation to the graphics object.
		/// </summary>
		/// <param name="shearX">The horizontal shear factor.</param>
		/// <param name="shearY">The vertical shear factor.</param>
		public void Shear(float shearX, float shearY)
		{
			var matrix = new Matrix();
			matrix.Shear(shearX, shearY, MatrixOrder.Append);
			this.Transform(matrix);
		}

		/// <summary>
		/// Adds a skew transformation to the graphics object.
		/// </summary>
		/// <param name="skewX">The horizontal skew angle.</param>
		/// <param name="skewY">The vertical skew angle.</param>
		public void Skew(float skewX, float skewY)
		{
			var matrix = new Matrix();
			matrix.Skew(skewX, skewY, MatrixOrder.Append);
			this.Transform(matrix);
		}

		/// <summary>
		/// Starts the hyperlink.
		/// </summary>
		/// <param name="reference">The reference.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void StartHyperlink(string reference)
		{
			// A null reference starts no hyperlink.
			if (reference != null)
			{
				this._hyperlinkStarted = true;
			}
		}

		/// <summary>
		/// Starts the hyperlink.
		/// </summary>
		/// <param name="pageIndex">The specified page's index, where 0 is the first page of the document.</param>
		/// <param name="x">The top-left X coordinate on the specified page.</param>
		/// <param name="y">The top-left Y coordinate on the specified page.</param>
		[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
		public void StartHyperlink(int pageIndex, float x, float y)
		{
			this._hyperlinkStarted = true;
		}

		/// <summary>
		/// Starts the shape.
		/// </summary>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default). <see cref="PaintMode"/></param>
		public void StartShape(PaintMode mode)
		{
			this.StartShape(mode, false);
		}

		/// <summary>
		/// Starts the shape.
		/// </summary>
		/// <param name="mode">The paint mode (<see cref="PaintMode.Stroke"/> is default). <see cref="PaintMode"/></param>
		/// <param name="clipToBounds">A value indicating whether to clip graphics within the shape's bounds.</param>
		public void StartShape(PaintMode mode, bool clipToBounds)
		{
			// A shape already in progress keeps its mode and clip flag. A second StartShape only
			// continues it.
			if (this._path == null)
			{
				this._path			= new Path();
				this._paintMode		= mode;
				this._clipToBounds	= clipToBounds;
			}
		}
		#endregion IGraphics Members

		#region IGraphics2 Members

		/// <summary>
		/// Gets the width of the string.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns>The width of the string.</returns>
		public float GetStringWidth(string text)
		{
			float width = 0;
			int length  = text.Length;

			for (int i = 0; i < length; i++)
			{
				char character = text[i];

				// Control characters are measured as spaces, so tabs and line breaks advance like
				// a space.
				if (character < ' ')
				{
					character = ' ';
				}

				width += this.GetCharWidth(character);
			}

			return width;
		}

		/// <summary>
		/// Transforms the drawing.
		/// </summary>
		/// <param name="matrix">The transform object.</param>
		public void Transform(Matrix matrix)
		{
			if (matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}

			var nativeMatrix = this._nativeGraphics.Transform;
			// Prepend makes the new transform act in the current local coordinates. A translate
			// after a rotate therefore moves along the rotated axes.
			nativeMatrix.Multiply(matrix.ToNative(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
			this._nativeGraphics.Transform = nativeMatrix;
		}

		/// <summary>
		/// Adds a translate transformation to the graphics object.
		/// </summary>
		/// <param name="offsetX">The X offset.</param>
		/// <param name="offsetY">The Y offset.</param>
		public void Translate(float offsetX, float offsetY)
		{
			var matrix = new Matrix();
			matrix.Translate(offsetX, offsetY, MatrixOrder.Append);
			this.Transform(matrix);
		} 
		#endregion IGraphics2 Members

		#region State

		/// <summary>
		/// A helper class for a graphics object's settings.
		/// </summary>
		private class State
		{
			#region Fields
			/// <summary>
			/// The font.
			/// </summary>
			private Font _font;

			/// <summary>
			/// The brush.
			/// </summary>
			private Brush _brush;

			/// <summary>
			/// The pen.
			/// </summary>
			private Pen _pen;

			/// <summary>
			/// The transformation matrix.
			/// </summary>
			private Matrix _matrix;

			/// <summary>
			/// The amount of space between characters in text.
			/// </summary>
			private float _charSpacing;

			/// <summary>
			/// A value indicating whether to use alternate filling.
			/// </summary>
			private bool _alternateFill;
			#endregion Fields

			#region Properties
			/// <summary>
			/// Gets or sets a value indicating whether to use alternate filling.
			/// </summary>
			public bool AlternateFill
			{
				get
				{
					return _alternateFill;
				}
				set
				{
					_alternateFill = value;
				}
			}

			/// <summary>
			/// Gets or sets the brush.
			/// </summary>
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

			/// <summary>
			/// Gets or sets the amount of space between characters in text.
			/// </summary>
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

			/// <summary>
			/// Gets or sets the font.
			/// </summary>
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

			/// <summary>
			/// Gets or sets the transformation matrix.
			/// </summary>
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

			/// <summary>
			/// Gets or sets the heavy pen.
			/// </summary>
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
			#endregion Properties
		} 
		#endregion State
	}
}
