/*
 * A delegate that turns one flowchart object into a compiled result, typed as object.
 */
namespace ValreVex.AutoPilot.Jet
{
	public delegate object LineCompiler(IFlowchartObject line);
}
