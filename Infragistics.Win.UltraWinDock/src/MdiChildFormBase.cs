using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinDock.Menus;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A base class for MDI child forms that when combined with UltraDockManager
	/// provide docking tabbed document capabilities.
	/// </summary>
	public class MdiChildFormBase : Form, ICustomMdiTab
	{
		#region private fields

		private DockableControlPane			pane;
		private UltraDockManager			manager;

		private MenuItem					dockableMenuItem;
		private MenuItem					hideMenuItem;
		private MenuItem					floatingMenuItem;

		// this is the field initialized as part of the ICustomMdiTab interface
		private bool isMdiTab;
		private bool isUserClosingForm;

		#endregion private fields

		#region constructor

		/// <summary>
		/// Creates a new instance of an MdiChildFormBase.
		/// </summary>
		/// <param name="pane">The pane with which to associate this form.</param>
		/// <param name="manager">The UltraDockManager that will be tabbing and positioning this form.</param>
		internal MdiChildFormBase(DockableControlPane pane, UltraDockManager manager)
		{
			this.pane = pane;
			this.manager = manager;

			// subscribe to changes from the pane
			this.pane.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

			// subscribe to changes from the manager
			this.manager.PropertyChanged += new PropertyChangedEventHandler(this.OnDockManagerPropertyChanged);
			
			// initialize these properties, since they won't get initialized in
			// the OnSubObjectPropChanged notification
			this.ControlBox		= this.Pane.SettingsResolved.AllowClose == DefaultableBoolean.True;
			this.MaximizeBox	= this.Pane.SettingsResolved.AllowMaximize == DefaultableBoolean.True;
			this.MinimizeBox	= this.Pane.SettingsResolved.AllowMinimize == DefaultableBoolean.True;
			string text			= this.Pane.Text;

			// the Text of a form can't be null, so initialize it to a space if it is null
			if ( text == null || text.Length == 0 )
				text = " ";

			this.Text			= text;
			this.Icon			= this.Pane.MdiChildIcon;
		}

		#endregion constructor

		#region public properties

		/// <summary>
		/// Gets the associated DockableControlPane.
		/// </summary>
		public DockableControlPane Pane
		{
			get { return this.pane; }
		}

		#endregion public properties

		#region protected properties

		/// <summary>
		/// Gets a boolean value indicating if UI Permission Window=unrestricted is set.
		/// </summary>
		protected virtual bool IsFullTrust
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the reference to the UltraDockManager.
		/// </summary>
		public UltraDockManager Manager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// The menu item is built on first use and reused. Its text is reloaded on every access so
		/// it follows the current resource strings.
		/// </summary>
		private MenuItem DockableMenuItem
		{
			get
			{
				if (this.dockableMenuItem == null)
				{
					this.dockableMenuItem = new IGMenuItem(string.Empty, new EventHandler(this.OnMenuItemDockableClicked));
				}

				this.dockableMenuItem.Text = SR.GetString("ContextMenuDockable");

				return this.dockableMenuItem;
			}
		}

		private MenuItem HideMenuItem
		{
			get
			{
				if (this.hideMenuItem == null)
				{
					this.hideMenuItem = new IGMenuItem(string.Empty, new EventHandler(this.OnMenuItemHideClicked));
				}

				this.hideMenuItem.Text = SR.GetString("ContextMenuHide");
				// Hide runs the pane's close button, so it is enabled only when the pane's Close
				// button is enabled.
				this.hideMenuItem.Enabled = this.Pane.IsButtonEnabled(PaneButton.Close);

				return this.hideMenuItem;
			}
		}

		private MenuItem FloatingMenuItem
		{
			get
			{
				if (this.floatingMenuItem == null)
				{
					this.floatingMenuItem = new IGMenuItem(string.Empty, new EventHandler(this.OnMenuItemFloatingClicked));
				}

				this.floatingMenuItem.Text = SR.GetString("ContextMenuFloating");
				this.floatingMenuItem.Enabled = this.Pane.SettingsResolved.AllowFloating == DefaultableBoolean.True;

				return this.floatingMenuItem;
			}
		}

		#endregion protected properties

		#region overriden protected methods

		/// <summary>
		/// Called when the parent <see cref="System.Windows.Forms.Control"/> has changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
		}

		/// <summary>
		/// Called when the value has it's <see cref="System.Windows.Forms.Control.Handle"/> property changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);

			if (null != this.Manager)
				this.Manager.ResetTreeToolTips(this);
		}

		/// <summary>
		/// Called when <see cref="System.Windows.Forms.Form.Closing"/> event occurs.
		/// </summary>
		/// <param name="e"><see cref="System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// Fire the ButtonClick events. We are firing these events when the ProcessButtonClick method
			// on the pane is called but when the dockable is a mdi child, that method is not called so we
			// have to fire these events here.
			//
			if ( ! e.Cancel )
			{
				// Only a close the user starts raises the pane button events. Closes started in
				// code, or by the MDI parent or Windows, skip them, and Dispose uses this flag to
				// decide whether to fire AfterPaneButtonClick.
				this.isUserClosingForm = e.CloseReason == CloseReason.UserClosing;

				if ( this.isUserClosingForm )
				{
					// Cancelling BeforePaneButtonClick cancels the form close, so the pane stays
					// open as a tabbed document.
					CancelablePaneButtonEventArgs args = new CancelablePaneButtonEventArgs( this.Pane, PaneButton.Close );
					this.Manager.FireEvent( DockManagerEventIds.BeforePaneButtonClick, args );
					if ( args.Cancel )
						e.Cancel = true;
				}
			}
		}

		private void OnDockManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// We should also check whether the change came from this Pane
			if (e.ChangeInfo.FindTrigger(this.Pane) != null)
			{
				// Ignore changes coming from this pane - we'll handle them with the property changes
				// sent from the Pane itself
				return;
			}

			// Visibility and Enabled below are refreshed for every manager change, even one with
			// no PropertyIds trigger. Only the per-setting updates need a recognised id.
			PropChangeInfo currentChange = e.ChangeInfo.FindTrigger(null);

			// Now that the MdiChildFormBase doesn't get directly removed from
			// its parent upon hiding/(auto-hiding), it remains visible.  Therefore
			// we have to handle the visibility directly.
			this.Visible = this.manager.IsMdiChildVisible(this);
            
			// Initialize enabled to the dock mgr's enabled
			this.Enabled = this.Manager.Enabled;

			if (!(currentChange.PropId is PropertyIds))
				return;

			PropertyIds propertyId = (PropertyIds)currentChange.PropId;

			switch (propertyId)
			{
				case PropertyIds.Closed:
					// Now that the MdiChildFormBase doesn't get directly removed from
					// its parent upon hiding/(auto-hiding), it remains visible.  Therefore
					// we have to handle the visibility directly.
					this.Visible = this.manager.IsMdiChildVisible(this);
					break;
				case PropertyIds.AllowClose:
					this.ControlBox = this.Pane.SettingsResolved.AllowClose == DefaultableBoolean.True;
					break;
				case PropertyIds.AllowMaximize:
					this.MaximizeBox = this.Pane.SettingsResolved.AllowMaximize == DefaultableBoolean.True;
					break;
				case PropertyIds.AllowMinimize:
					this.MinimizeBox = this.Pane.SettingsResolved.AllowMinimize == DefaultableBoolean.True;
					break;
				case PropertyIds.AllowFloating:
					break;
			}
		}

		private void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Check to ensure that we haven't been disposed yet.
			//
			if ( this.IsDisposed )
				return;

			PropChangeInfo currentChange = propChange.FindTrigger(null);

			if (!(currentChange.PropId is PropertyIds))
				return;

			PropertyIds propertyId = (PropertyIds)currentChange.PropId;

			switch (propertyId)
			{
				case PropertyIds.IsMdiChild:
				case PropertyIds.Closed:
					// Now that the MdiChildFormBase doesn't get directly removed from
					// its parent upon hiding/(auto-hiding), it remains visible.  Therefore
					// we have to handle the visibility directly.
					this.Visible = this.manager.IsMdiChildVisible(this);
					break;

				case PropertyIds.AllowClose:
					this.ControlBox = this.Pane.SettingsResolved.AllowClose == DefaultableBoolean.True;
					break;

				case PropertyIds.AllowMaximize:
					this.MaximizeBox = this.Pane.SettingsResolved.AllowMaximize == DefaultableBoolean.True;
					break;

				case PropertyIds.AllowMinimize:
					this.MinimizeBox = this.Pane.SettingsResolved.AllowMinimize == DefaultableBoolean.True;
					break;

				case PropertyIds.AllowFloating:
					break;

				case PropertyIds.Text:
				case PropertyIds.TextTab:
				
					// The caption is replaced only when it differs from the pane text, so an
					// unchanged title does not reset the form's Text.
					if ( this.Text != this.Pane.Text )
					{
						string text = this.Pane.Text;

						// the Text of a form can't be null, so initialize it to a space if it is null
						if ( text == null || text.Length == 0 )
							text = " ";

						this.Text = text;
					}

					break;

				case PropertyIds.MdiChildIcon:
					this.Icon = this.Pane.MdiChildIcon;
					break;
			}
		}

		private void OnMenuItemDockableClicked(object sender, EventArgs e)
		{
			this.Pane.IsMdiChild = !this.Pane.IsMdiChild;
		}

		private void OnMenuItemHideClicked(object sender, EventArgs e)
		{
			this.Pane.ProcessButtonClick(PaneButton.Close, null);
		}

		private void OnMenuItemFloatingClicked(object sender, EventArgs e)
		{
			this.Pane.ToggleDockState();
		}

		#endregion overriden protected methods

		#region overriden Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the Form and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources. </param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// The following code was moved from OnClosed. The reason we are doing this in Dispose
				// is b/c the form close may have ben canceled. While this piece of code should only
				// be called if the form was really closed and the dispose being called isn't enough b/c
				// the form is created with the ShowInTaskBar = false or something, then like the auto
				// hide flyout, the form can be disposed and yet not closed. We don't have to worry about
				// setting the Close property on the pane in this case because ToggleMdiChildState will
				// take care of this.
				// 
				if ( null != this.Pane 
					&& this.Pane.IsMdiChild
					&&  ! this.manager.IsDisposing
					// Also don't do it if it's just a toggle of the visibility - i.e. during 
					// auto-hide.
					&& !this.manager.IsTogglingMdiChildState)
				{
					// Dispose can happen without a close, for example while auto-hiding. So the
					// pane is marked closed here, and not in OnClosed. The manager's disposing and
					// toggling flags exclude teardown and visibility toggles.
					this.Pane.Closed = true;

					if ( this.Pane.Container != null )
					{
						this.Pane.Container.Visible = false;
						// The pane's container is hidden and moved back under the containing
						// control of the pane's parent, so it outlives this form.
						this.manager.ReparentControl( this.Pane.Container, this.Pane.Parent.ContainingControl);
					}
				}

				if ( this.dockableMenuItem != null )
				{
					this.dockableMenuItem.Dispose( );
					this.dockableMenuItem = null;
				}

				if ( this.hideMenuItem != null )
				{
					this.hideMenuItem.Dispose( );
					this.hideMenuItem = null;
				}

				if ( this.floatingMenuItem != null )
				{
					this.floatingMenuItem.Dispose( );
					this.floatingMenuItem = null;
				}

				// we should be able to get a null manager if we were created via base deserialization
				if( null != this.manager )
				{
					// Both subscriptions made in the constructor are removed here. Otherwise the
					// manager and the pane would keep this disposed form reachable and keep
					// calling into it.
					this.manager.PropertyChanged -= new PropertyChangedEventHandler(this.OnDockManagerPropertyChanged);
					this.manager.OnMdiChildDisposed(this);
				}		

				if ( this.pane != null )
				{
					this.pane.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				}
			}

			// AfterPaneButtonClick is raised only after base.Dispose, because a handler may toggle
			// the MDI state, which disposal itself also changes. The flag is cleared first so the
			// event fires at most once.
			base.Dispose( disposing );

			// Now fire the event.
			//
			if ( null != this.pane 
				// Only fire this event if the user closed the form.
				// 
				&& this.isUserClosingForm )
			{
				this.isUserClosingForm = false;
				// The AfterPaneButtonClick event is fired after the base Dispose has been called since
				// it might toggle the mdi state, which the dispose would do.
				//
				if ( this.Manager != null )
					this.Manager.FireEvent( DockManagerEventIds.AfterPaneButtonClick, new PaneButtonEventArgs( this.Pane, PaneButton.Close ) );
				
			}
		}

		#endregion overriden Dispose

		#region ICustomMdiTab Members

		void Infragistics.Win.UltraWinTabs.ICustomMdiTab.InitializeMenu( System.Windows.Forms.ContextMenu menu )
		{
			// The three pane commands and a separator are inserted at positions 0 to 3, so they
			// sit above any items the tab menu already holds.
			menu.MenuItems.Add( 0, this.DockableMenuItem );
			menu.MenuItems.Add( 1, this.HideMenuItem );
			menu.MenuItems.Add( 2, this.FloatingMenuItem );
            menu.MenuItems.Add(3, new IGMenuItem("-"));
		}

		void Infragistics.Win.UltraWinTabs.ICustomMdiTab.ResolveAppearance(Infragistics.Win.UltraWinTabs.TabState tabState, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole role, Infragistics.Win.AppStyling.ResolutionOrder resolutionOrder )
		{
			// The tab state flags become the hovered, selected and active arguments. For example,
			// Selected|Hovered passes true, true, false.
			this.Pane.SettingsResolved.ResolveTabAppearance( ref appearance, ref requestedProps, ( TabState.Hovered & tabState ) != 0, ( TabState.Selected & tabState ) != 0, ( TabState.Active & tabState ) != 0, false, true, role, new AppStyling.ResolutionOrderInfo( resolutionOrder ) );
		}

		bool Infragistics.Win.UltraWinTabs.ICustomMdiTab.AllowClose
		{
			get { return this.Pane.SettingsResolved.AllowClose == DefaultableBoolean.True; }
		}

		bool Infragistics.Win.UltraWinTabs.ICustomMdiTab.IsMdiTab
		{
			get { return this.isMdiTab; }
			set	{ this.isMdiTab = value; }
		}

		void Infragistics.Win.UltraWinTabs.ICustomMdiTab.Close()
		{
			this.Close();
		}

		int Infragistics.Win.UltraWinTabs.ICustomMdiTab.TabWidth
		{
			get	{ return this.pane.SettingsResolved.TabWidth; }
		}

		object Infragistics.Win.UltraWinTabs.ICustomMdiTab.UniqueId
		{
			get { return this.Pane.InternalId; }
		}

		DefaultableBoolean Infragistics.Win.UltraWinTabs.ICustomMdiTab.HotTrack		
		{
			get	{ return DefaultableBoolean.Default; }
		}

		string Infragistics.Win.UltraWinTabs.ICustomMdiTab.Text
		{
			get	{ return this.Pane.TextTabResolved; }
		}

		string Infragistics.Win.UltraWinTabs.ICustomMdiTab.ToolTip
		{
			get	{ return this.pane.ToolTipTab; }
		}

		bool Infragistics.Win.UltraWinTabs.ICustomMdiTab.HasTabImage
		{
			get	{ return this.pane.SettingsResolved.HasTabImage; }
		}

		ImageList Infragistics.Win.UltraWinTabs.ICustomMdiTab.ImageList
		{
			get	{ return this.Manager.ImageList; }
		}

		Color Infragistics.Win.UltraWinTabs.ICustomMdiTab.ImageTransparentColor
		{
			get	{ return this.Manager.ImageTransparentColor; }
		}

		#endregion ICustomMdiTab Members
	}
}
