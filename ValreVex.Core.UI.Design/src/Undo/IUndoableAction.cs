using System;

namespace ValreVex.Core.UI.Design.Undo
{
	/// <summary>
	/// Defines members for undoable actions.
	/// </summary>
	public interface IUndoableAction
	{
		/// <summary>
		/// Gets the component ID of the target of the action.
		/// </summary>
		Guid TargetId { get; }

		/// <summary>
		/// Performs the undo operation.
		/// </summary>
		void Undo();

		/// <summary>
		/// Performs the redo operation.
		/// </summary>
		void Redo();

		/// <summary>
		/// Displays a general string of the operation performed.
		/// </summary>
		string ToGeneralString(int count);
	}
}
