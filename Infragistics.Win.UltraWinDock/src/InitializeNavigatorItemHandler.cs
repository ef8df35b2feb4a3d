namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class
	/// raised when a navigator item is initialized.
	/// </summary>
	public delegate void InitializeNavigatorItemHandler(object sender, InitializeNavigatorItemEventArgs e);
}
