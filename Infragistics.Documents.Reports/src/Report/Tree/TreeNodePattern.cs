/*
 * Node settings that Apply pushes onto a node and then onto all its descendants: caption pattern,
 * indent, interval and lines, with defaults of 10 and 5 matching a new Node.
 */
using System;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Tree
{
	public class TreeNodePattern
	{
		TreeCaptionPattern							_caption;
		private float								_indent;
		private float								_interval;
		private Lines								_lines;
		
		public TreeNodePattern() :
			base()
		{
			this._caption = new TreeCaptionPattern();
			this._indent = 10;
			this._interval = 5;
			this._lines = new Lines();
		}
		
		public TreeCaptionPattern Caption
		{
			get { return this._caption; }
		}
		
		public float Indent
		{
			get { return this._indent; }
			set { this._indent = value; }
		}
		
		public float Interval
		{
			get { return this._interval; }
			set { this._interval = value; }
		}
		
		public Lines Lines
		{
			get { return this._lines; }
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				
				this._lines = value;
			}
		}
		
		public void Apply( INode node )
		{
			if ( node == null )
				throw new ArgumentNullException( "node" );

			this._caption.Apply( node.Caption );
			
			node.Indent = this._indent;
			node.Interval = this._interval;
			node.Lines = this._lines;
			
			// The recursion casts to Node to reach the children, so Apply expects every INode
			// passed in to be a Node.
			foreach ( Node child in ((Node)node).Nodes )
			{
				this.Apply( child );
			}
		}
	}
}
