namespace ValreVex.AutoPilot.Jet {

	using System;

	/// <summary>
	/// Redirects to the specified object.
	/// </summary>
	[FlowchartObjectType(FlowchartObjectType.Goto)]
	public class FlowchartGoto : FlowchartObjectBase, ISupportsPrimaryGoto{

		/// <summary>
		/// Specifies the object to redirect to.
		/// </summary>
		public Guid PrimaryGoto { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartGoto"/> class and specifies the object to redirect to.
		/// </summary>
		public FlowchartGoto(Guid gotoTarget) {
			// A Guid.Empty target is accepted here and is only caught by the flowchart's dead-end
			// check.
			PrimaryGoto = gotoTarget; 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowchartGoto"/> class.
		/// </summary>
		protected FlowchartGoto() { }

		#region Public Methods

		/// <summary>
		/// Always returns true.
		/// </summary>
		/// <returns>Always returns true.</returns>
		public override bool Validate(out string message) {
			// Unlike the other objects, this returns a null message instead of an empty one.
			message = null;
			return true;
		}

		/// <summary>
		/// Indicates the type of block this is and the value it is pointing to.
		/// </summary>
		/// <returns>Returns "Goto.</returns>
		public override string ToString() {
			// Shows the target's id, not its description.
			return "Goto " + PrimaryGoto.ToString();

		}

		#endregion Public Methods

	}

}
