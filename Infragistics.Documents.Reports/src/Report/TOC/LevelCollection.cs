/*
 * A plain list of table-of-contents levels, adding no behavior.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.TOC
{
	internal class LevelCollection : List<Level>
	{
		public LevelCollection() :
			base()
		{
		}
	}
}
