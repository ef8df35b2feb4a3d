using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Section
{
	internal class SectionFooterCollection : List<SectionFooter>
	{
	}
}
