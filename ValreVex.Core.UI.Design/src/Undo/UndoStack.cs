using System;
using System.Collections.Generic;

namespace ValreVex.Core.UI.Design.Undo
{
	/// <summary>
	/// Tracks undoable actions.
	/// </summary>
	public sealed class UndoStack
	{
		public const int MaxItems = 100;

		/// <summary>
		/// One entry per user step; each collection is undone and redone as a unit.
		/// </summary>
		List<UndoableActionCollection> m_actions;

		/// <summary>
		/// Occurs when an action has been added.
		/// </summary>
		public event EventHandler<UndoActionAddedEventArgs> ActionAdded;

		/// <summary>
		/// Occurs when an action has been undone.
		/// </summary>
		public event EventHandler ActionUndone;

		/// <summary>
		/// Occurs when an action has been redone.
		/// </summary>
		public event EventHandler ActionRedone;

		/// <summary>
		/// Occurs when the stack has been cleared.
		/// </summary>
		public event EventHandler StackCleared;

		/// <summary>
		/// Gets whether there is an undo operation available.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return m_actions.Count > 0 && Index >= 0;
			}
		}

		/// <summary>
		/// Gets whether there is a redo operation available.
		/// </summary>
		public bool CanRedo
		{
			get
			{
				// Redo is possible while an undone entry lies past Index.
				return m_actions.Count > 0 && Index < (m_actions.Count - 1);
			}
		}

		/// <summary>
		/// Gets or sets the current index.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public UndoStack()
		{
			// Index names the last applied entry; -1 means nothing has been applied.
			Index = -1;
			m_actions = new List<UndoableActionCollection>();
		}

		/// <summary>
		/// Clears the undo stack.
		/// </summary>
		public void Clear()
		{
			// Both undo and redo history are dropped, and listeners get StackCleared.
			Index = -1;
			m_actions.Clear();
			OnStackCleared();
		}

		/// <summary>
		/// Adds an undoable action set.
		/// </summary>
		public void Add(UndoableActionCollection actions)
		{
			if (actions == null)
			{
				throw new ArgumentNullException("actions");
			}

			// Adding after undos discards the redo tail. Example: with 5 entries at Index 2, Index
			// becomes 3, entries 3 and 4 are removed, and the new one lands at 3.
			if (Index++ < m_actions.Count)
			{
				m_actions.RemoveRange(Index, m_actions.Count - Index);
			}

			m_actions.Add(actions);

			// Past MaxItems the oldest entries are dropped and Index shifts down, so it still
			// names the newest entry.
			while (m_actions.Count > MaxItems)
			{
				m_actions.RemoveAt(0);
				Index--;
			}

			OnActionAdded(actions);
		}

		/// <summary>
		/// Adds an undoable action.
		/// </summary>
		public void Add(IUndoableAction action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			UndoableActionCollection undoableActions = new UndoableActionCollection();
			undoableActions.Add(action);
			Add(undoableActions);
		}

		/// <summary>
		/// Undoes the last action.
		/// </summary>
		public void Undo()
		{
			if (CanUndo)
			{
				// Undo applies the entry at Index and then steps back, while Redo steps forward
				// first. Together they keep Index on the last applied entry.
				m_actions[Index--].Undo();
			}

			// Raised even when nothing was undone, as is ActionRedone in Redo.
			OnActionUndone();
		}

		/// <summary>
		/// Redoes the last undone operation.
		/// </summary>
		public void Redo()
		{
			if (CanRedo)
			{
				m_actions[++Index].Redo();
			}

			OnActionRedone();
		}

		private void OnActionAdded(UndoableActionCollection actions)
		{
			if (ActionAdded != null)
			{
				ActionAdded(this, new UndoActionAddedEventArgs(actions));
			}
		}

		private void OnActionUndone()
		{
			if (ActionUndone != null)
			{
				ActionUndone(this, EventArgs.Empty);
			}
		}

		private void OnActionRedone()
		{
			if (ActionRedone != null)
			{
				ActionRedone(this, EventArgs.Empty);
			}
		}

		private void OnStackCleared()
		{
			if (StackCleared != null)
			{
				StackCleared(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Provides data for when an undoable action is added to the stack.
	/// </summary>
	public class UndoActionAddedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the added actions.
		/// </summary>
		public UndoableActionCollection Actions { get; private set; }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public UndoActionAddedEventArgs(UndoableActionCollection actions)
		{
			Actions = actions;
		}
	}
}
