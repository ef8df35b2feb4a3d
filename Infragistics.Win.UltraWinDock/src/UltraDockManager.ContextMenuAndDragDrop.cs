using System;

using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win;

using System.Drawing.Design;
using System.Drawing;
using Point = System.Drawing.Point;
using SizeF = System.Drawing.SizeF;
using Size = System.Drawing.Size;
using System.Windows.Forms;

using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.IO.IsolatedStorage;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared.Serialization;
using System.Collections.Generic;
using Infragistics.Win.IGControls;

using Infragistics.Win.UltraWinTabs;
using System.Configuration;


namespace Infragistics.Win.UltraWinDock
{
	using Appearance = Infragistics.Win.Appearance;
	using IUltraLicensedComponent = Infragistics.Shared.IUltraLicensedComponent;

	/// <summary>
	/// UltraDockManager component is a powerful user interaction component providing windows and appearances across the entire application, similar to IDE's DockingWindow user interface. UltraDockManager provides many sophisticated user interface features including docking, drag and drop, autohide, unpin, dockable windows, floating dockable windows, keyboard support and IDE-like user interface. UltraDockManager provides Office 2003 look and feel integration out of the box.
    /// </summary>
    public partial class UltraDockManager : UltraComponentControlManagerBase

        , IUltraLicensedComponent
        , ISupportInitialize  
        , ISerializable
        , IDeserializationCallback
        , IImageListProvider
        , IPersistComponentSettings
	{
		#region Context Menu

		private void OnMenuPopup( object sender, EventArgs e )
		{
			Point cursorLoc = System.Windows.Forms.Control.MousePosition;

			Control ctl = ((ContextMenu)this.ContextMenu).SourceControl;
			// The menu is rebuilt on every popup. Each early return below therefore leaves it
			// empty.
			ContextMenu.MenuItems.Clear( );

			if ( null == ctl || ctl.IsDisposed )
				return;

			// An MDI child form always gets all three items. Its Hide and Float items are enabled
			// from the pane's settings, and its Dockable item is left enabled and unchecked.
			if ( ctl is MdiChildFormBase )
			{
				DockableControlPane pane = ((MdiChildFormBase)ctl).Pane;

				IGMenuItem menuItemClose	= new IGMenuItem();
				IGMenuItem menuItemF		= new IGMenuItem();
				IGMenuItem menuItemR		= new IGMenuItem();

				menuItemClose.Text			= SR.GetString("ContextMenuHide");
				menuItemF.Text				= SR.GetString("ContextMenuFloating");
				menuItemR.Text				= SR.GetString("ContextMenuDockable");

				menuItemClose.Click			+= new System.EventHandler(this.MenuItemClickHandler);
				menuItemF.Click				+= new System.EventHandler(this.MenuItemClickHandler);
				menuItemR.Click				+= new System.EventHandler(this.MenuItemClickHandler);

				menuItemClose.Tag			= new MenuItemInfo( pane, MenuItemAction.Hide );
				menuItemF.Tag				= new MenuItemInfo( pane, MenuItemAction.Float );
				menuItemR.Tag				= new MenuItemInfo( pane, MenuItemAction.MdiChild );

				menuItemClose.Enabled		= pane.IsButtonEnabled( PaneButton.Close );
				menuItemF.Enabled			= pane.SettingsResolved.AllowFloating == DefaultableBoolean.True;

				ContextMenu.MenuItems.AddRange( new MenuItem[] { menuItemClose, menuItemF, menuItemR } );
				return;
			}

			// convert the cursorLoc to the ctl system
			cursorLoc = ctl.PointToClient( cursorLoc );

			if ( ctl.ClientRectangle.Contains( cursorLoc ) )
			{
				try
				{
					// Assert window permissions, where allowed, to look up the child control.
					//
					UIPermission uiPermission = new UIPermission(UIPermissionWindow.AllWindows);

					// The assert is made only where it is allowed. A SecurityException is
					// swallowed, and menu building then continues as if no child were found.
					if(Infragistics.Win.Utilities.CanAssert)
						uiPermission.Assert();
					
					// Right-clicking over a visible hosted child control, rather than over the
					// docking chrome, leaves the menu empty.
					Control cursorControl = ctl.GetChildAtPoint(cursorLoc, GetChildAtPointSkip.Invisible);

					if ( null != cursorControl )
						return;

					CodeAccessPermission.RevertAssert();
				}
				catch (SecurityException)
				{
				}
			}
				
			// In an unpinned tab area the menu lists one Activate item per tab, in group and tab
			// order.
			if ( ctl is UnpinnedTabArea )
			{
				UnpinnedTabArea unpinnedTabArea = (UnpinnedTabArea)ctl;
				foreach ( TabManagerBase tabManager in unpinnedTabArea.TabGroups )
				{
					foreach ( ITabItem item in tabManager.Tabs )
					{
						// Tab items that are not DockablePaneBase still get an item, with a null
						// pane in the tag.
						DockablePaneBase pane = item as DockablePaneBase;
								
						IGMenuItem menuItem = new IGMenuItem();
						menuItem.Text = item.Text;
						menuItem.Tag = new MenuItemInfo( pane, MenuItemAction.Activate );
						menuItem.Click += new System.EventHandler(this.MenuItemClickHandler);
						ContextMenu.MenuItems.Add( menuItem );
					}
				}
				return;
			}
			else if ( ctl is WindowDockingArea || ctl is DockableWindow )
			{
				Infragistics.Win.UIElement element = ((IUltraControlElement)ctl).MainUIElement.ElementFromPoint( cursorLoc );

				if ( null == element )
					return;

				// A right-click on a splitter between panes shows no menu.
				if ( element is PaneSplitterUIElementBase )
					return;

				DockablePaneBase pane = element.GetContext( typeof(DockablePaneBase) ) as DockablePaneBase;
				if ( null == pane )
					return;

				Infragistics.Win.UltraWinTabs.TabRowUIElement tabRow = element.GetAncestor(typeof(Infragistics.Win.UltraWinTabs.TabRowUIElement)) as Infragistics.Win.UltraWinTabs.TabRowUIElement;
				// A right-click on a group's tab row acts on the selected tab pane, not on the
				// group itself.
				if ((null != tabRow) && (pane is DockableGroupPane))
				{
					DockableGroupPane groupPane = (DockableGroupPane)pane;
					pane = groupPane.SelectedTabPane;
				}

				IGMenuItem menuItemClose	= new IGMenuItem();
				IGMenuItem menuItemF		= new IGMenuItem();
				IGMenuItem menuItemR		= null;

				bool isFloating				= pane.DockedState == DockedState.Floating;

				menuItemClose.Text			= SR.GetString("ContextMenuHide");
				menuItemF.Text				= SR.GetString("ContextMenuFloating");

				menuItemClose.Click			+= new System.EventHandler(this.MenuItemClickHandler);
				menuItemF.Click				+= new System.EventHandler(this.MenuItemClickHandler);

				menuItemClose.Tag			= new MenuItemInfo( pane, MenuItemAction.Hide );
				menuItemF.Tag				= new MenuItemInfo( pane, MenuItemAction.Float );

				// A DockableControlPane may be converted back and forth from an mdi child.
				if(this.CanCreateMdiChildForms && pane is DockableControlPane && pane.SettingsResolved.CanDisplayAsMdiChild == DefaultableBoolean.True)
				{
					menuItemR = new IGMenuItem();

					menuItemR.Text				= SR.GetString("ContextMenuDockable");
					menuItemR.Click				+= new System.EventHandler(this.MenuItemClickHandler);

					menuItemR.Tag				= new MenuItemInfo( pane, MenuItemAction.MdiChild );
					menuItemR.Checked			= true;

					if ( pane.IsUnpinned )
						menuItemR.Enabled = false;

                    ContextMenu.MenuItems.Add( menuItemR );
                }

				// While a pane is unpinned, the Hide and Float items are disabled, along with the
				// Dockable item above.
				if ( pane.IsUnpinned )
				{
					menuItemClose.Enabled = false;
					menuItemF.Enabled = false;
				}
				else
				{
					menuItemClose.Enabled = pane.IsButtonEnabled( PaneButton.Close );
					// A floating pane keeps Float enabled whatever AllowFloating says, so that it
					// can always be docked again.
					if ( !isFloating )
						menuItemF.Enabled = pane.SettingsResolved.AllowFloating == DefaultableBoolean.True;					
				}

				menuItemF.Checked = isFloating;

				// Auto Hide is offered only for non-floating panes, and only when the pin button
				// is shown.
				if ( !isFloating && this.ShowPinButton )
				{
					IGMenuItem menuItemA = new IGMenuItem();

					menuItemA.Text				= SR.GetString("ContextMenuAutoHide");							
					menuItemA.Click				+= new System.EventHandler(this.MenuItemClickHandler);
					menuItemA.Tag				= new MenuItemInfo( pane, MenuItemAction.AutoHide );
					menuItemA.Checked			= pane.IsUnpinned;
					menuItemA.Enabled			= pane.IsButtonEnabled( PaneButton.Pin );

					ContextMenu.MenuItems.AddRange( new MenuItem[] { menuItemClose, menuItemF, menuItemA } );
				}
				else
					ContextMenu.MenuItems.AddRange( new MenuItem[] { menuItemClose, menuItemF } );
			}
		}

		#endregion // Context Menu

		#region UltraLogicalComponent Overrides

		/// <summary>
		/// Called by the infrastructure when one of this object's properties has changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPropertyChanged( Infragistics.Win.PropertyChangedEventArgs e )
		{
			// Style-related properties invalidate the cached resolved style values before the
			// notification is suppressed below, so the cache is dirtied even during design-time
			// initialization, disposal or loading from a stream.
			if( e.ChangeInfo.PropId is PropertyIds )
			{
				switch ( (PropertyIds)e.ChangeInfo.PropId )
				{
					case PropertyIds.BorderStyleUnpinnedTabArea:
					case PropertyIds.BorderStyleSplitterBars:
					case PropertyIds.CaptionButtonStyle:
					case PropertyIds.WindowStyle:
					case PropertyIds.CaptionStyle:
					case PropertyIds.UnpinnedTabStyle:
					case PropertyIds.VerticalCaptionGrabHandleHeight:
					case PropertyIds.HorizontalCaptionGrabHandleWidth:
					case PropertyIds.DragIndicatorStyle:
						StyleUtils.DirtyCachedPropertyVals( this );
						break;
				}
			}

			// Change notifications are not passed on during design-time initialization, disposal
			// or stream loading.
			if ( this.IsDesignMode && this.initializingComponent )
				return;

            if (this.IsDisposing)
                return;

            if (this.isLoadingFromStream)
                return;

			base.OnPropertyChanged( e );
		}
		#endregion // UltraLogicalComponent Overrides

		/// <summary>
		/// Without a host control the rectangle is returned unchanged.
		/// </summary>
		internal Rectangle RectangleToScreen(Rectangle rect)
		{
			return null != this.HostControl ? this.HostControl.RectangleToScreen( rect ) : rect;
		}

		internal Rectangle RectangleToClient(Rectangle rect)
		{
			return null != this.HostControl ? this.HostControl.RectangleToClient( rect ) : rect;
		}
		

		#region Logging functions


		/// <summary>
		/// Calls to this method are compiled only in DEBUG builds.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		internal static void LogEvent( string message )
		{		
		}


		#endregion // Logging functions
		

		// ProcessMnemonic enables mnemonic support in the docking pane system.
		//

		/// <summary>
		/// Gives a Control the chance to perpetuate a call to ProcessMnemonic to one of its children.
		/// </summary>
		/// <param name="charCode">Mnemonic to process.</param>
		/// <param name="control">Control to process it with. It first checks if the mnemonic belongs to that control and if so passes it to the control, returning false if it doesn't.</param>
		/// <returns>true if this control handled the mnemoic, else returns false</returns>
		protected internal virtual bool ProcessMnemonic( char charCode, Control control )
		{
			// A hidden control, or a disabled or hidden manager, never handles mnemonics.
			if ( null == control || !control.Visible )
				return false;

			if ( !this.Enabled || !this.Visible )
				return false;
			
			if ( control is AutoHideControl )
			{
				foreach ( DockableControlPane pane in this.ControlPanes )
				{
					// Only unpinned panes that still have a dock area are considered. The first
					// one whose mnemonic matches handles the key, and the loop stops there.
					if ( null != pane.DockAreaPane && pane.IsUnpinned && pane.IsMnemonic( charCode ) )
						return pane.ProcessMnemonic( charCode );
				}
			}
			else if ( control is DockableWindow )
			{
				DockablePaneBase pane = ((DockableWindow)control).Pane;
				if ( null == pane )
					return false;

				return pane.ProcessMnemonic( charCode );
			}
			else if ( control is UnpinnedTabArea )
			{
				UnpinnedTabArea unpinnedTabArea = (UnpinnedTabArea)control;
				foreach ( UnpinnedTabManager tabManager in unpinnedTabArea.TabGroups )
				{
					foreach ( ITabItem tabItem in tabManager.Tabs )
					{
						DockablePaneBase pane = tabItem as DockablePaneBase;

						if ( null != pane && pane.IsMnemonic( charCode ) )
							return pane.ProcessMnemonic( charCode );
					}
				}
			}
			else if ( control is WindowDockingArea )
			{
				WindowDockingArea wda = (WindowDockingArea)control;
				// The docking area's root pane is searched recursively for a matching mnemonic.
				return this.ProcessMnemonic( charCode, (DockableGroupPane)wda.Pane );
			}

			return false;
		}

		/// <summary>
		/// Searches depth first. Nested groups are tried before the pane's own mnemonic, and the
		/// group itself is tried last.
		/// </summary>
		private bool ProcessMnemonic( char charCode, DockableGroupPane group )
		{
			if ( null == group )
				return false;

			foreach ( DockablePaneBase pane in group.Panes )
			{
				if ( pane is DockableGroupPane && this.ProcessMnemonic( charCode, (DockableGroupPane)pane ) )
					return true;

				if ( pane.IsMnemonic( charCode ) )
					return pane.ProcessMnemonic( charCode );
			}

			return group.ProcessMnemonic( charCode );
		}

		private void InitializeAllowDrop( bool value )
		{
			// Does nothing before initialization is complete. It also does nothing off an STA
			// thread, where AllowDrop cannot be set.
			if ( !this.IsInitialized )
				return;

            // Under vsa and in asp.net, DragDrop operation is not supported. Any attempt to
            // access AllowDrop will result in exceptions.
            //
			if ( !this.CanSetAllowDrop )
				return;

			try
			{
				UIPermission permission = new UIPermission( UIPermissionClipboard.AllClipboard );
				// If the demand fails, no control's AllowDrop is changed, and the exception is
				// swallowed.
				permission.Demand( );

				// Set AllowDrop on all unpinned tab areas.
				//
				foreach ( UnpinnedTabArea unpinnedTabAreas in this.UnpinnedTabAreas )
					unpinnedTabAreas.AllowDrop = value;

				// Set AllowDrop on all those WindowingDockingAreas.
				//
				foreach ( WindowDockingArea wda in this.WindowDockingAreas )
					wda.AllowDrop = value;

				// Set AllowDrop on all the dockable windows.
				//
				foreach ( DockableWindow dockableWindow in this.DockableWindows )
					dockableWindow.AllowDrop = value;

				// Check and make changes to floating windows' AllowDrop.
				//
				foreach ( FloatingWindowContainer container in this.FloatingWindows )
					container.AllowDrop = value;

				if ( null != this.AutoHideControl )
					this.AutoHideControl.AllowDrop = value;
			}
			catch ( System.Security.SecurityException )
			{
			}
		}

		/// <summary>
		/// Sets AllowDrop on one control. A failed permission demand leaves it unchanged without
		/// raising an error.
		/// </summary>
		private void InitializeAllowDrop( Control control, bool value )
		{
			try
			{
				UIPermission permission = new UIPermission( UIPermissionClipboard.AllClipboard );
				permission.Demand( );

				control.AllowDrop = value;
			}
			catch ( System.Security.SecurityException )
			{
			}			
		}

        // Under vsa and in asp.net, DragDrop operation is not supported. Any attempt to
        // access AllowDrop will result in exceptions.
        //
		private bool CanSetAllowDrop
		{
			// Drag and drop requires a single-threaded apartment, so AllowDrop is set only on STA
			// threads.
			get
			{
				// Under vsa and in asp.net, DragDrop operation is not supported.
				//
				return System.Threading.Thread.CurrentThread.GetApartmentState(
					) == System.Threading.ApartmentState.STA;
			}
		}

		#region ProcessDragDropAction

		// Dragging over a tab of a WindowDockingArea, DockableWindow or UnpinnedTabArea
		// selects the tab or flies out the unpinned pane.
		//
		protected internal virtual void ProcessDragDropAction( DockControlBase control, DragEventArgs e, DragDropAction action )
		{
			switch ( action )
			{
				// Clearing the remembered element means the next drag over the same tab acts
				// again.
				case DragDropAction.DragLeave:
				case DragDropAction.DragDrop:
					this.dragOverElement = null;
					break;
				default:
					// Return if the control is not one where the DragOver event is hooked into.
					//
					if ( ! ( control is UnpinnedTabArea || control is WindowDockingArea || control is DockableWindow ) )
						return;

					// If the control is disposed or disposing, return.
					//
					if ( null == control || control.IsDisposed || control.Disposing )
						return;

					// If the control doesn't have a main element we can't figure out which element
					// the mouse is over.
					//
					IUltraControlElement element = control as IUltraControlElement;
					if ( null == element || null == element.MainUIElement )
						return;

					ControlUIElementBase cue = element.MainUIElement;

					// Next figure out if the drag is over an UnpinnedTab or a TabHeader or one
					// of those scroll buttons in the docking area.
					//
					Point pt = new Point( e.X, e.Y );
					pt = ((Control)control).PointToClient( pt );
					Infragistics.Win.UIElement elementDraggedOver = cue.ElementFromPoint( pt );
					// DragOver fires repeatedly while the mouse is still. Acting only when the
					// element under the cursor changes avoids re-selecting a tab or re-showing a
					// flyout on every event.
					if ( elementDraggedOver == this.dragOverElement )
						return;

					// The element is stored even when it is null, so leaving a tab and coming back
					// to it counts as a change.
					this.dragOverElement = elementDraggedOver;

					if ( null == elementDraggedOver )
						return;

					// Only drags over a tab, a tab button or a sliding-group element select a
					// pane. Drags over other parts of the area are ignored.
					if ( null == elementDraggedOver.GetAncestor( typeof( Infragistics.Win.UltraWinTabs.TabItemButtonUIElement ) ) &&
						 null == elementDraggedOver.GetAncestor( typeof( Infragistics.Win.UltraWinTabs.TabItemUIElement ) ) &&
						 null == elementDraggedOver.GetAncestor( typeof( PaneSlidingGroupUIElement ) ) )
						 return;
					
					DockablePaneBase pane = elementDraggedOver.GetContext( typeof(DockablePaneBase), true ) as DockablePaneBase;

					if ( null == pane )
						return;

					// If the pane is unpinned then trigger a flyout.
					//
					if ( pane.IsUnpinned && pane is DockableControlPane )
						this.ShowFlyoutPane( (DockableControlPane)pane, false, true, DefaultableBoolean.False );
					else
						pane.IsSelectedTab = true;
					break;
			}
		}

		#endregion // ProcessDragDropAction

		
		/// <summary>
		/// Returns null without a host control. Otherwise it builds the largest font across every
		/// tab and all four visual states, starting from the host's font.
		/// </summary>
		internal Font CreateMetricsFont( TabManagerBase tabManager )
		{
			if ( null == this.HostControl )
				return null;

			int tabsCount = tabManager.Tabs.Count;
			TabState[] tabStates = new TabState[] { 
													  TabState.Normal,
													  TabState.Active | TabState.Hot,
													  TabState.Selected,
													  TabState.Active | TabState.Selected | TabState.Hot
												  };
			int numTabStates = tabStates.Length;

			// Holds one slot per tab per state. For example, 3 tabs times 4 states gives 12 slots,
			// with tab i and state j at index i*4+j.
			AppearanceData[] appearances = new AppearanceData[ tabsCount * numTabStates ];

			for ( int i = 0; i < tabsCount; i++ )
			{
				DockablePaneBase pane = tabManager.Tabs[i] as DockablePaneBase;

				for ( int j = 0; j < numTabStates; j++ )
				{
					int index = i * numTabStates + j;
					appearances[index] = new AppearanceData( );
					// Tabs that are not panes keep an empty appearance, so they add nothing beyond
					// the base font.
					if ( null != pane )
					{
						AppearancePropFlags resolveFlags = AppearancePropFlags.FontData;
						pane.SettingsResolved.ResolveTabAppearance( ref appearances[index], ref resolveFlags, tabStates[j], false );
					}
				}
			}

			return Infragistics.Win.Utilities.CreateLargestFont( appearances, this.HostControl.Font, DrawUtility.GetGdiDrawStringFlags( this ) );
		}



		/// <summary>
		/// Marks the tab information as dirty in every dock area and every unpinned tab area.
		/// </summary>
		internal void DirtyTabManagers( Utilities.TabManagerChangeType changeType )
		{
			foreach ( DockAreaPane dockArea in this.DockAreas )
				dockArea.DirtyTabInfo( changeType, true );
			
			this.DirtyUnpinnedTabManagers( changeType );
		}

		private void DirtyUnpinnedTabManagers( Utilities.TabManagerChangeType changeType )
		{
			// UnpinnedTabAreas may be null, and may contain null entries, and both are skipped.
			if ( null == this.UnpinnedTabAreas )
				return;

			foreach ( UnpinnedTabArea unpinnedTabArea in this.UnpinnedTabAreas )
			{
				if ( null == unpinnedTabArea )
					continue;

				foreach ( UnpinnedTabManager tabManager in unpinnedTabArea.TabGroups )
					tabManager.DirtyTabInfo( changeType );
			}
		}

		internal void NotifyValidateChildren( bool beforeValidate )
		{
			// Only the outermost begin builds the list and switches every docking control into
			// container-control state. Nested ValidateChildren calls reuse the state already set.
			if ( 0 == this.validateChildrenCount && beforeValidate )
			{
				this.validateChildrenList = new System.Collections.Generic.List<DockControlBase>( );

				// Build list of all controls that we need to notify of the validation.
				//
				if ( null != this.autoHideControl )
					this.validateChildrenList.Add( this.autoHideControl );

				foreach ( WindowDockingArea wda in this.WindowDockingAreas )
					this.validateChildrenList.Add( wda );

				foreach ( DockableWindow dockableWindow in this.DockableWindows )
					this.validateChildrenList.Add( dockableWindow );
				
				// Now notify all these controls of the validation that's about to occur.
				//
				foreach ( DockControlBase control in this.validateChildrenList )
				{
					if ( ! control.Disposing && ! control.IsDisposed )
						control.SetContainerControlState( true );
				}
			}
			else if ( 1 == this.validateChildrenCount && ! beforeValidate )
			{
				foreach ( DockControlBase control in this.validateChildrenList )
				{
					if ( ! control.Disposing && ! control.IsDisposed )
						control.SetContainerControlState( false );
				}
			}

			// The counter moves after the checks above, so the outermost begin sees zero and the
			// outermost end sees one. Nested calls, for example 0 to 1 to 2 and back to 1 to 0,
			// only adjust the count and leave the controls' state alone.
			this.validateChildrenCount += beforeValidate ? 1 : -1;
		}
		
		#region ValidateChildren


        /// <summary>
        /// Validates the children of this docking manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ValidateChildren( )
        {
            return this.ValidateChildren( ValidationSource.HostControl, ValidationConstraints.Selectable );
        }



        /// <summary>
        /// Validates the children of this docking manager.
        /// </summary>
        /// <param name="validationConstraints">Validation constraints.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ValidateChildren( ValidationConstraints validationConstraints )
        {
            return this.ValidateChildren( ValidationSource.HostControl, validationConstraints );
        }

        /// <summary>
        /// Validates the children of the dock managers.
        /// </summary>
        /// <param name="validationSource">Specifices where the validation will start.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ValidateChildren( ValidationSource validationSource )
        {
            return this.ValidateChildren( validationSource, ValidationConstraints.Selectable );
        }



        /// <summary>
        /// Validates the children of the dock managers.
        /// </summary>
        /// <param name="validationSource">Specifices where the validation will start.</param>
        /// <param name="validationConstraints">Validation constraints.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ValidateChildren( ValidationSource validationSource, ValidationConstraints validationConstraints )
        {
			// The begin notification runs before the try block and the end notification runs in
			// finally. This keeps the nesting count balanced even when a validation handler
			// throws.
			this.NotifyValidateChildren( true );
			try
			{
				switch ( validationSource )
				{
					case ValidationSource.HostControl:
						// With no host control there is nothing to validate, and this counts as
						// success.
						return null == this.hostControl || this.hostControl.ValidateChildren( validationConstraints );
					case ValidationSource.AllDockAreas:
						bool validationResult = true;
						// The list is copied to an array first, so validating a docking area can
						// change WindowDockingAreas without breaking the loop.
						foreach ( WindowDockingArea wda in (WindowDockingArea[])this.WindowDockingAreas.ToArray( typeof(WindowDockingArea) ) )
						{
							// Every area is validated even after one fails. The result is false if
							// any area failed.
							if ( !wda.ValidateChildren( validationConstraints ) )
								validationResult = false;
						}
						return validationResult;
					default:
						break;
				}
			}
			finally
			{
				this.NotifyValidateChildren( false );
			}

			// Reached only for a ValidationSource value that the switch does not handle.
			return false;
        }
		#endregion // ValidateChildren

		/// <summary>
		/// Creates and returns the appropriate ComponentRole for this instance and its 
		/// subcomponents. Derived classes should override this method if they require a more 
		/// specialized UIRole-derived class.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new UltraDockManagerRole( this );
		}

