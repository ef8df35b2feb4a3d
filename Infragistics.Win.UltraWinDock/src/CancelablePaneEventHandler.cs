using Infragistics.Win; 

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A type-safe delegate for events associated with the <see cref="UltraDockManager"/> that raise <see cref="CancelablePaneEventArgs"/> events.
	/// </summary>
	public delegate void CancelablePaneEventHandler(object sender, CancelablePaneEventArgs e);
}
