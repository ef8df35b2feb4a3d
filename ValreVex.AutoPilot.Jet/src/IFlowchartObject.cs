/*
 * A flowchart object has a line number, a Guid identity and settings, and can validate itself,
 * returning a message.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;
using System;

namespace ValreVex.AutoPilot.Jet
{
	public interface IFlowchartObject
	{
		int LineId { get; set; }
		Guid UniqueId { get; set; }
		IFlowchartObjectSettings Settings { get; set; }

		bool Validate(out string message);
	}
}
