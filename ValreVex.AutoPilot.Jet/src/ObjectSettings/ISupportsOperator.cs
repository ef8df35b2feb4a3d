/*
 * Settings that compare with equals, not equals, less than or greater than.
 */
namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	public interface ISupportsOperator
	{
		FlowchartOperator Operator { get; set; }
	}
}
