/*
 * Holds a closed range from Min to Max and clamps values into it with Fit; both ends start at zero
 * unless given.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	internal class Bounds
	{
		#region Variables

		private float _min;
		private float _max;

		#endregion // Variables

		#region Constructor

		public Bounds()
		{
		}

		public Bounds(float min, float max)
		{
			_min = min;
			_max = max;
		}

		#endregion // Constructor

		#region Properties

		public float Max
		{
			get { return _max; }
			set { _max = value; }
		}

		public float Min
		{
			get { return _min; }
			set { _min = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Max is tested before Min, so when Min exceeds Max the result is Min: with min 10 and max
		/// 5, a value of 7 becomes 5 and then 10.
		/// </summary>
		public float Fit(float value)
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
