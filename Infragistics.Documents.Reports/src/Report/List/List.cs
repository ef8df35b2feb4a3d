using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics ;
using Infragistics.Documents.Reports.Report.Projection ;

namespace Infragistics.Documents.Reports.Report.List
{
	/// <summary>
	/// Block-level list whose items are measured one by one with Interval space between them;
	/// Measure is a resumable state machine that keeps its place in _marker across page breaks.
	/// </summary>
	internal class List : DecoratedBlock, IList
	{
		//----------------------------------------------------------------------------------------------------

		private Bullets _bullets;
		private int _startNumber;
		private float _interval;
		private ItemCollection _items;
		private bool _keepSolid;
		private ListPattern _pattern;
		
		/// <summary>
		/// Index of the first item not yet placed; Measure resumes from here after a break and
		/// Reset sets it back to 0.
		/// </summary>
		private int _marker;

		private object parent;

		//----------------------------------------------------------------------------------------------------

		public List(Report report) : base(report)
		{
			_bullets = new Bullets();
			_startNumber = 1;
			// Vertical gap added between consecutive items, never after the last one.
			_interval = 5;
			_items = new ItemCollection();
		}

		//----------------------------------------------------------------------------------------------------

		public Bullets Bullets
		{
			get
			{
				return _bullets;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_bullets = value;
			}
		}

		public float Interval
		{
			get
			{
				return _interval;
			}

			set
			{
				_interval = value;
			}
		}
		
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

		public object Parent
		{
			get
			{
				return parent;
			}
		}

		public ListPattern Pattern
		{
			get
			{
				return _pattern;
			}
		}
		
		public int StartNumber
		{ 
			get
			{
				return _startNumber; 
			}
			
			set
			{
				_startNumber = value;
			}			
		}

		//----------------------------------------------------------------------------------------------------

		public IListItem AddItem()
		{
			ListItem item = new ListItem(_report, this);
			_items.Add(item);
			return item;
		}

		/// <summary>
		/// Stores the pattern and copies its settings onto this list; null clears the stored
		/// pattern but leaves the current settings as they are.
		/// </summary>
		public void ApplyPattern(ListPattern pattern)
		{
			_pattern = pattern;
			if (_pattern != null)
			{
				_pattern.Apply(this);
			}
		}

		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			this.parent = parent;
		}

		//----------------------------------------------------------------------------------------------------

		public override Bounds GetBounds(Composition composition, IGraphics graphics)
		{
			float min = 0;
			float max = 0;

			// Horizontal margins are added to both bounds at the end, so Fixed and Auto widths are
			// reported including margins.
			float surplus = _margins != null
				? _margins.Left + _margins.Right
				: 0;

			switch (_width.Type)
			{
				case WidthType.Fixed:
					FixedWidth fixedWidth = (FixedWidth) _width;
					min = max = fixedWidth.Value;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth) _width;
					// Relative width is a percentage of the space left after margins, e.g. a 500
					// wide scene, 50 of margins and 50% give 225 before margins are added back.
					max = composition.Scene.Width - surplus;
					max *= relativeWidth.Value / 100f;

					if (relativeWidth.Constraint != null)
					{
						// min stays 0 before the constraint, so for Relative width only the
						// constraint can raise the minimum.
						min = relativeWidth.Constraint.Apply(min);
						max = relativeWidth.Constraint.Apply(max);
					}

					break;
				case WidthType.Max:
					max = composition.Scene.Width - surplus;
					break;
				case WidthType.Auto:
					// In Auto mode the list is as wide as its widest item, plus paddings, half of
					// each border pen and the bullet indent.
					foreach (ListItem item in _items)
					{
						Bounds bounds = item.GetBounds(composition, graphics);

						if (min < bounds.Min)
						{
							min = bounds.Min;
						}
						if (max < bounds.Max)
						{
							max = bounds.Max;
						}
					}

					if (_paddings != null)
					{
						surplus += _paddings.Left + _paddings.Right;
					}

					if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
					{
						// Only half a border pen is counted because the stroke is centred on the
						// edge.
						surplus += BordersResolved.Left.Pen.Width/2f;
					}
					if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
					{
						surplus += BordersResolved.Right.Pen.Width/2f;
					}

					// The bullet indent is only reserved when there is at least one item to draw a
					// bullet for.
					if (_items.Count > 0)
					{
						surplus += _bullets.Indent;
					}

					break;
			}

			return new Bounds(min + surplus, max + surplus);
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Composition content = null;

