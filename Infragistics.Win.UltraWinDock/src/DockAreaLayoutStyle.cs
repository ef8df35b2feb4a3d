namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specifies the layout style of a dock area.
	/// </summary>
    public enum DockAreaLayoutStyle
	{
        /// <summary>
        /// The standard layout.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// The dock area fills the remaining area of the container.
        /// </summary>
        FillContainer = 1,

        /// <summary>
        /// The dock manager leaves the dock styles of the dock areas as they are.
        /// </summary>
        None = 2
	}
}
