#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraMessageBox;
#endregion // Using directives
namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Allows you to dock <see cref="DockableControlPane"/>'s to <see cref="UnpinnedTabArea"/>'s and/or 
	/// <see cref="DockAreaPane"/>'s.
	/// </summary>
	public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, IPersistComponentSettings
    {
		#region Events

		#region BeforeSplitterDrag

		/// <summary>
		/// Occurs before the splitter bar between two panes are dragged.
		/// </summary>
		[ LocalizedCategory( "LC_Layout" ),
		LocalizedDescription( "LD_MenuItemInfo_E_BeforeSplitterDrag" ) ]
		public event CancelablePanesEventHandler BeforeSplitterDrag 
		{
			add
			{
				this.Events.AddHandler( EventBeforeSplitterDrag, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventBeforeSplitterDrag, value );
			}
		}

		#endregion // BeforeSplitterDrag

		#region DoubleClickSplitterBar

		/// <summary>
		/// Occurs when the user double clicks the splitter bar between two panes.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_MenuItemInfo_E_DoubleClickSplitterBar" ) ]
		public event PanesEventHandler DoubleClickSplitterBar
		{
			add
			{
				this.Events.AddHandler( EventDoubleClickSplitterBar, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventDoubleClickSplitterBar, value );
			}
		}

		#endregion // DoubleClickSplitterBar

		#region InitializePane

		/// <summary>
		/// Occurs when a pane has been created by the user. This event can be used to initialize the 
		/// properties of the pane.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ),
		LocalizedDescription( "LD_MenuItemInfo_E_InitializePane" ) ]
		public event InitializePaneEventHandler InitializePane
		{
			add
			{
				this.Events.AddHandler( EventInitializePane, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventInitializePane, value );
			}
		}

		#endregion // InitializePane

		#region PaneActivate

		/// <summary>
		/// Occurs when a pane gets activated.
		/// </summary>
		[ LocalizedCategory( "LC_Focus" ),
		LocalizedDescription( "LD_MenuItemInfo_E_PaneActivate" ) ]
		public event ControlPaneEventHandler PaneActivate
		{
			add
			{
				this.Events.AddHandler( EventPaneActivate, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventPaneActivate, value );
			}
		}

		#endregion // PaneActivate

		#region PaneDeactivate

		/// <summary>
		/// Occurs when a pane gets deactivated.
		/// </summary>
		[ LocalizedCategory( "LC_Focus" ),
		LocalizedDescription( "LD_MenuItemInfo_E_PaneDeactivate" ) ]
		public event ControlPaneEventHandler PaneDeactivate
		{
			add
			{
				this.Events.AddHandler( EventPaneDeactivate, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventPaneDeactivate, value );
			}
		}

		#endregion // PaneDeactivate

		#region BeforeShowFlyout

		/// <summary>
		/// Occurs before flyout containing the <paramref name="ControlPane"/> is displayed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_BeforeShowFlyout" ) ]
		public event CancelableControlPaneEventHandler BeforeShowFlyout
		{
			add
			{
				this.Events.AddHandler( EventBeforeShowFlyout, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventBeforeShowFlyout, value );
			}
		}

		#endregion // BeforeShowFlyout

		#region AfterHideFlyout

		/// <summary>
		/// Occurs after flyout containing the control pane is hidden.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_AfterHideFlyout" ) ]
		public event ControlPaneEventHandler AfterHideFlyout
		{
			add
			{
				this.Events.AddHandler( EventAfterHideFlyout, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventAfterHideFlyout, value );
			}
		}

		#endregion // AfterHideFlyout

		#region BeforeNavigatorDisplayed

		// Added BeforeNavigatorDisplayed event that gets fired when the navigator 
		// is about to show up on the screen.
		//
		/// <summary>
		/// Occurs before the navigator is displayed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_BeforeNavigatorDisplayed" ) ]
		public event BeforeNavigatorDisplayedHandler BeforeNavigatorDisplayed
		{
			add
			{
				this.Events.AddHandler( EventBeforeNavigatorDisplayed, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventBeforeNavigatorDisplayed, value );
			}
		}

		#endregion // BeforeNavigatorDisplayed

		#region InitializeNavigatorItem

		// Added InitializeNavigatorItem event that gets fired when the navigator 
		// item is about to be initialized allowing you to change the caption of 
		// the navigator item.
		//
		/// <summary>
		/// Fires after an item is initialized to allow you to alter the caption/icon of the item.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_InitializeNavigatorItem" ) ]
		public event InitializeNavigatorItemHandler InitializeNavigatorItem
		{
			add
			{
				this.Events.AddHandler( EventInitializeNavigatorItem, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventInitializeNavigatorItem, value );
			}
		}

		#endregion // InitializeNavigatorItem

		#region InitializeNavigatorItemDescription

		// Added InitializeNavigatorItemDescription event that gets fired 
		// when the description of the item is requested.
		//
		/// <summary>
		/// Fires after item is initialized to allow you to alter the description of the item.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_InitializeNavigatorItemDescription" ) ]
		public event InitializeNavigatorItemDescriptionHandler InitializeNavigatorItemDescription
		{
			add
			{
				this.Events.AddHandler( EventInitializeNavigatorItemDescription, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventInitializeNavigatorItemDescription, value );
			}
		}

		#endregion // InitializeNavigatorItemDescription

		#region AfterNavigatorClosed

		// Added AfterNavigatorClosed event that gets fired after the 
		// navigator form has been closed.
		//
		/// <summary>
		/// Fires after the navigator has been closed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_AfterNavigatorClosed" ) ]
		public event AfterNavigatorClosedHandler AfterNavigatorClosed
		{
			add
			{
				this.Events.AddHandler( EventAfterNavigatorClosed, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventAfterNavigatorClosed, value );
			}
		}

		#endregion // AfterNavigatorClosed

		#region PaneDisplayed

		/// <summary>
		/// Fires after the pane has been displayed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_PaneDisplayed" ) ]
		public event PaneDisplayedEventHandler PaneDisplayed
		{
			add
			{
				this.Events.AddHandler( EventPaneDisplayed, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventPaneDisplayed, value );
			}
		}		

		#endregion // PaneDisplayed

		#region PaneHidden

		/// <summary>
		/// Fires after the pane has been hidden (removed).
		/// </summary>
		[ LocalizedCategory( "LC_Action" ),
		LocalizedDescription( "LD_UltraDockManager_E_PaneHidden" ) ]
		public event PaneHiddenEventHandler PaneHidden
		{
			add
			{
				this.Events.AddHandler( EventPaneHidden, value );
			}
			remove
			{
				this.Events.RemoveHandler( EventPaneHidden, value );
			}
		}		

		#endregion // PaneHidden

		internal void FireEvent( DockManagerEventIds id, System.EventArgs e )
		{
			// Events that the EventManager disallows are dropped before any work, including the
			// overlay invalidation below.
			if ( ! this.EventManager.CanFireEvent( id ) )
				return;

			// Ids outside the DockManagerEventIds enum are ignored, so the in-progress count is
			// never raised for an unknown id.
			if ( !Enum.IsDefined( typeof( DockManagerEventIds ), id ) )
				return;

			// The in-progress count is raised before dispatch and lowered in the finally block, so
			// it stays balanced even when a handler throws.
			this.EventManager.IncrementInProgress( id );

			try
			{
                // When certain events occur, the UIElement is re-positioned so its need to 
                // update and draw the overlay, which may be visible.
                // 
                switch (id)
                {
                    // These ids move or reshow pane elements, so the overlay is invalidated before
                    // the handlers run. Both flyout events are included because showing and hiding
                    // a flyout changes what the overlay covers.
                    case DockManagerEventIds.AfterDockChange:
                    case DockManagerEventIds.AfterPaneButtonClick:
                    case DockManagerEventIds.AfterSplitterDrag:
                    case DockManagerEventIds.AfterToggleDockState:
                    case DockManagerEventIds.BeforeShowFlyout:
                    case DockManagerEventIds.AfterHideFlyout:
                        this.DelayInvalidateOverlayControl();
                        break;
                }

				// Each case passes the args with "as", so args of the wrong type reach the On
				// method as null, and the On method then throws ArgumentException.
				switch ( id )
				{
					case DockManagerEventIds.AfterDockChange:
						this.OnAfterDockChange( e as PaneEventArgs );
						break;
					case DockManagerEventIds.AfterPaneButtonClick:
						this.OnAfterPaneButtonClick( e as PaneButtonEventArgs );
						break;
					case DockManagerEventIds.AfterSplitterDrag:
						this.OnAfterSplitterDrag( e as PanesEventArgs );
						break;
					case DockManagerEventIds.BeforeDockChange:
						this.OnBeforeDockChange(e as BeforeDockChangeEventArgs); 
						break;
					case DockManagerEventIds.BeforeDockChangeStart:
						this.OnBeforeDockChangeStart(e as CancelablePaneEventArgs); 
						break;
					case DockManagerEventIds.BeforePaneButtonClick:
						this.OnBeforePaneButtonClick( e as CancelablePaneButtonEventArgs );
						break;
					case DockManagerEventIds.BeforeSplitterDrag:
						this.OnBeforeSplitterDrag( e as CancelablePanesEventArgs );
						break;
					case DockManagerEventIds.DoubleClickSplitterBar:
						this.OnDoubleClickSplitterBar( e as PanesEventArgs );
						break;
					case DockManagerEventIds.InitializePane:
						this.OnInitializePane( e as InitializePaneEventArgs );
						break;
					case DockManagerEventIds.PaneActivate:
						this.OnPaneActivate( e as ControlPaneEventArgs );
						break;
					case DockManagerEventIds.PaneDeactivate:
						this.OnPaneDeactivate( e as ControlPaneEventArgs );
						break;
					case DockManagerEventIds.BeforeToggleDockState:
						OnBeforeToggleDockState( e as CancelablePaneEventArgs );
						break;
					case DockManagerEventIds.AfterToggleDockState:
						OnAfterToggleDockState( e as PaneEventArgs );
						break;
					case DockManagerEventIds.BeforeShowFlyout:
						OnBeforeShowFlyout( e as CancelableControlPaneEventArgs );
						break;
					case DockManagerEventIds.AfterHideFlyout:
						OnAfterHideFlyout( e as ControlPaneEventArgs );
						break;
					case DockManagerEventIds.BeforeNavigatorDisplayed:
						OnBeforeNavigatorDisplayed( e as BeforeNavigatorDisplayedEventArgs );
						break;
					case DockManagerEventIds.AfterNavigatorClosed:
						OnAfterNavigatorClosed( e as AfterNavigatorClosedEventArgs );
						break;
					case DockManagerEventIds.InitializeNavigatorItem:
						OnInitializeNavigatorItem( e as InitializeNavigatorItemEventArgs );
						break;
					case DockManagerEventIds.InitializeNavigatorItemDescription:
						OnInitializeNavigatorItemDescription( e as InitializeNavigatorItemDescriptionEventArgs );
						break;
					case DockManagerEventIds.PaneDisplayed:
						OnPaneDisplayed( e as PaneDisplayedEventArgs );
						break;
					case DockManagerEventIds.PaneHidden:
						OnPaneHidden( e as PaneHiddenEventArgs );
						break;
				}
			}
			catch ( System.Exception ex )
			{
				// "throw ex" rethrows the same exception object but resets its stack trace to this
				// point.
				throw ex;
			}
			finally
			{
				this.EventManager.DecrementInProgress( id );
			}
		}

		/// <summary>
		/// The internal notification fires first and is not subject to CanFireEvent, so internal
		/// tracking runs even when the public event is suppressed.
		/// </summary>
		protected override void OnMouseEnterElement( Infragistics.Win.UIElementEventArgs e )
		{
			// Fire non cancelable version
			//
			this.InternalMouseEnterElement( e );

			if ( !this.EventManager.CanFireEvent( DockManagerEventIds.MouseEnterElement ) )
				return;

			// A null argument is reported only when the event may fire; when the event is
			// disallowed, the method has already returned.
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );
						
			// increment the usage count
			this.EventManager.IncrementInProgress( DockManagerEventIds.MouseEnterElement );

			try
			{
				base.OnMouseEnterElement( e );
			}
			
			catch 
			{
				throw;
			}
			finally
			{
				// decrement the usage count
				//
				this.EventManager.DecrementInProgress( DockManagerEventIds.MouseEnterElement );	
			}
		}

		/// <summary>
		/// This mirrors OnMouseEnterElement: the internal handling runs first, then the public
		/// event fires under an in-progress count.
		/// </summary>
		protected override void OnMouseLeaveElement( Infragistics.Win.UIElementEventArgs e)
		{
			// Fire non cancelable version
			//
			this.InternalMouseLeaveElement( e );

			if ( !this.EventManager.CanFireEvent( DockManagerEventIds.MouseLeaveElement ) )	
				return;

			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			// increment the usage count
			this.EventManager.IncrementInProgress( DockManagerEventIds.MouseLeaveElement );
					
			try
			{
				base.OnMouseLeaveElement( e );
			}
			catch 
			{
				throw;
			}
			finally
			{
				// decrement the usage count
				//
				this.EventManager.DecrementInProgress( DockManagerEventIds.MouseLeaveElement );	
			}
		}

		#region OnAfterDockChange

		/// <summary>
		/// Raises the AfterDockChange event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnAfterDockChange( PaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			PaneEventHandler eventHandler = (PaneEventHandler)this.Events[EventAfterDockChange];

			if (null != eventHandler)
				eventHandler( this, e );
		}

		#endregion // OnAfterDockChange

		#region OnAfterPaneButtonClick

		/// <summary>
		/// Raises the AfterPaneButtonClick event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnAfterPaneButtonClick( PaneButtonEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			PaneButtonEventHandler eventHandler = (PaneButtonEventHandler)this.Events[EventAfterPaneButtonClick];

			if (null != eventHandler)
				eventHandler( this, e );
		}

		#endregion // OnAfterPaneButtonClick

		#region OnAfterSplitterDrag

		/// <summary>
		/// Raises the AfterSplitterDrag event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnAfterSplitterDrag( PanesEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			PanesEventHandler eventHandler = (PanesEventHandler)this.Events[EventAfterSplitterDrag];

			if (null != eventHandler)
				eventHandler( this, e );
		}

		#endregion // OnAfterSplitterDrag

		#region OnAfterToggleDockState

		/// <summary>
		/// Raises the AfterToggleDockState event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnAfterToggleDockState( PaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			PaneEventHandler eventHandler = (PaneEventHandler)this.Events[EventAfterToggleDockState];

			if (null != eventHandler)
				eventHandler( this, e );
		}

		#endregion // OnAfterToggleDockState

		#region OnAfterNavigatorClosed

		/// <summary>
		/// Fires when the AfterNavigatorClosed event is fired.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnAfterNavigatorClosed( AfterNavigatorClosedEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			AfterNavigatorClosedHandler eventHandler = (AfterNavigatorClosedHandler)this.Events[EventAfterNavigatorClosed];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnAfterNavigatorClosed

		#region OnBeforeDockChangeStart

		/// <summary>
		/// Raises the BeforeDockChangeStart event
		/// </summary>
		/// <param name="e">CancelablePaneEventArgs object</param>
		protected virtual void OnBeforeDockChangeStart(CancelablePaneEventArgs e)
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			CancelablePaneEventHandler eventHandler = (CancelablePaneEventHandler)this.Events[EventBeforeDockChangeStart];

			if (null != eventHandler)
				eventHandler(this, e);
			
		}

		#endregion // OnBeforeDockChangeStart

		#region OnBeforeDockChange

		/// <summary>
		/// Raises the BeforeDockChange event
		/// </summary>
		/// <param name="e">BeforeDockChangeEventArgs object</param>
		protected virtual void OnBeforeDockChange(BeforeDockChangeEventArgs e)
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			BeforeDockChangeEventHandler eventHandler = (BeforeDockChangeEventHandler)this.Events[EventBeforeDockChange];

			if (null != eventHandler)
				eventHandler(this, e);
			
		}

		#endregion // OnBeforeDockChange

		#region OnBeforePaneButtonClick

		/// <summary>
		/// Raises the BeforePaneButtonClick event.
		/// </summary>
		/// <param name="e">CancelablePaneButtonEventArgs object</param>
		protected virtual void OnBeforePaneButtonClick( CancelablePaneButtonEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			CancelablePaneButtonEventHandler eventHandler = (CancelablePaneButtonEventHandler)this.Events[EventBeforePaneButtonClick];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnBeforePaneButtonClick

		#region OnBeforeSplitterDrag

		/// <summary>
		/// Raises the BeforeSplitterDrag event.
		/// </summary>
		/// <param name="e">CancelablePanesEventArgs object</param>
		protected virtual void OnBeforeSplitterDrag( CancelablePanesEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			CancelablePanesEventHandler eventHandler = (CancelablePanesEventHandler)this.Events[EventBeforeSplitterDrag];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnBeforeSplitterDrag

		#region OnBeforeToggleDockState

		/// <summary>
		/// Raises the BeforeToggleDockState event.
		/// </summary>
		/// <param name="e">CancelablePaneEventArgs object</param>
		protected virtual void OnBeforeToggleDockState( CancelablePaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			CancelablePaneEventHandler eventHandler = (CancelablePaneEventHandler)this.Events[EventBeforeToggleDockState];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnBeforeToggleDockState

		#region OnBeforeNavigatorDisplayed

		/// <summary>
		/// Fires when the BeforeNavigatorDisplayed event is fired.
		/// </summary>
		/// <param name="e">BeforeNavigatorDisplayedEventArgs event args.</param>
		protected virtual void OnBeforeNavigatorDisplayed( BeforeNavigatorDisplayedEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			BeforeNavigatorDisplayedHandler eventHandler = (BeforeNavigatorDisplayedHandler)this.Events[EventBeforeNavigatorDisplayed];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnBeforeNavigatorDisplayed

		#region OnDoubleClickSplitterBar

		/// <summary>
		/// Raises the DoubleClickSplitterBar event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnDoubleClickSplitterBar( PanesEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			PanesEventHandler eventHandler = (PanesEventHandler)this.Events[EventDoubleClickSplitterBar];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnDoubleClickSplitterBar

		#region OnPaneActivate

		/// <summary>
		/// Raises the PaneActivate event.
		/// </summary>
		/// <param name="e">ControlPaneEventArgs object.</param>
		protected virtual void OnPaneActivate( ControlPaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			ControlPaneEventHandler eventHandler = (ControlPaneEventHandler)this.Events[EventPaneActivate];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnPaneActivate

		#region OnPaneDeactivate

		/// <summary>
		/// Raises the PaneDeactivate event.
		/// </summary>
		/// <param name="e">ControlPaneEventArgs object.</param>
		protected virtual void OnPaneDeactivate( ControlPaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			ControlPaneEventHandler eventHandler = (ControlPaneEventHandler)this.Events[EventPaneDeactivate];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnPaneDeactivate

		#region OnInitializePane

		/// <summary>
		/// Raises the InitializePane event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnInitializePane( InitializePaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_50" ) );

			InitializePaneEventHandler eventHandler = (InitializePaneEventHandler)this.Events[EventInitializePane];

			if ( null != eventHandler )
				eventHandler( this, e );

			// Initialized is called on the pane after the handlers, even when none are attached,
			// so the pane is marked initialized whatever the handlers did. A null Pane would throw
			// here.
			e.Pane.Initialized( );
		}

		#endregion // OnInitializePane

		#region OnBeforeShowFlyout

		/// <summary>
		/// Fires when the BeforeShowFlyout event is fired.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnBeforeShowFlyout( CancelableControlPaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			CancelableControlPaneEventHandler eventHandler = (CancelableControlPaneEventHandler)this.Events[EventBeforeShowFlyout];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnBeforeShowFlyout

		#region OnAfterHideFlyout

		/// <summary>
		/// Fires when the AfterHideFlyout event is fired.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnAfterHideFlyout( ControlPaneEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			ControlPaneEventHandler eventHandler = (ControlPaneEventHandler)this.Events[EventAfterHideFlyout];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnAfterHideFlyout

		#region OnInitializeNavigatorItem

		/// <summary>
		/// Fires when the InitializeNavigatorItem event is fired.
		/// </summary>
		/// <param name="e">InitializeNavigatorItemEventArgs event args</param>
		protected virtual void OnInitializeNavigatorItem( InitializeNavigatorItemEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			InitializeNavigatorItemHandler eventHandler = (InitializeNavigatorItemHandler)this.Events[EventInitializeNavigatorItem];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnInitializeNavigatorItem

		#region OnInitializeNavigatorItemDescription

		/// <summary>
		/// Fires when the InitializeNavigatorItemDescription event is fired.
		/// </summary>
		/// <param name="e">InitializeNavigatorItemDescriptionEventArgs event args</param>
		protected virtual void OnInitializeNavigatorItemDescription( InitializeNavigatorItemDescriptionEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			InitializeNavigatorItemDescriptionHandler eventHandler = (InitializeNavigatorItemDescriptionHandler)this.Events[EventInitializeNavigatorItemDescription];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnInitializeNavigatorItemDescription

		#region OnPaneDisplayed

		/// <summary>
		/// Called when the PaneDisplayed event fires.
		/// </summary>
		/// <param name="e">Event parameters for the event.</param>
		protected virtual void OnPaneDisplayed( PaneDisplayedEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			PaneDisplayedEventHandler eventHandler = (PaneDisplayedEventHandler)this.Events[EventPaneDisplayed];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnPaneDisplayed

		#region OnPaneHidden

		/// <summary>
		/// Called when the PaneHidden event fires.
		/// </summary>
		/// <param name="e">Event parameters for the event.</param>
		protected virtual void OnPaneHidden( PaneHiddenEventArgs e )
		{
			// Throw exception for null event Args since the eventargs are passed from
			// our code.
			//
			if ( e == null )
				throw new ArgumentException(SR.GetString( "LE_V2_Exception_50"));

			PaneHiddenEventHandler eventHandler = (PaneHiddenEventHandler)this.Events[EventPaneHidden];

			if ( null != eventHandler )
				eventHandler( this, e );
		}

		#endregion // OnPaneHidden

		#endregion // Events

		#region Properties

		#region About

		/// <summary>
		/// About dialog.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Editor( typeof( Infragistics.Shared.AboutDialogEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[LocalizedDescription( "LD_MenuItemInfo_P_About" )]
		[LocalizedCategory("LC_Design")]
		[ParenthesizePropertyName( true )]
		[DesignOnly( true )]
		[MergableProperty( false )]
		public object About
		{
			// About always returns null; the value is only a hook for the design-time About
			// editor.
			get { return null; }
		}

		#endregion

		#region License

		#region UltraLicense

		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion //UltraLicense

		#endregion // License

		#region ImageList

		// Support for image lists in flyouts.
		//
		ImageList IImageListProvider.ImageList
		{ 
			get
			{
				return this.imageList;
			}
		}

		#endregion // ImageList

		#region InitializingCollections

		/// <summary>
		/// Gets the flag indicating if collections are currently being initialized.
		/// </summary>
		internal bool IsInitializingCollections
		{
			get 
			{ 
				return this.initializingCollections; 
			}
		}

		#endregion // InitializingCollections

		#region IsInheritedPane

		/// <summary>
		/// A pane counts as inherited only when the ids were recorded and this component is itself
		/// an inherited design component. Before EndInit records the ids, this always returns
		/// false.
		/// </summary>
		internal bool IsInheritedPane( DockablePaneBase pane )
		{
			if ( null == this.inheritedPaneIds )
				return false;

			if ( !this.IsInheritedDesignComponent( this ) )
				return false;

			// Matching is by InternalIdString, so a pane with the same id as a recorded pane
			// counts as inherited.
			return this.inheritedPaneIds.Contains( pane.InternalIdString );
		}

		#endregion // IsInheritedPane

		#endregion // Properties

		#region Other Methods

		#region BeginInit

		/// <summary>
		/// Signals the object that initialization is starting.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.BeginInit( )
		{
			if ( this.DesignMode )
			{
				IDesignerHost idHost = this.DesignerHost;				
				bool isInherited = this.IsInheritedDesignComponent( this );

                // BeginInit calls more than two seconds apart count as a new load; calls closer
                // together are treated as part of one batch of BeginInit calls, so the collections
                // are cleared and reloaded only once. For example, a second call 0.5 seconds after
                // the first skips the clear.
                TimeSpan ts = DateTime.Now - this.timeOfPrevBeginInit;
                this.timeOfPrevBeginInit = DateTime.Now;

                // The timestamp is updated on every call, so each call within two seconds of the
                // one before keeps the batch open, however long the batch runs in total.
                bool constituteAsInGroupBeginInit = ts.TotalSeconds > 2;

				// The clear and reload happen only when a designer host exists and is not in the
				// middle of loading the document. During a normal designer load the serializer
				// fills the collections itself.
				if ( null != idHost && !idHost.Loading && constituteAsInGroupBeginInit )
				{
					// Suppress event firing in the collections while they are being cleared.
					// 
					this.initializingCollections = true;
					this.DockAreas.Clear( );
					this.ControlPanes.Clear( );

					if(null != this.tabAreas)
					{
						for(int i = 0; i < this.tabAreas.Length; i++)
						{
                            // Entries in tabAreas may be null, so each slot is checked before its
                            // TabGroups are cleared.
                            if ( null != this.tabAreas[i] )
                            {
							    this.tabAreas[i].TabGroups.Clear( );
                            }
						}
					}

					this.initializingCollections = false;

					// Only an inherited component reloads the settings captured in memory, which
					// restores the base class layout after the collections were emptied.
					if ( isInherited )
					{
						// set a flag to keep track  so we dont re-serialize defalut values
						// 
						this.loadingBaseClassSettings = true;

						try
						{
							this.LoadManagerSettings( );
						}
						finally
						{
							this.loadingBaseClassSettings = false;
						}
					}
				}
			}

			// Both flags are set whether or not the design-time reload ran, so OnBeginInit always
			// follows them.
			this.initializing = true;
			this.initializingComponent = true;
			this.OnBeginInit( );
		}

		private void SaveManagerSettings( )
		{
			// Clear previously saved object
			//
			this.DeleteSavedManagerSettings( );

            // Any earlier stream is closed first by DeleteSavedManagerSettings, so only one saved
            // snapshot is held at a time.
            this.msDockManager = new MemoryStream( );

			// Demand the permission only if it can be asserted. If serialization
			// throws a security exception, move along.
			//
			try
			{
				SecurityPermission p = new SecurityPermission( SecurityPermissionFlag.SerializationFormatter );
				
				// The assert is made only when Utilities.CanAssert reports it possible. A
				// SecurityException from saving is swallowed, which leaves an empty or partly
				// written stream; LoadManagerSettings would later read that stream.
				if ( Infragistics.Win.Utilities.CanAssert )
					p.Assert( );

				this.SaveAsBinary( msDockManager );
			}
			catch ( SecurityException  )
			{
			}
		}

		private void LoadManagerSettings( )
		{
			// With no saved snapshot there is nothing to restore, so the layout stays as the
			// designer loaded it.
			if ( this.msDockManager == null )
				return;

            // The stream was left at its end after SaveAsBinary, so it is rewound before each
            // read. This lets the same snapshot be loaded any number of times.
            this.msDockManager.Position = 0;

			this.LoadFromBinary(this.msDockManager);
		}

		private void DeleteSavedManagerSettings( )
		{
			if ( msDockManager == null )
				return;

			msDockManager.Close( );
			msDockManager = null;
		}		

		#endregion // BeginInit

		#region CheckDragDropAllowed

		private void CheckDragDropAllowed( )
		{
			// Do not check again while a check is pending.
			// 
			if ( null != this.checkDragDropInvoke && ! this.checkDragDropInvoke.IsCompleted )
				return;

			if ( null == this.HostControl )
				return;

			// If the handle has not been created then wait for the handle created event.
			// 
			if ( !this.HostControl.IsHandleCreated )
			{
				this.HostControl.HandleCreated += new System.EventHandler( this.HostControlHandleCreated );
				return;
			}

			this.checkDragDropInvoke = this.HostControl.BeginInvoke( new System.Windows.Forms.MethodInvoker( this.CheckDragDropCallBack ) );
		}

		private void HostControlHandleCreated( object sender, System.EventArgs e )
		{
			System.Windows.Forms.Control ctl =  sender as System.Windows.Forms.Control;
			// The handler detaches itself so the check is queued once per handle creation and not
			// again when the handle is recreated.
			if ( null != ctl )
				ctl.HandleCreated -= new System.EventHandler( this.HostControlHandleCreated );

			// This uses HostControl rather than sender, which assumes HostControl still has a
			// handle when the event fires.
			this.checkDragDropInvoke  = this.HostControl.BeginInvoke( new System.Windows.Forms.MethodInvoker( this.CheckDragDropCallBack ) );
		}

		private void CheckDragDropCallBack( )
		{
			// The error is skipped in design mode, while disposing, when AllowDrop is off, or when
			// AllowDrop can be set. Only a run-time request for AllowDrop that cannot be set
			// reaches the message box.
			if ( this.DesignMode || this.IsDisposing || ! this.AllowDrop || this.CanSetAllowDrop )
			{
				// Call InitializeAllowDrop with the current AllowDrop value to set up drag-n-drop.
				//
				if ( ! this.DesignMode && ! this.IsDisposing )
					this.InitializeAllowDrop( this.AllowDrop );

					return;
			}

			string caption = SR.GetString( "AllowDropErrorMessageTitle" );
			string msg = SR.GetString( "AllowDropErrorMessage" );

			UltraMessageBoxManager.Show( this.HostControl, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		#endregion // CheckDragDropAllowed

		#region EndInit

		/// <summary>
		/// Signals the object that initialization is completed.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.EndInit( )
		{
			
			if ( ! this.DesignMode )
			{
				// Wrap the initializing of the component in the optimized drawing process.
				// This will provide better performance when are rich images (like transparent
				// images) in appearances.
				//
				Infragistics.Win.DrawUtility.BeginGraphicsCaching( );

				try
				{
					this.InitializeComponent( );
				}
				finally
				{
					Infragistics.Win.DrawUtility.EndGraphicsCaching( );
				}

				try
				{
                    // The snapshot is taken only when the license context is in design-time use;
                    // this code path runs only when DesignMode is false. Any failure while saving
                    // is ignored, so initialization goes on without a snapshot.
                    if ( System.ComponentModel.LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Designtime )
                        this.SaveManagerSettings( );
				}
				catch
				{
				}

				// panesCollection must be current before the inherited ids are recorded, because
				// the loop below reads its Values.
				this.UpdatePanesCollection( );

                // The list is reused when it exists and sized to the pane count when created.
                // After this it holds exactly the ids of the panes present at EndInit, and
                // IsInheritedPane tests against it.
                if ( null != this.inheritedPaneIds )
                    this.inheritedPaneIds.Clear( );
                else
                    this.inheritedPaneIds = new ArrayList( this.panesCollection.Count );

                foreach ( DockablePaneBase pane in this.panesCollection.Values )
                    this.inheritedPaneIds.Add( pane.InternalIdString );

				// The drag-drop check runs after the panes are set up and is posted to the host's
				// message queue, so it runs after EndInit returns.
				this.CheckDragDropAllowed( );

				// A message filter is added only when the host is a Form, not when the host is
				// some other control.
				if ( this.HostControl is System.Windows.Forms.Form )
					this.AddMessageFilter( );
			}

			// OnEndInit runs in both design and run modes, after the run-time setup above.
			this.OnEndInit( );
		}

		#endregion // EndInit
		#endregion // Other Methods
	}
}
