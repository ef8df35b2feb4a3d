using System.Collections.Generic;
using System.ComponentModel;

namespace ValreVex.Core.UI.Design
{
	/// <summary>
	/// Defines members for clipboards (cut, copy, paste).
	/// </summary>
	public interface IEditorClipboard
	{
		/// <summary>
		/// Gets the clipboard ID.
		/// </summary>
		string ClipboardID
		{
			get;
		}

		/// <summary>
		/// Gets the supported format identifiers.
		/// </summary>
		IList<string> SupportedFormatIDs
		{
			get;
		}

		/// <summary>
		/// Gets whether the clipboard is empty.
		/// </summary>
		bool IsEmpty
		{
			get;
		}

		/// <summary>
		/// GetData yields a sequence, so a caller that needs a count must enumerate it. SetData
		/// takes a collection.
		/// </summary>
		IEnumerable<IComponent> GetData();

		void SetData(ICollection<IComponent> components);
	}
}
