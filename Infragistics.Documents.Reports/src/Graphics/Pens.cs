namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Shared pens.
	/// </summary>
	public static class Pens
	{
		private static readonly Pen _black = CreateBlack();

		/// <summary>
		/// A sealed one-point solid black pen.
		/// </summary>
		public static Pen Black
		{
			get { return _black; }
		}

		private static Pen CreateBlack()
		{
			Pen pen = new Pen(Colors.Black, 1.0f);
			pen.Seal();
			return pen;
		}
	}
}
