namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Represents the maximum height constant.
	/// </summary>
	/// <seealso cref="Height">Height</seealso>
	public sealed class MaxHeight : Height
	{
		private static readonly MaxHeight instance;

		// static constructor
		static MaxHeight()
		{
			instance = new MaxHeight();
		}

		private MaxHeight() {}

		/// <summary>
		/// Gets the maximum height constant instance.
		/// </summary>
		public static MaxHeight Instance
		{
			get { return instance; }
		}

		internal override HeightType Type
		{
			get { return HeightType.Max; }
		}
	}
}
