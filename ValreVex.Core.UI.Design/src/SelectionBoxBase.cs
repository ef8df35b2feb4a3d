using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using ValreVex.Core.UI.Design.Undo;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines a ValreVex selection base class.
    /// </summary>
    public class SelectionBoxBase : TransparentControl
    {
        /// <summary>
        /// Gets the referenced control.
        /// </summary>
        /// <value>The referenced control.</value>
        public Control Control { get; private set; }

        /// <summary>
        /// Gets or sets the editor.
        /// </summary>
        /// <value>The editor.</value>
        protected IEditor MyEditor { get; set; }

        /// <summary>
        /// Gets or sets the start mouse position.
        /// </summary>
        /// <value>The start mouse position.</value>
        protected Point StartMousePosition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the mouse position is over the move threshold.
        /// </summary>
        /// <value>
        ///    <c>true</c> if [over move threshold]; otherwise, <c>false</c>.
        /// </value>
        protected bool OverMoveThreshold { get; set; }

        /// <summary>
        /// Gets or sets the handle index.
        /// </summary>
        /// <value>The handle.</value>
        protected int HandleIndex { get; set; }

        /// <summary>
        /// Gets or sets the undoable actions.
        /// </summary>
        /// <value>The undoable actions.</value>
        protected UndoableActionCollection UndoableActions { get; set; }
        
        /// <summary>
        /// Gets or sets the handle areas.
        /// </summary>
        /// <value>The handle areas.</value>
        protected IList<Rectangle> HandleAreas { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is primary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is primary; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsPrimary
        {
            get
            {
                // Reference comparison against the editor's primary selection.
                return MyEditor.PrimarySelection == Control;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValreVex.Core.UI.Design.SelectionBoxBase"/> class.
        /// </summary>
        /// <param name="editor">The <see cref="ValreVex.Core.UI.Design.IEditor"/>.</param>
        /// <param name="control">The referenced control.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="editor"/> or <paramref name="control"/> is <c>null</c>.</exception>
        public SelectionBoxBase(IEditor editor, Control control)
        {
            if (editor == null)
            {
                throw new ArgumentNullException("editor");
            }

            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            MyEditor = editor;
            Control = control;
        }

        /// <summary>
        /// Calculates the position of the control.
        /// </summary>
        /// <param name="margin">The control margin.</param>
        protected void CalcPosition(int margin)
        {
            // The size grows by twice the margin on each axis, and this limit keeps margin << 1
            // from overflowing.
            if (margin > int.MaxValue >> 1)
            {
                throw new ArgumentOutOfRangeException("margin");
            }

            // The box surrounds the control by the margin on every side. It uses the control's own
            // Location, so the two line up only when they share a parent.
            Location = new Point(Control.Left - margin, Control.Top - margin);
            Size = new Size(Control.Width + (margin << 1), Control.Height + (margin << 1));

            if (Parent != null)
            {
                // Repaints the box area, then an area a further margin pixels wider including
                // child controls. Update forces that paint now, so the frame keeps pace with the
                // control.
                Parent.Invalidate(Bounds, false);
                Parent.Invalidate(Rectangle.Inflate(Bounds, margin, margin), true);
                Parent.Update();
            }
        }

        /// <summary>
        /// Starts mouse tracking by using the current mouse position as the starting point
        /// </summary>
        public virtual void StartMouseTracking()
        {
            if (Parent == null)
            {
                return;
            }

            // Tracking starts only when the cursor is over this box, and line controls are never
            // tracked.
            if (!Bounds.Contains(Parent.PointToClient(Cursor.Position)))
            {
                return;
            }

            if (Control is ILineControl)
            {
                return;
            }

            // The start point is in this box's client coordinates. HandleIndex is -1 when the
            // press misses every handle, which means a move rather than a resize.
            StartMousePosition = PointToClient(Cursor.Position);
            OverMoveThreshold = false;
            Capture = true;
            HandleIndex = FindHandleIndex(StartMousePosition);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Note: This is a HitTest for a given Control's SelectionBox.
            Point pSelectionBox = new Point(e.X, e.Y); // e.X and e.Y are client coords of the selection box.
            Point pScreen = PointToScreen(pSelectionBox);

            // A press inside the referenced control's area goes to the editor in two cases: when
            // another control is on top at that point, or when the control is a line and the point
            // is not near it. Any other left press selects this control, and tracking starts only
            // if it then becomes the primary selection. Other buttons are ignored.
            Point controlClient = Control.PointToClient(pScreen);
            Rectangle clientArea = new Rectangle(0, 0, Control.Width, Control.Height);

            Point parentClient = Parent.PointToClient(pScreen);
            ILineControl lineControl = Control as ILineControl;

            bool clientHit = clientArea.Contains(controlClient);
            bool nonLineHit = (lineControl != null && !lineControl.IsNearby(parentClient));

            if (clientHit && (MyEditor.ScreenPointToControl(pScreen) != Control || nonLineHit))
            {
                MyEditor.ProcessScreenClick(pScreen); // delegate to processing a mouse hit to the Editor 
            }
            else if (e.Button == MouseButtons.Left)
            {
                MyEditor.RearrangeSelection(Control);

                if (IsPrimary)
                {
                    StartMouseTracking();
                }
            }
        }

        /// <summary>
        /// Searches the handle at the specified point.
        /// </summary>
        /// <param name="p">A <see cref="Point"/> that represents the point to search.</param>
        /// <returns>The index of the handle at the specified point.</returns>
        protected int FindHandleIndex(Point p)
        {
            // Handles are recomputed first because the box size may have changed. The first handle
            // containing the point wins, and -1 means none. Derived classes must fill HandleAreas
            // in CalcHandles, because the base leaves it unset.
            CalcHandles();

            int index = -1;

            for (int i = 0; i < HandleAreas.Count; i++)
            {
                if (HandleAreas[i].Contains(p))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Calculates the handles.
        /// </summary>
        protected virtual void CalcHandles()
        {
            // Do nothing in the base class.
        }
    }
}
