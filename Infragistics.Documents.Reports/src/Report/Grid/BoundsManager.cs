/*
 * Keeps a fixed-size buffer of per-slot entries, each holding a grid cell, a min and max value and
 * a skip counter. Next counts every positive counter down by one, and Reset clears counters and
 * cells but leaves Min and Max as they were.
 */
namespace Infragistics.Documents.Reports.Report.Grid
{
	#region BoundsManager

	internal class BoundsManager
	{
		#region Variables
		
		private Entry[] _buffer;
		
		#endregion // Variables

		#region Constructor
		
		public BoundsManager(int capacity)
		{
			_buffer = new Entry[capacity];
			
			// Every slot gets its own Entry at construction, so the indexer never yields null for
			// an index in range; a capacity of 0 leaves no valid index.
			for (int i = 0; i < capacity; i++)
			{
				_buffer[i] = new Entry();
			}
		}
		
		#endregion // Constructor

		#region Properties
		
		public Entry this[int index]
		{
			get { return _buffer[index]; }
		}
		
		#endregion // Properties
		
		#region Methods

		/// <summary>
		/// Counters never go below zero: an entry set to 2 reaches 0 after two calls and then stays
		/// there.
		/// </summary>
		public void Next()
		{
			foreach (Entry entry in _buffer)
			{
				if (entry.SkipCounter > 0)
				{
					entry.SkipCounter--;
				}
			}
		}

		/// <summary>
		/// Min and Max are not touched, so values from earlier layout remain until overwritten.
		/// </summary>
		public void Reset()
		{
			foreach (Entry entry in _buffer)
			{
				entry.SkipCounter = 0;
				entry.Cell = null;
			}
		}

		#endregion // Methods
		
		#region Entry

		public class Entry
		{
			#region Variables

			private int _skipCounter;
			private GridCell _cell;
			private float _min;
			private float _max;

			#endregion // Variables

			#region Properties

			public GridCell Cell
			{
				get { return _cell; }
				set { _cell = value; }
			}

			public float Max
			{
				get { return _max; }
				set { _max = value; }
			}

			public float Min
			{
				get { return _min; }
				set { _min = value; }
			}

			public int SkipCounter
			{
				get { return _skipCounter; }
				set { _skipCounter = value; }
			}

			#endregion // Properties
		}
		
		#endregion // Entry
	}

	#endregion // BoundsManager
}
