using Infragistics.Win; 

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A type-safe delegate for events associated with <see cref="UltraDockManager"/> that raise <see cref="CancelablePanesEventArgs"/> events.
	/// </summary>
	public delegate void CancelablePanesEventHandler(object sender, CancelablePanesEventArgs e);
}
