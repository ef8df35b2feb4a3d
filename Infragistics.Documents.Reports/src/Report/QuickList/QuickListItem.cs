/*
 * Lays out one list entry as a text block below the parent composition's earlier content, with a
 * bullet or number in front of it. Measure is a resumable state machine driven by the inherited
 * _state and _freshBreak fields. Each call runs until the item reaches End or a break is returned.
 * Every break leaves the state at FreshBreak, so the following call takes the fresh-break path.
 * Progress through the composed text units is kept in _marker between calls, and Reset returns the
 * item to its first-measure condition.
 */
#region Using directives

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.QuickText;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Utils;

#endregion Using directives

namespace Infragistics.Documents.Reports.Report.QuickList
{
	//  QuickListItem
	//-----------------------------
	internal class QuickListItem : Element, IQuickListItem
	{
		private QuickList _list;
		private string _content;
		private bool _keepSolid;
		private bool _keepWithNext;
		private int _index;
		/// <summary>
		/// Cleared once the first non-empty piece takes the bullet, so an item split over several
		/// areas shows its bullet only on the first piece.
		/// </summary>
		private bool _showBullet;
		private UnitCollection _units;
		/// <summary>
		/// Index into _units where the next piece of text begins; it is written back only after a
		/// piece is added to the composition, so an attempt that returns BreakBefore leaves it
		/// untouched.
		/// </summary>
		private int _marker;


		public QuickListItem(Report report, QuickList list, string content) : base(report)
		{
			_list = list;
			_content = content;
			_showBullet = true;
		}


		public string Content
		{
			get { return _content; }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		public bool KeepSolid
		{
			get { return _keepSolid; }
			set { _keepSolid = value; }
		}

		public bool KeepWithNext
		{
			get { return _keepWithNext; }
			set { _keepWithNext = value; }
		}

		public QuickList List
		{
			get { return _list; }
		}


		public IQuickList Parent
		{
			get { return List; }
		}


		public override MeasureResult Measure(Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			QuickTextComposition comp = null;
			graphics.Font = _list.Font;
			graphics.CharSpacing = 0;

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

						// Units are kept across break calls so later pieces continue from _marker;
						// they are dropped when the item reaches End or is reset.
						if (_units == null)
							_units = QuickText.QuickText.ComposeUnits(_content, graphics);

						break;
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
						// No room is left, so the item asks to start on a new area before creating
						// anything.
						if (composition.ResidualHeight < 0)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
	
						_state = MeasureState.Create;
						break;

					case MeasureState.Create:
						comp = new QuickTextComposition(_list.Font, _list.Brush);
						comp.Fake = true;
						comp.Parent = composition;
						comp.Left = composition.Scene.Left;
						comp.Top = composition.Scene.Top + composition.ActiveHeight;
						comp.Width = composition.Scene.Width;
						comp.Height = composition.ResidualHeight;

						if (_list.Numbered)
						{
							comp.Number = _index + 1;

							CharBuffer buffer = new CharBuffer();
							// Adds one '0' per decimal digit of the item count, so the indent is
							// sized for the widest number; for example, 12 items gives i = 12,
							// then 1, and the string "00.".
							for (int i = _list.Items.Count; i > 0; i /= 10)
								buffer.Add('0');
							buffer.Add('.');

							comp.OffsetX = graphics.FontMetrics.Height + graphics.GetStringWidth(buffer.ToString());
						}
						else
							comp.OffsetX = graphics.FontMetrics.Height + graphics.GetCharWidth('●');

						comp.ResetScene();

						if (mode == MeasureMode.Normal)
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						break;
					case MeasureState.Layout:
						bool breaked = false;
						int marker = _marker;

						if (_keepSolid)
						{
							MeasureResult result = QuickText.QuickText.ComposeBody(comp, graphics, _units, 0, 0, ref marker, false);

							if (result == MeasureResult.BreakBefore)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
							else
							{
								// The whole item does not fit, so it is moved to a new area; on an
								// area already reached by a fresh break the split is accepted
								// instead of breaking again.
								if (result == MeasureResult.ContentBreak)
								{
									if (!_freshBreak)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else
										breaked = true;
								}
							}
						}
						else
						{
							MeasureResult result = QuickText.QuickText.ComposeBody(comp, graphics, _units, 0, 0, ref marker, false);

							if (result != MeasureResult.Ok)
							{
								// Nothing fits even right after a fresh break, so the text is
								// composed again with the same forcing flag the Flush state uses
								// instead of breaking again.
								if ((_freshBreak) && (result == MeasureResult.BreakBefore))
								{
									comp.Lines.Clear();
									QuickText.QuickText.ComposeBody(comp, graphics, _units, 0, 0, ref marker, true);
								}
								else
								{
									if (result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else
										breaked = true;
								}
							}
						}
						
						composition.Content.Add(comp);

						if ((_showBullet) && (!comp.Empty))
						{
							comp.ShowBullet = true;
							_showBullet = false;
						}
							
						// Trims the block to the height its lines actually used, then advances the
						// parent so the next element starts below it.
						if (comp.ResidualHeight > 0)
							comp.Height -= comp.ResidualHeight;

						comp.ResetScene();
						composition.ActiveHeight += comp.Height;
	
						if (_report.FileBuffer != null)
							comp.Attach(_report.FileBuffer);

						_marker = marker;

						// Only part of the text was placed, so ContentBreak is returned and the
						// next call resumes from the saved _marker.
						if (breaked)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;
						break;

					// Flush and MasterFlush never return a break: the remaining text is composed
					// with the forcing flag and the item ends.
					case MeasureState.Flush:
						int mark = _marker;

						QuickText.QuickText.ComposeBody(comp, graphics, _units, 0, 0, ref mark, true);

						composition.Content.Add(comp);
						
						if ((_showBullet) && (!comp.Empty))
						{
							comp.ShowBullet = true;
							_showBullet = false;
						}
						
						if (comp.ResidualHeight > 0)
							comp.Height -= comp.ResidualHeight;

						comp.ResetScene();
						composition.ActiveHeight += comp.Height;

						_marker = mark;

						if (_report.FileBuffer != null)
							comp.Attach(_report.FileBuffer);

						_state = MeasureState.End;
						break;
				}
			}

			// Reached only from End; releases the units so a later measure recomposes them.
			dispose:
				_units = null;
			return MeasureResult.Ok;
		}


		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}


		/// <summary>
		/// Restores the bullet, drops the cached units and rewinds the marker so the item can be
		/// measured again from its start.
		/// </summary>
		public override void Reset()
		{
			_showBullet = true;
			_units = null;
			_marker = 0;

			base.Reset();
		}


		public override ElementType Type
		{
			get { return ElementType.QuickListItem; }
		}
	}
}
