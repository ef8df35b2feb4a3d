namespace ValreVex.AutoPilot.Jet {

	using ValreVex.AutoPilot.Jet.ObjectSettings;
	using System;

	/// <summary>
	/// Base class for all flowchart objects.
	/// </summary>
	public abstract class FlowchartObjectBase : IFlowchartObject {

		#region Public Properties

		/// <summary>
		/// Whatever line number on which this object resides.
		/// </summary>
		public int LineId { get; set; }

		/// <summary>
		/// The unique id of this object.
		/// </summary>
		public Guid UniqueId { get; set; }

		/// <summary>
		/// Whatever settings are configured for this object.
		/// </summary>
		public IFlowchartObjectSettings Settings { get; set; }

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Called when an object is created.  A unique id is also assigned.
		/// </summary>
		protected FlowchartObjectBase() {
			// Every new object gets a fresh id; the loader overwrites it with the saved id so that
			// goto references still resolve.
			UniqueId = Guid.NewGuid();
		}

		#endregion Constructor

		#region Public Methods

		/// <inheritdoc/>
		public virtual bool Validate(out string message) {

			// An object without settings always fails validation.
			var result = false;

			message = "";
			if (Settings != null) {
				// The message comes entirely from the settings object, which also decides the
				// result.
				result = Settings.Validate(out message);
			} else {
				message = "One or more items are missing settings.";
			}

			return result;
		}

		#endregion Public Methods

	}

}
