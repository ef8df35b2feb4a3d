using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using ValreVex.Core.UI.Design.Undo;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines a ValreVex selection box control class.
    /// </summary>
    public class SelectionBoxControl : SelectionBoxBase
    {
        /// <summary>
        /// The margin size.
        /// </summary>
        protected const int MarginSize = 7;

        /// <summary>
        /// The selection box brush.
        /// </summary>
        private static Brush s_brush;

        /// <summary>
        /// Initializes static members of the <see cref="SelectionBoxControl"/> class.
        /// </summary>
        static SelectionBoxControl()
        {
            s_brush = CreatePatternBrush(Color.FromArgb(172, 168, 153));
        }

        /// <summary>
        /// Creates a brush that can be used to paint with the specified colors.
        /// </summary>
        /// <param name="c">The color to paint with.</param>
        /// <returns>A brush that can be used to paint this object.</returns>
        protected static Brush CreatePatternBrush(Color c)
        {
            // Only two pixels of the 4 x 2 tile are set, so the frame is drawn as a sparse dotted
            // pattern and the rest of the tile stays transparent.
            using (Bitmap bitmap = new Bitmap(4, 2))
            {
                bitmap.SetPixel(0, 0, c);
                bitmap.SetPixel(2, 1, c);

                return new TextureBrush(bitmap);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionBoxControl"/> class.
        /// </summary>
        /// <param name="editor">The <see cref="ValreVex.Core.UI.Design.IEditor"/>.</param>
        /// <param name="control">The referenced control.</param>
        public SelectionBoxControl(IEditor editor, Control control) : base(editor, control)
        {
            CalcPosition(MarginSize);

            // From here on, the box follows every move or resize of the control.
            Control.Move += new EventHandler(Control_Move);
            Control.Resize += new EventHandler(Control_Resize);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [suppress paint].
        /// </summary>
        /// <value><c>true</c> if [suppress paint]; otherwise, <c>false</c>.</value>
        public bool SuppressPaint { get; set; }

        /// <summary>
        /// Starts mouse tracking by using the current mouse position as the starting point
        /// </summary>
        public override void StartMouseTracking()
        {
            if (Control is ILineControl)
            {
                return;
            }

            base.StartMouseTracking();
            
            // Rebuilt on every call, even when the base declined to start tracking. There is one
            // entry per selected EditorControl, made before the drag changes any bounds. Other
            // components get no undo entry.
            UndoableActions = new UndoableActionCollection();

            foreach (IComponent component in MyEditor.SelectedComponents)
            {
                EditorControl c = component as EditorControl;

                if (c != null)
                {
                    UndoableActions.Add(new UndoableBoundsChange(c, MyEditor));
                }
            }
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
                bool actionMade = false;
                
                foreach (IComponent comp in MyEditor.SelectedComponents)
                {
                    EditorControl control = comp as EditorControl;

                    // Each entry is matched to its control by ControlId and receives that
                    // control's final bounds.
                    if (control != null && UndoableActions != null && UndoableActions.Count > 0)
                    {
                        UndoableBoundsChange action = UndoableActions.FindItem<UndoableBoundsChange>(control.ControlId);

                        if (action != null)
                        {
                            action.NewBounds = control.Bounds;

                            if (!action.NewBounds.Equals(action.OldBounds))
                            {
                                actionMade = true;
                            }
                        }
                    }
                }

                // The whole group becomes one undo step, and only when some bounds actually
                // changed, so a click without a drag adds nothing.
                if (actionMade)
                {
                    MyEditor.UndoStack.Add(UndoableActions);
                }
            }

            Capture = false;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // While dragging, the cursor shape follows the handle where the drag began, so it
            // stays steady when the pointer leaves that handle.
            SetCursor(Capture ? StartMousePosition : new Point(e.X, e.Y));

            if (!Capture)
            {
                return;
            }
            
            int posX = 0;
            int posY = 0;
            int sizeWidth = 0;
            int sizeHeight = 0;

            // Read from the cursor, as the glass does: under Mono a captured box is also handed
            // moves measured from other windows.
            Point mouse = PointToClient(Cursor.Position);
            int differenceX = mouse.X - StartMousePosition.X;
            int differenceY = mouse.Y - StartMousePosition.Y;

            // Nothing moves until the pointer has gone 24 pixels on either axis from the start.
            // Once that is crossed, the flag stays set until tracking starts again.
            if (differenceX >= 24 || differenceX <= -24 || differenceY >= 24 || differenceY <= -24)
            {
                OverMoveThreshold = true;
            }

            if (!OverMoveThreshold)
            {
                return;
            }

            OverMoveThreshold = true;

            // The offset is snapped, not the absolute position, so controls move by whole grid
            // cells from where they were. With 8 x 8 cells, an offset of (13, -5) becomes (16,
            // -8).
            Point p = MyEditor.EditorGridSettings.SnapTo(new Point(differenceX, differenceY));

            differenceX = p.X;
            differenceY = p.Y; 
                        
            // Handles 0 to 7 are top-left, top-middle, top-right, middle-left, middle-right,
            // bottom-left, bottom-middle and bottom-right; -1 drags the whole selection. Moving a
            // left or top edge shifts the position and shrinks the size by the same amount, so the
            // opposite edge stays still.
            switch (HandleIndex)
            {
                case 0:
                    posX = differenceX;
                    posY = differenceY;
                    sizeWidth = -differenceX;
                    sizeHeight = -differenceY;
                    break;
                case 1:
                    posY = differenceY;
                    sizeHeight = -differenceY;
                    break;
                case 2:
                    posY = differenceY;
                    sizeWidth = differenceX;
                    sizeHeight = -differenceY;

                    // e is relative to this box. When only the right or bottom edge moves, the box
                    // origin stays put, so the start point is advanced by the applied amount to
                    // keep the next offset incremental. Left and top moves shift the origin, which
                    // already does this.
                    StartMousePosition = new Point(
                        StartMousePosition.X + differenceX,
                        StartMousePosition.Y);
                    break;
                case 3:
                    posX = differenceX;
                    sizeWidth = -differenceX;
                    break;
                case 4:
                    sizeWidth = differenceX;

                    StartMousePosition = new Point(
                        StartMousePosition.X + differenceX,
                        StartMousePosition.Y);
                    break;
                case 5:
                    posX = differenceX;
                    sizeWidth = -differenceX;
                    sizeHeight = differenceY;

                    StartMousePosition = new Point(
                        StartMousePosition.X,
                        StartMousePosition.Y + differenceY);
                    break;
                case 6:
                    sizeHeight = differenceY;

                    StartMousePosition = new Point(
                        StartMousePosition.X,
                        StartMousePosition.Y + differenceY);
                    break;
                case 7:
                    sizeWidth = differenceX;
                    sizeHeight = differenceY;

                    StartMousePosition = new Point(
                        StartMousePosition.X + differenceX,
                        StartMousePosition.Y + differenceY);
                    break;
                default:
                    posX = differenceX;
                    posY = differenceY;
                    break;
            }

            MyEditor.ReshapeSelection(posX, posY, sizeWidth, sizeHeight);
        }

        /// <summary>
        /// Creates the pen.
        /// </summary>
        /// <returns>A Pen to use when drawing the primary control.</returns>
        protected virtual Pen CreatePen()
        {
            return new Pen(s_brush, MarginSize);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (SuppressPaint)
            {
                return;
            }

            // The 7-pixel pen is centred on this path, which is inset by 3 and shrunk by 7. Its
            // stroke therefore covers exactly the margin band, pixels 0 to 6 on each side.
            Rectangle rect = new Rectangle(
                MarginSize >> 1, MarginSize >> 1, 
                Width - MarginSize, Height - MarginSize);
            
            using (Pen pen = CreatePen()) 
            {
                e.Graphics.DrawRectangle(pen, rect);
            }

            CalcHandles();

            Rectangle[] handles = new Rectangle[HandleAreas.Count];
            int index = 0;

            foreach (Rectangle r in HandleAreas)
            {
                // The fills are one pixel larger because FillRectangles covers width by height
                // pixels while DrawRectangles covers one more, so fill and outline line up.
                handles[index++] = new Rectangle(r.X, r.Y, r.Width + 1, r.Height + 1);
            }

            // Primary handles are black with a white outline; the others are the reverse.
            if (!IsPrimary) 
            {
                e.Graphics.FillRectangles(Brushes.White, handles);
                e.Graphics.DrawRectangles(Pens.Black, new List<Rectangle>(HandleAreas).ToArray());
            }
            else
            {
                e.Graphics.FillRectangles(Brushes.Black, handles);
                e.Graphics.DrawRectangles(Pens.White, new List<Rectangle>(HandleAreas).ToArray());
            }
        }

        /// <summary>
        /// Calculates the handles.
        /// </summary>
        protected override void CalcHandles()
        {
            // Each handle is 6 x 6, or 7 pixels once outlined, and sits inside the margin band at
            // the corners and edge midpoints. The order must match the cases in OnMouseMove and
            // SetCursor.
            HandleAreas = new List<Rectangle>();

            // 0
            HandleAreas.Add(new Rectangle(0, 0, MarginSize - 1, MarginSize - 1));
            
            // 1
            HandleAreas.Add(new Rectangle(Width / 2 - (MarginSize >> 1), 0, MarginSize - 1, MarginSize - 1));
            
            // 2
            HandleAreas.Add(new Rectangle(Width - MarginSize, 0, MarginSize - 1, MarginSize - 1));
          
            // 3
            HandleAreas.Add(new Rectangle(0, Height / 2 - (MarginSize >> 1), MarginSize - 1, MarginSize - 1));
            
            // 4
            HandleAreas.Add(new Rectangle(Width - MarginSize, Height / 2 - (MarginSize >> 1), MarginSize - 1, MarginSize - 1));
            
            // 5
            HandleAreas.Add(new Rectangle(0, Height - MarginSize, MarginSize - 1, MarginSize - 1));
            
            // 6
            HandleAreas.Add(new Rectangle(Width / 2 - (MarginSize >> 1), Height - MarginSize, MarginSize - 1, MarginSize - 1));
            
            // 7
            HandleAreas.Add(new Rectangle(Width - MarginSize, Height - MarginSize, MarginSize - 1, MarginSize - 1));
        }

        /// <summary>
        /// Sets the cursor shape.
        /// </summary>
        /// <param name="p">A <see cref="Point"/> to use when setting the cursor.</param>
        private void SetCursor(Point p)
        {
            switch (FindHandleIndex(p))
            {
                case 0:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case 1:
                    Cursor = Cursors.SizeNS;
                    break;
                case 2:
                    Cursor = Cursors.SizeNESW;
                    break;
                case 3:
                    Cursor = Cursors.SizeWE;
                    break;
                case 4:
                    Cursor = Cursors.SizeWE;
                    break;
                case 5:
                    Cursor = Cursors.SizeNESW;
                    break;
                case 6:
                    Cursor = Cursors.SizeNS;
                    break;
                case 7:
                    Cursor = Cursors.SizeNWSE;
                    break;
                default:
                    // Off the handles, the cursor shows the move shape while the body is being
                    // dragged and the plain arrow otherwise.
                    Cursor = Capture ? Cursors.SizeAll : Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// Handles the Move event of the Control control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Control_Move(object sender, EventArgs e)
        {
            CalcPosition(MarginSize);
        }

        /// <summary>
        /// Handles the Resize event of the Control control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Control_Resize(object sender, EventArgs e)
        {
            CalcPosition(MarginSize);
        }

        /// <summary>
        /// Releases the resources used by the selection box and stops following the control.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
            {
                Control.Move -= new EventHandler(Control_Move);
                Control.Resize -= new EventHandler(Control_Resize);
            }

            base.Dispose(disposing);
        }
    }
}
