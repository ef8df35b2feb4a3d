namespace ValreVex.AutoPilot.Jet {

	/// <summary>
	/// A generic comment box.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.Comment)]
	public class FlowchartComment : FlowchartObjectBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartComment"/> class.
		/// </summary>
		public FlowchartComment() { }

		#region Public Methods

		/// <summary>
		/// Always returns true.
		/// </summary>
		/// <returns>Always returns true.</returns>
		public override bool Validate(out string message) {
			// Comments take no part in the flow, so they need no settings and no connections.
			message = "";
			return true;
		}

		/// <summary>
		/// Indicates the type of block this is.
		/// </summary>
		/// <returns>Returns "Comment".</returns>
		public override string ToString() {
			return "Comment";
		}

		#endregion Public Methods

	}

}
