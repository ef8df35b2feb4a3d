/*
 * Lays out one column of the navigator list and its item and scroll button elements.
 * PositionChildElements takes a run of list items, starting at FirstItemIndex, and stacks one item
 * element per slot down the column. It puts an up button before the first visible item and a down
 * button after the last visible item. Each column's first index comes from its position, the
 * list's first visible item and the per-column limit. ContainsItem and the visible-index helpers
 * use that same range, so the parent list element can map keyboard moves between columns.
 */
using System;
using System.Drawing;
using System.Collections;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorListColumnUIElement : UIElement
	{
		// members
		//
		private readonly int index;

		//
		// constructors
		//
		
		public NavigatorListColumnUIElement(NavigatorListUIElement parent, int index) : base(parent)
		{
			this.index = index;
		}
		
		protected override void InitAppearance (ref Infragistics.Win.AppearanceData appearanceData, 
			ref AppearancePropFlags requestedProps)
		{
			appearanceData.BackColor = Color.Transparent;
			// The column fills with transparent back color and drops the back color, disabled back
			// color and image flags, so those are not resolved further and the list's own
			// background shows through.
			requestedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.Image | AppearancePropFlags.BackColorDisabled);
			
			base.InitAppearance (ref appearanceData, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			// The current children are kept here so InitializeNavigatorListItem can reuse item
			// elements by index. Setting the collection to null makes ChildElements start empty
			// for this layout pass.
			ArrayList oldElements = new ArrayList(this.ChildElements);
			this.childElementsCollection = null;

			Point location = this.FirstItemLocation;
			Size itemSize = this.NavigatorList.Metrics.ItemSize;
			// Each slot, whether item or scroll button, moves the next slot down by the item
			// height plus the inter-item spacing.
			int itemYIncrement = itemSize.Height + this.NavigatorList.Metrics.InterItemSpacing;

			
			int startIndex = this.FirstItemIndex;
			int endIndex = this.NavigatorList.LastVisibleItemIndex;
			int itemsPerColumn = this.NavigatorList.MaxItemsPerColumnResolved;


			bool hasScrollUp = this.HasScrollUpButton;
			// A down button is not placed in a column that holds only one slot, so that slot stays
			// an item.
			bool hasScrollDown = this.HasScrollDownButton && itemsPerColumn > 1;

			// One slot of the column is given to a scroll button, so one fewer item fits.
			if (hasScrollUp || hasScrollDown)
				itemsPerColumn--;

			ValueListItemsCollection items = this.NavigatorList.Items.ValueListItems;

			ArrayList innerItemsCollection = new ArrayList(2); 
			
			// With FirstVisibleItemIndex 3, five per column and an up button, column 0 shows the
			// up button and items 3 to 6, and column 1 starts at 7.
			for (int i = startIndex;
				i < startIndex + itemsPerColumn && i < items.Count;
				i++)
			{
				// The up button goes into the slot just above the first visible item.
				if (hasScrollUp)
				{
					if (i == this.NavigatorList.FirstVisibleItemIndex)
					{
						innerItemsCollection.Add(
							this.NavigatorList.GetCachedScrollButton(this, true) 
							);

					}
				}

				innerItemsCollection.Add(
					InitializeNavigatorListItem(oldElements, i, items[i])
					);

				if (hasScrollDown)
				{
					// The down button goes into the slot just below the last visible item.
					if (i == endIndex)
					{
						innerItemsCollection.Add(
							this.NavigatorList.GetCachedScrollButton(this, false) 
							);
					}
				}
				
				// Up to three elements are queued for one list index: an up button, the item and a
				// down button. Each gets its own slot, and the location advances after each one.
				foreach (UIElement innerElement in innerItemsCollection)
				{
					innerElement.Rect = new Rectangle(location, itemSize);
					
					location.Offset(0, itemYIncrement);
					this.ChildElements.Add(innerElement);
				}

				innerItemsCollection.Clear();
			}
		}

		internal int FirstItemIndex
		{
			get
			{
				int maxItemsPerColumn = this.NavigatorList.MaxItemsPerColumnResolved;
				
				// Without scroll buttons, column n starts at FirstVisibleItemIndex plus n times
				// the per-column maximum.
				int firstIndex = this.NavigatorList.FirstVisibleItemIndex + (maxItemsPerColumn * this.index);
 
				// When an up button takes a slot in column 0, column 0 holds one item fewer, so
				// each later column starts one index earlier.
				if ( 0 < this.index && 1 < maxItemsPerColumn && this.NavigatorList.Metrics.ScrollButtonUpRequired)
					firstIndex--;

				return firstIndex;
			}
		}

		internal bool HasScrollDownButton
		{
			get
			{
				// only the last visible column can have a scroll down button
				if (false == this.IsLastColumn || 
					false == this.NavigatorList.Metrics.ScrollButtonDownRequired)
				{
					return false;
				}

				// A column that holds a single item gets no down button.
				if (1 == this.ItemCount )
				{
					return false;
				}
				
				return true;
			}
		}

		internal bool HasScrollUpButton
		{
			get
			{
				// only the first column can have one so check if we're the 0 index
				// elem also if the entire list is scrolled so the first item is not visible

				if (0 != this.Index ||
					false == this.NavigatorList.Metrics.ScrollButtonUpRequired)
				{
					return false;
				}

				// The up button is kept while it is already a child here, even when only one item
				// remains.
				if (1 == this.ItemCount &&
					null == this.GetDescendant(typeof(NavigatorListScrollButtonUIElement))
					)
				{
					return false;
				}
				
				return true;
			}
		}
        internal int Index
        {
            get { return index; }
		}

		internal int ItemCount
		{
			get
			{
				this.VerifyChildElements();

				int count = 0;
				for (int i = 0; i < this.ChildElements.Count; i++)
				{
					if (this.ChildElements[i] is NavigatorListItemUIElement)
						count++;
				}
				return count;
			}
		}

		internal bool IsFirstColumn 
		{
			get
			{
				return this == this.NavigatorList.UIElement.FirstColumn;
			}
		}

		internal bool IsLastColumn 
		{
			get
			{
				return this == this.NavigatorList.UIElement.LastColumn;
			}
		}

		private int LastItemIndex
		{
			get
			{
				// The last column without a down button runs to the end of the list. Other columns
				// use the full first-column count, less one slot for a scroll button.
				int itemsPerColumn = this.IsLastColumn && false == this.HasScrollDownButton
					? this.NavigatorList.ItemCount - this.FirstItemIndex
					: this.NavigatorList.Metrics.NumItemsInFirstColumn;

				if (this.HasScrollUpButton || this.HasScrollDownButton)
					itemsPerColumn--;

				return this.FirstItemIndex + (itemsPerColumn - 1);
			}
		}

		//
		// methods
		//

		internal bool ContainsItem(int itemIndex)
		{
			// The first column also claims items above its range, which are scrolled out of view,
			// and the last column claims items below its range.
			if (itemIndex < this.FirstItemIndex && this.IsFirstColumn)
				return true;

			if (this.LastItemIndex < itemIndex && this.IsLastColumn)
				return true;

			return this.FirstItemIndex <= itemIndex && (itemIndex <= this.LastItemIndex);
		}

		internal int GetIndexOfItemAtVisibleIndex(int visibleIndex)
		{
			this.VerifyChildElements();

			for (int i = 0; i < this.ChildElements.Count; i++)
			{
				NavigatorListItemUIElement elem =
					this.ChildElements[i] as NavigatorListItemUIElement;

				if (null == elem)
					continue;

				// Besides an exact match, several fallbacks apply. Slot 0 maps to the item at slot
				// 1, since slot 0 may hold an up button. A negative slot maps to slot 0. Slot 1
				// maps to a column's only item.
				bool isMatch =
					elem.VisibleIndex == visibleIndex
					||
					(
						( 0 == visibleIndex && 1 == elem.VisibleIndex )
						||
						( visibleIndex < 0 && 0 == elem.VisibleIndex )
						||
						( 1 == visibleIndex && 1 == this.ItemCount )
					);


				if (isMatch)
					return elem.Index;
			}

			// When no item matches, for example because this column is shorter than the source
			// column, the last item of this column is returned.
			return this.LastItemIndex;
		}

		internal int GetVisibleIndexFromListIndex(int listIndex)
		{
			// With FirstItemIndex 3 and an up button, list index 5 gives 5 - 3 + 1 = 3.
			int result = (listIndex - this.FirstItemIndex);

		    if (this.HasScrollUpButton)
				result++;

			return result;
		}

		private NavigatorListItemUIElement InitializeNavigatorListItem(ArrayList oldElements, int index, ValueListItem valueListItem)
		{
			NavigatorListItemUIElement itemElem =
				ExtractExistingElement(oldElements, typeof(NavigatorListItemUIElement), true, index) as NavigatorListItemUIElement;

			if (null == itemElem)
			{
				itemElem = new NavigatorListItemUIElement(this, index);
			}
			else
			{
				itemElem.Index = index;
			}

			// The item is drawn checked when its list index is the list's selected index.
			itemElem.IsChecked = itemElem.Index == this.NavigatorList.SelectedIndex;
			
			itemElem.ImageAndTextElement.Text = valueListItem.DisplayText;
			// A Default vertical alignment becomes Middle. The horizontal alignment is copied
			// unchanged.
			itemElem.ImageAndTextElement.TextVAlign = valueListItem.Appearance.TextVAlign == VAlign.Default
				? VAlign.Middle
				: valueListItem.Appearance.TextVAlign;
			itemElem.ImageAndTextElement.TextHAlign = valueListItem.Appearance.TextHAlign;
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			// Only the image is requested here, with hot-tracking state taken into account.
			this.NavigatorList.ResolveItemAppearance(ref appData, ref flags, index, itemElem.IsHotTracked);

			itemElem.ImageAndTextElement.Image = appData.Image as Image;

			UltraDockManager dockManager = this.NavigatorList.NavigatorForm.DockManager;

			itemElem.ImageAndTextElement.ImageElement.ColorMaps = dockManager.GetImageColorMapTable (appData.Image);

			itemElem.ImageAndTextElement.ImagePadding = new Size(1, 1);
			return itemElem;
		}

		private Point FirstItemLocation
		{
			get
			{
				// The first slot sits inside the borders, offset by the horizontal and vertical
				// item padding.
				Point firstItemLocation = this.RectInsideBorders.Location;
				
				firstItemLocation.Offset(this.NavigatorList.Metrics.HorizontalItemPadding, 
					this.NavigatorList.Metrics.VerticalItemPadding );
				
				return firstItemLocation;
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
