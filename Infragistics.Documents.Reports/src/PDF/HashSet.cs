using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// A set that keeps its items in the order they were added, so a page lists its resources
	/// in the order it first used them.
	/// </summary>
	internal class HashSet<T>
	{
		private Dictionary<T, int> _index = new Dictionary<T, int>();
		private List<T> _items = new List<T>();

		public int Count
		{
			get { return _items.Count; }
		}

		public IList<T> Items
		{
			get { return _items; }
		}

		public bool Contains(T item)
		{
			return _index.ContainsKey(item);
		}

		public void Add(T item)
		{
			if (_index.ContainsKey(item))
				return;
			_index.Add(item, _items.Count);
			_items.Add(item);
		}
	}
}
