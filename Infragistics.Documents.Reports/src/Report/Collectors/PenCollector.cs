using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// The pens the report uses more than once, numbered.
	/// </summary>
	internal class PenCollector : SharedCollector<Pen>
	{
		public Dictionary<Pen, int> Pens
		{
			get { return Shared; }
		}
	}
}
