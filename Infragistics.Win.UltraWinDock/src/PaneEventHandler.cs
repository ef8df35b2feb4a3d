namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// that pass a PaneEventArgs.
	/// </summary>
	public delegate void PaneEventHandler(object sender, PaneEventArgs e);
}
