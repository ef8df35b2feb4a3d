namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A height given in points.
	/// </summary>
	public sealed class FixedHeight : Height
	{
		private float _value;

		public FixedHeight(float value)
		{
			_value = value;
		}

		public float Value
		{
			get { return _value; }
		}

		internal override HeightType Type
		{
			get { return HeightType.Fixed; }
		}
	}
}
