using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// struct that is used to describe a set of margins with positive values.
    /// </summary>
    public struct Margins
    {
        /// <summary>
        /// Each field is kept at zero or above by the setters and by EnforceMinimumValues.
        /// </summary>
        private int left, top, right, bottom;

        /// <summary>
        /// Creates an instance of Margins with the specified margin values.
        /// </summary>
        /// <param name="left">The left margin</param>
        /// <param name="top">The top margin</param>
        /// <param name="right">The right margin</param>
        /// <param name="bottom">The bottom margin</param>
        public Margins( int left, int top, int right, int bottom )
        {
            // A struct constructor must assign every field before calling the property setters.
            this.left = this.top = this.right = this.bottom = 0;

            // Setting through the properties makes a negative argument throw instead of being
            // stored.
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        /// <summary>
        /// Gets or sets the left margin.  Setting to a negative value throws an ArgumentException.
        /// </summary>
		/// <exception cref="ArgumentException">Value is negative</exception>
        public int Left
        {
            get
            {
                return this.left;
            }
            set
            {
                // Zero is allowed; only values below zero are rejected.
                if ( value < 0 )
                    throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_19") );

                this.left = value;
            }
        }

        /// <summary>
        /// Gets or sets the right margin.  Setting to a negative value throws an ArgumentException.
        /// </summary>
		/// <exception cref="ArgumentException">Value is negative</exception>
        public int Right
        {
            get
            {
                return this.right;
            }
            set
            {
                if ( value < 0 )
                    throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_19") );

                this.right = value;
            }
        }

        /// <summary>
        /// Gets or sets the top margin.  Setting to a negative value throws an ArgumentException.
        /// </summary>
		/// <exception cref="ArgumentException">Value is negative</exception>
        public int Top
        {
            get
            {
                return this.top;
            }
            set
            {
                if ( value < 0 )
                    throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_19") );

                this.top = value;
            }
        }

        /// <summary>
        /// Gets or sets the bottom margin.  Setting to a negative value throws an ArgumentException.
        /// </summary>
		/// <exception cref="ArgumentException">Value is negative</exception>
        public int Bottom
        {
            get
            {
                return this.bottom;
            }
            set
            {
                if ( value < 0 )
                    throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_19") );

                this.bottom = value;
            }
        }

        /// <summary>
        /// Inflates the margins by the border widths of the specified <see cref="UIElementBorderWidths"/>.
        /// </summary>
        /// <param name="borders">The borders to inflate the margins with.</param>
        /// <param name="sides">The sides to use from the borders.</param>
        /// <remarks>
        /// This method allows the margins to be inflated by the borderwidth of elements that implement IUIElementBorderStyle.
        /// </remarks>
        public void Inflate( UIElementBorderWidths borders, Border3DSide sides )
        {
            // Only the sides flagged in the mask are changed; Border3DSide.All changes all four.
            if ( ( sides & Border3DSide.Left ) == Border3DSide.Left )
                this.left += borders.Left;

            if ( ( sides & Border3DSide.Top ) == Border3DSide.Top )
                this.top += borders.Top;

            if ( ( sides & Border3DSide.Right ) == Border3DSide.Right )
                this.right += borders.Right;

            if ( ( sides & Border3DSide.Bottom ) == Border3DSide.Bottom )
                this.bottom += borders.Bottom;

            // A negative border width could push a field below zero, so the result is clamped
            // again.
            this.EnforceMinimumValues();
        }

        /// <summary>
        /// Deflates the margins by the border widths of the specified <see cref="UIElementBorderWidths"/>.
        /// </summary>
        /// <param name="borders">The borders to deflate the margins with.</param>
        /// <param name="sides">The sides to use from the borders.</param>
        /// <remarks>
        /// This method allows the margins to be deflated by the borderwidth of elements that implement IUIElementBorderStyle.
        /// </remarks>
        public void Deflate( UIElementBorderWidths borders, Border3DSide sides )
        {
            // Deflating past zero clamps instead of throwing, e.g. left 2 minus border 5 gives 0.
            if ( ( sides & Border3DSide.Left ) == Border3DSide.Left )
                this.left -= borders.Left;

            if ( ( sides & Border3DSide.Top ) == Border3DSide.Top )
                this.top -= borders.Top;

            if ( ( sides & Border3DSide.Right ) == Border3DSide.Right )
                this.right -= borders.Right;

            if ( ( sides & Border3DSide.Bottom ) == Border3DSide.Bottom )
                this.bottom -= borders.Bottom;

            this.EnforceMinimumValues();
        }

        /// <summary>
        /// Clamps to zero without throwing, unlike the setters, so Inflate and Deflate never fail
        /// on negative results.
        /// </summary>
        private void EnforceMinimumValues()
        {
            if ( this.left < 0 )
                this.left = 0;
            if ( this.top < 0 )
                this.top = 0;
            if ( this.right < 0 )
                this.right = 0;
            if ( this.bottom < 0 )
                this.bottom = 0;
        }
    }
}
