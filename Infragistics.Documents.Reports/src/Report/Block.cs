namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Base class for blocks.
	/// </summary>
	internal abstract class Block : Infragistics.Documents.Reports.Report.Element, Infragistics.Documents.Reports.Report.IBlock
	{
		/// <summary>
		/// Constructs a block.
		/// </summary>
		/// <param name="report">the report</param>
		public Block(Report report)
			: base(report)
		{
		}

		/// <summary>
		/// Gets or sets the margins.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Margins Margins
		{
			get
			{
				// Reading Margins creates and stores an instance, so reading alone marks the block
				// as having its own margins.
				if (_margins == null)
				{
					_margins = new Margins();
				}
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		/// <summary>
		/// Gets the margins resolved.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Margins MarginsResolved
		{
			get
			{
				// Reads without creating anything; unset blocks share one static default, which
				// must not be modified.
				if (_margins == null)
				{
					return Block.DefaultMargins;
				}
				return _margins;
			}
		}

		// fields
		protected  Infragistics.Documents.Reports.Report.Margins _margins;
		private static Infragistics.Documents.Reports.Report.Margins DefaultMargins = new Infragistics.Documents.Reports.Report.Margins();
	}
}