		#region Methods
			 
		#region SuspendIsInViewEvents

		internal void SuspendIsInViewEvents()
		{
			++this.isInViewEventsSuspendedCount;
		}
		#endregion //SuspendIsInViewEvents

		#region ResumeIsInViewEvents

		internal void ResumeIsInViewEvents( bool verifyState )
		{
			// A resume without a matching suspend is ignored, so the count never goes below zero.
			if ( this.isInViewEventsSuspendedCount > 0 )
			{
				// The state is verified while the count is still one, so any IsInView events
				// raised by the verification are queued rather than fired. The pending events are
				// fired once, after the count drops to zero.
				if ( this.isInViewEventsSuspendedCount == 1 )
				{
					if ( verifyState )
						this.VerifyIsInViewState();
				}
				
				this.isInViewEventsSuspendedCount--;

				if ( this.isInViewEventsSuspendedCount == 0 )
					this.FirePendingIsInViewEvents();
			}
		}
		#endregion //ResumeIsInViewEvents

		#region AreIsInViewEventsSuspended

		internal bool AreIsInViewEventsSuspended
		{
			get
			{
				return this.isInViewEventsSuspendedCount > 0;
			}
		}
		#endregion //AreIsInViewEventsSuspended

		#region FirePendingIsInViewEvents

