using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.List;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using System;

namespace Infragistics.Documents.Reports.Report.List
{
	internal class ListItem : Element, IListItem
	{
		#region Member Variables

		private List _list;
		private int _index;
		private bool _showBullet;
		private int _marker;

		private bool _keepSolid;

		private bool _keepWithNext;

		// list item content
		//
		private ElementCollection _content;

		#endregion Member Variables

		#region Constructor

		// Constructor
		//
		public ListItem(Report report, List list)
			: base(report)
		{
			_list = list;

			// list item content
			//
			_content = new ElementCollection();

			// The bullet is shown only on the first non-empty part of an item; Measure clears this
			// flag once a part gets the bullet.
			_showBullet = true;
		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		#region IContainer Members

		#region AddBand

		//
		// Adds the band to the list item.
		//
		public IBand AddBand()
		{
			Band.Band band = new Band.Band(_report);

			_content.Add(band);

			band.InitializeParent(this);

			return band;
		}

		#endregion AddBand

		#region AddCanvas

		//
		// Adds the canvas to the list item.
		//
		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas(_report);

			_content.Add(canvas);

			canvas.InitializeParent(this);

			return canvas;
		}

		#endregion AddCanvas

		#region AddChain

		//
		// Adds the chain to the list item.
		//
		public IChain AddChain()
		{
			Chain chain = new Chain(_report);

			_content.Add(chain);

			chain.InitializeParent(this);

			return chain;
		}

		#endregion AddChain

		#region AddCondition

		//
		// Adds the condition to the list item.
		//
		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}

			Container em = (Container)container;

			// The condition is registered with the container and also added as content; no parent
			// is initialized for it.
			Condition condition = new Condition(_report, em, fit);

			em.Conditions.Add(condition);

			_content.Add(condition);

