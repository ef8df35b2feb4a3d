using Infragistics.Win; 

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A type-safe delegate for <see cref="UltraDockManager.BeforePaneButtonDropdown"/> events.
	/// </summary>
	/// <remarks>
	/// <p class="body">This <see cref="CancelablePaneButtonEventHandler"/> is associated with the <see cref="UltraDockManager.BeforePaneButtonDropdown"/> event of the <see cref="UltraDockManager"/> class. Information about the event is supplied to your event-handling method in a <see cref="CancelablePaneButtonEventArgs"/> object.</p>
	/// </remarks>
    /// <seealso cref="UltraDockManager.BeforePaneButtonDropdown"/>
	public delegate void CancelablePaneButtonEventHandler(object sender, CancelablePaneButtonEventArgs e);
}
