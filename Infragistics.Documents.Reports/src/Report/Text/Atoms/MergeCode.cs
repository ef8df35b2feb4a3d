/*
 * Atom that carries only a merge-code name with its style and hyperlink. The name is fixed at
 * construction, and the atom reports AtomType.MergeCode.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class MergeCode : Atom
    {
        private string _name;

        public MergeCode(string name, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _name = name;
        }

        public override AtomType Type
        {
            get { return AtomType.MergeCode; }
        }
        public string Name
        {
            get { return _name; }
        }
    }
}