			return condition;
		}

		#endregion AddCondition

		#region AddContainer

		//
		// Adds the container to the list item.
		//
		public IContainer AddContainer(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			Container container = new Container(_report, name);

			_content.Add(container);

			container.InitializeParent(this);

			return container;
		}

		#endregion AddContainer

		#region AddDummy

		//
		// Adds the dummy to the list item.
		//
		public void AddDummy()
		{
			_content.Add(new Dummy(_report));
		}

		#endregion AddDummy

		#region AddFlow

		//
		// Adds the flow to the list item.
		//
		public IFlow AddFlow()
		{
			Flow.Flow flow = new Flow.Flow(_report);

			_content.Add(flow);

			flow.InitializeParent(this);

			return flow;
		}

		#endregion AddFlow

		#region AddGap

		//
		// Adds the gap to the list item.
		//
		public IGap AddGap()
		{
			Gap gap = new Gap(_report);

			_content.Add(gap);

			return gap;
		}

		#endregion AddGap

		#region AddGrid

		//
		// Adds the grid to the list item.
		//
		public IGrid AddGrid()
		{
			Grid.Grid grid = new Grid.Grid(_report);

			_content.Add(grid);

			grid.InitializeParent(this);

			return grid;
		}

		#endregion AddGrid

		#region AddGroup

		//
		// Adds the group to the list item.
		//
		public IGroup AddGroup()
		{
			Group group = new Group(_report);

			_content.Add(group);

			group.InitializeParent(this);

			return group;
		}

		#endregion AddGroup

		#region AddImage

		//
		// Adds the image to the list item.
		//
		public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			Image img = new Image(_report, image);

			_content.Add(img);

			img.InitializeParent(this);

			return img;
		}

		#endregion AddImage

		#region AddIndex

		//
		// Gets the Index instance of the report.
		//
		public IIndex AddIndex()
		{
			Index.Index index = new Index.Index(_report);

			// Only the first index per report is added as content; later calls return a new index
			// that is not attached to the report.
			if (_report.Index == null)
			{
				_content.Add(index);

				_report.Index = index;
			}

			return index;
		}

		#endregion AddIndex

		#region AddList

		//
		// Adds the list to the list item.
		//
		public IList AddList()
		{
			List list = new List(_report);

			_content.Add(list);

			list.InitializeParent(this);

			return list;
		}
		#endregion AddList

		#region AddMetafile

		//
		// Adds the metafile to the list item.
		//
		public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
		{
			if (metafile == null)
			{
				throw new ArgumentNullException("metafile");
			}

			Metafile mtf = new Metafile(_report, metafile);

			_content.Add(mtf);

			return mtf;
		}

		#endregion AddMetafile

		#region AddQuickImage

		//
		// Adds the quick image to the list item.
		//
		public IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			QuickImage img = new QuickImage(_report, image);

			_content.Add(img);

			img.InitializeParent(this);

			return img;
		}

		#endregion AddQuickImage

		#region AddQuickList

		//
		// Adds the quick list to the list item.
		//
		public IQuickList AddQuickList()
		{
			QuickList.QuickList list = new QuickList.QuickList(_report);

			_content.Add(list);

			list.InitializeParent(this);

			return list;
		}

		#endregion AddQuickList

		#region AddQuickTable

		//
		// Adds the quick table to the list item.
		//
		public IQuickTable AddQuickTable()
		{
			QuickTable.QuickTable table = new QuickTable.QuickTable(_report);

			_content.Add(table);

			table.InitializeParent(this);

			return table;
		}

		#endregion AddQuickTable

		#region AddQuickText

		//
		// Adds the quick text to the list item.
		//
		public IQuickText AddQuickText(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			QuickText.QuickText txt = new QuickText.QuickText(_report, text);

			_content.Add(txt);

			txt.InitializeParent(this);

			return txt;
		}

		#endregion AddQuickText

		#region AddPageBreak

		//
		// Adds the page break to the list item.
		//
		public void AddPageBreak()
		{
			_content.Add(new PageBreak(_report));
		}

		#endregion AddPageBreak

		#region AddRotator

		//
		// Adds the rotator to the list item.
		//
		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator(_report);

			_content.Add(rotator);

			rotator.InitializeParent(this);

			return rotator;
		}
		#endregion AddRotator
		#region AddRule

		//
		// Adds the rule to the list item.
		//
		public IRule AddRule()
		{
			Rule rule = new Rule(_report);

			_content.Add(rule);

			return rule;
		}

		#endregion AddRule
		#region AddSite

		//
		// Adds the site to the list item.
		//
		public ISite AddSite()
		{
			Site s = new Site(_report);

			_content.Add(s);

			s.InitializeParent(this);

			return s;
		}
		#endregion AddSite
		#region AddStretcher

		//
		// Adds the stretcher to the list item.
		//
		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher(_report);

			_content.Add(stretcher);

			return stretcher;
		}

		#endregion AddStretcher

		#region AddTable

		//
		// Adds the table to the list item.
		//
		public ITable AddTable()
		{
			Table.Table table = new Table.Table(_report);

			_content.Add(table);

			table.InitializeParent(this);

			return table;
		}

		#endregion AddTable

		#region AddText

		//
		// Adds the text to the list item.
		//
		public IText AddText()
		{
			Text.Text text = new Text.Text(_report);

			_content.Add(text);

			text.InitializeParent(this);

			return text;
		}

		#endregion AddText

		#region AddTOC

		//
		// Gets the TOC instance of the report.
		//
		public ITOC AddTOC()
		{
			TOC.TOC toc = new TOC.TOC(_report);

			// As with AddIndex, only the first TOC per report is added and stored; later calls
			// return one that is detached.
			if (_report.TOC == null)
			{
				_content.Add(toc);

				_report.TOC = toc;
			}

			return toc;
		}
		#endregion AddTOC

		#region AddTree

		//
		// Adds the tree to the list item.
		//
		public ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree(_report);

			_content.Add(tree);

			tree.InitializeParent(this);

			return tree;
		}
		#endregion AddTree
		#endregion // IContainer Members

		#region GetBounds

		//
		// Gets the estimated bounds of this element.
		//
		public override Bounds GetBounds(Composition composition, IGraphics graphics)
		{
			// Each bound is the largest value across the children, not their sum; an empty item
			// gives zero for both.
			float min = 0.0f;
			float max = 0.0f;

			foreach (Element element in _content)
			{
				Bounds estimate = element.GetBounds(composition, graphics);

				if (min < estimate.Min)
				{
					min = estimate.Min;
				}

				if (max < estimate.Max)
				{
					max = estimate.Max;
				}
			}

			return new Bounds(min, max);
		}

		#endregion GetBounds

		#region Process

		//
		// Process the visitor
		//
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach (Element element in _content)
			{
				element.Process(visitor);
			}

			visitor.Exit(this);
		}

		#endregion Process

		#region Reset

		//
		// Resets the element
		//
		public override void Reset()
		{
			foreach (Element element in _content)
			{
				element.Reset();
			}

			// The children are reset first, then the bullet flag and resume position, so the next
			// layout starts again from the first child.
			_showBullet = true;
			_marker = 0;

			base.Reset();
		}

		#endregion Reset

		#region Measure

		//
		// Measures the element.
		//
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			ItemComposition item = null;

			// measure logic
			while (true)
			{
				switch (_state)
				{
					case MeasureState.End:
						{
							return MeasureResult.Ok;
						}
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
								case MeasureMode.MasterFlush:
									{
										_state = MeasureState.Create;
										break;
									}
							}

							break;
						}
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
						// check for negative offset (BreakBefore)
						if (composition.ResidualHeight < 0)
						{
						  _state = MeasureState.FreshBreak;
						  return MeasureResult.BreakBefore;
						}
						else
						{
						  _state = MeasureState.Create;
						  break;
						}
					  }

					case MeasureState.Create:
						{
							item = new ItemComposition(this);

							item.Parent = composition;

							item.Left = composition.Scene.Left;
							item.Top = composition.Scene.Top + composition.ActiveHeight;
							item.Width = composition.Scene.Width;
							// The item gets all the remaining height, and the unused part is
							// trimmed after layout.
							item.Height = composition.ResidualHeight;

							item.ResetScene();

							switch (mode)
							{
								case MeasureMode.Normal:
									{
										_state = MeasureState.Layout;
										break;
									}
								case MeasureMode.Flush:
								case MeasureMode.MasterFlush:
									{
										_state = MeasureState.Flush;
										break;
									}
							}

							break;
						}
					case MeasureState.Layout:
						{
							bool brk = false;
							// The marker is the index of the first child not yet laid out, so
							// measuring resumes there after a break.
							int index = _marker;
							int count = _content.Count;

							if (_keepSolid)
							{
								while (!brk && index < count)
								{
									Element element = _content[index];

									MeasureResult result = element.Measure(item, graphics, MeasureMode.Normal);

									if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
									{
										// If the item is not already at the top of a new page,
										// every child measured in this pass is reset and the whole
										// item moves to the next page, which keeps it together.
										if (_freshBreak == false)
										{
											for (int i = _marker; i <= index; i++)
											{
												element = _content[i];

												element.Reset();
											}

											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// When the item is already on a fresh page and its first
										// remaining child does not fit at all, breaking again is
										// the only option.
										if (_marker == index && result == MeasureResult.BreakBefore)
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// Already on a fresh page, keeping the item whole cannot
										// work, so it splits after the children that fit.
										brk = true;
									}
									else if (result == MeasureResult.Ok || result == MeasureResult.PageBreak)
									{
										index++;
									}
								}
							}
							else
							{
								bool freshBreak =_freshBreak;

								while (!brk && index < count)
								{
									Element element = _content[index];

									MeasureResult result = element.Measure(item, graphics, MeasureMode.Normal);

									if (result != MeasureResult.Ok)
									{
										// On a fresh page a child that still breaks before is
										// forced out with Flush, so layout keeps moving forward
										// instead of looping.
										if (freshBreak && result == MeasureResult.BreakBefore)
										{
											element.Measure(item, graphics, MeasureMode.Flush);

											index++;

											if (index < count)
											{
												brk = true;
											}
										}
										else
										{
											if (_marker == index && result == MeasureResult.BreakBefore)
											{
												_state = MeasureState.FreshBreak;
												return MeasureResult.BreakBefore;
											}
											else if (result == MeasureResult.PageBreak)
											{
												index++;
											}

											brk = true;
										}
									}
									else
									{
										index++;

										// always reset the local instance as soon
										// as we have a successful measure
										freshBreak = false;
									}
								}
							}

							// A pass that placed nothing adds no composition and keeps the bullet
							// for the next part of the item.
							bool empty = item.Content.Count == 0;

							if (!empty)
							{
								composition.Content.Add(item);

								if (_showBullet && !item.Empty)
								{
									item.ShowBullet = true;
									_showBullet = false;
								}

								// The unused space is trimmed so the parent advances only by the
								// height that was actually used.
								if (item.ResidualHeight > 0)
								{
									item.Height -= item.ResidualHeight;
								}

								composition.ActiveHeight += item.Height;
							}

							_marker = index;

							if (brk == true)
							{
								_state = MeasureState.FreshBreak;

								// The state is left at FreshBreak so the next call knows this item
								// continues at the top of a new page.
								return MeasureResult.ContentBreak;
							}
							else
							{
								_state = MeasureState.End;
							}

							break;
						}

					case MeasureState.Flush:
						{
							int index = _marker;
							int count = _content.Count;
							for (; index < count; index++)
							{
								Element element = _content[index];
								// In flush mode every remaining child is forced out without
								// checking for breaks, and the item is added even if it is empty.
								element.Measure(item, graphics, MeasureMode.MasterFlush);
							}
							composition.Content.Add(item);

							if (_showBullet && !item.Empty)
							{
								item.ShowBullet = true;
								_showBullet = false;
							}

							if (item.ResidualHeight > 0)
							{
								item.Height -= item.ResidualHeight;
							}

							composition.ActiveHeight += item.Height;
							_marker = index;

							_state = MeasureState.End;
							break;
						}
				}
			}
		}
		#endregion Measure
		#endregion Public Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region KeepSolid

		// Specifies if the whole list_item element will be laid out on the page or not. 
		// To set the value use true value of KeepSolid property provided by ListItem class.
		//
		public bool KeepSolid
		{
			get
			{
				return _keepSolid;
			}
			set
			{
				_keepSolid = value;
			}
		}
		#endregion KeepSolid

		#region KeepWithNext

		// Specifies if the element will be laid out on the current page or the next page 
		// in case there is not enough residual height. Set true value to place element on the next page. 
		//
		public bool KeepWithNext
		{
			get
			{
				return _keepWithNext;
			}
			set
			{
				_keepWithNext = value;
			}
		}
		#endregion KeepWithNext

		#region Index

		/// <summary>
		/// Gets a numerical value indicating order of list item relative to its parent.
		/// </summary>
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}
		#endregion Index

		#region List 

		//
		// Gets the list.
		//
		public List List
		{
			get
			{
				return _list;
			}
		}
		#endregion List

		#region Parent 

		//
		// Gets the parent.
		//
		public IList Parent
		{
			get
			{
				return List;
			}
		}
		#endregion Parent
		#region Type 

		//
		// Gets the element type.
		//
		public override ElementType Type
		{
			get
			{
				return ElementType.ListItem;
			}
		}
		#endregion Type

		#endregion Public Properties

		#endregion Properties
	}
}
