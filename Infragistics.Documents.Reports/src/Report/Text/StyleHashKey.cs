/*
 * Hash key built from the settings that describe a text style: font, font variant, brush,
 * highlight, and character and word spacing. Equals and GetHashCode let two keys with the same
 * settings match in a hash table. All values are fixed at construction.
 */
using System;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
    public class StyleHashKey
    {
        private Font _font;
        private FontVariant _fontVariant;
        private Brush _brush;
        private Brush _highlight;
        private float _charSpacing;
        private float _wordSpacing;

        public StyleHashKey(Font font, FontVariant fontVariant, Brush brush, Brush highlight, float charSpacing, float wordSpacing)
        {
            // Font and brush are required because GetHashCode calls methods on them without null
            // checks. Highlight may be null and is handled separately there.
            if (font == null)
                throw new ArgumentNullException("font");
            if (brush == null)
                throw new ArgumentNullException("brush");

            _font = font;
            _fontVariant = fontVariant;
            _brush = brush;
            _highlight = highlight;
            _charSpacing = charSpacing;
            _wordSpacing = wordSpacing;
        }

        public Brush Brush
        {
            get { return _brush; }
        }

        public float CharSpacing
        {
            get { return _charSpacing; }
        }

        public Font Font
        {
            get { return _font; }
        }

        public FontVariant FontVariant
        {
            get { return _fontVariant; }
        }

        public Brush Highlight
        {
            get { return _highlight; }
        }

        public float WordSpacing
        {
            get { return _wordSpacing; }
        }

        /// <summary>
        /// Returns true for the same instance, or for another StyleHashKey whose six values all
        /// match. Null and any other type return false.
        /// </summary>
        public override bool Equals(object key)
        {
            if (key == null)
                return false;
            if (key == this)
                return true;
            if (key is StyleHashKey)
            {
                StyleHashKey styleHashKey = (StyleHashKey) key;
                // Font, brush and highlight are compared with the == operator. Spacing uses float
                // ==, so 1.0 and 1.0001 count as different keys.
                if (_font == styleHashKey.Font &&
                    _fontVariant == styleHashKey.FontVariant &&
                    _brush == styleHashKey.Brush &&
                    _highlight == styleHashKey.Highlight &&
                    _charSpacing == styleHashKey.CharSpacing &&
                    _wordSpacing == styleHashKey.WordSpacing)
                    return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null highlight is left out of the XOR. Keys that are equal by Equals have equal
            // highlights, so both take the same branch and produce the same hash.
            if (_highlight != null)
            {
                return 
                    _font.GetHashCode() ^
                    _fontVariant.GetHashCode() ^
                    _brush.GetHashCode() ^
                    _highlight.GetHashCode() ^
                    _charSpacing.GetHashCode() ^
                    _wordSpacing.GetHashCode();
            }
            else
            {
                return 
                    _font.GetHashCode() ^
                    _fontVariant.GetHashCode() ^
                    _brush.GetHashCode() ^
                    _charSpacing.GetHashCode() ^
                    _wordSpacing.GetHashCode();
            }
        }
    }
}
