namespace ValreVex.AutoPilot.Jet {

	using System;

	/// <summary>
	/// Redirects to the next item only if this is the only <see cref="FlowchartGoto"/> pointing to it.  If there is more than one <see cref="FlowchartJunction"/> pointing to a single object, expect erratic behavior.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.Junction)]
	public class FlowchartJunction : FlowchartGoto {

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartJunction"/> class.
		/// </summary>
		public FlowchartJunction() { }

		#region Public Methods

		/// <summary>
		/// Returns true as long as a 'goto' is defined.
		/// </summary>
		/// <returns>Returns true as long as a 'goto' is defined.</returns>
		public override bool Validate(out string message) {

			// Unlike its base class, a junction fails validation when it has no target; settings
			// are never checked.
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
		/// Indicates the type of block this is and the value it is pointing to.
		/// </summary>
		/// <returns>Returns "Junction.</returns>
		public override string ToString() {
			// Produces, e.g., "[Junction] Goto " followed by the target id.
			return "[Junction] " + base.ToString();
		}

		#endregion Public Methods

	}

}
