using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A plain run of elements that takes part in its parent's flow as if they were the parent's
	/// own content: no decoration, no block of its own. When an element asks for a break, the
	/// chain passes the result on and later resumes with that element.
	/// </summary>
	internal class Chain : Group, IChain
	{
		public Chain(Report report) : base(report)
		{
		}

		public override Bounds GetBounds(Composition composition, IGraphics graphics)
		{
			float min = 0f, max = 0f;
			foreach (Element element in _content)
			{
				Bounds bounds = element.GetBounds(composition, graphics);
				if (bounds == null)
					continue;
				if (bounds.Min > min) min = bounds.Min;
				if (bounds.Max > max) max = bounds.Max;
			}
			return new Bounds(min, max);
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			while (_marker < _content.Count)
			{
				MeasureResult result = _content[_marker].Measure(composition, graphics, mode);
				if (result == MeasureResult.Ok)
				{
					_marker++;
					continue;
				}
				// The element finished but wants the rest on a new page.
				if (result == MeasureResult.PageBreak)
				{
					_marker++;
					if (_marker >= _content.Count)
						return MeasureResult.PageBreak;
				}
				return result;
			}
			_state = MeasureState.End;
			return MeasureResult.Ok;
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			foreach (Element element in _content)
			{
				element.Process(visitor);
			}
			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get { return ElementType.Chain; }
		}
	}
}
