namespace ValreVex.AutoPilot.Jet {

	using System;

	/// <summary>
	/// Specifies the beginning of processing.  Only one <see cref="FlowchartStart"/> object may exist per <see cref="ActiveFlowchart"/>.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.Start)]
	public class FlowchartStart : FlowchartObjectBase, ISupportsPrimaryGoto {

		#region Public Properties

		/// <summary>
		/// The object to point to when this flowchart starts executing.
		/// </summary>
		public Guid PrimaryGoto { get; set; }

		#endregion Public Properties

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartStart"/> class.
		/// </summary>
		public FlowchartStart() { }

		#region Public Methods

		/// <summary>
		/// Returns true as long as a 'goto' is defined.
		/// </summary>
		/// <returns>Returns true as long as a 'goto' is defined.</returns>
		public override bool Validate(out string message) {

			// Only the connection is checked; settings are never validated for the start object.
			var valid = false;

			if (PrimaryGoto == Guid.Empty) {

				message = "Flowchart is missing a connection for one or more items.";

			} else {

				message = "";
				valid = true;

			}

			return valid;

		}

		/// <summary>
		/// Indicates the type of block this is.
		/// </summary>
		/// <returns>Returns "Start"</returns>
		public override string ToString() {
			return "Start";
		}

		#endregion Public Methods

	}

}
