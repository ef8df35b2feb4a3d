/*
 * Plain generic list of Unit items; it adds no members.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal class UnitCollection : List<Unit>
    {
    }
}
