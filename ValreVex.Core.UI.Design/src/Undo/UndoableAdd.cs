/*
 * Undo entry for adding a control. Undo removes the control that has the recorded id and clears
 * the selection; redo creates a new instance of the same type, which needs a public parameterless
 * constructor, then adds it and restores the old id and location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ValreVex.Core.UI.Design.Undo
{
    public class UndoableAdd : UndoableActionBase
    {
        #region Protected Properties
        #endregion

        #region Protected Members
        private Type m_controlType;
        private Point m_location;
        #endregion

        #region Public Members
        #endregion

        #region CTOR
        public UndoableAdd(EditorControl component, IEditor editor)
            : base(component, editor)
        {
            m_controlType = component.GetType();
            m_location = component.Location;
        }
        #endregion

        #region Public Overrides
        protected override void PerformUndo()
        {
            var target = GetTarget();
            // Location is read again before removal, so redo puts the control back where it last
            // was, not where it was first added.
            m_location = target.Location;
            Editor.Remove(target);
            Editor.SetSelectedComponents(null);
        }

        protected override void PerformRedo()
        {
            var control = Activator.CreateInstance(m_controlType) as EditorControl;
            Editor.Add(control, null, true, true, true);
            control.ControlId = TargetId;
            control.Location = m_location;
        }

        public override string ToString()
        {
            return "Add " + TargetDisplayName;
        }

        public override string ToGeneralString(int count)
        {
            return String.Format("Add {0} controls", count);
        }
        #endregion
    }
}
