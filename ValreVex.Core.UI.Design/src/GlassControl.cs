using System;
using System.Windows.Forms;
using System.Drawing;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the ValreVex glass control class.
    /// </summary>
    public class GlassControl : TransparentControl
    {
        /// <summary>
        /// Occurs when the selecting area needs to be drawn.
        /// </summary>
        public event EventHandler AreaSelecting;

        /// <summary>
        /// Occurs when the selected area needs to be recalculated and marks the end of the selection.
        /// </summary>
        public event EventHandler AreaSelected;

        /// <summary>
        /// Gets a point that represents the starting point of the selecting area.
        /// </summary>
        /// <value>A point that represents the starting point of the selecting area.</value>
        public Point StartPoint { get; private set; }

        /// <summary>
        /// Gets a point that represents the ending point of the selecting area.
        /// </summary>
        /// <value>A point that represents the ending point of the selecting area.</value>
        public Point EndPoint { get; private set; }

        /// <summary>
        /// Gets a rectangle that represents the selecting area.
        /// </summary>
        /// <value>A rectangle that represents the selecting area.</value>
        public Rectangle SelectingArea
        {
            get
            {
                // Normalised so that dragging up or left still gives a non-negative size. For
                // example, start (50, 40) and end (20, 70) give (20, 40, 30, 30).
                return new Rectangle(
                    Math.Min(StartPoint.X, EndPoint.X),
                    Math.Min(StartPoint.Y, EndPoint.Y),
                    Math.Abs(StartPoint.X - EndPoint.X),
                    Math.Abs(StartPoint.Y - EndPoint.Y));
            }
        }

        /// <summary>
        /// Starts mouse tracking by using the current mouse position as the starting point
        /// </summary>
        public void StartMouseTracking()
        {
            // Cursor.Position is in screen coordinates, as the overload expects.
            StartMouseTracking(Cursor.Position);
        }

        /// <summary>
        /// Starts mouse tracking.
        /// </summary>
        /// <param name="startPoint">A point that represents where this control is to start tracking in screen coordinates.</param>
        public void StartMouseTracking(Point startPoint)
        {
            // Bounds are in parent coordinates, so tracking needs a parent and starts only when
            // the point falls on this control.
            if (Parent == null)
            {
                return;
            }

            if (!Bounds.Contains(Parent.PointToClient(startPoint)))
            {
                return;
            }

            // Capturing keeps mouse moves and the release coming here even after the pointer
            // leaves the control.
            StartPoint = PointToClient(startPoint);
            Capture = true;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (Capture)
            {
                // The end point comes from the cursor in client coordinates, so it can lie outside
                // the control's bounds. Releasing capture before raising the event means
                // AreaSelected fires once per drag.
                EndPoint = PointToClient(Cursor.Position);
                Capture = false;

                OnAreaSelected();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (Capture)
            {
                EndPoint = PointToClient(Cursor.Position);

                // Raised on every mouse move while captured, so handlers run many times per drag.
                OnAreaSelecting();
            }
        }

        /// <summary>
        /// Raises the <see cref="AreaSelecting"/> event.
        /// </summary>
        protected virtual void OnAreaSelecting()
        {
            if (AreaSelecting != null)
            {
                AreaSelecting(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="AreaSelected"/> event.
        /// </summary>
        protected virtual void OnAreaSelected()
        {
            if (AreaSelected != null)
            {
                AreaSelected(this, EventArgs.Empty);
            }
        }
    }
}
