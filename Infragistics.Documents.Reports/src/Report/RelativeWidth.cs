namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A width given in percent of the space the parent offers, optionally kept within a constraint.
	/// </summary>
	public sealed class RelativeWidth : Width
	{
		private float _value;
		private Constraint _constraint;

		public RelativeWidth(float value)
		{
			_value = value;
		}

		public RelativeWidth(float value, Constraint constraint)
		{
			_value = value;
			_constraint = constraint;
		}

		/// <summary>
		/// A relative width kept between min and max points.
		/// </summary>
		public RelativeWidth(float value, float min, float max)
			: this(value, new Constraint(min, max))
		{
		}

		public float Value
		{
			get { return _value; }
		}

		public Constraint Constraint
		{
			get { return _constraint; }
		}

		internal override WidthType Type
		{
			get { return WidthType.Relative; }
		}
	}
}
