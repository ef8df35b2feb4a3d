using Infragistics.Documents.Reports.Report;


namespace Infragistics.Documents.Reports.Report.Flow
{
	/// <summary>
	/// Ends the current column of a flow; the content after it starts in the next column.
	/// </summary>
	internal class FlowColumnBreak : Element
	{
		#region Constructor

		//
		// Constructor
		//
		public FlowColumnBreak(Report report)
			: base(report)
		{

		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		#region Process

		//
		// Process the visitor
		//
		public override void Process(Visitor visitor)
		{
			// Visitors get Process and Exit back to back because a column break has no children.
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion Process

		#endregion Public Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Type

		public override ElementType Type
		{
			get
			{
				return ElementType.FlowColumnBreak;
			}
		}
		#endregion Type

		#endregion Public Properties

		#endregion Properties
	}
}
