/*
 * A plain list of list items with no added behavior.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.Report.List
{
	internal class ItemCollection : List<ListItem>
	{
		//
		// Constructor
		//
		public ItemCollection()
		{
		}
	}
}
