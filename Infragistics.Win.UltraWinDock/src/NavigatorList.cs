using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A class used to display the navigator list.
	/// </summary>
	internal class NavigatorList : UltraControlBase
	{
		#region Private Members

		// properties which are not resolved from the navigator area appearance
		private const AppearancePropFlags NavigatorAreaExcludedProps = (AppearancePropFlags)0x14001001L;

		private NavigatorListUIElement controlUIElement;
		private int firstVisibleItemIndex;
		private Infragistics.Win.ValueList items;
		private NavigatorListMetrics metrics;
		private NavigatorForm navigatorForm;
		private int maxColumns = 4;
		private int maxItemsPerColumn = 15;
		private int prevColumnCount;
		private NavigatorListScrollButtonUIElement scrollButtonDown;
		private NavigatorListScrollButtonUIElement scrollButtonUp;
		private int selectedIndex = -1;
		private bool wasScrollButtonDownRequired;

		#endregion // Private Members

		#region Constructor

		public NavigatorList( NavigatorForm navigatorForm, int maxColumns, int maxItemsPerColumn )
		{
			this.navigatorForm = navigatorForm;
			this.maxColumns = maxColumns;
			this.maxItemsPerColumn = maxItemsPerColumn;
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			this.BackColor = Color.Transparent;
		}

		#endregion // Constructor

		#region Public Properties

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlUIElement )
					this.controlUIElement = new NavigatorListUIElement( this, this.navigatorForm.DockManager );

				return this.controlUIElement;
			}
		}

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected override System.Drawing.Size DefaultSize 
		{
			get
			{
				return new Size( 700, 400 );
			}
		}

		/// <summary>
		/// Gets or sets the index of the first visible item.
		/// </summary>
		public int FirstVisibleItemIndex
		{
			get
			{
				return this.firstVisibleItemIndex;
			}

			set
			{
				if ( this.firstVisibleItemIndex == value )
					return;

				// The value is clamped to 0..ItemCount-1. On an empty list the upper clamp wins
				// and the index becomes -1.
				int newValue = value < 0 ? 0 : value;
				newValue = newValue > this.ItemCount - 1 ? this.ItemCount - 1 : newValue;
				
				this.firstVisibleItemIndex = newValue;

				if ( null != ControlUIElement )
					ControlUIElement.DirtyChildElements();
			}
		}

		/// <summary>
		/// Gets the number of items in the navigator list.
		/// </summary>
		public int ItemCount
		{
			get
			{
				return this.Items.ValueListItems.Count;
			}
		}

		/// <summary>
		/// Gets the <see cref="ValueList"/> containing the items to be displayed in the navigator list.
		/// </summary>
		public Infragistics.Win.ValueList Items
		{
			get
			{
				if ( null == this.items )
					this.items = new ValueList();

				return this.items;
			}
		}

		/// <summary>
		/// Gets or sets the index of the last visible item.
		/// </summary>
		internal int LastVisibleItemIndex
		{
			get
			{
				// Without scroll buttons every item fits, so the last item is always the last
				// visible one.
				if ( false == this.Metrics.ScrollButtonsRequired )
					return this.ItemCount - 1;

				// With more than one item per column, one visible slot is not counted as an item.
				// Example: first 5, capacity 10 gives 14; with one item per column it gives 15.
				int extraItem = this.MaxItemsPerColumnResolved == 1 ? 0 : 1;
				return this.FirstVisibleItemIndex +
					( this.Metrics.MaxVisibleItemsResolved - extraItem );
			}

			set
			{
				if ( this.LastVisibleItemIndex == value )
					return;

				int newValue = value < 0 ? 0 : value;
				newValue = newValue > this.ItemCount - 1 ? this.ItemCount - 1 : newValue;

				// The first visible index is worked out from the requested last index, so the list
				// scrolls just enough to bring that item into view.
				int displayCapacity = this.Metrics.MaxVisibleItemsResolved;

				// Example: last 20 with capacity 8 gives a first visible index of 13, before the
				// adjustments below.
				int newFirstVisibleItemIndex = newValue - ( displayCapacity - 1 );

				// Short of the end while still at the top, the start moves one further, to match
				// the slot the getter leaves out.
				if ( newValue < this.ItemCount - 1 )
				{
					if ( this.Metrics.ScrollButtonsRequired &&
						0 == this.FirstVisibleItemIndex )
					{
						newFirstVisibleItemIndex++;
					}
				}
				else
				{
					// At the very end with both scroll buttons shown, the start moves back one so
					// the final item is not pushed past the view.
					if ( (true == this.Metrics.ScrollButtonDownRequired) &&
						(true == this.Metrics.ScrollButtonUpRequired) )
					{
						newFirstVisibleItemIndex--;
					}
				}

				// The FirstVisibleItemIndex setter clamps the result, so a negative value from the
				// arithmetic above becomes 0.
				this.FirstVisibleItemIndex = newFirstVisibleItemIndex;
			}
		}
		
		/// <summary>
		/// Gets the maximum number of columns to display.
		/// </summary>
		public int MaxColumns
		{
			get
			{
				return this.maxColumns;
			}
		}

		/// <summary>
		/// Gets the resolved maximum number of columns that can be displayed.
		/// </summary>
		internal int MaxColumnsResolved
		{
			get
			{
				// The width is divided into whole padded columns, capped at MaxColumns.
				int availableWidth = this.ClientSize.Width;

				// dont subtract the outer padding; this is allowing all available
				// space to be used because the last column might not have an
				// item in it which means that we still want the right edge of the
				// navigator to extend all the way to the right column edge.

				// inter-column space is only applied between columns
				availableWidth += this.Metrics.InterColumnSpacing;

				// Integer division drops a partial column, so a column that would be clipped is
				// never counted.
				int maxColumnsAvailable = availableWidth /
					this.Metrics.PaddedColumnWidth;

				return Math.Min( this.MaxColumns, maxColumnsAvailable );
			}
		}

		/// <summary>
		/// Gets the maximum number of items to display in each column.
		/// </summary>
		public int MaxItemsPerColumn
		{
			get
			{
				return this.maxItemsPerColumn;
			}
		}

		/// <summary>
		/// Gets the resolved number of items that can be displayed in each column.
		/// </summary>
		internal int MaxItemsPerColumnResolved
		{
			get
			{
				int availableHeight = this.ClientSize.Height;
				// Vertical item padding sits above and below the items, so it is taken off twice.
				availableHeight -= this.Metrics.VerticalItemPadding * 2;
				// The height used is never more than the form's constraining height, even if the
				// client area is taller.
				availableHeight = Math.Min( availableHeight,
					this.navigatorForm.ConstrainingSize.Height );
				// Example: 330 px left with a padded item height of 22 gives 15 items, before the
				// MaxItemsPerColumn cap.
				int maxItems = availableHeight / this.Metrics.PaddedItemHeight;
				int maxItemsPerColumn = Math.Min( this.MaxItemsPerColumn, maxItems );

				// A single-column list always reports at least 3 rows, even when that many do not
				// fit.
				if ( 1 == this.MaxColumns && maxItemsPerColumn < 3 )
					return 3;

				// One row with more items than columns would not show them all, so 2 rows are
				// reported instead.
				if ( 1 == maxItemsPerColumn && this.ItemCount > this.MaxColumns )
					return 2;

				return maxItemsPerColumn;
			}
		}

		internal NavigatorListMetrics Metrics
		{
			get
			{
				if ( null == this.metrics )
					this.metrics = new NavigatorListMetrics( this );

				return this.metrics;
			}
		}

		/// <summary>
		/// Gets a reference to the containing navigator form.
		/// </summary>
		public NavigatorForm NavigatorForm
		{
			get { return this.navigatorForm; }
		}

		/// <summary>
		/// Gets or sets the index of the selected item.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return this.selectedIndex;
			}
			set
			{
				// An index that is unchanged or outside -1..ItemCount-1 is ignored, and no event
				// is raised for it.
				if ( this.SelectedIndex == value ||
					value < -1 ||
					value >= this.ItemCount ) return;

				this.selectedIndex = value;

				// -1 clears the selection and does not scroll.
				if ( this.selectedIndex > -1 )
				{
					// if the item at the index we are selecting is
					// above the first visible item, scroll up
					//
					if ( value < this.FirstVisibleItemIndex )
						this.Scroll( true, true );

					// if the item at the index we are selecting is
					// below the last visible item, scroll down
					//
					if ( this.LastVisibleItemIndex < value )
						this.Scroll( false, true );
				}

				// Child elements are marked dirty before the event is raised, so handlers see the
				// new selection as the layout state.
				if ( null != this.ControlUIElement )
					this.ControlUIElement.DirtyChildElements();

				// Raised after any scrolling, so FirstVisibleItemIndex is already current inside
				// handlers.
				this.OnSelectedIndexChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// Gets the <see cref="ValueListItem"/> representing the selected item.
		/// </summary>
		public Infragistics.Win.ValueListItem SelectedItem
		{
			get
			{
				if ( this.SelectedIndex < 0 ||
					this.ItemCount <= this.SelectedIndex )
					return null;

				return this.Items.ValueListItems[ this.SelectedIndex ];
			}
		}

		/// <summary>
		/// Gets the visible index corresponding the the selected item.
		/// </summary>
		public int SelectedItemVisibleIndex
		{
			get
			{
				// Returns -1 until the UI element has been created. The property is not read here,
				// because reading it would create the element.
				if ( null == this.controlUIElement )
					return -1;

				return this.UIElement.GetVisibleIndexFromListIndex( this.SelectedIndex );
			}
		}

		/// <summary>
		/// Gets a reference to the <see cref="NavigatorListUIElement"/>.
		/// </summary>
		public NavigatorListUIElement UIElement
		{
			get { return this.ControlUIElement as NavigatorListUIElement; }
		}

		#endregion // Public Properties

		#region Private Properties

		private int GetEquivalentItemIndex( bool nextColumn )
		{
			// With a single column there is no other column to move to, so the selection stays
			// where it is.
			if ( this.UIElement.FirstColumn == this.UIElement.LastColumn )
				return this.SelectedIndex;

			return this.UIElement.GetIndexOfItemAtEquivalentIndex(
				this.SelectedIndex, nextColumn );
		}

		#endregion // Private Properties

		#region Events

		public event EventHandler SelectedIndexChanged;

		public event EventHandler SelectedItemActivated;

		#endregion // Events

		#region Public Methods

		#region AutoFit()
		public Size AutoFit()
		{
			return this.AutoFit( false );
		}
		#endregion // AutoFit()

		#region AutoFit( bool constrained )
		public Size AutoFit( bool constrained )
		{
			// Assigning Size resizes the control and raises OnResize, which can queue the
			// scroll-position adjustment.
			return this.Size = this.GetAutoFitSize( constrained );
		}
		#endregion // AutoFit( bool constrained )

		#region GetAutoFitSize( bool constrained )
		public Size GetAutoFitSize( bool constrained )
		{
			NavigatorListMetrics metrics = this.Metrics;

			// calculate the required width of the control
			//
			int width = metrics.OuterColumnPadding.Width * 2;

			width += ( metrics.PaddedColumnWidth *
				metrics.GetNumColumns( constrained ) );

			// Each padded column includes one inter-column gap, but there is no gap after the last
			// column. Example: padding 4, three columns of 100, spacing 10 gives 8 + 300 - 10 =
			// 298.
			width -= metrics.InterColumnSpacing;

			// calculate the required height of the control
			//
			int height = metrics.OuterColumnPadding.Height * 2;

			height += metrics.VerticalItemPadding * 2;
			// Rows are sized from the first column, which holds the most items.
			height += metrics.PaddedItemHeight * metrics.NumItemsInFirstColumn;
			// As with the columns, the trailing gap after the last item is removed.
			height -= metrics.InterItemSpacing;

			return new Size( width, height );
		}
		#endregion // GetAutoFitSize( bool constrained )

		#region GetCachedScrollButton
		/// <summary>
		/// Retrieves the existing cached scroll button UIElement or creates a new one as necessary.
		/// </summary>
		/// <param name="upButton"></param>
		/// <returns></returns>
		internal NavigatorListScrollButtonUIElement GetCachedScrollButton( NavigatorListColumnUIElement column,
			bool upButton )
		{
			// Only one button is kept for each direction. It is moved to whichever column needs it
			// instead of being created again for each layout.
			if ( upButton )
			{
				if ( null == this.scrollButtonUp )
					this.scrollButtonUp = new NavigatorListScrollButtonUIElement( column,
						ScrollButton.Up );
				else if ( this.scrollButtonUp.Parent != column )
					this.scrollButtonUp.Reparent( column );

				return this.scrollButtonUp;
			}
			else
			{

				if ( null == this.scrollButtonDown )
					this.scrollButtonDown = new NavigatorListScrollButtonUIElement( column,
						ScrollButton.Down );
				else if ( this.scrollButtonDown.Parent != column )
					this.scrollButtonDown.Reparent( column );

				return this.scrollButtonDown;
			}
		}
		#endregion // GetCachedScrollButton

		#endregion Public Methods

		#region Private Methods

		#region ActivateSelectedItem
		internal void ActivateSelectedItem()
		{
			if ( null == this.SelectedItem )
				return;

			this.OnSelectedItemActivated( EventArgs.Empty );
		}
		#endregion // ActivateSelectedItem

		#region OnSelectedIndexChanged
		/// <summary>
		/// Raises the SelectedIndexChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedIndexChanged( EventArgs e )
		{
			if ( null != this.SelectedIndexChanged )
				this.SelectedIndexChanged( this, e );
		}
		#endregion // OnSelectedIndexChanged

		#region OnSelectedItemActivated
		/// <summary>
		/// Raises the SelectedItemActivated event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedItemActivated( EventArgs e )
		{
			if ( null != this.SelectedItemActivated )
				this.SelectedItemActivated( this, e );
		}
		#endregion // OnSelectedItemActivated

		#region PerformKeyboardNavigation
		internal void PerformKeyboardNavigation( KeyEventArgs e )
		{
			Keys keyCode = e.KeyData;

			if ( Keys.Up == e.KeyCode )
			{
				// Up from the first item, or with nothing selected, wraps to the last item only
				// when this is the form's only list. Otherwise it hands navigation to the form.
				if ( this.SelectedIndex > 0 )
				{
					this.SelectedIndex--;
				}
				else
				{
					if ( this.NavigatorForm.NavigatorListCount == 1 )
						this.SelectedIndex = this.ItemCount - 1;
					else
						this.NavigatorForm.DeactivateList( this, e.KeyCode );
				}
			}
			else if ( Keys.Down == e.KeyCode )
			{
				// Down past the last item works the same way: it wraps within a single list, or
				// passes to the next list.
				if ( this.SelectedIndex < this.ItemCount - 1 )
				{
					this.SelectedIndex++;
				}
				else
				{
					if ( this.NavigatorForm.NavigatorListCount == 1 )
						this.SelectedIndex = 0;
					else
						this.NavigatorForm.DeactivateList( this, e.KeyCode );
				}
			}
			else if ( Keys.Tab == keyCode )
			{
				// Tab always wraps within this list and never leaves it.
				if ( this.SelectedIndex == this.ItemCount - 1 )
					this.SelectedIndex = 0;
				else
					this.SelectedIndex++;
			}
			else if ( ( Keys.Tab | Keys.Shift ) == keyCode )
			{
				// Shift+Tab from the first item wraps to the last.
				if ( this.SelectedIndex == 0 )
					this.SelectedIndex = this.ItemCount - 1;
				else
					this.SelectedIndex--;
			}
			else if ( Keys.Left == e.KeyCode )
			{
				NavigatorListColumnUIElement firstColumn = this.UIElement.FirstColumn;
				// Left from the first column either wraps to the last column at the same visual
				// row, or hands navigation to the form when there are other lists.
				if ( null != firstColumn &&
					firstColumn.ContainsItem( this.SelectedIndex ) )
				{
					// we only have 1 column, so cycle the selection
					if ( this.NavigatorForm.NavigatorListCount == 1 )
					{
						int visibleIndex = firstColumn.
							GetVisibleIndexFromListIndex( this.SelectedIndex );

						NavigatorListColumnUIElement lastColumn = this.UIElement.LastColumn;
						if ( null != lastColumn )
						{
							this.SelectedIndex = lastColumn.
								GetIndexOfItemAtVisibleIndex( visibleIndex );
						}
					}
					else
						this.NavigatorForm.DeactivateList( this, e.KeyCode );
				}
				else if ( -1 < this.SelectedIndex )
					this.SelectedIndex = this.GetEquivalentItemIndex( false );
			}
			else if ( Keys.Right == e.KeyCode )
			{
				NavigatorListColumnUIElement lastColumn = this.UIElement.LastColumn;
				// Right mirrors Left: from the last column it wraps to the same visual row of the
				// first column.
				if ( null != lastColumn &&
					lastColumn.ContainsItem( this.SelectedIndex ) )
				{
					// we only have 1 column, so cycle the selection
					if ( this.NavigatorForm.NavigatorListCount == 1 )
					{
						int visibleIndex = this.UIElement.LastColumn.
							GetVisibleIndexFromListIndex( this.SelectedIndex );

						NavigatorListColumnUIElement firstColumn = this.UIElement.FirstColumn;
						if ( null != firstColumn )
						{
							this.SelectedIndex = firstColumn.
								GetIndexOfItemAtVisibleIndex( visibleIndex );
						}
					}
					else
						this.NavigatorForm.DeactivateList( this, e.KeyCode );
				}
				else if ( -1 < this.SelectedIndex )
					this.SelectedIndex = this.GetEquivalentItemIndex( true );
			}
			else if ( Keys.Return == e.KeyCode )
			{
				// Enter activates only when there is a selected item.
				if ( null != this.SelectedItem )
					this.ActivateSelectedItem();
			}
		}
		#endregion // PerformKeyboardNavigation

		#region PerformPostResizeFirstVisibleItemIndexAdjustment
		private void PerformPostResizeFirstVisibleItemIndexAdjustment()
		{
			// determine by how many columns the navigator was widened.
			int difference = this.UIElement.ColumnCount - this.prevColumnCount;
			// The adjustment runs only when the list gained columns and the down button was shown
			// neither before nor after the resize. The newly available columns are then filled by
			// scrolling back.
			if ( 0 < difference &&
				false == this.wasScrollButtonDownRequired &&
				false == this.Metrics.ScrollButtonDownRequired )
			{
				// Example: first visible 30, 15 rows, 1 new column gives 15. The setter clamps
				// negative results to 0.
				int newFirstVisibleItemIndex = this.FirstVisibleItemIndex -
					( this.MaxItemsPerColumnResolved * difference );

				// Scroll treats index 1 as never being the first visible item, since scrolling
				// jumps between 0 and 2. This keeps that rule.
				if ( 1 == newFirstVisibleItemIndex )
					newFirstVisibleItemIndex = 0;

				this.FirstVisibleItemIndex = newFirstVisibleItemIndex;
			}
		}
		#endregion // PerformPostResizeFirstVisibleItemIndexAdjustment

		#region ResolveAppearance
		internal void ResolveAppearance( ref AppearanceData appearanceData,
			ref AppearancePropFlags requestedProps )
		{
			// resolve the navigator
			AppStyling.ResolutionOrderInfo roInfo;
			AppStyling.UIRole role = StyleUtils.GetRole( this.navigatorForm.DockManager,
				StyleUtils.Role.NavigatorItemArea, out roInfo );

			// Style settings are applied before and/or after the control's own settings, according
			// to the resolution order. Whatever is resolved first wins for each property.
			if ( roInfo.UseStyleBefore )
				role.ResolveAppearance( ref appearanceData, ref requestedProps, AppStyling.RoleState.Normal );

			if ( roInfo.UseControlInfo )
			{
				// The excluded flags are held back while the control-level area appearance merges,
				// so those properties are never taken from it. Afterwards they are put back so the
				// style-after pass and callers can still resolve them.
				AppearancePropFlags backupFlags = requestedProps & NavigatorAreaExcludedProps;

				requestedProps &= ~NavigatorAreaExcludedProps;

				NavigatorSettings settings = this.navigatorForm.NavigatorSettings;
				if ( settings.Appearance != null )
					settings.Appearance.MergeData( ref appearanceData, ref requestedProps );

				requestedProps |= backupFlags;
			}

			if ( roInfo.UseStyleAfter )
				role.ResolveAppearance( ref appearanceData, ref requestedProps, AppStyling.RoleState.Normal );
		}
		#endregion // ResolveAppearance

		#region ResolveItemAppearance

		internal void ResolveItemAppearance( ref AppearanceData appearanceData,
			ref AppearancePropFlags requestedProps, int itemIndex )
		{
			this.ResolveItemAppearance( ref appearanceData, ref requestedProps,
				itemIndex, false );
		}

		internal void ResolveItemAppearance( ref AppearanceData appearanceData,
			ref AppearancePropFlags requestedProps, int itemIndex,
			bool isHotTracked )
		{
			// An out-of-range index leaves the appearance untouched.
			if ( itemIndex < 0 ||
				this.ItemCount <= itemIndex )
				return;

			ValueListItem item = this.Items.ValueListItems[ itemIndex ];
			if ( null == item ) return;

			// get the ifndo for the elements to be resolved
			//
			AppStyling.ResolutionOrderInfo indInfo;
			AppStyling.UIRole indRole = StyleUtils.GetRole( this.navigatorForm.DockManager,
				StyleUtils.Role.NavigatorItem, out indInfo );

			AppStyling.UIRole arsRole = StyleUtils.GetRole( this.navigatorForm.DockManager,
				StyleUtils.Role.NavigatorItemArea );

			NavigatorSettings settings = this.navigatorForm.NavigatorSettings;

			#region Resolve Selected Appearance

			// The order is selected state, then hot-tracked state, then the item's own settings,
			// then the navigator area, then built-in defaults. Earlier stages take priority over
			// later ones.
			if ( this.SelectedIndex == itemIndex )
			{
				// resolve navigator item
				//
				if ( indInfo.UseStyleBefore )
					indRole.ResolveAppearance( ref appearanceData,
						ref requestedProps, AppStyling.RoleState.Selected );

				if ( indInfo.UseControlInfo && null != settings.SelectedItemAppearance )
					settings.SelectedItemAppearance.MergeData( ref appearanceData,
						ref requestedProps );

				if ( indInfo.UseStyleAfter )
					indRole.ResolveAppearance( ref appearanceData,
						ref requestedProps, AppStyling.RoleState.Selected );

				// postresolve selected appearance for scheme
				//
				if ( this.navigatorForm.ButtonStyleItem ==
					UIElementButtonStyle.FlatBorders )
				{
					// calculate the navigator style based on
					// the scheme and/or explicit style
					//
					NavigatorStyle navigatorStyle =
						this.navigatorForm.NavigatorSettings.NavigatorStyleResolved;

					switch ( navigatorStyle )
					{
						case NavigatorStyle.VisualStudio2008XP:
							// background
							//
							if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
							{
								appearanceData.BackColor = SystemColors.Highlight;
								requestedProps &= ~(AppearancePropFlags.BackColor);
							}

							// border
							//
							if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearanceData.BorderColor = SystemColors.Control;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}

							// forecolor
							//
							if ( ( requestedProps & AppearancePropFlags.ForeColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
							{
								appearanceData.ForeColor = SystemColors.HighlightText;
								requestedProps &= ~(AppearancePropFlags.ForeColor);
							}

							break;

						case NavigatorStyle.VisualStudio2008Vista:
							// border
							//
							if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearanceData.BorderColor = Color.Transparent;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}

							break;

						case NavigatorStyle.VisualStudio2005:

							// background
							//
							if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
							{
								appearanceData.BackColor = VisualStudio2005ColorTable.Colors.HighlightPopupMenuItem;
								requestedProps &= ~(AppearancePropFlags.BackColor);
							}

							// background2
							//
							if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
							{
								appearanceData.BackColor2 = VisualStudio2005ColorTable.Colors.ToolboxItemHotTrackingAndCheckedBackColor;
								requestedProps &= ~(AppearancePropFlags.BackColor2);
							}

							// border
							//
							if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearanceData.BorderColor = this.navigatorForm.BorderColor;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}

							break;
					}
				}
			}

			#endregion // Resolve Selected Appearance

			#region Resolve Hot Track Appearance
			// if the item is hot tracked, resolve
			// the corresponding colors
			if ( isHotTracked )
			{
				// resolve navigator item
				//
				if ( indInfo.UseStyleBefore )
					indRole.ResolveAppearance( ref appearanceData, ref requestedProps,
						AppStyling.RoleState.HotTracked );

				// HasHotTrackedItemAreaAppearance is checked so that the Appearance object is not
				// created just to merge an empty one.
				if ( indInfo.UseControlInfo &&
					settings.HasHotTrackedItemAreaAppearance )
					settings.HotTrackedItemAreaAppearance.MergeData( ref appearanceData,
						ref requestedProps );

				if ( indInfo.UseStyleAfter )
					indRole.ResolveAppearance( ref appearanceData, ref requestedProps,
						AppStyling.RoleState.HotTracked );

				// postresolve selected appearance for scheme
				//
				if ( this.navigatorForm.ButtonStyleItem ==
					UIElementButtonStyle.FlatBorders )
				{
					// calculate the navigator style based on
					// the scheme and/or explicit style
					//
					NavigatorStyle navigatorStyle =
						this.navigatorForm.NavigatorSettings.NavigatorStyleResolved;

					switch ( navigatorStyle )
					{
						case NavigatorStyle.VisualStudio2008XP:
							// background
							//
							if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
							{
								appearanceData.BackColor = SystemColors.Highlight;
								requestedProps &= ~(AppearancePropFlags.BackColor);
							}

							// border
							//
							if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearanceData.BorderColor = SystemColors.Control;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}

							break;

						case NavigatorStyle.VisualStudio2008Vista:
							// border
							//
							if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
								false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearanceData.BorderColor = Color.Transparent;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}

							break;
					}
				}
			}
			#endregion // Resolve Hot Track Appearance

			#region Resolve Item Appearance

			// resolve individual item appearance
			//

			// resolve navigator item
			//
			if ( indInfo.UseStyleBefore )
				indRole.ResolveAppearance( ref appearanceData,
					ref requestedProps, AppStyling.RoleState.Normal );

			if ( indInfo.UseControlInfo )
			{
				// The item's own appearance is merged before the shared ItemAppearance, so
				// per-item settings take priority.
				if ( item.HasAppearance )
					item.Appearance.MergeData( ref appearanceData,
						ref requestedProps );

				if ( null != settings.ItemAppearance )
					settings.ItemAppearance.MergeData( ref appearanceData,
						ref requestedProps );
			}

			if ( indInfo.UseStyleAfter )
				indRole.ResolveAppearance( ref appearanceData,
					ref requestedProps, AppStyling.RoleState.Normal );

			#endregion // Resolve Item Appearance

			#region Resolve Navigator Appearance

			// resolve navigator appearance
			//
			AppearancePropFlags backupFlags = requestedProps & NavigatorAreaExcludedProps;

			requestedProps &= ~NavigatorAreaExcludedProps;

			if ( indInfo.UseStyleBefore )
				arsRole.ResolveAppearance( ref appearanceData,
					ref requestedProps, AppStyling.RoleState.Normal );

			if ( indInfo.UseControlInfo &&
				null != settings.Appearance )
				settings.Appearance.MergeData( ref appearanceData,
					ref requestedProps );

			if ( indInfo.UseStyleAfter )
				arsRole.ResolveAppearance( ref appearanceData,
					ref requestedProps, AppStyling.RoleState.Normal );

			requestedProps |= backupFlags;

			#endregion // Resolve Navigator Appearance

			#region Post-Resolution Border

			// if the item isn't selected, by default we want the border
			// color to be transparent.
			if ( this.SelectedIndex != itemIndex &&
				( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearanceData.BorderColor = Color.Transparent;
				requestedProps = requestedProps & ~(AppearancePropFlags.BorderColor);
			}

			#endregion // Post-Resolution Border

			#region Apply Element Alpha / Cursor / Forecolor

			if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
			{
				// snap the themed area alpha corresponding to the windows theme
				appearanceData.ThemedElementAlpha = Alpha.OverridePrimary;
				requestedProps &= ~( AppearancePropFlags.ThemedElementAlpha );
			}

			if ( ( requestedProps & AppearancePropFlags.Cursor ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
			{
				appearanceData.Cursor = System.Windows.Forms.Cursors.Hand;
				requestedProps &= ~( AppearancePropFlags.Cursor );
			}

			// NOTE: the forecolor for the control is not exposed to the
			//		 user and doesnt have an appearance setting attached.

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				NavigatorStyle navigatorStyle =
					this.navigatorForm.NavigatorSettings.NavigatorStyleResolved;

				switch ( navigatorStyle )
				{
					case NavigatorStyle.VisualStudio2008XP:
						appearanceData.ForeColor = Color.FromArgb( 64, 64, 64 );
						break;

					case NavigatorStyle.VisualStudio2008Vista:
						appearanceData.ForeColor = Color.FromArgb( 67, 78, 84 );
						break;

					case NavigatorStyle.VisualStudio2005:
						appearanceData.ForeColor = Color.Black;
						break;
				}

				requestedProps = requestedProps & ~(AppearancePropFlags.ForeColor);
			}

			#endregion // Apply Element Alpha / Cursor / Forecolor
		}
		#endregion // ResolveItemAppearance

		#region ResolveScrollButtonAppearance
		internal void ResolveScrollButtonAppearance( ref AppearanceData appearanceData,
			ref AppearancePropFlags requestedProps, bool isMouseOver, bool isHotTracked )
		{
			AppStyling.ResolutionOrderInfo buttonRoInfo;
			AppStyling.UIRole buttonRole = StyleUtils.GetRole( this.navigatorForm.DockManager,
				StyleUtils.Role.NavigatorScrollButtonItem, out buttonRoInfo );

			AppStyling.UIRole arsRole = StyleUtils.GetRole( this.navigatorForm.DockManager,
				StyleUtils.Role.NavigatorItemArea );

			NavigatorSettings settings = this.navigatorForm.NavigatorSettings;

			// turn off all the state properties
			requestedProps &= ~( AppearancePropFlags.AllStateProperties );

			if ( isHotTracked )
			{
				// The hot-tracked role state is resolved first, so it wins over the normal state
				// below.
				if ( buttonRoInfo.UseStyleBefore || buttonRoInfo.UseStyleAfter )
					buttonRole.ResolveAppearance( ref appearanceData, ref requestedProps,
						AppStyling.RoleState.HotTracked );
			}

			#region Resolve Scroll Button Appearance

			if ( buttonRoInfo.UseStyleBefore )
				buttonRole.ResolveAppearance( ref appearanceData, ref requestedProps,
					AppStyling.RoleState.Normal );

			// The scroll buttons share the navigator's item appearance, since they have no
			// control-level appearance of their own.
			if ( buttonRoInfo.UseControlInfo && settings.HasItemAppearance )
				settings.ItemAppearance.MergeData(
					ref appearanceData, ref requestedProps );

			if ( buttonRoInfo.UseStyleAfter )
				buttonRole.ResolveAppearance( ref appearanceData, ref requestedProps,
					AppStyling.RoleState.Normal );

			#endregion // Resolve Scroll Button Appearance

			#region Resolve Navigator Appearance

			AppearancePropFlags backupFlags = requestedProps & NavigatorAreaExcludedProps;

			requestedProps &= ~NavigatorAreaExcludedProps;

			if ( buttonRoInfo.UseStyleBefore )
				arsRole.ResolveAppearance( ref appearanceData, ref requestedProps,
					AppStyling.RoleState.Normal );

			if ( buttonRoInfo.UseControlInfo && settings.HasAppearance )
				settings.Appearance.MergeData(
					ref appearanceData, ref requestedProps );

			if ( buttonRoInfo.UseStyleAfter )
				arsRole.ResolveAppearance( ref appearanceData, ref requestedProps,
					AppStyling.RoleState.Normal );

			requestedProps |= backupFlags;

			#endregion // Resolve Navigator Appearance

			#region Make background color explicity transparent

			// set background color explicitly transparent if it hasnt been set
			if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearanceData.BackColor = Color.Transparent;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			#endregion // Make background color explicity transparent

			#region Apply Themed Alpha and Override

			// snap themed element alpha
			if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
			{
				appearanceData.ThemedElementAlpha = Alpha.OverridePrimary;
				requestedProps &= ~( AppearancePropFlags.ThemedElementAlpha );
			}

			// set border color explicitly transparent if it hasnt been set
			if ( this.navigatorForm.ButtonStyleScrollButton == UIElementButtonStyle.FlatBorders &&
				( requestedProps & AppearancePropFlags.BorderColor ) > 0 &&
				false == appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearanceData.BorderColor = Color.Transparent;

				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}

			#endregion // Apply Themed Alpha and Override
		}
		#endregion // ResolveScrollButtonAppearance

		#region Scroll
		internal void Scroll( bool scrollUp )
		{
			this.Scroll( scrollUp, false );
		}

		internal void Scroll( bool scrollUp, bool ensureSelectedItemIsVisible )
		{
			// With one row per column there is nothing to scroll.
			if ( this.MaxItemsPerColumnResolved == 1 )
				return;

			if ( scrollUp )
			{
				if ( ensureSelectedItemIsVisible )
				{
					// if the selected index is the 2nd element ( index 1, then when we scroll up,
					// the first item will be displayed instead the second w/ our current algorithm )
					// we take this into account here
					this.FirstVisibleItemIndex = this.SelectedIndex == 1 ? 0 : this.SelectedIndex;

					return;
				}

				// Stepping up from 2 goes to 0, skipping 1, which matches the down step from 0 to
				// 2.
				if ( 2 == this.FirstVisibleItemIndex )
					this.FirstVisibleItemIndex = 0;
				else
					this.FirstVisibleItemIndex--;
			}
			else
			{
				if ( ensureSelectedItemIsVisible )
				{
					// Scrolling down to the selection goes through the LastVisibleItemIndex
					// setter, which works out the matching first visible index.
					this.LastVisibleItemIndex = this.SelectedIndex;

					return;
				}

				// The first step down from the top moves straight to 2. After that, scrolling down
				// moves the last visible item by one.
				if ( 0 == this.FirstVisibleItemIndex )
					this.FirstVisibleItemIndex = 2;
				else
					this.LastVisibleItemIndex++;
			}
		}
		#endregion // Scroll

		#region SetSelectedIndexFromVisibleIndex
		public void SetSelectedIndexFromVisibleIndex( int visibleIndex, bool firstColumn )
		{
			// Does nothing before the UI element and its columns exist.
			if ( null == this.controlUIElement ||
				null == this.UIElement.FirstColumn )
				return;

			if ( firstColumn )
				this.SelectedIndex = this.UIElement.FirstColumn.
					GetIndexOfItemAtVisibleIndex( visibleIndex );
			else
				this.SelectedIndex = this.UIElement.LastColumn.
					GetIndexOfItemAtVisibleIndex( visibleIndex );
		}
		#endregion // SetSelectedIndexFromVisibleIndex

		#endregion // Private Methods

		#region Overrides

		/// <summary>
		/// Disposes of the control.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.items )
				{
					this.items.Dispose();
					this.items = null;
				}

				// The buttons are skipped if they are already disposed, since they may have been
				// disposed with a parent element.
				if ( null != this.scrollButtonDown &&
					false == this.scrollButtonDown.Disposed )
				{
					this.scrollButtonDown.Dispose();
					this.scrollButtonDown = null;
				}

				if ( null != this.scrollButtonUp &&
					false == this.scrollButtonUp.Disposed )
				{
					this.scrollButtonUp.Dispose();
					this.scrollButtonUp = null;
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Gets a value indicating whether the specified key is a regular input key that the control should process or a special key that requires preprocessing.
		/// </summary>
		/// <param name="keyData">One of the <see cref="Keys"/> values.</param>
		/// <returns>true if the specified key is a regular input key that should be handled by the control; otherwise, false.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			// don't handle any keyboard shortcuts without any columns
			if ( 0 == this.UIElement.ColumnCount )
				return false;

			Keys actualKeyData = keyData;
			// Shift is removed so that Shift with an arrow key, or Shift+Tab, also counts as
			// input. The unmodified value is passed to the base call.
			keyData &= ~Keys.Shift;

			// Marking these keys as input keeps Tab and the arrows from moving focus away, so they
			// reach OnKeyDown for navigation.
			if ( Keys.Up == keyData ||
				Keys.Down == keyData ||
				Keys.Left == keyData ||
				Keys.Right == keyData ||
				Keys.Tab == keyData ||
				( Keys.Tab | Keys.Shift ) == keyData )
				return true;

			return base.IsInputKey( actualKeyData );
		}

		/// <summary>
		/// Raises the <see cref="UltraControlBase.KeyDown"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Navigation runs before the base call, so KeyDown handlers see the selection already
			// updated.
			this.PerformKeyboardNavigation( e );
			base.OnKeyDown( e );
		}

		/// <summary>
		/// Raises the <see cref="Control.Resize"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize( EventArgs e )
		{
			if ( null != this.controlUIElement &&
				this.IsHandleCreated )
			{
				// The column count and the down button's placement are captured before the layout
				// is rebuilt for the new size. The deferred adjustment compares against these
				// values.
				this.prevColumnCount = this.UIElement.ColumnCount;
				this.wasScrollButtonDownRequired =
					null != this.scrollButtonDown &&
					this.scrollButtonDown.Parent == this.UIElement.LastColumn;

				// invoking that method is necessary because the
				// controlUIElement hasnt been verified at this point.
				//
				this.BeginInvoke( new MethodInvoker(
					this.PerformPostResizeFirstVisibleItemIndexAdjustment ) );
			}

			base.OnResize( e );
		}

		#endregion // Overrides
	}
}
