using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Index;

namespace Infragistics.Documents.Reports.Report.Index
{
	/// <summary>
	/// The letter that heads the entries starting with it, drawn in the alphabet's style within
	/// its indents. Like an item it is kept whole on one page.
	/// </summary>
	internal class Marker : Element
	{
		private Index _index;
		private char _letter;

		public Marker(Report report, Index index, char letter) : base(report)
		{
			_index = index;
			_letter = letter;
		}

		public Index Index
		{
			get { return _index; }
		}

		public char Letter
		{
			get { return _letter; }
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			if (_state == MeasureState.End)
				return MeasureResult.Ok;

			Alphabet alphabet = (Alphabet)_index.Alphabet;
			graphics.Font = alphabet.Style.Font;
			float height = graphics.FontMetrics.Height + alphabet.Indents.Top + alphabet.Indents.Bottom;

			if (mode == MeasureMode.Normal && composition.ResidualHeight < height)
			{
				_freshBreak = true;
				return MeasureResult.BreakBefore;
			}
			if (mode != MeasureMode.Normal && composition.ResidualHeight <= 0)
			{
				_state = MeasureState.End;
				return MeasureResult.Ok;
			}

			MarkerArea area = new MarkerArea(this);
			area.Parent = composition;
			area.Left = composition.Scene.Left;
			area.Top = composition.Scene.Top + composition.ActiveHeight;
			area.Width = composition.Scene.Width;
			area.Height = height;
			area.Paddings = new Paddings(alphabet.Indents.Left, alphabet.Indents.Right, alphabet.Indents.Top, alphabet.Indents.Bottom);
			area.ResetScene();
			composition.Content.Add(area);
			composition.ActiveHeight += height;
			_state = MeasureState.End;
			return MeasureResult.Ok;
		}

		public override ElementType Type
		{
			get { return ElementType.IndexItem; }
		}
	}
}
