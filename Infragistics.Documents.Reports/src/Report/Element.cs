using System;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Abstract class representing a flow control Element inside a composite.
	/// </summary>
	internal abstract class Element
	{
		// the report 
		protected  Infragistics.Documents.Reports.Report.Report _report;

		// the panel, containing this element 
		protected  IPanel _panel;

		// if there is a forced fresh break element
		protected  bool _freshBreak;

		// the measure state 
		protected  MeasureState _state;

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		public abstract ElementType Type
		{
			get;
		}

		/// <summary>
		/// Constructs an element.
		/// </summary>
		/// <param name="report">the report</param>
		public Element(Report report)
		{
			_report = report;
			// A new element starts unmeasured; Measured is true only once the state reaches End.
			_state = MeasureState.Start;
		}
		/// <summary>
		/// Gets the measured status.
		/// </summary>
		public bool Measured
		{
			get
			{
				return (_state == MeasureState.End);
			}
		}

		/// <summary>
		/// Gets or sets a panel this element is inside.
		/// </summary>
		public virtual IPanel Panel
		{
			get
			{
				return _panel;
			}
			set
			{
				_panel = value;
			}
		}

		/// <summary>
		/// Gets the report.
		/// </summary>
		public virtual Infragistics.Documents.Reports.Report.Report Report
		{
			get
			{
				return _report;
			}
		}

		/// <summary>
		/// Gets the minumum width if this element is measured separately.
		/// </summary>
		/// <param name="composition">the composition used to render</param>
		/// <param name="graphics">the graphics</param>
		/// <returns>the width</returns>
		public virtual Bounds GetBounds(Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics)
		{
			// By default an element may span from zero up to the full scene width.
			return new Bounds(0, composition.Scene.Width);
		}

		// Internal Methods

		/// <summary>
		/// Performes a measure.
		/// </summary>
		/// <param name="composition">the composition</param>
		/// <param name="graphics">the graphics</param>
		/// <param name="mode">the measure mode</param>
		/// <returns>the result</returns>
		public virtual MeasureResult Measure(Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			// The base measure completes in one pass; subclasses that split across areas override
			// it.
			_state = MeasureState.End;
			return MeasureResult.Ok;
		}
		/// <summary>
		/// Called to process this element.
		/// </summary>
		/// <param name="visitor">the visitor</param>
		public virtual void Process(Visitor visitor)
		{
		}
		/// <summary>
		/// Reset this element.
		/// </summary>
		public virtual void Reset()
		{
			_state = MeasureState.Start;
		}

		/// <summary>
		/// Gets the measure size of the element.
		/// </summary>
		/// <returns>the size</returns>
		public Infragistics.Documents.Reports.Graphics.Size Measure()
		{
			// Measuring on a throwaway Letter page gives a size that does not depend on the real
			// report layout.
			Infragistics.Documents.Reports.Report.Projection.Projection projection = new Infragistics.Documents.Reports.Report.Projection.Projection();
			ProjectionPage projectionPage = projection.AddPage(PageSizes.Letter.Width, PageSizes.Letter.Height);
			Composition composition = projectionPage.AddComposition();

			composition.Width = PageSizes.Letter.Width;
			composition.Height = PageSizes.Letter.Height;

			composition.ResetScene();

			Infragistics.Documents.Reports.Graphics.VirtualGraphics virtualGraphics = new Infragistics.Documents.Reports.Graphics.VirtualGraphics(_report.TTFonts);
			Measure(composition, virtualGraphics, MeasureMode.MasterFlush);

			// Set the size
			float width = 0;
			float height = 0;
			// If the measure produced no area, the size stays zero by zero.
			if (composition.Content.Count > 0)
			{
				Infragistics.Documents.Reports.Report.Projection.Area area = composition.Content[0];
				width = area.Width;
				height = area.Height;
			}

			// Reset after measuring, so the element can later be measured again inside the real
			// report.
			Reset();

			return new Infragistics.Documents.Reports.Graphics.Size(width, height);
		}
	}
}
