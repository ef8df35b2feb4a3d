/*
 * Implements a container element that stacks its children vertically or lines them up
 * horizontally, and lays them out across pages. The Add methods create a child bound to the same
 * report, append it to the content list and mostly link it back through InitializeParent.
 * GetBounds reports the width range the group can take. Measure runs a resumable state machine
 * that builds a Composition for the group, measures the children into it and returns a break
 * result when the rest must continue in a fresh area; _marker records the first child that
 * vertical layout has not yet placed. Reset clears the children and the marker so the group can be
 * measured again from the start.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;


namespace Infragistics.Documents.Reports.Report
{
	#region Group

	internal class Group : DecoratedBlock, IGroup
	{
		#region Constants

		/// <summary>
		/// Shared fallback returned by AlignmentResolved for every group that has no alignment set,
		/// so reading alignment during layout does not allocate.
		/// </summary>
		private static ContentAlignment DefaultAlignment = new ContentAlignment ();

		#endregion  //Constants


		#region Fields

		protected Layout _layout;
		protected ContentAlignment _alignment;
		protected ElementCollection _content;
		protected bool _keepSolid;
		/// <summary>
		/// Index of the first child that vertical layout has not yet placed. It advances after each
		/// pass and goes back to 0 in Reset.
		/// </summary>
		protected int _marker;

		/// <summary>
		/// Set only through InitializeParent, which rejects null.
		/// </summary>
		private Object parent;

		#endregion  //Fields


		#region Contributors: Constructors

		public Group(Report report) : base (report)
		{
			// A new group stacks its children vertically and starts with an empty content list.
			this._layout = Layout.Vertical;
			this._content = new ElementCollection ();
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		public ContentAlignment Alignment
		{
			get
			{
				// Created on first read, so this getter never returns null, unlike the backing
				// field that AlignmentResolved checks.
				if (this._alignment == null)
				{
					this._alignment = new ContentAlignment ();
				}

				return this._alignment;
			}
			set
			{
				this._alignment = value;
			}
		}

		internal ContentAlignment AlignmentResolved
		{
			get
			{
				// Unlike Alignment, this creates no instance; a group with none set uses the
				// shared default.
				if (this._alignment == null)
				{
					return DefaultAlignment;
				}

				return this._alignment;
			}
		}

		public ElementCollection Content
		{
			get
			{
				return this._content;
			}
		}

		public bool KeepSolid
		{
			get
			{
				return this._keepSolid;
			}
			set
			{
				this._keepSolid = value;
			}
		}

		public Layout Layout
		{
			get
			{
				return this._layout;
			}
			set
			{
				this._layout = value;
			}
		}

		public Object Parent
		{
			get
			{
				return this.parent;
			}
		}

		#endregion  //Contributors: Properties


		#region Contributors: Methods

		public Band.IBand AddBand ()
		{
			Band.Band band = new Band.Band (this._report);
			this._content.Add (band);
			band.InitializeParent (this);
			return band;
		}

		public ICanvas AddCanvas ()
		{
			Canvas canvas = new Canvas (this._report);
			this._content.Add (canvas);
			canvas.InitializeParent (this);
			return canvas;
		}

		public IChain AddChain ()
		{
			Chain chain = new Chain (this._report);
			this._content.Add (chain);
			chain.InitializeParent (this);
			return chain;
		}

		/// <summary>
		/// The container must be this library's Container type because it is cast directly. The
		/// condition is registered with that container and added to this group's content, but it
		/// gets no parent link here.
		/// </summary>
		public ICondition AddCondition (IContainer container, bool fit)
		{
			if (container == null)
			{
				throw new ArgumentNullException ("container");
			}
			Container cont = (Container)container;
			Condition condition = new Condition (this._report, cont, fit);
    		cont.Conditions.Add (condition);
			this._content.Add (condition);
			return condition;
		}

		public IContainer AddContainer (String name)
		{
			if (name == null)
			{
				throw new ArgumentNullException ("name");
			}
			Container container = new Container (this._report, name);
			this._content.Add (container);
			container.InitializeParent (this);
			return container;
		}

		/// <summary>
		/// Dummy, gap, metafile, rule, stretcher and page break children are appended without
		/// InitializeParent.
		/// </summary>
		public void AddDummy ()
		{
			this._content.Add (new Dummy (this._report));
		}

		public Flow.IFlow AddFlow ()
		{
			Flow.Flow flow = new Flow.Flow (this._report);
			this._content.Add (flow);
			flow.InitializeParent (this);
			return flow;
		}

		public IGap AddGap ()
		{
			Gap gap = new Gap (this._report);
			this._content.Add (gap);
			return gap;
		}

		public Grid.IGrid AddGrid ()
		{
			Grid.Grid grid = new Grid.Grid (this._report);
			this._content.Add (grid);
			grid.InitializeParent (this);
			return grid;
		}

		public IGroup AddGroup ()
		{
			Group group = new Group (this._report);
			this._content.Add (group);
			group.InitializeParent (this);
			return group;
		}

		public IImage AddImage (Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException ("image");
			}
			Image img = new Image (this._report, image);
			this._content.Add (img);
			img.InitializeParent (this);
			return img;
		}

		/// <summary>
		/// A report has at most one index. The first call adds it here and records it on the
		/// report; later calls return a new index that is neither added nor recorded.
		/// </summary>
		public Index.IIndex AddIndex ()
		{
			Index.Index index = new Index.Index (this._report);
			if (this._report.Index == null)
			{
				this._content.Add (index);
				this._report.Index = index;
			}
			return index;
		}

		public List.IList AddList ()
		{
			List.List list = new List.List (this._report);
			this._content.Add (list);
			list.InitializeParent (this);
			return list;
		}

		public IMetafile AddMetafile (Graphics.Metafile metafile)
		{
			if (metafile == null)
			{
				throw new ArgumentNullException ("metafile");
			}
			Metafile img = new Metafile (this._report, metafile);
			this._content.Add (img);
			return img;
		}

		public IQuickImage AddQuickImage (Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException ("image");
			}
			QuickImage img = new QuickImage (this._report, image);
			this._content.Add (img);
			img.InitializeParent (this);
			return img;
		}

		public QuickList.IQuickList AddQuickList ()
		{
			QuickList.QuickList list = new QuickList.QuickList (this._report);
			this._content.Add (list);
			list.InitializeParent (this);
			return list;
		}

		public QuickTable.IQuickTable AddQuickTable ()
		{
			QuickTable.QuickTable table = new QuickTable.QuickTable (this._report);
			this._content.Add (table);
			table.InitializeParent (this);
			return table;
		}

		public QuickText.IQuickText AddQuickText (String text)
		{
			if (text == null)
			{
				throw new ArgumentNullException ("text");
			}
			QuickText.QuickText qt = new QuickText.QuickText (this._report, text);
			this._content.Add (qt);
			qt.InitializeParent (this);
			return qt;
		}

		public void AddPageBreak ()
		{
			this._content.Add (new PageBreak (this._report));
		}

		public IRotator AddRotator ()
		{
			Rotator rot = new Rotator (this._report);
			this._content.Add (rot);
			rot.InitializeParent (this);
			return rot;
		}

		public IRule AddRule ()
		{
			Rule rule = new Rule (this._report);
			this._content.Add (rule);
			return rule;
		}

		public ISite AddSite ()
		{
			Site site = new Site (this._report);
			this._content.Add (site);
			site.InitializeParent (this);
			return site;
		}

		public IStretcher AddStretcher ()
		{
			Stretcher stretcher = new Stretcher (this._report);
			this._content.Add (stretcher);
			return stretcher;
		}

		public Table.ITable AddTable ()
		{
			Table.Table table = new Table.Table (this._report);
			this._content.Add (table);
			table.InitializeParent (this);
			return table;
		}

		public Text.IText AddText ()
		{
			Text.Text text = new Text.Text (this._report);
			this._content.Add (text);
			text.InitializeParent (this);
			return text;
		}

		/// <summary>
		/// Same one-per-report rule as AddIndex, applied to the table of contents.
		/// </summary>
		public TOC.ITOC AddTOC ()
		{
			TOC.TOC toc = new TOC.TOC (this._report);
			if (this._report.TOC == null)
			{
				this._content.Add (toc);
				this._report.TOC = toc;
			}
			return toc;
		}

		public Tree.ITree AddTree ()
		{
			Tree.Tree tree = new Tree.Tree (this._report);
			this._content.Add (tree);
			tree.InitializeParent (this);
			return tree;
		}

		/// <summary>
		/// Throws on null, so a group's parent can be set but never cleared.
		/// </summary>
		public void InitializeParent (Object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException ("parent");
			}
			this.parent = parent;
		}

		/// <summary>
		/// Returns the minimum and maximum width the group can occupy, including its horizontal
		/// margins. Only Auto width also adds paddings and half of each side border's pen width.
		/// For example, a fixed width of 100 with margins 5 and 5 gives Bounds(110, 110).
		/// </summary>
		public override Bounds GetBounds (Composition composition, Graphics.IGraphics graphics)
		{
			float min = 0;
			float max = 0;

			// Horizontal margins, which grow by paddings and border halves in the Auto case; this
			// total is added to both ends of the result.
			float mleft = (this._margins != null ? this._margins.Left + this._margins.Right : 0);

			switch (this._width.Type)
			{
			case WidthType.Fixed:
				min = ((FixedWidth)(this._width)).Value;
				max = min;
				break;
			// Relative width is a percentage of the scene width less the margins, and min is 0
			// before the constraint is applied. For example, scene 500, margins 10 and 10, and
			// value 50 give max 240, which is returned as 260.
			case WidthType.Relative:
				RelativeWidth relative = (RelativeWidth)(this._width);
				max = composition.Scene.Width - mleft;
				max *= relative.Value / 100;
				if (relative.Constraint != null)
				{
					min = relative.Constraint.Apply (min);
					max = relative.Constraint.Apply (max);
				}
				break;
			// Max leaves min at 0, and once the margins are added back it reports the full scene
			// width.
			case WidthType.Max:
				max = composition.Scene.Width - mleft;
				break;
			case WidthType.Auto:
				// Stacked children need only the widest child's range, so each end is the largest
				// value among the children.
				if (this._layout == Layout.Vertical)
				{
					Bounds bounds;

					foreach (Element element in this._content)
					{
						bounds = element.GetBounds (composition, graphics);
						if (min < bounds.Min)
						{
							min = bounds.Min;
						}
						if (max < bounds.Max)
						{
							max = bounds.Max;
						}
					}
				}
				else
				{
					// Side-by-side children need the sum of their ranges. For example, children
					// (20, 50) and (30, 40) with no margins and paddings 4 and 4 give (58, 98).
					Bounds bounds;

					foreach (Element element in this._content)
					{
						bounds = element.GetBounds (composition, graphics);
						min += bounds.Min;
						max += bounds.Max;
					}
				}
				if (this._paddings != null)
				{
					mleft += this._paddings.Left + this._paddings.Right;
				}
				// Half of a side border's pen width is added only when that side has a border with
				// a pen.
				if (this.BordersResolved.HasLeft && this.BordersResolved.Left.Pen != null)
				{
					mleft += this.BordersResolved.Left.Pen.Width / 2;
				}
				if (this.BordersResolved.HasRight && this.BordersResolved.Right.Pen != null)
				{
					mleft += this.BordersResolved.Right.Pen.Width / 2;
				}
				break;
			}

			return new Bounds (min + mleft, max + mleft);
		}

		/// <summary>
		/// Runs as a state machine over _state, which persists between calls. A call may return
		/// BreakBefore or ContentBreak part way through, leaving _state at FreshBreak so the next
		/// call resumes in a fresh area with _freshBreak set. Normal mode may break, Flush places
		/// content only while height remains, and MasterFlush always places it. Returns Ok once the
		/// state reaches End.
		/// </summary>
		public override MeasureResult Measure (Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Composition content = null;

			float width = 0;
			RelativeWidth relativeWidth;
			switch (this._width.Type)
			{
			case WidthType.Fixed:
				width = ((FixedWidth)(this._width)).Value;
				break;
			case WidthType.Relative:
				relativeWidth = (RelativeWidth)(this._width);
				width = composition.Scene.Width;
				if (this._margins != null)
				{
					width -= this._margins.Left + this._margins.Right;
				}
				width *= relativeWidth.Value / 100;
				if (relativeWidth.Constraint != null)
				{
					width = relativeWidth.Constraint.Apply (width);
				}
				break;
			case WidthType.Max:
				width = composition.Scene.Width;
				if (this._margins != null)
				{
					width -= this._margins.Left + this._margins.Right;
				}
				break;
			// GetBounds includes the margins, so they are taken off again here; a fitted value of
			// 300 with margins 10 and 10 gives 280.
			case WidthType.Auto:
				width = this.GetBounds (composition, graphics).Fit (composition.Scene.Width);
				if (this._margins != null)
				{
					width -= this._margins.Left + this._margins.Right;
				}
				break;
			}
			// Clamped so that margins wider than the scene give an empty width rather than a
			// negative one.
			if (width < 0)
			{
				width = 0;
			}

			// Starts at Area.MaxHeight, which only Auto height in MasterFlush mode keeps.
			float height = Area.MaxHeight;
			switch (this._height.Type)
			{
			case HeightType.Fixed:
				height = ((FixedHeight)(this._height)).Value;
				break;
			// Relative height is a percentage of the height left in the parent composition, less
			// the vertical margins, and is then constrained.
			case HeightType.Relative:
				RelativeHeight relative = (RelativeHeight)(this._height);
				height = composition.ResidualHeight;
				if (this._margins != null)
				{
					height -= this._margins.Top + this._margins.Bottom;
				}
				height *= relative.Value / 100;
				if (relative.Constraint != null)
				{
					height = relative.Constraint.Apply (height);
				}
				break;
			case HeightType.Max:
				height = composition.ResidualHeight;
				if (this._margins != null)
				{
					height -= this._margins.Top + this._margins.Bottom;
				}
				break;
			case HeightType.Auto:
				// In MasterFlush mode, Auto height is not limited by the remaining height, so
				// everything left can be placed.
				if (mode != MeasureMode.MasterFlush)
				{
					height = composition.ResidualHeight;
					if (this._margins != null)
					{
						height -= this._margins.Top + this._margins.Bottom;
					}
				}
				break;
			}
			if (height < 0)
			{
				height = 0;
			}

			while (this._state != MeasureState.End)
			{
				switch (this._state)
				{
				// A first entry clears _freshBreak. Normal mode checks for space first, Flush
				// proceeds only while height remains, and MasterFlush always creates.
				case MeasureState.Start:
					this._freshBreak = false;
					switch (mode)
					{
					case MeasureMode.Normal:
						this._state = MeasureState.CheckOffset;
						break;
					case MeasureMode.Flush:
						if (composition.ResidualHeight > 0)
						{
							this._state = MeasureState.Create;
						}
						else
						{
							this._state = MeasureState.End;
						}
						break;
					case MeasureMode.MasterFlush:
						this._state = MeasureState.Create;
						break;
					}
					break;
				// Re-entry after a returned break. Routing is the same as Start, but _freshBreak
				// records that the group has already moved once, and the layout uses this to split
				// instead of moving again.
				case MeasureState.FreshBreak:
					this._freshBreak = true;
					switch (mode)
					{
					case MeasureMode.Normal:
						this._state = MeasureState.CheckOffset;
						break;
					case MeasureMode.Flush:
						if (composition.ResidualHeight > 0)
						{
							this._state = MeasureState.Create;
						}
						else
						{
							this._state = MeasureState.End;
						}
						break;
					case MeasureMode.MasterFlush:
						this._state = MeasureState.Create;
						break;
					}
					break;
				// The remaining height must hold the vertical margins, plus the group's own height
				// unless it is Auto; otherwise the group asks to move as a whole. For example,
				// margins 5 and 5 with a fixed height of 100 need 110.
				case MeasureState.CheckOffset:
				{
					float mheight = this._margins != null ? this._margins.Top + this._margins.Bottom : 0;
					if (this._height.Type != HeightType.Auto)
					{
						mheight += height;
					}
					if (composition.ResidualHeight < mheight)
					{
						this._state = MeasureState.FreshBreak;
						return MeasureResult.BreakBefore;
					}
					this._state = MeasureState.Create;
					break;
				}
				// Builds the group's composition at the parent scene's top-left corner. Outside a
				// panel it is offset by the margins and by the height already used; inside a panel
				// it is offset by the attached Left, Top and Angle properties.
				case MeasureState.Create:
					content = new Composition ();
					content.Parent = composition;
					content.Left = composition.Scene.Left;
					content.Top = composition.Scene.Top;
					content.Width = width;
					content.Height = height;
					content.Borders = this.BordersResolved;
					content.Margins = this._margins;
					content.Paddings = this._paddings;
					content.Background = this._background;
					if (this._panel == null)
					{
						if (this._margins != null)
						{
							content.Left += this._margins.Left;
							content.Top += composition.ActiveHeight + this._margins.Top;
						}
						else
						{
							content.Top += composition.ActiveHeight;
						}
					}
					else
					{
						PropertyCollection properties = this._panel.AttachedProperties[this];
						content.Left += properties.GetValue ("Left", 0f);
						content.Top += properties.GetValue ("Top", 0f);
						content.RotationAngle = properties.GetValue ("Angle", 0f);
					}
					content.ResetScene ();
					// Only Normal mode with Auto height goes through the breakable layout. Other
					// heights and the flush modes place all remaining children at once.
					if (mode == MeasureMode.Normal && this._height.Type == HeightType.Auto)
					{
						this._state = MeasureState.Layout;
					}
					else
					{
						this._state = MeasureState.Flush;
					}
					break;
				case MeasureState.Layout:
					if (this._layout == Layout.Vertical)
					{
						bool brk = false;
						// Vertical layout resumes from the first child the previous call did not
						// place.
						int index = this._marker;
						int count = this._content.Count;
						// With KeepSolid, the first time any child breaks, the group resets the
						// children it measured and moves as a whole to a fresh area. Only after a
						// fresh break does it accept a split, except that a first pending child
						// asking to move still moves the whole group.
						if (this._keepSolid)
						{
							while (!brk && index < count)
							{
								Element element = this._content[index];
								MeasureResult result = element.
									Measure (content, graphics, MeasureMode.Normal);
								if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
								{
									if (!this._freshBreak)
									{								
										for (int i = this._marker; i <= index; i++)
										{
											element = this._content[i];
											element.Reset ();
										}
										this._state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else
									{
										if (this._marker == index && result == MeasureResult.BreakBefore)
										{
											this._state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}
										else
										{
											brk = true;
										}
									}
								}
								else if (result == MeasureResult.Ok || result == MeasureResult.PageBreak)
								{
									index++;
								}
							}
						}
						else
						{
							// Without KeepSolid, fbrk stays set only until some child fits. As a
							// result, only the leading children in a fresh area are measured again
							// in Flush mode rather than moving again.
							bool fbrk = this._freshBreak;
							while (!brk && index < count)
							{
								Element element = this._content[index];
								MeasureResult result = element.
									Measure (content, graphics, MeasureMode.Normal);
								if (result != MeasureResult.Ok)
								{
									// A leading child that still does not fit in a fresh area is
									// measured again in Flush mode, and a break follows only if
									// children remain after it.
									if (fbrk && result == MeasureResult.BreakBefore)
									{
										element.Measure (content, graphics, MeasureMode.Flush);
										index++;
										if (index < count)
										{
											brk = true;
										}
									}
									else
									{
										// If the first pending child must move, nothing has been
										// placed yet, so the group moves as a whole.
										if (this._marker == index && result == MeasureResult.BreakBefore)
										{
											this._state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}
										else
										{
											// A page break child is counted as consumed, so the
											// next call starts after it.
											if (result == MeasureResult.PageBreak)
											{
												index++;
											}
											brk = true;
										}
									}
								}
								else
								{
									index++;
									fbrk = false;
								}
							}
						}
						// An empty composition is dropped. Otherwise its height is trimmed to what
						// the children used (500 with 120 residual becomes 380), and the parent's
						// used height grows by that amount plus the margins unless the group sits
						// in a panel.
						bool empty = content.Content.Count == 0;
						if (!empty)
						{
							composition.Content.Add (content);
							if (content.ResidualHeight > 0)
							{
								content.Height -= content.ResidualHeight;
								content.ResetScene ();
							}
							if (this._panel == null)
							{							
								composition.ActiveHeight += content.Height;
								if (this._margins != null)
								{
									composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
								}
							}
							Composition.AlignHorizontal (content, this.AlignmentResolved, Layout.Vertical);
							Composition.AlignVertical (content, this.AlignmentResolved, Layout.Vertical);
						}
						// Saved so that after a break, layout resumes at the child that did not
						// fit.
						this._marker = index;
						if (brk)
						{
							this._state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
					}
					else
					{
						// Horizontal layout restarts at child 0 on every pass. It uses Measured to
						// skip children that are already finished, keeping their column slots with
						// empty areas.
						bool brk = false;
						bool bbrk = false;
						float cheight = 0;
						bool empty = true;
						int index = 0;
						int count = this._content.Count;
						while (!brk && index < count)
						{
							Element element = this._content[index];
							// Page breaks are skipped in side-by-side layout.
							if (element.Type == ElementType.PageBreak)
							{
								index++;
								continue;
							}
							IBlock block = null;
							if (element is IBlock)
							{
								block = (IBlock)element;
							}
							// Column width comes from the child's bounds fitted to the group
							// width, less the child's own margins. It is used for empty slots and
							// is replaced by the real area width when the child produces one.
							float xwidth = 0;
							if (block != null)
							{
								xwidth = block.GetBounds (content, graphics).Fit (width)
									- block.MarginsResolved.Left - block.MarginsResolved.Right;
							}
							if (!element.Measured)
							{
								MeasureResult result = element.
									Measure (content, graphics, MeasureMode.Normal);
								switch (result)
								{
								case MeasureResult.BreakBefore:
									brk = true;
									break;
								case MeasureResult.ContentBreak:
									bbrk = true;
									break;
								}
								if (!brk)
								{
									// The child's area is taken to be the last one added; its
									// height plus vertical margins becomes the row height if it is
									// larger.
									Area name = content.Content[content.Content.Count - 1];
									if (!name.Empty)
									{
										xwidth = name.Width;
										float xheight = name.Height + name.MarginsResolved.Top + name.MarginsResolved.Bottom;
										if (cheight < xheight)
										{
											cheight = xheight;
										}
										empty = false;
									}
								}
							}
							else
							{
								// A finished child still gets an empty area of its column width,
								// so the columns after it keep their positions.
								Area name = new Area ();
								name.Left = content.Scene.Left;
								name.Top = content.Scene.Top;
								name.Width = xwidth;
								if (block != null)
								{
									name.Left += block.MarginsResolved.Left;
									name.Top += block.MarginsResolved.Top;
									name.Margins = block.MarginsResolved;
								}
								content.Content.Add (name);
								name.Parent = content;
							}
							// Moves the cursor right past the column and its margins, and resets
							// ActiveHeight so the next child starts at the top of the row.
							content.Scene.Left += xwidth;
							if (block != null)
							{
								content.Scene.Left += block.MarginsResolved.Left + block.MarginsResolved.Right;
							}
							content.ActiveHeight = 0;
							index++;
						}
						// With KeepSolid, a child that splits before any fresh break makes the
						// whole row move.
						if (!this._freshBreak && this._keepSolid && bbrk)
						{
							brk = true;
						}
						// On a break, the whole group is reset and its composition cleared. The
						// first time, it returns BreakBefore to move; after a fresh break, it
						// falls into Flush to force the row out.
						if (brk)
						{
							this.Reset ();
							content.Content.Clear ();
							content.ResetScene ();
							if (!this._freshBreak)
							{
								this._state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
							this._state = MeasureState.Flush;
							break;
						}
						else
						{
							// Row height is the tallest child plus paddings and half of each top
							// and bottom border pen; for example, tallest 40, paddings 2 and 2,
							// and pens of 1 give 45.
							if (!empty)
							{
								if (this._paddings != null)
								{
									cheight += this._paddings.Top + this._paddings.Bottom;
								}
								if (this.BordersResolved.HasTop && this.BordersResolved.Top.Pen != null)
								{
									cheight += this.BordersResolved.Top.Pen.Width / 2;
								}
								if (this.BordersResolved.HasBottom && this.BordersResolved.Bottom.Pen != null)
								{
									cheight += this.BordersResolved.Bottom.Pen.Width / 2;
								}
								content.Height = cheight;
								content.ResetScene ();
								composition.Content.Add (content);
								if (this._panel == null)
								{								
									composition.ActiveHeight += content.Height;
									if (this._margins != null)
									{
										composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
									}
								}
								Composition.AlignHorizontal (content, this.AlignmentResolved, Layout.Horizontal);
								Composition.AlignVertical (content, this.AlignmentResolved, Layout.Horizontal);
							}
							// A child split, so the row is placed and the group continues in a
							// fresh area.
							if (bbrk)
							{
								this._state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}
						}
					}
					this._state = MeasureState.End;
					break;
				// Vertical flush places every remaining child with MasterFlush and makes no break
				// checks.
				case MeasureState.Flush:
					if (this._layout == Layout.Vertical)
					{
						int index = this._marker;
						int count = this._content.Count;
						while (index < count)
						{
							Element element = this._content[index];
							element.Measure (content, graphics, MeasureMode.MasterFlush);
							index++;
						}
						// Unlike the layout pass, this adds the composition even when it is empty.
						composition.Content.Add (content);
						// Only Auto height is trimmed to the used height; other heights keep their
						// full size.
						if (this._height.Type == HeightType.Auto)
						{
							if (content.ResidualHeight > 0)
							{
								content.Height -= content.ResidualHeight;
								content.ResetScene ();
							}
						}
						if (this._panel == null)
						{
							composition.ActiveHeight += content.Height;
							if (this._margins != null)
							{
								composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
							}
						}
						Composition.AlignHorizontal (content, this.AlignmentResolved, Layout.Vertical);
						Composition.AlignVertical (content, this.AlignmentResolved, Layout.Vertical);
						this._marker = index;
					}
					else
					{
						// Horizontal flush mirrors the layout pass, but it measures with
						// MasterFlush and never breaks.
						float cheight = 0;
						bool empty = true;
						int index = 0;
						int count = this._content.Count;
						while (index < count)
						{
							Element element = this._content[index];
							if (element.Type == ElementType.PageBreak)
							{
								index++;
								continue;
							}
							IBlock block = null;
							if (element is IBlock)
							{
								block = (IBlock)element;
							}
							float xwidth = 0;
							if (block != null)
							{
								xwidth = block.GetBounds (content, graphics).Fit (width)
									- block.MarginsResolved.Left - block.MarginsResolved.Right;
							}
							bool create = true;
							if (!element.Measured)
							{
								// Whether the child added an area is judged from the count,
								// because a flushed child may add none; in that case an empty slot
								// is created instead.
								int contentCountBefore = content.Content.Count;
								element.Measure (content, graphics, MeasureMode.MasterFlush);
								int contentCountAfter = content.Content.Count;
								if (contentCountBefore < contentCountAfter)
								{
									Area name = content.Content[content.Content.Count - 1];
									if (!name.Empty)
									{
										xwidth = name.Width;
										float xheight = name.Height + name.MarginsResolved.Top + name.MarginsResolved.Bottom;
										if (cheight < xheight)
										{
											cheight = xheight;
										}
										empty = false;
									}
									create = false;
								}
							}
							if (create)
							{
								Area name = new Area ();
								name.Left = content.Scene.Left;
								name.Top = content.Scene.Top;
								name.Width = xwidth;
								if (block != null)
								{
									name.Left += block.MarginsResolved.Left;
									name.Top += block.MarginsResolved.Top;
									name.Margins = block.MarginsResolved;
								}
								content.Content.Add (name);
								name.Parent = content;
							}
							content.Scene.Left += xwidth;
							if (block != null)
							{
								content.Scene.Left += block.MarginsResolved.Left + block.MarginsResolved.Right;
							}
							content.ActiveHeight = 0;
							index++;
						}
						if (!empty)
						{
							// A height that is not Auto overrides the measured row height.
							if (this._height.Type != HeightType.Auto)
							{
								cheight = height;
							}
							else
							{
								if (this._paddings != null)
								{
									cheight += this._paddings.Top + this._paddings.Bottom;
								}
								if (this.BordersResolved.HasTop && this.BordersResolved.Top.Pen != null)
								{
									cheight += this.BordersResolved.Top.Pen.Width / 2;
								}
								if (this.BordersResolved.HasBottom && this.BordersResolved.Bottom.Pen != null)
								{
									cheight += this.BordersResolved.Bottom.Pen.Width / 2;
								}
							}
							content.Height = cheight;
							content.ResetScene ();
							composition.Content.Add (content);
							if (this._panel == null)
							{							
								composition.ActiveHeight += content.Height;
								if (this._margins != null)
								{
									composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
								}
							}
							Composition.AlignHorizontal (content, this.AlignmentResolved, Layout.Horizontal);
							Composition.AlignVertical (content, this.AlignmentResolved, Layout.Horizontal);
						}
					}
					this._state = MeasureState.End;
					break;
				}
			}

			return MeasureResult.Ok;
		}

		public override void Process (Visitor visitor)
		{
			visitor.Process (this);
			foreach (Element element in this._content)
			{
				element.Process (visitor);
			}
			visitor.Exit (this);
		}

		/// <summary>
		/// Resets the children first, then sets _marker back to 0 so vertical layout restarts at
		/// the first child; base.Reset runs last.
		/// </summary>
		public override void Reset ()
		{
			foreach (Element element in this._content)
			{
				element.Reset ();
			}
			this._marker = 0;
			base.Reset ();
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.Group;
			}
		}

		#endregion  //Contributors: Methods
	}

	#endregion  //Group
}
