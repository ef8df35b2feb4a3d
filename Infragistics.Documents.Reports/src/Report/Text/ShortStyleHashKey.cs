using System;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
    /// <summary>
    /// A class for creating a hashtable key out of font and brush.
    /// </summary>
    public class ShortStyleHashKey
    {
        private Font _font;
        private Brush _brush;

        /// <summary>
        /// Gets the brush.
        /// </summary>
        public Brush Brush
        {
            get { return _brush; }
        }

        /// <summary>
        /// Gets the font.
        /// </summary>
        public Font Font
        {
            get { return _font; }
        }

        /// <summary>
        /// Initializes a new instance of the ShortStyleHashKey class with the specified font and brush.
        /// </summary>
        /// <param name="font">A Font object that specifies the font.</param>
        /// <param name="brush">A Brush object that specifies the brush.</param>
        public ShortStyleHashKey(Font font, Brush brush)
        {
            if (font == null)
            {
                throw new ArgumentNullException("font");
            }

            if (brush == null)
            {
                throw new ArgumentNullException("brush");
            }

            _font = font;
            _brush = brush;
        }

        /// <summary>
        /// Determines whether the object is equal to the specified key by implementing the Object.Equals() method.
        /// </summary>
        /// <param name="key">A System.Object that specifies the key.</param>
        /// <returns>true if key is equal to this object; otherwise, false.</returns>
        /// <remarks>
        /// This method returns true if this and key are references to the same object, and false if key is null. 
        /// When key is not null, this method returns true if this and key are instances of the matching types and 
        /// the properties of both objects are equal; otherwise, false.
        /// </remarks>
        public override bool Equals(object key)
        {
            if (key == null)
            {
                return false;
            }

            if (key == this)
            {
                return true;
            }

            if (key is ShortStyleHashKey)
            {
                ShortStyleHashKey shsc = (ShortStyleHashKey)key;
                // Compares font and brush by reference, because == is not overloaded on these
                // types here. Two equal-looking but distinct fonts give different keys.
                if (_font == shsc.Font && _brush == shsc.Brush)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Generates an user-defined hash code.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // XOR is symmetric, but the fields have distinct types, so swapped pairs cannot occur.
            return _font.GetHashCode() ^ _brush.GetHashCode();
        }
    }
}
