using Infragistics.Win; 

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The method that will handle the <see cref="UltraDockManager.BeforeControlPaneAdded"/> event of an <see cref="UltraDockManager"/>.
	/// </summary>
    /// <seealso cref="UltraDockManager.BeforeControlPaneAdded"/>
    /// <seealso cref="CancelableControlPaneEventArgs"/>
    public delegate void CancelableControlPaneEventHandler(object sender, CancelableControlPaneEventArgs e);
}
