using System;
using System.IO;
using System.Xml;

using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.IO.XML;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// 	Implements the base container used to group other elements as a single unit. Containers are not
	/// 	normally instantiated. The developer should use one of the derived types such as Band or Flow.
	/// </summary>
	internal class Container : DecoratedBlock, IContainer
	{
// ----------------------------------------- FIELDS -----------------------------------------

		private string            _name;
		private ContentAlignment  _alignment;
		private ConditionCollection _conditions;
		private ElementCollection _content;
		private   int             _marker;

		private   object          parent;

// ----------------------------------------- CONSTANTS -----------------------------------------

		private static ContentAlignment DefaultAlignment = new ContentAlignment();

// ----------------------------------------- CONSTRUCTORS -----------------------------------------

		/// <summary>
		/// 	Initializes the <see cref="Container"/> containing the specified report. The container has
		/// 	the specified name.
		/// </summary>
		public Container(Report report, string name) : base(report)
		{
			_name       = name;
			_conditions = new ConditionCollection();
			_content    = new ElementCollection();
		}

// ----------------------------------------- PROPERTIES -----------------------------------------

		/// <summary>
		/// 	Gets or sets the <see cref="ContentAlignment"/> instance controlling alignment of
		/// 	child elements contained in the <see cref="Container"/>.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
				// The alignment is created on first read, so once this getter has run the
				// container is never without its own alignment.
				if (_alignment == null)
				{
					_alignment = new ContentAlignment();
				}
				return _alignment;
			}
			set { _alignment = value; }
		}

		internal ContentAlignment AlignmentResolved
		{
			get
			{
				if (_alignment == null)
				{
					// Returns the shared default without allocating. Reading Alignment instead
					// would create and keep a new instance.
					return DefaultAlignment;
				}
				return _alignment;
			}
		}

		/// <summary>
		/// Gets a <see cref="ConditionCollection"/> of conditions defined on the <see cref="Container"/> level.
		/// Conditions provide an ability to react to the selected action's execution result in a very convenient manner.
		/// </summary>
		public ConditionCollection Conditions
		{
			get { return _conditions; }
		}

		/// <summary>
		/// 	Returns the name of the <see cref="Container"/>.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// 	Returns the parent of the <see cref="Container"/>.
		/// </summary>
		public object Parent
		{
			get { return parent; }
		}

