using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A group whose content is laid out turned by a quarter: clockwise, so it reads top to
	/// bottom, or counter-clockwise (Backward), so it reads bottom to top. The rotator takes
	/// Width by Height in the flow and is never split across pages.
	/// </summary>
	internal class Rotator : Group, IRotator
	{
		private bool _backward;

		public Rotator(Report report) : base(report)
		{
		}

		public bool Backward
		{
			get { return _backward; }
			set { _backward = value; }
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			if (_state == MeasureState.End)
				return MeasureResult.Ok;

			float hMargins = _margins != null ? _margins.Left + _margins.Right : 0f;
			float vMargins = _margins != null ? _margins.Top + _margins.Bottom : 0f;

			float width;
			switch (_width.Type)
			{
				case WidthType.Fixed:
					width = ((FixedWidth)_width).Value;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					width = (composition.Scene.Width - hMargins) * relativeWidth.Value / 100f;
					if (relativeWidth.Constraint != null)
						width = relativeWidth.Constraint.Apply(width);
					break;
				default:
					width = composition.Scene.Width - hMargins;
					break;
			}

			float height;
			switch (_height.Type)
			{
				case HeightType.Fixed:
					height = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)_height;
					height = (composition.ResidualHeight - vMargins) * relativeHeight.Value / 100f;
					if (relativeHeight.Constraint != null)
						height = relativeHeight.Constraint.Apply(height);
					break;
				case HeightType.Max:
					height = composition.ResidualHeight - vMargins;
					break;
				default:
					// Turned content is as tall as it would be wide, within the room left.
					height = base.GetBounds(composition, graphics).Max - hMargins;
					if (height > composition.ResidualHeight - vMargins)
						height = composition.ResidualHeight - vMargins;
					break;
			}
			if (width < 0f) width = 0f;
			if (height < 0f) height = 0f;

			// A rotator that does not fit asks for a new page once; on a fresh page (Flush) or
			// when forced (MasterFlush) it is placed anyway.
			if (mode == MeasureMode.Normal && _panel == null && composition.ResidualHeight < height + vMargins)
			{
				_freshBreak = true;
				return MeasureResult.BreakBefore;
			}

			float left = composition.Scene.Left;
			float top = composition.Scene.Top;
			float angle = 0f;
			if (_panel == null)
			{
				top += composition.ActiveHeight;
				if (_margins != null)
				{
					left += _margins.Left;
					top += _margins.Top;
				}
			}
			else
			{
				PropertyCollection properties = _panel.AttachedProperties[this];
				left += properties.GetValue("Left", 0f);
				top += properties.GetValue("Top", 0f);
				angle = properties.GetValue("Angle", 0f);
			}

			// The frame is laid out with width and height swapped, then turned about its top-left
			// corner, which is moved so the turned frame covers the rotator's box.
			Composition frame = new Composition();
			frame.Parent = composition;
			frame.Width = height;
			frame.Height = width;
			frame.Borders = BordersResolved;
			frame.Paddings = _paddings;
			frame.Background = _background;
			if (_backward)
			{
				frame.Left = left;
				frame.Top = top + height;
				frame.RotationAngle = angle - 90f;
			}
			else
			{
				frame.Left = left + width;
				frame.Top = top;
				frame.RotationAngle = angle + 90f;
			}
			frame.ResetScene();

			_state = MeasureState.Start;
			base.Measure(frame, graphics, MeasureMode.MasterFlush);
			composition.Content.Add(frame);

			if (_panel == null)
			{
				composition.ActiveHeight += height + vMargins;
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
			get { return ElementType.Rotator; }
		}
	}
}
