/*
 * Lays out and paints one rectangular box of a page. Each area stores its position relative to its
 * parent, and LeftOffset, TopOffset and Page walk up the parent chain so that ClientToView can
 * turn a local point into page coordinates. ResetScene derives the inner content box, the Scene,
 * by taking half of each border pen and the paddings off the full size. The setters do not update
 * the Scene, so ResetScene must run again after size, borders or paddings change. Draw clips to
 * the outline, fills and strokes inside one saved graphics state, through three static helpers
 * that take explicit coordinates and so also work without an Area instance.
 */
using System;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports;

namespace Infragistics.Documents.Reports.Report.Projection
{
	/// <summary>
	/// Rectangular layout box placed on a page. Left and Top are relative to the parent
	/// composition's scene origin; LeftOffset and TopOffset build up the absolute page position
	/// through the parent chain.
	/// </summary>
	internal class Area
	{
		public const int MaxHeight = 65535;

		#region Members

        /// <summary>
        /// The page set directly on this area. The Page getter reads it only when there is no
        /// parent, so only the value on the root of the parent chain is ever returned.
        /// </summary>
        protected ProjectionPage _page;

		/// <summary>
		/// Null marks the top of the chain. LeftOffset and TopOffset then return 0, and Page falls
		/// back to _page.
		/// </summary>
		protected Composition _parent;
        /// <summary>
        /// Created once in the constructor and exposed without a setter, so callers keep one
        /// reference. ResetScene changes its Left, Top, Width and Height in place rather than
        /// replacing it.
        /// </summary>
        protected Scene _scene;

		protected float _left;
		protected float _top;
		/// <summary>
		/// Draw skips the area when this or the height is zero or negative. ResetScene starts the
		/// scene from both values.
		/// </summary>
		protected float _width;
		protected float _height;

        protected float _rotationAngle;

        /// <summary>
        /// Unlike Paddings and Background, the Borders getter does not recreate this when it is
        /// null, so it can stay null after the setter. ResetScene, ClipBounds and DrawBorders each
        /// handle a null value.
        /// </summary>
        protected Borders _borders;
        protected Paddings _paddings;

        /// <summary>
        /// Can be null after the setter. The Background getter recreates it on read, but Draw
        /// passes this field itself to DrawBackground, so a null here paints no background.
        /// </summary>
        protected Background _background;

		protected bool _empty;
        protected bool _fake;

        protected static Borders _defaultBorders = new Borders();
        /// <summary>
        /// The constructor assigns this very instance to _margins, so every area shares one Margins
        /// object until the Margins setter gives it another.
        /// </summary>
        protected static Margins _defaultMargins = new Margins();
        protected static Paddings _defaultPaddings = new Paddings();
        protected static Background _defaultBackground = new Background();
        /// <summary>
        /// Null is allowed. MarginsResolved then returns the shared default instead.
        /// </summary>
        protected Margins _margins;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Width and height start at zero, so a new area draws nothing, and its scene stays empty
		/// until the size is set and ResetScene runs. Borders, paddings and background are fresh
		/// instances for each area, while the margins are the shared default.
		/// </summary>
		public Area()
		{
			_scene = new Scene();
            _borders = new Borders();
            _paddings = new Paddings();
            _background = new Background();
            _margins = _defaultMargins;
		}
		#endregion // Constructor

		#region Properties

        #region Background

        /// <summary>
        /// Recreates the background if it has been set to null, so this getter never returns null.
        /// </summary>
        public Background Background
        {
            get
            {
                if (_background == null)
                {
                    _background = new Background();
                }
                return _background;
            }
            set
            {
                _background = value;
            }
        }
        #endregion // Background

        #region Borders

		/// <summary>
		/// Returns the field as it is, which may be null.
		/// </summary>
		public Borders Borders
		{
			get
			{
				return _borders;
			}
			set
			{
				_borders = value;
			}
		}
        #endregion // Borders

        #region Fake

        public bool Fake
        {
            get
            {
                return _fake;
            }
            set
            {
                _fake = value;
            }
        }
        #endregion // Fake

        #region Height

