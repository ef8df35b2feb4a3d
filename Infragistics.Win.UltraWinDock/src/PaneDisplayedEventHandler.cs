namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// raised after a pane is displayed.
	/// </summary>
	public delegate void PaneDisplayedEventHandler(object sender, PaneDisplayedEventArgs e);
}
