using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Rule;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A horizontal line across the full width of the scene, as thick as its pen, with space
	/// kept above and below it.
	/// </summary>
	internal class Rule : Element, IRule
	{
		private Pen _pen;
		private VerticalMargins _margins;

		public Rule(Report report) : base(report)
		{
			_pen = new Pen(Colors.Black);
		}

		public Pen Pen
		{
			get { return _pen; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_pen = value;
			}
		}

		public VerticalMargins Margins
		{
			get
			{
				if (_margins == null)
					_margins = new VerticalMargins();
				return _margins;
			}
			set { _margins = value; }
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			float top = _margins != null ? _margins.Top : 0f;
			float bottom = _margins != null ? _margins.Bottom : 0f;
			float height = _pen.Width;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
					case MeasureState.FreshBreak:
						_freshBreak = _state == MeasureState.FreshBreak;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								// In flush mode the rule is placed only while some height remains.
								_state = composition.ResidualHeight > 0 ? MeasureState.Create : MeasureState.End;
								break;
							default:
								_state = MeasureState.Create;
								break;
						}
						continue;

					case MeasureState.CheckOffset:
						if (_panel == null && composition.ResidualHeight < top + height + bottom)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;

					case MeasureState.Create:
						{
							RuleArea area = new RuleArea(this);
							area.Parent = composition;
							area.Left = composition.Scene.Left;
							area.Top = composition.Scene.Top;
							area.Width = composition.Scene.Width;
							area.Height = height;
							if (_panel == null)
							{
								area.Top += composition.ActiveHeight + top;
							}
							else
							{
								// On a panel the line starts at its attached position and runs to the
								// right edge of the scene.
								PropertyCollection properties = _panel.AttachedProperties[this];
								float left = properties.GetValue("Left", 0f);
								area.Left += left;
								area.Width -= left;
								area.Top += properties.GetValue("Top", 0f);
								area.RotationAngle = properties.GetValue("Angle", 0f);
							}
							area.ResetScene();
							composition.Content.Add(area);
							if (_panel == null)
							{
								composition.ActiveHeight += top + height + bottom;
							}
							_state = MeasureState.End;
							continue;
						}

					default:
						return MeasureResult.Ok;
				}
			}
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get { return ElementType.Rule; }
		}
	}
}
