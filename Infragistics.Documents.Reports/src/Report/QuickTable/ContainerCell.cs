/*
 * A table cell that holds an ordered list of report elements and lays them out inside its own
 * margins, one page part at a time. The Add methods append children to _content in call order, and
 * most of them also link the child back to this cell. Measure is a resumable state machine driven
 * by the inherited _state and _freshBreak: it walks _content from _marker, returns BreakBefore or
 * ContentBreak when the caller must start a new page and call again, and Ok when finished. Each
 * call that lays content out adds one Composition part to the parent. Reset rewinds every child
 * and the marker so layout can run again from the start.
 */
#region Using directives

using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

#endregion Using directives

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	//  ContainerCell
	//-----------------------------
	internal class ContainerCell : QuickTableCell, IContainerCell
	{
		#region Member variables

		/// <summary>
		/// Children in the order the Add methods appended them; Measure, Process and Reset all walk
		/// them in this order.
		/// </summary>
		private ElementCollection _content;
		/// <summary>
		/// Index of the first child not yet fully placed; it survives between Measure calls so that
		/// a cell split over pages resumes at the right child.
		/// </summary>
		private int _marker;
		/// <summary>
		/// The owning row, set by InitializeParent and returned by Parent; it is null until that
		/// call.
		/// </summary>
		private IQuickTableRow parent;

		#endregion Member variables

		#region Constructors

		public ContainerCell(Report report) : base(report)
		{
			_content = new ElementCollection();
		}

		#endregion Constructors

		#region Properties

		#region Parent

		public IQuickTableRow Parent
		{
			get { return parent; }
		}

		#endregion Parent

		#endregion Properties

		#region Methods

		#region AddBand

		/// <summary>
		/// Each Add method follows this pattern: create the element, append it to _content, link it
		/// to this cell and return it, so configuring the returned object changes what Measure
		/// later lays out.
		/// </summary>
		public IBand AddBand()
		{
			Band.Band band = new Band.Band(_report);
			_content.Add(band);
			band.InitializeParent(this);

			return band;
		}

		#endregion AddBand

		#region AddCanvas

		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas(_report);
			_content.Add(canvas);
			canvas.InitializeParent(this);

			return canvas;
		}

		#endregion AddCanvas

		#region AddChain

		public IChain AddChain()
		{
			Chain chain = new Chain(_report);
			_content.Add(chain);
			chain.InitializeParent(this);

			return chain;
		}

		#endregion AddChain

		#region AddCondition

		/// <summary>
		/// The condition is recorded both on the given container and in this cell's content; the
		/// cast requires the concrete Container type and throws InvalidCastException otherwise.
		/// </summary>
		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
				throw new System.ArgumentNullException("container");
	
			Container cont = (Container) container;
			Condition condition = new Condition(_report, cont, fit);
			cont.Conditions.Add(condition);
			_content.Add(condition);

			return condition;
		}

		#endregion AddCondition

		#region AddContainer

		public IContainer AddContainer(string name)
		{
			if (name == null)
				throw new System.ArgumentNullException("name");

			Container cont = new Container(_report, name);
			_content.Add(cont);
			cont.InitializeParent(this);

			return cont;
		}

		#endregion AddContainer

		#region AddDummy

		/// <summary>
		/// Appends an element without returning a handle to it.
		/// </summary>
		public void AddDummy()
		{
			_content.Add(new Dummy(_report));
		}

		#endregion AddDummy

		#region AddFlow

		public IFlow AddFlow()
		{
			Flow.Flow flow = new Flow.Flow(_report);
			_content.Add(flow);
			flow.InitializeParent(this);

			return flow;
		}

		#endregion AddFlow

		#region AddGap

		/// <summary>
		/// Gap, Metafile, Rule and Stretcher are appended without an InitializeParent call, unlike
		/// most other children.
		/// </summary>
		public IGap AddGap()
		{
			Gap gap = new Gap(_report);
			_content.Add(gap);

			return gap;
		}

		#endregion AddGap

		#region AddGrid

		public IGrid AddGrid()
		{
			Grid.Grid grid = new Grid.Grid(_report);
			_content.Add(grid);
			grid.InitializeParent(this);

			return grid;
		}

		#endregion AddGrid

		#region AddGroup

		public IGroup AddGroup()
		{
			Group group = new Group(_report);
			_content.Add(group);
			group.InitializeParent(this);

			return group;
		}

		#endregion AddGroup

		#region AddImage

		public IImage AddImage(Graphics.Image image)
		{
			if (image == null)
				throw new System.ArgumentNullException("image");

			Image pictureImage = new Image(_report, image);
			_content.Add(pictureImage);
			pictureImage.InitializeParent(this);

			return pictureImage;
		}

		#endregion AddImage

		#region AddIndex

		public IIndex AddIndex()
		{
			Index.Index index = new Index.Index(_report);

			// Only one index per report: later calls return a new index that is never added to
			// content or recorded.
			if (_report.Index == null)
			{
				_content.Add(index);
				_report.Index = index;
			}

			return index;
		}

		#endregion AddIndex

		#region AddList

		public IList AddList()
		{
			List.List list = new List.List(_report);
			_content.Add(list);
			list.InitializeParent(this);

			return list;
		}

		#endregion AddList

		#region AddMetafile

		public IMetafile AddMetafile(Graphics.Metafile metafile)
		{
			if (metafile == null)
				throw new System.ArgumentNullException("metafile");

			Metafile vector = new Metafile(_report, metafile);
			_content.Add(vector);

			return vector;
		}

		#endregion AddMetafile

		#region AddPageBreak

		/// <summary>
		/// Measure treats a child that reports PageBreak as consumed and advances past it.
		/// </summary>
		public void AddPageBreak()
		{
			_content.Add(new PageBreak(_report));
		}

		#endregion AddPageBreak

		#region AddQuickList

		public IQuickList AddQuickList()
		{
			QuickList.QuickList quickList = new QuickList.QuickList(_report);
			_content.Add(quickList);
			quickList.InitializeParent(this);

			return quickList;
		}

		#endregion AddQuickList

		#region AddQuickImage

		public IQuickImage AddQuickImage(Graphics.Image image)
		{
			if (image == null) throw new System.ArgumentNullException("image");

			QuickImage quickImage = new QuickImage(_report, image);
			_content.Add(quickImage);
			quickImage.InitializeParent(this);

			return quickImage;
		}

		#endregion AddQuickImage

		#region AddQuickTable

		public IQuickTable AddQuickTable()
		{
			QuickTable quickTable = new QuickTable(_report);
			_content.Add(quickTable);
			quickTable.InitializeParent(this);

			return quickTable;
		}

		#endregion AddQuickTable

		#region AddQuickText

		public IQuickText AddQuickText(string text)
		{
			if (text == null) throw new System.ArgumentNullException("text");

			QuickText.QuickText quickText = new QuickText.QuickText(_report, text);
			_content.Add(quickText);
			quickText.InitializeParent(this);

			return quickText;
		}

		#endregion AddQuickText

		#region AddRotator

		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator(_report);
			_content.Add(rotator);
			rotator.InitializeParent(this);

			return rotator;
		}

		#endregion AddRotator

		#region AddRule

		public IRule AddRule()
		{
			Rule rule = new Rule(_report);
			_content.Add(rule);

			return rule;
		}

		#endregion AddRule

		#region AddSite

		public ISite AddSite()
		{
			Site site = new Site(_report);
			_content.Add(site);
			site.InitializeParent(this);

			return site;
		}

		#endregion AddSite

		#region AddStretcher

		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher(_report);
			_content.Add(stretcher);

			return stretcher;
		}

		#endregion AddStretcher

		#region AddTable

		public ITable AddTable()
		{
			Table.Table table = new Table.Table(_report);
			_content.Add(table);
			table.InitializeParent(this);

			return table;
		}

		#endregion AddTable

		#region AddText

		public IText AddText()
		{
			Text.Text text = new Text.Text(_report);
			_content.Add(text);
			text.InitializeParent(this);

			return text;
		}

		#endregion AddText

		#region AddTOC

		public ITOC AddTOC()
		{
			TOC.TOC toc = new TOC.TOC(_report);

			// Only one table of contents per report; later calls return a TOC that is never
			// placed.
			if (_report.TOC == null)
			{
				_content.Add(toc);
				_report.TOC = toc;
			}

			return toc;
		}

		#endregion AddTOC

		#region AddTree

		public ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree(_report);
			_content.Add(tree);
			tree.InitializeParent(this);

			return tree;
		}

		#endregion AddTree

		#region InitializeParent

		/// <summary>
		/// A null row is rejected; calling again replaces the stored row.
		/// </summary>
		public void InitializeParent(IQuickTableRow parent)
		{
			if (parent == null) throw new System.ArgumentNullException("parent");

			this.parent = parent;
		}

		#endregion InitializeParent

		#region Align

		/// <summary>
		/// Only Composition areas are aligned, on both axes, using the cell's alignment or the
		/// shared default; any other area type is left unchanged.
		/// </summary>
		public override void Align(Area area)
		{
			if (area is Composition)
			{
				Composition compose = (Composition) area;
				Composition.AlignHorizontal(compose, AlignmentResolved, Layout.Vertical);
				Composition.AlignVertical(compose, AlignmentResolved, Layout.Vertical);
			}
		}

		#endregion Align

		#region Measure

		/// <summary>
		/// Normal mode goes Start, CheckOffset, Create, Layout; the Flush modes skip CheckOffset
		/// and finish through the Flush state, which never breaks.
		/// </summary>
		public override MeasureResult Measure(Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
		{
			Composition comp = null;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.End:
						goto dispose;

					case MeasureState.Start:
						_freshBreak = false;

						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						break;
					// Same routing as Start, but it marks that this call follows a break the cell
					// asked for, which lets Layout force progress.
					case MeasureState.FreshBreak:
						_freshBreak = true;

						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						break;
					case MeasureState.CheckOffset:
						// The cell cannot start unless its top and bottom margins fit in the
						// remaining height.
						float offsetWidth = MarginsResolved.Top + MarginsResolved.Bottom;

						// For a top margin of 10 and a bottom margin of 10 in a scene 15 high, the
						// cell returns BreakBefore and comes back with _freshBreak set on the next
						// call.
						if (composition.Scene.Height < offsetWidth)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						break;

					case MeasureState.Create:
						// The part is inset by the margins: with a scene Left of 50 and a left
						// margin of 5, comp.Left is 55, and its height is the scene height minus
						// the top and bottom margins.
						comp = new Composition();
						comp.Parent = composition;
						comp.Left = composition.Scene.Left + MarginsResolved.Left;
						comp.Top = composition.Scene.Top + MarginsResolved.Top;
						// Width comes from _activeWidth, which the table sets before measuring;
						// after Reset it is 0 and the inner width turns negative.
						comp.Width = _activeWidth - MarginsResolved.Left - MarginsResolved.Right;
						comp.Height = composition.Scene.Height - MarginsResolved.Top - MarginsResolved.Bottom;
						comp.Borders = BordersResolved;
						comp.Margins = MarginsResolved;
						comp.Paddings = _paddings;
						comp.Background = _background;
						comp.ResetScene();

						if (mode == MeasureMode.Normal)
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						break;
					// Children are measured in Normal mode starting at _marker; each Ok result
					// advances the local marker, and the loop stops at the first child that needs
					// a break.
					case MeasureState.Layout:
						bool breaked = false;
						int marker = _marker;
						int count = _content.Count;
						// Local copy so only the first child on a fresh page gets the forced-flush
						// treatment; it is cleared once any child fits.
						bool freshBreak = _freshBreak;

						while ((!breaked) && (marker < count))
						{
							Element element = _content[marker];
							MeasureResult result = element.Measure(comp, graphics, MeasureMode.Normal);

							if (result != MeasureResult.Ok)
							{
								// On a fresh page a child that still wants BreakBefore is flushed
								// in place so progress is always made. The cell breaks only if
								// more children remain.
								if (freshBreak)
								{
									if (result == MeasureResult.BreakBefore)
									{
										// After the forced flush the child counts as fully placed;
										// only BreakBefore is forced this way, while a
										// ContentBreak falls through to the checks below.
										element.Measure(comp, graphics, MeasureMode.Flush);
										++marker;

										if (marker < count)
											breaked = true;

										continue;
									}
								}

								// If nothing in this cell was placed yet, the whole cell moves to
								// the next page instead of leaving an empty part.
								if (_marker == marker)
								{
									// _marker equal to marker means no child was completed in this
									// call, so the cell gives up its place on the page and no part
									// is added.
									if (result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
								}

								// A page break element is consumed so it does not fire again on
								// the next page.
								if (result == MeasureResult.PageBreak)
									++marker;

								breaked = true;
							}
							else
							{
								++marker;
								freshBreak = false;
							}
						}

						// The part is added even when no child placed anything.
						composition.Content.Add(comp);

						// For a part 300 high with 120 left unused, the height becomes 180.
						if (comp.ResidualHeight > 0)
							comp.Height -= comp.ResidualHeight;

						// Marks the part empty when no child placed anything, so callers can tell
						// a cell with no content apart.
						if (comp.Content.Count == 0)
							comp.Empty = true;

						// The marker is saved only once the part has been committed; the
						// BreakBefore returns above leave it unchanged, so the same child is tried
						// again.
						_marker = marker;

						// The next call goes through FreshBreak, creates a new part and resumes at
						// the saved marker.
						if (breaked)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;
						break;

					// Every child from _marker on is forced in with MasterFlush and its result is
					// ignored, so the marker ends at the child count.
					case MeasureState.Flush:
						int index = _marker;
						int elems = _content.Count;

						// Flush mode forces every remaining child in with MasterFlush, without
						// breaking.
						for (; index < elems; ++index)
						{
							Element element = _content[index];
							element.Measure(comp, graphics, MeasureMode.MasterFlush);
						}

						composition.Content.Add(comp);

						if (comp.ResidualHeight > 0)
							comp.Height -= comp.ResidualHeight;

						if (comp.Content.Count == 0)
							comp.Empty = true;

						_marker = index;
						_state = MeasureState.End;
						break;
				}
			}

			// The state stays End, so later calls come straight here and add nothing.
			dispose:
				return MeasureResult.Ok;
		}

		#endregion Measure

		#region Process

		/// <summary>
		/// The visitor sees the cell before its children and gets Exit after them, so it can
		/// bracket the children.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach (Element element in _content)
				element.Process(visitor);

			visitor.Exit(this);
		}

		#endregion Process

		#region Reset

		/// <summary>
		/// Children are reset first so that every one of them restarts its own layout; the base
		/// Reset in QuickTableCell also zeroes the active width.
		/// </summary>
		public override void Reset()
		{
			foreach (Element element in _content)
				element.Reset();

			_marker = 0;

			base.Reset();
		}

		#endregion Reset

		#endregion Methods

		#region ElementType

		public override ElementType Type
		{
			get { return ElementType.QuickTableContainerCell; }
		}

		#endregion ElementType
	}
}
