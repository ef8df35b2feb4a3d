/*
 * Holds a page and an x, y position on it. The page and y can be changed after construction, but x
 * is set only through the constructor; the default constructor leaves the page null and both
 * coordinates at 0.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
	/// <exclude/>
	internal class Destination
	{
		private ProjectionPage _page	= null;
		private float	_x										= 0;
		private float  _y										= 0;

		public Destination() { }

		public Destination( ProjectionPage page, float x, float y )
		{
		    _page = page;
			_x = x;
			_y = y;
		}

		public ProjectionPage Page
		{
			get { return _page; }
			set { _page = value; }
		}

		public float X
		{
			get { return _x; }
		}

		public float Y
		{
			get { return _y; }
			set { _y = value; }
		}
	}
}
