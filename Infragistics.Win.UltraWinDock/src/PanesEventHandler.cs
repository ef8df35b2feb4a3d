namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// that pass a PanesEventArgs.
	/// </summary>
	public delegate void PanesEventHandler(object sender, PanesEventArgs e);
}
