/*
 * Abstract base that makes separator units report UnitType.Separator. Subclasses give their
 * specific kind through ISeparator.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal abstract class Separator : Unit
    {
        public Separator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
        }

        public override UnitType Type
        {
            get { return UnitType.Separator; }
        }
    }
}
