using System;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Basic class for a block with paddings, border and backgrounds.
	/// </summary>
	internal abstract class DecoratedBlock : Infragistics.Documents.Reports.Report.Block
	{
		// the blocks width 
		protected  Infragistics.Documents.Reports.Report.Width _width;

		// the blocks height 
		protected  Infragistics.Documents.Reports.Report.Height _height;

		// the paddings 
		protected  Infragistics.Documents.Reports.Report.Paddings _paddings;

		// the background 
		protected  Infragistics.Documents.Reports.Report.Background _background;

		// the borders 
		private Infragistics.Documents.Reports.Report.Borders _borders;

		private static Infragistics.Documents.Reports.Report.Borders DefaultBorders = new Infragistics.Documents.Reports.Report.Borders();

		/// <summary>
		/// Constructs a block.
		/// </summary>
		/// <param name="report">the report</param>
		public DecoratedBlock(Report report)
			: base(report)
		{
			// New blocks take the maximum width and automatic height, so Width and Height are
			// never null.
			_width = MaxWidth.Instance;
			_height = AutoHeight.Instance;
		}

		/// <summary>
		/// Gets or sets the background.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Background Background
		{
			get
			{
				if (_background == null)
				{
					_background = new Background();
				}
				return _background;
			}
			set
			{
				_background = value;
			}
		}

		/// <summary>
		/// Gets or sets the borders.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Borders Borders
		{
			get
			{
				if (_borders == null)
				{
					_borders = new Borders();
				}
				return _borders;
			}
			set
			{
				// Unlike Background and Paddings, Borders, Width and Height reject null, so they
				// always have a value.
				if (value == null)
					throw new ArgumentNullException();
				_borders = value;
			}
		}

		/// <summary>
		/// Gets resolved borders.
		/// </summary>
		protected internal Infragistics.Documents.Reports.Report.Borders BordersResolved
		{
			get
			{
				if (_borders == null)
				{
					// Unset blocks share one static default borders object; callers must not
					// change it.
					return DecoratedBlock.DefaultBorders;
				}
				return _borders;
			}
		}

		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Height Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_height = value;
			}
		}

		/// <summary>
		/// Gets or sets the paddings.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Paddings Paddings
		{
			get
			{
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}
				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}

		/// <summary>
		/// Gets or sets the width
		/// </summary>
		public Infragistics.Documents.Reports.Report.Width Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_width = value;
			}
		}
	}
}
