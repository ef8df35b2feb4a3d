/*
 * Treats several undoable actions as one step. Undo runs them from last to first, so the most
 * recent action is reversed first, and Redo runs from first to last. An action that fails with
 * UndoRedoException is skipped and the rest still run.
 */
using System;
using System.Collections.ObjectModel;

namespace ValreVex.Core.UI.Design.Undo
{
    public class UndoableActionCollection : Collection<IUndoableAction>
    {
        #region Public Members
        public void Undo()
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                try
                {
                    var action = this[i];
                    action.Undo();
                }
                catch (UndoRedoException)
                {
                }
            }
        }

        /// <summary>
        /// Runs from first to last, and skips failures the same way Undo does.
        /// </summary>
        public void Redo()
        {
            for (int i = 0; i < this.Count; i++)
            {
                try
                {
                    var action = this[i];
                    action.Redo();
                }
                catch (UndoRedoException)
                {
                }
            }
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Returns the first action that both targets the id and is of type T; an action with the
        /// id but another type is passed over, and null means no match.
        /// </summary>
        public T FindItem<T>(Guid id) where T : class, IUndoableAction
        {
            T item = default(T);
            foreach (IUndoableAction a in this)
            {
                if (a.TargetId == id)
                {
                    item = a as T;
                    if (item != null) break;
                }
            }
            return item;
        }
        #endregion

        #region String representation
        /// <summary>
        /// A single action shows its own text; several use the first action's summary with the
        /// count, e.g. three adds give "Add 3 controls"; an empty collection gives "".
        /// </summary>
        public override String ToString()
        {
            var s = "";
            if (Count == 1)
            {
                s = this[0].ToString();
            }
            else if (Count > 1)
            {
                s = this[0].ToGeneralString(Count);
            }

            return s;
        }
        #endregion
    }
}
