using System;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Defines different widths for left, right, top and bottom.
    /// </summary>
    public class Margins
    {
        #region Fields

        // left
        private float _left;

        // right
        private float _right;

        // top
        private float _top;

        // bottom
        private float _bottom;

        #endregion Fields

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the Margins class.
        /// </summary>
        public Margins()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Margins class with the specified width.
        /// </summary>
        /// <param name="value">A System.Single that specifies the desired width.</param>
        public Margins(float value)
        {
            if (value < 0.0f)
            {
                throw new ArgumentOutOfRangeException("value", "[0.0, ...]");
            }

            _left = value;
            _right = value;
            _top = value;
            _bottom = value;
        }

        /// <summary>
        /// Initializes a new instance of the Margins class with the specified widths.
        /// </summary>
        /// <param name="h">A System.Single that specifies the left and right widths.</param>
        /// <param name="v">A System.Single that specifies the top and bottom widths.</param>
        public Margins(float h, float v)
        {
            if (h < 0.0f)
            {
                throw new ArgumentOutOfRangeException("h", "[0.0, ...]");
            }

            if (v < 0.0f)
            {
                throw new ArgumentOutOfRangeException("v", "[0.0, ...]");
            }

            _left = h;
            _right = h;
            _top = v;
            _bottom = v;
        }

        /// <summary>
        /// Initializes a new instance of the Margins class with the specified widths.
        /// </summary>
        /// <param name="left">A System.Single that specifies the left.</param>
        /// <param name="right">A System.Single that specifies the right.</param>
        /// <param name="top">A System.Single that specifies the top.</param>
        /// <param name="bottom">A System.Single that specifies the bottom.</param>
        public Margins(float left, float right, float top, float bottom)
        {
            if (left < 0.0f)
            {
                throw new ArgumentOutOfRangeException("left", "[0.0, ...]");
            }

            if (right < 0.0f)
            {
                throw new ArgumentOutOfRangeException("right", "[0.0, ...]");
            }

            if (top < 0.0f)
            {
                throw new ArgumentOutOfRangeException("top", "[0.0, ...]");
            }

            if (bottom < 0.0f)
            {
                throw new ArgumentOutOfRangeException("bottom", "[0.0, ...]");
            }

            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Sets value for all.
        /// </summary>
        public float All
        {
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _left = value;
                _right = value;
                _top = value;
                _bottom = value;
            }
        }

        /// <summary>
        /// Gets or sets the bottom.
        /// </summary>
        public float Bottom
        {
            get { return _bottom; }
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _bottom = value;
            }
        }

        /// <summary>
        /// Sets value for left and right.
        /// </summary>
        public float Horizontal
        {
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _left = value;
                _right = value;
            }
        }

        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        public float Left
        {
            get { return _left; }
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _left = value;
            }
        }

        /// <summary>
        /// Gets or sets the right.
        /// </summary>
        public float Right
        {
            get { return _right; }
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _right = value;
            }
        }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        public float Top
        {
            get { return _top; }
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _top = value;
            }
        }

        /// <summary>
        /// Sets value for top and bottom.
        /// </summary>
        public float Vertical
        {
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _top = value;
                _bottom = value;
            }
        }

        #endregion PROPERTIES
    }
}
