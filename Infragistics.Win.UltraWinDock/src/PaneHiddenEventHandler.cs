namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// raised after a pane is hidden.
	/// </summary>
	public delegate void PaneHiddenEventHandler(object sender, PaneHiddenEventArgs e);
}
