/*
 * Plain ordered list of quick-list items; the position in the list is used as each item's index.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.QuickList
{
	#region QuickListItemCollection

	internal class QuickListItemCollection : List<QuickListItem>
	{
		#region Constructor

		public QuickListItemCollection()
			: base()
		{
		}

		#endregion // Constructor
	}

	#endregion // QuickListItemCollection
}
