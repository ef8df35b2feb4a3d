namespace ValreVex.AutoPilot.Jet {

	using System;

	/// <summary>
	/// Redirects to one of two flowchart objects based upon whether or not the current criteria are met.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.Conditional)]
	public class FlowchartConditional : FlowchartObjectBase, ISupportsAlternateGoto {

		#region Public Properties

		/// <summary>
		/// The flowchart goto object to follow when the criteria are met.
		/// </summary>
		public Guid PrimaryGoto { get; set; }

		/// <summary>
		/// The flowchart goto object to follow when the criteria are not met.
		/// </summary>
		public Guid AlternateGoto { get; set; }

		#endregion Public Properties

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartConditional"/> class.
		/// </summary>
		public FlowchartConditional() { }

		#region Public Methods

		/// <summary>
		/// Returns true as long as a 'goto' is defined for both success and failure states.
		/// </summary>
		/// <returns>Returns true as long as a 'goto' is defined for both success and failure states.</returns>
		public override bool Validate(out string message) {

			var result = false;

			if (PrimaryGoto == Guid.Empty || AlternateGoto == Guid.Empty) {
				message = "Flowchart is missing a connection for one or more items.";
			} else {
				result = base.Validate(out message);
			}

			return result;

		}

		/// <summary>
		/// Indicates the type of block this is.
		/// </summary>
		/// <returns>Returns "Conditional".</returns>
		public override string ToString() {

			if (Settings == null) {
				return "Unconfigured Condition";
			}

			return Settings.ToString();

		}

		#endregion Public Methods

	}

}
