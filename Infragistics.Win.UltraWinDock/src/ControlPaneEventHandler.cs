namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents the method that will handle events of the <see cref="UltraDockManager"/> class 
	/// that pass a <see cref="ControlPaneEventArgs"/>.
	/// </summary>
    /// <seealso cref="ControlPaneEventArgs"/>
    public delegate void ControlPaneEventHandler(object sender, ControlPaneEventArgs e);
}
