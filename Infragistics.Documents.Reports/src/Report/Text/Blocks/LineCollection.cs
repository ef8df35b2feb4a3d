/*
 * Plain generic list of Line blocks; it adds no members.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal class LineCollection : List<Line>
    {
    }
}
