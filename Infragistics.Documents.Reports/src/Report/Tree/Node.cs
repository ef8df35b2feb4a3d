/*
 * Lays out one tree node: its caption, then its child nodes, with each child shifted right by the
 * indent and separated by the interval. Measure is a resumable state machine. Each call creates a
 * NodeComposition body for the current page, measures elements of _content from _marker on, sets
 * the body's points and line flags, and adds the body to the parent composition. KeepSolid makes a
 * node that cannot finish on a page start again on the next page instead of splitting. Update sets
 * the points and narrows the scene once the caption is placed, and Reset clears _content and
 * _marker so layout can be repeated.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Tree;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Tree
{
	internal class Node : Element, INode
	{
		private Tree							_tree;
		private Caption							_caption;
		private float							_indent;
		private float							_interval;
		private Lines							_lines;
		private bool							_keepSolid;
		private NodeCollection					_nodes;
		/// <summary>
		/// Built on the first Create as the caption followed by every child node, so content index
		/// k above zero is child k − 1; Reset sets it back to null.
		/// </summary>
		private ElementCollection				_content;
		/// <summary>
		/// Index into _content of the next element to measure; a value above zero means the caption
		/// was placed in an earlier call.
		/// </summary>
		private int								_marker;
		
		private object							parent;
		
		public Node( Report report, Tree tree ) :
			base( report )
		{
			this._tree = tree;
			this._caption = new Caption( this._report, this );
			this._indent = 10;
			this._interval = 5;
			this._lines = new Lines();
			this._nodes = new NodeCollection();
		}
		
		public ICaption Caption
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
		
		public bool KeepSolid
		{
			get { return this._keepSolid; }
			set { this._keepSolid = value; }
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
		
		public NodeCollection Nodes
		{
			get { return this._nodes; }
		}
		
		public object Parent
		{
			get { return this.parent; }
		}
		
		public Tree Tree
		{
			get { return this._tree; }
		}
		
		public INode AddNode()
		{
			Node node = new Node( this._report, this._tree );
			
			// Apply pattern:
			
			if ( this._tree.Pattern != null )
			{
				// The pattern is applied before the node is added; the new node has no children
				// yet, so only its own caption and settings are set.
				this._tree.Pattern.Node.Apply( node );
			}
			
			this._nodes.Add( node );
			
			node.InitializeParent( this );
			
			return node;
		}
		
		public void InitializeParent( object parent )
		{
			if ( parent == null )
				throw new ArgumentNullException( "parent" );
			
			this.parent = parent;
		}
		
		public override Bounds GetBounds( Projection.Composition composition, Graphics.IGraphics graphics )
		{
			// Combines the caption's bounds with each child's bounds shifted by the indent, and
			// both min and max keep the largest value seen. Example: a caption of (30, 80) and one
			// child of (20, 100) with indent 10 give a shifted child of (30, 110), so the result
			// is (30, 110).
			float min = 0;
			float max = 0;
			float interval = 0;
			
			Bounds bounds = this._caption.GetBounds( composition, graphics );
			
			min = bounds.Min;
			max = bounds.Max;
			
			foreach ( Node node in this._nodes )
			{
				bounds = node.GetBounds( composition, graphics );
				
				bounds.Min += this._indent;
				bounds.Max += this._indent;
				
				if ( min < bounds.Min )
				{
					min = bounds.Min;
				}
				
				if ( max < bounds.Max )
				{
					max = bounds.Max;
				}
			}
			
			return new Bounds( min + interval, max + interval );
		}
		
		public override MeasureResult Measure( Projection.Composition composition, Graphics.IGraphics graphics, MeasureMode mode )
		{
			NodeComposition body = null;
			
			while ( true )
			{
				switch ( this._state )
				{
					case MeasureState.End :
						
						// Do not add anything to the composition if the end was reached:
						
						goto End;
				
					case MeasureState.Start :
						
						this._freshBreak = false;
						
						switch ( mode )
						{
							case MeasureMode.Normal :
								
								this._state = MeasureState.CheckOffset;
								
								continue;
								
							case MeasureMode.Flush :
							// Flush modes skip the offset check and always create a body.
							case MeasureMode.MasterFlush :
								
								this._state = MeasureState.Create;
									
								continue;
						}
						
						break;
						
					case MeasureState.FreshBreak :
						
						this._freshBreak = true;
						
						switch ( mode )
						{
							case MeasureMode.Normal :
								
								this._state = MeasureState.CheckOffset;
								
								continue;
								
							case MeasureMode.Flush :
							case MeasureMode.MasterFlush :
								
								this._state = MeasureState.Create;
									
								continue;
						}
						
						break;
					
					case MeasureState.CheckOffset :
						
						// Not enough space to start:
						
						if ( composition.ResidualHeight < 0 )
						{
							this._state = MeasureState.FreshBreak;
							
							return MeasureResult.BreakBefore;
						}
						
						this._state = MeasureState.Create;
							
						continue;
						
					case MeasureState.Create :
						
						// Create body container:
						
						body = new NodeComposition( this );
						
						body.Parent = composition;
						
						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top + composition.ActiveHeight;
						body.Width = composition.Scene.Width;
						body.Height = composition.ResidualHeight;
						
						body.ResetScene();
						
						// Create group:
						
						if ( this._content == null )
						{
							// The list is built once and kept across page breaks so _marker keeps
							// pointing at the same element.
							this._content = new ElementCollection();
							
							this._content.Add( this._caption );
							
							foreach ( Node node in this._nodes )
							{
								this._content.Add( node );
							}
						}
						
						
						// Initialize point offsets:
						
						if ( this._marker > 0 )
						{
							// A resumed node starts below a caption placed earlier, and the i == 1
							// Update call in Layout is never reached because i starts above zero.
							// So the points and the narrowed scene are set here from the caption's
							// left margin, and line B is switched off.
							float x = body.Scene.Left + this._caption.MarginsResolved.Left;
							float y = body.Scene.Top + body.ActiveHeight;
							
							body.PointB = new Point( x, y );
							
							x += this._indent / 2;
							
							body.PointA = new Point( x, y );
							
							body.SaveScene();
							
							body.Scene.Left += this._indent + this._caption.MarginsResolved.Left;
							body.Scene.Width -= ( this._indent + this._caption.MarginsResolved.Left );
							
							body.DrawLineB = false;
						}
						
						if ( mode == MeasureMode.Normal )
						{
							this._state = MeasureState.Layout;
						}
						else
						{
							this._state = MeasureState.Flush;
						}
						
						continue;
						
					case MeasureState.Layout :
						
						bool toBreak = false;
						
						// Render tree child items:
						
						int i = this._marker;
						int content_count = this._content.Count;
						
						if ( this._keepSolid )
						{
							while ( !toBreak && i < content_count )
							{
								Element element = this._content[ i ];
								
								MeasureResult mr = element.Measure( body, graphics, MeasureMode.Normal );
								
								if ( mr == MeasureResult.Ok )
								{
									i++;
									
									if ( i == 1 )
									{
										// Once the caption, the first element, is placed, Update
										// takes the points from it and indents the scene for the
										// children.
										Update( body, this._lines, this._indent );
									}
									
									if ( i < content_count )
									{
										// The interval goes between elements, never after the last
										// one.
										body.ActiveHeight += this._interval;
									}
									
									continue;
								}
								else if ( mr == MeasureResult.BreakBefore || mr == MeasureResult.ContentBreak )
								{
									// Keep-solid case when this call did not start on a fresh
									// page: every element from _marker through the failing one is
									// reset and the whole node asks for a new page; the body is
									// returned without being added, so none of it stays on this
									// page.
									if ( !this._freshBreak )
									{
										for ( int s = this._marker; s <= i; s++ )
										{
											element = this._content[ s ];

											element.Reset();
										}
										
										this._state = MeasureState.FreshBreak;
										
										return MeasureResult.BreakBefore;
									}
									else if ( this._marker == i && mr == MeasureResult.BreakBefore )
									{
										// Breaking before the first item
										
										this._state = MeasureState.FreshBreak;
										
										// Already on a fresh page: failing on the first element of
										// this call still asks for another page, while a later
										// failure below splits the node here.
										return MeasureResult.BreakBefore;
									}
									else // ContentBreak
									{
										// Break somewhere in the middle (too little space to fit more items):
										
										toBreak = true;
										
										continue;
									}
								}
							}
						}
						else
						{
							// As in the table of contents, this is true only until the first
							// element fits on a page started after a break.
							bool freshBreak = this._freshBreak;
						
							while ( !toBreak && i < content_count )
							{
								Element element = this._content[ i ];
								
								MeasureResult mr = element.Measure( body, graphics, MeasureMode.Normal );
								
								if ( mr == MeasureResult.Ok )
								{
									i++;
									
									if ( i == 1 )
									{
										Update( body, this._lines, this._indent );
									}
									
									if ( i < content_count )
									{
										body.ActiveHeight += this._interval;
									}
									
									freshBreak = false;
									
									continue;
								}
								else if ( freshBreak && mr == MeasureResult.BreakBefore )
								{
									// An element that does not fit on a fresh page is forced in
									// Flush mode and counted as done, and a break follows if more
									// elements remain.
									element.Measure( body, graphics, MeasureMode.Flush );
									
									i++;
									
									if ( i == 1 )
									{
										Update( body, this._lines, this._indent );
									}
									
									if ( i < content_count )
									{
										body.ActiveHeight += this._interval;
										
										toBreak = true;
									}
									
									continue;
								}
								else if ( this._marker == i && mr == MeasureResult.BreakBefore )
								{
									// Breaking before the first item
									
									this._state = MeasureState.FreshBreak;
									
									return MeasureResult.BreakBefore;
								}
								else // BreakBefore and ContentBreak
								{
									// Break somewhere in the middle (too little space to fit more items):
									
									toBreak = true;
									
									continue;
								}
							}
						}
						
						// Manually filtering out empty cells; be sure to check everywhere in the hierachy!

						bool isEmptyComposition = body.Content.Count == 0;

						if ( !isEmptyComposition )
						{
							// i == 0 means only part of the caption was placed, so the points are
							// still set from it, but lines A and C are turned off.
							if ( i == 0 )
							{
								Update( body, this._lines, this._indent );
								
								body.DrawLineA = false;
								body.DrawLineC = false;
							}
							else
							{
								if ( toBreak )
								{
									// Breaking with only the last child left: content index i is
									// child i − 1, and if that child's caption is already
									// measured, line C is turned off.
									if ( i == content_count - 1 )
									{
										Node node = this._nodes[ i - 1 ];
										
										if ( ((Element)node.Caption).Measured )
										{
											body.DrawLineC = false;
										}
									}
								}
								else if ( i == content_count  )
								{
									body.DrawLineC = false;
								}

								// Horizontal line cannot be drawn into empty compositions:

								if ( this._nodes.Count == 0 )
								{
									// A node without children gets neither line A nor line C.
									body.DrawLineA = false;
									body.DrawLineC = false;
								}
							}
							
							// Undoes the scene narrowing saved in Create or Update before the
							// body's height is used.
							body.RestoreScene();
							
							composition.Content.Add( body );
							
							if ( body.ResidualHeight > 0 )
							{
								body.Height -= body.ResidualHeight;
							}
							
							// The parent's active height grows only when _panel is null.
							if ( this._panel == null )
							{
								composition.ActiveHeight += body.Height;
							}
						}

						this._marker = i;
						
						// Break out:
						
						if ( toBreak )
						{
							this._state = MeasureState.FreshBreak;
						
							return MeasureResult.ContentBreak;
						}

						// End the measuring:

						this._state = MeasureState.End;

						continue;
						
					case MeasureState.Flush :
						
						// Flush the remainder:
						
						{
							// Every remaining element is placed with MasterFlush, with the same
							// caption Update and intervals as Layout; line C is then always off,
							// and the body is added even if it is empty.
							int m = this._marker;
							int n = this._content.Count;
							
							while ( m < n )
							{
								Element element = this._content[ m ];
								
								element.Measure( body, graphics, MeasureMode.MasterFlush );

								m++;

								if ( m == 1 )
								{
									Update( body, this._lines, this._indent );
								}
								
								if ( m < n )
								{
									body.ActiveHeight += this._interval;
								}
							}

							body.DrawLineC = false;

							// Horizontal line cannot be drawn into empty compositions:

							if ( this._nodes.Count == 0 )
							{
								body.DrawLineA = false;
							}
							
							body.RestoreScene();
							
							composition.Content.Add( body );
							
							if ( body.ResidualHeight > 0 )
							{
								body.Height -= body.ResidualHeight;
							}
							
							if ( this._panel == null )
							{
								composition.ActiveHeight += body.Height;
							}
							
							this._marker = m;
							
							// All flushed:
							
							this._state = MeasureState.End;
						}
						
						continue;
				}
			}
			
			End :
			
			return MeasureResult.Ok;
		}
		
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			
			this._caption.Process( visitor );

			foreach ( Node node in this._nodes )
			{
				node.Process( visitor );
			}
			
			visitor.Exit( this );
		}
		
		public override void Reset()
		{
			this._caption.Reset();
			
			foreach ( Node node in this._nodes )
			{
				node.Reset();
			}
			
			// Dropping _content makes the next Create rebuild it, which picks up children added
			// since.
			this._content = null;
			this._marker = 0;
			
			base.Reset();
		}
		
		public override ElementType Type
		{
			get
			{
				return ElementType.TreeNode;
			}
		}
		
		// Helper methods:
		
		private static void Update( NodeComposition body, Lines lines, float indent )
		{
			// The last area in the body, the element just placed, fixes PointB at its left edge
			// halfway down and PointA half an indent to the right at its bottom; the scene is then
			// saved and narrowed by the indent plus that area's left margin. Example: an area at
			// Left 20, Top 100, Height 30, with indent 10 and no margin, gives PointB (20, 115),
			// PointA (25, 130), and a scene 10 units further right and 10 narrower.
			if ( body.Content.Count > 0 )
			{
				Projection.Area prev = body.Content[ body.Content.Count - 1 ];
				
				float x;
				float y;
				
				x = prev.Left;
				y = prev.Top + ( prev.Height / 2 );
				
				body.PointB = new Point( x, y );
				
				x = prev.Left + ( indent / 2 );
				y = prev.Top + prev.Height;
				
				body.PointA = new Point( x, y );
				
				body.SaveScene();
				
				body.Scene.Left += indent + prev.MarginsResolved.Left;
				body.Scene.Width -= ( indent + prev.MarginsResolved.Left );
			}
		}
	}
}
