/*
 * A table cell that shows an image scaled to the cell's usable width. Measure derives the height
 * from the image's aspect ratio plus paddings and half border widths. It then adds an ImageArea to
 * the composition, or returns BreakBefore when the image and margins do not fit. _state persists
 * between Measure calls, so a call after a break resumes at FreshBreak. Align later moves the
 * image down inside its area for middle or bottom alignment.
 */
using System;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	internal class ImageCell : QuickTableCell, IImageCell
	{
		#region Initialization

		public ImageCell(Report report, Graphics.Image image)
			: base(report)
		{
			this._image = image;
			// Fully opaque by default.
			this._alpha = 1F;
		}

		#endregion

		#region Private Fields

		private Graphics.Image _image;
		private Graphics.Color _transparentColor;
		private float _alpha;
		private IQuickTableRow parent;

		#endregion

		#region Public Properties

		public float Alpha
		{
			get { return this._alpha; }
			set
			{
				if (value < 0f || value > 1f)
				{
					// Values outside [0, 1] throw and leave the previous alpha in place.
					throw new ArgumentOutOfRangeException(null, "[0.0, 1.0]");
				}

				this._alpha = value;
			}
		}

		public Graphics.Image Image
		{
			get { return this._image; }
		}

		public IQuickTableRow Parent
		{
			get { return this.parent; }
		}

		public Graphics.Color TransparentColor
		{
			get { return this._transparentColor; }
			set { this._transparentColor = value; }
		}

		#endregion

		#region Implementation of IImageCell

		public void InitializeParent(IQuickTableRow parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			this.parent = parent;
		}

		public void SetTransparentColor(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// "Auto" uses the top-left pixel's colour as the transparent colour; any other string
			// is parsed as a colour.
			if (value == "Auto")
			{
				this._transparentColor = this._image.GetPixel(0, 0);
			}
			else
			{
				this._transparentColor = Graphics.Color.Parse(value);
			}
		}

		#endregion

		#region Overriding of QuickTableCell

		public override void Align(Projection.Area area)
		{
			// Only image areas with a non-zero image size are offset; top alignment keeps the
			// default offset.
			if (area is Projection.Image.ImageArea && this._image.Width > 0 && this._image.Height > 0)
			{
				switch (this.AlignmentResolved.Vertical)
				{
					case Infragistics.Documents.Reports.Report.Alignment.Top:
						break;

					case Infragistics.Documents.Reports.Report.Alignment.Middle:
						((Projection.Image.ImageArea)area).OffsetY = (area.Scene.Height - (float)this._image.Height / (float)this._image.Width * area.Scene.Width) / 2;
						break;

					case Infragistics.Documents.Reports.Report.Alignment.Bottom:
						((Projection.Image.ImageArea)area).OffsetY = area.Scene.Height - (float)this._image.Height / (float)this._image.Width * area.Scene.Width;
						break;
				}
			}
		}

		public override MeasureResult Measure(Projection.Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
		{
			Projection.Image.ImageArea image = null;

			// Usable width is the active width minus the left and right margins, floored at 0.
			var width = this._activeWidth - this.MarginsResolved.Left - this.MarginsResolved.Right;
			if (width < 0f)
				width = 0f;

			var height = 0f;

			// Example: width 100 with paddings of 5 on each side and no borders gives imageWidth
			// 90. A 300x150 image then gives 45, plus 5+5 vertical padding, for a height of 55.
			if (this._image.Width != 0)
			{
				var imageWidth = width;

				if (this._paddings != null)
				{
					imageWidth -= this._paddings.Left + this._paddings.Right;
				}

				if (this.BordersResolved.HasLeft && this.BordersResolved.Left.Pen != null)
				{
					imageWidth -= this.BordersResolved.Left.Pen.Width / 2F;
				}

				if (this.BordersResolved.HasRight && this.BordersResolved.Right.Pen != null)
				{
					imageWidth -= this.BordersResolved.Right.Pen.Width / 2F;
				}

				height = (float)this._image.Height / (float)this._image.Width * imageWidth;

				if (this._paddings != null)
				{
					height += this._paddings.Top + this._paddings.Bottom;
				}

				if (this.BordersResolved.HasTop && this.BordersResolved.Top.Pen != null)
				{
					height += this.BordersResolved.Top.Pen.Width / 2F;
				}

				if (this.BordersResolved.HasBottom && this.BordersResolved.Bottom.Pen != null)
				{
					height += this.BordersResolved.Bottom.Pen.Width / 2F;
				}
			}
			else
			{
				// A zero-width image cannot be scaled, so its pixel height is converted to points
				// instead.
				height = Utils.Converter.PixelsToPoints(this._image.Height);
			}

			if (height < 0f)
				height = 0f;

			// Runs state to state until a return; a finished cell stays in End and returns Ok
			// without adding the image again.
			while (true)
			{
				switch (this._state)
				{
					case MeasureState.Start:
						this._freshBreak = false;
						// Normal mode checks that the image fits first; both flush modes skip the
						// check and create the area directly.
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
						var offsetHeight = height + this.MarginsResolved.Top + this.MarginsResolved.Bottom;

						// Image plus vertical margins taller than the space left forces a break
						// before the cell; the next call resumes at FreshBreak.
						if (composition.Scene.Height < offsetHeight)
						{
							this._state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						this._state = MeasureState.Create;
						break;

					case MeasureState.Create:
						image = new Projection.Image.ImageArea(this._image, this._transparentColor, this._alpha, true);
						image.Parent = composition;
						image.Left = composition.Scene.Left + this.MarginsResolved.Left;
						image.Top = composition.Scene.Top + this.MarginsResolved.Top;
						image.Width = width;
						image.Height = height;
						image.Borders = this._borders;
						image.Margins = this.MarginsResolved;
						image.Paddings = this._paddings;
						image.Background = this._background;
						image.ResetScene();
						this._state = MeasureState.Layout;
						break;

					case MeasureState.Layout:
						// The area is added once; the End state then returns Ok.
						composition.Content.Add(image);
						this._state = MeasureState.End;
						break;

					case MeasureState.End:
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
			get { return ElementType.QuickTableImageCell; }
		}

		#endregion
	}
}
