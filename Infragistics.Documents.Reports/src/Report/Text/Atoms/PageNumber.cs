/*
 * Atom holding a PageNumberFormat rather than a number, along with its style and hyperlink. The
 * format is fixed at construction, and the atom reports AtomType.PageNumber.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class PageNumber : Atom
    {
        private PageNumberFormat _format;

        public PageNumber(PageNumberFormat format, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _format = format;
        }

        public override AtomType Type
        {
            get { return AtomType.PageNumber; }
        }
        public PageNumberFormat Format
        {
            get { return _format; }
        }
    }
}
