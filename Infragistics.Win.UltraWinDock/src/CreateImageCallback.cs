using System.Drawing; 

namespace Infragistics.Win.UltraWinDock
{
	#region CreateImageCallback

	/// <summary>
	/// Represents a method that creates the image for a portion of a docking indicator.
	/// </summary>
	internal delegate Bitmap CreateImageCallback(DockingIndicatorPortion portion, bool isActive);

	#endregion // CreateImageCallback
}
