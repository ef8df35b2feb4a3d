/*
 * An ordered bookmark list whose order sets the sibling and First/Last links.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	internal class BookmarkCollection : List<Bookmark>
	{
		#region Constructor

		public BookmarkCollection():
			base()
		{
		}
		
		#endregion
	}
}
