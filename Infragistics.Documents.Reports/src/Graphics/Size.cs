/*
 * Holds a mutable float width and height pair, editable until sealed through SealableBase, with
 * value comparison, copying and conversion to System.Drawing.SizeF; no value is checked for sign.
 */
using System.Drawing;


namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Stores an ordered pair of floating-point numbers, typically the width and height of a rectangle.
    /// </summary>
    public class Size : SealableBase
    {
        #region Private Members

        private float _width;
        private float _height;

        #endregion //Private Members

        #region Constructors

        /// <summary>
        /// Both dimensions start at zero, so IsEmpty is true.
        /// </summary>
        public Size()
        { }

        public Size(float width, float height)
        {
            _width = width;
            _height = height;
        }

        public Size(System.Drawing.SizeF size)
        {
            _width = size.Width;
            _height = size.Height;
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
                // Empty only when both are exactly zero; (0, 3) is not empty, although it has no
                // area.
                if (_width == 0 && _height == 0)
                    return true;

                return false;
            }
        }

        #endregion //IsEmpty

        #region Width

        public float Width
        {
            get { return _width; }
            set
            {
                // Width and Height setters both go through VerifyNotSealed before writing.
                VerifyNotSealed(this);
                _width = value;
            }
        }

        #endregion //Width

        #endregion //Properties

        #region Methods

        #region Clone

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public Size Clone()
        {
            // New Size with the same two values from the plain constructor; nothing else is
            // carried over.
            return new Size(_width, _height);
        }

        #endregion //Clone

        #region Equals

        public bool Equals(Size size)
        {
            if (null == size)
                return false;

            if (size == this)
                return true;

            // Exact float comparison; null gives false instead of throwing.
            if (_width == size.Width && _height == size.Height)
                return true;

            return false;
        }

        #endregion //Equals

        #region ToNative

        public System.Drawing.SizeF ToNative()
        {
            // Returns a System.Drawing.SizeF value copy; later changes to this Size do not reach
            // it.
            return new System.Drawing.SizeF(_width, _height);
        }

        #endregion //ToNative

        #endregion //Methods
    }
}
