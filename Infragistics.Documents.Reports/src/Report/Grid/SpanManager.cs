using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Grid
{
	/// <summary>
	/// Carries cells that span several rows from one grid row to the next: for each column the
	/// cell covering it, the area it was placed in and how many rows of the span are left.
	/// Mark and Rollback keep and restore that state around a keep-solid attempt.
	/// </summary>
	internal class SpanManager
	{
		private Entry[] _entries;
		private Entry[] _marked;
		private bool _freshBreak;
		private bool _breakAhead;
		private bool _markedFreshBreak;
		private bool _markedBreakAhead;

		public SpanManager(int columns)
		{
			_entries = new Entry[columns];
			for (int i = 0; i < columns; i++)
				_entries[i] = new Entry(0, null, null);
		}

		public Entry this[int index]
		{
			get { return _entries[index]; }
			set { _entries[index] = value; }
		}

		/// <summary>
		/// Set on a new page: cells already measured are placed again instead of referenced.
		/// </summary>
		public bool FreshBreak
		{
			get { return _freshBreak; }
			set { _freshBreak = value; }
		}

		/// <summary>
		/// Set when a spanning cell continues past the row just placed.
		/// </summary>
		public bool BreakAhead
		{
			get { return _breakAhead; }
			set { _breakAhead = value; }
		}

		/// <summary>
		/// Moves on to the next row: one row less of every span is left.
		/// </summary>
		public void Next()
		{
			foreach (Entry entry in _entries)
			{
				if (entry.SkipCounter > 0)
					entry.SkipCounter--;
			}
		}

		public void Mark()
		{
			_marked = new Entry[_entries.Length];
			for (int i = 0; i < _entries.Length; i++)
				_marked[i] = _entries[i].Clone();
			_markedFreshBreak = _freshBreak;
			_markedBreakAhead = _breakAhead;
		}

		public void Rollback()
		{
			if (_marked == null)
				return;
			for (int i = 0; i < _entries.Length; i++)
				_entries[i] = _marked[i].Clone();
			_freshBreak = _markedFreshBreak;
			_breakAhead = _markedBreakAhead;
		}

		public class Entry
		{
			private int _skipCounter;
			private GridCell _cell;
			private Area _area;

			public Entry(int skipCounter, GridCell cell, Area area)
			{
				_skipCounter = skipCounter;
				_cell = cell;
				_area = area;
			}

			public int SkipCounter
			{
				get { return _skipCounter; }
				set { _skipCounter = value; }
			}

			public GridCell Cell
			{
				get { return _cell; }
				set { _cell = value; }
			}

			public Area Area
			{
				get { return _area; }
				set { _area = value; }
			}

			public Entry Clone()
			{
				return new Entry(_skipCounter, _cell, _area);
			}
		}
	}
}
