using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Flow
{
	/// <summary>
	/// Provides column pattern.
	/// <seealso cref="FlowPattern"/>
	/// <seealso cref="IFlow"/>
	/// <seealso cref="IFlowColumn"/>
	/// </summary>
	public class ColumnPattern
	{
		#region Member Variables

		/// <summary>
		/// Fields stay null until read or set, except alignment and borders, which the constructor
		/// creates and the setters keep non-null.
		/// </summary>
		private ContentAlignment _alignment;
		private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor that creates new instance of <see cref="ColumnPattern"/> class.
		/// </summary>
		public ColumnPattern()
		{
			_alignment = new ContentAlignment();
			_borders = new Borders();
		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		#region Apply 

		/// <summary>
		/// Applies pattern to flow column.
		/// </summary>
		/// <param name="column"><see cref="IFlowColumn"/> to apply pattern.</param>
		public void Apply(IFlowColumn column)
		{
			// Every field is handed to the column as the same instance, so later edits to this
			// pattern's objects show up in every column it was applied to.
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			column.Alignment = _alignment;
			column.Borders = _borders;
			// Margins, paddings and background are passed as the raw fields, so a member never
			// read or set reaches the column as null rather than as a fresh default.
			column.Margins = _margins;
			column.Paddings = _paddings;
			column.Background = _background;
		}

		#endregion Apply

		#endregion Public Methods

		#endregion Methods

		#region Properties

		#region Public Properties 
		
		#region Alignment

		/// <summary>
		/// Gets ContentAlignment which determines horizontal and vertical alignment of column content in each flow column. 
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
				// Alignment and borders reject null because the constructor guarantees them; the
				// lazily created members accept null and rebuild a default on the next read.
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
		/// Gets/sets <see cref="Background"/> instance which determines the background of flow column.
		/// </summary>
		public Background Background
		{
			get
			{
				// Reading the property creates a default instance, which changes what Apply passes
				// on afterwards.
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
		/// Gets set of column borders. 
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
		/// Gets set of column margins. 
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
