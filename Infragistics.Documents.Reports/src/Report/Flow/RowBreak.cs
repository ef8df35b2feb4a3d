/*
 * Marks a row break inside a flow and has no content of its own; visitors get Process and then
 * Exit at once, and the element reports ElementType.FlowRowBreak.
 */
using Infragistics.Documents.Reports.Report;


namespace Infragistics.Documents.Reports.Report.Flow
{
	internal class RowBreak : Element
	{
		#region Constructor

		//
		// Constructor
		//
		public RowBreak(Report report)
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
				return ElementType.FlowRowBreak;
			}
		}
		#endregion Type

		#endregion Public Properties

		#endregion Properties
	}
}
