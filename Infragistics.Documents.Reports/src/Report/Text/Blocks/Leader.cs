/*
 * Unit for a leader. It keeps its fill character, a per-character width, and an optional fixed
 * width that Reset copies back into the unit's width.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class Leader : Unit
    {
        private char _ch;
        private float _cw;
        private float _fixedWidth;

        public Leader(Style style, Hyperlink hyperlink, char ch, float cw)
            : base(style, hyperlink)
        {
            _ch = ch;
            _cw = cw;
        }

        /// <summary>
        /// Restores the inherited width to FixedWidth. That value stays 0 until it is set, so a
        /// reset leader has no width unless a fixed width was given.
        /// </summary>
        public override void Reset()
        {
            _width = _fixedWidth;
        }

        public override UnitType Type
        {
            get { return UnitType.Leader; }
        }

        public char Char
        {
            get { return _ch; }
        }

        public float CharWidth
        {
            get { return _cw; }
        }

        /// <summary>
        /// Reset reads this value, so set it before Reset for it to take effect.
        /// </summary>
        public float FixedWidth
        {
            get { return _fixedWidth; }
            set { _fixedWidth = value; }
        }
    }
}
