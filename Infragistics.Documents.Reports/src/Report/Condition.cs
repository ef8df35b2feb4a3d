/*
 * Groups child elements that are laid out only while Active is set; an inactive condition measures
 * as Ok and places nothing. Each Add method appends a new child to the content list in call order.
 * Measure runs a resumable state machine that lays those children, starting at a stored marker,
 * into a temporary composition sized to the parent's remaining height, then appends it to the
 * parent and advances the parent's active height. A break result tells the caller to call Measure
 * again on a new page, where layout resumes at the marker. Reset rewinds the children, the marker
 * and Active.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report
{
	#region Condition

	internal class Condition : Element, ICondition
	{
		#region Variables

		private Container _container;
		private bool _fit;
		/// <summary>
		/// While false, Measure jumps straight to End and returns Ok without adding anything to the
		/// composition; Reset sets it back to false.
		/// </summary>
		private bool _active;
		/// <summary>
		/// Children in insertion order; Measure lays them out and Process visits them in this same
		/// order.
		/// </summary>
		private ElementCollection _content;
		/// <summary>
		/// Index of the first child not yet fully placed; Layout and Flush resume from it after a
		/// break, and Reset puts it back to 0.
		/// </summary>
		private int _marker;

		#endregion // Variables

		#region Constructor

		public Condition(Report report, Container container, bool fit)
			: base(report)
		{
			_container = container;
			_fit = fit;

			_content = new ElementCollection();
		}

		#endregion // Constructor

		#region Properties

		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}

		public Container Container
		{
			get { return _container; }
		}

		public bool Fit
		{
			get { return _fit; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Each Add method builds the child with this condition's report, appends it to the content
		/// list and, for most kinds, calls InitializeParent with this condition; the Add methods
		/// for gaps, metafiles, page breaks, rules, stretchers, conditions, indexes and tables of
		/// contents do not make that call.
		/// </summary>
		public IBand AddBand()
		{
			Band.Band band = new Band.Band(_report);
			_content.Add(band);
			band.InitializeParent( this );
			return band;
		}

		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas(_report);
			_content.Add(canvas);
			canvas.InitializeParent( this );
			return canvas;
		}

		public IChain AddChain()
		{
			Chain chain = new Chain( _report );
			_content.Add( chain );
			chain.InitializeParent( this );
			return chain;
		}

		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
			{
				throw new ArgumentNullException( "container" );
			}

			// The cast needs the concrete Container type, so an IContainer from any other class
			// throws InvalidCastException here.
			Container c = (Container)container;

			Condition item = new Condition(_report, c, fit);
			// The new condition is registered in the target container's Conditions list as well as
			// in this condition's content, so it appears in both places.
			c.Conditions.Add(item);

			_content.Add(item);
			return item;
		}

		public IContainer AddContainer(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			Container container = new Container(_report, name);
			_content.Add(container);

			container.InitializeParent( this );
			return container;
		}

		public IFlow AddFlow()
		{
			Flow.Flow flow = new Flow.Flow(_report);
			_content.Add(flow);
			flow.InitializeParent( this );
			return flow;
		}

		public IGap AddGap()
		{
			Gap gap = new Gap(_report);
			_content.Add(gap);
			return gap;
		}

		public Infragistics.Documents.Reports.Report.Grid.IGrid AddGrid()
		{
			Infragistics.Documents.Reports.Report.Grid.Grid grid = new Infragistics.Documents.Reports.Report.Grid.Grid(_report);
			_content.Add(grid);
			grid.InitializeParent( this );
			return grid;
		}

		public IGroup AddGroup()
		{
			Group group = new Group(_report);
			_content.Add(group);
			group.InitializeParent( this );
			return group;
		}

		public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			Image item = new Image(_report, image);
			_content.Add(item);
			item.InitializeParent( this );
			return item;
		}

		public IIndex AddIndex()
		{
			Index.Index index = new Index.Index(_report);
			// The index is added to the content and stored on the report only when the report has
			// none yet; otherwise the new index is returned without being placed anywhere.
			if (_report.Index == null)
			{
				_content.Add(index);
				_report.Index = index;
			}
			return index;
		}

		public IList AddList()
		{
			Infragistics.Documents.Reports.Report.List.List list = new Infragistics.Documents.Reports.Report.List.List(_report);
			_content.Add(list);
			list.InitializeParent( this );
			return list;
		}

		public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
		{
			if (metafile == null)
			{
				throw new ArgumentNullException("metafile");
			}
			Metafile item = new Metafile(_report, metafile);
			_content.Add(item);
			return item;
		}

		public IQuickImage AddQuickImage(Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			QuickImage item = new QuickImage(_report, image);
			_content.Add(item);
			item.InitializeParent( this );
			return item;
		}

		public IQuickList AddQuickList()
		{
			Infragistics.Documents.Reports.Report.QuickList.QuickList list = new Infragistics.Documents.Reports.Report.QuickList.QuickList(_report);
			_content.Add(list);
			list.InitializeParent( this );
			return list;
		}

		public IQuickTable AddQuickTable()
		{
			Infragistics.Documents.Reports.Report.QuickTable.QuickTable table = new Infragistics.Documents.Reports.Report.QuickTable.QuickTable(_report);
			_content.Add(table);
			table.InitializeParent( this );
			return table;
		}

		public IQuickText AddQuickText(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			Infragistics.Documents.Reports.Report.QuickText.QuickText item = new Infragistics.Documents.Reports.Report.QuickText.QuickText(_report, text);
			_content.Add(item);
			item.InitializeParent( this );
			return item;
		}

		public void AddPageBreak()
		{
			_content.Add( new PageBreak( _report ) );
		}

		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator( _report );
			_content.Add( rotator );
			rotator.InitializeParent( this );
			return rotator;
		}

		public IRule AddRule()
		{
			Rule rule = new Rule( _report );
			_content.Add( rule );
			return rule;
		}

		public ISite AddSite()
		{
			Site site = new Site( _report );
			_content.Add( site );
			site.InitializeParent( this );
			return site;
		}

		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher(_report);
			_content.Add(stretcher);
			return stretcher;
		}

		public ITable AddTable()
		{
			Infragistics.Documents.Reports.Report.Table.Table table = new Infragistics.Documents.Reports.Report.Table.Table(_report);
			_content.Add(table);
			table.InitializeParent( this );
			return table;
		}

		public IText AddText()
		{
			Infragistics.Documents.Reports.Report.Text.Text text = new Infragistics.Documents.Reports.Report.Text.Text(_report);
			_content.Add(text);
			text.InitializeParent( this );
			return text;
		}

		public ITOC AddTOC()
		{
			Infragistics.Documents.Reports.Report.TOC.TOC toc = new Infragistics.Documents.Reports.Report.TOC.TOC(_report);
			// As with AddIndex, the first table of contents wins: a second call returns a new
			// object that is neither in the content nor on the report.
			if (_report.TOC == null)
			{
				_content.Add(toc);
				_report.TOC = toc;
			}
			return toc;
		}

		public ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree(_report);
			_content.Add(tree);
			tree.InitializeParent( this );
			return tree;
		}

		/// <summary>
		/// Progress lives in _state, _freshBreak and _marker between calls, so a call that returns
		/// BreakBefore or ContentBreak is followed by another call on the next page that resumes
		/// where this one stopped.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Composition fakeContainer = null;

			if ( !_active )
			{
				_state = MeasureState.End;
			}

			while (true)
			{
				switch (_state)
				{
					// Normal mode checks the remaining height first; Flush creates the temporary
					// composition only when some height remains, and MasterFlush creates it
					// unconditionally.
					case MeasureState.Start:
					{
						_freshBreak = false;

						switch (mode)
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}
							case MeasureMode.Flush:
							{
								if ( composition.ResidualHeight > 0 )
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}

					// Same routing as Start, but records that layout is resuming at the top of a
					// fresh page, which lets Layout force a first child that still refuses to fit.
					case MeasureState.FreshBreak:
					{
						_freshBreak = true;

						switch (mode)
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}
							case MeasureMode.Flush:
							{
								if ( composition.ResidualHeight > 0 )
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}

					case MeasureState.CheckOffset:
					{
						// A negative residual height means the parent is already overfilled, so
						// the whole condition moves to the next page; a residual of exactly zero
						// still proceeds.
						if ( composition.ResidualHeight < 0 )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						
						_state = MeasureState.Create;
						break;
					}

					case MeasureState.Create:
					{
						// The temporary composition is marked Fake, spans the parent scene's width
						// and starts just below the parent's used height, with the parent's
						// remaining height as its own.
						fakeContainer = new Composition();
						fakeContainer.Fake = true;
						fakeContainer.Parent = composition;
						fakeContainer.Left = composition.Scene.Left;
						fakeContainer.Top = composition.Scene.Top + composition.ActiveHeight;
						fakeContainer.Width = composition.Scene.Width;
						fakeContainer.Height = composition.ResidualHeight;
						fakeContainer.ResetScene();

						if (mode == MeasureMode.Normal)
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}
						break;
					}

					case MeasureState.Layout:
					{
						bool breakFound = false;
						bool freshBreak = _freshBreak;
						int i = _marker;
						int count = _content.Count;

						while ((!breakFound) && (i < count))
						{
							Element element = _content[i];
							MeasureResult result = element.Measure(fakeContainer, graphics, MeasureMode.Normal);
							if (result != MeasureResult.Ok)
							{
								// On a fresh page a child that still wants a break before is
								// forced in with Flush so layout cannot stall; with marker 2 and 5
								// children, child 2 is flushed, i becomes 3 and ContentBreak is
								// returned, while a forced last child lets the loop finish with
								// Ok.
								if ((freshBreak) && (result == MeasureResult.BreakBefore))
								{
									element.Measure(fakeContainer, graphics, MeasureMode.Flush);
									i++;
									if (i < count)
									{
										breakFound = true;
									}
								}
								else
								{
									// If the very first child tried on an ordinary page cannot
									// start, the temporary composition is dropped and the whole
									// condition breaks before, so nothing of it stays on this
									// page.
									if ((_marker == i) && (result == MeasureResult.BreakBefore))
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									// A page break is consumed by stepping past it so the next
									// page resumes after it; a content break keeps i so that child
									// continues its own layout next time.
									if (result == MeasureResult.PageBreak)
									{
										i++;
									}
									breakFound = true;
								}
							}
							else
							{
								i++;
								// Forcing only applies to the first child on a page; once any
								// child fits, later refusals end the page normally.
								freshBreak = false;
							}
						}

						// An empty temporary composition is not added, so the parent's active
						// height stays unchanged.
						bool isEmpty = fakeContainer.Content.Count == 0;
						if (!isEmpty)
						{
							composition.Content.Add(fakeContainer);
							// The temporary composition shrinks to what was used: with height 500
							// and residual 320 it becomes 180, and the parent's active height
							// grows by 180.
							if (fakeContainer.ResidualHeight > 0)
							{
								fakeContainer.Height -= fakeContainer.ResidualHeight;
							}
							composition.ActiveHeight += fakeContainer.Height;
						}
						_marker = i;

						if (breakFound)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						_state = MeasureState.End;
						break;
					}

					case MeasureState.Flush:
					{
						// Flush measures every remaining child with MasterFlush, and the temporary
						// composition is added even when it ends up empty.
						int index = _marker;
						int count = _content.Count;
						while (index < count)
						{
							Element element = _content[index];
							element.Measure( fakeContainer, graphics, MeasureMode.MasterFlush );
							index++;
						}
						composition.Content.Add(fakeContainer);
						if (fakeContainer.ResidualHeight > 0)
						{
							fakeContainer.Height -= fakeContainer.ResidualHeight;
						}
						composition.ActiveHeight += fakeContainer.Height;
						_marker = index;

						_state = MeasureState.End;
						break;
					}

					case MeasureState.End:
					{
						return MeasureResult.Ok;
					}
				}
			}
		}

		/// <summary>
		/// The visitor enters this condition, then each child depth-first in content order, then
		/// exits; this runs whether or not the condition is active.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach( Element e in _content )
			{
				e.Process( visitor );
			}

			visitor.Exit( this );
		}

		/// <summary>
		/// Children are reset before the condition clears its own Active flag and marker, and the
		/// base reset runs last.
		/// </summary>
		public override void Reset()
		{
			foreach( Element e in _content )
			{
				e.Reset();
			}

			_active = false;
			_marker = 0;

			base.Reset();
		}

		#endregion // Methods

		#region Overrides

		public override ElementType Type
		{
			get { return ElementType.Condition; }
		}

		#endregion // Overrides
	}

	#endregion // Condition

	#region ConditionCollection

	/// <summary>
	/// Plain list of conditions; AddCondition appends each new condition to a container's
	/// Conditions list.
	/// </summary>
	internal class ConditionCollection : List<Condition>
	{
		#region Constructor

		public ConditionCollection()
			: base()
		{
		}

		#endregion // Constructor
	}

	#endregion // ConditionCollection
}
