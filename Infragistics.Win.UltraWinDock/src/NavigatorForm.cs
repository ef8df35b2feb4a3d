using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A form that lists the docked panes and MDI child forms so the user can
	/// navigate between them and select one.
	/// </summary>
	internal class NavigatorForm : System.Windows.Forms.Form, IOwnedForm
	{
		internal const UIElementBorderStyle VS2008FormBorderStyle = UIElementBorderStyle.Rounded5Filled;

		private const int BORDER_WIDTH = 1;
		private const int INNER_LABEL_PADDING = 3;

		private System.ComponentModel.Container components = null;

		// Field used to resolve a value for this.ActiveMdiChild that could not be resolved during 
		// this.HandleCreated. This scenario generally happens when the NavigatorForm instance is created
		// from the NavigatorForm.Create method.
		private System.Windows.Forms.Form		activeMdiChild = null;
		private DockablePaneBase		activePane		= null;

		private Infragistics.Win.UIElementButtonStyle	buttonStyle		= Infragistics.Win.UIElementButtonStyle.WindowsXPCommand;
		private NavigatorFormUIElement	controlElement	= null;
		private NavigatorDescriptionBox descriptionBox;
		private NavigatorPanel			footerPanel;
		private NavigatorLabel			headerLabelMdi;
		private NavigatorLabel			headerLabelPane;
		private NavigatorPanel			headerPanel;
		private System.Windows.Forms.Panel	listHeaderLabelPanel;
		private NavigatorPanel			mainAreaPanel;
		private NavigatorList navListMdi;
		private NavigatorList navListPanes;
		private NavigatorPreviewPanel	previewPanel;

		private bool					requireCtrlKeyDown;
		private Infragistics.Win.ShadowManager	shadowManager = null;

		private bool					wasShiftKeyDownInitially;

		private UltraDockManager		dockManager;


		/// <summary>
		/// An <see cref="EventHandler"/> that is called when <see cref="SelectedIndexChanged"/> event happens.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// An <see cref="EventHandler"/> that is called when <see cref="SelectedItemActivated"/> event happens.
		/// </summary>
		public event EventHandler SelectedItemActivated;

		#region Construction/destruction

		private void InitializeComponent()
		{
			// 
			// NavigatorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "NavigatorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "NavigatorForm";
			this.TopMost = true;

		}

		public NavigatorForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Creates a new navigator form from the specified lists of panes and MDI children.
		/// </summary>
		/// <param name="dockManager">Specifies the dock manager that will be using this instance.</param>
		/// <param name="requireCtrlKeyDown">Indicates whether the selected item must be reset when the CTRL key is released.</param>
		/// <param name="panes">The list of panes to display.</param>
		/// <param name="mdiChildren">The list of MDI children to display.</param>
		/// <param name="navSettings">The <see cref="NavigatorSettings"/> containing the property settings.</param>
		/// <param name="activePane">The active pane.</param>
		/// <param name="activeMdiChild">The active MDI child.</param>
		/// <param name="buttonStyle">The button style to use for this instance's lists.</param>
		/// <param name="isShiftKeyDown">Specifies whether the SHIFT key is currently pressed.</param>
		public NavigatorForm(
			UltraDockManager dockManager,
			bool requireCtrlKeyDown,						// Used for mode 2 only, for mode 1 it's 'false'

			ValueList	panes,							// NavigatorListItems for docked panes.  Null to omit.
			ValueList	mdiChildren,					// NavigatorListItem for mdi children.  Null to omit.

			NavigatorSettings navSettings,
			DockablePaneBase			activePane,						// Set as 'LastSelectedListItem' if this pane's item is encountered in the list.
			Form		activeMdiChild,					// Set as 'LastSelectedListItem' if this form's item is encountered in the list.
			UIElementButtonStyle	buttonStyle,		// For the drop-down button and navigator lists.

			bool isShiftKeyDown)							// Allows us to know if the shift key is down when we're created so we can resolve the appropriate navigator initial selected index
		: this()
		{
			// Store fields...
			//
			this.dockManager		= dockManager;
			this.requireCtrlKeyDown = requireCtrlKeyDown;
			this.activeMdiChild		= activeMdiChild;
			this.activePane			= activePane;

			// Only these button styles are accepted; any other value leaves the field at its
			// WindowsXPCommand default.
			switch (buttonStyle)
			{
				case UIElementButtonStyle.Default:
				case UIElementButtonStyle.Flat:
				case UIElementButtonStyle.FlatBorderless:
				case UIElementButtonStyle.VS2005FormDialogButton:
				case UIElementButtonStyle.WindowsXPCommand:

					this.buttonStyle		= buttonStyle;
					break;
			}

			// Use the specified navigator settings.
			//
			this.LoadControls(panes, mdiChildren, navSettings);

			// Read later by the posted initial-selection call, so it must be set before the handle
			// is created.
			this.wasShiftKeyDownInitially = isShiftKeyDown;

			this.DockPadding.All = BORDER_WIDTH;

			// The shadow is only shown in OnShown and is released in Dispose.
			this.shadowManager = new Infragistics.Win.ShadowManager(this, Rectangle.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if (this.components != null)
					this.components.Dispose();

				if (this.shadowManager != null)
				{
					this.shadowManager.Dispose();
					this.shadowManager = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Construction/destruction
		
		private void CloseFormHelper()
		{
			// A posted close can run after the form has already been closed and disposed by
			// another path, so it must check first.
			if (!this.IsDisposed && !this.Disposing)
				this.Close();
		}

		#region Base Class Overrides

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);

			// We can encounter a deadlock here if we call
			// the Hide (which can end up activating the browser).
			//
			if (this.IsHandleCreated)
				this.BeginInvoke(new MethodInvoker(this.CloseFormHelper));
			else
				this.Close();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// If the the Visual Studio style is used, we want to set the shape of the form 
			// to be not rectangular.
			//
			if (this.NavigatorSettings.IsVisualStudio2008StyleDialog)
			{
				try
				{
					Rectangle clientRect = new Rectangle(Point.Empty, this.Size);

					// The rounded region is built from the current size, so it reflects the size
					// set by LoadControls before the handle exists; a later resize does not
					// reshape it.
					this.Region = DrawUtility.CreateBorderRegion(clientRect, NavigatorForm.VS2008FormBorderStyle);
				}
				catch (System.Security.SecurityException)
				{
				}
			}

			// We need to perform this selection async as we might get an invalidated with the selected
			// value and perform a erase/paint operation that will paint in the form's background 
			// color - which could potentially be a series of rectangles as if the form had been 
			// moved around quickly. What we really want to do at this point is eat the 
			// selection notifications so we don't have other controls and elements reacting to the
			// selection notification and then pass them through when we're complete. This would
			// have a big performance impact, be complicated (we have to use the list interface
			// functions for some things and not others) and would still have issues. Pending services
			// request funcitonality, this is a simple workaround that fixed the problem.
			this.BeginInvoke(new MethodInvoker(this.SetInitialSelectedIndexAsync));
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp (e);

			// If we are suppose to require the CTRL key, then act on it when the CTRL key goes up.
			//
			if (!this.requireCtrlKeyDown)
				return;

			// Any key release while Ctrl is no longer held counts as the end of the gesture: the
			// current selection is reported as activated and the form closes. Releasing a
			// non-modifier key with Ctrl still down does nothing here.
			if ((e.KeyData & Keys.Control) != Keys.Control)
			{ 
				this.FireSelectedItemActivated();
				this.Close();
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);

				// The element is resized to the whole client area on every paint, so it tracks any
				// resize made after LoadControls without a separate layout pass.
				this.ControlElement.Rect = this.ClientRectangle;
				this.ControlElement.Draw(e.Graphics, e.ClipRectangle, true, AlphaBlendMode.Disabled);
		}

		protected override void OnShown(EventArgs e)
		{
			this.shadowManager.Show();
			base.OnShown(e);
		}

		#endregion // Base Class Overrides

		#region Private Methods

		private Size CalculateFormSize(bool constrained)
		{
			// The bounds start inverted (left/top at MaxValue, right/bottom at MinValue) so the
			// first control always replaces them. LoadControls returns before any sizing when
			// neither list exists, so this loop always sees at least one list.
			int itemsBoundingLeft = int.MaxValue,
				itemsBoundingTop = int.MaxValue,
				itemsBoundingRight = int.MinValue,
				itemsBoundingBottom = int.MinValue;

			// Only the two lists contribute to the bounding box; the description box, preview
			// panel and header label strip are docked and are added as fixed heights below instead
			// of through their positions.
			foreach (Control control in this.mainAreaPanel.Controls)
			{
				if (control is NavigatorDescriptionBox || control is NavigatorPreviewPanel || control == this.listHeaderLabelPanel)
					continue;

				if (control.Left < itemsBoundingLeft) itemsBoundingLeft = control.Left;
				if (control.Top < itemsBoundingTop) itemsBoundingTop = control.Top;
				if (control.Right > itemsBoundingRight) itemsBoundingRight = control.Right;
				if (control.Bottom > itemsBoundingBottom) itemsBoundingBottom = control.Bottom;
			}

			if (this.listHeaderLabelPanel != null) itemsBoundingBottom += this.listHeaderLabelPanel.Height;
			if (this.HasDescriptionBox) itemsBoundingBottom += this.descriptionBox.Height;
			if (this.footerPanel != null) itemsBoundingBottom += this.footerPanel.Height;
			if (this.headerPanel != null) itemsBoundingBottom += this.headerPanel.Height;

			if (this.previewPanel != null)
			{
				// The preview needs at least 210 pixels of content height plus every docked strip;
				// the form is grown to that height when the lists alone are shorter. Example:
				// lists 150 high with a 40 pixel label strip give 190, while the preview demands
				// 210 + 40 = 250, so 250 wins.
				int previewHeight = 210;

				if (this.descriptionBox != null) previewHeight += this.descriptionBox.Height;
				if (this.footerPanel != null) previewHeight += this.footerPanel.Height;
				if (this.headerPanel != null) previewHeight += this.headerPanel.Height;
				if (this.listHeaderLabelPanel != null) previewHeight += this.listHeaderLabelPanel.Height;

				itemsBoundingBottom = System.Math.Max(itemsBoundingBottom, itemsBoundingTop + previewHeight);
				// The preview is docked to the right, so its width is added beside the lists
				// rather than overlapping them.
				itemsBoundingRight += this.previewPanel.Width;
			}

			Rectangle itemsBounds = Rectangle.FromLTRB(itemsBoundingLeft, itemsBoundingTop, itemsBoundingRight, itemsBoundingBottom);
			// One pixel is added on every side for the border kept by DockPadding, so the width
			// grows by 2 * BORDER_WIDTH.
			itemsBounds.Inflate(BORDER_WIDTH, BORDER_WIDTH);

			// if we don't want to constrain the calulated size to the screen, just return now.
			if (!constrained)
				return itemsBounds.Size;

			Rectangle screenBounds = Infragistics.Win.Utilities.ScreenFromRectangle(this.DesktopBounds).Bounds;
			// Intersecting with the screen both caps the size and can shrink it further if the
			// items rectangle starts off-screen; the result is never larger than the unconstrained
			// size.
			Rectangle formBounds = Rectangle.Intersect(screenBounds, itemsBounds);
			return formBounds.Size;
		}

		private NavigatorDescriptionBox CreateDescriptionBox()
		{
			// The box holds one line in each of the three description fonts plus 60 pixels of
			// fixed spacing. Example: fonts 15, 13 and 13 high give 101 pixels.
			return new NavigatorDescriptionBox(this)
				{
					Height = GetItemDescriptionFontHeight( NavigatorDescriptionType.Header )
						+ GetItemDescriptionFontHeight( NavigatorDescriptionType.Body )
						+ GetItemDescriptionFontHeight( NavigatorDescriptionType.Body2 )
						+ 60
				};
		}

		private NavigatorPanel CreateFooterPanel()
		{
			return new NavigatorPanel(this, StyleUtils.Role.NavigatorDialogFooter)
				{
					Dock = DockStyle.Bottom,
					Height = GetItemDescriptionFontHeight( NavigatorDescriptionType.Body2 ) + 16
				};
		}

		private NavigatorLabel CreateHeaderLabel(string caption, bool bold)
		{
			NavigatorLabel l = new NavigatorLabel(this.dockManager, caption);

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = UltraControlBase.PreviewAppearanceFlags | AppearancePropFlags.FontData;

			if (null != l)
			{
				l.ResolveAppearance(ref appearance, ref requestedProps);
				
				Font f = appearance.CreateFont(this.Font);
				bool hasOwnedFont = (null != f);

				if (!hasOwnedFont)
					f = this.Font; 

				// Modify the height to add an extra borders so that the column
				// header will be larger than its font height to look good.
				l.Height = f.Height + 2 * INNER_LABEL_PADDING;

				// Only a font created here is disposed; the form's own Font is borrowed and must
				// stay alive.
				if (hasOwnedFont)
					f.Dispose();
			}

			return l;
		}
		private NavigatorPanel CreateHeaderPanel()
		{
			return new NavigatorPanel(this, StyleUtils.Role.NavigatorDialogHeader)
				{
					Dock = DockStyle.Top,
					Height = GetItemDescriptionFontHeight( NavigatorDescriptionType.Header ) + GetItemDescriptionFontHeight( NavigatorDescriptionType.Body ) + 30
				};
		}

		private NavigatorList CreateNavigatorList(ValueList items, int maxColumns, int maxItemsPerColumn)
		{
			// transfer items into the list
			NavigatorList theList = new NavigatorList(this, maxColumns, maxItemsPerColumn);
			// The items are moved, not copied: the caller's ValueList is emptied, so it cannot be
			// used to populate a second navigator.
			object[] allItems = items.ValueListItems.All;
			items.ValueListItems.Clear();

			foreach (ValueListItem item in allItems)
				theList.Items.ValueListItems.Add(item);

			// Size it momentarily so sizing info will be calculated correctly
			//
			theList.Size = new Size( 9999, 9999 );

			// Handle y-list events
			//
			theList.KeyDown						+= new System.Windows.Forms.KeyEventHandler(this.OnNavigatorListKeyDown);
			theList.SelectedIndexChanged		+= new EventHandler( this.OnNavigatorListSelectedIndexChanged );
			theList.SelectedItemActivated		+= new EventHandler( this.OnNavigatorListSelectedItemActivated );

			return theList;
		}

        internal static StyleUtils.Role DescriptionTypeToStyleRole(NavigatorDescriptionType descriptionType)
        {
            switch (descriptionType)
            {
                case NavigatorDescriptionType.Header:
                    return StyleUtils.Role.NavigatorItemDescHeader;
                case NavigatorDescriptionType.Body2:
                    return StyleUtils.Role.NavigatorItemDescBody2;
                default:
                    return StyleUtils.Role.NavigatorItemDescBody;
            }
        }

		private void FireSelectedIndexChanged()
		{
			if( this.SelectedIndexChanged != null )
				this.SelectedIndexChanged( this, EventArgs.Empty );
		}

		private void FireSelectedItemActivated()
		{
			if( this.SelectedItemActivated != null )
				this.SelectedItemActivated( this, EventArgs.Empty );
		}

		// Helper method to get the height of the item description fonts based on the current font.
		// Also, takes into account any custom appearances.
		//
		private int GetItemDescriptionFontHeight(NavigatorDescriptionType descriptionType)
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = UltraControlBase.PreviewAppearanceFlags;

			this.ResolveItemDescriptionAppearance(ref appearance, ref flags, descriptionType);
			Font itemDescriptionFont = appearance.CreateFont(this.Font);
			// CreateFont may return a new font that this method owns; when it returns null the
			// form's Font is used and must not be disposed.
			bool ownFont = true;

			try
			{
				if (itemDescriptionFont == null)
				{
					itemDescriptionFont = this.Font;
					ownFont = false;
				}

				return itemDescriptionFont.Height;
			}
			finally
			{
				if (ownFont)
					itemDescriptionFont.Dispose();
			}
		}

		private int GetItemIndexFromMdiChild(System.Windows.Forms.Form mdiChild)
		{
			if (this.HasMdiList)
			{
				for (int i=0; i<this.navListMdi.ItemCount; i++)
					if (this.navListMdi.Items.ValueListItems[i].DataValue == mdiChild)
						return i;
			}

			return -1;
		}

		private int GetItemIndexFromPane(DockablePaneBase pane)
		{
			if (this.HasPaneList)
			{
				for (int i=0; i<this.navListPanes.ItemCount; i++)
					if (this.navListPanes.Items.ValueListItems[i].DataValue == pane)
						return i;
			}

			return -1;
		}

		/// <summary>
		/// Returns the navigator list that contains the specified item
		/// </summary>
		private NavigatorList GetNavigatorListFromItem(ValueListItem item)
		{
			if (this.navListMdi != null && this.navListMdi.Items == item.ValueList)
				return this.navListMdi;

			if (this.navListPanes != null && this.navListPanes.Items == item.ValueList)
				return this.navListPanes;

			return null;
		}

		private void LoadControls(ValueList panes, ValueList mdiChildren, NavigatorSettings navSettings)
		{
			// Create an overall main area panel which will host the lists and the optional description and preview panels.
			//
			this.mainAreaPanel = new NavigatorPanel(this, StyleUtils.Role.NavigatorDialog);
			this.mainAreaPanel.Dock = DockStyle.Fill;
			this.Controls.Add(this.mainAreaPanel);

			// Create the panel in which we will host the labels for the lists.
			//
			this.listHeaderLabelPanel = new Panel();
			this.listHeaderLabelPanel.Dock = DockStyle.Top;
			this.listHeaderLabelPanel.BackColor = Color.Transparent;
			this.mainAreaPanel.Controls.Add(this.listHeaderLabelPanel);

			if( ( panes != null ) && ( panes.ValueListItems.Count > 0 ) )
			{
				// Create a pane list
				//
				this.navListPanes = CreateNavigatorList( panes, navSettings.PaneListMaxColumns, navSettings.MaxItemsPerColumn );
				this.navListPanes.Name = "Panes NavigatorList";
				this.mainAreaPanel.Controls.Add( this.navListPanes );

				// Create a header label for the Panes listbox here.
				headerLabelPane = this.CreateHeaderLabel(navSettings.PaneListCaption, true);
				listHeaderLabelPanel.Controls.Add(headerLabelPane);
			}

			if( ( mdiChildren != null ) && ( mdiChildren.ValueListItems.Count > 0 ) )
			{
				// Create a child forms list
				//
				this.navListMdi = CreateNavigatorList( mdiChildren, navSettings.MdiListMaxColumns, navSettings.MaxItemsPerColumn );
				this.navListMdi.Name = "MDI Children NavigatorList";
				this.mainAreaPanel.Controls.Add( this.navListMdi );

				// Create a header label for the Mdi form listbox here.
				headerLabelMdi = this.CreateHeaderLabel(navSettings.MdiListCaption, true);
				listHeaderLabelPanel.Controls.Add(headerLabelMdi);
			}

			// Make sure we have at least 1 list.  This can be false in the event delegates were
			// hooked into for the generate events to populate the lists, yet there are no panes or forms found.
			//
			System.Diagnostics.Debug.Assert( (this.HasMdiList || this.HasPaneList), "We should have at least 1 list for this Navigator to function" );
			// With no list there is nothing to lay out; the form stays at its designer size and
			// every selection member returns null or -1.
			if( !this.HasMdiList && !this.HasPaneList )
				return;

			int headerLabelHeight = Math.Max(this.headerLabelPane != null ? this.headerLabelPane.Height : 0,
											 this.headerLabelMdi  != null ? this.headerLabelMdi.Height  : 0);

			this.listHeaderLabelPanel.Height = headerLabelHeight;

			// If the preview panel is visible, create it and add it to the form
			//
			if( navSettings.IsPreviewVisibleResolved )
			{
				this.previewPanel = new NavigatorPreviewPanel(this);
				this.previewPanel.Dock = DockStyle.Right;
				this.previewPanel.Width = 213;
				this.mainAreaPanel.Controls.Add( this.previewPanel );
				this.previewPanel.BringToFront();
			}

			switch( navSettings.ItemDescriptionLocationResolved )
			{
				case NavigatorItemDescriptionLocation.BelowLists:

					// Create the description panel and add it to the form
					//
					this.descriptionBox = CreateDescriptionBox();
					this.descriptionBox.Dock = DockStyle.Bottom;
					this.descriptionBox.Name = "Description Box";
					this.mainAreaPanel.Controls.Add( this.descriptionBox );
					break;

				case NavigatorItemDescriptionLocation.HeaderAndFooter:

					this.footerPanel = CreateFooterPanel();
					this.Controls.Add( this.footerPanel );

					this.headerPanel = CreateHeaderPanel();
					this.Controls.Add( this.headerPanel );
					break;
			}

			// The form should never be bigger than the screen
			//
			this.DesktopBounds = Infragistics.Win.Utilities.ScreenFromRectangle(this.DesktopBounds).Bounds;
			
			// Start the header labels at 0, 0 and the lists just below the header labels so we can
			// walk them along the width, as appropriate.
			//
			Point pointOfControl = new Point( 0, 0 );
			Point pointOfList = pointOfControl;
			// Lists start directly under the header label strip, and the MDI list starts where the
			// pane list ends, so the two sit side by side.
			pointOfList.Offset( 0, this.listHeaderLabelPanel.Height );

			if( this.HasPaneList )
			{
				// Set the location of the panes menu to the top left
				//
				this.navListPanes.Location = pointOfList;

				// Perform auto sizing
				//
				Size s = this.navListPanes.AutoFit();
				pointOfList.Offset(s.Width, 0);

				this.headerLabelPane.Location = pointOfControl;

				this.headerLabelPane.Width = this.navListPanes.Width;
				pointOfControl.Offset(this.headerLabelPane.Width, 0);
			}

			if( this.HasMdiList )
			{
				// Set the location of the mdi forms menu to the right of the panes menu
				//
				this.navListMdi.Location = pointOfList;

				// Perform auto sizing
				//
				this.navListMdi.AutoFit();

				this.headerLabelMdi.Location = pointOfControl;

				this.headerLabelMdi.Width = this.navListMdi.Width;
			}

			Size tagSize = new Size( 1, 1 );

			// Rather than showing the form and then having to hide it, calculate its size manually.
			//
			this.MinimumSize = tagSize;
			Size size = this.CalculateFormSize(false);
			Size constrainingSize = this.CalculateFormSize(true);

			// Reduce the width of a list by the width that does not fit on the screen so that
			// the form does not run off the edge of the screen.
			//
			int widthToAdd = size.Width - constrainingSize.Width;
			System.Diagnostics.Debug.Assert(widthToAdd >= 0, "The constrained size has to be at most the same as the calculated size!");

			if (0 < widthToAdd)
			{
				if (this.HasMdiList)
				{
					this.navListMdi.Width -= widthToAdd;
					this.navListMdi.AutoFit(true);

					this.headerLabelMdi.Width = this.navListMdi.Width;
				}
				else
				{
					this.navListPanes.Width -= widthToAdd;
					this.navListPanes.AutoFit(true);

					this.headerLabelPane.Width = this.navListPanes.Width;
				}
			}

			// The final size is computed after the width reduction so it reflects the refitted
			// list.
			this.Size = this.CalculateFormSize(true);

			// If we have both lists and their heights are different, sync them up
			//
			if( this.HasPaneList && this.HasMdiList && this.navListPanes.Height != this.navListMdi.Height )
			{
				// Set the height of the shortest list to the height of the biggest one
				//
				if( this.navListPanes.Height < this.navListMdi.Height )
					this.navListPanes.Height = this.navListMdi.Height;
				else
					this.navListMdi.Height = this.navListPanes.Height;
			}
		}

		private void OnNavigatorListKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// Do not close on the navigation keys or the tab key.
			//
			if ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Return || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Tab )
				return;

			this.Close();
		}

		private void OnNavigatorListSelectedIndexChanged( object sender, EventArgs e )
		{
			NavigatorList navList = sender as NavigatorList;

			// Nothing's selected - yet - don't fire di event
			//
			if( navList.SelectedIndex < 0 )
				return;

			// Document's telling us what we've selected
			//
			this.FireSelectedIndexChanged();

			// Repaints immediately so the new highlight shows before slower handlers run.
			this.Update(); // Immediate feedback of selection, while event bubbles up for generation of item info (esp. slow w/ pane forms)
		}

		private void OnNavigatorListSelectedItemActivated( object sender, EventArgs e )
		{
			this.FireSelectedItemActivated();
		}

		internal void ResolveItemDescriptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, NavigatorDescriptionType descriptionType)
		{
			bool isHeader = descriptionType == NavigatorDescriptionType.Header;
			NavigatorSettings settings = this.NavigatorSettings;
			AppStyling.ResolutionOrderInfo orderInfo;
			// orderInfo decides whether the style role is applied before, after or instead of the
			// control's own appearance settings; the same order is kept for every role below.
			Infragistics.Win.AppStyling.UIRole itemRole				= StyleUtils.GetRole(this.DockManager, DescriptionTypeToStyleRole(descriptionType), out orderInfo);
			Infragistics.Win.AppStyling.UIRole description			= StyleUtils.GetRole(this.DockManager, StyleUtils.Role.NavigatorItemDescArea);
			Infragistics.Win.AppStyling.UIRole descriptionFooter	= StyleUtils.GetRole(this.DockManager, StyleUtils.Role.NavigatorDialogFooter);
			Infragistics.Win.AppStyling.UIRole descriptionHeader	= StyleUtils.GetRole(this.DockManager, StyleUtils.Role.NavigatorDialogHeader);

			if (orderInfo.UseStyleBefore)
				itemRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			if (orderInfo.UseControlInfo)
			{
				if (isHeader)
				{
					if (null != settings.ItemDescriptionHeaderAppearance)
						settings.ItemDescriptionHeaderAppearance.MergeData(ref appearance, ref requestedProps);
				}
				else
				{
					if (null != settings.ItemDescriptionBodyAppearance)
						settings.ItemDescriptionBodyAppearance.MergeData(ref appearance, ref requestedProps);
				}	
			}
			if (orderInfo.UseStyleAfter)
				itemRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			// We only want to process certain properties for description header areas -- not properties
			// such as font sizes and alignment.
			//
			AppearancePropFlags toRestore = requestedProps & (AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle);
			requestedProps = requestedProps & ~(AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle);
			if ((settings.ItemDescriptionLocationResolved == NavigatorItemDescriptionLocation.HeaderAndFooter))
			{
				switch (descriptionType)
				{
					case NavigatorDescriptionType.Header:
					case NavigatorDescriptionType.Body:
					{
                        if (orderInfo.UseStyleBefore)
                            descriptionHeader.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

						if (orderInfo.UseControlInfo && settings.HasHeaderAreaAppearance)
							settings.HeaderAreaAppearance.MergeData(ref appearance, ref requestedProps);

						if (orderInfo.UseStyleAfter)
                            descriptionHeader.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

						break;
					}
					case NavigatorDescriptionType.Body2:
                        if (orderInfo.UseStyleBefore)
							descriptionFooter.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

						if (orderInfo.UseControlInfo && settings.HasFooterAreaAppearance)
							settings.FooterAreaAppearance.MergeData(ref appearance, ref requestedProps);

						if (orderInfo.UseStyleAfter)
							descriptionFooter.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

						break;
				}
			}

            if (orderInfo.UseStyleBefore)
                description.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			if (orderInfo.UseControlInfo)
			{
				if (null != settings.ItemDescriptionAreaAppearance)
					settings.ItemDescriptionAreaAppearance.MergeData(ref appearance, ref requestedProps);

				if (null != settings.Appearance)
					settings.Appearance.MergeData(ref appearance, ref requestedProps);
			}

			if (orderInfo.UseStyleAfter)
				description.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			// Restore any the properties we threw away above;
			requestedProps |= toRestore;

			if ((requestedProps & AppearancePropFlags.TextTrimming) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming))
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacter;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ((requestedProps & AppearancePropFlags.FontData) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontData))
			{
				// Only bold is forced here; the font size still comes from the form's Font when
				// nothing else sets it.
				appearance.FontData.Bold = isHeader ? DefaultableBoolean.True : DefaultableBoolean.False;
				requestedProps &= ~AppearancePropFlags.FontData;
			}

			// Ensure that appearance has a background and foreground colour.
			//
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				// White text is the default only for the header line of a VS2008-style
				// header-and-footer layout; other descriptions leave ForeColor unresolved.
				if (isHeader && NavigatorItemDescriptionLocation.HeaderAndFooter == this.NavigatorSettings.ItemDescriptionLocationResolved && this.NavigatorSettings.IsVisualStudio2008StyleDialog)
				{
					appearance.ForeColor = Color.White;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
			{
				appearance.BackColor2 = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}
		}

		private void SetInitialSelectedIndexAsync()
		{
			// Selection priority: the active pane, then the active MDI child, then the first pane,
			// then the first MDI child. The first branch selects -1 if the active pane is not in
			// the list.
			if( this.activePane != null && this.HasPaneList )
			{
				Utilities.FocusControl(this.navListPanes);
				this.navListPanes.SelectedIndex = this.GetItemIndexFromPane(this.activePane);
			}
			else if( this.activeMdiChild != null && this.HasMdiList )
			{
				// Reset the current item
				//
				Utilities.FocusControl(this.navListMdi);

				// The first item will normally be what's selected but if the
				// shift key was down then we want the last item.
				int index = 0;
				int itemCount = this.navListMdi.Items.ValueListItems.Count;
				if (!wasShiftKeyDownInitially)
				{
					// Make sure we can select at least 2 entries.  If we don't have 2 entries,
					// or we have just one entry, select the one entry (it'll be the lastselected).
					if (itemCount >= 2)
						index = 1;
				}
				else
				{
					index = itemCount - 1;
				}

				this.navListMdi.SelectedIndex = index;
			}
			else if( this.HasPaneList )
			{
				Utilities.FocusControl(this.navListPanes);
				this.navListPanes.SelectedIndex = 0;
			}
			else if( this.HasMdiList )
			{
				Utilities.FocusControl(this.navListMdi);
				this.navListMdi.SelectedIndex = 0;
			}
		}

		#endregion Private Methods

		#region Public Properties

		#region ButtonStyle

		/// <summary>
		/// Gets the button style in effect.
		/// </summary>
		public UIElementButtonStyle ButtonStyle
		{
			get {return this.buttonStyle;}
		}

		#endregion // ButtonStyle
		
		#region ControlElement

		internal NavigatorFormUIElement ControlElement
		{
			get 
			{ 
				if (this.controlElement == null)
					this.controlElement = new NavigatorFormUIElement(this, dockManager);

				return this.controlElement;
			}
		}

		#endregion ControlElement

		#region ConstrainingSize

		/// <summary>
		/// Gets the constraining size which indicates the available size
		/// within which a child control can be contained.
		/// </summary>
		public System.Drawing.Size ConstrainingSize
		{
			get
			{
				Size formSize = this.Size;
				// Removes the two border pixels (BORDER_WIDTH on top and bottom).
				formSize.Height -= 2;

				if (this.listHeaderLabelPanel != null)
					formSize.Height -= this.listHeaderLabelPanel.Height;

				if (this.HasDescriptionBox)
					formSize.Height -= this.descriptionBox.Height;

				if (this.footerPanel != null)
					formSize.Height -= this.footerPanel.Height;

				if (this.headerPanel != null)
					formSize.Height -= this.headerPanel.Height;

				return formSize;
			}
		}

		#endregion ConstrainingSize

		#region HasDescriptionBox

		public bool HasDescriptionBox
		{
			get { return null != this.descriptionBox; }
		}
		#endregion HasDescriptionBox

		#region HasMdiList

		public bool HasMdiList { get { return this.navListMdi != null; } }

		#endregion HasMdiList

		#region HasPaneList
		
		public bool HasPaneList { get { return this.navListPanes != null; } }

		#endregion HasPaneList

		#region ImageForHeaderText
		// Option to include the icon of the selected item in the header.
		//
		internal Image ImageForHeaderText
		{
			get
			{
				if (!this.NavigatorSettings.IsItemIconVisibleInHeaderResolved)
					return null;

				ValueListItem item = this.SelectedItem;

				if (item == null)
					return null;

				NavigatorList navigator = this.GetNavigatorListFromItem(item);

				if (navigator == null)
					return null;

				int index = navigator.Items.ValueListItems.IndexOf(item);

				if (index < 0)
					return null;

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Image;

				navigator.ResolveItemAppearance(ref appearance, ref requestedProps, index, false);

				if (appearance.Image == null)
					return null;

				return appearance.GetImage(this.DockManager.ImageList);
			}
		}
		#endregion //ImageForHeaderText

		#region SelectedItem

		public ValueListItem SelectedItem
		{
			get
			{
				// An item counts as selected only in the list that has focus; a selection in an
				// unfocused list is ignored.
				if( this.HasPaneList && this.navListPanes.Focused && this.navListPanes.SelectedIndex > -1 )
					return this.navListPanes.SelectedItem;

				if( this.HasMdiList && this.navListMdi.Focused && this.navListMdi.SelectedIndex > -1 )
					return this.navListMdi.SelectedItem;

				return null;
			}
		}

		#endregion SelectedItem

		#region IsSelectedItemInPaneList

		public bool IsSelectedItemInPaneList
		{
			get
			{
				ValueListItem selected = this.SelectedItem;
				if ( selected == null )
					return true;	// selected item is no item or a control, this is considered pane

				if ( this.HasPaneList && this.navListPanes.Items.ValueListItems.Contains( selected ) )
					return true;	// selected item is in pane list

				return false;
			}
		}

		#endregion IsSelectedItemInPaneList

		#region NavigatorListCount

		internal int NavigatorListCount
		{
			get
			{
				int count = 0;

				if (null != this.navListMdi)
					count++;

				if (null != this.navListPanes)
					count++;

				return count;
			}
		}

		#endregion //NavigatorListCount

		#region NavigatorSettings

		internal NavigatorSettings NavigatorSettings { get { return this.dockManager.NavigatorSettings; } }
		#endregion //NavigatorSettings
		
		#region SelectedItemDescriptionInfo
		internal NavigatorItemDescriptionInfo SelectedItemDescriptionInfo
		{
			get 
			{
				ValueListItem selected = this.SelectedItem;

				if (null == selected)
					return null;

				return selected.Tag as NavigatorItemDescriptionInfo;
			}
		}
		#endregion //SelectedItemDescriptionInfo

		#endregion // Public Properties

		#region Public Methods

		// Whether its due to overflow or toggling between the two lists, refocus the other list.
		//
		public void DeactivateList(NavigatorList navList, System.Windows.Forms.Keys lastNonInputKey)
		{
			if (navList == this.navListMdi)
			{
				if (this.navListPanes == null)
					return;

				Utilities.FocusControl(this.navListPanes);

				switch (lastNonInputKey)
				{
					case Keys.Up:
						this.navListPanes.SelectedIndex = this.navListPanes.ItemCount - 1;
						break;
					case Keys.Down:
						this.navListPanes.SelectedIndex = 0;
						break;
					case Keys.Left:
					{
						if (this.HasMdiList)
						{
							int visibleIndex = this.navListMdi.SelectedItemVisibleIndex;
							this.navListPanes.SetSelectedIndexFromVisibleIndex(visibleIndex, false);
						}

						break;
					}
					case Keys.Right:
					{
						if (this.HasMdiList)
						{
							int visibleIndex = this.navListMdi.SelectedItemVisibleIndex;
							this.navListPanes.SetSelectedIndexFromVisibleIndex(visibleIndex, true);
						}
						break;
					}
				}
				
				this.navListMdi.SelectedIndex = -1;
			}
			else
			{
				if (this.navListMdi == null)
					return;

				Utilities.FocusControl(this.navListMdi);

				switch (lastNonInputKey)
				{
					case Keys.Up:
						this.navListMdi.SelectedIndex = this.navListMdi.ItemCount - 1;
						break;
					case Keys.Down:
						this.navListMdi.SelectedIndex = 0;
						break;
					case Keys.Left:
					{
						if (this.HasPaneList)
						{
							int visibleIndex = this.navListPanes.SelectedItemVisibleIndex;
							this.navListMdi.SetSelectedIndexFromVisibleIndex(visibleIndex, false);
						}
						break;
					}
					case Keys.Right:
					{
						if (this.HasPaneList)
						{
							int visibleIndex = this.navListPanes.SelectedItemVisibleIndex;
							this.navListMdi.SetSelectedIndexFromVisibleIndex(visibleIndex, true);
						}
						break;
					}
				}

				this.navListPanes.SelectedIndex = -1;
			}
		}
		#endregion // Public Methods

		#region DockManager
		public UltraDockManager DockManager
		{
			get { return this.dockManager; }
		}
		#endregion // DockManager

		#region ButtonStyleScrollButton
		/// <summary>
		/// Resolved button style used for the up and down scroll buttons.
		/// </summary>
		public Infragistics.Win.UIElementButtonStyle ButtonStyleScrollButton
		{
			get
			{
				object val = null;

				if (!StyleUtils.GetCachedPropertyVal(
					this.dockManager,
					StyleUtils.CachedProperty.ButtonStyleNavigatorScrollButton,
					out val))
				{
					UIElementButtonStyle fallbackValue = this.buttonStyle;

					// Only these styles carry over to the scroll buttons; every other style falls
					// back to Button3D. The result is cached on the dock manager, so later changes
					// to this form's style are not seen once cached.
					switch (fallbackValue)
					{
						case UIElementButtonStyle.VS2005FormDialogButton:
						case UIElementButtonStyle.FlatBorderless:
						case UIElementButtonStyle.WindowsXPCommand:
							break;
						default:
							fallbackValue = UIElementButtonStyle.Button3D;
							break;
					}

					val = StyleUtils.CacheButtonStylePropertyValue(
						this.dockManager,
						StyleUtils.CachedProperty.ButtonStyleNavigatorScrollButton,
						StyleUtils.Role.NavigatorScrollButtonItem,
						UIElementButtonStyle.Default,
						fallbackValue);
				}

				return (UIElementButtonStyle)val;
			}
		}
		#endregion //ButtonStyleScrollButton

		#region ButtonStyleItem
		/// <summary>
		/// Resolved button style used for list items.
		/// </summary>
		public Infragistics.Win.UIElementButtonStyle ButtonStyleItem
		{
			get
			{
				object val = null;

				if (!StyleUtils.GetCachedPropertyVal(
					this.dockManager,
					StyleUtils.CachedProperty.ButtonStyleNavigatorItem,
					out val))
				{
					UIElementButtonStyle fallbackValue = this.buttonStyle;

					// Same fallback and caching rule as ButtonStyleScrollButton, applied to list
					// items.
					switch (fallbackValue)
					{
						case UIElementButtonStyle.VS2005FormDialogButton:
						case UIElementButtonStyle.FlatBorderless:
						case UIElementButtonStyle.WindowsXPCommand:
							break;
						default:
							fallbackValue = UIElementButtonStyle.Button3D;
							break;
					}

					val = StyleUtils.CacheButtonStylePropertyValue(
						this.dockManager,
						StyleUtils.CachedProperty.ButtonStyleNavigatorItem,
						StyleUtils.Role.NavigatorItem,
						UIElementButtonStyle.Default,
						fallbackValue);
				}

				return (UIElementButtonStyle)val;
			}
		}
		#endregion //ButtonStyleItem

		#region IOwnedForm
		Control IOwnedForm.Owner
		{
			get
			{
				if (null != this.dockManager)
					return this.dockManager.HostControl;

				return null;
			}
		}
		#endregion //IOwnedForm
		
		#region BorderColor
		/// <summary>
		/// Returns the resolved color used for the borders this form
		/// </summary>
		public Color BorderColor
		{
			get
			{
				NavigatorSettings settings = this.NavigatorSettings;
				// An explicit border colour in the settings wins over every style-based colour.
				if ( settings.HasAppearance && false == settings.Appearance.BorderColor.IsEmpty )
					return settings.Appearance.BorderColor;

				if( this.ButtonStyle == UIElementButtonStyle.WindowsXPCommand )
					return Office2003ColorTable.Colors.ToolBorder;

				switch ( settings.NavigatorStyleResolved )
				{
					default:
					case NavigatorStyle.VisualStudio2005:
						// Default
						return VisualStudio2005ColorTable.Colors.ToolBorder;

					case NavigatorStyle.VisualStudio2008XP:
						return System.Drawing.SystemColors.Control;

					case NavigatorStyle.VisualStudio2008Vista:
						return Color.FromArgb(110, 150, 213);
				}
			}
		}
		#endregion //BorderColor
	}
}
