namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Represents the automatic height constant.
	/// </summary>
	/// <seealso cref="Height">Height</seealso>
	public sealed class AutoHeight : Height
	{
		private static readonly AutoHeight instance;

		// static constructor
		static AutoHeight()
		{
			instance = new AutoHeight();
		}

		private AutoHeight() {}

		/// <summary>
		/// Gets the automatic height constant instance.
		/// </summary>
		public static AutoHeight Instance
		{
			get { return instance; }
		}

		internal override HeightType Type
		{
			get { return HeightType.Auto; }
		}
	}
}
