/*
 * Reserves vertical space in a composition by adding an empty fake area of a chosen height.
 * Measure first turns the Height setting into a number, clamped at zero. It then runs the shared
 * measure state machine from Start through Create and Layout to End. It returns Ok on every path,
 * so a gap never asks for a break.
 */
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Graphics;
using System;

namespace Infragistics.Documents.Reports.Report
{
	internal class Gap : Element, IGap
	{
		#region Member Variables

		private Height _height;

		#endregion Member Variables

		#region Constructor

		//
		// Constructor
		//
		public Gap(Report report)
			: base(report)
		{
			// By default the gap takes whatever height is still left in the composition.
			_height = MaxHeight.Instance;
		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		#region Measure

		//
		// Measure the element
		//
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Area area = null;

			// The height stays at Area.MaxHeight for an Auto gap in MasterFlush mode and for any
			// height type not handled below.
			float height = Area.MaxHeight;



			switch (_height.Type)
			{
				case HeightType.Fixed:
					{
						height = ((FixedHeight)_height).Value;
						break;
					}
				case HeightType.Relative:
					{
						RelativeHeight rh = (RelativeHeight)_height;

						// A relative height is a percentage of the residual height. For example,
						// 25 with 400 left gives 100, and then any constraint is applied.
						height = composition.ResidualHeight * rh.Value / 100.0f;

						if (rh.Constraint != null)
						{
							height = rh.Constraint.Apply(height);
						}

						break;
					}
				case HeightType.Max:
					{
						height = composition.ResidualHeight;
						break;
					}
				case HeightType.Auto:
					{
						if (mode != MeasureMode.MasterFlush)
						{
							height = composition.ResidualHeight;
						}
						break;
					}
			}
			// A negative residual height would give a negative gap, so it is clamped to zero.
			if (height < 0f)
			{
				height = 0f;
			}

			// measure logic
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						{
							_freshBreak = false;

							switch (mode)
							{
								case MeasureMode.Normal:
									{
										_state = MeasureState.Create;
										break;
									}
								case MeasureMode.Flush:
									{
										// In Flush mode, a gap with no room left adds no area and
										// goes straight to End.
										if (composition.ResidualHeight > 0.0f)
										{
											_state = MeasureState.Create;
											break;
										}
										else
										{
											_state = MeasureState.End;
											break;
										}
									}
								case MeasureMode.MasterFlush:
									{
										_state = MeasureState.Create;
										break;
									}
							}

							break;
						}
					case MeasureState.Create:
						{
							area = new Area();

							area.Parent = composition;
							// The fake area has no content; it only fills space starting just
							// below what is already laid out.
							area.Fake = true;

							area.Left = composition.Scene.Left;
							area.Top = composition.Scene.Top + composition.ActiveHeight;
							area.Width = composition.Scene.Width;
							area.Height = height;

							area.ResetScene();

							_state = MeasureState.Layout;
							break;
						}
					case MeasureState.Layout:
						{
							composition.Content.Add(area);
							// Advancing ActiveHeight pushes the next element down by the gap's
							// height.
							composition.ActiveHeight += height;

							_state = MeasureState.End;
							break;
						}
					case MeasureState.End:
						{
							return MeasureResult.Ok;
						}
				}
			}
		}

		#endregion Measure 

		#region Process

		//
		// Process the visitor
		//
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion Process

		#endregion Public Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Height

		public Height Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_height = value;
			}
		}
		#endregion Height

		public override ElementType Type
		{
			get
			{
				return ElementType.Gap;
			}
		}

		#endregion Public Properties

		#endregion Properties
	}
}
