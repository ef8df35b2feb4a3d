using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Section
{
	internal class DecorationCollection : List<Decoration>
	{
	}
}
