/*
 * Computes sizes, spacing and scroll-button needs for the navigator list from its item count,
 * first visible index and per-column and column limits. Item height is derived from the resolved
 * font of item 0 and cached until DirtyItemSizeCache is called. The column and list elements read
 * these values to place columns, items and scroll buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorListMetrics
	{
		//
		// members
		//

        private readonly NavigatorList navigatorList;
		
		private int horizontalItemPadding = 4;
		private int innerItemPadding = 4;
		private int interColumnSpacing = 8;
		private int interItemSpacing = 2;
		private bool isItemSizeDirty = true;
		/// <summary>
		/// Only the width of this default is kept. The height is recomputed from the item font when
		/// the cache is dirty.
		/// </summary>
		private Size itemSize = new Size(161, 20);
		private Size outerColumnPadding = new Size(2, 2);
		private int verticalItemPadding = 2;
		
		public NavigatorListMetrics(NavigatorList navigatorList)
		{
			this.navigatorList = navigatorList;
		}

		internal Size ColumnSize
		{
			get
			{
				// With item height 20, spacing 2 and 5 items, the height is 22 * 5 - 2 = 108, plus
				// 2 * 2 padding gives 112. The trailing spacing after the last item is not
				// counted.
				int listElemHeight =
					this.PaddedItemHeight * this.NumItemsInFirstColumn - this.InterItemSpacing;

				int totalHeight = this.VerticalItemPadding * 2 + listElemHeight;

				return new Size(this.PreferredColumnWidth, totalHeight);
			}
		}

		internal int HorizontalItemPadding
		{
			get { return this.horizontalItemPadding; }
		}

		internal int InterColumnSpacing
		{
			get { return this.interColumnSpacing; }
		}


		internal int InterItemSpacing
		{
			get { return this.interItemSpacing; }
		}

		internal Size ItemSize
		{
			get
			{
				// The height is recalculated only while dirty and while the list has items. With
				// no items, the previous size is returned and the cache stays dirty.
				if (this.isItemSizeDirty && this.navigatorList.ItemCount > 0)
				{
					// Force itemSize calculation by asking for first item's resolved appearance
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.FontData;
					this.navigatorList.ResolveItemAppearance(ref appData, ref flags, 0);
					Font appearanceFont = appData.CreateFont(this.navigatorList.Font);
					// A font created from the appearance is disposed after use. When none is
					// created, the control's font is used and left alone.
					bool fontNeedsDisposing = appearanceFont != null;
					if (!fontNeedsDisposing)
						appearanceFont = this.navigatorList.Font;
					// For example, a 13-pixel font gives 13 + 4 * 2 = 21.
					int itemHeight = appearanceFont.Height + this.innerItemPadding * 2;
					this.itemSize = new Size(this.itemSize.Width, itemHeight);

					if (fontNeedsDisposing)
						appearanceFont.Dispose();

					this.isItemSizeDirty = false;
				}

				return this.itemSize;
			}
		}

		internal int MaxVisibleItems
		{
			get
			{
				// returns the maximum number of items
				// that can be visible across all columns
				// not including any scroll buttons
				//
				return 
					this.navigatorList.MaxColumnsResolved *
					this.navigatorList.MaxItemsPerColumnResolved;
			}
		}

        internal int MaxVisibleItemsResolved
		{
			get
			{
				int result = this.MaxVisibleItems;

				// Each required scroll button takes one item slot. For example, 10 slots with both
				// buttons leave 8 items.
				if (this.ScrollButtonUpRequired)
					result --;

				if(this.ScrollButtonDownRequired)
					result --;

				return result;
			}
		}

		internal int NumItemsInFirstColumn
		{
			get
			{
				// This is the per-column maximum, capped by the item count. It is zero for an
				// empty list.
				if (this.navigatorList.ItemCount >= this.navigatorList.MaxItemsPerColumnResolved)
					return this.navigatorList.MaxItemsPerColumnResolved;
				else
					return this.navigatorList.ItemCount;
			}
		}


		internal Size OuterColumnPadding
		{
			get
			{
				return this.outerColumnPadding;
			}
		}

		internal int PaddedColumnWidth
		{
			get
			{
				return this.ColumnSize.Width + this.InterColumnSpacing;
			}
		}
		
		internal int PaddedItemHeight
		{
			get
			{
				return this.ItemSize.Height + this.InterItemSpacing;
			}
		}

		internal int PreferredColumnWidth
		{
			get
			{
                return 170;
			}
		}

        internal bool ScrollButtonDownRequired
        {
            get
            {
                if (false == this.ScrollButtonsRequired)
                    return false;

                // For example, with 10 slots, an up button leaves 9, and with 20 items the down
                // button is needed while FirstVisibleItemIndex is below 11.
                int maxVisibleItems = this.MaxVisibleItems;
                
				if (this.ScrollButtonUpRequired)
                    maxVisibleItems --;

                int lastIndexBeforeScrollButtons =
                    this.navigatorList.ItemCount - maxVisibleItems;

                return this.navigatorList.FirstVisibleItemIndex < lastIndexBeforeScrollButtons;
            }
        }

		internal bool ScrollButtonsRequired
		{
			get 
			{
				// returns whether scroll buttons are required 
				// based on the maximum visibile items per column 
				// of the number of columns
				//
				return this.navigatorList.ItemCount > this.MaxVisibleItems ||
					(0 < this.navigatorList.FirstVisibleItemIndex);
			}
		}

		internal bool ScrollButtonUpRequired
		{
			get
			{
				// if the first visible item index is greater 
				// than zero the scroll up button is required
				return this.navigatorList.FirstVisibleItemIndex > 0;
			}
		}

		internal int VerticalItemPadding
		{
			get { return this.verticalItemPadding; }
		}

		//
		// methods
		//

		internal void DirtyItemSizeCache()
		{
			// Marks the item height for recalculation on the next ItemSize read.
			this.isItemSizeDirty = true;
		}

        public int GetNumColumns( Boolean constrained )
        {
	        // Returns 0 when the list is gone, the per-column limit is below 1, or there are no
	        // items.
	        if ( null == this.navigatorList || this.navigatorList.IsDisposed)
		        return 0;

	        int maxItemsPerColumn = this.navigatorList.MaxItemsPerColumnResolved;
	        int itemCount = this.navigatorList.ItemCount;

	        if ( maxItemsPerColumn < 1 || itemCount == 0 )
		        return 0;

	        // For example, 11 items at 5 per column gives 2 full columns plus 1 for the remainder,
	        // so 3 are wanted.
	        int num = itemCount / maxItemsPerColumn;
	        int remainder = itemCount % maxItemsPerColumn;

	        // Add an additional column if the remainder is greater than zero.
	        //
	        int numColumnsWanted = num + (remainder > 0 ? 1 : 0);
			
	        // The constrained count caps at MaxColumnsResolved. The unconstrained count caps at
	        // MaxColumns.
	        return constrained
		        ? Math.Min( numColumnsWanted, this.navigatorList.MaxColumnsResolved )
		        : Math.Min( numColumnsWanted, this.navigatorList.MaxColumns );
        }
	}
}
