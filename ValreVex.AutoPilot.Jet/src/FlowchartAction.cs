namespace ValreVex.AutoPilot.Jet {

	using System;

	/// <summary>
	/// Performs an action then redirects to another <see cref="IFlowchartObject"/>.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.Action)]
	public class FlowchartAction : FlowchartObjectBase, ISupportsPrimaryGoto {

		#region Public Properties

		/// <summary>
		/// The <see cref="IFlowchartObject"/> to point to next.
		/// </summary>
		public Guid PrimaryGoto { get; set; }

		#endregion Public Properties

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartAction"/> class.
		/// </summary>
		public FlowchartAction() { }

		#region Public Methods

		/// <summary>
		/// Returns true as long as a 'goto' is defined.
		/// </summary>
		/// <returns>Returns true as long as a 'goto' is defined.</returns>
		public override bool Validate( out string message ) {

			var result = false;

			if (PrimaryGoto == Guid.Empty) {
				message = "Flowchart is missing a connection for one or more items.";
			} else {
				result = base.Validate(out message);
			}

			return result;
		}

		/// <summary>
		/// Indicates the type of block this is.
		/// </summary>
		/// <returns>Returns "Action".</returns>
		public override string ToString()
		{

			if (Settings == null) {
				return "Unconfigured Action";
			}

			return Settings.ToString();

		}

		#endregion Public Methods

	}

}
