/*
 * Flowchart objects that name the next object to jump to by its Guid.
 */
using System;

namespace ValreVex.AutoPilot.Jet
{
	public interface ISupportsPrimaryGoto : IFlowchartObject
	{
		Guid PrimaryGoto { get; set; }
	}
}
