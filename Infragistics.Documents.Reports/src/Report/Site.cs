/*
 * A panel element that lays out its content inside one child composition of its own. Measure first
 * resolves width and height from the site's size modes, against the parent's scene width and
 * remaining height. It then runs a state machine held in _state, which persists across calls:
 * check fit, create and position the child composition, measure the children into it, and add it
 * to the parent. When the site does not fit in normal mode, it returns BreakBefore and resumes at
 * FreshBreak on the next call. A site attached to a panel takes its position from attached
 * properties and does not advance the parent's flow height.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Report.Projection.Text;

namespace Infragistics.Documents.Reports.Report
{
	#region Site Class

	internal class Site : Panel, IBlock, ISite
	{
		#region Fields

		private Width _width;
		private Height _height;
		private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;
		private object parent;

		#endregion // Fields

		#region Constructor

		public Site ( Report report ) : base ( report )
		{
			// New sites default to filling the available width and height.
			_width = MaxWidth.Instance;
			_height = MaxHeight.Instance;
		}

		#endregion // Constructor

		#region Properties

		#region Public

		public Background Background
		{
			get
			{
				// Reading these lazily creating getters leaves a non-null object behind. A later
				// Measure then passes that object to the child composition instead of null.
				if ( _background == null )
				{
					_background = new Background ();
				}

				return _background;
			}
			set
			{
				_background = value;
			}
		}

		public Borders Borders
		{
			get
			{
				if ( _borders == null )
				{
					_borders = new Borders ();
				}

				return _borders;
			}
			set
			{
				// Borders, Height and Width reject null. Background, Paddings and Margins accept
				// null, which returns them to the lazily created default.
				if(value == null)
				{
					throw new ArgumentNullException();
				}

				_borders = value;
			}
		}

		/// <summary>
		/// Returns a static default shared by every site without storing it. Changing that returned
		/// object affects all sites that have no borders of their own; MarginsResolved behaves the
		/// same way.
		/// </summary>
		internal Borders BordersResolved
		{
			get
			{
				if ( _borders == null )
				{
					return DefaultBorders;
				}

				return _borders;
			}
		}

		public Height Height
		{
			get
			{
				return _height;
			}

			set
			{
				if(value == null)
				{
					throw new ArgumentNullException();
				}

				_height = value;
			}
		}

		public Paddings Paddings
		{
			get
			{
				if ( _paddings == null )
				{
					_paddings = new Paddings ();
				}

				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}

		public object Parent
		{
			get
			{
				return parent;
			}
		}

		public Margins Margins
		{
			get
			{
				if ( _margins == null )
				{
					_margins = new Margins ();
				}

				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		public Margins MarginsResolved
		{
			get
			{
				if ( _margins == null )
				{
					return DefaultMargins;
				}
				else
				{
					return _margins;
				}
			}
		}

		public Width Width
		{
			get
			{
				return _width;
			}

			set
			{
				if(value == null)
				{
					throw new ArgumentNullException();
				}

				_width = value;
			}
		}

		#endregion // Public

		#region Overriden Public

		public override Bounds GetBounds ( Composition composition, Graphics.IGraphics graphics )
		{
			float width = 0;
			float height = 0;

			// Horizontal margins are added to both returned dimensions. For example, Fixed width
			// 100 with margins 5 and 5 gives bounds of 110 by 110.
			float margin = _margins != null ? _margins.Left + _margins.Right : 0;

			switch ( _width.Type )
			{
				case WidthType.Fixed:
					width = ((FixedWidth)_width).Value;
					height = width;
					break;

				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					height = composition.Scene.Width - margin;
					height *= relativeWidth.Value / 100;

					if ( relativeWidth.Constraint != null )
					{
						width = relativeWidth.Constraint.Apply ( width );
						height = relativeWidth.Constraint.Apply ( height );
					}
					break;

				case WidthType.Auto:
				case WidthType.Max:
					height = composition.Scene.Width - margin;
					break;
			}

			return new Bounds ( width + margin, height + margin );
		}

		public override MeasureResult Measure ( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			Composition siteComposition = null;

			float width = 0;

			switch ( _width.Type )
			{
				case WidthType.Fixed:
					width = ( (FixedWidth)_width ).Value;
					break;

				case WidthType.Relative:
					RelativeWidth relativeWidth = ( RelativeWidth )_width;

					// Relative width takes a percentage of the scene width after margins. Scene
					// width 500, margins 10 and 10, and value 50 give (500 - 20) * 50 / 100 = 240,
					// before any constraint is applied.
					width = composition.Scene.Width;
					
					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}
					
					width *= relativeWidth.Value / 100;
				
					if ( relativeWidth.Constraint != null )
					{
						width = relativeWidth.Constraint.Apply ( width );
					}
					break;

				case WidthType.Auto:
				case WidthType.Max:
					width = composition.Scene.Width;

					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
			}

			// Margins wider than the scene would make the width negative, so it is clamped to
			// zero.
			if (width < 0)
			{
				width = 0;
			}

			// Stays at Area.MaxHeight only for Auto height in MasterFlush mode; every other case
			// overwrites it below.
			float height = Area.MaxHeight;

			switch ( _height.Type )
			{
				case HeightType.Fixed:
					height = ( (FixedHeight)_height ).Value;
					break;

				case HeightType.Relative:
					RelativeHeight relativeHeight = ( RelativeHeight )_height;
				
					// Relative and Max heights are measured against the height still free in the
					// parent, not its full height.
					height = composition.ResidualHeight;

					if ( _margins != null )
					{
						height -= _margins.Top + _margins.Bottom;
					}

					height *= relativeHeight.Value / 100;
				
					if ( relativeHeight.Constraint != null )
					{
						height = relativeHeight.Constraint.Apply ( height );
					}
					break;

				case HeightType.Max:
					height = composition.ResidualHeight;

					if ( _margins != null )
					{
						height -= _margins.Top + _margins.Bottom;
					}
					break;

				case HeightType.Auto:

					if ( mode != MeasureMode.MasterFlush )
					{
						height = composition.ResidualHeight;

						if ( _margins != null )
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
			}

			if (height < 0)
			{
				height = 0;
			}

			while(true)
			{
				switch ( _state )
				{
					// Start and FreshBreak differ only in _freshBreak. Flush modes skip the fit
					// check, and when no height remains they finish without creating anything.
					case MeasureState.Start:
					{
						_freshBreak = false;
						
						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.MasterFlush:
							case MeasureMode.Flush:
							{
								if(composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}

								break;
							}
						}
					}
					break;

					case MeasureState.FreshBreak:
					{
						_freshBreak = true;
						
						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.MasterFlush:
							case MeasureMode.Flush:
							{
								if(composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}

								break;
							}
						}
					}
					break;

					case MeasureState.CheckOffset:
					{
						float test = height;
						
						if ( _margins != null )
						{
							test += _margins.Top + _margins.Bottom;
						}

						// The height plus vertical margins must fit in the remaining height. For
						// example, remaining 100 and fixed height 120 give BreakBefore. _state
						// becomes FreshBreak, so the caller's next call, presumably on a new page,
						// measures again from there.
						if ( composition.ResidualHeight < test )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						else
						{
							_state = MeasureState.Create;
						}
					}
					break;

					case MeasureState.Create:
					{
						siteComposition = new Composition ();
						siteComposition.Parent = composition;
						siteComposition.Left = composition.Scene.Left;
						siteComposition.Top = composition.Scene.Top;
						siteComposition.Width = width;
						siteComposition.Height = height;
						siteComposition.Borders = _borders;
						siteComposition.Margins = _margins;
						siteComposition.Paddings = _paddings;
						siteComposition.Background = _background;
					
						if ( _panel == null )
						{
							// In flow, the child starts below what the parent has already filled,
							// shifted by the left and top margins.
							if ( _margins != null )
							{
								siteComposition.Left += _margins.Left;
								siteComposition.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								siteComposition.Top += composition.ActiveHeight;
							}
						}
						else
						{
							// Inside a panel, position and rotation come from this site's attached
							// "Left", "Top" and "Angle" values. Each defaults to 0 and must be
							// stored as a float, because GetValue casts directly.
							PropertyCollection pc = _panel.AttachedProperties[this];
							
							siteComposition.Left += pc.GetValue ( "Left", 0f );
							siteComposition.Top += pc.GetValue ( "Top", 0f );
							siteComposition.RotationAngle = pc.GetValue ( "Angle", 0f );
						}

						siteComposition.ResetScene ();
					
						_state = MeasureState.Layout;
					}
					break;

					case MeasureState.Layout:
					{
						foreach(Element element in _content)
						{
							// Children are always measured in MasterFlush mode, and their results
							// are ignored. Content that does not fit is not carried over to
							// another page from here.
							element.Measure ( siteComposition, graphics, MeasureMode.MasterFlush );
						}
					
						composition.Content.Add(siteComposition);
					
						// Only in-flow sites advance the parent's filled height, by their height
						// plus vertical margins. Panel-placed sites overlay without consuming
						// space.
						if ( _panel == null )
						{
							composition.ActiveHeight += height;
						
							if ( _margins != null )
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}

						_state = MeasureState.End;
					}
					break;

					case MeasureState.Flush:
						continue;

					case MeasureState.End:
						// _state stays End afterward, so later calls return Ok at once without
						// creating another composition.
						return MeasureResult.Ok;
				}
			}
		}

		/// <summary>
		/// Visits in pre-order: the site itself, then each child recursively, then the exit
		/// notification.
		/// </summary>
		public override void Process ( Visitor visitor )
		{
			visitor.Process ( this );
			
			foreach ( Element e in _content )
			{
				e.Process ( visitor );
			}

			visitor.Exit ( this );
		}

		#endregion // Overriden Public

		/// <summary>
		/// A null parent throws; calling it again replaces the previous parent.
		/// </summary>
		public void InitializeParent ( object parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException ( "parent" );
			}

			this.parent = parent;
		}

		#endregion // Properties

		#region Properties

		#region Overriden Public

		public override ElementType Type
		{
			get
			{
				return ElementType.Site;
			}
		}

		#endregion // Overriden Public

		#endregion // Properties

		#region Fields

		static private Margins DefaultMargins = new Margins ();
		static private Borders DefaultBorders = new Borders ();

		#endregion // Fields
	}

	#endregion // Site Class
}
