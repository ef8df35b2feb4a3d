namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A height given in percent of the space the parent offers, optionally kept within a constraint.
	/// </summary>
	public sealed class RelativeHeight : Height
	{
		private float _value;
		private Constraint _constraint;

		public RelativeHeight(float value)
		{
			_value = value;
		}

		public RelativeHeight(float value, Constraint constraint)
		{
			_value = value;
			_constraint = constraint;
		}

		/// <summary>
		/// A relative height kept between min and max points.
		/// </summary>
		public RelativeHeight(float value, float min, float max)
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

		internal override HeightType Type
		{
			get { return HeightType.Relative; }
		}
	}
}
