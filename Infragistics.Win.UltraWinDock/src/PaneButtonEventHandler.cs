namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// that pass a PaneButtonEventArgs.
	/// </summary>
	public delegate void PaneButtonEventHandler(object sender, PaneButtonEventArgs e);
}
