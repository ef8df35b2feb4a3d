using ValreVex.AutoPilot.Jet.ObjectModel;
using System;

namespace ValreVex.AutoPilot.Jet.Engine
{
	/// <summary>
	/// Provides a single point of access to the various entities associated with a single flowchart, for use by the execution helpers.
	/// </summary>
	public interface IFlowchartInformation : IEngineComponent, IComparable
	{
		/// <summary>
		/// The schedule that controls this flowchart.
		/// </summary>
		IFlowchartSchedule Schedule { 
			get;
		}

		/// <summary>
		/// What this flowchart is doing at this time.
		/// </summary>
		ActiveFlowchartState State { get; }

		/// <summary>
		/// Whether or not this flowchart is actively communicating with the units on the link.
		/// </summary>
		bool Running { get; }

		/// <summary>
		/// Whether or not this flowchart is controlled by a schedule. A flowchart with a schedule cannot be run manually.
		/// </summary>
		bool IsScheduled { get; }

		/// <summary>
		/// When the most recent error on this flowchart occurred.
		/// </summary>
		DateTime LastErrorTime { get;}

		/// <summary>
		/// The most recent error on this flowchart.
		/// </summary>
		string LastError { get; }

		/// <summary>
		/// Commands the flowchart to run, if it is not scheduled.
		/// </summary>
		void Run();

		/// <summary>
		/// Commands the flowchart to stop.
		/// </summary>
		void Stop();
	}
}