		public float Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
			}
		}
        #endregion // Height

        #region Left

		public float Left
		{
			get
			{
				return _left;
			}
			set
			{
				_left = value;
			}
		}
        #endregion // Left

        #region LeftOffset

		/// <summary>
		/// Sums Left and LeftOffset of each parent up to the root. This area's own Left is not
		/// included. For example, a parent at Left 10 whose own parent sits at Left 20 with no
		/// parent gives 10 + (20 + 0) = 30.
		/// </summary>
		public float LeftOffset
		{
			get
			{
				if (_parent != null)
				{
					return _parent.Left + _parent.LeftOffset;
				}
				else
				{
					return 0.0f;
				}
			}
		}
        #endregion // LeftOffset

        #region Paddings

		/// <summary>
		/// Recreates the paddings when they were set to null, so callers always get an instance.
		/// ResetScene reads the field and skips the padding step if it is null.
		/// </summary>
		public Paddings Paddings
		{
			get
			{
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}
				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}
        #endregion // Paddings

        #region Page

        /// <summary>
        /// Delegates to the parent until it reaches an area without one, then returns that area's
        /// _page. Setting Page on an area that has a parent stores the value, but the getter
        /// ignores it while the parent is set.
        /// </summary>
        public ProjectionPage Page
        {
            get
            {
                if (_parent != null)
                {
                    return _parent.Page;
                }
                else
                {
                    return _page;
                }
            }
            set
            {
                _page = value;
            }
        }
        #endregion // Page

        #region Parent

        public Composition Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
        #endregion // Parent

        #region RotationAngle

        public float RotationAngle
        {
            get
            {
                return _rotationAngle;
            }
            set
            {
                _rotationAngle = value;
            }
        }
        #endregion // RotationAngle

        #region Scene

        /// <summary>
        /// No setter, so the same Scene object lives for the whole life of the area, and ResetScene
        /// recomputes its bounds.
        /// </summary>
        public Scene Scene
        {
            get
            {
                return _scene;
            }
        }
        #endregion // Scene

        #region Margins

        /// <summary>
        /// Write-only. The value is read back through MarginsResolved, which substitutes the shared
        /// default for null.
        /// </summary>
        public Margins Margins
        {
            set
            {
                _margins = value;
            }
        }

        /// <summary>
        /// Never returns null. A null _margins yields the static default.
        /// </summary>
        internal Margins MarginsResolved
        {
            get
            {
                if (_margins == null)
                {
                    return _defaultMargins;
                }
                return _margins;
            }
        }
        #endregion // Margins

        #region Top

		public float Top
		{
			get
			{
				return _top;
			}
			set
			{
				_top = value;
			}
		}
        #endregion // Top

        #region TopOffset

		/// <summary>
		/// Vertical counterpart of LeftOffset: the sum of Top and TopOffset of every parent, 0 at
		/// the root.
		/// </summary>
		public float TopOffset
		{
			get
			{
				if (_parent != null)
				{
					return _parent.Top + _parent.TopOffset;
				}
				else
				{
					return 0.0f;
				}
			}
		}
        #endregion // TopOffset

        #region Width

		public float Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}
        #endregion // Width

        #endregion // Properties

        #region Methods

        #region ClientToView

		/// <summary>
		/// Converts a point given relative to this area's top-left corner into page coordinates. It
		/// adds the parents' offsets and this area's own Left and Top. With LeftOffset 30, Left 5
		/// and x 2, the result's X is 37.
		/// </summary>
		public Point ClientToView(float x, float y)
		{
			return new Point(x + this.LeftOffset + _left, y + this.TopOffset + _top);
		}
        #endregion // ClientToView

        #region Empty

        /// <summary>
        /// A plain stored flag, false by default. Because it is virtual, derived types may compute
        /// it instead.
        /// </summary>
        public virtual bool Empty
        {
            get
            {                
                return _empty;
            }
            set
            {
                _empty = value;
            }
        }
        #endregion // Empty

        #region Draw

        public virtual void Draw(IGraphics graphics)
        {
            // Areas with zero or negative size are skipped entirely. Nothing is clipped or painted
            // for them.
            if (_width <= 0 || _height <= 0) return;

            // Fake areas take part in layout but draw nothing. SaveState and RestoreState limit
            // the clip set by ClipBounds to this area.
            if (!_fake)
            {
                graphics.SaveState();

                // Client point (0, 0) is this area's top-left corner, so left and top below hold
                // its absolute position on the page.
                Point point = this.ClientToView(0.0f, 0.0f);
                float left = point.X;
                float top = point.Y;
                // The clip is set before painting so that the background fill does not bleed past
                // rounded corners.
                ClipBounds(graphics, left, top, _width, _height, _borders);
                // The background is filled before the borders are stroked, so the strokes lie on
                // top of it.
                DrawBackground(graphics, left, top, _width, _height, _background);
                DrawBorders(graphics, left, top, _width, _height, _borders);
                graphics.RestoreState();
            }
        }
        #endregion // Draw

        #region ResetScene

        /// <summary>
        /// Rebuilds the inner content box from the full width and height. It moves in by half of
        /// each border pen, since a stroke is centred on the edge, then by the paddings. For
        /// example, width 100 with 2-wide left and right pens and paddings of 5 gives a scene from
        /// Left 6 with Width 88.
        /// </summary>
        public virtual void ResetScene()
        {
            // The scene is expressed in this area's own coordinates, so it starts at (0, 0) and
            // not at Left and Top.
            _scene.Left = 0;
            _scene.Top = 0;
            _scene.Width = _width;
            _scene.Height = _height;

            // A null Borders takes nothing off. So does a side whose Has flag is false or whose
            // pen is null.
            if (_borders != null)
            {
                if (_borders.HasLeft && _borders.Left.Pen != null)
                {
                    // Only half the pen width is taken off, because the other half of the stroke
                    // lies outside the area.
                    _scene.Left += _borders.Left.Pen.Width / 2;
                    _scene.Width -= _borders.Left.Pen.Width / 2;
                }
                if (_borders.HasTop && _borders.Top.Pen != null)
                {
                    _scene.Top += _borders.Top.Pen.Width / 2;
                    _scene.Height -= _borders.Top.Pen.Width / 2;
                }
                if (_borders.HasRight && _borders.Right.Pen != null)
                {
                    // Right and bottom pens only shrink the size. The origin moves only for the
                    // left and top pens.
                    _scene.Width -= _borders.Right.Pen.Width / 2;
                }
                if (_borders.HasBottom && _borders.Bottom.Pen != null)
                {
                    _scene.Height -= _borders.Bottom.Pen.Width / 2;
                }
            }

            // Nothing is clamped, so paddings or pens wider than the area give a negative scene
            // width or height.
            if (_paddings != null)
            {
                _scene.Left += _paddings.Left;
                _scene.Top += _paddings.Top;
                _scene.Width -= _paddings.Left + _paddings.Right;
                _scene.Height -= _paddings.Top + _paddings.Bottom;
            }
        }
        #endregion // ResetScene

        #region ClipBounds

        /// <summary>
        /// Sets the clip region to the area's outline, rounding each corner that has a positive
        /// radius. Borders may be null, which gives a plain rectangle.
        /// </summary>
        public static void ClipBounds(IGraphics graphics, float left, float top, float width, float height, Borders borders)
        {
            // A corner whose Has flag is false keeps radius 0, which makes it sharp.
            float topLeftRadius = 0;
            float topRightRadius = 0;
            float bottomRightRadius = 0;
            float bottomLeftRadius = 0;
            Corners corners;

            if (borders != null)
            {
                // When borders is not null, its Corners is read without a null check, so it must
                // be set.
                corners = borders.Corners;
                if (corners.HasTopLeft)
                {
                    topLeftRadius = corners.TopLeft.Radius;
                }
                if (corners.HasTopRight)
                {
                    topRightRadius = corners.TopRight.Radius;
                }
                if (corners.HasBottomRight)
                {
                    bottomRightRadius = corners.BottomRight.Radius;
                }
                if (corners.HasBottomLeft)
                {
                    bottomLeftRadius = corners.BottomLeft.Radius;
                }
            }

            // Only exactly zero counts as sharp. A negative radius takes the rounded branch, where
            // its curve is skipped but the corner's end points are still moved by that radius.
            bool hasSharpCorners =
                topLeftRadius == 0 &&
                topRightRadius == 0 &&
                bottomRightRadius == 0 &&
                bottomLeftRadius == 0;

            // The flag passed here tells the graphics whether the shape is a plain rectangle.
            graphics.StartShape(PaintMode.Clip, hasSharpCorners);
            // A plain rectangle traced clockwise on the page from the top-left corner.
            if (hasSharpCorners)
            {
                float areaLeft = left;
                float areaTop = top;
                float areaRight = areaLeft + width;
                float areaBottom = areaTop + height;

                graphics.MoveTo(areaLeft, areaTop);
                graphics.LineTo(areaRight, areaTop);
                graphics.LineTo(areaRight, areaBottom);
                graphics.LineTo(areaLeft, areaBottom);
                graphics.ClosePath();
            }
            else
            {
                // Each rounded corner is a quarter arc around the corner's center,
                // approximated by a cubic Bezier curve
                float areaLeft = left;
                float areaTop = top;
                float areaRight = areaLeft + width;
                float areaBottom = areaTop + height;

                float leftTopX, leftTopY;
                float rightTopX, rightTopY;
                float rightBottomX, rightBottomY;
                float leftBottomX, leftBottomY;

                // Each rounded corner has two end points where its arc meets the sides. One lies
                // on the top or bottom edge (leftTop, rightTop, rightBottom, leftBottom), and one
                // lies on the left or right edge (the Upper and Lower points below). For left 0,
                // top 0, width 100 and a top-right radius of 10, rightTop is (90, 0) and
                // rightUpper is (100, 10), with the arc centre at (90, 10).
                leftTopX = areaLeft + topLeftRadius;
                leftTopY = areaTop;
                rightTopX = areaRight - topRightRadius;
                rightTopY = areaTop;
                rightBottomX = areaRight - bottomRightRadius;
                rightBottomY = areaBottom;
                leftBottomX = areaLeft + bottomLeftRadius;
                leftBottomY = areaBottom;

                float rightUpperX = areaRight;
                float rightUpperY = areaTop + topRightRadius;
                float rightLowerX = areaRight;
                float rightLowerY = areaBottom - bottomRightRadius;
                float leftLowerX = areaLeft;
                float leftLowerY = areaBottom - bottomLeftRadius;
                float leftUpperX = areaLeft;
                float leftUpperY = areaTop + topLeftRadius;

                // Control points stay 0 for a sharp corner. They are used only when the matching
                // radius is above 0.
                float leftTopC1x = 0;
                float leftTopC1y = 0;
                float leftTopC2x = 0;
                float leftTopC2y = 0;
                float rightTopC1x = 0;
                float rightTopC1y = 0;
                float rightTopC2x = 0;
                float rightTopC2y = 0;
                float rightBottomC1x = 0;
                float rightBottomC1y = 0;
                float rightBottomC2x = 0;
                float rightBottomC2y = 0;
                float leftBottomC1x = 0;
                float leftBottomC1y = 0;
                float leftBottomC2x = 0;
                float leftBottomC2y = 0;

                if (topRightRadius > 0)
                {
                    float t1 = 0;
                    // Corners are built on a unit circle with y negated, because page y grows
                    // downward. Angles 0 to π/2 give the top-right quarter, and the result is
                    // shifted to the corner's arc centre at (rightTopX, rightUpperY).
                    float t2 = (float)Math.PI / 2;
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    // Control-point distance for a cubic Bezier arc: d = 4/3 * (1 - cos(θ/2)) /
                    // sin(θ/2). For a quarter arc (θ = π/2) this gives about 0.5523, so a radius
                    // of 10 puts each control point about 5.52 from its end point along the
                    // tangent.
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    // C1 is built from the end angle t2 and C2 from the start angle t1, because
                    // the outline runs clockwise on the page, which is from t2 back to t1 on the
                    // flipped circle. With radius 10 and centre (90, 10), C1 becomes about (95.52,
                    // 0) and C2 about (100, 4.48). The curve therefore leaves (90, 0) along the
                    // top edge and reaches (100, 10) running down the right edge.
                    rightTopC1x = topRightRadius * (cos2 + d * sin2);
                    rightTopC1y = 0 - (topRightRadius * (sin2 - d * cos2));
                    rightTopC2x = topRightRadius * (cos1 - d * sin1);
                    rightTopC2y = 0 - (topRightRadius * (sin1 + d * cos1));

                    rightTopC1x += rightTopX;
                    rightTopC1y += rightUpperY;
                    rightTopC2x += rightTopX;
                    rightTopC2y += rightUpperY;
                }

                if (bottomRightRadius > 0)
                {
                    // Angles 3π/2 to 2π give the bottom-right quarter with y flipped. The arc
                    // centre is (rightBottomX, rightLowerY), and the curve runs from rightLower on
                    // the right edge to rightBottom on the bottom edge.
                    float t1 = (float)(3 * Math.PI / 2);
                    float t2 = (float)(2 * Math.PI);
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    rightBottomC1x = bottomRightRadius * (cos2 + d * sin2);
                    rightBottomC1y = 0 - (bottomRightRadius * (sin2 - d * cos2));
                    rightBottomC2x = bottomRightRadius * (cos1 - d * sin1);
                    rightBottomC2y = 0 - (bottomRightRadius * (sin1 + d * cos1));

                    rightBottomC1x += rightBottomX;
                    rightBottomC1y += rightLowerY;
                    rightBottomC2x += rightBottomX;
                    rightBottomC2y += rightLowerY;
                }

                if (bottomLeftRadius > 0)
                {
                    // Angles π to 3π/2 give the bottom-left quarter around (leftBottomX,
                    // leftLowerY). The curve runs from leftBottom on the bottom edge up to
                    // leftLower on the left edge.
                    float t1 = (float)Math.PI;
                    float t2 = (float)(3 * Math.PI / 2);
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    leftBottomC1x = bottomLeftRadius * (cos2 + d * sin2);
                    leftBottomC1y = 0 - (bottomLeftRadius * (sin2 - d * cos2));
                    leftBottomC2x = bottomLeftRadius * (cos1 - d * sin1);
                    leftBottomC2y = 0 - (bottomLeftRadius * (sin1 + d * cos1));

                    leftBottomC1x += leftBottomX;
                    leftBottomC1y += leftLowerY;
                    leftBottomC2x += leftBottomX;
                    leftBottomC2y += leftLowerY;
                }

                if (topLeftRadius > 0)
                {
                    // Angles π/2 to π give the top-left quarter around (leftTopX, leftUpperY). The
                    // curve runs from leftUpper on the left edge to leftTop on the top edge, where
                    // the path started.
                    float t1 = (float)(Math.PI / 2);
                    float t2 = (float)(Math.PI);
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    leftTopC1x = topLeftRadius * (cos2 + d * sin2);
                    leftTopC1y = 0 - (topLeftRadius * (sin2 - d * cos2));
                    leftTopC2x = topLeftRadius * (cos1 - d * sin1);
                    leftTopC2y = 0 - (topLeftRadius * (sin1 + d * cos1));

                    leftTopC1x += leftTopX;
                    leftTopC1y += leftUpperY;
                    leftTopC2x += leftTopX;
                    leftTopC2y += leftUpperY;
                }
                // start drawing

                graphics.MoveTo(leftTopX, leftTopY);
                // The outline starts at the top-left arc's end on the top edge and goes clockwise.
                // For a corner with radius 0, both of its end points sit on the corner itself, so
                // skipping its curve leaves no gap.
                graphics.LineTo(rightTopX, rightTopY);

                if (topRightRadius > 0)
                {
                    graphics.CurveTo(rightTopC1x, rightTopC1y, rightTopC2x, rightTopC2y, rightUpperX, rightUpperY);
                }

                graphics.LineTo(rightLowerX, rightLowerY);

                if (bottomRightRadius > 0)
                {
                    graphics.CurveTo(rightBottomC1x, rightBottomC1y, rightBottomC2x, rightBottomC2y, rightBottomX, rightBottomY);
                }

                graphics.LineTo(leftBottomX, leftBottomY);

                if (bottomLeftRadius > 0)
                {
                    graphics.CurveTo(leftBottomC1x, leftBottomC1y, leftBottomC2x, leftBottomC2y, leftLowerX, leftLowerY);
                }

                graphics.LineTo(leftUpperX, leftUpperY);

                if (topLeftRadius > 0)
                {
                    graphics.CurveTo(leftTopC1x, leftTopC1y, leftTopC2x, leftTopC2y, leftTopX, leftTopY);
                }

                // The last piece ends back at the start point, and ClosePath closes the outline
                // used as the clip.
                graphics.ClosePath();
            }
            // Pairs with the StartShape above and is reached on both branches.
            graphics.EndShape();
        }
        #endregion // ClipBounds

        #region DrawBackground

        /// <summary>
        /// Fills with the brush first, then lets any custom drawing paint over it. A null
        /// background paints nothing.
        /// </summary>
        public static void DrawBackground(IGraphics graphics, float left, float top, float width, float height, Background background)
        {
            // A background whose Brush and Drawing are both null also paints nothing.
            if (background == null) return;

            if (background.Brush != null)
            {
                // The brush stays assigned to graphics after this method returns.
                graphics.Brush = background.Brush;
                graphics.FillRectangle(left, top, width, height);
            }

            if (background.Drawing != null)
            {
                // Custom drawing gets the same box as the fill and runs after it, so it paints
                // over the brush.
                background.Drawing.OnDraw(graphics, left, top, width, height);
            }
        }
        #endregion // DrawBackground

        #region DrawBorders

        /// <summary>
        /// Strokes each side and corner arc with its own pen. Consecutive pieces that share a pen
        /// are merged into one shape so that the joins are continuous.
        /// </summary>
        public static void DrawBorders(IGraphics graphics, float left, float top, float width, float height, Borders borders)
        {
            // Radii are gathered as in ClipBounds. corners stays null when borders is null, which
            // is why every corner test below checks corners for null.
            float topLeftRadius = 0;
            float topRightRadius = 0;
            float bottomRightRadius = 0;
            float bottomLeftRadius = 0;
            Corners corners = null;

            if (borders != null)
            {
                corners = borders.Corners;
                if (corners.HasTopLeft)
                {
                    topLeftRadius = corners.TopLeft.Radius;
                }
                if (corners.HasTopRight)
                {
                    topRightRadius = corners.TopRight.Radius;
                }
                if (corners.HasBottomRight)
                {
                    bottomRightRadius = corners.BottomRight.Radius;
                }
                if (corners.HasBottomLeft)
                {
                    bottomLeftRadius = corners.BottomLeft.Radius;
                }
            }

            // Fast path: a single closed rectangle is possible only when every side exists, no
            // corner is rounded, and all four sides share the same pen instance. The sides are
            // compared by reference, so two equal but separate pens fall through to the per-side
            // path.
            if (topLeftRadius == 0 && topRightRadius == 0 && bottomRightRadius == 0 && bottomLeftRadius == 0 && borders != null && borders.HasAll && borders.Top.Pen != null && borders.Top.Pen == borders.Right.Pen && borders.Top.Pen == borders.Bottom.Pen && borders.Top.Pen == borders.Left.Pen)
            {
                float areaLeft = left;
                float areaTop = top;
                float areaRight = areaLeft + width;
                float areaBottom = areaTop + height;

                // One pen serves the whole outline, and the single closed path joins all four
                // corners.
                graphics.Pen = borders.Top.Pen;
                graphics.StartShape(PaintMode.Draw);
                graphics.MoveTo(areaLeft, areaTop);
                graphics.LineTo(areaRight, areaTop);
                graphics.LineTo(areaRight, areaBottom);
                graphics.LineTo(areaLeft, areaBottom);
                graphics.ClosePath();
                graphics.EndShape();

            }
            else
            {
                // Each rounded corner is a quarter arc around the corner's center,
                // approximated by a cubic Bezier curve
                float areaLeft = left;
                float areaTop = top;
                float areaRight = areaLeft + width;
                float areaBottom = areaTop + height;

                // These are the same end points as in ClipBounds, so a rounded border follows the
                // clip outline.
                float leftTopX, leftTopY;
                float rightTopX, rightTopY;
                float rightBottomX, rightBottomY;
                float leftBottomX, leftBottomY;

                leftTopX = areaLeft + topLeftRadius;
                leftTopY = areaTop;
                rightTopX = areaRight - topRightRadius;
                rightTopY = areaTop;
                rightBottomX = areaRight - bottomRightRadius;
                rightBottomY = areaBottom;
                leftBottomX = areaLeft + bottomLeftRadius;
                leftBottomY = areaBottom;

                float rightUpperX = areaRight;
                float rightUpperY = areaTop + topRightRadius;
                float rightLowerX = areaRight;
                float rightLowerY = areaBottom - bottomRightRadius;
                float leftLowerX = areaLeft;
                float leftLowerY = areaBottom - bottomLeftRadius;
                float leftUpperX = areaLeft;
                float leftUpperY = areaTop + topLeftRadius;

                float leftTopC1x = 0;
                float leftTopC1y = 0;
                float leftTopC2x = 0;
                float leftTopC2y = 0;
                float rightTopC1x = 0;
                float rightTopC1y = 0;
                float rightTopC2x = 0;
                float rightTopC2y = 0;
                float rightBottomC1x = 0;
                float rightBottomC1y = 0;
                float rightBottomC2x = 0;
                float rightBottomC2y = 0;
                float leftBottomC1x = 0;
                float leftBottomC1y = 0;
                float leftBottomC2x = 0;
                float leftBottomC2y = 0;

                // The corners are computed in a different order from the drawing walk. The order
                // has no effect, because each block fills only its own variables.
                if (topLeftRadius > 0)
                {
                    float t1 = (float)(Math.PI / 2);
                    float t2 = (float)(Math.PI);
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    // This is the same Bezier arc factor as in ClipBounds, about 0.5523 for a
                    // quarter circle. If the border uses a different factor, it will no longer
                    // line up with the clip edge.
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    leftTopC1x = topLeftRadius * (cos2 + d * sin2);
                    leftTopC1y = 0 - (topLeftRadius * (sin2 - d * cos2));
                    leftTopC2x = topLeftRadius * (cos1 - d * sin1);
                    leftTopC2y = 0 - (topLeftRadius * (sin1 + d * cos1));

                    leftTopC1x += leftTopX;
                    leftTopC1y += leftUpperY;
                    leftTopC2x += leftTopX;
                    leftTopC2y += leftUpperY;
                }

                if (topRightRadius > 0)
                {
                    float t1 = 0;
                    float t2 = (float)Math.PI / 2;
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    rightTopC1x = topRightRadius * (cos2 + d * sin2);
                    rightTopC1y = 0 - (topRightRadius * (sin2 - d * cos2));
                    rightTopC2x = topRightRadius * (cos1 - d * sin1);
                    rightTopC2y = 0 - (topRightRadius * (sin1 + d * cos1));

                    rightTopC1x += rightTopX;
                    rightTopC1y += rightUpperY;
                    rightTopC2x += rightTopX;
                    rightTopC2y += rightUpperY;
                }

                if (bottomRightRadius > 0)
                {
                    float t1 = (float)(3 * Math.PI / 2);
                    float t2 = (float)(2 * Math.PI);
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    rightBottomC1x = bottomRightRadius * (cos2 + d * sin2);
                    rightBottomC1y = 0 - (bottomRightRadius * (sin2 - d * cos2));
                    rightBottomC2x = bottomRightRadius * (cos1 - d * sin1);
                    rightBottomC2y = 0 - (bottomRightRadius * (sin1 + d * cos1));
                    rightBottomC1x += rightBottomX;
                    rightBottomC1y += rightLowerY;
                    rightBottomC2x += rightBottomX;
                    rightBottomC2y += rightLowerY;
                }
                if (bottomLeftRadius > 0)
                {
                    float t1 = (float)Math.PI;
                    float t2 = (float)(3 * Math.PI / 2);
                    float sin1 = (float)Math.Sin(t1);
                    float cos1 = (float)Math.Cos(t1);
                    float sin2 = (float)Math.Sin(t2);
                    float cos2 = (float)Math.Cos(t2);
                    float d = (4 * (float)(1 - Math.Cos((t2 - t1) / 2))) / (float)Math.Sin((t2 - t1) / 2) / 3;

                    leftBottomC1x = bottomLeftRadius * (cos2 + d * sin2);
                    leftBottomC1y = 0 - (bottomLeftRadius * (sin2 - d * cos2));
                    leftBottomC2x = bottomLeftRadius * (cos1 - d * sin1);
                    leftBottomC2y = 0 - (bottomLeftRadius * (sin1 + d * cos1));
                    leftBottomC1x += leftBottomX;
                    leftBottomC1y += leftLowerY;
                    leftBottomC2x += leftBottomX;
                    leftBottomC2y += leftLowerY;
                }
                // fOpenedPath means a shape is currently open with the current pen. fInitNeeded
                // records that the outline was broken somewhere, so the final segment must not be
                // joined back to the start with ClosePath.
                bool fOpenedPath = false;
                bool fInitNeeded = false;

                // The walk goes top side, top-right arc, right side, bottom-right arc, bottom
                // side, bottom-left arc, left side, top-left arc. Each piece begins where the
                // previous one ended, so a piece that shares the open pen just extends the current
                // path. With no top side, fInitNeeded is set at once and the outline is never
                // closed.
                if (borders != null && borders.HasTop && borders.Top.Pen != null)
                {
                    graphics.Pen = borders.Top.Pen;
                    graphics.StartShape(PaintMode.Draw);
                    fOpenedPath = true;
                    graphics.MoveTo(leftTopX, leftTopY);
                    graphics.LineTo(rightTopX, rightTopY);
                }
                else
                {
                    fInitNeeded = true;
                }

                // A corner with a radius joins the open top path only when it uses the same pen as
                // the top side. Otherwise the path is ended and the arc begins its own shape at
                // rightTop.
                if (topRightRadius > 0 && corners != null && corners.HasTopRight && corners.TopRight.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // Inside this branch the open path can only be the top side. The arc keeps
                        // it only when its pen is the top pen. Otherwise the top shape ends and
                        // the break is recorded.
                        if (borders == null || !borders.HasTop || borders.Top.Pen != corners.TopRight.Pen)
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }
                    // A new shape begins at rightTop, the point where the arc starts.
                    if (!fOpenedPath)
                    {
                        graphics.Pen = corners.TopRight.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        graphics.MoveTo(rightTopX, rightTopY);
                    }
                    // Reaches rightUpper on the right edge, which is where the right side begins.
                    graphics.CurveTo(rightTopC1x, rightTopC1y,
                        rightTopC2x, rightTopC2y,
                        rightUpperX, rightUpperY);
                }
                else
                {
                    // A rounded corner with no pen leaves a gap in the outline, so any open path
                    // must end here. A sharp corner with no pen is zero-length, and the path
                    // continues into the right side.
                    if (fOpenedPath && topRightRadius > 0)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                        fInitNeeded = true;
                    }
                }

                if (borders != null && borders.HasRight && borders.Right.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // The right side continues the open path only if its pen matches the piece
                        // just drawn. That piece is the top-right arc when the corner is rounded,
                        // or the top side when it is sharp.
                        if ((topRightRadius > 0 && (!borders.HasRight || corners == null || borders.Right.Pen != corners.TopRight.Pen))
                            || (topRightRadius == 0 && (!borders.HasRight || !borders.HasTop || borders.Right.Pen != borders.Top.Pen)))
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }
                    if (!fOpenedPath)
                    {
                        graphics.Pen = borders.Right.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        // Starts at rightUpper. For a sharp corner this is the top-right corner
                        // itself, the same point where the top side ended.
                        graphics.MoveTo(rightUpperX, rightUpperY);
                    }
                    graphics.LineTo(rightLowerX, rightLowerY);
                }
                else
                {
                    // A missing side always breaks the outline. The next piece then starts a fresh
                    // shape with MoveTo.
                    if (fOpenedPath)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                    }
                    fInitNeeded = true;
                }

                if (bottomRightRadius > 0 && corners != null && corners.HasBottomRight && corners.BottomRight.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // Joins the open path only when that path is the right side with the same
                        // pen. If the right side was missing, fOpenedPath is already false here.
                        if (borders == null || !borders.HasRight || borders.Right.Pen != corners.BottomRight.Pen)
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }

                    if (!fOpenedPath)
                    {
                        graphics.Pen = corners.BottomRight.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        // rightLower is where the right side ended and where this arc begins.
                        graphics.MoveTo(rightLowerX, rightLowerY);
                    }
                    graphics.CurveTo(rightBottomC1x, rightBottomC1y,
                        rightBottomC2x, rightBottomC2y,
                        rightBottomX, rightBottomY);
                }
                else
                {
                    if (fOpenedPath && bottomRightRadius > 0)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                        fInitNeeded = true;
                    }
                }

                if (borders != null && borders.HasBottom && borders.Bottom.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // This is the same test as for the right side, moved one corner clockwise.
                        // The bottom pen is compared with the bottom-right arc's pen when that
                        // corner is rounded, and with the right pen when it is sharp.
                        if ((bottomRightRadius > 0 && (corners == null || !corners.HasBottomRight || borders.Bottom.Pen != corners.BottomRight.Pen))
                            || (bottomRightRadius == 0 && (!borders.HasRight || borders.Bottom.Pen != borders.Right.Pen)))
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }
                    if (!fOpenedPath)
                    {
                        graphics.Pen = borders.Bottom.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        // rightBottom is the bottom-right arc's end point, or the corner itself
                        // when the radius is 0.
                        graphics.MoveTo(rightBottomX, rightBottomY);
                    }
                    graphics.LineTo(leftBottomX, leftBottomY);
                }
                else
                {
                    if (fOpenedPath)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                    }
                    fInitNeeded = true;
                }

                if (bottomLeftRadius > 0 && corners != null && corners.HasBottomLeft && corners.BottomLeft.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // Continues only from an open bottom side that uses the same pen as this
                        // arc.
                        if (borders == null || !borders.HasBottom || borders.Bottom.Pen != corners.BottomLeft.Pen)
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }

                    if (!fOpenedPath)
                    {
                        graphics.Pen = corners.BottomLeft.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        // leftBottom is where the bottom side ended. The arc runs up to leftLower
                        // on the left edge.
                        graphics.MoveTo(leftBottomX, leftBottomY);
                    }
                    graphics.CurveTo(leftBottomC1x, leftBottomC1y,
                        leftBottomC2x, leftBottomC2y,
                        leftLowerX, leftLowerY);
                }
                else
                {
                    if (fOpenedPath && bottomLeftRadius > 0)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                        fInitNeeded = true;
                    }
                }

                if (borders != null && borders.HasLeft && borders.Left.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // Compares the left pen with the bottom-left arc's pen when that corner is
                        // rounded, and with the bottom pen when it is sharp.
                        if ((bottomLeftRadius > 0 && (corners == null || !corners.HasBottomLeft || borders.Left.Pen != corners.BottomLeft.Pen))
                            || (bottomLeftRadius == 0 && (!borders.HasBottom || borders.Left.Pen != borders.Bottom.Pen)))
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }
                    if (!fOpenedPath)
                    {
                        graphics.Pen = borders.Left.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        // leftLower is the bottom-left arc's end, or the bottom-left corner when
                        // its radius is 0.
                        graphics.MoveTo(leftLowerX, leftLowerY);
                    }
                    graphics.LineTo(leftUpperX, leftUpperY);
                }
                else
                {
                    if (fOpenedPath)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                    }

                    fInitNeeded = true;
                }

                if (topLeftRadius > 0 && corners != null && corners.HasTopLeft && corners.TopLeft.Pen != null)
                {
                    if (fOpenedPath)
                    {
                        // Continues only from an open left side that uses the same pen as this
                        // arc.
                        if (borders == null || !borders.HasLeft || borders.Left.Pen != corners.TopLeft.Pen)
                        {
                            graphics.EndShape();
                            fOpenedPath = false;
                            fInitNeeded = true;
                        }
                    }
                    if (!fOpenedPath)
                    {
                        graphics.Pen = corners.TopLeft.Pen;
                        graphics.StartShape(PaintMode.Draw);
                        fOpenedPath = true;
                        graphics.MoveTo(leftUpperX, leftUpperY);
                    }
                    // Ends at leftTop, the exact point where the top side began, so an unbroken
                    // walk meets its own start.
                    graphics.CurveTo(leftTopC1x, leftTopC1y,
                        leftTopC2x, leftTopC2y,
                        leftTopX, leftTopY);
                }
                else
                {
                    if (fOpenedPath && topLeftRadius > 0)
                    {
                        graphics.EndShape();
                        fOpenedPath = false;
                        fInitNeeded = true;
                    }
                }
                // ClosePath is used only when the walk went all the way round without a break.
                // Otherwise closing would draw a stroke across a side or corner that has no
                // border.
                if (fOpenedPath)
                {
                    // Take four sides and four arcs that all use pen P: no EndShape fires between
                    // them, fInitNeeded stays false, and ClosePath joins the last arc to the top
                    // side in one shape. If the right side used pen Q instead, the walk breaks on
                    // both ends of it, fInitNeeded is true, and the last piece is left open.
                    if (!fInitNeeded)
                    {
                        graphics.ClosePath();
                    }
                    // Ends whichever shape is still open. Earlier pieces were ended as soon as the
                    // walk broke.
                    graphics.EndShape();
                }
            }
        }
        #endregion // DrawBorders

        #endregion // Methods
	}
}
