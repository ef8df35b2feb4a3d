namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// A width given in points.
	/// </summary>
	public sealed class FixedWidth : Width
	{
		private float _value;

		public FixedWidth(float value)
		{
			_value = value;
		}

		public float Value
		{
			get { return _value; }
		}

		internal override WidthType Type
		{
			get { return WidthType.Fixed; }
		}
	}
}
