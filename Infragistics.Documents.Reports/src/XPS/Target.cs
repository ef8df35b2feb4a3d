/*
 * Describes a destination point on a page. Target pairs an index, which forms its resource name,
 * with coordinates. The nested HashKey gives value equality by page object and exact coordinates,
 * which suits dictionary lookups.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
namespace Infragistics.Documents.Reports.XPS {
	
	
	internal class Target {
		
		private int _index;
		
		private float _x;
		
		private float _y;
		
		public Target(int index, float x, float y) {
			this._index = index;
			this._x = x;
			this._y = y;
		}
		
		public float X {
			get {
				return this._x;
			}
		}
		
		public float Y {
			get {
				return this._y;
			}
		}
		
		/// <summary>
		/// Example: index 3 gives "Target3", so names are unique only when the indices are.
		/// </summary>
		public string ResourceName() {
			return ("Target" + this._index.ToString());
		}

		public class HashKey {
			
			private XpsPage _page;
			
			private float _x;
			
			private float _y;
			
			public HashKey(XpsPage page, float x, float y) {
				if (page == null) {
					throw new ArgumentNullException("page");
				}
				this._page = page;
				this._x = x;
				this._y = y;
			}
			
			public XpsPage Page {
				get {
					return this._page;
				}
			}
			
			public float X {
				get {
					return this._x;
				}
			}
			
			public float Y {
				get {
					return this._y;
				}
			}
			
			/// <summary>
			/// Pages are compared with == and coordinates by exact float equality, so 1.0 and
			/// 1.0000001 count as different keys.
			/// </summary>
			public override bool Equals(object key) {
				if (key == null) {
					return false;
				}
				if (key == this) {
					return true;
				}
				if (key is HashKey) {
					HashKey tk = ((HashKey)(key));
					if ((this._page == tk.Page) && (this._x == tk.X) && (this._y == tk.Y)) {
						return true;
					}
				}
				return false;
			}
			
			/// <summary>
			/// Combines the same three fields that Equals compares, so equal keys hash alike. The
			/// constructor guarantees the page is non-null.
			/// </summary>
			public override int GetHashCode() {
				return (this._page.GetHashCode() ^ (this._x.GetHashCode() ^ this._y.GetHashCode()));
			}
		}
	}
}
