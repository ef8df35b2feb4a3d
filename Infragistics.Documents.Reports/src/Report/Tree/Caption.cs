/*
 * Groups the content elements of one tree node's caption and keeps a reference to that node.
 * Process visits the caption, then each content element in order, then calls Exit.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection.Tree;

namespace Infragistics.Documents.Reports.Report.Tree
{
	internal class Caption : Group, ICaption
	{
		
		private Node								_node;
		
		public Caption( Report report, Node node ) :
			base( report )
		{
			this._node = node;
		}
		
		public Node Node
		{
			get { return this._node; }
		}
		
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			
			// Content:
			
			foreach ( Element element in this._content )
			{
				element.Process( visitor );
			}
			
			visitor.Exit( this );
		}
		
		public override ElementType Type
		{
			get
			{
				return ElementType.TreeCaption;
			}
		}
	}
}
