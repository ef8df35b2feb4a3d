/*
 * Holds the pen used for a tree's lines; the parameterless constructor leaves it null.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Tree
{
	public class Lines
	{
		private Pen						_pen;
		
		public Lines() :
			base()
		{
		}
		
		public Lines( Pen pen ) :
			base()
		{
			this._pen = pen;
		}
		
		public Pen Pen
		{
			get { return this._pen; }
			set { this._pen = value; }
		}
	}
}