		private void FirePendingIsInViewEvents()
		{
			for ( int i = 0; i < this.DockAreas.Count; i++ )
				this.FirePendingIsInViewEvents( this.DockAreas[ i ] );
		}

		/// <summary>
		/// Recurses through the group panes so that every control pane, however deeply nested, gets
		/// the chance to fire its queued IsInView event.
		/// </summary>
		private void FirePendingIsInViewEvents( DockablePaneBase pane )
		{
			if ( pane is DockableControlPane )
				((DockableControlPane)pane).FireIsInViewEventIfNecessary();
			else if ( pane is DockableGroupPane )
			{
				DockableGroupPane groupPane = pane as DockableGroupPane;
				
				for ( int i = 0; i < groupPane.Panes.Count; i++ )
					this.FirePendingIsInViewEvents( groupPane.Panes[ i ] );
			}
		}
		#endregion //FirePendingIsInViewEvents

		#region VerifyIsInViewState

		internal void VerifyIsInViewState()
		{
			// Suspending here prevents events from firing in the middle of the walk. Resuming with
			// false stops ResumeIsInViewEvents from calling back into this method.
			SuspendIsInViewEvents();
			try
			{
				for ( int i = 0; i < this.DockAreas.Count; i++ )
					this.DockAreas[i].VerifyIsInViewState(true);
			}
			finally
			{
				ResumeIsInViewEvents(false);
			}
		}
		#endregion VerifyIsInViewState

