namespace Infragistics.Documents.Reports.Report.QuickText
{
	internal class EOL : Infragistics.Documents.Reports.Report.QuickText.Unit
	{
		#region Methods and constructors
		public EOL()
		{
		}
		#endregion

		#region Properties and indexers
		public override UnitType Type
		{
			get
			{
				return UnitType.EOL;
			}
		}

		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickText
{
	internal class Line
	{
		#region Methods and constructors
		public Line()
		{
			_units = new Infragistics.Documents.Reports.Report.QuickText.UnitCollection();
		}
		#endregion

		#region Properties and indexers
		public int ActiveCount
		{
			get
			{
				return _activeCount;
			}
			set
			{
				_activeCount = value;
			}
		}

		public float ActiveWidth
		{
			get
			{
				return _activeWidth;
			}
			set
			{
				_activeWidth = value;
			}
		}

		public float Indent
		{
			get
			{
				return _indent;
			}
			set
			{
				_indent = value;
			}
		}

		public Infragistics.Documents.Reports.Report.QuickText.UnitCollection Units
		{
			get
			{
				return _units;
			}
		}

		public bool Wrapped
		{
			get
			{
				return _wrapped;
			}
			set
			{
				_wrapped = value;
			}
		}

		#endregion

		#region Fields

		private Infragistics.Documents.Reports.Report.QuickText.UnitCollection _units;

		private float _indent;

		private float _activeWidth;

		private int _activeCount;

		private bool _wrapped;
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickText
{
	internal class LineCollection : System.Collections.Generic.List<Infragistics.Documents.Reports.Report.QuickText.Line>
	{
		#region Methods and constructors
		public LineCollection()
		{
		}
		
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickText
{
	internal class Space : Infragistics.Documents.Reports.Report.QuickText.Unit
	{
		#region Methods and constructors
		public Space()
		{
		}
		#endregion

		#region Properties and indexers
		public override UnitType Type
		{
			get
			{
				return UnitType.Space;
			}
		}

		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickText
{
	internal abstract class Unit
	{
		#region Methods and constructors
		protected Unit()
		{
		}

		
		#endregion

		#region Properties and indexers
		/// <summary>
		/// Extra width is kept apart from Width, so the measured width stays unchanged when extra
		/// space is added to a unit.
		/// </summary>
		public float ExtraWidth
		{
			get
			{
				return _extraWidth;
			}
			set
			{
				_extraWidth = value;
			}
		}

		public float Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}

		public abstract UnitType Type
		{
			get;
		}

		#endregion

		#region Fields
		
		protected float _extraWidth;
		
		protected float _width;
		#endregion
	}
}
