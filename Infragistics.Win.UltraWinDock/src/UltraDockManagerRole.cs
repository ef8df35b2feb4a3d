using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The application-styling role of an <see cref="UltraDockManager"/>.
	/// </summary>
	internal class UltraDockManagerRole : ComponentRole
	{
		internal UltraDockManagerRole(UltraDockManager manager) : base(manager, "UltraDockManager")
		{
		}
	}
}