		#endregion //Methods

		#region MenuItemEventHandlers

		/// <summary>
		/// Occurs when a docked pane is about to be toggled from docked to floating state or vice versa.
		/// </summary>
		[LocalizedDescription("LD_UltraDockManager_E_BeforeToggleDockState")]
		[LocalizedCategory("LC_Layout")]
		public event CancelablePaneEventHandler BeforeToggleDockState
		{
			add
			{
				this.Events.AddHandler( EventBeforeToggleDockState, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventBeforeToggleDockState, value );
			}
		}		

		/// <summary>
		/// Occurs after a docked pane is toggled from docked to floating state or vice versa.
		/// </summary>
		[LocalizedDescription("LD_UltraDockManager_E_AfterToggleDockState")]
		[LocalizedCategory("LC_Layout")]
		public event PaneEventHandler AfterToggleDockState
		{
			add
			{
				this.Events.AddHandler( EventAfterToggleDockState, value );
			}

			remove
			{
				this.Events.RemoveHandler( EventAfterToggleDockState, value );
			}
		}		

		
		/// <summary>
		/// Occurs after an internal change (by the user) to a pane's dock location.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this event to monitor when a change to the dock location of a <see cref="DockablePaneBase"/> 
		/// instance has completed.
		/// </p>
		/// <p class="body">
		/// For example, you can take some action when the user has moved a pane to a new
		/// dock location either directly (such as by clicking a pane pin button) or
		/// indirectly via a <b>Panes</b> context menu item (such as when they select "Hide").
		/// </p>
		/// <seealso cref="UltraDockManager.BeforeDockChange"/> <seealso cref="UltraDockManager.BeforeDockChangeStart"/>
		/// <seealso cref="DockablePaneBase"/>
		/// </remarks>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_MenuItemInfo_E_AfterDockChange")]
		public event PaneEventHandler AfterDockChange
		{
			add
			{
				this.Events.AddHandler( EventAfterDockChange, value );
			}
			
			remove
			{
				this.Events.RemoveHandler( EventAfterDockChange, value );
			}
		}		

