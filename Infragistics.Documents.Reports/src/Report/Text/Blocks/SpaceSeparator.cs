/*
 * Separator unit for a space. It adds nothing beyond its base and reports SeparatorType.Space
 * through the explicit ISeparator.Type property.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class SpaceSeparator : Separator, ISeparator
    {
        public SpaceSeparator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
        }

        SeparatorType ISeparator.Type
        {
            get { return SeparatorType.Space; }
        }
    }
}
