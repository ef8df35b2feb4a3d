/*
 * Undo and redo actions for editor controls, each built on UndoableActionBase and reaching its
 * control through GetTarget(). Each action records the state it needs when constructed and
 * restores it in PerformUndo or PerformRedo. ToString describes one action and ToGeneralString a
 * group of count actions. Bounds changes take two steps in a fixed order: CreateCollection records
 * every control's current bounds before a move or resize, and UpdateNewBounds records the
 * resulting bounds afterwards. The send-to-back action inherits the bring-to-front action's saved
 * z-order, so both undo the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design.Undo
{
	/// <summary>
	/// Tracks bounds changes.
	/// </summary>
	public class UndoableBoundsChange : UndoableActionBase
	{
		/// <summary>
		/// Gets or sets the control's bounds.
		/// </summary>
		public Rectangle OldBounds { get; set; }

		/// <summary>
		/// Gets or sets the control's bounds.
		/// </summary>
		public Rectangle NewBounds { get; set; }

		public UndoableBoundsChange(EditorControl component, IEditor editor, Rectangle oldBounds, Rectangle newBounds) : base(component, editor)
		{
			OldBounds = oldBounds;
			NewBounds = newBounds;
		}

		/// <summary>
		/// Old and new bounds both start as the current bounds, so until UpdateNewBounds runs, redo
		/// puts back the starting bounds.
		/// </summary>
		public UndoableBoundsChange(EditorControl component, IEditor editor) : this(component, editor, component.Bounds, component.Bounds)
		{

		}

		protected override void PerformUndo()
		{
			GetTarget().Bounds = OldBounds;
		}

		protected override void PerformRedo()
		{
			GetTarget().Bounds = NewBounds;
		}

		public override string ToString()
		{
			return "Move/size " + TargetDisplayName;
		}

		public override string ToGeneralString(int count)
		{
			return string.Format("Move/size {0} controls", count);
		}

		/// <summary>
		/// Updates the new bounds to the control's current bounds.
		/// </summary>
		public void UpdateNewBounds()
		{
			// If resolving the target throws KeyNotFoundException, NewBounds keeps its previous
			// value, which equals OldBounds when the action came from the short constructor.
			try
			{
				NewBounds = GetTarget().Bounds;
			}
			catch (KeyNotFoundException)
			{
			}
		}

		/// <summary>
		/// Creates an undoable action collection containing undoable bounds changes for each specified control.
		/// </summary>
		public static UndoableActionCollection CreateCollection(IEnumerable<Control> controls, IEditor editor)
		{
			if (editor == null)
			{
				throw new ArgumentNullException("editor");
			}

			UndoableActionCollection undoActions = new UndoableActionCollection();

			if (controls != null)
			{
				foreach (Control control in controls)
				{
					// Controls that are not EditorControl are skipped, so the collection can hold
					// fewer entries than the input; a null sequence gives an empty collection.
					EditorControl editorControl = control as EditorControl;
					if (editorControl != null)
					{
						undoActions.Add(new UndoableBoundsChange(editorControl, editor));
					}
				}
			}

			return undoActions;
		}

		/// <summary>
		/// Updates the new bounds of the UndoableBoundsChanges in the collection to the controls' current bounds.
		/// </summary>
		public static void UpdateNewBounds(UndoableActionCollection undoActions)
		{
			if (undoActions != null)
			{
				// Entries of other action types give null from the cast, and the null-conditional
				// call skips them.
				foreach (IUndoableAction undoAction in undoActions)
				{
					(undoAction as UndoableBoundsChange)?.UpdateNewBounds();
				}
			}
		}
	}

	/// <summary>
	/// Tracks a bring-to-front operation.
	/// </summary>
	public class UndoableBringToFront : UndoableActionBase
	{
		private int m_zIndex;

		public UndoableBringToFront(EditorControl component, IEditor editor) : base(component, editor)
		{
			// Saves the child index before the control is moved. Parent must not be null here.
			// Example: index 3 is saved, BringToFront moves the control to index 0, and undo puts
			// it back at 3.
			m_zIndex = component.Parent.Controls.GetChildIndex(component);
		}

		protected override void PerformUndo()
		{
			EditorControl editorControl = GetTarget();
			// Undo does not depend on which direction redo moved the control, which lets the
			// send-to-back subclass reuse it.
			editorControl.Parent.Controls.SetChildIndex(editorControl, m_zIndex);
		}

		protected override void PerformRedo()
		{
			GetTarget().BringToFront();
		}

		public override string ToString()
		{
			return string.Format("Bring {0} to front", TargetDisplayName);
		}

		public override string ToGeneralString(int count)
		{
			return string.Format("Bring {0} controls to front", count);
		}
	}

	/// <summary>
	/// Base class for undoable deletes.
	/// </summary>
	public abstract class UndoableDeleteBase : UndoableActionBase
	{
		protected UndoableDeleteBase(EditorControl component, IEditor editor) : base(component, editor)
		{

		}

		public override string ToString()
		{
			return "Delete " + TargetDisplayName;
		}

		public override string ToGeneralString(int count)
		{
			return string.Format("Delete {0} controls", count);
		}

		/// <summary>
		/// Redo removes the control from the editor and then clears the selection, so no removed
		/// control stays selected. Undo is left to each subclass.
		/// </summary>
		protected override void PerformRedo()
		{
			Editor.Remove(GetTarget());
			Editor.SetSelectedComponents(null);
		}
	}

	/// <summary>
	/// Tracks a property change.
	/// </summary>
	public class UndoablePropertyChange : UndoableActionBase
	{
		private PropertyDescriptor m_property;
		private object m_oldValue, m_newValue;

		public UndoablePropertyChange(EditorControl component, IEditor editor, PropertyDescriptor property, object oldValue, object newValue) : base(component, editor)
		{
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			m_property = property;
			m_oldValue = oldValue;
			m_newValue = newValue;
		}

		protected override void PerformUndo()
		{
			m_property.SetValue(GetTarget(), m_oldValue);
		}

		protected override void PerformRedo()
		{
			m_property.SetValue(GetTarget(), m_newValue);
		}

		public override string ToString()
		{
			return string.Format("Change {0} on {1}", GetPropertyDisplayName(), TargetDisplayName);
		}

		public override string ToGeneralString(int count)
		{
			// The group text uses this action's own target name, so it reads as if every counted
			// change applied to that one control.
			return string.Format("Change {0} properties on {1}", count, TargetDisplayName);
		}

		/// <summary>
		/// Uses the text of the first DisplayNameAttribute found. If the property has none, it uses
		/// the property's code name.
		/// </summary>
		protected string GetPropertyDisplayName()
		{
			string ret = m_property.Name;
			foreach (Attribute attribute in m_property.Attributes)
			{
				if (attribute is DisplayNameAttribute displayName)
				{
					ret = displayName.DisplayName;
					break;
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// Tracks a send-to-back operation.
	/// </summary>
	public class UndoableSendToBack : UndoableBringToFront
	{
		/// <summary>
		/// Uses the base constructor's saved index, so undo is the same as for bring-to-front. Only
		/// redo and the descriptions differ.
		/// </summary>
		public UndoableSendToBack(EditorControl component, IEditor editor) : base(component, editor)
		{

		}

		protected override void PerformRedo()
		{
			GetTarget().SendToBack();
		}

		public override string ToString()
		{
			return string.Format("Send {0} to back", TargetDisplayName);
		}

		public override string ToGeneralString(int count)
		{
			return string.Format("Send {0} controls to back", count);
		}
	}
}
