namespace ValreVex.AutoPilot.Jet {

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// A collection of <see cref="IFlowchartObject"/>.
	/// </summary>
	public class FlowchartObjectCollection : KeyedCollection<Guid, IFlowchartObject>, ICloneable {

		/// <summary>
		/// When implemented in a derived class, extracts the key from the specified element.
		/// </summary>
		/// <param name="item">The element from which to extract the key.</param>
		/// <returns>The key for the specified element.</returns>
		protected override Guid GetKeyForItem(IFlowchartObject item) {

			// A null item is rejected here, which makes Add throw before it stores anything.
			if (item == null) {
				throw new ArgumentNullException("item");
			}

			return item.UniqueId;

		}

		/// <summary>
		/// Adds a range of <see cref="IFlowchartObject"/> to the collection.
		/// </summary>
		public void AddRange(IEnumerable<IFlowchartObject> values) {
            // A null sequence is ignored instead of throwing; a duplicate UniqueId in the sequence
            // still makes Add throw.
            if (values != null) {
                foreach (var item in values)
                {
					Add(item);
                }
			}
 		}

		/// <summary>
		/// Searches the collection for the first instance of the specified <see cref="IFlowchartObject"/> type.
		/// </summary>
		/// <typeparam name="T">The <see cref="IFlowchartObject"/> type to search for.</typeparam>
		/// <returns>The {T} <see cref="IFlowchartObject"/> if found.  Otherwise, null.</returns>
		public T FindFirstOfType<T>() where T : class, IFlowchartObject{

			var typeToFind = typeof (T);

			T result = default(T);

			// Compares the exact runtime type, so a derived type such as FlowchartJunction does
			// not match FlowchartGoto.
			foreach (var item in Items) {
				if (item.GetType() == typeToFind) {
					result = item as T;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Creates a copy of this collection.
		/// </summary>
		public object Clone() {

			// This is a shallow copy: both collections hold the same item objects, so changing an
			// item through the clone also changes the original.
			var clone = new FlowchartObjectCollection();

			foreach (var item in this) {
				clone.Add(item);
			}

			return clone;

		}
	}

}
