using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// The brushes the report uses more than once, numbered.
	/// </summary>
	internal class BrushCollector : SharedCollector<Graphics.Brush>
	{
		public Dictionary<Graphics.Brush, int> Brushes
		{
			get { return Shared; }
		}
	}
}
