namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// The designer of a control that the dock manager docks, as the dock manager sees it at design time.
	/// </summary>
	public interface IDockableControlDesignerBase
	{
		/// <summary>
		/// Tells the designer that the control is about to be dragged.
		/// </summary>
		void StartDrag();

		/// <summary>
		/// True when the control comes from a base form.
		/// </summary>
		bool IsInheritedControl { get; }
	}
}
