using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.Flow
{
	/// <summary>
	/// One column of a flow: its width, decoration and the alignment of the content the flow
	/// pours into it. ActiveWidth is the width the flow worked out for the current layout.
	/// </summary>
	internal class FlowColumn : DecoratedBlock, IFlowColumn
	{
		private static readonly ContentAlignment DefaultAlignment = new ContentAlignment();

		private Flow _flow;
		private ContentAlignment _alignment;
		private float _activeWidth;

		public FlowColumn(Report report, Flow flow) : base(report)
		{
			_flow = flow;
		}

		public Flow Flow
		{
			get { return _flow; }
		}

		public ContentAlignment Alignment
		{
			get
			{
				if (_alignment == null)
					_alignment = new ContentAlignment();
				return _alignment;
			}
			set { _alignment = value; }
		}

		internal ContentAlignment AlignmentResolved
		{
			get { return _alignment ?? DefaultAlignment; }
		}

		public float ActiveWidth
		{
			get { return _activeWidth; }
			set { _activeWidth = value; }
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override void Reset()
		{
			_activeWidth = 0f;
			base.Reset();
		}

		public override ElementType Type
		{
			get { return ElementType.FlowColumn; }
		}
	}
}
