/*
 * Acts as the root element of the navigator list and lays out its columns side by side. Each
 * layout pass rebuilds the column elements from the metrics' constrained column count. The first,
 * last and adjacent-column lookups, together with the visible-index mapping, let a selected item
 * move to the item in the same slot of the neighbouring column.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorListUIElement : ControlUIElementBase
	{
		//
		// constructors
		//

        public NavigatorListUIElement(NavigatorList navigatorList, IUltraControl ultraControl)
			: base(navigatorList, ultraControl)
		{
		}

		#region Base Class Overrides

		// Handle appearance
		// 
        protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            this.NavigatorList.ResolveAppearance(ref appearanceData, ref requestedProps);
			base.InitAppearance(ref appearanceData, ref requestedProps);
       }

		// This is where we add our children elements
		// 
        protected override void PositionChildElements()
        {
			// Columns are recreated on every pass, so column elements are never reused.
			this.ChildElements.Clear();

			// Initialize and position the columns
			// based on the rect and the current number of columns
			// Add each new columns child element to this element's collection
			// 
			Point columnLocation = new Point(this.NavigatorList.Metrics.OuterColumnPadding);
			Size columnSize = this.NavigatorList.Metrics.ColumnSize;
			int xInc = this.NavigatorList.Metrics.PaddedColumnWidth;

			NavigatorListColumnUIElement column ;

			// The constrained count caps the columns at MaxColumnsResolved.
			for (int i = 0, numColumns = this.NavigatorList.Metrics.GetNumColumns(true); i < numColumns; i++)
			{
				column = new NavigatorListColumnUIElement(this, i);

				column.Rect = new Rectangle(columnLocation, columnSize);

				columnLocation.Offset(xInc, 0);
	
				this.ChildElements.Add(column);
			}
		}
		#endregion Base Class Overrides	

		#region Properties


        internal int ColumnCount
        {
            get
            {
                this.VerifyChildElements();

                int count = 0;
                for (int i = 0; i < this.ChildElements.Count; i++)
                {
                    if (this.ChildElements[i] is NavigatorListColumnUIElement)
                        count++;
                }
                return count;
            }
        }

        internal NavigatorListColumnUIElement FirstColumn
		{
			get
			{
				// The first column is the lowest-positioned column child, or null when there are
				// none.
				this.VerifyChildElements();

				for (int i = 0; i < this.ChildElements.Count; i++)
				{
					if (this.ChildElements[i] is NavigatorListColumnUIElement)
						return this.ChildElements[i] as NavigatorListColumnUIElement;
				}
				return null;
			}
		}

		internal NavigatorListColumnUIElement LastColumn
		{
			get
			{
				// The search runs backwards from the end of the children, so the last column child
				// is returned, or null.
				this.VerifyChildElements();

				for (int i = this.ChildElements.Count -1; -1 < i ; i--)
				{
					if (this.ChildElements[i] is NavigatorListColumnUIElement)
						return this.ChildElements[i] as NavigatorListColumnUIElement;
				}
				return null;
			}
		}

		#endregion Properties

        #region Methods


        internal int GetIndexOfItemAtEquivalentIndex(int selectedItemIndex, Boolean nextColumn)
        {
            NavigatorListColumnUIElement column;
            // Finds the column holding the selected item and that item's slot within the column.
            int selectedVisibleIndex = this.GetVisibleIndexFromListIndex(selectedItemIndex, out column);

            if (null == column)
                return -1;


            // Returns -1 when no column holds the item or there is no neighbour in the requested
            // direction. Otherwise it returns the item at the same slot in the neighbour.
            NavigatorListColumnUIElement adjacentColumn = this.FindAdjacentColumn(column, nextColumn);

            if (null != adjacentColumn)
                return adjacentColumn.GetIndexOfItemAtVisibleIndex(selectedVisibleIndex);
            else
                return -1;
        }

		internal int GetVisibleIndexFromListIndex(int listIndex)
		{
            NavigatorListColumnUIElement column;
			return this.GetVisibleIndexFromListIndex(listIndex, out column);
		}

		private int GetVisibleIndexFromListIndex(int listIndex, out NavigatorListColumnUIElement columnElem)
		{
			this.VerifyChildElements();

			for (int i = 0; i < this.ChildElements.Count; i++)
			{
				columnElem = this.ChildElements[i] as NavigatorListColumnUIElement;
				// Columns are checked in order, and the first one whose ContainsItem accepts the
				// index wins. Because the first and last columns also accept out-of-view indexes,
				// scrolled-off items map to them.
				if (null != columnElem && columnElem.ContainsItem(listIndex))
					return columnElem.GetVisibleIndexFromListIndex(listIndex);
			}

			columnElem = null;
			return -1;
		}

        private NavigatorListColumnUIElement FindAdjacentColumn(NavigatorListColumnUIElement columnElem, Boolean nextColumn)
        {

            // Returns null when the given column is the first, for a backward search, or the last,
            // for a forward search.
            NavigatorListColumnUIElement adjacentColumn = null;

            int i = this.ChildElements.IndexOf(columnElem);

            if (nextColumn)
            {
                for (i = i + 1; i < this.ChildElements.Count; i++)
                {
                    adjacentColumn = this.ChildElements[i] as NavigatorListColumnUIElement;
                    if (null != adjacentColumn)
                        break;
                }
            }
            else
            {
                for (i = i - 1; -1 < i; i--)
                {
                    adjacentColumn = this.ChildElements[i] as NavigatorListColumnUIElement;

                    if (null != adjacentColumn)
                        break;
                }
            }

            return adjacentColumn;
        }

        #endregion Methods

        /// <summary>
        /// Gets the <see cref="UIRole"/> of this ui-element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraDockManager dockingManager = this.NavigatorList.NavigatorForm.DockManager;

                if (dockingManager == null)
                    return null;

                // Returns null when the navigator form has no dock manager. Otherwise the role
                // comes from the dock manager's styling for the item area.
                return StyleUtils.GetRole(dockingManager, StyleUtils.Role.NavigatorItemArea);
            }
        }
    
		private NavigatorList NavigatorList
		{
			get
			{
				return this.Control as NavigatorList;
			}
		}

	}
}
