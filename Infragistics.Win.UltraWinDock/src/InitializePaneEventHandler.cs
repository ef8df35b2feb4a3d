namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// raised when a pane is initialized.
	/// </summary>
	public delegate void InitializePaneEventHandler(object sender, InitializePaneEventArgs e);
}
