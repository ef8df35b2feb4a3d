using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A control that shows a docked dock area pane.
	/// </summary>
	internal interface IDockAreaContainer
	{
		/// <summary>
		/// Sizes the control to show the pane at the new size.
		/// </summary>
		void UpdateSize(Size newSize);

		/// <summary>
		/// The dock area pane that the control shows.
		/// </summary>
		DockAreaPane DockAreaPane { get; }

		/// <summary>
		/// The control itself.
		/// </summary>
		Control Host { get; }

		/// <summary>
		/// The dock manager that owns the pane.
		/// </summary>
		UltraDockManager Manager { get; }
	}
}
