/*
 * Settings for numbering text lines: a style that can never be null, the first number, which
 * defaults to 1, and X and Y offsets, which default to 0.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
    public class TextLineNumbering
    {
        private Style _style;
        private int _first;
        private float _offsetX;
        private float _offsetY;

        public TextLineNumbering()
        {
            // Starts from the shared Text.DefaultStyle instance. Since the setter below rejects
            // null, Style always holds an object.
            _style = Text.DefaultStyle;
            _first = 1;
        }

        /// <summary>
        /// No range is enforced, so zero or a negative first number is accepted as given.
        /// </summary>
        public int First
        {
            get { return _first; }
            set { _first = value; }
        }
        public float OffsetX
        {
            get { return _offsetX; }
            set { _offsetX = value; }
        }
        public float OffsetY
        {
            get { return _offsetY; }
            set { _offsetY = value; }
        }
        public Style Style
        {
            get { return _style; }
            set
            {
                // Throws without a parameter name, unlike the Hyperlink constructor, which names
                // its argument.
                if (value == null)
                    throw new ArgumentNullException();
                _style = value;
            }
        }
    }
}
