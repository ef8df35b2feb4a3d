using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Represents a constraint with minimum and maximum values.
    /// </summary>
    public class Constraint
    {
		#region Variables

		private float _min;
		private float _max;

		#endregion // Variables

		#region Constructor

		/// <summary>
		/// Initializes an instance of the <see cref="Constraint" /> class.
		/// </summary>
		public Constraint()
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Constraint" /> class with the specified values.
		/// </summary>
		/// <param name="min">minimum value of the some property that is constrained to this object.</param>
		/// <param name="max">maximum value of the some property that is constrained to this object.</param>
		public Constraint(float min, float max)
		{
			_min = min;
			_max = max;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		/// <value>The maximum value.</value>
		public float Max
		{
			get { return _max; }
			set { _max = value; }
		}

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		/// <value>The minimum value.</value>
		public float Min
		{
			get { return _min; }
			set { _min = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Applies the constraint to the specified value.
		/// </summary>
		/// <param name="value">The value to which apply the constraint.</param>
		/// <returns>Returns value to which the constraint was applied.</returns>
		public float Apply(float value)
		{
			if (value > _max)
			{
				value = _max;
			}
			if (value < _min)
			{
				value = _min;
			}
			return value;
		}

		#endregion // Methods
    }
}
