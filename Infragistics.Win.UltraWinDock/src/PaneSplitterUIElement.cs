using System;
using System.Drawing;
using System.Drawing.Design;

using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The splitter bar movable by the user in a group of DockableControlPanes.
	/// </summary>
	public class PaneSplitterUIElement : PaneSplitterUIElementBase
	{
		#region Member Variables

		/// <summary>
		/// Set once in Initialize; both panes are non-null, distinct and share the same parent.
		/// </summary>
		private DockablePaneBase		paneBefore;
		private DockablePaneBase		paneAfter;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Creates an instance of a PaneSplitterUIElement.
		/// </summary>
		/// <param name="parent">The container element for this splitter bar.</param>
		/// <param name="verticalSplit">If it is a vertical splitter bar.</param>
		/// <param name="paneBefore">The docked pane that is on top if it is a horizontal splitter bar. Or the docked pane that is on the left if it is a vertical splitter bar.</param>
		/// <param name="paneAfter">The docked pane that is on bottom if it is a horizontal splitter bar. Or the docked pane that is on the right if it is a vertical splitter bar.</param>
		public PaneSplitterUIElement( UIElement parent, bool verticalSplit, DockablePaneBase paneBefore, DockablePaneBase paneAfter ) : base( parent, verticalSplit )
		{
			// Initialize validates the panes and throws on bad input, so construction fails
			// instead of building a splitter with invalid panes.
			this.Initialize( paneBefore, paneAfter );
		}
		#endregion Constructor

		#region Public properties

		#region PaneBefore
		/// <summary>
		/// Returns the pane above or to the left of this PaneSplitterUIElement
		/// </summary>
		public DockablePaneBase PaneBefore	{ get	{ return this.paneBefore; }	}
		#endregion PaneBefore	
		  
		#region PaneAfter
		/// <summary>
		/// Returns the pane below or to the right of this PaneSplitterUIElement
		/// </summary>
		public DockablePaneBase PaneAfter	{	get	{ return this.paneAfter; }	}
		#endregion PaneAfter

		#region GroupPane

		/// <summary>
		/// Returns this pane's parent DockableGroupPane.
		/// </summary>
		public DockableGroupPane GroupPane { get { return this.GetContext( typeof(DockableGroupPane) ) as DockableGroupPane; } }  
		#endregion GroupPane

		#region Panes
		/// <summary>
		/// Returns the docked panes for this element
		/// </summary>
		protected override DockablePaneBase[] Panes
		{			
			get
			{
				// Always before then after; the base class relies on this order.
				return new DockablePaneBase[] { this.PaneBefore, this.PaneAfter };
			}
		}
		#endregion Panes

		#region Adjustable

		/// <summary>
		/// Determines whether the <see cref="UIElement"/> instance is adjustable.
		/// </summary>
		public override bool Adjustable 	
		{ 
			get 
			{ 
				// Without a group pane the splitter has no layout to resize, so it cannot be
				// adjusted.
				DockableGroupPane groupPane = this.GroupPane;

				if ( null == groupPane )
					return false;

				// A minimized or maximized pane on either side has a fixed size, so the bar is
				// locked.
				if ( this.PaneAfter.MinimizedResolved || this.PaneAfter.MaximizedResolved || 
					 this.PaneBefore.MinimizedResolved || this.PaneBefore.MaximizedResolved ) 
					return false;

				// An explicit False on either side blocks resizing; Default does not block it.
				if ( this.PaneBefore.SettingsResolved.AllowResize == DefaultableBoolean.False ||
					 this.PaneAfter.SettingsResolved.AllowResize == DefaultableBoolean.False ) 
					return false;
 
				// After these checks the base class decides, so its own rules still apply.
				return base.Adjustable; 
			}
		}
		#endregion Adjustable

		#endregion Public properties

		#region Relevant base class Methods and Events

		#region GetAdjustmentRange
		/// <summary>
		/// Gets the range in pixels that the element area can be adjusted. This method is called when the mouse is hovered over an adjustable area of the element and can be used to immediately display an indicator of what is adjustable and to what range the element area can be resized.
		/// </summary>
		/// <param name="point">point being hovered over</param>
		/// <param name="range">range in which this element can be resized</param>
		public override void GetAdjustmentRange(System.Drawing.Point point, out Infragistics.Win.UIElementAdjustmentRangeParams range)
		{
			// Call the base class to make sure we get the proper adjustment bar
			base.GetAdjustmentRange( point, out range );
			
			// The indicator bar gets the splitter's own thickness along the axis that moves.
			Rectangle visibleRectangle = this.Rect;

			DockableGroupPane groupPane = this.GroupPane;

			int maxDeltaLeft, maxDeltaRight;
			// The group computes how far the bar may move each way; these are pixel limits for the
			// pane before and the pane after.
			groupPane.GetSplitterRange( this.paneBefore, this.paneAfter, out maxDeltaLeft, out maxDeltaRight );

			// A vertical bar moves left and right; a horizontal bar reuses the same two limits as
			// up and down.
			if ( this.IsVerticalSplitterBar )
			{
				range.leftRightAdjustmentBar.Width = visibleRectangle.Width;
				range.maxDeltaLeft = maxDeltaLeft;
				range.maxDeltaRight = maxDeltaRight;
			}
			else
			{
				range.upDownAdjustmentBar.Height = visibleRectangle.Height;
				range.maxDeltaUp = maxDeltaLeft;
				range.maxDeltaDown  = maxDeltaRight;
			}
		}
		#endregion GetAdjustmentRange

		#region ApplyAdjustment
		/// <summary>
		/// Applies a range of adjustment to the element.
		/// </summary>
		/// <param name="delta">change in adjustment</param>
		public override void ApplyAdjustment(System.Drawing.Point delta)
		{
            // Without a group pane the drag has nothing to resize and is dropped.
            DockableGroupPane groupPane = this.GroupPane;
			
			if ( null == groupPane )
				return;

			// The group pane resizes both panes by the delta; the controls are refreshed only
			// after that.
			groupPane.SplitterBarMoved( this.PaneBefore, this.PaneAfter, delta );
			
			// Splitter bar adjustment now also adjusts the restricted sizes of the panes
			// to take into account the new sizes. So verify the pane controls. For 
			// example, if we widened the explorer bar pane then we need to set the
			// size of its child pane so that it's scroll bar for it won't be shown.
			// 
			if ( null != this.ControlElement )
				this.ControlElement.DirtyChildElements( );

			// Runs after the dirty pass so the pane controls are fitted to the new sizes.
			if ( null != this.UltraDockManager )
				this.UltraDockManager.VerifyPaneControlElements( this.Control );

            base.ApplyAdjustment( delta );
		}
		#endregion ApplyAdjustment

		#region OnDoubleClick
		/// <summary>
		/// Called when the element is double-clicked.
		/// </summary>
		/// <param name="adjustableArea">Indicates whether the double click occurred within the adjustable area.</param>
		protected override void OnDoubleClick(bool adjustableArea)
		{
            // The event fires only when the splitter sits in a group that has a manager; otherwise
            // only the base handler runs.
            if ( null != this.GroupPane && null != this.GroupPane.Manager )
			{
				// Pass panes before and after in the event args.
				// 
				PanesEventArgs args = new PanesEventArgs( new DockablePaneBase[] { this.PaneBefore, this.PaneAfter } );
				// Listeners receive the two panes in before, after order.
				this.GroupPane.Manager.FireEvent( DockManagerEventIds.DoubleClickSplitterBar, args );
			}
			
			base.OnDoubleClick( adjustableArea );
		}
		#endregion OnDoubleClick

		#region Role
        
		/// <summary>
		/// Returns the theme role for the element.
		/// </summary>
		internal override StyleUtils.SplitterRole Role
		{ 
			get
			{
				// Each orientation has its own theme role, so the two bar kinds can be styled
				// apart.
				return this.IsVerticalSplitterBar 
					? StyleUtils.SplitterRole.GroupPaneSplitterVert
					: StyleUtils.SplitterRole.GroupPaneSplitterHorz;
			}
		}
        
		#endregion Role

		#endregion Base class Methods and Events

		#region Private Methods

		/// <summary>
		/// Checks the arguments in order: null, then identity, then a shared parent; the fields are
		/// assigned only after all three checks pass.
		/// </summary>
		internal void Initialize( DockablePaneBase paneBefore, DockablePaneBase paneAfter )
		{
			if ( null == paneBefore || null == paneAfter )
				throw new ArgumentNullException( SR.GetString("LE_V2_Exception_39") );

			// The same pane on both sides gives no boundary to move.
			if ( paneBefore == paneAfter )
				throw new ArgumentException( SR.GetString("LE_V2_Exception_40") );
			
			// Panes with different parents cannot share a splitter, since the range and move go
			// through one group pane.
			if ( paneBefore.Parent != paneAfter.Parent )
				throw new NotSupportedException( SR.GetString("LE_V2_Exception_41") );

			this.paneAfter = paneAfter;
			this.paneBefore = paneBefore;
		}

		#endregion Private Methods
	}
}
