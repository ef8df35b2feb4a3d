using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
    /// <summary>
    /// How a run of text looks: font, brush, variant (sub/superscript, caps), highlight and the
    /// extra spacing added after each character and each word.
    /// </summary>
    public class Style
    {
        /// <summary>
        /// Sub- and superscript and the small letters of small caps are drawn at this part of the
        /// font size.
        /// </summary>
        private const float ReducedScale = 2f / 3f;

        private Font _font;
        private Brush _brush;
        private FontVariant _fontVariant;
        private Brush _highlight;
        private float _charSpacing;
        private float _wordSpacing;

        public Style(Font font, Brush brush)
        {
            if (font == null)
                throw new ArgumentNullException("font");
            if (brush == null)
                throw new ArgumentNullException("brush");

            _font = font;
            _brush = brush;
            _fontVariant = FontVariant.Normal;
        }

        public Font Font
        {
            get { return _font; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _font = value;
            }
        }

        public Brush Brush
        {
            get { return _brush; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _brush = value;
            }
        }

        public FontVariant FontVariant
        {
            get { return _fontVariant; }
            set { _fontVariant = value; }
        }

        public Brush Highlight
        {
            get { return _highlight; }
            set { _highlight = value; }
        }

        public float CharSpacing
        {
            get { return _charSpacing; }
            set { _charSpacing = value; }
        }

        public float WordSpacing
        {
            get { return _wordSpacing; }
            set { _wordSpacing = value; }
        }

        public Style Clone()
        {
            Style style = new Style(_font, _brush);
            style._fontVariant = _fontVariant;
            style._highlight = _highlight;
            style._charSpacing = _charSpacing;
            style._wordSpacing = _wordSpacing;
            return style;
        }

        /// <summary>
        /// The font the text is drawn with: the style's font, reduced for sub-, superscript and
        /// small caps.
        /// </summary>
        internal Font GetFont()
        {
            switch (_fontVariant)
            {
                case FontVariant.Subscript:
                case FontVariant.Superscript:
                case FontVariant.SmallCaps:
                    return _font.Resize(_font.Size * ReducedScale);
                default:
                    return _font;
            }
        }
    }
}
