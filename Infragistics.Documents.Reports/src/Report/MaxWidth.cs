namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Represents the maximum width constant.
	/// </summary>
	/// <seealso cref="Width">Width</seealso>
	public sealed class MaxWidth : Width
	{
		private static readonly MaxWidth instance;

		// static constructor
		static MaxWidth()
		{
			instance = new MaxWidth();
		}

		private MaxWidth() {}

		/// <summary>
		/// Gets the maximum width constant instance.
		/// </summary>
		public static MaxWidth Instance
		{
			get { return instance; }
		}

		internal override WidthType Type
		{
			get { return WidthType.Max; }
		}
	}
}
