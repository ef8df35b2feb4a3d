namespace ValreVex.AutoPilot.Jet {

	/// <summary>
	/// Specifies the ending action of this <see cref="ActiveFlowchart"/>.  Only one <see cref="FlowchartEnd"/> object may exist per <see cref="ActiveFlowchart"/>.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.End)]
	public class FlowchartEnd : FlowchartObjectBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartEnd"/> class.
		/// </summary>
		public FlowchartEnd() { }

		#region Public Methods

		/// <summary>
		/// Always returns true.
		/// </summary>
		/// <returns>Always returns true.</returns>
		public override bool Validate(out string message) {
			message = "";
			return true;
		}

		/// <summary>
		/// Indicates the type of block this is.
		/// </summary>
		/// <returns>Returns "End".</returns>
		public override string ToString() {
			return "End";
		}

		#endregion Public Methods

	}

}
