/*
 * Holds tree-wide formatting. Apply sets the tree's borders, margins, paddings and background,
 * then applies the node pattern to the root and through it to every existing node. Node.AddNode
 * applies the tree's Pattern.Node to each child created afterwards.
 */
using System;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Tree
{
	public class TreePattern
	{
		private Borders							_borders;
		private Margins							_margins;
		private Paddings						_paddings;
		private Background						_background;
		private TreeNodePattern					_node;
		
		public TreePattern() :
			base()
		{
			this._borders = new Borders();
			this._node = new TreeNodePattern();
		}
		
		public Background Background
		{
			get
			{
				if ( this._background == null )
				{
					this._background = new Background();
				}
				
				return this._background;
			}
			set { this._background = value; }
		}
		
		public Borders Borders
		{
			get
			{
				return this._borders;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				
				this._borders = value;
			}
		}
		
		public TreeNodePattern Node
		{
			get { return this._node; }
		}
		
		public Paddings Paddings
		{
			get
			{
				if ( this._paddings == null )
				{
					this._paddings = new Paddings();
				}
				
				return this._paddings;
			}
			set
			{
				this._paddings = value;
			}
		}
		
		public Margins Margins
		{
			get
			{
				if ( this._margins == null )
				{
					this._margins = new Margins();
				}
				
				return this._margins;
			}
			set
			{
				this._margins = value;
			}
		}
		
		public void Apply( ITree tree )
		{
			if ( tree == null )
				throw new ArgumentNullException( "tree" );
			
			// As in the caption pattern, the fields are read directly, so margins, paddings and
			// background that were never read or set go out as null, while borders cannot be null
			// because its setter rejects it.
			tree.Borders = this._borders;
			tree.Margins = this._margins;
			tree.Paddings = this._paddings;
			tree.Background = this._background;
			
			this._node.Apply( tree.Root );
		}
	}
}
