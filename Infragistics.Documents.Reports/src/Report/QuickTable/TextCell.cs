/*
 * A table cell holding text in one font and brush. Measure splits the content into units once,
 * then lays them into a QuickTextComposition, possibly over several calls. _marker records how
 * many units are placed, so each call continues where the last stopped. Align positions the
 * laid-out lines, then moves them to the report's file buffer when there is one. Reset clears the
 * units and the marker so the next Measure starts from the beginning.
 */
using System;
using Infragistics.Documents.Reports.Report.QuickText;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	internal class TextCell : QuickTableCell, ITextCell
	{
		#region Initialization

		public TextCell(Report report, String content)
			: base(report)
		{
			// Defaults are Arial and a black brush; both properties reject null.
			this._font = Graphics.Fonts.Arial;
			this._brush = Graphics.Brushes.Black;
			this._content = content;
		}

		#endregion

		#region Private Fields

		private String _content;
		private Graphics.Font _font;
		private Graphics.Brush _brush;
		private float _indent;
		private float _interval;
		private UnitCollection _units;
		/// <summary>
		/// Index of the first unit not yet laid out: 0 before layout, equal to the unit count once
		/// all are placed.
		/// </summary>
		private Int32 _marker;
		private IQuickTableRow parent;

		#endregion

		#region Public Properties

		public Graphics.Brush Brush
		{
			get { return this._brush; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				this._brush = value;
			}
		}

		public String Content
		{
			get { return this._content; }
		}

		public Graphics.Font Font
		{
			get { return this._font; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				this._font = value;
			}
		}

		public float Indent
		{
			get { return this._indent; }
			set { this._indent = value; }
		}

		public float Interval
		{
			get { return this._interval; }
			set { this._interval = value; }
		}

		#endregion

		#region Implementation of ITextCell

		public IQuickTableRow Parent
		{
			get { return this.parent; }
		}

		public void InitializeParent(IQuickTableRow parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			this.parent = parent;
		}

		#endregion

		#region Overriding of QuickTableCell

		public override void Align(Projection.Area area)
		{
			if (area is Projection.QuickText.QuickTextComposition)
			{
				Projection.QuickText.QuickTextComposition comp = (Projection.QuickText.QuickTextComposition)area;

				// Uses the First and Last flags set in Measure; lines are attached only after
				// alignment.
				QuickText.QuickText.Align(
					comp,
					this._indent,
					this._interval,
					this.AlignmentResolved.Horizontal,
					this.AlignmentResolved.Vertical,
					comp.First,
					comp.Last);

				if (this._report.FileBuffer != null)
				{
					comp.Attach(this._report.FileBuffer);
				}
			}
		}

		public override MeasureResult Measure(Projection.Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
		{
			Projection.QuickText.QuickTextComposition comp = null;

			// Sets the cell font on graphics before ComposeUnits and ComposeBody receive it.
			graphics.Font = this._font;
			graphics.CharSpacing = 0f;

			while (true)
			{
				switch (this._state)
				{
					case MeasureState.End:
						// Units are released once layout ends; the cell then keeps returning Ok
						// while _state stays End.
						this._units = null;
						return MeasureResult.Ok;

					case MeasureState.Start:
						this._freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								this._state = MeasureState.Create;
								break;
						}
						// Units are composed once and reused by later calls after a break.
						if (this._units == null)
						{
							this._units = QuickText.QuickText.ComposeUnits(this._content, graphics);
						}
						break;

					case MeasureState.FreshBreak:
						this._freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								this._state = MeasureState.Create;
								break;
						}
						break;

					case MeasureState.CheckOffset:
						// Only the margins are checked here, not the text height, which
						// ComposeBody handles during layout.
						float offsetHeight = this.MarginsResolved.Top + this.MarginsResolved.Bottom;
						if (composition.Scene.Height < offsetHeight)
						{
							this._state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						this._state = MeasureState.Create;
						break;

					case MeasureState.Create:
						comp = new Projection.QuickText.QuickTextComposition(this._font, this._brush);
						comp.Parent = composition;
						comp.Left = composition.Scene.Left + this.MarginsResolved.Left;
						comp.Top = composition.Scene.Top + this.MarginsResolved.Top;
						comp.Width = this._activeWidth - this.MarginsResolved.Left - this.MarginsResolved.Right;
						// The composition takes all remaining height; after layout it is trimmed
						// by ResidualHeight.
						comp.Height = composition.Scene.Height - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
						comp.Borders = this._borders;
						comp.Margins = this.MarginsResolved;
						comp.Paddings = this._paddings;
						comp.Background = this._background;
						comp.ResetScene();

						if (mode == MeasureMode.Normal)
						{
							this._state = MeasureState.Layout;
						}
						else
						{
							this._state = MeasureState.Flush;
						}
						break;

					case MeasureState.Layout:
						var crushed = false;
						// A local copy, advanced by ComposeBody, so this._marker still holds the
						// start index when First is computed.
						var marker = this._marker;
						var result = QuickText.QuickText.ComposeBody(
							comp,
							graphics,
							this._units,
							this._indent,
							this._interval,
							ref marker,
							false);

						if (result != MeasureResult.Ok)
						{
							// Text that fails again right after a fresh break is composed in
							// forced mode rather than requesting another break.
							if (this._freshBreak && result == MeasureResult.BreakBefore)
							{
								comp.Lines.Clear();
								QuickText.QuickText.ComposeBody(
									comp,
									graphics,
									this._units,
									this._indent,
									this._interval,
									ref marker,
									true);
							}
							else
							{
								if (result == MeasureResult.BreakBefore)
								{
									this._state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
								else
								{
									// Any other non-Ok result keeps the part that fit and returns
									// ContentBreak; the next call continues from the new marker.
									crushed = true;
								}
							}
						}
						composition.Content.Add(comp);
						if (comp.ResidualHeight > 0f)
						{
							comp.Height -= comp.ResidualHeight;
						}
						comp.ResetScene();
						// With 40 units and a first call stopping at 25: First true, Last false,
						// marker 25. The next call gives First false and Last true.
						comp.First = this._marker == 0;
						comp.Last = marker == this._units.Count;
						this._marker = marker;
						if (crushed)
						{
							this._state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						this._state = MeasureState.End;
						break;

					case MeasureState.Flush:
						// Flush modes place all remaining units in forced mode and never request a
						// break.
						var count = this._marker;
						QuickText.QuickText.ComposeBody(
							comp,
							graphics,
							this._units,
							this._indent,
							this._interval,
							ref count,
							true);
						composition.Content.Add(comp);
						if (comp.ResidualHeight > 0f)
						{
							comp.Height -= comp.ResidualHeight;
						}
						comp.ResetScene();
						comp.First = this._marker == 0;
						comp.Last = count == this._units.Count;
						this._marker = count;
						this._state = MeasureState.End;
						break;
				}
			}
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override void Reset()
		{
			// Clears the composed units and position so the next Measure recomposes from unit 0.
			this._units = null;
			this._marker = 0;

			base.Reset();
		}

		public override ElementType Type
		{
			get { return ElementType.QuickTableTextCell; }
		}

		#endregion
	}
}
