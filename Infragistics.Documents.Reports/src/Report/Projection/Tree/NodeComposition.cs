/*
 * Draws a tree node's child areas and the connector lines between them. A vertical trunk runs down
 * from PointA. Each child NodeComposition gets a horizontal branch from the trunk to that child's
 * PointB. The trunk ends at the last branch drawn, or at the bottom of the content when DrawLineC
 * is set. The three flags let layout suppress each kind of line, and nothing is drawn when the
 * node has no pen.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Tree;




namespace Infragistics.Documents.Reports.Report.Projection.Tree
{
	internal class NodeComposition : Composition
	{


		#region Members

		private Infragistics.Documents.Reports.Report.Tree.Node _node;
		/// <summary>
		/// PointA is where this node's trunk starts and PointB is where a parent's branch meets
		/// this node, both relative to this composition.
		/// </summary>
		private Infragistics.Documents.Reports.Graphics.Point _pointA;
		private Infragistics.Documents.Reports.Graphics.Point _pointB;
		private bool _drawLineA;
		private bool _drawLineB;
		private bool _drawLineC;

		#endregion Members


		#region Constructors

		public NodeComposition( Infragistics.Documents.Reports.Report.Tree.Node node )
			: base()
		{
			_node = node;
			_pointA = new Infragistics.Documents.Reports.Graphics.Point();
			_pointB = new Infragistics.Documents.Reports.Graphics.Point();
			_drawLineA = true;
			_drawLineB = true;
			_drawLineC = true;
		}

		#endregion Constructors


		#region Properties

		#region Public

		public Infragistics.Documents.Reports.Graphics.Point PointA
		{
			get
			{
				return _pointA;
			}
			set
			{
				_pointA = value;
			}
		}


		public Infragistics.Documents.Reports.Graphics.Point PointB
		{
			get
			{
				return _pointB;
			}
			set
			{
				_pointB = value;
			}
		}


		public bool DrawLineA
		{
			get
			{
				return _drawLineA;
			}
			set
			{
				_drawLineA = value;
			}
		}


		public bool DrawLineB
		{
			get
			{
				return _drawLineB;
			}
			set
			{
				_drawLineB = value;
			}
		}


		public bool DrawLineC
		{
			get
			{
				return _drawLineC;
			}
			set
			{
				_drawLineC = value;
			}
		}

		#endregion Public

		#endregion Properties


		#region Methods

		#region Public

		public override void Draw( IGraphics graphics )
		{
			if( _width <= 0f || _height <= 0f )
				return;

			Infragistics.Documents.Reports.Graphics.Point point = ClientToView( 0f, 0f );
			float x = point.X;
			float y = point.Y;
			// x1 stays fixed as the trunk's x, and y3 follows the lowest branch drawn so far.
			float x1 = x + PointA.X;
			float y1 = y + PointA.Y;
			float x2 = x1;
			float y2 = y1;
			float y3 = y1;

			foreach( Area a in _content )
			{
				a.Draw( graphics );

				if( a is NodeComposition )
				{
					NodeComposition nc = (NodeComposition)a;
					x2 = x + nc.Left + nc.PointB.X;
					y2 = y + nc.Top + nc.PointB.Y;
					if( nc.DrawLineB )
					{
						if( _node.Lines.Pen != null )
						{
							graphics.Pen = _node.Lines.Pen;
							// The branch starts half a pen width left of the trunk so it covers
							// the trunk's thickness; with pen width 2 and x1 = 10 it starts at 9.
							graphics.DrawLine( x1 - _node.Lines.Pen.Width / 2f, y2, x2, y2 );
						}
						// y3 moves only for children whose branch is wanted, even if no pen is
						// set.
						y3 = y2;
					}
				}
			}

			// DrawLineC sends the trunk to the bottom of the area less its bottom padding,
			// ignoring where the last branch was.
			if( _drawLineC )
			{
				y3 = y + _height;
				if( _paddings != null )
					y3 -= _paddings.Bottom;
			}

			// Drawn after the children, so with no branches and DrawLineC off, y3 equals y1 and
			// the trunk has zero length.
			if( _drawLineA && _node.Lines.Pen != null )
			{
				graphics.Pen = _node.Lines.Pen;
				graphics.DrawLine( x1, y1, x1, y3 );
			}
		}

		#endregion Public

		#endregion Methods
	}
}
