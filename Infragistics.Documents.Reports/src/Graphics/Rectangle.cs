/*
 * Represents an axis-aligned rectangle as float left, top, width and height, editable until sealed
 * through SealableBase. Location and Size are built from these four fields on each read, and
 * assigning them copies values back in. Intersects and Intersection treat the right and bottom
 * edges as exclusive, so rectangles that only touch give false or null. IsPointInside uses the
 * same half-open bounds. Union returns the smallest rectangle covering both inputs or the added
 * point. None of these methods change this rectangle; each result is a new instance.
 */
using System;
using System.Drawing;


namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Defines an x- and y- coordinate pair that is the upper-left corner of the rectangular region defined by its width and height, and with a width, and a height.
    /// </summary>
    public class Rectangle : SealableBase
    {
        #region Private Members

        private float _x;
        private float _y;
        private float _width;
        private float _height;

        #endregion //Private Members

        #region Constructors

        public Rectangle()
        { }

        /// <summary>
        /// Copies the point's coordinates and the size's dimensions; neither object is kept, and a
        /// null argument fails when its members are read.
        /// </summary>
        public Rectangle(Point point, Size size) :
            this(point.X, point.Y, size.Width, size.Height)
        { }

        public Rectangle(float x, float y, float width, float height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        public Rectangle(System.Drawing.RectangleF rectangle)
        {
            _x = rectangle.X;
            _y = rectangle.Y;
            _width = rectangle.Width;
            _height = rectangle.Height;
        }

        #endregion //Constructors

        #region Properties

        #region Height

        public float Height
        {
            get { return _height; }
            set
            {
                VerifyNotSealed(this);
                _height = value;
            }
        }

        #endregion //Height

        #region IsEmpty

        public bool IsEmpty
        {
            get
            {
                // Only all four fields at exactly zero count as empty; a zero-size rectangle at
                // (5, 5) is not empty.
                if (_x == 0 && _y == 0 && _width == 0 && _height == 0)
                    return true;

                return false;
            }
        }

        #endregion //IsEmpty

        #region Location

        public Point Location
        {
            // Builds a new Point on every read, so setting X on the returned point leaves this
            // rectangle unchanged; assign Location to move it.
            get { return new Point(_x, _y); }
            set
            {
                VerifyNotSealed(this);

                if (null == value)
                    throw new ArgumentNullException();

                _x = value.X;
                _y = value.Y;
            }
        }

        #endregion //Location

        #region Size

        public Size Size
        {
            // Same as Location: a fresh Size per read, and the setter copies width and height from
            // the given object.
            get { return new Size(_width, _height); }
            set
            {
                VerifyNotSealed(this);

                if (null == value)
                    throw new ArgumentNullException();

                _width = value.Width;
                _height = value.Height;
            }
        }

        #endregion //Size

        #region Width

        public float Width
        {
            get { return _width; }
            set
            {
                VerifyNotSealed(this);
                _width = value;
            }
        }

        #endregion //Width

        #region X

        public float X
        {
            get { return _x; }
            set
            {
                VerifyNotSealed(this);
                _x = value;
            }
        }

        #endregion //X

        #region Y

        public float Y
        {
            get { return _y; }
            set
            {
                VerifyNotSealed(this);
                _y = value;
            }
        }

        #endregion //Y

        #endregion //Properties
 
        #region Methods

        #region ToNative

        internal System.Drawing.RectangleF ToNative()
        {
            return new System.Drawing.RectangleF(_x, _y, _width, _height);
        }

        #endregion //ToNative

        #region Clone

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public Rectangle Clone()
        {
            // Copies the four fields into a new Rectangle built by the plain constructor.
            return new Rectangle(_x, _y, _width, _height);
        }

        #endregion //Clone

        #region Equals

        public bool Equals(Rectangle rectangle)
        {
            if (null == rectangle)
                return false;

            if (rectangle == this)
                return true;

            // Exact float comparison of all four fields; null gives false.
            if (_x == rectangle.X
                && _y == rectangle.Y
                && _width == rectangle.Width
                && _height == rectangle.Height)
                return true;

            return false;
        }

        #endregion //Equals

        #region Intersection

        public Rectangle Intersection(float x, float y, float width, float height)
        {
            // Each edge of this rectangle is clamped to the other's: (0, 0, 10, 10) with (5, 5,
            // 10, 10) gives left 5, top 5, right 10 and bottom 10, so the result is (5, 5, 5, 5).
            if (Intersects(x, y, width, height))
            {
                float left = _x;
                float top = _y;
                float right = left + _width;
                float bottom = top + _height;

                float otherLeft = x;
                float otherTop = y;
                float otherRight = otherLeft + width;
                float otherBottom = otherTop + height;

                if (left < otherLeft)
                    left = otherLeft;

                if (top < otherTop)
                    top = otherTop;

                if (right > otherRight)
                    right = otherRight;

                if (bottom > otherBottom)
                    bottom = otherBottom;

                return new Rectangle(left, top, right - left, bottom - top);
            }

            // Rectangles that do not overlap, including ones that only share an edge, give null.
            return null;
        }

        public Rectangle Intersection(Rectangle rectangle)
        {
            if (null == rectangle)
                throw new ArgumentNullException("rectangle");

            return Intersection(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        #endregion //Intersection

        #region Intersects

        public bool Intersects(float x, float y, float width, float height)
        {
            // Rejects when one rectangle lies entirely at or beyond an edge of the other; for this
            // = (0, 0, 10, 10), a rectangle at x = 10 fails the third test, so shared edges do not
            // count as overlap.
            if (x + width <= _x
                || y + height <= _y
                || x >= _x + _width
                || y >= _y + _height)
                return false;

            return true;
        }

        public bool Intersects(Rectangle rectangle)
        {
            if (null == rectangle)
                throw new ArgumentNullException("rectangle");

            return Intersects(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        #endregion //Intersects

        #region IsPointInside

        public bool IsPointInside(float x, float y)
        {
            // Half-open bounds: for (0, 0, 10, 10), the point (0, 0) is inside but (10, 5) is not,
            // since 10 - 0 < 10 fails.
            if (x >= _x && x - _x < _width && y >= _y && y - _y < _height)
                return true;

            return false;
        }

        #endregion //IsPointInside

        #region PointInside

        public bool PointInside(Point point)
        {
            if (null == point)
                throw new ArgumentNullException("point");

            return IsPointInside(point.X, point.Y);
        }

        #endregion //PointInside

        #region Seal

        public override void Seal()
        {
            base.Seal();

            if (Location != null)
                Location.Seal();

            if (this.Size != null)
                this.Size.Seal();
        }

        #endregion //Seal

        #region Union

        public Rectangle Union(float x, float y, float width, float height)
        {
            // Takes the outer edges of both: (0, 0, 10, 10) with (5, 5, 10, 10) gives left 0, top
            // 0, right 15 and bottom 15, so (0, 0, 15, 15).
            float left = Math.Min(_x, x);
            float top = Math.Min(_y, y);
            float right = Math.Max(_x + _width, x + width);
            float bottom = Math.Max(_y + _height, y + height);

            return new Rectangle(left, top, right - left, bottom - top);
        }

        public Rectangle Union(Rectangle rectangle)
        {
            if (null == rectangle)
                throw new ArgumentNullException("rectangle");

            return Union(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public Rectangle Union(float x, float y)
        {
            // Extends the bounds just enough to reach the point: (0, 0, 10, 10) with (15, -5)
            // gives left 0, top -5, right 15 and bottom 10, so (0, -5, 15, 15); a point already
            // inside returns an equal copy.
            float left = Math.Min(_x, x);
            float top = Math.Min(_y, y);
            float right = Math.Max(_x + _width, x);
            float bottom = Math.Max(_y + _height, y);

            return new Rectangle(left, top, right - left, bottom - top);
        }

        public Rectangle Union(Point point)
        {
            if (null == point)
                throw new ArgumentNullException("point");

            return Union(point.X, point.Y);
        }

        #endregion //Union

        #endregion //Methods

    }

}
