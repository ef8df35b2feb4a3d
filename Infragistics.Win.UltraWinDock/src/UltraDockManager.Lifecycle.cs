using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Used to create DockableWindows which can be dragged and docked similarly to IDE-style toolbars and windows. 
	/// </summary>
	public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, IPersistComponentSettings
	{
		#region Constructors and Destructor

		/// <summary>
		/// Disposes of the UltraDockManager instance and all of the unmanaged resources it allocated.
		/// </summary>
		/// <param name="disposing">Indicates if this method is being called from the finalizer.</param>
		protected override void Dispose(bool disposing)
		{
			// if managed resources should be released
			if (disposing)
			{
				this.isDisposing = true;

				// Settings are saved before the collections below are disposed, because saving
				// reads them.
				if ( this.saveSettings && this.DesignMode == false )
					this.SaveComponentSettings( );

				// unhook the host control
				this.HostControl = null;

				// release the resources for the ToolTip
				if ( this.tooltip != null )
				{
					this.tooltip.Dispose( );
					this.tooltip = null;
				}

				// unhook from the unpinned tab area appearance holder
				if ( this.unpinnedTabAreaAppearanceHolder != null )
				{
					// The handler is removed before Reset, so the reset does not raise change
					// notifications back into this component while it is disposing.
					this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.unpinnedTabAreaAppearanceHolder.Reset( );
					this.unpinnedTabAreaAppearanceHolder = null;
				}

				// unhook from the splitter bar appearance holder
				if ( this.splitterBarAppearanceHolder != null )
				{
					this.splitterBarAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.splitterBarAppearanceHolder.Reset( );
					this.splitterBarAppearanceHolder = null;
				}

				// unhook from the appearances collection
				if ( this.appearances != null && this.appearances.Disposed == false )
				{
					this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearances.Dispose( );
					this.appearances = null;
				}

				// unhook from the dockAreas collection
				if ( this.dockAreas != null && this.dockAreas.Disposed == false )
				{
					this.dockAreas.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.dockAreas.Dispose( );
					this.dockAreas = null;
				}

				// unhook from the controlPanes collection
				if ( this.controlPanes != null && this.controlPanes.Disposed == false )
				{
					this.controlPanes.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.controlPanes.Dispose( );
					this.controlPanes = null;
				}

				// unhook from the default group settings
				if ( this.defaultGroupSettings != null && this.defaultGroupSettings.Disposed == false )
				{
					this.defaultGroupSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.defaultGroupSettings.Dispose( );
					this.defaultGroupSettings = null;
				}

				// unhook from the default pane settings
				if ( this.defaultPaneSettings != null && this.defaultPaneSettings.Disposed == false )
				{
					this.defaultPaneSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.defaultPaneSettings.Dispose( );
					this.defaultPaneSettings = null;
				}

				// release the pane button images
				if ( this.paneButtonImages != null )
				{
					// Images are disposed before their streams are closed, because a GDI+ image
					// built from a stream can still read that stream while it is alive.
					foreach ( System.Drawing.Image img in this.paneButtonImages )
					{
						if ( img != null )
							img.Dispose( );
					}

					foreach ( System.IO.Stream imgStream in this.paneButtonImageStreams )
					{
						if ( imgStream != null )
							imgStream.Close( );
					}

					this.paneButtonImages = null;
					this.paneButtonImageStreams = null;
				}

				// unhook from the context menu manager
				if ( this.contextMenuManager != null )
				{
					this.contextMenuManager.Popup -= this.OnMenuPopup;
					this.contextMenuManager.Dispose( );
					this.contextMenuManager = null;
				}

				// remove any saved manager settings
				this.DeleteSavedManagerSettings( );

				// Clears the parent manager's state for this component.
				if ( this.parentManager != null )
					this.parentManager.Clear( );

				// The color table event is static, so without this it would keep this instance
				// reachable and keep calling it after disposal.
				Office2007ColorTable.ColorSchemeChanged -=
					new EventHandler( this.OnOffice2007ColorSchemeChanged );
			}

			base.Dispose(disposing);
		}

		#endregion Constructors and Destructor

		#region Base Class Overrides

		#region OnBeginInit

		/// <summary>
		/// Invoked by the BeginInit method to notify this object that it has
		/// begun its initialization phase.
		/// </summary>
		protected virtual void OnBeginInit() { }

		#endregion OnBeginInit

		#region OnEndInit

		/// <summary>
		/// Invoked by the EndInit method to notify this object that it has
		/// ended its initialization phase.
		/// </summary>
		protected virtual void OnEndInit() { }

		#endregion OnEndInit

		#region InitializeComponent

		internal bool InitializingComponent
		{
			get
			{
				return this.initializingComponent;
			}
		}

		internal void InitializeComponent()
		{
			if ( this.loadingBaseClassSettings == true )
				return;

			this.SuspendLayout( );
			this.initializing = true;
			this.initializingComponent = true;

			bool isUpdating = this.IsUpdating;

			if ( isUpdating == false )
				this.BeginUpdate( );

			this.SuspendIsInViewEvents( );

			try
			{
				// only initialize the dock and autohide areas if the host control is valid
				if ( this.HostControl != null )
				{
					#region Host Control != null

					this.CreateManagedControls( );
					this.initializing = false;


					// initialize panes and dockingarea controls
					this.InitializePaneControls( );

					this.initializing = true;
					this.InitializeContextMenus( );

					// the fonts of the created controls might need to be initialized
					this.InitializeControlFonts( );

					#endregion //Host Control != null

				}

				// hide the auto-hide control
				if ( this.autoHideControl != null )
					this.autoHideControl.Visible = false;
				
				// reset the active pane and hook the host control so
				// that the host form can properly react to the host
				// being [de]activated
				this.HookHostControl( );
				this.activePane = null;

				this.InitializeHostFormActivationState( );

				// verify the contents of each pane instance so that
				// the tab info items correspond to the contained 
				// DockableControlPanes
				foreach ( DockAreaPane dockingArea in this.DockAreas )
				{
					dockingArea.VerifyTabInfoCollection( );
				} // foreach( Pane pane in this.DockAreas )
			}
			finally
			{
				this.ResumeIsInViewEvents( true );
			}

			// ensure the active pane state is up to date
			this.NotifyPossibleActivePaneChange( );

			// ensure the drag and drop state of the host control corresponds to 
			// the state of this manager instance
			this.InitializeAllowDrop( this.AllowDrop );

			if ( isUpdating == false )
				this.EndUpdate( );

			this.initializing = false;

			this.initializingComponent = false;
			this.ResumeLayout( );
		}

		#endregion InitializeComponent

		#region UninitializeComponent

		internal bool IsUnhooking
		{
			get { return this.isUnhooking; }
		}

		private void UninitializeComponent()
		{
			if (this.HostControl == null)
				return;

			bool isUpdating	= this.IsUpdating;
			// Keeps the result of SuspendLayout so ResumeLayout is called only when suspended is
			// false.
			bool suspended = this.SuspendLayout();

			if ( isUpdating == false )
				this.BeginUpdate( );

			try
			{
				try
				{
					this.isUnhooking = true;
					// Records whether the host form itself is being torn down along with this
					// component, so code that runs during unhooking can react differently.
					this.isUnhookingDuringDispose = this.isDisposing && this.hookedHostControlForm != null && ( this.hookedHostControlForm.IsDisposed || this.hookedHostControlForm.Disposing );

					#region Try...

					// unhook the host control first of all so that we can properly react to the
					// host form[s] when destroying our contained controls
					this.UnhookHostControl( );

					foreach ( DockableControlPane controlPane in this.ControlPanes )
					{
						// The flag makes IsContainedPaneBeingRepositioned report true while the
						// container is removed. This keeps floating windows and docking areas from
						// being hidden in mid-move. It is cleared right after.
						controlPane.IsBeingRepositioned = true;
						this.RemoveControlPaneContainer( controlPane );
						controlPane.IsBeingRepositioned = false;
					} // foreach ( DockableControlPane controlPane in this.ControlPanes )


					foreach ( DockAreaPane dockingArea in this.DockAreas )
					{
						this.RemoveDockAreaContainer( dockingArea );
					} // foreach ( DockAreaPane dockingArea in this.DockAreas )

					// destroy any created mdi child windows
					foreach(MdiChildFormBase mdiChild in this.MdiChildForms)
					{
						this.RemoveContextMenu(mdiChild);
						mdiChild.Dispose();
					}

					// remove all the managed controls after we've unparented
					// any controls for the containers
					this.DestroyManagedControls();

					#endregion //Try...
				}
				catch
				{
					throw;
				}
			}
			finally
			{
				this.isUnhookingDuringDispose = false;
				this.isUnhooking = false;
			}

			if ( isUpdating == false )
				this.EndUpdate( );

			if ( suspended == false )
				this.ResumeLayout( );
		}

		internal bool IsInitializing
		{
			get { return this.initializing; }
		}

		internal bool IsInitialized
		{
			get { return !this.IsInitializing; }
		}

		#endregion UninitializeComponent

		#region DestroyManagedControls

		private void DestroyManagedControls()
		{
			if(this.loadingBaseClassSettings)
				return;

			foreach (UnpinnedTabArea tabArea in this.tabAreas)
			{
				this.RemoveContextMenu(tabArea);

				// when loading from a stream, clear the tab groups of the tab area
				if ( null != tabArea && this.IsLoadingFromStream )
					tabArea.TabGroups.Clear( );

				this.DestroyControl(tabArea);
			}

			if ( null != this.autoHideControl )
			{
				this.DestroyControl(this.autoHideControl);

				// when loading from a stream the auto-hide control is reset
				// instead of being released
				if ( this.IsLoadingFromStream )
					this.autoHideControl.Reset( );
				else
					this.autoHideControl = null;
			}
		}

		#endregion DestroyManagedControls

		#region Designer

		private System.ComponentModel.Design.IDesignerHost DesignerHost
		{
			get
			{
				return this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
			}
		}

		#endregion Designer

		#region OnDeserialization

		/// <summary>
		/// Invoked when the deserialization of the object graph has completed.
		/// </summary>
		protected virtual void OnDeserialization( Object sender )
		{
		}

		#endregion // OnDeserialization

		#region GetObjectData

		/// <summary>
		/// For internal use.
		/// </summary>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion // GetObjectData

		#region OnLayoutLoaded

		/// <summary>
		/// Invoked after the layout has been loaded.
		/// </summary>
		protected virtual void OnLayoutLoaded( )
		{
		}

		#endregion // OnLayoutLoaded

		#endregion Base Class Overrides

		#region Methods

		#region SetupMdiChildPane

		private void SetupMdiChildPane( DockableControlPane pane )
		{
			if ( this.DesignMode == true )
				return;

			DockableWindow container = this.GetPaneContainer( pane );

			// attach the container to an mdi child form of the host control
			container.Dock = DockStyle.Fill;
			MdiChildFormBase childFormContainer = Utilities.GetParent( container ) as MdiChildFormBase;
			Form hostControlForm = this.HostControl as Form;

			if ( childFormContainer == null )
			{
				childFormContainer = this.CreateMdiChildForm( pane );
				childFormContainer.MdiParent = hostControlForm;
			}

			// reparent the pane contents
			this.ReparentControl(pane.Container, childFormContainer);
			this.ReparentControl(pane.Control, pane.Container);
			pane.InitializePinnedState( true );
			bool visible = this.IsMdiChildVisible( childFormContainer );
			container.Visible = visible;

			// When the mdi parent has not been created yet, wait for its load event before 
			// showing the mdi child forms.
			if ( null != hostControlForm && ! hostControlForm.IsHandleCreated )
			{
				// The parent is hooked and the queue created only once. Later children are just
				// added to the existing queue.
				if ( null == this.hookedMdiParent )
				{
					this.hookedMdiParent = hostControlForm;
					this.hookedMdiParent.Load += this.OnMdiParentLoad;
					this.hookedMdiParent.Disposed += this.OnMdiParentDisposed;
					this.childFormsToShow = new List<MdiChildFormBase>( );
				}

				this.childFormsToShow.Add( childFormContainer );
			}
			else
			{
				childFormContainer.Visible = visible;
			}

			pane.VerifyIsInViewState( );
		}

		#endregion // SetupMdiChildPane

		#region SetupPaneControl

		private void SetupPaneControl(DockablePaneBase pane)
		{
			WindowDockingArea container = null;
			DockAreaPane dockAreaPane = pane.DockAreaPane;

			// create a container or acquire reference to the existing one
			container = this.CreateDockAreaContainer(dockAreaPane);
			container.SuspendLayout();

			if ( pane is DockableControlPane )
			{
				DockableControlPane paneControl = (DockableControlPane)pane;

				if ( ! this.ControlPanes.Contains( paneControl ) )
					this.ControlPanes.Add( paneControl );

				#region Mdi Child

				// If CanCreateMdiChildForms is true and the pane
				// should be shown as an Mdi child form then use
				// the form container.
				//
				if (this.CanCreateMdiChildForms && paneControl.IsMdiChild)
				{
					// At design time, or when inherited in the designer, the pane still gets a
					// normal container. That container is kept hidden under the auto-hide control
					// because no real MDI child form is created in design mode.
					if (this.IsDesignMode || this.IsInheritedDesignComponent(this))
					{
						this.CreatePaneContainer(paneControl, container);

						// keep the container hidden in the auto-hide control
						paneControl.Container.Visible = false;
						this.ReparentControl( paneControl.Container, this.AutoHideControl );
					}

					this.SetupMdiChildPane(paneControl);
				}
				#endregion //Mdi Child
				else
				{
					this.CreatePaneContainer(paneControl, container);

					if (pane.IsUnpinned)
					{
						UnpinnedTabArea tabArea = this.GetUnpinnedAreaForPane(paneControl);

						// add the unpinned pane to the appropriate tab area
						tabArea.AddUnpinnedPane(paneControl);

						this.ReparentControl(paneControl.Container, this.AutoHideControl);
					}
					else
						this.ReparentControl(paneControl.Container, container);
				}
			}
			else if (pane is DockableGroupPane)
			{
				DockableGroupPane groupPane = (DockableGroupPane)pane;

				if ( groupPane.HasChildPanes() )
				{
					foreach ( DockablePaneBase childPane in groupPane.Panes )
					{
						this.SetupPaneControl( childPane );
					}
				}
			}

			// A dock area acting as the fill pane keeps DockStyle.Fill. Any other area is docked
			// to the side matching its DockedLocation.
			if (container.Dock != DockStyle.Fill || this.FillPane != dockAreaPane)
				container.Dock = DockAreaPane.DockedLocationToDockStyle(dockAreaPane.DockedLocation);

			this.VerifyFillPane( false );

			container.ResumeLayout(true);

			// Fire the InitializePane event after the pane was associated with
			// the dock area container.
			//
			if (pane.IsInitialized == false)
				this.OnInitializePane(new InitializePaneEventArgs(pane, pane.AutomaticallyGenerated));
		}

		#endregion // SetupPaneControl

		#region InitializePaneControls

		private void InitializePaneControls()
		{
			// move the existing controls that are still alive to the unused lists
			for ( int i = this.DockableWindows.Count - 1; i >= 0; i-- )
			{
				Control ctrl = this.DockableWindows[ i ] as Control;
				
				// Disposed or disposing controls are left where they are and never recycled. Only
				// live ones move to the unused lists so they can be reused or destroyed later.
				if ( ! ctrl.IsDisposed && ! ctrl.Disposing )
				{
					this.UnusedDockableWindows.Add( ctrl );
					this.DockableWindows.Remove( ctrl );
				}
			}
			
			for ( int i = this.WindowDockingAreas.Count - 1; i >= 0; i-- )
			{
				Control ctrl = this.WindowDockingAreas[ i ] as Control;
				
				if ( ! ctrl.IsDisposed && ! ctrl.Disposing )
				{
					this.UnusedWindowDockingAreas.Add( ctrl );
					this.WindowDockingAreas.Remove( ctrl );
				}
			}

			// in preparation for creating the panes controls, initialize the existing controls
			this.DockAreas.InitControl( this );
			this.ControlPanes.InitControl( this );

			this.InitializeUnpinnedTabAreas( );

			// The auto-hide control must be parented to the host before unpinned panes are
			// reparented into it.
			this.ReparentControl( this.AutoHideControl, this.HostControl );

			this.IncrementPanesCollectionVersion( );

			// update the cached panes collection
			this.UpdatePanesCollection();

			// iterate backwards since panes are removed from the collection
			for ( int i = this.ControlPanes.Count - 1; i >= 0; i-- )
			{
				DockableControlPane controlPane = this.ControlPanes[i];

				// if the control of the pane is null remove it.
				if (controlPane.Control == null)
					this.ControlPanes.Remove(controlPane);
			}

			// create controls for the new panes
			foreach ( DockAreaPane dockAreaPane in this.DockAreas )
			{
				this.PaneAdded( dockAreaPane );
				dockAreaPane.ResumeLayout( );
			}

			// verify the existing controls and remove the ones that aren't needed
			try
			{
				if (this.DesignMode == false)
				{
					foreach(WindowDockingArea ctrl in this.UnusedWindowDockingAreas)
						this.DestroyControl(ctrl);

					foreach(DockableWindow ctrl in this.UnusedDockableWindows)
						this.DestroyControl(ctrl);
				}

				this.UnusedWindowDockingAreas.Clear();
				this.UnusedDockableWindows.Clear();

				// move the used controls to the unused collection so that we can clear the used collections
				// and then rebuild them
				foreach(WindowDockingArea ctrl in this.WindowDockingAreas)
					this.UnusedWindowDockingAreas.Add(ctrl);

				this.WindowDockingAreas.Clear();

				foreach ( DockAreaPane dockAreaPane in this.DockAreas )
				{
					// A container still used by a dock area must leave the unused list. Otherwise
					// it would be destroyed below while still in use.
					if (this.UnusedWindowDockingAreas.Contains(dockAreaPane.Container))
						this.UnusedWindowDockingAreas.Remove(dockAreaPane.Container);

					this.WindowDockingAreas.Add(dockAreaPane.Container);
				}

				// the same thing as above only for dockable windows
				foreach(DockableWindow dockableWindow in this.DockableWindows)
					this.UnusedDockableWindows.Add(dockableWindow);

				this.DockableWindows.Clear();

				foreach ( DockableControlPane controlPane in this.ControlPanes )
				{
					if (controlPane.Container != null)
					{
						// Same rule as for docking areas: a reused window is taken off the unused
						// list before the unused ones are destroyed.
						if (this.UnusedDockableWindows.Contains(controlPane.Container))
							this.UnusedDockableWindows.Remove(controlPane.Container);

						this.DockableWindows.Add(controlPane.Container);
					}
				}

				// the same thing as above only for floating windows
				foreach(FloatingWindowContainer floater in this.FloatingWindows)
					this.UnusedFloatingWindows.Add(floater);

				this.FloatingWindows.Clear();

				foreach ( DockAreaPane dockAreaPane in this.DockAreas )
				{
					// Only non-docked areas sit inside a floating window. Their parent is the
					// floater to keep.
					if (	dockAreaPane.DockedState != DockedState.Docked
						&&	dockAreaPane.Container != null)
					{
						Control floaterControl = Utilities.GetParent(dockAreaPane.Container);

						if (floaterControl != null)
						{
							if (this.UnusedFloatingWindows.Contains(floaterControl))
								this.UnusedFloatingWindows.Remove(floaterControl);

							this.FloatingWindows.Add(floaterControl);
						}
					}
				}

				foreach(DockableWindow dw in this.UnusedDockableWindows)
				{
					// clear the control panes as well before destroying the controls
					dw.ControlPane = null;
					this.DestroyControl(dw);
				}

				// clear the dock areas too
				foreach(WindowDockingArea wda in this.UnusedWindowDockingAreas)
				{
					wda.DockAreaPane = null;
					this.DestroyControl(wda);
				}

				foreach (FloatingWindowContainer floater in this.UnusedFloatingWindows)
					this.DestroyControl(floater);

				// clear the unused floating windows now of their contents
				this.UnusedFloatingWindows.Clear();

				// Destroying may leave disposed controls in the unused lists. Only those are
				// dropped, and any that are still alive remain for later reuse.
				this.RemoveDisposedControls( this.UnusedDockableWindows );
				this.RemoveDisposedControls( this.UnusedWindowDockingAreas );
			}
			catch ( Exception )
			{
				// eat all exceptions. we aren't going to care that the objects weren't disposed of
			}

			// This runs again after the used and unused lists have been rebuilt and unused
			// controls destroyed.
			foreach (DockAreaPane dockAreaPane in this.DockAreas)
			{
				this.PaneAdded( dockAreaPane );
				dockAreaPane.ResumeLayout( );
			}

			// initialize the panes that have not been initialized yet
			foreach ( DictionaryEntry de in this.panesCollection )
			{
				DockablePaneBase pane = de.Value as DockablePaneBase;
				if ( ! pane.IsInitialized )
					this.OnInitializePane( new InitializePaneEventArgs( pane, false ) );
			}
		}

		#endregion // InitializePaneControls

		#region RemoveDisposedControls

		private void RemoveDisposedControls( ArrayList controlList )
		{
			for ( int i = controlList.Count - 1; i >= 0; i-- )
			{
				Control ctrl = controlList[i] as Control;
				if ( null != ctrl && ctrl.IsDisposed )
					controlList.RemoveAt( i );
			}
		}

		#endregion // RemoveDisposedControls

		#region IsContainedPaneBeingRepositioned

		private bool IsContainedPaneBeingRepositioned(DockAreaPane dockArea)
		{
			// Returns false for a null, foreign or disposed area, or while disposing, because the
			// pane search needs a valid, owned area.
			if ( dockArea == null || this.IsDisposing || this.DockAreas.Contains( dockArea ) == false || dockArea.Disposed == true )
				return false;

			DockablePaneBase pane = this.FindPaneWithCriteria( dockArea, new DoesPaneMeetCriteria( this.ContainsPaneBeingReparented ) );
			return pane != null;
		}

		private bool ContainsPaneBeingReparented(DockablePaneBase pane, object criteria)
		{
			if ( pane.IsBeingRepositioned == false )
				return false;

			DockAreaPane area = criteria as DockAreaPane;
			if ( area.DockedState == DockedState.Docked && pane.ParentDocked != null)
			{
				if (area == pane.ParentDocked ||
					area.Contains(pane.ParentDocked, true))
				{
					return true;
				}
			}

			if (area.DockedState == DockedState.Floating &&
				pane.ParentFloating != null)
			{
				if (area.Contains(pane.ParentFloating, true) ||
					area == pane.ParentFloating)
				{
					return true;
				}
			}

			return false;
		}

		#endregion // IsContainedPaneBeingRepositioned

		#region IsFloatingWindowVisible

		internal bool IsFloatingWindowVisible(FloatingWindowContainer floater)
		{
			// don't show the floater unless the dock area pane has been assigned
			if ( null == floater.DockAreaPane )
				return false;

			if ( ! this.Visible )
				return false;

			if ( ! this.ShowFloatingWindows )
				return false;

			if ( this.HideFloatingWindowsAtDesignTime && this.IsDesignMode )
				return false;

			// if there is no host control or it is hidden then hide the floating window as well
			if (this.HostControl == null || !this.HostControl.Visible)
				return false;

			// A floater whose pane is being moved stays visible even if its area currently reports
			// it as not visible.
			if (this.IsContainedPaneBeingRepositioned(floater.DockAreaPane))
				return true;
		
			return floater.DockAreaPane.IsVisible;
		}

		#endregion //IsFloatingWindowVisible

		#region IsMdiChildVisible

		internal bool IsMdiChildVisible(MdiChildFormBase mdiChild)
		{
			if ( mdiChild.Pane == null )
				return false;

			if ( !this.Visible || mdiChild.Pane.Closed )
				return false;

			return true;
		}
		#endregion //IsMdiChildVisible

		#region IsWindowDockingAreaVisible

		internal bool IsWindowDockingAreaVisible(WindowDockingArea dockingArea)
		{
			// don't show the docking area before the DockAreaPane has been set
			if ( null == dockingArea.DockAreaPane )
				return false;

			if ( !this.Visible )
				return false;

			// Like floaters, a floating docking area stays visible while one of its panes is being
			// repositioned.
			if ( dockingArea.DockAreaPane.DockedState == DockedState.Floating && this.IsContainedPaneBeingRepositioned( dockingArea.DockAreaPane ) )
				return true;
		
			return dockingArea.DockAreaPane.IsVisible;
		}

		#endregion //IsWindowDockingAreaVisible

		#region CreateDockAreaContainer

		/// <summary>
		/// Creates containers for DockingArea objects.
		/// </summary>
		/// <param name="pane"></param>
		/// <returns></returns>
		/// <remarks>
		/// This method checks to see if the DockAreaPane instance already has a
		/// container and creates one if it does not.<br></br>
		/// 
		/// The return value will always be a valid reference whether or not
		/// the container is "new" or "old".
		/// </remarks>
		private WindowDockingArea CreateDockAreaContainer(DockAreaPane pane)
		{
			bool isFloating = pane.DockedLocation == DockedLocation.Floating;

			WindowDockingArea dockingArea = pane.Container;

			// A container that is missing, disposing or disposed is replaced with a new one. A
			// live one is reused and taken off the unused list so it survives cleanup.
			if (dockingArea == null || dockingArea.Disposing || dockingArea.IsDisposed)
			{
				// create a new dockable window docking area and connect
				// it up to the pane
				#region New DockableWindow

				dockingArea = this.CreateDockingArea(this.IsInheritedPane(pane), false);
				dockingArea.DockAreaPane = pane;

				pane.Container = dockingArea;

				// Set the size of the new container to the target dock area pane before
				// hooking it up to a floating window container.
				//
				dockingArea.Size = pane.Size;

				if ( isFloating )
				{
					FloatingWindowContainer floater = this.CreateFloatingWindow();
					this.ReparentControl(dockingArea, floater);
					
					// Owning the floater by the host form keeps it above that form and minimizes
					// it together with the form.
					floater.Owner = this.hookedHostControlForm;

					floater.Initialize(pane);
					this.InitializeFloatingWindowContainer(floater);
				}
				else
					this.ReparentControl(dockingArea, this.HostControl);

				#endregion //New DockableWindow
			}
			else if (this.UnusedWindowDockingAreas.Contains(dockingArea))
				this.UnusedWindowDockingAreas.Remove(dockingArea);

			// Same rule as in SetupPaneControl: only the current fill pane may keep
			// DockStyle.Fill.
			if (dockingArea.Dock != DockStyle.Fill || this.FillPane != pane)
				dockingArea.Dock = DockAreaPane.DockedLocationToDockStyle(pane.DockedLocation);

			return dockingArea;
		}
		#endregion // CreateDockAreaContainer

		#region DoesControlPaneExist

		private bool DoesControlPaneExist(DockablePaneBase pane, object collection)
		{
			if (pane is DockableControlPane)
			{
				DockableControlPanesCollection controlPanes = collection as DockableControlPanesCollection;

				if (controlPanes != null && controlPanes.Contains(pane) == false)
					controlPanes.Add((DockableControlPane)pane);
			}

			// Always returns false, so FindPaneWithCriteria visits every pane. This is used as a
			// collector that adds each missing control pane to the given collection, not as a
			// match test.
			return false;
		}

		#endregion // DoesControlPaneExist

		#region DoesPaneIdMatch

		private bool DoesPaneIdMatch(DockablePaneBase pane, object id)
		{
			return string.Compare(id as string, pane.InternalIdString, false, System.Globalization.CultureInfo.CurrentCulture) == 0;
		}

		#endregion // DoesPaneIdMatch

		#region DoesPaneKeyMatch

		private bool DoesPaneKeyMatch(DockablePaneBase pane, object key)
		{
			return string.Compare(key as string, pane.Key, false, System.Globalization.CultureInfo.CurrentCulture) == 0;
		}
		#endregion // DoesPaneKeyMatch

		#region FindPaneWithCriteria

		private DockablePaneBase FindPaneWithCriteria(object criteria, DoesPaneMeetCriteria criteriaCheck)
		{
			// The criteria delegate is required. A null delegate throws instead of silently
			// finding nothing.
			if (criteriaCheck == null)
				throw new ArgumentNullException(Shared.SR.GetString("LE_V2_Exception_48"));

			// ensure the cache collection is initialized
			this.UpdatePanesCollection();

			foreach(DictionaryEntry de in this.panesCollection)
			{
				DockablePaneBase pane = de.Value as DockablePaneBase;

				if (pane != null && criteriaCheck(pane, criteria))
					return pane;
			}

			return null;
		}

		#endregion // FindPaneWithCriteria

		#region OnOffice2007ColorSchemeChanged

		private void OnOffice2007ColorSchemeChanged( object sender, EventArgs e )
		{
			// marshal the call to the thread of the host control if needed
			// 
			Control invokable = this.HostControl;
			if ( null != invokable && invokable.InvokeRequired )
			{
				// Ignore exceptions if any (for things like AppDomainUnloadedException).
				//
				try
				{
					// The color scheme event is static and may be raised on another thread. The
					// handler re-enters itself on the host control's thread. Exceptions from
					// Invoke are ignored, for example when the host is gone.
					invokable.Invoke( new EventHandler( this.OnOffice2007ColorSchemeChanged ) );
				}
				catch
				{
				}

				return;
			}

			// Only the Office2007 style draws with that color table, so other styles need no
			// repaint.
			if ( this.WindowStyleResolved == WindowStyle.Office2007 )
			{
				this.DirtyChildElements( );
			}
		}

		#endregion // OnOffice2007ColorSchemeChanged

		#region SetTabOrder

		private void SetTabOrder( )
		{
			// With no host children, this stays at -1 and the pane numbering starts at 0.
			int maxTabIndex = -1;

			if ( null != this.HostControl )
			{
				foreach ( Control childCtrl in this.HostControl.Controls )
					maxTabIndex = Math.Max( maxTabIndex, childCtrl.TabIndex );
			}

			// Pane containers are numbered after all existing host children, so they follow them
			// in tab order. For example, children with TabIndex 0 to 4 give the first pane 5.
			int nextControlPaneTabIndex = maxTabIndex + 1;
			foreach ( DockAreaPane dockAreaPane in this.DockAreas )
				this.SetTabOrder( dockAreaPane, ref nextControlPaneTabIndex );
		}

		private void SetTabOrder( DockablePaneBase pane, ref int nextControlPaneTabIndex )
		{
			if ( null == pane )
				return;
			
			DockableControlPane controlPane = pane as DockableControlPane;
			if ( null != controlPane )
			{
				if ( null != controlPane.ContainingControl )
				{
					// Clamps to zero because TabIndex cannot be negative.
					if ( nextControlPaneTabIndex < 0 )
						nextControlPaneTabIndex = 0;

					controlPane.ContainingControl.TabIndex = nextControlPaneTabIndex++;
				}
			}
			else
			{
				DockableGroupPane groupPane = pane as DockableGroupPane;
				if ( null != groupPane )
				{
					// Recurses depth first, so panes get consecutive indices in the order they
					// appear inside their groups.
					foreach ( DockablePaneBase childPane in groupPane.Panes )
						this.SetTabOrder( childPane, ref nextControlPaneTabIndex );
				}
			}
		}
		
		#endregion // SetTabOrder

		#region OnMdiChildDisposed

		internal void OnMdiChildDisposed( MdiChildFormBase mdiChild )
		{
			// While unhooking, UninitializeComponent enumerates MdiChildForms and disposes each
			// child. Removing from the collection then would break that enumeration.
			if ( ! this.isUnhooking )
				this.MdiChildForms.Remove( mdiChild );
		}

		#endregion // OnMdiChildDisposed

		#region GetPaneContainer

		private DockableWindow GetPaneContainer( DockableControlPane pane )
		{
			DockableWindow container = pane.Container;

			// A disposed or disposing window cannot be reused, so a new one is created and linked
			// both ways to the pane.
			if ( container == null || container.Disposing || container.IsDisposed )
			{
				// create a new dockable window and connect it up to the pane
				container = this.CreateDockableWindow( this.IsInheritedPane( pane ), false );
				container.ControlPane = pane;
				pane.Container = container;
			}
			else if ( this.UnusedDockableWindows.Contains( container ) )
				this.UnusedDockableWindows.Remove( container );

			// The window's Enabled state always follows the manager's Enabled state.
			container.Enabled = base.Enabled;

			return container;
		}

		#endregion // GetPaneContainer

		#region GetOrderedFloatingWindowsByZOrder

		private List<FloatingWindowContainer> GetOrderedFloatingWindowsByZOrder( )
		{
			List<FloatingWindowContainer> orderedFloatingWindows = new List<FloatingWindowContainer>( this.floatingWindows.Count );
			// This is a working copy. Each floater is removed once its z-position is found, so
			// whatever is left can be appended unordered.
			ArrayList floatingWindowsNotOrdered = new ArrayList( this.floatingWindows );

			try
			{
				// A SecurityException from the native window walk is swallowed. Floaters already
				// ordered keep their place, and the rest stay in the unordered list and are
				// appended below.
				this.GetOrderedFloatingWindowsByZOrderUnsafe( orderedFloatingWindows, floatingWindowsNotOrdered );
			}
			catch ( System.Security.SecurityException )
			{
			}

			// append the windows whose z-order could not be determined
			foreach ( FloatingWindowContainer floater in floatingWindowsNotOrdered )
				orderedFloatingWindows.Add( floater );

			return orderedFloatingWindows;
		}

		private List<FloatingWindowContainer> GetOrderedFloatingWindowsByZOrderUnsafe( List<FloatingWindowContainer> orderedFloatingWindows, ArrayList floatingWindowsNotOrdered )
		{
			const uint GW_HWNDPREV = 3;

			Form hostForm = this.FindHostForm( );

			// Floating windows are owned by a top-level form, and an MDI child is not one. For an
			// MDI child host, the walk therefore starts from its MDI parent.
			if ( null != hostForm && hostForm.IsMdiChild )
				hostForm = hostForm.MdiParent;

			if ( null == hostForm )
				return orderedFloatingWindows;

			if ( ! hostForm.IsHandleCreated )
				return orderedFloatingWindows;

			IntPtr hwnd = hostForm.Handle;

			// walk the windows above the host form
			while ( floatingWindowsNotOrdered.Count > 0 )
			{
				// GW_HWNDPREV returns the window just above the current one in z-order. The walk
				// starts at the host form and moves upward until the top is reached, where it gets
				// IntPtr.Zero.
				hwnd = NativeWindowMethods.GetWindow( hwnd, GW_HWNDPREV );

				if ( hwnd == IntPtr.Zero )
					break;

				// Windows not created by this process's controls, or not floaters, map to null and
				// are skipped.
				FloatingWindowContainer floater = Control.FromHandle( hwnd ) as FloatingWindowContainer;

				if ( null != floater )
				{
					int index = floatingWindowsNotOrdered.IndexOf( floater );

					if ( index >= 0 )
					{
						// Walking upward with GW_HWNDPREV finds each later window higher in
						// z-order. Inserting at the front therefore leaves the list ordered
						// topmost first.
						orderedFloatingWindows.Insert( 0, floater );
						floatingWindowsNotOrdered.RemoveAt( index );

						if ( floatingWindowsNotOrdered.Count == 0 )
							break;
					}
				}
			}

			return orderedFloatingWindows;
		}

		#endregion // GetOrderedFloatingWindowsByZOrder

		#region MdiParent Load Handling

		private void OnMdiParentDisposed( object sender, EventArgs e )
		{
			this.UnhookMdiParentForm( );
		}

		private void OnMdiParentLoad( object sender, EventArgs e )
		{
			// Unhooks first so the Load and Disposed handlers run at most once for this parent.
			this.UnhookMdiParentForm( );

			if ( null == this.childFormsToShow )
				return;

			// The list is copied and the field cleared before showing. Any setup triggered by
			// showing a child then starts a fresh queue instead of changing this one.
			List<MdiChildFormBase> childForms = new List<MdiChildFormBase>( this.childFormsToShow );
			this.childFormsToShow = null;

			// now that the mdi parent is loaded, show the mdi child forms
			foreach ( MdiChildFormBase childForm in childForms )
				childForm.Visible = this.IsMdiChildVisible( childForm );
		}

		private void UnhookMdiParentForm( )
		{
			if ( null == this.hookedMdiParent )
				return;

			this.hookedMdiParent.Disposed -= this.OnMdiParentDisposed;
			this.hookedMdiParent.Load -= this.OnMdiParentLoad;
			this.hookedMdiParent = null;
		}

		#endregion // MdiParent Load Handling

		#endregion Methods
	}
}
