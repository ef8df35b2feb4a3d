using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Flow
{
	internal class FlowColumnCollection : List<FlowColumn>
	{
	}
}
