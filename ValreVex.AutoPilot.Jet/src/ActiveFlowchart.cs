namespace ValreVex.AutoPilot.Jet {

	using ValreVex.AutoPilot.Jet.ObjectSettings;
	using ValreVex.Core;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Contains the entire flowchart to be executed.
	/// </summary>
	public sealed class ActiveFlowchart : LicensedComponent, IActiveFlowchart {

		#region Public Properties

		/// <summary>
		/// The list of <see cref="IFlowchartObject"/>s.
		/// </summary>
		public FlowchartObjectCollection Items { get; private set; }

		/// <summary>
		/// The target system for this flowchart.
		/// </summary>
		public FlowchartTargetSystem TargetSystem { get; private set; }

		/// <summary>
		/// Specifies how and when the flowchart will run.
		/// </summary>
		public FlowchartSchedule Schedule { get; private set; }

		/// <summary>
		/// Returns the time an error last occurred on this flowchart.
		/// </summary>
		public DateTime LastErrorTime { get; set; }

		/// <summary>
		/// Returns the last error on this flowchart.
		/// </summary>
		public string LastError { get; set; }

		/// <summary>
		/// Returns the amount of time to delay before restarting after an error occurs.
		/// </summary>
		public int ErrorRestartDelay { get; set; }

		/// <summary>
		/// Returns a semi-colon separated list of names to notify when an error occurs.
		/// </summary>
		public string ErrorNotificationList { get; set; }

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveFlowchart"/> class.
		/// </summary>
		/// <param name="targetSystem">Specifies the target system to be used to run this flowchart.</param>
		public ActiveFlowchart(FlowchartTargetSystem targetSystem) {

			// The schedule keeps a back-reference to this flowchart, so the flowchart must be
			// constructed before the schedule.
			TargetSystem = targetSystem;
			Items = new FlowchartObjectCollection();
			Schedule = new FlowchartSchedule(this);
			// A value of -1 is the default for "no restart delay configured"; Load uses the same
			// default when the element is absent.
			ErrorRestartDelay = -1;

		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Returns true if flowchart's <see cref="TargetSystem"/> is supported by the specified <see cref="ObjectSettings.TargetSystems"/> flags.
		/// </summary>
		public bool IsTargetSystem(ObjectSettings.TargetSystems remoteControls) {

			// Any target system not listed below leaves this false, so an unrecognized target is
			// never reported as supported.
			var valid = false;

			switch (TargetSystem) {
				case FlowchartTargetSystem.ArcSolo:
					// Each case tests a single flag, so the argument may combine several target
					// systems.
					valid = (remoteControls & ObjectSettings.TargetSystems.ArcSolo) == ObjectSettings.TargetSystems.ArcSolo;
					break;
				case FlowchartTargetSystem.ArcPlusVersion2:
					valid = (remoteControls & ObjectSettings.TargetSystems.ArcPlusVersion2) == ObjectSettings.TargetSystems.ArcPlusVersion2;
					break;
				case FlowchartTargetSystem.ArcPlusVersion3:
					valid = (remoteControls & ObjectSettings.TargetSystems.ArcPlusVersion3) == ObjectSettings.TargetSystems.ArcPlusVersion3;
					break;
				case FlowchartTargetSystem.Gsc:
					valid = (remoteControls & ObjectSettings.TargetSystems.Gsc) == ObjectSettings.TargetSystems.Gsc;
					break;
				case FlowchartTargetSystem.JetNative:
					valid = (remoteControls & ObjectSettings.TargetSystems.JetNative) == ObjectSettings.TargetSystems.JetNative;
					break;
				default: break;
			}

			return valid;

		}

		/// <inheritdoc/>
		public bool Validate(out string message, out IFlowchartObject invalidObject) {

			// The checks run in order and stop at the first failure, so only one message and one
			// offending object are reported.
			var valid = false;

			message = "";
			invalidObject = null;


			// If there are objects, we need a start.
			if (Items.Count > 0 && Items.FindFirstOfType<FlowchartStart>() == null) {

				// An empty flowchart skips this check and, having no dead ends or orphans, is
				// reported valid.
				message = "Flowchart start not found.";

			} else if (HasDeadEnds(out invalidObject)) {

				// Dead ends are checked before orphans, so an item lacking both an output and an
				// input is reported as a dead end.
				message = "One or more items does not have an output.";

			} else if (HasOrphans(out invalidObject)) {

				message = "One or more items does not have an input.";

			} else {
				valid = true;
				// Per-item validation only runs once the whole graph is connected; the first item
				// that fails sets the message and stops the loop.
				foreach (var item in Items) {

					if (!item.Validate(out message)) {
						invalidObject = item;
						valid = false;
						break;
					}

				}
			}

			return valid;

		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// An orphan is any item other than a start or a comment that no item's primary or
		/// alternate goto points at.
		/// </summary>
		private bool HasOrphans(out IFlowchartObject orphan) {

			var flowchartObjectsWithNoPredecessors = new List<Guid>();


			orphan = null;

			// find all objects w/o start or comment

			foreach (var flowchartObject in Items) {
				// An exact type comparison is used, so a subclass of start or comment would still
				// be counted as needing an input.
				if (flowchartObject.GetType() != typeof(FlowchartStart) && flowchartObject.GetType() != typeof(FlowchartComment)) {
					flowchartObjectsWithNoPredecessors.Add(flowchartObject.UniqueId);
				}
			}

			// subtract all flowchartObjects that have destinations from no-source collection
			foreach (var flowchartObject in Items) {
				var sourceObject = flowchartObject as ISupportsPrimaryGoto;
				var conditionalObject = flowchartObject as ISupportsAlternateGoto;

				var destinations = new List<Guid>();

				// An object implementing both goto interfaces contributes both of its targets.
				if (sourceObject != null) destinations.Add(sourceObject.PrimaryGoto);
				if (conditionalObject != null) destinations.Add(conditionalObject.AlternateGoto);

				foreach (var guid in destinations) {
					// Targets that are empty or point outside the collection simply match nothing
					// here.
					if (flowchartObjectsWithNoPredecessors.Contains(guid)) {
						flowchartObjectsWithNoPredecessors.Remove(guid);
					}
				}
			}

			if (flowchartObjectsWithNoPredecessors.Count > 0) {
				// Returns the first orphan in collection order, not all of them.
				orphan = Items[flowchartObjectsWithNoPredecessors[0]];
			}

			return flowchartObjectsWithNoPredecessors.Count > 0;
		}

		/// <summary>
		/// A dead end is an item whose primary or alternate goto is still Guid.Empty; items with no
		/// goto interface, such as end and comment, never count.
		/// </summary>
		private bool HasDeadEnds(out IFlowchartObject deadEnd) {
			var result = false;

			deadEnd = null;
			foreach (var item in Items) {

				var primary = item as ISupportsPrimaryGoto;
				var conditional = item as ISupportsAlternateGoto;

				if ((primary != null && primary.PrimaryGoto == Guid.Empty) ||
				(conditional != null && conditional.AlternateGoto == Guid.Empty)) {
					result = true;
					deadEnd = item;
					break;
				}
			}

			return result;
		}

		#endregion Private Methods

	}

}