// ----------------------------------------- METHODS -----------------------------------------

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IBand AddBand()
		{
			Band.Band band = new Band.Band(_report);
			_content.Add(band);
			band.InitializeParent(this);
			return band;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas(_report);
			_content.Add(canvas);
			canvas.InitializeParent(this);
			return canvas;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IChain AddChain()
		{
			Chain chain = new Chain(_report);
			_content.Add(chain);
			chain.InitializeParent(this);
			return chain;
		}

		/// <summary>
		/// Adds a new condition, associated with an <see cref="IContainer"/> object, to the container. The condition must
		/// be added to the container on which it is expected to operate.
		/// </summary>
		/// <param name="container">A reference to container, associated with the collection.</param>
		/// <param name="fit">If this flag is set, the layout engine will try to determine enough space to display
		/// the contents of the container. Else the layout engine will check only whether at least some space exists.</param>
		/// <returns>A reference to a <see cref="ICondition"/> interface</returns>
		/// <exception cref="ArgumentNullException">
		/// 	<paramref name="container"/> is null.
		/// </exception>
		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}

			// The cast throws InvalidCastException for an IContainer that is not a Container.
			Container cont = (Container) container;

			Condition cond = new Condition(_report, cont, fit);
			// The condition is registered on the target container, which activates it, and it also
			// sits in this container's content in order.
			cont.Conditions.Add(cond);

			_content.Add(cond);

			return cond;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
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

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IFlow AddFlow()
		{
			Flow.Flow flow = new Flow.Flow(_report);
			_content.Add(flow);
			flow.InitializeParent(this);
			return flow;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IGap AddGap()
		{
			Gap gap = new Gap(_report);
			_content.Add(gap);
			return gap;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IGrid AddGrid()
		{
			Grid.Grid grid = new Grid.Grid(_report);
			_content.Add(grid);
			grid.InitializeParent(this);
			return grid;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type.
		/// 	The new element is added to the <see cref="Container"/> contents.
		/// </summary>
		public IGroup AddGroup()
		{
			Group group = new Group(_report);
			_content.Add(group);
			group.InitializeParent(this);
			return group;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IList AddList()
		{
			List.List list = new List.List(_report);
			_content.Add(list);
			list.InitializeParent(this);
			return list;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		///		added to the <see cref="Container"/> contents.
		/// </summary>
		public IQuickImage AddQuickImage(Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			QuickImage quickImage = new QuickImage(_report, image);
			_content.Add(quickImage);
			quickImage.InitializeParent(this);
			return quickImage;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IQuickList AddQuickList()
		{
			QuickList.QuickList quickList = new QuickList.QuickList(_report);
			_content.Add(quickList);
			quickList.InitializeParent(this);
			return quickList;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IQuickTable AddQuickTable()
		{
			QuickTable.QuickTable quickTable = new QuickTable.QuickTable(_report);
			_content.Add(quickTable);
			quickTable.InitializeParent(this);
			return quickTable;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IQuickText AddQuickText(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			QuickText.QuickText quickText = new QuickText.QuickText(_report, text);
			_content.Add(quickText);
			quickText.InitializeParent(this);
			return quickText;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IText AddText()
		{
			Text.Text text = new Text.Text(_report);
			_content.Add(text);
			text.InitializeParent(this);
			return text;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		///		added to the <see cref="Container"/> contents.
		/// </summary>
		public IImage AddImage(Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			Image qImage = new Image(_report, image);
			_content.Add(qImage);
			qImage.InitializeParent(this);
			return qImage;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IIndex AddIndex()
		{
			Index.Index index = new Index.Index(_report);
			// Only the first index in a report is added to content and registered on the report.
			// Later calls return a new index that is attached to neither.
			if (_report.Index == null) {
				//the index is added to the content collection of the container and
				//assigned to the Index property of Report
				_content.Add(index);
				_report.Index = index;
			}
			return index;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		///		added to the <see cref="Container"/> contents.
		/// </summary>
		public IMetafile AddMetafile(Graphics.Metafile metafile)
		{
			if (metafile == null)
			{
				throw new ArgumentNullException("metafile");
			}

			Metafile qFile = new Metafile(_report, metafile);
			_content.Add(qFile);
			return qFile;
		}

		/// <summary>
		/// 	Adds an explicit page break to the container.
		/// </summary>
		public void AddPageBreak()
		{
			_content.Add(new PageBreak(_report));
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator(_report);
			_content.Add(rotator);
			rotator.InitializeParent(this);
			return rotator;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IRule AddRule()
		{
			Rule rule = new Rule(_report);
			_content.Add(rule);
			return rule;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public ISite AddSite()
		{
			Site site = new Site(_report);
			_content.Add(site);
			site.InitializeParent(this);
			return site;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher(_report);
			_content.Add(stretcher);
			return stretcher;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public ITable AddTable()
		{
			Table.Table table = new Table.Table(_report);
			_content.Add(table);
			table.InitializeParent(this);
			return table;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public ITOC AddTOC()
		{
			TOC.TOC contents = new TOC.TOC(_report);
			// Only the first table of contents is added to content and registered on the report.
			// Later calls return a new one that is attached to neither.
			if (_report.TOC == null)
			{
				//the contents is added to the content collection of the container and
				//assigned to the TOC property of Report
				_content.Add(contents);
				_report.TOC = contents;
			}
			return contents;
		}

		/// <summary>
		/// 	Returns a interface to a newly created report element of the indicated type. The new element is
		/// 	added to the <see cref="Container"/> contents.
		/// </summary>
		public ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree(_report);
			_content.Add(tree);
			tree.InitializeParent(this);
			return tree;
		}

		/// <summary>
		///  Sets the comtainer's parent.
		/// </summary>
		/// <param name="parent">Parent object</param>
		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			this.parent = parent;
		}

		/// <summary>
		/// Loads the contents of the container from a XML file with a template.
		/// </summary>
		/// <param name="fileName">A complete path and name of the file to read.</param>
		/// <exception cref="FileNotFoundException">The <paramref name="fileName"/> cannot be found.</exception>
		/// <exception cref="DirectoryNotFoundException">The specified <paramref name="fileName"/> is invalid (for example, it
		/// is on a unmapped drive).</exception>
		/// <exception cref="IOException">An I/O error occurred while reading the file.</exception>
		public void Load(string fileName)
		{
			XmlTextReader reader = new XmlTextReader(fileName);
			// Clearing the resolver means DTDs and external entities named in the template are not
			// fetched.
			reader.XmlResolver = null;
			Load(reader);
			reader.Close();
		}

		/// <summary>
		/// Loads the contents of the container from a XML stream with a template.
		/// </summary>
		/// <param name="stream">A <see cref="Stream"/> containing the XML template.</param>
		public void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			Load(reader);
			reader.Close();
		}


		/// <summary>
		/// Loads the contents of the container from a XML reader with a template.
		/// </summary>
		/// <param name="reader">A text reader to read the XML template from.</param>
		public void Load(TextReader reader)
		{
			XmlTextReader xReader = new XmlTextReader(reader);
			xReader.XmlResolver = null;
			Load(xReader);
			xReader.Close();
		}

		/// <summary>
		/// Loads the contents of the container from a XML reader with a template.
		/// </summary>
		/// <param name="reader">A XML reader to read the XML template from.</param>
		public void Load(XmlTextReader reader)
		{
			Reader xReader = new Reader(_report, this);
			xReader.Read(reader);
		}

		/// <summary>
		/// 	Calculates the bounds of all child elements of the <see cref="Container"/>.
		/// </summary>
		/// <exception cref="ProjectionException">
		/// 	There was a problem laying out the contents of the <see cref="Container"/>.
		/// </exception>
		public override Bounds GetBounds(Projection.Composition composition, Graphics.IGraphics graphics)
		{
			//minWidth & maxWidth will store the bounds
			float minWidth  = 0;
			float maxWidth = 0;

			// The horizontal margins are added to both bounds, so the bounds describe the outer
			// width of the container.
			float add      = _margins != null ? _margins.Left + _margins.Right : 0;

			//define the bounds depending on the width type
			switch (_width.Type)
			{
				case WidthType.Fixed:
					minWidth = ((FixedWidth)_width).Value;
					maxWidth = minWidth;
					break;
				case WidthType.Relative:
					RelativeWidth relative = (RelativeWidth)_width;
					maxWidth = composition.Scene.Width - add;
					// In the relative case the minimum width stays 0 unless the constraint raises
					// it. For example, a scene width of 500 with margins 20 + 30 at 50 percent
					// gives bounds of (50, 275).
					maxWidth *= relative.Value / 100;
					if (relative.Constraint != null)
					{
						minWidth = relative.Constraint.Apply(minWidth);
						maxWidth = relative.Constraint.Apply(maxWidth);
					}
					break;
				case WidthType.Max:
					maxWidth = composition.Scene.Width - add;
					break;
				// An auto width takes the widest minimum and the widest maximum of its children.
				// Paddings and half of each side border pen are added only in this case.
				case WidthType.Auto:
					foreach (Element element in _content)
					{
						Bounds tempBounds = element.GetBounds(composition, graphics);

						if (minWidth < tempBounds.Min)
						{
							minWidth = tempBounds.Min;
						}
						if (maxWidth < tempBounds.Max)
						{
							maxWidth = tempBounds.Max;
						}
					}

					if (_paddings != null) {
						add += _paddings.Left + _paddings.Right;
					}

					//some borders have to be taken into consideration as well
					if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null) {
						// Only half of the pen width is counted for each side border.
						add += BordersResolved.Left.Pen.Width / 2;
					}

					if (BordersResolved.HasRight && BordersResolved.Right.Pen != null) {
						add += BordersResolved.Right.Pen.Width / 2;
					}
					break;
			}
			//returns the bounds
			return new Bounds(minWidth + add, maxWidth + add);
		}

		/// <includedoc>%Block_MeasureResult%</includedoc>
		/// <exception cref="ProjectionException">
		/// 	There was a problem laying out the contents of the <see cref="Container"/>.
		/// </exception>
		public override MeasureResult Measure
			(
				Projection.Composition	composition,
				Graphics.IGraphics		graphics,
				MeasureMode				mode
				)
		{
			// Internal representation of the container.
			Projection.Composition container = null;

			// Calculate the width of the container.
			float width = 0;
			switch (_width.Type)
			{
				case WidthType.Fixed:
					width = ((FixedWidth)_width).Value;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = ((RelativeWidth)_width);
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}

					// For example, a scene width of 500 with margins 20 + 30 at 40 percent gives
					// (500 - 50) * 0.4 = 180, which the constraint may then limit.
					width *= relativeWidth.Value / 100F;
					if (relativeWidth.Constraint != null)
					{
						width = relativeWidth.Constraint.Apply(width);
					}
					break;
				case WidthType.Max:
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
				case WidthType.Auto:
					// Fit chooses a width from the child bounds within the scene width. Those
					// bounds include the horizontal margins, so the margins are taken off again
					// here.
					width = GetBounds(composition, graphics).Fit(composition.Scene.Width);
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
				default:
					break;
			}

			// Margins wider than the scene would give a negative width, so it is clamped to 0.
			if (width < 0)
			{
				width = 0;
			}

			// Calculate the height of the container.
			float height = Area.MaxHeight;
			switch (_height.Type)
			{
				case HeightType.Fixed:
					height = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)_height;
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					// The percentage applies to the residual height after margins. For example,
					// 600 residual with 20 + 20 margins at 50 gives 280, before any constraint.
					height *= relativeHeight.Value / 100F;
					if (relativeHeight.Constraint != null)
					{
						height = relativeHeight.Constraint.Apply(height);
					}
					break;
				case HeightType.Max:
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					break;
				case HeightType.Auto:
					// Outside MasterFlush, an auto height is limited to what is left on the
					// composition minus the vertical margins. The inner composition is shrunk to
					// its content later.
					if (mode != MeasureMode.MasterFlush)
					{
						height = composition.ResidualHeight;
						if (_margins != null)
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
			}

			// Margins larger than the residual height would give a negative height, so it is
			// clamped to 0.
			if (height < 0)
			{
				height = 0;
			}

			//loop the state machine
			while (true)
			{
				switch (_state)
				{
					case MeasureState.End: //final state
						return MeasureResult.Ok;
					case MeasureState.Start:
						// Start and FreshBreak differ only in this flag. It records whether this
						// pass begins on a composition that the container has just broken onto.
						_freshBreak = false;

						//checks the mode
						switch (mode)
						{
								//normal mode
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
								//use all available space, if any
							case MeasureMode.Flush:
								// Flush uses whatever space is left. With no residual height the
								// container ends here without adding anything.
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;
					case MeasureState.FreshBreak:
						_freshBreak = true;

						//checks the mode
						switch (mode)
						{
								//normal mode
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
								//use all available space, if any
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

						//checks if the current position in the composition is high enough to display the whole container
					case MeasureState.CheckOffset:
						// Fixed, relative and max heights need their full height plus the vertical
						// margins to fit. An auto height only needs room for the margins, because
						// it can split.
						float requiredHeight = _margins != null ? _margins.Top + _margins.Bottom : 0;

						//if the container does not measure its height automatically (i.e is auto height), the 
						//available height must contain the rest of the container
						if (_height.Type != HeightType.Auto)
						{							
							requiredHeight += height;
						}

						if (composition.ResidualHeight < requiredHeight)
						{
							// No space on the composition, break before.
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						// Create internal representation of the container.
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						//Create the internal scene
						container = new Projection.Composition();
						container.Parent = composition;
						if (_margins != null)
						{
							// The inner composition is placed below the height already used on the
							// composition (ActiveHeight), shifted by the left and top margins.
							container.Left = composition.Scene.Left + _margins.Left;
							container.Top  = composition.Scene.Top + composition.ActiveHeight + _margins.Top;
						}
						else
						{
							// With no margins the inner composition starts at the scene's left
							// edge, directly below the height already used on the composition.
							container.Left = composition.Scene.Left;
							container.Top  = composition.Scene.Top + composition.ActiveHeight;
						}
						container.Width      = width;
						container.Height     = height;

						//fill the scene with various properties
						container.Borders    = BordersResolved;
						container.Margins    = _margins;
						container.Paddings   = _paddings;
						container.Background = _background;
						container.ResetScene();

						// Only a Normal measure of an auto-height container lays out its children
						// one by one and can break across compositions. Every other case goes
						// straight to Flush and places all remaining children in one pass.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}
						break;
					case MeasureState.Layout:
						//flags
						bool full   = false;
						// era stays true only while the pass started after a fresh break and no
						// child has fitted yet. It tells apart a child that is too big for an
						// empty composition from one that just needs the next page.
						bool era    = _freshBreak;

						//loop through the elements
						int index  = _marker;
						int length = _content.Count;

						while (!full && index < length)
						{
							Element element = _content[index];

							MeasureResult mr = element.Measure(container, graphics, MeasureMode.Normal);
							//if the measuring result is not ok, some operations must be performed
							// - when a BreakBefore occurs in a situation when was not before a certain break
							// - when the content in the container is so big that it can't fit in a composition
							if (mr != MeasureResult.Ok)
							{
								//fresh flag is set and element cannot be fit on an empty composition, it probably
								//is too big
								if (era && mr == MeasureResult.BreakBefore)
								{
									// A child that breaks before even on a fresh composition would
									// break forever. It is forced in with Flush and then skipped,
									// so layout always moves forward.
									element.Measure(container, graphics, MeasureMode.Flush);

									index++;
									// The container counts as full only if children remain after
									// the forced one. If that was the last child, the pass ends
									// normally.
									if (index < length)
									{
										full = true;
									}
								}
								else
								{
									//Current element was dividable and was divided, undivided part has to be placed to the next composition.
									if (_marker == index && mr == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}

									// A page-break child is used up by the break itself. Moving
									// past it stops the next composition from breaking again on
									// the same element.
									if (mr == MeasureResult.PageBreak)
									{
										index++;
									}
									full = true;
								}
							}
							else
							{
								index++;
								era   = false;
							}
						}

						//if there are conditions, mustn't update the container right away
						if (_conditions.Count == 0)
						{
							//last checking for emptiness
							if (container.Content.Count != 0)
							{
								//add the area to the page
								composition.Content.Add(container);

								// If we could fit something else, resize container to fit contents
								if (container.ResidualHeight > 0)
								{
									container.Height -= container.ResidualHeight;
									container.ResetScene();
								}

								composition.ActiveHeight += container.Height;

								// ActiveHeight counts the vertical margins on top of the inner
								// height, matching the top margin used when the inner composition
								// was positioned.
								if (_margins != null) {
									composition.ActiveHeight += _margins.Top + _margins.Bottom;
								}

								Projection.Composition.AlignHorizontal(container, AlignmentResolved, Layout.Vertical);
								Projection.Composition.AlignVertical(container, AlignmentResolved, Layout.Vertical);
							}

							// _marker is the index of the first child not yet placed. The next
							// Measure call resumes from it after a ContentBreak.
							_marker = index;
							if (full)
							{
								// The state becomes FreshBreak, so the continuation on the next
								// composition treats an oversized first child as a forced fit and
								// not as a new break.
								_state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}
						}
						else
						{
							//condition exists, so it must resume with fitting content
							if (!full)
							{
								//last checking for emptiness
								if (container.Content.Count != 0)
								{
									//add the area to the page
									composition.Content.Add(container);

									// If we could fit something else, resize container to fit contents
									if (container.ResidualHeight > 0)
									{
										container.Height -= container.ResidualHeight;
										container.ResetScene();
									}

									composition.ActiveHeight += container.Height;

									if (_margins != null) {
										composition.ActiveHeight += _margins.Top + _margins.Bottom;
									}

									Projection.Composition.AlignHorizontal(container, AlignmentResolved, Layout.Vertical);
									Projection.Composition.AlignVertical(container, AlignmentResolved, Layout.Vertical);
								}

								_marker = index;
							}
							foreach (Condition condition in _conditions)
							{
								// A condition becomes active when its Fit flag differs from the
								// full flag. Fit conditions fire when the content fitted, the
								// others fire when it overflowed.
								if (condition.Fit != full)
								{
									condition.Active = true;
								}
							}
						}
						_state = MeasureState.End;
						break;
					case MeasureState.Flush:
						//loop through the elements
						for (int pos = _marker, size = _content.Count; pos < size; pos++)
						{
							Element element = _content[pos];
							element.Measure(container, graphics, MeasureMode.MasterFlush);
						}
						//add the area onto the screen
						composition.Content.Add(container);					

						// resize if there was not enough contents to finish layout
						if (_height.Type == HeightType.Auto && container.ResidualHeight > 0)
						{
							container.Height -= container.ResidualHeight;
							container.ResetScene();
						}

						composition.ActiveHeight += container.Height;

						if (_margins != null) {
							composition.ActiveHeight += _margins.Top + _margins.Bottom;
						}

						Projection.Composition.AlignHorizontal(container, AlignmentResolved, Layout.Vertical);
						Projection.Composition.AlignVertical(container, AlignmentResolved, Layout.Vertical);

						// Every child counts as placed after a flush, so a later Layout pass would
						// find nothing left to do.
						_marker = _content.Count;

						//all conditions must be checked
						foreach (Condition condition in _conditions)
						{
							if (condition.Fit)
							{
								condition.Active = true;
							}
						}
						_state = MeasureState.End;
						break;
				}
			}
		}

		/// <summary>
		/// 	Allows outside operation on the element.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			foreach (Element element in _content)
			{
				element.Process(visitor);
			}
			visitor.Exit(this);
		}

		/// <summary>
		/// This method resets the element.
		/// </summary>
		public override void Reset()
		{
			// Conditions are cleared and the children reset before _marker returns to 0, so the
			// next layout starts again from the first child.
			foreach (Condition condition in _conditions)
			{
				condition.Active = false;
			}

			foreach (Element element in _content)
			{
				element.Reset();
			}

			_marker = 0;
			base.Reset();
		}

		/// <summary>
		/// 	Returns an enumerated value that identifies the type of element represented by the <see cref="Element"/>
		/// 	instance.
		/// </summary>
		public override ElementType Type
		{
			get { return ElementType.Container; }
		}
	}
}
