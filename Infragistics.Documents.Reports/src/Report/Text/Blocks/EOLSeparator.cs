/*
 * Separator unit for an end of line. Its UnitType comes from Separator, while ISeparator.Type
 * gives SeparatorType.EOL.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class EOLSeparator : Separator, ISeparator
    {
        public EOLSeparator(Style style, Hyperlink hyperlink) : base(style, hyperlink)
        {
        }

        SeparatorType ISeparator.Type
        {
            get { return SeparatorType.EOL; }
        }
    }
}
