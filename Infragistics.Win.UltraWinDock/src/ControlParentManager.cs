/*
 * Tracks a control and its chain of ancestors and turns their changes into three events.
 * PushHelper walks up from a control through Utilities.GetParent. It subscribes to ParentChanged,
 * Disposed and VisibleChanged on each link, and to Activated and Deactivate on forms, and stacks
 * the links so the farthest ancestor is on top. When a link is reparented or disposed, its handler
 * pops from the top down to that link, unsubscribing as it goes. It then pushes again to rebuild
 * the upper chain and raises ParentChainChanged.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Monitors the parent chain for events that could affect a control or its parent forms.
	/// </summary>
	internal class ControlParentManager
	{
		#region Member Variables
		/// <summary>
		/// Root at the bottom, topmost ancestor on top, so popping down to a link drops exactly
		/// that link and everything above it; 5 is only the starting capacity.
		/// </summary>
		private Stack parentChain = new Stack(5);
		private EventHandler parentChainActivationChanged;
		private ControlEventHandler parentChainChanged;
		private ControlEventHandler parentChainVisibleChanged;
		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="rootControl">The control whose parent should be monitored.</param>
		internal ControlParentManager(Control rootControl) : this()
		{
			this.Push(rootControl);
		}

        internal ControlParentManager( ) : base( ) { }
		#endregion // Constructor	

		#region Methods

		#region FireParentChainActivationChanged

		private void FireParentChainActivationChanged(EventArgs e)
		{
			if (this.parentChainActivationChanged != null)
				this.parentChainActivationChanged(this, e);
		}
		#endregion //FireParentChainActivationChanged

		#region Clear

		/// <summary>
		/// Removes all the current links from the parent chain.
		/// </summary>
		internal void Clear()
		{
			// A null target never matches a popped link, so popping runs until the stack is empty
			// and every subscription is removed.
			this.Pop(null);
		}
		#endregion Clear

        #region Initialize

        /// <summary>
        /// Clearing first unsubscribes from the old chain, so a reused instance stops hearing from
        /// controls it no longer tracks.
        /// </summary>
        internal void Initialize( Control rootControl )
        {
            this.Clear( );
            this.Push( rootControl );
        }

        #endregion // Initialize

		#region OnParentChanged

		private void OnParentChanged(object sender, EventArgs e)
		{
			Control control = sender as Control;

			// Example: with stack R, P, F (F on top), reparenting P under Q pops F and P, and the
			// next Push rebuilds R, P, Q and Q's ancestors.
			this.Pop(control);
			this.Push(control);

			if (this.parentChainChanged != null)
				this.parentChainChanged(this, new ControlEventArgs(control));
		}
		#endregion //OnParentChanged

		#region OnParentDisposed
		private void OnParentDisposed(object sender, EventArgs e)
		{
			Control control = sender as Control;

			// Drops the disposed link and its ancestors, then pops its former child and pushes it
			// back so the chain is rebuilt from that child's current parent; if the root was
			// disposed, Pop returns null and Push does nothing.
			this.Pop(control);
			this.Push(this.Pop());

			if (this.parentChainChanged != null)
				this.parentChainChanged(this, new ControlEventArgs(control));
		}
		#endregion //OnParentDisposed

		#region OnParentFormActivated
		private void OnParentFormActivated(object sender, EventArgs e)
		{
			// Activation and deactivation raise the same event with empty arguments, so listeners
			// must read the form state themselves.
			this.FireParentChainActivationChanged(EventArgs.Empty);
		}
		#endregion //OnParentFormActivated

		#region OnParentFormDeactivate
		private void OnParentFormDeactivate(object sender, EventArgs e)
		{
			this.FireParentChainActivationChanged(EventArgs.Empty);
		}
		#endregion //OnParentFormDeactivate

		#region OnParentVisibleChanged
		private void OnParentVisibleChanged(object sender, EventArgs e)
		{
			if (this.parentChainVisibleChanged != null)
				this.parentChainVisibleChanged(this, new ControlEventArgs(sender as Control));
		}
		#endregion //OnParentVisibleChanged

		#region Push
		private void Push(Control ctrl)
		{
			if (ctrl == null)
				return;

			this.PushHelper(ctrl);
		}
		#endregion //Push

		#region PushHelper
		/// <summary>
		/// Recurses once per ancestor until GetParent returns null, subscribing each link before it
		/// is pushed so the stack and the subscriptions stay in step.
		/// </summary>
		private void PushHelper(Control ctrl)
		{
			if (ctrl == null)
				return;

            ctrl.ParentChanged += new EventHandler( this.OnParentChanged );
            ctrl.Disposed += new EventHandler( this.OnParentDisposed );
            ctrl.VisibleChanged += new EventHandler( this.OnParentVisibleChanged );

			Form form = ctrl as Form;
            
            if ( null != form )
            {
            	form.Activated	+= new EventHandler(this.OnParentFormActivated);
            	form.Deactivate	+= new EventHandler(this.OnParentFormDeactivate);
            }

			this.parentChain.Push(ctrl);

			this.PushHelper(Utilities.GetParent(ctrl));
		}
		#endregion //PushHelper

		#region Pop
		/// <summary>
		/// The target link is popped too; if it is not in the stack, the whole chain is cleared.
		/// </summary>
		private void Pop(Control parent)
		{
			while(true)
			{
				Control ctrl = this.Pop();
				
				if (ctrl == null || ctrl == parent)
					break;
			}
		}
		#endregion //Pop

		#region Pop
		private Control Pop()
		{

			if (this.parentChain.Count == 0)
				return null;

			Control ctrl = this.parentChain.Pop() as Control;
		
            // Fresh delegate instances still remove the earlier ones because delegate equality
            // compares target and method.
            ctrl.ParentChanged -= new EventHandler( this.OnParentChanged );
            ctrl.Disposed -= new EventHandler( this.OnParentDisposed );
            ctrl.VisibleChanged -= new EventHandler( this.OnParentVisibleChanged );

			Form form = ctrl as Form;
            
            if ( null != form )
            {
                form.Activated -= new EventHandler(this.OnParentFormActivated);
                form.Deactivate-= new EventHandler(this.OnParentFormDeactivate);
            }

			return ctrl;
		}
		#endregion //Pop

		#endregion // Methods

		#region Properties
        
        #region ParentChainActivationChanged
		/// <summary>
		/// Occurs when a parent form's activation has changed.
		/// </summary>
		internal event EventHandler ParentChainActivationChanged
		{
			add	{this.parentChainActivationChanged += value;}
			remove {this.parentChainActivationChanged -= value;}
		}


		#endregion //ParentChainActivationChanged

        #region ParentChainChanged

		/// <summary>
		/// Occurs when the parent chain has changed.
		/// </summary>
		internal event ControlEventHandler ParentChainChanged
		{
			add	{this.parentChainChanged += value;}
			remove {this.parentChainChanged -= value;}
		}            
		#endregion //ParentChainChanged

        #region ParentChainVisibleChanged

        /// <summary>
        /// Occurs when a parent's visible property has changed.
        /// </summary>
        internal event ControlEventHandler ParentChainVisibleChanged
        {
            add{this.parentChainVisibleChanged += value;}
            remove{this.parentChainVisibleChanged -= value;}
        }

        #endregion //ParentChainVisibleChanged

		#endregion // Properties		
	}
}
