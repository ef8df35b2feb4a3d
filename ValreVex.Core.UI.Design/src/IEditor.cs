using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
	/// <summary>
	/// Defines members for DesignSurface.
	/// </summary>
	public interface IEditor : IContainer
	{
		/// <summary>
		/// Gets the primary (focused) selection.
		/// </summary>
		object PrimarySelection
		{
			// Besides these members, IContainer supplies Add and Remove; undoable deletes remove
			// their target through Remove.
			get;
		}

		/// <summary>
		/// Undo history for this editor; it keeps at most UndoStack.MaxItems entries.
		/// </summary>
		Undo.UndoStack UndoStack
		{
			get;
		}

		/// <summary>
		/// Gets the selected components.
		/// </summary>
		ICollection<IComponent> SelectedComponents
		{
			// Set through SetSelectedComponents, which takes a non-generic collection; undoable
			// deletes pass null to clear the selection.
			get;
		}

		/// <summary>
		/// Gets the editor's grid settings.
		/// </summary>
		EditorGridSettings EditorGridSettings
		{
			get;
		}

		/// <summary>
		/// Adds the component to the editor, optionally setting it as the primary selection.
		/// </summary>
		void Add(IComponent component, string name, bool bringToFront, bool setAsSelected, bool suppressUndo);

		/// <summary>
		/// Sets the selected components.
		/// </summary>
		void SetSelectedComponents(System.Collections.ICollection components);

		/// <summary>
		/// Sets the primary selection.
		/// </summary>
		void SetSelectedComponent(IComponent component);

		/// <summary>
		/// Gets the control at the specified point.
		/// </summary>
		Control ScreenPointToControl(Point screenPoint);

		/// <summary>
		/// Gets the quick-access editor service (SelectionService, ComponentChangeService, etc.).
		/// </summary>
		object GetEditorService(Type serviceType);

		/// <summary>
		/// Reshapes the current selection by bumping the left, top, width and/or height.
		/// </summary>
		void ReshapeSelection(int deltaX, int deltaY, int deltaW, int deltaH);

		/// <summary>
		/// Rearranges the selection based on the specified primary selection.
		/// </summary>
		void RearrangeSelection(Control primary);

		/// <summary>
		/// Processes the specified screen click - adding to selection if SHIFT key is down.
		/// </summary>
		void ProcessScreenClick(Point screenPoint);
	}
}
