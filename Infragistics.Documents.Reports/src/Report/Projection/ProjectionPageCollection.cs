/*
 * Stores projection pages and exposes them through IProjectionPageCollection. Both of its
 * enumerators are PageEnumerator instances, which walk the list by index. That enumerator re-reads
 * Count on every step and has no modification check, so pages added during enumeration are still
 * visited.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report.Projection
{
	#region ProjectionPageCollection Class

	internal class ProjectionPageCollection: List<ProjectionPage>, IProjectionPageCollection
	{
		#region IProjectionPageCollection members

		#region Methods

		#region Interface Methods

		IEnumerator<IProjectionPage> IEnumerable<IProjectionPage>.GetEnumerator ()
		{
			return new PageEnumerator ( this );
		}

		/// <summary>
		/// Hides List.GetEnumerator. A foreach over a variable typed as ProjectionPageCollection
		/// therefore uses PageEnumerator with object items, while a variable typed as
		/// List&lt;ProjectionPage&gt; still uses the list's own enumerator.
		/// </summary>
		public new IEnumerator GetEnumerator ()
		{
			return new PageEnumerator ( this );
		}

		#endregion // Interface Methods

		#endregion // Methods

		#region Properties

		#region Indexers

		#region IProjectionPageCollection Members

		IProjectionPage IProjectionPageCollection.this[int index]
		{
			get
			{
				return this[index];
			}
		}

		#endregion // IProjectionPageCollection Members

		#endregion // Indexers

		#endregion // Properties
		#endregion // IProjectionPageCollection members
	}

	#endregion // ProjectionPageCollection Class

	#region PageEnumerator class

	internal class PageEnumerator : IEnumerator<IProjectionPage>
	{
		#region Fields

		private ProjectionPageCollection _pages;
		private int _index;

		#endregion // Fields

		#region Constructor

		public PageEnumerator ( ProjectionPageCollection pages )
		{
			_pages = pages;
			// Starts before the first item, because MoveNext increments before checking. Reading
			// Current before the first MoveNext indexes -1 and makes the list throw.
			_index = -1;
		}

		#endregion // Constructor

		#region Properties

		#region Overriden Public

		IProjectionPage IEnumerator<IProjectionPage>.Current
		{
			get
			{
				return _pages[_index];
			}
		}

		public object Current
		{
			get 
			{
				return _pages[_index];
			}
		}

		#endregion // Overriden Public

		#endregion // Properties

		#region Methods

		#region Overriden Public

		public void Dispose ()
		{
			// Drops the list reference; the enumerator cannot be used after disposal.
			_pages = null;
		}

		public bool MoveNext ()
		{
			_index++;

			if(_index < _pages.Count)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void Reset ()
		{
			_index = -1;
		}

		#endregion // Overriden Public

		#endregion // Methods
	}

	#endregion // PageEnumerator class
}