		/// <summary>
		/// Occurs after a pane button is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// You can use this event to execute code when a pane button is clicked.
		/// </p>
		///<seealso cref="PaneButtonEventArgs"/>
		/// <seealso cref="PaneButtonEventHandler"/>
		/// <seealso cref="DockablePaneBase"/>
		/// </remarks>
		[LocalizedDescription("LD_MenuItemInfo_E_AfterPaneButtonClick")]
		[LocalizedCategory("LC_Behavior")]
		public event PaneButtonEventHandler AfterPaneButtonClick
		{
			add
			{
				this.Events.AddHandler( EventAfterPaneButtonClick, value );
			}
			
			remove
			{
				this.Events.RemoveHandler( EventAfterPaneButtonClick, value );
			}
		}		
		
		/// <summary>
		/// Occurs after a splitter drag.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this event to monitor when a <see cref="DockablePaneBase"/> has been resized or relocated
		/// within its current <see cref="DockAreaPane"/>.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_MenuItemInfo_E_AfterSplitterDrag")]
		public event PanesEventHandler AfterSplitterDrag
		{
			add
			{
				this.Events.AddHandler( EventAfterSplitterDrag, value );
			}
			
			remove
			{
				this.Events.RemoveHandler( EventAfterSplitterDrag, value );
			}
		}		

