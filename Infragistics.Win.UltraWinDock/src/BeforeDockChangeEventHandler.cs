namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specified the method that can handle the BeforeDockChange event.
	/// </summary>
    public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);
}