			float width = 0;
			switch (_width.Type)
			{
				case WidthType.Fixed:
					FixedWidth fixedWidth = (FixedWidth) _width;
					width = fixedWidth.Value;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth) _width;
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					width *= relativeWidth.Value / 100f;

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
					// Auto width fits the measured bounds to the scene; the bounds include
					// margins, so the margins are taken off again here.
					width = GetBounds(composition, graphics).Fit(composition.Scene.Width);
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
			}

			if (width < 0f)
			{
				width = 0f;
			}

			// Large starting height used when nothing limits it, which is the Auto height during
			// MasterFlush.
			float height = Area.MaxHeight;

			switch (_height.Type)
			{
				case HeightType.Fixed:
					FixedHeight fixedHeight = (FixedHeight) _height;
					height = fixedHeight.Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight) _height;
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					height *= relativeHeight.Value / 100f;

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
					// In MasterFlush an Auto height is not clipped to the space left on the page,
					// so the whole list is laid out.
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

			if (height < 0f)
			{
				height = 0f;
			}

			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						// Start and FreshBreak differ only in _freshBreak, which records whether
						// this pass begins on a page just broken for this list.
						_freshBreak = false;

						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
									continue;
								}

								// In Flush mode with no space left nothing is emitted and the list
								// ends.
								_state = MeasureState.End;
								continue;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
							default:
								continue;
						}
					case MeasureState.FreshBreak:
						_freshBreak = true;

						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
									continue;
								}

								_state = MeasureState.End;
								continue;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
							default:
								continue;
						}
					case MeasureState.CheckOffset:
						// Only a fixed, relative or max height is known in advance; for Auto only
						// the margins are checked here.
						float delta = _margins != null ? _margins.Top + _margins.Bottom : 0;
						if (_height.Type != HeightType.Auto)
						{
							delta += height;
						}

						// if the component is too big we break it anyway.
						if (composition.ResidualHeight < delta)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						continue;
					case MeasureState.Create:
						// 1. create content
						content = new Composition();
						content.Parent = composition;

						content.Left = composition.Scene.Left;
						content.Top = composition.Scene.Top;

						content.Width = width;
						content.Height = height;
						content.Borders = BordersResolved;
						content.Margins = _margins;
						content.Paddings = _paddings;

						content.Background = _background;
						
						// 2. calculate left and top using active height and pattern for the active composition.
						if (_panel == null)
						{
							if (_margins != null)
							{
								content.Left += _margins.Left;
								content.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								content.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection props = _panel.AttachedProperties[this];
							content.Left += props.GetValue("Left", 0);
							content.Top += props.GetValue("Top", 0);
							content.RotationAngle = props.GetValue("Angle", 0);
						}

						// 3. apply active composition parameters to content
						content.ResetScene();

						// Only Normal mode with Auto height paginates item by item; every other
						// combination places all remaining items at once.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
						{
							_state = MeasureState.Layout;
							continue;
						}
						
						_state = MeasureState.Flush;
						continue;
					case MeasureState.Layout:
						// this section assumes that _keepSolid flag is on, which means that we
						// try to keep list items solid

						bool ok = false;

						int i = _marker;
						int n = _items.Count;

						// try to fit as many items as possible
						// if not all components fit, leave, return ContentBreak, next time start from the marker

						if (_keepSolid)
						{
							while (!ok && i < n)
							{
								ListItem item = _items[i];
								item.Index = i;

								MeasureResult itemResult = item.Measure(content, graphics, MeasureMode.Normal);

								if (itemResult == MeasureResult.BreakBefore || itemResult == MeasureResult.ContentBreak)
								{
									// On a page the list did not just break onto, a kept-solid
									// group that does not fit is reset and the whole list moves to
									// the next page.
									if (!_freshBreak)
									{
										for (int j = _marker; j <= i; j++)
										{
											item = _items[j];
											item.Reset();
										}

										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else if (_marker == i && itemResult == MeasureResult.BreakBefore)
									{
										// even empty page is to short to fit the list item

										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}

									// Later items are left for the next page; earlier ones stay
									// placed.
									ok = true;
								}
								else if (itemResult == MeasureResult.Ok)
								{
									// item has been measured successfully, 
									// try to measure the next one, adding the interval
									i++;
									if (i < n)
									{
										content.ActiveHeight += _interval;
									}
								}
							}
						}
						else
						{
							// this section assumes that _keepSolid flag is off, which means that we
							// allow items to be broken on page boundaries, but not lines

							bool freshBreak = _freshBreak;

							// cluster control
							int clusterStart = -1;

							while (!ok && i < n)
							{
								ListItem item = _items[i];
								item.Index = i;

								// mark the page to be rolled back if the next item cannot be accomodated
								// it ensures that the previous item won't stand at the bottom of the page
								if (!freshBreak && item.KeepWithNext && clusterStart == -1)
								{
									clusterStart = i;
									content.Mark();
								}

								MeasureResult itemResult = item.Measure(content, graphics, MeasureMode.Normal);

								if (itemResult != MeasureResult.Ok)
								{
									// if we start a fresh page and can't measure the item in any way,
									// we just flush measure it and continue with the next one
									if (freshBreak && itemResult == MeasureResult.BreakBefore)
									{
										item.Measure(content, graphics, MeasureMode.Flush);
										clusterStart = -1;
										i++;

										if (i < n)
										{
											content.ActiveHeight += _interval;
											ok = true; // we exit the content break
										}
									}
									else
									{
										// if the first item breaks, we offer to break composition
										// item knows which part of it it's to be processed next time
										if (_marker == i && itemResult == MeasureResult.BreakBefore)
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// if the item is broken because of no free room, we need to check
										// if the items in some cluster should be kept together. if so, two options:
										// 1). the item pertains to the cluster and it was broken because its part did not fit in
										// we have to roll back the content state and to reset items that were measured in the cluster.
										// 2). the cluster is complete and must be relocated on the next page

										// in both cases we break the list again.

										if (itemResult == MeasureResult.BreakBefore || itemResult == MeasureResult.ContentBreak)
										{
											// if the current item must be kept with the next item or it's
											// above the current one break the list

											if (clusterStart >= 0 &&
												(item.KeepWithNext || itemResult == MeasureResult.BreakBefore))
											{
												content.Rollback();

												// reset items and set the index for the next call

												for (int j = clusterStart; j <= i; j++)
												{
													item = _items[j];
													item.Reset();
												}

												i = clusterStart;
												clusterStart = -1;
											}
										}
										else
										{
											// put an end to the cluster
											clusterStart = -1;
										}

										ok = true;
									}
								}
								else
								{
									// try to measure the next item, adding the interval
									i++;

									if (i < n)
									{
										content.ActiveHeight += _interval;
									}

									freshBreak = false;
								}

								// cluster indicator
								if (!item.KeepWithNext)
								{
									clusterStart = -1;
								}
							}
						}

						bool haveContent = content.Content.Count > 0;

						if (haveContent)
						{
							// 4. store content and remove empty space if needed
							composition.Content.Add(content);

							// Trims the unused height so the content takes only the space its
							// items filled.
							if (content.ResidualHeight > 0)
							{
								content.Height -= content.ResidualHeight;
							}

							// Inside a panel the position comes from attached properties, so the
							// parent's running height is not advanced.
							if (_panel == null)
							{
								composition.ActiveHeight += content.Height;

								if (_margins != null)
								{
									composition.ActiveHeight += _margins.Top + _margins.Bottom;
								}
							}
						}

						// Saved before returning, so the next call resumes at the first item not
						// yet placed.
						_marker = i;

						if (ok)
						{
							// exit with content break
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						
						_state = MeasureState.End;
						continue;						
					case MeasureState.Flush:
						// in flush mode we put every item on the page
						
						int index = _marker;
						int total = _items.Count;
						while (index < total)
						{
							ListItem item = _items[index];
							item.Index = index;
							// Flush lays out every remaining item whatever the space left, so
							// items may overflow the content.
							item.Measure(content, graphics, MeasureMode.MasterFlush);

							index ++;
							if (index < total)
							{
								content.ActiveHeight += _interval;
							}
						}

						composition.Content.Add(content);

						// Only Auto height is trimmed; a fixed, relative or max height keeps its
						// full size.
						if (_height.Type == HeightType.Auto && content.ResidualHeight > 0)
						{
							content.Height -= content.ResidualHeight;
						}
						
						if (_panel == null)
						{
							composition.ActiveHeight += content.Height;

							if (_margins != null)
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}

						_marker = index;

						_state = MeasureState.End;
						break;
					case MeasureState.End:
						return MeasureResult.Ok;
					default:
						continue;
				}
			}
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			// process children
			foreach (ListItem item in _items)
			{
				item.Process(visitor);
			}

			visitor.Exit(this);
		}

		/// <summary>
		/// Items are reset first and the marker cleared, so a new layout starts from the first
		/// item.
		/// </summary>
		public override void Reset()
		{
			// reset children

			foreach (ListItem item in _items)
			{
				item.Reset();
			}

			_marker = 0;

			base.Reset();
		}

		//----------------------------------------------------------------------------------------------------

		public override ElementType Type
		{
			get
			{
				return ElementType.List;
			}
		}
	}
}
