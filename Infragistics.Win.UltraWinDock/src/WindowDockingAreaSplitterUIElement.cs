using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the UI element for the splitter bar in a window docking area.
	/// </summary>
	public class WindowDockingAreaSplitterUIElement : PaneSplitterUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of WindowDockingAreaSplitterUIElement
		/// </summary>
		/// <param name="parent">The parent of the element.</param>
		/// <param name="verticalSplit">Specifies if the element is being used as a vertical splitter or a horizontal one.</param>
		public WindowDockingAreaSplitterUIElement(UIElement parent, bool verticalSplit) : base(parent, verticalSplit)
		{
		}

		#endregion // Constructor

		#region Private Properties

		#region DockingAreaControl

		private WindowDockingArea DockingAreaControl
		{
			get { return this.Control as WindowDockingArea; }
		}


		#endregion // DockingAreaControl

		#region Pane

		private DockAreaPane Pane
		{
			get
			{
				WindowDockingArea dockingAreaControl = this.DockingAreaControl;

				return dockingAreaControl != null ? dockingAreaControl.DockAreaPane : null;
			}
		} 

		#endregion // Pane

		#endregion // Private Properties

		#region Base Overrides

		#region Panes

		/// <summary>
		/// Returns a collection of docked panes supported by the mechanism behind the splitter bar.
		/// </summary>
		/// <remarks>
		/// <p class="body"> The collection is used by the splitter bar to determine how much space is available for resizing.</p>
		/// </remarks>
		protected override DockablePaneBase[] Panes
		{
			// The splitter sizes exactly one pane, the one in this docking area. The array may
			// hold null if the control has no pane.
			get { return new DockablePaneBase[] { this.Pane }; }
		}

		#endregion // Panes

		#region Role

		internal override StyleUtils.SplitterRole Role
		{
			get
			{
				return this.IsVerticalSplitterBar 
					? StyleUtils.SplitterRole.DockAreaSplitterVert
					: StyleUtils.SplitterRole.DockAreaSplitterHorz;
			}
		} 

		#endregion // Role

		#region GetAdjustmentRange

		/// <summary>
		/// Calculates the size of the area in which the splitter can be moved.
		/// </summary>
		/// <param name="point">The starting point of a drag operation.</param>
		/// <param name="range">A reference to an UIElementAdjustmentRangeParams structure containing the 
		/// element pointed to, left edge, right edge and  right margin.</param>
		public override void GetAdjustmentRange(Point point, out
			Infragistics.Win.UIElementAdjustmentRangeParams range)
		{
			// The base range is computed first, and the checks below only narrow it; they return
			// early and keep the base range when the element is disposed or there is no pane.
			base.GetAdjustmentRange(point, out range);

            if (this.Disposed)
                return;

			DockAreaPane targetPane = this.Pane;

			if (targetPane == null)
			{
				return;
			}

			Control control = this.Control;
			// hostConstraintRect starts as the manager's docked-controls bounds and is reduced
			// below by the fill area's minimum size.
			Rectangle hostConstraintRect = this.UltraDockManager.InnerDockedControlsBounds;
			// newSize is the pane's minimum size, used as the lower limit when shrinking. A
			// component of 0 means no limit.
			Size newSize = targetPane.MinimumSizeResolved;
			Size maxSize = targetPane.MaximumSizeResolved;
			DockAreaPane desiredFillPane = this.UltraDockManager.FillPane;

			// Account for the fill area in host controls.
			//
			// --------------------------------------------------------------------------
			Size fillAreaGrowSize = Size.Empty;
			bool limitWidthGrowth = false;
			bool limitHeightGrowth = false;
			Size fillAreaMaxSize = Size.Empty;
			Size fillAreaMinSize = Size.Empty;
			Size fillAreaCurSize = Size.Empty;
			bool hasFillArea = false;

			// An explicit fill pane takes precedence. Otherwise the first visible control docked
			// Fill in the host is used.
			if ( null != desiredFillPane )
			{
				fillAreaMaxSize = desiredFillPane.MaximumSizeResolved;
				fillAreaMinSize = desiredFillPane.MinimumSizeResolved;
				fillAreaCurSize = desiredFillPane.DisplaySize;
				hasFillArea = true;
			}
			else if ( null != this.UltraDockManager.HostControl )
			{
				foreach ( Control ctl in this.UltraDockManager.HostControl.Controls )
				{
					if ( ctl.Visible && DockStyle.Fill == ctl.Dock )
					{
						fillAreaMaxSize = ctl.MaximumSize;
						fillAreaMinSize = ctl.MinimumSize;
						fillAreaCurSize = ctl.Size;
						hasFillArea = true;
						break;
					}
				}
			}

			if ( hasFillArea )
			{
				// If there is a fill area then account for the minimum size of the fill
				// area in the constraining area, i.e. subtract that from the constraining
				// area such that we leave at least that much space for the fill area.
				//
				switch ( control.Dock )
				{
					case DockStyle.Left:
					case DockStyle.Right:
						if ( fillAreaMinSize.Width > 0 )
							hostConstraintRect.Width -= fillAreaMinSize.Width;
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						if ( fillAreaMinSize.Height > 0 )
							hostConstraintRect.Height -= fillAreaMinSize.Height;
						break;
				}

				// Also restrict the amount of size that can be added as a result 
				// of resizing this splitter area. If the fill area has a maximum 
				// size then the amount that can be added gets limited to whatever is
				// necessary to get the fill area to exactly match its maximum size.
				//				
				if ( fillAreaMaxSize.Width > 0 )
				{
					// Growth is capped at how far the fill area can still grow before it reaches
					// its maximum size. For example, a maximum of 300 with a current size of 250
					// allows 50; a current size already over the maximum gives 0.
					fillAreaGrowSize.Width = Math.Max( 0, fillAreaMaxSize.Width - fillAreaCurSize.Width );
					limitWidthGrowth = true;
				}

				if ( fillAreaMaxSize.Height > 0 )
				{
					fillAreaGrowSize.Height = Math.Max( 0, fillAreaMaxSize.Height - fillAreaCurSize.Height );
					limitHeightGrowth = true;
				}
			}
			// --------------------------------------------------------------------------

			if (this.IsVerticalSplitterBar)
			{
				range.leftRightAdjustmentBar.Width = this.RectInsideBorders.Width;

				// Constrain the dragging to the actual client area of the dock manager.
				// -------------------------------------------------------
				if (control.Dock == DockStyle.Right)
				{
					// Deltas toward the left are negative. For a Right-docked area, moving left
					// grows the pane, so the limit is the negated host width and is tightened
					// further by the pane's maximum size.
					range.maxDeltaLeft = -hostConstraintRect.Width;

					if (maxSize.Width > 0)
					{
						int delta = -(maxSize.Width - targetPane.Size.Width);

						if (delta >= 0)
							range.maxDeltaLeft = 0;
						else if (delta > range.maxDeltaLeft)
							range.maxDeltaLeft = delta;
					}

					// Moving right shrinks a Right-docked pane. For example, a current width of
					// 200 with a minimum of 50 allows a delta of at most 50 to the right, and 0 if
					// the pane is already at or below its minimum.
					if (newSize.Width > 0)
					{
						Size currentSize = targetPane.Size;
						int delta = currentSize.Width - newSize.Width;

						if (delta <= 0)
							range.maxDeltaRight = 0;
						else if (delta < range.maxDeltaRight)
							range.maxDeltaRight = delta;
					}

					// This applies the fill area's maximum-size cap, in the same direction that
					// the comment on the fill-area limits describes.
					if (limitWidthGrowth)
					{
						range.maxDeltaRight = Math.Min( fillAreaGrowSize.Width, range.maxDeltaRight );
					}
				}
				else if (control.Dock == DockStyle.Left)
				{
					// For a Left-docked area the signs are reversed: moving right grows the pane
					// and moving left shrinks it.
					range.maxDeltaRight = hostConstraintRect.Width;

					if (maxSize.Width > 0)
					{
						int delta = maxSize.Width - targetPane.Size.Width;

						if (delta <= 0)
							range.maxDeltaRight = 0;
						else if (delta < range.maxDeltaRight)
							range.maxDeltaRight = delta;
					}

					if (newSize.Width > 0)
					{
						Size currentSize = targetPane.Size;
						int delta = -(currentSize.Width - newSize.Width);

						if (delta >= 0)
							range.maxDeltaLeft = 0;
						else if (delta > range.maxDeltaLeft)
							range.maxDeltaLeft = delta;
					}

					if (limitWidthGrowth)
					{
						range.maxDeltaLeft = Math.Max( -fillAreaGrowSize.Width, range.maxDeltaLeft );
					}
				}
				// -------------------------------------------------------
			}
			else
			{
				range.upDownAdjustmentBar.Height = this.RectInsideBorders.Height;

				// -------------------------------------------------------
				if (control.Dock == DockStyle.Bottom)
				{
					// The Bottom and Top cases follow the same pattern as Right and Left, using
					// heights and up/down deltas.
					range.maxDeltaUp = -hostConstraintRect.Height;

					if (maxSize.Height > 0)
					{
						int delta = -(maxSize.Height - targetPane.Size.Height);

						if (delta >= 0)
							range.maxDeltaUp = 0;
						else if (delta > range.maxDeltaUp)
							range.maxDeltaUp = delta;
					}

					if (newSize.Height > 0)
					{
						Size currentSize = targetPane.Size;
						int delta = currentSize.Height - newSize.Height;

						if (delta <= 0)
							range.maxDeltaDown = 0;
						else if (delta < range.maxDeltaDown)
							range.maxDeltaDown = delta;
					}

					if (limitHeightGrowth)
					{
						range.maxDeltaDown = Math.Min( fillAreaGrowSize.Height, range.maxDeltaDown );
					}
				}
				else if (control.Dock == DockStyle.Top)
				{
					range.maxDeltaDown = hostConstraintRect.Height;

					if (maxSize.Height > 0)
					{
						int delta = maxSize.Height - targetPane.Size.Height;

						if (delta <= 0)
							range.maxDeltaDown = 0;
						else if (delta < range.maxDeltaDown)
							range.maxDeltaDown = delta;
					}
						
					if (newSize.Height > 0)
					{
						int delta = -(targetPane.Size.Height - newSize.Height);

						if (delta >= 0)
							range.maxDeltaUp = 0;
						else if (delta > range.maxDeltaUp)
							range.maxDeltaUp = delta;
					}

					if (limitHeightGrowth)
					{
						range.maxDeltaUp = Math.Max( -fillAreaGrowSize.Height, range.maxDeltaUp );
					}
				}
				// -------------------------------------------------------
			}
		}


		#endregion // GetAdjustmentRange

		#region ApplyAdjustment

		/// <summary>
		/// Moves the adjustable area specified by the UIElementAdjustmentRangeParams structure from
		/// GetAdjustmentRange by the given delta.
		/// </summary>
		/// <param name="delta">The number of pixels to move by.</param>
		public override void ApplyAdjustment(Point delta)
		{
			DockablePaneBase dockAreaPane = this.Pane;
			Control dockingArea = this.Control;

			if ( null == dockingArea )
				return;
			// dockAreaPane is dereferenced here without a null check, so this code expects the
			// splitter to have a pane whenever an adjustment is applied.
			if ( null == dockAreaPane.Manager )
				return;

			// The parent's layout is suspended so that the width or height change and any
			// resulting docking layout are done in one pass when layout resumes.
			Control control = Utilities.GetParent( this.Control );
			if ( null != control )
				control.SuspendLayout( );

			if (this.IsVerticalSplitterBar)
			{
				if (dockingArea.Dock == DockStyle.Right)
				{
					// For a Right- or Bottom-docked area the bar is on the near side, so dragging
					// toward negative coordinates makes the area bigger.
					dockingArea.Width = dockingArea.Width - delta.X;
				}
				else if (dockingArea.Dock == DockStyle.Left)
				{
					dockingArea.Width = dockingArea.Width + delta.X;
				}
			}
			else
			{
				if (dockingArea.Dock == DockStyle.Bottom)
				{
					dockingArea.Height = dockingArea.Height - delta.Y;
				}
				else
				{
					dockingArea.Height = dockingArea.Height + delta.Y;
				}
			}

			if ( null != control )
				control.ResumeLayout( true );

			// Child elements are verified again after the resize, before the base behavior runs.
			this.UltraDockManager.VerifyPaneControlElements( dockingArea );

			// Aplly the default behavior as well.
			base.ApplyAdjustment(delta);
		}


		#endregion // ApplyAdjustment

		#region OnDoubleClick

		/// <summary>
		/// Called when the user double clicks on the ui element.
		/// </summary>
		/// <param name="adjustableArea">True if the double click was done over the adjustable area, false otherwise.</param>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			DockAreaPane pane = this.Pane;
			if ( null != pane && null != pane.Manager )
				pane.Manager.FireEvent( DockManagerEventIds.DoubleClickSplitterBar, 
					new PanesEventArgs( new DockablePaneBase[] { pane } ));
			
			base.OnDoubleClick(adjustableArea);
		}

		#endregion // OnDoubleClick

		#endregion // Base Overrides
	}
}
