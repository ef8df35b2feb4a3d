using System.Collections.Generic;

namespace Infragistics.Documents.Reports.TTF
{
	/// <summary>
	/// A set of glyph ids whose Items gives a copy of its members to walk and extend.
	/// </summary>
	internal class HashSet<T> : System.Collections.Generic.HashSet<T>
	{
		public HashSet(int capacity) : base()
		{
		}

		public List<T> Items
		{
			get
			{
				List<T> items = new List<T>(this);
				items.Sort();
				return items;
			}
		}
	}
}
