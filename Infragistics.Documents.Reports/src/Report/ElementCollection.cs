using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report
{
	internal class ElementCollection : List<Element>
	{
	}
}
