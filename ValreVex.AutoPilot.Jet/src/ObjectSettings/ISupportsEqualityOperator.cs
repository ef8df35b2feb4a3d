/*
 * Settings whose comparison is limited to equals or not equals.
 */
namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	public interface ISupportsEqualityOperator
	{
		 FlowchartEqualityOperator Operator { get; set; }
	}
}
