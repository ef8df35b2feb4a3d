using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	internal class XpsPageCollection : List<XpsPage>
	{
	}
}
