using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Grid
{
	internal class GridCellCollection : List<GridCell>
	{
	}
}
