/*
 * Text atom holding a single character plus the style and hyperlink passed to the Atom base. The
 * character is fixed at construction, and the atom reports AtomType.Char.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class Char : Atom
    {
        private char _value;

        public Char(char value, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _value = value;
        }

        public override AtomType Type
        {
            get { return AtomType.Char; }
        }
        public char Value
        {
            get { return _value; }
        }
    }
}
