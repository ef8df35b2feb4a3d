using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A collection of tabs
	/// </summary>
	public class TabsCollection : ArrayList
	{
		/// <summary>
		/// Every change made through this collection notifies this manager, so it must not be null.
		/// </summary>
		private TabManagerBase tabManager;

		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="TabsCollection"/>
        /// </summary>
        /// <param name="tabManager">Parent <see cref="TabManagerBase"/></param>
		internal TabsCollection(TabManagerBase tabManager)
        {
            // save a reference to the parent tab manager
            this.tabManager = tabManager;
        }
		#endregion

		#region TabManager

		/// <summary>
		/// Returns the owning tab manager
		/// </summary>
		internal TabManagerBase TabManager { get { return this.tabManager; } }
		#endregion

		#region SortTabs

		/// <summary>
		/// Sorts the tabs to reflect the desired order.
		/// </summary>
		internal void SortTabs( IComparer comparer )
		{
			// Sorting does not call Dirty, so callers must refresh the tab manager themselves
			// after it.
			this.Sort( comparer );
		}
		#endregion SortTabs

		#region Add

		/// <summary>
		/// Adds a tab to the end of the tabs collection
		/// </summary>
		/// <param name="value">The tab to add</param>
		public override int Add(object value)
		{
			// The finally block dirties the manager even when the add throws.
			try
			{
				return base.Add (value);
			}
			finally
			{
				// The same three Dirty flags are used after every change in this class.
				this.TabManager.Dirty( true, true, false );
			}
		}
		#endregion Add

		#region AddRange
		/// <summary>
		/// Adds the elements of a collection to the end of the tabs collection
		/// </summary>
		/// <param name="c">A collection</param>
		public override void AddRange(ICollection c)
		{
			// Unlike Add, Dirty is skipped here if the base call throws.
			base.AddRange( c );

			this.TabManager.Dirty( true, true, false );
		}
		#endregion AddRange

		#region Clear

		/// <summary>
		/// Removes all tabs from the collection
		/// </summary>
		public override void Clear()
		{
			// Clearing an already empty list still dirties the manager.
			base.Clear();

			this.TabManager.Dirty( true, true, false );
		}
		#endregion Clear

		#region Remove

		/// <summary>
		/// Dirty runs even when the object was not in the list, since the base Remove does nothing
		/// in that case.
		/// </summary>
		public override void Remove(object obj)
		{
			base.Remove( obj );

			this.TabManager.Dirty( true, true, false );
		}
		#endregion Remove

		#region RemoveAt

		/// <summary>
		/// An index out of range throws before Dirty is called.
		/// </summary>
		public override void RemoveAt(int index)
		{
			base.RemoveAt( index );

			this.TabManager.Dirty( true, true, false );
		}
		#endregion RemoveAt

		#region RemoveRange
		/// <summary>
		/// Removes the specified number of elemeents from the collection.
		/// </summary>
		/// <param name="index">Starting index</param>
		/// <param name="count">Number of tabs to remove</param>
		public override void RemoveRange(int index, int count)
		{
			// A count of zero still dirties the manager.
			base.RemoveRange (index, count);

			this.TabManager.Dirty( true, true, false );
		}
		#endregion RemoveRange

		#region Insert

		/// <summary>
		/// Adds an element at a specified location
		/// </summary>
		/// <param name="index">The position to insert at</param>
		/// <param name="value">The tab to insert</param>
		public override void Insert(int index, object value)
		{
			// Dirty runs only after a successful insert.
			base.Insert (index, value);

			this.TabManager.Dirty( true, true, false );
		}
		#endregion Insert
		
		#region InsertRange

		/// <summary>
		/// Adds a collection at a specified location
		/// </summary>
		/// <param name="index">The position to insert at</param>
		/// <param name="c">The tabs to insert</param>
		public override void InsertRange(int index, ICollection c)
		{
			// The owner refreshes once for the whole range, not once per tab.
			base.InsertRange (index, c);

			this.TabManager.Dirty( true, true, false );
		}
		#endregion InsertRange
	}
}
