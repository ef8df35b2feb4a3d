using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// An empty element: it takes no space and draws nothing, so a container that needs at least
	/// one child can be given one.
	/// </summary>
	internal class Dummy : Element
	{
		public Dummy(Report report) : base(report)
		{
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			_state = MeasureState.End;
			return MeasureResult.Ok;
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get { return ElementType.Dummy; }
		}
	}
}
