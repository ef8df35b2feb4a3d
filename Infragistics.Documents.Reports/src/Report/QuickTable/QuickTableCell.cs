/*
 * Holds the layout settings shared by table cells: alignment, borders, margins, paddings,
 * background, column span, and the width assigned for the current layout. The public style getters
 * create an empty object on first read, so reading one makes that setting explicit for this cell.
 * The Resolved getters return shared static defaults instead, without storing anything. Reset
 * clears the active width and then defers to the base element.
 */
#region Using directives

using System;
using Infragistics.Documents.Reports.Report.Projection;

#endregion Using directives

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	//  QuickTableCell
	//-----------------------------
	internal abstract class QuickTableCell : Element
	{
		#region Member variables

		protected ContentAlignment _alignment;
		protected Borders _borders;
		private Margins _margins;
		protected Paddings _paddings;
		protected Background _background;
		protected int _colSpan;
		/// <summary>
		/// Outer width for the current layout, set through ActiveWidth; ContainerCell subtracts the
		/// left and right margins from it to size its content.
		/// </summary>
		protected float _activeWidth;

		#endregion Member variables

		#region Constructors

		public QuickTableCell(Report report) : base(report)
		{
			_colSpan = 1;
		}

		#endregion Constructors

		#region Properties

		#region ActiveWidth

		public float ActiveWidth
		{
			get { return _activeWidth; }
			set { _activeWidth = value; }
		}

		#endregion ActiveWidth

		#region Alignment

		public ContentAlignment Alignment
		{
			get 
			{ 
				// Once this getter has created an instance, AlignmentResolved returns it instead
				// of the default.
				if (_alignment == null)
					_alignment = new ContentAlignment();

				return _alignment;
			}

			set { _alignment = value; }
		}

		#endregion Alignment

		#region AlignmentResolved

		internal ContentAlignment AlignmentResolved
		{
			get 
			{ 
				// The default is returned without being stored, so reading here leaves the cell's
				// own value unset.
				if (_alignment == null) return DefaultAlignment;

				return _alignment;
			}
		}

		#endregion AlignmentResolved

		#region Background

		public Background Background
		{
			get 
			{ 
				if (_background == null)
					_background = new Background();

				return _background;
			}

			set { _background = value; }
		}

		#endregion Background

		#region Borders

		public Borders Borders
		{
			get 
			{ 
				if (_borders == null)
					_borders = new Borders();

				return _borders;
			}

			set { _borders = value; }
		}

		#endregion Borders

		#region BordersResolved

		internal Borders BordersResolved
		{
			get 
			{ 
				if (_borders == null) return DefaultBorders;

				return _borders;
			}
		}

		#endregion BordersResolved

		#region ColSpan

		public int ColSpan
		{
			get { return _colSpan; }
			set 
			{ 
				// A cell spans at least one column; the constructor starts at 1.
				if (value < 1) throw new ArgumentOutOfRangeException(null, "[1, ...]");

				_colSpan = value; 
			}
		}

		#endregion ColSpan

		#region Paddings

		public Paddings Paddings
		{
			get 
			{ 
				if (_paddings == null)
					_paddings = new Paddings();

				return _paddings;
			}

			set { _paddings = value; }
		}

		#endregion Paddings

		#region Margins

		public Margins Margins
		{
			get 
			{ 
				if (_margins == null)
					_margins = new Margins();

				return _margins;
			}

			set { _margins = value; }
		}

		#endregion Margins

		#region MarginsResolved

		internal Margins MarginsResolved
		{
			get 
			{ 
				if (_margins == null) return DefaultMargins;

				return _margins;
			}
		}

		#endregion MarginsResolved

		#endregion Properties

		#region Methods

		#region Align

		/// <summary>
		/// Does nothing by default; ContainerCell overrides it.
		/// </summary>
		public virtual void Align(Area area) {}

		#endregion Align

		#region Reset

		public override void Reset()
		{
			_activeWidth = 0;

			base.Reset();
		}

		#endregion Reset

		#region Statics

		/// <summary>
		/// Shared by every cell as the fallback for unset values.
		/// </summary>
		private static Margins DefaultMargins = new Margins();
		/// <summary>
		/// These defaults are single shared instances, so a change made through an object returned
		/// by a Resolved getter applies to every cell without its own value.
		/// </summary>
		private static ContentAlignment DefaultAlignment = new ContentAlignment();
		private static Borders DefaultBorders = new Borders();

		#endregion Statics

		#endregion Methods
	}
}
