/*
 * Represents a forced page break in the report's element tree. Measuring it finishes at once, and
 * in normal layout it tells the caller to start a new page. Visitors see it as a leaf with no
 * children.
 */
using System;

using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	#region PageBreak Class

	internal class PageBreak : Element
	{
		#region Constructor

		public PageBreak ( Report report ) : base ( report )
		{
		}

		#endregion // Constructor

		#region Methods

		#region Public

		public override MeasureResult Measure ( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			_state = MeasureState.End;

			// Only MeasureMode.Normal reports PageBreak. Every other mode, such as the flush
			// modes, gets Ok, so flushing content never starts a new page here.
			return mode == MeasureMode.Normal ? MeasureResult.PageBreak : MeasureResult.Ok;
		}

		public override void Process ( Visitor visitor )
		{
			visitor.Process ( this );
			visitor.Exit ( this );
		}

		#endregion // Public

		#endregion // Methods

		#region Properties

		#region Overriden Public
		
		public override ElementType Type
		{
			get
			{
				return ElementType.PageBreak;
			}
		}

		#endregion // Overriden Public

		#endregion // Properties
	}

	#endregion // PageBreak Class
}
