using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Section
{
	internal class SectionHeaderCollection : List<SectionHeader>
	{
	}
}
