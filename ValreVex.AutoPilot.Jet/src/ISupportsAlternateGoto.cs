/*
 * Adds a second Guid jump target to an object that already has a primary one.
 */
using System;

namespace ValreVex.AutoPilot.Jet
{
	public interface ISupportsAlternateGoto : ISupportsPrimaryGoto
	{
		Guid AlternateGoto { get; set; }
	}
}
