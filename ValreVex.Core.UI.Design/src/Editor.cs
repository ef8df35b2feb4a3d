/*
 * Hosts a WinForms design surface on which controls are placed, selected, moved, aligned, copied
 * and undone. A scrolling panel holds the designer panel. The designer panel stacks three layers:
 * the surface carrying the edited controls, the glass overlay that takes mouse presses, and the
 * selection boxes and area rectangle drawn above both. The editor answers its own selection,
 * type-filter and UI service requests, and forwards every other service type to
 * GlobalServiceProvider. Clicks and area drags on the glass end in SetSelectedComponents, which
 * rebuilds the selection boxes from an ordered selection list whose first entry is the primary.
 * Layout commands snapshot bounds before changing controls and push one undoable entry afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ValreVex.Core.UI.Design.Undo;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// T supplies the copy-and-paste store. Each editor creates one instance through the
    /// parameterless constructor that the constraint requires.
    /// </summary>
    public class Editor<T> : Control, IEditor, IContainer, ISelectionService, ITypeDescriptorFilterService, IUIService
        where T : IEditorClipboard, new()
    {
        #region member variables
        /// <summary>
        /// Raised whenever command availability may have changed: on focus changes, selection
        /// changes, undo stack changes, select-all, copy, paste and delete.
        /// </summary>
        public event EventHandler CommandLogicUpdateRequired;
        /// <summary>
        /// Raised after ReshapeSelection changes bounds and after an undo or redo.
        /// </summary>
        public event EventHandler ControlLayoutChanged;

        /// <summary>
        /// Holds the controls being edited; its direct children are what the container reports as
        /// its components.
        /// </summary>
        protected SurfaceControl ctrlSurface;
        /// <summary>
        /// Overlay above the surface whose mouse presses GlassClicked turns into selections, and
        /// whose drags become area selections.
        /// </summary>
        protected GlassControl ctrlGlass;
        /// <summary>
        /// Sized by CalculateBottomRight so the scroll container can reach every placed control. It
        /// also hosts the selection boxes and the area rectangle.
        /// </summary>
        protected Panel pnlDesigner;

        /// <summary>
        /// Rubber-band rectangle that exists only while an area drag is in progress; it is null
        /// otherwise.
        /// </summary>
        private SelectingAreaControl ctrlSelectingArea;
        private Panel pnlScrollContainer;

        /// <summary>
        /// Bounds snapshot for a run of arrow-key nudges. It is created on the first key down,
        /// completed and pushed onto the undo stack on key up, and null between runs.
        /// </summary>
        private UndoableActionCollection m_arrowKeyActions;
        /// <summary>
        /// Ordered selection, with index 0 as the primary selection. CreateSelectionBoxes and
        /// RearrangeSelection keep SelectionBoxes in the same order.
        /// </summary>
        private List<IComponent> m_selectedComponents;
        #endregion

        #region properties
        protected T Clipboard { get; private set; }

        /// <summary>
        /// Selection box controls, with SelectionBoxes[0] belonging to the primary selection.
        /// </summary>
        protected IList<SelectionBoxBase> SelectionBoxes { get; private set; }

        /// <summary>
        /// Fallback provider for every service type the editor does not answer itself. When it is
        /// null, those requests return null.
        /// </summary>
        public IServiceProvider GlobalServiceProvider { get; set; }

        /// <summary>
        /// Exposes the surface's grid, which supplies snapping and grid size for reshaping,
        /// dropping and the spacing commands.
        /// </summary>
        public EditorGridSettings EditorGridSettings
        {
            get
            {
                return ctrlSurface.EditorGrid;
            }
        }

        /// <summary>
        /// Pixels of empty space kept to the right of and below the outermost control, so scrolling
        /// shows a margin past it.
        /// </summary>
        const int BottomRightMargin = 15;
        #endregion

        /// <summary>
        /// Builds the child controls, then the clipboard, the selection lists and the undo stack.
        /// Undo stack events refresh command state, and undo or redo also report a layout change.
        /// </summary>
        public Editor()
        {
            InitializeComponent();

            Clipboard = new T();
            SelectionBoxes = new List<SelectionBoxBase>();

            m_selectedComponents = new List<IComponent>();

            UndoStack = new UndoStack();
            UndoStack.ActionAdded += new EventHandler<UndoActionAddedEventArgs>(m_undoStack_Added);
            UndoStack.ActionRedone += new EventHandler(m_undoStack_Changed);
            UndoStack.ActionUndone += new EventHandler(m_undoStack_Changed);
        }

        /// <summary>
        /// Builds the control stack: the scroll container fills the editor and the designer panel
        /// sits inside it. The surface and glass both fill the designer panel, and the glass is
        /// brought to front last so it lies above the surface. Layout is suspended during
        /// construction and resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            pnlScrollContainer = new Panel();
            Controls.Add(pnlScrollContainer);
            pnlScrollContainer.AutoScroll = true;
            pnlScrollContainer.Dock = DockStyle.Fill;
            pnlScrollContainer.Layout += new LayoutEventHandler(pnlScrollContainer_Layout);

            pnlDesigner = new DoubleBufferedPanel();
            pnlScrollContainer.Controls.Add(pnlDesigner);
            pnlDesigner.AllowDrop = true;
            pnlDesigner.DragEnter += new DragEventHandler(pnlDesigner_DragEnter);
            pnlDesigner.DragDrop += new DragEventHandler(pnlDesigner_DragDrop);

            ctrlSurface = new SurfaceControl();
            ctrlGlass = new GlassControl();

            pnlDesigner.Controls.Add(ctrlSurface);
            pnlDesigner.Controls.Add(ctrlGlass);

            // 
            // ctrlSurface
            // 
            ctrlSurface.Dock = DockStyle.Fill;
            ctrlSurface.BringToFront();
            ctrlSurface.ControlAdded += new ControlEventHandler(ctrlSurface_ControlAdded);
            ctrlSurface.ControlRemoved += new ControlEventHandler(ctrlSurface_ControlRemoved);
            ctrlSurface.Invalidated += new InvalidateEventHandler(Control_Invalidated);

            // 
            // ctrlGlass
            // 
            ctrlGlass.Dock = DockStyle.Fill;
            ctrlGlass.BringToFront();
            ctrlGlass.MouseDown += new MouseEventHandler(ctrlGlass_MouseDown);
            ctrlGlass.AreaSelecting += new EventHandler(ctrlGlass_AreaSelecting);
            ctrlGlass.AreaSelected += new EventHandler(ctrlGlass_AreaSelected);

            ResumeLayout(false);
        }

        /// <summary>
        /// Reads the live modifier state at call time rather than from an event, so it reflects
        /// whether Ctrl is held when the selection logic runs.
        /// </summary>
        private static bool IsControlKeyPressed()
        {
            return (Control.ModifierKeys & Keys.Control) == Keys.Control;
        }

        /// <summary>
        /// Considers only the surface's line controls whose IsNearby reports the point as near, and
        /// returns the one at the smallest reported distance. It returns null when none qualify.
        /// Because the comparison is strict, a tie keeps the first line found.
        /// </summary>
        private Control GetNearestLine(Point point)
        {
            Control selectedControl = null;
            double minDist = double.MaxValue;

            foreach (Control c in ctrlSurface.Controls)
            {
                ILineControl l = c as ILineControl;
                double dist;

                if (l != null && l.IsNearby(point, out dist))
                {
                    if (dist < minDist)
                    {
                        minDist = dist;
                        selectedControl = c;
                    }
                }
            }

            return selectedControl;
        }

        /// <summary>
        /// Turns a glass press into a selection. With Ctrl held, the current selection is kept and
        /// the clicked control moves to the front, becoming primary rather than being toggled off.
        /// For example, selection [A, B] and a Ctrl-click on B gives [B, A]; the same click without
        /// Ctrl gives [B]. A click never adds an immovable object.
        /// </summary>
        private void GlassClicked(Point point)
        {
            List<Control> selectedControls = new List<Control>();

            if (IsControlKeyPressed())
            {
                selectedControls.AddRange(GetSelectedControls());
            }

            // Only direct children of the surface are hit-tested here.
            Control c = ctrlSurface.GetChildAtPoint(point);

            // If the control that was clicked on is a line,
            // then we need to find the nearest line that was clicked on.
            if (c is ILineControl)
            {
                c = GetNearestLine(point);
            }

            if (c != null && !(c is IImmovableObject))
            {
                // Removing and then inserting at 0 puts the clicked control first without listing
                // it twice when Ctrl has kept it in the selection.
                selectedControls.Remove(c);
                selectedControls.Insert(0, c);
            }

            // The glass releases capture first, so the selection box created by
            // SetSelectedComponents can track the drag (under Mono, releasing it afterwards would
            // free the box's capture too). An empty spot or an immovable object starts area
            // tracking on the glass.
            ctrlGlass.Capture = false;
            SetSelectedComponents(selectedControls, SelectionTypes.Click);

            if (c == null || c is IImmovableObject)
            {
                ctrlGlass.StartMouseTracking();
            }
        }

        // Move all selected controls by the specified number of pixels.
        private void Nudge(int x, int y)
        {
            IList<Control> selectedControls = GetSelectedControls();

            // Only the first nudge of a run snapshots the bounds, so holding an arrow key through
            // auto-repeat yields one undo entry covering the whole movement.
            if (m_arrowKeyActions == null)
            {
                m_arrowKeyActions = UndoableBoundsChange.CreateCollection(selectedControls, this);
            }

            foreach (Control control in selectedControls)
            {
                control.Top += y;
                control.Left += x;
            }
        }

        /// <summary>
        /// A line control counts when the area wholly contains its containment bounds or when the
        /// line itself crosses the area. Any other control counts on any overlap with its bounds.
        /// </summary>
        private static bool IntersectsSelectingArea(Rectangle selectingArea, Control control)
        {
            ILineControl l = control as ILineControl;

            bool intersectsSelectingArea = false;

            if (l != null)
            {
                intersectsSelectingArea = selectingArea.Contains(l.GetContainmentBounds()) || l.IntersectsRectangle(selectingArea);
            }
            else
            {
                intersectsSelectingArea = selectingArea.IntersectsWith(control.Bounds);
            }

            return intersectsSelectingArea;
        }

        /// <summary>
        /// Sizes the designer panel to at least the visible client area, grown to cover every
        /// undocked surface control plus BottomRightMargin; this gives the AutoScroll container its
        /// scroll extent. For example, a 400 by 300 viewport with a control whose Right is 500 and
        /// Bottom is 200 yields 515 by 300. Docked controls are skipped because docking sizes them
        /// from the panel.
        /// </summary>
        private void CalculateBottomRight()
        {
            // The check makes the call do nothing until all three controls exist.
            if (pnlScrollContainer != null && ctrlSurface != null && pnlDesigner != null)
            {
                Size bottomRight = pnlScrollContainer.ClientSize;

                foreach (Control control in ctrlSurface.Controls)
                {
                    if (control.Dock == DockStyle.None)
                    {
                        bottomRight.Width = Math.Max(control.Right + BottomRightMargin, bottomRight.Width);
                        bottomRight.Height = Math.Max(control.Bottom + BottomRightMargin, bottomRight.Height);
                    }
                }

                pnlDesigner.Size = bottomRight;
            }
        }

        /// <summary>
        /// Creates a dropped toolbox item. The type name is resolved through the type resolution
        /// service and instantiated with its parameterless constructor. Add then names and selects
        /// it, and records undo when it is an EditorControl; finally it is placed at the
        /// grid-snapped drop point. Any failure is shown, logged, and clears the toolbox selection.
        /// </summary>
        private void DragDropToolboxItem(ToolboxItem toolboxItem, Point location)
        {
            try
            {
                if (toolboxItem != null)
                {
                    // Instantiate the toolbox item
                    Control newControl = (Control)Activator.CreateInstance(this.TypeResolutionService.GetType(toolboxItem.TypeName));

                    Add(newControl);

                    // Location is set after Add, so the control is added at its default position
                    // and then moved.
                    newControl.Location = ctrlSurface.EditorGrid.SnapTo(location);
                    ToolboxService.SetSelectedToolboxItem(null);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
                ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex);
                ToolboxService.SetSelectedToolboxItem(null);
            }
        }

        /// <summary>
        /// Renders the editor into a bitmap the size of the surface, with the surface's bounds as
        /// the target rectangle, and writes it to the file in the given format.
        /// </summary>
        public void SaveToImage(string filename, System.Drawing.Imaging.ImageFormat format)
        {
            // Need this to initialize handle
            using (ctrlSurface.CreateGraphics())
            {
                using (Bitmap bmp = new Bitmap(ctrlSurface.Width, ctrlSurface.Height))
                {
                    DrawToBitmap(bmp, ctrlSurface.Bounds);
                    bmp.Save(filename, format);
                }
            }
        }

        /// <summary>
        /// Answers ISelectionService, ITypeDescriptorFilterService and IUIService with the editor
        /// itself. Any other type is forwarded to GlobalServiceProvider, or gets null when none is
        /// set. The toolbox and type resolution properties resolve through here on every access.
        /// </summary>
        public object GetEditorService(Type serviceType)
        {
            if (serviceType == typeof(System.ComponentModel.Design.ISelectionService))
            {
                return (this);
            }
            else if (serviceType == typeof(System.ComponentModel.Design.ITypeDescriptorFilterService))
            {
                return (this);
            }
            else if (serviceType == typeof(System.Windows.Forms.Design.IUIService))
            {
                return (this);
            }
            else
            {
                if (this.GlobalServiceProvider != null)
                {
                    return GlobalServiceProvider.GetService(serviceType);
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Moves and resizes each selected control by the given deltas, then raises
        /// ControlLayoutChanged. For undocked controls, the rectangle is grid-snapped only when
        /// exactly one control is selected, and each component whose delta is zero is reset to the
        /// control's current value. Snapping can therefore only move the edges being changed. For
        /// example, deltaW 5 on a control at (13, 20, 50, 30) gives (13, 20, 55, 30), and after
        /// snapping only the width keeps the snapped result. Immovable objects keep their position
        /// but can still be resized, and docked controls take the raw rectangle.
        /// </summary>
        public virtual void ReshapeSelection(int deltaX, int deltaY, int deltaW, int deltaH)
        {
            foreach (Control control in GetSelectedControls())
            {
                Rectangle rect = new Rectangle(
                    control.Left + deltaX,
                    control.Top + deltaY,
                    control.Width + deltaW,
                    control.Height + deltaH);

                if (control.Dock == DockStyle.None)
                {
                    if (GetSelectedControls().Count == 1)
                    {
                        rect = ctrlSurface.EditorGrid.SnapTo(rect);
                    }

                    if (deltaX == 0)
                    {
                        rect.X = control.Left;
                    }
                    if (deltaY == 0)
                    {
                        rect.Y = control.Top;
                    }
                    if (deltaW == 0)
                    {
                        rect.Width = control.Width;
                    }
                    if (deltaH == 0)
                    {
                        rect.Height = control.Height;
                    }

                    if (control is IImmovableObject)
                    {
                        rect.X = control.Left;
                        rect.Y = control.Top;
                    }
                }

                control.Bounds = rect;
            }

            OnControlLayoutChanged();
        }

        /// <summary>
        /// Moves every nested EditorControl back onto the surface, keeping each one's on-screen
        /// position, then sets surface child indexes in list order. GetListOfAllControls lists
        /// children before their parent, so former children get lower indexes and sit in front of
        /// their former parents.
        /// </summary>
        private void FlattenAllParents()
        {
            List<Control> listOfAllControls = GetListOfAllControls(ctrlSurface);

            foreach (Control ctrl in listOfAllControls)
            {
                // The screen point must be read before Parent changes, because afterwards
                // PointToScreen would be relative to the new parent.
                Point temp = ctrl.PointToScreen(Point.Empty);
                temp = ctrlSurface.PointToClient(temp);
                ctrl.Parent = ctrlSurface;
                ctrl.Location = temp;
            }

            for (int i = 0 ; i < listOfAllControls.Count ; i++)
            {
                ctrlSurface.Controls.SetChildIndex(listOfAllControls[i], i);
            }
        }

        /// <summary>
        /// Returns a depth-first list of the EditorControls under the parent, with each child
        /// listed before its own parent. Only EditorControls are listed or descended into. The
        /// contents of an INonParentControl are walked but left out, while the control itself is
        /// still included.
        /// </summary>
        private List<Control> GetListOfAllControls(Control parent)
        {
            List<Control> controlList = new List<Control>();

            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is EditorControl)
                {
                    foreach (Control c in GetListOfAllControls(ctrl))
                    {
                        if (!(ctrl is INonParentControl))
                            controlList.Add(c);
                    }

                    controlList.Add(ctrl);
                }
            }

            return controlList;
        }

        /// <summary>
        /// Nests surface controls inside other surface controls that wholly contain them, judged by
        /// IsThisInsideThat. Each control takes the first container found in surface order and
        /// stops searching. The children are copied into a list first, because changing Parent
        /// removes a control from ctrlSurface.Controls, which would break enumeration of that
        /// collection.
        /// </summary>
        public void SetParentsOfControls()
        {
            List<Control> listOfAllControls = new List<Control>();

            foreach (Control ctrl in ctrlSurface.Controls)
                listOfAllControls.Add(ctrl);

            foreach (Control c in listOfAllControls)
            {
                foreach (Control p in listOfAllControls)
                {
                    if (p != c &&
                        IsThisInsideThat(c, p))
                    {
                        try
                        {
                            // The location is mapped from the surface's coordinates through screen
                            // coordinates into the new parent's coordinates.
                            Point temp = ctrlSurface.PointToScreen(c.Location);
                            temp = p.PointToClient(temp);
                            c.Parent = p;
                            c.Location = temp;
                            break;
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Containment test on Location and Size in the controls' current coordinates. Left and top
        /// edges may coincide, but the child's right and bottom edges must lie strictly inside. For
        /// example, a parent at (0, 0) sized 100 by 100 contains a child at (10, 10) sized 80 by
        /// 80, whose far edges are at 90. It does not contain one sized 90 by 90, whose far edges
        /// reach 100.
        /// </summary>
        private bool IsThisInsideThat(Control Child, Control Parent)
        {
            int px = Parent.Location.X;
            int py = Parent.Location.Y;
            int pw = px + Parent.Size.Width;
            int false_ph = py + Parent.Size.Height;

            int cx = Child.Location.X;
            int cy = Child.Location.Y;
            int cw = cx + Child.Size.Width;
            int ch = cy + Child.Size.Height;

            if (px <= cx &&
                py <= cy &&
                pw > cw &&
                false_ph > ch)
                return true;

            return false;
        }

        /// <summary>
        /// Handles a press on an already selected control. Without Ctrl, the control becomes
        /// primary by reordering the existing lists and boxes in place. With Ctrl, it is dropped
        /// from the selection, which is rebuilt from the rest. A control that is not selected
        /// leaves everything unchanged.
        /// </summary>
        public void RearrangeSelection(Control primary)
        {
            if (primary == null)
            {
                throw new ArgumentNullException("primary");
            }

            // This is a copy, so removing primary from it does not alter m_selectedComponents.
            IList<Control> selectedControls = GetSelectedControls();

            if (selectedControls.Contains(primary))
            {
                selectedControls.Remove(primary);

                if (!IsControlKeyPressed())
                {
                    // Reordered in place, not rebuilt: the pressed box goes on tracking the press
                    // (under Mono its release is lost with the box if that is disposed).
                    OnSelectionChanging();
                    // First requires a box for primary to exist and throws when none matches.
                    SelectionBoxBase box = SelectionBoxes.First(b => b.Control == primary);
                    SelectionBoxes.Remove(box);
                    SelectionBoxes.Insert(0, box);
                    m_selectedComponents.Remove(primary);
                    m_selectedComponents.Insert(0, primary);
                    pnlDesigner.Invalidate(true);
                    OnCommandLogicUpdateRequired();
                    OnSelectionChanged();
                    return;
                }

                SetSelectedComponents(selectedControls as ICollection, SelectionTypes.Click);
            }
        }

        /// <summary>
        /// Deselects first so the selection boxes are removed before the controls they frame, then
        /// empties the surface and the undo history.
        /// </summary>
        public void Clear()
        {
            SetSelectedComponents(null);
            ctrlSurface.Controls.Clear();
            UndoStack.Clear();
        }

        /// <summary>
        /// Hit-tests only the surface's direct children and returns null over empty space.
        /// </summary>
        public Control ScreenPointToControl(Point screenPoint)
        {
            return ctrlSurface.GetChildAtPoint(ctrlSurface.PointToClient(screenPoint));
        }

        /// <summary>
        /// Routes a screen-coordinate click to GlassClicked when it falls inside the glass; points
        /// outside are ignored.
        /// </summary>
        public void ProcessScreenClick(Point screenPoint)
        {
            Point clientPoint = ctrlGlass.PointToClient(screenPoint);
            Rectangle r = new Rectangle(0, 0, ctrlGlass.Width, ctrlGlass.Height);
            if (r.Contains(clientPoint))
            {
                GlassClicked(clientPoint);
            }
        }

        /// <summary>
        /// Removes and disposes every box. The list is cleared after the loop because removing
        /// entries during foreach would throw.
        /// </summary>
        protected virtual void RemoveSelectionBoxes()
        {
            foreach (SelectionBoxBase selector in SelectionBoxes)
            {
                pnlDesigner.Controls.Remove(selector);
                selector.Dispose();
            }

            SelectionBoxes.Clear();
        }

        /// <summary>
        /// Rebuilds all boxes from the current selection, walking it backwards while the base
        /// CreateSelectionBoxes(Control) inserts each box at index 0 and brings it to front. For
        /// selection [A, B, C], the boxes are made for C, B, A, leaving SelectionBoxes as [A, B, C]
        /// with A's box topmost. The Invalidate and Update pair repaints immediately instead of
        /// waiting for the next paint message.
        /// </summary>
        protected void CreateSelectionBoxes()
        {
            RemoveSelectionBoxes();

            IList<Control> selectedControls = GetSelectedControls();

            for (int i = selectedControls.Count-1 ; i >= 0 ; i--)
            {
                CreateSelectionBoxes(selectedControls[i]);
            }

            Invalidate(true);
            Update();
        }

        /// <summary>
        /// Overridable hook that builds the box for one control; the base uses a
        /// SelectionBoxControl.
        /// </summary>
        protected virtual void CreateSelectionBoxes(Control c)
        {
            SelectionBoxControl selector = new SelectionBoxControl(this, c);
            AddSelectionBoxControl(selector);
        }

        /// <summary>
        /// Puts the box above everything already in the designer panel and at the front of
        /// SelectionBoxes. This keeps box order matching the selection when called in reverse
        /// selection order.
        /// </summary>
        protected void AddSelectionBoxControl(SelectionBoxControl selector)
        {
            pnlDesigner.Controls.Add(selector);
            selector.BringToFront();
            SelectionBoxes.Insert(0, selector);
        }

        /// <summary>
        /// Focus affects which commands apply, so losing it refreshes command state.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Gaining focus triggers the same refresh.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Claiming the arrow keys as input keys delivers them to OnKeyDown for nudging instead of
        /// leaving them to focus navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case (Keys.Up):
                case (Keys.Down):
                case (Keys.Left):
                case (Keys.Right):
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Each arrow press moves the selection by one pixel, ignoring the grid.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int delta;

            switch (e.KeyCode)
            {
                case (Keys.Up):
                    delta = -1;
                    Nudge(0, delta);
                    break;
                case (Keys.Down):
                    delta = 1;
                    Nudge(0, delta);
                    break;
                case (Keys.Left):
                    delta = -1;
                    Nudge(delta, 0);
                    break;
                case (Keys.Right):
                    delta = 1;
                    Nudge(delta, 0);
                    break;
            }
        }

        /// <summary>
        /// Releasing any arrow key ends the nudge run. The snapshot gets the current bounds as its
        /// end state and is pushed as one undo entry, then cleared so the next press starts a fresh
        /// one.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Left ||
                e.KeyCode == Keys.Right)
            {
                if (m_arrowKeyActions != null)
                {
                    UndoableBoundsChange.UpdateNewBounds(m_arrowKeyActions);
                    UndoStack.Add(m_arrowKeyActions);
                    m_arrowKeyActions = null;
                }
            }
        }

        protected void OnCommandLogicUpdateRequired()
        {
            if (CommandLogicUpdateRequired != null)
            {
                CommandLogicUpdateRequired(this, EventArgs.Empty);
            }
        }

        protected void OnControlLayoutChanged()
        {
            if (ControlLayoutChanged != null)
            {
                ControlLayoutChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adding an action only changes what can be undone, so only command state is refreshed.
        /// </summary>
        private void m_undoStack_Added(object sender, EventArgs e)
        {
            OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Undo and redo change the surface, so layout listeners are notified as well as command
        /// state.
        /// </summary>
        private void m_undoStack_Changed(object sender, EventArgs e)
        {
            OnCommandLogicUpdateRequired();
            OnControlLayoutChanged();
        }

        /// <summary>
        /// The glass and the surface both fill the designer panel, so glass coordinates are used as
        /// surface coordinates unchanged.
        /// </summary>
        private void ctrlGlass_MouseDown(object sender, MouseEventArgs e)
        {
            GlassClicked(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Creates the rubber-band control on the first drag update, then only resizes it to the
        /// glass's current selecting area.
        /// </summary>
        protected virtual void ctrlGlass_AreaSelecting(object sender, EventArgs e)
        {
            if (ctrlSelectingArea == null)
            {
                ctrlSelectingArea = new SelectingAreaControl();
                pnlDesigner.Controls.Add(ctrlSelectingArea);
                ctrlSelectingArea.BringToFront();
            }

            ctrlSelectingArea.Bounds = ctrlGlass.SelectingArea;
        }

        /// <summary>
        /// Finishes an area drag by removing the rubber band. It then either selects the controls
        /// the area touches or, when a toolbox item is selected, creates that item sized to the
        /// dragged rectangle.
        /// </summary>
        protected virtual void ctrlGlass_AreaSelected(object sender, EventArgs e)
        {
            if (ctrlSelectingArea != null)
            {
                pnlDesigner.Controls.Remove(ctrlSelectingArea);
                ctrlSelectingArea.Dispose();
                ctrlSelectingArea = null;
            }

            Rectangle selectingArea = ctrlGlass.SelectingArea;

            // No toolbox item => group select controls
            if (ToolboxService.GetSelectedToolboxItem() == null)
            {
                List<Control> selectedControls = new List<Control>();

                // "Append" to the current selection if the control key is pressed.
                if (IsControlKeyPressed())
                {
                    selectedControls.AddRange(GetSelectedControls());
                }

                // Walking from the highest child index down puts the rearmost intersecting control
                // first, so it becomes primary. With Ctrl held, controls in the area toggle:
                // selection [A] and an area covering A and B gives [B].
                for (int i = ctrlSurface.Controls.Count-1 ; i >=0 ; i--)
                {
                    Control c = ctrlSurface.Controls[i];

                    if (IntersectsSelectingArea(selectingArea, c))
                    {
                        // If this was a previously selected control, then remove it from the list
                        if (selectedControls.Contains(c))
                        {
                            selectedControls.Remove(c);
                        }
                        else
                        {
                            selectedControls.Add(c);
                        }
                    }
                }

                SetSelectedComponents(selectedControls as ICollection, SelectionTypes.Click);
            }
            // Toolbox item is selected => create control in selection area
            else
            {
                // Made as a dropped item is (Mono's CreateComponents refuses a null designer host),
                // and sized to the dragged rectangle.
                Control newControl =
                    (Control)Activator.CreateInstance(this.TypeResolutionService.GetType(ToolboxService.GetSelectedToolboxItem().TypeName));

                Add(newControl);

                newControl.Bounds = selectingArea;
                ToolboxService.SetSelectedToolboxItem(null);
            }

            // Transfer capture to the selection box
            if (SelectionBoxes != null && SelectionBoxes.Count > 0)
            {
                SelectionBoxes[0].Capture = false;
            }
        }

        /// <summary>
        /// Every control placed on the surface recomputes the scroll extent when moved or resized,
        /// and repaints the designer panel when invalidated.
        /// </summary>
        private void ctrlSurface_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.LocationChanged += new EventHandler(Control_LocationChanged);
            e.Control.SizeChanged += new EventHandler(Control_SizeChanged);
            e.Control.Invalidated += new InvalidateEventHandler(Control_Invalidated);
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates compare equal by
        /// target and method. The panel is repainted to clear the area the control occupied.
        /// </summary>
        private void ctrlSurface_ControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.LocationChanged -= new EventHandler(Control_LocationChanged);
            e.Control.SizeChanged -= new EventHandler(Control_SizeChanged);
            e.Control.Invalidated -= new InvalidateEventHandler(Control_Invalidated);
            pnlDesigner.Invalidate();
        }

        /// <summary>
        /// Under Mono the glass is an opaque window that draws the surface beneath it
        /// (TransparentControl), so the transparent layers are redrawn whenever the surface or a
        /// control on it is, and when a control leaves it.
        /// </summary>
        private void Control_Invalidated(object sender, InvalidateEventArgs e)
        {
            pnlDesigner.Invalidate();
        }

        /// <summary>
        /// Resizing the viewport changes the minimum designer size, so the extent is recomputed.
        /// </summary>
        void pnlScrollContainer_Layout(object sender, LayoutEventArgs e)
        {
            CalculateBottomRight();
        }

        private void Control_LocationChanged(object sender, EventArgs e)
        {
            CalculateBottomRight();
        }

        private void Control_SizeChanged(object sender, EventArgs e)
        {
            CalculateBottomRight();
        }

        /// <summary>
        /// Only toolbox item payloads are accepted, as a copy; other data leaves the effect
        /// unchanged.
        /// </summary>
        private void pnlDesigner_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolboxItem)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// The drop point is read from the cursor position in screen coordinates and mapped into
        /// the surface.
        /// </summary>
        private void pnlDesigner_DragDrop(object sender, DragEventArgs e)
        {
            Point pt = ctrlSurface.PointToClient(Cursor.Position);

            if (e.Data.GetDataPresent(typeof(ToolboxItem)))
            {
                DragDropToolboxItem(e.Data.GetData(typeof(ToolboxItem)) as ToolboxItem, pt);
            }
        }

        #region Standard services

        /// <summary>
        /// Looked up on each access, so it follows changes to GlobalServiceProvider. It is null
        /// when no provider supplies the service.
        /// </summary>
        private IToolboxService ToolboxService
        {
            get
            {
                return GetEditorService(typeof(IToolboxService)) as IToolboxService;
            }
        }

        private ITypeResolutionService TypeResolutionService
        {
            get
            {
                return GetEditorService(typeof(ITypeResolutionService)) as ITypeResolutionService;
            }
        }

        #endregion

        #region IContainer Members

        /// <summary>
        /// Builds a fresh snapshot of the surface's direct children on each access, so later
        /// changes to the surface do not alter it. Controls nested by SetParentsOfControls are not
        /// direct children and are not included.
        /// </summary>
        public System.ComponentModel.ComponentCollection Components
        {
            get
            {
                IComponent[] components = new IComponent[ctrlSurface.Controls.Count];
                ctrlSurface.Controls.CopyTo(components, 0);
                return (new ComponentCollection(components));
            }
        }

        /// <summary>
        /// Adds with bring-to-front and selection, and records undo.
        /// </summary>
        public void Add(System.ComponentModel.IComponent component, string name)
        {
            Add(component, name, true, true, false);
        }

        /// <summary>
        /// Adds a component under a given or generated name. Without a name, it probes the type
        /// name followed by 0, 1 and so on until Components has no match; with Button0 and Button1
        /// present, a new Button becomes Button2. The site is assigned before the type checks, so a
        /// control already on the surface returns early and a non-control throws ArgumentException,
        /// each with the new site in place. After adding, the component is optionally selected,
        /// EndInit runs for ISupportInitialize, and only EditorControls get an undo entry unless
        /// suppressed.
        /// </summary>
        public void Add(IComponent component, string name, bool bringToFront, bool setAsSelected, bool suppressUndo)
        {
            if (string.IsNullOrEmpty(name))
            {
                int i = 0;
                do
                {
                    name = string.Format("{0}{1}", component.GetType().Name, i++);
                } 
                while (Components[name] != null);
            }

            component.Site = new EditorSite(component, this, name);

            if (component is Control)
            {
                Control ctrl = component as Control;
                
                if (ctrlSurface.Controls.Contains(ctrl))
                {
                    return;
                }

                // If adding fails, the control is removed again and the exception is rethrown with
                // its original stack.
                try
                {
                    ctrlSurface.Controls.Add(ctrl);
                }
                catch (Exception)
                {
                    ctrlSurface.Controls.Remove(ctrl);
                    throw;
                }

                if (bringToFront)
                {
                    ctrl.BringToFront();
                }

                ctrl.Name = name;
            }
            else
            {
                throw new ArgumentException("Unsupported component type", "component");
            }

            if (setAsSelected)
            {
                SetSelectedComponent(component);
            }

            // EndInit runs only after the control is on the surface and any selection is done.
            ISupportInitialize si = component as ISupportInitialize;
            if (si != null)
            {
                si.EndInit();
            }

            EditorControl ec = component as EditorControl;

            if (!suppressUndo && ec != null)
            {
                this.UndoStack.Add(new UndoableAdd(ec, this));
            }
        }
 

        public void Add(System.ComponentModel.IComponent component)
        {
            Add(component, null);
        }

        /// <summary>
        /// Removes only direct surface children and ignores anything else. No undo entry is
        /// recorded and the selection is not changed here, so EditDelete clears the selection
        /// first.
        /// </summary>
        public void Remove(System.ComponentModel.IComponent component)
        {
            Control ctrl = component as Control;

            if (ctrl != null && ctrlSurface.Controls.Contains(ctrl))
            {
                ctrlSurface.Controls.Remove(ctrl);
            }
        }

        #endregion

        #region ISelectionService Members


        public event EventHandler SelectionChanging;
        public event EventHandler SelectionChanged;
    

        /// <summary>
        /// The first selected component, or null when nothing is selected.
        /// </summary>
        public object PrimarySelection
        {
            get 
            {
                return m_selectedComponents.Count > 0 ? m_selectedComponents[0] : null; 
            }
        }

        public bool GetComponentSelected(object component)
        {
            return m_selectedComponents.Contains(component as IComponent);
        }

        public void SetSelectedComponent(IComponent component, SelectionTypes selectionTypes)
        {
            SetSelectedComponents(new IComponent[] { component }, selectionTypes);
        }

        /// <summary>
        /// Replaces the whole selection. Focus is taken so arrow keys reach the editor. Entries
        /// that are not IComponent are skipped, null clears the selection, and duplicates are kept
        /// as given. After the boxes are rebuilt, a Click selection starts mouse tracking on the
        /// primary's box so the same press continues as a drag; Auto selections do not.
        /// SelectionChanging is raised before the list changes and SelectionChanged after.
        /// </summary>
        public virtual void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
        {
            Focus();
            OnSelectionChanging();

            m_selectedComponents.Clear();

            if (components != null)
            {
                foreach (object o in components)
                {
                    IComponent component = o as IComponent;
                    if (component != null) 
                    {
                        m_selectedComponents.Add(component);
                    }
                }
            }

            CreateSelectionBoxes();

            if (SelectionBoxes.Count > 0 && selectionType == SelectionTypes.Click)
            {
                SelectionBoxes[0].StartMouseTracking();
            }

            OnCommandLogicUpdateRequired();
            OnSelectionChanged();
        }

        public void SetSelectedComponent(IComponent component)
        {
            SetSelectedComponents(new IComponent[] { component });
        }

        public void SetSelectedComponents(ICollection components)
        {
            SetSelectedComponents(components, SelectionTypes.Auto);
        }

        /// <summary>
        /// Returns the live list, so callers see later selection changes; SelectedComponents does
        /// the same.
        /// </summary>
        public ICollection GetSelectedComponents()
        {
            return this.m_selectedComponents;
        }

        /// <summary>
        /// Builds a new list on each call, keeping selection order and skipping components that are
        /// not controls.
        /// </summary>
        public IList<Control> GetSelectedControls()
        {
            List<Control> controls = new List<Control>();

            foreach (IComponent component in m_selectedComponents)
            {
                Control c = component as Control;

                if (c != null)
                {
                    controls.Add(c);
                }
            }

            return controls;
        }

        public ICollection<IComponent> SelectedComponents
        {
            get { return m_selectedComponents; }
        }

        public int SelectionCount
        {
            get { return m_selectedComponents.Count; }
        }

        protected virtual void OnSelectionChanging()
        {
            if (SelectionChanging != null) 
            {
                SelectionChanging(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ITypeDescriptorFilterService Members

        /// <summary>
        /// Filters nothing and returns false for properties, attributes and events alike; only the
        /// property filter can be overridden.
        /// </summary>
        public virtual bool FilterProperties(IComponent component, IDictionary properties)
        {
            return (false);
        }
        public bool FilterAttributes(IComponent component, IDictionary attributes)
        {
            return (false);
        }

        public bool FilterEvents(IComponent component, IDictionary events)
        {
            return (false);
        }        

        #endregion

        #region IUIService Members

        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            return (MessageBox.Show(this, message, caption, buttons));
        }

        void IUIService.ShowMessage(string message, string caption)
        {
            MessageBox.Show(this, message, caption);
        }

        void IUIService.ShowMessage(string message)
        {
            MessageBox.Show(this, message);
        }

        public bool ShowComponentEditor(object component, IWin32Window parent)
        {
            return (false);
        }

        /// <summary>
        /// Returns a new empty table on each access, so nothing stored in it is kept.
        /// </summary>
        public IDictionary Styles
        {
            get 
            {
                return (new Hashtable());
            }
        }

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog(this);
        }

        public bool ShowToolWindow(Guid toolWindow)
        {
            return (false); 
        }

        public IWin32Window GetDialogOwnerWindow()
        {
            return (this); 
        }

        public bool CanShowComponentEditor(object component)
        {
            return (false);
        }

        /// <summary>
        /// Shows the caller's message rather than the exception's, and logs the exception. The
        /// string-only overload below shows the message without logging.
        /// </summary>
        public void ShowError(Exception ex, string message)
        {
            MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex);
        }

        void IUIService.ShowError(Exception ex)
        {
            MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex);
        }

        void IUIService.ShowError(string message)
        {
            MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void SetUIDirty()
        {
        }
        #endregion
        #region Commands
        /// <summary>
        /// Shared by every command below. Each bounds command pushes one collection, so a single
        /// undo reverts the whole command.
        /// </summary>
        public UndoStack UndoStack { get; private set; }

        /// <summary>
        /// Applies a command to the current selection in selection order, so controls[0] is the
        /// primary.
        /// </summary>
        private void AdjustControls(ControlAdjustmentHandler handler)
        {
            AdjustControls(handler, GetSelectedControls());
        }

        /// <summary>
        /// Snapshots bounds before the handler runs and records the resulting bounds after, pushing
        /// the pair as one undo entry.
        /// </summary>
        private void AdjustControls(ControlAdjustmentHandler handler, IList<Control> controls)
        {
            UndoableActionCollection actions = UndoableBoundsChange.CreateCollection(controls, this);
            handler(controls);
            UndoableBoundsChange.UpdateNewBounds(actions);
            UndoStack.Add(actions);
        }

        /// <summary>
        /// Sorts a copy of the selection by position before adjusting, so the primary is no longer
        /// guaranteed to be first. Spacing commands that need it look it up through
        /// PrimarySelection.
        /// </summary>
        private void AdjustControls(Comparison<Control> comparison, ControlAdjustmentHandler handler)
        {
            List<Control> selectedControls = new List<Control>(GetSelectedControls());
            selectedControls.Sort(comparison);
            AdjustControls(handler, selectedControls);
        }

        public bool IsNonempty()
        {
            return (ctrlSurface.Controls.Count > 0);
        }

        /// <summary>
        /// True when more than one control is selected; selected components that are not controls
        /// do not count.
        /// </summary>
        public bool IsGroupSelected()
        {
            return  GetSelectedControls().Count > 1;
        }

        /// <summary>
        /// Unlike IsGroupSelected, this counts every selected component, controls or not.
        /// </summary>
        public bool IsSomethingSelected()
        {
            return GetSelectedComponents().Count > 0;
        }

        public bool IsClipboardNotEmpty()
        {
            return !Clipboard.IsEmpty;
        }

        public bool SnapToGridIsEnabled()
        {
            return ctrlSurface.EditorGrid.IsSnapToEnabled;
        }

        public bool GridIsVisible()
        {
            return ctrlSurface.EditorGrid.Visible;
        }

        public void SetSnapToGrid(bool value)
        {
            ctrlSurface.EditorGrid.IsSnapToEnabled = value;
        }

        public void SetShowGrid(bool value)
        {
            ctrlSurface.EditorGrid.Visible = value;
        }

        /// <summary>
        /// Calls the handler for every selected control with controls[0], the primary, as the
        /// reference. The primary is also passed against itself, which leaves it unchanged for each
        /// alignment and sizing command here. With an empty selection the loop never reads
        /// controls[0].
        /// </summary>
        private void AdjustRelativeToPrimary(RelativeAdjustmentHandler handler)
        {
            AdjustControls(controls =>
            {
                foreach (Control control in controls)
                {
                    handler(control, controls[0]);
                }
            });
        }

        public void AlignLefts()
        {
            AdjustRelativeToPrimary((Control control, Control primary) =>
            {
                control.Left = primary.Left;
            });
        }

        public void AlignRights()
        {
            AdjustRelativeToPrimary((Control control, Control primary) =>
            {
                control.Left = primary.Right - control.Width;
            });
        }

        /// <summary>
        /// Centres each control over the primary. With the primary at Left 100 and Width 80, a
        /// 40-wide control gets Left 100 - (40 - 80) / 2 = 120, putting both centres at 140. Odd
        /// width differences lose half a pixel to integer division.
        /// </summary>
        public void AlignCenters()
        {
            AdjustRelativeToPrimary((Control control, Control primary) =>
            {
                control.Left = primary.Left - (control.Width - primary.Width) / 2;
            });
        }

        public void AlignTops()
        {
            AdjustRelativeToPrimary((Control control, Control primary) =>
            {
                control.Top = primary.Top;
            });
        }

        public void AlignBottoms()
        {
            AdjustRelativeToPrimary((Control control, Control primary) =>
            {
                control.Top = primary.Bottom - control.Height;
            });
        }

        /// <summary>
        /// Same centring done vertically: a primary at Top 50 and Height 30 puts a 10-high control
        /// at Top 60, with both middles at 65.
        /// </summary>
        public void AlignMiddles()
        {
            AdjustRelativeToPrimary((Control control, Control primary) =>
            {
                control.Top = primary.Top - (control.Height - primary.Height) / 2;
            });
        }

        public void MakeSameSizeWidth()
        {
            AdjustRelativeToPrimary((control, primary) =>
            {
                control.Width = primary.Width;
            });
        }

        public void MakeSameSizeHeight()
        {
            AdjustRelativeToPrimary((control, primary) =>
            {
                control.Height = primary.Height;
            });
        }

        public void MakeSameSizeBoth()
        {
            AdjustRelativeToPrimary((control, primary) =>
            {
                control.Size = primary.Size;
            });
        }

        /// <summary>
        /// Orders by Left and breaks ties by Top, so controls in the same column keep their
        /// vertical order.
        /// </summary>
        private static int CompareControlXValues(Control a, Control b)
        {
            int dist = a.Left.CompareTo(b.Left);

            if (dist == 0)
            {
                dist = a.Top.CompareTo(b.Top);
            }

            return dist;
        }

        /// <summary>
        /// Spreads the free space evenly. The gaps between consecutive sorted controls are summed
        /// and averaged, then every control except the first and last is placed one average gap
        /// after its predecessor. For example, A spanning 0 to 50, B at 60 with width 20 and C at
        /// 120 give gaps of 10 and 40, an average of 25. B moves to 75 and ends at 95, leaving 25
        /// before C. Integer division leaves any remainder in the last gap.
        /// </summary>
        public void MakeHorizontalSpacingEqual()
        {
            AdjustControls(CompareControlXValues, controls =>
            {
                int difference = 0;

                for (int i = 1; i < controls.Count; i++)
                {
                    difference += controls[i].Left - controls[i - 1].Right;
                }

                difference /= controls.Count - 1;

                for (int i = 1; i < controls.Count - 1; i++)
                {
                    controls[i].Left = controls[i - 1].Right + difference;
                }
            });
        }

        /// <summary>
        /// Keeps the primary fixed and moves every other control to its snapped grid position plus
        /// one grid width for each place it sits away from the primary. With an 8-pixel grid and
        /// the primary second, the first control lands 8 pixels left of its snapped position and
        /// the fourth lands 16 to the right.
        /// </summary>
        public void IncreaseHorizontalSpacing()
        {
            AdjustControls(CompareControlXValues, controls =>
            {
                int selectionIndex = controls.IndexOf(PrimarySelection as Control);

                for (int i = 0; i < controls.Count; i++)
                {
                    int difference = (i - selectionIndex) * ctrlSurface.EditorGrid.GridSize.Width;

                    if (difference != 0)
                    {
                        Point newLocation = ctrlSurface.EditorGrid.SnapTo(controls[i].Location);
                        controls[i].Left = newLocation.X + difference;
                    }
                }
            });
        }

        /// <summary>
        /// Pulls controls toward the primary one grid width at a time without crossing the
        /// primary's Left. Walking outward on each side, a control goes to its snapped position,
        /// shifted by the movement accumulated so far plus or minus one grid width and clamped at
        /// the primary's Left. Its own movement is then added to the running total so farther
        /// controls follow. For example, with an 8-pixel grid, a right-hand neighbour snapping to
        /// 144 moves to 136 when the primary's Left is below that.
        /// </summary>
        public void DecreaseHorizontalSpacing()
        {
            AdjustControls(CompareControlXValues, controls =>
            {
                int selectionIndex = controls.IndexOf(PrimarySelection as Control);

                int selectionRight = ((Control)PrimarySelection).Left;
                int difference = 0;

                for (int i = selectionIndex - 1; i >= 0; i--)
                {
                    Point newLocation = ctrlSurface.EditorGrid.SnapTo(controls[i].Location);
                    int right = newLocation.X + difference + ctrlSurface.EditorGrid.GridSize.Width;

                    right = Math.Min(selectionRight, right);
                    difference += right - controls[i].Left;
                    controls[i].Left = right;
                }

                difference = 0;

                for (int i = selectionIndex + 1; i < controls.Count; i++)
                {
                    Point newLocation = ctrlSurface.EditorGrid.SnapTo(controls[i].Location);
                    int left = newLocation.X - difference - ctrlSurface.EditorGrid.GridSize.Width;

                    left = Math.Max(selectionRight, left);
                    difference += controls[i].Left - left;
                    controls[i].Left = left;
                }
            });
        }

        /// <summary>
        /// Butts each control against the right edge of the one before it in sorted order; the
        /// first control does not move.
        /// </summary>
        public void RemoveHorizontalSpacing()
        {
            AdjustControls(CompareControlXValues, controls =>
            {
                for (int i = 1; i < controls.Count; i++)
                {
                    controls[i].Left = controls[i - 1].Right;
                }
            });
        }

        /// <summary>
        /// Orders by Top and breaks ties by Left.
        /// </summary>
        private static int CompareControlYValues(Control a, Control b)
        {
            int dist = a.Top.CompareTo(b.Top);

            if (dist == 0)
            {
                dist = a.Left.CompareTo(b.Left);
            }

            return dist;
        }

        /// <summary>
        /// Vertical counterpart of MakeHorizontalSpacingEqual: the average vertical gap is applied
        /// to every control except the first and last.
        /// </summary>
        public void VerticalSpacingMakeEqual()
        {
            AdjustControls(CompareControlYValues, picked =>
            {
                int difference = 0;

                for (int i = 1; i < picked.Count; i++)
                {
                    difference += picked[i].Top - picked[i - 1].Bottom;
                }

                difference /= picked.Count - 1;

                for (int i = 1; i < picked.Count - 1; i++)
                {
                    picked[i].Top = picked[i - 1].Bottom + difference;
                }
            });
        }

        /// <summary>
        /// Vertical counterpart of IncreaseHorizontalSpacing, stepping by the grid height.
        /// </summary>
        public void VerticalSpacingIncrease()
        {
            AdjustControls(CompareControlYValues, picked =>
            {
                int selectionIndex = picked.IndexOf(PrimarySelection as Control);

                for (int i = 0; i < picked.Count; i++)
                {
                    int difference = (i - selectionIndex) * ctrlSurface.EditorGrid.GridSize.Height;

                    if (difference != 0)
                    {
                        Point newLocation = ctrlSurface.EditorGrid.SnapTo(picked[i].Location);
                        picked[i].Top = newLocation.Y + difference;
                    }
                }
            });
        }

        /// <summary>
        /// Vertical counterpart of DecreaseHorizontalSpacing, clamping at the primary's Top.
        /// </summary>
        public void VerticalSpacingDecrease()
        {
            AdjustControls(CompareControlYValues, picked =>
            {
                int selectionIndex = picked.IndexOf(PrimarySelection as Control);

                int selectionBottom = ((Control)PrimarySelection).Top;
                int difference = 0;

                for (int i = selectionIndex - 1; i >= 0; i--)
                {
                    Point newLocation = ctrlSurface.EditorGrid.SnapTo(picked[i].Location);
                    int bottom = newLocation.Y + difference + ctrlSurface.EditorGrid.GridSize.Height;

                    bottom = Math.Min(selectionBottom, bottom);
                    difference += bottom - picked[i].Top;
                    picked[i].Top = bottom;
                }

                difference = 0;

                for (int i = selectionIndex + 1; i < picked.Count; i++)
                {
                    Point newLocation = ctrlSurface.EditorGrid.SnapTo(picked[i].Location);
                    int top = newLocation.Y - difference - ctrlSurface.EditorGrid.GridSize.Height;

                    top = Math.Max(selectionBottom, top);
                    difference += picked[i].Top - top;
                    picked[i].Top = top;
                }
            });
        }

        /// <summary>
        /// Stacks each control directly below the previous one; the topmost control stays where it
        /// is.
        /// </summary>
        public void VerticalSpacingRemove()
        {
            AdjustControls(CompareControlYValues, picked =>
            {
                for (int i = 1; i < picked.Count; i++)
                {
                    picked[i].Top = picked[i - 1].Bottom;
                }
            });
        }

        /// <summary>
        /// Receives the controls to adjust, already in the order the command needs.
        /// </summary>
        private delegate void ControlAdjustmentHandler(IList<Control> controls);
        private delegate void RelativeAdjustmentHandler(Control control, Control primary);
        private delegate void CenterAdjustmentHandler(Control control);

        /// <summary>
        /// Applies a per-control centring to the whole selection as one undo entry.
        /// </summary>
        private void CenterControls(CenterAdjustmentHandler handler)
        {
            AdjustControls(controls =>
            {
                foreach (Control c in controls)
                    handler(c);
            });
        }

        /// <summary>
        /// Centres on the surface width: a 200-wide control on an 800-wide surface gets Left 300.
        /// </summary>
        public void CenterInFormHorizontally()
        {
            CenterControls(control =>
            {
                control.Left = (ctrlSurface.Width - control.Width) / 2;
            });
        }

        /// <summary>
        /// Centres on the surface height in the same way.
        /// </summary>
        public void CenterInFormVertically()
        {
            CenterControls(control =>
            {
                control.Top = (ctrlSurface.Height - control.Height) / 2;
            });
        }

        /// <summary>
        /// Changes the z-order of the selection and records one undo entry. Walking the selection
        /// backwards moves the primary last, so it ends frontmost when bringing to front and
        /// rearmost when sending to back. Each action is created before its move, and nothing is
        /// recorded with an empty selection.
        /// </summary>
        protected void SetZOrder(bool front)
        {
            IList<Control> selectedControls = GetSelectedControls();

            UndoableActionCollection actions = new UndoableActionCollection();

            for (int i = selectedControls.Count-1 ; i >= 0 ; i--)
            {
                if (front)
                {
                    actions.Add(new UndoableBringToFront(selectedControls[i] as EditorControl, this));
                    selectedControls[i].BringToFront();
                }
                else
                {
                    actions.Add(new UndoableSendToBack(selectedControls[i] as EditorControl, this));
                    selectedControls[i].SendToBack();
                }
            }

            if (actions.Count > 0)
            {
                UndoStack.Add(actions);
            }
        }

        public void OrderBringToFront()
        {
            SetZOrder(true);
        }

        public void OrderSendToBack()
        {
            SetZOrder(false);
        }

        #endregion
        #region Editable implementation
        /// <summary>
        /// Selects every surface control in reverse child-index order, so the rearmost control
        /// becomes primary. The Auto selection type starts no mouse tracking.
        /// </summary>
        public void EditSelectAll()
        {
            List<Control> list = new List<Control>();
            foreach (Control c in ctrlSurface.Controls)
            {
                list.Add(c);
            }

            // Reverse order
            list.Reverse();

            SetSelectedComponents(list);
            OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Cut is a copy followed by a delete; the base delete records no undo entry for the
        /// removal.
        /// </summary>
        public void EditCut()
        {
            EditCopy();
            EditDelete();
        }

        /// <summary>
        /// Hands the live selection list to the clipboard.
        /// </summary>
        public void EditCopy()
        {
            Clipboard.SetData(SelectedComponents);
            OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Pastes the clipboard's components offset 8 pixels right and down, adds each under a
        /// generated name, and finally selects all that were added. A component whose Add throws is
        /// skipped and left out of the selection. Each successful Add records its own undo entry
        /// when the component is an EditorControl, so a multi-item paste undoes one item at a time.
        /// </summary>
        public virtual void EditPaste()
        {
            IEnumerable<IComponent> components = Clipboard.GetData();

            if (components == null)
            {
                return;
            }

            List<IComponent> added = new List<IComponent>();

            foreach (IComponent component in components)
            {
                Control c = component as Control;

                if (c != null)
                {
                    c.Left += 8;
                    c.Top += 8;
                }

                try
                {
                    Add(component);
                    added.Add(component);
                }
                catch (Exception) { }
            }

            SetSelectedComponents(added);
            OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Collects the selected controls, clears the selection so their boxes are removed first,
        /// then removes each control from the surface. Every Control is a Component, so the cast
        /// keeps all selected controls.
        /// </summary>
        public virtual void EditDelete()
        {
            List<IComponent> components = new List<IComponent>();

            foreach (Control c in GetSelectedControls())
            {
                Component component = c as Component;

                if (component != null)
                {
                    components.Add(component);
                }
            }

            SetSelectedComponents(null);

            foreach (IComponent component in components)
            {
                Remove(component);
            }

            OnCommandLogicUpdateRequired();
        }

        #endregion
    }
}
