using NCalc;

namespace ValreVex.Core.Scripting
{
    /// <summary>
    /// Supplies the custom functions and parameters of an NCalc expression: hook Eval to
    /// Expression.EvaluateFunction and EvalParameter to Expression.EvaluateParameter.
    /// </summary>
    public interface INCalcInterpreter
    {
        void Eval(string name, FunctionArgs args);

        void EvalParameter(string name, ParameterArgs args);
    }
}
