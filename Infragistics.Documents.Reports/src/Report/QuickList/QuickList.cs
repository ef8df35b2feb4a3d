/*
 * Lays out a list of text items one after another, with a fixed interval inserted between
 * consecutive items, inside a temporary composition inset by the margins. Measure is a resumable
 * state machine: _marker records the first item not yet placed, and a break result ends the page
 * so the next call continues from there. KeepSolid keeps the list from splitting except on a fresh
 * page, and items marked KeepWithNext are rolled back together with a following item that does not
 * fit. The temporary composition is added to the parent trimmed to its used height, with the
 * margins added on top.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.QuickList
{
	#region QuickList

	internal class QuickList : Block, IQuickList
	{
		#region Variables

		private Font _font;
		private Brush _brush;
		private bool _numbered;
		/// <summary>
		/// Vertical gap added between consecutive items but not after the last one; defaults to 5
		/// and is not validated.
		/// </summary>
		private float _interval;
		private QuickListItemCollection _items;
		private bool _keepSolid;
		/// <summary>
		/// Index of the first item not yet fully placed; Reset sets it back to 0.
		/// </summary>
		private int _marker;
		private object parent;
		
		#endregion // Variables

		#region Constructor

		public QuickList( Report report )
			: base( report )
		{
			_font = Fonts.Arial;
			_brush = Brushes.Black;
			_interval = 5;
			_items = new QuickListItemCollection();
		}

		#endregion // Constructor

		#region Overrides

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Composition fakeContainer = null;

			// Items are measured with the list's font and zero character spacing set on the shared
			// graphics object.
			graphics.Font = _font;
			graphics.CharSpacing = 0;

			while ( true )
			{
				switch( _state )
				{
					case MeasureState.Start:
					{
						_freshBreak = false;

						switch( mode )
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

					case MeasureState.FreshBreak:
					{
						_freshBreak = true;

						switch( mode )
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
						// Only the margins must fit here; items are tested one by one in Layout,
						// so 8 points left against 5 plus 5 of margin breaks before.
						float processedHeight = _margins != null ? _margins.Top + _margins.Bottom : 0;
						if ( composition.ResidualHeight < processedHeight )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						break;
					}

					case MeasureState.Create:
					{
						// The temporary composition is inset by the margins: width is scene width
						// minus left and right, height is the remaining height minus top and
						// bottom.
						fakeContainer = new Composition();
						fakeContainer.Parent = composition;
						fakeContainer.Left = composition.Scene.Left;
						fakeContainer.Top = composition.Scene.Top + composition.ActiveHeight;

						if ( _margins != null )
						{
							fakeContainer.Left += _margins.Left;
							fakeContainer.Top += _margins.Top;
							fakeContainer.Width = composition.Scene.Width - _margins.Left - _margins.Right;
							fakeContainer.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
						}
						else
						{
							fakeContainer.Width = composition.Scene.Width;
							fakeContainer.Height = composition.ResidualHeight;
						}
						fakeContainer.Margins = _margins;
						fakeContainer.ResetScene();

						if ( mode == MeasureMode.Normal )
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
						int i = _marker;
						int count = _items.Count;

						if ( _keepSolid )
						{
							while ( (!breakFound) && (i < count) )
							{
								QuickListItem item = _items[i];
								item.Index = i;
								MeasureResult result = item.Measure( fakeContainer, graphics, MeasureMode.Normal );
								if ( result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak )
								{
									// When not on a fresh page, every item tried since the marker
									// is reset and the whole list breaks before, so it moves to
									// the next page without splitting.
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

									// On a fresh page, a first item that still cannot start breaks
									// the list before again.
									if (_marker == i && result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}

									// Otherwise the list splits here on a fresh page, and item i
									// is not reset, so it continues on the next page.
									breakFound = true;
								}
								else if ( result == MeasureResult.Ok )
								{
									i++;
									if (i < count)
									{
										fakeContainer.ActiveHeight += _interval;
									}
								}
							}
						}
						else
						{
							bool freshBreak = _freshBreak;
							// First index of the current run of KeepWithNext items, or -1 when
							// there is none; Mark saves the composition's state so Rollback can
							// undo that run.
							int markIndex = -1;

							while ( (!breakFound) && (i < count) )
							{
								QuickListItem item = _items[i];
								item.Index = i;

								if (!freshBreak && item.KeepWithNext && markIndex == -1)
								{
									markIndex = i;
									fakeContainer.Mark();
								}

								MeasureResult result = item.Measure( fakeContainer, graphics, MeasureMode.Normal );
								if ( result != MeasureResult.Ok )
								{
									// On a fresh page an item that cannot start is forced in with
									// Flush, and the run is dropped so it cannot be rolled back.
									if ((freshBreak) && (result == MeasureResult.BreakBefore))
									{
										item.Measure(fakeContainer, graphics, MeasureMode.Flush);
										markIndex = -1;
										i++;
										if (i < count)
										{
											fakeContainer.ActiveHeight += _interval;
											breakFound = true;
										}
									}
									else
									{
										if (_marker == i && result == MeasureResult.BreakBefore)
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
										{
											// With items 3 and 4 marked KeepWithNext, if item 5
											// cannot start then layout rolls back to the mark,
											// items 3 to 5 are reset and the next page resumes at
											// item 3.
											if (markIndex >= 0 && (item.KeepWithNext || result == MeasureResult.BreakBefore))
											{
												fakeContainer.Rollback();

												for (int j = markIndex; j <= i; j++)
												{
													item = _items[j];
													item.Reset();
												}

												i = markIndex;
												markIndex = -1;
											}
										}
										else
										{
											// Any other non-Ok result, such as a page break, ends
											// the page without rolling back.
											markIndex = -1;
										}
										breakFound = true;
									}
								}
								else
								{
									i++;
									if (i < count)
									{
										fakeContainer.ActiveHeight += _interval;
									}
									freshBreak = false;
								}

								// An item that is not KeepWithNext ends the run, so the next
								// marked item starts a new one.
								if (!item.KeepWithNext)
								{
									markIndex = -1;
								}
							}
						}
						
						// An empty temporary composition is skipped; otherwise it is trimmed to
						// its used height and the parent's active height also grows by both
						// vertical margins.
						bool isEmpty = fakeContainer.Content.Count == 0;
						if ( !isEmpty )
						{
							composition.Content.Add( fakeContainer );
							if ( fakeContainer.ResidualHeight > 0 )
							{
								fakeContainer.Height -= fakeContainer.ResidualHeight;
							}
							composition.ActiveHeight += fakeContainer.Height;
							if ( _margins != null )
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}					
						_marker = i;
				
						if ( breakFound )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						_state = MeasureState.End;
						break;
					}

					case MeasureState.Flush:
					{
						// Flush places every remaining item with MasterFlush, keeping the interval
						// between them, and adds the temporary composition even when it is empty.
						int i = _marker;
						int count = _items.Count;
						while ( i < count )
						{
							QuickListItem item = _items[i];
							item.Index = i;
							item.Measure( fakeContainer, graphics, MeasureMode.MasterFlush );
							i++;
							if ( i < count )
							{
								fakeContainer.ActiveHeight += _interval;
							}
						}
						composition.Content.Add( fakeContainer );
						if ( fakeContainer.ResidualHeight > 0 )
						{
							fakeContainer.Height -= fakeContainer.ResidualHeight;
						}
						composition.ActiveHeight += fakeContainer.Height;
						if ( _margins != null )
						{
							composition.ActiveHeight += _margins.Top + _margins.Bottom;
						}
						_marker = i;
				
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
		/// The visitor enters the list, then each item in order, then exits.
		/// </summary>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );

			foreach ( QuickListItem item in _items )
			{
				item.Process( visitor );
			}

			visitor.Exit( this );
		}

		/// <summary>
		/// Items are reset before the marker is rewound and the base reset runs.
		/// </summary>
		public override void Reset()
		{
			foreach ( QuickListItem item in _items )
			{
				item.Reset();
			}

			_marker = 0;

			base.Reset();
		}

		#endregion // Overrides
		
		#region Overrides
		
		public override ElementType Type
		{
			get { return ElementType.QuickList; }
		}
		
		#endregion // Overrides
		
		#region Properties

		#region IQuickList Members

		public Brush Brush
		{
			get { return _brush; }
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}
				_brush = value;
			}
		}

		public Font Font
		{
			get { return _font; }
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}
				_font = value;
			}
		}

		public float Interval
		{
			get { return _interval; }
			set { _interval = value; }
		}

		public QuickListItemCollection Items
		{
			get { return _items; }
		}

		public bool KeepSolid
		{
			get { return _keepSolid; }
			set { _keepSolid = value; }
		}

		public bool Numbered
		{
			get { return _numbered; }
			set { _numbered = value; }
		}

		#endregion

        public object Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// The new item is created with a reference to this list and appended, so items are
        /// measured in the order they are added.
        /// </summary>
        public IQuickListItem AddItem(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            QuickListItem s = new QuickListItem(_report, this, text);
            _items.Add(s);
            return s;
        }

        /// <summary>
        /// Null is rejected; the parent stays as given until the next call.
        /// </summary>
        public void InitializeParent(object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

		#endregion // Properties
	}

	#endregion // QuickList
}
