/*
 * Base for undoable editor actions. The constructor records the target's ControlId, its display
 * name and the editor. Each undo or redo then looks the target up again by id, so it acts on
 * whichever control currently holds that id, not on a stored reference. Subclasses supply
 * PerformUndo and PerformRedo, and any exception from them is rethrown as UndoRedoException.
 */
using System;
using System.ComponentModel;

namespace ValreVex.Core.UI.Design.Undo
{
    public abstract class UndoableActionBase : IUndoableAction
    {
        #region Protected Properties
        protected abstract void PerformUndo();
        protected abstract void PerformRedo();
        public abstract string ToGeneralString(int count);
        #endregion

        #region Public Properties
        public Guid TargetId { get; private set; }
        protected IEditor Editor { get; private set; }
        protected String TargetDisplayName { get; private set; }
        #endregion

        public void Undo()
        {
            try
            {
                this.PerformUndo();
            }
            catch (Exception e)
            {
                throw new UndoRedoException("Undo operation failed.", e);
            }
        }

        public void Redo()
        {
            try
            {
                this.PerformRedo();
            }
            catch (Exception e)
            {
                throw new UndoRedoException("Redo operation failed.", e);
            }
        }

        /// <summary>
        /// Scans the editor's components in order and returns the first whose ControlId equals
        /// TargetId; when none matches it throws KeyNotFoundException, which Undo or Redo then
        /// wraps.
        /// </summary>
        protected EditorControl GetTarget()
        {
            foreach (IComponent c in Editor.Components)
            {
                EditorControl control = c as EditorControl;
                if (control.ControlId.Equals(TargetId))
                {
                    return control;
                }
            }

            throw new System.Collections.Generic.KeyNotFoundException();
        }

        /// <summary>
        /// Takes the ToolboxName of the first ToolboxNameAttribute, inherited ones included;
        /// without that attribute it falls back to the class's short name.
        /// </summary>
        protected static String GetTargetDisplayName(EditorControl component)
        {
            var controlType = component.GetType();

            var displayName = controlType.Name;
            var attributes = controlType.GetCustomAttributes(typeof(ToolboxNameAttribute), true);
            if (attributes.Length > 0)
            {
                displayName = ((ToolboxNameAttribute) attributes[0]).ToolboxName;
            }

            return displayName;
        }

        /// <summary>
        /// Both arguments are required. TargetId is captured once here, so if the control's
        /// ControlId changes afterwards, GetTarget will no longer find it.
        /// </summary>
        protected UndoableActionBase(EditorControl component, IEditor editor)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (editor == null) throw new ArgumentNullException("editor");

            TargetDisplayName = UndoableActionBase.GetTargetDisplayName(component);
            TargetId = component.ControlId;
            Editor = editor;
        }
    }
}
