/*
 * Places one image as a block element. Its width is either the scene width minus the horizontal
 * margins when Stretch is set, or the image's pixel width converted to points, and its height
 * follows the image's aspect ratio. Measure runs the shared state machine: in Normal mode it
 * breaks before when the image plus vertical margins does not fit, otherwise it adds an ImageArea
 * at the composition's current active height and advances that height. GetBounds reports a fixed
 * width, margins included, as both minimum and maximum.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report
{
	#region QuickImage

	internal class QuickImage : Block, IQuickImage
	{
		#region Variables

		private Graphics.Image _value;
		private Color _transparentColor;
		/// <summary>
		/// Starts at 1 in the constructor; the setter rejects anything outside 0 to 1.
		/// </summary>
		private float _alpha;
		private bool _stretch;
		/// <summary>
		/// Null until InitializeParent is called.
		/// </summary>
		private object parent;
		#endregion // Variables
		
		#region Constructor

		public QuickImage(Report report, Graphics.Image value)
			: base(report)
		{
			_value = value;
			_alpha = 1;
		}

		#endregion // Constructor

		#region Properties

		public float Alpha
		{
			get { return _alpha; }
			set
			{
				if ((value < 0) || (value > 1))
				{
					// The parameter name is passed as null and the allowed range is given as the
					// message.
					throw new ArgumentOutOfRangeException(null, "[0.0, 1.0]");
				}
				_alpha = value;
			}
		}
		public object Parent
		{
			get { return parent; }
		}
		public bool Stretch
		{
			get { return _stretch; }
			set { _stretch = value; }
		}

		public Color TransparentColor
		{
			get { return _transparentColor; }
			set { _transparentColor = value; }
		}

		public Graphics.Image Value
		{
			get { return _value; }
		}

		#endregion // Properties

		#region Methods

		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			this.parent = parent;
		}
		public void SetTransparentColor(string value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			// The exact string "Auto" takes the colour of the image's top-left pixel; any other
			// string goes to Color.Parse.
			if ( value == "Auto" )
			{
				_transparentColor = _value.GetPixel(0, 0);
			}
			else
			{
				_transparentColor = Color.Parse(value);
			}
		}

		#endregion // Methods

		#region Overrides

		/// <summary>
		/// Minimum and maximum are equal: a stretched image reports the full scene width, since the
		/// margins are subtracted and then added back, and an unstretched one reports its converted
		/// pixel width plus both horizontal margins.
		/// </summary>
		public override Bounds GetBounds(Projection.Composition composition, IGraphics graphics)
		{
			float width = 0;
			float space = _margins != null ? _margins.Left + _margins.Right : 0;

			if (_stretch)
			{
				width = composition.Scene.Width - space;
			}
			else
			{
				width = Converter.PixelsToPoints(_value.Width);
			}

			return new Bounds(width + space, width + space);
		}

		public override MeasureResult Measure(Projection.Composition composition, IGraphics graphics, MeasureMode mode)
		{
			ImageArea part = null;
			
			float width = 0;
			if (_stretch)
			{
				width = composition.Scene.Width;
				if (_margins != null)
				{
					width -= _margins.Left + _margins.Right;
				}
			}
			else
			{
				width = Converter.PixelsToPoints(_value.Width);
			}
			// Stretching with margins wider than the scene would give a negative width, so it is
			// clamped to 0.
			if (width < 0)
			{
				width = 0;
			}

			float height = 0;
			// Height keeps the pixel aspect ratio: a 200 by 100 pixel image stretched to 300
			// points gets 150 points; a zero pixel width falls back to the converted pixel height.
			if (_value.Width != 0)
			{
				height = ((float)_value.Height) / ((float)_value.Width) * width;
			}
			else
			{
				height = Converter.PixelsToPoints(_value.Height);
			}
			if (height < 0)
			{
				height = 0;
			}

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
								_state = MeasureState.CheckOffset;
								break;
							}
							case MeasureMode.Flush:
							{
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}

					case MeasureState.FreshBreak:
					{
						_freshBreak = true;

						switch (mode)
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}
							case MeasureMode.Flush:
							{
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}

					case MeasureState.CheckOffset:
					{
						// The needed height counts both vertical margins; with 40 points left, a
						// 35-point image with 5-point top and bottom margins needs 45 and breaks
						// before.
						float processedHeight2 = height;
						if (_margins != null)
						{
							processedHeight2 += _margins.Top + _margins.Bottom;
						}
						if (composition.ResidualHeight < processedHeight2)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						break;
					}
					
					case MeasureState.Create:
					{
						// The image area is marked Fake and placed below the composition's used
						// height, shifted right and down by the left and top margins.
						part = new ImageArea(_value, _transparentColor, _alpha, false);
						part.Fake = true;
						part.Parent = composition;
						part.Left = composition.Scene.Left;
						part.Top = composition.Scene.Top + composition.ActiveHeight;

						if (_margins != null)
						{
							part.Left += _margins.Left;
							part.Top += _margins.Top;
						}
						part.Width = width;
						part.Height = height;
						part.Margins = _margins;
						part.ResetScene();

						// Create moves to Layout in every mode, so Flush and MasterFlush place the
						// image without the CheckOffset height test.
						_state = MeasureState.Layout;
						break;
					}

					case MeasureState.Layout:
					{
						composition.Content.Add(part);
						// The composition grows by the image height plus both vertical margins,
						// the same amount CheckOffset tested.
						composition.ActiveHeight += height;
						if (_margins != null)
						{
							composition.ActiveHeight += _margins.Top + _margins.Bottom;
						}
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

		/// <summary>
		/// The image has no children, so the visitor enters and exits immediately.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion // Overrides
		
		#region Overrides
		
		public override ElementType Type
		{
			get { return ElementType.QuickImage; }
		}
		
		#endregion // Overrides
	}

	#endregion // QuickImage
}
