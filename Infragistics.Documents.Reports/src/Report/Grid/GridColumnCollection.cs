using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Grid
{
	internal class GridColumnCollection : List<GridColumn>
	{
	}
}
