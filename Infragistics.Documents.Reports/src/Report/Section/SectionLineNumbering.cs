using System;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// Line numbers for the text of a section: the first number, whether it goes on from the
    /// section before, the offset from the text and the style.
    /// </summary>
    public class SectionLineNumbering
    {
        private Style _style;
        private int _first;
        private bool _continue;
        private float _offsetX;
        private float _offsetY;

        public SectionLineNumbering()
        {
            _style = Infragistics.Documents.Reports.Report.Text.Text.DefaultStyle;
            _first = 1;
        }

        public int First
        {
            get { return _first; }
            set { _first = value; }
        }

        /// <summary>
        /// Numbering goes on from the last line number of the section before.
        /// </summary>
        public bool Continue
        {
            get { return _continue; }
            set { _continue = value; }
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
                if (value == null)
                    throw new ArgumentNullException();
                _style = value;
            }
        }
    }
}
