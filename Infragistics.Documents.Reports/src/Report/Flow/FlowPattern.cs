using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Flow
{
	/// <summary>
	/// Provides the ways to inherit member values from flow pattern by flow.
	/// </summary>
	/// <seealso cref="ColumnPattern"/>
	/// <seealso cref="IFlow"/>
	public class FlowPattern
	{
		#region Member Variables

		private ContentAlignment _alignment;
		private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;
		private ColumnPattern _column;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor that creates new instance of <see cref="FlowPattern"/> class.
		/// </summary>
		public FlowPattern()
		{
			_alignment = new ContentAlignment();
			_borders = new Borders();
			// The column pattern is created once and has no setter, so callers configure it
			// through Column and it is applied to every column of each flow.
			_column = new ColumnPattern();
		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		#region Apply

		/// <summary>
		/// Applies flow pattern to specific flow.
		/// </summary>
		/// <param name="flow"><see cref="IFlow"/> to apply pattern.</param>
		public void Apply(IFlow flow)
		{
			// The flow-level members are assigned before the columns, and all of them share this
			// pattern's instances.
			if (flow == null)
			{
				throw new ArgumentNullException("flow");
			}

			flow.Alignment = _alignment;
			flow.Borders = _borders;
			// Raw fields are used here too, so an untouched margins, paddings or background member
			// is passed as null.
			flow.Margins = _margins;
			flow.Paddings = _paddings;
			flow.Background = _background;

			// The cast assumes the concrete Flow type; any other IFlow implementation throws an
			// InvalidCastException.
			foreach (FlowColumn column in ((Flow)flow).Columns)
			{
				_column.Apply(column);
			}
		}

		#endregion Apply

		#endregion Public Methods

		#endregion Methods

		#region Properties

		#region Public Properties
		
		#region Alignment

		/// <summary>
		/// Gets ContentAlignment which determines horizontal and vertical alignment of flow content in each column. 
		/// To set the property you should use <see cref="ContentAlignment"/> class.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_alignment = value;
			}
		}
		#endregion Alignment

		#region Background

		/// <summary>
		/// Gets/sets <see cref="Background"/> instance which determines the background of flow.
		/// </summary>
		public Background Background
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
		#endregion Background

		#region Borders

		/// <summary>
		/// Gets flow borders. 
		/// To set the property you should use <see cref="Borders"/> class.
		/// </summary>
		public Borders Borders
		{
			get
			{
				return _borders;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_borders = value;
			}
		}
		#endregion Borders

		#region ColumnPattern

		/// <summary>
		/// Gets the column pattern.
		/// </summary>
		public ColumnPattern Column
		{
			get
			{
				return _column;
			}
		}
		#endregion ColumnPattern

		#region Paddings

		/// <summary>
		/// Gets/sets paddings.
		/// </summary>
		public Paddings Paddings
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
		#endregion Paddings

		#region Margins

		/// <summary>
		/// Gets flow margins. 
		/// To set the property you should use <see cref="Margins"/> class.
		/// </summary>
		public Margins Margins
		{
			get
			{
				if (_margins == null)
				{
					_margins = new Margins();
				}
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}
		#endregion Margins

		#endregion Public Properties

		#endregion Properties
	}
}
