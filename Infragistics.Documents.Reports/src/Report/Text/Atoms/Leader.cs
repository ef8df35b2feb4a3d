/*
 * Atom holding a LeaderFormat with its style and hyperlink. The format is fixed at construction,
 * and the atom reports AtomType.Leader.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class Leader : Atom
    {
        private LeaderFormat _format;

        public Leader(LeaderFormat format, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _format = format;
        }

        public override AtomType Type
        {
            get { return AtomType.Leader; }
        }

        public LeaderFormat Format
        {
            get { return _format; }
        }
    }
}
