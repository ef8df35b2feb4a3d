using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// This class is used to handle resizing for a specific form.
	/// </summary>
	internal class FormResizeData
	{
        /// <summary>
		/// The current resize edge being dragged.
		/// </summary>
		private BorderEdge	 edge;

		/// <summary>
		/// A reference to the form which when it's underlying window should be updated.
		/// </summary>
		private Form frm;

		/// <summary>
		/// Used to watch the resize so we can update when the app has time.
		/// </summary>
		private IAsyncResult	lastAsyncResult;

		/// <summary>
		/// The standard system setting of whether the resize should provide real-time feedback of the resized area.
		/// </summary>
		private	bool			resizeWhileDragging = SystemInformation.DragFullWindows;

		/// <summary>
		/// True if a resize operation is currently underway.
		/// </summary>
		private bool			resizeInProgress;

		/// <summary>
		/// The minimum allowed size for this particular window.
		/// </summary>
		private System.Drawing.Size	minSize = SystemInformation.MinWindowTrackSize;

		/// <summary>
		/// The maximum allowed size for this particular window.
		/// </summary>
		private System.Drawing.Size	maxSize = SystemInformation.MaxWindowTrackSize;

		/// <summary>
		/// The original bounds of the window when the resize started. This allows 
		/// us to cancel the resize and/or ignore when the end point is the same as
		/// the start point so we don't have to do as many redrawing updates.
		/// </summary>
		private Rectangle		rectOriginalRect = Rectangle.Empty;

		/// <summary>
		/// The point that was last used to do a size operation.
		/// </summary>
		private Point			lastPoint = Point.Empty;

		/// <summary>
		/// The point that was used before to change the size. This is used
		/// for performance in case the mouse moves back to its last position
		/// as we can just return the previous resized rectangle in that case.
		/// </summary>
		private Point			previousPoint = Point.Empty;
		
		/// <summary>
		/// The last rectangle used for the resizing.
		/// </summary>
		private	Rectangle		lastRect = Rectangle.Empty;

		/// <summary>
		/// The rectangle that belongs to previousPoint.
		/// </summary>
		private	Rectangle		previousRect = Rectangle.Empty;

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="frm"></param>
		internal FormResizeData(System.Windows.Forms.Form frm)
		{
			if (frm == null)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_30"));
			this.frm = frm;
		}

		#endregion Constructor

		#region DrawReversibleFrame

		private void DrawReversibleFrame(Rectangle oldRect, Rectangle newRect)
		{
			if (this.resizeWhileDragging)
				return;

            // Draws only when full-window drag is off. Drawing the same rectangle again erases it,
            // so the old and new frames must stay paired.
            NativeWindowMethods.DrawReversibleFrame(newRect, 4, oldRect);
        }
		#endregion DrawReversibleFrame

		#region CalculateNewRect

		/// <summary>
		/// Moves the dragged edges by the change since lastPoint, then clamps to the size limits.
		/// On clamping, it moves pt back as well, so later deltas are measured from where the edge
		/// really is.
		/// </summary>
		private Rectangle CalculateNewRect(Point pt)
		{
			// The mouse went back to the point before the last one, so the rectangle cached for
			// that point is returned and the two points and rectangles are swapped.
			if (this.previousPoint == pt)
			{
				this.previousPoint = this.lastPoint;
				this.lastPoint = pt;

				// We've already calculated this new Rectangle, just use it.
				Rectangle cached = this.previousRect;
				this.previousRect = this.lastRect;
				return cached;
			}
			
			int deltaX = pt.X - this.lastPoint.X;
			int deltaY = pt.Y - this.lastPoint.Y;
			Rectangle ret = this.lastRect;
			bool onBottom = false;
			bool onRight = false;

			if (deltaX == 0 && deltaY == 0)
				return this.lastRect;

			// First modify the height.
			switch (this.edge)
			{
				case BorderEdge.Bottom	:
				case BorderEdge.BottomLeft:
				case BorderEdge.BottomRight:
					onBottom = true;
					ret.Height += deltaY;
					break;
				case BorderEdge.Top		:
				case BorderEdge.TopLeft:
				case BorderEdge.TopRight:
					ret.Y += deltaY;
					ret.Height -= deltaY;
					break;
			}

			// Then the width.
			switch (edge)
			{
				case BorderEdge.Left	:
				case BorderEdge.TopLeft:
				case BorderEdge.BottomLeft:
					ret.X += deltaX;
					ret.Width -= deltaX;
					break;
				case BorderEdge.Right	:
				case BorderEdge.TopRight:
				case BorderEdge.BottomRight:
					onRight = true;
					ret.Width += deltaX;
					break;
			}

			{
				// Tightens the given limits with the form's own MinimumSize and MaximumSize, where
				// a form maximum of zero means no limit.
				Size minsize = this.minSize;
				Size maxsize = this.maxSize;
				if (minsize.Width < this.frm.MinimumSize.Width)
					minsize.Width = this.frm.MinimumSize.Width;
				if (minsize.Height < this.frm.MinimumSize.Height)
					minsize.Height = this.frm.MinimumSize.Height;
				if (maxsize.Height > this.frm.MaximumSize.Height)
					if (this.frm.MaximumSize.Height > 0)
						maxsize.Height = this.frm.MaximumSize.Height;
				if (maxsize.Width > this.frm.MaximumSize.Width)
					if (this.frm.MaximumSize.Width > 0)
					maxsize.Width = this.frm.MaximumSize.Width;
				// This guard tests the maximum width before raising the maximum
				// width up to the minimum.
				if (maxsize.Width < minsize.Width && maxsize.Width > 0)
					maxsize.Width = minsize.Width;
				if (maxsize.Height < minsize.Height && maxsize.Height > 0)
					maxsize.Height = minsize.Height;

				// Example: dragging the top edge shrinks the height to 50 against a minimum of 80.
				// Y and pt.Y move up by 30 and the height becomes 80, so the bottom edge stays
				// put.
				if (ret.Height < minsize.Height)
				{
					if (onBottom)
						pt.Y += minsize.Height - ret.Height;
					else
					{
						pt.Y -= minsize.Height - ret.Height;
						ret.Y -= minsize.Height - ret.Height;
					}

					ret.Height = minsize.Height;
				}
				else if (ret.Height > maxsize.Height && maxsize.Height > 0)
				{
					if (onBottom)
						pt.Y += maxsize.Height - ret.Height;
					else
					{
						pt.Y -= maxsize.Height - ret.Height;
						ret.Y -= maxsize.Height - ret.Height;
					}
					ret.Height = maxsize.Height;
				}

				if (ret.Width < minsize.Width)
				{
					if (onRight)
						pt.X += minsize.Width - ret.Width;
					else
					{
						pt.X -= minsize.Width - ret.Width;
						ret.X -= minsize.Width - ret.Width;
					}
					ret.Width = minsize.Width;
				}
				else if (ret.Width > maxsize.Width && maxsize.Width > 0)
				{
					if (onRight)
						pt.X += maxsize.Width - ret.Width;
					else
					{
						pt.X -= maxsize.Width - ret.Width;
						ret.X -= maxsize.Width - ret.Width;
					}
					ret.Width = maxsize.Width;
				}
			}

			this.previousPoint = this.lastPoint;
			this.lastPoint = pt;
			this.previousRect = this.lastRect;
			return ret;
		}

		#endregion CalculateNewRect

		#region StartResize
		/// <summary>
		/// Any resize already in progress is cancelled first, which restores its original bounds
		/// before the new one begins.
		/// </summary>
		internal bool StartResize(Point pt, BorderEdge edge, System.Drawing.Size minSize, System.Drawing.Size maxSize)
		{
			// If we've already started the resize there is no point in starting it again.
			if (this.resizeInProgress)
				this.EndResize(pt, true);

			if (edge == BorderEdge.None)
				return false;

			this.resizeInProgress = true;
			this.edge = edge;

			this.previousRect = this.lastRect = this.rectOriginalRect = this.frm.Bounds;
			this.previousPoint = this.lastPoint = pt;
			this.maxSize = maxSize;
			this.minSize = minSize; 

			// Read again on every start, so a change to the system drag setting applies to the
			// next resize.
			this.resizeWhileDragging = SystemInformation.DragFullWindows;
			
			// This must be done after the above, because it can call this routine recursively.
			this.DrawReversibleFrame(Rectangle.Empty, this.rectOriginalRect);

			return true;
		}
		#endregion StartResize

		#region ProcessMouseMove
		internal void ProcessMouseMove(Point pt)
		{
			if (!this.resizeInProgress)
				return;

			Rectangle newRect = this.CalculateNewRect(pt);

			this.DrawReversibleFrame(lastRect, newRect);

			this.lastRect = newRect;

			if (this.resizeWhileDragging)
			{
				// Queues at most one bounds update at a time, so fast mouse moves merge into the
				// latest lastRect instead of piling up.
				if (this.lastAsyncResult == null || this.lastAsyncResult.IsCompleted)
					this.lastAsyncResult = this.frm.BeginInvoke(new MethodInvoker(UpdateBounds));
			}
		}

		/// <summary>
		/// Runs later on the form's thread and does nothing if the resize ended in the meantime.
		/// </summary>
		private void UpdateBounds()
		{
			if (this.frm == null || !this.resizeInProgress)
				return;

			this.frm.Bounds = this.lastRect;
			this.frm.Update();
			// Pumps messages so the resized form repaints during the drag.
			Application.DoEvents();
		}

		#endregion ProcessMouseMove

		#region EndResize
		internal void EndResize(Point pt, bool canceled)
		{
			if (!this.resizeInProgress)
				return;

			// Erases any outline still on screen before the state changes, since
			// DrawReversibleFrame only draws while the resize is active.
			this.DrawReversibleFrame(this.lastRect, Rectangle.Empty);
			this.resizeInProgress = false;

			if (canceled)
			{
				// A cancel restores the bounds the form had when the resize began.
				this.frm.Bounds = this.rectOriginalRect;
				this.frm.Update();
				return;
			}

			// We need to update regardless whether we resize while dragging
			// or not since we didn't update the form as we went along.
			Rectangle newRect = this.CalculateNewRect(pt);

			this.frm.Bounds = newRect;
			this.frm.Update();
		}
        #endregion EndResize

        #region Output

        /// <summary>
        /// Compiled out unless OUTPUT_RESIZE_DATA is defined, in which case calls and their
        /// arguments are removed.
        /// </summary>
        [Conditional("OUTPUT_RESIZE_DATA")]
        private void Output(string message, params object[] variables)
        {
        }
        #endregion Output
    }
}
