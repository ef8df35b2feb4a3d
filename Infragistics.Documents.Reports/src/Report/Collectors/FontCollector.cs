using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// The fonts the report uses more than once, numbered.
	/// </summary>
	internal class FontCollector : SharedCollector<Font>
	{
		public Dictionary<Font, int> Fonts
		{
			get { return Shared; }
		}
	}
}
