/*
 * Holds a mutable 2D float coordinate that can be sealed through SealableBase, with value
 * comparison, copying and conversion to System.Drawing.PointF.
 */
using System.Drawing;


namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Represents a location of a point in 2D space.
    /// </summary>
    public class Point : SealableBase
    {
        #region Private Members

        private float _x;
        private float _y;

        #endregion //Private Members

        #region Constructors

        /// <summary>
        /// Leaves both coordinates at zero, so IsEmpty is true.
        /// </summary>
        public Point()
        { }

        public Point(float x, float y)
        {
            _x = x;
            _y = y;
        }

        public Point(System.Drawing.PointF point)
        {
            _x = point.X;
            _y = point.Y;
        }

        #endregion //Constructors

        #region Properties

        #region IsEmpty

        public bool IsEmpty
        {
            get
            {
                // Empty means the origin: only X and Y both exactly 0 count, so (0, 1) or (-0.5,
                // 0) is not empty.
                if (_x == 0 && _y == 0)
                    return true;

                return false;
            }
        }

        #endregion //IsEmpty

        #region X

        public float X
        {
            get { return _x; }
            set
            {
                // Both setters go through VerifyNotSealed before writing the field.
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

        #region Clone

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public Point Clone()
        {
            // Copies only the two coordinates into a new Point built by the plain constructor.
            return new Point(_x, _y);
        }

        #endregion //Clone

        #region Equals

        public bool Equals(Point point)
        {
            if (null == point)
                return false;

            if (point == this)
                return true;

            // Exact float comparison of both coordinates; a null argument gives false rather than
            // throwing.
            if (_x == point.X && _y == point.Y)
                return true;

            return false;
        }

        #endregion //Equals

        #region ToNative

        /// <summary>
        /// Returns a System.Drawing.PointF value holding the same coordinates; later changes to
        /// this Point do not reach it.
        /// </summary>
        public System.Drawing.PointF ToNative()
        {
            return new System.Drawing.PointF(_x, _y);
        }

        #endregion //ToNative

        #endregion //Methods
    }
}
