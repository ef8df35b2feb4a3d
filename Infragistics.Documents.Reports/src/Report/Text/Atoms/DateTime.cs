/*
 * Atom that stores a format string rather than a date value, together with its style and
 * hyperlink. The format is fixed at construction, and the atom reports AtomType.DateTime.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class DateTime : Atom
    {
        private string _format;

        public DateTime(string format, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _format = format;
        }

        public override AtomType Type
        {
            get { return AtomType.DateTime; }
        }
        public string Format
        {
            get { return _format; }
        }
    }
}
