using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	#region DockEventManager

	/// <summary>
	/// Manages the enabled and in-progress state of the events raised by an UltraDockManager.
	/// </summary>
	public class DockEventManager : EventManagerBase
	{
		private UltraDockManager manager;
		/// <summary>
		/// Shared by every instance and built lazily on first use.
		/// </summary>
		private static int[] beforeEventIndexes;
		private static int[] afterEventIndexes;

		/// <summary>
		/// Initializes a new instance of the DockEventManager class.
		/// </summary>
		/// <param name="manager">The UltraDockManager whose events are managed.</param>
		public DockEventManager(UltraDockManager manager)
			: base(Enum.GetValues(typeof(DockManagerEventIds)).Length)
		{
			// Passes the count of DockManagerEventIds values to the base, so each id's int value
			// must be a valid index below that count.
			if (manager == null)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_29"));

			this.manager = manager;
		}

		/// <summary>
		/// Returns the UltraDockManager whose events are managed.
		/// </summary>
		public UltraDockManager DockManager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// Indicates whether the specified event is currently being raised.
		/// </summary>
		/// <param name="eventid">The event to check.</param>
		/// <returns>True if the event is in progress.</returns>
		public bool InProgress(DockManagerEventIds eventid)
		{
			return base.InProgress((int)eventid);
		}

		/// <summary>
		/// Indicates whether the specified event is enabled.
		/// </summary>
		/// <param name="eventid">The event to check.</param>
		/// <returns>True if the event is enabled.</returns>
		public bool IsEnabled(DockManagerEventIds eventid)
		{
			return base.IsEnabled((int)eventid);
		}

		/// <summary>
		/// Enables or disables the specified event.
		/// </summary>
		/// <param name="eventid">The event to change.</param>
		/// <param name="enabled">True to enable the event.</param>
		public void SetEnabled(DockManagerEventIds eventid, bool enabled)
		{
			base.SetEnabled((int)eventid, enabled);
		}

		/// <summary>
		/// Indicates whether all events in the specified group are enabled.
		/// </summary>
		/// <param name="group">The group of events to check.</param>
		/// <returns>True if the events of the group are enabled.</returns>
		public bool IsEnabled(DockManagerEventGroups group)
		{
			// Unknown groups report false rather than throwing.
			switch (group)
			{
				case DockManagerEventGroups.AllEvents:
					return this.AllEventsEnabled;
				case DockManagerEventGroups.BeforeEvents:
					return base.IsEnabled(this.BeforeEventIndexes);
				case DockManagerEventGroups.AfterEvents:
					return base.IsEnabled(this.AfterEventIndexes);
				default:
					return false;
			}
		}

		/// <summary>
		/// Enables or disables all events in the specified group.
		/// </summary>
		/// <param name="group">The group of events to change.</param>
		/// <param name="enabled">True to enable the events.</param>
		public void SetEnabled(DockManagerEventGroups group, bool enabled)
		{
			// Unknown groups are ignored, so nothing changes.
			switch (group)
			{
				case DockManagerEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;
				case DockManagerEventGroups.BeforeEvents:
					base.SetEnabled(this.BeforeEventIndexes, enabled);
					break;
				case DockManagerEventGroups.AfterEvents:
					base.SetEnabled(this.AfterEventIndexes, enabled);
					break;
			}
		}

		/// <summary>
		/// Returns the indexes of the events that are raised after an action.
		/// </summary>
		protected int[] AfterEventIndexes
		{
			// These indexes are int values of DockManagerEventIds, and they must be kept in step
			// with that enum if its values change.
			get
			{
				if (afterEventIndexes == null)
					afterEventIndexes = new int[] { 2, 3, 4, 14, 16 };

				return afterEventIndexes;
			}
		}

		/// <summary>
		/// Returns the indexes of the events that are raised before an action.
		/// </summary>
		protected int[] BeforeEventIndexes
		{
			// These indexes are int values of DockManagerEventIds, and they must be kept in step
			// with that enum if its values change.
			get
			{
				if (beforeEventIndexes == null)
					beforeEventIndexes = new int[] { 5, 6, 7, 12, 13, 15 };

				return beforeEventIndexes;
			}
		}

		internal void IncrementInProgress(DockManagerEventIds eventid)
		{
			base.IncrementInProgress((int)eventid);
		}

		internal void DecrementInProgress(DockManagerEventIds eventid)
		{
			base.DecrementInProgress((int)eventid);
		}

		/// <summary>
		/// Only checks the enabled state; an event already in progress can still fire again.
		/// </summary>
		internal bool CanFireEvent(DockManagerEventIds eventid)
		{
			return this.IsEnabled(eventid);
		}
	}

	#endregion DockEventManager

	#region PaneEventArgs

    /// <summary>
    /// Argument for the PaneClosing, PaneClosed, PaneFloating and PaneFloated events.
    /// </summary>
    public class PaneEventArgs : EventArgs
    {
        private DockablePaneBase pane;

		/// <summary>
		/// Initializes a new instance of the PaneEventArgs class.
		/// </summary>
		/// <param name="pane">A reference to the affected pane.</param>
		public PaneEventArgs(DockablePaneBase pane)
		{
			this.pane = pane;
		}

		/// <summary>
		/// Returns a reference to the affected pane.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.pane; }
		}
	}
	#endregion PaneEventArgs

	#region ControlPaneEventArgs

	/// <summary>
	/// Argument for all DockControlPane related notifications.
	/// </summary>
	public class ControlPaneEventArgs : EventArgs
	{
        private DockableControlPane pane;

		/// <summary>
		/// Initializes a new instance of the ControlPaneEventArgs class.
		/// </summary>
		/// <param name="pane">The DockControlPane that this event refers to.</param>
		public ControlPaneEventArgs(DockableControlPane pane)
		{
			this.pane = pane;
		}

		/// <summary>
		/// A reference to the DockControlPane associated with this event argument.
		/// </summary>
		public DockableControlPane Pane
		{
			get { return this.pane; }
		}
	}
	#endregion ControlPaneEventArgs

	#region CancelablePaneEventArgs

	/// <summary>
	/// PaneEventArgs that has the ability to be cancelled. Some events of the UltraDockManager use these arguments as their event arguments.
	/// </summary>
	public class CancelablePaneEventArgs : CancelEventArgs
	{
        private DockablePaneBase pane;

		/// <summary>
		/// Initializes a new instance of the CancelablePaneEventArgs class.
		/// </summary>
		/// <param name="pane">A reference to the DockablePane that this event arguments class refers to.</param>
		public CancelablePaneEventArgs(DockablePaneBase pane)
		{
			this.pane = pane;
		}

		/// <summary>
		/// Returns a reference to the pane that this event argument class refers to.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.pane; }
		}
	}
	#endregion CancelablePaneEventArgs

	#region PaneButtonEventArgs

	/// <summary>
	/// PaneEventArgs that is used for events that occur when one of a pane's buttons are clicked.
	/// </summary>
	public class PaneButtonEventArgs : EventArgs
	{
        private PaneButton button;
        private DockablePaneBase pane;

		/// <summary>
		/// Initializes a new instance of the PaneButtonEventArgs class.
		/// </summary>
		/// <param name="pane">A reference to the DockablePane that contains the button</param>
		/// <param name="button">The button that was clicked.</param>
		public PaneButtonEventArgs(DockablePaneBase pane,PaneButton button)
		{
			this.pane = pane;
			this.button = button;
		}

		/// <summary>
		/// A reference to the PaneButton that was affected.
		/// </summary>
		public PaneButton Button
		{
			get{ return this.button; }
		}

		/// <summary>
		/// A reference to the DockablePane that contains the PaneButton.
		/// </summary>
		public DockablePaneBase Pane
		{
			get{ return this.pane; }
		}
	}
	#endregion PaneButtonEventArgs

	#region CancelablePaneButtonEventArgs

	/// <summary>
	/// CancelablePaneEventArgs with support for PaneButtons such as those for maximize, minimize, close, auto hide etc.
	/// </summary>
	public class CancelablePaneButtonEventArgs : CancelEventArgs
	{
        private PaneButton button ;
        private DockablePaneBase pane;

		/// <summary>
		/// Intializes a new instance of the CancelablePaneButtonEventArgs class.
		/// </summary>
		/// <param name="pane">The DockablePane that contains the PaneButton that was clicked.</param>
		/// <param name="button">The PaneButton that was clicked.</param>
		public CancelablePaneButtonEventArgs(DockablePaneBase pane,PaneButton button)
		{
			this.pane = pane;
			this.button = button;
		}

		/// <summary>
		/// Returns a reference to the PaneButton that was clicked.
		/// </summary>
		public PaneButton Button
		{
			get { return this.button; }
		}

		/// <summary>
		/// Returns a reference to the pane that contains the PaneButton that was clicked.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.pane; }
		}
	}
	#endregion CancelablePaneButtonEventArgs

	#region PanesEventArgs

	/// <summary>
	/// Used for the RestoredAll event argument.
	/// </summary>
	public class PanesEventArgs : EventArgs
	{
        private DockablePaneBase [] panes;

		/// <summary>
		/// Initializes a new instance of the PanesEventArgs class.
		/// </summary>
		/// <param name="panes">An array of references to affected panes.</param>
		public PanesEventArgs(DockablePaneBase [] panes)
		{
			this.panes = panes;
		}

		/// <summary>
		/// Returns a reference to the affected panes.
		/// </summary>
		public DockablePaneBase[] Panes 
		{
			get { return this.panes ; }
		}
	}
	#endregion PanesEventArgs

	#region CancelablePanesEventArgs

	/// <summary>
	/// Used for the RestoringAll event argument.
	/// </summary>
	public class CancelablePanesEventArgs : CancelEventArgs
	{
        private DockablePaneBase [] panes ;

		/// <summary>
		/// Initializes a new instance of the CancelablePanesEventArgs class.
		/// </summary>
		/// <param name="panes">An array of references to affected panes.</param>
		public CancelablePanesEventArgs(DockablePaneBase [] panes)
		{
			this.panes = panes;
		}

		/// <summary>
		/// Returns a reference to the affected panes.
		/// </summary>
		public DockablePaneBase [] Panes
		{
			get { return this.panes; }
		}
	}
	#endregion CancelablePanesEventArgs

	#region InitializePaneEventArgs
	
	/// <summary>
	/// InitializePane event arguments. Contains a reference to the pane that was initialized and a flag that indicates whether the pane was created automatically.
	/// </summary>
	/// <remarks>
	/// <p class="body">UltraDockManager fires the InitializePane event when a DockableControlPane object
	/// is removed from the managed DockableControlPanes collection, and UltraDockManager or one of its panes
	/// or one of it's children panes needs to display it. UltraDockManager fires the InitializePane event
	/// before it attempts to display the pane. 
	/// </p>
	/// <p class="body">If this event is raised because the UltraDockManager is 
	/// attempting to automatically show a pane, the value of CreatedAutomatically will be true. If you
	/// are handling this event because you called 
	/// the DockableControlPanes.InitializePane method, the CreatedAutomatically 
	/// property value will be false.</p>
	/// <p class="body">During this event, you should add the appropriate control and window docking 
	/// properties, with a minimum for the DockableControlPane.ContentPane and the
	/// DockableWindow.ContentPane. This event will only occur once per pane, and UltraDockManager will not
	/// re-display the pane until your application calls the DockableControlPanes.InitializePane method.</p>
	/// <p>To determine the id of the control pane being initialized, access the pane's 
	/// DockableControlPane.ControlKey property.</p>
	/// </remarks>
	/// <seealso cref="UltraDockManager.InitializePane"/>
	/// <seealso cref="UltraDockManagerWrapper.InitializePane"/>
	/// <seealso cref="UltraDockManager.InitializePaneHandler"/>
	/// <seealso cref="DockableControlPane.ContentPane"/>
	/// <seealso cref="DockableControlPanes.InitializePane"/>
	/// <seealso cref="DockableWindow.ContentPane"/>
	public class	InitializePaneEventArgs : EventArgs
	{
        private DockablePaneBase pane;
		private bool createdAutomatically;

		/// <summary>
		/// Initializes a new instance of the InitializePaneEventArgs class.
		/// </summary>
		/// <param name="pane">The reference to the newly created DockableControlPane </param>
		/// <param name="createdAutomatically">Indicates whether the pane is being initialized because UltraDockManager 
		/// or it's children panes need to display it.</param>
		public InitializePaneEventArgs(DockablePaneBase pane, bool createdAutomatically)
		{
			this.pane = pane;
			this.createdAutomatically = createdAutomatically;
		}
		
		/// <summary>
		/// Returns a reference to the newly created DockableControlPane. This is the pane that needs to be initialized.
		/// </summary>
		public DockablePaneBase Pane
		{
			get{ return pane;}
		}

		/// <summary>
		/// Indicates whether the pane is being initialized because UltraDockManager or it's children panes need to display it.
		/// </summary>
		public bool CreatedAutomatically
		{
			get{return createdAutomatically;}
		}		
	}
	#endregion InitializePaneEventArgs

	#region BeforeDockChangeEventArgs Class

	/// <summary>
	/// Used for the BeforeDockChange event arguments.
	/// </summary>
	/// <remarks>
	/// <p class="body">You can use the BeforeDockChangeEventArgs to add custom dock logic to your application. </p>
	/// <p class="body">A rule of thumb when making docking changes is to look at the direction the change is going in (expanding, collapsing etc),
	/// and to look at the direction that the parent pane is oriented in (Left-to-right, etc.) For example, if a pane's dock change type is
	/// 'Collapsing', and the parent's orientation is vertical, you would set StretchChange to false because that the Collapsing change will help
	/// maintain a horizontal stretch amount. Likewise if a pane's dock change type is 'Expanding' and its parent's orientation is horizontal, 
	/// you would set StretchChange to false because this expanding change will help maintain a vertical stretch amount.</p>
	/// </remarks>
	public class BeforeDockChangeEventArgs : CancelablePaneEventArgs
	{
        private DockedLocation newLocation;
        private DockChangeType changeType;
        private DockableGroupPane parent;
        private int newIndex;

		/// <summary>
		/// Initializes a new instance of the BeforeDockChangeEventArgs class.
		/// </summary>
		/// <param name="newLocation">The new location the pane is being moved to.</param>
		/// <param name="changeType">The type of change in location that will be committed after the BeforeDockChange event notification returns.</param>
		/// <param name="parent">The new parent that the pane will have.</param>
		/// <param name="newIndex">The new index the pane will have.</param>
		/// <param name="pane">A reference to the pane that is being moved.</param>
		public BeforeDockChangeEventArgs(DockedLocation newLocation,
										DockChangeType changeType,
										DockableGroupPane parent,
										int newIndex,
										DockablePaneBase pane) : base (pane)
		{
			this.newLocation = newLocation;
			this.changeType = changeType;
			this.parent = parent;
			this.newIndex = newIndex;
		}

		/// <summary>
		/// The new location the pane is being moved to.
		/// </summary>
		public DockedLocation NewDockedLocation
		{
			get { return this.newLocation; }
		}

		/// <summary>
		/// The type of change in location that will be committed after the BeforeDockChange event notification returns.
		/// </summary>
		public DockChangeType ChangeType
		{
			get { return this.changeType; }
		}

		/// <summary>
		/// The new parent that the pane will have.
		/// </summary>
		public DockableGroupPane Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// Indicates the position the pane will have in it's new parent.
		/// </summary>
		public int NewIndex
		{
			get { return this.newIndex; }
		}
	}
	#endregion BeforeDockChangeEventArgs Class

	#region CancelableControlPaneEventArgs

	/// <summary>
	/// DockControlPaneEventArgs that has the ability to be cancelled. Some events of the UltraDockManager use these arguments as their event arguments.
	/// </summary>
	public class CancelableControlPaneEventArgs : CancelEventArgs
	{
        private DockableControlPane pane;

		/// <summary>
		/// Initializes a new instance of the CancelableControlPaneEventArgs class.
		/// </summary>
		/// <param name="pane">A reference to the DockablePane that this event arguments class refers to.</param>
		public CancelableControlPaneEventArgs(DockableControlPane pane)
		{
			this.pane = pane;
		}

		/// <summary>
		/// Returns a reference to the pane that this event argument class refers to.
		/// </summary>
		public DockableControlPane Pane
		{
			get { return this.pane; }
		}
	}

	#endregion CancelableControlPaneEventArgs

	#region PaneDisplayedEventArgs

	/// <summary>
	/// Argument for the PaneDisplayed event.
	/// </summary>
	public class PaneDisplayedEventArgs : ControlPaneEventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pane"></param>
		public PaneDisplayedEventArgs( DockableControlPane pane )
			: base( pane )
		{
		}
	}

	#endregion PaneDisplayedEventArgs

	#region PaneHiddenEventArgs

	/// <summary>
	/// Argument for the PaneHidden event.
	/// </summary>
	public class PaneHiddenEventArgs : ControlPaneEventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pane"></param>
		public PaneHiddenEventArgs( DockableControlPane pane )
			: base( pane )
		{
		}
	}

	#endregion PaneHiddenEventArgs
}