		/// <summary>
		/// Occurs before a change to a pane's dock location.
		/// </summary>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_MenuItemInfo_E_BeforeDockChangeStart")]
		public event CancelablePaneEventHandler BeforeDockChangeStart
		{
			add
			{
				this.Events.AddHandler( EventBeforeDockChangeStart, value );
			}
			
			remove
			{
				this.Events.RemoveHandler( EventBeforeDockChangeStart, value );
			}
		}		

		/// <summary>
		/// Occurs before an internal change (by the user) to a pane's location.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this event to monitor when a change to the dock location of a <see cref="DockablePaneBase"/> 
		/// instance is about to occur.
		/// </p>
		/// <p class="body">
		/// For example, you can take some action before the user has moved a pane to a new
		/// dock location either directly (such as by clicking a pane pin button) or
		/// indirectly via a <b>Panes</b> context menu item (such as when they select "Hide").
		/// </p>
		/// <seealso cref="UltraDockManager.BeforeDockChangeStart"/> <seealso cref="UltraDockManager.AfterDockChange"/>
		/// <seealso cref="DockablePaneBase"/>
		/// </remarks>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_MenuItemInfo_E_BeforeDockChange")]
		public event BeforeDockChangeEventHandler BeforeDockChange
		{
			add
			{
				this.Events.AddHandler( EventBeforeDockChange, value );
			}

			remove
			{
				this.Events.RemoveHandler( EventBeforeDockChange, value );
			}
		}		

        /// <summary>
        /// Occurs when a pane button is about to be pressed 
        /// </summary>
        ///<remarks>
        ///<seealso cref="CancelablePaneButtonEventHandler"/>
        ///<seealso cref="CancelablePaneButtonEventArgs"/>
        ///</remarks>
		[LocalizedDescription("LD_MenuItemInfo_E_BeforePaneButtonClick")]
		[LocalizedCategory("LC_Action")]
		public event CancelablePaneButtonEventHandler BeforePaneButtonClick
		{
			add
			{
				this.Events.AddHandler( EventBeforePaneButtonClick, value );
			}

			remove
			{
				this.Events.RemoveHandler( EventBeforePaneButtonClick, value );
			}
		}
		#endregion
	}
}
