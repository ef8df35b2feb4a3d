/*
 * Holds per-level bookmark settings: a BookmarkLevel carries one Opened flag, and
 * BookmarkLevelCollection is a plain list of them that Bookmarks.AddLevel fills in call order.
 */
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;


namespace Infragistics.Documents.Reports.Report.Bookmarks
{
	#region BookmarkLevel

	internal class BookmarkLevel : IBookmarkLevel
	{
		#region Fields

		private bool _opened;

		#endregion  //Fields


		#region Contributors: Constructors

		/// <summary>
		/// Leaves Opened at false, the bool default.
		/// </summary>
		public BookmarkLevel ()
		{
		}

		public BookmarkLevel (bool opened)
		{
			this._opened = opened;
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		public bool Opened
		{
			get
			{
				return this._opened;
			}
			set
			{
				this._opened = value;
			}
		}

		#endregion  //Contributors: Properties
	}

	#endregion  //BookmarkLevel


	#region BookmarkLevelCollection

	/// <summary>
	/// Adds nothing to List and serves only as a named type.
	/// </summary>
	internal class BookmarkLevelCollection : System.Collections.Generic.List<BookmarkLevel>
	{
		#region Contributors: Constructors

		public BookmarkLevelCollection ()
		{
		}

		#endregion  //Contributors: Constructors
	}

	#endregion  //BookmarkLevelCollection
}
